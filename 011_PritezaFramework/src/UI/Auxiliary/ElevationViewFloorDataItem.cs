/*
 * Carries one face's data for an elevation view: its view segment, construction face, outline path
 * and three area projections.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

using Priteza.Datamodel.Architect;

namespace Priteza.Framework.UI.Auxiliary
{
	public class ElevationViewFloorDataItem
	{
		public ElevationViewFloorDataItem(Segment2D viewSegment, ConstructionFace face, GeneralPath area)
		{
			ViewSegment = viewSegment;
			Face = face;
			Area = area;
		}

		public Segment2D ViewSegment { get; set; }
		public ConstructionFace Face { get; set; }
		public GeneralPath Area { get; set; }
		/// <summary>
		/// These three projections are not set by the constructor and stay null until assigned.
		/// </summary>
		public Area WallShapeProjection { get; set; }
		public Area RoofBevelShapeProjection { get; set; }
		public Area CutRoofBevelShapeProjection { get; set; }
	}
}
