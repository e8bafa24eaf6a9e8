/*
 * Base for menu tools that list hidden room elements as entries, each one a
 * ShowHiddenRoomObjectCommand. A mouse press records the view and, unless the position is NaN,
 * passes the position to the subclass's OnPointPicked. OnPointPicked calls CollectHiddenInArea for
 * each candidate element. That method adds the element as an entry and gathers its distinct groups
 * into Groups, which the subclass appends afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public abstract class HiddenSelectionTool : EntryGroup
    {
        /// <summary>
        /// Created on the first CollectHiddenInArea call; it stays null if no candidate was ever
        /// offered.
        /// </summary>
        protected List<GroupObject> Groups { get; private set; }

        protected HiddenSelectionTool()
            : base(FrameworkStrings.SHOW_HIDDEN_OBJECT)
        {
        }

        /// <inheritdoc />
        public override bool HasSeparators => Count > 0;

        /// <inheritdoc />
        public override void OnMouseDown(PritezaView theView, Point2D thePosition, object theParameter)
        {
            base.OnMouseDown(theView, thePosition, theParameter);
            View = theView;
            if (thePosition == Point2D.NaN)
                return;
            OnPointPicked(thePosition);
        }

        public PritezaView View { get; private set; }

        protected void CollectHiddenInArea(RoomElement element, Point2D position)
        {
            if (Groups == null)
                Groups = new List<GroupObject>();
            // A NaN position skips the area test, so the element is added regardless of where it
            // lies.
            if (!position.IsNaN() && !element.GetShapeOnGround().Contains(position))
                return;
            AddHiddenItem(element);
            if (element.Group == null || Groups.Contains(element.Group))
                return;
            var bodyComponentContener = element as RoomObject;
            if (bodyComponentContener != null)
            {
                // A room object tied to a worktop connection keeps its own entry but does not
                // contribute its group.
                IDMObject idmObject = bodyComponentContener.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (IDMWorktopObject.IsWorktopConnection(idmObject))
                    return;
            }
            Groups.Add(element.Group);
        }

        protected void AddHiddenItem(RoomElement element)
        {
            Add(new ShowHiddenRoomObjectCommand(element));
        }

        protected abstract void OnPointPicked(Point2D p0);
    }
}
