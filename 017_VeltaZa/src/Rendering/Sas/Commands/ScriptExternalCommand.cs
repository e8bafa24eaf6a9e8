/*
 * Marks the point in a script where external drawing belongs; the command draws nothing itself.
 * SasParametersScript runs the commands before it during Begin, and runs the rest, starting here,
 * in Perform.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;

  using VeltaZa.Core.Rendering;

  public class ScriptExternalCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "ScriptExternal";
    private const string COLOR_COMMAND_VALUE = "color";

    #endregion //Static definitions

    #region Fields

    private GraphicsDeviceManager m_manager;

    #endregion //Fields

    #region Constructors

    public ScriptExternalCommand(SasEffect sasEffect, SasTechnique technique, string commandString)
      : base(sasEffect, technique, commandString)
    {
      var valuesArray = commandString.Split(new[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries);

      // "ScriptExternal" with no value is accepted, as is "ScriptExternal=color" in any letter
      // case. A single value other than "color" throws.
      if (valuesArray.Length == 2 && valuesArray[1].ToLower() != COLOR_COMMAND_VALUE)
      {
        throw new System.ArgumentException(string.Format("Command {0} is incorrect.", commandString), "commandString");
      }
    }

    #endregion //Constructors

    #region Methods

    public override void Begin()
    {
    }

    public override void Do(ref int jumpOffset)
    {
      base.Do(ref jumpOffset);
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      m_manager = graphicsDeviceManager;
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
