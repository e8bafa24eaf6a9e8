/*
 * Supplies the viewer's English display texts as static fields of a StringTranslator subclass. One
 * shared instance is exposed, and ModuleImpl registers it as the module's string resources.
 */
namespace Strings
{
    using Priteza.Framework.Module.Resource;

    internal class ViewerStringTranslator : StringTranslator
    {
        #region Class Fields

        /// <summary>
        /// These fields are static but not readonly, so any code that can reach them can replace a
        /// text at runtime, and later readers get the new value.
        /// </summary>
        public static string MODE3D_STANDARD = "Standard";
        public static string MODE3D_ADVANCED = "Advanced";
        public static string MODE3D_ADVANCED_DX11 = "Advanced DirectX 11";

        public static string IMAGE_QUALITY_PERFORMANCE = "Performance";
        public static string IMAGE_QUALITY_BALANCED = "Balanced";
        public static string IMAGE_QUALITY_QUALITY = "Quality";
        public static string IMAGE_QUALITY_ULTRA = "Ultra";

        public static string DO_YOU_WANT_CANCEL_OPERATION = "Do you want to cancel operation?";
        public static string FULLSCREEN = "Full-screen";
        public static string AUTOROTATE = "Animation";
        public static string CANNOT_START_ANIMATION = "Animation cannot be started. Please select more viewpoints.";

        public static string DEFAULT_THEME_NAME = "Light";
        public static string DARK_THEME_NAME = "Dark";
        public static string GRAY_THEME_NAME = "Gray";

        #endregion

        /// <summary>
        /// Created once during type initialization. Instance returns it typed as the base
        /// StringTranslator, so callers see only the base members.
        /// </summary>
        private static readonly ViewerStringTranslator instance = new ViewerStringTranslator();
        internal static StringTranslator Instance
        {
            get { return instance; }
        }
    }
}
