/*
 * Two single-instance modes, NotInited (0) and ForEveryUser (1).
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

namespace Norrano.Shell
{
    public enum SingleInstanceModes
    {
        NotInited,
        ForEveryUser
    };
}
