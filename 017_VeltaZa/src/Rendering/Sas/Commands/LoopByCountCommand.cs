/*
 * Implements the head of a loop in a parameter script, controlled by a single int or bool effect
 * parameter named after "=". Initialize validates that parameter and finds the matching
 * LoopEndCommand, and Begin takes a snapshot of the count. Do either enters the body, raising
 * Loop, or sets a jump that the executor in SasParametersScript turns into a skip past LoopEnd.
 * LoopEndCommand jumps back here, and LoopGetIndexCommand reads LoopIndex from inside the body.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;

  using SlimDX.Direct3D9;

  using VeltaZa.Core.Rendering;
  using VeltaZa.Rendering.Sas.Parameters;

  public class LoopByCountCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "LoopByCount";

    #endregion //Static definitions

    #region Events

    /// <summary>
    /// Raised once per body iteration, just before the body commands run.
    /// </summary>
    public event EventHandler Loop;

    #endregion // Events

    #region Properties

    /// <summary>
    /// Iterations remaining after the current one; inside the body it counts down to 0.
    /// </summary>
    public int LoopIndex { get; private set; }

    #endregion //Properties

    #region Fields

    private EffectHandle m_conditionHandle;
    private bool m_isNumericCondition;
    /// <summary>
    /// Positions of this command and of its LoopEnd in the owner's command list; both stay -1 until
    /// Initialize finds them.
    /// </summary>
    private int m_myIndex = -1;
    private int m_loopEndIndex = -1;
    /// <summary>
    /// Iteration count captured in Begin; a bool parameter is stored as 1 or 0.
    /// </summary>
    private int m_condition;
    private string m_conditionParameterName;

    #endregion //Fields

    #region Constructors

    public LoopByCountCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
      : base(sasEffect, owner, commandString)
    {
    }

    #endregion //Constructors

    #region Methods

    public override void Begin()
    {
      // The parameter is read once per script Begin, so a changed int value only takes effect at
      // the next Begin.
      m_condition = m_isNumericCondition
                      ? SasEffect.Effect.GetValue<int>(m_conditionHandle)
                      : SasEffect.Effect.GetValue<bool>(m_conditionHandle) ? 1 : 0;

      LoopIndex = m_condition;
    }

    public override void Do(ref int jumpOffset)
    {
      base.Do(ref jumpOffset);
      // Example with a count of 3: the body runs with LoopIndex 2, then 1, then 0. The fourth
      // visit sees 0, resets LoopIndex to 3 for the next run and exits, so the body runs three
      // times. A count of 0 or less skips the body immediately.
      if (m_isNumericCondition)
      {
        if (LoopIndex <= 0)
        {
          LoopIndex = m_condition;
          // The executor adds this offset and then its own increment, so the next command to run
          // is the one just after LoopEnd.
          jumpOffset = m_loopEndIndex - m_myIndex;
        }
        else
        {
          OnLoop(EventArgs.Empty);
          LoopIndex--;
        }
      }
      else
      {
        // Bool loops re-read the parameter on every visit, so the body repeats for as long as the
        // parameter stays true.
        if (SasEffect.Effect.GetValue<bool>(m_conditionHandle))
        {
          OnLoop(EventArgs.Empty);
        }
        else
        {
          jumpOffset = m_loopEndIndex - m_myIndex;
        }
      }
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      var  valuesArray = CommandString.Split(new[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries);

      if (valuesArray.Length != 2)
        throw new Exception(string.Format("Command {0} is incorrect.", CommandString));

      m_conditionParameterName = valuesArray[1];
      m_conditionHandle = SasEffect.Effect.GetParameter(null, m_conditionParameterName);

      if (m_conditionHandle == null)
        throw new Exception(string.Format("Could not find parameter {0} in effect {1}. Command {2} is incorrect.", m_conditionParameterName, SasEffect.Name, CommandString));

      var parameterDescription = SasEffect.Effect.GetParameterDescription(m_conditionHandle);

      // Only scalar parameters are accepted.
      if (parameterDescription.Rows != 1 || parameterDescription.Columns != 1)
        throw new Exception(string.Format("Parameter {0} in effect {1} should consists of 1 row and 1 column. Command {2} is incorrect.", m_conditionParameterName, SasEffect.Name, CommandString));

      switch (parameterDescription.Type)
      {
        case ParameterType.Bool:
          m_isNumericCondition = false;
          break;
        case ParameterType.Int:
          m_isNumericCondition = true;
          break;
        default:
            throw new System.ArgumentException(
                string.Format(
                    "Parameter {0} in effect {1} should be of boolean or float value type. Command {2} is incorrect.",
                    m_conditionParameterName,
                    SasEffect.Name,
                    CommandString));
      }

      // The scan relies on Owner.Script already holding every command, including the later
      // LoopEnd. It first finds this command's own position, then takes the first LoopEnd after
      // it. Meeting another LoopByCount before that LoopEnd throws, so loops cannot nest.
      var script = this.Owner.Script;
      for (int i = 0; i < script.Commands.Count; i++)
      {
        if (m_myIndex == -1)
        {
          if (ReferenceEquals(script.Commands[i], this))
          {
            m_myIndex = i;
          }
        }
        else
        {
          if (script.Commands[i] is LoopEndCommand)
          {
            m_loopEndIndex = i;
            break;
          }
          else if (script.Commands[i] is LoopByCountCommand)
          {
            throw new Exception(string.Format("Unexpected next LoopByCound command. Previous command shoud be closed by LoopEnd before next one start. Command {0} is incorrect.", CommandString));
          }
        }
      }

      if (m_loopEndIndex == -1)
        throw new Exception(string.Format("LoopByCount command should be closed by LoopEnd. Command {0} is incorrect.", CommandString));
    }

    public override void OnLoadContent()
    {
      // OnUnloadContent releases the handle; this re-fetches it using the name saved in
      // Initialize.
      if (m_conditionHandle == null)
      {
        m_conditionHandle = SasEffect.Effect.GetParameter(null, m_conditionParameterName);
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
      if (m_conditionHandle != null)
      {
        m_conditionHandle.Dispose();
        m_conditionHandle = null;
      }
    }

    /// <summary>
    /// The call is skipped when no handler is attached.
    /// </summary>
    public void OnLoop(EventArgs e)
    {
      if (Loop != null)
        Loop(this, e);
    }

    #endregion //Methods
  }
}
