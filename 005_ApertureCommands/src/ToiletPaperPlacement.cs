/*
 * Places a toilet paper holder beside a toilet. It first looks for wall or mural faces at the
 * toilet's sides and fits the holder within a trimmed stretch of the nearest one. Failing that, it
 * falls back to the wall behind the toilet, at either end where no other toilet stands within 600.
 * The minimum height comes from the holder type and from how far the toilet is mounted above its
 * own default. Side faces are found with short rays cast from the footprint corners, and
 * neighbouring toilets with very long ones; each step returns the first command that is not
 * Command.DoNothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal class ToiletPaperPlacement : ToiletAccessoryCommand2
	{
		/// <summary>
		/// Clearance below the holder, used as LowerSpace on the connector wall and passed to every
		/// PlaceWithinSegment call.
		/// </summary>
		private readonly double lowerClearance = 199;
		public ToiletPaperPlacement(AccessorySet accessorySet, RoomObject toilet, ConstructionFace connectorFace) : base(accessorySet, toilet, connectorFace, "Place toilet paper")
		{
		}

		protected override double LowerBoundHeight => 700;

		protected override double UpperBoundHeight => 800;

		protected override Command DoCommand()
		{
			ISanitary sanitary = AccessorySet.GetObjectOfType(SanitarySubCategoryTypes.TOILET_PAPER);
			if (sanitary == null)
			{
				return Command.DoNothing;
			}
			// A reserve holder starts at a fixed 200; any other holder is set so its top lands at
			// LowerBoundHeight, e.g. holder height 120 gives 580.
			double zw = ((sanitary.GetObjectType().Description == FrameworkStrings.RESERVE_PAPER_HOLDER) ? 200 : LowerBoundHeight - sanitary.Height);
			double hmin = ((sanitary.GetObjectType().Description == FrameworkStrings.RESERVE_PAPER_HOLDER) ? ClampMountingHeight(sanitary, zw, 250) : zw);
			double maxDistance = 150;
			// The height is shifted by how far the toilet sits above its default but never drops
			// below zw; e.g. toilet at 450, default 400 and hmin 580 gives max(630, 580) = 630,
			// while a toilet 50 below its default keeps 580.
			double minHeight = Math.Max(Toilet.GlobalMountingHeight + hmin - Toilet.GetDefaultMountingHeight(), zw);
			// Side walls take priority; the wall behind the toilet is tried only when no side
			// placement succeeds.
			Command command = PlaceOnSideWalls(sanitary, maxDistance, minHeight);
			if (command != Command.DoNothing)
			{
				return command;
			}
			command = PlaceOnConnectorWall(sanitary, maxDistance, minHeight);
			if (command != Command.DoNothing)
			{
				return command;
			}
			return Command.DoNothing;
		}

		private Command PlaceOnSideWalls(ISanitary sanitary, double maxDistance, double minHeight)
		{
			// p, p2, p3 and p4 walk the footprint: the connector point, then thickness along n,
			// then width along d, then back by thickness. The right side uses p3 and p4, and the
			// left side uses p and p2.
			Vector2D d = AccessoryPlacementBase.GetRotationDirection(Toilet);
			Vector2D n = -d.Normal();
			Point2D p = Toilet.GlobalConnector.Location.ToPointXY();
			Point2D p2 = p + n * Toilet.Thickness;
			Point2D p3 = p2 + d * Toilet.Width;
			Point2D p4 = p + d * Toilet.Width;
			double maxHeight = minHeight + sanitary.Height;
			// Only faces overlapping the band from minHeight to minHeight plus the holder height are
			// considered for murals.
			FindSideFaces(Toilet, minHeight, maxHeight, out var left, out var right, out var other, out var other2);
			// The probe is long enough to act as an unbounded ray along d; the left side flips it
			// to point the other way.
			Vector2D probe = d * 100000;
			// The right side is tried first. maxDistance becomes the margin that limits how far a
			// trimmed segment may overhang past the footprint.
			Command command = PlaceOnRightSide(sanitary, other, other2, p3, p4, probe, maxDistance, minHeight);
			if (command != Command.DoNothing)
			{
				return command;
			}
			return PlaceOnLeftSide(sanitary, left, right, p, p2, probe, maxDistance, minHeight);
		}

		/// <summary>
		/// Mirrors PlaceOnRightSide at the other end: rays run along -dir. otherface2 is trimmed
		/// and tried first, and otherface1 serves as a fallback only when it is a different face.
		/// </summary>
		private Command PlaceOnLeftSide(ISanitary sanitary, ConstructionFace otherface1, ConstructionFace otherface2, Point2D p1, Point2D p2, Vector2D dir, double margin, double hmin)
		{
			Segment2D frontSegment = ((otherface1 == null) ? null : new Segment2D(otherface1.GlobalStartPoint, otherface1.GlobalEndPoint));
			if (otherface2 != null)
			{
				Segment2D backSegment = new Segment2D(otherface2.GlobalStartPoint, otherface2.GlobalEndPoint);
				Vector2D backDirection = new Vector2D(backSegment.P1, backSegment.P2);
				backDirection.Normalize();
				Point2D cp = default(Point2D);
				backSegment.CrossedWith(new Segment2D(p2, -dir), out cp, true);
				// P1 is pulled back to at most margin plus half the holder width beyond where the
				// p2 ray meets the face; e.g. margin 150 and width 140 keep at most 220 of a
				// longer overhang.
				double overhang = backSegment.P1.Distance(cp);
				overhang = Math.Min(margin + sanitary.Width / 2.0, overhang);
				backSegment.P1 = cp - backDirection * overhang;
				Point2D cp2 = default(Point2D);
				// P2 is cut at the p1 ray only when that ray actually meets the face.
				if (backSegment.CrossedWith(new Segment2D(p1, -dir), out cp2, true))
				{
					backSegment.P2 = cp2;
				}
				if (frontSegment != null)
				{
					if (otherface1 == otherface2)
					{
						backSegment.CrossedWith(new Segment2D(p1, -dir), out cp, true);
						backSegment.P2 = cp;
					}
					else
					{
						// A negative dot product means the other face starts before this segment
						// ends along the wall direction. The sign of the offset along the inward
						// normal then decides which of the two segments is cut back to the other's
						// projection.
						Vector2D gap = new Vector2D(backSegment.P2, frontSegment.P1);
						if (backDirection * gap < 0)
						{
							Vector2D inward = -backDirection.Normal();
							double normalOffset = gap * inward;
							if (normalOffset > 0)
							{
								cp = backSegment.Project(frontSegment.P1);
								if (!cp.IsNaN())
								{
									backSegment.P2 = cp;
								}
							}
							else if (normalOffset < 0)
							{
								cp = frontSegment.Project(backSegment.P2);
								frontSegment.P1 = cp;
							}
						}
					}
				}
				// Only a segment at least as wide as the holder is tried; the four points bound
				// the area between it and the toilet edge p1 to p2.
				if (backSegment.P1.Distance(backSegment.P2) >= sanitary.Width)
				{
					List<Point2D> points = new List<Point2D> { backSegment.P2, backSegment.P1, p2, p1 };
					Command command = PlaceWithinSegment(points, backSegment, otherface2, sanitary, hmin, HorizontalAlignment.Left, new Line2D(p1, p2), lowerClearance, 200);
					if (command != Command.DoNothing)
					{
						return command;
					}
				}
			}
			Point2D cp3 = default(Point2D);
			if (otherface1 != null && otherface1 != otherface2)
			{
				// The fallback face must be wide enough and must be crossed by the ray from p1;
				// its end then moves to that crossing, and the width is checked again.
				if (frontSegment.P1.Distance(frontSegment.P2) >= sanitary.Width && new Segment2D(p1, -dir).CrossedWith(frontSegment, out cp3, true))
				{
					frontSegment.P2 = cp3;
					if (frontSegment.P1.Distance(frontSegment.P2) < sanitary.Width)
					{
						return Command.DoNothing;
					}
					// With no otherface2 to bound it, the segment is cut to at most holder width
					// plus margin back from the crossing; e.g. width 140 and margin 150 leave at
					// most 290.
					if (otherface2 == null)
					{
						Vector2D globalDirection = otherface1.GlobalDirection;
						frontSegment.P1 = frontSegment.P2 - globalDirection * Math.Min(sanitary.Width + margin, frontSegment.P1.Distance(frontSegment.P2));
						if (frontSegment.P1.Distance(frontSegment.P2) < sanitary.Width)
						{
							return Command.DoNothing;
						}
					}
					List<Point2D> points2 = new List<Point2D> { frontSegment.P2, frontSegment.P1, p2, p1 };
					Command command2 = PlaceWithinSegment(points2, frontSegment, otherface1, sanitary, hmin, HorizontalAlignment.Left, new Line2D(p1, p2), lowerClearance, 200);
					if (command2 != Command.DoNothing)
					{
						return command2;
					}
				}
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// Rays run along dir here, and the segment of otherface1 is kept between the p2 crossing
		/// and a capped overhang past the p1 crossing. The alignment is Right, and the polygon
		/// lists the toilet points first.
		/// </summary>
		private Command PlaceOnRightSide(ISanitary sanitary, ConstructionFace otherface1, ConstructionFace otherface2, Point2D p1, Point2D p2, Vector2D dir, double margin, double hmin)
		{
			Segment2D frontSegment = ((otherface2 == null) ? null : new Segment2D(otherface2.GlobalStartPoint, otherface2.GlobalEndPoint));
			if (otherface1 != null)
			{
				Segment2D backSegment = new Segment2D(otherface1.GlobalStartPoint, otherface1.GlobalEndPoint);
				Vector2D backDirection = new Vector2D(backSegment.P1, backSegment.P2);
				backDirection.Normalize();
				Point2D cp = default(Point2D);
				// P1 moves to the p2 ray's crossing only when the ray meets the face.
				if (backSegment.CrossedWith(new Segment2D(p2, dir), out cp, true))
				{
					backSegment.P1 = cp;
				}
				Point2D cp2 = default(Point2D);
				backSegment.CrossedWith(new Segment2D(p1, dir), out cp2, true);
				// As on the left side, the overhang is capped at margin plus half the holder
				// width.
				double overhang = backSegment.P2.Distance(cp2);
				overhang = Math.Min(margin + sanitary.Width / 2.0, overhang);
				backSegment.P2 = cp2 + backDirection * overhang;
				if (frontSegment != null)
				{
					// When both rays hit the same face, P1 is reset to the p2 crossing so the
					// segment stays within the footprint's extent.
					if (otherface1 == otherface2)
					{
						backSegment.CrossedWith(new Segment2D(p2, dir), out cp2, true);
						backSegment.P1 = cp2;
					}
					else
					{
						// gap runs from the end of frontSegment to the start of backSegment; the
						// same overlap test as on the left decides which segment is cut back.
						Vector2D gap = new Vector2D(frontSegment.P2, backSegment.P1);
						if (backDirection * gap < 0)
						{
							Vector2D inward = -backDirection.Normal();
							double normalOffset = gap * inward;
							if (normalOffset > 0)
							{
								cp2 = frontSegment.Project(backSegment.P1);
								if (!cp2.IsNaN())
								{
									frontSegment.P2 = cp2;
								}
							}
							else if (normalOffset < 0)
							{
								cp2 = backSegment.Project(frontSegment.P2);
								if (!cp2.IsNaN())
								{
									backSegment.P1 = cp2;
								}
							}
						}
					}
				}
				if (backSegment.P1.Distance(backSegment.P2) >= sanitary.Width)
				{
					Command command = PlaceWithinSegment(new List<Point2D> { p2, p1, backSegment.P2, backSegment.P1 }, backSegment, otherface1, sanitary, hmin, HorizontalAlignment.Right, new Line2D(p1, p2), lowerClearance, 200);
					if (command != Command.DoNothing)
					{
						return command;
					}
				}
			}
			Point2D cp3 = default(Point2D);
			if (otherface2 != null && otherface2 != otherface1)
			{
				if (frontSegment.P1.Distance(frontSegment.P2) >= sanitary.Width && new Segment2D(p2, dir).CrossedWith(frontSegment, out cp3, true))
				{
					frontSegment.P1 = cp3;
					if (frontSegment.P1.Distance(frontSegment.P2) < sanitary.Width)
					{
						return Command.DoNothing;
					}
					// The segment extends from the crossing along the face direction by at most
					// holder width plus margin.
					if (otherface1 == null)
					{
						Vector2D globalDirection = otherface2.GlobalDirection;
						frontSegment.P2 = frontSegment.P1 + globalDirection * Math.Min(frontSegment.P1.Distance(frontSegment.P2), sanitary.Width + margin);
						if (frontSegment.P1.Distance(frontSegment.P2) < sanitary.Width)
						{
							return Command.DoNothing;
						}
					}
					Command command2 = PlaceWithinSegment(new List<Point2D> { p2, p1, frontSegment.P2, frontSegment.P1 }, frontSegment, otherface2, sanitary, hmin, HorizontalAlignment.Right, new Line2D(p1, p2), lowerClearance, 200);
					if (command2 != Command.DoNothing)
					{
						return command2;
					}
				}
			}
			return Command.DoNothing;
		}

		private Command PlaceOnConnectorWall(ISanitary sanitary, double maxDistance, double minHeight)
		{
			GetNeighbourDistances(out var leftDistance, out var rightDistance);
			// One settings object serves both ends: P1, P2, PlaceLeft and Alignment are
			// overwritten before the second call, while the height, distance and space limits stay
			// shared.
			PlacementSettings settings = new PlacementSettings
			{
				Face = ConnectorFace,
				Hmin = minHeight,
				MaxDist = maxDistance,
				LowerSpace = lowerClearance,
				UpperSpace = 200
			};
			settings.Margin = 20;
			// The right end is tried only when no other toilet lies within 600 on that side; the
			// double.MaxValue left by GetNeighbourDistances also passes this test.
			if (double.IsNaN(rightDistance) || rightDistance > 600)
			{
				Vector2D direction = AccessoryPlacementBase.GetRotationDirection(Toilet);
				Point2D backRight = Toilet.GlobalConnector.Location.ToPointXY() + Toilet.Width * direction;
				settings.P1 = backRight;
				// Subtracting the normal moves along the negated normal, so P2 is the corner one
				// toilet thickness from P1 on the same end.
				settings.P2 = backRight - Toilet.Thickness * direction.Normal();
				settings.PlaceLeft = false;
				settings.Alignment = HorizontalAlignment.Right;
				Command command = PlaceOnWall(sanitary, 0, settings);
				if (command != Command.DoNothing)
				{
					return command;
				}
			}
			if (double.IsNaN(leftDistance) || leftDistance > 600)
			{
				Point2D backLeft = Toilet.GlobalConnector.Location.ToPointXY();
				Vector2D direction = AccessoryPlacementBase.GetRotationDirection(Toilet);
				settings.P1 = backLeft;
				settings.P2 = backLeft - Toilet.Thickness * direction.Normal();
				settings.PlaceLeft = true;
				settings.Alignment = HorizontalAlignment.Left;
				Command command2 = PlaceOnWall(sanitary, 0, settings);
				if (command2 != Command.DoNothing)
				{
					return command2;
				}
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// Measures how far the nearest toilet lies from this toilet's left (leftDistance) and right
		/// (rightDistance) edges along the wall direction; both stay double.MaxValue when nothing is crossed.
		/// </summary>
		private void GetNeighbourDistances(out double leftDistance, out double rightDistance)
		{
			Vector2D direction = AccessoryPlacementBase.GetRotationDirection(Toilet);
			Vector2D normal = -direction.Normal();
			Point2D backLeft = Toilet.GlobalConnector.Location.ToPointXY();
			Point2D frontLeft = backLeft + normal * Toilet.Thickness;
			Point2D frontRight = frontLeft + direction * Toilet.Width;
			Point2D backRight = backLeft + direction * Toilet.Width;
			// Rays 10000000 long start at the two left corners pointing against direction, and at
			// the two right corners pointing along it.
			Vector2D probe = 10000000 * direction;
			Segment2D seg = new Segment2D(backLeft, -probe);
			Segment2D seg2 = new Segment2D(frontLeft, -probe);
			Segment2D seg3 = new Segment2D(frontRight, probe);
			Segment2D seg4 = new Segment2D(backRight, probe);
			leftDistance = double.MaxValue;
			rightDistance = double.MaxValue;
			// The toilet itself is in this list too and is skipped.
			foreach (RoomObject toilet in GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes.TOILET))
			{
				if (toilet == Toilet)
				{
					continue;
				}
				Vector2D otherDirection = AccessoryPlacementBase.GetRotationDirection(toilet);
				Vector2D otherNormal = -otherDirection.Normal();
				Point2D otherBackLeft = toilet.GlobalConnector.Location.ToPointXY();
				Point2D otherFrontLeft = otherBackLeft + otherNormal * toilet.Thickness;
				Point2D otherFrontRight = otherFrontLeft + otherDirection * toilet.Width;
				Point2D otherBackRight = otherBackLeft + otherDirection * toilet.Width;
				// Each other toilet's footprint is rebuilt as four edges from its own connector,
				// direction, thickness and width. For each side, the nearest crossing over all
				// edges and both rays is kept.
				List<Segment2D> outline = new List<Segment2D>();
				outline.Add(new Segment2D(otherBackLeft, otherFrontLeft));
				outline.Add(new Segment2D(otherFrontLeft, otherFrontRight));
				outline.Add(new Segment2D(otherFrontRight, otherBackRight));
				outline.Add(new Segment2D(otherBackRight, otherBackLeft));
				foreach (Segment2D edge in outline)
				{
					double distance = AccessoryPlacementBase.GetCrossingDistance(edge, seg, seg.P1);
					if (distance < leftDistance)
					{
						leftDistance = distance;
					}
					distance = AccessoryPlacementBase.GetCrossingDistance(edge, seg2, seg2.P1);
					if (distance < leftDistance)
					{
						leftDistance = distance;
					}
					distance = AccessoryPlacementBase.GetCrossingDistance(edge, seg3, seg3.P1);
					if (distance < rightDistance)
					{
						rightDistance = distance;
					}
					distance = AccessoryPlacementBase.GetCrossingDistance(edge, seg4, seg4.P1);
					if (distance < rightDistance)
					{
						rightDistance = distance;
					}
				}
			}
		}

		private void FindSideFaces(RoomObject toilet, double mumin, double mumax, out ConstructionFace left, out ConstructionFace right, out ConstructionFace other, out ConstructionFace other2)
		{
			Vector2D direction = Vector2D.OrtX;
			// The direction is built straight from the connector's RotationZ, converted from
			// degrees to radians.
			direction = direction.Rotate(toilet.GlobalConnector.RotationZ * 3.1415926535897931 / 180);
			Vector2D normal = -direction.Normal();
			Point3D location = toilet.GlobalConnector.Location;
			Point2D backLeft = location.ToPointXY();
			Point2D frontLeft = backLeft + normal * toilet.Thickness;
			Point2D frontRight = frontLeft + direction * toilet.Width;
			Point2D backRight = backLeft + direction * toilet.Width;
			// Each ray reaches 500 from its corner: backLeft and frontLeft point against
			// direction, and frontRight and backRight point along it.
			Segment2D seg = new Segment2D(backLeft, -direction * 500.0);
			Segment2D seg2 = new Segment2D(frontLeft, -direction * 500.0);
			Segment2D seg3 = new Segment2D(frontRight, direction * 500.0);
			Segment2D seg4 = new Segment2D(backRight, direction * 500.0);
			left = null;
			double leftDistance = double.MaxValue;
			right = null;
			double rightDistance = double.MaxValue;
			other = null;
			double otherDistance = double.MaxValue;
			other2 = null;
			double other2Distance = double.MaxValue;
			foreach (ConstructionFace wallFace in EffectiveRoom.WallFaces)
			{
				Segment2D faceSegment = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
				Vector2D globalDirection = wallFace.GlobalDirection;
				globalDirection = -globalDirection.Normal();
				// A face whose negated normal has a positive dot product with direction is a
				// candidate for left (backLeft ray) and right (frontLeft ray). One whose negated
				// normal opposes direction is a candidate for other (frontRight ray) and other2
				// (backRight ray). Each output keeps the face with the smallest crossing distance.
				if (globalDirection * direction > 0.0)
				{
					double distance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg, seg.P1);
					if (distance < leftDistance)
					{
						leftDistance = distance;
						left = wallFace;
					}
					distance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg2, seg2.P1);
					if (distance < rightDistance)
					{
						rightDistance = distance;
						right = wallFace;
					}
				}
				if (-direction * globalDirection > 0.0)
				{
					double oppositeDistance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg3, seg3.P1);
					if (oppositeDistance < otherDistance)
					{
						otherDistance = oppositeDistance;
						other = wallFace;
					}
					oppositeDistance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg4, seg4.P1);
					if (oppositeDistance < other2Distance)
					{
						other2Distance = oppositeDistance;
						other2 = wallFace;
					}
				}
			}
			foreach (Mural mural in EffectiveRoom.Murals)
			{
				location = mural.GlobalConnector.Location;
				// Murals lying wholly above mumax or wholly below mumin are skipped.
				if (location.Z > mumax)
				{
					continue;
				}
				location = mural.GlobalConnector.Location;
				if (location.Z + mural.Height < mumin)
				{
					continue;
				}
				location = mural.GlobalConnector.Location;
				// Of the rest, only murals at least 150 tall whose top reaches mumax plus 50 add
				// faces; e.g. with mumax 750 a mural must reach at least 800.
				if (!(location.Z + mural.Height < mumax + 50.0) && !(mural.Height < 150.0))
				{
					List<ConstructionFace> muralFaces = GetMuralFaces(mural);
					if (muralFaces == null)
					{
						continue;
					}
					// Mural faces compete on the same distances as wall faces, so a closer mural
					// face replaces the wall face chosen so far.
					foreach (ConstructionFace muralFace in muralFaces)
					{
						Segment2D faceSegment = new Segment2D(muralFace.GlobalStartPoint, muralFace.GlobalEndPoint);
						Vector2D globalDirection2 = muralFace.GlobalDirection;
						globalDirection2 = -globalDirection2.Normal();
						if (globalDirection2 * direction > 0.0)
						{
							double distance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg, seg.P1);
							if (distance < leftDistance)
							{
								leftDistance = distance;
								left = muralFace;
							}
							distance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg2, seg2.P1);
							if (distance < rightDistance)
							{
								rightDistance = distance;
								right = muralFace;
							}
							continue;
						}
						if (!(-direction * globalDirection2 > 0.0))
						{
							continue;
						}
						double oppositeDistance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg3, seg3.P1);
						if (oppositeDistance < otherDistance)
						{
							otherDistance = oppositeDistance;
							other = muralFace;
						}
						oppositeDistance = AccessoryPlacementBase.GetCrossingDistance(faceSegment, seg4, seg4.P1);
						if (oppositeDistance < other2Distance)
						{
							other2Distance = oppositeDistance;
							other2 = muralFace;
						}
					}
				}
			}
		}
	}
}
