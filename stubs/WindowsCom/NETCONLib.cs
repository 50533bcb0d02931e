// Stand-in for the Windows connection-sharing type library (NETCONLib, in hnetcfg.dll): the
// interfaces the network repair code calls, declared only. Its sharing manager comes from Windows
// COM activation, which fails on this runtime; the caller catches that and reads "sharing off".
using System.Collections;

namespace NETCONLib
{
    public interface INetConnection
    {
    }

    public interface INetSharingConfiguration
    {
        bool SharingEnabled { get; }
    }

    public interface INetSharingEveryConnectionCollection : IEnumerable
    {
    }

    public interface INetSharingManager
    {
        INetSharingEveryConnectionCollection EnumEveryConnection { get; }
        INetSharingConfiguration get_INetSharingConfigurationForINetConnection(INetConnection connection);
    }
}
