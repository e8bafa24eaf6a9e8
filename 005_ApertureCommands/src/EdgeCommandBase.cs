namespace ApertureCommands
{
    /// <summary>
    /// Базовый класс для команд, связанных с редактором плинтуса.
    /// </summary>
    public abstract class EdgeCommandBase : MenuCommand
    {
    }
}
