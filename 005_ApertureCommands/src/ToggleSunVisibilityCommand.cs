/*
 * Toggles sun visibility. IsChecked2 reports Sun.Visible, and OnInitialize passes its negation to
 * LightCommands.SetSkyVisibleFlag; available while a document exists.
 */
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда включения и выключения видимости солнца.
    /// </summary>
    public class ToggleSunVisibilityCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get { return Get.Document != null; }
        }

        public override bool IsChecked2
        {
            get { return Get.Document != null && Get.Document.Sun.Visible; }
        }

        protected override void OnInitialize()
        {
            LightCommands.SetSkyVisibleFlag(!Get.Document.Sun.Visible);
        }
    }
}
