/*
 * Models a surface lying in one plane: 2D points of its main region map to 3D through the stored
 * Plane, and GlobalPlane adds the global transform so surfaces can be compared across
 * constructions. The region can come from four corners, from a plane and shape, or from a ring of
 * light planes, and it can be cut by a plane. Joining makes one main region the master of others,
 * and BreakeJointInternal and OnDisconnectAll undo this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.RoofDormers;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	[Serializable]
	public class PlaneSurface : Surface {
		private Plane m_plane;

		public PlaneSurface( SurfaceType type ) : base( type ) {
			m_plane = new Plane();
		}

		/// <summary>
		/// Passing NaN keeps p1's own Z as the plane's base height.
		/// </summary>
		private PlaneSurface( Point3D p1, Point3D p2, Point3D p3, Point3D p4 )
			: this(p1, p2, p3, p4, double.NaN) {
		}
		public PlaneSurface( Plane plane, SurfaceType type ) : base( type ) {
			this.m_plane = plane;
		}
		/// <summary>
		/// With p1 as origin, the X axis runs from p1 to p4 and the Y axis from p2 to p1. A non-NaN
		/// floorHeight replaces only the origin's Z. The corners p1 to p4 are projected in that
		/// order and closed into the outline of the main region.
		/// </summary>
		public PlaneSurface( Point3D p1, Point3D p2, Point3D p3, Point3D p4, double floorHeight ) 
			: this( SurfaceType.Undefined ) {
			Vector3D baseX = p4 - p1;
			baseX.Normalize();
			Vector3D baseY = p1 - p2;
			baseY.Normalize();
			Point3D basePoint = p1;
			if ( !double.IsNaN( floorHeight ) ) {
				basePoint.Z = floorHeight;
			}
			Plane = new Plane( basePoint, baseX, baseY, false );

			GeneralPath gp = new GeneralPath();
			gp.MoveTo( Project( p1 ) );
			gp.LineTo( Project( p2 ) );
			gp.LineTo( Project( p3 ) );
			gp.LineTo( Project( p4 ) );
			gp.ClosePath();
			MainRegion.FullArea = new Area( gp );
		}
		public PlaneSurface( Plane plane, Shape shape ) : this( SurfaceType.ConstructionSide ) {
			Plane = plane;
			MainRegion.FullArea = new Area( shape );
		}
		public Plane Plane {
			get { return m_plane; }
			set { m_plane = value; }
		}

		/// <summary>
		/// Recomputed on each read from GlobalTransform. The comparison, cut and angle code use it
		/// instead of the local Plane.
		/// </summary>
		public Plane GlobalPlane {
			get {
				return m_plane.BuildTransforedPlane( GlobalTransform );
			}
		}
		public override Point3D TransformTo3DLocal( Point2D p ) {
			return Plane.TransformTo3D( p );
		}

		public override Point2D ProjectLocal( Point3D p ) {
			return Plane.Project( p );
		}

		public override Vector3D GetNormalAtLocal( Point2D p ) {
			return Plane.Normal;
		}

		public override bool Reversed {
			get {
				return Plane.Reversed;
			}
		}

		/// <summary>
		/// Non-plane surfaces give Uncompatible. A pair that ComparePlanes rejects with tolerances
		/// 0.01 and 0.85 gives Different. Otherwise the sign of the normals' dot product decides: a
		/// positive value means Same, and 0 or NaN means Inversed.
		/// </summary>
		protected override SamePlaneResults CheckForSamePlane( Surface surface ) {
			PlaneSurface sfc = surface as PlaneSurface;
			if ( sfc != null ) {
				if ( !Plane.ComparePlanes( GlobalPlane, sfc.GlobalPlane, 0.01, 0.85 ) ) {
					return SamePlaneResults.Different;
				}

				double cosBetween = GlobalPlane.Normal * sfc.GlobalPlane.Normal;
				if ( !( cosBetween > 0 ) ) {
					return SamePlaneResults.Inversed;
				}
				return SamePlaneResults.Same;
			}
			return SamePlaneResults.Uncompatible;
		}

		/// <summary>
		/// The outline, FullArea or else Area, goes back to 3D through the other surface's plane,
		/// into global space by its construction's matrix, out again by the inverse of this
		/// construction's matrix, and then onto this plane. The same surface just gets a clone, and
		/// a non-plane surface throws.
		/// </summary>
		public override Area Project( Region region ) {
			Area result;
			Area area = region.FullArea;
			if ( area == null ) {
				area = region.Area;
			}
			Surface surface = region.Surface;
			if ( !(surface is PlaneSurface) ) {
				throw new NotImplementedException();
			}
			PlaneSurface ps = (PlaneSurface) surface;
			if ( this == ps ) {
				result = area.Clone();
			} else {
				Matrix34 m =  ps.Plane.InversedProjectionMatrix;
				if ( ps.Construction != null ) {
					m = m * ps.Construction.GlobalMatrix;
				}
				if ( Construction != null ) {
					m = m * Construction.GlobalMatrix.Inverse;
				}
				result = ( m * Plane.ProjectionMatrix ).CreateTransformedArea( area );
			}
			return result;
		}

		/// <summary>
		/// Each corner is where this plane meets two consecutive light planes, with the last plane
		/// paired with the first, so four side planes yield four corners in ring order. NaN corners
		/// are skipped. The collection must not be empty, because its last entry is read before the
		/// loop.
		/// </summary>
		public void CalculateArea( LightPlaneCollection planes ) {
			LightPlane lp = new LightPlane( Plane.BasePoint, Plane.Normal );
			LightPlane prev = planes[planes.Count - 1];
			GeneralPath gp = new GeneralPath();
			bool IsFirst = true;
			for ( int i = 0; i < planes.Count; i++ ) {
				LightPlane next = planes[i];
				Point3D cross = LightPlane.Intersect( lp, prev, next );
				prev = next;
				if ( !cross.IsNaN() ) {
					Point2D cross2D = ProjectLocal( cross );
					if ( IsFirst ) {
						IsFirst = false;
						gp.MoveTo( cross2D );
					} else {
						gp.LineTo( cross2D );
					}
				}
			}
			if ( !gp.IsEmpty() ) {
				gp.ClosePath();
			}
			gp.RoundValues();
			MainRegion.FullArea = new Area( gp );
		}

		public override Plane GetPlaneAt( Point2D p ) {
			return Plane.Clone();
		}

		/// <summary>
		/// The global plane is intersected with cutPlane, and the resulting line is projected into
		/// this surface. CutArea's result for cutDirection becomes the new full area. When there is
		/// no usable line, the region is emptied only if the signed D comparison holds; otherwise
		/// it is left unchanged.
		/// </summary>
		public override void Cut( LightPlane cutPlane, bool cutPlaneReversed, Directions cutDirection ) {
			LightPlane lp = (LightPlane) GlobalPlane;
			StreightLine3D line = LightPlane.Intersect( lp, cutPlane );
			Area toRemove = null;
			if ( line != null ) {
				StreightLine2D line2D = line.ProjectTo( GlobalPlane );
				if ( line2D != null ) {
					toRemove = line2D.CutArea( MainRegion.FullArea, cutDirection );
				}
			}
			if ( toRemove == null ) {
				if ( ( cutPlaneReversed ? 1 : -1 ) * cutPlane.D < lp.D ) {
					toRemove = new Area();
				}
			}
			if ( toRemove != null ) {
				MainRegion.FullArea = toRemove;
			}
		}

		protected override void InnerJoin( Surface surface ) {
			if ( !IsNearForJoint( this, surface ) ) {
				//Проверяем сравнимо ли по положению с текущим сечением
				return;
			}
			JoinSurfaces( this, surface );
		}

		private static bool IsNearForJoint( Surface s1, Surface s2 ) {
			Area b1 = s1.MainRegion.FullArea;
			Area b2 = s1.Project( s2.MainRegion.FullArea, s2, true );
			
			return ShapeComparator.IsAjusted( b1, b2 );
		}

		/// <summary>
		/// The master region with the larger area is passed first, except that a wall is passed
		/// first when it meets a larger roof-dormer surface. With equal areas, the region whose
		/// connector lies farther from the origin goes first, and a tie in distance puts r2 first.
		/// </summary>
		private static void JoinSurfaces( Surface s1, Surface s2 ) {
			MainRegion r1 = s1.GetMasterSurface().MainRegion;
			MainRegion r2 = s2.GetMasterSurface().MainRegion;
			double s1Square = r1.FullArea.CalculateArea();
			double s2Square = r2.FullArea.CalculateArea();
			if ( s1Square > s2Square ) {
				if ( ( s2.Type == SurfaceType.Wall ) && ( s1.Construction is RoofDormers.RoofDormer ) ) {
					JoinRegionsInternal( r2, r1 );
				} else {
					JoinRegionsInternal( r1, r2 );
				}
			} else if ( s1Square < s2Square ) {
				if ( ( s1.Type == SurfaceType.Wall ) && ( s2.Construction is RoofDormers.RoofDormer ) ) {
					JoinRegionsInternal( r1, r2 );
				} else {
					JoinRegionsInternal( r2, r1 );
				}
			} else {
				Point3D c1 = r1.Surface.Construction.GlobalConnector.Location;
				Point3D c2 = r2.Surface.Construction.GlobalConnector.Location;
				if ( c1.Distance( Point3D.Zero ) > c2.Distance( Point3D.Zero ) ) {
					JoinRegionsInternal( r1, r2 );
				} else {
					JoinRegionsInternal( r2, r1 );
				}
			}
		}


		/// <summary>
		/// Slaves that cannot join or lack a join plane are dropped. The others are kept only if a
		/// chain of adjacent outlines links them to the master. For example, if M touches A, A
		/// touches B and C touches neither, the search reaches A and then B, so only C is removed.
		/// </summary>
		protected override void BreakeJointInternal() {
			ArrayList toRemove = new ArrayList();
			ArrayList toCheck = new ArrayList();
			foreach ( MainRegion region in MainRegion.Slaves ) {
				if ( !region.GetSurfaceDirrect().CanJoin || !HasJoinPlane( region.Surface ) ) {
					toRemove.Add( region );
				} else {
					Area bounds = Project( region );
					toCheck.Add( new RegionAndBounds( region, bounds ) );
				}
			}

			ArrayList toProcess = new ArrayList();
			toProcess.Add( new RegionAndBounds( MainRegion, MainRegion.FullArea ) );
			// Breadth-first search: each region taken from the queue adds every adjacent
			// candidate. Those candidates leave toCheck only after the foreach, because the list
			// cannot change while it is being enumerated.
			while ( toProcess.Count > 0 && toCheck.Count > 0 ) {
				RegionAndBounds current = (RegionAndBounds) toProcess[0];
				toProcess.RemoveAt( 0 );
				int startRemove = toProcess.Count;
				foreach ( RegionAndBounds candidate in toCheck ) {
					if ( ShapeComparator.IsAjusted( current.Bounds, candidate.Bounds ) ) {
						toProcess.Add( candidate );
					}
				}
				for ( int i = toProcess.Count - 1; i >= startRemove; i-- ) {
					toCheck.Remove( toProcess[i] );
				}
			}

			foreach ( MainRegion region in toRemove ) {
				MainRegion.Slaves.Remove( region );
			}
			foreach ( RegionAndBounds regionAndBounds in toCheck ) {
				MainRegion.Slaves.Remove( regionAndBounds.Region );
			}
		}

		class RegionAndBounds {
			public MainRegion m_region;
			public Area m_bounds;
			public RegionAndBounds( MainRegion region, Area bounds ) {
				m_region = region;
				m_bounds = bounds;
			}

			public MainRegion Region {
				get { return m_region; }
			}

			public Area Bounds {
				get { return m_bounds; }
			}
		}

		/// <summary>
		/// A master first copies its slaves to an array, because Slaves cannot change while it is
		/// being enumerated. A slave removes itself from its master.
		/// </summary>
		protected override void OnDisconnectAll() {
			if ( MainRegion.IsMaster ) {
				MainRegion[] slaves = new ArrayList( MainRegion.Slaves ).ToArray( typeof( MainRegion ) ) as MainRegion[];
				foreach ( MainRegion slave in slaves ) {
					MainRegion.Slaves.Remove( slave );
				}
			} else {
				MainRegion.MasterRegion.Slaves.Remove( MainRegion );
			}
		}

		/// <summary>
		/// A plane through the origin is built from both global normals, with OrtY flipped when its
		/// normal points down. Each outline is projected into that plane as the segment between the
		/// minimum and maximum corners of its bounds. The magnitude is the angle between the two
		/// segments, and the sign comes from whether the summed normals point along the segment
		/// that leaves their crossing point. Any exception returns 0.
		/// </summary>
		public double GetGlobalAngle( PlaneSurface surface ) {
			try {
				Vector3D planeNormal1 = GlobalPlane.Normal;
				Vector3D planeNormal2 = surface.GlobalPlane.Normal;
				planeNormal1.Normalize();
				planeNormal2.Normalize();

				Point3D plane1 = new Point3D( planeNormal1.X, planeNormal1.Y, planeNormal1.Z );
				Point3D plane2 = new Point3D( planeNormal2.X, planeNormal2.Y, planeNormal2.Z );
				Plane nPlane = new Plane( Point3D.Zero, plane1, plane2 );
				if ( nPlane.Normal.Z < 0 ) {
					nPlane.OrtY = -nPlane.OrtY;
				}

				Point2D planePoint1 = nPlane.Project( plane1 );
				Point2D planePoint2 = nPlane.Project( plane2 );

				Vector2D pv1 = new Vector2D( planePoint1.X, planePoint1.Y );
				Vector2D pv2 = new Vector2D( planePoint2.X, planePoint2.Y );

				Area ar1 = (MainRegion.FullArea == null) ? MainRegion.GetAreaWithoutSlaves() : MainRegion.FullArea;
				Point2D p1 = ar1.GetBounds().Min;
				Point2D p2 = ar1.GetBounds().Max;

				Area ar2 = (surface.MainRegion.FullArea == null) ? surface.MainRegion.GetAreaWithoutSlaves() : surface.MainRegion.FullArea;
				Point2D p3 = ar2.GetBounds().Min;
				Point2D p4 = ar2.GetBounds().Max;

				Point2D n1 = nPlane.Project( GlobalPlane.TransformTo3D( p1 ) );
				Point2D n2 = nPlane.Project( GlobalPlane.TransformTo3D( p2 ) );
				Point2D n3 = nPlane.Project( surface.GlobalPlane.TransformTo3D( p3 ) );
				Point2D n4 = nPlane.Project( surface.GlobalPlane.TransformTo3D( p4 ) );

				Line2D l1 = new Line2D( n1, n2 );
				Line2D l2 = new Line2D( n3, n4 );

				Point2D cv = l1.CalculateCrossPoint( l2 );

				Vector2D lv;

				const double Sqprecision = 0.01;

				// An endpoint within 0.1 of the crossing (squared distance under 0.01) selects the
				// direction pointing away from it; if none is close, n1 to n2 is used.
				if ( n1.DistanceSqr( cv ) < Sqprecision ) {
					lv = new Vector2D( n1, n2 );
				} else if ( n2.DistanceSqr( cv ) < Sqprecision ) {
					lv = new Vector2D( n2, n1 );
				} else if ( n3.DistanceSqr( cv ) < Sqprecision ) {
					lv = new Vector2D( n3, n4 );
				} else if ( ( n4.DistanceSqr( cv ) < Sqprecision ) ) {
					lv = new Vector2D( n4, n3 );
				} else {
					lv = new Vector2D( n1, n2 );
				}
				lv.Normalize();
				Vector2D p = ( pv1 ) + ( pv2 );
				p.Normalize();
				double v = p * lv > 0 ? 1 : -1;

				Vector2D v1 = n2 - n1;
				Vector2D v2 = n3 - n4;
				v1.Normalize();
				v2.Normalize();

				double a12 = v1.GetAngle( v2 );
				return Math.Abs( a12 ) * -v;
			} catch ( Exception ) {
				return 0;
			}
		}
		protected PlaneSurface( SerializationInfo info, StreamingContext context ) : base( info, context ) {
			m_plane = (Plane) info.GetValue( "m_plane", typeof( Plane ) );
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			info.AddValue( "m_plane", m_plane );
		}
		/// <summary>
		/// A null main region gives NaN. If getFillRegionByDefault is set and p lies outside a
		/// non-null full area, the fill region decides: a tiled region adds its building material
		/// thickness (0 if none) to the main tile's thickness, a textured region gives its own
		/// thickness, and anything else gives 0. Otherwise the first non-NaN value among the
		/// visible regions in the hierarchy is returned, or 0.
		/// </summary>
		public override double GetThickness( Point2D p, bool getFillRegionByDefault = false ) {
			
			if (MainRegion == null) return double.NaN;
			if( getFillRegionByDefault && MainRegion.FullArea != null && !MainRegion.FullArea.Contains(p) ) {
				VisibleRegion vr = MainRegion.FillRegion as VisibleRegion;
				if( vr == null) { return 0;}

				TiledRegion tiledRegion = vr as TiledRegion;
				if( tiledRegion != null ) {
					return (vr.BuildingMaterial == null ? 0 : vr.BuildingMaterial.GetThickness()) +
						tiledRegion.TilingSchema.MainTile.Thickness;
				}
				TexturedRegion texturedRegion = vr as TexturedRegion;
				if( texturedRegion != null ) {
					return texturedRegion.Thickness;
				}
				return 0;
			}


			foreach ( Region region in MainRegion.RegionsInHiererhy ) {
				VisibleRegion vr = region as VisibleRegion;
				if ( vr != null ) {
					double value = vr.GetThickness( p );
					if ( !double.IsNaN( value ) ) {
						return value;
					}
				}
			}


			return 0;
		}

		public override void OnUpdate() {
		}

		protected override DeepCloneable DeepCloneHelper( IDictionary<DeepCloneable, DeepCloneable> mapDict ) {
			return new PlaneSurface( this, mapDict );
		}
		/// <summary>
		/// The plane is copied with Clone, not through mapDict.
		/// </summary>
		protected PlaneSurface( PlaneSurface srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict ) : base( srcObj, mapDict ) {
			m_plane = srcObj.m_plane.Clone();
		}
	}
}
