using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NetworkRepairCore;
using Utilities;

namespace DBRepairTool
{
    /// <summary>
    /// Receives every user action of FDTScreen, drives the cores (file diagnosis, network check,
    /// installed products, tracking) and tells the form which screen and status to show. Created
    /// by the form on its UI thread; work that takes time runs on a worker thread, and the events
    /// the form handles only on the UI thread are posted back to it.
    /// </summary>
    public partial class Controller
    {
        #region events
        public event ScreenChangeEventHandler ScreenChangeEvent;
        public event StatusMessageChangeEventHandler StatusMessageChangeEvent;
        public event CloseApplicationEventHandler CloseAppEvent;
        public event BringApplicationToFrontEventHandler BringAppFrontEvent;
        public event UpdateTrackingHandler TrackDataEvent;
        public event CloseBtnGrayOutEventHandler CloseBtnGrayOutEvent;
        #endregion

        #region cores
        public DBRepairCore.DBRepairCore m_DBCore;
        public NetworkRepair m_NWCore;
        public CleanSheetTracker m_tracker;
        public QBProducts m_qbProducts;
        public AutoDataRecovery m_adr;
        #endregion

        #region state the form reads and writes
        public Screen CurrentScreen { get; set; }
        public Screen PreviousScreen { get; set; }
        public string CompanyFileFullPath { get; set; }
        public string orgCompanyFileFullPath;
        public string LastCheckedCompanyFile { get; private set; }
        public string FDTErrorCode { get; set; }
        public bool FileDiagnosis { get; set; }
        public bool RunNDT { get; set; }
        public bool m_bOptionFileAndNetwork = true;
        public bool m_bNDTResultOnly = false;
        public bool m_fileDiagOnly = false;
        public bool m_localHostNDT = false;
        public bool m_issueRepaired = false;
        public bool autoUpgradeFlag = false;
        public bool IsESDowngradeLogin { get; private set; }
        public int ESDowngradeEmailOTPServiceValidationErrorCode { get; set; }
        public DBCompanyDowngradeResult ESDowngradeResult { get; private set; }
        public static string ESDowngradeOTPErrorStr = "";
        public static string ESDowngradeEmailErrorStr = "";
        public string DiagResMissingNames { get; private set; }
        public NetworkConnectivityStatus NetworkCheckStatus { get; set; }
        #endregion

        private static ILogger log = new QBFDLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The form's context: UI-only events are posted through it.
        /// </summary>
        private readonly SynchronizationContext m_uiContext;
        private Thread m_fileVersionThread;
        private Thread m_worker;
        private volatile bool m_cancelled = false;
        private bool m_remoteHostNDT = false;
        private bool m_forceFix6130 = false;
        private bool m_forceFixDataSync = false;
        private bool m_forceUR = false;

        public Controller()
        {
            m_uiContext = SynchronizationContext.Current ?? new SynchronizationContext();
            RunNDT = true;
            CurrentScreen = Screen.None;
            m_tracker = new CleanSheetTracker();
            try
            {
                // The engine logs through these callbacks, so they are registered before the first
                // engine call.
                QBFD.Utils.Proxy.InitProxy();
            }
            catch (Exception ex)
            {
                log.Error("Controller: InitProxy failed " + ex.Message);
            }
            m_DBCore = new DBRepairCore.DBRepairCore();
            m_DBCore.SplunkTracker = m_tracker;
            m_adr = new AutoDataRecovery();
            m_adr.SplunkTracker = m_tracker;
            SUMConfig.ReadSUMPolicy();
            m_NWCore = new NetworkRepair();
            m_qbProducts = new QBProducts();
        }

        #region raising events
        private void RaiseScreen(Screen nextScreen)
        {
            log.Info("Next screen : " + nextScreen);
            if (ScreenChangeEvent != null)
                ScreenChangeEvent(this, new ScreenChangeEventArgs(nextScreen));
        }

        private void RaiseStatus(UpdateState state, string message)
        {
            if (StatusMessageChangeEvent != null)
                StatusMessageChangeEvent(this, new StatusMessageChangeEventArgs(state, message));
        }

        /// <summary>
        /// Runs the action on the form's UI thread, at once when already there.
        /// </summary>
        private void OnUiThread(Action action)
        {
            if (SynchronizationContext.Current == m_uiContext)
                action();
            else
                m_uiContext.Post(delegate { action(); }, null);
        }

        private void RaiseTrackData()
        {
            OnUiThread(delegate
            {
                if (TrackDataEvent != null)
                    TrackDataEvent();
            });
        }

        private void CloseApp()
        {
            OnUiThread(delegate
            {
                if (CloseAppEvent != null)
                    CloseAppEvent();
                else
                    RaiseScreen(Screen.CloseApp);
            });
        }

