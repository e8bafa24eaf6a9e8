/*
 * Turns a list of murals, room objects or groups into a new group in the current room and returns
 * an UngroupCommand to reverse it. The constructor rejects null, empty or other element kinds.
 * DoCommand adds only elements that belong to the current room, applies cut-outs for objects that
 * request them, adds and places the group, assigns a connector, and decides whether whole-group
 * dimensions are shown. The static helpers apply cut-outs to room objects and collect room objects
 * recursively from nested groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class CreateGroupCommand : GroupCommandBase
    {
        private List<RoomElement> Elements { get; set; }
        /// <summary>
        /// When null, DoCommand fills this with the nearest connector; the stored value is then
        /// reused on any later run.
        /// </summary>
        private AbstractConnector connector;
        /// <summary>
        /// Kept between runs so that performing the command again reuses the same group instance
        /// instead of creating a new one.
        /// </summary>
        private GroupObject newGroup;
        private string overrideName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="elements">Elements to be grouped</param>
        /// <param name="overrideName">Group name</param>
        public CreateGroupCommand(List<RoomElement> elements, string overrideName = null)
            : this(elements, null, overrideName)
        {
        }

        public CreateGroupCommand(List<RoomElement> elements, AbstractConnector conn, string overrideName = null)
            : base(CommandsStrings.GROUPIN_GOBJECTS)
        {
            if (elements == null) throw new ArgumentNullException("elements");
            if (elements.Count == 0) throw new ArgumentException("No elements specified to create a group", "elements");
            // Any element that is not a Mural, RoomObject or GroupObject causes the whole list to
            // be rejected.
            if (elements.Any(ro => !(ro is Mural) && !(ro is RoomObject) && !(ro is GroupObject))) throw new ArgumentException("Only murals/sanitary/groups can be grouped.");

            Elements = elements;
            connector = conn;
            this.overrideName = overrideName;
        }

        protected override Command DoCommand()
        {
            var room = EffectiveRoom;
            if (newGroup == null)
            {
                newGroup = new GroupObject();
            }
            if (overrideName != null)
            {
                newGroup.Name = overrideName;
            }

            // Elements are processed in descending InternalID order, e.g. IDs 2, 9, 4 become 9, 4,
            // 2.
            Elements = new List<RoomElement>(Elements.OrderByDescending(e => e.InternalID));

            List<RoomObject> hasCutOutObjects = null;
            var hasAnySanitaryObjects = false;
            var hasHangingCeilingSanitaryFixture = false;

            foreach (var element in Elements)
            {
                var roomObject = element as RoomObject;
                var hasCutOut = roomObject != null && roomObject.CutOutFillingInMurals;
                // Elements from another room are skipped without error; they stay in Elements but
                // are not grouped.
                if (element.Room == room)
                {
                    newGroup.Add(element);
                    if (hasCutOut)
                    {
                        if (hasCutOutObjects == null)
                        {
                            hasCutOutObjects = new List<RoomObject>();
                        }
                        hasCutOutObjects.Add(roomObject);
                    }
                    // Every room object sets hasAnySanitaryObjects, even one without sanitary
                    // data; once a supports or installation-wall fixture is found, the category
                    // check stops running for later objects.
                    if (roomObject != null && !hasHangingCeilingSanitaryFixture)
                    {
                        hasAnySanitaryObjects = true;
                        // Room objects with no SanitaryObject give a null type and are not counted
                        // as hanging fixtures.
                        var type = roomObject.SanitaryObject?.GetObjectType();
                        if (type != null)
                        {
                            if (type.SubCategory.Category.Type == SanitaryCategoryTypes.Supports
                                || type.SubCategory.Category.Type == SanitaryCategoryTypes.InInstallationWall
                                || type.SubCategory.Category.Type == SanitaryCategoryTypes.InstallationWall)
                            {
                                hasHangingCeilingSanitaryFixture = true;
                            }
                        }
                    }
                }
            }

            // Cut-outs run only after all elements are in the group, and only when at least one
            // object requested one.
            if (hasCutOutObjects != null)
            {
                ApplyCutOutToObjects(hasCutOutObjects);
            }

            room.GroupObjects.Add(newGroup);
            newGroup.SetupLocation(true);

            if (connector == null)
            {
                connector = ConnectorUtil.GetNearestConnectorForGroup(room, newGroup, true);
            }

            newGroup.Connector = connector;
            // The connector, including one passed to the constructor, is moved to the group's
            // location so that the two coincide.
            newGroup.Connector.Location = newGroup.Location;
            newGroup.SetUserLocationType();

            /* Show the whole group dimensions only if there are no sanitary objects or at least one sanitary fixture is hung under the ceiling */
            newGroup.Details.ShowWholeGroupDimensions = !hasAnySanitaryObjects | hasHangingCeilingSanitaryFixture;

            Enumerator.RegisterNewInstance(newGroup);
            ChangeManager.Invalidate(newGroup, ChangeAspect.UI);

            room.Murals.DeselectAll();
            room.RoomObjects.DeselectAll();
            room.GroupObjects.DeselectAll();

            return new UngroupCommand(this, newGroup);
        }

        /// <summary>
        /// For each object, runs a CutOutFillingCommand with undo and then sets the cut-out flag
        /// and refreshes its cut-out.
        /// </summary>
        public static void ApplyCutOutToObjects(IEnumerable<RoomObject> roomObjects)
        {
            foreach (var ro in roomObjects)
            {
                new CutOutFillingCommand("!", ro, true).InvokeWithUndo(true);
                ro.CutOutFillingInMurals = true;
                ro.UpdateCutOut();
            }
        }
        /// <summary>
        /// Depth-first walk that appends room objects to the caller's list, descending into nested
        /// groups and ignoring other children. For example, a group holding A and a subgroup with B
        /// and C yields A, B, C in child order.
        /// </summary>
        public static void CollectRoomObjects(GroupObject group, List<RoomObject> children)
        {
            foreach (var child in group.Children)
            {
                var ro = child as RoomObject;
                if (ro != null)
                {
                    children.Add(ro);
                }
                else
                {
                    var groupObject = (child as GroupObject);
                    if (groupObject != null)
                    {
                        CollectRoomObjects(groupObject, children);
                    }
                }
            }
        }
    }
}
