namespace ApertureCommands
{
    /// <summary>
    /// Базовый класс для команд работы с выносками в выводе.
    /// </summary>
    public abstract class DraftElementCommandBase : MenuCommand
    {
    }
}
