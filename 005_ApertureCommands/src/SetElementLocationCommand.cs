using System;

using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Команда установки положения элемента помещения
    /// </summary>
    public class SetElementLocationCommand : ElementCommandBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="description">Описание команды</param>
        /// <param name="mode">Режим работы</param>
        /// <param name="location">Новое положение элемента</param>
        public SetElementLocationCommand(string description, WorkModes mode, Point3D location)
            : base(description, mode)
        {
            RoomElementLocation = location;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="description">Описание команды</param>
        /// <param name="element">Элемент помещения</param>
        /// <param name="location">Новое положение элемента</param>
        public SetElementLocationCommand(string description, RoomElement element, Point3D location)
            : base(description, element)
        {
            // Only this constructor requires an element. The mode-based one resolves
            // CurrentRoomElement when it runs.
            if (element == null)
                throw new ArgumentNullException();
            RoomElementLocation = location;
        }

        /// <summary>
        /// Новое положение элемента помещения
        /// </summary>
        public Point3D RoomElementLocation { get; set; }

        /// <summary>
        /// Выполняет команду
        /// </summary>
        /// <returns>Команда, выполняющая обратное действие</returns>
        protected override Command DoCommand()
        {
            // If no element was fixed at construction, the current element is resolved at run
            // time. The undo then stores that concrete element.
            RoomElement element = RoomElement ?? CurrentRoomElement;
            Point3D oldLocation = element.Location;
            element.Location = RoomElementLocation;
            ChangeManager.Invalidate(element, ChangeAspect.Geometry);
            // The undo pins the element that was actually moved, so later selection changes do not
            // redirect it.
            return new SetElementLocationCommand(Description, element, oldLocation);
        }
    }
}
