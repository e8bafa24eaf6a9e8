/*
 * Gives the application one static entry point for licensing work: hardware identifiers, hiding
 * and encrypting strings, and checking activation and trial codes. Nearly every method hands its
 * arguments straight to LicenseCore.Coder, LicenseCore.UniqueHardwareID,
 * LicenseCore.LicenseInformation or AddOnsManager and returns the result unchanged.
 * StringCoderHelper keeps no state of its own apart from two constant add-on IDs. MD5Hash and
 * GeneratePassword are the only methods that compute their result locally. TrialInfo is a
 * serializable record of one trial's counters and dates, and its ISerializable constructor and
 * GetObjectData must use the same key names.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
namespace Priteza.Framework.Coding
{
    public class StringCoderHelper
    {

        /// <summary>
        /// These constants are compared with AddOnInfo.ID when searching AddOnsManager.AddOns, so
        /// each must equal the ID the matching add-on is registered under.
        /// </summary>
        const uint PritezaPhotoTuningID = 10000025;
        const uint PritezaKitchenID = 10000027;

        #region Methods
        public static string GetHardwareID()
        {
            return LicenseCore.Coder.GetHardwareID();
        }
        public static string GetLongHardwareID() {
            return LicenseCore.Coder.GetHardwareID2();
        }
        /// <summary>
        /// This overload hands its string to Coder.GetHardwareID; its parameter has the same name
        /// as the one taken by GetDongleSN.
        /// </summary>
        public static string GetHardwareID(string hardwareID2)
        {
            return LicenseCore.Coder.GetHardwareID(hardwareID2);
        }
        public static string GetUniqueHardwareID()
        {
            return LicenseCore.UniqueHardwareID.Value(); 
        }
        /// <summary>
        /// Returns nothing, so any value it produces has to be read afterwards through
        /// GetUniqueHardwareID or another UniqueHardwareID member.
        /// </summary>
        public static void GetUniqueHardwareIDInSepareteThread()
        {
            LicenseCore.UniqueHardwareID.GetValueInSepareteThread();
        }
        public static string GetHardwareDescription()
        {
            return LicenseCore.UniqueHardwareID.GetDescription();
        }
        public static string GetDongleSN(string hardwareID2)
        {
            return LicenseCore.Coder.GetDongleSerealNumberFromHID2(hardwareID2);
        }
        public static string BuildLongHardwareID(string hardwareID, int dongleSN)
        {
            return LicenseCore.Coder.GenerateHardwareIDLong(hardwareID, dongleSN);
        }
        public static string UnhideString(string str)
        {
            return LicenseCore.Coder.UnhideString(str);
        }
        public static string HideString(string str)
        {
            return LicenseCore.Coder.HideString(str);
        }
        public static string HideString2(string str)
        {
            return LicenseCore.Coder.HideString2(str);
        }
        public static string UnHideString2(string str)
        {
            return LicenseCore.Coder.UnHideString2(str);
        }
        /// <summary>
        /// The flag on the LicenseInformation singleton is written only when the code is a trial
        /// code, and it is written before validation runs; for other codes the flag is left as it
        /// was. The second argument to Coder.CheckActivationCode is always true.
        /// </summary>
        public static bool CheckActivationCode(string str, bool recentlyReceivedMainCode = false)
        {
            if (LicenseCore.Coder.IsCodeTrial(str))
            {
                LicenseCore.LicenseInformation.Instance.RecentlyReceivedMainCode = recentlyReceivedMainCode;
            }
            return LicenseCore.Coder.CheckActivationCode(str, true);
        }
        /// <summary>
        /// Looks through the AddOns key/value pairs for the entry whose ID is PritezaPhotoTuningID.
        /// The add-on must be registered there. If the supplied code differs from its stored
        /// ActivationCode by even one character, the method returns false without calling Coder.
        /// Otherwise the add-on's own info is validated.
        /// </summary>
        public static bool CheckPhotoTuningActivationCode(string code)
        {

            Priteza.Framework.AddOn.AddOnInfo new_PhotoTuningInfo = Priteza.Framework.AddOn.AddOnsManager.AddOns.FirstOrDefault(addon => addon.Value.ID == PritezaPhotoTuningID).Value;
            if (new_PhotoTuningInfo.ActivationCode != code) {
                return false;
            }
            return LicenseCore.Coder.CheckActivationCode(new_PhotoTuningInfo);
        }
        /// <summary>
        /// Finds the add-on registered as PritezaKitchenID and validates its stored AddOnInfo
        /// through Coder.
        /// </summary>
        public static bool CheckKitchenActivationCode(string code)
        {
            Priteza.Framework.AddOn.AddOnInfo new_KitchenInfo = Priteza.Framework.AddOn.AddOnsManager.AddOns.FirstOrDefault(addon => addon.Value.ID == PritezaKitchenID).Value;
            return LicenseCore.Coder.CheckActivationCode(new_KitchenInfo);
        }
        public static bool CheckAddOnActivationCode(Priteza.Framework.AddOn.AddOnInfo addonInfo)
        {
            return LicenseCore.Coder.CheckActivationCode(addonInfo);
        }
        /// <summary>
        /// این تابع بسته اجرایی را چک می کند که مجاز به اجرا هست یا خیر 
        /// </summary>
        /// <returns></returns>
        public static bool CheckActivationBundle()
        {
            return LicenseCore.Coder.IsBundleActivationCodesOk();
        }
        /// <summary>
        /// Returns nothing, so whatever the check does happens inside AddOnsManager.
        /// </summary>
        public static void CheckBundle(uint id)
        {
            Priteza.Framework.AddOn.AddOnsManager.CheckBundle(id);
        }
        public static bool IsMainAppTrial()
        {
            return LicenseCore.LicenseInformation.IsMainAppTrial();
        }
        public static bool CheckTrialCode(string code)
        {
            return LicenseCore.Coder.CheckTrialCode(code);
        }
        /// <summary>
        /// Reads the count from the LicenseInformation singleton's MainAppInfo rather than decoding
        /// a code.
        /// </summary>
        public static int RemainDays()
        {
            return LicenseCore.LicenseInformation.Instance.MainAppInfo.RemainDays;
        }

        public static int RemainDays(string trialCode)
        {
            int remainDays = 0;
            int runCount;
            DateTime startTime;
            bool readOnTrial;
            int remainTrialOfflineDays;
            // Passes 0 as the second argument. Every out value except remainDays is discarded, and
            // the out parameter overwrites the initial 0.
            LicenseCore.Coder.GetTrialInfo(trialCode, 0, out remainDays, out runCount, out startTime, out readOnTrial, out remainTrialOfflineDays);
            return remainDays;
        }

        /// <summary>
        /// EncryptToString and DecryptString are meant to be used as a pair, both going through
        /// Coder.
        /// </summary>
        public static string EncryptToString(string textValue)
        {
            return LicenseCore.Coder.EncryptToString(textValue);
        }
        public static string DecryptString(string encryptedString)
        {
            return LicenseCore.Coder.DecryptString(encryptedString);
        }
        public static global::System.Net.NetworkCredential CreateNetworkCredential(string credentials) {
            return LicenseCore.Coder.CreateNetworkCredential(credentials);
        }
        public static bool IsVirtualMachine(out string vmname)
        {
            return LicenseCore.LicenseInformation.IsVirtualMachine(out vmname);
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of input. Each of the 16 hash bytes becomes two lowercase hex
        /// digits, so the result is 32 characters long; for example, byte 10 becomes "0a". A null
        /// input throws from GetBytes.
        /// </summary>
        public static string MD5Hash(string input)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            byte[] hash =new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(new System.Text.UTF8Encoding().GetBytes(input));
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Removes hyphens from string1, reverses what is left, and puts string2 in front. For
        /// example, "AB-CD" and "x" give "ABCD", then "DCBA", then "xDCBA". A null string1 throws.
        /// </summary>
        public static String GeneratePassword(string string1, string string2) {
            char[] nCharArray = string1.Replace("-","").ToCharArray();
            System.Array.Reverse(nCharArray);
            string password = new string(nCharArray);
            password = string2 + password;
            return password;
        }
        #endregion
    }
    /// <summary>
    /// Holds one trial's state: run counts, three separate remaining-day counters, dates, and
    /// offline-trial settings.
    /// </summary>
    [Serializable()]
    internal class TrialInfo : ISerializable
    {
        #region Constructors
        public TrialInfo(string name, int runNumber , int remainedDays, bool isFirstActiveTrial, string appVersion, bool mainApp)
        {
			this.Name = name;
			this.RunNumber = runNumber;
            // In the default unchecked context, run counts above 65535 wrap around, so 65536
            // becomes 0.
            this.DongleRunNumber = (ushort) runNumber;
            this.RemainDays = remainedDays;
            this.DongleRemainDays = remainedDays;
            this.DatabaseRemainDays = remainedDays;
            this.IsFirstActiveTrial = isFirstActiveTrial;
			this.AppVersion = appVersion;
			// StartDate and LastServerConnectionDate are set from local time. UpdateDate and
			// ExpiarationDay stay at DateTime.MinValue until they are set later.
			this.StartDate = DateTime.Now;
            this.MainApp = mainApp;
            this.LastServerConnectionDate = DateTime.Now;
        }
        #endregion

        #region Properties
        public string Name { get; private set; }
        public int RunNumber { get; set; }
        public ushort DongleRunNumber { get; set; }
        public int RemainDays { get; set; }
        public int DongleRemainDays { get; set; }
        public int DatabaseRemainDays { get; set; }
        public bool IsFirstActiveTrial { get; set; }
        public string AppVersion { get; private set; }
        public DateTime ExpiarationDay { get; internal set; }
        public DateTime UpdateDate { get; set; }
		public DateTime StartDate { get; set; }
		public string TrialCode { get; internal set; }
		public bool DongleReadWriteStatus { get; set; }
        public bool MainApp { get; set; }
        public bool AllowOfflineTrial { get; set; }
        public int RemainTrialDaysOffline { get; set; }
        public DateTime LastServerConnectionDate { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets counters and offline permission to zero, but keeps Name, TrialCode, all dates and
        /// IsFirstActiveTrial.
        /// </summary>
        public void Reset() {
			RunNumber = 0;
			DongleRunNumber = 0;
			RemainDays = 0;
            DongleRemainDays = 0;
            DatabaseRemainDays = 0;
			AllowOfflineTrial = false;
			RemainTrialDaysOffline = 0;
		}
		/// <summary>
		/// Starts a trial: clears both run counters and sets all three remaining-day counters to
		/// days. It records the code and expiration, sets DongleReadWriteStatus to true, and
		/// restamps the start and server-contact dates with the current time.
		/// </summary>
		public void Start(int days, DateTime expirationDay, string code, bool offlineTrial , int remainTrialOfflineDays)
		{
			RunNumber = 0;
			DongleRunNumber = 0;
			RemainDays = days;
			DongleRemainDays = days;
            DatabaseRemainDays = days;
			ExpiarationDay = expirationDay;
			TrialCode = code;
			StartDate = DateTime.Now;
            DongleReadWriteStatus = true;
			AllowOfflineTrial = offlineTrial;
			RemainTrialDaysOffline = remainTrialOfflineDays;
			LastServerConnectionDate = DateTime.Now;
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Reads each value by the key name that GetObjectData wrote; a missing key throws
        /// SerializationException. DongleRunNumber has no key, so after deserialization it is 0.
        /// </summary>
        protected TrialInfo(SerializationInfo info, StreamingContext context)
        {
            //Name.
            this.Name = info.GetString("Name");

            //The number of times the user runs this Application.
            this.RunNumber = info.GetInt32("RunNumber");
            this.RemainDays = info.GetInt32("RemainDays");
            this.DongleRemainDays = info.GetInt32("DongleRemainDays");
            this.DatabaseRemainDays = info.GetInt32("DatabaseRemainDays");
			this.IsFirstActiveTrial = info.GetBoolean("IsFirstActiveTrial");


            //Application version.
            this.AppVersion = info.GetString("AppVersion");
            this.ExpiarationDay = info.GetDateTime("ExpiarationDay");
            this.UpdateDate = info.GetDateTime("UpdateDate");
            this.StartDate = info.GetDateTime("StartDate");
            this.TrialCode = info.GetString("TrialCode");
            this.DongleReadWriteStatus = info.GetBoolean("DongleReadWriteStatus");
            this.MainApp = info.GetBoolean("MainApp");
            this.AllowOfflineTrial = info.GetBoolean("AllowOfflineTrial");
            this.RemainTrialDaysOffline = info.GetInt32("RemainTrialDaysOffline");
            this.LastServerConnectionDate = info.GetDateTime("LastServerConnectionDate");
        }

        /// <summary>
        /// Writes 16 named values. Adding or renaming a property means changing both this method
        /// and the protected constructor, otherwise data saved earlier can no longer be read back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", (this.Name));
            info.AddValue("RunNumber", this.RunNumber);
            info.AddValue("RemainDays", this.RemainDays);
            info.AddValue("DongleRemainDays", this.DongleRemainDays);
            info.AddValue("DatabaseRemainDays", this.DatabaseRemainDays);
            info.AddValue("IsFirstActiveTrial", this.IsFirstActiveTrial);
            info.AddValue("AppVersion", (this.AppVersion));
            info.AddValue("ExpiarationDay", this.ExpiarationDay);
            info.AddValue("UpdateDate", this.UpdateDate);
            info.AddValue("StartDate", this.StartDate);
            info.AddValue("TrialCode", this.TrialCode);
            info.AddValue("DongleReadWriteStatus", this.DongleReadWriteStatus);
            info.AddValue("MainApp", this.MainApp);
            info.AddValue("AllowOfflineTrial", this.AllowOfflineTrial);
            info.AddValue("RemainTrialDaysOffline", this.RemainTrialDaysOffline);
            info.AddValue("LastServerConnectionDate", this.LastServerConnectionDate);
        }

        #endregion
    }
}
