/*
 * Toggles sun shadows. IsChecked2 reports Sun.Shadow, and OnInitialize passes its negation to
 * LightCommands.SetSkyEnabled; available while a document exists.
 */
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда включения и выключения теней от солнца.
    /// </summary>
    public class ToggleSunShadowCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get { return Get.Document != null; }
        }

        public override bool IsChecked2
        {
            get { return Get.Document != null && Get.Document.Sun.Shadow; }
        }

        protected override void OnInitialize()
        {
            LightCommands.SetSkyEnabled(!Get.Document.Sun.Shadow);
        }
    }
}
