/*
 * Registers the ViMotion add-on with AddOnsManager, seeded with the activation code stored in
 * PritezaSettings. When the add-on reports a new code, it writes that code back to the settings.
 * ViMotionHelper uses the same ID to look up this add-on's entry.
 */
using Priteza.Framework.AddOn;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo
{
    class ViMotionAddOnManager
    {
        const string Name = "PriteZa ViMotion";
        const string Version = "1.0.0";

        /// <summary>
        ///  Returns Priteza ViMotion Activation ID
        /// </summary>
        public static uint ViMotionIDAddOnID => 10000028;

        internal static void Add()
        {
            byte[] activationCode = new byte[] { 0x00, 0x00, 0x00, 0x00 };
            int currentAddOnActivationCodeIndex = 15;

            var addon = new AddOnInfo((uint)ViMotionIDAddOnID, Name, Version, PritezaSettings.ViMotionActivationCode, activationCode, currentAddOnActivationCodeIndex, false, false);
            addon.OnChangeActivationCode += Addon_OnChangeActivationCode;
            AddOnsManager.AppendAddon(addon);
        }

        private static void Addon_OnChangeActivationCode(string newActivationCode)
        {
            // Blank or whitespace codes are ignored, so an existing stored code is never
            // overwritten by one.
            if (!string.IsNullOrWhiteSpace(newActivationCode))
            {
                PritezaSettings.ViMotionActivationCode = newActivationCode;
            }
        }
    }
}
