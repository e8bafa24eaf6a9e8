namespace Priteza.Framework.Dongle
{
    /// <summary>
    /// Stand-in for reading the Sentinel protection key, whose driver (sx32w) is not part of this
    /// build: no key is ever found, so it reports no serial number, no developer id and no network
    /// key.
    /// </summary>
    public class DongleInfo
    {
        public ushort SerialNumber
        {
            get { return ReadSerialNumber(); }
        }

        public ushort DeveloperID
        {
            get { return ReadDeveloperID(); }
        }

        public static ushort ReadSerialNumber()
        {
            return 0;
        }

        public static ushort ReadDeveloperID()
        {
            return 0;
        }

        public static bool IsNetworkDongle()
        {
            return false;
        }
    }

    /// <summary>
    /// Stand-in for the check whether a Sentinel key is plugged in (same missing driver): never.
    /// </summary>
    public class DongleChecker
    {
        public static DongleChecker Instance { get; } = new DongleChecker();

        public bool IsDongleConnected()
        {
            return false;
        }
    }
}
