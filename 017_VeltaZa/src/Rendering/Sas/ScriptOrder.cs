/*
 * Declares three script orders, Standard, Preprocess and Postprocess, with values 0 to 2.
 */
namespace VeltaZa.Rendering.Sas
{
    public enum ScriptOrder
    {
        Standard, Preprocess, Postprocess
    }
}
