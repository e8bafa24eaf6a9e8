/*
 * Supplies snap targets for a raster underlay from the outline of the image as placed. The outline
 * is rebuilt each time the snapping objects are requested. Nothing is produced unless object
 * snapping is switched on.
 */
using System;
using Priteza.Datamodel.Additional;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.UI.Tools.UnderlayImageFunctionality;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Tools.Snaping
{
    class UnderlayImageSnapping : PritezaSnapping
    {
        public UnderlayImageSnapping(PritezaView view, Underlay underlayImage) : base(view)
        {
            if (underlayImage == null)
            {
                throw new ArgumentNullException("underlayImage");
            }

            UnderlayImage = underlayImage as UnderlayImage;
        }

        public UnderlayImage UnderlayImage { get; set; }

		protected override Tools.Snaping.SnappingObjectCollection CreateSnappingObjects()
		{
			Tools.Snaping.SnappingObjectCollection objects = 
        new Tools.Snaping.SnappingObjectCollection();
			// Snap targets exist only while the ToObjects flag is set in the global snap mode.
			// Otherwise the collection comes back empty.
			if ((Get.UIManager.SnapMode & ToolSnapModes.ToObjects) == 
        ToolSnapModes.ToObjects)
			{
				SetContour();
				if (Contour != null)
				{
					// A clone of the shared Contour is added, not the instance itself.
					objects.Add(Contour.Clone() as Tools.Snaping.SnappingObject);
				}
			}

			return objects;
		}

		protected override void SetContour()
		{
			// The image's outline area is rotated by the underlay's angle and moved to its
			// location. ShapeOnPlane then gives the rectangle as it appears in the view.
			Transformed2DObject underLayImage = new Transformed2DObject(
				new Geom2D.Shapes.Area(UnderlayImage.Shape));
			underLayImage.Angle = UnderlayImage.Angle;
			underLayImage.Location = UnderlayImage.Location;
			SetContour(new Tools.Snaping.Contour(underLayImage.ShapeOnPlane));
		}
	}
}
