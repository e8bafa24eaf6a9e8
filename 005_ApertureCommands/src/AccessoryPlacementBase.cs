/*
 * Works out where accessory objects go on the walls of a room and adds them through room commands.
 * To find wall space, it starts from a segment along a wall face and cuts out apertures, murals
 * and room objects that overlap a height band. It then aligns the object in the first free stretch
 * that fits. ChangedObjects and PlacedObjects build up across calls, including entries taken over
 * from nested commands, which clear their own lists afterwards. Subclasses control the height
 * bounds, the candidate objects and the objects that are not treated as obstacles.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.Sani;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Math = System.Math;

namespace ApertureCommands
{
	/// <summary>
	/// Base class for a commands that places accessories.
	/// </summary>
	public abstract class AccessoryPlacementBase : RoomCommandBase3
	{
		#region Constants

		/// <summary>
		/// Used here as the base for the extra obstacle height given to washbasin cabinet mirrors
		/// in GetMaxExtraHeight.
		/// </summary>
		protected const double ReferenceHeight = 200;
		protected const double ReferenceWidth = 65;
		protected const double ReferenceDepth = 30;

		#endregion Constants

		#region Constructor

		protected AccessoryPlacementBase(AccessorySet aSet, string aDescription)
			: base(aDescription)
		{
			// Both lists start empty and stay owned by this command. Callers and parent commands
			// read them after each run to learn what was removed or added.
			AccessorySet = aSet;
			ChangedObjects = new List<RoomObject>();
			PlacedObjects = new List<RoomObject>();
		}

		#endregion Constructor

		#region Fields / Properties

		protected AccessorySet AccessorySet { get; set; }

		public List<RoomObject> ChangedObjects { get; private set; }

		public List<RoomObject> PlacedObjects { get; private set; }

		/// <summary>
		/// NaN means no lower bound. ClampMountingHeight skips a limit that is NaN, so the base
		/// class leaves the default height as it is.
		/// </summary>
		protected virtual double LowerBoundHeight => double.NaN;

		protected virtual double UpperBoundHeight => double.NaN;

		#endregion Fields / Properties

		#region Methods

		/// <summary>
		/// The object's default mounting height kept within this placement's lower and upper bound.
		/// </summary>
		protected double GetBaseMountingHeight(ISanitary aObject)
		{
			return ClampMountingHeight(aObject, LowerBoundHeight, UpperBoundHeight);
		}

		protected double ClampMountingHeight(ISanitary aObject, double aLowerLimit, double aUpperLimit)
		{
			// The object's default height is the starting value. A limit replaces it only when the
			// default lies outside that limit. For example, a default of 80 with a lower limit of
			// 100 gives 100, and with an upper limit of 70 it gives 70. The lower limit is checked
			// first, so it wins if both limits are violated.
			var aHmin = aObject.GetDefaultMountingHeight(aObject.Height);

			if (!double.IsNaN(aLowerLimit) && aLowerLimit > aHmin)
			{
				// Object can be placed above lower limit
				return aLowerLimit;
			}

			if (!double.IsNaN(aUpperLimit) && aUpperLimit < aHmin)
			{
				// Object can be placed below upper limit
				return aUpperLimit;
			}

			return aHmin;
		}

		protected List<RoomObject> GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes aCategory)
		{
			return SanitaryCategoryResolver.GetObjectsByType(aCategory, EffectiveRoom);
		}

		/// <summary>
		/// The towel of the set that hangs on a towel holder, or null when the set has none.
		/// </summary>
		protected ISanitary GetHangingTowel()
		{
			List<ISanitary> towels = AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.Towels);
			return towels.Count > 0 ? towels[0] : null;
		}

		protected Command PlaceOnWall(ISanitary aObject, double aDist, PlacementSettings aData)
		{
			// Finds a free stretch beside aData.P1 on the face and places the object in it.
			// Returns DoNothing when the probe misses the face or the stretch is reversed or
			// narrower than the object.
			Point2D pt1, ptm = default(Point2D), ptf;

			// The face extent is widened across collinear neighbouring faces for the object's
			// height band, so the stretch can run past the face's own ends.
			GetFaceExtent(aData.Face, aData.Hmin, aData.Hmin + aObject.Height, out pt1, out ptf);

			var sg2 = new Segment2D(pt1, ptf);
			// Probe built from aData.P1 and the face normal scaled by 300. Its crossing with the
			// extended face gives ptm, the foot point that every distance below is measured from.
			var sg3 = new Segment2D(aData.P1, aData.Face.GlobalDirection.Normal() * 300);
			if (sg2.CrossedWith(sg3, out ptm, true) == false)
			{
				return Command.DoNothing;
			}

			var pt0 = aData.PlaceLeft ? pt1 : ptf;
			// The reach from ptm: MaxDist plus half the object width, capped by Offset and by the
			// distance to the chosen face end, minus Margin. For example, MaxDist 400 and width 60
			// give 430; Offset 350 caps it at 350; if the face end is 500 away the cap stays 350,
			// and Margin 10 leaves 340.
			var yDist = aData.MaxDist + aObject.Width / 2;

			if (!double.IsNaN(aData.Offset) && yDist > aData.Offset)
			{
				yDist = aData.Offset;
			}

			yDist = Math.Min(yDist, ptm.Distance(pt0)) - aData.Margin;

			var v = aData.Face.GlobalDirection;

			var minD = aData.MinDist;

			// When Hmin is below aDist, the start offset used for the left-side segment is not
			// allowed to go negative.
			if (aData.Hmin < aDist)
			{
				minD = Math.Max(minD, 0);
			}

			var segm = aData.PlaceLeft ? new Segment2D(ptm - v * yDist, ptm - v * minD) : new Segment2D(ptm + v * aData.MinDist, ptm + v * yDist);

			// The dot product rejects a segment that runs against the face direction, which
			// happens when the reach is smaller than the start offset.
			if (new Vector2D(segm.P1, segm.P2) * v <= 0 || segm.P1.Distance(segm.P2) < aObject.Width)
			{
				return Command.DoNothing;
			}

            var distD = segm.Distance(aData.P2);
            // The outline closes a four-point area between the segment and aData.P2. The extra
            // point lies off the outer end by half of aData.P2's distance to the segment. The
            // vertex order depends on the placement side. The resulting area is the region checked
            // for murals and objects.
            Point2D bottom = (aData.PlaceLeft ? segm.P1 : segm.P2) - v.Normal() * distD / 2;
            List<Point2D> shape = aData.PlaceLeft ? new List<Point2D> { segm.P2, segm.P1, bottom, aData.P2 }
                : new List<Point2D> { segm.P2, segm.P1, aData.P2, bottom };
            return PlaceWithinSegment(shape, segm, aData.Face, aObject, aData.Hmin, aData.Alignment, null, aData.LowerSpace, aData.UpperSpace);
        }

		/// <summary>
		/// Leaves aPoint1 and aPoint2 at the face's own ends when no neighbour joins it. Room walls
		/// are processed first, then mural faces that span the whole band.
		/// </summary>
		protected void GetFaceExtent(ConstructionFace aFace, double aLowerZ, double upperZ, out Point2D aPoint1, out Point2D aPoint2)
		{
			//Find start and end points including face wall
			aPoint1 = aFace.GlobalStartPoint;
			aPoint2 = aFace.GlobalEndPoint;

			foreach (var wallFace in EffectiveRoom.WallFaces)
			{
				CorrectBoundaries(aFace, (ConstructionFace) wallFace, ref aPoint1, ref aPoint2);
			}

			//Find start and end points including objects
			var objFaces = GetWallFacesInHeightRange(aLowerZ, upperZ, true);

			foreach (var objFace in objFaces)
			{
				CorrectBoundaries(aFace, objFace, ref aPoint1, ref aPoint2);
			}
		}

		private void CorrectBoundaries(ConstructionFace aFace, ConstructionFace anOtherFace, ref Point2D aPoint1, ref Point2D aPoint2)
		{
			// Skips the face itself; otherwise it would match its own ends.
			if (aFace == anOtherFace)
			{
				return;
			}

			var n2 = anOtherFace.GlobalDirection;
			// Only faces running the same way (direction dot product within 1e-6 of 1) are joined.
			// They must meet end to start within a tolerance of 1. A face ending at aPoint1
			// extends the start backwards, and a face starting at aPoint2 extends the end
			// forwards.
			if (Math.Abs(aFace.GlobalDirection * n2 - 1) < 1e-6)
			{
				if (aPoint1.Equals(anOtherFace.GlobalEndPoint, 1))
				{
					aPoint1 = anOtherFace.GlobalStartPoint;
				}
				else if (aPoint2.Equals(anOtherFace.GlobalStartPoint, 1))
				{
					aPoint2 = anOtherFace.GlobalEndPoint;
				}
			}
		}

		protected Command PlaceWithinSegment(List<Point2D> aFreeShape, Segment2D aSegment, ConstructionFace aFace, ISanitary aObject, double aHmin, HorizontalAlignment anAlignment, Line2D aPerpLine = null, double aLowerSpace = 0, double anUpperSpace = 0)
		{
			var aObst = new GeneralPath();
			// An outline with fewer than three points leaves the path empty, so no obstacle area
			// is passed on.
			if (aFreeShape.Count > 2)
			{
				aObst.MoveTo(aFreeShape[0]);
				for (var i = 1; i < aFreeShape.Count; i++)
				{
					aObst.LineTo(aFreeShape[i]);
				}

				aObst.ClosePath();
			}

			var aObstacles = aObst.IsEmpty() ? null : new Area(aObst);

			// The height band is the object's height widened by the requested clearance below and
			// above. Obstacles anywhere in that band block the stretch.
			var upperZ = aHmin + aObject.Height;
			upperZ += anUpperSpace;

			var lowerZ = aHmin - aLowerSpace;

			var segments = GetFreeSegments(aSegment, aFace, aObject.Width, lowerZ, upperZ, aObstacles);

			if (segments.Count == 0)
			{
				return Command.DoNothing;
			}

			// aPerpLine is passed on unchanged. When it is null, the first fitting position is
			// used without the wall-distance check.
			return PlaceOnFaceSegments(aObject, aFace, segments, aPerpLine, anAlignment, aHmin);
		}

		public static Vector2D GetRotationDirection(RoomElement aRoomElement)
		{
			var direction = Vector2D.OrtX;
			// RotationZ is in degrees. Rounding to 6 decimals turns values like cos(90°) ≈ 6e-17
			// into exact 0, so axis-aligned objects get exact unit directions.
			direction = direction.Rotate(aRoomElement.GlobalConnector.RotationZ * Math.PI / 180);
			return new Vector2D(Math.Round(direction.X, 6), Math.Round(direction.Y, 6));
		}

		protected List<Segment2D> GetFreeSegments(Segment2D aFreeSegment, ConstructionFace aFace, double aWidth, double aLowerZ, double upperZ, Area aObstacles)
		{
			// A segment shorter than the width cannot fit the object, so the method returns an
			// empty list rather than null.
			if (aFreeSegment.P1.Distance(aFreeSegment.P2) < aWidth)
			{
				return new List<Segment2D>();
			}

			var segments = new List<Segment2D> { aFreeSegment };

			//Find start and end points including face wall and another objects

			#region Room walls

			GetFaceExtent(aFace, aLowerZ, upperZ, out var outPoint1, out var outPoint2);
			// This line along the extended face is the reference for every cut. Positions are
			// distances from its first point in the direction of its second point.
			var perpLine = new Line2D(outPoint1, outPoint2);
			SubtractRoomWalls(segments, aFace, aLowerZ, upperZ, perpLine);

            // Pieces shorter than the object are dropped after each stage. An empty list returns
            // early and skips the remaining stages.
            DeleteShortSegments(segments, aWidth);
			if (segments.Count == 0)
			{
				return segments;
			}

			#endregion Room walls

			#region Obstacles from murals

			SubtractObstacles(segments, aObstacles, aFace, aLowerZ, upperZ, perpLine);
			DeleteShortSegments(segments, aWidth);
			if (segments.Count == 0)
			{
				return segments;
			}

			#endregion Obstacles from murals

			#region Obstacles from objects

			// Room objects are cut last. They also use the obstacle area, with object-specific
			// extra heights.
			SubtractVirtualObstacles(segments, aObstacles, perpLine, aLowerZ, upperZ);
			DeleteShortSegments(segments, aWidth);

			#endregion Obstacles from objects

			return segments;
		}

		private void DeleteShortSegments(List<Segment2D> aSegments, double aWidth)
		{
			// Iterates backwards so RemoveAt does not shift elements that have not been checked
			// yet.
			for (var i = aSegments.Count - 1; i >= 0; i--)
			{
				if (aSegments[i].P1.Distance(aSegments[i].P2) < aWidth)
				{
					aSegments.RemoveAt(i);
				}
			}
		}

		private void SubtractRoomWalls(List<Segment2D> aSegments, ConstructionFace aFace, double aLowerZ, double upperZ, Line2D aPerpLine)
		{
			if (aSegments.Count == 0)
			{
				return;
			}

			var p1 = aPerpLine.GetP1();
			var p2 = aPerpLine.GetP2();
			var v = new Vector2D(p1, p2);
			v.Normalize();
			// v2 points to the room side of the reference line. A window or opening whose plane
			// normal does not point that way is ignored.
			var v2 = -v.Normal();

			foreach (var face in aFace.Construction.Apertures)
			{
				// The aperture's height is relative to its construction, so the construction's own
				// mounting height is added. Apertures fully above or below the band are ignored.
				var z = face.MountingHeight + aFace.Construction.GlobalMountingHeight;
				if (z > upperZ || z + face.Height < aLowerZ)
				{
					continue;
				}

				if (face.Type == ApertureTypes.Window || face.Type == ApertureTypes.Opening)
				{
					var pln = face.BasePlane.Normal;
					if (new Vector2D(pln.X, pln.Y) * v2 <= 0)
					{
						continue;
					}
				}

				var x = face.BasePlane.OrtX;
				var xx = new Vector2D(x.X, x.Y);

				if (xx.IsZero())
				{
					continue;
				}

				// When the aperture's x axis runs with the line, its Distance is measured from p1.
				// Otherwise it is mirrored from the far end. For example, on a 400 line with
				// Distance 50 and Width 100, the reversed case cuts 250 to 350.
				var section1 = xx * v > 0 ? face.Distance : p1.Distance(p2) - face.Distance - face.Width;
				var section2 = section1 + face.Width;

				SubtractSection(aSegments, p1, v, section1, section2);
			}
		}

		private void SubtractObstacles(List<Segment2D> aSegments, Area aObstacle, ConstructionFace aFace, double aLowerZ, double upperZ, Line2D aPerpLine)
		{
			if (aSegments.Count == 0)
			{
				return;
			}

			// The bounds test is a cheap check before the exact area intersection.
			var bounds = aObstacle.GetBounds();

			foreach (Mural obstacle in EffectiveRoom.Murals)
			{
				// The mural that owns the face is skipped; otherwise it would cut away its own
				// wall.
				if (obstacle == aFace.Construction)
				{
					continue;
				}

				var minZ = obstacle.GlobalMountingHeight;

				// The comparisons are strict, so a mural that only touches the band at its top or
				// bottom does not block it.
				if (minZ >= upperZ || minZ + obstacle.Height <= aLowerZ)
				{
					continue;
				}

				var b = obstacle.GetShapeOnGround();
				var bounds2 = b.GetBounds();
				if (bounds.Intersects(bounds2) && aObstacle.IntersectsArea(b))
				{
					SubtractElement(aSegments, obstacle, aPerpLine);
				}
			}
		}

		private void SubtractVirtualObstacles(List<Segment2D> aSegments, Area aObstacle, Line2D aPerpLine, double aLowerZ, double upperZ)
		{
			if (aSegments.Count == 0)
			{
				return;
			}

			var bounds = aObstacle.GetBounds();
			var extraPlacingObjects = GetExtraPlacingObjects();
			foreach (RoomObject obstacle in EffectiveRoom.RoomObjects)
			{
				// Objects a subclass places alongside this accessory do not count as obstacles.
				if (extraPlacingObjects.Contains(obstacle))
				{
					continue;
				}

				var minZ = obstacle.GlobalMountingHeight;
				// Some objects block more height than their own, such as a cabinet mirror above a
				// washbasin. The extra height extends the object's top when checking overlap with
				// the band.
				var maxExtraHeight = GetMaxExtraHeight(obstacle);
				if (minZ >= upperZ || minZ + obstacle.Height + maxExtraHeight <= aLowerZ)
				{
					continue;
				}

				var b = obstacle.GetShapeOnGround();

				// Quick test
				var bounds2 = b.GetBounds();
				if (!bounds.Intersects(bounds2))
				{
					continue;
				}

				// Full test
				if (aObstacle.IntersectsArea(b))
				{
					SubtractElement(aSegments, obstacle, aPerpLine);
				}
			}
		}

		protected virtual List<RoomObject> GetExtraPlacingObjects()
		{
			return new List<RoomObject>();
		}

		private double GetMaxExtraHeight(RoomObject aObject)
		{
			// A room object with no sanitary object gives a null type, which matches neither case
			// and returns 0.
			var type = aObject.SanitaryObject?.GetObjectType().SubCategory.Type;
			if (type == SanitarySubCategoryTypes.Shower_Receiver)
			{
				// A shower receiver blocks an extra three quarters of its own height. A washbasin
				// cabinet mirror blocks a fixed 150, which is three quarters of ReferenceHeight.
				return aObject.Height * 3 / 4;
			}

			if (type == SanitarySubCategoryTypes.Washbasin_Cabinet_Mirror)
			{
				return ReferenceHeight * 3 / 4;
			}

			return 0;
		}

		private void SubtractElement(List<Segment2D> aSegments, RoomElement aElement, Line2D aPerpLine)
		{
			if (aSegments.Count == 0)
			{
				return;
			}

			var obstP0 = aPerpLine.GetP1();
			var v = new Vector2D(obstP0, aPerpLine.GetP2());
			v.Normalize();
			var v2 = Vector2D.OrtX;
			v2 = v2.Rotate(aElement.GlobalConnector.RotationZ * Math.PI / 180);
			// Builds the element's ground rectangle from its connector: Width along the rotated x
			// direction and Thickness along the side opposite its normal.
			var v3 = -v2.Normal();
			var p3 = aElement.GlobalConnector.Location.ToPointXY();
			var p4 = p3 + v3 * aElement.Thickness;
			var p5 = p4 + v2 * aElement.Width;
			var p6 = p3 + v2 * aElement.Width;
			var p7 = aPerpLine.GetProjection(p3);
			var p8 = aPerpLine.GetProjection(p4);
			var p9 = aPerpLine.GetProjection(p5);
			var p10 = aPerpLine.GetProjection(p6);
			var points = new List<Point2D> { p7, p8, p9, p10 };
			var v4 = new Vector2D(obstP0, p7);
			// Each projected corner gets a signed distance along the reference line. The smallest
			// and largest of these give the span to cut.
			var d1 = Math.Sign(v * v4) * v4.Length();
			var d2 = d1;

			for (var i = 1; i < points.Count; i++)
			{
				var vv4 = new Vector2D(obstP0, points[i]);
				var dd = Math.Sign(v * vv4) * vv4.Length();
				if (dd < d1)
				{
					d1 = dd;
				}

				if (dd > d2)
				{
					d2 = dd;
				}
			}

			// A span entirely before the line's start is ignored. A span crossing the start is
			// clipped to 0.
			if (d2 < 0)
			{
				return;
			}

			if (d1 < 0)
			{
				d1 = 0;
			}

			SubtractSection(aSegments, obstP0, v, d1, d2);
		}

		private void SubtractSection(List<Segment2D> aSegments, Point2D anObstP0, Vector2D aV, double aPos1, double aPos2)
		{
			// Quick reject against the outer ends of the whole list; an empty list has nothing to cut.
			if (aSegments.Count == 0)
			{
				return;
			}

			// Positions are unsigned distances from anObstP0. The segments are therefore expected
			// to lie ahead of it, in increasing order along aV.
			var dist1 = anObstP0.Distance(aSegments[0].P1);
			var dist2 = anObstP0.Distance(aSegments[aSegments.Count - 1].P2);

			if (aPos2 < dist1)
			{
				return;
			}

			if (aPos1 > dist2)
			{
				return;
			}

			// Cut edges are pushed 20 further out, so a placed object keeps a gap from the
			// obstacle. For example, cutting 100 to 200 from a segment spanning 0 to 500 leaves 0
			// to 80 and 220 to 500.
			var indent = 20;

			var count = aSegments.Count;

			for (var i = 0; i < count; i++)
			{
				dist1 = anObstP0.Distance(aSegments[i].P1);
				if (aPos2 <= dist1)
				{
					break;
				}

				dist2 = anObstP0.Distance(aSegments[i].P2);
				if (aPos1 >= dist2)
				{
					continue;
				}

				if (aPos1 <= dist1)
				{
					if (aPos2 >= dist2)
					{
						// The obstacle covers the whole segment. Stepping i and count back keeps
						// the loop on the element that moved into this slot.
						aSegments.RemoveAt(i);
						i--;
						count--;
					}
					else
					{
						// The obstacle covers only the start, so the segment now begins past it.
						aSegments[i].P1 = anObstP0 + aV * (aPos2 + indent);
					}
				}
				else if (aPos1 < dist2)
				{
					if (aPos2 >= dist2)
					{
						// The obstacle covers only the end, so the segment is shortened before it.
						aSegments[i].P2 = anObstP0 + aV * (aPos1 - indent);
					}
					else
					{
						// need split
						var seg = aSegments[i];

						// The obstacle lies inside the segment. The left part is inserted before
						// the original, and the original (a shared instance, now at i+1) keeps the
						// right part. The extra i++ skips both.
						aSegments.Insert(i, new Segment2D(seg.P1, anObstP0 + aV * (aPos1 - indent)));
						count++;
						i++;

						aSegments[i].P1 = anObstP0 + aV * (aPos2 + indent);
					}
				}
			}
		}

		protected Command PlaceOnFaceSegments(ISanitary aSPlacer, ConstructionFace aFace, List<Segment2D> aSegments, Line2D aPerpLine, HorizontalAlignment anAlignment, double aHmin)
		{
			var wallDistance = aSPlacer.GetDefaultWallDistance();
			// The depth of the object's front from the wall is passed as the minimum distance a
			// position must keep from aPerpLine.
			var dist = GetPositionXFromSegments(aFace, aSegments, aSPlacer.Width, wallDistance + aSPlacer.Thickness, aPerpLine, anAlignment);

			if (double.IsNaN(dist))
			{
				return Command.DoNothing;
			}

			//Get distance sideface
			var distSideface = 0.0;
			// The thickness of the surface finish at the chosen point pushes the object off the
			// wall. A surface that is not master is first projected into its master region's
			// surface.
			if (aFace.Surface.MainRegion.IsMaster)
			{
				distSideface = aFace.Surface.GetThickness(new Point2D(dist, aHmin - aFace.Construction.GlobalMountingHeight), false);
			}
			else
			{
				var pos3D = aFace.Surface.TransformTo3D(new Point2D(dist, aHmin - aFace.Construction.GlobalMountingHeight));
				var masterPos = aFace.Surface.MainRegion.MasterRegion.Surface.Project(pos3D);
				distSideface = aFace.Surface.MainRegion.MasterRegion.Surface.GetThickness(masterPos, false);
			}

			// The connector uses face-local coordinates: x along the face, y the wall distance
			// plus finish thickness, z relative to the construction's mounting height.
			var conn = new SideFaceConnector(aFace) { Location = new Point3D(dist, wallDistance + distSideface, aHmin - aFace.Construction.GlobalMountingHeight) };

			return new AddRoomObjectCommand(new RoomObject(aSPlacer, true), conn).PerformInRoom(EffectiveRoom);
		}

		private double GetPositionXFromSegments(ConstructionFace aFace, List<Segment2D> aSegments, double aWidth, double aDistToWall, Line2D aPerpLine, HorizontalAlignment anAlignVert)
		{
			if (aSegments.Count == 0)
			{
				return double.NaN;
			}

			var v0 = aFace.GlobalDirection;

			if (anAlignVert == HorizontalAlignment.Right)
			{
				// Reverses the caller's list in place, so right alignment tries segments from the
				// far end of the face first.
				aSegments.Reverse();
			}

			var faceRefPt = aFace.GlobalStartPoint;

			foreach (var sg in aSegments)
			{
				Vector2D v;
				if (anAlignVert == HorizontalAlignment.Right)
				{
					// Right alignment uses the segment end minus the width, Center uses the middle
					// minus half the width, and anything else uses the segment start. Each is
					// measured from the face's start point.
					v = new Vector2D(faceRefPt, sg.P2) - aWidth * v0;
				}
				else if (anAlignVert == HorizontalAlignment.Center)
				{
					v = new Vector2D(faceRefPt, Point2D.GetMiddlePoint(sg.P1, sg.P2)) - aWidth / 2 * v0;
				}
				else
				{
					v = new Vector2D(faceRefPt, sg.P1);
				}

				// Made signed so that a point behind the face start gives a negative x.
				var length = v0 * v < 0 ? -v.Length() : v.Length();
				if (aPerpLine == null)
				{
					return length;
				}

				var ptt = aFace.GlobalStartPoint + v0 * length;
				var dist = aPerpLine.PtLineDist(ptt);

				// Only positions further than aDistToWall from the perpendicular line are
				// accepted. The next segment is tried otherwise, and NaN is returned when none
				// qualifies.
				if (dist > aDistToWall)
				{
					return length;
				}
			}

			return double.NaN;
		}

		protected List<ConstructionFace> GetWallFacesInHeightRange(double aLowerZ, double upperZ, bool aSkipSideFaces = false)
		{
			var facesToAdd = new List<ConstructionFace>();
			// Walks Get.CurRoom's murals, while most other methods here use EffectiveRoom.
			foreach (var obj in Get.CurRoom.Murals)
			{
				// Murals shorter than the band, allowing 1 of tolerance, cannot bound it and are
				// skipped. For example, a band from 100 to 300 skips a mural 150 high because 151
				// < 200.
				if (obj.Height + 1 < upperZ - aLowerZ)
				{
					continue;
				}

				var minZ = obj.GlobalMountingHeight;
				if (minZ > upperZ || minZ + obj.Height < aLowerZ)
				{
					continue;
				}

				// With aSkipSideFaces set, a mural starting above the band's bottom is skipped.
				// That leaves only murals standing from below the band.
				if (aSkipSideFaces && minZ > aLowerZ)
				{
					continue;
				}

				var objFaces = GetMuralFaces(obj);
				if (objFaces == null)
				{
					continue;
				}

				facesToAdd.AddRange(objFaces);
			}

			return facesToAdd;
		}

		protected List<ConstructionFace> GetMuralFaces(Mural aMural)
		{
			if (aMural is StandardMural)
			{
				// Corner murals contribute only their diagonal side. Standard and free-outlined
				// murals contribute all faces, each in a new list.
				return new List<ConstructionFace>(aMural.Faces);
			}

			if (aMural is CornerMural)
			{
				return new List<ConstructionFace> { ((CornerMural)aMural).DiagonalSide };
			}

			if (aMural is FreeOutlinedMural)
			{
				return new List<ConstructionFace>(aMural.Faces);
			}

			// Compares exact type names, so only a FreeMural itself matches, not a derived type.
			// Faces is returned as given rather than wrapped in a new list.
			if (aMural.GetType().FullName == typeof(FreeMural).FullName)
			{
				return aMural.Faces;
			}

			// Any other mural type gives null, and callers skip it.
			return null;
		}

		internal static double GetCrossingDistance(Segment2D aSegment1, Segment2D aSegment2, Point2D aPoint)
		{
			var cross = default(Point2D);
			if (aSegment1.CrossedWith(aSegment2, out cross, true) == false)
			{
				// NaN here fails every < comparison, so callers searching for a minimum ignore
				// faces that are not crossed.
				return double.NaN;
			}

			return cross.Distance(aPoint);
		}

		protected ConstructionFace FindNearestWallFace(RoomObject aRoomObject, double aHeight, double bHeight)
		{
			//find closest wall
			var p1 = aRoomObject.GlobalConnector.Location;
			var main = GetRotationDirection(aRoomObject);
			// The probe starts at the middle of the object's width and runs along its normal for
			// aHeight. The first wall or mural face crossed wins, and the result is null if
			// nothing is crossed.
			Point2D p2 = p1.ToPointXY() + main * aRoomObject.Width / 2;
			var ort = main.Normal();
			var line = new Segment2D(p2, p2 + ort * aHeight);
			var minRight = double.MaxValue;
			ConstructionFace faceOnRight = null;
			foreach (var face in EffectiveRoom.WallFaces)
			{
				var dist = GetCrossingDistance(new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint), line, p2);
				if (dist < minRight)
				{
					minRight = dist;
					faceOnRight = face;
				}
			}

			foreach (Mural obj in EffectiveRoom.Murals)
			{
				// A mural counts only if it overlaps the object's height, extended by bHeight, and
				// reaches at least the object's mid-height.
				if (obj.GlobalConnector.Location.Z > p1.Z + aRoomObject.Height + bHeight)
				{
					continue;
				}

				if (obj.GlobalConnector.Location.Z + obj.Height < p1.Z)
				{
					continue;
				}

				if (obj.GlobalConnector.Location.Z + obj.Height < p1.Z + aRoomObject.Height / 2)
				{
					continue;
				}

				var faces = GetMuralFaces(obj);
				if (faces == null)
				{
					continue;
				}

				foreach (var face in faces)
				{
					// Faces shorter than three quarters of the object width are ignored. So are
					// faces whose normal does not face the probe direction.
					if (face.Length < aRoomObject.Width * 3 / 4)
					{
						continue;
					}

					if (face.GlobalDirection.Normal() * ort <= 0)
					{
						continue;
					}

					var dist = GetCrossingDistance(new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint), line, p2);
					if (dist < minRight)
					{
						minRight = dist;
						faceOnRight = face;
					}
				}
			}

			return faceOnRight;
		}

		protected void FindAdjacentFaces(RoomObject aRoomObject, ConstructionFace aFace, double lowerZ, double upperZ, out ConstructionFace aFaceOnRight, out double aRight, out ConstructionFace aFaceOnLeft, out double aLeft)
		{
			var o = GetRotationDirection(aRoomObject);

			var v2 = -o.Normal();

			var p = aRoomObject.GlobalConnector.Location.ToPointXY();
			var p2 = p + o * aRoomObject.Width;

			var vx = v2 * 100000;
			GetFaceExtent(aFace, lowerZ, upperZ, out var ptWP1, out var ptWP2);
			var seg = new Segment2D(ptWP1, ptWP2);
			var cross = default(Point2D);
			// Rays from both ends of the object are cast back onto the extended face. cross and
			// cross2 are NaN when a ray misses.
			new Segment2D(p, -vx).CrossedWith(seg, out cross, true);

			var cross2 = default(Point2D);
			new Segment2D(p2, -vx).CrossedWith(seg, out cross2, true);

			var vf = aFace.GlobalDirection;
			vf = new Vector2D(Math.Round(vf.X, 3), Math.Round(vf.Y, 3));

			aFaceOnRight = null;
			aFaceOnLeft = null;
			aRight = double.NaN;
			aLeft = double.NaN;

			// seg1 runs from the face start to the object's first end, and seg2 from its second
			// end to the face end. A face crossing one of them is a candidate on that side.
			var seg1 = cross.IsNaN() ? null : new Segment2D(ptWP1, cross);
			var seg2 = cross2.IsNaN() ? null : new Segment2D(cross2, ptWP2);
			if (seg1 == null && seg2 == null)
			{
				// If both rays miss, both outputs stay null and both distances stay NaN.
				return;
			}

			var facesToCalculate = new List<ConstructionFace>();
			facesToCalculate.AddRange(EffectiveRoom.WallFaces);
			facesToCalculate.AddRange(GetWallFacesInHeightRange(lowerZ, upperZ));

			var minRight = double.MaxValue;
			var minLeft = double.MaxValue;
			v2 = -vf.Normal();
			foreach (var face in facesToCalculate)
			{
				// Faces of the target's own construction, and faces parallel or antiparallel to
				// it, cannot bound the object sideways.
				if (face.Construction == aFace.Construction)
				{
					continue;
				}

				var z1 = face.Construction.GlobalMountingHeight;
				if (z1 > upperZ)
				{
					continue;
				}

				if (!(face is WallFace) && z1 + face.Construction.Height < lowerZ)
				{
					continue;
				}

				var vff = face.GlobalDirection;

				if (Math.Abs(vf * vff - 1) < 1e-3 || Math.Abs(vf * vff + 1) < 1e-3)
				{
					continue;
				}

				var n2 = -face.Normal;

				var seg3 = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
				var cross3 = default(Point2D);
				// A right-side face must have its reversed normal not pointing against the face
				// direction. It must cross seg1 and reach into the room (v2) from the crossing.
				// Its distance is taken from the object's end at cross.
				if (seg1 != null && n2 * vf >= 0 && seg1.CrossedWith(seg3, out cross3, true) && !cross3.IsNaN() && (v2 * new Vector2D(cross3, seg3.P1) > 0 || v2 * new Vector2D(cross3, seg3.P2) > 0))
				{
					var d1 = cross3.Distance(cross);
					if (d1 < minRight)
					{
						minRight = d1;
						aFaceOnRight = face;
					}
				}

				var cross4 = default(Point2D);
				if (seg2 != null && n2 * vf <= 0 && seg2.CrossedWith(seg3, out cross4, true) && !cross4.IsNaN() && (v2 * new Vector2D(cross4, seg3.P1) > 0 || v2 * new Vector2D(cross4, seg3.P2) > 0))
				{
					var d2 = cross4.Distance(cross2);
					if (d2 < minLeft)
					{
						minLeft = d2;
						aFaceOnLeft = face;
					}
				}
			}

			// When a side has segments but no face is found, its distance stays at double.MaxValue
			// rather than NaN.
			aRight = minRight;
			aLeft = minLeft;
		}

		/// <summary>
		/// The objects accessories are placed among when no list is given: the whole room, or less
		/// for placements bound to a group.
		/// </summary>
		protected virtual List<RoomObject> GetCandidateRoomObjects()
		{
			return EffectiveRoom.RoomObjects;
		}

		protected Command PlaceAccessoryFor(RoomObject aRoomObject, out List<SanitarySubCategoryTypes> allCategories, List<RoomObject> aObjects = null)
		{
			return PlaceAccessories(new List<RoomObject> { aRoomObject }, out allCategories, aObjects);
		}

		protected Command PlaceAccessories(List<RoomObject> aRoomObjects, out List<SanitarySubCategoryTypes> allCategories, List<RoomObject> aObjects = null)
		{
			var commandPack = new CumulativeCommand("ChangeAccessories");

			if (aObjects == null)
			{
				aObjects = GetCandidateRoomObjects();
			}

			// The objects come from the candidates and are matched against the given room objects'
			// types.
			var objects = SanitaryCategoryResolver.GetObjectsByType(aRoomObjects, aObjects);

			allCategories = new List<SanitarySubCategoryTypes>();

			var categories = new List<SanitarySubCategoryTypes>();
			foreach (var obj in objects)
			{
				var category = SanitaryCategoryResolver.GetSubCategory(obj);
				// Every matched object's category is reported, including objects skipped below.
				allCategories.Add(category);

				if (ChangedObjects.Contains(obj))
				{
					continue;
				}

				// Once an accessory placed in this call covers a category, later objects of that
				// category are removed instead of changed. Each removal is recorded in
				// ChangedObjects.
				if (categories.Contains(category))
				{
					commandPack.Insert(new RemoveRoomObjectCommand(obj).InvokeWithUndo(true));

					ChangedObjects.Add(obj);
				}
				else
				{
					var op = new AccessoryChangeCommand(AccessorySet, obj);
					var cmd = op.PerformInRoom(EffectiveRoom);
					if (cmd != Command.DoNothing)
					{
						commandPack.Insert(cmd);

						foreach (var ro in op.ChangedObjects)
						{
							if (!ChangedObjects.Contains(ro))
							{
								ChangedObjects.Add(ro);
							}
						}

						if (op.PlacedObjects.Count > 0)
						{
							// Only the first placed object's type decides which categories count
							// as covered from now on.
							categories.AddRange(AccessorySet.GetCoveredCategories(op.PlacedObjects[0].SanitaryObject.GetObjectType()));
						}

						PlacedObjects.AddRange(op.PlacedObjects);

						// The change command's lists are cleared after their entries are copied,
						// so they are not counted twice.
						op.PlacedObjects.Clear();
						op.ChangedObjects.Clear();
					}
				}
			}

			if (commandPack.Commands.Count <= 0)
			{
				return Command.DoNothing;
			}

			return commandPack;
		}

		protected Command ApplyNestedAccessory(AccessoryPlacementBase aCmd)
		{
			// Objects the nested command appends to the room are detected by comparing the room's
			// object count before and after.
			var objectsCount = EffectiveRoom.RoomObjects.Count;
			var cmd = aCmd.PerformInRoom(EffectiveRoom);

			if (cmd == Command.DoNothing)
			{
				// Returns null rather than DoNothing when the nested command does nothing, so
				// callers need to check for null.
				return null;
			}

			ChangedObjects.AddRange(aCmd.ChangedObjects);
			PlacedObjects.AddRange(aCmd.PlacedObjects);
			aCmd.ChangedObjects.Clear();
			aCmd.PlacedObjects.Clear();

			for (var i = objectsCount; i < EffectiveRoom.RoomObjects.Count; i++)
			{
				PlacedObjects.Add(EffectiveRoom.RoomObjects[i]);
			}

			return cmd;
		}

		private bool LampIsNeeded
		{
			get
			{
				var manDB = SaniDBManager.Instance.GetManufacturerDBManager("PriteZa_Bathroom");
				if (manDB?.DBInfo == null)
				{
					return true;
				}

				if (manDB.DBInfo.Updated.Year > 2019)
				{
					return true;
				}

				if (manDB.DBInfo.Updated.Year == 2019)
				{
					if (manDB.DBInfo.Updated.Month >= 9)
					{
						return true;
					}
				}

				return false;
			}
		}

		protected Command PlaceBesideFixture(ISanitary aRoundTowelRingMirror, ISanitary aSquaredTowelRingMirror, SideFaceConnector aConnector, double aDist)
		{
			var cn = new SideFaceConnector(aConnector.Face);
			// The depth depends on whether the squared object is the square towel ring. In both
			// cases a lower bound keeps the value from going below a minimum.
			var dist = aSquaredTowelRingMirror.GetObjectType().Description == FrameworkStrings.SQUARE_TOWEL_RING ? Math.Max(10, aSquaredTowelRingMirror.Thickness - aRoundTowelRingMirror.Thickness / 2 + 4) : Math.Max(0, aSquaredTowelRingMirror.Thickness - aRoundTowelRingMirror.Thickness + 20);
			// Centres the round object on the squared one, lowered by aDist. For example, widths
			// 60 and 40 shift x by 10.
			cn.Location = new Point3D(aConnector.Location.X + (aSquaredTowelRingMirror.Width - aRoundTowelRingMirror.Width) / 2, dist, aConnector.Location.Z - aDist);
			var screm = new AddRoomObjectCommand(new RoomObject(aRoundTowelRingMirror, true), cn);

			return screm.PerformInRoom(EffectiveRoom);
		}

		protected Command PlaceBehindFixture(ISanitary anObject1, ISanitary anObject2, SideFaceConnector aConnector, double aDist, bool isExternalObject)
		{
			if (anObject2 == null || anObject1 == null || aConnector == null)
			{
				return Command.DoNothing;
			}

			var w1 = anObject1.Width;

			var h1 = anObject1.Thickness;

			var cn = new SideFaceConnector(aConnector.Face);

			var v1 = aConnector.Location;

			var z = v1.Z - aDist;

			// An object wider than deep gets the second object centred on it. Otherwise the second
			// object is rotated 90 degrees and placed near the first object's side, with a
			// different x offset when isExternalObject is set.
			if (w1 > h1)
			{
				var y = anObject1.Thickness - anObject2.Thickness / 2;

				var x = v1.X + (anObject1.Width - anObject2.Width) / 2;

				cn.Location = new Point3D(x, y, z);
			}
			else
			{
				cn.RotationZ = 90;

				var y = Math.Max(0, anObject1.Thickness - anObject2.Width - 20);

				var x = isExternalObject ? v1.X + anObject1.Width / 2 + anObject2.Thickness / 2 - 3 : v1.X + anObject2.Thickness * 3 / 5;

				cn.Location = new Point3D(x, y, z);
			}

			return new AddRoomObjectCommand(new RoomObject(anObject2, true), cn).PerformInRoom(EffectiveRoom);
		}

		protected Command PlaceLamp(RoomObject aRoomObject)
		{
            // Without a mirror in the set there is nothing to light, so nothing is removed.
            if (MirrorLightCommand.FindMirrorObject(AccessorySet) == null)
            {
                return Command.DoNothing;
            }

            var currentMounts = SanitaryCategoryResolver.GetObjectsByType(aRoomObject, EffectiveRoom.RoomObjects);

			var allCommand = new CumulativeCommand("Place lamp");

			var oldChangeCount = ChangedObjects.Count;
			foreach (var mount in currentMounts)
			{
				// Objects placed earlier by this command are kept. Every other matching mount is
				// removed and recorded as changed.
				if (PlacedObjects.Contains(mount))
				{
					continue;
				}

				ChangedObjects.Add(mount);
				allCommand.Insert(new RemoveRoomObjectCommand(mount).PerformInRoom(EffectiveRoom));
			}

			if (ChangedObjects.Count == oldChangeCount)
			{
				return Command.DoNothing;
			}

			var objectsCount = EffectiveRoom.RoomObjects.Count;
			var la = new MirrorLightCommand(AccessorySet, aRoomObject);
			var newCommand = la.PerformInRoom(EffectiveRoom);
			// If the light command adds no object, the queued removals are invoked with false.
			// Their ChangedObjects entries are dropped and DoNothing is returned.
			if (newCommand == null || newCommand == Command.DoNothing || EffectiveRoom.RoomObjects.Count == objectsCount)
			{
				allCommand.Invoke(false);
				ChangedObjects.RemoveRange(oldChangeCount, ChangedObjects.Count - oldChangeCount);
				return Command.DoNothing;
			}

			allCommand.Insert(newCommand);

			for (var i = objectsCount; i < EffectiveRoom.RoomObjects.Count; i++)
			{
				PlacedObjects.Add(EffectiveRoom.RoomObjects[i]);
			}

			return allCommand;
		}
		#endregion Methods
	}
}
