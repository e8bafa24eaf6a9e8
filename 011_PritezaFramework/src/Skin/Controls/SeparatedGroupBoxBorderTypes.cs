using System;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is the default value (0).
    /// </summary>
    public enum SeparatedGroupBoxBorderTypes
    {
        None,
        Line,
        Single,
        Double
    }
}
