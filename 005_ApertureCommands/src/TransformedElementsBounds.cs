/*
 * Presents 2D objects placed on a face plane as one placed box, with plane X as the horizontal
 * distance and plane Y as the height. Initialize writes each element's MountingHeight and Height
 * from its plane bounds and then takes the union of those bounds. Moves are applied to the murals
 * and room objects behind the elements, by converting the 2D plane offset into 3D through the
 * current visible face's surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public sealed class TransformedElementsBounds : PlacedElementBase 
    {
        private readonly List<Transformed2DObject> elements;
        private double mountingHeight;

        /// <summary>
        /// Конструктор, позволяющий управлять высотой элементов комнат
        /// </summary>
        /// <param name="roomElements"></param>
        public TransformedElementsBounds(List<RoomElement> roomElements)
            : base(roomElements)
        {
        }
        /// <summary>
        /// Конструктор, позволяющий управлять высотой элементов комнат
        /// </summary>
        /// <param name="transformedElements"></param>
        public TransformedElementsBounds(List<Transformed2DObject> transformedElements)
        {
            // Both checks throw before the field is set, and the exceptions report the parameter
            // as "elements".
            if (transformedElements == null) 
            {
                throw new ArgumentNullException("elements");
            }
            if (transformedElements.Count == 0)
            {
                throw new System.ArgumentException("no elements specified");
            }
            // The caller's list is stored by reference, not copied.
            elements = transformedElements;
            Initialize();
        }

        protected override void Initialize()
        {
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            double minHeight = double.MaxValue;
            double maxHeight = double.MinValue;
            foreach (var element in elements)
            {
                var bounds = element.ShapeOnPlane.GetBounds();

                // Each element's vertical placement is overwritten from its plane bounds. For
                // example, Y 0.8..2.0 gives MountingHeight 0.8, and Height is taken from the
                // bounds' Height.
                element.MountingHeight = bounds.MinY;
                element.Height = bounds.Height;

                if (bounds.MinX < minX)
                {
                    minX = bounds.MinX;
                }
                if (bounds.MaxX > maxX)
                {
                    maxX = bounds.MaxX;
                }
                if (bounds.MinY < minY)
                {
                    minY = bounds.MinY;
                }
				if (bounds.MaxY > maxY)
				{
					maxY = bounds.MaxY;
				}
				// The values just assigned are read back to build the vertical span. For example,
				// elements with Y 0.8..2.0 and 0..0.5 give mountingHeight 0 and height 2.0.
				double elementMountingHeight = element.MountingHeight;
				double height = element.Height;
				if (elementMountingHeight < minHeight)
				{
					minHeight = elementMountingHeight;
				}
				if (elementMountingHeight + height > maxHeight)
				{
					maxHeight = elementMountingHeight + height;
				}
			}
			// The plane's X range gives width and distanceX, and its Y range gives thickness and
			// distanceY.
			width = maxX - minX;
            thickness = maxY - minY;
            mountingHeight = minHeight;
            height = maxHeight - minHeight;
            distanceX = minX;
            distanceY = minY;
        }

        protected override void MoveBy(Priteza.Geom2D.Vector2D offset)
        {
            // The plane origin is subtracted, so only the offset's direction and length reach 3D,
            // not the plane's position. For example, a plane offset of (1, 0) becomes the
            // surface's X axis scaled by 1.
            ConstructionFace face = Get.CurrentVisibleFace;

            Point3D origin = face.Surface.TransformTo3D(Point2D.Zero);
            Vector3D offset3D = face.Surface.TransformTo3D(offset.GetPoint()) - origin;

            // Only MuralOnFace, MuralOnFaceEx and RoomObjectOnFace elements are translated. Any
            // other Transformed2DObject counts toward the bounds but is not moved.
            List<RoomElement> roomElements = 
                    (from muralOnFace in elements.OfType<MuralOnFace>() select muralOnFace.Mural).Cast<RoomElement>().ToList();
            roomElements.AddRange(from muralOnFace in elements.OfType<MuralOnFaceEx>() select muralOnFace.Mural);
            roomElements.AddRange(from roomObjectOnFace in elements.OfType<RoomObjectOnFace>() select roomObjectOnFace.RoomObject);

            Command.Processor.Do(new TranslateElementsCommand(CommandsStrings.MOVE_ROOM_ELEMENTS, roomElements, offset3D, Get.UIManager.WorkMode, false), true);
        }
        public override double MountingHeight
        {
            get
            {
                return mountingHeight;
            }
            set
            {
                // A height change becomes a vertical plane offset sent through MoveBy. For
                // example, going from 0.8 to 1.0 moves everything by (0, 0.2).
                Vector2D offset = new Vector2D(0.0, value - mountingHeight);
                this.MoveBy(offset);
                mountingHeight = value;
            }
        }
    }
}
