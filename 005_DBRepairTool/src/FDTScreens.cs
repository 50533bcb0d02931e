/*
 * Keeps the form's visible state in step with the controller. A status handler sends each
 * controller event, by its UpdateState, to the labels, progress widgets or dialogs of one screen.
 * InitScreenControlMap builds a table that maps each Screen value to the controls that make it up,
 * and it must run before ActualSetScreen, which reads both the current and the next screen from
 * that table. SetScreen and the upload case of the handler move work onto the UI thread with
 * BeginInvoke when they are called from another thread. After each switch the controller's
 * PreviousScreen and CurrentScreen are updated, and the handler reads CurrentScreen to choose
 * which ADR labels to fill.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DBRepairTool
{   
    public partial class FDTScreen : Form
    {
        /// <summary>
        /// Each UpdateState case writes e.Message, and for uploads also the percent and extra text,
        /// into the controls of one screen. The DiagnoseRepair and ESDowngradeOperation cases block
        /// on Invoke. The Upload case posts with BeginInvoke when needed. The remaining cases touch
        /// controls directly, so they rely on the event arriving on the UI thread.
        /// </summary>
        private void m_controller_StatusMessageChangeEvent(object o, StatusMessageChangeEventArgs e)
        {
            switch (e.State)
            {
                case UpdateState.DiagnoseRepair:
                    {
                        // Invoke waits until the UI thread has set the text, so the handler does
                        // not return before the label has changed.
                        this.Invoke((MethodInvoker)delegate
                        {
                            DiagnoseRepairMessage.Text = e.Message;
                        });
                    }
                    break;
                case UpdateState.ESDowngradeOperation:
                    {                      
                        this.Invoke((MethodInvoker)delegate
                        {
                            ESDowngradeProgressBarMessage.Text = e.Message;
                        });
                    }
                    break;
                case UpdateState.Upload:
                    {
                        // Checking InvokeRequired lets a call that is already on the UI thread
                        // update the widgets at once instead of queueing the update.
                        if (this.InvokeRequired)
                        {
                            // These values become the delegate's arguments in this order: message,
                            // percent, extra message, which is the same order UpdateUploadWidgets
                            // takes.
                            Object[] _params = new Object[3] { e.Message, e.ProgressPercent, e.ExtraMessage };
                            BeginInvoke(m_uploadStatusDelegate, _params);
                        }
                        else
                        {
                            UpdateUploadWidgets(e.Message, e.ProgressPercent, e.ExtraMessage);
                        }
                    }
                    break;
                case UpdateState.CustomerInformation:
                    CustInfoMessage.Text = e.Message;
                    break;
                case UpdateState.FileSelect:
                    FileSelectError.Text = e.Message;
                    // The hint text is set only when the error label first becomes visible; later
                    // file-select errors just replace the message.
                    if (!FileSelectError.Visible)
                    {
                        FileSelectError.Visible = true;
                        label17.Text = "QuickBooks files end in QBW or QBA.";
                    }
                    break;
                case UpdateState.ADRFound:
                    // An ADR message is a timestamp string. Which labels receive it depends on the
                    // screen now showing; on any other screen the event changes nothing.
                    if (m_controller.CurrentScreen == Screen.FixFailedWithADR)
                    {
                        ADRTimeStamp2Label.Text = e.Message;
                        DateTime ADRCreationDateAndTime = new DateTime();
                        try
                        {
                            // The text must match the month/day/year, 12-hour time and AM/PM
                            // pattern exactly, and the null provider means the current culture's
                            // AM/PM designators apply. A string in any other shape throws, and the
                            // empty catch leaves adrCreationTimelabel unchanged while
                            // ADRTimeStamp2Label keeps the raw text.
                            ADRCreationDateAndTime = DateTime.ParseExact(e.Message, "MM/dd/yyyy h:mm tt", null);
                            adrCreationTimelabel.Text = string.Format("Last backed up on {0} at {1}", ADRCreationDateAndTime.ToString("MM/dd/yyyy"), ADRCreationDateAndTime.ToString("h:mm tt"));
                        }
                        catch (Exception )
                        {
                            
                        }
                        
                    }
                    else if (m_controller.CurrentScreen == Screen.FixFailedWithADRAndUpload)
                    {
                    ADRTimeStampLabel.Text = e.Message;
                    DateTime ADRCreationDateAndTime = new DateTime();
                    // This parses the same fixed format as above, and the result feeds the
                    // relative-age text.
                    ADRCreationDateAndTime = DateTime.ParseExact(e.Message, "MM/dd/yyyy h:mm tt", null);
                    // ToRelativeString also moves label45, label32 and both timestamp labels. The
                    // two lines below then place label32 and the timestamp label again from the
                    // duration label's new width.
                    ADRTimeDurationLabel.Text = ToRelativeString(ADRCreationDateAndTime);
                    // Each label starts 4 pixels before the right edge of the label to its left,
                    // all on row y=66. For example, a duration label at X=270 that is 40 wide puts
                    // label32 at 306.
                    label32.Location = new Point(ADRTimeDurationLabel.Location.X + ADRTimeDurationLabel.Width - 4, 66);
                    ADRTimeStampLabel.Location = new Point(label32.Location.X + label32.Width - 4, 66);
                    }
                    break;
                // Recovery falls through and shares the modal message box used for ShowUserErrMsg.
                case UpdateState.Recovery:
                case UpdateState.ShowUserErrMsg:
                    MessageBox.Show(this, e.Message, "QuickBooks Desktop File Doctor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case UpdateState.ShowUserCopyErrMsg:
                    {
                        // A modal dialog asks the user how to handle a failed file copy. Its
                        // result picks the user action sent back to the controller, and each
                        // choice is recorded in the tracker under the key FileCopyMsg.
                        FDTMessageScreen screen = new FDTMessageScreen();
                        screen.Set("Close QuickBooks", e.Message, FDTDiagResult.Nop);
                        screen.ShowDialog(this);
                        if (screen.diagResut == FDTDiagResult.TryAgain)
                        {
                            m_controller.m_tracker.AddToSplunkDictionary("FileCopyMsg", "TryAgain");
                            m_controller.NotifyUserAction(UserAction.RetryCopy);
                        }
                        else if (screen.diagResut == FDTDiagResult.CloseQuickBooks)
                        {
                            m_controller.m_tracker.AddToSplunkDictionary("FileCopyMsg", "CloseQB");
                            m_controller.NotifyUserAction(UserAction.ForcecloseQBAndRetryCopy);
                        }
                        else
                        {
                            // Any result other than TryAgain or CloseQuickBooks is recorded with
                            // the cancel text and reported as a failed diagnosis.
                            m_controller.m_tracker.AddToSplunkDictionary("FileCopyMsg", CANCEL_TEXT);
                            m_controller.NotifyUserAction(UserAction.DiagFailed);
                        }
                    }
                    break;
                // States not listed above are ignored.
                default:
                    return;
            }
        }

        /// <summary>
        /// Turns the time since dt into text using only the largest nonzero unit, and also moves
        /// label45, label32 and the two timestamp labels to fixed positions chosen per unit. For
        /// example, dt 2 hours 30 minutes ago gives Days 0 and Hours 2, so the result is "2 hours"
        /// and the labels go to X 268, 313, 268 and 320.
        /// </summary>
        private String ToRelativeString(DateTime dt)
        {
            DateTime curTime = DateTime.Now;
            string result = @"{0} {1}";
            // Days is the whole-day count, while Hours, Minutes and Seconds are remainders within
            // the next larger unit. So 1 day 5 hours reports only "1 day".
            TimeSpan diff = curTime.Subtract(dt);
            if (diff.Days > 0)
            {
                label45.Location = new Point(270, 66);
                ADRTimeStamp2Label.Location = new Point(313, 66);
                label32.Location = new Point(270, 66);
                ADRTimeStampLabel.Location = new Point(320, 66);
                return string.Format(result, diff.Days, diff.Days == 1 ? "day" : "days"); 
            }
            else if(diff.Hours > 0)
            {
                label45.Location = new Point(268, 66);
                ADRTimeStamp2Label.Location = new Point(313, 66);
                label32.Location = new Point(268, 66);
                ADRTimeStampLabel.Location = new Point(320, 66);
                return string.Format(result, diff.Hours, diff.Hours == 1 ? "hour" : "hours");
            }
            else if(diff.Minutes > 0)
            {
                // The minute and second branches share wider offsets than the day and hour
                // branches.
                label45.Location = new Point(282, 66);
                ADRTimeStamp2Label.Location = new Point(323, 66);
                label32.Location = new Point(282, 66);
                ADRTimeStampLabel.Location = new Point(328, 66);
                // Minute and second units are capitalized, unlike day and hour.
                return string.Format(result, diff.Minutes, diff.Minutes == 1 ? "Minute" : "Minutes");
            }
            else if(diff.Seconds > 0)
            {
                label45.Location = new Point(282, 66);
                ADRTimeStamp2Label.Location = new Point(323, 66);
                label32.Location = new Point(282, 66);
                ADRTimeStampLabel.Location = new Point(328, 66);
                return string.Format(result, diff.Seconds, diff.Seconds == 1 ? "Second" : "Seconds");
            }
            // This is reached when the difference is under one second or negative, since then no
            // component is above zero. Label positions stay as they were and a single space is
            // returned.
            return string.Format(" ");
        }

        /// <summary>
        /// Applies one upload status update: message goes to UploadProgress, percent to the
        /// progress bar and extra text to UploadMessage. It is called directly on the UI thread, or
        /// through m_uploadStatusDelegate from the status handler.
        /// </summary>
        private void UpdateUploadWidgets(String message, int percent, string extraMessage)
        {
            try {
                UploadProgress.Text = message;
                // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside Minimum
                // to Maximum. The catch then logs it, and the remaining updates are skipped.
                UploadProgressBar.Value = percent;
                // The bar is shown only while the percent is strictly between 0 and 100, and never
                // on the ResumeUpload screen.
                if (percent > 0 && percent < 100 && m_controller.CurrentScreen != Screen.ResumeUpload)
                {
                    UploadProgressBar.Visible = true;
                }
                else
                {
                    UploadProgressBar.Visible = false;
                }
                UploadMessage.Text = extraMessage;
                // Completion is detected either by a percent of 100 or by the message matching the
                // completion text in any letter case.
                if (percent == 100 || message.ToLower().Equals(@"file upload completed."))
                {
                    UploadProgressBar.Visible = false;
                    UploadProgress.Visible = false;
                    FileUploadSuccessUserMsg.Visible = true;

                    // On completion, extraMessage holds two parts split by '$': the first becomes
                    // the success message and the second replaces UploadMessage. For example,
                    // "Done$Ref 42" gives "Done" and "Ref 42".
                    char[] splitChar = { '$' };
                    string[] inStrArr = extraMessage.Split(splitChar);

                    // Split always returns at least one element, so this check always passes. With
                    // no '$' in the text there is no second element, and reading it throws into
                    // the catch after the success message has already been set.
                    if (inStrArr != null)
                    {
                        FileUploadSuccessUserMsg.Text = inStrArr[0];
                        UploadMessage.Text = inStrArr[1];
                    }

                }
            }
            catch (Exception ) {
                // Any failure is logged without the exception details and swallowed, which can
                // leave the widgets partly updated.
                log.Error("exception in tryng to update upload widgets");
            }
        }

        /// <summary>
        /// Builds m_screenControlMap, the table ActualSetScreen uses to decide visibility. Each
        /// Screen maps to every control that must be visible on it. Controls listed for both the
        /// old and the new screen, such as DiagnoseButton, TopLabel and UploadButton, stay shown
        /// across a switch. Switching to or from a screen with no entry here makes the dictionary
        /// indexer throw KeyNotFoundException.
        /// </summary>
        private void InitScreenControlMap()
        {
            try
            {
                // Dictionary.Add throws on a duplicate key. The catch would log it, and only the
                // entries added before that point would exist.
                m_screenControlMap = new Dictionary<Screen, List<Control>>();
                //None
                List<Control> listNone = new List<Control>();
                // None has an empty list, so leaving the start screen hides nothing.
                m_screenControlMap.Add(Screen.None, listNone);
                //FileSelect
                List<Control> listFileSelect = new List<Control>();
                listFileSelect.Add(FileSelectPanel);
                listFileSelect.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.FileSelect, listFileSelect);
                //FileSelectWithMessage
                List<Control> listFileSelectWithMessage = new List<Control>();
                listFileSelectWithMessage.Add(FileSelectPanel);
                listFileSelectWithMessage.Add(DiagnoseButton);
                // Each WithMessage variant adds only its error label to the base screen's
                // controls, so a switch between the two toggles just that label.
                listFileSelectWithMessage.Add(FileSelectError);
                m_screenControlMap.Add(Screen.FileSelectWithMessage, listFileSelectWithMessage);
                //ESDowngradeScreen
                List<Control> listESDowngrade = new List<Control>();
                listESDowngrade.Add(ESDowngradeStartingPanel);
                listESDowngrade.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ESDowngradeScreen, listESDowngrade);
                //ESDowngradeScreenWithError
                List<Control> listESDowngradWithErr = new List<Control>();
                listESDowngradWithErr.Add(ESDowngradeStartingPanel);
                listESDowngradWithErr.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ESDowngradeScreenWithError, listESDowngradWithErr);            
                //ESDowngradeConfirmationScreen
                List<Control> listESDowngradeConfirmScr = new List<Control>();
                listESDowngradeConfirmScr.Add(ESDowngradeConfirmationPanel);
                listESDowngradeConfirmScr.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ESDowngradeConfirmationScreen, listESDowngradeConfirmScr);
                //ESDowngradeProgressScreen 
                List<Control> ESDwnGradeProgressScr = new List<Control>();
                ESDwnGradeProgressScr.Add(ESDowngradeProgressBarPanel);
                // The progress screen does not list DiagnoseButton, so the button is hidden while
                // the downgrade runs.
                m_screenControlMap.Add(Screen.ESDowngradeProgresssBarScreen, ESDwnGradeProgressScr);
                //ESDowngradeFailureScreen
                List<Control> ESDownGradeFailureScr = new List<Control>();
                ESDownGradeFailureScr.Add(ESDowngradeGeneralPanel);
                ESDownGradeFailureScr.Add(DiagnoseButton);
                // The failure, success and operation-failed screens list the same two controls, so
                // what tells them apart has to be set on ESDowngradeGeneralPanel's contents.
                m_screenControlMap.Add(Screen.ESDowngradeFailureScreen, ESDownGradeFailureScr);
                //ESDowngradeSuccessScreen
                List<Control> ESDownGradeSuccessScr = new List<Control>();
                ESDownGradeSuccessScr.Add(ESDowngradeGeneralPanel);
                ESDownGradeSuccessScr.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ESDowngradeSuccessScreen, ESDownGradeSuccessScr);
                //ESDowngradeOperationFailedScreen
                List<Control> ESDownGradeOpnFailedScr = new List<Control>();
                ESDownGradeOpnFailedScr.Add(ESDowngradeGeneralPanel);
                ESDownGradeOpnFailedScr.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ESDowngradeOperationFailedScreen, ESDownGradeOpnFailedScr);
                //Login
                List<Control> listLogin = new List<Control>();
                listLogin.Add(LoginPanel);
                listLogin.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.Login, listLogin);
                //LoginWithMessage
                List<Control> listLoginWithMessage = new List<Control>();
                listLoginWithMessage.Add(LoginPanel);
                listLoginWithMessage.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.LoginWithMessage, listLoginWithMessage);
                //DiagnoseRepair
                List<Control> listDiagnoseRepair = new List<Control>();
                listDiagnoseRepair.Add(DiagnoseRepairPanel);
                // The diagnose-and-repair screen shows only its panel, so DiagnoseButton is hidden
                // while it is up.
                m_screenControlMap.Add(Screen.DiagnoseRepair, listDiagnoseRepair);
                //No Problem
                List<Control> listNoProblem = new List<Control>();
                listNoProblem.Add(fileDiagFinalRessultScreenTopPanel);
                listNoProblem.Add(resultScreenlabel1);
                listNoProblem.Add(resultPanellinkLabel);
                m_screenControlMap.Add(Screen.NoProblem, listNoProblem);
                //Fix Failed
                List<Control> listFixFailed = new List<Control>();
                listFixFailed.Add(fileDiagFinalRessultScreenTopPanel);
                listFixFailed.Add(resultScreenlabel1);
                listFixFailed.Add(resultPanellinkLabel);
                m_screenControlMap.Add(Screen.FixFailed, listFixFailed);
                //Ask User for Show Network repair results
                List<Control> listQNdtResults = new List<Control>();
                listQNdtResults.Add(NDTResultsUserQueryPanel);
                m_screenControlMap.Add(Screen.QueryUserToShowNetworkResults, listQNdtResults);
                //Ask User for Show Network repair results
                List<Control> listQNdtResultsErr = new List<Control>();
                listQNdtResultsErr.Add(NDTResultsUserQueryPanel);
                listQNdtResultsErr.Add(ChooseNWOptionError);
                m_screenControlMap.Add(Screen.QueryUserToShowNetworkResultsErr, listQNdtResultsErr);
                //MissingNameFixFailRebuildErr
                List<Control> listMissingNameFixFailRebuildErr = new List<Control>();
                listMissingNameFixFailRebuildErr.Add(NoSuccessPanel);
                listMissingNameFixFailRebuildErr.Add(FixFailedInnerPanel);
                listMissingNameFixFailRebuildErr.Add(TopLabel);
                m_screenControlMap.Add(Screen.MissingListFixFailRebuildErr, listMissingNameFixFailRebuildErr);
                //MissingNameFixFailRebuildErrUpload
                List<Control> listMissingNameFixFailRebuildErrUpload = new List<Control>();
                listMissingNameFixFailRebuildErrUpload.Add(NoSuccessPanel);
                listMissingNameFixFailRebuildErrUpload.Add(FixFailedInnerPanel);
                listMissingNameFixFailRebuildErrUpload.Add(TopLabel);
                listMissingNameFixFailRebuildErrUpload.Add(UploadButton);
                m_screenControlMap.Add(Screen.MissingListFixFailRebuildErrUpload, listMissingNameFixFailRebuildErrUpload);
                //FixFailedWithUpload
                List<Control> listFixFailedWithUpload = new List<Control>();
                listFixFailedWithUpload.Add(NoSuccessPanel);
                listFixFailedWithUpload.Add(TopLabel);
                listFixFailedWithUpload.Add(FixFailedUploadInnerPanel);
                listFixFailedWithUpload.Add(UploadButton);
                m_screenControlMap.Add(Screen.FixFailedWithUpload, listFixFailedWithUpload);
                //FixFailedWithAdr
                List<Control> listFixFailedWithADR = new List<Control>();
                listFixFailedWithADR.Add(fileDiagFinalRessultScreenTopPanel);
                listFixFailedWithADR.Add(resultScreenlabel1);
                listFixFailedWithADR.Add(resultPanellinkLabel);
                listFixFailedWithADR.Add(resultScrenActionButton);
                // adrCreationTimelabel is the label the ADRFound case fills while this screen is
                // current.
                listFixFailedWithADR.Add(adrCreationTimelabel);
                m_screenControlMap.Add(Screen.FixFailedWithADR, listFixFailedWithADR);
                //FixFailedWithADRAndUpload
                List<Control> listFixFailedWithADRUplaod = new List<Control>();
                listFixFailedWithADRUplaod.Add(NoSuccessPanel);
                listFixFailedWithADRUplaod.Add(FixFailedADRUploadInnerPanel);
                listFixFailedWithADRUplaod.Add(TopLabel);
                listFixFailedWithADRUplaod.Add(UploadButton);
                // This screen's inner panel holds the labels that the ADRFound case positions
                // while this screen is current.
                m_screenControlMap.Add(Screen.FixFailedWithADRAndUpload, listFixFailedWithADRUplaod);
                //MissingNameFixFailDataSyncErr
                List<Control> listMissingNameFixFailDataSyncErr = new List<Control>();
                listMissingNameFixFailDataSyncErr.Add(NoSuccessPanel);
                listMissingNameFixFailDataSyncErr.Add(MissingNameFixFailInnerPanel);
                listMissingNameFixFailDataSyncErr.Add(TopLabel);
                m_screenControlMap.Add(Screen.MissingListFixFailDataSyncErr, listMissingNameFixFailDataSyncErr);
                //ProblemFixed
                List<Control> listFilesFixed = new List<Control>();
                listFilesFixed.Add(TopLabel);
                listFilesFixed.Add(FileFixedPanel);
                listFilesFixed.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.ProblemFixed, listFilesFixed);
                //NDTOnlyResult
                List<Control> listNDTOnlyResult = new List<Control>();
                listNDTOnlyResult.Add(fileDiagFinalRessultScreenTopPanel);
                listNDTOnlyResult.Add(bottomPanelflowLayoutPanel1);
                m_screenControlMap.Add(Screen.NDTOnlyResult, listNDTOnlyResult);
                //NetworkCheckRepair
                List<Control> listNetworkCheckRepair = new List<Control>();
                listNetworkCheckRepair.Add(bottomPanelflowLayoutPanel1);
                m_screenControlMap.Add(Screen.NetworkCheckRepair, listNetworkCheckRepair);
                //NDTResultsSuccess
                List<Control> listNDTResultsSuccess = new List<Control>();
                // NDTResultsSuccess has an empty list, so switching to it hides every control of
                // the previous screen.
                m_screenControlMap.Add(Screen.NDTResultsSuccess, listNDTResultsSuccess);
                //Customer Information
                List<Control> listCustInfo = new List<Control>();
                listCustInfo.Add(CustomerInfoPanel);
                listCustInfo.Add(TopLabel);
                listCustInfo.Add(UploadButton);
                m_screenControlMap.Add(Screen.CustomerInformation, listCustInfo);
                //Upload
                List<Control> listUploadScr = new List<Control>();
                listUploadScr.Add(UploadPanel);
                m_screenControlMap.Add(Screen.Upload, listUploadScr);
                //ResumeUpload
                List<Control> listResumeUploadScr = new List<Control>();
                listResumeUploadScr.Add(UploadPanel);
                listResumeUploadScr.Add(ResumeButton);
                m_screenControlMap.Add(Screen.ResumeUpload, listResumeUploadScr);
                //UploadCompleted
                List<Control> listUploadCompletedScr = new List<Control>();
                listUploadCompletedScr.Add(UploadPanel);
                m_screenControlMap.Add(Screen.UploadCompleted, listUploadCompletedScr);
                //Advanced
                List<Control> listAdvanced = new List<Control>();
                listAdvanced.Add(AdvancedPanel);
                listAdvanced.Add(TopLabel);
                listAdvanced.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.Advanced, listAdvanced);
                //Hosting Server
                List<Control> listHostingServer = new List<Control>();
                listHostingServer.Add(RemoteHostPanel);
                listHostingServer.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.HostingServer, listHostingServer);
                //Hosting Server With Msg
                List<Control> listHostingSrvrWithMsg = new List<Control>();
                listHostingSrvrWithMsg.Add(RemoteHostPanel);
                listHostingSrvrWithMsg.Add(DiagnoseButton);
                listHostingSrvrWithMsg.Add(RemoteHostNameErr);
                m_screenControlMap.Add(Screen.HostingServerWithErrMsg, listHostingSrvrWithMsg);
                //SharingFolders
                List<Control> listSharingFolders = new List<Control>();
                listSharingFolders.Add(ShareFoldersQueryPanel);
                m_screenControlMap.Add(Screen.SharingFolders, listSharingFolders);
                //AutoUpgrade
                List<Control> listAutoUpgrade = new List<Control>();
                listAutoUpgrade.Add(AutoupgradePanel);
                listAutoUpgrade.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.QBUpgradeScreen, listAutoUpgrade);
                //AutoUpgradeResult
                List<Control> listAutoUpgradeResult = new List<Control>();
                listAutoUpgradeResult.Add(AutoupgradeResultPanel);
                listAutoUpgrade.Add(DiagnoseButton);
                m_screenControlMap.Add(Screen.QBFDUpgradeResultScreen, listAutoUpgradeResult);
                //FileDiagFinalResultScreenFixed
                var listFileDiagFinalResultScreenFixed = new List<Control>();
                listFileDiagFinalResultScreenFixed.Add(fileDiagFinalRessultScreenTopPanel);
                listFileDiagFinalResultScreenFixed.Add(resultPanellinkLabel);
                listFileDiagFinalResultScreenFixed.Add(resultScrenActionButton);
                listFileDiagFinalResultScreenFixed.Add(resultScreenlabel1);
                listFileDiagFinalResultScreenFixed.Add(needHelpBottompanellinkLabel1);
                listFileDiagFinalResultScreenFixed.Add(bottomPanelflowLayoutPanel1);
                // The final-result and ADR-restore screens list the same six controls.
                // DoScreenSpecificChangesBeforeEnable tells them apart through the flag it passes
                // to doFinalScreenSpecificChanges.
                m_screenControlMap.Add(Screen.FileDiagFinalResultScreenFixed, listFileDiagFinalResultScreenFixed);
                //ADRRestoreSuccessScreen
                var listADRRestoreSuccessScreen = new List<Control>();
                listADRRestoreSuccessScreen.Add(fileDiagFinalRessultScreenTopPanel);
                listADRRestoreSuccessScreen.Add(resultPanellinkLabel);
                listADRRestoreSuccessScreen.Add(resultScreenlabel1);
                listADRRestoreSuccessScreen.Add(resultScrenActionButton);
                listADRRestoreSuccessScreen.Add(needHelpBottompanellinkLabel1);
                listADRRestoreSuccessScreen.Add(bottomPanelflowLayoutPanel1);
                m_screenControlMap.Add(Screen.ADRRestoreSuccessScreen, listADRRestoreSuccessScreen);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the map keeps whatever entries were added before
                // the failure.
                log.Error("FDTScreen InitScreenControlMap Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Requests a screen change from any thread. Off the UI thread it queues the change with
        /// BeginInvoke and returns at once, so CurrentScreen may not be updated yet when the call
        /// returns.
        /// </summary>
        private void SetScreen(Screen nextScreen)
        {
            if (InvokeRequired)
            {
                Object[] _params = new Object[1] { nextScreen};
                BeginInvoke(m_setScreenDelegate, _params);
            }
            else
            {
                ActualSetScreen(nextScreen);
            }

        }

        /// <summary>
        /// Runs before visibility changes, so the two final-result screens, which share controls,
        /// have their content set first. The flag is true only for the ADR restore success screen.
        /// </summary>
        private void DoScreenSpecificChangesBeforeEnable(Screen nextScreen)
        {

            if (nextScreen == Screen.FileDiagFinalResultScreenFixed)
            {

                doFinalScreenSpecificChanges(false);
            }
            else if (nextScreen == Screen.ADRRestoreSuccessScreen)
            {
                doFinalScreenSpecificChanges(true);
            }
        }

        /// <summary>
        /// Performs the switch on the UI thread. CloseApp closes the form without touching the map
        /// or CurrentScreen, and a request for the screen already showing does nothing.
        /// </summary>
        private void ActualSetScreen(Screen nextScreen)
        {
            if (nextScreen == Screen.CloseApp)
            {
                this.Close();
                return;
            }

            if (m_controller.CurrentScreen != nextScreen)
            {
                DoScreenSpecificChangesBeforeEnable(nextScreen);

                // Hides only the controls missing from the next screen's list, so shared controls
                // are never switched off and on. For example, going from FileSelect to
                // FileSelectWithMessage hides nothing and then shows FileSelectError.
                foreach (Control widget in m_screenControlMap[m_controller.CurrentScreen])
                {
                    if (!m_screenControlMap[nextScreen].Contains(widget))
                    {
                        widget.Visible = false;
                    }
                }

                foreach (Control widget in m_screenControlMap[nextScreen])
                {
                    widget.Visible = true;
                }

                // DoScreenSpecificChanges runs after the new controls are visible but before
                // CurrentScreen changes, so during it CurrentScreen still names the old screen.
                DoScreenSpecificChanges(nextScreen);
                // PreviousScreen must be set before CurrentScreen is overwritten, or it would
                // record the new screen.
                m_controller.PreviousScreen = m_controller.CurrentScreen;
                m_controller.CurrentScreen = nextScreen;
            }

        }

        /// <summary>
        /// Shows or hides the upgrade screen's backup link and UpgradeNoQBLabel. With false, it
        /// sends UgradeNoNewQBflowLayoutPanel to the back and suspends its layout. With true, it
        /// also hides the combo box and its label, and does the same to
        /// UpgradeMultiQBflowLayoutPanel.
        /// </summary>
        private void SetAutoUpgradeCtrlsVisibleState(bool enable)
        {
                UpgradeBackuplinkLabel.Visible = enable;
                UpgradeNoQBLabel.Visible = enable;
                
                if(enable == false)
                {
                    UgradeNoNewQBflowLayoutPanel.SendToBack();
                    // SuspendLayout stops layout logic for that panel until ResumeLayout is called
                    // on it.
                    UgradeNoNewQBflowLayoutPanel.SuspendLayout();
                }
                else
                {
                    MulitiQBComboBox.Visible = false;
                    MultiQBComoboLabel.Visible = false; 
                    UpgradeMultiQBflowLayoutPanel.SendToBack();
                    UpgradeMultiQBflowLayoutPanel.SuspendLayout();
                }
        }
    }
}
