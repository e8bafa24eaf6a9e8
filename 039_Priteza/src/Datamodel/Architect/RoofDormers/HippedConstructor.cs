/*
 * Span-based dormer constructor that adds one sloped hip face to the dormer and one to its outer
 * part, then rebuilds both on each update. The inner hip plane passes through the dormer's
 * mid-width at LowerHeight and tilts by HippedAngle. The outer plane is a reversed copy of the
 * inner plane, shifted by the outer part's height difference and the dormer wall thickness. The
 * dormer's inner faces are then cut by the inner plane. AddAdvancedSurfaces must run before any
 * update, because both hip faces are read as index 0 of their AdvancedFaces lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	/// <summary>
	/// Summary description for HippedConstructor.
	/// </summary>
	[Serializable()]
	public class HippedConstructor : SpanConstructor
	{
		#region Public Constructors

		public HippedConstructor() : base()
		{
		}

		#endregion //Public Constructors

		#region RoofDormer Advanced Behaviour

		public override void UpdateRoofDormer()
		{
			// The inner face must be built first, because UpdateOuterHippedFace copies its plane.
			base.UpdateRoofDormer();
			this.UpdateInnerHippedFace();
			this.UpdateOuterHippedFace();
			// Trims the dormer's inner faces against the freshly built inner hip plane.
			RoofDormer.CutInnerFaces(
				InnerHippedSurface.GlobalPlane,
				InnerHippedSurface.GlobalPlane.Reversed,
				Directions.Counterclockwise);
			Area area = OuterHippedSurface.MainRegion.FullArea;
			OuterHippedSurface.MainRegion.FullArea = area;
		}

		private void UpdateOuterHippedFace()
		{
			PlaneSurface stringerSurface = OuterHippedSurface;

			// Example: OuterPartLowerHeight 1300, LowerHeight 1000 and WallThickness 100 shift the
			// reversed base point by (0, 300, 100).
			Plane p = InnerHippedSurface.Plane.Clone();
			p.Reverse();
			p.BasePoint += new Vector3D(0, 
				this.OuterPartLowerHeight - this.LowerHeight,
				this.RoofDormer.WallThickness);
			stringerSurface.Plane = p;
			// Projects the outer part onto the new plane, then cuts the result by the plane of the
			// outer part's top face. The cast requires that top face to be planar.
			RoofDormer.OuterPart.ProjectFullArea(stringerSurface, null);
			PlaneSurface topSurface = (PlaneSurface)RoofDormer.OuterPart.TopFace.Surface;
			stringerSurface.Cut(topSurface.GlobalPlane, topSurface.Plane.Reversed, Directions.Clockwise);
		}

		private void UpdateInnerHippedFace()
		{
			PlaneSurface stringerSurface = InnerHippedSurface;

			Plane stringerPlane = new Plane(false);
			// Anchors the plane at half the dormer width, at the top of the lower group, at z = 0.
			stringerPlane.BasePoint = new Point3D(RoofDormer.Width / 2, LowerHeight, 0);
			// HippedAngle is in degrees and is converted to radians here. The rotated X axis gives
			// the plane's Y direction inside the y–z plane.
			Vector2D ortY = Vector2D.OrtX.Rotate(-HippedAngle * Math.PI / 180);
			stringerPlane.OrtY = new Vector3D(0, ortY.X, ortY.Y);
			stringerPlane.Reverse();
			stringerSurface.Plane = stringerPlane;
			// Projects the whole dormer onto the hip plane, then cuts it by the bottom face's
			// plane so the hip stops there.
			RoofDormer.ProjectFullArea(stringerSurface, null);
			PlaneSurface bottomSurface = (PlaneSurface)RoofDormer.BottomFace.Surface;
			stringerSurface.Cut(bottomSurface.GlobalPlane, bottomSurface.Plane.Reversed, Directions.Counterclockwise);
		}

		#endregion //RoofDormer Advanced Behaviour

		#region Hipped Params

		/// <summary>
		/// Наклон ската
		/// </summary>
		private PlaneSurface InnerHippedSurface
		{
			get { return (PlaneSurface)InnerHippedFace.Surface; }
		}

		/// <summary>
		/// Наклон ската
		/// </summary>
		private PlaneSurface OuterHippedSurface
		{
			get { return (PlaneSurface)OuterHippedFace.Surface; }
		}

		/// <summary>
		/// Наклон ската
		/// </summary>
		public double HippedAngle
		{
			get 
			{
				return m_hippedAngle;
			}
			set 
			{
				m_hippedAngle = value;
			}
		}

		/// <summary>
		/// Наклон ската
		/// </summary>
		public ConstructionFace InnerHippedFace
		{
			// Valid only after AddAdvancedSurfaces has added this face at index 0.
			get { return RoofDormer.AdvancedFaces[0]; }
		}

		private ConstructionFace OuterHippedFace
		{
			get { return RoofDormer.OuterPart.AdvancedFaces[0]; }
		}

		#endregion //Hipped Params

		/// <summary>
		/// Adds two planar diagonal faces with empty areas, one to the dormer and one to its outer
		/// part. UpdateRoofDormer later gives them their planes and outlines.
		/// </summary>
		public override void AddAdvancedSurfaces()
		{
			base.AddAdvancedSurfaces();
			ConstructionFace f1 = new ConstructionFace(new PlaneSurface(SurfaceType.MuralDiagonal));
			f1.Surface.MainRegion.FullArea = new Area();
			RoofDormer.AdvancedFaces.Add(f1);
			ConstructionFace f2 = new ConstructionFace(new PlaneSurface(SurfaceType.MuralDiagonal));
			f2.Surface.MainRegion.FullArea = new Area();
			RoofDormer.OuterPart.AdvancedFaces.Add(f2);
		}

		#region Serialization

		#region BinarySerialization

		protected HippedConstructor( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			// The key must match the one written in GetObjectData.
			m_hippedAngle = info.GetDouble("m_hippedAngle");
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
			info.AddValue("m_hippedAngle", m_hippedAngle);
		}

		#endregion

		#region DeepClone

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new HippedConstructor(this, mapDict);
		}

		protected HippedConstructor( HippedConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base(s, mapDict)
		{
			this.m_hippedAngle = s.m_hippedAngle;
		}

		#endregion //DeepClone

		#endregion //Serialization

		#region Private fields
		/// <summary>
		/// Default hip slope of 45 degrees.
		/// </summary>
		double m_hippedAngle = 45;
		#endregion //Private fields
	}
}
