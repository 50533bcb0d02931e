// Stand-in for the Windows firewall type library (NetFwTypeLib, in FirewallAPI.dll): the interfaces
// and enum values the network repair code calls, declared only. Its objects come from Windows COM
// activation, which fails on this runtime; every caller catches that: no firewall is found and a repair defines no exceptions.
using System.Collections;

namespace NetFwTypeLib
{
    /// <summary>
    /// Only the enum members the repair code uses are declared, with the Windows values; the real
    /// library also has others, such as NET_FW_ACTION_BLOCK = 0.
    /// </summary>
    public enum NET_FW_ACTION_ { NET_FW_ACTION_ALLOW = 1 }
    public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6 }
    public enum NET_FW_IP_VERSION_ { NET_FW_IP_VERSION_ANY = 2 }
    public enum NET_FW_PROFILE_TYPE_ { NET_FW_PROFILE_CURRENT = 2 }
    public enum NET_FW_RULE_DIRECTION_ { NET_FW_RULE_DIR_IN = 1, NET_FW_RULE_DIR_OUT = 2 }
    public enum NET_FW_SCOPE_ { NET_FW_SCOPE_ALL = 0 }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
        NET_FW_PROFILE_TYPE_ CurrentProfileType { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }
        bool ExceptionsNotAllowed { get; set; }
        INetFwOpenPorts GloballyOpenPorts { get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    /// <summary>
    /// The real collection interfaces also have Count, Item and Remove, which this stub leaves out.
    /// </summary>
    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort port);
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwAuthorizedApplications : IEnumerable
    {
        void Add(INetFwAuthorizedApplication app);
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        bool Enabled { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        NET_FW_IP_VERSION_ IpVersion { get; set; }
        string ProcessImageFileName { get; set; }
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }

    public interface INetFwRules : IEnumerable
    {
        void Add(INetFwRule rule);
    }

    public interface INetFwRule
    {
        string Name { get; set; }
        string ApplicationName { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        bool Enabled { get; set; }
        string InterfaceTypes { get; set; }
        string LocalPorts { get; set; }
        string RemotePorts { get; set; }
        int Profiles { get; set; }
        int Protocol { get; set; }
    }
}
