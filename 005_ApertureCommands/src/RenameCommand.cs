/*
 * Renames a room element and returns a RenameCommand that restores the earlier name. The earlier
 * name is read through the element's object shell when the command is built, not at execution.
 */
using Priteza.Framework;
using DralaVan;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Команда переименования RoomElement'а
    /// </summary>
    internal class RenameCommand : PlacementCommand
    {
        private readonly RoomElement _roomElement;
        private readonly string _oldName;
        private readonly string _newName;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="description">Описание команды</param>
        internal RenameCommand(string description)
            :base(description)
        {
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="element">RoomElement</param>
        /// <param name="newName">Новое имя элемента</param>
        internal RenameCommand(RoomElement element, string newName)
            : base(CommandsStrings.RENAME)
        {
            _roomElement = element;
            // The old name comes from the shell's GetName, not from element.Name, and is fixed at
            // construction.
            _oldName = Priteza.Framework.ObjectShells.ObjectShellFactory.GetShell(element).GetName();
            _newName = newName;
        }
        /// <summary>
        /// Выполняет команду
        /// </summary>
        /// <returns>Команда, выполняющая обратное действие</returns>
        protected override Command DoCommand()
        {
            // Without an effective room nothing is renamed and no undo is produced.
            if (EffectiveRoom == null)
                return DoNothing;
            _roomElement.Name = _newName;

            ChangeManager.Invalidate(_roomElement, ChangeAspect.Name);
            // The parent group is invalidated for its name too.
            if (_roomElement.Group != null)
                ChangeManager.Invalidate(_roomElement.Group, ChangeAspect.Name);
            // Swaps the names so that executing the undo renames back.
            return new RenameCommand(_roomElement, _oldName);
        }
    }
}
