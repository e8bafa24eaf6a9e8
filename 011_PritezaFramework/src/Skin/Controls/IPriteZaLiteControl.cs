/*
 * Control with a settable flag that hides it in lite mode.
 */
namespace Priteza.Framework.Skin.Controls
{
    public interface IPriteZaLiteControl
    {
        bool HideInLiteMode { get; set; }
    }
}
