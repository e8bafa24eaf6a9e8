/*
 * Stores a license state in five words of a hardware key's memory and reads it back: remaining
 * days, an expiration date and a run count. The nested SentinelApi class declares P/Invoke entry
 * points into the native sx32w.dll library. Its packet property forwards to DonglePacket.Packet,
 * so all calls here act on that one shared buffer and on whatever state it already holds.
 * WriteData and ReadData first ask the library for the packet's contact server name. They touch
 * key memory only when that name is one of three local-mode values, and otherwise return 1. Each
 * method returns a status where 0 means success.
 */
using System;

namespace Priteza.Framework.Dongle
{

    internal class SentinelDongleData
    {
        /// <summary>
        /// A thin static wrapper around the native library. Every entry point returns a 16-bit
        /// status and, where it takes one, receives the shared packet buffer as its first argument.
        /// </summary>
        private class SentinelApi
        {
            private static bool inNetwork;

            /// <summary>
            /// Developer ID kept in static state; the private SentinelDongleData constructor sets
            /// it.
            /// </summary>
            private static ushort devId;

            public static bool InNetwork
            {
                get
                {
                    return inNetwork;
                }
                set
                {
                    inNetwork = value;
                }
            }

            public static ushort DevID
            {
                get
                {
                    return devId;
                }
                set
                {
                    devId = value;
                }
            }

            /// <summary>
            /// The lower-case property hands out DonglePacket.Packet itself, so reads and writes
            /// through it affect every other user of that buffer.
            /// </summary>
            public static byte[] packet
            {
                get
                {
                    return Priteza.Framework.Dongle.DonglePacket.Packet;
                }
                set
                {
                    Priteza.Framework.Dongle.DonglePacket.Packet = value;
                }
            }

            /// <summary>
            /// Read-only pass-through to DonglePacket.NSP_HOST_INTERNAL.
            /// </summary>
            public static string NSP_HOST
            {
                get
                {
                    return Priteza.Framework.Dongle.DonglePacket.NSP_HOST_INTERNAL;
                }
            }

            public const int MAX_NAME_LEN = 64;

            /// <summary>
            /// Byte size of an API packet buffer, matching the packetSize argument of
            /// RNBOsproFormatPacket.
            /// </summary>
            public const uint SPRO_APIPACKET_SIZE = 4112u;

            /// <summary>
            /// Every import uses ANSI marshaling, so string arguments such as the server name reach
            /// the library as single-byte strings.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproFormatPacket", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproFormatPacket(byte[] packet, uint packetSize);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproInitialize", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproInitialize(byte[] packet);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproFindFirstUnit", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproFindFirstUnit(byte[] packet, ushort developerID);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproFindNextUnit", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproFindNextUnit(byte[] packet);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproRead", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproRead(byte[] packet, ushort address, ref ushort data);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproExtendedRead", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproExtendedRead(byte[] packet, ushort address, ref ushort data, ref byte accessCode);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproWrite", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproWrite(byte[] packet, ushort writePassword, ushort address, ushort data, byte accessCode);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproOverwrite", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproOverwrite(byte[] packet, ushort writePassword, ushort overwritePassword1, ushort overwritePassword2, ushort address, ushort data, byte accessCode);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproDecrement", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproDecrement(byte[] packet, ushort writePassword, ushort address);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproActivate", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproActivate(byte[] packet, ushort writePassword, ushort activatePassword1, ushort activatePassword2, ushort address);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproQuery", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproQuery(byte[] packet, ushort address, byte[] queryData, byte[] response, ref uint response32, ushort length);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetFullStatus", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetFullStatus(byte[] packet);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetVersion", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetVersion(byte[] packet, ref byte majVer, ref byte minVer, ref byte rev, ref byte osDrvrType);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetHardLimit", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetHardLimit(byte[] packet, out ushort hardLimit);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetSubLicense", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetSubLicense(byte[] packet, ushort address);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproReleaseLicense", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproReleaseLicense(byte[] packet, ushort address, ref ushort numSubLic);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproSetContactServer", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproSetContactServer(byte[] packet, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string serverName);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetContactServer", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetContactServer(byte[] packet, byte[] serverNameBuf, uint serverNameBufSz);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproEnumServer", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproEnumServer(int enumFlag, ushort developerId, byte[] nsproServerInfo, ref ushort numServerInfo);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproGetKeyInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproGetKeyInfo(byte[] packet, ushort devId, ushort keyIndex, out byte[] nsproMonitorInfo);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproSetProtocol", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproSetProtocol(byte[] packet, int protocol);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproSetHeartBeat", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproSetHeartBeat(byte[] packet, int heartBeatValue);

