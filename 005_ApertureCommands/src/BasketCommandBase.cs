namespace ApertureCommands
{
    /// <summary>
    /// Базовый класс команд работы с корзиной выбора.
    /// </summary>
    public abstract class BasketCommandBase : MenuCommand
    {
        /// <summary>
        /// Shared base type for the selection basket commands.
        /// </summary>
        protected BasketCommandBase()
        {
        }
    }
}
