/*
 * Keeps one process-wide registry of add-on descriptors keyed by ID and answers licensing
 * questions about them. Add-ons are registered first through AppendAddon. After that, each query
 * looks the ID up and, if found, passes the descriptor or its code to LicenseCore.Coder, which
 * validates the activation code or detects a trial code. CheckBundle reads stored codes from an
 * encrypted file under the settings path and clears an add-on's code unless one of those codes
 * validates. The module helpers combine the registration and validation checks so that an
 * exception becomes false or zero.
 */
namespace Priteza.Framework.AddOn
{
    using Coding;
    using Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;

    public sealed class AddOnsManager
    {
        /// <summary>
        /// Single shared registry. The public AddOns property returns this same instance, so
        /// callers can read or change it directly.
        /// </summary>
        private static readonly Dictionary<uint, AddOnInfo> addOns = new Dictionary<uint, AddOnInfo>();

        public static Dictionary<uint, AddOnInfo> AddOns
        {
            get
            {
                return addOns;
            }
        }

        /// <summary>
        /// File name, under PritezaSettings.PritezaPath, from which CheckBundle reads the stored
        /// activation codes.
        /// </summary>
        private const string AddOnFileName = "addonData.act";

        public const uint MainAppID = 200604;

        public const uint ModuleLiveID = 10000012;

        public const uint ModulePhototuningID = 10000025;

        public const uint ModuleBathroomConfiguratorID = 10000026;

        public const uint ModuleKitchenID = 10000027;

        public const uint ModuleViMotionID = 10000028;

        /// <summary>
        /// Registers an add-on only once; a second descriptor with the same ID throws
        /// InvalidOperationException and does not replace the first. Because ID is unsigned, the
        /// check below rejects only zero.
        /// </summary>
        public static void AppendAddon(AddOnInfo info)
        {
            // AddOn ID cannot be less that zero otherwise IsAllowed() will always return TRUE
            // this is done for security reasons
            if (info.ID <= 0)            
                throw new ArgumentOutOfRangeException("info");

            if (AddOns.ContainsKey(info.ID))            
                throw new InvalidOperationException("Add-on with this ID was added already !");
            
            AddOns.Add(info.ID, info);
        }

        /// <summary>
        /// The candidate code is stored on the registered add-on before it is validated. It
        /// therefore stays on the descriptor, and OnChangeActivationCode fires, even when the check
        /// fails. An unknown ID returns false without changing anything.
        /// </summary>
        public static bool IsCorrectCode(uint addonID, string activationCode)
        {
            if (!AddOns.ContainsKey(addonID))            
                return false;            

            AddOnInfo addon = AddOns[addonID];
            addon.ActivationCode = activationCode;
            return LicenseCore.Coder.CheckActivationCode(addon);
        }

        /// <summary>
        /// Validates whatever code the add-on currently holds. An unregistered ID gives false, not
        /// an exception.
        /// </summary>
        public static bool IsAllowed(uint id)
        {
            if (!AddOns.ContainsKey(id))            
                return false;            

            AddOnInfo info = AddOns[id];
            // A null entry can only reach this point if it was put straight into the public AddOns
            // dictionary, because AppendAddon dereferences info.
            if (info == null)  
                throw new AddOnNotFoundException(id, "Add-on info was not found");

            return LicenseCore.Coder.CheckActivationCode(info);
        }

        /// <summary>
        /// The coder receives only the code string, so this reports whether the code is a trial
        /// code without validating it against this add-on.
        /// </summary>
        public static bool IsTrial(uint id)
        {
            if (!AddOns.ContainsKey(id))
                return false;

            return LicenseCore.Coder.IsCodeTrial(AddOns[id].ActivationCode);
        }

        public static bool IsAddonRegistered(uint id)
        {
            return AddOns.ContainsKey(id);
        }

        /// <summary>
        /// If there are several Add-ons and only one activation code is used than do next:
        /// if code doen not belong this Add-on it's recommendeded to remove it from internal container              
        /// </summary>
        /// <remarks>
        /// Example below will not work:
        /// Let say themeEditor code fits and its non empty in addOnFile;
        /// but main application TreeEditor code in addOnFile is wrong/empty/something like that but ThemeEditor code is
        /// not empty and m_isAllowed turns true;
        /// </remarks>
        public static void CheckBundle(uint id)
        {
            // An unregistered ID returns before the file is read.
            if (!IsAddonRegistered(id))
                return;

            CryptoFile fileWorker = new CryptoFile(Path.Combine(Get.PritezaSettings.PritezaPath, AddOnFileName));
            StringCollection codes;

            try
            {
                // A read failure or a null result ends the method without touching the add-on, so
                // its current code is kept.
                codes = fileWorker.Read();
                          
                if (codes == null) 
                    throw new Exception();
            }
            catch
            {
                return;
            }           

            bool hasAtLeastOneMatchedCode = false;

            foreach (string code in codes)
            {
                // IsCorrectCode writes each code it tries into the add-on, so on a match the loop
                // stops with that code in place. For example, codes [A, B, C] where only B
                // validates leave B stored and C untried.
                bool temp = AddOnsManager.IsCorrectCode(id, code);
                if (temp == true)
                {
                    hasAtLeastOneMatchedCode = true;
                    break;
                }
            }

            if (hasAtLeastOneMatchedCode == false)
            {
                // When no code matched, the add-on still holds the last code tried, so it is reset
                // here. An empty collection also takes this branch and clears any code set
                // earlier.
                AddOns[id].ActivationCode = string.Empty;
            }
        }

        public static bool IsLiveActivated()
        {
            try
            {
                // Registration is checked first so that IsAllowed only sees known IDs. Any
                // exception from the coder is swallowed and reported as not activated.
                return AddOnsManager.IsAddonRegistered(ModuleLiveID) && AddOnsManager.IsAllowed(ModuleLiveID);
            }
            catch { }

            return false;
        }

        public static bool IsPhototuningActivated()
        {
            try
            {
                // Same pattern as IsLiveActivated, applied to the Phototuning module.
                return AddOnsManager.IsAddonRegistered(ModulePhototuningID) && AddOnsManager.IsAllowed(ModulePhototuningID);
            }
            catch { }

            return false;
        }

		public static bool IsKitchenModuleActivated()
		{
			try
			{
				// Same pattern as IsLiveActivated, applied to the kitchen module.
				return AddOnsManager.IsAddonRegistered(ModuleKitchenID) && AddOnsManager.IsAllowed(ModuleKitchenID);
			}
			catch { }

			return false;
		}

		public static int GetAmountAllowedKitchenDatabases()
		{
			try
			{
				// Returns the count stored on the kitchen descriptor whether or not its code
				// validates. The result is 0 when that add-on is not registered.
				if (!AddOnsManager.AddOns.ContainsKey(ModuleKitchenID))
					return 0;

				return AddOnsManager.AddOns[ModuleKitchenID].AmountAllowedKitchenDatabases;
			}
			catch { }

			return 0;
		}

        public static bool IsViMotionModuleActivated()
        {
            try
            {
                // Same pattern as IsLiveActivated, applied to the ViMotion module.
                return AddOnsManager.IsAddonRegistered(ModuleViMotionID) && AddOnsManager.IsAllowed(ModuleViMotionID);
            }
            catch { }

            return false;
        }
    }
}
