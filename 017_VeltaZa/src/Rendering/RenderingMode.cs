/*
 * Declares two rendering modes, Standard and Advanced, with values 0 and 1.
 */
namespace VeltaZa.Rendering
{
    public enum RenderingMode
    {
        Standard, Advanced
    }
}
