namespace DBRepairTool.FDTUploadDataToQuickbase
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tracking.example/")]
    public partial class QBNDTTrackingData
    {
        
        private string iPAddressField;
        
        private string toolVersionField;
        
        private string osField;
        
        private string processorField;
        
        private int problemFoundField;
        
        private int fixAttemptedField;
        
        private int problemFixedField;
        
        private int hostingServerOnlyField;
        
        private int reverseIPLookupField;
        
        private int reverseIPLookupAfterField;
        
        private int portFinderServiceField;
        
        private int portFinderServiceAfterField;
        
        private int dBServiceReachableField;
        
        private int dBServiceReachableAfterField;
        
        private int fileOpenStatusField;
        
        private int fileOpenStatusAfterField;
        
        private int fileDirWritableField;
        
        private int fileDirWritableAfterField;
        
        private int windowsFirewallBlockingField;
        
        private int openPortsClickedField;
        
        private int windowsFirewallFixedField;
        
        private string windowsFirewallFailedReasonField;
        
        private string thirdPartyFirewallField;
        
        private int hostingModeField;
        
        private int fixAvailableField;
        
        private int fixClickedField;
        
        private int fixSuccessField;
        
        private string fixFailedReasonField;
        
        private int scanFolderClickedField;
        
        private int folderSharedField;
        
        private int folderShareClickedField;
        
        private int folderShareSuceededField;
        
        private int testConnectivityClickedField;
        
        private int testConnectivitySucceededField;
        
        private string testConnectivityFailedReasonField;
        
        private int qBVersionField;
        
        private int qBReleaseField;
        
        private string qBFlavourField;
        
        private string timeTakenField;
        
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
        
        public string ToolVersion {
            get {
                return this.toolVersionField;
            }
            set {
                this.toolVersionField = value;
            }
        }
        
        public string OS {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }
        
        public string Processor {
            get {
                return this.processorField;
            }
            set {
                this.processorField = value;
            }
        }
        
        public int ProblemFound {
            get {
                return this.problemFoundField;
            }
            set {
                this.problemFoundField = value;
            }
        }
        
        public int FixAttempted {
            get {
                return this.fixAttemptedField;
            }
            set {
                this.fixAttemptedField = value;
            }
        }
        
        public int ProblemFixed {
            get {
                return this.problemFixedField;
            }
            set {
                this.problemFixedField = value;
            }
        }
        
        public int HostingServerOnly {
            get {
                return this.hostingServerOnlyField;
            }
            set {
                this.hostingServerOnlyField = value;
            }
        }
        
        public int ReverseIPLookup {
            get {
                return this.reverseIPLookupField;
            }
            set {
                this.reverseIPLookupField = value;
            }
        }
        
        public int ReverseIPLookupAfter {
            get {
                return this.reverseIPLookupAfterField;
            }
            set {
                this.reverseIPLookupAfterField = value;
            }
        }
        
        public int PortFinderService {
            get {
                return this.portFinderServiceField;
            }
            set {
                this.portFinderServiceField = value;
            }
        }
        
        public int PortFinderServiceAfter {
            get {
                return this.portFinderServiceAfterField;
            }
            set {
                this.portFinderServiceAfterField = value;
            }
        }
        
        public int DBServiceReachable {
            get {
                return this.dBServiceReachableField;
            }
            set {
                this.dBServiceReachableField = value;
            }
        }
        
        public int DBServiceReachableAfter {
            get {
                return this.dBServiceReachableAfterField;
            }
            set {
                this.dBServiceReachableAfterField = value;
            }
        }
        
        public int FileOpenStatus {
            get {
                return this.fileOpenStatusField;
            }
            set {
                this.fileOpenStatusField = value;
            }
        }
        
        public int FileOpenStatusAfter {
            get {
                return this.fileOpenStatusAfterField;
            }
            set {
                this.fileOpenStatusAfterField = value;
            }
        }
        
        public int FileDirWritable {
            get {
                return this.fileDirWritableField;
            }
            set {
                this.fileDirWritableField = value;
            }
        }
        
        public int FileDirWritableAfter {
            get {
                return this.fileDirWritableAfterField;
            }
            set {
                this.fileDirWritableAfterField = value;
            }
        }
        
        public int WindowsFirewallBlocking {
            get {
                return this.windowsFirewallBlockingField;
            }
            set {
                this.windowsFirewallBlockingField = value;
            }
        }
        
        public int OpenPortsClicked {
            get {
                return this.openPortsClickedField;
            }
            set {
                this.openPortsClickedField = value;
            }
        }
        
        public int WindowsFirewallFixed {
            get {
                return this.windowsFirewallFixedField;
            }
            set {
                this.windowsFirewallFixedField = value;
            }
        }
        
        public string WindowsFirewallFailedReason {
            get {
                return this.windowsFirewallFailedReasonField;
            }
            set {
                this.windowsFirewallFailedReasonField = value;
            }
        }
        
        public string ThirdPartyFirewall {
            get {
                return this.thirdPartyFirewallField;
            }
            set {
                this.thirdPartyFirewallField = value;
            }
        }
        
        public int HostingMode {
            get {
                return this.hostingModeField;
            }
            set {
                this.hostingModeField = value;
            }
        }
        
        public int FixAvailable {
            get {
                return this.fixAvailableField;
            }
            set {
                this.fixAvailableField = value;
            }
        }
        
        public int FixClicked {
            get {
                return this.fixClickedField;
            }
            set {
                this.fixClickedField = value;
            }
        }
        
        public int FixSuccess {
            get {
                return this.fixSuccessField;
            }
            set {
                this.fixSuccessField = value;
            }
        }
        
        public string FixFailedReason {
            get {
                return this.fixFailedReasonField;
            }
            set {
                this.fixFailedReasonField = value;
            }
        }
        
        public int ScanFolderClicked {
            get {
                return this.scanFolderClickedField;
            }
            set {
                this.scanFolderClickedField = value;
            }
        }
        
        public int FolderShared {
            get {
                return this.folderSharedField;
            }
            set {
                this.folderSharedField = value;
            }
        }
        
        public int FolderShareClicked {
            get {
                return this.folderShareClickedField;
            }
            set {
                this.folderShareClickedField = value;
            }
        }
        
        public int FolderShareSuceeded {
            get {
                return this.folderShareSuceededField;
            }
            set {
                this.folderShareSuceededField = value;
            }
        }
        
        public int TestConnectivityClicked {
            get {
                return this.testConnectivityClickedField;
            }
            set {
                this.testConnectivityClickedField = value;
            }
        }
        
        public int TestConnectivitySucceeded {
            get {
                return this.testConnectivitySucceededField;
            }
            set {
                this.testConnectivitySucceededField = value;
            }
        }
        
        public string TestConnectivityFailedReason {
            get {
                return this.testConnectivityFailedReasonField;
            }
            set {
                this.testConnectivityFailedReasonField = value;
            }
        }
        
        public int QBVersion {
            get {
                return this.qBVersionField;
            }
            set {
                this.qBVersionField = value;
            }
        }
        
        public int QBRelease {
            get {
                return this.qBReleaseField;
            }
            set {
                this.qBReleaseField = value;
            }
        }
        
        public string QBFlavour {
            get {
                return this.qBFlavourField;
            }
            set {
                this.qBFlavourField = value;
            }
        }
        
        public string TimeTaken {
            get {
                return this.timeTakenField;
            }
            set {
                this.timeTakenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tracking.example/")]
    public partial class QBFDTTrackingData
    {
        
        private string iPAddressField;
        
        private string toolVersionField;
        
        private string osField;
        
        private string processorField;
        
        private string newestQBField;
        
        private int selfServiceField;
        
        private int problemFoundField;
        
        private int fixAttemptedField;
        
        private int problemFixedField;
        
        private string errorField;
        
        private decimal fileSizeField;
        
        private int fileMajorVersionField;
        
        private int fileMinorVersionField;
        
        private string fileFlavourField;
        
        private int timeTakenField;
        
        private int diagnoseClickedField;
        
        private int loginSuccessField;
        
        private string loginFailureReasonField;
        
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
        
        public string ToolVersion {
            get {
                return this.toolVersionField;
            }
            set {
                this.toolVersionField = value;
            }
        }
        
        public string OS {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }
        
        public string Processor {
            get {
                return this.processorField;
            }
            set {
                this.processorField = value;
            }
        }
        
        public string NewestQB {
            get {
                return this.newestQBField;
            }
            set {
                this.newestQBField = value;
            }
        }
        
        public int SelfService {
            get {
                return this.selfServiceField;
            }
            set {
                this.selfServiceField = value;
            }
        }
        
        public int ProblemFound {
            get {
                return this.problemFoundField;
            }
            set {
                this.problemFoundField = value;
            }
        }
        
        public int FixAttempted {
            get {
                return this.fixAttemptedField;
            }
            set {
                this.fixAttemptedField = value;
            }
        }
        
        public int ProblemFixed {
            get {
                return this.problemFixedField;
            }
            set {
                this.problemFixedField = value;
            }
        }
        
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        public decimal FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        public int FileMajorVersion {
            get {
                return this.fileMajorVersionField;
            }
            set {
                this.fileMajorVersionField = value;
            }
        }
        
        public int FileMinorVersion {
            get {
                return this.fileMinorVersionField;
            }
            set {
                this.fileMinorVersionField = value;
            }
        }
        
        public string FileFlavour {
            get {
                return this.fileFlavourField;
            }
            set {
                this.fileFlavourField = value;
            }
        }
        
        public int TimeTaken {
            get {
                return this.timeTakenField;
            }
            set {
                this.timeTakenField = value;
            }
        }
        
        public int DiagnoseClicked {
            get {
                return this.diagnoseClickedField;
            }
            set {
                this.diagnoseClickedField = value;
            }
        }
        
        public int LoginSuccess {
            get {
                return this.loginSuccessField;
            }
            set {
                this.loginSuccessField = value;
            }
        }
        
        public string LoginFailureReason {
            get {
                return this.loginFailureReasonField;
            }
            set {
                this.loginFailureReasonField = value;
            }
        }
    }
}

namespace DBRepairTool
{
    public enum Screen
    {
        None,
        FileSelect,
        FileSelectWithMessage,
        Login,
        LoginWithMessage,
        ESDowngradeScreen,
        ESDowngradeScreenWithError,
        ESDowngradeConfirmationScreen,
        ESDowngradeProgresssBarScreen,
        ESDowngradeFailureScreen,
        ESDowngradeSuccessScreen,
        ESDowngradeOperationFailedScreen,
        DiagnoseRepair,
        NoProblem,
        FixFailed,
        FixFailedWithUpload,
        FixFailedWithADR,
        FixFailedWithADRAndUpload,
        ProblemFixed,
        CustomerInformation,
        Upload,
        ResumeUpload,
        UploadCompleted,
        Advanced,
        HostingServer,
        HostingServerWithErrMsg,
        NDTOnlyResult,
        NetworkCheckRepair,
        MissingListFixFailDataSyncErr,
        MissingListFixFailRebuildErr,
        MissingListFixFailRebuildErrUpload,
        QueryUserToShowNetworkResults,
        QueryUserToShowNetworkResultsErr,
        NDTResultsSuccess,
        SharingFolders,
        QBUpgradeScreen,
        QBFDUpgradeResultScreen,
        FileDiagFinalResultScreenFixed,
        ADRRestoreSuccessScreen,
        CloseApp
    }
    public enum UserAction
    {
        None,
        Cancel,
        Login,
        Diagnose,
        AcceptFixed,
        UseADR,
        UploadFile,
        UploadCustInfo,
        ResumeUpload,
        Close,
        ForceFix6130,
        ForceFixDataSync,
        ViewLog,
        UploadLog,
        SendFeedBack,
        ViewBackupFolder,
        AdvancedFix,
        NeedSupport,
        RunNDT,
        LocalHostNDT,
        RemoteHostNDT,
        NetworkCheckResult,
        FixAdvNetworkSharingOptions,
        ShareCompanyFileFolder,
        ShowDataSycDisableLink,
        ShowFileDiagnosisResult,
        CheckIfFolderShared,
        DoNetworkDiagnosis,
        ViewReadMeFile,
        AdvSettingsOption1,
        CareAgentUsed,
        QBUpgradeAction,
        OpenUpgradedFile,
        ManualUR,
        ForcecloseQBAndRetryCopy,
        RetryCopy,
        RestoreFromBackupLink,
        FindoutLink,
        SupportTicketLink,
        Needhelp,
        SwitchToQB,
        OpenQBWFileInQB,
        DiagFailed,
        DoADRTLGMergeDiagnoses,
        DoESDowngradeOperation,
        DoESDowngradeOperationWithError,
        DoESDowngradeFileConvertionOperation,
        DoESDowngradeVerification,
        DoESDowngradeLoginAction,
        DoESDowngradeOperationRetry,
        BkpLink
    }
    public enum UpdateState
    {
        DiagnoseRepair,
        Upload,
        CustomerInformation,
        FileSelect,
        ADRFound,
        Recovery,
        ShowUserErrMsg,
        ShowUserCopyErrMsg,
        ESDowngradeOperation
    }
    public enum BackgroundAction
    {
        LOGIN,
        DIAGNOSE_REPAIR,
        VALIDATE_PROCEDURE_LOGIN_ERROR,
        BACKUP,
        RUN_DB_IN_FMODE,
        RUN_HARD_RECOVER_METHOD,
        COPY_QBFILE,
        STOPSER_COPY_QBFILE,
        RESTORE_ADR_BACKUP,
        FileDiagFailed,
        ESDowngradeOperation
    }
    public enum UploadState
    {
        NOT_STARTED,
        UPLOADING,
        CANCELLED,
        ERROR,
        CHECKING_HASH,
        HASH_ERROR,
        COMPLETE
    }
    public enum NetworkAction
    {
        TestNetworkIssues,
        RepairNetworkIssues
    }
    public enum FDTDiagResult
    {
        Nop,
        TryAgain,
        CloseQuickBooks,
        Cancel,
        OK,
        Help
    }

    public delegate void ScreenChangeEventHandler(object o, ScreenChangeEventArgs e);
    public delegate void StatusMessageChangeEventHandler(object o, StatusMessageChangeEventArgs e);
    public delegate void NetworkDiagnosisMsgChangeEventhandler(object o, NetworkDiagnosisMsgChangeEventArgs e);
    public delegate void SetScreenDelegate(Screen nextScreen);
    public delegate void BringApplicationToFrontEventHandler();
    public delegate void CloseApplicationEventHandler();
    public delegate void CloseBtnGrayOutEventHandler();
    public delegate void UpdateTrackingHandler();
    public delegate void UploadStatusDelegate(string message, int percent, string extraMessage);
    public delegate void DoShowDiagnosisDelegate();
}

namespace DBRepairTool.FDTUploadDataToQuickbase
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void GetIPPingURLCompletedEventHandler(object sender, GetIPPingURLCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void GetLatestVersionCompletedEventHandler(object sender, GetLatestVersionCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void GetQBFDLatestVersionCompletedEventHandler(object sender, GetQBFDLatestVersionCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogCCTInfoCompletedEventHandler(object sender, LogCCTInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogDiagnoseRepairSummaryToQuickbaseCompletedEventHandler(object sender, LogDiagnoseRepairSummaryToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogDiagnoseRepairUserInfoSummaryToQuickbaseCompletedEventHandler(object sender, LogDiagnoseRepairUserInfoSummaryToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogFDTInfoToQuickbaseCompletedEventHandler(object sender, LogFDTInfoToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogInstallToolInfoToQuickbaseCompletedEventHandler(object sender, LogInstallToolInfoToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogInstallToolInfoToQuickbaseNewCompletedEventHandler(object sender, LogInstallToolInfoToQuickbaseNewCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogNDTInfoToQuickbaseCompletedEventHandler(object sender, LogNDTInfoToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogQBFileDocInfoInternalToQuickbaseCompletedEventHandler(object sender, LogQBFileDocInfoInternalToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogQBFileDocInfoToQuickbaseCompletedEventHandler(object sender, LogQBFileDocInfoToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void LogToolLaunchAndFeedbackToQuickbaseCompletedEventHandler(object sender, LogToolLaunchAndFeedbackToQuickbaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void UploadDataToQuickbaseCompletedEventHandler(object sender, UploadDataToQuickbaseCompletedEventArgs e);


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetIPPingURLCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetIPPingURLCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLatestVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetLatestVersionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetQBFDLatestVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetQBFDLatestVersionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogCCTInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogCCTInfoCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogDiagnoseRepairSummaryToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogDiagnoseRepairSummaryToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogDiagnoseRepairUserInfoSummaryToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogDiagnoseRepairUserInfoSummaryToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogFDTInfoToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogFDTInfoToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogInstallToolInfoToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogInstallToolInfoToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogInstallToolInfoToQuickbaseNewCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogInstallToolInfoToQuickbaseNewCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogNDTInfoToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogNDTInfoToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogQBFileDocInfoInternalToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogQBFileDocInfoInternalToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogQBFileDocInfoToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogQBFileDocInfoToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LogToolLaunchAndFeedbackToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal LogToolLaunchAndFeedbackToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadDataToQuickbaseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal UploadDataToQuickbaseCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }

}
