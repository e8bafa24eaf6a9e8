/*
 * Answers yes-or-no visibility questions for UI features, depending on which customer is current
 * and on developer mode. Every method reads Get.PritezaSettings.CurrentUserSettings afresh on each
 * call, so the answer follows the current settings. Where a rule exists, a listed customer gets
 * either a fixed false or the DevelopersMode flag, and every other customer gets true.
 * ShowUpdatesManagerReadOnlyMode is the exception: it defaults to false.
 */
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.Framework.Settings
{
    public static class CustomerEnvironmentHelper
    {
        /// <summary>
        /// For the three listed customer checks the answer follows DevelopersMode; for every other
        /// customer it is true.
        /// </summary>
        public static bool ShowPreferences()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }
        /// <summary>
        /// The three listed customers get false unconditionally, even in developer mode, and
        /// everyone else gets true.
        /// </summary>
        public static bool ShowCusromerInfo()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Braverex/Welrirel is checked first and never sees online projects, even in developer
        /// mode.
        /// </summary>
        public static bool ShowOnlineProjectsInProjectBrowser()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }
      
        /// <summary>
        /// These three buttons have no customer rule and are shown for everyone.
        /// </summary>
        public static bool ShowButtonOpenVR_ViewAdvanced()
        {
            return true;
        }
        public static bool ShowButtonLivingWall_ViewAdvanced()
        {
            return true;
        }
        public static bool ShowButtonPublishPriteZa360_ViewAdvanced()
        {
            return true;
        }
        /// <summary>
        /// Only a CurrentCustomerIdIsBrivalia customer depends on DevelopersMode. The same rule is
        /// repeated in ShowPhotoTuningMenuItems, so the group box and the menu items stay in step.
        /// </summary>
        public static bool ShowGroupBoxPhotoTuning_ViewAdvanced()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }
        public static bool ShowPhotoTuningMenuItems()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }
        /// <summary>
        /// One combined check covers both customers, and each of them sees updates only in
        /// developer mode.
        /// </summary>
        public static bool ShowUpdatesInBrowsers()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }

        /// <summary>
        /// The two customers are treated differently here: one never sees variations, and the other
        /// sees them only in developer mode.
        /// </summary>
        public static bool ShowVariations()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }

        /// <summary>
        /// Brivalia and Braverex/Welrirel are hidden unconditionally; only Pelvabex can unlock this
        /// through developer mode.
        /// </summary>
        public static bool ShowExtemdedInfoInBrowsers()
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                return Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            }
            return true;
        }

        /// <summary>
        /// The order decides the result. The server product name returns false first, then
        /// developer mode returns false, and only after that do the two listed customers get true.
        /// For example, a CurrentCustomerIdIsPelvabex customer with DevelopersMode off gets true,
        /// and the same customer with it on gets false.
        /// </summary>
        public static bool ShowUpdatesManagerReadOnlyMode()
        {
            if (Application.ProductName == "PriteZa Server")
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return false;
            }
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                return true;
            }
            return false;
        }
    }
}
