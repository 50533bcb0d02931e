/*
 * Handles the form's button, checkbox, link, key and lifecycle events for a multi-screen wizard,
 * turning each into a UserAction sent to m_controller or into a direct screen change. Most
 * handlers branch on m_controller.CurrentScreen and, for the shared CancelBtn and DiagnoseButton,
 * on the button's current caption: the caption changes per screen, and it decides which action a
 * click means. State read across handlers includes the controller's FDTErrorCode,
 * CompanyFileFullPath and tracker records, plus the form's bCancelMsgShown, which the cancel path
 * and FormClosing share so the cancel prompt is answered once. On load the form checks admin
 * privileges and may call RestartTool. On close it hides itself, runs the controller's data upload
 * check, stops the elevated helper when one is in use, and kills its own process.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using Utilities;
using System.Data.SqlClient;
using System.Security.Principal;




namespace DBRepairTool
{
    public partial class FDTScreen : System.Windows.Forms.Form
    {
        /// <summary>
        /// CancelBtn serves as Back, Next, Close, Open, Continue or Cancel depending on its Text,
        /// so the caption checks below run in a fixed order. A Back or Next caption returns early
        /// and never reaches the Close or Cancel handling further down.
        /// </summary>
        private void CancelBtn_Click(object sender, System.EventArgs e)
        {            
            if(((Button)sender).Text == BACK_TEXT)
            {
                // Routes a Back caption through BackBtn_Click so it behaves exactly like the back
                // button, including the reset of the Advanced screen choices; the return keeps the
                // click from also being treated as Cancel.
                BackBtn_Click(sender, e);
                return;
            }                      


            if (CancelBtn.Text.Equals(NEXT_TEXT))
            {
                // On the network-results question screen, m_localHostNDT is set first; the radio
                // choice then decides whether the workstation flag passed to m_NWCore is true or
                // false before the diagnosis starts.
                if (m_controller.CurrentScreen == Screen.QueryUserToShowNetworkResults)
                {
                    m_controller.m_localHostNDT = true;
               
                // Yes also disables the No radio button so the answer cannot be switched while the
                // diagnosis runs.
                if (NDTQueryRadioBtnYes.Checked)
                {
                    m_controller.m_NWCore.SetIsWorkStation(true);
                    m_controller.NotifyUserAction(UserAction.DoNetworkDiagnosis);
                    NDTQueryRadioBtnNo.Enabled = false;
                }
                else if (NDTQueryRadioBtnNo.Checked)
                {
                    m_controller.m_NWCore.SetIsWorkStation(false);
                    m_controller.NotifyUserAction(UserAction.DoNetworkDiagnosis);
                }
                else
                {
                    // Neither radio button chosen: the error variant of the same screen is shown
                    // and no diagnosis starts.
                    ActualSetScreen(Screen.QueryUserToShowNetworkResultsErr);
                }
            }
                else if (m_controller.CurrentScreen == Screen.SharingFolders)
                {

                    // The wait cursor is turned on for the whole application; nothing in this
                    // handler turns it off again.
                    Application.UseWaitCursor = true;
                    // The folder is shared only when a status object exists, it reports the folder
                    // as not yet shared, and the user picked Yes. In every other case, including a
                    // folder already reported as shared, the flag is set to false and
                    // m_controller_TrackDataEvent is called directly.
                    if (m_controller.NetworkCheckStatus != null && !m_controller.NetworkCheckStatus.IsCompanyFileFolderShared &&
                        ShareFoldersRadioBtnYes.Checked)
                    {
                        log.Info("Sharing the company file");
                        m_controller.NotifyUserAction(UserAction.ShareCompanyFileFolder);
                    }
                    else
                    {
                        if (m_controller.NetworkCheckStatus != null)
                            m_controller.NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        m_controller_TrackDataEvent();
                    }
                }
                else if(m_controller.CurrentScreen == Screen.QBUpgradeScreen)
                {
                    // Next on the upgrade screen sends Login with a null payload; the entered
                    // credentials are not passed along here.
                    m_controller.NotifyUserAction(UserAction.Login, null);
                }
                else
                {                   
                    // Any other screen with a Next caption moves on to the network check result.
                    m_controller.NotifyUserAction(UserAction.NetworkCheckResult);
                }

                return;
            }

            if (CancelBtn.Text.Equals(CLOSE_TEXT))
            {                
                // Records which screen the user closed from before anything else runs.
                m_controller.m_tracker.AddToSplunkDictionary("CloseBtn", m_controller.CurrentScreen.ToString());
                // The elevated helper is stopped only when m_DBCore reports both
                // IsUserAsEvaluatedAdminPermision and isWin10OS; the cancel path and FormClosing
                // use the same test.
                if(m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                {
                    m_controller.m_DBCore.StopEvaluatedProc();
                }
                // Leaving the downgrade success screen clears the rich text box hyperlink state:
                // cursor, link text, target URL and mouse flags. The downgrade confirm and retry
                // paths apply the same reset.
                if (m_controller.CurrentScreen == Screen.ESDowngradeSuccessScreen)
                {
                    defaultRichTextBoxCursor = Cursors.Default;
                    HYPERLINK_TEXT = String.Empty;
                    GO_TO_PRODUCT_URL = String.Empty;
                    mouseOnHyperlinkText = false;
                    isMouseClick = false;
                }
                m_controller.NotifyUserAction(UserAction.Close);
                return;
            }
            else if (CancelBtn.Text.Equals(OPEN_QB))
            {

                m_controller.m_tracker.AddToSplunkDictionary("OpenQBBtn", m_controller.CurrentScreen.ToString());
                string compname = "";

                // Chooses the company to open: with one entry that entry is used, with several the
                // current selection. With none the form is closed and compname stays empty, so the
                // open step below is skipped.
                if (MulitiQBComboBox.Items.Count == 1)
                {
                    compname = MulitiQBComboBox.Items[0].ToString();
                }
                else if (MulitiQBComboBox.Items.Count > 1)
                {
                    compname = MulitiQBComboBox.SelectedItem.ToString();
                }
                else
                {
                    m_controller.NotifyUserAction(UserAction.Close);
                }
               
                // Only a non-blank name opens the upgraded file; a name made only of spaces is
                // skipped as well.
                if (!string.IsNullOrEmpty(compname) && !string.IsNullOrWhiteSpace(compname))
                {
                    m_controller.NotifyUserAction(UserAction.OpenUpgradedFile, compname);
                }
            }
            else if (CancelBtn.Text.Equals("Continue") && m_controller.CurrentScreen == Screen.Advanced)
            {
                // Continue with no option chosen only shows the warning text;
                // RemoteHostNDTButton_CheckedChanged hides it again once an option is picked.
                if (!FileDiagnosisButton.Checked && !RemoteHostNDTButton.Checked)
                {
                    Advance_warning_textbox.Visible = true;
                }
                else if (FileDiagnosisButton.Checked)
                {
                    // The error code starts with a "[MUR]" tag, and the user's text is appended
                    // unless the box still shows its placeholder. Example: typing 6000 gives
                    // "[MUR] : 6000".
                    m_controller.FDTErrorCode = "[MUR]";
                    if (!ErrorInfoTextBox.Text.Equals("Type in the QuickBooks error code"))
                    {
                        m_controller.FDTErrorCode += " : " + ErrorInfoTextBox.Text;
                    }
                    m_controller.FileSelected(m_controller.CompanyFileFullPath);
                }
                else
                {
                    // Reached only when RemoteHostNDTButton is checked and file diagnosis is not.
                    m_controller.NotifyUserAction(UserAction.Cancel);
                }
            }
            else
            {
                // Default Cancel path; cancelFile stays true unless the user declines the
                // confirmation prompt.
                Boolean cancelFile = true;
                m_controller.m_tracker.AddToSplunkDictionary("CancelBtn", m_controller.CurrentScreen.ToString());
                // The prompt appears only during DiagnoseRepair, and only until the user has once
                // answered Yes.
                if (m_controller.CurrentScreen == Screen.DiagnoseRepair && !bCancelMsgShown)
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to cancel file diagnoses?",
                        "Exiting QuickBooks Desktop File Doctor", MessageBoxButtons.YesNo);
                    
                   

                    // No keeps the diagnosis running and leaves bCancelMsgShown false so the
                    // prompt can appear again. Yes sets the flag, which also stops FormClosing
                    // from asking a second time.
                    if (result == DialogResult.No)
                    {
                        cancelFile = false;
                        bCancelMsgShown = false;
                    }
                    else
                    {
                        bCancelMsgShown = true;
                    }
                    // The user's answer is recorded whether it was Yes or No.
                    m_controller.m_tracker.AddToSplunkDictionary("MsgCancel", result.ToString());
                }
                if (cancelFile == true)
                {
                    if (m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                    {
                        m_controller.m_DBCore.StopEvaluatedProc();
                    }
                    // A cancel result is stored only when no result has been set yet, so an
                    // earlier recorded result is kept.
                    if (String.IsNullOrWhiteSpace(m_controller.m_tracker.Result) || String.IsNullOrWhiteSpace(m_controller.m_tracker.Result))
                    {
                        m_controller.m_tracker.Result = "UsercancelDig";
                    }
                    m_controller.NotifyUserAction(UserAction.Cancel);
                }
                
            }
        }

        /// <summary>
        /// Tells the controller to resume first, then resets the upload widgets with the
        /// RESUME_UPLOAD state, a zero value and empty text.
        /// </summary>
        private void ResumeButton_Click(object sender, System.EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.ResumeUpload);
            UpdateUploadWidgets(RESUME_UPLOAD, 0, "");
        }

        private void AcceptBtn_Click(object sender, EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.AcceptFixed);
        }

        private void UseADRButton_Click(object sender, System.EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.UseADR);
        }
               
        /// <summary>
        /// On the customer information screen the fields are validated and sent trimmed as a
        /// CustomerData payload; on any other screen the button simply starts the file upload.
        /// </summary>
        private void UploadButton_Click(object sender, System.EventArgs e)
        {
            if (m_controller.CurrentScreen == Screen.CustomerInformation)
            {
               if( ValidateCustomerInfo() )
               {
                   Utilities.CustomerData cd = new Utilities.CustomerData();
                   cd.FirstName = FirstName.Text.Trim();
                   cd.LastName = LastName.Text.Trim();
                   cd.PhoneNumber = PhoneNumber.Text.Trim();                   
                   cd.EmailID = EmailID.Text.Trim();
                   cd.CaseID = CaseID.Text.Trim();
                   m_controller.NotifyUserAction(UserAction.UploadCustInfo, cd);
               }
               else
               {
                   // ValidateCustomerInfo has already set the message text and focused the bad
                   // field; only the colour is changed here.
                   CustInfoMessage.ForeColor = Color.Maroon;
               }  
            }
            else 
            {
                m_controller.NotifyUserAction(UserAction.UploadFile);
            }
        }

        /// <summary>
        /// Leaves the message variant of the file screen before opening the picker, so a later
        /// successful pick shows the plain screen.
        /// </summary>
        private void BrowseButton_Click(object sender, System.EventArgs e)
        {
            if (m_controller.CurrentScreen == Screen.FileSelectWithMessage)
            {
                SetScreen(Screen.FileSelect);
            }

            // SelectQBFile returns false only when an exception escapes it. A cancelled dialog
            // still returns true and leaves the screen as it is.
            if (!SelectQBFile())
            {
                FileSelectError.Visible = false;
                SetScreen(Screen.FileSelectWithMessage);
            }
        }

        /// <summary>
        /// DiagnoseButton is the main forward button; the first matching branch wins. Screen-only
        /// checks come first, then the branches that also compare the button's caption.
        /// </summary>
        private void DiagnoseButton_Click(object sender, EventArgs e)
        {
            if (m_controller.CurrentScreen == Screen.Login || m_controller.CurrentScreen == Screen.LoginWithMessage)
            {
                LoginButton_Click(sender, e);
            }
            else if (m_controller.CurrentScreen == Screen.FileSelect || m_controller.CurrentScreen == Screen.FileSelectWithMessage)
            {
                // The file is passed on only if isFileSelected confirms a selection; otherwise the
                // click does nothing here.
                if (isFileSelected())
                {
                    m_controller.FileSelected(m_controller.CompanyFileFullPath);
                }
            }
            else if (m_controller.CurrentScreen == Screen.HostingServer || m_controller.CurrentScreen == Screen.HostingServerWithErrMsg)
            {
                CheckConnectivityButton_Click(sender, e);
            }
            else if (m_controller.CurrentScreen == Screen.ProblemFixed)
            {
                this.AcceptBtn_Click(sender, e);
            }
            else if (((Button)sender).Text.Equals("Continue") && m_controller.CurrentScreen == Screen.Advanced)
            {
                // On the Advanced screen, Continue with none of the four options checked only
                // shows the warning.
                if (!MergeAdrTlgButton.Checked && !FileDiagnosisButton.Checked && !RemoteHostNDTButton.Checked && !ESDowngradeButton.Checked )
                {
                    Advance_warning_textbox.Visible = true;
                }
                else if (FileDiagnosisButton.Checked || MergeAdrTlgButton.Checked)
                {
                    // When both merge and file diagnosis are checked, the "[Merge]" tag wins. As
                    // with CancelBtn, a typed error code is appended unless the placeholder is
                    // still shown, e.g. "[Merge] : 6000".
                    m_controller.FDTErrorCode = MergeAdrTlgButton.Checked ? "[Merge]" : "[MUR]";

                    if (!ErrorInfoTextBox.Text.Equals("Type in the QuickBooks error code"))
                    {
                        m_controller.FDTErrorCode += " : " + ErrorInfoTextBox.Text;
                    }
                    m_controller.FileSelected(m_controller.CompanyFileFullPath);
                }
                else if (ESDowngradeButton.Checked)
                {
                   
                    // Records the downgrade choice before starting the downgrade login.
                    m_controller.m_tracker.AddToSplunkDictionary("ESDowngradeRadioButton", "ESDowngrade: Clicked");
                    m_controller.NotifyUserAction(UserAction.DoESDowngradeLoginAction);
                }
                else
                {
                    // Reached only when RemoteHostNDTButton is the sole checked option.
                    m_controller.NotifyUserAction(UserAction.Cancel);
                }
            }
            else if (((Button)sender).Text.Equals("Continue") && m_controller.CurrentScreen == Screen.ESDowngradeScreen)
            {
                // After the operation notification returns,
                // m_isNextScreenESDowngradeConfirmationScreen decides whether the entered OTP and
                // email are submitted straight away through ESDowngradeScreen_FinalClick.
                m_controller.NotifyUserAction(UserAction.DoESDowngradeOperationWithError);
                if (m_isNextScreenESDowngradeConfirmationScreen == true)
                {
                    this.ESDowngradeScreen_FinalClick(sender, e);
                }
            }
            else if (((Button)sender).Text.Equals("Continue") && m_controller.CurrentScreen == Screen.ESDowngradeScreenWithError)
            {
                

                m_controller.NotifyUserAction(UserAction.DoESDowngradeOperation);
            }
            else if (((Button)sender).Text.Equals(DIAG_BUTTON_CONFIRM) && m_controller.CurrentScreen == Screen.ESDowngradeConfirmationScreen)
            {
              
                // Before conversion starts, the OTP validation error code goes back to 0 and the
                // hyperlink state is cleared, so earlier failure text and links do not carry over.
                m_controller.ESDowngradeEmailOTPServiceValidationErrorCode = 0;
                defaultRichTextBoxCursor = Cursors.Default;
                HYPERLINK_TEXT = String.Empty;
                GO_TO_PRODUCT_URL = String.Empty;
                mouseOnHyperlinkText = false;
                isMouseClick = false;                
                m_controller.NotifyUserAction(UserAction.DoESDowngradeFileConvertionOperation);
            }
            else if (((Button)sender).Text.Equals(DIAG_BUTTON_RETRY) && m_controller.CurrentScreen == Screen.ESDowngradeFailureScreen)
            {
                // Retrying after a failed verification reruns the downgrade operation, not only
                // the verification step.
                m_controller.m_tracker.AddToSplunkDictionary("ESDowngradeVerification", "ESDowngrade: EmailOTPVerificationRetry");
                m_controller.NotifyUserAction(UserAction.DoESDowngradeOperation);
            }
            else if (((Button)sender).Text.Equals(DIAG_BUTTON_RETRY) && m_controller.CurrentScreen == Screen.ESDowngradeOperationFailedScreen)
            {
                // Retry after a failed operation also empties the email and OTP boxes, so the user
                // has to enter them again.
                m_controller.m_tracker.AddToSplunkDictionary("ESDowngradeOperationFailed", "ESDowngrade: ESDowngradeOperationRetry");
                m_controller.ESDowngradeEmailOTPServiceValidationErrorCode = 0;
                defaultRichTextBoxCursor = Cursors.Default;
                HYPERLINK_TEXT = String.Empty;
                GO_TO_PRODUCT_URL = String.Empty;
                isMouseClick = false;
                mouseOnHyperlinkText = false;
                ESDowngradeStartingEmailText.Clear();
                ESDowngradeStartingOTPText.Clear();
                
                m_controller.NotifyUserAction(UserAction.DoESDowngradeOperationRetry);
            }
           
            else if (((Button)sender).Text.Equals(NEXT_TEXT))
            {
                // A Next caption does something only on the upgrade screen; on any other screen
                // this branch does nothing.
                if (m_controller.CurrentScreen == Screen.QBUpgradeScreen)
                {
                    m_controller.NotifyUserAction(UserAction.Login, null);
                }
            }
            else if (((Button)sender).Text.Equals(OPEN_QB))
            {
              
                // Same company choice as CancelBtn's Open branch: one item, the selection among
                // several, or Close when the list is empty.
                string compname = "";
                if (MulitiQBComboBox.Items.Count == 1)
                {
                    compname = MulitiQBComboBox.Items[0].ToString();
                }
                else if (MulitiQBComboBox.Items.Count > 1)
                {
                    compname = MulitiQBComboBox.SelectedItem.ToString();
                }
                else
                {
                    m_controller.NotifyUserAction(UserAction.Close);
                }
                if (!string.IsNullOrEmpty(compname) && !string.IsNullOrWhiteSpace(compname))
                {
                    m_controller.NotifyUserAction(UserAction.OpenUpgradedFile, compname);
                }
            }
            else if (((Button)sender).Text.Equals(RES_SCREEN_GOBACKTOQB_BU))
            {           
             // When a path is known and Util.DeleteRunningQBProcs returns false, the user is
             // switched back to the program at qbwExepath. Otherwise, including an empty path,
             // AcceptFixed is sent with the same path, and the open-company-file caption is
             // recorded instead.
             if(!string.IsNullOrEmpty(qbwExepath) && !Util.DeleteRunningQBProcs(true,qbwExepath))
                {
                    m_controller.m_tracker.AddToSplunkDictionary("diagBtn", RES_SCREEN_GOBACKTOQB_BU);

                    m_controller.NotifyUserAction(UserAction.SwitchToQB, qbwExepath);
                }
                else
                {
                    m_controller.NotifyUserAction(UserAction.AcceptFixed,qbwExepath);
                    m_controller.m_tracker.AddToSplunkDictionary("diagBtn", RES_SCREEN_OPENCOMPANYFIE_BU);
                }
            }
        }

        /// <summary>
        /// A blank user name, after trimming, sends the user back to the file screen with its
        /// message instead of logging in.
        /// </summary>
        private void LoginButton_Click(object sender, EventArgs e)
        {
            if (UserNameText.Text.Trim().Length > 0)
            {
                // The password is sent as typed, with any leading or trailing spaces.
                Utilities.LoginInfo li = new Utilities.LoginInfo(UserNameText.Text.Trim(), PasswordText.Text);

                // Only whether a password was entered is recorded, as "1" or "0"; the password
                // itself is never added to the tracker.
                if(string.IsNullOrEmpty(li.Password) || li.Password.Length <= 0 )
                {
                    m_controller.m_tracker.AddToSplunkDictionary("PwdEntered", "0");
                }
                else
                {
                    m_controller.m_tracker.AddToSplunkDictionary("PwdEntered", "1");
                }

                // Downgrade logins skip the version wait and the upgrade check. Other logins first
                // wait on the controller's version thread, and only after that wait is
                // m_DBCore.isFileOlderThanQB2011 read.
                if ( ! m_controller.IsESDowngradeLogin)
                { 
                //wait for the thread to complete          
                m_controller.WaitForQBFileVersionThread(); 
                // if user select checbkoxies for file diag and net work diag 
                //upgrade file wihtout asking permission 
                if (m_controller.m_DBCore.isFileOlderThanQB2011 
                    && !m_controller.CompanyFileFullPath.StartsWith(@"\\"))
                {
                  // An older local file is upgraded without asking when the combined
                  // file-and-network option or file diagnosis is on. A path starting with \\, such
                  // as \\server\share\co.qbw, skips this step and goes straight to Login.
                  if (m_controller.m_bOptionFileAndNetwork || m_controller.FileDiagnosis)
                  {
                      m_controller.NotifyUserAction(UserAction.QBUpgradeAction, li);
                      return;
                  }
                }
                }
                // Reached for every non-blank user name that did not return through the upgrade
                // branch.
                m_controller.NotifyUserAction(UserAction.Login, li);
            }
            else
            {
                SetScreen(Screen.FileSelectWithMessage);
            }
        }

        /// <summary>
        /// Both OTP and email are trimmed and must be non-empty for verification to be requested;
        /// otherwise the click has no effect and shows no message.
        /// </summary>
        private void ESDowngradeScreen_FinalClick(object sender, EventArgs e)
        {      
             Utilities.ESDowngradeInfo Esinfo = new Utilities.ESDowngradeInfo(ESDowngradeStartingOTPText.Text.Trim(), ESDowngradeStartingEmailText.Text.Trim());

                if (!string.IsNullOrEmpty(Esinfo.OTP) && !string.IsNullOrEmpty(Esinfo.Email))
                {
                    m_controller.NotifyUserAction(UserAction.DoESDowngradeVerification, Esinfo);
                }
        
        }


        /// <summary>
        /// Fires on both check and uncheck, so the controller receives the current state each time
        /// rather than only a request to fix.
        /// </summary>
        private void Fix6130CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.ForceFix6130, Fix6130CheckBox.Checked);
        }

/// <summary>
/// Sends the current checkbox state on every change, the same way the 6130 checkbox does.
/// </summary>
private void FixDataSyncCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.ForceFixDataSync, FixDataSyncCheckBox.Checked);

        }


        /// <summary>
        /// Enables the four network and file choices without reading the checkbox, so unchecking it
        /// enables them too.
        /// </summary>
        private void NetworkConnectivityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            FullNDTRadioButton.Enabled = true;
            RemoteHostNDTButton.Enabled = true;
            LocalHostNDTButton.Enabled = true;
            FileDiagnosisOnly.Enabled = true;

        }
                     
        /// <summary>
        /// Any change hides the no-option warning, and the current checked state is forwarded to
        /// the controller.
        /// </summary>
        private void RemoteHostNDTButton_CheckedChanged(object sender, EventArgs e)
        {
            if (Advance_warning_textbox.Visible)
            {
                Advance_warning_textbox.Visible = false;
            }
            m_controller.NotifyUserAction(UserAction.RemoteHostNDT, RemoteHostNDTButton.Checked);          
        }

        /// <summary>
        /// Shutdown runs in this order: optional confirmation, hiding the window, data upload
        /// check, stopping the elevated helper, and killing the current process.
        /// </summary>
        private void FDTScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Same confirmation as the Cancel button. Answering No sets e.Cancel so the form
                // stays open, and nothing after this point runs.
                if (m_controller.CurrentScreen == Screen.DiagnoseRepair && !bCancelMsgShown)
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to cancel file diagnoses?",
                        "Exiting QuickBooks Desktop File Doctor", MessageBoxButtons.YesNo);

                    m_controller.m_tracker.AddToSplunkDictionary("MsgCancel", result.ToString());
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        bCancelMsgShown = true;
                    }
                }

                log.Info("Hiding QBFDT window");
                // The window is hidden before CheckDataUpload so it is gone from view while the
                // upload check runs.
                this.Hide();

                m_controller.CheckDataUpload();
                log.Info("data upload compeleted");

            }
            catch (Exception ex)
            {

            }

            // Kept in its own try block, so the helper is still stopped when the upload step above
            // throws.
            try
            {
                if (m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                {
                    m_controller.m_DBCore.StopEvaluatedProc();
                }
            }
            catch (Exception ex) { }

            log.Info("Calling  exist -- killing self");
            try
            {
                // Killing the process ends the tool at once, so nothing after the close event runs
                // in this process.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex) { }                    
        }

       

        /// <summary>
        /// Override ProcessCmdKey to deal with keydown event on the form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
          
            // Looks up the key for the current screen in m_hotKeys. AdvancedFix fires only once a
            // file is selected, and it also hides the warning text.
            if (m_hotKeys.Supported(m_controller.CurrentScreen, keyData))
            {
                UserAction action = m_hotKeys.GetAction(m_controller.CurrentScreen, keyData);

                if (action == UserAction.AdvancedFix)
                {
                    if (isFileSelected())
                    {
                        Advance_warning_textbox.Visible = false;
                        m_controller.NotifyUserAction(action);
                    }
                }
                else
                {
                    m_controller.NotifyUserAction(action);
                  
                }
            }

            // The base handler is always called, so a mapped key is processed normally as well.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure: first name, last name, empty
        /// email, email format, then phone length. Each failure sets the message and focuses that
        /// field.
        /// </summary>
        private bool ValidateCustomerInfo()
        {
            bool ret = true;
            // The placeholder words "First" and "Last" count as empty, just like blank text.
            if (FirstName.Text.Trim().CompareTo("") == 0 || FirstName.Text.Equals("First"))
            {
                ret = false;
                CustInfoMessage.Text = "Please enter your first name.";
                FirstName.Select();
            }
            else if (LastName.Text.Trim().CompareTo("") == 0 || LastName.Text.Equals("Last"))
            {
                ret = false;
                CustInfoMessage.Text = "Please enter your last name.";
                LastName.Select();
            }
            else if (EmailID.Text.Trim().CompareTo("") == 0)
            {
                ret = false;
                CustInfoMessage.Text = "Please enter your email address.";
                EmailID.Select();
            }
            else if (!Util.IsValidEmailAddress(EmailID.Text.Trim()))
            {
                ret = false;
                CustInfoMessage.Text = "Email address entered is not in a valid format.";
                EmailID.Select();
            }         
            else if (PhoneNumber.Text.Trim().Length != 10)
            {
                ret = false;
                CustInfoMessage.Text = "Please enter your 10 digit phone number.";
                PhoneNumber.Select();
            }
           
            return ret;
        }

        private void PhoneNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks every typed key except digits and control keys such as Backspace; text pasted
            // into the box is not filtered by this handler.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Elevated Windows 10 sessions get their file from m_DBCore.OpenUnEvaFileDiag. Any other
        /// session, or that helper returning the exact marker string checked below, falls through
        /// to the standard file dialog. Returns false only when an exception reaches the outer
        /// catch.
        /// </summary>
        private bool SelectQBFile()
        {
            bool ret = true;
            
            try
            { 
                
                if (m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                {
                    
                    String fileName = m_controller.m_DBCore.OpenUnEvaFileDiag();

                    log.Info("File selected fileName : " + fileName);

                    // Only the exact "LunchDef" value falls through to the standard dialog; any
                    // other result, empty or not, returns from here.
                    if (fileName != "LunchDef")
                    {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                       

                        // Shows just the part after the last backslash, e.g. C:\Data\Co.qbw
                        // becomes Co.qbw, until the selected index is set below.
                        CompanyFileComboBox.Text = fileName.Substring(fileName.LastIndexOf('\\') + 1);

                        log.Info("*File selected fileName : " + CompanyFileComboBox.Text);

                        // The grey AppWorkspace colour marks placeholder text; a real selection
                        // switches to normal window text.
                        if (CompanyFileComboBox.ForeColor == SystemColors.AppWorkspace)
                        {
                            CompanyFileComboBox.ForeColor = SystemColors.WindowText;
                        }

                        // The combo box index and qbwFileList are kept in step. A path already in
                        // the list reuses its index; a new one is added to the combo and stored
                        // under the index Items.Add returned, so one file is not listed twice.
                        string nwPath = m_controller.m_DBCore.GetNWFilePath(fileName);

                        int qbwIndex = FileExistInQBWFileList(nwPath);

                        if (qbwIndex < 0)
                        {
                            qbwIndex = CompanyFileComboBox.Items.Add((new FileInfo(nwPath)).Name);
                            qbwFileList.Add(qbwIndex, nwPath);
                        }
                        CompanyFileComboBox.SelectedIndex = qbwIndex;
                        if (CompanyFileComboBox.ForeColor == SystemColors.AppWorkspace)
                        {
                            CompanyFileComboBox.ForeColor = SystemColors.WindowText;
                        }
                        ShowSelectedFileLocation(nwPath);

                        DiagnoseButton.Enabled = true;
                    }
                    else
                    {
                        log.Info("*Failed to set file name : " + fileName);

                    }
                    // Returns true even when no name came back, so BrowseButton_Click does not
                    // show its error screen for that case.
                    return ret;
                    }
                }

                OpenCompanyFileDialog.AddExtension = false;
                OpenCompanyFileDialog.Filter = "QuickBooks Company Files|*.qbw;*.qba";

                string sel_file = GetSeletedFile_ComboBox();

                // The dialog starts in the directory typed in the combo if it exists, else at the
                // selected file if that file exists, else in the current working directory.
                if (Directory.Exists(CompanyFileComboBox.Text))
                {
                    OpenCompanyFileDialog.FileName = string.Empty;
                    OpenCompanyFileDialog.InitialDirectory = CompanyFileComboBox.Text;
                }
                else if (!string.IsNullOrEmpty(sel_file) && File.Exists(sel_file))
                {
                    FileInfo fif = new FileInfo(sel_file);
                    OpenCompanyFileDialog.InitialDirectory = fif.DirectoryName;
                    OpenCompanyFileDialog.FileName = fif.FullName;
                }
                else
                {
                    OpenCompanyFileDialog.FileName = string.Empty;
                    OpenCompanyFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
                }

                DialogResult diaresult = OpenCompanyFileDialog.ShowDialog();

                // Nothing changes unless the user pressed OK and the chosen file exists.
                if (diaresult.Equals(DialogResult.OK) && File.Exists(OpenCompanyFileDialog.FileName))
                {
                       try
                       {                              
                        // Same index bookkeeping as the elevated path, this time with the dialog's
                        // full file name.
                        int index = FileExistInQBWFileList(OpenCompanyFileDialog.FileName);

                        if (index < 0)
                        {
                            index = CompanyFileComboBox.Items.Add((new FileInfo(OpenCompanyFileDialog.FileName)).Name);
                            qbwFileList.Add(index, OpenCompanyFileDialog.FileName);
                        }
                        CompanyFileComboBox.SelectedIndex = index;
                        if(CompanyFileComboBox.ForeColor == SystemColors.AppWorkspace)
                        {
                            CompanyFileComboBox.ForeColor = SystemColors.WindowText;
                        }
                        ShowSelectedFileLocation(OpenCompanyFileDialog.FileName);
                    }
                    catch (Exception e)
                    {
                        log.Info("Exception occurs :during file selection",e.Message,e.StackTrace);
                    }
                
                    // Enabled after OK even when the list update above threw and was only logged.
                    DiagnoseButton.Enabled = true;
                }

            }
            catch (Exception e1)
            {
                // Any exception from either path, including the dialog itself, makes the method
                // return false.
                if (e1 != null)
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Clicking the link in the upload message asks the controller for support.
        /// </summary>
        private void UploadMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.NeedSupport);
        }


        /// <summary>
        /// Backslashes are stripped before validation, e.g. \\SERVER01 becomes SERVER01; an invalid
        /// name shows the error screen. An empty box skips validation and goes straight to
        /// HostSelected.
        /// </summary>
        private void CheckConnectivityButton_Click(object sender, System.EventArgs e)
        {
            string sHostName = HostNameTextBox.Text;
            if (sHostName != null && sHostName.Length > 0)
            {
                sHostName = sHostName.Replace(@"\", "");
                if (Util.IsValidHostName(sHostName) == false)
                {
                    SetScreen(Screen.HostingServerWithErrMsg);
                    return;
                }
            }
            m_controller.HostSelected(sHostName.Trim());
        }

        /// <summary>
        /// The link asks the controller to fix the advanced network sharing options.
        /// </summary>
        private void NWSettingsHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.FixAdvNetworkSharingOptions);
        }

        private void DataSyncDisableInfoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.ShowDataSycDisableLink);
        }
        

        /// <summary>
        /// On the Advanced screen every option choice is cleared, the error box gets back its
        /// placeholder and grey colour, the controller is told that remote host and manual options
        /// are off, and CancelBtn is re-enabled. Every screen then returns to the controller's
        /// PreviousScreen.
        /// </summary>
        private void BackBtn_Click(object sender, System.EventArgs e)
        {
            if (m_controller.CurrentScreen == Screen.Advanced)
            {
                FileDiagnosisButton.Checked = false;
                RemoteHostNDTButton.Checked = false;
                ESDowngradeButton.Checked = false;
                ErrorInfoTextBox.Text = "Type in the QuickBooks error code";
                ErrorInfoTextBox.ForeColor = SystemColors.AppWorkspace;
                m_controller.NotifyUserAction(UserAction.RemoteHostNDT, false);
                m_controller.NotifyUserAction(UserAction.ManualUR, false);
                if (!CancelBtn.Enabled)
                {
                    CancelBtn.Enabled = true;
                }
            }
            ActualSetScreen(m_controller.PreviousScreen);
        }

        private void AdvancedStripButton_Click(object sender, EventArgs e)
        {
            // Opens the Advanced screen directly, whatever screen is current.
            ActualSetScreen(Screen.Advanced);
        }

        private void ReadMeFileBtn_Click(object sender, EventArgs e)
        {
            m_controller.NotifyUserAction(UserAction.ViewReadMeFile);
        }

        /// <summary>
        /// Re-renders the question screen on every change, including the uncheck that comes with
        /// the other radio being picked. Focus goes to CancelBtn, which acts as Next on that
        /// screen.
        /// </summary>
        private void NDTQueryRadioBtnNo_CheckedChanged(object sender, EventArgs e)
        {
            CancelBtn.Focus();
            ActualSetScreen(Screen.QueryUserToShowNetworkResults);
        }

        /// <summary>
        /// Same as the No handler: the screen is rebuilt so it reflects the new choice.
        /// </summary>
        private void NDTQueryRadioBtnYes_CheckedChanged(object sender, EventArgs e)
        {
            CancelBtn.Focus();
            ActualSetScreen(Screen.QueryUserToShowNetworkResults);
        }

        /// <summary>
        /// Keeps the two upgrade radio buttons exclusive by hand; choosing this one clears
        /// autoUpgradeFlag.
        /// </summary>
        private void AutoUpgrdeRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (AutoUpgradeRadioButton2.Checked)
            {
                m_controller.autoUpgradeFlag = false;
                AutoUpgraderadioButton1.Checked = false;
            }
        }


        /// <summary>
        /// Keeps the caret at the end of the text with no selection after every selection change.
        /// Errors here are ignored.
        /// </summary>
        private void RichTextBox_SelectionEvent(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.RichTextBox rtb = (System.Windows.Forms.RichTextBox)sender;
                // Only a selection elsewhere is moved: Mono raises this event again for every
                // Select, even one that changes nothing.
                if (rtb != null && (rtb.SelectionStart != rtb.Text.Length || rtb.SelectionLength != 0))
                {
                    rtb.Select(rtb.Text.Length, 0);
                }
            }
            catch(Exception ex)
            {
               
            }
        }

        /// <summary>
        /// The counterpart of the other upgrade radio button: it sets autoUpgradeFlag and unchecks
        /// the other one.
        /// </summary>
        private void AutoUpgrdeRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (AutoUpgraderadioButton1.Checked)
            {
                m_controller.autoUpgradeFlag = true;
                AutoUpgradeRadioButton2.Checked = false;
            }
        }

     

        /// <summary>
        /// Decides at startup whether the network check can run and when the tool must be
        /// restarted. The form is kept above other windows, privileges are checked, and the network
        /// option buttons are updated last.
        /// </summary>
        private void FDTScreen_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            log.Info("**Checking for Admin Privileges");
            log.Info("application launch count " + CmdArguments.launchCount);

            switch (Util.CheckForAdminPrivileges(m_controller.IsOSVistaORHigherVer))
            {
                case PREVILIAGE_TYPE.XP_ADMIN:
                    log.Info("XP Admin User , network connectivity check available");
                    break;
                // An admin session with UAC off runs the network check, but on Windows 10
                // RestartTool is still called.
                case PREVILIAGE_TYPE.ADMIN_UAC_OFF:
                    log.Info("Admin UAC OFF OR Running with Elevated Priveleges,  network connectivity check available");
                    if(m_controller.m_DBCore.isWin10OS)
                    {
                        RestartTool();
                    }
                    break;
                // XP without admin rights also sets DisableNetworkCheck4XPNoAdmin, besides turning
                // the network check off.
                case PREVILIAGE_TYPE.XP_NON_ADMIN:
                    m_controller.RunNDT = false;
                    DisableNetworkCheck4XPNoAdmin = true;
                    log.Info("XP Non Admin User , hence no network connectivity check ");
                    break;
                case PREVILIAGE_TYPE.NORMAL_USER_IS_PROMPTED:
                case PREVILIAGE_TYPE.NORMAL_USER :
                    m_controller.RunNDT = false;
                    log.Info("Standard user with No Elevated Privileges hence no network connectivity check ");
                    break;
                case PREVILIAGE_TYPE.CANT_DETERMINE:
                    log.Info("could not determine the user permissions , hence no network connectivity check ");
                  
                    m_controller.RunNDT = false;
                    break;
                // With UAC on, or when not an admin, RestartTool is called unless a command line
                // gave an existing QBDTPath with the File diagnosis type. Any exception while
                // checking also calls RestartTool.
                case PREVILIAGE_TYPE.ADMIN_UAC_ON:
                case PREVILIAGE_TYPE.NOT_ANADMIN:
                    log.Info("UAC ON Restart tool");
                    try
                    {
                        if (string.IsNullOrEmpty(CmdArguments.QBDTPath) || !File.Exists(CmdArguments.QBDTPath) || CmdArguments.DiagnosesType != CmdArguments.DiagnosesTypeEnum.File )
                        {
                           
                            RestartTool();
                        }
                    }
                    catch (Exception oEx)
                    {                       
                        RestartTool();
                    }
                    break;                   
            }


            // With no installs found the network check is turned off, whatever the privilege check
            // above decided.
            if(m_controller.NumberOfQuickBooks()==0)
            {                
                m_controller.RunNDT = false;
            }

            // Runs after RunNDT has its final value, so the buttons match it.
            UpdateNetworkCheckOptionsBtns();
            
        }
    }    
}
