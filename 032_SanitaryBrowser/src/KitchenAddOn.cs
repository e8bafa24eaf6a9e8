/*
 * Registers an add-on with the framework's add-on manager, giving it a fixed id, name, version,
 * the stored activation code, an image byte array and flags. When the manager reports a changed
 * activation code, the new value is written back to the settings.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.AddOn;
using static Priteza.Framework.Get;

namespace SanitaryBrowser
{
    internal class KitchenAddOn
    {
        public const uint AddOnIdValue = 10000027;
        private const string AddOnName = "Culinary Suite";
        private const string AddOnVersion = "1.0.0";

        public static uint AddOnId => AddOnIdValue;

        internal static void RegisterAddOn()
        {
            const int flags = 7;

            byte[] images = { 0x6B, 0x4A, 0x2F, 0x4D };
            var addOnInfo = new AddOnInfo(AddOnId, AddOnName, AddOnVersion, PritezaSettings.KitchenActivationCode, images, flags,
                                          false, false);

            // The handler is attached before the add-on is appended, so the manager already holds
            // a subscribed object.
            addOnInfo.OnChangeActivationCode += OnActivationCodeChanged;

            Priteza.Framework.AddOn.AddOnsManager.AppendAddon(addOnInfo);
        }

        private static void OnActivationCodeChanged(string newValue)
        {
            // Blank or whitespace-only codes are ignored, so the stored activation code stays as
            // it was.
            if (!string.IsNullOrWhiteSpace(newValue))
            {
                PritezaSettings.KitchenActivationCode = newValue;
            }
        }
    }
}
