namespace NetworkRepairCore
{
    /// <summary>
    /// Why NetworkRepair could not work out the host of the chosen file; anything but None skips
    /// every check.
    /// </summary>
    public enum NWCoreErrors
    {
        None,
        FileException,
        UnauthorizedFileAccess,
        InvalidNWPath,
        ExceptionGettingHostEntry
    }

    /// <summary>
    /// State of the Windows firewall for the application, as NetworkRepair.GetWindowsFirewallInfo
    /// reports it; Blocking, FilePermission and UnknownError are the states the main window explains.
    /// </summary>
    public enum FirewallStatus
    {
        Unknown,
        ICSEnabled,
        ExceptionsDefined,
        ExceptionsNotDefined,
        DisabledExceptionDefined,
        DisabledExceptionNotDefined,
        Blocking,
        FilePermission,
        UnknownError
    }

    /// <summary>
    /// Result of one connectivity check: Green passed, Yellow not checked (versions before 19), Red
    /// failed. The main window asks whether the port-finder service is NotRunning, which the checks
    /// report as Red, so the two names share one value.
    /// </summary>
    public enum ConnectivityStatus
    {
        Green,
        Yellow,
        Red,
        NotRunning = Red
    }

    /// <summary>
    /// What CheckNetworkAccessToFile found and RepairNetworkAccessToFile changed; the main window
    /// lists the problems from it.
    /// </summary>
    public class NetworkConnectivityStatus
    {
        public bool RemoteHostingServer { get; set; }
        public bool LocalHostingOnly { get; set; }
        public bool HostingMode { get; set; }
        public string HostingModeType { get; set; }
        public FirewallStatus WindowsFirewall { get; set; }
        public string FirewallExceptionStatus { get; set; }
        public string[] ThirdPartyFirewall { get; set; }
        public string[] PortsStatus { get; set; }
        public bool NetworkConnectivity { get; set; }
        public bool IsCompanyFileFolderShared { get; set; }
        public bool EveryOneAccessForFolderShare { get; set; }
        public bool ReverseIPLookup { get; set; }
        public int OldportNumber { get; set; }
        public int NewportNumber { get; set; }
        public bool DBServiceReachable { get; set; }
        public bool HostIsReachable { get; set; }
        public ConnectivityStatus FileOpenStatus { get; set; }
        public bool FileDirWritable { get; set; }
        public ConnectivityStatus PortFinderService { get; set; }
        public bool FixAttempted { get; set; }
        public bool Fixed { get; set; }
    }
}
