/*
 * Button drawing styles and button interaction states. ButtonStyles holds nine display-texted
 * styles numbered 0 to 8, alias names that reuse those values, and a block of further styles
 * numbered 100 to 192. Because aliases share values, more than one name maps to the same number.
 * Code should therefore compare values rather than the strings returned by ToString.
 * ButtonUserState holds three plain states.
 */
using System.Collections.Generic;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Only the members 0 to 8 carry MultilanguageString attributes; the aliases and the 100–192
    /// block have none.
    /// </summary>
    public enum ButtonStyles
    {
        /// <summary>
        /// For every attributed style, the attribute Id equals the member's value, from Standard at
        /// 0 to List at 8.
        /// </summary>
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
        /// BasketButton has no explicit value and so takes 6, following GradientGraphics = 5.
        /// SimpleFlat and List then take 7 and 8, matching their Ids.
        /// </summary>
        [MultilanguageString(Id = 6, Text = "BasketButton")]
        BasketButton,
        [MultilanguageString(Id = 7, Text = "SimpleFlat")]
        SimpleFlat,
        [MultilanguageString(Id = 8, Text = "List")]
        List,
        // Names other parts' designer files use for the standard style.
        Normal = Standard,
        /// <summary>
        /// Normal, Default, Standart, NORMAL and StandardButton all equal 0. A switch therefore
        /// cannot hold a case for both Standard and any of these names, because duplicate case
        /// values do not compile.
        /// </summary>
        Default = Standard,
        Standart = Standard,
        NORMAL = Standard,
        StandardButton = Standard,
        // Further styles named by other parts' designer files; DrawButton draws them in its default way.
        AdvancedRenderMode = 100,
        /// <summary>
        /// Values run consecutively from 100 (AdvancedRenderMode) to 192 (Style8), well above 0–8,
        /// so none collides with the attributed styles.
        /// </summary>
        AeroButton = 101,
        Bitten = 102,
        BlackWhiteNormal = 103,
        Blank = 104,
        Blueprint = 105,
        Bottom = 106,
        Button = 107,
        ButtonMedium = 108,
        ButtonSmall = 109,
        C = 110,
        Center = 111,
        CheckButton = 112,
        Classic = 113,
        Colored = 114,
        CommandButton = 115,
        Complex = 116,
        DarkBorder = 117,
        DialogButton = 118,
        First = 119,
        FixedSquare = 120,
        Function = 121,
        Glass = 122,
        HideBorderWhenInactive = 123,
        HorizontalText = 124,
        HorizontalTextImage = 125,
        Icon = 126,
        IconAndText = 127,
        Image = 128,
        ImageAndText = 129,
        ImageLeft = 130,
        Large = 131,
        Large_Standalone = 132,
        Last = 133,
        LedDark = 134,
        LedLight = 135,
        Light = 136,
        ListItem = 137,
        ListViewItem = 138,
        Long_Highlighted = 139,
        Middle = 140,
        MsOutlook = 141,
        NoBorder = 142,
        NoEdge = 143,
        NoImageButolFlat = 144,
        /// <summary>
        /// None here is 145, not 0, so default(ButtonStyles) is Standard, not None.
        /// </summary>
        None = 145,
        NormalBackgroundImage = 146,
        PUSH = 147,
        Plain = 148,
        PlainText = 149,
        PopUpControl = 150,
        PopUpRounded = 151,
        PressOnFull = 152,
        PropertyButton = 153,
        RadioButton = 154,
        Rectangle = 155,
        Rectangular = 156,
        Rounded = 157,
        SelectionTabs = 158,
        Shining = 159,
        Single = 160,
        Skin = 161,
        SkinButton = 162,
        Slate = 163,
        Small = 164,
        SmoothSeparatedArrow = 165,
        Special = 166,
        SquareNoTextCenter = 167,
        Squared = 168,
        Standalone = 169,
        StandardWithImage = 170,
        Style = 171,
        StyleButton = 172,
        TabButton = 173,
        ThreeDArt = 174,
        Toggle = 175,
        ToggleButton = 176,
        Toolbar = 177,
        Top = 178,
        TopMenuReverted = 179,
        TrueRectangle = 180,
        UseTallButton = 181,
        WhiteTextOnly = 182,
        WinForms = 183,
        Button2 = 184,
        C2007 = 185,
        DarkBorder3D = 186,
        Normal16 = 187,
        Style0 = 188,
        Style1 = 189,
        Style2 = 190,
        Style7 = 191,
        Style8 = 192,
    }

    /// <summary>
    /// Button interaction state: Normal 0 (the default), Hovered 1, Pushed 2.
    /// </summary>
    public enum ButtonUserState
    {
        Normal,
        Hovered,
        Pushed,
    }
}
