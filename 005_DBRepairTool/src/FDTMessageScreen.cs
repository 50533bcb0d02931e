using System.Drawing;
using System.Windows.Forms;

namespace DBRepairTool
{
    /// <summary>
    /// Modal message box of the tool. The kind passed to Set chooses the buttons: OK alone, OK and
    /// Help, or (Nop) the choices for a company file that is in use: try again, close the
    /// application, cancel. diagResut holds the button the user chose.
    /// </summary>
    public class FDTMessageScreen : Form
    {
        public FDTDiagResult diagResut = FDTDiagResult.Cancel;

        private readonly RichTextBox m_message = new RichTextBox();
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();

        public FDTMessageScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 170);
            m_message.SetBounds(16, 16, 428, 100);
            m_message.Font = new Font("Tahoma", 9F);
            m_message.ReadOnly = true;
            m_message.BorderStyle = BorderStyle.None;
            m_message.BackColor = BackColor;
            m_buttons.SetBounds(16, 124, 428, 36);
            m_buttons.FlowDirection = FlowDirection.RightToLeft;
            Controls.Add(m_message);
            Controls.Add(m_buttons);
        }

        public void Set(string title, string message, FDTDiagResult kind)
        {
            Text = title;
            // The form's messages are rich text; plain text is shown as it is.
            if (message != null && message.StartsWith(@"{\rtf"))
                m_message.Rtf = message;
            else
                m_message.Text = message;
            m_buttons.Controls.Clear();
            if (kind == FDTDiagResult.Nop)
            {
                AddButton("Cancel", FDTDiagResult.Cancel);
                AddButton("Close the application", FDTDiagResult.CloseQuickBooks);
                AddButton("Try again", FDTDiagResult.TryAgain);
            }
            else
            {
                if (kind == FDTDiagResult.Help)
                    AddButton("Help", FDTDiagResult.Help);
                AddButton("OK", FDTDiagResult.OK);
            }
        }

        private void AddButton(string text, FDTDiagResult result)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate
            {
                diagResut = result;
                Close();
            };
            m_buttons.Controls.Add(button);
        }
    }
}
