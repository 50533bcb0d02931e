/*
 * Reconfigures the shared wizard form each time it moves to another screen, by switching on the
 * target screen and adjusting button captions, margins, visibility, colours and panel sizes for
 * that screen. Several screens share controls and fields: the Cancel and Diagnose buttons, the
 * file-row panel, the result label, and the hyperlink fields that the rich-text mouse handlers
 * read. Those fields are overwritten by whichever screen was set up last. The downgrade entry
 * screen validates the typed email and one-time code. It stores the error strings on Controller
 * and sets a flag naming the confirmation screen as next. The login screen counts failed password
 * attempts in loginRetry and reports through the controller's tracker. The upgrade result screen
 * sorts and filters the controller's installed-product list to choose among three summaries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace DBRepairTool
{
    public partial class FDTScreen : Form
    {
        // Function corresponding to each screen is kept here
        private void DoScreenSpecificChanges(Screen nextScreen)
        {
            // Only the controls named in the matching case change. Anything not touched keeps
            // whatever an earlier screen left on it, so each case sets the Cancel caption and
            // margin it needs rather than relying on a reset.
            switch(nextScreen)
            {
                // Both server screens share this setup. Cancel gets a zero left margin, and
                // Diagnose is re-enabled with the connection-check caption.
                case Screen.HostingServer:
                case Screen.HostingServerWithErrMsg:
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Text = DIAG_BUTTON_CHECKCONN;
                    DiagnoseButton.Enabled = true;
                    // The Diagnose button is sized to its caption plus 15 pixels. For example, a
                    // caption measuring 100.6 pixels gives 115.6, and the int cast truncates that
                    // to a width of 115.
                    using (Graphics graph = this.CreateGraphics())
                    {
                        SizeF size = graph.MeasureString(DIAG_BUTTON_CHECKCONN, DiagnoseButton.Font);
                        DiagnoseButton.Width = (int)(size.Width + 15);
                    }
                    CancelBtn.Text = CANCEL_TEXT;
                    break;

                case Screen.DiagnoseRepair:
                    // The label is built once and kept in diagnoseTopLabel. Later visits skip this
                    // block, so the panel never gets a second copy of the label.
                    if (diagnoseTopLabel == null)
                    {
                        diagnoseTopLabel = new System.Windows.Forms.Label();
                        diagnoseTopLabel.Font = new System.Drawing.Font("Tahoma", 10.65F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        diagnoseTopLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                        diagnoseTopLabel.Location = new System.Drawing.Point(20, 0);
                        diagnoseTopLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                        diagnoseTopLabel.Name = "diagProgTopLabel";
                        diagnoseTopLabel.Size = new System.Drawing.Size(504, 28);
                        diagnoseTopLabel.TabIndex = 222;
                        diagnoseTopLabel.Text = "This could take a few minutes";
                        diagnoseTopLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                        diagnoseTopLabel.Visible = true;
                        // Adding the label to DiagnoseRepairPanel makes the panel its parent, so
                        // it shows whenever that panel is visible.
                        DiagnoseRepairPanel.Controls.Add(diagnoseTopLabel);
                    }
                    CancelBtn.Text = CANCEL_TEXT;
                    // Cancel is pushed right by the Diagnose button's width plus its right
                    // padding. For example, a width of 115 and padding of 3 give a left margin of
                    // 118.
                    CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    break;

                //ES Downgrade Screen Cases
                case Screen.ESDowngradeScreen:
                // The plain entry screen and the error variant share layout and button setup. Only
                // the error variant runs the input checks below.
                case Screen.ESDowngradeScreenWithError:
                    // ResumeLayout(false) lifts the layout suspension without forcing a pass. The
                    // explicit PerformLayout call then lays the table out once.
                    ESDowngradeStartingTableLayoutPanel2.ResumeLayout(false);
                    ESDowngradeStartingTableLayoutPanel2.PerformLayout();
                    
                    // The error strings decided here are shown in the two error labels after this
                    // if/else. The plain variant shows whatever strings Controller already holds.
                    if(nextScreen == Screen.ESDowngradeScreenWithError){ // check if OTP and Email ID is entered
                        // This block handles a missing field. When both are empty, both messages
                        // are set and focus goes to the email box.
                        if (String.IsNullOrEmpty(ESDowngradeStartingOTPText.Text) || String.IsNullOrEmpty(ESDowngradeStartingEmailText.Text))
                        {
                            if (String.IsNullOrEmpty(ESDowngradeStartingOTPText.Text) && String.IsNullOrEmpty(ESDowngradeStartingEmailText.Text))
                            {
                                Controller.ESDowngradeOTPErrorStr = "OTP is mandatory";
                                Controller.ESDowngradeEmailErrorStr = "Email ID is mandatory";
                                // Focus goes to the email box when both fields are blank because
                                // it is the field reported first.
                                ESDowngradeStartingEmailText.Focus();
                            }
                            else if (String.IsNullOrEmpty(ESDowngradeStartingOTPText.Text))
                            {
                                Controller.ESDowngradeOTPErrorStr = "OTP is mandatory";
                                Controller.ESDowngradeEmailErrorStr = "";
                                ESDowngradeStartingOTPText.Focus();
                            }
                            else if (String.IsNullOrEmpty(ESDowngradeStartingEmailText.Text))
                            {
                                Controller.ESDowngradeEmailErrorStr = "Email ID is mandatory";
                                Controller.ESDowngradeOTPErrorStr = "";
                                ESDowngradeStartingEmailText.Focus();
                            }
                        }

                        // The format checks run only when both fields have text. Email is checked
                        // before the code, so if both are malformed only the email error is
                        // reported.
                        if (!String.IsNullOrEmpty(ESDowngradeStartingOTPText.Text) &&
                            !String.IsNullOrEmpty(ESDowngradeStartingEmailText.Text))
                        { // fill OTP and Email ID -> then check if OTP is a number nad Email ID is in proper format
                            // Both values are trimmed before validation, so surrounding spaces
                            // never fail the checks.
                            string EnteredOTP = ESDowngradeStartingOTPText.Text.Trim();
                            long OtpValue = 0;
                            string EnteredEmailID = ESDowngradeStartingEmailText.Text.Trim();
                            // The pattern is case-insensitive and anchored at both ends. The local
                            // part is either a quoted string or characters that cannot start or
                            // end with a dot or hold two dots in a row. The domain must begin and
                            // end with a letter or digit and end in a dot followed by letters.
                            System.Text.RegularExpressions.Regex emailValidateReg = new System.Text.RegularExpressions.Regex(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""" +
                                                                                                                            @"|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" +
                                                                                                                            @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            // Each failing branch resets the service error code to 0 and clears
                            // the next-screen flag, so the wizard stays on the entry screen with
                            // one message shown.
                            if (!emailValidateReg.IsMatch(EnteredEmailID))
                            {
                                Controller.ESDowngradeEmailErrorStr = "Email ID is not valid";
                                Controller.ESDowngradeOTPErrorStr = "";
                                ESDowngradeStartingEmailText.Focus();
                                m_controller.ESDowngradeEmailOTPServiceValidationErrorCode = 0;
                                m_isNextScreenESDowngradeConfirmationScreen = false;
                            }
                            else if (!long.TryParse(EnteredOTP, out OtpValue))
                            {
                                Controller.ESDowngradeOTPErrorStr = "Invalid OTP";
                                Controller.ESDowngradeEmailErrorStr = "";
                                ESDowngradeStartingOTPText.Focus();
                                m_controller.ESDowngradeEmailOTPServiceValidationErrorCode = 0;
                                m_isNextScreenESDowngradeConfirmationScreen = false;
                            }
                            else
                            {
                                // Both checks passed, so both messages are cleared and the flag
                                // marks the confirmation screen as the next one.
                                Controller.ESDowngradeOTPErrorStr = "";
                                Controller.ESDowngradeEmailErrorStr = "";
                                m_controller.ESDowngradeEmailOTPServiceValidationErrorCode = 0;
                                m_isNextScreenESDowngradeConfirmationScreen = true;
                            }
                        }
                    }else{// To clear OTP field if there is a wrong OTP
                        // A non-zero error code from the remote email/code check clears the code
                        // box, so the user must type a fresh code while the email stays filled.
                        if(m_controller.ESDowngradeEmailOTPServiceValidationErrorCode != 0){
                            ESDowngradeStartingOTPText.Text = "";
                        }
                    }
                    
                    // Both error labels are always made visible. An empty string shows nothing, so
                    // a label's visibility alone does not mean an error.
                    ESDowngradeOTPError.Text = Controller.ESDowngradeOTPErrorStr;
                    ESDowngradeOTPError.Visible = true;
                    ESDowngradeEmailError.Text = Controller.ESDowngradeEmailErrorStr;
                    ESDowngradeEmailError.Visible = true;

                        // Cancel is reset to a zero left margin here because other screens may
                        // have shifted it right.
                        CancelBtn.Text = CANCEL_TEXT;
                        CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                        DiagnoseButton.Text = "Continue";
                        DiagnoseButton.Enabled = true;
                    break;

                case Screen.ESDowngradeConfirmationScreen:

                    ESDowngradeConfirmationTableLayoutPanel.ResumeLayout(false);
                    ESDowngradeConfirmationTableLayoutPanel.PerformLayout();
                    // The cursor, link caption, link target and click flag are shared fields. This
                    // screen and the success screen each set their own values before wiring the
                    // mouse handlers that use them.
                    defaultRichTextBoxCursor = System.Windows.Forms.Cursors.Default;
                    HYPERLINK_TEXT = "Learn more";
                    GO_TO_PRODUCT_URL = "https://support.vendor.example/learn-support/en-us/manage-lists/maximum-number-of-list-entries-list-limits-and-custom-fields/00/202673";
                    isMouseClick = true;
                    // The box is cleared first, and then each piece is appended by assigning to
                    // the selection. The caution paragraph goes in black through SelectedRtf,
                    // followed by the link caption in blue.
                    ESDowngradeConfirmationRichTextBox2.Text = "";
                    ESDowngradeConfirmationRichTextBox2.SelectionColor = System.Drawing.Color.Black;
                    ESDowngradeConfirmationRichTextBox2.SelectedRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fnil\\fcharset0 Tahoma;}}\\uc1\\pard\\f0\\fs20 \r\n\\b Caution:\\b0  Confirm with QuickBooks agent if the number of list entries in your company file is within the allowed limit for QuickBooks Pro or Premier. \\f0\\fs20}";
                    ESDowngradeConfirmationRichTextBox2.SelectionColor = System.Drawing.Color.Blue;
                    ESDowngradeConfirmationRichTextBox2.SelectedText = HYPERLINK_TEXT;
                    // The handlers are attached on every visit to this screen.
                    ESDowngradeConfirmationRichTextBox2.MouseMove += new MouseEventHandler(this.RichTextBox_MouseMove);
                    ESDowngradeConfirmationRichTextBox2.MouseClick += new MouseEventHandler(this.RichTextBox_MouseClick);
                    CancelBtn.Text = CANCEL_TEXT;
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Text = DIAG_BUTTON_CONFIRM;
                    DiagnoseButton.Enabled = true;
                    
                    break;

                // The progress message changes only for a login-based downgrade. Otherwise the
                // label keeps its existing text.
                case Screen.ESDowngradeProgresssBarScreen:
                    
                    if(m_controller.IsESDowngradeLogin){
                        ESDowngradeProgressBarMessage.Text = "Let’s take a look...";
                    }
                    CancelBtn.Text = CANCEL_TEXT;
                    // This uses the same right shift of Cancel by the Diagnose width plus padding
                    // as the repair screen.
                    CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    break;

                case Screen.ESDowngradeFailureScreen:

                    // The failure, success and operation-failed screens share one general panel,
                    // one picture box and three rich-text boxes. Each case rewrites all three
                    // boxes.
                    ESDowngradeGeneralTableLayoutPanel.ResumeLayout(false);
                    ESDowngradeGeneralTableLayoutPanel.PerformLayout();

                    // Image and InitialImage are both set to the same resource, so the alert icon
                    // shows even before the main image is drawn.
                    ESDowngradePicBox.Image = Properties.Resources.Alert_32;
                    ESDowngradePicBox.InitialImage = Properties.Resources.Alert_32;
                    ESDowngradeGeneralMsgRichTextBox1.Text = "Verification Failed";
                    ESDowngradeGeneralMsgRichTextBox2.Text = "Enter the email and one-time password (OTP) and try again.";
                    // Clearing the third box's Rtf removes any link text that the success screen
                    // may have left there.
                    ESDowngradeGeneralMsgRichTextBox3.Rtf = "";

                    CancelBtn.Text = CANCEL_TEXT; // Cancel
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Text = DIAG_BUTTON_RETRY; // Retry
                    DiagnoseButton.Enabled = true;

                    break;

                case Screen.ESDowngradeSuccessScreen:

                    ESDowngradeGeneralTableLayoutPanel.ResumeLayout(false);
                    ESDowngradeGeneralTableLayoutPanel.PerformLayout();

                    ESDowngradePicBox.Image = Properties.Resources.Success;
                    ESDowngradePicBox.InitialImage = Properties.Resources.Success;
                    ESDowngradeGeneralMsgRichTextBox1.Text = "Success";
                    ESDowngradeGeneralMsgRichTextBox2.Text = "You can now open your company file in QuickBooks Pro or Premier.";

                    // The shared link fields now point at the download target instead of the
                    // confirmation screen's help target.
                    defaultRichTextBoxCursor = System.Windows.Forms.Cursors.Default;
                    HYPERLINK_TEXT = "Downloads & Updates";
                    GO_TO_PRODUCT_URL = "https://downloads.vendor.example/app/desktop/products";
                    isMouseClick = true;
                    // The plain sentence is appended in black and the link caption in blue, using
                    // the same selection-append method as the confirmation screen.
                    ESDowngradeGeneralMsgRichTextBox3.Text = "";
                    ESDowngradeGeneralMsgRichTextBox3.SelectionColor = System.Drawing.Color.Black;
                    ESDowngradeGeneralMsgRichTextBox3.SelectedText = "To download QuickBooks Pro or Premier, go to ";
                    ESDowngradeGeneralMsgRichTextBox3.SelectionColor = System.Drawing.Color.Blue;
                    ESDowngradeGeneralMsgRichTextBox3.SelectedText = HYPERLINK_TEXT;
                    ESDowngradeGeneralMsgRichTextBox3.MouseMove += new MouseEventHandler(this.RichTextBox_MouseMove);
                    ESDowngradeGeneralMsgRichTextBox3.MouseClick += new MouseEventHandler(this.RichTextBox_MouseClick);

                    // The success screen offers Close instead of Cancel and shifts it right by the
                    // Diagnose width plus padding.
                    CancelBtn.Text = CLOSE_TEXT; // Close
                    CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    break;

                case Screen.ESDowngradeOperationFailedScreen:

                    ESDowngradeGeneralTableLayoutPanel.ResumeLayout(false);
                    ESDowngradeGeneralTableLayoutPanel.PerformLayout();

                    ESDowngradePicBox.Image = Properties.Resources.Alert_32;
                    ESDowngradePicBox.InitialImage = Properties.Resources.Alert_32;
                    ESDowngradeGeneralMsgRichTextBox1.Text = "Failed to convert your company file";
                    // The second box is blanked and then filled with one of two messages. An
                    // invalid-file result gets the longer text, and every other result gets the
                    // generic one.
                    ESDowngradeGeneralMsgRichTextBox2.Text = "";
                    if (m_controller.ESDowngradeResult == DBCompanyDowngradeResult.DowngradeFailedInvalidFile)
                    {
                        ESDowngradeGeneralMsgRichTextBox2.Text = "QuickBooks Enterprise company file is invalid. Your QuickBooks agent will assist you to resolve the issue.";
                    }
                    else
                    {
                        ESDowngradeGeneralMsgRichTextBox2.Text = "Your QuickBooks agent will assist you to resolve the issue.";
                    }
                    // As on the verification-failure screen, the third box is emptied so no
                    // leftover link remains.
                    ESDowngradeGeneralMsgRichTextBox3.Rtf = "";

                    CancelBtn.Text = CANCEL_TEXT; // Cancel
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Text = DIAG_BUTTON_RETRY; // Retry
                    DiagnoseButton.Enabled = true;

                    break;

                //End of ES Downgrade Screen cases
                
                case Screen.Login:
                // Both login variants clear the password and move the shared file-row panel into
                // the login table. Only the message variant runs the retry handling below.
                case Screen.LoginWithMessage:
                    // The password box is emptied on every entry, including after a failed
                    // attempt.
                    PasswordText.Clear();
                    loginPaneltableLayoutPanel.ResumeLayout(false);
                    loginPaneltableLayoutPanel.PerformLayout();

                    // fileSelectRow1flowLayoutPanel is one control shared by the file-select and
                    // login tables. It is removed from one and added to the other at column 1, row
                    // 1, and the Contains checks keep it from being added twice.
                    if (fileSelecttableLayoutPanel.Controls.Contains(fileSelectRow1flowLayoutPanel))
                    {
                        fileSelecttableLayoutPanel.Controls.Remove(fileSelectRow1flowLayoutPanel);
                    }
                    if (!loginPaneltableLayoutPanel.Controls.Contains(fileSelectRow1flowLayoutPanel))
                    {
                        loginPaneltableLayoutPanel.Controls.Add(fileSelectRow1flowLayoutPanel, 1, 1);
                    }

                    label15.Text = "We have to make sure it's you";
                    label16.Text = "Enter your admin password. If you don't use a password, leave it blank";
                    // The label shows the company file name without its last extension. For
                    // example, a path ending in Books.dat gives Books, and my.books.dat gives
                    // my.books.
                    label1.Text = new System.IO.FileInfo(m_controller.CompanyFileFullPath).Name;
                    label1.Text = label1.Text.Remove(label1.Text.LastIndexOf("."));

                    CancelBtn.Text = CANCEL_TEXT;
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Text = "Continue";
                    DiagnoseButton.Enabled = true;
                    // loginRetry counts the warnings shown since the last reset. Values 0, 1 and 2
                    // show the plain warning and add one. At 3, the help variant is shown, failure
                    // is reported and the count goes back to 0.
                    if (nextScreen == Screen.LoginWithMessage)
                    {
                        // The attempt count is recorded in the tracker before either branch runs.
                        m_controller.m_tracker.AddToSplunkDictionary("PwdTries", loginRetry.ToString());

                        if (loginRetry < 3)
                        {
                            m_controller.m_tracker.AddToSplunkDictionary("LoginRetry", loginRetry.ToString());
                            FDTMessageScreen msg = new FDTMessageScreen();
                            msg.Set("Warning", LOGIN_ERROR_WAR_MSG, FDTDiagResult.OK);
                            // ShowDialog blocks until the message is dismissed. The return then
                            // leaves the method, with nothing after the switch skipped.
                            msg.ShowDialog(this);
                            loginRetry++;
                            return;
                        }
                        else
                        {
                            m_controller.m_tracker.AddToSplunkDictionary("LoginRetry", "3loginErrorMsg");
                            FDTMessageScreen msg = new FDTMessageScreen();
                            // This warning carries a Help result. Its outcome is read from
                            // diagResut after the dialog closes.
                            msg.Set("Warning", LOGIN_ERROR_WAR_MSG2, FDTDiagResult.Help);

                            msg.ShowDialog(this);
                            if (msg.diagResut == FDTDiagResult.Help)
                            {
                                m_controller.m_tracker.AddToSplunkDictionary("LoginErrMsg", "HelpButtonClicked");
                                // A Help click opens the help article through Util.OpenURL, and
                                // the click is recorded. An OK click is recorded as well.
                                Util.OpenURL(QBUrlBundle.GetHelpUrl("article000115"));
                            }
                            else
                            {
                                m_controller.m_tracker.AddToSplunkDictionary("LoginErrMsg", "OkButtonClick");
                            }
                            // The controller is told that diagnosis failed, and the counter is
                            // reset so a later login starts again from the first warning.
                            m_controller.NotifyUserAction(UserAction.DiagFailed);
                            loginRetry = 0;
                            return;

                        }
                    }
                    break;
                // The message variant only resets captions and the hint text about file endings.
                // It does not reload the file list or move the file-row panel.
                case Screen.FileSelectWithMessage:
                    DiagnoseButton.Text = "Continue";
                    CancelBtn.Text = CANCEL_TEXT;
                    label17.Text = "QuickBooks files end in QBW or QBA.";
                    break;

                case Screen.FileSelect:
                    // The form size is stored in m_WindowSize each time the file-select screen is
                    // shown.
                    m_WindowSize = this.Size;
                    DiagnoseButton.Text = "Continue";
                    label16.Text = "Let's have a look. We'll back up everything before we start so your data is protected.";
                    label15.Text = "Can't open your company file?";
                    // The shared file row is moved back from the login table into the file-select
                    // table, mirroring the login case.
                    if (loginPaneltableLayoutPanel.Controls.Contains(fileSelectRow1flowLayoutPanel))
                    {
                        loginPaneltableLayoutPanel.Controls.Remove(fileSelectRow1flowLayoutPanel);
                    }
                    if (!fileSelecttableLayoutPanel.Controls.Contains(fileSelectRow1flowLayoutPanel))
                    {
                        fileSelecttableLayoutPanel.Controls.Add(fileSelectRow1flowLayoutPanel, 1, 1);
                    }
                    // The file list is read before the lookup below, which searches qbwFileList
                    // through FileExistInQBWFileList.
                    ReadQBWFileList();

                    // The last checked file is preselected only while the combo still shows its
                    // placeholder text and a last-checked path exists. A choice the user has
                    // already made is left alone.
                    if (CompanyFileComboBox.Text == QBFD_FILE_SELECT_COMBOBOXSHADOW_TEXT && !String.IsNullOrWhiteSpace(m_controller.LastCheckedCompanyFile))
                    {
                            System.IO.FileInfo compFile = new System.IO.FileInfo(m_controller.LastCheckedCompanyFile);
                            ShowSelectedFileLocation(m_controller.LastCheckedCompanyFile);
                            // A negative index means the path is not listed. In that case the file
                            // name is added to the combo, and qbwFileList maps the new index to
                            // the full path. For example, with three items the new index is 3 and
                            // qbwFileList[3] holds the path.
                            int index = FileExistInQBWFileList(m_controller.LastCheckedCompanyFile);
                            if (index >= 0)
                            {
                                CompanyFileComboBox.SelectedIndex = index;
                            }
                            else
                            {
                                index = CompanyFileComboBox.Items.Add(compFile.Name);
                                qbwFileList.Add(index, m_controller.LastCheckedCompanyFile);
                            }
                            CompanyFileComboBox.SelectedIndex = index;
                            ShowSelectedFileLocation(m_controller.LastCheckedCompanyFile);
                            // The text colour is switched from the placeholder colour to normal
                            // window text once a real file is selected.
                            CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
                    }

                    CancelBtn.Text = CANCEL_TEXT;
                    DiagnoseButton.Text = "Continue";
                    // The margin is rebuilt only when the left value is non-zero. The other margin
                    // sides are kept as they are.
                    if (CancelBtn.Margin.Left != 0)
                    {
                        CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    }
                    break;

                case Screen.NetworkCheckRepair:
                    // The network repair screen offers Close and shows the bottom button row.
                    CancelBtn.Text = CLOSE_TEXT;
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.QueryUserToShowNetworkResults:
                case Screen.QueryUserToShowNetworkResultsErr:
                    CancelBtn.Text = NEXT_TEXT;
                    // The choice defaults to No, so moving on without touching the radio buttons
                    // declines the extra results.
                    NDTQueryRadioBtnYes.Checked = false;
                    NDTQueryRadioBtnNo.Checked = true;
                    CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    break;

                case Screen.NoProblem:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    // The result screens set the heading text and Cancel caption through
                    // SetResultLabel before filling their own labels.
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    resultScreenlabel1.Text = QBFD_RESULT_HEADING_NO_ISSUE;
                    // AddLinks receives the subheading and the phrases inside it that become
                    // links.
                    AddLinks(ref resultPanellinkLabel, QBFD_RESULT_SUBHEADING_NO_ISSUE, new object[] { "support ticket", "restore from a backup" });
                    log.Info("No Problem");
                    // AddNWResultsIfNeeded is called on most result screens so that any network
                    // findings appear alongside the file result.
                    AddNWResultsIfNeeded();
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.FixFailed:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    resultScreenlabel1.Text = QBFD_RESULT_HEADING_NO_FIX;
                    AddLinks(ref resultPanellinkLabel, QBFD_RESULT_SUBHEADING_NO_FIX, new object[] { "support ticket", "restore from a backup" });
                    log.Info("Fix Failed");
                    AddNWResultsIfNeeded();
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.FixFailedWithUpload:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    log.Info("Fix failed with upload");
                    AddNWResultsIfNeeded();
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.MissingListFixFailDataSyncErr:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    AddNWResultsIfNeeded();
                    break;

                case Screen.MissingListFixFailRebuildErr:
                case Screen.MissingListFixFailRebuildErrUpload:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    // The rebuild-error screens show the controller's missing-names text in the
                    // result box and hide label49.
                    DiagnosisResult.Text = m_controller.DiagResMissingNames;
                    label49.Visible = false;
                    AddNWResultsIfNeeded();
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.FixFailedWithADR:
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    resultScreenlabel1.Text = QBFD_RESULT_HEADING_BACKUP_AVAILABLE;
                    resultPanellinkLabel.Text = QBFD_RESULT_SUBHEADING_BACKUP;
                    // A zero-length LinkArea makes the subheading plain text with no clickable
                    // part.
                    resultPanellinkLabel.LinkArea = new LinkArea(0, 0);
                    resultScrenActionButton.Text = RES_SCREEN_RESTORE_BU;
                    // The action button is sized to its measured caption width plus 40 pixels,
                    // keeping its current height.
                    System.Drawing.Size buttonSize = GetControlDrawSize(resultScrenActionButton.Handle, resultScrenActionButton.Text, resultScrenActionButton.Font);
                    resultScrenActionButton.Size = new System.Drawing.Size(buttonSize.Width + 40, resultScrenActionButton.Height);
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.FixFailedWithADRAndUpload:
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    // The upload variant only reveals the restore button and the bottom row. It
                    // does not change the headings.
                    UseADRButton.Visible = true;
                    bottomPanelflowLayoutPanel1.Visible = true;
                    break;

                case Screen.ProblemFixed:
                    // The fixed screen shows Diagnose as the open-file button, with Cancel at a
                    // zero left margin right beside it.
                    CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    DiagnoseButton.Visible = true;
                    bottomPanelflowLayoutPanel1.Visible = true;
                    DiagnoseButton.Text = DIAG_BUTTON_OPEN_FILE;
                    // The form, the fixed-file panel and the bottom panel all turn white, so the
                    // result reads as one surface.
                    this.BackColor = System.Drawing.Color.White;
                    FileFixedPanel.BackColor = System.Drawing.Color.White;
                    BottomPanel.BackColor = System.Drawing.Color.White;

                    SetResultLabel(TOP_TEXT_SUCCESS, CLOSE_TEXT);
                    AddNWResultsIfNeeded();
                    break;

                case Screen.CustomerInformation:
                    bottomPanelflowLayoutPanel1.Visible = true;
                    // Network results added by earlier result screens are taken off before the
                    // upload form is shown.
                    RemoveNWResultsIfNeeded();
                    // Setting BackColor to Color.Empty drops the white set by the result screens,
                    // so the panel returns to its inherited colour.
                    BottomPanel.BackColor = System.Drawing.Color.Empty;
                    SetResultLabel(TOP_TEXT_UPLOAD, CANCEL_TEXT);
                    // Focus is put on the upload button, so Enter submits the customer details.
                    UploadButton.Focus();
                    break;

                case Screen.Upload:
                    // HideCaret hides the text caret in the upload message box, so the read-only
                    // message shows no blinking cursor.
                    HideCaret(UploadMessage.Handle);
                    CancelBtn.Text = CANCEL_TEXT;
                    break;

                case Screen.ResumeUpload:
                    HideCaret(UploadMessage.Handle);
                    // Resuming an upload also removes network results, as the customer-information
                    // screen does.
                    RemoveNWResultsIfNeeded();
                    CancelBtn.Text = CLOSE_TEXT;
                    break;

                case Screen.UploadCompleted:
                    HideCaret(UploadMessage.Handle);
                    CancelBtn.Text = CLOSE_TEXT;
                    break;

                case Screen.SharingFolders:
                    // On the sharing screen, Cancel acts as Next. It is shifted right by the
                    // Diagnose width plus padding and takes focus.
                    CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    CancelBtn.Text = NEXT_TEXT;
                    CancelBtn.Focus();
                    break;

                case Screen.NDTOnlyResult:
                    bottomPanelflowLayoutPanel1.Visible = true;
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    CancelBtn.Text = CLOSE_TEXT;
                    // The network-only result hides the file-result content panel and the action
                    // button, leaving just the network results.
                    content_flowLayoutPanel.Visible = false;
                    resultScrenActionButton.Visible = false;
                    AddNWResultsIfNeeded();
                    break;

                case Screen.QBUpgradeScreen:
                    // The first upgrade option starts checked. Cancel acts as Back and Diagnose as
                    // Next.
                    AutoUpgraderadioButton1.Checked = true;
                    AutoUpgradeRadioButton2.Checked = false;
                    CancelBtn.Text = BACK_TEXT;
                    DiagnoseButton.Text = NEXT_TEXT;
                    CancelBtn.Focus();
                    break;

                case Screen.QBFDUpgradeResultScreen:
                    
                    // This counts products whose version fails the cut-off of 20 or cannot be
                    // read. It picks the older-version summary when no newer product is listed.
                    int olderqbCount = 0;

                    // The product list is used only when the controller has products and reports
                    // at least one version. Otherwise the no-product summary is shown.
                    if (m_controller.m_qbProducts != null && m_controller.m_qbProducts.NumberOfQBVersions > 0)
                    {
                        // This tracks the longest product name added to the combo.
                        int maxProductNameLenIndex = 0; // to compute the combo box max width
                        List<QBProducts.InstalledProductElement> installedQBProducts = m_controller.m_qbProducts.InstalledQBProductsList;
                        // Sorts newest first by version rounded to one decimal. Unreadable
                        // versions count as 0 and sort last. The sort changes the controller's
                        // list in place.
                        installedQBProducts.Sort((QBProducts.InstalledProductElement e1, QBProducts.InstalledProductElement e2) =>
                        {
                            // decimal.TryParse does not throw and leaves 0 on failure. The catch
                            // only treats any other failure as a tie.
                            try
                            {
                                decimal dec1;
                                decimal.TryParse(e1.Version, out dec1);
                                decimal dec2;
                                decimal.TryParse(e2.Version, out dec2);
                                // Versions are compared after rounding to one decimal place. For
                                // example, 24.04 and 24.0 both become 24.0 and tie, and List.Sort
                                // gives tied items no fixed order.
                                dec1 = decimal.Round(dec1, 1);
                                dec2 = decimal.Round(dec2, 1);
                                // Returning 1 when e1 is lower places e1 after e2, so the list
                                // runs highest version first.
                                if (dec1 < dec2)
                                    return 1;
                                else if (dec1 > dec2)
                                    return -1;
                                else 
                                    return 0;
                            }
                            catch (Exception)
                            {
                                return 0;
                            }
                        });
                        foreach (QBProducts.InstalledProductElement installedProduct in installedQBProducts)
                        {
                            float esVersion;
                            // Only versions parsing to 20 or more go into the combo. For example,
                            // 24.0 is listed, while 19.9 or an unreadable version adds one to
                            // olderqbCount.
                            if (float.TryParse(installedProduct.Version, out esVersion) && esVersion >= 20)
                            {
                                if (maxProductNameLenIndex < installedProduct.Name.Length)
                                {
                                    maxProductNameLenIndex = installedProduct.Name.Length;
                                }
                                MulitiQBComboBox.Items.Add(installedProduct.Name);
                            }
                            else
                            {
                                olderqbCount++;
                            }
                        }
                    }
                    else
                    {
                        // With no products found, the no-product heading and summary are shown
                        // with the company file path, and the multi-product panel is hidden.
                        log.Info("QB Not found");
                        UpgradeHeadinglabel.Text = QBFD_UPGRADE_NO_QB_HEADING;
                        AutoUpgradeSummary.Text = QBFD_UPGRADE_SUMMARY_NOQB;
                        UpgradedFilePath.Visible = true;
                        UpgradedFilePath.Text = m_controller.CompanyFileFullPath;
                        SetAutoUpgradeCtrlsVisibleState(false);
                        using (Graphics graph = this.CreateGraphics())
                        {
                            // The summary panel's height is the measured path plus the measured
                            // summary plus 60. For example, 16.3 + 48.9 + 60 = 125.2, which is
                            // truncated to 125.
                            SizeF size = graph.MeasureString(m_controller.CompanyFileFullPath, this.UpgradedFilePath.Font);
                            SizeF size1 = graph.MeasureString(QBFD_UPGRADE_SUMMARY_NOQB, this.AutoUpgradeSummary.Font);
                            UpgradeSummaryflowLayoutPanel.Height = (int)(size.Height + size1.Height + 60);
                        }
                        UpgradeMultiQBflowLayoutPanel.Visible = false;
                        UpgradeMultiQBflowLayoutPanel.SuspendLayout();
                    }
                    // The number of listed products picks the layout: several products, exactly
                    // one, or none listed while older ones exist.
                    if (MulitiQBComboBox.Items.Count > 1)
                    {
                        log.Info("more than one version of QB Found");
                        SetAutoUpgradeCtrlsVisibleState(false);
                        MulitiQBComboBox.Visible = true;
                        MultiQBComoboLabel.Visible = true;
                        // The first combo item is selected. Because the list was sorted first, it
                        // is the highest listed version.
                        MulitiQBComboBox.SelectedItem = MulitiQBComboBox.Items[0];
                        UpgradeHeadinglabel.Text = QBFD_UPGRADE_MULTIPLE_QB_HEADING;
                        AutoUpgradeSummary.Rtf = QBFD_UPGRADE_SUMMARY_MULTIQB;
                        UpgradedFilePath.Visible = false;
                        using (Graphics graph = this.CreateGraphics())
                        {
                            SizeF size1 = graph.MeasureString(QBFD_UPGRADE_SUMMARY_MULTIQB, this.AutoUpgradeSummary.Font);
                            // The summary box is only ever grown, to the measured height plus 5.
                            // For example, a height of 40 and a measured 52.8 give 40 + (52 − 40)
                            // + 5 = 57, and the panel becomes 57 + 20 = 77.
                            if (AutoUpgradeSummary.Height < (int)size1.Height)
                            {
                                AutoUpgradeSummary.Height += (int)size1.Height - AutoUpgradeSummary.Height + 5;
                            }
                            UpgradeSummaryflowLayoutPanel.Height = AutoUpgradeSummary.Height + 20;
                        }
                    }
                    else if (MulitiQBComboBox.Items.Count == 1)
                    {
                        // With a single listed product, the combo and its label stay hidden and
                        // the success heading is shown.
                        log.Info("one latest version of QB Found");
                        UpgradeHeadinglabel.Text = TOP_TEXT_SUCCESS;
                        AutoUpgradeSummary.Rtf = QBFD_UPGRADE_SUMMARY_ONEQB;
                        UpgradedFilePath.Visible = false;
                        UpgradeMultiQBflowLayoutPanel.SuspendLayout();
                        MulitiQBComboBox.Visible = false;
                        MultiQBComoboLabel.Visible = false;
                        SetAutoUpgradeCtrlsVisibleState(false);
                        using (Graphics graph = this.CreateGraphics())
                        {
                            SizeF size1 = graph.MeasureString(QBFD_UPGRADE_SUMMARY_MULTIQB, this.AutoUpgradeSummary.Font);
                            if (AutoUpgradeSummary.Height < (int)size1.Height)
                            {
                                AutoUpgradeSummary.Height += (int)size1.Height - AutoUpgradeSummary.Height + 5;
                            }
                            UpgradeSummaryflowLayoutPanel.Height = AutoUpgradeSummary.Height + 20;
                        }
                    }
                    else if (olderqbCount >= 1)
                    {
                        // The try block keeps a failure while building this log line from stopping
                        // the screen setup.
                        try
                        {
                            log.Info("older version of QB only found:" + m_controller.m_qbProducts.InstalledQBProducts[0].Name);
                        }
                        catch (Exception)
                        {
                        }
                        UpgradeHeadinglabel.Text = QBFD_UPGRADE_NO_QB_HEADING;
                        AutoUpgradeSummary.Text = QBFD_UPGRADE_SUMMARY_NONEWQB;
                        UpgradedFilePath.Visible = true;
                        UpgradedFilePath.Text = m_controller.CompanyFileFullPath;
                        // Only the older-version case turns the auto-upgrade controls on. It also
                        // shows the company backup name in UpgradeBackuplinkLabel.
                        SetAutoUpgradeCtrlsVisibleState(true);
                        UpgradeBackuplinkLabel.Text = m_controller.m_DBCore.bCompanyFileName;
                        using (Graphics graph = this.CreateGraphics())
                        {
                            SizeF size = graph.MeasureString(m_controller.CompanyFileFullPath, this.UpgradedFilePath.Font);
                            SizeF size1 = graph.MeasureString(QBFD_UPGRADE_SUMMARY_NOQB, this.AutoUpgradeSummary.Font);
                            UpgradeSummaryflowLayoutPanel.Height = (int)(size.Height + size1.Height + 60);
                        }
                        // The no-new-version panel's height is both measured texts plus 80, and
                        // its width matches the summary panel.
                        using (Graphics graph = this.CreateGraphics())
                        {
                            SizeF size = graph.MeasureString(UpgradeNoQBLabel.Text, UpgradeBackuplinkLabel.Font);
                            SizeF size1 = graph.MeasureString(UpgradeBackuplinkLabel.Text, UpgradeBackuplinkLabel.Font);
                            UgradeNoNewQBflowLayoutPanel.Height = (int)(size.Height + size1.Height + 80);
                            UgradeNoNewQBflowLayoutPanel.Width = UpgradeSummaryflowLayoutPanel.Width;
                        }
                    }
                    // When at least one product qualifies, the screen switches to a white success
                    // look with an open button sized to its caption plus 20 pixels.
                    if (MulitiQBComboBox.Items.Count >= 1)
                    {
                        this.BackColor = System.Drawing.Color.White;
                        FileFixedPanel.BackColor = System.Drawing.Color.White;
                        BottomPanel.BackColor = System.Drawing.Color.White;
                        SetResultLabel(TOP_TEXT_SUCCESS, CLOSE_TEXT);
                        DiagnoseButton.Text = OPEN_QB;
                        DiagnoseButton.Visible = true;
                        using (Graphics graph = this.CreateGraphics())
                        {
                            SizeF size = graph.MeasureString(OPEN_QB, DiagnoseButton.Font);
                            DiagnoseButton.Width = (int)size.Width + 20;
                        }
                        CancelBtn.Margin = new Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                    }
                    else
                    {
                        // With nothing listed, Cancel becomes Close, is shifted right by the
                        // Diagnose width plus padding, and takes focus.
                        CancelBtn.Margin = new Padding(DiagnoseButton.Width + DiagnoseButton.Padding.Right, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                        CancelBtn.Text = CLOSE_TEXT;
                        CancelBtn.Focus();
                    }
                    break;

                case Screen.Advanced:
                    // On the advanced screen, Cancel acts as Back and Diagnose shows Continue.
                    CancelBtn.Text = BACK_TEXT;
                    DiagnoseButton.Text = "Continue";
                    break;

                case Screen.FileDiagFinalResultScreenFixed:
                    AddNWResultsIfNeeded();
                    // The action button is hidden when qbwExepath is empty or no file exists at
                    // that path.
                    if (string.IsNullOrEmpty(qbwExepath) || !System.IO.File.Exists(qbwExepath))
                        resultScrenActionButton.Visible = false;
                    break;

                case Screen.ADRRestoreSuccessScreen:
                    if (string.IsNullOrEmpty(qbwExepath) || !System.IO.File.Exists(qbwExepath))
                        resultScrenActionButton.Visible = false;
                    break;
                // Any screen without its own case only gets the Cancel caption reset.
                default:
                    CancelBtn.Text = CANCEL_TEXT;
                    break;
            }

        }


    }
}
