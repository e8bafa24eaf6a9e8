/*
 * Runs a named pass of its technique from within the technique's script. Initialize resolves the
 * pass by name, Begin and End forward to the pass's own script, and Do performs the pass.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;
  using System.Linq;

  using VeltaZa.Core.Rendering;

  public class PassCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "Pass";

    #endregion //Static definitions

    #region Fields
    private SasPass m_passToPerform;
    private readonly SasTechnique m_technique;

    #endregion //Fields

    #region Constructors

    /// <summary>
    /// The technique is both the command's owner and the collection in which the pass name is
    /// looked up.
    /// </summary>
    public PassCommand(SasEffect sasEffect, SasTechnique technique, string commandString)
      : base(sasEffect, technique, commandString)
    {
        m_technique = technique;
    }

    #endregion //Constructors

    #region Methods

    public override void Begin()
    {
      m_passToPerform.Script.Begin();
    }

    public override void Do(ref int jumpOffset)
    {
      base.Do(ref jumpOffset);

      m_passToPerform.Perform();
    }

    public override void End()
    {
      m_passToPerform.Script.End();
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      // Everything after the first "=" is the pass name, so "Pass=P0" looks up "P0". The
      // comparison is exact and case-sensitive.
      var startindex = CommandString.IndexOf(CommandNameValueMark);
      var passName = CommandString.Remove(0, startindex + 1);

      m_passToPerform = m_technique.Passes.FirstOrDefault(p => p.Name == passName);
      if (m_passToPerform == null)
        throw new Exception(string.Format("Technique {0} does not contain pass {1}. Command {2} is incorrect.", Owner.Name, m_technique.Name, CommandString));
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
