using System.Drawing;

namespace Priteza.Framework.Skin.Controls.AdvancedMenu
{
    /// <summary>
    /// Colors and font of the owner-drawn menus (main menu bar, its popups and the context menus
    /// registered with ContextMenuFunctionality). One shared instance, read from ColorSchema.
    /// </summary>
    public class MenuSetting
    {
        private static MenuSetting instance;

        public static MenuSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MenuSetting();
                }
                return instance;
            }
        }

        public Color BackGroundColor
        {
            get { return ColorSchema.ContextMenuBackground; }
        }

        public Color BorderColor
        {
            get { return ColorSchema.ContextMenuBorder; }
        }

        public Color SelectionMainItemColor
        {
            get { return ColorSchema.ButtonCheckedColor; }
        }

        public Color TextDisabledColor
        {
            get { return ColorSchema.InActiveTextColor; }
        }

        public Font Font
        {
            get { return SystemFonts.MenuFont; }
        }
    }
}
