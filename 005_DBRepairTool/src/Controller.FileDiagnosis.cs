using System;
using System.IO;
using Utilities;
using FileDiagnosesStatus = DBRepairCore.FileDiagnosesStatus;

namespace DBRepairTool
{
    /// <summary>
    /// The file diagnosis: backup, automatic backup copy search, working copy, login, the two
    /// diagnosis stages, copy back, clean-up, and the choice of the result screen.
    /// </summary>
    public partial class Controller
    {
        private LoginInfo m_loginInfo;
        private bool m_backupDone = false;
        private bool m_workingCopyReady = false;
        private Screen m_resultScreen = Screen.FixFailed;
        /// <summary>
        /// Held in a field: the engine calls it back while a diagnosis runs.
        /// </summary>
        private DBRepairCore.DBRepairCore.StatusUpdater m_statusUpdater;

        private void Login(LoginInfo li)
        {
            // Login(null) follows the upgrade question and reuses the login given before it.
            if (li != null)
                m_loginInfo = li;
            bool handled = false;
            OnLogin(m_loginInfo, ref handled);
            if (handled)
                return;
            RaiseScreen(Screen.DiagnoseRepair);
            RunWorker("DiagnoseRepair", DiagnoseRepair);
        }

        private void StatusUpdate(string message)
        {
            if (!m_cancelled)
                RaiseStatus(UpdateState.DiagnoseRepair, message);
        }

        /// <summary>
        /// The background chain of a file diagnosis (runs on the worker thread).
        /// </summary>
        private void DiagnoseRepair()
        {
            if (m_statusUpdater == null)
                m_statusUpdater = new DBRepairCore.DBRepairCore.StatusUpdater(StatusUpdate);
            string file = CompanyFileFullPath;
            if (!m_backupDone)
            {
                Backup(file);
                m_backupDone = true;
            }
            // After a refused login the working copy is kept for the next try.
            if (!m_workingCopyReady && !CopyToWorkingDir(file))
                return;
            ContinueAfterCopy();
        }

        /// <summary>
        /// BACKUP: keeps the original and its log aside, and records the log and automatic backup
        /// copies the merge may need.
        /// </summary>
        private void Backup(string file)
        {
            StatusUpdate("Creating a backup of your company file...");
            m_DBCore.bCompanyFileName = m_DBCore.BackupQBWFile(file);
            m_DBCore.BackupTlgFile(file);
            m_DBCore.TrackOrgTlgInfo(file);
            try
            {
                m_adr.FindAutoDataRecovery(file);
                m_adr.CheckForADRFile();
                m_DBCore.ADR_FileName = m_adr.ADR_FileFullPath;
                m_DBCore.ADR_TLGFileName = m_adr.AdrTlgFile;
                m_DBCore.OldAdrQBWFile = m_adr.OldAdrQBWFile;
                m_DBCore.OldAdrTlgFile = m_adr.AdrOldTlgFile;
            }
            catch (Exception ex)
            {
                log.Error("Automatic backup copy search failed: " + ex.Message);
            }
        }

        /// <summary>
        /// COPY_QBFILE: makes the working copy. A file in use asks the user (copy dialog), no disk
        /// space ends the run with a message.
        /// </summary>
        private bool CopyToWorkingDir(string file)
        {
            StatusUpdate("Copying your company file...");
            int ret = m_DBCore.CreateWrDirectory_CopyFile(file);
            m_workingCopyReady = ret == 1;
            if (ret == 1)
                return true;
            if (ret == (int)DBRepairCore.DF_GetFileStatus.DF_GFS_NOSPACE)
            {
                OnUiThread(delegate
                {
                    RaiseStatus(UpdateState.ShowUserErrMsg, "There is not enough free disk space to diagnose this company file.");
                    RaiseScreen(Screen.FileSelect);
                });
                return false;
            }
            OnUiThread(delegate
            {
                RaiseStatus(UpdateState.ShowUserCopyErrMsg, "The company file is in use. Close the program that has it open and try again.");
            });
            return false;
        }

        /// <summary>
        /// Try again after the copy dialog, optionally closing the application that holds the
        /// file first.
        /// </summary>
        private void RetryCopy(bool closeApplication)
        {
            RunWorker("RetryCopy", delegate
            {
                if (closeApplication)
                {
                    Util.DeleteRunningQBProcs(false, CmdArguments.QBDTPath);
                    Util.DeleteRunningQBDBMgrProcs(CmdArguments.QBDTPath);
                }
                if (CopyToWorkingDir(CompanyFileFullPath))
                    ContinueAfterCopy();
            });
        }

        /// <summary>
        /// LOGIN and DIAGNOSE_REPAIR on the working copy, then the result.
        /// </summary>
        private void ContinueAfterCopy()
        {
            string file = CompanyFileFullPath;
            string user = m_loginInfo == null ? "" : m_loginInfo.UserName;
            string pwd = m_loginInfo == null ? "" : m_loginInfo.Password;

            StatusUpdate("Checking the login...");
            int loginFlag = m_DBCore.ValidateUserIdPwd(m_statusUpdater, m_DBCore.wCompnanyFile, user, pwd);
            bool corrupted = m_DBCore.isFileCorrupted(m_DBCore.wCompnanyFile);
            if (m_cancelled)
                return;
            if (loginFlag == 0 && !corrupted)
            {
                // A wrong password on an undamaged file: the form counts the retries.
                m_tracker.AddToSplunkDictionary("Login", "Failed");
                OnUiThread(delegate { RaiseScreen(Screen.LoginWithMessage); });
                return;
            }

            StatusUpdate("Diagnosing your company file...");
            ulong ret = m_DBCore.StageOneDiagnose(file, user, pwd, autoUpgradeFlag);
            if (ret == 0 && !m_cancelled)
            {
                ret = m_DBCore.Diagnose_RepairFileIssues(file, user, pwd, m_forceFix6130, m_forceUR, autoUpgradeFlag);
            }
            else
            {
                ret |= FileDiagnosesStatus.INVALID_DB;
            }
            if (m_cancelled)
                return;
            ChooseResult(file, ret);
            CleanUpWorkingCopy();
            FinishFileDiagnosis();
        }

