/*
 * Probes for a hardware dongle and caches the outcome in two static properties, either on a
 * background thread or on the caller's thread. A probe runs only if DonglePacket.Locker can be
 * taken without waiting; otherwise it returns and the cached values are left as they were.
 */
using Priteza.Framework.Dongle;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public class DongleHelper
    {
        public static bool DongleIsConnected { get; set; }
        /// <summary>
        /// Holds the serial number and developer ID joined by '#'; it changes only when a connected
        /// dongle is found, so it keeps its last value after a dongle is removed.
        /// </summary>
        public static string DongleSerialNumber { get; set; } = "0#0";

        public static void CheckDongleInSeparateThread()
        {
            System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(CheckDongle));
            thr.IsBackground = true;
            thr.Start();
        }

        public static void CheckDongle()
        {
            if (!System.Threading.Monitor.TryEnter(DonglePacket.Locker))
                return;

            // Any exception from the probe is swallowed, so the properties simply keep their
            // previous values.
            try
            {
                DongleIsConnected = DongleChecker.Instance.IsDongleConnected();
                if (DongleIsConnected)
                {
                    DongleSerialNumber = $"{DongleInfo.ReadSerialNumber()}#{DongleInfo.ReadDeveloperID()}";
                }
            }
            catch
            {

            }
            finally
            {
                System.Threading.Monitor.Exit(DonglePacket.Locker);
            }
        }
    }
}
