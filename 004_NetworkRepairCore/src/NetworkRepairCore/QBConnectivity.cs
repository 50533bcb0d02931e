using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using Microsoft.Win32;
using NETCONLib;
using NetFwTypeLib;
using System.ServiceProcess;
using System.Diagnostics;
using System.Collections.Generic;
using System.Management;
using Utilities;

namespace NetworkRepairCore
{
    /// <summary>
    /// Instance fields hold INI-derived strings and the firewall helper, but the lists and ports
    /// live in static fields that outlive any instance. A second instance's constructor therefore
    /// clears exception and server data gathered through the first one.
    /// </summary>
    public class QBConnectivity
    {
        /// <summary>
        /// NO_ERROR and ERROR_MORE_DATA are the two results GetUncPathFromLocalPath branches on;
        /// UNIVERSAL_NAME_INFO_LEVEL is the info level it requests from WNetGetUniversalName.
        /// </summary>
        public const int NO_ERROR = 0;
        public const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;

        public const int ERROR_BAD_DEVICE = 1200;
        public const int ERROR_CONNECTION_UNAVAIL = 1201;
        public const int ERROR_EXTENDED_ERROR = 1208;
        public const int ERROR_MORE_DATA = 234;
        public const int ERROR_NOT_SUPPORTED = 50;
        public const int ERROR_NO_NET_OR_BAD_PATH = 1203;
        public const int ERROR_NO_NETWORK = 1222;
        public const int ERROR_NOT_CONNECTED = 2250;

        /// <summary>
        /// The declaring type is found through reflection inside the static initializer, so the
        /// logger is tagged with this class without naming it in the call.
        /// </summary>
        static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// MAX_APP_FOR_EXCEPTION and MAX_LOGS are exclusive upper bounds for INI sections numbered
        /// from 1, giving 14 CommonApp sections and 9 log patterns of each kind. MAX_FIREWALLS
        /// doubles as the first version of the fallback scan in GetQBInstanceList.
        /// </summary>
        private const int MAX_FIREWALLS = 20;
        private const int MAX_APP_FOR_EXCEPTION = 15;
        private const int MAX_LOGS = 10;
        /// <summary>
        /// Bit flags for INetFwRule.Profiles. AddPort ORs domain and private (1 | 2 = 3), so the
        /// rules it creates do not apply while the public profile is active.
        /// </summary>
        private const int NET_FW_PROFILE2_DOMAIN = 1;
        private const int NET_FW_PROFILE2_PRIVATE = 2;
        private const int NET_FW_PROFILE2_PUBLIC = 4;
        /// <summary>
        /// GetInstallationType probes database services from version 30 down to 16 inclusive;
        /// GetQBInstanceList's fallback scan stops just below 30.
        /// </summary>
        private const int DENALI_QB_MAJOR_VERSION = 16;
        private const int MAX_QUICKBOOK_MAJOR_VERSION = 30;

        /// <summary>
        /// Firewall exception list shared by every firewall method. It holds boxed QBFWException
        /// structs, so an edited copy must be written back by index, as
        /// Validate_AddFireWallException and IsPortExceptionDefined do, for the change to stick.
        /// </summary>
        private static ArrayList m_ProgApps = new ArrayList();
        /// <summary>
        /// Search patterns read by Init from the log-com-N and log-app-N keys. GetLogFilesList
        /// applies the first list to the server-manager folder and the second to the version log
        /// folder. Init appends without clearing, so calling Init twice lists every pattern twice.
        /// </summary>
        private static ArrayList m_CommonLogsList = new ArrayList();
        private static ArrayList m_AppLogsList = new ArrayList();
        /// <summary>
        /// Set by NetworkAdaptersEnabled to the description of the first disabled adapter it finds.
        /// EnableNetworkAdapter returns at once while this is empty, so it has an effect only after
        /// that check has run.
        /// </summary>
        private static string m_disabledCard = "";
        /// <summary>
        /// Suffix GetAntiVirusProdInfo appends to a product's text when it finds the product
        /// active; GetThirdPartyFirewallInfo keeps only text from products marked active.
        /// </summary>
        private static string AV_ACTIVE = " is active";
        /// <summary>
        /// Filled by GetAllQBServers with one entry per database service that has a usable install
        /// folder. GetQBAppsForException and ValidateAndFixPortIssue iterate it.
        /// </summary>
        private static List<QBServers> m_ServerList = new List<QBServers>();
        /// <summary>
        /// Keyed by full executable path. It keeps one program out of m_ProgApps a second time when
        /// several versions install into the same folder or share the common files folder.
        /// </summary>
        private static Dictionary<string, QBFWException> m_AddedApps = new Dictionary<string, QBFWException>();

        /// <summary>
        /// COM identities for the older firewall manager and the newer policy and rule objects.
        /// Each caller creates a fresh COM object from them instead of caching one.
        /// </summary>
        const string CLSID_FIREWALL_MANAGER = "{304CE942-6E39-40D8-943A-B913C40C9CD4}";
        const string PROGID_OPEN_PORT = "HNetCfg.FWOpenPort";
        const string PROGID_SHARING_MANAGER = "HNetCfg.HNetShare.1";
        const string PROGID_AUTHORIZED_APPLICATION = "HNetCfg.FwAuthorizedApplication";

        const string PROGID_RULE = "HNetCfg.FWRule";
        const string PROGID_POLICY2 = "HNetCfg.FwPolicy2";

        /// <summary>
        /// The trailing backslashes let subkey names be appended directly, as FilteringOK and
        /// NetworkAdaptersEnabled do.
        /// </summary>
        private const string TCPIP_INTERFACE_KEY = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\";
        private const string NW_CARDS = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkCards\";
        private const string NET_CONTEXT = "NTEContextList";
        private const string DESCRIPTION = "Description";
        private const string TCP_ALLOWED_PORTS = "TCPAllowedPorts";
        private const string UDP_ALLOWED_PORTS = "UDPAllowedPorts";

        /// <summary>
        /// Display names used as rule names for port-based exceptions. AddPort compares its
        /// portName against QB_FILE_MONITOR_SERVICE to decide which older-firewall port to open.
        /// </summary>
        private const string QB_FILE_MONITOR_SERVICE = "QuickBooks Port Finder Service";
        private const string QB_DBMGR_TCP = "QuickBooks Database Port Service";
        
        private const string QBW32 = "QuickBooks";
        private const string QBDBMGRN = "QuickBooks Database Manager";
        private const string QBCF = "QuickBooks File Monitor Service";
        
        /// <summary>
        /// NetworkAdaptersEnabled returns ENABLED or a message; TcpIpProtocolStatus passes any
        /// string other than ENABLED on to the caller as the error text.
        /// </summary>
        private const string ENABLED = "Enabled";
        private const string DISABLED = "Disabled";
        /// <summary>
        /// Compared as text against IPAddress.ToString(), so only the IPv4 loopback form matches in
        /// GetNumIpAddress and ReverseLookup.
        /// </summary>
        private const string LOCALHOST_IP = "127.0.0.1";

        /// <summary>
        /// {0} receives the kind of exception ("Port" or "Application") and {1} the display name of
        /// the rule.
        /// </summary>
        const string appExceptionSuccess = "Exception configured successfully for {0} {1}";
        const string appExceptionFailed = "Exception could not be configured for {0} {1}";

        /// <summary>
        /// Set by Init and IsExceptionDefinedAlready from the caller's value, and set to 8019 by
        /// AddPortFirewall for version 19 and later. GetPortRangeForApp puts it first in every
        /// range it builds.
        /// </summary>
        private static int m_PortFinderPort;
        /// <summary>
        /// Last database port computed. Init, GetValidPortNumber, Validate_AddFireWallException and
        /// IsExceptionDefinedAlready all overwrite it, so its meaning depends on which version was
        /// handled last.
        /// </summary>
        public static int m_DBPort;
        /// <summary>
        /// Holds the range string DefineExceptionWindowsFirewall computes for the version given to
        /// Init.
        /// </summary>
        public static string m_strPortRange;

        /// <summary>
        /// Set by GetInstallationType only when it matches a desktop flavor, not for server-only or
        /// unknown results. GetLogFileLoc subtracts 10 from the version when this is QB_Enterprise.
        /// </summary>
        public static QBInstallationType m_InstallType;
        /// <summary>
        /// Version passed to Init. It selects the port range for common apps, the log folder, the
        /// service account name in CheckQBFileConnectivity, and whether rule ports are set at all
        /// (only above 19).
        /// </summary>
        private static int m_ProductVersion;
        /// <summary>
        /// Recreated by both the constructor and Init. Its InstalledQBProducts list drives the
        /// service start and stop loops, exception building and the result message.
        /// </summary>
        public static QBProducts m_QBProducts;

        public enum WinErrCodes { NO_ERROR = 0 }

        public enum QBProductVersionsEnum
        {
            Emerald = 21,
            Blaze = 22,
            Nirvana = 23,
            Ruby = 24
        }

        /// <summary>
        /// Buffers filled by Init from the INI file and null until Init runs. Init passes
        /// m_lookupErrorUrl and m_helpUrl through QBUrlBundle.GetHelpUrl and refills them with the
        /// result; the other filled buffers keep the raw INI text.
        /// </summary>
        public StringBuilder m_reversepingURL = null;
        public StringBuilder m_dbserviceURL = null;
        public StringBuilder m_portserviceURL = null;
        public StringBuilder m_diraccessURL = null;
        public StringBuilder m_fileopenURL = null;
        public StringBuilder m_lookupErrorUrl = null;
        public StringBuilder m_CheckUpdatesURL = null;
        public StringBuilder m_ToolVersion = null;
        public StringBuilder m_helpUrl = null;
        public StringBuilder m_emailTo = null;
        public StringBuilder m_emailSubject = null;
        public StringBuilder m_emailBody = null;
        public StringBuilder m_EmailTimeout = null;
        public StringBuilder m_liveCommunityURL = null;
        public StringBuilder m_TrackerURL = null;
        private string url;

        private const string QBLAUNCH = "qblaunch.exe";

        /// <summary>
        /// ProblemFixed means a repair was applied. CFRetCodeToQBConnectivityRetCode also maps a
        /// reported .ND file problem to it.
        /// </summary>
        public enum QBConnectivityReturnCodes
        {
            Success,
            Failure,
            ProblemFixed
        }

        /// <summary>
        /// QB_Server_Only comes only from the service fallback in GetInstallationType. QB_Unknown
        /// covers both nothing found and an unlisted flavor.
        /// </summary>
        public enum QBInstallationType
        {
            QB_Unknown,
            QB_Basic,
            QB_SimpleStart,
            QB_Pro,
            QB_Premier,
            QB_Enterprise,
            QB_Server_Only
        }

        /// <summary>
        /// One firewall exception: either an application (exePath set, IsPortException false) or a
        /// bare port set (exeName and exePath null, IsPortException true). The defined and
        /// port-right flags are results that the check methods fill in and that AddApplication
        /// reads to decide whether to add a rule or rewrite the ports of an existing one.
        /// </summary>
        public struct QBFWException
        {
            public string appName;
            public string exeName;
            public string exePath;
            /// <summary>
            /// Comma-separated ports as built by GetPortRangeForApp, e.g. "8019,56724,55358-55362".
            /// </summary>
            public string portRange;
            public bool IsInboundExceptionDefined;
            public bool IsInboundPortRight;
            public bool IsOutboundExceptionDefined;
            public bool IsOutboundPortRight;
            public int productVersion;
            public bool IsPortException;
            public bool isEnabled;
        }

        /// <summary>
        /// Resets the shared static lists, so a new instance discards exceptions and servers
        /// gathered through any earlier one.
        /// </summary>
        public QBConnectivity()
        {
            InitializeExceptions();
        }

        /// <summary>
        /// Seeds ExceptionsAppExe with four per-version executables. PortsForIndividualQBVersions
        /// expands these into full paths for each installed version, while the launcher and
        /// monitor-service entries are built separately from the common files folder.
        /// </summary>
        private void InitializeExceptions()
        {
            m_QBProducts = new QBProducts();
            // m_AddedApps has to be cleared together with m_ProgApps; stale path keys would
            // otherwise stop those paths from entering the fresh list.
            m_AddedApps.Clear();
            m_ProgApps.Clear();
            // Emptying m_ServerList re-enables the one-time scan in GetAllQBServers.
            m_ServerList.Clear();

            ExceptionsAppExe = new List<QBFWException>();
            QBFWException exceptionForQBDBMGR = new QBFWException();
            exceptionForQBDBMGR.appName = QBDBMGRN;
            exceptionForQBDBMGR.exeName = appExe1;
            exceptionForQBDBMGR.IsOutboundExceptionDefined = false;
            exceptionForQBDBMGR.IsInboundExceptionDefined = false;
            ExceptionsAppExe.Add(exceptionForQBDBMGR);

            QBFWException exceptionForQBW32 = new QBFWException();
            exceptionForQBW32.appName = appName2;
            exceptionForQBW32.exeName = appExe2;
            exceptionForQBW32.IsOutboundExceptionDefined = false;
            exceptionForQBW32.IsInboundExceptionDefined = false;
            ExceptionsAppExe.Add(exceptionForQBW32);

            QBFWException exceptionForDBMgrexe = new QBFWException();
            exceptionForDBMgrexe.appName = appName4;
            exceptionForDBMgrexe.exeName = appExe4;
            exceptionForDBMgrexe.IsOutboundExceptionDefined = false;
            exceptionForDBMgrexe.IsInboundExceptionDefined = false;
            ExceptionsAppExe.Add(exceptionForDBMgrexe);

            QBFWException exceptionForFileManagementexe = new QBFWException();
            exceptionForFileManagementexe.appName = appName5;
            exceptionForFileManagementexe.exeName = appExe5;
            exceptionForFileManagementexe.IsOutboundExceptionDefined = false;
            exceptionForFileManagementexe.IsInboundExceptionDefined = false;
            ExceptionsAppExe.Add(exceptionForFileManagementexe);

            // NetFwInfo is the helper Validate_AddFireWallException hands the list to, and the
            // source of the newer firewall's enabled state.
            m_NetFw = new NetFwInfo();
        }
        
        /// <summary>
        /// Pairs a database major version with the folder that holds its server files.
        /// </summary>
        struct QBServers
        {
            public int m_productVersion;
            public string m_installPath;
            public QBServers(int productVersion, string installPath)
            {
                m_productVersion = productVersion;
                m_installPath = installPath;
            }
        }
        /// <summary>
        /// Version-to-folder table filled alongside m_ServerList; a later service with the same
        /// version overwrites the earlier folder.
        /// </summary>
        public static System.Collections.Hashtable m_SybaseDatabaseLists = new System.Collections.Hashtable();
        /// <summary>
        /// Filled once by GetQBInstanceList, whose non-empty check makes later calls return at
        /// once. Unlike m_ServerList it is not cleared by the constructor, so it persists for the
        /// life of the process.
        /// </summary>
        public static List<QBInstance> m_QBInstances = new List<QBInstance>();

