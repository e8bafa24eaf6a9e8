namespace ApertureCommands
{
    /// <summary>
    /// Базовый класс команд работы со светом.
    /// </summary>
    public abstract class LightCommandBase3 : MenuCommand
    {
        /// <summary>
        /// Shared base type for the light menu commands.
        /// </summary>
        protected LightCommandBase3()
        {
        }
    }
}
