/*
 * Wraps an IListBoxDescription for a list box, which shows each item through ToString.
 */
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Preferences
{
    public class MenuButtonListBoxItem
    {
        public MenuButtonListBoxItem(IListBoxDescription control)
        {
            ButtonСontrol = control;
            // An empty Description falls back to Id; null differs from string.Empty and is kept as
            // is.
            DisplayName = control.Description != string.Empty ? control.Description : control.Id;
        }

        public IListBoxDescription ButtonСontrol { get; set; }

        public string DisplayName { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
