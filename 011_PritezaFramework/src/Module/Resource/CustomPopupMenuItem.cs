/*
 * Marks a submenu added by the user, which MenuResource archives as a customPopup node and
 * recreates when reading.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
    /// <summary>
    /// Класс, реализующий подменю без управления
    /// </summary>
    public class CustomPopupMenuItem : MenuItem
    {
        public CustomPopupMenuItem()
            : base()
        {
        }

        /// <summary>
        /// The base MenuItem takes this string as the item's text.
        /// </summary>
        public CustomPopupMenuItem(String name)
            : base(name)
        {
        }
    }
}
