/*
 * On every Do, copies the enclosing loop's current LoopIndex into an int effect parameter, so
 * shaders in the body can tell which iteration is running. Initialize reads the parameter name
 * after "=", resolves its handle and finds the nearest LoopByCountCommand before this command. The
 * handle is released on unload or dispose and re-fetched on load.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using SlimDX.Direct3D9;

  using VeltaZa.Core.Rendering;

  public class LoopGetIndexCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "LoopGetIndex";

    #endregion //Static definitions

    #region Fields

    private LoopByCountCommand m_loopByCountCommand;
    private string m_parameterName;
    private EffectHandle m_parameterHandle;

    #endregion //Fields

    #region Constructors

    public LoopGetIndexCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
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
      // The value written is LoopIndex after the head has decremented it, so a count of 3 gives 2,
      // 1 and 0 across the iterations.
      SasEffect.Effect.SetValue<int>(m_parameterHandle, m_loopByCountCommand.LoopIndex);
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      var valuesArray = CommandString.Split(new[] { CommandNameValueMark }, System.StringSplitOptions.RemoveEmptyEntries);

      if (valuesArray.Length != 2)
        throw new System.Exception(string.Format("Command {0} is incorrect.", CommandString));

      m_parameterName = valuesArray[1];
      m_parameterHandle = SasEffect.Effect.GetParameter(null, m_parameterName);

      if (m_parameterHandle == null)
        throw new System.Exception(string.Format("Could not find parameter {0} in effect {1}. Command {2} is incorrect.", m_parameterName, SasEffect.Name, CommandString));

      var myIndex = -1;

      var script = this.Owner.Script;

      // Finds this command's position in the owner's list. If it is not found, myIndex stays -1,
      // the backward scan does nothing, and the error below is thrown.
      for (int i = 0; i < script.Commands.Count; i++)
      {
        if (ReferenceEquals(script.Commands[i], this))
        {
          myIndex = i;
          break;
        }
      }

      // Reaching a LoopEnd before any LoopByCount means this command sits after a closed loop
      // rather than inside one.
      for (int i = myIndex - 1; i >= 0; i--)
      {
        if (script.Commands[i] is LoopByCountCommand)
        {
          m_loopByCountCommand = script.Commands[i] as LoopByCountCommand;
          break;
        }
        else if (script.Commands[i] is LoopEndCommand)
        {
          throw new System.Exception(string.Format("Unexpected previous LoopEnd command. Next command shoud be started by LoopByCount before next one closed. Command {0} is incorrect.", CommandString));
        }
      }

      if (m_loopByCountCommand == null)
        throw new System.Exception(string.Format("LoopGetIndex command should be between LoopByCount and LoopEnd. Command {0} is incorrect.", CommandString));
    }

    public override void OnLoadContent()
    {
      // Re-fetches the handle by name after OnUnloadContent has released it.
      if (m_parameterHandle == null)
      {
        m_parameterHandle = SasEffect.Effect.GetParameter(null, m_parameterName);
      }
    }

    public override void OnUnloadContent()
    {
      ReleaseEffectHandles();
    }

    public override void Dispose()
    {
      ReleaseEffectHandles();
    }

    private void ReleaseEffectHandles()
    {
      if (m_parameterHandle != null)
      {
        m_parameterHandle.Dispose();
        m_parameterHandle = null;
      }
    }

    #endregion //Methods
  }
}
