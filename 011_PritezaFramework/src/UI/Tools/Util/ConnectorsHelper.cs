/*
 * Geometry queries that decide which construction face a point, segment or ray relates to, using
 * the current room's wall faces and the faces of qualifying murals. Point picking checks murals
 * drawn on the visible face first, then the roof bevel above a wall. Segment and ray queries share
 * the same candidate filter: murals whose height range overlaps the object's range and whose type
 * is not excluded. The first connected face in list order wins, while the ray search keeps the
 * nearest hit.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;

namespace Priteza.Framework.UI.Tools.Util
{
	public static class ConnectorsHelper
	{
		public static ConstructionFace DetectPointedFace(Point2D point, ConstructionFace visibleFace,
			ICollection<MuralOnFace> muralsOnFace)
		{
			foreach (MuralOnFace muralOnFace in muralsOnFace)
			{
				// Only murals that are not VerticalMural are checked. The first one whose plane
				// shape holds the point decides the result, and any later murals are not
				// considered.
				if (!(muralOnFace.Mural is VerticalMural))
				{
					if (muralOnFace.ShapeOnPlane.Contains(point))
					{
						// The picked point is lifted into 3D on the visible surface. Each mural
						// surface then sees the same 3D point through its own projection.
						Surface surface1 = visibleFace.Surface;
						Point3D point3d1 = surface1.TransformTo3D(point);
						Point2D point2d = surface1.Project(point3d1);
						Vector3D normalAt1 = 
        surface1.GetNormalAt(point2d);
						foreach (Surface surface2 in 
        ((Construction) muralOnFace.Mural).AllSurfaces)
						{
							Point2D point2d1 = surface2.Project(
								point3d1);
							Region region1 = surface2.MainRegion;
							if (region1.Area.Contains(point2d1))
							{
								Vector3D normalAt2 =
									surface2.GetNormalAt(point2d1);
								// A surface qualifies only if its normal is within 90° of the
								// visible face's normal, so back faces of the mural facing away
								// are not picked.
								if (Math.Abs(normalAt2.GetAngle(normalAt1)) < 
        Math.PI / 2d)
								{
									return surface2.Face;
								}
							}
						}

						// The point lies on a mural, but no surface of that mural matched, so null
						// is returned rather than the wall face behind it.
						return null;
					}
				}
			}

			if (visibleFace is WallFace)
			{
				RoofBevel roofBevel = ((WallFace) visibleFace).Wall.RoofBevel;
				if (roofBevel.IsAvailable)
				{
					// The bevel test uses a copy of the point moved down by the wall height, while
					// the dormer lookup receives the unshifted point. A dormer found there takes
					// priority over the bevel.
					Point2D point2d = point;
					point2d.Y -= roofBevel.Wall.Height;
					RoofDormer roofDormer =
						FacesHelper.GetRoofDormerOnRoofBevel(roofBevel, point);
					if (roofDormer != null)
					{
						return roofDormer.BottomFace;
					}

					if (roofBevel.BottomFace.Surface.MainRegion.FullArea.Contains(point2d))
					{
						return roofBevel.BottomFace;						
					}
				}
			}

			return visibleFace;
		}

		public static SideFaceConnector GetConnectorForWindowSill(Aperture aperture, double cutIntoWidth, double sillThickness)
		{
			// The sill connects to the back face when it has a room, and otherwise to the front
			// face.
			SideFaceConnector sideFaceConnector =
				new SideFaceConnector(aperture.BackAperturableFace.Room != null
					? aperture.BackAperturableFace
					: aperture.FrontAperturableFace);
			sideFaceConnector.Location = new Point3D(
				aperture.Distance - cutIntoWidth - 0, -aperture.Depth,
				aperture.MountingHeight - sillThickness - 0 + 0.01);
			return sideFaceConnector;
		}

		///Possible reasons of making cohesion are based on probalistic methodology
		///- Cohesion status of us and device described by points line will be the same if
		///distance between us and device points won't be grather, than 10 cm.
		///- Algorithm believes real device on the wall placed without incline
		///and if distance means in some part of description - it means the same for every another part.
		public static ConstructionFace GetConnectedFace(Segment2D segment, double mh,
			double objectHeight = double.NaN, double distanceToFace = 10d)
		{
			// Wall faces go into the list first, so a wall wins over a mural face when both pass
			// the connection test.
			double maxDistance = distanceToFace;
			Vector2D segmentVector = segment.GetNormalizedVector();
			List<ConstructionFace> faces = new List<ConstructionFace>();
			faces.AddRange(Get.CurRoom.WallFaces);
			foreach (Mural mural in Get.CurRoom.Murals)
			{
				double mountingHeight = mural.GlobalMountingHeight;
				// A mural is kept unless it starts above the object's top or ends below mh. For
				// example, with mh 100 and height 50, a mural mounted at 160 is dropped, as is one
				// at 20 with height 70, which ends at 90. With a NaN height, only the lower bound
				// applies.
				if (double.IsNaN(objectHeight) || !(mountingHeight > mh + objectHeight))
				{
					if (!(mountingHeight + mural.Height < mh) && !IsExcludedMural(mural))
					{
						faces.AddRange(mural.Faces);
					}
				}
			}

			foreach (ConstructionFace face in faces)
			{
				if (IsConnectedFace(face, segment, segmentVector, mh, objectHeight, maxDistance))
				{
					return face;
				}
			}

			return null;
		}

		public static bool IsConnectedFace(ConstructionFace face, Segment2D segment, double mh,
			double objectHeight = double.NaN, double distanceToFace = 10d)
		{
			Vector2D segmentVector = segment.GetNormalizedVector();
			return IsConnectedFace(face, segment, segmentVector, mh, objectHeight, distanceToFace);
		}

		public static bool IsConnectedFace(ConstructionFace face, Segment2D segment, Vector2D segmentVector, double mh,
			double objectHeight = double.NaN, double distanceToFace = 10d)
		{
			double maxDistance = distanceToFace;
			Segment2D line2D = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
			Vector2D vector2D = line2D.GetNormalizedVector();
			// Both direction vectors are normalised, so scalar is the absolute cosine between the
			// segment and the face line. Only values near 0 (perpendicular) are rejected, and the
			// upper test allows a little rounding above 1.
			double scalar = 
        System.Math.Abs(segmentVector * vector2D);
			if (scalar - 1 > 0.01 || scalar < 1E-06)
			{
				return false;
			}

			// Each segment end must lie within maxDistance of the face line, measured along the
			// perpendicular through the projection.
			Point2D projected1 = line2D.Project(segment.P1);
			if (projected1.Distance(segment.P1) > maxDistance)
			{
				return false;
			}

			Point2D projected2 = line2D.Project(segment.P2);
			if (projected2.Distance(segment.P2) > maxDistance)
			{
				return false;
			}

			// A negative dot product between vectors to the two face ends means the projection
			// falls strictly between them. For a face from (0,0) to (100,0), a projection at
			// (30,0) gives (30,0)·(−70,0) = −2100, which is accepted. One inner end is enough.
			if (new Vector2D(line2D.P1, projected1) * new Vector2D(line2D.P2, projected1) < 0 || 
        new Vector2D(line2D.P1, projected2) * new Vector2D(line2D.P2, projected2) < 0)
			{
				return true;
			}

			return false;
		}

		internal static bool IsExcludedMural(Mural mural)
		{
			// Seven mural types are never treated as connectable faces, whatever their height.
			if (mural is VerticalMural || mural is ColumnMural)
			{
				return true;
			}

			if (mural is CounterTopMural || mural is WindowSillMural)
			{
				return true;
			}

			if (mural is ConceptBoardMural || mural is GeometryMural)
			{
				return true;
			}

			return mural is RoofCornerMural;
		}

		public static (ConstructionFace face, double distance) GetNearestSideFace(Point2D p, Vector2D direction,
			Vector2D normal,
			double mh,
			double objectHeight = double.NaN,
			double maxDist = 500)
		{
			List<ConstructionFace> faces = new List<ConstructionFace>();
			faces.AddRange(Get.CurRoom.WallFaces);
			foreach (Mural mural in Get.CurRoom.Murals)
			{
				double mountingHeight = mural.GlobalMountingHeight;
				if (double.IsNaN(objectHeight) || !(mountingHeight > mh + objectHeight))
				{
					if (!(mountingHeight + mural.Height < mh) && !IsExcludedMural(mural))
					{
						faces.AddRange(mural.Faces);
					}
				}
			}

			// Faces are filtered exactly as in GetConnectedFace, then tested against a ray of
			// length maxDist from p.
			Segment2D ray = new Segment2D(p, maxDist * direction);
			// With no hit, the result is a null face and a distance of maxDist + 0.1, for example
			// 500.1 with the default.
			double nearestDistance = maxDist + 0.1;
			ConstructionFace nearestFace = null;
			foreach (ConstructionFace face in faces)
			{
				Segment2D line = new Segment2D(face.GlobalStartPoint,
					face.GlobalEndPoint);
				Vector2D lineVector = line.GetNormalizedVector();
				// Faces running nearly along the ray, within 0.01 of parallel, are skipped.
				if (System.Math.Abs(
					System.Math.Abs(lineVector * direction) - 1) <
				    0.01)
				{
					continue;
				}

				// Faces whose negated normal has a positive component along the direction are
				// skipped, so only one side of each face can be hit.
				if (-line.Normal * direction > 0)
				{
					continue;
				}

				Point2D crossPoint = Point2D.NaN;
				if (!line.CrossedWith(ray, out crossPoint, true))
				{
					continue;
				}

				double distance = crossPoint.Distance(p);
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearestFace = face;
				}
			}

			return (nearestFace, nearestDistance);
		}
	}
}
