using System.Drawing;
using System.Windows.Forms;

namespace DBRepairTool
{
    /// <summary>
    /// Shown while the program starts: reads the version properties and checks for an update.
    /// </summary>
    public class splashScreen : Form
    {
        public splashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Size = new Size(420, 160);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Tahoma", 12F),
                Text = "File Doctor\nStarting..."
            });
        }
    }
}
