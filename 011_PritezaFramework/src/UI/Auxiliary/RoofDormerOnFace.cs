/*
 * Builds 2D shapes for the roof dormers that meet the roof bevel above a wall face, so they can be
 * laid out on that face. GetRoofDormersOnFace walks the connection surfaces of the bevel's bottom
 * face and matches each one to the first dormer of the current level that contains it. For each
 * match it builds two objects. The first is a contour projected onto the bevel face and raised by
 * the wall height. The second is the dormer's bottom face projected onto the wall face and shifted
 * so its lowest Y meets the contour's. The contour hangs off the second object through Contour,
 * and only the second objects are returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;

namespace Priteza.Framework.UI.Auxiliary
{

	public class RoofDormerOnFace : Geom2D.Transformed2DObject
	{
		#region fields

		private RoofDormerOnFace m_contour;
		private RoofDormer m_roofDormer;
		private readonly Surface m_surface;

		#endregion
		#region constructor
		
		/// <summary>
		/// Location is taken from the minimum corner of the bounds of the shape as passed in, not
		/// of the normalized shape given to the base.
		/// </summary>
		public RoofDormerOnFace(RoofDormer roofDormer, Surface surface, Geom2D.Shapes.Area shape)
			:   base(NormalizeShape(shape))
		{
			m_roofDormer = roofDormer;
			m_surface = surface;
			Geom2D.Shapes.Rectangle2D bounds = shape.GetBounds();
			Location = new Geom2D.Point2D(bounds.MinX, bounds.MinY);
		}

		#endregion

		#region properties



		public RoofDormerOnFace Contour
		{
			get { return m_contour; }
			set { m_contour = value; }
		}

		public RoofDormer RoofDormer
		{
			get { return m_roofDormer; }
		}

		public Surface Surface
		{
			get { return m_surface; }
		}

		/// <summary>
		/// The angle is reported as NaN whatever the shape.
		/// </summary>
		public override double Angle
		{
			get { return Double.NaN; }
		}

		#endregion

		#region QueryObjectsOnFace

		public static ICollection GetRoofDormersOnFace(WallFace wallFace)
		{
			if (wallFace == null)
				throw new ArgumentNullException("wallFace");
			
			ConstructionFace bottomFace = wallFace.Wall.RoofBevel.BottomFace;

			ArrayList retArray = new ArrayList();

			foreach (Surface surface in bottomFace.GetAllConnectionSurfaces())
			{
				foreach (RoofDormer roofDormer in Get.CurLevel.RoofDormers)
				{
					if (roofDormer.ContainsSurface(surface))
					{
						Geom2D.Shapes.Area shape = bottomFace.Surface.Project(surface.MainRegion.FullArea, surface, true);

						// Raising by the wall height moves, for example, a projected bottom Y of
						// -50 on a 250-high wall to 200; that minimum Y becomes the reference for
						// aligning the dormer face.
						shape.Transform(Geom2D.Shapes.AffineTransform.GetTranslateInstance(0, wallFace.Wall.Height));
						double wallFaceTopProjected = shape.GetBounds().MinY;
						RoofDormerOnFace contour = new RoofDormerOnFace(roofDormer, surface, shape);
						ConstructionFace roofDormerConstruction = roofDormer.BottomFace;
						shape = wallFace.Surface.Project(roofDormerConstruction.Surface.MainRegion.FullArea, roofDormerConstruction.Surface, true);

						// dif lines up the lowest points: with a reference of 200 and a projected
						// dormer minimum of 40, dif is 160 and the dormer shape moves up by 160.
						double dif = wallFaceTopProjected - shape.GetBounds().MinY;

						shape.Transform(Geom2D.Shapes.AffineTransform.GetTranslateInstance(0, dif));

						RoofDormerOnFace roofDormerOnFace = new RoofDormerOnFace(roofDormer, roofDormerConstruction.Surface, shape);
						roofDormerOnFace.Contour = contour;
						retArray.Add(roofDormerOnFace);
						// Stops at the first dormer that contains this surface, so each surface
						// yields at most one entry; a dormer containing several surfaces still
						// gets one entry per surface.
						break;
					}
				}
			}

			return retArray;
		}

		#endregion
		#region copy

		protected override Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
		{
			return new RoofDormerOnFace(this, mapDict);
		}

		private RoofDormerOnFace(RoofDormerOnFace from, IDictionary<Datamodel.Details.Common.DeepCloneable, Datamodel.Details.Common.DeepCloneable> mapDict)
			: base(from, mapDict)
		{
			m_surface = CopyIfNotNull(from.m_surface, mapDict);
			m_contour = CopyIfNotNull(from.m_contour, mapDict);
			m_roofDormer = CopyIfNotNull(from.m_roofDormer, mapDict);
		}

		#endregion

	}

}
