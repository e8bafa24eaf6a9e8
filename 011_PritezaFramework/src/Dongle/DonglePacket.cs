namespace Priteza.Framework.Dongle
{
    /// <summary>
    /// The one Sentinel API packet of the process and the lock that keeps dongle calls one at a
    /// time; the checks that talk to the dongle hold Locker while they use Packet.
    /// </summary>
    public static class DonglePacket
    {
        /// <summary>
        /// Size the Sentinel API asks for its packet (SPRO_APIPACKET_SIZE).
        /// </summary>
        private const int PacketSize = 4112;

        /// <summary>
        /// The Sentinel server name that keeps the API to a key on this machine, with no network
        /// server contacted.
        /// </summary>
        internal const string NSP_HOST_INTERNAL = "no-net";

        public static readonly object Locker = new object();

        public static byte[] Packet { get; set; } = new byte[PacketSize];
    }
}
