/*
 * Image placement in the popup bar: Left (0, the default) or Right (1).
 */
namespace Priteza.Framework.Skin.Controls.PopupBar
{
   public enum ImagePosition
    {
        Left,
        Right
    }
}
