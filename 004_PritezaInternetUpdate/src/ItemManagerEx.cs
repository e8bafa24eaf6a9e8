/*
 * Thin static layer over PritezaUpdateProtocol for the update wizard. It fetches the updates
 * available for the given versions, wraps them as local items and merges them with items already
 * stored. It also authenticates the customer and reports the start and end of each download to the
 * server. GetCustomerInfo gathers the identity and system data used for authentication, and
 * GetVersionInfo supplies the product version. The reporting calls catch and log their own errors,
 * so a server problem never stops downloading.
 */
using System;
using System.Collections.Generic;

using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Coding;

namespace Priteza.InternetUpdate
{
	public class ItemManagerEx : ItemProcessor.ItemManager
	{
        #region contructor
        /// <summary>
        /// Protected, so the class is used through its static members or through subclasses.
        /// </summary>
        protected ItemManagerEx()
        {
        }
        #endregion

        #region public

        public static List<ItemProcessor.LocalUpdateItem> LoadAvailableItems(List<VersionInfo> versions, bool demoMode)
        {
            List<UpdateItem> items = LoadAvailableItemsInternal(versions, demoMode);

            List<ItemProcessor.LocalUpdateItem> retVal = new List<ItemProcessor.LocalUpdateItem>();

            foreach (UpdateItem item in items) 
            {
                // Each server item is wrapped one to one, keeping the server's order.
                retVal.Add(new ItemProcessor.LocalUpdateItem(item));
            }

            return retVal;
        }

		private static List<UpdateItem> LoadAvailableItemsInternal(List<VersionInfo> versions, bool demoMode)
		{			
            return PritezaUpdateProtocol.Instance.GetUpdateItems(versions, demoMode);
		}

		public static AuthenticationError Authentication(CustomerInfo customerInfo, VersionInfo versionInfo)
		{
            return PritezaUpdateProtocol.Instance.SimpleAuthentication(customerInfo, versionInfo);
		}

		public static List<ItemProcessor.LocalUpdateItem> LoadAllItems(List<VersionInfo> versions, bool demoMode)
		{
			List<ItemProcessor.LocalUpdateItem> availableItems = LoadAvailableItems(versions, demoMode);
			List<ItemProcessor.LocalUpdateItem> localItems = LoadLocalItems();
			// Server items come first and stored items second; the base class CombineItems merges
			// the two lists.
			return CombineItems(availableItems, localItems);
		}

        public static void ReportToServer_BeginItemDownload(ItemProcessor.LocalUpdateItem item)
        {
            try
            {
                // Sends the item's ID with the action type; any exception is logged and dropped.
                PritezaUpdateProtocol.Instance.ReportUserActions(ActionType.BeginDownload, item.ID);
            }
            catch(Exception e)
            {
                ErrorManager.Report("ItemManagerEx::ReportToServer_BeginItemDownload", e);
            }

        }
        public static void ReportToServer_EndItemDownload(ItemProcessor.LocalUpdateItem item)
        {
            try
            {
                PritezaUpdateProtocol.Instance.ReportUserActions(ActionType.EndDownload, item.ID);
            }
            catch(Exception e)
            {
                ErrorManager.Report("ItemManagerEx::ReportToServer_EndItemDownload", e);
            }
        }
        #endregion

        #region customer info as hardware id + mac + ... + 
        /// <summary>
        ///  return structure with info abut customer - GetHardwareID + (mac, ...)
        /// </summary>
        public static CustomerInfo GetCustomerInfo()
        {
            // Customer ID, name, company, email and language come from the current user settings,
            // and the hardware ID comes from StringCoderHelper.
            String customer_ID = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;

            String id = StringCoderHelper.GetHardwareID();

            String name = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentName;
            String company = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
            // The dongle value is the serial number and the developer ID joined by "#".
            String dongle = Priteza.Framework.Dongle.DongleInfo.ReadSerialNumber().ToString() + "#" + Priteza.Framework.Dongle.DongleInfo.ReadDeveloperID();
            String email = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            String language = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
            // The OS version string gains " (x64)" on a 64-bit system and, when a virtual machine
            // is detected, its name; for example, "... (x64)  VirtualMachine - name".
            String systemVersion = Environment.OSVersion.VersionString;
            bool is64bit = Environment.Is64BitOperatingSystem;
            if (is64bit)
                systemVersion += " (x64)";

            String virtualMachine = string.Empty;
            if (StringCoderHelper.IsVirtualMachine(out virtualMachine))
                systemVersion += "  VirtualMachine - " + virtualMachine;

            string country = System.Globalization.RegionInfo.CurrentRegion.Name;
            string domainUser = Environment.UserDomainName + @"\" + Environment.UserName;
            string machine = Environment.MachineName;
            

            // The current application session ID is included along with the gathered values.
            CustomerInfo customerInfo = new CustomerInfo(customer_ID, id, "", name, company, email, language, country, dongle, systemVersion, Priteza.Framework.Util.ApplicationSession.SessionID, false, false, false);

			customerInfo.IsVersionFile();

			return customerInfo;
        }
        #endregion

        #region version info 
        /// <summary>
        /// return structure with info about priteza (product, version)
        /// </summary>
        public static VersionInfo GetVersionInfo()
        { 
            // Delegates to VersionManager, which FinishPage also uses to build the installer's
            // version argument.
            return VersionManager.GetPritezaVersionInfo();
        }
        #endregion
    }
}
