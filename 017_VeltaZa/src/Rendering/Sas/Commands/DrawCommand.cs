/*
 * Parses a "Draw=Geometry" or "Draw=Buffer" command once, in the constructor. Each time the
 * command runs, it renders either the effect's geometry or its buffer inside the pass chosen by
 * the effect's current technique. The other lifecycle members are empty because the command holds
 * no device resources.
 */
namespace VeltaZa.Rendering.Sas.Commands
{
  using System;

  using VeltaZa.Core.Rendering;

  public class DrawCommand : SasScriptCommandBase
  {
    #region Static definitions

    public const string COMMAND_NAME = "Draw";

    #endregion //Static definitions

    #region Fields

    private enum DrawType
    {
      Geometry,
      Buffer
    }

    private readonly DrawType m_drawType;

    #endregion //Fields

    #region Constructors

    public DrawCommand(SasEffect sasEffect, ICommandOwner owner, string commandString)
      : base(sasEffect, owner, commandString)
    {
      // Splitting on "=" with empty entries removed must give exactly a name and one value. "Draw"
      // alone or "Draw=" yields a single element and is rejected.
      string[] valuesArray = commandString.Split(new[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries);

      if (valuesArray.Length != 2)
        throw new ArgumentException(string.Format("Command {0} is incorrect.", commandString), "commandString");

      try
      {
        // Parsing ignores case, so "draw=geometry" is accepted. An unrecognized name is rethrown
        // as an ArgumentException that names the bad value.
        m_drawType = (DrawType)Enum.Parse(typeof(DrawType), valuesArray[1], true);
      }
      catch (ArgumentException)
      {
        throw new ArgumentException(string.Format("Value {0} is not valid for Draw command.", valuesArray[1]), "commandString");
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
      // Both branches wrap the draw in BeginPass/EndPass, so the current pass's effect state
      // applies to exactly that one draw call.
      switch (m_drawType)
      {
        case DrawType.Geometry:
          SasEffect.Effect.BeginPass(SasEffect.Technique.Pass.Index);
          SasEffect.Geometry.Render();
          SasEffect.Effect.EndPass();
          break;
        case DrawType.Buffer:
          SasEffect.Effect.BeginPass(SasEffect.Technique.Pass.Index);
          SasEffect.Buffer.Draw();
          SasEffect.Effect.EndPass();
          break;
      }
    }

    public override void End()
    {
    }

    public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
    {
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
