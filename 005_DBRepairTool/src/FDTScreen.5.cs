/*
 * Fills and reads the file-doctor form's company-file combo, keeps its shadow prompt, the First
 * and Last placeholder boxes and a rich-text hyperlink cursor in step with user input, and passes
 * the user's choices to m_controller through NotifyUserAction and its flag fields. Each company
 * file is held in two places: the combo shows the file's short name, and qbwFileList maps the
 * index returned by Items.Add to the full path. GetSeletedFile_ComboBox and FileExistInQBWFileList
 * depend on those two staying aligned. On Windows 10 with evaluated admin permission, paths go
 * through GetNWFilePath before they are checked or used. RestartTool may start an elevated copy of
 * the executable with an incremented lcount argument and end the current process. Many handlers
 * catch and log exceptions rather than let them reach the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using Utilities;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;

namespace DBRepairTool
{
    /// <summary>
    /// File-doctor screen - the initial screen
    /// </summary>
    public partial class FDTScreen : Form
    {
        /// <summary>
        /// Fills the company-file combo from the string values under QbSubKey in the current user's
        /// registry. Each value is "path|…", and only the text before the first '|' is used. At
        /// most 10 files are listed, and paths already in qbwFileList are
        /// skipped. Errors are logged, never thrown.
        /// </summary>
        private void ReadQBWFileList()
        {
            RegistryKey key = null;
            string data;
            string qbwFilePath = null;
            // Accepted endings. Both the path and the ending are lower-cased before comparing, so
            // "Book.QBW" matches ".qbw".
            string[] qbExtnList = { ".qbw", ".qba" };

            // Returns at once if the combo already has items, so a repeated call neither re-reads
            // the registry nor adds duplicates. The list is built only into an empty combo.
            if (CompanyFileComboBox.Items.Count > 0)
                return;

            try
            {
                // The key is opened read-only. A missing key is logged and leaves the combo empty,
                // which leads to the blank-text handling at the end.
                key = Registry.CurrentUser.OpenSubKey(QbSubKey, false);
                if (key == null)
                    log.Info("Cannot open QB registry");
                else
                {
                    // Every value under the key is examined. A value that is not a string comes
                    // back null from the 'as' cast and is skipped.
                    foreach (string valuename in key.GetValueNames())
                    {
                        data = key.GetValue(valuename, null) as string;
                        if (data != null)
                        {
                            log.Info(data);
                            // For "C:\Data\a.qbw|x", IndexOf gives 13 and Substring(0, 13) yields
                            // "C:\Data\a.qbw". A value with no '|' (index -1) or one that starts
                            // with '|' (index 0) yields null and is not listed.
                            int index = data.IndexOf('|');
                            if (index > 0)
                            {
                                qbwFilePath = data.Substring(0, index);
                                log.Info(qbwFilePath);
                            }
                            else
                                qbwFilePath = null;
                            if (!string.IsNullOrEmpty(qbwFilePath))
                            {
                                bool qbExtn = false;
                                // The assignment inside the condition keeps qbExtn true for the
                                // ending that matched and stops the loop there. If no ending
                                // matches, it ends false.
                                foreach (string s in qbExtnList)
                                {
                                    if (qbExtn = qbwFilePath.ToLower().EndsWith(s.ToLower()))
                                        break;
                                }

                                // Add file into the list only if its extension matches to *.QBW or *.QBA
                                if ((qbExtn && CompanyFileComboBox.Items.Count < 10) && File.Exists(qbwFilePath))
                                {
                                    // Add file into the list.
                                    try
                                    {
                                        // Duplicates are found case-insensitively among the stored
                                        // full paths. Items.Add returns the new item's index, and
                                        // that index becomes the dictionary key, so the key equals
                                        // the SelectedIndex that GetSeletedFile_ComboBox later
                                        // looks up.
                                        if (FileExistInQBWFileList(qbwFilePath) == -1)
                                        {
                                            qbwFileList.Add(
                                            // user friendlyname as default.
                                            CompanyFileComboBox.Items.Add(new FileInfo(qbwFilePath).Name),
                                                // FullName as default whereas it can be configured by DisplaMember
                                                qbwFilePath);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Info("Exception occurs : adding file name to combobox ", ex.Message, ex.StackTrace);
                                        continue;
                                    }
                                    // After an add or a caught failure, this value is finished,
                                    // and the failure line below is not written for it.
                                    continue;
                                }
                                else if (qbExtn && CompanyFileComboBox.Items.Count < 10 && m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS && m_controller.m_DBCore.GetFileNWStatus(qbwFilePath))
                                {
                                    try
                                    {
                                        // Reached when a company file with room in the list
                                        // failed the existence test, the user has evaluated admin
                                        // permission on Windows 10, and the core reports the file
                                        // as a network file. The translated path is listed
                                        // instead, if that file exists.
                                        string up = m_controller.m_DBCore.GetNWFilePath(qbwFilePath);
                                        // The translated path must itself exist and not already be
                                        // listed. If it fails either test, nothing is added, but
                                        // the value still counts as handled and the failure line
                                        // below is skipped.
                                        if (File.Exists(up) && FileExistInQBWFileList(up) == -1)
                                        {
                                            qbwFileList.Add(
                                                // user friendlyname as default.
                                            CompanyFileComboBox.Items.Add(new FileInfo(up).Name),
                                                // FullName as default whereas it can be configured by DisplaMember
                                                up);// add to list
                                        }
                                        continue;

                                    }
                                    catch (Exception ex)
                                    {
                                        log.Info("Exception occurs : adding file name to combobox ", ex.Message, ex.StackTrace);
                                        continue;
                                    }
                                }
                                // Reached only when neither branch ran: a wrong extension, ten
                                // items already listed, or a file that failed the existence test
                                // and did not meet the network-path conditions.
                                log.Info(string.Format("failed to add file name in to item list : {0}", data));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading the registry ends the scan. Items added before it
                // stay in the combo.
                log.Error(string.Format("Exception occurs {0} : {1}", ex.Message, ex.StackTrace));
            }
            // if no QuickBooks files found on the machine, no need text field CompanyFileComboBox with the shadow SELECT_COMPANY_FILE string
            if ((m_controller.NumberOfQuickBooks() == 0) && (CompanyFileComboBox.Items.Count == 0))
            {
                // When the controller reports no installed products and no files were found, the
                // combo is left blank instead of showing the shadow prompt.
                CompanyFileComboBox.Text = "";
            }
            else
            {
                // Otherwise, if the combo holds no real choice, the selection length is set to
                // zero so no text is highlighted.
                if (isCompanyFileComboBoxTextEmpty())
                {
                    CompanyFileComboBox.SelectionLength = 0;
                }
            }
        }


        // managedfdt, check network fixes readonly off state.
        public void UpdateNetworkCheckOptionsBtns()
        {
            // All flags and the version text come back through out parameters of one controller
            // call. fdtver ends up in VersionLabel.
            bool fix6130, fixDataSync, show_btn, fastsearchwa, deepsearchwa, doproact0;
            string fdtver = string.Empty;
            m_controller.GetAdvancedFixFlags(out fix6130, out fixDataSync, out show_btn, out fastsearchwa, out deepsearchwa, out doproact0, out fdtver);

            Fix6130CheckBox.Checked = fix6130;
            FixDataSyncCheckBox.Checked = fixDataSync;

            if (DisableNetworkCheck4XPNoAdmin)
                LocalHostNDTButton.Enabled = show_btn;

            // The full network test is preselected unless deepsearchwa is set. After the next
            // line, LocalHostNDTButton's enabled state equals doproact0.
            FullNDTRadioButton.Checked = !deepsearchwa;
            LocalHostNDTButton.Enabled = doproact0;

            // When the local network test is unavailable, the full test is unchecked and disabled
            // and file diagnosis alone is checked, so no network option stays selected.
            if (!LocalHostNDTButton.Enabled)
            {
                FullNDTRadioButton.Checked = false;
                FullNDTRadioButton.Enabled = false;
                FileDiagnosisOnly.Checked = true;
            }

            VersionLabel.Text = fdtver;
        }

        /// <summary>
        /// Relaunches elevated when launchCount is under 2 and NeedAdminProcess is set, or when the
        /// user is an admin on Windows 10 without evaluated admin permission. Otherwise the form
        /// stays open, and on Windows 10 with evaluated permission the evaluated process is
        /// started.
        /// </summary>
        public void RestartTool()
        {
            if (((CmdArguments.launchCount < 2) &&
                   // re-launch with admin mode if
                   (m_controller.NeedAdminProcess ) || // required on not with evaluated admin impersonation
                   (Util.IsUserAnAdmin() && ((!m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision)
                && m_controller.m_DBCore.isWin10OS)))
            )
            {
                log.Info("Tool will be re-launched with elevated admin permissions.");
                
                log.Info("User is admin : " + Util.IsUserAnAdmin().ToString() + "="+
                    m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision.ToString());
                // The evaluated process is stopped first, because this process is closed and
                // killed at the end of this branch.
                if (m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                {
                    m_controller.m_DBCore.StopEvaluatedProc();
                }

                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                // UseShellExecute is needed for the "runas" verb to take effect, and it makes the
                // system start the executable elevated.
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.FileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
                proc.StartInfo.Verb = "runas"; // important to specify admin mode here
                // Index 0 is the executable path, so copying starts at 1. Each argument is wrapped
                // in quotes and followed by a space, and any argument containing "lcount" is
                // dropped so that only the fresh count is passed on.
                string[] arguments = Environment.GetCommandLineArgs();
                proc.StartInfo.WorkingDirectory = Application.StartupPath; 
                for (int i = 1; i < arguments.Length; i++)
                {
                    if (arguments[i].IndexOf("lcount") < 0)
                        proc.StartInfo.Arguments += "\"" + arguments[i] + "\" ";
                }
                // The static count is incremented before formatting. With arguments "-x" and
                // "lcount=1" and a launchCount of 1, Arguments becomes "\"-x\"  lcount=2". The
                // count passed on is one higher, and at 2 or more the first part of the relaunch
                // test is false.
                proc.StartInfo.Arguments += " " + string.Format("lcount={0}", ++CmdArguments.launchCount);
                log.Info("application launch count " + CmdArguments.launchCount);
                log.Info("application argument  " + proc.StartInfo.Arguments);

                try
                {
                    proc.Start();
                    log.Info("Tool re-launched with elevated Admin privileges ");
                }
                catch (Exception exp)
                {
                    MessageBox.Show(this, "Ask your administrator for 'administrative' permission and then try again.", "QuickBooks Desktop File Doctor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    log.Error("Exception when starting the tool " + exp.ToString());
                }
                // Close and Kill run after both a successful start and a caught failure, so this
                // instance ends once this branch is taken.
                this.Close();
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                //Added for user prompt for windows restart when launch cound = 2
                if (CmdArguments.launchCount >= 2)
                {
                    // From the second launch on, network tests are disabled and only file
                    // diagnosis stays selectable and selected.
                    FullNDTRadioButton.Enabled = false;
                    FileDiagnosisOnly.Enabled = true;
                    FileDiagnosisOnly.Checked = true;
                    LocalHostNDTButton.Enabled = false;
                }

                if (m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
                {
                    m_controller.m_DBCore.StartEvaluatedProc();
                    m_controller.m_DBCore.Win10OpenFileDiagFix();
                }
            }
        }

        // Pop the Network Display SHBrowsePath dialog
        public string PopNetworkDisplay()
        {
            // Returns the machine name picked in the shell computer browser rooted at the network
            // node. Returns null if the root cannot be obtained or the user cancels.
            IntPtr networkPIDL = IntPtr.Zero;
            // get the PIDL for the "Entire Network" node
            if (SHGetSpecialFolderLocation(IntPtr.Zero,
                CSIDL_NETWORK, out networkPIDL) != 0)
                return null;

            ManagedBROWSEINFO binf = new ManagedBROWSEINFO();
            // MAX_PATH bytes are allocated as the ANSI buffer that receives the chosen name.
            // Zeroing its first byte makes reading it yield an empty string if the dialog writes
            // nothing.
            IntPtr pInBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(MAX_PATH);
            binf.pidlRoot = networkPIDL;
            binf.hwndOwner = this.Handle;
            binf.lpfn = (int)IntPtr.Zero;
            binf.lpszTitle = "Please Select Machine:";
            binf.ulFlags = (int)(BrowseForFolderOptions.BIF_BROWSEFORCOMPUTER);
            binf.pszDisplayName = pInBuffer; /* the buffer the chosen machine's name is written to */
            System.Runtime.InteropServices.Marshal.WriteByte(pInBuffer, 0); /* fill with empty string just to be clean */
            // Blocks until the dialog closes. A zero PIDL means the user cancelled.
            IntPtr pIDL = SHBrowseForFolder(binf);
            // The name is copied into a managed string before the buffer is freed, so the returned
            // value does not depend on the released memory.
            string displayName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pInBuffer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pInBuffer);
            // The shell allocates both PIDLs with the COM task allocator, so FreeCoTaskMem
            // releases them. Freeing a zero pIDL after a cancel does nothing.
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pIDL);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(networkPIDL);
            if (pIDL != (IntPtr)0)
            {
                /* pszDisplayName holds the selected machine name if SHBrowseForFolder returns success */
                return displayName;
            }
            return null;
        }

        // browse for machine
        private void NetworkBrowseButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // compName keeps the last result. On cancel it becomes null, and the host box
                // keeps its old text.
                compName = PopNetworkDisplay();
                if (compName != null) HostNameTextBox.Text = compName;
            }
            catch (Exception ex)
            {
                log.Info("Exception NetworkServerButton_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Call back function 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void localHostNDTButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sends only the checked state. LocalHostNDTCheckedChanged also sets controller flags
            // before it sends the same action.
            m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);
        }

        /// <summary>
        /// Call back function for First name text box, the text box will clear no matter the mouse click on or off. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FirstName_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears the box and restores the normal colour while it holds no user text or still
            // shows the literal "First" placeholder.
            if (!FirstNameEntered || FirstName.Text == "First")
            {
                FirstName.Clear();
                this.FirstName.ForeColor = SystemColors.WindowText;
            }

        }
        /// <summary>
        /// Call back function for Last name text box, the text box will clear no matter the mouse click on or off. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LastName_MouseDown(object sender, MouseEventArgs e)
        {
            // Same rule as FirstName_MouseDown, using the "Last" placeholder.
            if (!LastNameEntered || LastName.Text == "Last")
            {
                LastName.Clear();
                this.LastName.ForeColor = SystemColors.WindowText;
            }
        }
        /// <summary>
        /// Call back function, when the text in last name text box has been changed by user input.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LastName_TextChanged(object sender, EventArgs e)
        {
            // LastNameEntered is the flag the other last-name handlers read. Empty text and the
            // placeholder "Last" both count as nothing entered. Setting the placeholder from code
            // also fires this handler and leaves the flag false.
            if (LastName.TextLength == 0 || LastName.Text == "Last")
            {
                LastNameEntered = false;
            }
            else
            {
                LastNameEntered = true;
            }
        }

        /// <summary>
        /// Call back function, the user's mouse is moved out of the last name text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LastName_MouseLeave(object sender, EventArgs e)
        {
            // Puts back the grey placeholder only when nothing real was typed, so user text is
            // kept when the pointer leaves.
            if (!LastNameEntered)
            {
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }

        }
        /// <summary>
        /// Call back function, the user's key is down while he put cursor in the last name text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LastName_KeyDown(object sender, KeyEventArgs e)
        {
            // Clearing on key-down removes the placeholder before the typed character is inserted.
            if (!LastNameEntered || LastName.Text == "Last")
            {
                LastName.Clear();
                this.LastName.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// If the box is empty after a key, for example after deleting the last character, the
        /// placeholder is set and then cleared again because the text now equals "Last". The box
        /// therefore ends empty in the normal colour. If real text is present, neither step runs.
        /// </summary>
        private void LastName_KeyUp(object sender, KeyEventArgs e)
        {
            if (!LastNameEntered)
            {
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }

            if (LastName.Text == "Last")
            {
                LastName.Clear();
                this.LastName.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Same rule as LastName_TextChanged, applied to FirstNameEntered and the "First"
        /// placeholder.
        /// </summary>
        private void FirstName_TextChanged(object sender, EventArgs e)
        {
            if (FirstName.TextLength == 0 || FirstName.Text == "First")
            {
                FirstNameEntered = false;
            }
            else
            {
                FirstNameEntered = true;
            }
        }

        /// <summary>
        /// Mirrors LastName_MouseLeave for the first-name box.
        /// </summary>
        private void FirstName_MouseLeave(object sender, EventArgs e)
        {
            if (!FirstNameEntered)
            {
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }
        }

        /// <summary>
        /// Mirrors LastName_KeyDown: the "First" placeholder is removed before the key's character
        /// arrives.
        /// </summary>
        private void FirstName_KeyDown(object sender, KeyEventArgs e)
        {
            if (!FirstNameEntered || FirstName.Text == "First")
            {
                FirstName.Clear();
                this.FirstName.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Mirrors LastName_KeyUp: an emptied box ends blank in the normal colour instead of
        /// showing the placeholder while typing.
        /// </summary>
        private void FirstName_KeyUp(object sender, KeyEventArgs e)
        {
            if (!FirstNameEntered)
            {
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }

            if (FirstName.Text == "First")
            {
                FirstName.Clear();
                this.FirstName.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// On losing focus with nothing entered, the grey placeholder comes back. This complements
        /// the key-up handler, which leaves the box empty while it has focus.
        /// </summary>
        private void LastName_Leave(object sender, EventArgs e)
        {
            if (!LastNameEntered)
            {
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }
        }

        /// <summary>
        /// Same as LastName_Leave, for the "First" placeholder.
        /// </summary>
        private void FirstName_Leave(object sender, EventArgs e)
        {
            if (!FirstNameEntered)
            {
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }
        }


        /// <summary>
        /// Call back function, when one radio button has been chose by user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileDiagnosisButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Hides any advanced warning, then sends both the file-diagnosis choice and the merge
            // checkbox's current state, so the controller gets the merge option each time this
            // choice changes.
            if (this.Advance_warning_textbox.Visible)
            {
                this.Advance_warning_textbox.Visible = false;
            }
            m_controller.NotifyUserAction(UserAction.ManualUR, FileDiagnosisButton.Checked);
            m_controller.NotifyUserAction(UserAction.DoADRTLGMergeDiagnoses, MergeAdrTlgButton.Checked);
        }


        /// <summary>
        /// Call back function, when ES downgrade radio button has been chosen by user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ESDowngradeButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only hides the advanced warning. Nothing is sent to the controller here.
            if (this.Advance_warning_textbox.Visible)
            {
                this.Advance_warning_textbox.Visible = false;
            }
        }

        /// <summary>
        /// Call back function, when OTP text has been changed by user input.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ESDowngradeOTPText_Changed(object sender, System.EventArgs e)
        {
            // A shown validation error is hidden as soon as the user edits the OTP.
            // DoESDowngradeOperation is sent with ESDowngradeStartingOTPText on every change.
            if (this.ESDowngradeOTPError.Visible)
            {
                this.ESDowngradeOTPError.Visible = false;
                this.ESDowngradeOTPError.Text = "";
            }
            m_controller.NotifyUserAction(UserAction.DoESDowngradeOperation, ESDowngradeStartingOTPText);
        }

        /// <summary>
        /// Call back function, when email text has been changed by user input.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ESDowngradeEmailText_Changed(object sender, System.EventArgs e)
        {
            // Same pattern as the OTP handler, for the email field's error label and
            // ESDowngradeStartingEmailText.
            if (this.ESDowngradeEmailError.Visible)
            {
                this.ESDowngradeEmailError.Visible = false;
                this.ESDowngradeEmailError.Text = "";
            }
            m_controller.NotifyUserAction(UserAction.DoESDowngradeOperation, ESDowngradeStartingEmailText);
        }

        /// <summary>
        /// Call back function, Mouse hovering over Confirmation screen's messages or change of mouse cursor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RichTextBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RichTextBox richTextBox = null;
            // Only the confirmation screen uses ESDowngradeConfirmationRichTextBox2. Every other
            // screen, including the default, uses ESDowngradeGeneralMsgRichTextBox3.
            switch (m_controller.CurrentScreen)
            {
                case Screen.ESDowngradeConfirmationScreen:
                    richTextBox = ESDowngradeConfirmationRichTextBox2;
                    break;
                case Screen.ESDowngradeSuccessScreen:
                    richTextBox = ESDowngradeGeneralMsgRichTextBox3;
                    break;
                case Screen.ESDowngradeFailureScreen:
                    richTextBox = ESDowngradeGeneralMsgRichTextBox3;
                    break;
                default:
                    richTextBox = ESDowngradeGeneralMsgRichTextBox3;
                    break;
            }
            // The character under the pointer is mapped to its line, and the search for
            // HYPERLINK_TEXT is limited to that line.
            int charIndex = richTextBox.GetCharIndexFromPosition(e.Location);
            int lineIndex = richTextBox.GetLineFromCharIndex(charIndex);
            int LineStartIndex = richTextBox.GetFirstCharIndexFromLine(lineIndex);
            int LineEndIndex = 0;
            // GetFirstCharIndexFromLine returns -1 past the last line, so for the final line the
            // range ends at the text length.
            if ((LineEndIndex = richTextBox.GetFirstCharIndexFromLine(lineIndex + 1)) < 0)
                LineEndIndex = richTextBox.Text.Length;

            // Only the first match within the line is tested.
            int Pos1 = richTextBox.Find(HYPERLINK_TEXT, LineStartIndex, LineEndIndex, RichTextBoxFinds.NoHighlight);

            // The hand cursor shows only when the pointer's character lies inside the match. With
            // Pos1 at 40 and a 10-character link, indexes 40 to 49 qualify and 50 does not.
            // mouseOnHyperlinkText carries the result to the click handler.
            if (Pos1 >= 0 && charIndex >= Pos1 && charIndex < Pos1 + HYPERLINK_TEXT.Length)
            {
                richTextBox.Cursor = Cursors.Hand;
                mouseOnHyperlinkText = true;
            }
            else
            {
                richTextBox.Cursor = defaultRichTextBoxCursor;
                mouseOnHyperlinkText = false;
            }
            ToolStripStatusLabel tssl = new ToolStripStatusLabel();
            tssl.Text = charIndex.ToString();
        }

        /// <summary>
        /// Call back function, The screen user's mouse left key is clicked while mouse is over the hyperlink text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RichTextBox_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Opens the link only on a left click while the pointer was last over the link text
            // and isMouseClick is set. The flag is then cleared, so later clicks do nothing until
            // it is set true again.
            if (e.Button == MouseButtons.Left && mouseOnHyperlinkText && isMouseClick)
            {
                Process.Start(GO_TO_PRODUCT_URL);
                isMouseClick = false;
            }
        }

        private void advanceSettinglabel_Click(object sender, EventArgs e)
        {
            try
            {
                // The label's caption holds the state: the show caption means the panel is hidden,
                // and each click flips both. A sender that is not a Label throws, and the
                // exception is logged.
                Label label = (Label)sender;
                if (label.Text == QBFD_ADVANCESETTING_OPTION_SHOW)
                {
                    fileSelectadvanceOptionflowLayoutPanel.Visible = true;
                    label.Text = QBFD_ADVANCESETTING_OPTION_HIDE;
                }
                else
                {
                    fileSelectadvanceOptionflowLayoutPanel.Visible = false;
                    label.Text = QBFD_ADVANCESETTING_OPTION_SHOW;
                }
            }
            catch (Exception ex)
            {
                log.Info("exception occurs ", ex.Message, ex.StackTrace);
            }
        }
        private void LocalHostNDTCheckedChanged(object sender, System.EventArgs e)
        {
            // Choosing the local test selects network-only results and turns off file diagnosis
            // and the combined option. Unchecking changes no flags but still notifies.
            if (LocalHostNDTButton.Checked)
            {
                m_controller.m_bOptionFileAndNetwork = false;
                m_controller.m_bNDTResultOnly = true;
                m_controller.RunNDT = true;
                m_controller.m_fileDiagOnly = false;
            }
            m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);
        }

        private void FullNDTCheckedChanged(object sender, System.EventArgs e)
        {
            // The full test turns on combined file and network work. File diagnosis alone clears
            // the combined and network-only flags. If neither is checked, the flags are left as
            // they were. In every case the local button's state is what gets notified.
            if (FullNDTRadioButton.Checked)
            {
                m_controller.m_bOptionFileAndNetwork = true;
                m_controller.FileDiagnosis = false;
                m_controller.m_bNDTResultOnly = false;
                m_controller.RunNDT = true;
            }
            else if (FileDiagnosisOnly.Checked)
            {
                m_controller.FileDiagnosis = true;
                m_controller.m_bOptionFileAndNetwork = false;
                m_controller.m_bNDTResultOnly = false;
            }
            m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);
        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void Fix6130ErrorChecked(object sender, EventArgs e)
        {
            // The tracker records "1" or "0" under Adopt1 before the controller is told of the
            // forced-fix choice.
            m_controller.m_tracker.AddToSplunkDictionary("Adopt1", Fix6130CheckBox.Checked ? "1" : "0");
            m_controller.NotifyUserAction(UserAction.ForceFix6130, Fix6130CheckBox.Checked);
        }

        private void FixDataSyncErrorChecked(object sender, EventArgs e)
        {
            // Same as Fix6130ErrorChecked, under the Adopt2 key and the data-sync action.
            m_controller.m_tracker.AddToSplunkDictionary("Adopt2", FixDataSyncCheckBox.Checked ? "1" : "0");
            m_controller.NotifyUserAction(UserAction.ForceFixDataSync, FixDataSyncCheckBox.Checked);
        }

        private void FDTScreen_Deactivate(object sender, EventArgs e)
        {
            // Drops always-on-top when the form loses activation, so it no longer stays above the
            // newly active window.
            this.TopMost = false;
        }

        private void FDTScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void CompanyFileComboBox_DropDown(object sender, EventArgs e)
        {
            // With items present, opening the list switches from the grey shadow colour to the
            // normal text colour.
            if(this.CompanyFileComboBox.Items.Count > 0)
                this.CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
        }

        private void CompanyFileComboBox_SelectionChanged(object sender, EventArgs e)
        {
            // When the combo shows a real choice, the error is hidden, the file's folder is shown
            // and Diagnose is enabled. A failure while reading the selection is ignored, so the
            // button is still enabled.
            if (!isCompanyFileComboBoxTextEmpty())
            {
                this.FileSelectError.Visible = false;
                this.CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
                try
                {
                    string qbwfilePath = GetSeletedFile_ComboBox();
                    ShowSelectedFileLocation(qbwfilePath);
                }
                catch (Exception)
                {
                }
                if (this.FileSelectError.Visible)
                {
                    this.FileSelectError.Visible = false;
                }
                // set diag button attributes.
                this.DiagnoseButton.ForeColor = System.Drawing.SystemColors.Window;
                this.DiagnoseButton.Enabled = true;
            }
            else
            {
                // With no real choice, the grey shadow prompt is shown when files are listed, or
                // the box is blanked when the list is empty.
                if (CompanyFileComboBox.Items.Count > 0)
                {
                    CompanyFileComboBox.Text = QBFD_FILE_SELECT_COMBOBOXSHADOW_TEXT;
                    CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.AppWorkspace;
                    this.label17.Text = @"QuickBooks files end in QBW or QBA.";
                }
                else
                {
                    CompanyFileComboBox.Text = "";
                    CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
        }

        private void CompanyFileComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the list reruns the selection logic, so picking or dismissing an item
            // refreshes the label, colours and Diagnose button.
            CompanyFileComboBox_SelectionChanged(sender, e);
        }

        // palette color to changea combox item color.
        private void comboBox2_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            System.Convert.ToInt32(e.Graphics.MeasureString(cmb.Items[e.Index].ToString(), cmb.Font).Height);
            // The combo is widened to the item's text width plus 10 pixels when it is narrower.
            // Its height grows by 8 pixels on each call.
            int sizeofText = System.Convert.ToInt32(e.Graphics.MeasureString(cmb.Items[e.Index].ToString(), cmb.Font).Width);
            if (cmb.Width < sizeofText)
                cmb.Width = sizeofText + 10;

            cmb.Height = cmb.Height + 8;
        }

        private void comboBox2_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            e.DrawBackground(); //fill background
            // Text is drawn 2 px in from the item's top-left corner; index -1 (no item) has none.
            if (e.Index >= 0)
                e.Graphics.DrawString(cmb.Items[e.Index].ToString(), cmb.Font, System.Drawing.Brushes.Black,
                    new System.Drawing.RectangleF(e.Bounds.X + 2, e.Bounds.Y +
                        2, e.Bounds.Width, e.Bounds.Height));
            e.DrawFocusRectangle();//focus rectangle around selected text
        }
        private void FielinkLabe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the folder named by the link label's own text through Util.ViewFolder.
            LinkLabel l = (LinkLabel)sender;
            if (l != null)
            {
                Util.ViewFolder(l.Text);
            }
        }

        private bool isFileSelected()
        {
            // Returns true, and stores the path in m_controller.CompanyFileFullPath, only when the
            // resolved path exists. Otherwise it switches to FileSelectWithMessage, shows the
            // choose-file error and returns false.
            bool bret = true;
            string qbwfilePath = GetSeletedFile_ComboBox();
            log.Info(string.Format("Selected diagnoses file : {0}", string.IsNullOrEmpty(qbwfilePath) ? "null" : qbwfilePath));

            // Cleared first so that an original path from an earlier call does not survive when
            // the Windows 10 branch is not taken.
            m_controller.orgCompanyFileFullPath = string.Empty;
            if (!string.IsNullOrEmpty(qbwfilePath) && !string.IsNullOrWhiteSpace(qbwfilePath)
                && m_controller.m_DBCore.IsUserAsEvaluatedAdminPermision && m_controller.m_DBCore.isWin10OS)
            {
                // On Windows 10 with evaluated admin permission, the network form of the path is
                // checked and used, and the chosen file's full path is kept as the original path.
                qbwfilePath = m_controller.m_DBCore.GetNWFilePath(qbwfilePath);
                // On this branch the checked path is the network form, while
                // orgCompanyFileFullPath keeps the path chosen in the combo.
                m_controller.orgCompanyFileFullPath = GetSeletedFile_ComboBox();
                log.Info("WIN10 UNC NAME : " + qbwfilePath);
            }

            // File.Exists returns false for a null or empty path, so a missing selection falls
            // through to the error screen.
            if (!string.IsNullOrEmpty(qbwfilePath) && qbwfilePath.Length > 0 && File.Exists(qbwfilePath))
            {
                m_controller.CompanyFileFullPath = qbwfilePath; // get files from combo box
            }
            else
            {
                SetScreen(Screen.FileSelectWithMessage);
                if (!this.FileSelectError.Visible)
                {
                    this.FileSelectError.Visible = true;
                }
                this.label17.Text = @"QuickBooks files end in QBW or QBA.";
                this.FileSelectError.Text = CHOOSE_FILE;
                bret = false;
            }
            return bret;
        }

        // To refresh screen for error code string
        private void ErrorInfoTextBox_Click(object sender, EventArgs e)
        {
            try
            {
                // The hint is cleared on click only while it is the exact prompt, so a typed error
                // code is kept.
                TextBox textB = (TextBox)sender;
                if (textB != null && textB.Text.Equals("Type in the QuickBooks error code"))
                {
                    textB.Text = "";
                    this.ErrorInfoTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
                }
            }
            catch (Exception)
            {
            }
        }

        // global message links.
        private void LearnmoreLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel lbl = (LinkLabel)sender;
                // The guard keeps Substring within the label text. The clicked part of the text
                // chooses both the tracker key and the action.
                if (e.Link.Start >= 0 && e.Link.Length >= 1)
                {
                    string linkText = lbl.Text.Substring(e.Link.Start, e.Link.Length);
                    log.Info("user clicked link :" + linkText);
                    switch (linkText)
                    {
                        case "support ticket":
                            m_controller.m_tracker.AddToSplunkDictionary("stlink", "1");
                            m_controller.NotifyUserAction(UserAction.SupportTicketLink);
                            break;
                        case "restore from a backup":
                            m_controller.m_tracker.AddToSplunkDictionary("rblink", "1");
                            m_controller.NotifyUserAction(UserAction.RestoreFromBackupLink);
                            break;
                        case "Find out more":
                            m_controller.m_tracker.AddToSplunkDictionary("fmlink", "1");
                            m_controller.NotifyUserAction(UserAction.FindoutLink);
                            break;
                        case "here":
                            m_controller.m_tracker.AddToSplunkDictionary("bkplink", "1");
                            m_controller.NotifyUserAction(UserAction.BkpLink);
                            break;
                        default:
                            // Any other link text is treated as a restore-from-backup click but is
                            // tracked under its own key, rplink.
                            m_controller.m_tracker.AddToSplunkDictionary("rplink", "1");
                            m_controller.NotifyUserAction(UserAction.RestoreFromBackupLink);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Need help link clicked by user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NeedhelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_controller.m_tracker.AddToSplunkDictionary("NeedHelp", "OnClick");
            m_controller.NotifyUserAction(UserAction.Needhelp);
        }

        private void ResultScrenActionButton_Click(object sender, EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                // The button caption decides the action. A caption that matches none of the three
                // constants does nothing.
                if (btn.Text == RES_SCREEN_OPENCOMPANYFIE_BU)
                {
                    m_controller.m_tracker.AddToSplunkDictionary("FActionBtn", RES_SCREEN_OPENCOMPANYFIE_BU);
                    m_controller.NotifyUserAction(UserAction.AcceptFixed, qbwExepath);
                }
                else if (btn.Text == RES_SCREEN_GOBACKTOQB_BU)
                {
                    // With an executable path known, a false result from
                    // DeleteRunningQBProcs(true, path) leads to SwitchToQB. An empty path or a
                    // true result falls back to AcceptFixed, tracked under the open-file caption.
                    if (!string.IsNullOrEmpty(qbwExepath) &&
                        !Util.DeleteRunningQBProcs(true, qbwExepath))
                    {
                        m_controller.m_tracker.AddToSplunkDictionary("FActionBtn", RES_SCREEN_GOBACKTOQB_BU);
                        m_controller.NotifyUserAction(UserAction.SwitchToQB, qbwExepath);
                    }
                    else
                    {
                        m_controller.m_tracker.AddToSplunkDictionary("FActionBtn", RES_SCREEN_OPENCOMPANYFIE_BU);
                        m_controller.NotifyUserAction(UserAction.AcceptFixed, qbwExepath);
                    }
                }
                else if (btn.Text == RES_SCREEN_RESTORE_BU)
                {
                    m_controller.m_tracker.AddToSplunkDictionary("FActionBtn", RES_SCREEN_RESTORE_BU);
                    // Restore is handed to UseADRButton_Click with the same sender and arguments.
                    UseADRButton_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                log.Info("Exception NetworkServerButton_Click: " + ex.Message);
            }
        }
        private bool isCompanyFileComboBoxTextEmpty()
        {
            // Whitespace, empty text and the shadow prompt all count as no choice.
            return (string.IsNullOrWhiteSpace(this.CompanyFileComboBox.Text)
                || string.IsNullOrEmpty(this.CompanyFileComboBox.Text)
                || this.CompanyFileComboBox.Text == QBFD_FILE_SELECT_COMBOBOXSHADOW_TEXT);
        }

        /// <summary>
        /// Returns the key (the combo index) of the stored path that equals infile ignoring case.
        /// Returns -1 if nothing matches, the list is null or empty, or FileInfo rejects the path
        /// (for example null); in that last case the error is logged.
        /// </summary>
        private int FileExistInQBWFileList(string infile)
        {
            int indx = -1;
            try
            {
                FileInfo fileInfo = new FileInfo(infile);
                if (qbwFileList != null && qbwFileList.Count > 0)
                {
                    Dictionary<int, string>.Enumerator itn = qbwFileList.GetEnumerator();
                    while (itn.MoveNext())
                    {
                        if (string.Compare(itn.Current.Value, infile, true) == 0)
                        {
                            indx = itn.Current.Key;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info("Exception occurs : ", ex.Message, ex.StackTrace);
                indx = -1;
            }
            return indx;
        }
        /// <summary>
        /// Returns the full path stored under the selected index. Returns null when the combo shows
        /// no real choice, typed text matches no item (SelectedIndex -1), or the index has no
        /// entry; that lookup failure is caught and logged.
        /// </summary>
        private string GetSeletedFile_ComboBox()
        {
            string qbwfilePath = null;
            try
            {
                // To remove default shadowed SELECT_COMPANY_FILE
                if (!isCompanyFileComboBoxTextEmpty())
                {
                    if (CompanyFileComboBox.SelectedItem != null && CompanyFileComboBox.SelectedIndex >= 0)
                    {
                        qbwfilePath = qbwFileList[CompanyFileComboBox.SelectedIndex];
                    }
                }
            }
            catch (Exception ex)
            {
                log.Info("Exception occurs ", ex.Message, ex.StackTrace);
                qbwfilePath = null;
            }
            return qbwfilePath;
        }

        // Short (8.3) form of a long path
        private string ShortFileName(string long_name)
        {
            // A 255-character buffer receives the short form, and its contents are returned. The
            // long name is returned only if the call throws.
            try
            {
                StringBuilder sb = new StringBuilder(255);
                GetShortPathName(long_name, sb, 255);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                log.Error("Exception : failed to get shortpath name" + ex.Message + " " + ex.StackTrace);
            }
            return long_name;
        }
        private void ShowSelectedFileLocation(string fileName)
        {
            try
            {
                // The label shows the folder, not the file. Folders longer than 30 characters are
                // first reduced to their short form. A null or invalid name makes FileInfo throw,
                // which leaves the label unchanged.
                FileInfo info = new FileInfo(fileName);
                string shortenedText = info.DirectoryName;
                try
                {
                    if (shortenedText.Length > 30)
                    {
                        shortenedText = ShortFileName(shortenedText);
                    }
                    label17.Text = string.Format(label17_FilePathformat, shortenedText);
                }
                catch (Exception)
                {
                    // If shortening or formatting fails, the same format is tried again with the
                    // text as it stands.
                    label17.Text = string.Format(label17_FilePathformat, shortenedText);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            // The base form then disposes its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
