/*
 * Treats a selection of room elements as a single placed box, so they can be moved and raised
 * together. The constructor puts each grouped element's group in place of the element, unless the
 * explorer is activated. Initialize then takes the union of the elements' ground footprints and
 * their vertical span. MoveBy and the MountingHeight setter send one TranslateElementsCommand for
 * all elements through the command processor. Position and height can be edited only when every
 * light container touched by the selection is fully selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public sealed class RoomElementsBounds : PlacedElementBase
    {
        private bool canModify;
        private double mountingHeight;

        public RoomElementsBounds(List<RoomElement> roomElements)
        {
            // Both checks run before Elements is built, so Initialize always sees at least one
            // element.
            if (roomElements == null)
            {
                throw new ArgumentNullException("elements");
            }
            if (roomElements.Count == 0)
            {
                throw new ArgumentException("no elements specified");
            }

            Elements = new List<RoomElement>();
            foreach (var roomElement in roomElements)
			{
                // Outside explorer mode, a grouped element is replaced by its group, which is
                // added once. For example, three selected members of one group give a single
                // entry. Ungrouped elements are added without a duplicate check.
                if ((roomElement.Group) != null && !Get.UIManager.ExplorerActivated())
				{
					if (!Elements.Contains(roomElement.Group))
					{
						Elements.Add(roomElement.Group);
					}
                }
                else
				{
					Elements.Add(roomElement);
				}
			}

			// Initialize needs Elements filled. canModify is computed once here and never
			// refreshed.
			Initialize();
            canModify = this.AreLightContainersComplete();
        }
        protected override void Initialize()
        {
            // These start at the opposite extremes. The first element always replaces them,
            // because the constructor guarantees a non-empty list.
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double minHeight = double.MaxValue;
            double maxHeight = double.MinValue;
            foreach (RoomElement roomElement in Elements)
            {
                // Horizontal extent example: A spans x 0..2 and B spans x 3..5, giving distanceX 0
                // and width 5.
                var bounds = roomElement.GetShapeOnGround().GetBounds();
                if (bounds.MinX < minX) minX = bounds.MinX;
                if (bounds.MaxX > maxX) maxX = bounds.MaxX;
                if (bounds.MinY < minY) minY = bounds.MinY;
                if (bounds.MaxY > maxY) maxY = bounds.MaxY;

                // Vertical span example: A is mounted at 1.0 with height 0.5 and B at 0.2 with
                // height 0.3. That gives mountingHeight 0.2, a top of 1.5 and height 1.3.
                var elementMountingHeight = roomElement.GlobalMountingHeight;
                var elementHeight = roomElement.Height;
                if (elementMountingHeight < minHeight) minHeight = elementMountingHeight;
                if (elementMountingHeight + elementHeight > maxHeight) maxHeight = elementMountingHeight + elementHeight;
            }

            width = maxX - minX;
            thickness = maxY - minY;
            mountingHeight = minHeight;
            height = maxHeight - minHeight;
            distanceX = minX;
            distanceY = minY;
        }

        /// <summary>
        /// The 2D offset becomes a 3D offset with zero z. Stored bounds are not recalculated here.
        /// </summary>
        protected override void MoveBy(Vector2D dX)
        {
            Vector3D offset = new Vector3D(dX, 0.0);
            Command.Processor.Do(new TranslateElementsCommand(CommandsStrings.MOVE_ROOM_ELEMENTS, Elements, offset, Get.UIManager.WorkMode, false), true);
        }

        public override double MountingHeight
        {
            get
            {
                return mountingHeight;
            }
            set
            {
                // Only the difference from the stored height is applied. For example, going from
                // 0.2 to 0.5 moves every element up by 0.3. The stored value is updated after the
                // command runs.
                Vector3D offset = new Vector3D(0.0, 0.0, value - mountingHeight);
                Command.Processor.Do(new TranslateElementsCommand(CommandsStrings.MOVE_ROOM_ELEMENTS, Elements, offset, Get.UIManager.WorkMode, false), true);
                mountingHeight = value;
            }
        }

        /// <summary>
        /// MountingHeight, DistanceX and DistanceY all share the single canModify flag.
        /// </summary>
        public override bool CanModifyMountingHeight
        {
            get
            {
                return canModify;
            }
        }

        public override bool CanModifyDistanceX
        {
            get
            {
                return canModify;
            }
        }

        public override bool CanModifyDistanceY
        {
            get
            {
                return canModify;
            }
        }

        /// <summary>
        /// Each distinct container is checked once, and the first incomplete one returns false.
        /// Elements with no light container are ignored, so a selection without lights returns
        /// true.
        /// </summary>
        private bool AreLightContainersComplete()
        {
            List<LightContainer> containers = new List<LightContainer>();
            foreach (var element in Elements)
            {
                var container = (element as RoomObject)?.GetRoomObjectLight()?.Container;
                if (container != null && !containers.Contains(container))
                {
                    containers.Add(container);

                    if (!this.ContainsAllLights(container))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Counts the selected room objects whose light belongs to the container and compares that
        /// count with LightsCount. For example, a container of 4 lights with 3 selected returns
        /// false.
        /// </summary>
        private bool ContainsAllLights(LightContainer container)
        {
            if (container == null) return true;
            List<RoomObject> lightObjects = new List<RoomObject>();
            foreach (var element in Elements)
            {
                RoomObject roomObj = (element as RoomObject);
                if (roomObj?.GetRoomObjectLight()?.Container == container)
                {
                    lightObjects.Add(roomObj);
                }
            }
            return container.LightsCount == lightObjects.Count;
        }
    }
}
