/*
 * Makes every hidden room object and mural in all levels of the current building visible through
 * one HiddenVisibilityCommand. Room objects that the hidden-elements manager marks as skipped are
 * left hidden. When a collected element's group is also hidden, the group is added to the list as
 * well. Availability and enablement both depend on the manager reporting a nonzero hidden count.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace ApertureCommands
{
    public class ShowAllHiddenCommand : MenuCommand
    {
        private List<RoomElement> hiddenElements;

        /// <inheritdoc />
        public override bool IsAvailable => HasHiddenObjects();

        /// <inheritdoc />
        public override bool IsEnabled => HasHiddenObjects();

        public override void Reset()
        {
            base.Reset();
            hiddenElements = null;
        }

        protected override void OnInitialize()
        {
            var roomElements = new List<RoomElement>();
            foreach (Level level in Get.CurBuilding.Levels)
            {
                foreach (Room room in level.Rooms)
                {
                    foreach (RoomObject roomObject in room.RoomObjects)
                    {
                        if (roomObject.Hidden && !HiddenElementsManager.IsSkipedHiddenObject(roomObject))
                        {
                            roomElements.Add(roomObject);
                            // A hidden group is shown together with its member; the groups of
                            // visible members are not touched.
                            if (roomObject.Group != null && roomObject.Group.Hidden)
                                roomElements.Add(roomObject.Group);
                        }
                    }
                    foreach (Mural mural in room.Murals)
                    {
                        if (mural.Hidden)
                        {
                            roomElements.Add(mural);
                            if (mural.Group != null && mural.Group.Hidden)
                                roomElements.Add(mural.Group);
                        }
                    }
                }
            }
            // The whole list is passed to a single command rather than one command per element.
            new HiddenVisibilityCommand(roomElements, true).Invoke(true);
        }

        private bool HasHiddenObjects()
        {
            return HiddenElementsManager.Instance.HiddenObjectsCount(false) > 0;
        }
    }
}
