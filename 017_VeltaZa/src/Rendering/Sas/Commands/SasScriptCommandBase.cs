/*
 * Common base for the script commands. It keeps the effect, the owner whose script holds the
 * command, and the raw command text. It also defines the lifecycle a script drives: Initialize,
 * load and unload, Begin, Do on each execution, End and Dispose.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using VeltaZa.Core.Components;
  using VeltaZa.Core.Rendering;

  public abstract class SasScriptCommandBase : IResource
  {
    #region Properties

    public SasEffect SasEffect { get; private set; }

    public ICommandOwner Owner { get; private set; }

    public string CommandString { get; private set; }

    #endregion //Properties

    #region Static definitions

    public static readonly string CommandMark = ";";
    /// <summary>
    /// Separates a command's name from its value, as in "Draw=Geometry".
    /// </summary>
    public static readonly string CommandNameValueMark = "=";

    #endregion //Static definitions

    #region Constructors

    protected SasScriptCommandBase(SasEffect sasEffect, ICommandOwner owner, string commandString)
    {
      SasEffect = sasEffect;
      Owner = owner;
      CommandString = commandString;
    }

    #endregion //Constructors

    #region Methods

    public abstract void Begin();
    /// <summary>
    /// The executing loop adds jumpOffset to the command index before its own increment. Leaving it
    /// at 0 continues with the next command.
    /// </summary>
    public virtual void Do(ref int jumpOffset)
    {
    }
    public abstract void End();
    public abstract void Initialize(GraphicsDeviceManager graphicsDeviceManager);
    public abstract void OnLoadContent();
    public abstract void OnUnloadContent();
    public abstract void Dispose();

    public override string ToString()
    {
      // This raw text is what SasParametersScript.ToString prints.
      return CommandString;
    }

    #endregion //Methods
  }
}
