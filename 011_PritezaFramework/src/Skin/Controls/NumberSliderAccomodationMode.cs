/*
 * Two modes for a slider value outside its bounds: truncate the value, or expand the bounds.
 */
namespace Priteza.Framework.Skin.Controls
{
    public enum NumberSliderAccomodationMode
    {
        TruncateValue,
        ExpandBounds
    }
}
