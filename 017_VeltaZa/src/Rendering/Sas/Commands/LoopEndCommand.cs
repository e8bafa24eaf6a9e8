/*
 * Marks the end of a loop body. Initialize finds this command's position and the nearest
 * LoopByCountCommand before it. Each Do then sets a backward jump to that head, which decides
 * whether to run the body again or skip past this command.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;

  using VeltaZa.Core.Rendering;
  using VeltaZa.Rendering.Sas.Parameters;

  public class LoopEndCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "LoopEnd";

    #endregion //Static definitions

    #region Fields

    private int m_myIndex = -1;
    private int m_loopByConditionIndex = -1;

    #endregion //Fields

    #region Constructors

    public LoopEndCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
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
      // Example with the head at index 2 and this command at 6: the offset is 2 - 6 - 1 = -5. The
      // executor moves to index 1, and its own increment then lands on 2, the head.
      jumpOffset = m_loopByConditionIndex - m_myIndex - 1;
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      var script = this.Owner.Script;

      for (int i = 0; i < script.Commands.Count; i++)
      {
        if (ReferenceEquals(script.Commands[i], this))
        {
          m_myIndex = i;
          break;
        }
      }

      // Scanning backwards, reaching another LoopEnd before any LoopByCount means there is no open
      // loop for this command to close, so it throws.
      for (int i = m_myIndex - 1; i >= 0; i--)
      {
        if (script.Commands[i] is LoopByCountCommand)
        {
          m_loopByConditionIndex = i;
          break;
        }
        else if (script.Commands[i] is LoopEndCommand)
        {
          throw new Exception(string.Format("Unexpected previous LoopEnd command. Next command should be started by LoopByCount before next one closed. Command {0} is incorrect.", CommandString));
        }
      }

      if (m_loopByConditionIndex == -1)
        throw new Exception(string.Format("LoopEnd command should be started by LoopByCount. Command {0} is incorrect.", CommandString));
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
