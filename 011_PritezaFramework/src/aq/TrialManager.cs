/*
 * Decides whether the main application and its add-ons may run under a time-limited trial by
 * cross-checking several copies of the trial state. Each TrialInfo lives in memory (MainAppInfo,
 * AddonsInfo) and in a hidden encrypted file written through TrialFile. The main application's
 * state is also kept on the dongle through SentinelDongleData, and a copy per hardware ID can be
 * kept in the tile database. AllowRunMainApplication and AllowRunAddon load this state through
 * VerifyTrialData, age it by the days since each UpdateDate, compare the copies, and for the main
 * application can also query a server through CheckTrialCodeOnServer. They then persist the result
 * through SaveTrialData; a mismatch resets the affected TrialInfo, so the checks that follow fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Dongle;
using static Priteza.Framework.Forms.CommonForms;
using static Priteza.Framework.Get;
using Priteza.Framework.Forms;

namespace aq
{
    internal class TrialManager
    {
        /// <summary>
        /// Created lazily by Instance and then reused, so MainAppInfo and AddonsInfo are shared by
        /// every caller.
        /// </summary>
        private static TrialManager s_instance;

        /// <summary>
        /// Combined in TrialFilePath with one character of the product name and m_fileExtension.
        /// </summary>
        private const string m_fileName = "vstio";
        private const string m_fileExtension = ".inf";

        /// <summary>
        /// MainAppInfo starts as a fresh main-application record stamped with the current edition's
        /// version, or with the product version when no edition is set. It is replaced once the
        /// trial file is read.
        /// </summary>
        public TrialManager()
        {
            if (EditionManager.CurrentEdtion == null)
            {
                MainAppInfo = new TrialInfo("Main", 0, 0, true, ProductVersionInfo.ProductVersion, true);
            }
            else
            {
                MainAppInfo = new TrialInfo("Main", 0, 0, true, EditionManager.CurrentEdtion.Version, true);
            }
            AddonsInfo = new List<TrialInfo>();
        }

        public static TrialManager Instance
        {
            get
            {
                return s_instance ?? (s_instance = new TrialManager());
            }
        }

        internal TrialInfo MainAppInfo { get; private set; }

        internal List<TrialInfo> AddonsInfo { get; private set; }

        /// <summary>
        /// When set, AllowRunMainApplication skips the first-run refusal and the server checks, so
        /// a missing trial file simply starts a new trial.
        /// </summary>
        internal bool RecentlyReceivedMainCode { get; set; }

        /// <summary>
        /// Inserts the second-to-last character of Application.ProductName between m_fileName and
        /// m_fileExtension; a product name ending in "12" contributes "1". A null name, or one
        /// shorter than two characters, throws inside the try and falls back to the path without
        /// that character.
        /// </summary>
        private static String TrialFilePath
        {
            get
            {
                try
                {
                    String name = Application.ProductName;
                    name = name.Substring(name.Length - 2, 1);
                    return PritezaSettings.UserDataPath + "\\" + m_fileName + name + m_fileExtension;
                }
                catch
                {
                    return PritezaSettings.UserDataPath + "\\" + m_fileName + m_fileExtension;
                }
            }
        }

        /// <summary>
        /// Returns the first add-on whose name matches exactly (case-sensitive, unlike
        /// GetAddOnTrialInfo), or null.
        /// </summary>
        internal TrialInfo FindAddonInfo(String name, int daysToEnd, String code)
        {
            return AddonsInfo.FirstOrDefault(info => info.Name == name);
        }

        /// <summary>
        /// True only when the stored activation code is longer than 16 characters; a null or empty
        /// code gives false.
        /// </summary>
        internal static bool IsLongActivationCode()
        {
            String text = PritezaSettings.ActivationCode;
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }
            if (text.Length > 16)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refuses without touching any trial data when a network dongle is present or the dongle
        /// serial differs from dongleID. In both cases errorMessage is filled only when
        /// needCheckCodeOnServer is true.
        /// </summary>
        public bool AllowRunMainApplication(int countTrialDays, String trialCode, String acode, DateTime expirationDay,
            int dongleID, bool needCheckCodeOnServer, 
            bool offlineTrial, int countTrialOfflineDays, out String errorMessage)
        {
            errorMessage = String.Empty;
            fp.AllowReportToServer = needCheckCodeOnServer;
            fp.SaveToFile = true;

            if (DongleInfo.IsNetworkDongle())
            {
                if (needCheckCodeOnServer) 
                {
                    errorMessage = FrameworkStrings.THIS_TYPE_OF_LICENSE_IS_NOT_COMPATIBLE_WITH_NETWORK_DONGLE; 
                }
                return false;
            }

            if (DongleInfo.ReadSerialNumber() != dongleID)
            {
                if (needCheckCodeOnServer) 
                {
                    errorMessage = FrameworkStrings.THIS_DONGLE_IS_NOT_ACCEPTED_BY_YOUR_LICENSE_PLEASE_REPLACE_IT_TO_CORRECT_ONE; 
                }
                return false;
            }

            try
            {
                // A missing trial file counts as a legitimate first run only if the activation
                // form was shown or a main code was just received. Otherwise MainAppInfo is reset
                // to hold only trialCode, the activation code is cleared, the state is saved and
                // the run is refused.
                FileInfo sile = new FileInfo(TrialManager.TrialFilePath);
                if (!sile.Exists)
                {
                    if (!CommonForms.ActivationCodeForm.WasShowed && !RecentlyReceivedMainCode)
                    {
                        MainAppInfo.Reset();
                        MainAppInfo.TrialCode = trialCode;
                        PritezaSettings.ActivationCode = String.Empty;
                        SaveTrialData(true);
                        fp.Report(fp.jyr);
                        return false;
                    }

                    // Starts a new trial from the caller's parameters and writes it to file and
                    // dongle before any check reads them back.
                    MainAppInfo.Start(countTrialDays, expirationDay, trialCode, offlineTrial, countTrialOfflineDays);
                    SaveTrialData(true);
                    fp.ClearLogSapareteThread();
                }
                else
                {
                    // countRun is false here; a run is counted only by the VerifyTrialData call
                    // below.
                    ReadTrialFile(true, false);
                }

                bool usedWorkingmodeTrialcode = false;
                // Handles the outcomes of CheckTrialCodeOnServer. A successful mode change allows
                // the run at once. A replaced trial code resets and saves MainAppInfo, then
                // refuses. A failure on an offline trial is tolerated while RemainTrialDaysOffline
                // is positive, with a warning at 5 days or fewer. Any other failure refuses.
                // Success refreshes the server date and restores the full offline allowance.
                if (needCheckCodeOnServer && !RecentlyReceivedMainCode)
                {
                    bool needUpdateTrial = false;
                    bool needUpdateUsingOfflineMode = false;

                    bool success = CheckTrialCodeOnServer(acode, ref trialCode, out errorMessage, out usedWorkingmodeTrialcode, out needUpdateTrial, out needUpdateUsingOfflineMode);


                    if (success && needUpdateUsingOfflineMode)
                    {
                        return true;
                    }
                    else if (needUpdateTrial)
                    {
                        MainAppInfo.Reset();
                        MainAppInfo.TrialCode = trialCode;
                        SaveTrialData(true);
                        fp.Report(fp.jyx);
                        return false;
                    }
                    else if (!success && offlineTrial)
                    {
                        if (MainAppInfo.RemainTrialDaysOffline > 0)
                        {
                            if (MainAppInfo.RemainTrialDaysOffline <= 5)
                            {
                                errorMessage = FrameworkStrings.INTERNET_CONNECTION_REQUIRED_TO_VERIFY_YOUR_LICENSE_ONLINE + " " + FrameworkStrings.PLEASE_CHECK_YOUR_INTERNET_SETTINGS_AS_SOON_AS_POSSIBLE;
                            }
                            else
                            {
                                errorMessage = String.Empty;
                            }
                        }
                        else
                        {
                            // Saves only when the trial has run out, then refuses.
                            if (MainAppInfo.RemainDays <= 0)
                            {
                                SaveTrialData(true);
                            }

                            fp.SendLogToServer();
                            return false;
                        }
                    }
                    else if (!success)
                    {
                        if (MainAppInfo.RemainDays <= 0)
                        {
                            SaveTrialData(true);
                        }

                        fp.SendLogToServer();
                        return false;
                    }

                    if (success)
                    {
                        MainAppInfo.LastServerConnectionDate = DateTime.Now;
                        MainAppInfo.RemainTrialDaysOffline = countTrialOfflineDays;
                    }
                }

                // Reloads the file and dongle state. countRun follows needCheckCodeOnServer, so a
                // run is counted only when a server check was requested.
                VerifyTrialData(true, needCheckCodeOnServer, countTrialDays);

                // A stored trial code that differs from the caller's restarts the trial. With a
                // working-mode code, WaVrr.kax overwrites the trial parameters through its out
                // values. Otherwise the server is asked whether the code was extended: a refusal
                // ends the call, and a new code is adopted together with its recomputed
                // parameters.
                if (MainAppInfo.TrialCode != trialCode)
                {
                    if(usedWorkingmodeTrialcode)
                    {
                        int runNumber = 0;
                        WaVrr.kax(trialCode, 200604, out countTrialDays, out runNumber, out expirationDay, out offlineTrial, out countTrialOfflineDays);
                    }
                    else if (!RecentlyReceivedMainCode)
                    {
                        bool needUpdateTrial = false;
                        bool isWorkingModeTrialCode = false;
                        String resultTrialCode = trialCode;

                        //check if trial code was extended
                        if (!CheckTrialCodeOnServer(acode, ref resultTrialCode, out errorMessage, out isWorkingModeTrialCode, out needUpdateTrial, out bool _))
                        {
                            fp.Report(fp.jyy + " " + trialCode);
                            return false;
                        }
                        else if (resultTrialCode != trialCode)
                        {
                            trialCode = resultTrialCode;

                            //update params due to new trial code

                            int theRunNumber = 0;
                            WaVrr.kax(trialCode, 200604, out countTrialDays, out theRunNumber, out expirationDay, out offlineTrial, out countTrialOfflineDays);
                        }
                    }
                    // Restarts with whichever parameters the branch above left in place.
                    MainAppInfo.Start(countTrialDays, expirationDay, trialCode, offlineTrial, countTrialOfflineDays);
                    fp.ClearLogSapareteThread();
                }

                // All four checks run even after one fails, so each failing one reaches its own
                // fp.Report call. The last compares the file's and the database's day counts:
                // RemainDays 10 against DatabaseRemainDays 8 differs by 2 and fails, while 10
                // against 9 passes.
                bool result = true;

                if (MainAppInfo.RemainDays <= 0 || MainAppInfo.ExpiarationDay < DateTime.Now)
                {
                    fp.Report(fp.jyz);
                    result = false;
                }

                if (MainAppInfo.DongleRemainDays <= 0)
                {
                    fp.Report(fp.jza);
                    result = false;
                }

                if (MainAppInfo.DatabaseRemainDays <= 0)
                {
                    fp.Report(fp.jzb);
                    result = false;
                }

                if (Math.Abs(MainAppInfo.RemainDays - MainAppInfo.DatabaseRemainDays) > 1)
                {
                    result = false;
                    fp.Report(fp.jzc);
                }

               
                // A failed dongle read or write refuses immediately, without saving. Otherwise a
                // failed check gets one more server query, and on success the trial restarts with
                // parameters recomputed from the returned code.
                if (!MainAppInfo.DongleReadWriteStatus)
                {
                    fp.Report(fp.jzd);
                    return false;
                }
                else
                {
                    if (!result)
                    {
                        bool needUpdateTrial = false;
                        bool isWorkingModeTrialCode = false;
                        String resultTrialCode = trialCode;
                        if (CheckTrialCodeOnServer(acode, ref resultTrialCode, out errorMessage, out isWorkingModeTrialCode, out needUpdateTrial, out bool _))
                        {
                            trialCode = resultTrialCode;


                            int theRunNumber = 0;
                            WaVrr.kax(trialCode, 200604, out countTrialDays, out theRunNumber, out expirationDay, out offlineTrial, out countTrialOfflineDays);

                            // DongleRunNumber is copied around Start so that the run count read
                            // from the dongle is kept after the restart.
                            ushort dongleRunNumber = MainAppInfo.DongleRunNumber;
                            MainAppInfo.Start(countTrialDays, expirationDay, trialCode, offlineTrial, countTrialOfflineDays);
                            MainAppInfo.DongleRunNumber = dongleRunNumber;
                            result = true;
                        }
                    }
                }


                // A refused run is saved in its reset state, so the next launch starts from that
                // state.
                if (!result)
                {
                    MainAppInfo.Reset();
                }

                SaveTrialData(true);
                return result;
            }
            catch (Exception e)
            {
                ErrorManager.Report("TrialCode::AllowRunMainApplication", e.Message);
                return false;
            }
        }



        /// <summary>
        /// Interprets the string returned by the CanRunTrialApplication operation. changeCode stays
        /// true only when every character of acode occurs somewhere in the reply and the part
        /// before the first '*' has at most 20 characters; an empty acode leaves it true. A null,
        /// non-string or empty reply returns false.
        /// </summary>
        private bool CheckTrialCodeOnServer(String acode, ref String trialCode, out String errorMessage, out Boolean workModeTrialCode, out Boolean needUpdateTrial, out Boolean needUpdateMode)
        {
            errorMessage = String.Empty;
            needUpdateMode = false;
            workModeTrialCode = false;
            needUpdateTrial = false;
            int MAX_SERVER_CODE_LENGTH = 20;
            var worker = OperationManager.Execute("void CanRunTrialApplication(string)", trialCode);
            if (worker == null)
            {
                return false;
            }
            var s = worker as String;
            if (String.IsNullOrEmpty(s))
            {
                return false;
            }
            bool changeCode = true;
            foreach (var v in acode)
            {
                if (!s.Contains(v))
                {
                    changeCode = false;
                }
            }
            if (s.Split('*')[0].Length > MAX_SERVER_CODE_LENGTH)
            {
                changeCode = false;
            }
            // An ERROR reply returns false, with the text after the first '*' as the message.
            if (s.StartsWith("ERROR"))
            {
                errorMessage = s.Split('*')[1];
                return false;
            }

            // With changeCode, a CHANGE-CODE suffix sets needUpdateMode and succeeds only if the
            // reply without the marker is under 20 characters. Without changeCode, a
            // CHANGE-TRIAL-CODE suffix replaces trialCode with the part before the first '*' and
            // succeeds; any other reply fails. With changeCode and no marker, the whole reply must
            // be at most 20 characters. For example, the reply "ABC*CHANGE-TRIAL-CODE" with acode
            // "XY" sets trialCode to "ABC" and needUpdateTrial, and returns true.
            if (changeCode && s.EndsWith("CHANGE-CODE"))
            {
                needUpdateMode = true;
                return s.Replace("CHANGE-CODE", "").Length < MAX_SERVER_CODE_LENGTH;
            }
            else if (!changeCode && s.EndsWith("CHANGE-TRIAL-CODE"))
            {
                trialCode = s.Split('*')[0];
                needUpdateTrial = true;
            }
            else if (!changeCode)
            {
                needUpdateMode = false;
                return false;
            }
            if (changeCode && s.Length > MAX_SERVER_CODE_LENGTH)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Works only with the trial file: SaveTrialData(false) and VerifyTrialData(false, ...)
        /// leave the dongle alone and count no run. A missing file creates and starts this add-on's
        /// record. Before that, if WaVrr.IsCodeTrial accepts the stored activation code,
        /// MainAppInfo is reset to that code.
        /// </summary>
        public bool AllowRunAddon(String addonName, int daysToEnd, String code, DateTime expirationDay, int dongleID)
        {
            try
            {
                TrialInfo theAddOnTrialInfo = GetAddOnTrialInfo(addonName, daysToEnd, code, expirationDay, false);


                FileInfo sile = new FileInfo(TrialManager.TrialFilePath);
                if (!sile.Exists)
                {

                    if (WaVrr.IsCodeTrial(PritezaSettings.ActivationCode))
                    {
                        MainAppInfo.Reset();
                        MainAppInfo.TrialCode = PritezaSettings.ActivationCode;
                        PritezaSettings.ActivationCode = String.Empty;
                        fp.AllowReportToServer = true;
                        fp.SaveToFile = true;
                        fp.Report(fp.jyr);
                    }

                    theAddOnTrialInfo = GetAddOnTrialInfo(addonName, daysToEnd, code, expirationDay, true);
                    theAddOnTrialInfo.Start(daysToEnd, expirationDay, code, true, daysToEnd);
                    SaveTrialData(false);
                }

                VerifyTrialData(false, false, daysToEnd);

                // Fetched again because ReadTrialFile refills AddonsInfo with new objects, so the
                // reference taken before VerifyTrialData no longer belongs to the list.
                theAddOnTrialInfo = GetAddOnTrialInfo(addonName, daysToEnd, code, expirationDay, false);
                if (theAddOnTrialInfo == null)
                {
                    theAddOnTrialInfo = GetAddOnTrialInfo(addonName, daysToEnd, code, expirationDay, true);
                    SaveTrialData(false);
                    VerifyTrialData(false, false, daysToEnd);
                }

                // A different code restarts this add-on's trial with the caller's values.
                if (theAddOnTrialInfo.TrialCode != code)
                {
                    theAddOnTrialInfo.Start(daysToEnd, expirationDay, code, true, daysToEnd);
                }


                bool result = true;

                // An expired add-on is reset and saved in that state, and the run is refused.
                if (theAddOnTrialInfo.RemainDays <= 0 || theAddOnTrialInfo.ExpiarationDay < DateTime.Now)
                {
                    result = false;
                    theAddOnTrialInfo.Reset();
                }

                SaveTrialData(false);

                return result;
            }
            catch (Exception e)
            {
                ErrorManager.Report("TrialCode::AllowRunAddon", e);
                return false;
            }
        }

        /// <summary>
        /// Names match regardless of case, and a null or empty name throws. With needCreate false,
        /// an unknown add-on gives null. Otherwise a record built from daysToEnd, trialCode and
        /// expDate is added to AddonsInfo, so the next save persists it.
        /// </summary>
        internal TrialInfo GetAddOnTrialInfo(String addonName, int daysToEnd, String trialCode, DateTime expDate, bool needCreate)
        {
            if (String.IsNullOrEmpty(addonName))
            {
                throw new ArgumentNullException("addonName");
            }

            foreach (TrialInfo info in AddonsInfo)
            {
                if (String.Compare(addonName, info.Name, true) == 0)
                {
                    return info;
                }
            }

            if (!needCreate)
            {
                return null;
            }

            String editionVersion = EditionManager.CurrentEdtion?.Version;
            if (String.IsNullOrEmpty(editionVersion))
            {
                editionVersion = ProductVersionInfo.ProductVersion;
            }

            TrialInfo trialInfo = new TrialInfo(addonName, 0, daysToEnd, false, editionVersion, false);
            trialInfo.ExpiarationDay = expDate;
            trialInfo.TrialCode = trialCode;
            AddonsInfo.Add(trialInfo);
            return trialInfo;
        }

        /// <summary>
        /// Reads the file first, then the dongle, because ReadDongleData compares against the
        /// RemainDays that ReadTrialFile has just aged.
        /// </summary>
        private void VerifyTrialData(bool mainApp, bool countRun, int trialDays)
        {
            ReadTrialFile(mainApp, countRun);
            ReadDongleData(mainApp, countRun, trialDays);
        }

        /// <summary>
        /// Writes the dongle only for the main application; add-on state lives only in the file.
        /// </summary>
        private void SaveTrialData(bool mainApp)
        {
            WriteTrialFile(mainApp);
            if (mainApp)
            {
                SentinelDongleData.WriteData((ushort)MainAppInfo.DongleRemainDays, MainAppInfo.ExpiarationDay, MainAppInfo.DongleRunNumber);
            }
        }

        /// <summary>
        /// Every save rewrites the whole list with MainAppInfo first. Creation time, last-write
        /// time and every add-on UpdateDate are set to the same instant, because ReadTrialFile
        /// resets records when they differ. The main UpdateDate moves only on a main-application
        /// save, so aging from it counts each day once.
        /// </summary>
        private void WriteTrialFile(bool mainApp)
        {
            DateTime now = DateTime.Now;
            List<TrialInfo> list = new List<TrialInfo>();

            if (mainApp)
            {
                MainAppInfo.UpdateDate = now;
            }
            list.Add(MainAppInfo);
            foreach (TrialInfo info in AddonsInfo)
            {
                info.UpdateDate = now;
            }
            list.AddRange(AddonsInfo);

            TrialFile.WriteFile(TrialManager.TrialFilePath, list);
            File.SetCreationTime(TrialManager.TrialFilePath, now);
            File.SetLastWriteTime(TrialManager.TrialFilePath, now);
            File.SetAttributes(TrialManager.TrialFilePath, FileAttributes.Hidden);
        }

        /// <summary>
        /// Stores the trial list in the tile database under this machine's WaVrr.GetHardwareID()
        /// value. Only that entry is replaced and other machines' entries are kept; absent or
        /// unreadable data starts a new dictionary. MainAppInfo.UpdateDate is not changed here.
        /// </summary>
        private void WriteTrialDatabase(bool mainApp)
        {
            DateTime now = DateTime.Now;
            List<TrialInfo> infos = new List<TrialInfo>();
            foreach (TrialInfo info in AddonsInfo)
            {
                info.UpdateDate = now;
            }
            infos.Add(MainAppInfo);
            infos.AddRange(AddonsInfo);

            byte[] data = TileDBManager.GetSystemData();
            Dictionary<String, List<TrialInfo>> lists = new Dictionary<string, List<TrialInfo>>();

            String compID = WaVrr.GetHardwareID();

            if (data == null)
            {
                lists.Add(compID, infos);
            }
            else
            {
                lists = DeserializeTrialInfo(data);
                if (lists != null && lists.ContainsKey(compID))
                {
                    lists[compID] = infos;
                }
                else
                {
                    if (lists == null)
                    {
                        lists = new Dictionary<String, List<TrialInfo>>();
                    }
                    lists.Add(compID, infos);
                }
            }

            TileDBManager.UpdateSystemData(SerializeTrialInfo(lists));
        }


        /// <summary>
        /// Returns null instead of throwing when the bytes are not a serialized dictionary of this
        /// shape.
        /// </summary>
        public static Dictionary<String, List<TrialInfo>> DeserializeTrialInfo(byte[] data)
        {
            Dictionary<String, List<TrialInfo>> a = null;
            try
            {
                MemoryStream stream = new MemoryStream(data);
                BinaryFormatter binaryFormatter = new BinaryFormatter
                {
                    Binder = new DocumentSerializationBinder()
                };
                a = (Dictionary<String, List<TrialInfo>>)binaryFormatter.Deserialize(stream);
            }
            catch (Exception)
            {
            }
            return a;
        }

        public static byte[] SerializeTrialInfo(Dictionary<String, List<TrialInfo>> trialInfos)
        {
            byte[] a = null;
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, trialInfos);
                a = stream.ToArray();
            }
            return a;
        }

        /// <summary>
        /// Reads back what WriteTrialDatabase stores. Null data, or no entry for this hardware ID,
        /// resets every record, while an empty array leaves everything unchanged. Stored day counts
        /// are aged by the days since the stored UpdateDate: 20 days stored and updated 3 days ago
        /// gives 17.
        /// </summary>
        private void ReadTrialDatabase(bool mainApp)
        {
            byte[] data = TileDBManager.GetSystemData();

            if (data == null)
            {
                MainAppInfo.Reset();
                foreach (TrialInfo info in AddonsInfo)
                {
                    info.Reset();
                }
                fp.Report(fp.jyu);
                return;
            }

            if (data.Length == 0)
            {
                return;
            }

            Dictionary<String, List<TrialInfo>> lists = DeserializeTrialInfo(data);
            String compID = WaVrr.GetHardwareID();

            if (lists == null || !lists.ContainsKey(compID))
            {
                MainAppInfo.Reset();
                foreach (TrialInfo info in AddonsInfo)
                {
                    info.Reset();
                }
                fp.Report(fp.fQJ2sZfQJ2sZ);
                return;
            }

            List<TrialInfo> infos = lists[compID];

            TrialInfo applInfo = FindMainAppInfo(infos);

            if (mainApp && applInfo != null)
            {
                // Removed so that the add-on lookup below cannot match the main record. A
                // differing trial code, or a different day of the month in the expiration date,
                // resets MainAppInfo.
                infos.Remove(applInfo);
                long theDayPassed = Math.Abs((long)(DateTime.Now.Date - applInfo.UpdateDate.Date).TotalDays);
                MainAppInfo.DatabaseRemainDays = applInfo.DatabaseRemainDays - Convert.ToInt32(theDayPassed);

                if (MainAppInfo.TrialCode != applInfo.TrialCode)
                {
                    fp.Report(fp.jyv);
                    MainAppInfo.Reset();
                }

                if (MainAppInfo.ExpiarationDay.Day != applInfo.ExpiarationDay.Day)
                {
                    fp.Report(fp.jyw);
                    MainAppInfo.Reset();
                }
            }

            // Each add-on is first aged from its own UpdateDate, then overwritten from the stored
            // record with the same name when there is one; a differing trial code resets it.
            foreach (TrialInfo info in AddonsInfo)
            {
                long theDayPassed2 = Math.Abs((long)(DateTime.Now.Date - info.UpdateDate.Date).TotalDays);
                info.DatabaseRemainDays = info.DatabaseRemainDays - Convert.ToInt32(theDayPassed2);
                if (infos.Count > 0)
                {
                    TrialInfo trialInfo = infos.FirstOrDefault(x => x.Name == info.Name);
                    if (trialInfo != null)
                    {
                        info.DatabaseRemainDays = trialInfo.DatabaseRemainDays - Convert.ToInt32(theDayPassed2);
                        if (info.TrialCode != trialInfo.TrialCode)
                        {
                            info.Reset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the main application has dongle data, and a status of 0 or less counts as a good
        /// read. days is the whole number of days from today to the dongle's expiration date.
        /// </summary>
        private void ReadDongleData(bool mainApp, bool countRun, int trialDays)
        {
            if (mainApp)
            {
                ushort remainDays;
                DateTime expirationDays;
                ushort runNumber = 0;
                int status = SentinelDongleData.ReadData(out remainDays, out expirationDays, out runNumber);
                MainAppInfo.DongleReadWriteStatus = status <= 0;
                long days = (long)(expirationDays - DateTime.Now.Date).TotalDays;

                // The dongle count is clamped to days when above it, and to RemainDays when above
                // that. A gap of 5 or more from days zeroes it; otherwise DongleRemainDays keeps
                // its earlier value. With days 30: a dongle count of 40 gives 30, and 20 with
                // RemainDays 25 gives 0.
                if (((long)remainDays) > days)
                {
                    MainAppInfo.DongleRemainDays = (int)days;
                }
                else if (remainDays > MainAppInfo.RemainDays)
                {
                    MainAppInfo.DongleRemainDays = MainAppInfo.RemainDays;
                }
                else if (Math.Abs(remainDays - days) >= 5)
                {
                    MainAppInfo.DongleRemainDays = 0;
                }

                MainAppInfo.DongleRunNumber = runNumber;
                if (countRun)
                {
                    MainAppInfo.DongleRunNumber++;
                }
                if (MainAppInfo.DongleRemainDays <= 0)
                {
                    MainAppInfo.Reset();
                    fp.Report(fp.jze);
                }
                // More than 60 counted runs while the dongle still shows the full trial length
                // (within one day) resets the trial, for example 61 runs with trialDays 30 and 29
                // remaining. An expiration date already passed resets it too.
                if (MainAppInfo.DongleRunNumber > 60 && Math.Abs(trialDays - MainAppInfo.DongleRemainDays) <= 1)
                {
                    MainAppInfo.Reset();
                    fp.Report(fp.jzf);
                }

                if (expirationDays < DateTime.Now)
                {
                    MainAppInfo.Reset();
                    fp.Report(fp.UA2r4ZUA2r4Z);
                }
            }
        }

        /// <summary>
        /// Replaces MainAppInfo and AddonsInfo with the file's contents, then ages them. The
        /// timestamps are read before the file is opened. An unreadable file resets MainAppInfo on
        /// a main-application call; on an add-on call MainAppInfo is kept and AddonsInfo ends up
        /// empty.
        /// </summary>
        private void ReadTrialFile(bool mainApp, bool countRun)
        {
            if (!File.Exists(TrialManager.TrialFilePath))
            {
                fp.Report(fp.jys);
                MainAppInfo.Reset();
                foreach (TrialInfo info in AddonsInfo)
                {
                    info.Reset();
                }
                return;
            }

            DateTime creationTime = File.GetCreationTime(TrialManager.TrialFilePath);
            DateTime lastWriteTime = File.GetLastWriteTime(TrialManager.TrialFilePath);
            List<TrialInfo> infos = TrialFile.ReadFile(TrialManager.TrialFilePath);
            if (infos == null && mainApp)
            {
                MainAppInfo.Reset();
                fp.Report(fp.GwWzXZGwWzXZ);
                return;
            }
            if (infos != null)
            {
                // Becomes null when the file holds no main-application record.
                MainAppInfo = FindMainAppInfo(infos);
            }
            if (MainAppInfo != null)
            {
                infos?.Remove(MainAppInfo);
            }

            AddonsInfo.Clear();
            if (infos != null)
            {
                AddonsInfo.AddRange(infos);
            }


            if (mainApp && MainAppInfo != null)
            {
                // Aging is relative to UpdateDate, which every main save moves to today:
                // RemainDays 14, last saved 3 days ago, becomes 11. Math.Abs makes a clock set
                // back also count as days passed. The offline allowance is aged the same way
                // unless the last server contact was today.
                long theDayPassed = Math.Abs((long)(DateTime.Now.Date - MainAppInfo.UpdateDate.Date).TotalDays);
                MainAppInfo.RemainDays = MainAppInfo.RemainDays - Convert.ToInt32(theDayPassed);

                if (Math.Abs((long)(DateTime.Now.Date - MainAppInfo.LastServerConnectionDate.Date).TotalDays) > 0L)
                {
                    long theDayPassed2 = Math.Abs((long)(DateTime.Now.Date - MainAppInfo.UpdateDate.Date).TotalDays);
                    MainAppInfo.RemainTrialDaysOffline = MainAppInfo.RemainTrialDaysOffline - Convert.ToInt32(theDayPassed2);
                }

                if (countRun)
                {
                    MainAppInfo.RunNumber++;
                }
                if (MainAppInfo.RemainDays <= 0)
                {
                    MainAppInfo.Reset();
                    fp.Report(fp.jyt);
                }
                // WriteTrialFile sets both times to the same instant, so any later change to the
                // file's timestamps resets the main trial.
                if (creationTime != lastWriteTime)
                {
                    MainAppInfo.Reset();
                    fp.Report(fp.wu5dFwu5dF);
                }
            }

            foreach (TrialInfo info2 in AddonsInfo)
            {
                long theDayPassed2 = Math.Abs((long)(DateTime.Now.Date - info2.UpdateDate.Date).TotalDays);
                info2.RemainDays = info2.RemainDays - Convert.ToInt32(theDayPassed2);
                if (info2.RemainDays <= 0)
                {
                    info2.Reset();
                }
                // Each add-on must carry an UpdateDate equal to the file's creation time, which
                // WriteTrialFile gives it on every save.
                if (creationTime != info2.UpdateDate)
                {
                    info2.Reset();
                }
            }
        }

        /// <summary>
        /// Returns the first record flagged MainApp, or null if there is none.
        /// </summary>
        private TrialInfo FindMainAppInfo(List<TrialInfo> infos)
        {
            foreach (TrialInfo info in infos)
            {
                if (info.MainApp)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the whole System event log and returns true at the first entry written after
        /// 23:59:59 on the expiration date, for example an entry at 00:00:10 the next day.
        /// </summary>
        public static bool DetectClockManipulation(DateTime licenseExpirationDate)
        {
            DateTime expDay = new DateTime(licenseExpirationDate.Year, licenseExpirationDate.Month, licenseExpirationDate.Day, 23, 59, 59);
            EventLog log = new EventLog("system");

            foreach (EventLogEntry entry in log.Entries)
            {
                if (entry.TimeWritten > expDay)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Queries WMI Win32_ComputerSystem. Returns true when the lower-cased Manufacturer
        /// contains one of the listed names, or when Model contains "microsoft corporation" or
        /// "vmware"; in both cases vmname receives the manufacturer. Any exception, including a
        /// null Manufacturer, yields false.
        /// </summary>
        public static bool IsVirtualMachine(out string vmname)
        {
            vmname = string.Empty;
            try
            {
                using (ManagementObjectSearcher Searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
                {
                    foreach (ManagementObject queryObj in Searcher.Get())
                    {
                        var manufacturer = queryObj["Manufacturer"].ToString().ToLower();
                        if (manufacturer.Contains("microsoft corporation") || manufacturer.Contains("vmware")
                            || manufacturer.Contains("windows virtual pc") || manufacturer.Contains("parallels") || manufacturer.Contains("virtualbox")
                            || manufacturer.Contains("hyper-v"))
                        {
                            vmname = manufacturer;
                            return true;
                        }
                        if (queryObj["Model"] != null)
                        {
                            var model = queryObj["Model"].ToString().ToLower();
                            if (model.Contains("microsoft corporation") || model.Contains("vmware")
                            || manufacturer.Contains("windows virtual pc") || manufacturer.Contains("parallels") || manufacturer.Contains("virtualbox")
                            || manufacturer.Contains("hyper-v"))
                            {
                                vmname = manufacturer;
                                return true;
                            }
                        }

                    }
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
