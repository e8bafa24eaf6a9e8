using Priteza.Framework.Skin;

namespace Priteza.Framework.UI
{
    /// <summary>
    /// How a tip is shown to the user.
    /// </summary>
    public enum UITipModes
    {
        [MultilanguageString(Id = 0, Text = "Tool tip")]
        ToolTip,

        [MultilanguageString(Id = 1, Text = "System warning")]
        SystemWarning,
        // Names MiroTo's tip form uses for the members above.
        InfoMessage = ToolTip,
        Warning = SystemWarning,
    }
}
