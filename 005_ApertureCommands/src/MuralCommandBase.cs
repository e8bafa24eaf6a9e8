using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Shared base type for the mural context commands.
    /// </summary>
    public abstract class MuralCommandBase : CommandBase
    {
        #region Constructors
        #endregion //Constructors

    }
}
