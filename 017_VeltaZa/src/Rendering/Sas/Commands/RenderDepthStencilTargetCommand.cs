/*
 * Chooses the depth-stencil surface for the drawing that follows. "RenderDepthStencilTarget="
 * restores the effect's own depth-stencil surface, and "RenderDepthStencilTarget=null" unbinds it.
 * Initialize decides which case applies, and every Do applies it to the device.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;

  using SlimDX.Direct3D9;

  using VeltaZa.Core.Rendering;

  public class RenderDepthStencilTargetCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "RenderDepthStencilTarget";

    #endregion //Static definitions

    #region Properties

    public Format Format { get; set; }

    #endregion //Properties

    #region Fields

    private GraphicsDeviceManager m_graphicsDeviceManager;
    private bool m_renderToFinalDs;

    #endregion //Fields

    #region Constructors

    public RenderDepthStencilTargetCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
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

      m_graphicsDeviceManager.Direct3D9.Device.DepthStencilSurface = m_renderToFinalDs ? SasEffect.DepthStencil : null;
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      m_graphicsDeviceManager = graphicsDeviceManager;

      var startindex = CommandString.IndexOf(CommandNameValueMark);

      // Nothing after "=" selects the effect's own depth-stencil surface.
      m_renderToFinalDs = CommandString.Length == startindex + 1;

      if (!m_renderToFinalDs)
      {
        // The only other value allowed is "null", in any letter case; anything else is rejected.
        if (string.Compare(CommandString.Substring(startindex + 1), "null", StringComparison.InvariantCultureIgnoreCase) != 0)
        {
          throw new System.Exception(string.Format("Command {0} is incorrect.", CommandString));
        }
      }
    }

    public override void OnLoadContent()
    {
    }

    public override void OnUnloadContent()
    {
    }

    public override void Dispose()
    {
    }

    #endregion //Methods
  }
}
