/*
 * Diagnoses and repairs this machine's network access to a company file served by a database
 * service. The constructor asks m_QBConn for the installation and install directory. Callers then
 * set FileFullName, or HostName with RemoteHosting, and may call QBConnectionInfo and
 * SetIsWorkStation before CheckNetworkAccessToFile. That check resolves the host name and IP from
 * the file path or host name, then fills the shared m_ConnStatus with firewall, port, share,
 * reachability and file-open results. RepairNetworkAccessToFile reuses that status and the
 * resolved host to add firewall exceptions, adjust share permissions and restart local services,
 * then runs the check again. Native helpers handle logging, privilege checks and a fallback
 * file-access probe.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;

using System.Text;
using System.Threading;
using System.Configuration;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.DirectoryServices;
using System.Collections.Generic;
using Microsoft.Win32;
using Utilities;

namespace NetworkRepairCore
{
    /// <summary>
    /// One instance carries state across calls: the resolved HostName and IPAddress and the
    /// m_ConnStatus object filled by the check. The repair step reads that state, so it depends on
    /// a check having run first.
    /// </summary>
    public class NetworkRepair
    {
        /// <summary>
        /// Static logger shared by all instances and by the static logMethod callback that native
        /// code calls.
        /// </summary>
        static private ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Connectivity layer that does the real probing and fixing. The constructor sets its
        /// commonFilesDir, and CheckNetworkAccessToFile calls its Init before each check.
        /// </summary>
        public QBConnectivity m_QBConn;
        /// <summary>
        /// Created once in the constructor and returned by reference from both the check and the
        /// repair, which mutate it in place. Only the port numbers are reset at the start of a
        /// check, so other fields keep values from earlier calls unless overwritten.
        /// </summary>
        private NetworkConnectivityStatus m_ConnStatus;
        /// <summary>
        /// Snapshot of the static QBConnectivity.m_DBPort taken at construction; getdbPort may
        /// refresh it later.
        /// </summary>
        private int m_DBPort;
        private int m_productVersion;
        private int m_releaseNumber;
        public string m_installDir;
        private string m_commonFoldersDir;
        /// <summary>
        /// Whether the file's host is this machine. It is set while resolving the file, by
        /// isLocalFile and again at the start of a repair. It decides whether the repair may
        /// restart local services.
        /// </summary>
        public bool m_isIpAddressLocal;
        /// <summary>
        /// Filled together with the other m_nd fields by QBConnectionInfo from
        /// GetQBServerInfoFromNDFile.
        /// </summary>
        public int m_ndServerMode;
        /// <summary>
        /// Set from QBConnectivity.m_DBPort during a check and reported as OldportNumber. In
        /// hosting-process mode it can also be parsed from m_ndserverPort, but the check overwrites
        /// that value later.
        /// </summary>
        public int m_serverPortNumber;
        public const string SHARE_NAME = "QuickBooks CompanyFiles";
        /// <summary>
        /// Passed as the share description when a folder is shared or given special permissions.
        /// </summary>
        public const string SHARE_DESCRIPTION = "Shared this folder to access QuickBooks files OverNetwork ";
        /// <summary>
        /// Signature of the callback that the native logger invokes with each message.
        /// </summary>
        public delegate void CATLOGGER(string logMsg);
        /// <summary>
        /// Kept in a static field so the delegate handed to native code through InitializeCatLogger
        /// stays reachable and is not garbage collected while native code may still call it.
        /// </summary>
        public static CATLOGGER m_delegate = new CATLOGGER(logMethod);

        /// <summary>
        /// Port passed to every port-finder ping and to the firewall check and exception calls.
        /// </summary>
        int m_portFinderPort = 8019;
        /// <summary>
        /// Loopback address used as IPAddress for local files and for pinging services on this
        /// machine during repair.
        /// </summary>
        String LOCALHOST_IP = "127.0.0.1";
        /// <summary>
        /// Server IP read by QBConnectionInfo. On a workstation in hosting-process mode it is
        /// compared with the local IP and may become IPAddress.
        /// </summary>
        public string m_ndSererIP = "";
        public string m_ndengineName = "";
        public string m_ndserverPort = "";
        public string m_ndFileConnGuid = "";
        /// <summary>
        /// Static, so it is shared across instances. QBConnectionInfo only runs while it is 0 and
        /// then increments it. The constructor resets it to 0, so each new instance allows one more
        /// lookup. A value above 0 selects the server-info branch of hosting-process mode.
        /// </summary>
        private static short m_QbInstanceFlag = 0;
        /// <summary>
        /// Defaults to false, so an instance is treated as a host until SetIsWorkStation(true) is
        /// called.
        /// </summary>
        private bool _IsWorkStation;

        /// <summary>
        /// Passed to m_QBConn.Init at the start of every check.
        /// </summary>
        public string iniFile
        {
            get;
            set;
        }

        /// <summary>
        /// Set once by the constructor. When false, CheckNetworkAccessToFile skips every probe and
        /// returns the status with only its first few fields set.
        /// </summary>
        public bool QBInstallationFound
        {
            get;
            set;
        }

        /// <summary>
        /// Company file path. ExtractInfoFromChosenFile may rewrite a mapped-drive path to its UNC
        /// form. An empty value switches resolution to HostName when RemoteHosting is set.
        /// </summary>
        public string FileFullName
        {
            get;
            set;
        }

        /// <summary>
        /// Short host name, meaning the text before the first dot. It is replaced with the IP
        /// string when the short name does not answer a ping.
        /// </summary>
        public string HostName
        {
            get;
            set;
        }

        /// <summary>
        /// Resolved address of the file's host. It is the loopback address for local files, and the
        /// last matching address when DNS returns several.
        /// </summary>
        public string IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// When true and no file is given, HostName is resolved instead of a file path. It also
        /// skips the share check and the file-open test.
        /// </summary>
        public bool RemoteHosting
        {
            get;
            set;
        }

        /// <summary>
        /// Only copied into the status at the start of each check.
        /// </summary>
        public bool LocalHostingOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Everything runs inside one try. A failure is logged and leaves the object partly
        /// initialized, with null or zero fields, rather than throwing to the caller.
        /// </summary>
        public NetworkRepair()
        {
            try
            {
                FileFullName = string.Empty;
                HostName = string.Empty;
                IPAddress = string.Empty;
                LocalHostingOnly = false;
                // Registers the static delegate before any other native call, so messages from
                // native code reach this class's logger from the start.
                InitializeCatLogger(m_delegate);
                m_QBConn = new QBConnectivity();
                m_ConnStatus = new NetworkConnectivityStatus();
                // Copies the static port now; later changes to QBConnectivity.m_DBPort reach
                // m_DBPort only through getdbPort.
                m_DBPort = QBConnectivity.m_DBPort;

                int iProductVersion = 0;
                String strExeName = null;
                int iProductRelNum = 0, ret;
                m_installDir = null;
                // Resetting this static flag lets QBConnectionInfo run again, for this instance
                // and for any other one alive.
                m_QbInstanceFlag = 0;

                // The enum result is cast to int, and 0 means no installation was found.
                // strExeName stays null in that case, so the FileInfo below throws.
                ret = (int)m_QBConn.GetInstallationType(out iProductVersion, out iProductRelNum, out strExeName);
                if (ret == 0)
                {
                    QBInstallationFound = false;
                    log.Info("No valid QB installation found in the machine.hence no network connectivity check");
                }
                else
                {
                    QBInstallationFound = true;
                }

                try
                {
                    // A null or invalid strExeName throws here and is caught, leaving m_installDir
                    // null. Later, IsAdminPvgUser and IsEelevatedAdminPreviliageReq then return
                    // true without calling native code.
                    FileInfo file = new FileInfo(strExeName);
                    m_installDir = file.Directory.FullName;
                    log.Info("Setting current directory to " + m_installDir);
                    // Changes the process-wide working directory, so relative paths anywhere in
                    // the process resolve against the install folder from here on.
                    Directory.SetCurrentDirectory(m_installDir);
                }
                catch (Exception exp)
                {
                    log.Error("Exception while setting current directory: " + exp + exp.StackTrace);
                }

                log.Info("Install Directory :" + m_installDir);

                string commonFilePath;
                // This returns a file path, and only its folder is kept below, e.g. "C:\A\B\f.dll"
                // gives "C:\A\B".
                commonFilePath = m_QBConn.GetCommonFolderPath();

                try
                {
                    FileInfo file = new FileInfo(commonFilePath);
                    m_commonFoldersDir = file.DirectoryName;
                    m_QBConn.commonFilesDir = m_commonFoldersDir;
                    log.Info("Common Files Directory :" + m_commonFoldersDir);
                }
                catch (Exception exp)
                {
                    log.Error("Exception while getting Common files Directory: " + exp + exp.StackTrace);
                }

                // Assigned only after every earlier step, so an exception that escapes to the
                // outer catch leaves both at 0, which makes later version checks such as ">= 19"
                // false.
                m_productVersion = iProductVersion;
                m_releaseNumber = iProductRelNum;
            }
            catch (Exception exp)
            {
                log.Error("NetworkRepair: " + exp + exp.StackTrace);
            }
        }

        /// <summary>
        /// Overrides only positive values, so SetProductInfo(0, 5) keeps the detected version and
        /// sets the release to 5.
        /// </summary>
        public void SetProductInfo(int productVersion, int releaseNumber)
        {
            if (productVersion > 0)
            {
                m_productVersion = productVersion;
            }
            if (releaseNumber > 0)
            {
                m_releaseNumber = releaseNumber;
            }
        }

        /// <summary>
        /// Native registration of the logging callback; its bool result is ignored by the
        /// constructor.
        /// </summary>
        [DllImport("NetworkRepairUtil.dll", EntryPoint = "InitializeCatLogger", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool InitializeCatLogger(CATLOGGER catLogFunction);

        /// <summary>
        /// The install path goes in a StringBuilder marshalled as an ANSI buffer.
        /// </summary>
        [DllImport("NetworkRepairUtil.dll", EntryPoint = "IsRunningWithAdminPrivileges", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsRunningWithAdminPrivileges(StringBuilder installPath);

        [DllImport("NetworkRepairUtil.dll", EntryPoint = "IsElevatedPrivilegesRequiredForAdminAccess", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsElevatedPrivilegesRequiredForAdminAccess(StringBuilder installPath);

		/// <summary>
		/// Native file-access probe used only when the managed file-open test fails; a return of 1
		/// counts as accessible.
		/// </summary>
		[DllImport("FileDiag.dll", EntryPoint = "isFileAccessible", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, SetLastError = true)]

		private static extern int isFileAccessible(
			String fileName,
			String engName,
			String ipaddr,
            String port);

        /// <summary>
        /// Target of m_delegate; routes every native log message to the Info level.
        /// </summary>
        public static void logMethod(String logMsg){
        
            log.Info(logMsg);
        }

        /// <summary>
        /// Fills HostName, IPAddress and m_isIpAddressLocal from one of three sources: a UNC or
        /// local file path, a remote HostName, or, applied last whatever came before,
        /// hosting-process mode. It returns None when nothing failed. With no file and
        /// RemoteHosting false, only the hosting-process block can change anything.
        /// </summary>
        private NWCoreErrors ExtractInfoFromChosenFile()
        {
            NWCoreErrors ret = NWCoreErrors.None;
            if (FileFullName.Length > 0)
            {
                // A path that is not UNC may be a mapped drive. On success it is replaced by its
                // UNC form, so the code below treats it as a network path, e.g. "Z:\Data\f" to
                // "\\srv\share\Data\f".
                if (!FileFullName.StartsWith("\\\\"))
                {
                    //maybe its mapped drive?
                    StringBuilder converted = new StringBuilder("");
                    if (QBConnectivity.GetUncPathFromLocalPath(FileFullName, converted) == (int)QBConnectivity.WinErrCodes.NO_ERROR)
                    {
                        if (converted.Length > 0)
                        {
                            this.FileFullName = converted.ToString();
                            log.Info("UNC Conversion for mapped drive is " + FileFullName);
                        }
                    }
                }

                // File.Exists returns false both for missing files and for files it cannot access.
                // GetAccessControl tells permission denial apart from other errors. If
                // GetAccessControl succeeds, the method returns None here with HostName and
                // IPAddress unchanged.
                if (!File.Exists(FileFullName))
                {
						
					try
					{
						File.GetAccessControl(FileFullName);
					}
					catch (UnauthorizedAccessException)
					{
						ret = NWCoreErrors.UnauthorizedFileAccess;
						log.Error("You don’t have permission to access " + FileFullName + ". Ask your administrator for assistance.");
					}
					catch (Exception)
					{
						ret = NWCoreErrors.FileException;
						log.Error("Could not find the company file " + FileFullName + ". Check the name and try again.");
					}
					return ret;
                }

                // UNC path: the server is the first segment after the leading double backslash.
                if (FileFullName.StartsWith("\\\\"))
                {
                    if (FileFullName.Length > 2)
                    {
                        try
                        {
                            // "\\srv\share\f" becomes "srv\share\f" after Substring(2), so
                            // serverName[0] is "srv".
                            string[] serverName = FileFullName.Substring(2).Split('\\');
                            IPHostEntry m_HostEntry = null;
                            try
                            {
                                IPAddress nIP_address;
                                // An IP literal is resolved through a reverse lookup by address;
                                // anything else is resolved by name.
                                if (QBConnectivity.IsIPAddressString(serverName[0], out nIP_address))
                                {
                                    m_HostEntry = Dns.GetHostEntry(nIP_address);     
                                }
                                else
                                {
                                    m_HostEntry = Dns.GetHostEntry(serverName[0]);
                                }
                                if (m_HostEntry != null)
                                {
                                    // Only the first label is kept, e.g. "srv.corp.local" gives
                                    // "srv".
                                    if (m_HostEntry.HostName.Contains("."))
                                    {
                                        String[] args = m_HostEntry.HostName.Split(new Char[] { '.' });
                                        this.HostName = args[0];
                                    }
                                    else
                                    {
                                        this.HostName = m_HostEntry.HostName;
                                    }

                                    if (m_HostEntry.AddressList.Length > 0)
                                    {
                                        // The loop keeps the last IPv4 address. If none is IPv4,
                                        // IPAddress keeps whatever value it had before.
                                        foreach (System.Net.IPAddress addrInfo in m_HostEntry.AddressList)
                                        {
                                            if (addrInfo.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                            {
                                                this.IPAddress = addrInfo.ToString();
                                            }
                                        }
                                        log.Info("Machine Ip =" + this.IPAddress);
                                    }

                                    // Locality is decided by name here, before HostName can be
                                    // replaced by the IP below.
                                    m_isIpAddressLocal = IsLocalMachine(this.HostName);

                                    // If the short name does not answer a ping, later checks
                                    // address the host by its IP string instead.
                                    if (!Util.PingHost(HostName))
                                    {
                                        HostName = IPAddress;
                                    }
                                }
                            }
                            catch (Exception exp)
                            {
                                // Fallback when name or address lookup threw. An exception from
                                // GetHostAddresses, or an empty address list at ipAddrList[0],
                                // escapes to the outer catch and yields ExceptionGettingHostEntry.
                                m_isIpAddressLocal = false;
                                log.Error("exception occurs for getting hostentry {0} {1}", exp.Message, exp.StackTrace);
                                // couldn't get host name from the file path..but it could be IP address
                                IPAddress[] ipAddrList = Dns.GetHostAddresses(serverName[0]);
                                System.Net.IPAddress machineAddress = QBConnectivity.GetLocalIPAddress();
                                foreach (IPAddress ipAddr in ipAddrList)
                                {
                                    // In this path, locality comes from matching one of the
                                    // server's addresses against this machine's address rather
                                    // than from the name.
                                    if (ipAddr.Equals(machineAddress))
                                    {
                                        m_isIpAddressLocal = true;
                                    }
                                    if (ipAddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                    {
                                        this.IPAddress = ipAddr.ToString();
                                    }
                                }
                                log.Info("Machine Ip =" + this.IPAddress);
                                // A reverse lookup is tried only if the first address answers a
                                // ping. Any failure leaves HostName as it was, possibly empty.
                                if (Util.PingHost(ipAddrList[0].ToString()))
                                {
                                    try
                                    {
                                        m_HostEntry = Dns.GetHostEntry(ipAddrList[0]);
                                        if (m_HostEntry.HostName.Contains("."))
                                        {
                                            String[] args = m_HostEntry.HostName.Split(new Char[] { '.' });
                                            this.HostName = args[0];
                                        }
                                        else
                                        {
                                            this.HostName = m_HostEntry.HostName;
                                        }
                                    }
                                    catch (Exception )
                                    {
                                        //we cannot even resolve the host entry using IP address.
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // The server name is recomputed only for the log message, since the
                            // earlier variable is out of scope here.
                            String[] serverName = FileFullName.Substring(2).Split('\\');
                            log.Error("Exception while getting Host entry for " + serverName[0]);
                            ret = NWCoreErrors.ExceptionGettingHostEntry;
                        }
                    }
                    else
                    {
                        log.Info("Invalid network path.");
                        ret = NWCoreErrors.InvalidNWPath;
                    }
                }
                else
                {
                    // this is a local file
                    ret = this.GetLocalHostInfo();
                }
            }
            else if (RemoteHosting)
            {
                // RemoteHosting with no name falls back to describing this machine.
                if (HostName.Length == 0)
                {
                    ret = this.GetLocalHostInfo();
                }
                else
                {
                    try
                    {
                        IPHostEntry m_HostEntry = Dns.GetHostEntry(HostName);
                        // Keeps the last address that is not IPv6 link-local, which may be IPv4 or
                        // a routable IPv6 address.
                        for (int i = 0; i <= m_HostEntry.AddressList.Length - 1; i++)
                        {
                            if (!m_HostEntry.AddressList[i].IsIPv6LinkLocal)
                            {
                                this.IPAddress = m_HostEntry.AddressList[i].ToString();
                            }
                        }

                        // Split without a dot check still works: a name with no dot yields one
                        // element, the whole name.
                        String[] args = m_HostEntry.HostName.Split(new Char[] { '.' });

                        // The short name is used if it answers a ping; otherwise the address found
                        // above is used.
                        if (Util.PingHost(args[0]))
                        {
                            HostName = args[0];
                        }
                        else
                        {
                            HostName = IPAddress;
                        }

                    }
                    catch (Exception exp)
                    {
                        log.Error("Exception getting host info for " + HostName + " : " + exp.Message + exp.StackTrace);
                        ret = NWCoreErrors.ExceptionGettingHostEntry;
                    }
                }
            }

            // This block runs after every branch above and overrides their HostName, IPAddress and
            // locality results. It can also replace a None result with ExceptionGettingHostEntry.
            if (!string.IsNullOrEmpty(m_QBConn.m_hostingModeType) && m_QBConn.m_hostingModeType == "hostingprocess")
            {
                String myname = "";
                try
                {
                    // An exception here, including a null address from GetLocalIPAddress, is
                    // caught below and returned as ExceptionGettingHostEntry.
                    String localIP = QBConnectivity.GetLocalIPAddress().ToString();
                    try
                    {
                        // If DNS fails, myname stays empty and HostName can end up empty below.
                        myname = Dns.GetHostName();
                    }
                    catch (Exception )
                    {
                        //if no network is connected dns cannot return.
                    }

                    //NonRecommended mode is either in HOST or WS machine
                    if (!IsWorkStation())
                    {
                        // A host machine in this mode always targets itself.
                        IPAddress = localIP;
                        m_isIpAddressLocal = true;
                        HostName = myname;
                    }
                    else if (m_QbInstanceFlag > 0)
                    {
                        //if localIP is different from NDIP , then host and QBCF monitor has stopped
                        if (localIP != m_ndSererIP)
                        {
                            // A workstation with server info that differs from the local IP
                            // targets that server. The host name is not changed here.
                            IPAddress = m_ndSererIP;
                            // TryParse writes 0 when m_ndserverPort is empty or not a number.
                            Int32.TryParse(m_ndserverPort, out m_serverPortNumber);
                            m_isIpAddressLocal = false;
                        }
                    }
                    else
                    {
                        //This is to break if there is no QBInstanceFile is available
                        IPAddress = localIP;
                        // A workstation without a completed QBConnectionInfo lookup targets
                        // itself.
                        HostName = myname;
                    }
                    log.Info("NonRecommended mode is enabled ip =" + this.IPAddress + " Port =" + m_serverPortNumber);
                    if (localIP == IPAddress)
                    {
                        m_isIpAddressLocal = true;
                    }
                    else
                    {
                        m_isIpAddressLocal = false;
                    }

                }
                catch (Exception exp)
                {
                    log.Error("Exception getting host info for " + exp.Message + exp.StackTrace);
                    ret = NWCoreErrors.ExceptionGettingHostEntry;
                }
            }

            return ret;
        }

        /// <summary>
        /// Describes this machine by its short name with the loopback address, not its LAN address,
        /// so later probes stay on this machine.
        /// </summary>
        private NWCoreErrors GetLocalHostInfo()
        {
            NWCoreErrors ret = NWCoreErrors.None;

            try
            {
                IPHostEntry newHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                String str_localHost = newHostEntry.HostName;

                if (str_localHost.Contains("."))
                {
                    String[] args = str_localHost.Split(new Char[] { '.' });
                    this.HostName = args[0];
                }
                else
                {
                    this.HostName = str_localHost;
                }
                // The loopback address makes later pings and service probes go to local services.
                this.IPAddress = LOCALHOST_IP;
            }
            catch (Exception exp)
            {
                log.Error("Exception in GetLocalHostInfo: " + exp.Message + exp.StackTrace);
                ret = NWCoreErrors.ExceptionGettingHostEntry;
                return ret;
            }

            return ret;
        }

        /**
         * returns boolean
         */
        private bool GetHostingMode()
        {
            // Asks the connectivity layer whether hosting is on for the current product version.
            return m_QBConn.GetDBInHostingMode(m_productVersion);
        }

        /**
         * returns firewall exception status
         */
        public FirewallStatus GetWindowsFirewallInfo()
        {
            // Unknown is what is returned if an exception is thrown before any classification.
            FirewallStatus FirewallConfig = FirewallStatus.Unknown;
            try
            {
                // When ICS is enabled the firewall is not queried at all, and
                // FirewallExceptionStatus is left unchanged.
                if (m_QBConn.IsICSEnabled())
                {
                    FirewallConfig = FirewallStatus.ICSEnabled;
                }
                else
                {
                    //PromptTriggered is not useful in wizard mode.
                    bool firewallActive = false, exceptionDefined = false;
                    //Not passing dbPath as this is a singlw userName Call.
                    m_QBConn.IsWindowsFirewallEnabled(m_productVersion, m_portFinderPort, m_installDir, ref firewallActive, ref exceptionDefined);

                    // The two flags map to four states. These three branches cover every
                    // combination, so Unknown remains only after an exception.
                    if (firewallActive && exceptionDefined)
                    {
                        log.Info("firewall is active and exception already defined");
                        FirewallConfig = FirewallStatus.ExceptionsDefined;
                    }
                    else if (firewallActive && !exceptionDefined)
                    {
                        log.Info("firewall is active and exception not defined");
                        FirewallConfig = FirewallStatus.ExceptionsNotDefined;
                    }
                    else if (!firewallActive)
                    {
                        log.Info("firewall is inactive");
                        if (exceptionDefined)
                        {
                            FirewallConfig = FirewallStatus.DisabledExceptionDefined;
                        }
                        else
                        {
                            FirewallConfig = FirewallStatus.DisabledExceptionNotDefined;
                        }
                    }

                    // The exceptions message is copied into the status only when an exception
                    // exists, whether the firewall is on or off.
                    if (FirewallConfig == FirewallStatus.ExceptionsDefined || FirewallConfig == FirewallStatus.DisabledExceptionDefined)
                    {
                        m_ConnStatus.FirewallExceptionStatus = m_QBConn.GetExceptionsResultMessage();
                    }
                }
            }
            catch (Exception exp)
            {
                log.Error("Exception in GetWindowsFirewallStatus: " + exp.ToString());
            }
            log.Info("Windows firewall status: " + FirewallConfig.ToString());
            return FirewallConfig;
        }

        /**
         * returns third part firewall status
         */
        private String[] GetThirdPartyFirewallInfo()
        {
            string productList = "";
            String[] firewallConfig = null;
            try
            {
                // Returns a comma-separated list of detected products, e.g. "A,B" gives {"A","B"}.
                // An empty string leaves the result null. A null return throws on Equals, is
                // caught, and also gives null.
                string ret = m_QBConn.GetThirdPartyFirewallInfo(out productList);
                if (!ret.Equals(""))
                {
                    log.Info("Third Party Firewalls detected :" + ret);
                    firewallConfig = ret.Split(',');
                }
                else
                {
                    log.Info("No third party firewall detected.");
                }
            }
            catch (Exception exp)
            {
                log.Error("Exception in GetThirdPartyFirewallInfo: " + exp.ToString());
            }
            return firewallConfig;
        }

        /**
         * check network access to the file
         */
        public NetworkConnectivityStatus CheckNetworkAccessToFile()
        {
            m_ConnStatus.RemoteHostingServer = this.RemoteHosting;
            m_ConnStatus.LocalHostingOnly = this.LocalHostingOnly;

            // Initializing the QBConnectivity layer
            m_QBConn.Init(iniFile, m_productVersion, m_portFinderPort);

            // Both ports are reset to 0 on each check. OldportNumber is filled further down, and
            // NewportNumber only by a repair.
            m_ConnStatus.NewportNumber = 0;
            m_ConnStatus.OldportNumber = 0;

            if (QBInstallationFound)
            {
                m_ConnStatus.HostingMode = GetHostingMode();

                if (ExtractInfoFromChosenFile() == NWCoreErrors.None)
                {
                    m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                    m_ConnStatus.ThirdPartyFirewall = GetThirdPartyFirewallInfo();
                    // This is null when the host is this machine, because
                    // GetPortStatusForQuickBooks skips local probing.
                    m_ConnStatus.PortsStatus = GetPortStatusForQuickBooks();

                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        m_ConnStatus.NetworkConnectivity = true;
                    }
                    else
                    {
                        m_ConnStatus.NetworkConnectivity = false;
                    }

                    if (!RemoteHosting)
                    {
                        // A path starting with a backslash is on a network share, so it counts as
                        // shared without querying. Only local paths query the share settings and
                        // the Everyone access flag.
                        if (FileFullName.StartsWith(@"\"))
                        {
                            m_ConnStatus.IsCompanyFileFolderShared = true;
                        }
                        else
                        {
                            m_ConnStatus.IsCompanyFileFolderShared = NetworkFolderShareSettings.IsFolderSharedOverNetwork(FileFullName);
                            m_ConnStatus.EveryOneAccessForFolderShare = NetworkFolderShareSettings.IsEveryOneShareAccess;
                        }
                    }

                    // A failed reverse lookup still counts as success when the name is this
                    // machine's own.
                    if (HostName.Length > 0)
                    {
                        bool ret = this.m_QBConn.ReverseLookup(this.HostName);
                        if (!ret)
                        {
                            ret = IsLocalMachine(HostName);
                        }
                        m_ConnStatus.ReverseIPLookup = ret;
                    }

                    // This overwrites any port parsed from m_ndserverPort in hosting-process mode,
                    // so OldportNumber always reflects the static port.
                    m_serverPortNumber = QBConnectivity.m_DBPort;

                    m_ConnStatus.OldportNumber = m_serverPortNumber;
                    m_ConnStatus.HostingModeType = m_QBConn.m_hostingModeType;

                    // On a workstation, stops the monitor service before pinging the database
                    // service; if the port finder still answers later, the service is stopped
                    // again. The host keeps it running for the workstations.
                    if (IsWorkStation())
                    {
                        this.m_QBConn.StopService("QBCFMonitorService");
                    }
                    // The database service is pinged using both the name and the address resolved
                    // earlier.
                    m_ConnStatus.DBServiceReachable = this.m_QBConn.PingDBService(HostName, IPAddress, m_installDir, m_productVersion);
                    String host = HostName;
                    // The name is passed by ref through a copy, so any change the ping makes
                    // leaves HostName intact.
                    m_ConnStatus.HostIsReachable = this.m_QBConn.PingComputer(HostName, ref host);
                    // Versions 19 and above get the full file-open and port-finder tests; older
                    // ones get Yellow for both and only a writability check.
                    if (m_productVersion >= 19)  // R8
                    {
                        bool hdrLoaded = false;
                        bool writable = false;

                        // Runs only for a given file that is not remote-hosted. Otherwise
                        // FileOpenStatus and FileDirWritable keep their previous values.
                        if (RemoteHosting == false && FileFullName.Length > 0)
                        {
                            int dataFileSize;
                            if (this.m_QBConn.CheckQBFileConnectivity(FileFullName, m_installDir, out hdrLoaded, out dataFileSize, out writable))
                            {
                                m_ConnStatus.FileOpenStatus = ConnectivityStatus.Green;
                            }
                            else
                            {
                                m_ConnStatus.FileOpenStatus = ConnectivityStatus.Red;
                            }

                            // Fallback native probe. The engine name is built only when HostName
                            // is longer than 3 characters, e.g. "SRV01" with version 27 gives the
                            // prefix plus "SRV01_27". A short IP becomes a single space, and a
                            // non-positive port becomes an empty string.
                            if (m_ConnStatus.FileOpenStatus == ConnectivityStatus.Red)
                            {
                                int dbPort = m_QBConn.GetDBPort(m_productVersion);
                                int isFileAccessRetVal = isFileAccessible(FileFullName, !string.IsNullOrEmpty(HostName) && HostName.Length > 3 ? ("QB_" + HostName + "_" + m_productVersion.ToString()) : "", !string.IsNullOrEmpty(IPAddress) && IPAddress.Length > 3 ? IPAddress : " " , dbPort > 0 ? dbPort.ToString() : "");
                                // Only a result of exactly 1 turns Red into Green; any other value
                                // leaves Red.
                                if (isFileAccessRetVal == 1)
                                    m_ConnStatus.FileOpenStatus = ConnectivityStatus.Green;
                            }
                            // Writability comes from the managed test even when the native probe
                            // turned the status Green.
                            m_ConnStatus.FileDirWritable = writable;
                        }

                        // On a workstation, a port finder that answers is stopped, and the result
                        // is marked Red only if the stop succeeds. When it answers on a host,
                        // PortFinderService is not set and keeps its previous value.
                        if (this.m_QBConn.PingPortFinder(IPAddress, m_portFinderPort,m_productVersion))
                        {
                            if (IsWorkStation() == true)
                            {
                                if (this.m_QBConn.StopService("QBCFMonitorService"))
                                {
                                    m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                                }
                                else
                                {
                                    log.Info(" Unable to stop QBCFMonitorService ");
                                }
                            }

                        }
                        else
                        {
                            // No answer from the port finder is Red whatever the machine role.
                            m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                        }
                    }
                    else
                    {
                        m_ConnStatus.PortFinderService = ConnectivityStatus.Yellow;
                        m_ConnStatus.FileOpenStatus = ConnectivityStatus.Yellow;
                        m_ConnStatus.FileDirWritable = this.m_QBConn.CheckWritable(FileFullName);
                    }
                }
            }

            return m_ConnStatus;
        }

		/// <summary>
		/// Returns the flag set by SetIsWorkStation, false by default.
		/// </summary>
		public bool IsWorkStation()
		{
            return _IsWorkStation;
		}

        /// <summary>
        /// Both conditions must hold: a workstation role and a detected installation.
        /// </summary>
        public void StopQBServices()
        {
            if ((IsWorkStation()) && (QBInstallationFound))
            {
                // only stop services on workstation
                // we dont want to stop services on a host machine where any workstation is out of network
                m_QBConn.StopQBDBServices();
            }

        }
        public void SetIsWorkStation(bool bIsWorkStation)
        {
            _IsWorkStation = bIsWorkStation;
        }

        /// <summary>
        /// Runs only while the static flag is 0. After one call on any instance, later calls do
        /// nothing, and FileFullName is not updated, until a new NetworkRepair resets the flag. The
        /// server fields filled here feed the hosting-process branch of host resolution.
        /// </summary>
        public void QBConnectionInfo(String fileName)
        {
            if (m_QbInstanceFlag == 0)
            {
                this.FileFullName = fileName;
                // These two calls run before the file lookup and populate the lists that
                // GetServerList and GetQBInstanceList return.
                this.m_QBConn.GetAllQBServers();
                this.m_QBConn.GetQBInstanceList();
                this.m_QBConn.GetQBServerInfoFromNDFile(FileFullName, out m_ndSererIP, out m_ndengineName, out m_ndserverPort, out m_ndServerMode, out m_ndFileConnGuid);
                m_QbInstanceFlag++;
            }
        }
        /// <summary>
        /// For version 29 and above with the policy on, the port is refreshed from the static
        /// value; otherwise the constructor's snapshot is returned.
        /// </summary>
        public int getdbPort()
        {
            if ((m_productVersion >= 29))
            {
                if (Utilities.SUMConfig.getSUMPolicy())
                {
                    m_DBPort = QBConnectivity.m_DBPort;
                }
            }
            return m_DBPort;
        }

        /// <summary>
        /// Adding a dot to both sides makes the match stop at a label boundary. With machine
        /// "SRV01": "srv01" matches, "srv0" does not, and "SRV01.corp" does not. An empty name does
        /// not match, and a DNS exception gives false.
        /// </summary>
        private bool IsLocalMachine(String hostName)
        {
            try
            {
                // hostName is this machine's name, whole or up to a dot, in any case.
                return (Dns.GetHostName() + ".").StartsWith(hostName + ".", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// launch the control panel network sharing window
        /// </summary>
        /// <returns> bool </returns>
        public bool LaunchControlPanelNetworkSharingWnd()
        {
            try
            {
                if (m_QBConn.IsOSVista())
                {
                    Process.Start("control.exe", "/name Microsoft.NetworkAndSharingCenter");
                }
                else
                {
                    Process.Start("control.exe", "ncpa.cpl");
                }
                log.Info("successfully launched the control panel network settings window");
            }
            catch (Exception exp)
            {
                log.Error("Coundn't launch the network sharing window " + exp.ToString() + exp.StackTrace);
                return false;
            }
            return true;
        }

        /**
         * share the folder 
         * we should call this method only when the filename is local machine
         */
        public int ShareFolder(String filename)
        {
            NetworkFolderShareSettings.SharingFolderErr ret = NetworkFolderShareSettings.SharingFolderErr.Failure;
            try
            {
                string fileName = filename;
                int lastIndexOfSlash = fileName.LastIndexOf('\\');
                string dirPath = fileName.Substring(0, lastIndexOfSlash);
                lastIndexOfSlash = dirPath.LastIndexOf('\\');
                string shareFolderName = dirPath.Substring(lastIndexOfSlash + 1);


                bool isOSVista = m_QBConn.IsOSVista();
                ret = NetworkFolderShareSettings.ShareFolder(dirPath, shareFolderName, SHARE_DESCRIPTION, isOSVista, true);
            }
            catch (Exception exp) 
            {
                log.Error("Exception in sharing folder " + exp.ToString() + exp.StackTrace);            
            }
            return (int)ret;
        }

        /**
         * set network permission for vista and win7
         * we should call this method only when the filename is local machine
         */
        public bool SetAdvancedNetworkPermissionsForVistaWin7(String filename)
        {
            try
            {
                    string fileName = filename;
                    int lastIndexOfSlash = fileName.LastIndexOf('\\');
                    string dirPath = fileName.Substring(0, lastIndexOfSlash);
                    lastIndexOfSlash = dirPath.LastIndexOf('\\');
                    string shareFolderName = dirPath.Substring(lastIndexOfSlash + 1);

                    if (NetworkFolderShareSettings.SpecialPermissionsForVistaAndHigherVersions(dirPath, shareFolderName, SHARE_DESCRIPTION))
                    {
                        return true;
                    }
            }
            catch (Exception exp)
            {
                    log.Error("Exception in sharing folder " + exp.Message + exp.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Runs ExtractInfoFromChosenFile for its side effects and ignores its error code, then
        /// decides locality again by the name.
        /// </summary>
        public bool isLocalFile()
        {
            ExtractInfoFromChosenFile();

            try
            {
                // The name-based result replaces any locality set by the IP comparison in
                // hosting-process mode.
                m_isIpAddressLocal = IsLocalMachine(this.HostName);//Added fix for Bug 85358
            }
            catch (Exception )
            { 
            }
            return m_isIpAddressLocal;
        }

        /**
         * Method to fix monitor service. Returns true if either already started
         * or started successfully.
         */
        private bool fixMonitorService()
        {
            bool bPingMonitorServiceResult
                = m_QBConn.PingPortFinder(LOCALHOST_IP, m_portFinderPort,m_productVersion);

            if (!bPingMonitorServiceResult)
            {
                bPingMonitorServiceResult = m_QBConn.StartMonitorService();
                if (!bPingMonitorServiceResult)
                {
                    log.Info(" Starting QBCFMonitorService ");
                    // sc requires the space after "start=" for the value to be read.
                    m_QBConn.RunCommand("sc config QBCFMonitorService start= auto");
                    m_QBConn.RunCommand("sc start QBCFMonitorService");
                    Thread.Sleep(100);  // briefly give it a chance to spin up
                    bPingMonitorServiceResult = m_QBConn.PingPortFinder(LOCALHOST_IP, m_portFinderPort, m_productVersion);
                }

                m_ConnStatus.FixAttempted = true;

                if (!bPingMonitorServiceResult)
                {
                    log.Info("Unable to start QBCFMonitorService. Cannot repair.");
                }
            }

            return bPingMonitorServiceResult;
        }

        /**
         * Repair Network Access to QB File
         */
        public NetworkConnectivityStatus RepairNetworkAccessToFile()
        {
            try
            {
                log.Info("Repairing network connectivity.");

                // The file's read-only attribute is cleared before any other fix.
                Util.RemoveReadOnyFileAttribute(FileFullName);

                try
                {
                    // Locality is recomputed by name, so an IP-based result from hosting-process
                    // mode is overridden before it gates the service restarts.
                    m_isIpAddressLocal = IsLocalMachine(this.HostName);
                }
                catch (Exception )
                {
                    //ignore and proceeed.
                }

                // This may change QBConnectivity.m_DBPort, which is reported as NewportNumber at
                // the end.
                this.m_QBConn.ValidateAndFixPortIssue();

                // A successful validation marks the status Fixed and refreshes the firewall state,
                // which the condition below then reads.
                if (this.m_QBConn.Validate_AddFireWallException())
                {
                    m_ConnStatus.Fixed = true;
                    m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                }

                // if windows firewall exception is not added, then add windows firewall exceptions
                if ((m_ConnStatus.WindowsFirewall == FirewallStatus.ExceptionsNotDefined) || (m_ConnStatus.WindowsFirewall == FirewallStatus.DisabledExceptionNotDefined))
                {
                    string firewallExceptionstr = string.Empty;
                    bool isfirewallDefBuildMode = false;
                    m_ConnStatus.FixAttempted = true;
                    int releaseNumber;
                    // Only the two "not defined" states are auto-remediated here. On success the
                    // firewall state is re-read; on failure the message replaces
                    // FirewallExceptionStatus.
                    if (this.m_QBConn.DefineExceptionWindowsFirewall(m_productVersion, m_portFinderPort, m_installDir, out releaseNumber, out firewallExceptionstr, out isfirewallDefBuildMode))
                    {
                        log.Info("Windows firewall exceptions defined for QuickBooks.");
                        m_ConnStatus.Fixed = true;
                        // re-check the windows firewall status and update in  m_ConStatus
                        m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                    }
                    else
                    {
                        m_ConnStatus.FirewallExceptionStatus = "Failed to define Windows firewall exceptions for QuickBooks.";
                        log.Info("Failed to define Windows firewall exceptions for QuickBooks.");
                    }
                }
                else
                {
                    // hardwire the firewall status for which we dont support auto remadiation.
                    m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                }

                // set advanced sharing permission for vista and win 7
                if (!IsWorkStation() && m_QBConn.IsOSVista() && m_ConnStatus.IsCompanyFileFolderShared)
                {
                     // Only on a host running Vista or later, and only when the last check found
                     // the folder shared.
                     if (this.SetAdvancedNetworkPermissionsForVistaWin7(FileFullName))
                     {
                         m_ConnStatus.Fixed = true;
                     }
                }

                // When the last check found no Everyone access, access is set on the file's parent
                // folder, found by cutting at the last backslash.
                if (!IsWorkStation() && m_ConnStatus.IsCompanyFileFolderShared && !m_ConnStatus.EveryOneAccessForFolderShare)
                {
                    String path = FileFullName;
                    int lastIndexOfSlash = path.LastIndexOf('\\');
                    string dirPath = path.Substring(0, lastIndexOfSlash);
                    NetworkFolderShareSettings.SetAccessControl4Fodler(dirPath);
                }

                // Services are restarted only when the file's host is this machine and the role is
                // not workstation; otherwise only a log line is written.
                if (m_isIpAddressLocal)
                {
                    if (!IsWorkStation())
                    {
                        // Monitor first, then the database services are stopped and started and
                        // pinged on loopback. After a 100 ms wait the monitor fix is retried once
                        // if it failed.
                        bool monitorServiceResult = fixMonitorService();

                        bool dbServiceResult = false;

                        m_QBConn.StopQBDBServices();
                        m_QBConn.StartQBDBServices();
                        dbServiceResult = m_QBConn.PingDBService(HostName, LOCALHOST_IP, m_installDir, m_productVersion);
                        m_ConnStatus.DBServiceReachable = dbServiceResult;
                        Thread.Sleep(100);

                        // ping monitor service again to see if it is running before going to next stage. if monitor service is not running dbmgr will not be launched.
                        if (!monitorServiceResult)
                        {
                            monitorServiceResult = fixMonitorService();
                        }

                        if (monitorServiceResult)
                        {
                            m_ConnStatus.PortFinderService = ConnectivityStatus.Green;
                        }
                        else
                        {
                            m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                        }

                        if ((dbServiceResult) && (monitorServiceResult))
                        {
                            QBConnectivity.QBConnectivityReturnCodes retPermission, retFileStatus;
                            // The file fixes run only when both services answered. Either outcome
                            // being ProblemFixed marks the repair fixed, and a full check then
                            // refreshes the returned status.
                            FixOpenFileStatus(out retPermission, out retFileStatus);
                            if (retPermission == QBConnectivity.QBConnectivityReturnCodes.ProblemFixed || retFileStatus == QBConnectivity.QBConnectivityReturnCodes.ProblemFixed)
                            {
                                m_ConnStatus.Fixed = true;
                                m_ConnStatus.FixAttempted = true;
                            }

                            // check status again to get the current state
                            CheckNetworkAccessToFile();
                        }
                        else if (monitorServiceResult == false)
                        {
                            // The first branch needs both results true, so this branch means the
                            // monitor failed, and the last one is reached only when the monitor
                            // worked but the database ping did not.
                            log.Info("Unable to start QBCFMonitorService. Cannot repair.");
                        }
                        else if (dbServiceResult == false)
                        {
                            log.Info("Unable to start QBDBMgrN. Cannot repair.");
                        }
                    }
                    else
                    {
                        log.Info("If Hosting is OFF tool cannot start the service");
                    }
                }
                else
                {
                    log.Info("Tool cannot start QBDBMgrN,  QBCFMonitorService for remote machine.");

                }
            }
            catch (Exception exp)
            {
                log.Error("Exception when trying to repair file open status: " + exp.ToString() + exp.StackTrace);
            }
            // The port after repair, for comparison with OldportNumber from the check.
            m_ConnStatus.NewportNumber = QBConnectivity.m_DBPort;
            return m_ConnStatus;
        }

        /**
         * This method checks both ordinary and elevated status of permission and 
         * nd file for the given file.
         **/
        private void FixOpenFileStatus(out QBConnectivity.QBConnectivityReturnCodes permissionStatus, out QBConnectivity.QBConnectivityReturnCodes fileStatus)
        {
            // Both outs start as Failure. An exception in FixPermission leaves both as Failure,
            // and one in CheckNDFile keeps the permission result.
            log.Info("FixOpenFileStatus Method parameters: filePath = " + FileFullName);

            permissionStatus = QBConnectivity.QBConnectivityReturnCodes.Failure;
            fileStatus = QBConnectivity.QBConnectivityReturnCodes.Failure;

            try
            {
                permissionStatus = m_QBConn.FixPermission(this.m_productVersion, FileFullName);
                log.Info("FixFileOpenStatus - File permission Status : " + permissionStatus);

                fileStatus = m_QBConn.CheckNDFile(FileFullName, m_productVersion);
                log.Info("FixFileOpenStatus - ND file Status : " + fileStatus);
            }
            catch (Exception exp)
            {
                log.Error("Exception trying to fix file open status : " + exp.ToString() + exp.StackTrace);
            }
        }

        /// <summary>
        /// Returns if the application that is running has Admin privileges
        /// </summary>
        /// <returns> bool specifying whether it is running elevated or not </returns>
        ///
        public bool IsAdminPvgUser()
        {
            // We use this function to call the native call UAC.isProcessElevated, pass it the 
            // install Directory and get the results back.
            // (This need for elevated privileges is managed separately from that of the P/Invoke calls for kickstart.)
            bool result = true;
            // Starts as true, so a null install directory or a native exception reports privileges
            // as present. The buffer has 256 characters of spare capacity beyond the path.
            if (m_installDir != null)
            {
                StringBuilder appPath = new StringBuilder((m_installDir.Length) + 256);
                appPath.Append(m_installDir);

                try
                {
                    result = IsRunningWithAdminPrivileges(appPath);

                    log.Info("Is Admin Pvg Req ? :" + result.ToString());
                }
                catch (Exception )
                {
                }
            }
            return result;
        }

        public bool IsAdminUser()
        {
            string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

            if (userName.Contains("\\"))
            {
                userName = userName.Substring(userName.IndexOf("\\") + 1, userName.Length - (userName.IndexOf("\\") + 1));
            }

            using (DirectoryEntry localAdmins = new DirectoryEntry("WinNT://./Administrators,group"))
            {
                Object adminMembers = localAdmins.Invoke("Members");

                foreach (object groupMember in (IEnumerable)adminMembers)
                {
                    using (DirectoryEntry member = new DirectoryEntry(groupMember))
                    {
                        if (member.Name.ToLower() == userName.ToLower())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns if the application that is running has Admin privileges
        /// </summary>
        /// <returns> bool specifying whether it is running elevated or not </returns>
        ///
        public bool IsEelevatedAdminPreviliageReq()
        {
            // We use this function to call the native call UAC.isElevatedPrivilegesRequired, pass it the 
            // install Directory and get the results back.
            // (This need for elevated privileges is managed separately from that of the P/Invoke calls for kickstart.)
            bool result = true;
            // Defaults to true when the install directory is null. There is no try here, so native
            // or marshalling exceptions reach the caller.
            if (m_installDir != null)
            {
                StringBuilder appPath = new StringBuilder((m_installDir.Length) + 256);
                appPath.Append(m_installDir);
                result = IsElevatedPrivilegesRequiredForAdminAccess(appPath);
            }
            return result;
        }

        public Boolean IsOSVistaHigher()
        {
            return m_QBConn.IsOSVista();
        }

        public bool GetBlockingPortsInfo(out string Errstring)
        {
            return m_QBConn.TcpIpProtocolStatus(out Errstring);
        }

        /// <summary>
        /// Prefers HostName over IPAddress. Returns null when the target is this machine. When both
        /// are empty, the empty string is not local and is passed on as the target.
        /// </summary>
        public String[] GetPortStatusForQuickBooks()
        {
            String hostNameOrIP = "";
            if (this.HostName.Length > 0)
            {
                hostNameOrIP = this.HostName;
            }
            else if (this.IPAddress.Length > 0)
            {
                hostNameOrIP = this.IPAddress;
            }

            // bug 79133 in case it is same machine we are testing.
            if (!IsLocalMachine(hostNameOrIP))
            {
                return m_QBConn.GetPortStatusString(hostNameOrIP, m_productVersion);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the static table on QBConnectivity itself, shared by all instances, so callers
        /// see and can change the same object.
        /// </summary>
        public Hashtable GetServerList()
        {
            return QBConnectivity.m_SybaseDatabaseLists;
        }

        /// <summary>
        /// Returns the shared static list itself; QBConnectionInfo calls GetQBInstanceList on
        /// m_QBConn before this is meaningful.
        /// </summary>
        public List<QBInstance> GetQBInstanceList()
        {
            return QBConnectivity.m_QBInstances;
        }

    }
}
