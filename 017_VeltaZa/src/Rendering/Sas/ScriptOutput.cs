/*
 * Declares a single script output value, Color, which has value 0.
 */
namespace VeltaZa.Rendering.Sas
{
    public enum ScriptOutput
    {
        Color
    }
}