            [System.Runtime.InteropServices.DllImport("sx32w.dll", EntryPoint = "RNBOsproCheckTerminalService", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
            public static extern ushort RNBOsproCheckTerminalService(byte[] packet, int termserv);
        }

        /// <summary>
        /// Private constructor that stores the developer ID in the wrapper's shared static state.
        /// </summary>
        private SentinelDongleData()
        {
            SentinelApi.DevID = 21514;
        }

        /// <summary>
        /// Writes remaining days to word 32, the expiration year, month and day to words 33 to 35,
        /// and the run count to word 36. ReadData reads back the same layout.
        /// </summary>
        public static int WriteData(ushort remainDays, DateTime expirationDay, ushort countRuns)
        {
            byte[] array = new byte[64];
            // The library fills the 64-byte buffer with the contact server name as a
            // NUL-terminated ASCII string.
            int num = SentinelApi.RNBOsproGetContactServer(SentinelApi.packet, array, 64u);
            string text = System.Text.Encoding.ASCII.GetString(array);
            // Cuts the text at the first NUL so the comparison below sees only the name and not
            // the trailing zero bytes.
            int num2 = text.IndexOf("\0");
            text = text.Substring(0, num2);
            if (num != 0)
            {
                return num;
            }

            // Only these three local contact modes allow key memory access. Any other name returns
            // 1 without writing anything.
            if (text == "RNBO_STANDALONE" || text == "RNBO_SPN_DRIVER" || text == "RNBO_SPN_LOCAL")
            {
                // Year, month and day each fit in 16 bits, so the casts keep their full values.
                ushort data = (ushort)expirationDay.Year;
                ushort data2 = (ushort)expirationDay.Month;
                ushort data3 = (ushort)expirationDay.Day;
                ushort remainDays2 = remainDays;
                // All five writes use the same write password and access code 0. Their statuses
                // are added together, so the total is 0 only when every write returns 0. A nonzero
                // total does not show which write failed, and the remaining writes still run after
                // one fails.
                num = SentinelApi.RNBOsproWrite(SentinelApi.packet, 38100, 32, remainDays2, 0);
                num += SentinelApi.RNBOsproWrite(SentinelApi.packet, 38100, 33, data, 0);
                num += SentinelApi.RNBOsproWrite(SentinelApi.packet, 38100, 34, data2, 0);
                num += SentinelApi.RNBOsproWrite(SentinelApi.packet, 38100, 35, data3, 0);
                num += SentinelApi.RNBOsproWrite(SentinelApi.packet, 38100, 36, countRuns, 0);
            }
            else
            {
                num = 1;
            }

            return num;
        }

        /// <summary>
        /// Outputs are zeroed first so they have a value on every return path, including the early
        /// status return and the non-local case.
        /// </summary>
        public static int ReadData(out ushort remainDays, out DateTime expirationDay, out ushort countRuns)
        {
            remainDays = 0;
            expirationDay = default(DateTime);
            countRuns = 0;
            byte[] array = new byte[64];
            // Uses the same contact-server query and NUL trimming as WriteData, so both methods
            // accept exactly the same modes.
            int num = SentinelApi.RNBOsproGetContactServer(SentinelApi.packet, array, 64u);
            string text = System.Text.Encoding.ASCII.GetString(array);
            int num2 = text.IndexOf("\0");
            text = text.Substring(0, num2);
            if (num != 0)
            {
                return num;
            }

            if (text == "RNBO_STANDALONE" || text == "RNBO_SPN_DRIVER" || text == "RNBO_SPN_LOCAL")
            {
                // These locals start from the default DateTime's components and are overwritten by
                // the reads below, which fill them in place through ref.
                ushort year = (ushort)expirationDay.Year;
                ushort month = (ushort)expirationDay.Month;
                ushort day = (ushort)expirationDay.Day;
                // Reads the same words 32 to 36 that WriteData fills. As in WriteData, the
                // statuses are summed, so 0 means every read returned 0.
                num = SentinelApi.RNBOsproRead(SentinelApi.packet, 32, ref remainDays);
                num += SentinelApi.RNBOsproRead(SentinelApi.packet, 33, ref year);
                num += SentinelApi.RNBOsproRead(SentinelApi.packet, 34, ref month);
                num += SentinelApi.RNBOsproRead(SentinelApi.packet, 35, ref day);
                num += SentinelApi.RNBOsproRead(SentinelApi.packet, 36, ref countRuns);
                // A zero year, month or day yields default(DateTime) instead of passing an invalid
                // date to the DateTime constructor.
                if (year == 0 || month == 0 || day == 0)
                {
                    expirationDay = default(DateTime);
                }
                else
                {
                    expirationDay = new DateTime(year, month, day);
                }
            }
            else
            {
                // Non-local modes report 1 and leave every output at the zero value set above.
                num = 1;
            }

            return num;
        }
    }
}
