using System.Net.Sockets;

namespace InstallFSP
{
    /// <summary>
    /// The install page's syslog and transhipment sockets, kept so that a later run can close them
    /// first.
    /// </summary>
    public class MySocket
    {
        public static Socket logsock;
        public static Socket downloadsock;
    }
}
