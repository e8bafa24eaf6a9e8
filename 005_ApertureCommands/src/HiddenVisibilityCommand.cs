/*
 * Shows or hides room elements and returns the same command with the flag inverted as its undo.
 * Murals, room objects and groups have their Hidden flag set; groups pass the change down to their
 * children, and every element passes it up to its parent group. Hidden elements are registered
 * with HiddenElementsManager, while showing refreshes that manager instead.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;

namespace ApertureCommands
{
    /// <summary>
    /// Команда для отображения/скрытия RoomElement
    /// </summary>
    public class HiddenVisibilityCommand : PlacementCommand
    {
        /// <summary>
        /// The undo command receives this same list instance, so both commands act on one list.
        /// </summary>
        private List<RoomElement> _roomElements;
        private readonly bool _show;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="roomElement">Коллекция RoomElement</param>
        /// <param name="show">Отображать или скрыть</param>
        public HiddenVisibilityCommand(RoomElement roomElement, bool show) :
            base(show ? FrameworkStrings.SHOW_HIDDEN_OBJECT : FrameworkStrings.HIDE)
        {
            // A null element throws NullReferenceException rather than ArgumentNullException.
            if (roomElement == null) throw new NullReferenceException();
            _roomElements = new List<RoomElement> {roomElement};
            _show = show;
        }

        public HiddenVisibilityCommand(List<RoomElement> roomElements, bool show) :
            base(show ? FrameworkStrings.SHOW_HIDDEN_OBJECT : FrameworkStrings.HIDE)
        {
            _roomElements = roomElements ?? throw new NullReferenceException();
            _show = show;
        }

        /// <summary>
        /// Выполнение команды
        /// </summary>
        /// <returns>Команда, выполняющая обратное действие</returns>
        protected override Command DoCommand()
        {
            foreach (RoomElement re in _roomElements)
            {
                ApplyChangesToRe(re, _show);

                if (!_show)
                    HiddenElementsManager.Instance.AddHiddenElement(re);
                else HiddenElementsManager.Instance.Refresh();
            }

            // Undo reuses the list and flips the flag, so undoing a hide shows the same elements
            // again.
            return new HiddenVisibilityCommand(_roomElements, !_show);
        }

        /// <summary>
        /// Dispatch is by type: mural first, then room object, then group; any other element is
        /// left unchanged. Showing also forces Visible on murals and room objects. Parent groups
        /// are passed to the GroupObject overload, which only changes a group when its children
        /// agree.
        /// </summary>
        private void ApplyChangesToRe(RoomElement re, bool show)
        {
            Mural mural = re as Mural;
            RoomObject roomObject = re as RoomObject;
            GroupObject group = re as GroupObject;
            if (mural != null)
            {
                mural.Hidden = !show;
                if (show)
                    mural.Visible = true;
                if (mural.Group != null)
                    ApplyChangesToRe(mural.Group, show);
                EdgeCommander2.ApplyRoomElement(mural, show);
                ChangeManager.Invalidate(mural, ChangeAspect.Hidden);
            }
            else if (roomObject != null)
            {
                roomObject.Hidden = !show;
                if (show)
                    roomObject.Visible = true;
                if (roomObject.Group != null)
                    ApplyChangesToRe(roomObject.Group, show);
                ChangeManager.Invalidate(roomObject, ChangeAspect.Hidden);
            }
            else if (group != null)
            {
                group.Hidden = !show;
                if (group.Group != null)
                    ApplyChangesToRe(group.Group, show);
                // Each child goes through this overload, so nested groups recurse down. A child's
                // own call up to this group returns early because this group's flag is already
                // set.
                foreach (RoomElement re2 in group.Children)
                {
                    ApplyChangesToRe(re2, show);
                }
            }
        }

        /// <summary>
        /// Updates a parent group only when its state differs from the request and every child
        /// already matches it. Hiding a group with one child still visible stops here. Showing
        /// stops if any child is still hidden. When the group does change, the change continues up
        /// the parent chain.
        /// </summary>
        private void ApplyChangesToRe(GroupObject groupObject, bool show)
        {
            if (groupObject.Hidden == !show)
                return;

            foreach (RoomElement child in groupObject.Children)
                if (child.Hidden == show)
                    return;

            groupObject.Hidden = !show;
            if (groupObject.Group != null)
                ApplyChangesToRe(groupObject.Group, show);
        }
    }
}
