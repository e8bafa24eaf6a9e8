/*
 * Registers the room configurator as an add-on with the add-on manager. Init builds an AddOnInfo
 * from the fixed name and version, the activation code currently held in settings, and a
 * platform-dependent byte array and special product ID, then hooks a change handler and appends
 * it. When the add-on later reports a new activation code, return_value writes it back into
 * settings.
 */
using System;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Framework.AddOn;

namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorAddOnManager
    {
        private const uint m_uiProductID = 10000026;
        private const string m_strProductName = "Ultimate";
        private const string m_strProductVersion = "1.0.1";
        public static uint ConfiguratorAddOnID { get { return 10000026; } }

        internal static void Init()
        {
            int specialProductID;
            byte[] shStartProductGUID;

            // Desktop gets special product ID 11; every other platform gets 9.
            if (ApplicationPlatform.GetPlatform() == Platform.Desktop)
            {
                shStartProductGUID = new byte[4]
                    { 0x00, 0x00, 0x00, 0x00 };
                specialProductID = 11;
            }
            else
            {
                shStartProductGUID = new byte[4]
                    { 0x00, 0x00, 0x00, 0x00 };
                specialProductID = 9;
            }
            AddOnInfo info = new AddOnInfo(ConfiguratorAddOnID,
                m_strProductName, m_strProductVersion,
                Get.PritezaSettings.RoomConfiguratorActivationCode,
                shStartProductGUID, specialProductID, false, false);
            // Without this handler, a newly entered activation code would never reach the stored
            // settings.
            info.OnChangeActivationCode += new AddOnInfo.ChangeActivationCodeHandler(return_value);
            AddOnsManager.AppendAddon(info);
        }
        private static void return_value(string newActivationCode)
        {
            // Null, empty or whitespace-only codes are ignored, so the saved code is never
            // blanked.
            if (!String.IsNullOrWhiteSpace(newActivationCode))
                Get.PritezaSettings.RoomConfiguratorActivationCode = newActivationCode;
        }
    }
}
