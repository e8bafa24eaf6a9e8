/*
 * Supplies snap targets taken from a DXF underlay's line work. The contour is rebuilt from all of
 * the underlay's layers and has an empty area, so snapping can only land on lines.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Additional;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.UnderlayImageFunctionality;

namespace Priteza.Framework.UI.Tools.Snaping
{
	class UnderlayDxfSnapping : PritezaSnapping
	{
		public UnderlayDxfSnapping(PritezaView view, UnderlayDxf underlayDxf) : base(view)
		{
			if (underlayDxf == null)
			{
				throw new ArgumentNullException("underlayDxf");
			}

			UnderlayDxf = underlayDxf;
		}

		public UnderlayDxf UnderlayDxf { get; set; }

		protected override void SetContour()
		{
			Geom2D.Line2DCollection lineTemp = new Geom2D.Line2DCollection();
			// Each layer's path is first placed with the underlay's matrix, so the snap lines
			// match where the drawing appears on screen.
			foreach (UnderlayDxfLayer layer in UnderlayDxf.Layers)
			{
				lineTemp.AddRange(
					Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(
						layer.GeneralPath.CreateTransformedPath(UnderlayDxf.Matrix)));
			}

			SetContour(new Tools.Snaping.Contour(Geom2D.Shapes.Area.Empty, lineTemp));
		}
	}
}
