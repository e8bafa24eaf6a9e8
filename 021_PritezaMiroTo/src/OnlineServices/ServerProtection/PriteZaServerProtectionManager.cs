// Stand-in for the session side of the licence server (PriteZaServerProtectionService): that
// server is outside this machine, so this manager refuses every login, trial and concurrent
// session and keeps no session. Licence checks stay in force; it never grants a licence.
using System;
using System.Threading.Tasks;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public static class PriteZaServerProtectionManager
    {
        /// <summary>
        /// Session token ("token#hardware id") sent with the customer info; empty when no session.
        /// </summary>
        public static string NetworkToken { get; set; }

        public static LoginInfo Login(string email, string password)
        {
            return Refused();
        }

        public static LoginInfo Login(CustomerInformation customerInfo, string login, string password)
        {
            return Refused();
        }

        public static LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo)
        {
            return new LoginInfo(null, LoginInfo.NOTIFY_BLOCK_CONCURRENT_SESSION, "The licence server is not available.");
        }

        /// <summary>
        /// Trial codes come only from the licence server; without it the request fails, and the
        /// caller reports the error.
        /// </summary>
        public static TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode)
        {
            throw new InvalidOperationException("The licence server is not available.");
        }

        /// <summary>
        /// Heartbeats keep a server session alive; with no session there is nothing to send.
        /// </summary>
        public static void BeginSendHeartbeat()
        {
        }

        public static void BeginPritezaPremiumSendHeartbeat()
        {
        }

        public static void LogOut()
        {
            NetworkToken = null;
        }

        public static void LogOutInSeparateThread()
        {
            Task.Run(() => LogOut());
        }

        private static LoginInfo Refused()
        {
            return new LoginInfo(null, LoginInfo.ERROR_InvalidLoginOrPassword, "The licence server is not available.");
        }
    }
}