        private void CleanUpWorkingCopy()
        {
            m_workingCopyReady = false;
            m_DBCore.CleanUpWrokingDir();
        }

        /// <summary>
        /// Sets m_resultScreen and the tracked result from what the engine returned.
        /// </summary>
        private void ChooseResult(string file, ulong ret)
        {
            string problem = "", solution = "";
            m_DBCore.GetFileDiagnosticStatus(file, ref problem, ref solution);
            int fixedCount = m_DBCore.GetNumIssueFixedCount();
            int unfixedCount = m_DBCore.GetNumNonFixedCount();
            const ulong failed = (ulong)(DBRepairCore.DF_GetFileStatus.DF_GFS_INVALID_FILE | DBRepairCore.DF_GetFileStatus.DF_GFS_CWDPWDCHANGED
                | DBRepairCore.DF_GetFileStatus.DF_GFS_PWD_NEEDED | DBRepairCore.DF_GetFileStatus.DF_GFS_NEEDCHKDSK | DBRepairCore.DF_GetFileStatus.DF_GFS_SEATACCESS)
                | FileDiagnosesStatus.QB_STEP_UPGRADE_FAILED | FileDiagnosesStatus.INVALID_DB | FileDiagnosesStatus.UNLOAD_RELOAD_ERROR;
            const ulong repaired = FileDiagnosesStatus.DB_ISSUE_FIXED | FileDiagnosesStatus.UNLOAD_RELOAD_SUCESS | FileDiagnosesStatus.DB_LOGIN_ISSUE_FIXED;

            m_issueRepaired = false;
            if ((ret & failed) != 0 || unfixedCount > 0)
            {
                if (!m_forceFixDataSync && m_DBCore.GetPublications() > 0)
                    m_resultScreen = Screen.MissingListFixFailDataSyncErr;
                else if (m_DBCore.ShouldShowNameListFixMessage() || m_DBCore.ShouldShowAllActiveNamesFixMessage())
                {
                    DiagResMissingNames = DBRepairCore.DBRepairCore.GetNameInfoDetailString();
                    m_resultScreen = isUploadAvailable() ? Screen.MissingListFixFailRebuildErrUpload : Screen.MissingListFixFailRebuildErr;
                }
                else
                    m_resultScreen = FailureScreen(file);
            }
            else if (autoUpgradeFlag)
                m_resultScreen = Screen.QBFDUpgradeResultScreen;
            else if ((ret & repaired) != 0 || fixedCount > 0)
            {
                m_issueRepaired = true;
                m_resultScreen = Screen.FileDiagFinalResultScreenFixed;
            }
            else
                m_resultScreen = Screen.NoProblem;
            m_tracker.Result = m_DBCore.GetResultForTracking();
            if (string.IsNullOrEmpty(m_tracker.Result))
                m_tracker.Result = m_resultScreen.ToString();
            log.Info(string.Format("Diagnosis result {0:X} ({1} fixed, {2} not fixed) : {3}", ret, fixedCount, unfixedCount, m_resultScreen));
        }

        /// <summary>
        /// The failure screen: with the automatic backup copy when one was found.
        /// </summary>
        private Screen FailureScreen(string file)
        {
            if (!m_adr.ADRFound)
            {
                try
                {
                    m_adr.FindAutoDataRecovery(file);
                    m_adr.CheckForADRFile();
                }
                catch (Exception ex)
                {
                    log.Error("Automatic backup copy search failed: " + ex.Message);
                }
            }
            if (m_adr.ADRFound)
                return isUploadAvailable() ? Screen.FixFailedWithADRAndUpload : Screen.FixFailedWithADR;
            return isUploadAvailable() ? Screen.FixFailedWithUpload : Screen.FixFailed;
        }

        /// <summary>
        /// After the file part: the network part for a combined diagnosis, otherwise the result.
        /// </summary>
        private void FinishFileDiagnosis()
        {
            if (m_bOptionFileAndNetwork && RunNDT)
                OnUiThread(delegate { RaiseScreen(Screen.QueryUserToShowNetworkResults); });
            else
                RaiseTrackData();
        }

        /// <summary>
        /// FileDiagFailed: the user gave up (login retries or the copy dialog).
        /// </summary>
        private void FileDiagFailed()
        {
            Util.KillDbProc();
            CleanUpWorkingCopy();
            m_resultScreen = FailureScreen(CompanyFileFullPath);
            if (string.IsNullOrEmpty(m_tracker.Result))
                m_tracker.Result = "DiagFailed";
            RaiseTrackData();
        }

        /// <summary>
        /// Shows the result screen the diagnosis chose (on the UI thread), with the time of the
        /// automatic backup copy on the screens that offer it (in the culture the form parses it in).
        /// </summary>
        public void DoShowDiagnosisScreen()
        {
            Screen screen = m_bNDTResultOnly ? Screen.NDTOnlyResult : m_resultScreen;
            RaiseScreen(screen);
            if (screen == Screen.FixFailedWithADR || screen == Screen.FixFailedWithADRAndUpload)
                RaiseStatus(UpdateState.ADRFound, m_adr.ADRCopyCreationTime.ToString("MM/dd/yyyy h:mm tt"));
            System.Windows.Forms.Application.UseWaitCursor = false;
        }
    }
}
