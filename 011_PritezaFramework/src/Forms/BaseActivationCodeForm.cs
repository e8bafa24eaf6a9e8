/*
 * Abstract base for activation-code dialogs. Derived forms supply customer, company, hardware ID
 * and the list-refresh operations, while the base offers helpers that hand code checks and the
 * hardware-ID lookup to LicenseCore.Coder. GetSoftwareItem and GetAddOnItems build ProgramItem
 * rows from the current user settings: one for the main program under ID 200604u and one for each
 * add-on that is not hidden. GetExpireTxt turns one of these rows into remaining-days text by
 * asking TrialManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Coding;
using Priteza.Framework.AddOn;
using aq;

namespace Priteza.Framework.Forms
{
    public abstract class BaseActivationCodeForm : Form
    {
        /// <summary>
        /// Derived forms provide these values and the refill and select operations; the base never
        /// calls them, so their meaning comes from each subclass.
        /// </summary>
        public abstract string CustomerID { get; }
        public abstract string Company { get; }
        public abstract string CustomerName { get; }
        public abstract string HID { get; }
        public abstract bool WasShowed { get; }
        public abstract void Refill();
        public abstract void RefillServerItems();
        public abstract void SelectByID(UInt32 id);

        protected bool IsActivationCodeOK(string myCode)
        {
            return LicenseCore.Coder.CheckActivationCode(myCode, false);
        }
        protected bool IsCodeTrial(string myCode)
        {
            return LicenseCore.Coder.IsCodeTrial(myCode);
        }
        protected bool IsAddOnActivationCodeValid(AddOnInfo addOn)
        {
            return LicenseCore.Coder.CheckActivationCode(addOn);
        }
        protected string GetHardwareID()
        {
            return LicenseCore.Coder.GetHardwareID2();
        }

        /// <summary>
        /// ID 200604u marks the main-program row built by GetSoftwareItem, and any other ID is
        /// looked up as an add-on. For the main program, days are read only when the stored code
        /// passes IsActivationCodeOK and TrialManager has MainAppInfo; otherwise days stay 0 and
        /// the expired text is returned.
        /// </summary>
        protected string GetExpireTxt(ProgramItem item)
        {
            int nRemainDays = 0;
            if (item.ID == 200604u)
            {
                if (IsActivationCodeOK(item.ActivationCode))
                    if (TrialManager.Instance.MainAppInfo != null)
                    {
                        nRemainDays = TrialManager.Instance.MainAppInfo.RemainDays;
                        var nRunNumber = TrialManager.Instance.MainAppInfo.RunNumber;
                    }
            }
            else
            {
                var addOn = AddOnsManager.AddOns[item.ID];
                if (addOn != null)
                {
                    Int32 type = 0;
                    DateTime expirationDate = new DateTime();
                    int maxRunCount = 0;

                    // The code is decoded against the add-on's ID into a type and an expiration
                    // date. These are passed to AllowRunAddon and then to GetAddOnTrialInfo, in
                    // that order. When the add-on lookup or the trial info is null, days stay 0.
                    LicenseCore.Coder.DecodeCode(item.ActivationCode, addOn.ID, ref type, ref expirationDate);
                    TrialManager.Instance.AllowRunAddon(addOn.Name, type, item.ActivationCode, expirationDate, maxRunCount);
                    TrialInfo addonTrialInfo = TrialManager.Instance.GetAddOnTrialInfo(addOn.Name, type, item.ActivationCode, expirationDate, false);
                    if (addonTrialInfo != null)
                    {
                        nRemainDays = addonTrialInfo.RemainDays;
                        var nRunNumber = addonTrialInfo.RunNumber;
                    }
                }
            }
            // Negative remaining days are clamped to zero. For example, RemainDays 5 gives the
            // expires text formatted with 5, while -3 becomes 0 and, like 0 itself, yields
            // SOFTWARE_TRIAL_EXPIRED.
            if (nRemainDays < 0)
                nRemainDays = 0;                            
            string strExpired = string.Format(FrameworkStrings.SOFTWARE_TRIAL_EXPIRES, nRemainDays);
            if (nRemainDays <= 0)
                strExpired = FrameworkStrings.SOFTWARE_TRIAL_EXPIRED;
            return strExpired;
        }
        protected ProgramItem GetSoftwareItem()
        {
            string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
            string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
            string customerNumber = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            string ver = GetVersion();
            ProgramItem item = new ProgramItem(200604u, ver, Get.PritezaSettings.ActivationCode, name, company, customerNumber);
            return item;
        }
        protected List<ProgramItem> GetAddOnItems()
        {
            List<ProgramItem> items = new List<ProgramItem>();
            string name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
            string company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
            string customerNumber = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            string email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            var addons = AddOnsManager.AddOns.ToList();
            // Orders add-ons by ascending key but forces key 10000026 to the end, so keys 5,
            // 10000026, 3 become 3, 5, 10000026.
            addons.Sort((a, b) =>
                        {
                            if (a.Key == 10000026)
                                return 1;
                            if (b.Key == 10000026)
                                return -1;
                            return a.Key.CompareTo(b.Key);
                        }
                );
            foreach (var pair in addons)
            {
                var addon = pair.Value;
                // Hidden add-ons get no row at all.
                if (addon.IsHidden)
                    continue;
                ProgramItem addOnItem = new ProgramItem(addon.ID, addon.Name, addon.ActivationCode, name, company, customerNumber);
                items.Add(addOnItem);
            }
            return items;
        }
        static protected string GetVersion()
        {
            return Get.EditionManager.CurrentEdtion.Version;
        }

    }
}
