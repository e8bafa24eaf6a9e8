/*
 * Keeps an in-memory registry of licensed clients for a server-side software dongle, exposed as
 * three named operations registered with OperationManager. CheckDongle decrypts a client packet
 * and confirms a known client whose activation code matches. It admits a new client only while the
 * license count read from the server activation code exceeds the number registered. When the
 * registry is full, clients idle longer than three minutes are evicted and the count is checked
 * again. Heartbeats refresh a client's last-access time, and every outcome is appended
 * asynchronously to a monthly log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using System.Security.Cryptography;

using Priteza.Framework.Module.Operations;
using Priteza.Framework.Diagnostics;
using Get = Priteza.Framework.Get;
using Priteza.Framework.Coding;
using Newtonsoft.Json;


namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    public class SoftwareDongle
    {
        /// <summary>
        /// These signature strings are the keys under which RegisterOperations exposes each
        /// handler.
        /// </summary>
        public const string CHECK_DONGLE_OPERATION = "string SoftwareDongle::CheckDongle(string, string)";
        const string REMOVE_CLIENT_OPERATION = "void ClientOperation::RemoveClient(string)";
        const string _SEND_CLIENT_BEAT_HEART_OPERATION = "void ClientOperation::SendClientBeatHeart(string)";

        static SoftwareDongle instance;
        const int TIMEOUT_MINUTES = 3;

        /// <summary>
        /// The list of admitted clients. Reads and writes are wrapped in lock(_clients).
        /// </summary>
        readonly List<MarketServiceClientInfo> _clients = new List<MarketServiceClientInfo>();
        public readonly List<MarketServiceClientInfo> FailedClients = new List<MarketServiceClientInfo>();
        public readonly List<string> Errors = new List<string>();
        /// <summary>
        /// Serializes log-file appends made from the background tasks that AddLog starts.
        /// </summary>
        object _lock = new object();
        private SoftwareDongle()
        {
        }

        /// <summary>
        /// Creates the single registry lazily on first access; every caller shares its client list.
        /// </summary>
        public static SoftwareDongle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SoftwareDongle();
                }

                return instance;
            }
        }

        public IList<MarketServiceClientInfo> GetClientsInfo()
        {
            return _clients.AsReadOnly();
        }

        /// <summary>
        /// Records the message under a lock on the list and also logs it with type ERROR.
        /// </summary>
        public void AddError(string message)
        {
            lock (Errors)
            {
                Errors.Add(message);
                AddLog("ERROR", message);
            }
        }

        void AddClientFailed(MarketServiceClientInfo _info)
        {
            lock (FailedClients)
            {
                FailedClients.Add(_info);
                string message = " Is not Possible Add NewUser; " + _info?.ToString();
                AddLog("FAILED CLIENT", message);
            }
        }

        /// <summary>
        /// Queues the write on the thread pool, so the caller does not wait for file I/O and log
        /// lines may be written out of call order.
        /// </summary>
        public void AddLog(string lotType, string message)
        {
            Task.Run(() => WriteLog(lotType, message));
        }

        void WriteLog(string lotType, string message)
        {
            lock (_lock)
            {
                try
                {
                    DateTime now = System.DateTime.Now;

                    // One file per year and month, with the month not zero-padded; the third
                    // month, for example, ends in -3.log.
                    string logFileName = "SoftwareDongle-" + now.Year + "-" + now.Month + ".log";
                    string logFilePath = Path.Combine(Get.PritezaSettings.UserDataPath, "Logs", "SoftwareDongle", logFileName);

                    Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));

                    string logMessage = string.Format("{0:yyyy-MM-dd HH:mm:ss} - {1}: {2}{3}",
                    DateTime.Now, lotType, message, Environment.NewLine);

                    File.AppendAllText(logFilePath, logMessage);
                }
                catch
                {
                    // ignore logging errors
                }
            }
        }
        

        public void RegisterOperations()
        {
            OperationManager.Instance.Register(new Operation(CHECK_DONGLE_OPERATION, CheckDongle, "Check software dongle"));
            OperationManager.Instance.Register(new Operation(REMOVE_CLIENT_OPERATION, RemoveClient, "Remove client from registered"));
            OperationManager.Instance.Register(new Operation(_SEND_CLIENT_BEAT_HEART_OPERATION, SendClientBeatHeart, "Send info that client is alive"));

        }

        /// <summary>
        /// Expects exactly two strings: the encrypted packet and the server activation code. Any
        /// validation failure, refusal or exception is recorded through AddError and yields null;
        /// success yields the client's info re-encrypted.
        /// </summary>
        public string CheckDongle(params object[] parameters)
        {
            if (parameters == null || parameters.Length != 2)
            {
                ErrorManager.Report("ClientOperation::CheckDongle", "Wrong parameters specified", true, true, "");
                AddError("parameters == null");

                return null;
            }
            string packet = parameters[0] as string;
            if (string.IsNullOrEmpty(packet))
            {
                AddError("packet == null");

                return null;
            }
            string serviceActivationCode = parameters[1] as string;
            if (string.IsNullOrEmpty(serviceActivationCode))
            {
                AddError("serviceActivationCode == null");

                return null;
            }

            try
            {
                var info = MarketServiceClientCrypter.Decrypt(packet);

                MarketServiceClientInfo client = null;

                lock (_clients)
                {
                    // Known clients are matched with Equals on the decrypted info, not only by
                    // ClientId.
                    client = _clients
                        .FirstOrDefault(a => a.Equals(info));
                }

                string message;
                if (client != null)
                {
                    // A known client that presents a different activation code is refused and
                    // recorded as failed, and it stays in the registry.
                    if (client.ServiceActivationCode != serviceActivationCode)
                    {
                        info.ServiceActivationCode += "   ServerService activation code has been changed";
                        AddError("ServerService activation code has been changed");

                        AddClientFailed(info);

                        return null;
                    }

                    message = " Sucsess check; " + client?.ToString();
                    AddLog("INFO", message);
                    // A successful recheck refreshes the access time and takes over the new
                    // connection id from the packet.
                    client.LastAccessed = DateTime.Now;

                    UpdateClient(client, info);

                    return MarketServiceClientCrypter.EncryptInfo(client);
                }

                // A new entry is built from the decrypted fields, but with the activation code
                // passed by the caller instead of one carried in the packet.
                var _info = new MarketServiceClientInfo(info.ClientId, info.HardwareId, info.UserName, info.ConnectionId, serviceActivationCode, info.MachineName, info.WindowsUserName);
                if (!TryAddNewClient(_info))
                {
                    var failedInfo = info;
                    failedInfo.ServiceActivationCode += "   Is not Possible Add NewUser; Licenses: " + GetServerActiavationLeanceCount( _info.ServiceActivationCode );
                    AddError("Is not Possible Add NewUser; Licenses  - " + GetServerActiavationLeanceCount(_info.ServiceActivationCode));
                    
                    AddClientFailed(_info);

                    return null;
                }

                // The client is stamped before it is added, so the timeout sweep does not see it
                // as expired.
                _info.LastAccessed = DateTime.Now;
                Add(_info);

                string dongle = MarketServiceClientCrypter.EncryptInfo(_info);

                message = " Sucsess check; " + _info?.ToString();
                AddLog("INFO", message);

                return dongle;

            }
            catch (Exception ex)
            {
                AddError(ex.Message);
                
                return null;
            }
        }

        /// <summary>
        /// Expects one client id. If a registered client has that id, its access time is refreshed,
        /// which keeps it from timing out; the method returns null in every case.
        /// </summary>
        public object SendClientBeatHeart(params object[] parameters)
        {
            if (parameters == null || parameters.Length != 1)
            {
                ErrorManager.Report(_SEND_CLIENT_BEAT_HEART_OPERATION, "Wrong parameters specified", true, true, "");
                return null;
            }

            string clientId = parameters[0] as string;
            if (string.IsNullOrEmpty(clientId))
            {
                return null;
            }

            lock (_clients)
            {
                var client = _clients
                    .FirstOrDefault(a => a.ClientId == clientId);

                if (client == null)
                {
                    return null;
                }

                client.LastAccessed = DateTime.Now;
            }

            return null;
        }

        public string Encrypt(string clientId, string clientName, string hdwId, string sessionId, string serviceActivationCode, string machineName, string windowsUserName)
        {
            return MarketServiceClientCrypter.Encrypt(clientId, clientName, hdwId, sessionId, serviceActivationCode, machineName, windowsUserName);
        }

        public MarketServiceClientInfo Decrypt(string packet)
        {
            return MarketServiceClientCrypter.Decrypt(packet);
        }

        /// <summary>
        /// Despite the parameter names, the stored client (from) receives the new values from the
        /// incoming info (to).
        /// </summary>
        void UpdateClient(MarketServiceClientInfo from, MarketServiceClientInfo to)
        {
            from.LastAccessed = DateTime.Now;
            from.ConnectionId = to.ConnectionId;
        }

        /// <summary>
        /// Decides whether a new client fits under the license count. For example, with 5 licenses
        /// and 5 clients, one of them idle for 4 minutes, that client is evicted and 5 &gt; 4
        /// allows the new one.
        /// </summary>
        bool TryAddNewClient(MarketServiceClientInfo info)
        {
            int activationCount = GetServerActiavationLeanceCount(info.ServiceActivationCode);
            // A count of zero, including a failed activation-code check, refuses every new client.
            if (activationCount == 0)
            {
                return false;
            }

            if (activationCount > _clients.Count)
            {
                return true;
            }

            RemoveTimeoutClientsByCount();

            // Check again if there’s space
            return activationCount > _clients.Count;
        }
        /// <summary>
        /// Returns the count that ServerLicenseCodeHelper wrote, or 0 if it wrote none. A failed
        /// check is also recorded as an error.
        /// </summary>
        int GetServerActiavationLeanceCount(string ActivationCode)
        {
            string emailAdrress = string.Empty;
            int licenceCount = 0;

            if (!ServerLicenseCodeHelper.CheckServerActivationCode( ActivationCode, ref licenceCount, ref emailAdrress))
            {
                AddError("GetServiceLicenseCount: ServerLicenseCodeHelper.CheckServerActivationCode return false" );
            }
            return licenceCount;
        }

        void RemoveTimeoutClients()
        {
            lock (_clients)
            {
                // Iterate in reverse so removal doesn’t mess with indexes
                for (int i = _clients.Count - 1; i >= 0; i--)
                {
                    if ((DateTime.Now - _clients[i].LastAccessed).TotalMinutes > TIMEOUT_MINUTES)
                    {
                        _clients.RemoveAt(i);
                    }
                }
            }
        }

        void RemoveTimeoutClientsByCount()
        {
            lock (_clients)
            {
                // Clients whose last access lies before now minus TIMEOUT_MINUTES are collected
                // first and then removed, so the list is not changed while it is being enumerated.
                var cutoffTime = DateTime.Now.AddMinutes(-TIMEOUT_MINUTES);
                var expiredClients = _clients
                    .Where(client => client.LastAccessed < cutoffTime)
                    .ToList();

                if (expiredClients.Count > 0)
                {
                    foreach (var client in expiredClients)
                    {
                        _clients.Remove(client);
                        AddLog("CLIENT_TIMEOUT", "Client removed due to inactivity: " + client?.ToString());
                    }

                    return;
                }

            }
        }


        void Add(MarketServiceClientInfo info)
        {
            lock (_clients)
            {
                _clients.Add(info);
            }
        }

        /// <summary>
        /// Removes only the first match found scanning from the end, and returns null whether or
        /// not a client was removed.
        /// </summary>
        public object RemoveClient(params object[] parameters)
        {
            if (parameters == null || parameters.Length != 1)
            {
                ErrorManager.Report("ClientOperation::RemoveClient", "Wrong parameters specified", true, true, "");
                return null;
            }

            string clientId = parameters[0] as string;
            if (string.IsNullOrEmpty(clientId))
            {
                return null;
            }

            lock (_clients)
            {
                for (int i = _clients.Count - 1; i >= 0; --i)
                {
                    if (_clients[i].ClientId == clientId)
                    {
                        _clients.RemoveAt(i);
                        return null;
                    }
                }
            }

            return null;
        }
    }
}
