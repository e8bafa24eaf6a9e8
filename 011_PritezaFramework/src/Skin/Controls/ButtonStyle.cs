using System.Collections.Generic;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Values from BasketButton on are implicit (BasketButton 6, SimpleFlat 7, List 8) and match
    /// their Ids. Inserting a member shifts them.
    /// </summary>
    public enum ButtonStyles
    {
        [MultilanguageString(Id = 0, Text = "Standard")]
        Standard = 0,

        [MultilanguageString(Id = 1, Text = "Gradient")]
        Gradient = 1,

        [MultilanguageString(Id = 2, Text = "Advanced")]
        Advanced = 2,

        [MultilanguageString(Id = 3, Text = "Simple")]
        Simple = 3,
        [MultilanguageString(Id = 4, Text = "Flat")]
        Flat = 4,

        [MultilanguageString(Id = 5, Text = "GradientGraphics")]
        GradientGraphics = 5,
        /// <summary>
        /// Implicitly 6.
        /// </summary>
        [MultilanguageString(Id = 6, Text = "BasketButton")]
        BasketButton,
        [MultilanguageString(Id = 7, Text = "SimpleFlat")]
        SimpleFlat,
        [MultilanguageString(Id = 8, Text = "List")]
        List,
    }

    /// <summary>
    /// Mouse state of a button, used to choose how it is drawn.
    /// </summary>
    public enum ButtonUserState
    {
        Normal,
        Hovered,
        Pushed,
    }
}
