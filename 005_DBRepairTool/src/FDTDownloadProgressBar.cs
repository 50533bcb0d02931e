/*
 * A fixed-size, centred dialog holding one progress bar, whose fill the caller sets by percent
 * through updateProgress.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DBRepairTool
{
    /// <summary>
    /// Shows the progress of downloading the tool's update.
    /// </summary>
    public class FDTDownloadProgressBar : Form
    {
        private readonly ProgressBar m_progressBar = new ProgressBar();

        public FDTDownloadProgressBar()
        {
            Text = "Downloading update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(400, 60);
            m_progressBar.SetBounds(20, 18, 360, 24);
            Controls.Add(m_progressBar);
        }

        public void updateProgress(int percent)
        {
            // Clamped to the bar's default 0 to 100 range, since ProgressBar.Value throws outside
            // it: 150 shows as 100, and -5 as 0.
            m_progressBar.Value = System.Math.Max(0, System.Math.Min(100, percent));
        }
    }
}
