/*
 * Binds a color render target to one of the device's target slots, using either the effect's back
 * buffer or a named texture parameter. Initialize reads the slot from the command name, the
 * texture name from after "=", and the size ratio and format from the texture's annotations. Do
 * creates the texture on first use and keeps it in SasEffect.ScreenBuffers, shared by name. It
 * then sets the device target and hands whatever texture this slot held before to the effect.
 * SasEffect.ScreenBufferRenderTargets records what each slot now holds.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System.Linq;

  using SlimDX.Direct3D9;

  using VeltaZa.Core.Rendering;

  using GalmeRel;

  public class RenderColorTargetCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "RenderColorTarget";
    public const string COMMAND_NAME_1 = "RenderColorTarget0";
    public const string COMMAND_NAME_2 = "RenderColorTarget1";
    public const string COMMAND_NAME_3 = "RenderColorTarget2";
    public const string COMMAND_NAME_4 = "RenderColorTarget3";

    private const string ANNOTATION_VIEW_PORT_RATIO = "ViewPortRatio";
    private const string ANNOTATION_FORMAT = "Format";

    #endregion //Static definitions

    #region Properties

    /// <summary>
    /// Scale applied to the back buffer size when the texture is created; it comes from the
    /// annotation and defaults to (1, 1).
    /// </summary>
    public Float2 ViewportMultiplier { get; set; }

    public Format Format { get; set; }

    #endregion //Properties

    #region Fields

    private GraphicsDeviceManager m_graphicsDeviceManager;
    /// <summary>
    /// True when nothing follows "=", which selects the back buffer instead of a texture.
    /// </summary>
    private bool m_renderToBackBuffer;
    private EffectHandle m_textureHandle;
    private string m_textureName;
    private int m_renderTargetIndex;

    #endregion //Fields

    #region Constructors

    public RenderColorTargetCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
      : base(sasEffect, owner, commandString)
    {
    }

    #endregion //Constructors

    #region Methods

    public override void Begin()
    {
    }

    public override void Do(ref int jumpOffset)
    {
      base.Do(ref jumpOffset);

        ScreenBuffer screenBuffer = null;

      Surface surface;

      if (!m_renderToBackBuffer)
      {
        screenBuffer = SasEffect.ScreenBuffers.FirstOrDefault(sb => sb.Name == m_textureName);
        if (screenBuffer == null)
        {
          Texture texture = null;
          try
          {
            var backBufferDescription = SasEffect.BackBuffer.Description;

            // Example: a 1280x720 back buffer with a ratio of (0.5, 0.5) gives a 640x360 texture.
            // The cast truncates any fractional size.
            texture = m_graphicsDeviceManager.Direct3D9.CreateRenderTargetTexture(
              (int)(backBufferDescription.Width * ViewportMultiplier.X),
              (int)(backBufferDescription.Height * ViewportMultiplier.Y),
              Format);

            // Without multisampling, rendering goes straight into the texture's top level.
            // Otherwise a separate multisampled target of the same size and format is created and
            // later copied into the texture.
            var textureSurface = backBufferDescription.MultisampleType == MultisampleType.None
              ? texture.GetSurfaceLevel(0)
              : m_graphicsDeviceManager.Direct3D9.CreateRenderTarget(
                (int)(backBufferDescription.Width * ViewportMultiplier.X),
                (int)(backBufferDescription.Height * ViewportMultiplier.Y),
                Format, true);

            screenBuffer = new ScreenBuffer(m_textureName, texture, textureSurface, m_textureHandle);

            SasEffect.ScreenBuffers.Add(screenBuffer);
          }
          catch (Direct3D9Exception e)
          {
            // When video memory runs out, the newly created texture is freed and the command
            // returns without changing the device target or the slot records.
            if (Direct3D9Manager.IsOutOfVideoMemory(e))
            {
              if (texture != null)
                texture.Dispose();

              return;
            }

            throw;
          }
        }

        surface = screenBuffer.Surface;
      }
      else
      {
        // The back buffer only goes into slot 0; any other slot is unbound by passing null.
        surface = m_renderTargetIndex == 0 ? SasEffect.BackBuffer : null;
      }

      m_graphicsDeviceManager.Direct3D9.Device.SetRenderTarget(m_renderTargetIndex, surface);

      // The buffer that was bound to this slot has just been replaced, so its rendered content is
      // now passed to the effect as a texture.
      var previousScreenBuffer = SasEffect.ScreenBufferRenderTargets[m_renderTargetIndex];
      if (previousScreenBuffer != null)
      {
        var currentBufferSurface = previousScreenBuffer.Surface;
        var textureBufferSurface = previousScreenBuffer.Texture.GetSurfaceLevel(0);

        // When the previously bound surface is not the same object as the texture's top level, it
        // is copied into the texture before the texture is set.
        if (!ReferenceEquals(currentBufferSurface, textureBufferSurface))
        {
          m_graphicsDeviceManager.Direct3D9.Device.StretchRectangle(currentBufferSurface, textureBufferSurface, TextureFilter.None);
        }

        SasEffect.Effect.SetTexture(previousScreenBuffer.Handle, previousScreenBuffer.Texture);
      }

      // Stores null for the back buffer, so the next command on this slot has nothing to copy or
      // set.
      SasEffect.ScreenBufferRenderTargets[m_renderTargetIndex] = screenBuffer;
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      m_graphicsDeviceManager = graphicsDeviceManager;

      var startindex = CommandString.IndexOf(CommandNameValueMark);

      // The character just before "=" selects the slot. "RenderColorTarget2=" gives slot 2, while
      // "RenderColorTarget=" ends in "t" and gives slot 0.
      var c = CommandString[startindex - 1];
      int index;
      m_renderTargetIndex = int.TryParse(c.ToString(), out index) ? index : 0;

      m_renderToBackBuffer = CommandString.Length == startindex + 1;

      if (!m_renderToBackBuffer)
      {
        m_textureName = CommandString.Remove(0, startindex + 1);
        m_textureHandle = SasEffect.Effect.GetParameter(null, m_textureName);

        if (m_textureHandle == null)
          throw new System.Exception(string.Format("Could not find texture {0} effect {1}. Command {2} is incorrect.", m_textureName, SasEffect.Name, CommandString));

        // do obliczanie rozmiaru tekstur renderujących
        var viewPortRatioAnnotation = SasEffect.Effect.GetAnnotation(m_textureHandle, ANNOTATION_VIEW_PORT_RATIO);
        ViewportMultiplier = viewPortRatioAnnotation == null
                               ? new Float2(1.0f, 1.0f)
                               : SasEffect.Effect.GetValue<Float2>(viewPortRatioAnnotation);

        Format format;
        var formatAnnotation = SasEffect.Effect.GetAnnotation(m_textureHandle, ANNOTATION_FORMAT);
        // The Format annotation is parsed as a Format enum name. A missing annotation or an
        // unknown name falls back to A8R8G8B8.
        if (formatAnnotation == null || !System.Enum.TryParse(SasEffect.Effect.GetString(formatAnnotation), out format))
        {
          format = Format.A8R8G8B8;
        }

        Format = format;
      }
    }

    public override void OnLoadContent()
    {
      // Only texture-mode commands hold a handle; this re-fetches it by name after an unload has
      // released it.
      if (!m_renderToBackBuffer && m_textureHandle == null)
      {
        m_textureHandle = SasEffect.Effect.GetParameter(null, m_textureName);
      }
    }

    public override void OnUnloadContent()
    {
      ReleaseEffectHandle();
    }

    public override void Dispose()
    {
      ReleaseEffectHandle();
    }

    private void ReleaseEffectHandle()
    {
      if (m_textureHandle != null)
      {
        m_textureHandle.Dispose();
        m_textureHandle = null;
      }
    }

    #endregion //Methods
  }
}
