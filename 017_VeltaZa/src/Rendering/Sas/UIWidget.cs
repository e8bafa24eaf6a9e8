/*
 * Declares four widget kinds: None, Color, Slider and Texture, with values 0 to 3.
 */
namespace VeltaZa.Rendering.Sas
{
    public enum UIWidget
    {
        None, Color, Slider, Texture
    }
}
