/*
 * Holds a parsed command list and runs it. Initialize records the index of the first
 * ScriptExternalCommand. Begin calls Begin on every command and runs the commands before that
 * index, and Perform runs the rest. Both loops apply each command's jumpOffset, which is how the
 * loop commands repeat or skip their bodies.
 */
namespace VeltaZa.Rendering.Sas.Parameters
{
  using System.Text;

  using VeltaZa.Core.Components;
  using VeltaZa.Core.Rendering;
  using VeltaZa.Rendering.Sas.Commands;

  public class SasParametersScript : IResource
  {
    #region Static definitions
    public const string ANNOTATION_NAME = "Script";
    #endregion //Static definitions

    #region Properties

    public ResourceCollection<SasScriptCommandBase> Commands { get; private set; }

    #endregion //Properties

    #region Fields

    /// <summary>
    /// Stays 0 when there is no ScriptExternalCommand, so Begin runs no commands and Perform runs
    /// all of them.
    /// </summary>
    private int m_scriptExternalCommandIndex;

    #endregion //Fields

    #region Constructors

    public SasParametersScript()
    {
      Commands = new ResourceCollection<SasScriptCommandBase>();
    }

    #endregion //Constructors

    #region Methods

    public void Perform()
    {
        for (var i = m_scriptExternalCommandIndex; i < Commands.Count; i++)
      {
        int jumpOffset = 0;
        Commands[i].Do(ref jumpOffset);
        // The offset is applied before the loop's own increment; a negative offset moves
        // backwards, as LoopEnd's does.
        i += jumpOffset;
      }
    }

    public void Begin()
    {
      foreach (var command in Commands)
      {
        command.Begin();
      }

      for (var i = 0; i < m_scriptExternalCommandIndex; i++)
      {
        int jumpOffset = 0;
        Commands[i].Do(ref jumpOffset);
        i += jumpOffset;
      }
    }

    public void End()
    {
      foreach (var command in Commands)
      {
        command.End();
      }
    }

    public void Dispose()
    {
      foreach (var command in Commands)
      {
        command.Dispose();
      }

      // Clearing after disposal leaves no disposed commands in the list.
      Commands.Clear();
    }

    public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
      // Commands are initialized before the search below, and the loop commands need the whole
      // list to be present when they initialize.
      Commands.Initialize(graphicsDeviceManager);

      for(var i =0; i < Commands.Count; i ++)
      {
        if (Commands[i] is ScriptExternalCommand)
        {
          m_scriptExternalCommandIndex = i;
          break;
        }
      }
    }

    public void OnLoadContent()
    {
      Commands.OnLoadContent();
    }

    public void OnUnloadContent()
    {
      Commands.OnUnloadContent();
    }

    public override string ToString()
    {
      var builder = new StringBuilder();
      foreach (var command in Commands)
      {
        builder.Append(command);
        builder.Append("\n");
      }

      return builder.ToString();
    }

    #endregion //Methods
  }
}
