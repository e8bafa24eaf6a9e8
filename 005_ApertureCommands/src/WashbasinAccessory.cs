/*
 * Base for placing an accessory around one washbasin, holding the washbasin, its construction face
 * and the side the accessory may take. PlaceOnFace tries the washbasin face beside one end, and
 * for narrow washbasins near a side face it also tries that side face. ComputeCommand runs
 * PlaceOnFace for both ends in a chosen order. Heights build on the base class mounting height
 * plus ExtraHeight. PlaceOnMural instead sets the accessory on a mural under the washbasin.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
	internal abstract class WashbasinAccessory : AccessoryPlacementBase
	{
		/// <summary>
		/// Both is the enum default, so Position is Both when no side is passed.
		/// </summary>
		public enum AccessorySide
		{
			Both,
			Front,
			Back
		}

		protected WashbasinAccessory(AccessorySet accessorySet, RoomObject washbasin, ConstructionFace washbasinFace, string description)
			: base(accessorySet, description)
		{
			Washbasin = washbasin;
			WashbasinFace = washbasinFace;
		}

		protected WashbasinAccessory(AccessorySet accessorySet, RoomObject washbasin, ConstructionFace washbasinFace, AccessorySide side, string description)
			: this(accessorySet, washbasin, washbasinFace, description)
		{
			Position = side;
		}

		protected RoomObject Washbasin { get; set; }

		protected ConstructionFace WashbasinFace { get; set; }

		protected AccessorySide Position { get; set; }

		protected double ReferenceHeight2 => 1400.0;

		protected Command ComputeCommand(ISanitary sanitary, bool leftFirst, double frontDistance, double sideDistance, double height, double lowerSpace = 0.0, double upperSpace = 0.0)
		{
			if (sanitary == null)
			{
				return Command.DoNothing;
			}
			Point2D start = Washbasin.GlobalConnector.Location.ToPointXY();
			Vector2D direction = GetRotationDirection(Washbasin);
			Point2D end = start + direction * Washbasin.Width;
			double mountingHeight = height;
			double constructionTop = WashbasinFace.Construction.GlobalMountingHeight + WashbasinFace.Construction.Height;
			double minHeight = Math.Min(mountingHeight, constructionTop - sanitary.Height);
			// A height below the washbasin bottom is replaced by one that puts the accessory top
			// level with the washbasin top.
			if (mountingHeight < Washbasin.GlobalMountingHeight)
			{
				mountingHeight = Washbasin.GlobalMountingHeight + Washbasin.Height - sanitary.Height;
				minHeight = Math.Min(mountingHeight, constructionTop - sanitary.Height);
			}
			FindAdjacentFaces(Washbasin, WashbasinFace, minHeight, minHeight + sanitary.Height, out var leftFace, out var leftDistance, out var rightFace, out var rightDistance);
			Segment2D faceSegment = new Segment2D(WashbasinFace.GlobalStartPoint, WashbasinFace.GlobalEndPoint);
			Point2D center = ((StreightLine2D)faceSegment).Project(start + direction * Washbasin.Width / 2.0);
			double distance = frontDistance;
			Point2D projectedStart = ((StreightLine2D)faceSegment).Project(start);
			// halfSpan is the distance along the face from the projected washbasin start to its
			// projected centre. For a 600 wide washbasin parallel to the face it is 300, which
			// gives minDistance 150. With sideDistance 400 and a 100 wide accessory, maxDistance
			// is also 150.
			double halfSpan = projectedStart.Distance(center);
			double maxDistance = sideDistance - halfSpan + sanitary.Width / 2.0;
			Command result;
			// The second end is tried only when the first returns DoNothing.
			if (leftFirst)
			{
				result = PlaceOnFace(sanitary, leftFace, start, true, halfSpan / 2.0, maxDistance, distance, minHeight, mountingHeight, lowerSpace, upperSpace, false);
				if (result != Command.DoNothing)
				{
					return result;
				}
				result = PlaceOnFace(sanitary, rightFace, end, false, halfSpan / 2.0, maxDistance, distance, minHeight, mountingHeight, lowerSpace, upperSpace);
			}
			else
			{
				result = PlaceOnFace(sanitary, rightFace, end, false, halfSpan / 2.0, maxDistance, distance, minHeight, mountingHeight, lowerSpace, upperSpace);
				if (result != Command.DoNothing)
				{
					return result;
				}
				result = PlaceOnFace(sanitary, leftFace, start, true, halfSpan / 2.0, maxDistance, distance, minHeight, mountingHeight, lowerSpace, upperSpace);
			}
			return result;
		}

		protected double GetPlacementHeight(ISanitary sanitary)
		{
			return GetBaseMountingHeight(sanitary) + ExtraHeight();
		}

		/// <summary>
		/// Example: a washbasin top at 900 gives 50. At 855 the excess of 5 is not over 10 and
		/// gives 0, and NaN also gives 0 through the negated test.
		/// </summary>
		protected double ExtraHeight()
		{
			if (Washbasin == null)
			{
				return 0.0;
			}
			double extra = Washbasin.GlobalMountingHeight + Washbasin.Height - 850.0;
			if (!(extra > 10.0))
			{
				return 0.0;
			}
			return extra;
		}

		protected Command PlaceOnFace(ISanitary sanitary, ConstructionFace sideFace, Point2D point, bool placeLeft, double minDistance, double sideDistance, double frontDistance, double minHeight, double height, double lowerSpace = 0.0, double upperSpace = 0.0, bool skipSideFace = false)
		{
			GetFaceExtent(WashbasinFace, minHeight, minHeight + sanitary.Height, out var faceStart, out var faceEnd);
			Segment2D faceSegment = new Segment2D(faceStart, faceEnd);
			Vector2D globalDirection = WashbasinFace.GlobalDirection;
			Vector2D inward = -globalDirection.Normal();
			double crossingDistance = 0.0;
			Point2D crossing = Point2D.NaN;
			Point2D projected = ((StreightLine2D)faceSegment).Project(point);
			if (sideFace != null)
			{
				new Segment2D(sideFace.GlobalStartPoint, sideFace.GlobalEndPoint).CrossedWith(faceSegment, out crossing, true);
				crossingDistance = projected.Distance(crossing);
				if (sideFace is WallFace wallFace)
				{
					// A side wall lower than the accessory bottom turns off the side-face
					// fallback.
					if (wallFace.Wall.Height < minHeight)
					{
						skipSideFace = true;
					}
					double topHeight = minHeight + sanitary.Height;
					if (wallFace.Wall.RoofBevel.IsAvailable && topHeight > wallFace.Wall.Height)
					{
						double angle = wallFace.Wall.RoofBevel.Angle;
						// Above a bevelled wall top the usable distance shrinks. An accessory top
						// at 1100 on a 1000 high wall with angle π/4 (radians, as Math.Tan takes)
						// loses 100, floored at 0.
						double bevelInset = (topHeight - wallFace.Wall.Height) * Math.Tan(angle);
						crossingDistance = Math.Max(0.0, crossingDistance - bevelInset);
					}
				}
			}
			double clearance = 50.0;
			Point2D faceEndPoint = (placeLeft ? faceStart : faceEnd);
			// With a side face, 50 of clearance is kept from it. Without one, the whole distance
			// to that end of the face is available. Zero available space skips the wall attempt.
			double available = ((sideFace != null) ? Math.Max(crossingDistance - clearance, 0.0) : projected.Distance(faceEndPoint));
			double washbasinTop = Washbasin.GlobalMountingHeight + Washbasin.Height;
			HorizontalAlignment alignment = (placeLeft ? HorizontalAlignment.Left : HorizontalAlignment.Right);
			if (available > 0.0)
			{
				// MaxDist gains half the accessory width when the accessory starts below the
				// washbasin top and loses it otherwise. P2 is the anchor moved one washbasin
				// thickness along the inward vector.
				Command command = PlaceOnWall(sanitary, washbasinTop, new PlacementSettings
				{
					Face = WashbasinFace,
					Alignment = alignment,
					Hmin = minHeight,
					P1 = projected,
					P2 = point + Washbasin.Thickness * inward,
					MinDist = 0.0 - minDistance,
					MaxDist = ((minHeight < washbasinTop) ? (sideDistance + sanitary.Width / 2.0) : (sideDistance - sanitary.Width / 2.0)),
					Offset = available,
					PlaceLeft = placeLeft,
					LowerSpace = lowerSpace,
					UpperSpace = upperSpace
				});
				if (command != Command.DoNothing)
				{
					return command;
				}
			}
			// The side face is tried only for washbasins under 700 wide whose crossing distance is
			// under 300.
			if (!skipSideFace && sideFace != null && crossingDistance < 300.0 && Washbasin.Width < 700.0)
			{
				Vector2D sideDirection = sideFace.GlobalDirection;
				faceEndPoint = (placeLeft ? sideFace.GlobalStartPoint : sideFace.GlobalEndPoint);
				// The side segment runs at most 300 from the crossing. It goes toward the side
				// face start for the left end and toward the side face end for the right end.
				Point2D segmentStart = (placeLeft ? (crossing - sideDirection * Math.Min(faceEndPoint.Distance(crossing), 300.0)) : crossing);
				Point2D segmentEnd = (placeLeft ? crossing : (crossing + sideDirection * Math.Min(faceEndPoint.Distance(crossing), 300.0)));
				Segment2D sideSegment = new Segment2D(segmentStart, segmentEnd);
				// A rectangle one accessory thickness deep, offset along the negated side-face
				// normal.
				List<Point2D> outline = new List<Point2D>
				{
					((StreightLine2D)sideSegment).P2,
					((StreightLine2D)sideSegment).P1,
					((StreightLine2D)sideSegment).P1 - sideDirection.Normal() * sanitary.Thickness,
					((StreightLine2D)sideSegment).P2 - sideDirection.Normal() * sanitary.Thickness
				};
				Command sideCommand = PlaceWithinSegment(outline, sideSegment, sideFace, sanitary, minHeight, alignment, null, lowerSpace, upperSpace);
				if (sideCommand != Command.DoNothing)
				{
					return sideCommand;
				}
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// A probe 50 before the washbasin start and half a washbasin thickness inward is tried
		/// first, and the accessory is then placed one width further back. If that fails, a probe
		/// 50 past the end is tried and used directly as the location. The probe must lie inside
		/// the mural's ground shape.
		/// </summary>
		protected Command PlaceOnMural(ISanitary sanitary)
		{
			Mural mural = FindMuralUnderWashbasin();
			if (mural == null)
			{
				return Command.DoNothing;
			}
			double gap = 50.0;
			Point2D origin = Washbasin.GlobalConnector.Location.ToPointXY();
			Vector2D direction = GetRotationDirection(Washbasin);
			Vector2D inward = -direction.Normal();
			Point2D probe = origin + inward * Washbasin.Thickness / 2.0 - direction * gap;
			Point2D location = probe - direction * sanitary.Width - inward * sanitary.Thickness / 2.0;
			Area area = mural.GetShapeOnGround();
			if (area.Contains(probe))
			{
				TopFaceConnector topFaceConnector = CreateTopFaceConnector(mural, location);
				return new AddRoomObjectCommand(new RoomObject(sanitary, true), topFaceConnector).PerformInRoom(EffectiveRoom);
			}
			probe = origin + inward * Washbasin.Thickness / 2.0 + direction * (Washbasin.Width + gap);
			if (area.Contains(probe))
			{
				TopFaceConnector topFaceConnector2 = CreateTopFaceConnector(mural, probe);
				return new AddRoomObjectCommand(new RoomObject(sanitary, true), topFaceConnector2).PerformInRoom(EffectiveRoom);
			}
			return Command.DoNothing;
		}

		private TopFaceConnector CreateTopFaceConnector(Mural mural, Point2D location)
		{
			// The face whose plane base point is higher is used. The location is lifted to the
			// mural top and converted into connector-local coordinates.
			TopFaceConnector topFaceConnector = new TopFaceConnector((mural.TopPlane.BasePoint.Z > mural.BottomPlane.BasePoint.Z) ? mural.TopFace : mural.BottomFace);
			Priteza.Geom3D.Point3D point3D = new Priteza.Geom3D.Point3D(location.X, location.Y, mural.GlobalMountingHeight + mural.Height);
			topFaceConnector.Location = topFaceConnector.Matrix.Inverse.Transform(point3D);
			// RotationZ becomes, in degrees, the angle between the connector's X axis and the X
			// axis turned by minus the washbasin angle about Z.
			double angle = Washbasin.GlobalConnector.RotationZ * System.Math.PI / 180.0;
			Priteza.Geom3D.Vector3D vector3D = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, -angle).Transform(Priteza.Geom3D.Vector3D.OrtX);
			Priteza.Geom3D.Vector3D axis = topFaceConnector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);
			angle = axis.GetAngle(vector3D);
			topFaceConnector.RotationZ = angle * 180.0 / System.Math.PI;
			return topFaceConnector;
		}

		private Mural FindMuralUnderWashbasin()
		{
			// Takes the first mural whose bottom is at most 50 above the washbasin top, whose top
			// plus 30 reaches the washbasin bottom, and whose ground shape holds the centre of the
			// washbasin's ground bounds. Example: a washbasin from 700 to 850 and a mural from 0
			// to 720 qualify, since 720 + 30 is not below 700.
			double mountingHeight = Washbasin.GlobalMountingHeight;
			double washbasinTop = mountingHeight + Washbasin.Height;
			Point2D center = Washbasin.GetShapeOnGround().GetBounds().Center;
			foreach (Mural mural in EffectiveRoom.Murals)
			{
				if ((!(mural.GlobalMountingHeight - washbasinTop > 50.0)) && (!(mural.GlobalMountingHeight + mural.Height + 30.0 < mountingHeight)) && mural.GetShapeOnGround().Contains(center))
				{
					return mural;
				}
			}
			return null;
		}
	}
}
