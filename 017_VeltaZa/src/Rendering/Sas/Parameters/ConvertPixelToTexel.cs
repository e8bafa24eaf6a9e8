/*
 * Keeps an effect parameter of Float2 texel values in step with another parameter of pixel values,
 * named by this parameter's annotation. Each UpdateValue checks the back buffer size and, only
 * when it has changed, divides every pixel value by the width and height and writes the result.
 * OnUnloadContent forgets the stored size, so the next update recomputes.
 */
namespace VeltaZa.Rendering.Sas.Parameters
{
  using System.Drawing;

  using SlimDX.Direct3D9;

  using GalmeRel;

  public class ConvertPixelToTexel : SasParameter
  {
    #region Static definitions

    public const string SEMANTIC_NAME = "CONVERTPIXELSTOTEXELS";
    public const string ANNOTATION_NAME = "ConvertPixelsToTexels";

    #endregion //Static definitions

    #region Fields

    private readonly string m_pixelParameterName;

    /// <summary>
    /// Empty (0 x 0) never matches a real back buffer, so the first UpdateValue always converts.
    /// </summary>
    private Size m_lastSize = Size.Empty;

    #endregion //Fields

    #region Constructors

    public ConvertPixelToTexel(SasEffect sasEffect, int structIndex, int parameterIndex)
      : base(sasEffect, structIndex, parameterIndex)
    {
      using (var parameter = SasEffect.Effect.GetParameter(null, parameterIndex))
      using (var annotation = SasEffect.Effect.GetAnnotation(parameter, ANNOTATION_NAME))
      {
        // Name of the effect parameter holding the pixel values to convert.
        m_pixelParameterName = SasEffect.Effect.GetString(annotation);
      }
    }

    #endregion //Constructors

    #region Methods

    public override void SetValue<T>(T value)
    {
      base.SetValue(value);
    }

    protected override void ReadValue()
    {
    }

    protected override void RefreshValue()
    {
    }

    public override void UpdateValue()
    {
      var bufferDescription = SasEffect.BackBuffer.Description;

      var effect = SasEffect.Effect;

      if (m_lastSize.Width != bufferDescription.Width || m_lastSize.Height != bufferDescription.Height)
      {
        using (var pixelHandle = effect.GetParameter(null, m_pixelParameterName))
        {
          // Example: at 800x600, a pixel value of (2, 1) becomes (0.0025, 0.00167).
          var texelSize = new Float2(1.0f / bufferDescription.Width, 1.0f / bufferDescription.Height);
          // The number of array elements in this parameter decides how many values are read from
          // the pixel parameter.
          var pixelsSize = effect.GetParameterDescription(Handle).Elements;
          var pixels = effect.GetValue<Float2>(pixelHandle, pixelsSize);
          var texels = new Float2[pixelsSize];
          for (var i = 0; i < pixelsSize; i++)
          {
            texels[i] = Float2.Modulate(pixels[i], texelSize);
          }

          effect.SetValue(Handle, texels);
        }

        m_lastSize = new Size(bufferDescription.Width, bufferDescription.Height);
      }

      base.UpdateValue();
    }

    public virtual void OnUnloadContent()
    {
      m_lastSize = Size.Empty;
    }

    #endregion //Methods
  }
}