        /// <summary>
        /// Only the first call after an instance is created scans services, because a non-empty
        /// m_ServerList makes later calls return at once. The status filter covers every state a
        /// service can report, so any installed database service is considered whether or not it
        /// is running.
        /// </summary>
        public void GetAllQBServers()
        {
            // Stays empty when neither registry flavor yields a folder; the empty check below uses
            // that to skip the service.
            string exePath = "";
            if (m_ServerList.Count > 0) return;
            
            try
            {
                foreach (ServiceController sc in
                  ServiceController.GetServices())
                {
                    if ((sc.Status == ServiceControllerStatus.Running) ||
                       (sc.Status == ServiceControllerStatus.ContinuePending) ||
                       (sc.Status == ServiceControllerStatus.Paused) ||
                       (sc.Status == ServiceControllerStatus.PausePending) ||
                       (sc.Status == ServiceControllerStatus.StartPending) ||
                       (sc.Status == ServiceControllerStatus.StopPending) ||
                       (sc.Status == ServiceControllerStatus.Stopped))
                    {
                        if (sc.ServiceName.Contains("QuickBooksDB"))
                        {
                            log.Info("Found QuickBooksDB service");
                            // Drops the first prefix-length characters, so a name made of the
                            // prefix plus "24" yields "24". Because the match uses Contains, any
                            // extra text before or after the prefix makes TryParse fail, and the
                            // service is logged and skipped.
                            string db = sc.ServiceName.Remove(0, "QuickBooksDB".Length);
                            int db_version = 0;
                            if (int.TryParse(db, out db_version))
                            {
                                log.Info("QuickBooks Db id is :" + db_version);
                                // The enterprise value is tried first; the standard value is read
                                // only when no enterprise install is found for this version.
                                if (CheckServerOnly(db_version, "EnterpriseServerPath", out exePath))
                                {
                                    log.Info("found Enterprise");
                                }
                                else if (CheckServerOnly(db_version, "StandardServerPath", out exePath))
                                {
                                    log.Info("found Pro/Prem");
                                }
                                if (exePath != string.Empty)
                                {
                                    string tpath = exePath;
                                    // Only a value naming a .exe or .dll is cut back to its
                                    // folder; a folder path, with or without a trailing backslash,
                                    // is stored as it is.
                                    if (exePath.Contains(".exe") || exePath.Contains(".dll"))
                                    {
                                        int pos = tpath.LastIndexOf("\\", StringComparison.Ordinal);
                                        tpath = tpath.Substring(0, pos);
                                    }
                                    // A server added here later gets its own per-version
                                    // exceptions in GetQBAppsForException and its own port check
                                    // in ValidateAndFixPortIssue.
                                    m_ServerList.Add(new QBServers(db_version, tpath));
                                    m_SybaseDatabaseLists[db_version] = tpath;
                                }
                                
                            }
                            else
                            {
                                log.Error("Failed get db id from the service:" + db);
                            }
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception in service control manager: " + se.Message + se.StackTrace);
            }
        }

        private const string QBCFMONITOR = "QBCFMonitorService.exe";

        /// <summary>
        /// Per-version executable templates built by InitializeExceptions;
        /// PortsForIndividualQBVersions copies them and fills in the path, version and ports for
        /// each version.
        /// </summary>
        List<QBFWException> ExceptionsAppExe;

        /// <summary>
        /// Names of the programs that get application exceptions. Entries 1, 2, 4 and 5 are
        /// per-version templates; 3 and 6 are the launcher and monitor service, which live in the
        /// common files folder.
        /// </summary>
        const string appName1 = "QuickBooks Database Manager";
        const string appExe1 = "qbdbmgrn.exe";

        const string appName2 = "QuickBooks Application";
        const string appExe2 = "qbw32.exe";

        const string appName3 = "QuickBooks Launcher";
        const string appExe3 = "qblaunch.exe";

        const string appName4 = "QuickBooks DB Manager Exe";
        const string appExe4 = "dbmanagerexe.exe";

        const string appName5 = "QuickBooks File Management";
        const string appExe5 = "filemanagement.exe";

        const string appName6 = "QuickBooks File Monitor Service";
        const string appExe6 = "QBCFMonitorService.exe";

        /// <summary>
        /// The caller must set this before Init. PortsForIndividualQBVersions prefixes the launcher
        /// and monitor paths with it, and a null value yields paths that start with a bare
        /// backslash.
        /// </summary>
        public string commonFilesDir = null;
        /// <summary>
        /// Written by the native call in PingPortFinder and read by PingDBService right after; 0
        /// until a port finder answers.
        /// </summary>
        private int m_remortePortNumber;
        private NetFwInfo m_NetFw;

        /// <summary>
        /// Last value GetDBInHostingMode accepted. It is not cleared when a later version reports
        /// hosting off.
        /// </summary>
        public string m_hostingModeType;
        /// <summary>
        /// Base service key. The version number and \Parameters are appended to it, e.g. version 29
        /// gives this path followed by 29\Parameters.
        /// </summary>
        private const string REGISTRY_PATH_STRING = @"SYSTEM\CurrentControlSet\Services\QuickBooksDB";


        [DllImport("PermissionMgr.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool SetServiceUserRWPermission(string filePath, string serviceUsername,
                                                              ref string ownerName, int bufLen, ref bool errorOccurred);

        #region PINVOKE DllImports

        /// <summary>
        /// Native helpers for the port finder query, the database ping, the file connectivity test
        /// and the server start. Results come back through ref arguments, so callers preset them
        /// before each call.
        /// </summary>
        [DllImport("NetworkRepairUtil.dll")]
        private static extern void GetServerPort(int majorVersion, string ipAddress,
                                                 ref int port, ref bool isPortFinderReachable);

        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags,
                                                  [Out] StringBuilder pszPath);

        [DllImport("NetworkRepairUtil.dll")]
        private static extern void DBServerPing(string serverMachineName, string ipAddress, string installPath,
                                                int qbMajorVersion, int dbPort, ref bool isServerReachable);

        [DllImport("NetworkRepairUtil.dll")]
        private static extern void CheckFileConnectivity(string companyFilePath, string installPath,
                                                         ref bool isAbletoConnect, ref int status);

        [DllImport("NetworkRepairUtil.dll")]
        private static extern void StartServer(string installPath, ref bool status);

        /// <summary>
        /// Mangled C++ export names bind these to the utility library's INI readers. Callers here
        /// pass "" for the source-file argument and 0 or 10 for the line argument.
        /// </summary>
        [DllImport("QBUtilities.DLL", EntryPoint = "?_UtilGetPrivateProfileInt@@YAIPBD0H00H@Z")]
        private static extern uint _UtilGetPrivateProfileInt(string lpAppName, string lpAppKey, int nDefault,
                                                             string lpFileName, string lpSourceFileName, int lineNum);

        [DllImport("QBUtilities.DLL", EntryPoint = "?_UtilGetPrivateProfileString@@YAKPBD00PADK00H@Z")]
        private static extern uint _UtilGetPrivateProfileString(string lpAppName, string lpAppKey, string nDefault,
                                                                [Out] StringBuilder returnValue, int nSize,
                                                                string lpFileName, string lpSourceFileName,
                                                                int lineNum);

        /// <summary>
        /// Two overloads of the same export: the ref-struct form serves the first, size-probing
        /// call, and the IntPtr form serves the second call with an allocated buffer.
        /// </summary>
        [DllImport("mpr.dll")]
        private static extern int WNetGetUniversalName(string lpLocalPath,
                                                       int dwInfoLevel,
                                                       ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize);

        /// <summary>
        /// Marshalled layout of the info-level-1 result, which is a single string pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct UNIVERSAL_NAME_INFO
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string lpUniversalName;
        }

        [DllImport("mpr", CharSet = CharSet.Auto)]
        protected static extern int WNetGetUniversalName(string lpLocalPath,
                                                         int dwInfoLevel,
                                                         IntPtr lpBuffer, ref int lpBufferSize);

        #endregion

        #region Public methods
        /// <summary>
        /// Runs one line through cmd /c with no window and logs its standard output. The exit code
        /// is not returned, so callers see the outcome only in the log.
        /// </summary>
        public void RunCommand(string cmd)
        {
            ProcessStartInfo ProcessInfo;
            Process Process;

            ProcessInfo = new ProcessStartInfo("cmd", "/c " + cmd);
            log.Info(cmd);
            ProcessInfo.RedirectStandardOutput = true;
            ProcessInfo.UseShellExecute = false;
            ProcessInfo.CreateNoWindow = true;

            Process = new Process();
            Process.StartInfo = ProcessInfo;
            Process.Start();

            // Output is read to the end before Close, so the call blocks until the command closes
            // its output, and the child cannot stall on a full output pipe.
            string Output = Process.StandardOutput.ReadToEnd();
            log.Info(Output);
            Process.Close();
        }

        /// <summary>
        /// Appends the database library name for the version band and tests that the file exists:
        /// up to 18, 19, 20 to 25, 26 to 27, and 28 or above each map to one file. Example: version
        /// 24 and folder "C:\S" check "C:\S\dblib11.dll". Reassigning exePath only changes the
        /// local copy, so the caller's string is untouched.
        /// </summary>
        public bool VerifyPathExists(string exePath, int ProdVersion)
        {
            if (ProdVersion <= 18)
            {
                exePath += "\\dblib9.dll";
            }
            else if (ProdVersion == 19)
            {
                exePath += "\\dblib10.dll";
            }
            else if (ProdVersion >= 20 && ProdVersion <= 25)
            {
                exePath += "\\dblib11.dll";
            }
            else if (ProdVersion >= 26 && ProdVersion <= 27)
            {
                exePath += "\\dblib16.dll";
            }
            else
            {
                exePath += "\\dblib17.dll";
            }
            if (!File.Exists(exePath))
            {
                log.Error("#Failed to find Network file path " + exePath + "product version =" + ProdVersion);
            }
            return File.Exists(exePath);
        }
        /// <summary>
        /// Reads one version's install folder for the named flavor value from the server subkey. It
        /// accepts the folder if it holds either the desktop executable or the matching database
        /// library. A desktop-plus-server install returns the folder without a trailing backslash,
        /// a server-only install returns it with one. Registry errors are logged and give false
        /// with exePath empty.
        /// </summary>
        private bool CheckServerOnly(int version, string flavor, out string exePath)
        {
            exePath = "";
            try
            {
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(@"Software\Intuit\QuickBooks\" + version.ToString() + ".0\\server");
                if (pKey != null)
                {
                    //get the instance path from registry only if the database is present
                    string path_value = (string)pKey.GetValue(flavor);
                    if (path_value != null) path_value = path_value.Trim();

                    if (path_value != null && path_value.Length > 0)
                    {
                        // Drops one trailing backslash, e.g. "C:\App\" becomes "C:\App", so the
                        // file checks below build a single separator.
                        if (path_value[path_value.Length - 1] == '\\')
                        {
                            int pos = path_value.LastIndexOf("\\", StringComparison.Ordinal);
                            path_value = path_value.Substring(0, pos);
                        }
                        // The desktop executable being present marks a desktop install that also
                        // hosts the server.
                        if (File.Exists(path_value + "\\qbw32.exe"))
                        {
                            exePath = path_value;
                            log.Info("QB + Server only Install, Exepath is : " + exePath);
                            return true;
                        }
                        // dblib files same as QB version but qbw32 not installed
                        else if (VerifyPathExists(path_value, version))
                        {
                            // The server-only result keeps a trailing backslash, which
                            // GetAllQBServers then stores as it is.
                            exePath = path_value + "\\";
                            log.Info("Server Only Path is : " + exePath);
                            log.Info("Server Only Installation in this machine for Version : " + version);
                            return true;
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Info("Exception while reading registry keys: ", new Object[] { se.Message, se.StackTrace });
            }
            return false;
        }
       
        /// <summary>
        /// Requests a stop and waits up to 25 seconds. It returns true only when the refreshed
        /// status is Stopped; a service that cannot stop, a timeout or an unknown name all give
        /// false, the last because the controller throws on its first status read.
        /// </summary>
        public bool StopService(string strServ)
        {
            log.Info("stopping " + strServ);
            ServiceController sc = new ServiceController();
            ServiceController svc = new ServiceController(strServ);
            bool val = false;

            try
            {
                if (svc.CanStop)
                {
                    svc.Stop();
                    // WaitForStatus throws System.ServiceProcess.TimeoutException after 25
                    // seconds, and the catch below turns that into false.
                    svc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(25));
                    svc.Refresh();
                    if ((svc.Status == ServiceControllerStatus.Stopped))
                    {
                        log.Info(" Service Stopped ");
                        val = true;
                    }
                    else
                    {
                        log.Info(" Trying to stop the service again");
                        svc.Stop();
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception in Stop service: " + se);
                val = false;
            }
            finally
            {
                svc.Dispose();
            }
            return val;
        }

        /// <summary>
        /// Builds m_QBInstances once. It first reads the version subkeys under the product registry
        /// key and asks the instance finder about every flavor subkey of each version. If that
        /// finds nothing, it probes a fixed list of flavor names for versions 20 through 29. Each
        /// hit records the executable, version, release and whether hosting mode is on for that
        /// version.
        /// </summary>
        public void GetQBInstanceList()
        {
            if (m_QBInstances.Count > 0) return;
            

            // Keyed by major version, so "24.0" and "24.1" collide. The second Add throws, the
            // per-subkey catch logs it, and only the first set of flavors is kept.
            Dictionary<short, string[]> qbList = new Dictionary<short, string[]>();

            try
            {
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey("Software\\Intuit\\QuickBooks");
                if (pKey != null)
                {
                    log.Info(":)Successfull opened QB regitry...............:)");

                    foreach (string subkey in pKey.GetSubKeyNames())
                    {
                        short version = 0;
                        // Subkey names look like "24.0". Everything before the first dot is
                        // parsed; names that do not parse are skipped.
                        if (short.TryParse(subkey.Split('.')[0], out version))
                        {
                            log.Info("QuickBooks Id :" + version);
                            try
                            {
                                RegistryKey pv = pKey.OpenSubKey(subkey);
                                if (pv != null)
                                {
                                    //in quickbook registry there are flavor name
                                    // server registry key as subkeys
                                    // sku_premier
                                    //    sku_pro
                                    //    server
                                    if (pv.SubKeyCount > 0)
                                    {
                                        // Only versions that have subkeys are kept; those subkey
                                        // names are the flavors queried below.
                                        qbList.Add(version, pv.GetSubKeyNames());
                                    }
                                    pv.Close();
                                }
                            }
                            catch (Exception se)
                            {
                                log.Error("Exception occur during QB registry entry reading " + se.Message + se.StackTrace);
                            }
                        }
                        Console.WriteLine();
                    }
                    pKey.Close();
                }

                IEnumerator<KeyValuePair<short, string[]>> enm = qbList.GetEnumerator();
                QBInstanceFinder.InstalledInstanceFinder found = new QBInstanceFinder.InstalledInstanceFinderClass();
                while (enm.MoveNext())
                {
                    log.Info("QuickBooks version: " + enm.Current.Key);
                    log.Info(" Flavor :");
                    KeyValuePair<short, string[]> kvp = enm.Current;
                    foreach (string s in kvp.Value)
                    {
                        // Subkeys whose name contains "server" are not flavors, so they are not
                        // passed to the instance finder.
                        if (!s.Contains("server"))
                        {
                            log.Info("\t " + s);
                            try
                            {
                                // Asks for an exact flavor and version match among installs that
                                // have a runtime; a null result means no such install.
                                QBInstanceFinder.IInstalledInstanceInfo ii = ((QBInstanceFinder.IInstalledInstanceFinder2)found).GetInstallation(s, QBInstanceFinder.FLAVORMATCHTYPE.FLAVORMATCHTYPE_EQUAL, (short)enm.Current.Key, QBInstanceFinder.VERSIONMATCHTYPE.VERSIONMATCHTYPE_EQUAL, QBInstanceFinder.VERSIONTYPE.VERSIONTYPE_HAS_RUNTIME);
                                if (ii != null)
                                {
                                    QBInstance qbi = new QBInstance();
                                    log.Info("QB instance found", new Object[] { ii.exePath, ii.majorVersion, ii.releaseNumber });
                                    qbi.qbexe = ii.exePath;
                                    qbi.productMajorVer = ii.majorVersion;
                                    qbi.releaseNum = ii.releaseNumber;
                                    qbi.HostingMode = GetDBInHostingMode(ii.majorVersion);
                                    m_QBInstances.Add(qbi);
                                }
                            }
                            catch (Exception se)
                            {
                                log.Error("Exception occur during finding qbinstance " + s + " " + enm.Current.Key + se.Message + se.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Info("Exception occur during QB registry entry readings " + se.Message + se.StackTrace);
            }

            string[] prods = { "accountant", "belacct", "bel", "belcontractor", "belnonprofit", "belretail", "belwholesale", "belprofessional", "bookkeeper", "pro", "premier", "superpro", "contractor", "nonprofit", "retail", "professional", "wholesale" };
            // The fixed scan below runs only when the registry pass found nothing.
            if (m_QBInstances.Count > 0) return;
            // Starts at MAX_FIREWALLS (20) and stops before MAX_QUICKBOOK_MAJOR_VERSION (30): 10
            // versions times 17 flavors, or 170 finder calls, with each failure swallowed.
            for (short ver = MAX_FIREWALLS; ver < MAX_QUICKBOOK_MAJOR_VERSION; ver++)
            {
                foreach (string prod in prods)
                {
                    try
                    {
                        QBInstanceFinder.IInstalledInstanceInfo ii = ((QBInstanceFinder.IInstalledInstanceFinder2)new QBInstanceFinder.InstalledInstanceFinderClass()).GetInstallation(prod, QBInstanceFinder.FLAVORMATCHTYPE.FLAVORMATCHTYPE_EQUAL, ver, QBInstanceFinder.VERSIONMATCHTYPE.VERSIONMATCHTYPE_EQUAL, QBInstanceFinder.VERSIONTYPE.VERSIONTYPE_HAS_RUNTIME);
                        if (ii != null)
                        {
                            QBInstance qbi = new QBInstance();
                            log.Info("QB instance found", new Object[] { ii.exePath, ii.majorVersion, ii.releaseNumber });
                            qbi.qbexe = ii.exePath;
                            qbi.productMajorVer = ii.majorVersion;
                            qbi.releaseNum = ii.releaseNumber;
                            qbi.HostingMode = GetDBInHostingMode(ii.majorVersion);
                            m_QBInstances.Add(qbi);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Stops the database service of every installed product, deriving each service name from
        /// the major version, e.g. Version "24.0" gives the prefix plus "24". StopService only logs
        /// failures, and the loop continues after them.
        /// </summary>
        public void StopQBDBServices()
        {
            for (int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
            {
                FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
                string szPath = fi.DirectoryName;

                string productVersion = m_QBProducts.InstalledQBProducts[i].Version;
                int decPointPos = productVersion.IndexOf('.');
                if (decPointPos != -1)
                {
                    productVersion = productVersion.Substring(0, decPointPos);
                }

                // Nothing checks that such a service exists; StopService logs an unknown name and
                // returns false.
                string strSVCName = "QuickBooksDB" + productVersion;
                //Stop the DB service now
                StopService(strSVCName);
            }
        }

        /// <summary>
        /// Opens one TCP port globally, for all scopes, on the older firewall's current profile.
        /// Any COM failure returns false without logging.
        /// </summary>
        private bool AddPortExp(int portNum, String portName)
        {
            try
            {
                INetFwOpenPort FWPort = Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_OPEN_PORT)) as INetFwOpenPort;
                INetFwMgr FWMgr = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(CLSID_FIREWALL_MANAGER))) as INetFwMgr;
                INetFwProfile Profile = FWMgr.LocalPolicy.GetProfileByType(FWMgr.CurrentProfileType);

                FWPort.Name = portName;
                FWPort.Port = portNum;
                FWPort.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                FWPort.Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                Profile.GloballyOpenPorts.Add(FWPort);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets each installed product's database service to manual start and starts it through
        /// sc.exe. Only the parsed integer reaches the command line, and a version that does not
        /// parse is logged and skipped.
        /// </summary>
        public void StartQBDBServices()
        {
            for (int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
            {
                FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
                string szPath = fi.DirectoryName;

                string productVersion = m_QBProducts.InstalledQBProducts[i].Version;
                int decPointPos = productVersion.IndexOf('.');
                if (decPointPos != -1)
                {
                    productVersion = productVersion.Substring(0, decPointPos);
                }

                int versionNumber;
                if (!int.TryParse(productVersion, out versionNumber))
                {
                    log.Error("Invalid product version for service command: " + productVersion);
                    continue;
                }

                // sc.exe needs the space after "start=", as written here.
                RunCommand("sc config QuickBooksDB" + versionNumber + " start= demand");
                RunCommand("sc start QuickBooksDB" + versionNumber);
            }
        }
        /// <summary>
        /// Fills m_ProgApps, first from installed desktop products and then from m_ServerList. When
        /// the firewall allows application exceptions, each version adds its own executables, while
        /// the launcher and monitor-service entries gather port ranges across versions and are
        /// added once at the end. Otherwise each version adds one database port entry, followed by
        /// a single port-finder entry.
        /// </summary>
        public void GetQBAppsForException(string iniFile, ref ArrayList ProgApps)
        {

            // Both structs pass by ref through every PortsForIndividualQBVersions call, so their
            // port ranges grow version by version before they are added once below.
            QBFWException appExceptionForQBLauncher = new QBFWException();
            QBFWException appExceptionForQBCFMonitorService = new QBFWException();
            for (int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
            {
                FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
                string szPath = fi.DirectoryName;

                string productVersion = m_QBProducts.InstalledQBProducts[i].Version;
                int decPointPos = productVersion.IndexOf('.');
                if (decPointPos != -1)
                {
                    productVersion = productVersion.Substring(0, decPointPos);
                }
                PortsForIndividualQBVersions(productVersion, szPath, ref appExceptionForQBLauncher, ref appExceptionForQBCFMonitorService);
            }
            // Server-only installs found by GetAllQBServers get the same treatment; if
            // GetAllQBServers has not run since the constructor, this loop adds nothing.
            foreach (QBServers qbs in m_ServerList)
            {
                int ProductVersion = qbs.m_productVersion;
                PortsForIndividualQBVersions(ProductVersion.ToString(), qbs.m_installPath, ref appExceptionForQBLauncher, ref appExceptionForQBCFMonitorService);
            }
            // With no products and no servers, both exePath values are still null and ContainsKey
            // throws ArgumentNullException. Init catches it and replaces the list with its default
            // port entry.
            if (IsApplicationExceptionAllowed())
            {
                if (!m_AddedApps.ContainsKey(appExceptionForQBCFMonitorService.exePath))
                {
                    m_AddedApps.Add(appExceptionForQBCFMonitorService.exePath, appExceptionForQBCFMonitorService);
                    m_ProgApps.Add(appExceptionForQBCFMonitorService);
                }
                if (!m_AddedApps.ContainsKey(appExceptionForQBLauncher.exePath))
                {
                    m_AddedApps.Add(appExceptionForQBLauncher.exePath, appExceptionForQBLauncher);
                    m_ProgApps.Add(appExceptionForQBLauncher);
                }
            }
            else
            {
                // The port-finder entry carries only m_PortFinderPort, so that port must already
                // be set; Init sets it before calling here.
                QBFWException portExceptionForQBFileMonitorService = new QBFWException();
                portExceptionForQBFileMonitorService.appName = QB_FILE_MONITOR_SERVICE;
                portExceptionForQBFileMonitorService.exeName = null;
                portExceptionForQBFileMonitorService.exePath = null;
                portExceptionForQBFileMonitorService.portRange = m_PortFinderPort.ToString();
                portExceptionForQBFileMonitorService.IsOutboundExceptionDefined = false;
                portExceptionForQBFileMonitorService.IsInboundExceptionDefined = false;
                portExceptionForQBFileMonitorService.IsPortException = true;

                m_ProgApps.Add(portExceptionForQBFileMonitorService);
            }
        }

        /// <summary>
        /// Adds the entries for one version installed in Path. ProductVersion must parse as an
        /// integer, since Convert.ToInt32 throws otherwise and the throw ends the caller's loop. In
        /// application mode it also refreshes the launcher and monitor structs, whose paths come
        /// from commonFilesDir, and appends this version's range to theirs.
        /// </summary>
        private void PortsForIndividualQBVersions(string ProductVersion, string Path, ref QBFWException appExceptionForQBLauncher, ref QBFWException appExceptionForQBCFMonitorService)
        {
            if (IsApplicationExceptionAllowed())
            {
                foreach (QBFWException exception in ExceptionsAppExe)
                {
                    // exception is the foreach copy; exc is edited and stored, which leaves the
                    // template in ExceptionsAppExe unchanged for the next version.
                    QBFWException exc = exception;
                    if (exception.appName.Length > 0 && exception.exeName.Length > 0)
                    {
                        exc.IsInboundExceptionDefined = false;
                        exc.IsOutboundExceptionDefined = false;
                        exc.productVersion = Convert.ToInt32(ProductVersion);
                        exc.exePath = Path + "\\" + exception.exeName;
                        exc.portRange = GetPortRangeForApp(exc.productVersion);
                        // Keyed by full path, so two versions sharing a folder produce one entry,
                        // carrying the first version's product version and range.
                        if (!m_AddedApps.ContainsKey(exc.exePath))
                        {
                            m_AddedApps.Add(exc.exePath, exc);
                            m_ProgApps.Add(exc);
                            exc.IsPortException = false;
                            log.Info("Added windows firewall Exception for application =" + exception.appName.ToString() + "  ExeName =" + exception.exeName.ToString());
                        }
                    }
                }
                String portRange = GetPortRangeForApp(Convert.ToInt32(ProductVersion));
                appExceptionForQBLauncher.exePath = commonFilesDir + "\\qblaunch.exe";
                appExceptionForQBLauncher.IsInboundExceptionDefined = false;
                appExceptionForQBLauncher.IsOutboundExceptionDefined = false;
                appExceptionForQBLauncher.IsPortException = false;
                appExceptionForQBLauncher.appName = appName3;
                appExceptionForQBLauncher.exeName = appExe3;
                if (appExceptionForQBLauncher.portRange != null && appExceptionForQBLauncher.portRange.Length > 0)
                {
                    // A text Contains test: version 24 gives "8019,56724,55358-55362", and version
                    // 25 then appends ",8019,56725,..." because its text is not yet present. Only
                    // a range already found inside the accumulated text is skipped.
                    if (!appExceptionForQBLauncher.portRange.Contains(portRange))
                    {
                        appExceptionForQBLauncher.portRange += "," + portRange;
                    }
                }
                else
                {
                    appExceptionForQBLauncher.portRange = portRange;
                }
                appExceptionForQBCFMonitorService.exePath = commonFilesDir + "\\QBCFMonitorService.exe";
                appExceptionForQBCFMonitorService.IsInboundExceptionDefined = false;
                appExceptionForQBCFMonitorService.IsOutboundExceptionDefined = false;
                appExceptionForQBCFMonitorService.IsPortException = false;
                appExceptionForQBCFMonitorService.appName = appName6;
                appExceptionForQBCFMonitorService.exeName = appExe6;
                if (appExceptionForQBCFMonitorService.portRange != null && appExceptionForQBCFMonitorService.portRange.Length > 0)
                {
                    if (!appExceptionForQBCFMonitorService.portRange.Contains(portRange))
                    {
                        appExceptionForQBCFMonitorService.portRange += "," + portRange;
                    }
                }
                else
                {
                    appExceptionForQBCFMonitorService.portRange = portRange;
                }
            }
            else
            {
                // Port-only mode: one entry per version with that version's range and no path.
                // This branch does not consult m_AddedApps, so repeated versions add repeated
                // entries.
                QBFWException portExceptionForQBDatabase = new QBFWException();
                portExceptionForQBDatabase.appName = QB_DBMGR_TCP;
                portExceptionForQBDatabase.exeName = null;
                portExceptionForQBDatabase.exePath = null;
                portExceptionForQBDatabase.productVersion = Convert.ToInt32(ProductVersion);
                portExceptionForQBDatabase.portRange = GetPortRangeForApp(portExceptionForQBDatabase.productVersion);
                portExceptionForQBDatabase.IsOutboundExceptionDefined = false;
                portExceptionForQBDatabase.IsInboundExceptionDefined = false;
                portExceptionForQBDatabase.IsPortException = true;

                m_ProgApps.Add(portExceptionForQBDatabase);
            }
        }

        /// <summary>
        /// Reads the CommonApp-1 to CommonApp-14 sections of the INI file and adds each section
        /// that has both AppName and ExeName, as an application in the common folder. Unlike the
        /// other builders it adds to the ProgApps argument rather than to m_ProgApps and does not
        /// remove duplicates.
        /// </summary>
        public void GetQBCommonAppsForException(string iniFile, ref ArrayList ProgApps)
        {
            String defaultString = "";
            // GetCommonFolderPath returns the path of an executable, so DirectoryName yields its
            // folder; an empty result makes the FileInfo constructor throw, and that throw reaches
            // the caller.
            FileInfo fi = new FileInfo(GetCommonFolderPath());
            string szPath = fi.DirectoryName;
            for (int i = 1; i < MAX_APP_FOR_EXCEPTION; i++)
            {
                QBFWException tempException = new QBFWException();

                // app name
                StringBuilder appName = new StringBuilder(1024);
                // The buffer holds 1024 characters, but 100 is passed as the size argument;
                // whitespace is trimmed below before the empty checks.
                _UtilGetPrivateProfileString("CommonApp-" + i.ToString(),
                                                "AppName",
                                                defaultString,
                                                appName,
                                                100,
                                                iniFile, "", 0);

                // exe name
                StringBuilder exeName = new StringBuilder(1024);
                _UtilGetPrivateProfileString("CommonApp-" + i.ToString(),
                                                "ExeName",
                                                defaultString,
                                                exeName,
                                                100,
                                                iniFile, "", 0);

                tempException.appName = appName.ToString().Trim();
                tempException.exeName = exeName.ToString().Trim();
                if (tempException.appName.Length > 0 && tempException.exeName.Length > 0)
                {
                    tempException.exePath = szPath + "\\" + tempException.exeName.Trim();
                    // Every common app gets the range for the version given to Init, whatever
                    // version it belongs to.
                    tempException.portRange = GetPortRangeForApp(m_ProductVersion);
                    ProgApps.Add(tempException);
                    log.Info("Added windows firewall Exception for application =" + tempException.appName.ToString() + "  ExeName =" + tempException.exeName.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the configured database port for a version. When that port is 0 or already has a
        /// TCP listener, and the version is 29 or above with the SUMConfig policy on, it draws a
        /// free port and writes it into the service parameters. m_DBPort receives the configured
        /// port before any replacement, so it can differ from the returned value.
        /// </summary>
        private int GetValidPortNumber(int productVersion)
        {
            //find the default port from INI
            int port = GetDBPort(productVersion);
            m_DBPort = port;
            //verify port number 
            if (port == 0 || PortInUse(port))
            {
                //is this a case where SUM policy is set and we can replace the port
                if (productVersion >= 29 && SUMConfig.getSUMPolicy() == true)
                {
                    port = GetFreeTCPPort();
                    // The new port is returned even if the registry write fails; only the log
                    // records the failure.
                    if (ReplacePortInRegistry(productVersion, port))
                    {
                        log.Info("new port number updated in  registry " + port);
                    }
                    else
                    {
                        log.Error("Failed to update new port number to registry");
                    }
                }
            }
            return port;
        }

        /// <summary>
        /// Runs the port check for every server and desktop version found so far and discards the
        /// results. Its lasting effects are any registry rewrites and m_DBPort holding the last
        /// version's configured port.
        /// </summary>
        public void ValidateAndFixPortIssue()
        {
            foreach (QBServers qbs in m_ServerList)
            {
                log.Info("Server version =" + qbs.m_productVersion);
                GetValidPortNumber(qbs.m_productVersion);
            }
            foreach (QBInstance qi in m_QBInstances)
            {
                log.Info("QuickBooks version =" + qi.productMajorVer);
                GetValidPortNumber(qi.productMajorVer);
            }
        }

        /// <summary>
        /// Acts only on Windows 6.0 and later; earlier systems get false. For entries of version 29
        /// and above under the SUMConfig policy, the range is replaced by the port finder port plus
        /// a freshly validated database port before NetFwInfo validates and defines rules from the
        /// list.
        /// </summary>
        public bool Validate_AddFireWallException()
        {
            if (IsOSVista() == true)
            {
                for (int i = 0; i < m_ProgApps.Count; i++)
                {
                    if (((QBFWException)m_ProgApps[i]).productVersion >= 29 && SUMConfig.getSUMPolicy() == true)
                    {
                        //we only change database port number
                        // we DO NOT change fileserver port number
                        int port = GetValidPortNumber(((QBFWException)m_ProgApps[i]).productVersion);
                        m_DBPort = port;

                        // Entries are boxed structs, so the copy is changed and put back at the
                        // same index for the list to see the new range.
                        QBFWException exc = (QBFWException)m_ProgApps[i];
                        // e.g. port finder 8019 and database port 61000 give "8019,61000"; the
                        // database port range from the INI is not included.
                        exc.portRange = m_PortFinderPort.ToString() + "," + port.ToString();
                        m_ProgApps.RemoveAt(i);
                        m_ProgApps.Insert(i, exc);
                    }
                }

                return (m_NetFw.ValidateAndDefine_QBFWException(ref m_ProgApps));
            }

            return false;
        }

        /// <summary>
        /// Must run before the firewall methods. It records the port finder port, the version and
        /// the configured database port, loads help, email and log-pattern settings from the INI
        /// file, and builds m_ProgApps. It returns false only when reading settings throws; a
        /// failure while building exceptions is absorbed by a fallback entry.
        /// </summary>
        public bool Init(string iniFile, int QBProductVersion, int PortFinderPort)
        {
            log.Info("Entered the QBConnectivity.cs Init Method");
            log.Info("Init Method parameters: INI File = "+ iniFile + " QBProductVersion = "+ QBProductVersion + " PortFinderPort =" + PortFinderPort);
            m_PortFinderPort = PortFinderPort;
            // GetDBPort reads the INI file or the registry, so this is the configured port, not
            // one checked to be free.
            m_DBPort = GetDBPort(QBProductVersion);
            m_ProductVersion = QBProductVersion;
            m_QBProducts = new QBProducts();

            log.Info("Reading some settings");
            try
            {
                #region INI File Reading

                // Each buffer holds 1024 characters, but every read below passes 100 as its size
                // argument.
                m_reversepingURL = new StringBuilder(1024);
                m_dbserviceURL = new StringBuilder(1024);
                m_portserviceURL = new StringBuilder(1024);
                m_diraccessURL = new StringBuilder(1024);
                m_fileopenURL = new StringBuilder(1024);

                const string defaultString = "";

                _UtilGetPrivateProfileString("QBConnectivityTool", "ReversePingHelpURL",
                                         defaultString,
                                         m_reversepingURL,
                                         100,
                                         iniFile, "", 0);

                _UtilGetPrivateProfileString("QBConnectivityTool", "DBServiceHelpURL",
                                             defaultString,
                                             m_dbserviceURL,
                                             100,
                                             iniFile, "", 0);

                _UtilGetPrivateProfileString("QBConnectivityTool", "PortServiceHelpURL",
                                             defaultString,
                                             m_portserviceURL,
                                             100,
                                             iniFile, "", 0);

                _UtilGetPrivateProfileString("QBConnectivityTool", "DirAccessHelpURL",
                                             defaultString,
                                             m_diraccessURL,
                                             100,
                                             iniFile, "", 0);

                _UtilGetPrivateProfileString("QBConnectivityTool", "FileOpenHelpURL",
                                             defaultString,
                                             m_fileopenURL,
                                             100,
                                             iniFile, "", 0);

                m_lookupErrorUrl = new StringBuilder(1024);
                _UtilGetPrivateProfileString("QBConnectivityTool", "LookupErrorMsg",
                                             defaultString,
                                             m_lookupErrorUrl,
                                             100,
                                             iniFile, "", 0);

                // The raw INI value goes through QBUrlBundle.GetHelpUrl, and the buffer is cleared
                // and refilled so callers see the resolved text.
                url = QBUrlBundle.GetHelpUrl(m_lookupErrorUrl.ToString());
                m_lookupErrorUrl.Clear();
                m_lookupErrorUrl.Append(url);

                m_CheckUpdatesURL = new StringBuilder(1024);
                _UtilGetPrivateProfileString("QBConnectivityTool", "CheckUpdates",
                                             defaultString,
                                             m_CheckUpdatesURL,
                                             100,
                                             iniFile, "", 0);

                m_helpUrl = new StringBuilder(1024);
                _UtilGetPrivateProfileString("QBConnectivityTool", "HelpUrl",
                                             defaultString,
                                             m_helpUrl,
                                             100,
                                             iniFile, "", 0);

                url = QBUrlBundle.GetHelpUrl(m_helpUrl.ToString());
                m_helpUrl.Clear();
                m_helpUrl.Append(url);

                m_liveCommunityURL = new StringBuilder(1024);
                _UtilGetPrivateProfileString("QBConnectivityTool", "LiveCommunityURL",
                                             defaultString,
                                             m_liveCommunityURL,
                                             100,
                                             iniFile, "", 0);

                m_emailTo = new StringBuilder(1024);
                _UtilGetPrivateProfileString("Email", "emailto",
                                             defaultString,
                                             m_emailTo,
                                             100,
                                             iniFile, "", 0);

                m_emailSubject = new StringBuilder(1024);
                _UtilGetPrivateProfileString("Email", "subject",
                                             defaultString,
                                             m_emailSubject,
                                             100,
                                             iniFile, "", 0);

                m_emailBody = new StringBuilder(1024);
                _UtilGetPrivateProfileString("Email", "body",
                                             defaultString,
                                             m_emailBody,
                                             100,
                                             iniFile, "", 0);

                m_EmailTimeout = new StringBuilder(1024);
                _UtilGetPrivateProfileString("Email", "timeout",
                                             defaultString,
                                             m_EmailTimeout,
                                             100,
                                             iniFile, "", 0);
                #endregion


                #region Portion of code to parse for apps for exceptions

                // This inner try isolates exception building, so a firewall COM failure still lets
                // Init go on to the log settings and return true.
                try
                {
                    GetQBAppsForException(iniFile, ref m_ProgApps);
                }
                catch (Exception se)
                {
                    m_ProgApps.Clear();
                    log.Error("Exception in initializing app: " + se.Message);
                    // The fallback is one port-only entry with a fixed list of ports, so later
                    // firewall steps still have something to open.
                    QBFWException portExceptionForQBFileMonitorService = new QBFWException();
                    portExceptionForQBFileMonitorService.appName = QB_FILE_MONITOR_SERVICE;
                    portExceptionForQBFileMonitorService.exeName = null;
                    portExceptionForQBFileMonitorService.exePath = null;
                    portExceptionForQBFileMonitorService.portRange = "8019,56724,55358-55362";
                    portExceptionForQBFileMonitorService.IsOutboundExceptionDefined = false;
                    portExceptionForQBFileMonitorService.IsInboundExceptionDefined = false;
                    portExceptionForQBFileMonitorService.IsPortException = true;

                    m_ProgApps.Add(portExceptionForQBFileMonitorService);
                }

                #endregion

                log.Info("Reading common log info");
                // Keys log-com-1 to log-com-9 in the Email section; empty values are skipped, and
                // each kept value later serves as a file search pattern.
                for (int i = 1; i < MAX_LOGS; i++)
                {
                    StringBuilder commonLog = new StringBuilder(1024);
                    _UtilGetPrivateProfileString("Email", "log-com-" + i,
                                                 defaultString,
                                                 commonLog,
                                                 100,
                                                 iniFile, "", 0);

                    if (commonLog.Length > 0)
                    {
                        m_CommonLogsList.Add(commonLog.ToString());
                    }
                }

                log.Info("Reading app log info");
                // Keys log-app-1 to log-app-9 feed the search of the version log folder in the
                // same way.
                for (int i = 1; i < MAX_LOGS; i++)
                {
                    StringBuilder appLog = new StringBuilder(1024);
                    _UtilGetPrivateProfileString("Email", "log-app-" + i,
                                                 defaultString,
                                                 appLog,
                                                 100,
                                                 iniFile, "", 0);

                    if (appLog.Length > 0)
                    {
                        m_AppLogsList.Add(appLog.ToString());
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception in initializing app: " + se);
                return false;
            }
            log.Info("returning from init");
            return true;
        }
        /// <summary>
        /// Builds two folders from shell folder ids: the server-manager folder under one and a
        /// version log folder under the other. Returns false when either lookup yields nothing; a
        /// failure of the first leaves both paths empty, a failure of the second leaves only
        /// AppLogPath empty.
        /// </summary>
        private bool GetLogFileLoc(int QBProductVersion, out string AppLogPath, out string CommLogPath)
        {
            log.Info("Entered the GetLogFileLoc method");
            log.Info("GetLogFileLoc Method Parameters: QBProductVersion = " + QBProductVersion);
            if (m_InstallType == QBInstallationType.QB_Enterprise)
            {
                // e.g. an Enterprise version 34 names the log folder "24.0".
                QBProductVersion -= 10;
            }
            AppLogPath = "";
            CommLogPath = "";
            StringBuilder szPath = new StringBuilder(1024);

            // The HRESULT is ignored; an empty buffer is taken as the failure.
            SHGetFolderPath(IntPtr.Zero, 0x0023, IntPtr.Zero, 0, szPath);
            if (szPath.Length > 0)
            {
                szPath.Append("\\Intuit\\QuickBooks DB Server Manager\\");
                CommLogPath = szPath.ToString();
                log.Info("CommLogPath is :" + CommLogPath);
            }
            else return false;

            StringBuilder szPath2 = new StringBuilder(1024);

            SHGetFolderPath(IntPtr.Zero, 0x001c, IntPtr.Zero, 0, szPath2);
            if (szPath2.Length > 0)
            {
                szPath2.Append("\\Intuit\\QuickBooks\\Log\\" + QBProductVersion.ToString() + ".0\\");
                AppLogPath = szPath2.ToString();
                log.Info("AppLogPath is :" + AppLogPath);
            }
            else return false;

            return true;
        }
        /// <summary>
        /// Returns the full paths of files matching the INI patterns, common-log matches first,
        /// each followed by a semicolon.
        /// </summary>
        public string GetLogFilesList()
        {
            log.Info("Entered the GetLogFilesList Method");
            string logFilesList = "";
            string CommLogFileLoc;
            string AppLogFileLoc;
            // The bool result is ignored; an empty folder from a failed lookup makes DirectoryInfo
            // throw for each pattern below, and each throw is logged and skipped.
            GetLogFileLoc(m_ProductVersion, out AppLogFileLoc, out CommLogFileLoc);

            foreach (String searchPattern in m_CommonLogsList)
            {
                try
                {

                    DirectoryInfo dir = new DirectoryInfo(CommLogFileLoc);
                    FileInfo[] sqlLogFiles = dir.GetFiles(searchPattern);
                    foreach (FileInfo fileInfo in sqlLogFiles)
                    {
                        // e.g. two matches give "C:\L\a.log;C:\L\b.log;" with a trailing
                        // semicolon.
                        logFilesList += fileInfo.FullName;
                        logFilesList += ";";
                        log.Info("Log Files list = " + fileInfo.FullName);
                    }
                }
                catch (Exception se)
                {
                    log.Error("Could not find log file in directory : " + CommLogFileLoc + " " + se);
                }
            }

            foreach (String searchPattern in m_AppLogsList)
            {
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(AppLogFileLoc);
                    FileInfo[] sqlLogFiles = dir.GetFiles(searchPattern);
                    foreach (FileInfo fileInfo in sqlLogFiles)
                    {
                        logFilesList += fileInfo.FullName;
                        logFilesList += ";";
                        log.Info("Log Files list = " + fileInfo.FullName);
                    }
                }
                catch (Exception se)
                {
                    log.Error("Could not find log file in directory : " + AppLogFileLoc + " " + se);
                }
            }

            log.Info("Exiting GetLogFilesList Method. Returning logFilesList");
            return logFilesList;
        }

        // Get the number of interfaces (computer has a loopback interface, so ignore it)
        // returns: the number of interfaces
        public int GetNumNetInterfaces()
        {
            log.Info("Entering GetNumNetInterfaces method");
            int num = 0;

            try
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    IPInterfaceProperties iProp = adapter.GetIPProperties();
                    log.Info("Interface: " + adapter.Name + "...  Operational Status: " + adapter.OperationalStatus);

                    // Adapters of any operational status, up or down, are counted as long as they
                    // carry a unicast address.
                    if ((iProp.UnicastAddresses.Count > 0) && (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                    {
                        num += 1;
                    }

                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        log.Info("Network interface points to localhost.. NetworkInterfaceType is LOOPBACK ");
                    }
                }

                log.Info("Number of network cards found : " + num);
            }
            catch (Exception se)
            {
                log.Error("Exception while getting number of network cards: " + se);
            }
            return num;
        }

        /// <summary>
        /// Asks the company-file helper to create the .ND file and maps its code: success or an
        /// existing file give Success, a reported file problem gives ProblemFixed, and any other
        /// code or an exception gives Failure.
        /// </summary>
        public QBConnectivityReturnCodes CheckNDFile(string companyFileName, int productionVersion)
        {
            log.Info("Entering Check ND file method");
            log.Info("CheckNDFile method: Parameters: CompanyFileName =" + companyFileName);
            Intuit.SYBEVAN.DataHelper.CFScan.CFFinder cffinder = new Intuit.SYBEVAN.DataHelper.CFScan.CFFinder();
            QBConnectivityReturnCodes val = QBConnectivityReturnCodes.Failure;
            try
            {
                var returnVal = cffinder.CreateNdFile(companyFileName, true, productionVersion);

                // convert from cff return codes to QBConnectivityReturnCodes
                val = CFRetCodeToQBConnectivityRetCode(returnVal);
            }
            catch (Exception se)
            {
                log.Error("Exception while Checking ND file: " + se);
            }

            return val;
        }
        /// <summary>
        /// Checks adapter state, then loopback resolution, then the allowed-port filtering, and
        /// stops at the first failure with ErrorString describing it, so the error text names only
        /// one problem.
        /// </summary>
        public bool TcpIpProtocolStatus(out string ErrorString)
        {
            log.Info("Entering TcpIPProtocolStatus method");
            ErrorString = "";
            string NetAdapterCheck = ENABLED;
            try
            {
                #region Existence of Network Adapters
                NetAdapterCheck = NetworkAdaptersEnabled();
                if (NetAdapterCheck == ENABLED)
                {
                    #region Loopback ping check
                    if (IsLocalHostResolvable() == false)
                    {
                        ErrorString = "Absent / Broken";
                        log.Info("Error String =" + ErrorString + " Returning False");
                        return false;
                    }
                    #endregion
                    #region Firewall blocking check
                    string tmpStr = "";
                    // FilteringOK builds tmpStr from blocked port numbers, each followed by a
                    // comma.
                    if (FilteringOK(out tmpStr) == false)
                    {
                        ErrorString = "Some ports " + tmpStr + " may have blocked";
                        log.Info("Error String =" + ErrorString + " Returning False");
                        return false;
                    }
                    else
                    {
                        log.Info("TCPIPProtocol Method Successful!!!");
                    }

                    #endregion
                }
                else
                {
                    // NetworkAdaptersEnabled returns the error text itself, either a disabled
                    // adapter's description or a generic message, and it is passed through
                    // unchanged.
                    ErrorString = NetAdapterCheck;
                    log.Info("Error String =" + ErrorString + " Returning False");
                    return false;
                }
                #endregion
            }
            catch (Exception se)
            {
                log.Error("Exception while getting TCP IP adaptor status: " + se);
                return false;
            }
            log.Info("TcpIPProtocolStatus method Successfuly completed!");
            return true;
        }

        /// <summary>
        /// Checks whether the version's database service account appears in any access rule on the
        /// file or folder, and asks the helper to grant access if it does not. Success means
        /// already present, ProblemFixed means granted, and Failure covers a failed grant or an
        /// exception.
        /// </summary>
        public QBConnectivityReturnCodes FixPermission(int QBProductVersion, String localPath)
        {
            log.Info("Entering FixPermission Method");
            log.Info("FixPermission parameters: QBProductversion =" + QBProductVersion + "Local path = " + localPath);
            FileInfo fileinf = null;
            AuthorizationRuleCollection acl = null;
            bool status = false;
            QBConnectivityReturnCodes val = QBConnectivityReturnCodes.Failure;

            // The account name is a fixed prefix followed by the version number;
            // IsUserAllowedToAccessFilePath looks for it as a substring of each rule's identity.
            string user = "QBDataServiceUser" + QBProductVersion;
            if (System.IO.File.Exists(localPath))
            {
                fileinf = new FileInfo(localPath);

                try
                {
                    acl = System.IO.File.GetAccessControl(localPath).GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                    log.Info("Successful in getting Authorization Rule Collection for file name" + localPath);
                }
                catch (Exception se)
                {
                    log.Error("Exception while getting Authorization Rule Collection for file name: " + localPath + " " + se);
                }
                // If reading the ACL threw, acl is null; the foreach in
                // IsUserAllowedToAccessFilePath then throws, its catch reports not allowed, and a
                // grant is attempted.
                status = IsUserAllowedToAccessFilePath(user, acl);
            }
            else if (Directory.Exists(localPath))
            {
                DirectoryInfo directoryinf = new DirectoryInfo(localPath);

                try
                {
                    acl = directoryinf.GetAccessControl().GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                    log.Info("Successful in getting Authorization Rule Collection for directory name: " + localPath);
                }
                catch (Exception se)
                {
                    log.Error("Exception while getting Authorization Rule Collection for file name: " + localPath + " " + se);
                }
                status = IsUserAllowedToAccessFilePath(user, acl);
            }
            else
            {
                log.Info("The file path is invalid");
            }

            if (status == false)
            {
                log.Info("Current Directory before loading Permission Mgr: " + Directory.GetCurrentDirectory());
                log.Info("Proper permission was not set for " + localPath + ".Setting the permission..");
                try
                {
                    bool permissionStatus;
                    // A nonexistent path also reaches this point, because status stays false for
                    // it; the helper's permissionStatus then decides the result.
                    Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.SetPermissionsForSpecificQBDataServiceUser(localPath, user, out permissionStatus);

                    if (permissionStatus == false)
                    {
                        val = QBConnectivityReturnCodes.Failure;
                        log.Info("Permission for " + user + " for the folder " + localPath + " is not set error occured");
                    }
                    else
                    {
                        val = QBConnectivityReturnCodes.ProblemFixed;
                        log.Info("Permission for " + user + " for the folder " + localPath + "is successfully set");
                    }
                }
                catch (Exception se)
                {
                    log.Error("Exception while setting permission for " + localPath + " " + se);
                }

            }
            else
            {
                val = QBConnectivityReturnCodes.Success;
                log.Info("Permissions set correctly for user.");
            }
            log.Info("Fixed the permissions for folder ");
            return val;
        }

        /// <summary>
        /// Resolves a mapped-drive path to its UNC form through WNetGetUniversalName. The first
        /// call uses a struct-sized buffer; if that returns ERROR_MORE_DATA with the needed size,
        /// the second call uses unmanaged memory of that size and marshals the result back. It
        /// appends to uncPath only on NO_ERROR and returns the Win32 code in every case.
        /// </summary>
        public static int GetUncPathFromLocalPath(string localPath, StringBuilder uncPath)
        {
            UNIVERSAL_NAME_INFO unvInfo = new UNIVERSAL_NAME_INFO();
            int buffer;

            buffer = Marshal.SizeOf(unvInfo);

            int retVal = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ref unvInfo, ref buffer);

            if (ERROR_MORE_DATA == retVal) // The function may return this with the given buffer size
            {
                // Allocate memory
                IntPtr dataBuff = Marshal.AllocHGlobal(buffer);

                try
                {
                    retVal = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, dataBuff, ref buffer);
                    if (retVal == NO_ERROR)
                    {
                        // The string pointer inside the buffer points back into the same block, so
                        // the string is copied out before FreeHGlobal runs in the finally.
                        unvInfo = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(dataBuff, typeof(UNIVERSAL_NAME_INFO));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(dataBuff);
                }
            }

            if (retVal == NO_ERROR)
            {
                uncPath.Append(unvInfo.lpUniversalName);
            }
            return retVal;
        }
        #endregion
        /// <summary>
        /// Asks the native helper for the server's database port through the port finder. The port
        /// lands in m_remortePortNumber, which PingDBService reads next.
        /// </summary>
        public bool PingPortFinder(string ipAddress, int port, int QBProductVersion)
        {
            log.Info("Entered PingPortFinder method.");
            log.Info("PingPortFinder Method parameters: IP Address = " + ipAddress + "Port =" + port + "QBProductVersion =" + QBProductVersion);
            m_remortePortNumber = 0;
            bool isPortFinderReachable = true;
            try
            {
                // The native call writes into the field directly, so a query that returns no port
                // leaves the 0 set just above.
                GetServerPort(QBProductVersion, ipAddress, ref m_remortePortNumber, ref isPortFinderReachable);
                log.Info("Get Server Port method completed");
            }
            catch (Exception se)
            {
                log.Error("Exception while pinging port finder: " + se);
            }
            log.Info("PingPortFinderMethod completed. Port Number = " + m_remortePortNumber + " Return Value = " + isPortFinderReachable);
            return isPortFinderReachable;
        }
        /// <summary>
        /// Resumes the monitor service if it is paused and otherwise issues Start. It does not
        /// wait, so true means the request was accepted, not that the service is running.
        /// </summary>
        public bool StartMonitorService()
        {
            log.Info("Entered StartMonitorService method. No Parameters");
            bool startSts = true;
            string SvcName = "QBCFMonitorService";
            ServiceController sc = new ServiceController();
            ServiceController svc = new ServiceController(SvcName);
            try
            {
                // Start on a service that is already running throws InvalidOperationException,
                // which gives false.
                if (svc.Status.Equals(ServiceControllerStatus.Paused))
                {
                    svc.Continue();      //Continue
                }
                else
                {
                    svc.Start();    //Start
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while starting Monitor service: " + se);
                startSts = false;
            }
            finally
            {
                svc.Dispose();
            }
            log.Info("Sevice Name: " + SvcName + " started status=" + startSts);
            return startSts;
        }
        /// <summary>
        /// Thin wrapper over the native StartServer; status stays false when the call throws.
        /// </summary>
        public void StartDBService(string installPath, out bool status)
        {
            log.Info("Entered StartDBService method.");
            log.Info("StartDBService Method parameters: installPath = " + installPath);
            status = false;
            try
            {
                StartServer(installPath, ref status);
                log.Info("Start Server method completed");
            }
            catch (Exception se)
            {
                log.Error("Exception while starting DB service: " + se);
            }
            log.Info("StartDBService completed. Return Value = " + status);
        }
        /// <summary>
        /// Sends the request without waiting for the service to reach Stopped; any exception, such
        /// as an unknown service name, gives false.
        /// </summary>
        public bool StopQBService(string strSVCName)
        {
            log.Info("Entered Stop Service method. No Parameters");
            bool stopSts = true;
            ServiceController sc = new ServiceController();
            ServiceController svc = new ServiceController(strSVCName);
            try
            {
                if (svc.Status.Equals(ServiceControllerStatus.Paused))
                {
                    svc.Continue();      //Continue
                }
                else
                {
                    svc.Stop();    //Stop
                }
            }
            catch (Exception se)
            {
                log.Info("Exception while stopping Monitor service: " + se);
                stopSts = false;
            }
            finally
            {
                svc.Close();
            }
            log.Info("Sevice Name: " + strSVCName + " stopped status=" + stopSts);
            return stopSts;
        }
        /// <summary>
        /// Confirms that the folder holding the company file allows create, read and delete by
        /// writing a uniquely named .tmp file beside it, reading one character back and deleting
        /// it. A path with no backslash after the first character skips the test and still returns
        /// true; any I/O failure returns false.
        /// </summary>
        public bool CheckWritable(string companyFilePath)
        {
            try
            {
                log.Info("Checking Readability/Writability on file ");
                int iPos = companyFilePath.LastIndexOf('\\');
                if (iPos > 0)
                {
                    string fileName = Guid.NewGuid().ToString() + ".tmp";

                    string companyFilePath2 = companyFilePath.ToString();

                    // Remove keeps everything up to and including the last backslash, e.g.
                    // "\\srv\share\file" becomes "\\srv\share\".
                    companyFilePath2 = companyFilePath2.Remove(iPos + 1);

                    companyFilePath2 += fileName;

                    log.Info("Checking writability on file " + companyFilePath2);
                    using (TextWriter tw = new StreamWriter(companyFilePath2))
                    {
                        tw.Write("CAT Tool");
                    }
                    log.Info("Checking readability on file " + companyFilePath2);

                    using (TextReader tr = new StreamReader(companyFilePath2))
                    {
                        tr.Read();
                    }
                    log.Info("Checking Deletability on file " + companyFilePath2);

                    File.Delete(companyFilePath2);
                }
                log.Info("Readability/Writability is ok on file ");
            }
            catch (Exception se)
            {
                log.Error("Exception while checking file dir accessibility: " + se);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs the company-file checks: folder writability first, then, for local files or UNC
        /// paths that resolve to a share on this machine, .ND file health and the service account's
        /// presence in the file ACL, and finally the native connectivity test. Remote UNC paths go
        /// straight to the native test. An exception returns false with the outputs as last set.
        /// </summary>
        public bool CheckQBFileConnectivity(string companyFilePath, string installPath, out bool isAbletoConnect, out int statusCode, out bool dirWritable)
        {
            dirWritable = true;
            log.Info("Entered CheckQBFileConnectivity method");
            log.Info("CheckQBFileConnectivity method parameters: CompanyFilePath = " + companyFilePath + " Install Path =" + installPath);
            statusCode = 0;
            isAbletoConnect = true;
            Intuit.SYBEVAN.DataHelper.CFScan.CFFinder cfGen = new Intuit.SYBEVAN.DataHelper.CFScan.CFFinder();
            // The account name uses the version given to Init, not a version derived from the
            // file.
            string user = "QBDataServiceUser" + m_ProductVersion;
            try
            {
                // Writability is only recorded and does not stop the remaining checks.
                dirWritable = CheckWritable(companyFilePath);
                if (companyFilePath.StartsWith(@"\\"))
                {
                    log.Info("File path is UNC path");
                    // The ACL is read through the UNC path before conversion; the converted local
                    // path is used for the .ND check.
                    AuthorizationRuleCollection aclSource = System.IO.File.GetAccessControl(companyFilePath).GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                    //Convert from UNC path to Local path to check ND file
                    if (IsUNCPathLocal(companyFilePath))
                    {
                        string resolvedCompanyFilePathNETCALL = companyFilePath;
                        log.Info("UNC path points to local machine");
                        // Conversion lets the .ND file be checked through the local path of the
                        // share.
                        if (ConvertUNCToLocalPath(ref resolvedCompanyFilePathNETCALL))
                        {
                            companyFilePath = resolvedCompanyFilePathNETCALL;
                            log.Info("The Local resolved path is: " + resolvedCompanyFilePathNETCALL);
                            //1. Check ND file
                            if (cfGen.ReWriteNDFileWithNotification(companyFilePath, false) == Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes.NdFileHasProblem)
                            {
                                // Each failing check ends the chain, so statusCode reports only
                                // the first problem, with isAbletoConnect false.
                                statusCode = -6000;     //bad ND File
                                isAbletoConnect = false;
                                log.Error("Status code is 6000! Cannot Connect!");
                            }
                            else if (IsUserAllowedToAccessFilePath(user, aclSource) == false)
                            {
                                statusCode = -6177;
                                isAbletoConnect = false;
                                log.Error("IsUserAllowedToAccessFilePath method failed! Status Code  = 6177. Cannot Connect!");
                            }
                            else //2. Do remaining connectivity checks
                            {
                                CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                            }
                        }
                        else
                        {
                            log.Error("UNC Conversion failed!");
                            // When conversion fails, the UNC path goes to the native test and the
                            // .ND and account checks are skipped.
                            CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                        }
                    }
                    else
                    {
                        log.Info("This is UNC path of remote machine");
                        CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                    }
                }
                else
                {
                    log.Info("File path is Local path, Not UNC Path");
                    AuthorizationRuleCollection aclSource = System.IO.File.GetAccessControl(companyFilePath).GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                    if (cfGen.ReWriteNDFileWithNotification(companyFilePath, false) == Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes.NdFileHasProblem)
                    {
                        statusCode = -6000;     //bad ND file
                        isAbletoConnect = false;
                        log.Error("ND file has a problem! 6000 error");
                    }
                    else if (IsUserAllowedToAccessFilePath(user, aclSource) == false)
                    {
                        statusCode = -6177;
                        isAbletoConnect = false;
                        log.Error("User not allowed to access file path! Status Code: 6177. Cannot Connect!");
                    }
                    else
                    {
                        CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while checking file connectivity: " + se);
                return false;
            }
            log.Info("Finished CheckQBFileConnectivity method");
            return isAbletoConnect;
        }

        #region File connectivity hlper methods
        /// <summary>
        /// Determines whether the host of a UNC path is the local machine.
        /// </summary>
        /// <param name="companyFilePath">Company file in UNC notation.  \\machine\share\path\file</param>
        private bool IsUNCPathLocal(string companyFilePath)
        {
            log.Info("Entered IsUNCPathLocal method. Parameter: CompanyFile Path =" + companyFilePath);
            IPAddress[] tempIPData;
            bool IsUNCLocalBool = false;
            try
            {
                // Drops the two leading backslashes and takes the host part, e.g. "\\srv\share\f"
                // gives "srv".
                string[] resolvedHost = companyFilePath.Substring(2).Split('\\');
                IPHostEntry uncPathHost = null;

                log.Info("Machine Name/ IP Address is : " + resolvedHost[0]);
                IPAddress ipAddress;
                if (QBConnectivity.IsIPAddressString(resolvedHost[0], out ipAddress))
                {
                    uncPathHost = Dns.GetHostEntry(ipAddress);
                }
                else
                {
                    uncPathHost = Dns.GetHostEntry(resolvedHost[0]);
                }

                IPAddress[] uncPathIPs = uncPathHost.AddressList;
                // Local addresses come from resolving this machine's own host name; any DNS
                // failure on either side reports the path as remote.
                tempIPData = Dns.GetHostAddresses(Dns.GetHostName());

                //Compare each of the IPs of the specified network share with the IPs
                //of the local machine to determine whether the network share is on the 
                //local machine or not
                foreach (IPAddress ip in uncPathIPs)
                {
                    //If the specified IP is the loopback address, return true immediately
                    if (IPAddress.IsLoopback(ip))
                    {
                        log.Info("UNC path is Local!");
                        IsUNCLocalBool = true;
                        break;
                    }
                    foreach (IPAddress ip2 in tempIPData)
                    {
                        if (ip.Equals(ip2))
                        {
                            log.Info("IP Address is Local");
                            IsUNCLocalBool = true;
                            break;
                        }
                    }
                    if (IsUNCLocalBool)
                        break;
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while dermining if UNC path points to Local Host: " + se);
                return false;
            }
            log.Info("FinishedIsUNCPathLocal Method. Reutrn Value: " + IsUNCLocalBool);
            return IsUNCLocalBool;
        }
        /// <summary>
        /// Finds the UNC path's share on this machine through WMI Win32_Share (disk shares, Type 0)
        /// and replaces the path with the share's local folder plus the rest of the path. Returns
        /// true on the first matching share, and false for input not starting with a backslash, no
        /// match or any error, leaving companyFileName unchanged.
        /// </summary>
        static private bool ConvertUNCToLocalPath(ref string companyFileName)
        {
            log.Info("Entering ConvertUNCToLocalPath method. Parameter: CompanyFileName = " + companyFileName);
            String queryMachine = "";
            String remoteFile = "";
            if (companyFileName.StartsWith(@"\"))
            {

                try
                {
                    // For "\\srv\docs\co\f.dat" the second segment is "docs" and the remainder
                    // "co\f.dat". A malformed path makes Substring throw
                    // ArgumentOutOfRangeException, which derives from ArgumentException and so
                    // lands in the first catch.
                    int firstIndex = companyFileName.IndexOf("\\", 2);    //check for UNC path
                    int secondIndex = companyFileName.IndexOf("\\", firstIndex + 1);
                    queryMachine = companyFileName.Substring(firstIndex + 1, secondIndex - firstIndex - 1);
                    remoteFile = companyFileName.Substring(secondIndex + 1, companyFileName.Length - secondIndex - 1);

                    // Backslashes and single quotes are escaped and the value wrapped in quotes so
                    // it forms a WQL string literal.
                    queryMachine = "'" + queryMachine.Replace("\\", "\\\\").Replace("'", "\\'") + "'";

                    String selectListShareQuery = "select * from Win32_Share where Type=0 and Name=" + queryMachine;

                    log.Info("Select Query fired is: " + selectListShareQuery);
                    ManagementObjectSearcher wmiSearchShare = new ManagementObjectSearcher(new SelectQuery(selectListShareQuery));

                    foreach (ManagementObject wmiObjShare in wmiSearchShare.Get())
                    {
                        String remoteLocalPath = "";
                        // e.g. share folder "D:\Data" plus "co\f.dat" gives "D:\Data\co\f.dat";
                        // only the first returned share is used.
                        remoteLocalPath = new DirectoryInfo(wmiObjShare["Path"] as String).FullName;
                        remoteLocalPath = remoteLocalPath + "\\" + remoteFile;
                        companyFileName = remoteLocalPath;
                        log.Info("Full share name is: " + companyFileName);
                        return true;
                    }
                }
                catch (ArgumentException se)
                {
                    log.Error("Unable to convert UNC path to Local path. Error message: " + se);
                }
                catch (Exception se)
                {
                    log.Error("Unable to convert UNC path to Local path. Error message: " + se);
                }
                log.Info("UNC to local Path conversion failed!");
            }
            return false;
        }
        /// <summary>
        /// This method supports testing the string to determine if it is an IP address, and will return the IP address.
        /// </summary>
        /// <param name="nameOrAddress"></param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        static public bool IsIPAddressString(string nameOrAddress, out IPAddress ipAddress)
        {
            log.Info("Entering IsIPAddressString method. Parameter: nameOrAddress = " + nameOrAddress);
            ipAddress = IPAddress.None;

            IPHostEntry entry = Dns.GetHostEntry(nameOrAddress);
            // On a false result ipAddress holds the loopback address rather than None;
            // IsUNCPathLocal ignores it in that case.
            ipAddress = IPAddress.Loopback;
            foreach (IPAddress a in entry.AddressList)
            {
                if (a.ToString().Equals(nameOrAddress))
                {
                    ipAddress = a;
                    return true;
                }
            }
            return false;
        } 
        #endregion
        /// <summary>
        /// Returns the path of the database startup log under the shell folder when that file
        /// exists, otherwise null; lookup errors are logged and also give null.
        /// </summary>
        public string GetDBLogFile(int QBProductVersion)
        {
            log.Info("Entering GetDBLogFile Method. Parameter: QBProductVersion = " + QBProductVersion);
            StringBuilder szPath = new StringBuilder(1024);
            try
            {
                SHGetFolderPath(IntPtr.Zero, 0x0023, IntPtr.Zero, 0, szPath);
                if (szPath.Length > 0)
                {
                    szPath.Append(@"\Intuit\Quickbooks\DBStartup.log");
                    if (File.Exists(szPath.ToString()))
                    {
                        log.Info("GetDBLogFile Method Completed. Returning string: " + szPath.ToString());
                        return szPath.ToString();
                    }
                    else
                    {
                        log.Info("Log file does not exist! Search Path szPath= " + szPath.ToString());
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while getting DB log file: " + se);
            }
            return null;
        }
        /// <summary>
        /// Reads HostingMode under the version's database manager key and reports true only for
        /// "hostingprocess" or "hostingservice", in any letter case. On true it also stores the
        /// lower-cased value in m_hostingModeType; a false result leaves that field as it was.
        /// </summary>
        public bool GetDBInHostingMode(int QBProductVersion)
        {
            log.Info("Entering GetDBinHosting Mode Method. Parameter: QBProductVersion = " + QBProductVersion);
            RegistryKey pKey;
            try
            {
                pKey = Registry.LocalMachine.OpenSubKey("Software\\Intuit\\DbMgr\\" + QBProductVersion);
                if (pKey != null)
                {
                    string pKeyValue = (string)(pKey.GetValue("HostingMode"));
                    if (pKeyValue == null)
                        pKeyValue = "";
                    log.Info("Hosting Mode of the machine is = " + pKeyValue.Trim());

                    if (pKeyValue != null)
                        pKeyValue.Trim();
                    if (pKeyValue.Length > 0)
                    {
                        pKeyValue = pKeyValue.ToLower();
                        if (pKeyValue == "hostingprocess" || pKeyValue == "hostingservice")
                        {
                            m_hostingModeType = pKeyValue;
                            log.Info("hosting mode for QBProductVersion = " + QBProductVersion + "ON");
                            return true;
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while getting Hosting mode value: " + se);
                return false;
            }
            log.Info("hosting mode for QBProductVersion = " + QBProductVersion + " is OFF");
            return false;
        }
        /// <summary>
        /// Returns the full path of the monitor-service executable, not a folder: from
        /// CommonFilesPath when the common key exists, otherwise from a shell folder plus a fixed
        /// subfolder. Returns "" when the key exists without a usable value or the shell lookup
        /// fails.
        /// </summary>
        public string GetCommonFolderPath()
        {
            string returnValue = "";
            RegistryKey pKey2;
            StringBuilder szPath = new StringBuilder(1024);

            try
            {
                pKey2 = Registry.LocalMachine.OpenSubKey("Software\\Intuit\\QuickBooksCommon\\");
                if (pKey2 != null)
                {
                    #region Fetching common folders path from Registry
                    string refPath = (string)(pKey2.GetValue("CommonFilesPath"));
                    if (refPath != null)
                        refPath.Trim();

                    if (refPath != null && refPath.Length > 0)
                    {
                        // A separator is added only when needed, so "C:\Common" and "C:\Common\"
                        // both end with a single backslash before the file name.
                        if (refPath[refPath.Length - 1] == '\\')
                        {
                            refPath += "QBCFMonitorService.exe";
                        }
                        else
                        {
                            refPath += @"\QBCFMonitorService.exe";
                        }
                        returnValue = refPath;
                        log.Info("Common folder path extracted is: " + returnValue);
                    } 
                    #endregion
                }
                else
                {
                    // Reached only when the common key is absent; a key present without
                    // CommonFilesPath returns "" rather than falling back here.
                    SHGetFolderPath(IntPtr.Zero, 0x002b, IntPtr.Zero, 0, szPath);
                    if (szPath.Length > 0)
                    {
                        szPath.Append(@"\Intuit\QuickBooks\");
                        returnValue = szPath.ToString();
                        if (returnValue.Length > 0)
                        {
                            if (returnValue[returnValue.Length - 1] == '\\')
                            {
                                returnValue += "QBCFMonitorService.exe";
                            }
                            else
                            {
                                returnValue += @"\QBCFMonitorService.exe";
                            }
                        }
                        log.Info("Common folder path extracted is: " + returnValue);
                    }
                    else
                    {
                        log.Info("There was a problem while getting the common Folders Path");
                    }
                }
            }
            catch (Exception se)
            {
                log.Info("Exception while getting the Common FIles Folder: " + se);
            }
            log.Info("GetCommonFolderPath method completed successfully: " + returnValue);
            return returnValue;
        }
        public int GetNumIpAddress()
        {
            try
            {
                IPHostEntry localhostInfo = Dns.GetHostEntry(Dns.GetHostName());
                if (localhostInfo != null)
                {
                    int numIps = localhostInfo.AddressList.Length;
                    if ((numIps == 1) && (localhostInfo.AddressList.GetValue(0).ToString().Equals(LOCALHOST_IP)))
                    {
                        numIps = 0;
                    }

                    log.Info("Number of IP Addresses = " + numIps);
                    return numIps;
                }
            }
            catch (Exception se)                //if couldn't resolve hostname then IP address is 0
            {
                log.Info("Exception while getting number of IP addresses: " + se);
            }
            log.Info("Number of IP Addresses = 0");
            return 0;
        }
        /// <summary>
        /// Compares the printed text of each address, so two addresses match only when they print
        /// identically.
        /// </summary>
        public bool IsReverseIPAddrsMatching(IPHostEntry hostInfo2, IPAddress ip)
        {
            foreach (IPAddress a in hostInfo2.AddressList)
            {
                if (a.ToString().Equals(ip.ToString()))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Forward-resolves the name, then reverse-resolves each address; it succeeds when a
        /// reverse entry's host name starts with the given name, ignoring case, or lists the same
        /// address. A reverse lookup that throws ends the whole check as failed.
        /// </summary>
        public bool ReverseLookup(string machineName)
        {
            log.Info("Entering ReverseLookUp Method. Parameter: Machine Name = " + machineName);
            try
            {
                IPHostEntry hostInfo = Dns.GetHostEntry(machineName);
                if (hostInfo != null)
                {
                    foreach (IPAddress ip in hostInfo.AddressList)
                    {
                        String hostIP = ip.ToString();
                        if ((hostInfo.AddressList.Length == 1) && (hostIP == LOCALHOST_IP))   //localhost
                        {
                            log.Info("Reverse lookup is local machine itself...");
                            return true;
                        }
                        IPHostEntry hostInfo2 = Dns.GetHostEntry(ip);
                        log.Info("Doing reverse lookup for source IP address : " + ip.ToString() + " Host Info for Source IP " + hostInfo2.HostName);
                        // e.g. machine name "srv" matches a reverse name "SRV.office.local"
                        // through the case-insensitive prefix test.
                        if ((hostInfo2 != null) && (hostInfo2.HostName.ToUpper().StartsWith(machineName.ToUpper()) || IsReverseIPAddrsMatching(hostInfo2, ip)))
                        {
                            log.Info("Reverse Lookup is succeeded with values of machineName " + hostInfo2.HostName);
                            return true;
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while doing Reverse Lookup: " + se);
            }
            log.Info("Reverse Lookup Failed");
            return false;
        }
        /// <summary>
        /// Finds the database port, through the port finder for a remote server or from local
        /// settings otherwise, and asks the native helper to ping the database server on that port.
        /// Returns false if anything throws.
        /// </summary>
        public bool PingDBService(string serverMachineName, string ipAddress, string installPath, int QBProductVersion)
        {
            log.Info("Entered PingDBService Method: Parameters: ServerMachineName = " + serverMachineName + "IP Address =" + ipAddress + " Install Path =" + installPath + " QBProductVersion =" + QBProductVersion);
            bool isServerReachable = true;
            int port = 0;
            try
            {
                //Ping the port finder service now
                if (isRemoteIP(ipAddress, serverMachineName))
                {
                    // Passes the static port finder port recorded by Init; PingPortFinder stores
                    // the answer in m_remortePortNumber.
                    if (PingPortFinder(ipAddress, QBConnectivity.m_PortFinderPort, QBProductVersion))
                    {
                        port = m_remortePortNumber;
                    }
                    else
                    {
                        log.Info("Sever is unreachable looks like QB services/ remote machine is down");
                    }
                }
                else
                {
                    /* This machine is SERVER , we should pass reading port from the registry*/
                    port = GetDBPort(QBProductVersion);
                }

                // A port finder that did not answer leaves port at 0, and the ping still runs with
                // it.
                DBServerPing(serverMachineName, ipAddress, installPath, QBProductVersion, port, ref isServerReachable);
            }
            catch (Exception se)
            {
                log.Error("Exception while Pinging DB service: " + se);
                return false;
            }
            log.Info("return value from DB ServerPing =" + isServerReachable);
            return isServerReachable;
        }

        /// <summary>
        /// With Windows 6.0 or later and the newer firewall reported enabled, it sets active true
        /// and returns true; otherwise it reads the older profile and returns true with active
        /// taken from it. In both paths exceptionDefinedAlready comes from
        /// IsExceptionDefinedAlready, which also resets the shared ports from the arguments. An
        /// exception returns false.
        /// </summary>
        public bool IsWindowsFirewallEnabled(int QBProductVersion, int PortFinderPort, string exePath, ref bool active, ref bool exceptionDefinedAlready)
        {
            log.Info("Entered IsWindowsFirewallEnabled Method: Parameters: QBProductVersion=" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath = " + exePath);
            try
            {
                if (IsOSVista() && m_NetFw.Get_WindowFireWall_EnableState2())  //IF Vista and greater then use New Windows Firewall API
                {
                    active = true;
                    exceptionDefinedAlready = IsExceptionDefinedAlready(QBProductVersion, PortFinderPort, exePath);
                    log.Info("Populated Reference variables: Active = " + active + " ExceptionDefined Already = " + exceptionDefinedAlready);
                    return active;
                }
                else                        //For XP
                {
                    INetFwMgr mgr = GetFirewallManager();
                    INetFwProfile pro = null;
                    if (IsOSVista())
                    {
                        // On 6.0 and later the current-profile constant is passed; before that the
                        // manager's CurrentProfileType is.
                        pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                        log.Info("OS : Vista or Greater");
                    }
                    else  //For XP
                    {
                        pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                    }

                    exceptionDefinedAlready = IsExceptionDefinedAlready(QBProductVersion, PortFinderPort, exePath);
                    active = pro.FirewallEnabled;

                    log.Info("Populated Reference variables: Active = " + active + " ExceptionDefined Already = " + exceptionDefinedAlready);
                    return true;
                }
            }
            catch (Exception se)
            {
                log.Info("Exception in method IsWindowsFirewallEnabled. This can be due to Windows Firewall service not running. " + se);
                return false;
            }
        }

        /// <summary>
        /// True when any connection reports sharing enabled; COM failures give false after logging.
        /// </summary>
        public bool IsICSEnabled()
        {
            log.Info("Entered IsICSEnabled Method: Method to check if firewall service is enabled");
            bool enabled = false;
            try
            {
                INetSharingManager sharingMgr = GetSharingManager();


                foreach (INetConnection con in sharingMgr.EnumEveryConnection)
                {
                    if (sharingMgr.get_INetSharingConfigurationForINetConnection(con).SharingEnabled)
                    {
                        enabled = true;
                        log.Info("ICS is installed in the machine.");
                        break;
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Could not find the ICS status. " + se);
            }

            return enabled;
        }

        /// <summary>
        /// Adds rules for everything in m_ProgApps: application rules when the newer firewall is
        /// active or the older profile allows exceptions, otherwise port rules, with
        /// IsExceptionNotAllowed set. summary collects one line per failure, and an exception
        /// returns false.
        /// </summary>
        public bool DefineExceptionWindowsFirewall(int QBProductVersion, int PortFinderPort, string exePath, out int DBPort, out string summary, out bool IsExceptionNotAllowed)
        {
            log.Info("Entering DefineExceptionWindowsFirewall method: Parameters: QBProductVersion =" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath =" + exePath);
            IsExceptionNotAllowed = false;
            bool returnCondition = true;
            summary = "";
            // DBPort reports m_DBPort as it stands on entry.
            DBPort = m_DBPort;
            m_strPortRange = GetPortRangeForApp(m_ProductVersion);
            try
            {
                if (IsOSVista() && m_NetFw.Get_WindowFireWall_EnableState2())  //IF Vista and greater then use New Windows Firewall API
                {
                    log.Info("Adding Application firewall exception.. ExePath = " + exePath);
                    returnCondition = AddApplicationFirewall(exePath, out summary);
                }
                else                        //For XP
                {
                    INetFwProfile pro = null;
                    INetFwMgr mgr = GetFirewallManager();
                    if (IsOSVista())
                    {
                        pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                    }
                    else   //For XP
                    {
                        pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                    }
                    // Port rules are used only when the older profile forbids exceptions;
                    // IsExceptionNotAllowed tells the caller which kind was added.
                    if (pro.ExceptionsNotAllowed == true)
                    {
                        IsExceptionNotAllowed = true;
                        log.Info("Adding Port Firewall exception....");
                        returnCondition = AddPortFirewall(out summary);
                    }
                    else
                    {
                        log.Info("Adding Application firewall exception.. ExePath = " + exePath);
                        returnCondition = AddApplicationFirewall(exePath, out summary);
                    }
                }
            }
            catch (Exception se)
            {
                log.Info("Exception while defining firewall exceptions: " + se);
                return false;
            }
            log.Info("Firewall exception successfully defined! Summary = " + summary);
            return returnCondition;
        }

        /// <summary>
        /// Identifies the installed product and maps its flavor text to a QBInstallationType, also
        /// storing it in m_InstallType. If the instance finder throws, it falls back to scanning
        /// database services and returns QB_Server_Only for the first with a server path. A found
        /// instance with an unlisted flavor, or no instance, returns QB_Unknown without that
        /// fallback, with the outputs still filled.
        /// </summary>
        public QBInstallationType GetInstallationType(out int ProductVersion, out int releaseNumber, out string exePath)
        {
            // Get flavor
            log.Info("Entered GetInstallationType method");
            bool ServerOnlyExceptionOccured = false;
            ProductVersion = 0;
            releaseNumber = 0;
            exePath = "";
            
            if (true)
            {
                try
                {
                    QBInstanceFinder.IInstalledInstanceInfo2 ii = null;
                    QBInstanceFinder.IInstalledInstanceFinder ifinder = new QBInstanceFinder.InstalledInstanceFinderClass();
                    // An executable path given on the command line takes precedence over the
                    // search when the file exists.
                    if (!String.IsNullOrEmpty(CmdArguments.QBDTPath)
                        && File.Exists(CmdArguments.QBDTPath))
                    {
                        ii = ((QBInstanceFinder.IInstalledInstanceFinder2)ifinder).GetInstallationFromPath(CmdArguments.QBDTPath);
                    }
                    else
                    {
                        // Otherwise the highest version of any flavor is taken, across all display
                        // versions.
                        ii = ((QBInstanceFinder.IInstalledInstanceFinder2)ifinder).GetInstallation(null, QBInstanceFinder.FLAVORMATCHTYPE.FLAVORMATCHTYPE_ALL,
                                                                                                0, QBInstanceFinder.VERSIONMATCHTYPE.VERSIONMATCHTYPE_ALL,
                                                                                                QBInstanceFinder.VERSIONTYPE.VERSIONTYPE_ALLDISPLAYVERSIONS,
                                                                                                QBInstanceFinder.VERSIONSEARCHTYPE.VERSIONSEARCHTYPE_HIGHEST);
                    }

                    if (ii != null)
                    {
                        exePath = ii.exePath;
                        ProductVersion = ii.majorVersion;
                        releaseNumber = ii.releaseNumber;
                        log.Info("QuickBooks installed Exe path =" + exePath + " ProductVersion =" + ProductVersion);

                        // Flavor text is compared exactly, in lower case; an unlisted flavor falls
                        // out of the switch and ends at QB_Unknown.
                        switch (ii.flavor)
                        {
                            case "basic":
                                {
                                    m_InstallType = QBInstallationType.QB_Basic;
                                    log.Info("QB Flavor is BASIC");
                                    return QBInstallationType.QB_Basic;
                                }
                            case "pro":
                                {
                                    m_InstallType = QBInstallationType.QB_Pro;
                                    log.Info("QB Flavor is PRO");
                                    return QBInstallationType.QB_Pro;
                                }
                            case "retail":
                            case "professional":
                            case "wholesale":
                            case "superpro":
                            case "accountant":
                            case "contractor":
                            case "nonprofit":
                            case "convertible":
                                {
                                    m_InstallType = QBInstallationType.QB_Premier;
                                    log.Info("QB Flavor is PREMIER");
                                    return QBInstallationType.QB_Premier;
                                }
                            case "atom":
                            case "atomlimited":
                                {
                                    m_InstallType = QBInstallationType.QB_SimpleStart;
                                    log.Info("QB Flavor is SIMPLESTART");
                                    return QBInstallationType.QB_SimpleStart;
                                }
                            case "bel":
                            case "belacct":
                            case "belcontractor":
                            case "belnonprofit":
                            case "belprofessional":
                            case "belretail":
                            case "belwholesale":
                            case "belconvertible":
                                {
                                    m_InstallType = QBInstallationType.QB_Enterprise;
                                    log.Info("QB Flavor is ENTERPRISE");
                                    return QBInstallationType.QB_Enterprise;
                                }
                        }
                    }
                }
                catch (Exception se)
                {
                    log.Info("Exception in QBFlavour. QB maybe Server Only Install. Exception is : ", new Object[] { se.Message, se.StackTrace });
                    ServerOnlyExceptionOccured = true;
                }
            }

            // Only an exception from the instance finder leads here; a null result does not.
            if (ServerOnlyExceptionOccured)
            {
                //server only
                try
                {
                    // The monitor service must be running or stopped; any other state skips the
                    // scan, and a missing service throws on the status read and is logged by the
                    // outer catch.
                    ServiceController sc = new ServiceController("QBCFMonitorService");
                    if (sc != null)
                    {
                        if (sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.Stopped)
                        {
                            // The descending order makes the newest qualifying version win.
                            for (int ver = MAX_QUICKBOOK_MAJOR_VERSION; ver >= DENALI_QB_MAJOR_VERSION; ver--)
                            {
                                try
                                {
                                    Console.WriteLine("checking Service QuickBooksDB" + ver);
                                    log.Info("checking Service QuickBooksDB" + ver + "....");
                                    ServiceController sc1 = new ServiceController("QuickBooksDB" + ver);
                                    if (sc1 != null)
                                    {
                                        if (sc1.Status == ServiceControllerStatus.Running || sc1.Status == ServiceControllerStatus.Stopped)
                                        {
                                            #region server only need flavor
                                            // ProductVersion is set before the path checks, so
                                            // when no version has a server path it is left at the
                                            // lowest version whose service was running or stopped,
                                            // even though QB_Unknown is returned.
                                            ProductVersion = ver;

                                            if (CheckServerOnly(ver, "EnterpriseServerPath", out exePath))
                                            {
                                                log.Info("found bel");
                                                return QBInstallationType.QB_Server_Only;
                                            }
                                            else if (CheckServerOnly(ver, "StandardServerPath", out exePath))
                                            {
                                                log.Info("found standard");
                                                return QBInstallationType.QB_Server_Only;
                                            }
                                        }
                                        #endregion
                                    }
                                }
                                catch (Exception se)
                                {
                                    log.Info("Exception in service control manager: ", new Object[] { se });
                                }
                            }
                        }
                    }
                }
                catch (Exception se)
                {
                    log.Info("Exception in service control manager: ", new Object[] { se });
                }
            }

            log.Info(" Could NOT find QB installation on the machine!");
            return QBInstallationType.QB_Unknown;
        }
        //returns string based on first byte of product state flags(third column, first byte)
        private string GetProdStateFirstByteInfo(int val)
        {
            string ProdState = "";
            // Only single-bit values are named; a byte such as 0x11 with several bits set gives an
            // empty string.
            switch (val)
            {
                case 0x1:
                    ProdState = "Firewall";
                    break;
                case 0x2:
                    ProdState = "AutoUpdate settings";
                    break;
                case 0x4:
                    ProdState = "Antivirus";
                    break;
                case 0x8:
                    ProdState = "Antispyware";
                    break;
                case 0x10:
                    ProdState = "Internet settings";
                    break;
                case 0x40:
                    ProdState = "Serivice";
                    break;
                case 0x20:
                    ProdState = "User Account Control";
                    break;
                case 0x0:
                    ProdState = "None";
                    break;
            }
            return ProdState;
        }
        
        /// <summary>
        /// Builds the display text for one security product and reports whether it is active. On
        /// 6.0 and later the ProductState bits 16 to 23 name the product kind and bits 8 to 15
        /// equal to 0x10 mark it active; on older systems the onAccessScanningEnabled property
        /// decides.
        /// </summary>
        private string GetAntiVirusProdInfo(ManagementObject mo, ref bool bActive)
        {
            string prod = mo["DisplayName"].ToString();
            bActive = false;

            if (IsOSVista())
            {
                int ProdState = int.Parse(mo["ProductState"].ToString());
                // e.g. ProductState 266240 (0x041000) gives first byte 0x04, named "Antivirus",
                // and second byte 0x10, so the text ends in " is active".
                int firstByte = (ProdState & 0xFF0000) >> 16;
                int secondByte = (ProdState & 0xFF00) >> 8;

                prod += " ";
                prod += GetProdStateFirstByteInfo(firstByte);
                if (secondByte == 0x10)
                {
                    prod += AV_ACTIVE;
                    bActive = true;
                }
            }
            else
            {
                if (mo["onAccessScanningEnabled"].ToString().Equals("true"))
                {
                    prod += AV_ACTIVE;
                    bActive = true;
                }
            }
            return prod;
        }
        /// <summary>
        /// Queries AntivirusProduct in the security center namespace of this machine. names
        /// receives every product's display name, one per line, while the returned text carries
        /// only products found active.
        /// </summary>
        public string GetThirdPartyFirewallInfo(out string names)
        {
            string returnString = "";
            string productNames = "";
            // SecurityCenter2 replaces SecurityCenter on 6.0 and later.
            string scope = @"\\" + Environment.MachineName + @"\root\SecurityCenter";
            if (IsOSVista())
            {
                scope = @"\\" + Environment.MachineName + @"\root\SecurityCenter2";
            }
            try
            {
                ManagementObjectSearcher stSearch = new ManagementObjectSearcher(scope, "SELECT * FROM AntivirusProduct");

                foreach (ManagementObject mo in stSearch.Get())
                {
                    try
                    {
                        if (returnString.Length > 0)
                        {
                            returnString += ",";
                        }
                        // Recorded before the active test, so names lists every product whether or
                        // not it is active.
                        productNames += mo["DisplayName"].ToString() + "\n";
                        bool bActive = false;
                        string s = GetAntiVirusProdInfo(mo, ref bActive);
                        returnString += bActive ? s : "";
                    }
                    catch (Exception se)
                    {
                        log.Error("Exception while getting third party firewall info: " + se.Message + se.StackTrace);
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while getting third party firewall info: " + se.Message + se.StackTrace);
            }
            names = productNames;
            return returnString;
        }

        /// <summary>
        /// Sends one ICMP echo to the given name or, when that is empty, to the text already in
        /// ipAddresses. On a successful reply it appends the resolved addresses and returns true;
        /// no reply or an error returns false, and a failure of the follow-up DNS lookup is
        /// ignored.
        /// </summary>
        public bool PingComputer(string IpOrMachineName, ref string ipAddresses)
        {
            log.Info("Inside PingComputer Method.. Parameter: IpOrMachineName =" + IpOrMachineName);
            try
            {
                System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply reply;
                // With a name given, that name is both pinged and resolved; otherwise the text in
                // ipAddresses is used for both.
                if (!String.IsNullOrEmpty(IpOrMachineName) && IpOrMachineName.Length > 0)
                {
                    reply = ping.Send(IpOrMachineName);
                }
                else
                {
                    reply = ping.Send(ipAddresses);
                }
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    try
                    {
                        System.Net.IPHostEntry hostInfo = Dns.GetHostEntry(String.IsNullOrEmpty(IpOrMachineName) ? ipAddresses : IpOrMachineName);
                        if (hostInfo != null)
                        {
                            foreach (IPAddress ip in hostInfo.AddressList)
                            {
                                // Addresses are appended to whatever ipAddresses already held,
                                // each followed by a newline.
                                ipAddresses += ip.ToString();
                                ipAddresses += "\n";
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    log.Info("IP Addresses Pinged!: " + ipAddresses);
                    return true;
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while pinging computer : " + IpOrMachineName + " " + se);
                return false;
            }
            log.Info("Pinging failed!!");
            return false;
        }
        /// <summary>
        /// Returns the first IPv4 address this host name resolves to, or IPAddress.None when no
        /// network is available or no address is IPv4. On machines with several adapters the order
        /// of AddressList decides which is chosen.
        /// </summary>
        public static IPAddress GetLocalIPAddress()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return IPAddress.None;
            }

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip;
                }
            }
            return IPAddress.None;
        }
        #region Private methods
        /// <summary>
        /// Returns the full path of the global INI file under the shell folder when that file
        /// exists, else null; GetDBPort and GetDBPortRange pass the result straight to the INI
        /// reader.
        /// </summary>
        private String GetPortFinderINI()
        {
            log.Info("Inside GetPortFinderINI method");
            StringBuilder szPath = new StringBuilder(1024);
            SHGetFolderPath(IntPtr.Zero, 0x0023, IntPtr.Zero, 0, szPath);
            if (szPath.Length > 0)
            {
                szPath.Append(@"\Intuit\Quickbooks\QBGlobalAppConfig.INI");
                log.Info("QBGlobalAppConfig INI file path is " + szPath);
                if (File.Exists(szPath.ToString()))
                {
                    log.Info("INI file exists! returning path :" + szPath.ToString());
                    return szPath.ToString();
                }
            }
            return null;
        }
        /// <summary>
        /// True when the newer firewall is active on 6.0 and later, or when the older current
        /// profile permits exceptions. It does not catch COM errors, so a failure propagates to the
        /// caller.
        /// </summary>
        public bool IsApplicationExceptionAllowed()
        {
            if (IsOSVista() && m_NetFw.Get_WindowFireWall_EnableState2())  //IF Vista and greater then use New Windows Firewall API
            {
                return true;
            }
            else                        //For XP
            {
                INetFwProfile pro = null;
                INetFwMgr mgr = GetFirewallManager();
                if (IsOSVista())
                {
                    pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                }
                else    //For XP
                {
                    pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                }
                if (pro != null && pro.ExceptionsNotAllowed == false)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Stores the caller's port finder port and recomputes m_DBPort for the version first, then
        /// checks port rules when application exceptions are not allowed and application rules
        /// otherwise.
        /// </summary>
        private bool IsExceptionDefinedAlready(int QBProductVersion, int PortFinderPort, string exePath)
        {
            log.Info("Entered IsExceptionDefinedAlready Method. Parameters are: QBProductVersion =" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath =" + exePath);
            bool returnResult = true;
            // These writes change the shared ports that later range and firewall methods read.
            m_PortFinderPort = PortFinderPort;
            m_DBPort = GetDBPort(QBProductVersion);

            try
            {
                INetFwProfile pro = null;
                INetFwMgr mgr = GetFirewallManager();

                if (IsOSVista())
                {
                    pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                }
                else  //For XP
                {
                    pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                }

                if (!IsApplicationExceptionAllowed()) //For Port Checks
                {
                    returnResult = IsPortExceptionDefined(pro);
                    log.Info("Exceptions not allowed in Firewall!");
                }
                else
                {
                    returnResult = IsApplicationExceptionDefined(pro, exePath);
                }
            }
            catch (Exception se)
            {
                log.Error("Exception occured in IsExceptionDefinedAlready method! " + se);
            }
            log.Info("IsExceptionDefinedAlready method returns " + returnResult);
            return returnResult;
        }
        /// <summary>
        /// True when the identity of any rule in the collection contains the user name; a null
        /// collection throws inside the try and yields false.
        /// </summary>
        private bool IsUserAllowedToAccessFilePath(string user, AuthorizationRuleCollection acl)
        {
            log.Info("Entered IsUserAllowedToAccessFilePath method. User parameter =" + user);
            // Go through the rules returned from the DirectorySecurity  

            try
            {
                foreach (FileSystemAccessRule rule in acl)
                {
                    // Substring match on the identity, e.g. "HOST\name24" contains "name24".
                    if (rule.IdentityReference.Value.Contains(user))
                    {
                        log.Info("USer is allowed to access file path. Returning true");
                        return true;
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while verifying file permission for user " + user + " " + se);
                return false;
            }
            log.Info("FAILURE: User not allowed to access file path.");
            return false;
        }
        private INetSharingManager GetSharingManager()
        {
            return Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_SHARING_MANAGER)) as INetSharingManager;
        }
        /// <summary>
        /// Adds port rules for every entry of m_ProgApps under the name portName. On 6.0 and later
        /// each entry not yet marked defined gets an allow-out and an allow-in rule for the domain
        /// and private profiles. Before 6.0 each entry opens its version's database port, except
        /// when portName is the port-finder name, in which case only portNum is opened after the
        /// loop.
        /// </summary>
        private bool AddPort(int portNum, String portName, NET_FW_IP_PROTOCOL_ protocol)
        {
            log.Info("Entered AddPort method: To add port exception in firewall.");
            log.Info("AddPort Method parameters: PortNum =" + portNum + " Portname =" + portName + " Protocol =" + protocol);
            try
            {
                INetFwMgr mgr = GetFirewallManager();

                INetFwProfile pro = null;
                if (IsOSVista())
                {
                    pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                    log.Info("OS is Vista. Firewall Profile is : " + pro);
                }
                else  //For XP
                {
                    pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                    log.Info("OS is NOT Vista. Firewall Profile is : " + pro);
                }
                for (int i = 0; i < m_ProgApps.Count; i++)
                {
                    QBFWException qbFwEx = (QBFWException)m_ProgApps[i];
                    // The range is recomputed from each entry's own version, while the check that
                    // decides whether ports are set at all uses the Init version.
                    String portRange = GetPortRangeForApp(qbFwEx.productVersion);
                    log.Info(portRange);
                    if (IsOSVista()) //Vista and above uses different Com library than XP..(Changed from OS 5.x to 6.x because of 64-bit sys where it's 5.2)
                    {
                        INetFwPolicy2 fwp2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
                        // 1 | 2 = 3, the domain and private profiles only.
                        int currentprofile = NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE2_PRIVATE;
                        if (!qbFwEx.IsOutboundExceptionDefined)
                        {
                            log.Info("Adding Outboundexceptions");
                            INetFwRule fwr1 = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
                            fwr1.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                            fwr1.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT;
                            fwr1.Protocol = (int)protocol;
                            fwr1.Enabled = true;
                            fwr1.InterfaceTypes = "All";
                            fwr1.Name = portName;
                            fwr1.Profiles = currentprofile;
                            if (m_ProductVersion > 19 && portRange != null)
                            {
                                // Local and remote ports get the same list, e.g.
                                // "8019,56724,55358-55362".
                                fwr1.LocalPorts = portRange;
                                fwr1.RemotePorts = portRange;
                            }
                            fwp2.Rules.Add(fwr1);
                        }
                        if (!qbFwEx.IsInboundExceptionDefined)
                        {
                            log.Info("Adding inboundexceptions");
                            INetFwRule fwr2 = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
                            fwr2.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                            fwr2.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                            fwr2.Protocol = (int)protocol;
                            fwr2.Enabled = true;
                            fwr2.InterfaceTypes = "All";
                            fwr2.Name = portName;
                            fwr2.Profiles = currentprofile;
                            if (m_ProductVersion > 19 && portRange != null)
                            {
                                fwr2.LocalPorts = portRange;
                                fwr2.RemotePorts = portRange;
                            }
                            fwp2.Rules.Add(fwr2);
                        }

                    }
                    else if (!portName.Equals(QB_FILE_MONITOR_SERVICE))//For w2k/XP/2003 having COM exception configured
                    {
                        log.Info("Adding port exceptions for QuickBooks DB manager Service");
                        // GetDBPort is recomputed for each entry, so several versions open several
                        // database ports.
                        AddPortExp(GetDBPort(qbFwEx.productVersion), portName);
                    }
                }
                // The port-finder port is opened once here, outside the loop, and only on systems
                // before 6.0.
                if (!IsOSVista() && portName.Equals(QB_FILE_MONITOR_SERVICE))
                {
                    log.Info("Adding port exceptions for QuickBooks Port Finder Service");
                    AddPortExp(portNum, portName);
                }
            }
            catch (Exception se)
            {
                log.Error(" Exception occured in AddPort method! Exception is: " + se);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This adds 2 port entries to the Windows XP firewall
        /// </summary>
        private bool AddPortFirewall(out string summary)
        {
            log.Info("Adding Port Exceptions to Windows Firewall...");
            bool returnCondition = true;
            summary = "";
            try
            {
                // Only version 19 and later add the port-finder rule; the port is fixed at 8019
                // here, which also overwrites m_PortFinderPort for all later range calculations.
                if (m_ProductVersion >= 19)
                {
                    m_PortFinderPort = 8019;
                    returnCondition = AddPort(m_PortFinderPort, QB_FILE_MONITOR_SERVICE, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
                    if (returnCondition == true)
                    {
                        log.Info("Adding firewall Port exceptions successful for QBCFMonitorService");
                        log.Info(" Summary is: " + string.Format(appExceptionSuccess, "Port", QB_FILE_MONITOR_SERVICE) + "\n");
                    }
                    else
                    {
                        summary += string.Format(appExceptionFailed, "Port", QB_FILE_MONITOR_SERVICE);
                        summary += "\n";
                        log.Info("Adding firewall Port exceptions failed for QBCFMonitorService");
                        log.Info(" Summary is: " + summary);
                    }
                }

                // returnCondition reflects only this second call; a failure of the first is
                // reported through summary.
                returnCondition = AddPort(m_DBPort, QB_DBMGR_TCP, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
                if (returnCondition == true)
                {
                    log.Info("Adding firewall Port exceptions successful for QBDBMgrN");
                    log.Info(" Summary is: " + string.Format(appExceptionSuccess, "Port", QB_DBMGR_TCP) + "\n");
                }
                else
                {
                    summary += string.Format(appExceptionFailed, "Port", QB_DBMGR_TCP);
                    summary += "\n";
                    log.Info("Adding firewall Port exceptions failed for QBDBMgrN");
                    log.Info(" Summary is: " + summary);
                }
                log.Info(summary);
            }
            catch (Exception se)
            {
                log.Error("Exception occured while adding Port exception: " + se);
                returnCondition = false;
            }
            return returnCondition;
        }
        /// <summary>
        /// Builds the comma-separated port list for a version: the port finder port, 56700 plus the
        /// version, then the database ports. Example: port finder 8019, version 24, database port
        /// 55358 and range 5 give "8019,56724,55358-55362". With a range of 0, as for every version
        /// below 19, only the single database port is added, e.g. version 16 gives
        /// "8019,56716,10160".
        /// </summary>
        public string GetPortRangeForApp(int productVersion)
        {
            String portRange = null;

            portRange = m_PortFinderPort.ToString();
            int port = GetDBPort(productVersion);
            portRange += "," + (56700 + productVersion).ToString();
            int range = GetDBPortRange(productVersion);
            log.Info("Range is " + range);
            if (range > 0)
            {
                if (!IsVista())
                {
                    // The last port is port + range − 1, e.g. 55358 and range 5 give
                    // "55358-55362".
                    portRange += "," + port + "-" + (port + range - 1);
                    log.Info(portRange);
                }
                else
                {
                    // Windows 6.0 exactly gets each port listed; the same input gives
                    // "55358,55359,55360,55361,55362".
                    for (int i = 0; i < range; i++)
                    {
                        portRange += "," + (port + i).ToString();
                    }
                    log.Info(portRange);
                }
            }
            else
            {
                portRange += "," + port;
                log.Info(portRange);
            }
            return portRange;
        }

        /// <summary>
        /// Creates or repairs the rules for one application entry. On 6.0 and later a missing
        /// outbound or inbound rule is added as an allow rule with protocol 6, and an existing rule
        /// whose ports were found wrong has its ports rewritten in place. Before 6.0 the executable
        /// is added as an authorized application on the current profile. Returns false only when a
        /// COM call throws.
        /// </summary>
        private bool AddApplication(QBFWException app)
        {
            log.Info(" Entering method to add firewall application exception.");
            log.Info("AddApplication method parameter: AppName =" + app.appName);
            bool returnResult = true;
            try
            {
                INetFwAuthorizedApplication appe = Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_AUTHORIZED_APPLICATION)) as INetFwAuthorizedApplication;

                INetFwMgr mgr = GetFirewallManager();
                log.Info("Got the firewall manager");

                INetFwProfile pro = null;
                if (IsOSVista())
                {
                    pro = mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
                }
                else  //For XP
                {
                    pro = mgr.LocalPolicy.GetProfileByType(mgr.CurrentProfileType);
                }
                log.Info("Got the firewall profile");
                #region For Vista and above

                if (IsOSVista())        //For Vista and above platforms!
                {
                    INetFwPolicy2 fwp2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
                    if (!app.IsOutboundExceptionDefined)
                    {
                        INetFwRule fwr1 = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
                        fwr1.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                        fwr1.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT;
                        fwr1.Protocol = 6;
                        fwr1.Enabled = true;
                        fwr1.InterfaceTypes = "All";
                        fwr1.Name = app.appName;
                        fwr1.ApplicationName = app.exePath;
                        // Ports are set only when the Init version is above 19 and a range exists;
                        // otherwise the rule's ports are left unset.
                        if (m_ProductVersion > 19 && app.portRange != null)
                            fwr1.RemotePorts = app.portRange;
                        fwp2.Rules.Add(fwr1);
                        log.Info("Added outbound rules for windows firewall for app" + app.exePath);
                    }
                    else if (!app.IsOutboundPortRight)
                    {
                        foreach (INetFwRule fwr1 in fwp2.Rules)
                        {
                            if (fwr1.ApplicationName == app.exePath && fwr1.Name == app.appName && fwr1.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT)
                            {
                                if (fwr1 != null)
                                {
                                    // The outbound repair opens all local ports and limits remote
                                    // ports to the range, the shape CheckForPortRules expects for
                                    // outbound rules.
                                    fwr1.LocalPorts = "*";
                                    fwr1.RemotePorts = app.portRange;
                                    log.Info("Outbound Exception for : " + app.appName + " was found incorrect, but has now been fixed! ");
                                }
                                else
                                {
                                    log.Info("Outbound Exception for: " + app.appName + " was found incorrect, tried fixing but failed! ");
                                }
                            }
                        }
                    }

                    if (!app.IsInboundExceptionDefined)
                    {
                        INetFwRule fwr2 = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
                        fwr2.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                        fwr2.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                        fwr2.Protocol = 6;
                        fwr2.Enabled = true;
                        fwr2.InterfaceTypes = "All";
                        fwr2.Name = app.appName;
                        fwr2.ApplicationName = app.exePath;
                        if (m_ProductVersion > 19 && app.portRange != null)
                            fwr2.LocalPorts = app.portRange;
                        fwp2.Rules.Add(fwr2);
                        log.Info("Added Inbound  rules for windows firewall for app" + app.exePath);
                    }
                    else if (!app.IsInboundPortRight)
                    {
                        foreach (INetFwRule fwr2 in fwp2.Rules)
                        {
                            if (fwr2.Name == app.appName && fwr2.ApplicationName == app.exePath && fwr2.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN)
                            {
                                // The inbound repair is the mirror image: the range on local ports
                                // and any remote port, matching CheckForPortRules' inbound test.
                                fwr2.LocalPorts = app.portRange;
                                fwr2.RemotePorts = "*";
                                log.Info("Inbound Exception for: " + app.appName + " was found incorrect, but has now been fixed! ");
                            }
                            else
                            {
                                log.Info("Inbound Exception for: " + app.appName + " was found incorrect, tried fixing but failed! ");
                            }
                        }
                    }
                }
                #endregion
                else
                {
                    // Before 6.0 a single authorized-application entry covers the program, with
                    // any scope and IP version.
                    appe.Name = app.appName;
                    appe.Enabled = true;
                    appe.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                    appe.IpVersion = NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;
                    appe.ProcessImageFileName = app.exePath;
                    pro.AuthorizedApplications.Add(appe);
                }
            }
            catch (Exception se)
            {
                log.Info("Exception occured while adding firewall exception. Exception is: " + se);
                returnResult = false;
            }
            log.Info("App Exception added successfully to firewall.Returning True");
            return returnResult;
        }
        /// <summary>
        /// Builds a user-facing line naming each distinct edition and year among installed
        /// products. Example: SKU "pro" with version "24.0" gives "Pro " plus 2000 + (24 − 10) =
        /// 2014. Two or more names are joined with ", " and get the plural wording; with no
        /// products the list part is empty.
        /// </summary>
        public string GetExceptionsResultMessage()
        {
            string message = null;

            List<string> qbyears = new List<string>();
            for (int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
            {

                string qbyear = m_QBProducts.InstalledQBProducts[i].Version;

                string sku = null;
                sku = m_QBProducts.InstalledQBProducts[i].SKU.ToLower();
                switch (sku)
                {
                    case "basic":
                        {
                            sku = "Basic ";
                            break;
                        }
                    case "pro":
                        {
                            sku = "Pro ";
                            break;
                        }
                    case "retail":
                    case "professional":
                    case "wholesale":
                    case "superpro":
                    case "accountant":
                    case "contractor":
                    case "nonprofit":
                    case "convertible":
                        {
                            sku = "Premier ";
                            break;
                        }
                    case "atom":
                    case "atomlimited":
                        {
                            sku = "SimpleStart ";
                            break;
                        }
                    case "bel":
                    case "belacct":
                    case "belcontractor":
                    case "belnonprofit":
                    case "belprofessional":
                    case "belretail":
                    case "belwholesale":
                    case "belconvertible":
                        {
                            sku = "Enterprise ";
                            break;
                        }
                    default:
                        sku = "";
                        break;
                }
                int decPointPos = qbyear.IndexOf('.');
                if (decPointPos != -1)
                {
                    qbyear = qbyear.Substring(0, decPointPos);
                }
                // Convert.ToInt32 throws on a version that is not numeric, and this method does
                // not catch it.
                int YearToShow = 2000 + (Convert.ToInt32(qbyear) - 10);
                string qbname = sku + YearToShow.ToString();
                if (!qbyears.Contains(qbname))
                {
                    qbyears.Add(qbname);
                }
            }
            for (int i = 0; i < qbyears.Count; i++)
            {
                message += qbyears[i];
                if (i < qbyears.Count - 1)
                    message += ", ";
            }
            if (qbyears.Count > 1)
            {
                message = "Windows firewall exceptions defined for QB years - " + message;
            }
            else
            {
                message = "Windows firewall exceptions defined for QB year - " + message;
            }
            return message;
        }
        /// <summary>
        /// Calls AddApplication for every entry in m_ProgApps and adds a line to summary for each
        /// failure; returns false if any entry failed or the loop threw.
        /// </summary>
        private bool AddApplicationFirewall(string exePath, out string summary)
        {
            log.Info(" Entering method to AddApplicationFirewall method. Parameter: ExePath =" + exePath);
            bool returnCondition = true;
            summary = "";
            try
            {
                foreach (QBFWException prog in m_ProgApps)
                {
                    log.Info(" Trying to add app exception in firewall for " + exePath + "\\" + prog.exeName);
                    if (AddApplication(prog))
                    {
                        log.Info("Application exception added succesfully to firewall! Summary :" + string.Format(appExceptionSuccess, "Application", prog.appName) + "\n");
                    }
                    else
                    {
                        returnCondition = false;
                        summary += string.Format(appExceptionFailed, "Application", prog.appName);
                        summary += "\n";
                        log.Info("Adding Application exception to  firewall failed! Summary :" + summary);
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while adding Application Exception: " + se);
                returnCondition = false;
            }
            log.Info("Returning True from AddApplicationFirewall method");
            return returnCondition;
        }
        /// <summary>
        /// Checks the port-only entries of m_ProgApps. Before 6.0 an entry passes when both the
        /// port finder port and its database port are among the enabled, globally open ports, and
        /// the result becomes true once any entry passes. On 6.0 and later the result is true only
        /// when every port entry has both an inbound and an outbound rule.
        /// </summary>
        private bool IsPortExceptionDefined(INetFwProfile FWProfile)
        {
            log.Info(" Entering IsPortException Method. Parameter: FirewallProfile = " + FWProfile);
            ArrayList currentPorts = new ArrayList();
            bool returnCondition = false;

            #region Check if the Ports already exist in the machine.
            // Only enabled open ports count; their numbers go into currentPorts for the membership
            // tests below.
            INetFwOpenPorts openPorts = FWProfile.GloballyOpenPorts;
            string openPortsList = "";
            foreach (INetFwOpenPort openPort in openPorts)
            {
                if (openPort.Enabled)
                {
                    currentPorts.Add(openPort.Port);
                    openPortsList += openPort.Port + ",";
                }
            }
            log.Info(" Open Ports in the system are:" + openPortsList);



            bool allExceptionsAlreadyDefined = true;
            for (int i = 0; i < m_ProgApps.Count; i++)
            {
                QBFWException appEx = (QBFWException)m_ProgApps[i];
                if (appEx.IsPortException)
                {
                    int ProductVersion = appEx.productVersion;
                    if (!IsOSVista())
                    {
                        int qbPort = GetDBPort(ProductVersion);
                        // Both ports must be open for the entry to pass; the branches below only
                        // log which one is missing.
                        if ((currentPorts.Contains(m_PortFinderPort)) && (currentPorts.Contains(qbPort)))
                        {
                            log.Info("Port Exceptions are already defined");
                            returnCondition = true;
                        }
                        else if ((!(currentPorts.Contains(m_PortFinderPort))) && (!(currentPorts.Contains(qbPort))))
                        {
                            log.Info("None of the Port exceptions are defined in firewall");
                        }
                        else if (!(currentPorts.Contains(m_PortFinderPort)))
                        {
                            log.Info("Exception not defined for port#" + m_PortFinderPort);
                        }
                        else
                        {
                            log.Info("QBversion " + ProductVersion + " Exception not defined for port#" + m_DBPort);
                        }
                    }
                    else
                    {
                        INetFwPolicy2 fwp2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));

                        //reset values
                        appEx.IsOutboundExceptionDefined = false;
                        // The flags are reset so that a rule removed since an earlier check is
                        // seen as missing.
                        appEx.IsInboundExceptionDefined = false;

                        foreach (INetFwRule fwr2 in fwp2.Rules)
                        {
                            if (fwr2.LocalPorts != null && fwr2.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT && fwr2.Enabled)
                            {
                                // An exact text match, so the same ports written in another order,
                                // or as separate numbers instead of a dash range, do not match.
                                if (appEx.portRange.Equals(fwr2.LocalPorts))
                                {
                                    appEx.IsOutboundExceptionDefined = true;
                                    log.Info("Outbound exception already defined");
                                    break;
                                }
                            }
                        }
                        log.Info("Firewall Inbound rules for the App" + appEx.exePath + "not defined");
                        log.Info("Checking for firewall OutBound rules for App" + appEx.exePath);
                        foreach (INetFwRule fwr2 in fwp2.Rules)
                        {
                            if (fwr2.LocalPorts != null && fwr2.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN && fwr2.Enabled)
                            {
                                if (appEx.portRange.Equals(fwr2.LocalPorts))
                                {
                                    appEx.IsInboundExceptionDefined = true;
                                    log.Info("inbound exception already defined");
                                    break;
                                }
                            }
                        }
                        // Written back because appEx is a copy of the boxed struct.
                        m_ProgApps[i] = appEx;
                        if (!(appEx.IsInboundExceptionDefined && appEx.IsOutboundExceptionDefined))
                        {
                            allExceptionsAlreadyDefined = false;
                        }
                        returnCondition = allExceptionsAlreadyDefined;
                    }
                }
            }
            return returnCondition;
            #endregion
        }
        /// <summary>
        /// Decides whether one application entry already has rules. An enabled authorized
        /// application with the same path, compared ignoring case, settles it as defined. Otherwise
        /// on 6.0 and later it scans enabled rules for the path and fills the defined and
        /// port-right flags through app; before 6.0 it marks both defined when the newer policy
        /// holds any enabled rule for the path.
        /// </summary>
        private bool IsExceptionDefinedForApp(INetFwProfile FWProfile, ref QBFWException app)
        {
            bool IsExceptionAvailable = false;
            bool IsCompleteRuleAvailable = false;

            app.IsInboundExceptionDefined = false;
            app.IsOutboundExceptionDefined = false;
            try
            {
                log.Info("Entered IsExceptionDefinedForApp");
                // A matching enabled authorized application ends the search as defined, without
                // reading the newer rules.
                foreach (INetFwAuthorizedApplication fwa in FWProfile.AuthorizedApplications)
                {
                    if (fwa.Enabled && app.exePath.ToUpper().Equals(fwa.ProcessImageFileName.ToUpper()))
                    {
                        IsExceptionAvailable = true;
                        break;
                    }
                }
                if (!IsExceptionAvailable && IsOSVista())
                {
                    INetFwPolicy2 fwp2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
                    bool fwInRuleCheck = false;
                    bool fwOutRuleCheck = false;

                    foreach (INetFwRule fwr2 in fwp2.Rules)
                    {
                        if (fwr2.ApplicationName != null)
                        {
                            if ((fwr2.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN) && fwr2.Enabled && app.exePath.ToUpper().Equals(fwr2.ApplicationName.ToUpper()))
                            {
                                app.IsInboundExceptionDefined = true;
                                fwInRuleCheck = true;
                                // CheckForPortRules may also clear the defined flag just set, when
                                // it disables a surplus rule.
                                app.IsInboundPortRight = CheckForPortRules(fwr2, ref app, true);
                            }
                            else if ((fwr2.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT) && fwr2.Enabled && app.exePath.ToUpper().Equals(fwr2.ApplicationName.ToUpper()))
                            {
                                app.IsOutboundExceptionDefined = true;
                                fwOutRuleCheck = true;
                                app.IsOutboundPortRight = CheckForPortRules(fwr2, ref app, false);
                            }
                            // Stops once a rule has been found in each direction; further
                            // duplicates are left to CheckforDuplicateExceptionDef.
                            if (fwInRuleCheck && fwOutRuleCheck)
                            {
                                break;
                            }
                        }
                    }


                }
                else if (!IsExceptionAvailable && !IsOSVista())
                {
                    log.Info(" in XP isExceptionDefinedForApp");
                    // Passing false makes the lookup return null instead of throwing when the
                    // newer policy object is not registered.
                    Type tNetFwPolicy2 = Type.GetTypeFromProgID(PROGID_POLICY2, false);
                    if (tNetFwPolicy2 != null)
                    {
                        try
                        {
                            foreach (INetFwRule fwr2 in ((INetFwPolicy2)Activator.CreateInstance(tNetFwPolicy2)).Rules)
                            {
                                if ((fwr2.Enabled && app.exePath.ToUpper().Equals(fwr2.ApplicationName.ToUpper())))
                                {
                                    log.Info("Inbound Rules for the app defined already");
                                    app.IsInboundExceptionDefined = true;
                                    app.IsOutboundExceptionDefined = true;
                                    break;
                                }
                            }
                        }
                        catch (Exception se)
                        {
                            log.Info(se.ToString());
                        }
                    }
                }
                // Both directions must be defined for a complete rule; an authorized application
                // found above overrides this with true.
                IsCompleteRuleAvailable = (app.IsOutboundExceptionDefined && app.IsInboundExceptionDefined);
                if (!IsExceptionAvailable && !IsCompleteRuleAvailable)
                {
                    log.Info("Inbound and Outbound firewall rules were not defined : ProductVersion:" + app.productVersion + "; AppName: " + app.appName);
                }

                if (IsExceptionAvailable)
                {
                    IsCompleteRuleAvailable = IsExceptionAvailable;
                }
            }
            catch (Exception se)
            {
                log.Error("exception in IsExceptionDefinedForApp" + se.ToString());
                IsExceptionAvailable = false;
                return false;
            }
            return (IsCompleteRuleAvailable);
        }
        /// <summary>
        /// Tests whether a matched rule has the port shape AddApplication writes: inbound needs
        /// remote ports "*" and local ports containing the range, outbound the reverse. When
        /// CheckforDuplicateExceptionDef reports more than two enabled rules for the app, it
        /// disables one and clears this direction's defined flag, so the caller treats the rule as
        /// missing.
        /// </summary>
        private bool CheckForPortRules(INetFwRule rule, ref QBFWException app, bool bInbound)
        {
            bool bPortsPopulatedRight = false;
            if (CheckforDuplicateExceptionDef(ref app))
            {
                if (bInbound)
                {
                    app.IsInboundExceptionDefined = false;
                }
                else
                {
                    app.IsOutboundExceptionDefined = false;
                }
            }

            if (bInbound)
            {
                // Contains rather than equality, so a rule that lists extra ports around the range
                // still passes.
                if (rule.RemotePorts.Equals("*") && rule.LocalPorts.Contains(app.portRange))
                {
                    bPortsPopulatedRight = true;
                }
            }
            else
            {
                if (rule.LocalPorts.Equals("*") && rule.RemotePorts.Contains(app.portRange))
                {
                    bPortsPopulatedRight = true;
                }
            }
            return bPortsPopulatedRight;
        }
        /// <summary>
        /// Counts enabled rules with this entry's name and path; more than two disables the first
        /// match and returns true. Only one rule is disabled per call, so several surplus rules
        /// take several calls.
        /// </summary>
        private bool CheckforDuplicateExceptionDef(ref QBFWException app)
        {
            INetFwPolicy2 fwp2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
            String appName = app.appName;
            String ApplicationName = app.exePath;
            int count = 0;
            foreach (INetFwRule fwr in fwp2.Rules)
            {
                if (fwr.Name == app.appName && fwr.ApplicationName == app.exePath && fwr.Enabled)
                {
                    count++;
                }
            }
            // Two rules, one per direction, is what AddApplication creates for an entry.
            if (count > 2)
            {
                foreach (INetFwRule fwr in fwp2.Rules)
                {
                    if (fwr.Name == appName && fwr.ApplicationName == ApplicationName && fwr.Enabled && fwr != null)
                    {
                        fwr.Enabled = false;
                        break;
                    }
                }
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// Walks every m_ProgApps entry, refreshes its flags through IsExceptionDefinedForApp
        /// unless it is already enabled with both directions defined, and writes the result back.
        /// Returns false if any entry lacks rules or has wrong ports, and false on any exception.
        /// </summary>
        private bool IsApplicationExceptionDefined(INetFwProfile FWProfile, String exePath)
        {
            bool returnCondition = true;
            try
            {
                FileInfo fi = new FileInfo(GetCommonFolderPath());
                String szPath = fi.DirectoryName;
                int i = 0;
                for (i = 0; i < m_ProgApps.Count; i++)
                {
                    QBFWException app = (QBFWException)m_ProgApps[i];
                    if (!app.exeName.Equals("qblaunch.exe") && !app.exeName.Equals("QBCFMonitorService.exe"))
                    {
                    }

                    bool inCheck = false;
                    bool outCheck = false;
                    if ((app.isEnabled && app.IsInboundExceptionDefined && app.IsOutboundExceptionDefined) ||
                        IsExceptionDefinedForApp(FWProfile, ref app))
                    {
                        log.Info("Exception already defined for application :" + app.appName);
                        // Written back because IsExceptionDefinedForApp changed the flags on this
                        // copy.
                        m_ProgApps[i] = app;
                        log.Info("Updated the m_ProgApps location for" + i);
                        if (app.IsInboundPortRight == false)
                        {
                            log.Info("Exception:" + app.appName + " - Has incorrect Inbound ports defined");
                            returnCondition = false;
                        }
                        if (app.IsOutboundPortRight == false)
                        {
                            log.Info("Exception:" + app.appName + " - Has incorrect Outbound ports defined");
                            returnCondition = false;
                        }
                    }
                    else
                    {
                        app.IsOutboundExceptionDefined = outCheck;
                        app.IsInboundExceptionDefined = inCheck;
                        m_ProgApps[i] = app;
                        log.Info("Exception not defined for application :" + app.appName + ". Please configure firewall exception using Open Ports button");
                        returnCondition = false;
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while checking if Applications are already defined: " + se);
                return false;
            }
            return returnCondition;
        }
        /// <summary>
        /// True for Windows NT major version 6 or later, so later Windows versions count too; it
        /// logs on every call.
        /// </summary>
        public bool IsOSVista()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 6)
            {
                log.Info("OS : Vista or Greater");
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for version 6.0 exactly; GetPortRangeForApp uses it to choose between a dash
        /// range and listed ports.
        /// </summary>
        public bool IsVista()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates a new firewall manager on each call; the as cast yields null if the created
        /// object lacks the interface.
        /// </summary>
        static INetFwMgr GetFirewallManager()
        {
            Type objectType = Type.GetTypeFromCLSID(new Guid(CLSID_FIREWALL_MANAGER));
            return Activator.CreateInstance(objectType) as INetFwMgr;
        }
        /// <summary>
        /// Resolves the loopback address and treats a non-empty address list as success; a DNS
        /// failure is logged and gives false.
        /// </summary>
        public bool IsLocalHostResolvable()
        {
            log.Info(" Entered IsLocalHostResolvable method");
            try
            {
                String loopback = "";
                if (IPAddress.Loopback != null)
                {
                    loopback = IPAddress.Loopback.ToString();
                }

                log.Info(" Loop back address is " + loopback);
                IPHostEntry hostInfo = Dns.GetHostEntry(loopback);
                log.Info(" Got name for loop back address " + loopback);

                if ((hostInfo != null) && (hostInfo.AddressList.Length != 0))
                {
                    log.Info("Local Hostname is resolvable! Returning TRUE");
                    return true;
                }
            }
            catch (Exception se)
            {
                log.Error("Exception occured while checking if local Host is resolvable: " + se);
            }
            log.Info("Local Hostname is not resolvable! Returning FALSE");
            return false;
        }
        /// <summary>
        /// Returns ENABLED at once when a network is available and the host resolves to a
        /// non-loopback address. Otherwise it collects adapter descriptions from the NetworkCards
        /// registry key and, through WMI, returns "&lt;description&gt;: Disabled" for the first
        /// listed adapter whose NetEnabled is false, remembering it in m_disabledCard. With none
        /// disabled it returns "Network not available", or DISABLED if WMI fails first.
        /// </summary>
        private string NetworkAdaptersEnabled()
        {
            log.Info("Entering method to check if any n/w card is enabled");
            string returnStatus = ENABLED;

            //first find key that has network cards
            if (NetworkInterface.GetIsNetworkAvailable() && GetNumIpAddress() > 0)
                return returnStatus;

            // Reaching here means the quick check failed; the status stays DISABLED unless WMI
            // replaces it.
            returnStatus = DISABLED;
            ArrayList cards = new ArrayList();
            try
            {
                RegistryKey networkCardKey = Registry.LocalMachine.OpenSubKey(NW_CARDS);
                if (networkCardKey != null)
                {
                    log.Info("Network card Registry key exists");
                    foreach (String networkCard in networkCardKey.GetSubKeyNames())
                    {
                        try
                        {
                            // Each card's Description must be a string value; a missing value
                            // throws in GetValueKind, and that card is skipped.
                            RegistryKey cardKey = Registry.LocalMachine.OpenSubKey(NW_CARDS + networkCard);
                            if (cardKey != null)
                            {
                                if (cardKey.GetValueKind(DESCRIPTION) == RegistryValueKind.String)
                                {
                                    cards.Add((String)cardKey.GetValue(DESCRIPTION));
                                    log.Info("Network Card - " + (String)cardKey.GetValue(DESCRIPTION) + " found");
                                }
                            }
                        }
                        catch (Exception se)
                        {
                            log.Error("Exception occured while opening Network Cards Registry key! Exception: " + se);
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception occured while opening Network Cards Registry key! Exception: " + se);
            }
            //then use WMI to get whether or not they are disabled
            try
            {
                ManagementClass mgmtClass1 = new ManagementClass("Win32_NetworkAdapter");
                ManagementObjectCollection adapters1 = mgmtClass1.GetInstances();
                returnStatus = "Network not available";
                foreach (ManagementObject adapter in adapters1)
                {
                    // cards holds strings and ArrayList.Contains uses Equals, so the boxed WMI
                    // Description matches when the text is equal.
                    if (cards.Contains(adapter[DESCRIPTION]))
                    {
                        if (!(bool)adapter["NetEnabled"])
                        {
                            log.Info(adapter[DESCRIPTION] + ": Disabled\n");
                            // The first disabled adapter ends the search; later disabled adapters
                            // are neither reported nor remembered.
                            returnStatus = adapter[DESCRIPTION] + ": Disabled\n";
                            m_disabledCard = (String)adapter[DESCRIPTION];
                            return returnStatus;
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while accessing network card information" + se.ToString());
            }

            return returnStatus;
        }
        /// <summary>
        /// Re-enables the adapter NetworkAdaptersEnabled recorded by calling the WMI Enable method
        /// on each adapter with that description that is still disabled. Returns true when nothing
        /// was recorded or no exception occurred, and false when WMI throws.
        /// </summary>
        public bool EnableNetworkAdapter()
        {
            if (m_disabledCard == "")
            {
                return true;
            }
            //enable n/w card if it is disabled
            try
            {
                ManagementClass mgmtClass1 = new ManagementClass("Win32_NetworkAdapter");
                foreach (ManagementObject adapter in mgmtClass1.GetInstances())
                {
                    if ((String)adapter[DESCRIPTION] == m_disabledCard && !(bool)adapter["NetEnabled"])
                    {
                        adapter.InvokeMethod("Enable", null, null);
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception while accessing network card information" + se.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converting between the return types of the two function sets
        /// </summary>
        private QBConnectivityReturnCodes CFRetCodeToQBConnectivityRetCode(Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes cfRetCode)
        {
            QBConnectivityReturnCodes returnCode;

            if (cfRetCode == Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes.Success ||
                cfRetCode == Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes.NdAlreadyExists)
            {
                returnCode = QBConnectivityReturnCodes.Success;
            }
            else if (cfRetCode == Intuit.SYBEVAN.DataHelper.CFScan.CFFinder.cfReturnCodes.NdFileHasProblem)
            {
                returnCode = QBConnectivityReturnCodes.ProblemFixed;
            }
            else
            {
                returnCode = QBConnectivityReturnCodes.Failure;
            }

            return returnCode;
        }

        /// <summary>
        /// Tries TCP connects to the shared database and port-finder ports on the host and returns
        /// the messages for closed ports split on commas. Both ports come from the static fields,
        /// so Init or the last port calculation decides which ports are tested; prodVersion only
        /// affects the year in the text.
        /// </summary>
        public string[] GetPortStatusString(string HostName, int prodVersion)
        {
            String socketExceptionDetails = null;
            string[] socketStrings = null;
            // e.g. version 24 gives 2000 + (24 − 10) = 2014.
            int yearnum = 2000 + (prodVersion - 10);

            // Each probe is a full connect, so every closed or filtered port costs the socket's
            // connect timeout.
            if (!IsPortOpened(HostName, m_DBPort))
            {
                socketExceptionDetails = "Port number " + m_DBPort + "- 'QuickBooks Database Port Service' for QuickBooks " + yearnum + " is closed on '" + HostName + "'.";
                socketExceptionDetails += ",";
            }
            if (!IsPortOpened(HostName, m_PortFinderPort))
            {
                socketExceptionDetails += "Port number " + m_PortFinderPort + "- 'QuickBooks Port Finder Service' is closed on '" + HostName + "'.";
                socketStrings = socketExceptionDetails.Split(',');
            }
            return socketStrings;
        }

        /// <summary>
        /// Opens a TCP connection and closes it at once; refusal, timeout or a DNS error all count
        /// as closed.
        /// </summary>
        public bool IsPortOpened(string hostName, int portNum)
        {
            try
            {
                TcpClient clientSocket = new TcpClient();
                clientSocket.Connect(hostName, portNum);
                clientSocket.Close();
                return true;
            }
            catch (Exception)
            {
                log.Error("port" + portNum + " is Closed none of the service is listening on this port");
            }

            return false;
        }
        /// <summary>
        /// Checks the per-interface allowed-port lists of the TCP/IP registry key. A
        /// TCPAllowedPorts or UDPAllowedPorts multi-string that is present but empty on any
        /// interface makes the result false. Non-empty lists go to PortsAllowed, and whatever ports
        /// it returns are appended to sblockedPorts.
        /// </summary>
        private bool FilteringOK(out String sblockedPorts)
        {
            log.Info("Entering FilteringOK method");
            int[] portsToCheck = { 55333 };
            sblockedPorts = "";
            bool portAccess = true;
            try
            {
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(TCPIP_INTERFACE_KEY);
                if (pKey != null)
                {
                    log.Info("Opening TCPIP_INTERFACE Registry key successful");
                    foreach (String subKey in pKey.GetSubKeyNames())
                    {
                        try
                        {
                            // Each interface key is opened for writing, so without write access
                            // the open throws and that interface is skipped by the catch below.
                            RegistryKey ifRegKey = Registry.LocalMachine.OpenSubKey(TCPIP_INTERFACE_KEY + subKey, true);
                            if (ifRegKey != null)
                            {
                                #region  Tcp checks
                                try
                                {
                                    // GetValueKind throws when the value is absent; the inner
                                    // catch logs it, so an absent value counts as no filtering.
                                    if (ifRegKey.GetValueKind(TCP_ALLOWED_PORTS) == RegistryValueKind.MultiString)
                                    {
                                        string[] tempArr = (string[])ifRegKey.GetValue(TCP_ALLOWED_PORTS);
                                        if (tempArr != null)
                                        {
                                            // A present but empty list marks the result false,
                                            // while the remaining interfaces are still examined.
                                            if (tempArr.Length == 0)
                                            {
                                                portAccess = false;
                                            }
                                            else
                                            {
                                                List<int> blockedPorts = null;
                                                PortsAllowed(tempArr, portsToCheck, out blockedPorts);
                                                if (blockedPorts != null)
                                                {
                                                    foreach (int i in blockedPorts)
                                                    {
                                                        sblockedPorts += i.ToString() + ",";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    log.Info("BlockedPorts are: " + sblockedPorts);
                                }
                                catch (Exception)
                                {
                                    log.Info("Unable to get TcpIp(tcp) entries for the keys=" + TCPIP_INTERFACE_KEY + subKey);
                                }
                                #endregion

                                #region UDP checks
                                try
                                {
                                    if (ifRegKey.GetValueKind(UDP_ALLOWED_PORTS) == RegistryValueKind.MultiString)
                                    {
                                        string[] tempArr = (string[])ifRegKey.GetValue(UDP_ALLOWED_PORTS);
                                        if (tempArr != null)
                                        {
                                            if (tempArr.Length == 0)
                                            {
                                                portAccess = false;
                                            }
                                            else
                                            {
                                                List<int> blockedPorts = null;
                                                PortsAllowed(tempArr, portsToCheck, out blockedPorts);
                                                if (blockedPorts != null)
                                                {
                                                    foreach (int i in blockedPorts)
                                                    {
                                                        sblockedPorts += i.ToString() + ",";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    log.Info("BlockedPorts are: " + sblockedPorts);
                                }
                                catch (Exception)
                                {
                                    log.Info("Unable to get TcpIp(udp) entries for the keys=" + TCPIP_INTERFACE_KEY + subKey);
                                }
                                #endregion
                            }
                        }
                        catch (Exception se)
                        {
                            log.Info("Exception while opening TCP_IP Interface key. Exception: " + se);
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Info("Exception in FilteringOK method: Exception is :" + se);
            }
            return portAccess;
        }
        /// <summary>
        /// Reads Range from the port finder INI file for version 19 and later, with 32 passed as
        /// the default, and returns 0 for older versions.
        /// </summary>
        private int GetDBPortRange(int QBProductVersion)
        {
            log.Info(" Entering GetDBPortRange Method. Parameter : QBProduct version = " + QBProductVersion);
            uint defaultPortRange = 0;
            if (QBProductVersion >= 19)
            {
                string defaultString = "";
                int MAX_LINE_NUM = 10;
                defaultPortRange = _UtilGetPrivateProfileInt("QBDBPortFinder", "Range", 32, GetPortFinderINI(), defaultString, MAX_LINE_NUM);
            }
            return (int)defaultPortRange;
        }
        /// <summary>
        /// Computes a version's database port. For version 29 and above under the SUMConfig policy
        /// it reads the port from the service's registry parameters; from 19 on it takes
        /// StartPortNumber plus (version − 19) × Range; versions 16 to 18 have fixed ports; any
        /// other version gives 0.
        /// </summary>
        public int GetDBPort(int QBProductVersion)
        {
            log.Info(" Entering GetDBPort Method. Parameter : QBProduct version = " + QBProductVersion);
            uint defaultPortNum = 0;
            if (QBProductVersion >= 29 && SUMConfig.getSUMPolicy() == true)
            {
                defaultPortNum = ReadingPortFromRegistry(QBProductVersion);
                log.Info(" port number from registry " + defaultPortNum);
            }
            else if (QBProductVersion >= 19)
            {
                string defaultString = "";
                int MAX_LINE_NUM = 10;
                defaultPortNum = _UtilGetPrivateProfileInt("QBDBPortFinder", "StartPortNumber", 32, GetPortFinderINI(), defaultString, MAX_LINE_NUM);
                uint range = _UtilGetPrivateProfileInt("QBDBPortFinder", "Range", 32, GetPortFinderINI(), defaultString, MAX_LINE_NUM);
                if (range > 0)
                {
                    // e.g. start 55333, range 5 and version 24 give 55333 + 5 × 5 = 55358; each
                    // version gets its own block of range ports.
                    defaultPortNum = (uint)(defaultPortNum + ((QBProductVersion - 19) * range));
                }
            }
            else if (QBProductVersion == 18) //StartPortNumber = 10180
            {
                defaultPortNum = 10180;
            }
            else if (QBProductVersion == 17) //StartPortNumber = 10172
            {
                defaultPortNum = 10172;
            }
            else if (QBProductVersion == 16) //StartPortNumber = 10160
            {
                defaultPortNum = 10160;
            }
            log.Info("Returning Port Number " + defaultPortNum);
            return (int)defaultPortNum;
        }
        /// <summary>
        /// blockedPorts is always given a new list, so callers receive a non-null list.
        /// </summary>
        private void PortsAllowed(string[] ports, int[] portsToCheck, out List<int> blockedPorts)
        {
            log.Info("Entered PortsAllowed method.");
            blockedPorts = new List<int>();
            foreach (string tempPort in ports)
            {
                log.Info("Checking for Port: " + tempPort.Trim());
                tempPort.Trim();
                if (tempPort != "" && tempPort != "0")
                {
                    try
                    {
                        Int32 tempInt = int.Parse(tempPort);
                        foreach (int port in portsToCheck)
                        {
                            if (tempInt == port)
                            {
                                log.Info("Port " + port + " is blocked");
                                break;
                            }
                        }
                    }
                    catch (Exception se)
                    {
                        log.Error("Exception occured while checking if ports are blocked. Exception: " + se);
                        continue;
                    }

                }
            }
            log.Info("Exiting from PortsAllowed method.");
        }
        /// <summary>
        /// True when the value under the local-machine key is a string naming an existing
        /// directory; a missing key or value is treated as not installed.
        /// </summary>
        private bool CheckFirewallKeyExists(string key, string value)
        {
            log.Info("Entering CheckFirewallKeyExists method.");
            log.Info("CheckFirewallKeyExists method parameters: Key= " + key + " Value= " + value);
            try
            {
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(key);
                if (pKey != null)
                {
                    log.Info("Opening Registry Subkey :" + key + " Successful!");
                    if (pKey.GetValueKind(value) == RegistryValueKind.String)
                    {
                        String installDir = (String)pKey.GetValue(value);
                        if (installDir != null)
                        {
                            installDir.Trim();
                            if (installDir.Length > 0 && Directory.Exists(installDir))
                            {
                                log.Info("Entering CheckFirewallKeyExists method returns TRUE.");
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception occured while checking if firewall registry keys exist. Exception: " + se);
            }
            return false;
        }
        /// <summary>
        /// Either of two values under the same key counts as installed.
        /// </summary>
        private bool CheckNortonFirewall()
        {
            log.Info("Checking for Norton Firewall...");
            if (CheckFirewallKeyExists(@"SOFTWARE\Symantec\InstalledApps", "Internet Security") ||
                CheckFirewallKeyExists(@"SOFTWARE\Symantec\InstalledApps", "Norton Internet Security Data"))
            {
                log.Info("Norton Firewall exists in the machine!");
                return true;
            }
            log.Info("Norton Firewall is not installed in the machine!");
            return false;
        }

        /// <summary>
        /// Detection rests on an install-folder value existing on disk, through
        /// CheckFirewallKeyExists.
        /// </summary>
        private bool CheckZoneAlarmFirewall()
        {
            log.Info("Checking for Zone Alarm Firewall...");
            if (CheckFirewallKeyExists(@"SOFTWARE\Zone Labs\ZoneAlarm", "InstallDirectory"))
            {
                log.Info(" Zone Alarm firewall installed in the machine!");
                return true;
            }
            log.Info(" Zone Alarm firewall not installed in the machine!");
            return false;
        }

        private bool CheckMcAfeeFirewall()
        {
            log.Info("Checking for McAfee Firewall...");
            if (CheckFirewallKeyExists(@"SOFTWARE\McAfee.com\Personal Firewall", "Install Dir"))
            {
                log.Info("MacAfee firewall installed in the machine");
                return true;
            }
            log.Info("MacAfee firewall NOT installed in the machine");
            return false;
        }

        private bool CheckTrendMicroFirewall()
        {
            log.Info("Checking for trend Micro Firewall...");
            if (CheckFirewallKeyExists(@"SOFTWARE\TrendMicro\PFW", "RulePath"))
            {
                log.Info("Trend Micro firewall installed in the machine");
                return true;
            }
            log.Info("Trend Micro firewall NOT installed in the machine");
            return false;
        }

        /// <summary>
        /// Reads the NetConnect section of the company file's companion .ND file and returns 1 when
        /// that file exists, 0 when it does not or on error. Each value is trimmed, and ServerMode
        /// stays 0 unless its text parses as an integer.
        /// </summary>
        public int GetQBServerInfoFromNDFile(string companyFile, out string serverIp, out string engineName, out string serverPort, out int ServerMode, out string fileConnectionGuid)
        {
            int status = 0;
            serverIp = "";
            engineName = "";
            serverPort = "";
            ServerMode = 0;
            fileConnectionGuid = "";
            try
            {
                FileInfo fileNameInfo = new FileInfo(companyFile);
                // The companion file is the full file name plus ".ND" in the same folder, e.g.
                // "C:\Data\co.dat" gives "C:\Data\co.dat.ND".
                string ndFile = fileNameInfo.DirectoryName + @"\" + fileNameInfo.Name + ".ND";
                if (File.Exists(ndFile))
                {
                    ServerMode = 0;
                    string defaultString = "";


                    log.Info("ND file found ", new Object[] { ndFile });

                    StringBuilder retVal = new StringBuilder(1024);

                    _UtilGetPrivateProfileString("NetConnect", "ServerIp",
                        defaultString,
                        retVal,
                        256,
                        ndFile, "", 0);

                    serverIp = retVal.ToString().Trim();
                    // Clear empties the shared buffer so each key's read starts fresh.
                    retVal.Clear();

                    _UtilGetPrivateProfileString("NetConnect", "EngineName",
                                                    defaultString,
                                                    retVal,
                                                    256,
                                                    ndFile, "", 0);

                    engineName = retVal.ToString().Trim();
                    retVal.Clear();

                    _UtilGetPrivateProfileString("NetConnect", "ServerPort",
                                                    defaultString,
                                                    retVal,
                                                    256,
                                                    ndFile, "", 0);
                    serverPort = retVal.ToString().Trim();
                    retVal.Clear();
                    _UtilGetPrivateProfileString("NetConnect", "FileConnectionGuid",
                                                    defaultString,
                                                    retVal,
                                                    256,
                                                    ndFile, "", 0);
                    fileConnectionGuid = retVal.ToString().Trim();
                    retVal.Clear();

                    _UtilGetPrivateProfileString("NetConnect", "ServerMode",
                                                    defaultString,
                                                    retVal,
                                                    256,
                                                    ndFile, "", 0);

                    String smode = retVal.ToString().Trim();
                    // An empty or non-numeric ServerMode leaves the default 0 set above.
                    if (String.IsNullOrEmpty(smode) == false && smode.Length > 0)
                    {
                        int num = 0;
                        if (Int32.TryParse(smode, out num))
                        {
                            ServerMode = num;
                        }
                    }
                    status = 1;
                }
                else
                {
                    log.Info("Error : Nd file not exist ", new Object[] { ndFile });
                }
            }
            catch (Exception se)
            {
                log.Info("exception occurs while reading Nd file not exist ", new Object[] { se.StackTrace });
            }
            return status;
        }
        /// <summary>
        /// Draws free ports until one falls outside the two excluded bands.
        /// </summary>
        private int GetFreeTCPPort()
        {

            int port = 0;
            while (true)
            {
                // Binding a loopback listener to port 0 lets the system choose an unused port,
                // which is read back and released at once.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // skip the port ranges used by the database and port finder services
                if (port > 55333 && port < 55400)
                {
                    continue;
                }
                else if (port > 56700 && port < 56750)
                {
                    continue;
                }
                else
                    break;
            }
            return port;
        }

        /// <summary>
        /// Rewrites the port inside the service's Parameters string: after "-x tcpip" it finds
        /// "port", the next "=" and the next ")", and replaces what lies between "=" and ")".
        /// Example: "... -x tcpip(port=55358)" with 61000 becomes "... -x tcpip(port=61000)".
        /// Returns true even when nothing was written because the key or a marker is missing; an
        /// exception gives false.
        /// </summary>
        private bool ReplacePortInRegistry(int dbMajorVersion, int port)
        {
            log.Info("Entering ReplacePortInRegistry method");
            try
            {
                string registryPath = REGISTRY_PATH_STRING;
                registryPath = registryPath + dbMajorVersion;
                registryPath = registryPath + "\\Parameters";
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(registryPath, true);
                if (pKey != null)
                {
                    log.Info("Opening REGISTRY_PATH_STRING Registry key successful");

                    String value = (String)pKey.GetValue("Parameters");
                    if (value != null)
                    {

                        int pos = value.IndexOf("-x tcpip");
                        if (pos > 0)
                        {
                            int pos_port = value.IndexOf("port", pos);
                            if (pos_port > 0)
                            {
                                int plen = ("port").Length;
                                int pos_fin = pos_port + plen;
                                int pos_dbeq = value.IndexOf("=", pos_fin);
                                // A missing "=" makes pos_dbeq −1, and IndexOf then throws, which
                                // the catch turns into false.
                                int pos_end = value.IndexOf(")", pos_dbeq);
                                string tmpStr = value.Substring(pos_end);
                                string tmpRegValue = value.Substring(0, pos_dbeq) + "=" + port + tmpStr;

                                pKey.SetValue("Parameters", tmpRegValue, RegistryValueKind.String);
                                // Written through at once: Mono writes a key's file only when flushed, closed or
                                // seconds later, and the service started next reads it there.
                                pKey.Flush();
                            }

                        }
                    }
                }
            }
            catch (Exception se)
            {
                log.Error("Exception in ReadingPortFromRegistry method: Exception is :" + se + se.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the same Parameters string as ReplacePortInRegistry and returns the number
        /// between the "=" after "port" and the next ")", allowing spaces and tabs around it.
        /// Returns 0 when the key or a marker is missing, the text is not a clean number, or
        /// anything throws; e.g. "port= 55358 )" gives 55358 and "port=55358,x)" gives 0.
        /// </summary>
        private uint ReadingPortFromRegistry(int dbMajorVersion)
        {
            uint port = (uint)0;
            log.Info("Entering ReadingPortFromRegistry method");
            try
            {


                string registryPath = REGISTRY_PATH_STRING;
                registryPath = registryPath + dbMajorVersion;
                registryPath = registryPath + "\\Parameters";
                RegistryKey pKey = Registry.LocalMachine.OpenSubKey(registryPath);
                if (pKey != null)
                {
                    log.Info("Opening REGISTRY_PATH_STRING Registry key successful");
                    String value = (String)pKey.GetValue("Parameters");
                    if (value != null)
                    {
                        int pos = value.IndexOf("-x tcpip");
                        if (pos > 0)
                        {
                            int pos_port = value.IndexOf("port", pos);
                            if (pos_port > 0)
                            {
                                int plen = ("port").Length;
                                int pos_fin = pos_port + plen;
                                int pos_dbeq = value.IndexOf("=", pos_fin);
                                int pos_end = value.IndexOf(")", pos_dbeq);
                                if (pos_dbeq != -1)
                                {
                                    bool isNum = true;
                                    // If ")" is missing, pos_end is −1, the loop does not run, and
                                    // the Substring below throws; the catch turns that into 0.
                                    for (int k = pos_dbeq + 1; k < pos_end; k++)
                                    {
                                        if (value[k] < '0' || value[k] > '9')
                                        {
                                            if (value[k] != ' ' && value[k] != '\t')
                                            {
                                                isNum = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (isNum)
                                    {
                                        port = (uint)Int32.Parse(value.Substring(pos_dbeq + 1, pos_end - (pos_dbeq + 1)).Trim());
                                    }
                                }

                            }

                        }
                    }
                }
            }

            catch (Exception se)
            {
                log.Info("Exception in ReadingPortFromRegistry method: Exception is :" + se);
            }

            return port;
        }
        /// <summary>
        /// Decides whether the server is another machine. With a host name it is local when this
        /// machine's host name contains that name, compared with case; otherwise it is local when
        /// any of its resolved addresses equals GetLocalIPAddress's first IPv4 address. A failure
        /// to resolve ipadd returns false, so the server is treated as local.
        /// </summary>
        private bool isRemoteIP(string ipadd, String hostname)
        {
            bool remote = true;

            if (!String.IsNullOrEmpty(hostname) && hostname.Length > 0)
            {
                try
                {
                    // An exception here falls through to the address test below.
                    remote = (Dns.GetHostName().Contains(hostname) == false) ? true : false;
                    return remote;
                }
                catch (Exception se)
                {
                    log.Error("Excetpion " + se.Message + se.StackTrace);

                }
            }

            try
            {
                // Only the first IPv4 address of this machine is compared, so a server reached
                // through another local adapter counts as remote.
                IPAddress[] serverIPs = Dns.GetHostAddresses(ipadd);
                //get local ip 
                IPAddress localIP = GetLocalIPAddress();

                foreach (IPAddress sip in serverIPs)
                {
                    if (sip.Equals(localIP))
                        remote = false;
                }
            }
            catch (Exception se)
            {
                log.Error("Excetpion " + se.Message + se.StackTrace);
                return false;

            }
            return remote;
        }
        /// <summary>
        /// Reports whether any active TCP listener uses the port.
        /// </summary>
        public bool PortInUse(int port)
        {
            bool inUse = false;

            //has tested as useful indicator of active tcp port listener
            IPEndPoint[] ipEndPoints = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                // Matches on the port number alone, whatever local address the listener is bound
                // to.
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }
            return inUse;
        }
        #endregion
    }
}
