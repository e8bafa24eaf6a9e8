/*
 * Plain holder for one render cluster server entry: its address, port, name, enable flag, priority
 * and core count.
 */
using System.Windows;
using System.Web;
using System.Windows.Forms;

namespace Priteza.Framework.Util
{
    public class RenderClusterData
    {
        public string ip;
        public string port;
        public string serverName;
        public bool isEnabled;
        public int priority;
        public int cores;

        /// <summary>
        /// The arguments go in the order ip, port, serverName, priority, cores, isEnabled, which
        /// differs from the field order.
        /// </summary>
        public RenderClusterData(string ip, string port, string serverName, int priority, int cores, bool isEnabled)
        {
            this.ip = ip;
            this.port = port;
            this.cores = cores;
            this.serverName = serverName;
            this.isEnabled = isEnabled;
            this.priority = priority;
        }

    }
}
