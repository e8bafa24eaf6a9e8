/*
 * Holds one market-service client's identity and session data; MarketServiceClientCrypter
 * serializes and encrypts this type. Equality and hashing use only ClientId, HardwareId, UserName,
 * MachineName and WindowsUserName. Two records for the same client on the same machine therefore
 * match even when their connection ID, activation code or timestamps differ.
 */
using System;

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    [Serializable]
    public class MarketServiceClientInfo
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor when deserializing. It leaves both
        /// timestamps at their default value.
        /// </summary>
        public MarketServiceClientInfo()
        {
        }

        public MarketServiceClientInfo(string userId, string hardwareId, string userName,
            string sessionId, string serviceActivationCode, string machineName, string windowsUserName)
        {
            ClientId = userId;
            HardwareId = hardwareId;
            UserName = userName;
            ServiceActivationCode = serviceActivationCode;
            ConnectionId = sessionId;
            MachineName = machineName;
            WindowsUserName = windowsUserName;
            // Both timestamps are in local time and are read one after the other, so they can
            // differ by a tiny amount.
            LoginTime = DateTime.Now;
            LastAccessed = DateTime.Now;
        }

        public string ClientId { get; set; }

        public string HardwareId { get; set; }

        public string UserName { get; set; }

        public string ServiceActivationCode { get; set; }

        public DateTime LoginTime { get; set; }

        public DateTime LastAccessed { get; set; }

        public string ConnectionId { get; set; }

        public string MachineName { get; set; }

        public string WindowsUserName { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type comparison means an instance of a derived class never equals a
            // base-class instance, and the reverse holds too.
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((MarketServiceClientInfo)obj);
        }

        protected bool Equals(MarketServiceClientInfo other)
        {
            return string.Equals(ClientId, other.ClientId) && string.Equals(HardwareId, other.HardwareId) &&
                   string.Equals(MachineName, other.MachineName) &&
                   string.Equals(WindowsUserName, other.WindowsUserName) && string.Equals(UserName, other.UserName);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the five compared fields by multiplying by 397 and XOR-ing. A null
                // string counts as 0, and for MachineName and WindowsUserName an empty string also
                // counts as 0. This still agrees with Equals, because equal strings always give
                // equal hashes.
                return (((((ClientId != null ? ClientId.GetHashCode() : 0) * 397 ^
                         (HardwareId != null ? HardwareId.GetHashCode() : 0)) * 397 ^
                        (UserName != null ? UserName.GetHashCode() : 0)) * 397
                       ^ (!string.IsNullOrEmpty(MachineName) ? MachineName.GetHashCode() : 0)) * 397)
                       ^ (!string.IsNullOrEmpty(WindowsUserName) ? WindowsUserName.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return "ClientId: " + ClientId + "; UserName: " + UserName + "; HardwareId: " +
                   HardwareId + "; ServiceActivationCode: " + ServiceActivationCode +
                   "; LastAccessed :" + LastAccessed +
                   "; MachineName :" + MachineName + "; WindowsUserName :" + WindowsUserName;
        }
    }
}