        private void RunWorker(string name, Action work)
        {
            m_cancelled = false;
            m_worker = new Thread(delegate ()
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    log.Error(name + " failed: " + ex);
                    if (!m_cancelled)
                        OnUiThread(delegate { RaiseStatus(UpdateState.ShowUserErrMsg, "The tool could not finish: " + ex.Message); });
                }
            });
            m_worker.Name = name;
            m_worker.IsBackground = true;
            m_worker.Start();
        }
        #endregion

        /// <summary>
        /// The single entry of every user action; data is what the form passes with it.
        /// </summary>
        public void NotifyUserAction(UserAction action, object data = null)
        {
            log.Info("User action : " + action + " on " + CurrentScreen);
            switch (action)
            {
                case UserAction.Cancel:
                    Cancel();
                    break;
                case UserAction.Close:
                    CloseApp();
                    break;
                case UserAction.Login:
                    Login(data as LoginInfo);
                    break;
                case UserAction.DiagFailed:
                    RunWorker("DiagFailed", FileDiagFailed);
                    break;
                case UserAction.ForceFix6130:
                    m_forceFix6130 = (bool)data;
                    break;
                case UserAction.ForceFixDataSync:
                    m_forceFixDataSync = (bool)data;
                    break;
                case UserAction.ManualUR:
                    m_forceUR = (bool)data;
                    break;
                case UserAction.LocalHostNDT:
                    m_localHostNDT = (bool)data;
                    // Network-only diagnosis lists the network problems even after file-only was
                    // picked first; file-only diagnosis shows no network block.
                    if (m_localHostNDT)
                        FileDiagnosis = false;
                    if (FileDiagnosis && !m_bOptionFileAndNetwork && !m_bNDTResultOnly)
                        RunNDT = false;
                    break;
                case UserAction.RemoteHostNDT:
                    m_remoteHostNDT = (bool)data;
                    break;
                case UserAction.AdvancedFix:
                    RaiseScreen(Screen.Advanced);
                    break;
                case UserAction.DoADRTLGMergeDiagnoses:
                    if ((bool)data)
                        CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.ADR_TLG_MERGE_BEFORE_DIAGNOSE;
                    break;
                case UserAction.RetryCopy:
                case UserAction.ForcecloseQBAndRetryCopy:
                    RetryCopy(action == UserAction.ForcecloseQBAndRetryCopy);
                    break;
                case UserAction.DoNetworkDiagnosis:
                    DoNetworkDiagnosis();
                    break;
                case UserAction.NetworkCheckResult:
                    RaiseTrackData();
                    break;
                case UserAction.ShareCompanyFileFolder:
                    ShareCompanyFileFolder();
                    break;
                case UserAction.FixAdvNetworkSharingOptions:
                    m_NWCore.LaunchControlPanelNetworkSharingWnd();
                    break;
                case UserAction.CareAgentUsed:
                    m_tracker.AddToSplunkDictionary("CareAgent", "1");
                    break;
                default:
                    bool handled = false;
                    OnRecoveryAction(action, data, ref handled);
                    OnUploadAction(action, data, ref handled);
                    OnESDowngradeAction(action, data, ref handled);
                    OnUpgradeAction(action, data, ref handled);
                    OnSupportAction(action, data, ref handled);
                    if (!handled)
                        log.Info("No handling for user action " + action);
                    break;
            }
        }

        #region actions of the jobs in the other Controller files
        /// <summary>
        /// UseADR: restore from the automatic backup copy (Controller.Recovery.cs).
        /// </summary>
        partial void OnRecoveryAction(UserAction action, object data, ref bool handled);
        /// <summary>
        /// UploadFile, UploadCustInfo, ResumeUpload, UploadLog (Controller.Upload.cs).
        /// </summary>
        partial void OnUploadAction(UserAction action, object data, ref bool handled);
        /// <summary>
        /// The DoESDowngrade* actions (Controller.ESDowngrade.cs).
        /// </summary>
        partial void OnESDowngradeAction(UserAction action, object data, ref bool handled);
        /// <summary>
        /// QBUpgradeAction, OpenUpgradedFile (Controller.Upgrade.cs).
        /// </summary>
        partial void OnUpgradeAction(UserAction action, object data, ref bool handled);
        /// <summary>
        /// Hot keys, help links, the read-me, feedback (Controller.Support.cs).
        /// </summary>
        partial void OnSupportAction(UserAction action, object data, ref bool handled);
        /// <summary>
        /// Cancel on the screens of a job that stops its own work (an upload).
        /// </summary>
        partial void OnCancel(ref bool handled);
        /// <summary>
        /// A login for a job other than the file diagnosis (the enterprise downgrade).
        /// </summary>
        partial void OnLogin(LoginInfo li, ref bool handled);
        #endregion

        /// <summary>
        /// Starts work on a company file: checks it, remembers it, reads its version in the
        /// background and moves to the login, or to the server/workstation question for a network
        /// diagnosis alone.
        /// </summary>
        public void FileSelected(string companyFile)
        {
            if (string.IsNullOrEmpty(companyFile) || !File.Exists(companyFile))
            {
                RaiseScreen(Screen.FileSelectWithMessage);
                RaiseStatus(UpdateState.FileSelect, "Choose a company file that exists.");
                return;
            }
            if (companyFile != CompanyFileFullPath)
                m_backupDone = m_workingCopyReady = false;
            CompanyFileFullPath = companyFile;
            LastCheckedCompanyFile = companyFile;
            IsESDowngradeLogin = false;
            m_tracker.AddToSplunkDictionary("Mode", m_bNDTResultOnly ? "Network" : (m_bOptionFileAndNetwork ? "FileAndNetwork" : "File"));
            if (!string.IsNullOrEmpty(FDTErrorCode))
                m_tracker.AddToSplunkDictionary("FDTErrorCode", FDTErrorCode);

            m_fileVersionThread = new Thread(delegate () { m_DBCore.ValidateQB2011OlderVersion(companyFile); });
            m_fileVersionThread.IsBackground = true;
            m_fileVersionThread.Start();

            RaiseScreen(m_bNDTResultOnly ? Screen.QueryUserToShowNetworkResults : Screen.Login);
        }

        public void WaitForQBFileVersionThread()
        {
            if (m_fileVersionThread != null)
                m_fileVersionThread.Join();
        }

        /// <summary>
        /// Cancel on the Advanced screen with the remote-host option goes to the host name entry;
        /// during a diagnosis it stops the engine and cleans up; otherwise the tool closes.
        /// </summary>
        private void Cancel()
        {
            bool handled = false;
            OnCancel(ref handled);
            if (handled)
                return;
            if (CurrentScreen == Screen.Advanced && m_remoteHostNDT)
            {
                RaiseScreen(Screen.HostingServer);
                return;
            }
            if (CurrentScreen == Screen.DiagnoseRepair)
            {
                m_cancelled = true;
                Util.KillDbProc();
                try
                {
                    CleanUpWorkingCopy();
                }
                catch (Exception ex)
                {
                    log.Error("Cancel: " + ex.Message);
                }
            }
            CloseApp();
        }

        /// <summary>
        /// Everything left to do before the process ends: the tracking data not sent yet, and the
        /// engine and working copy of a diagnosis still running.
        /// </summary>
        public void CheckDataUpload()
        {
            try
            {
                if (m_worker != null && m_worker.IsAlive)
                {
                    m_cancelled = true;
                    Util.KillDbProc();
                    CleanUpWorkingCopy();
                }
                m_tracker.FileName = CompanyFileFullPath;
                m_tracker.UpdateTrackingData();
            }
            catch (Exception ex)
            {
                log.Error("CheckDataUpload: " + ex.Message);
            }
        }

        /// <summary>
        /// Whether sending the company file to support is offered in this run: while the support
        /// receiver is there.
        /// </summary>
        public bool isUploadAvailable()
        {
            return Directory.Exists(SupportReceiverFolder);
        }

        #region queries of the form
        public bool NeedAdminProcess
        {
            get
            {
                try
                {
                    return m_NWCore.IsEelevatedAdminPreviliageReq();
                }
                catch (Exception ex)
                {
                    log.Error("NeedAdminProcess: " + ex.Message);
                    return false;
                }
            }
        }

        public bool IsOSVistaORHigherVer
        {
            get { return Util.IsOSVistaOrHighierVersion(); }
        }

        public int NumberOfQuickBooks()
        {
            return m_qbProducts == null ? 0 : m_qbProducts.NumberOfQBVersions;
        }

        public void GetAdvancedFixFlags(out bool fix6130, out bool fixDataSync, out bool showBtn, out bool fastSearchWA, out bool deepSearchWA, out bool doProAct0, out string fdtVersion)
        {
            fix6130 = m_forceFix6130;
            fixDataSync = m_forceFixDataSync;
            showBtn = RunNDT;
            fastSearchWA = false;
            deepSearchWA = false;
            doProAct0 = RunNDT;
            fdtVersion = "Version " + typeof(Controller).Assembly.GetName().Version;
        }

        public bool IsFileLocal()
        {
            try
            {
                return m_NWCore.isLocalFile();
            }
            catch (Exception ex)
            {
                log.Error("IsFileLocal: " + ex.Message);
                return true;
            }
        }

        public string MachineHostName()
        {
            return m_NWCore.HostName ?? "";
        }

        public bool GetBlockingPortsInfo(out string info)
        {
            return m_NWCore.GetBlockingPortsInfo(out info);
        }

        /// <summary>
        /// The program that opens the repaired file: the one that started the tool, the one the
        /// automatic backup copy was restored for, or the installed version matching the file.
        /// </summary>
        public string GetQBWExe()
        {
            if (!string.IsNullOrEmpty(CmdArguments.QBDTPath) && File.Exists(CmdArguments.QBDTPath))
                return CmdArguments.QBDTPath;
            if (m_adr.ADRInvokeSuccess && !string.IsNullOrEmpty(m_adr.QBExePath))
                return m_adr.QBExePath;
            string exePath = "";
            if (!string.IsNullOrEmpty(CompanyFileFullPath) && Util.IsMatchingInstallationFound(CompanyFileFullPath, false, ref exePath))
                return exePath;
            return null;
        }
        #endregion
    }
}
