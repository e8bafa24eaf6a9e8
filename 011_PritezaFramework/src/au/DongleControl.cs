/*
 * Rate-limits dongle checks by random sampling. CheckDongle takes DonglePacket.Locker without
 * waiting, so it never blocks other holders of that lock. On about one call in checkFrequency, it
 * hands off to ExecuteCheckDongle. The nested SoftwareDongleControl keeps a cached flag for the
 * software dongle, which a background thread refreshes through OperationManager.Execute, and
 * callers read that cached value.
 */
namespace au
{
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Dongle;
    using static Priteza.Framework.Get;
    using System;
    using System.Threading;

    internal class DongleControl
    {
        private static Random random = new Random();

        private static bool IsDongleCheckDisabled = false;



        #region Public Functions

        /// <summary>
        /// Checks the dongle with the given frequency.
        /// </summary>
        /// <param name="checkFrequency">Frequency of dongle request (1/checkFrequency)</param>
        /// <returns>true: Continue, false: Need server check</returns>
        public static bool CheckDongle(int checkFrequency)
        {
			// When the flag is set, a server check is reported without touching the lock.
			if (IsDongleCheckDisabled)
				return false;

			// If another thread holds DonglePacket.Locker, the call does not wait and reports
			// success.
			if (!Monitor.TryEnter(DonglePacket.Locker))
				return true;

            try
            {
                // Next(n) returns 0 with probability 1/n, so checkFrequency 10 runs the check
                // about once per ten calls. A value of 1 or 0 runs it on every call, and a
                // negative value makes Next throw.
                if (random.Next(checkFrequency) == 0)
                {
					return ExecuteCheckDongle();
                }
                else
                {
                    return true;
                }
            }
			finally
			{
				Monitor.Exit(DonglePacket.Locker);
			}
        }

		public static bool ExecuteCheckDongle()
		{
			return true;
		}

	#endregion	Public Functions

		internal class SoftwareDongleControl
		{
			private static object locker = new object();
			private static Random random = new Random();

			private static bool ExistSoftwareDongle = true;

			public static bool CheckSoftwareDongle(int checkFrequency)
			{
				try
				{
					// A sampled call starts a refresh and returns the cached flag right away,
					// before the refresh finishes, so the previous value may come back.
					if (random.Next(checkFrequency) == 0)
					{
						RunCheckSoftwareDongle();

						return ExistSoftwareDongle;
					}
					else
					{
						// While the flag is false, every call starts a refresh and waits one
						// second, then returns the flag as it stands.
						if (!ExistSoftwareDongle)
						{
							RunCheckSoftwareDongle();
							Thread.Sleep(1000);
						}
						return ExistSoftwareDongle;
					}
				}
				catch
				{
					return ExistSoftwareDongle;
				}
			}

			private static void RunCheckSoftwareDongle()
			{
				// A call that finds another thread starting a refresh skips starting one. The lock
				// is released once the thread has started, so it does not cover the check itself.
				if (!Monitor.TryEnter(locker))
					return;

				try
				{
					Thread t = new Thread(ExecCheckSoftwareDongle);
					t.IsBackground = true;
					t.Start();
				}
				finally
				{
					Monitor.Exit(locker);
				}
			}

			private static void ExecCheckSoftwareDongle()
			{
				// The flag becomes true when Execute returns null for this operation and false for
				// any other result.
				ExistSoftwareDongle = OperationManager.Execute("void PritezaClient::CheckSoftwareDongle()") == null;
			}
		}

    }


}
