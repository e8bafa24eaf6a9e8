/*
 * Shifts a list of room elements by a fixed 3D vector and returns the opposite shift as its undo.
 * Groups are not moved directly: their room objects, murals and subgroups are moved recursively,
 * and the group's location is then recomputed. When the list holds a single group, its generated
 * parts are rebuilt with undo. When autoTiling is set, mural sizing is also tried for the room
 * objects in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom3D;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда изменения расположения элементов помещения (RoomElement) в помещении.
    /// </summary>
    public class TranslateElementsCommand : ElementCommandBase
    {
        private readonly List<RoomElement> _moveElements;

        /// <summary>
        /// The undo command is built with the same flag, so undoing a tiled move tiles again.
        /// </summary>
        private bool _autoTiling;

        /// <summary>
        /// Координаты
        /// </summary>
        private readonly Vector3D _move;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="description">Описание команды</param>
        /// <param name="elements">Элементы помещения</param>
        /// <param name="mm">Смещение</param>
        /// <param name="wm">Режим работы</param>
        /// <param name="autoTiling">Требуется ли выполнять авторасчет плитки</param>
        public TranslateElementsCommand(string description, List<RoomElement> elements, Vector3D mm, WorkModes wm, bool autoTiling = false)
            : base(description, wm)
        {
            if (elements == null)
                throw new ArgumentNullException("elements");
            _moveElements = elements;
            _move = mm;
            _autoTiling = autoTiling;
        }

        /// <summary>
        /// Выполняет команду
        /// </summary>
        /// <returns>Команда, выполняющая обратное действие</returns>
        protected override Command DoCommand()
        {
            // Top-level elements may re-set their own group's location. Children moved through a
            // group pass false, because that group is set up once after its children move.
            Move(_moveElements, true);
            // The undo gets a copy of the list rather than the list itself.
            List<RoomElement> elements = new List<RoomElement>();
            elements.AddRange(_moveElements);
            if (!_autoTiling)
            {
                TranslateElementsCommand moveElementsCommand =
                    new TranslateElementsCommand(Description, elements, -_move, Modes, false);
                // Only a lone group triggers a rebuild. A rebuild that yields null or DoNothing
                // leaves only the inverse move.
                if (_moveElements.Count == 1 && _moveElements[0] is GroupObject)
                {
                    Command groupCommand =
                        new RebuildGeneratedPartsCommand((GroupObject) _moveElements[0]).InvokeWithUndo(true);
                    if (groupCommand == null || groupCommand == DoNothing)
                        return moveElementsCommand;
                    CumulativeCommand cumulativeCommand2 = new CumulativeCommand(Description);
                    cumulativeCommand2.Add(moveElementsCommand);
                    cumulativeCommand2.Insert(groupCommand);
                    return cumulativeCommand2;
                }
                return moveElementsCommand;
            }
            CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
            TranslateElementsCommand moveElementsCommand2 =
                new TranslateElementsCommand(Description, elements, -_move, Modes, _autoTiling);
            cumulativeCommand.Add(moveElementsCommand2);
            if (_moveElements.Count == 1 && _moveElements[0] is GroupObject)
            {
                Command groupCommand2 =
                    new RebuildGeneratedPartsCommand((GroupObject) _moveElements[0]).InvokeWithUndo(true);
                if (groupCommand2 != null && groupCommand2 != DoNothing)
                    cumulativeCommand.Insert(groupCommand2);
            }
            // Only RoomObjects directly in the list are collected for sizing; objects inside a
            // moved group are not.
            List<RoomObject> roomObjects = new List<RoomObject>();
            foreach (RoomElement roomElement in elements)
            {
                RoomObject roomObject = roomElement as RoomObject;
                if (roomObject != null)
                    roomObjects.Add(roomObject);
            }
            if (roomObjects.Count == 0)
                return cumulativeCommand;
            // When sizing yields null or DoNothing, the cumulative undo is returned without it.
            Command tilingCommand = MuralSizing.TryInvoke(roomObjects);
            if (tilingCommand == null || tilingCommand == DoNothing)
                return cumulativeCommand;
            cumulativeCommand.Insert(tilingCommand);
            return cumulativeCommand;
        }

        /// <summary>
        /// Смещение переданного списка элементов
        /// </summary>
        /// <param name="moveElements">Список элементов</param>
        /// <param name="allowAdjustSelfLocation">Разрешено ли перестраивать группу элемента</param>
        private void Move(List<RoomElement> moveElements, bool allowAdjustSelfLocation)
        {
            foreach (RoomElement re in moveElements)
            {
                GroupObject group = re as GroupObject;
                if (group != null)
                {
                    List<RoomElement> children = new List<RoomElement>();
                    // A group's children are gathered as room objects, murals and subgroups;
                    // children of any other type are not moved.
                    children.AddRange(group.RoomObjects);
                    children.AddRange(group.Murals);
                    children.AddRange(group.Children.OfType<GroupObject>());
                    Move(children, false);
                    group.SetupLocation(true);
                    continue;
                }

                re.GlobalConnector.Location += _move;
                // After the global connector moves, the location is invalidated for a
                // socket-connected element whose parent is in the same list, and for any
                // free-connector element. The local connector is then resynced.
                if (re.Connector is SocketConnector && moveElements.Contains(re.Connector.Parent))
                    re.InvalidateLocation();
                if (re.Connector is FreeObjectConnector)
                    re.InvalidateLocation();
                //Надо!! После смещения GlobalConnector.Location, Location может не совпадать
                re.Connector.Location = re.Location;

                // The element's group has its location set up again after each element moves, but
                // only for top-level calls.
                if (allowAdjustSelfLocation && re.Group != null)
                    re.Group.SetupLocation(true);
                ChangeManager.Invalidate(re, ChangeAspect.Geometry);
            }
        }
    }
}
