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
	/// <summary>
	/// Places the toilet paper holder first on the side walls or partition faces beside the toilet,
	/// then on the toilet's connector wall; returns Command.DoNothing when neither fits.
	/// </summary>
	internal class ToiletPaperPlacement : ToiletAccessoryCommand2
	{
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
			// A reserve holder starts at a fixed 200; any other holder is placed so its top
			// reaches LowerBoundHeight, e.g. a 120 high holder gets 700 - 120 = 580.
			double zw = ((sanitary.GetObjectType().Description == FrameworkStrings.RESERVE_PAPER_HOLDER) ? 200 : LowerBoundHeight - sanitary.Height);
			double hmin = ((sanitary.GetObjectType().Description == FrameworkStrings.RESERVE_PAPER_HOLDER) ? ClampMountingHeight(sanitary, zw, 250) : zw);
			double num = 150;
			// Shifts the minimum height by how far the toilet is mounted above its default, but
			// never below zw.
			double num2 = Math.Max(Toilet.GlobalMountingHeight + hmin - Toilet.GetDefaultMountingHeight(), zw);
			Command command = PlaceOnSideWalls(sanitary, num, num2);
			if (command != Command.DoNothing)
			{
				return command;
			}
			command = PlaceOnConnectorWall(sanitary, num, num2);
			if (command != Command.DoNothing)
			{
				return command;
			}
			return Command.DoNothing;
		}

		private Command PlaceOnSideWalls(ISanitary a, double b, double c)
		{
			Vector2D d = AccessoryPlacementBase.GetRotationDirection(Toilet);
			Vector2D n = -d.Normal();
			Point2D p = Toilet.GlobalConnector.Location.ToPointXY();
			Point2D p2 = p + n * Toilet.Thickness;
			Point2D p3 = p2 + d * Toilet.Width;
			Point2D p4 = p + d * Toilet.Width;
			double num = c + a.Height;
			// Only faces overlapping the band from c to c plus the holder height are considered
			// for murals.
			FindSideFaces(Toilet, c, num, out var left, out var right, out var other, out var other2);
			// Long probe along the toilet's width direction so crossings are found far from the
			// toilet edge.
			Vector2D bnz = d * 100000;
			// The right side is tried before the left.
			Command command = PlaceOnRightSide(a, other, other2, p3, p4, bnz, b, c);
			if (command != Command.DoNothing)
			{
				return command;
			}
			return PlaceOnLeftSide(a, left, right, p, p2, bnz, b, c);
		}

		private Command PlaceOnLeftSide(ISanitary a, ConstructionFace otherface1, ConstructionFace otherface2, Point2D p1, Point2D p2, Vector2D dir, double margin, double hmin)
		{
			// otherface1 is the face hit from the front corner, otherface2 the one hit from the
			// back corner; they can be the same face.
			Segment2D segment2D = ((otherface1 == null) ? null : new Segment2D(otherface1.GlobalStartPoint, otherface1.GlobalEndPoint));
			if (otherface2 != null)
			{
				Segment2D segment2D2 = new Segment2D(otherface2.GlobalStartPoint, otherface2.GlobalEndPoint);
				Vector2D vector2D = new Vector2D(segment2D2.P1, segment2D2.P2);
				vector2D.Normalize();
				Point2D cp = default(Point2D);
				segment2D2.CrossedWith(new Segment2D(p2, -dir), out cp, true);
				double num = segment2D2.P1.Distance(cp);
				// Keeps at most margin plus half the holder width of the face beyond the
				// back-corner crossing, so the holder stays close to the toilet.
				num = Math.Min(margin + a.Width / 2.0, num);
				segment2D2.P1 = cp - vector2D * num;
				Point2D cp2 = default(Point2D);
				if (segment2D2.CrossedWith(new Segment2D(p1, -dir), out cp2, true))
				{
					segment2D2.P2 = cp2;
				}
				if (segment2D != null)
				{
					// One face covers both corners, so the segment is cut to end at the
					// front-corner crossing.
					if (otherface1 == otherface2)
					{
						segment2D2.CrossedWith(new Segment2D(p1, -dir), out cp, true);
						segment2D2.P2 = cp;
					}
					else
					{
						Vector2D vector = new Vector2D(segment2D2.P2, segment2D.P1);
						// For two different faces, an overlapping or stepped corner is resolved by
						// cutting whichever segment runs into the other, by projection.
						if (vector2D * vector < 0)
						{
							Vector2D other = -vector2D.Normal();
							double num2 = vector * other;
							if (num2 > 0)
							{
								cp = segment2D2.Project(segment2D.P1);
								if (!cp.IsNaN())
								{
									segment2D2.P2 = cp;
								}
							}
							else if (num2 < 0)
							{
								cp = segment2D.Project(segment2D2.P2);
								segment2D.P1 = cp;
							}
						}
					}
				}
				// A segment shorter than the holder width cannot take it.
				if (segment2D2.P1.Distance(segment2D2.P2) >= a.Width)
				{
					List<Point2D> points = new List<Point2D> { segment2D2.P2, segment2D2.P1, p2, p1 };
					Command command = PlaceWithinSegment(points, segment2D2, otherface2, a, hmin, HorizontalAlignment.Left, new Line2D(p1, p2), lowerClearance, 200);
					if (command != Command.DoNothing)
					{
						return command;
					}
				}
			}
			Point2D cp3 = default(Point2D);
			if (otherface1 != null && otherface1 != otherface2)
			{
				if (segment2D.P1.Distance(segment2D.P2) >= a.Width && new Segment2D(p1, -dir).CrossedWith(segment2D, out cp3, true))
				{
					segment2D.P2 = cp3;
					if (segment2D.P1.Distance(segment2D.P2) < a.Width)
					{
						return Command.DoNothing;
					}
					// With no back face, the front face is limited to the holder width plus margin
					// next to the toilet.
					if (otherface2 == null)
					{
						Vector2D globalDirection = otherface1.GlobalDirection;
						segment2D.P1 = segment2D.P2 - globalDirection * Math.Min(a.Width + margin, segment2D.P1.Distance(segment2D.P2));
						if (segment2D.P1.Distance(segment2D.P2) < a.Width)
						{
							return Command.DoNothing;
						}
					}
					List<Point2D> points2 = new List<Point2D> { segment2D.P2, segment2D.P1, p2, p1 };
					Command command2 = PlaceWithinSegment(points2, segment2D, otherface1, a, hmin, HorizontalAlignment.Left, new Line2D(p1, p2), lowerClearance, 200);
					if (command2 != Command.DoNothing)
					{
						return command2;
					}
				}
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// Mirror of PlaceOnLeftSide for the right side; here otherface1 is the back-corner face
		/// and otherface2 the front-corner face, and the probe runs along +dir.
		/// </summary>
		private Command PlaceOnRightSide(ISanitary a, ConstructionFace otherface1, ConstructionFace otherface2, Point2D p1, Point2D p2, Vector2D dir, double margin, double hmin)
		{
			Segment2D segment2D = ((otherface2 == null) ? null : new Segment2D(otherface2.GlobalStartPoint, otherface2.GlobalEndPoint));
			if (otherface1 != null)
			{
				Segment2D segment2D2 = new Segment2D(otherface1.GlobalStartPoint, otherface1.GlobalEndPoint);
				Vector2D vector2D = new Vector2D(segment2D2.P1, segment2D2.P2);
				vector2D.Normalize();
				Point2D cp = default(Point2D);
				if (segment2D2.CrossedWith(new Segment2D(p2, dir), out cp, true))
				{
					segment2D2.P1 = cp;
				}
				Point2D cp2 = default(Point2D);
				segment2D2.CrossedWith(new Segment2D(p1, dir), out cp2, true);
				double num = segment2D2.P2.Distance(cp2);
				num = Math.Min(margin + a.Width / 2.0, num);
				// Keeps at most margin plus half the holder width beyond the front-corner
				// crossing.
				segment2D2.P2 = cp2 + vector2D * num;
				if (segment2D != null)
				{
					if (otherface1 == otherface2)
					{
						segment2D2.CrossedWith(new Segment2D(p2, dir), out cp2, true);
						segment2D2.P1 = cp2;
					}
					else
					{
						Vector2D vector = new Vector2D(segment2D.P2, segment2D2.P1);
						if (vector2D * vector < 0)
						{
							Vector2D other = -vector2D.Normal();
							double num2 = vector * other;
							if (num2 > 0)
							{
								cp2 = segment2D.Project(segment2D2.P1);
								if (!cp2.IsNaN())
								{
									segment2D.P2 = cp2;
								}
							}
							else if (num2 < 0)
							{
								cp2 = segment2D2.Project(segment2D.P2);
								if (!cp2.IsNaN())
								{
									segment2D2.P1 = cp2;
								}
							}
						}
					}
				}
				if (segment2D2.P1.Distance(segment2D2.P2) >= a.Width)
				{
					Command command = PlaceWithinSegment(new List<Point2D> { p2, p1, segment2D2.P2, segment2D2.P1 }, segment2D2, otherface1, a, hmin, HorizontalAlignment.Right, new Line2D(p1, p2), lowerClearance, 200);
					if (command != Command.DoNothing)
					{
						return command;
					}
				}
			}
			Point2D cp3 = default(Point2D);
			if (otherface2 != null && otherface2 != otherface1)
			{
				if (segment2D.P1.Distance(segment2D.P2) >= a.Width && new Segment2D(p2, dir).CrossedWith(segment2D, out cp3, true))
				{
					segment2D.P1 = cp3;
					if (segment2D.P1.Distance(segment2D.P2) < a.Width)
					{
						return Command.DoNothing;
					}
					if (otherface1 == null)
					{
						Vector2D globalDirection = otherface2.GlobalDirection;
						segment2D.P2 = segment2D.P1 + globalDirection * Math.Min(segment2D.P1.Distance(segment2D.P2), a.Width + margin);
						if (segment2D.P1.Distance(segment2D.P2) < a.Width)
						{
							return Command.DoNothing;
						}
					}
					Command command2 = PlaceWithinSegment(new List<Point2D> { p2, p1, segment2D.P2, segment2D.P1 }, segment2D, otherface2, a, hmin, HorizontalAlignment.Right, new Line2D(p1, p2), lowerClearance, 200);
					if (command2 != Command.DoNothing)
					{
						return command2;
					}
				}
			}
			return Command.DoNothing;
		}

		private Command PlaceOnConnectorWall(ISanitary a, double b, double c)
		{
			GetNeighbourDistances(out var zw, out var zw2);
			PlacementSettings ad = new PlacementSettings
			{
				Face = ConnectorFace,
				Hmin = c,
				MaxDist = b,
				LowerSpace = lowerClearance,
				UpperSpace = 200
			};
			ad.Margin = 20;
			// A side of the connector wall is used only if no other toilet lies within 600 on that
			// side; right is tried before left.
			if (double.IsNaN(zw2) || zw2 > 600)
			{
				Vector2D vector2D = AccessoryPlacementBase.GetRotationDirection(Toilet);
				Point2D p = Toilet.GlobalConnector.Location.ToPointXY() + Toilet.Width * vector2D;
				ad.P1 = p;
				ad.P2 = p - Toilet.Thickness * vector2D.Normal();
				ad.PlaceLeft = false;
				ad.Alignment = HorizontalAlignment.Right;
				Command command = PlaceOnWall(a, 0, ad);
				if (command != Command.DoNothing)
				{
					return command;
				}
			}
			if (double.IsNaN(zw) || zw > 600)
			{
				Point2D p2 = Toilet.GlobalConnector.Location.ToPointXY();
				Vector2D vector2D2 = AccessoryPlacementBase.GetRotationDirection(Toilet);
				ad.P1 = p2;
				ad.P2 = p2 - Toilet.Thickness * vector2D2.Normal();
				ad.PlaceLeft = true;
				ad.Alignment = HorizontalAlignment.Left;
				Command command2 = PlaceOnWall(a, 0, ad);
				if (command2 != Command.DoNothing)
				{
					return command2;
				}
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// Measures how far the nearest toilet lies from this toilet's left (zw1) and right (zw2)
		/// edges along the wall direction; both stay double.MaxValue when nothing is crossed.
		/// </summary>
		private void GetNeighbourDistances(out double zw1, out double zw2)
		{
			Vector2D vector2D = AccessoryPlacementBase.GetRotationDirection(Toilet);
			Vector2D value = -vector2D.Normal();
			Point2D p = Toilet.GlobalConnector.Location.ToPointXY();
			Point2D item = p + value * Toilet.Thickness;
			Point2D p2 = item + vector2D * Toilet.Width;
			Point2D p3 = p + vector2D * Toilet.Width;
			// Very long probe rays from both corners of each side so any toilet in line is hit.
			Vector2D zw = 10000000 * vector2D;
			Segment2D seg = new Segment2D(p, -zw);
			Segment2D seg2 = new Segment2D(item, -zw);
			Segment2D seg3 = new Segment2D(p2, zw);
			Segment2D seg4 = new Segment2D(p3, zw);
			zw1 = double.MaxValue;
			zw2 = double.MaxValue;
			// The toilet itself is in this list too and is skipped.
			foreach (RoomObject toilet in GetRoomObjectsOfSubCategory(SanitarySubCategoryTypes.TOILET))
			{
				if (toilet == Toilet)
				{
					continue;
				}
				Vector2D bny = AccessoryPlacementBase.GetRotationDirection(toilet);
				Vector2D value2 = -bny.Normal();
				Point2D p4 = toilet.GlobalConnector.Location.ToPointXY();
				Point2D item2 = p4 + value2 * toilet.Thickness;
				Point2D p5 = item2 + bny * toilet.Width;
				Point2D p6 = p4 + bny * toilet.Width;
				List<Segment2D> list = new List<Segment2D>();
				list.Add(new Segment2D(p4, item2));
				list.Add(new Segment2D(item2, p5));
				list.Add(new Segment2D(p5, p6));
				list.Add(new Segment2D(p6, p4));
				foreach (Segment2D item3 in list)
				{
					double num = AccessoryPlacementBase.GetCrossingDistance(item3, seg, seg.P1);
					if (num < zw1)
					{
						zw1 = num;
					}
					num = AccessoryPlacementBase.GetCrossingDistance(item3, seg2, seg2.P1);
					if (num < zw1)
					{
						zw1 = num;
					}
					num = AccessoryPlacementBase.GetCrossingDistance(item3, seg3, seg3.P1);
					if (num < zw2)
					{
						zw2 = num;
					}
					num = AccessoryPlacementBase.GetCrossingDistance(item3, seg4, seg4.P1);
					if (num < zw2)
					{
						zw2 = num;
					}
				}
			}
		}

		/// <summary>
		/// Finds the nearest facing wall or mural face within 500 of each toilet corner: left and
		/// right from the left corners, other and other2 from the right corners.
		/// </summary>
		private void FindSideFaces(RoomObject toilet, double mumin, double mumax, out ConstructionFace left, out ConstructionFace right, out ConstructionFace other, out ConstructionFace other2)
		{
			Vector2D vector2D = Vector2D.OrtX;
			// RotationZ is in degrees and is converted to radians here.
			vector2D = vector2D.Rotate(toilet.GlobalConnector.RotationZ * 3.1415926535897931 / 180);
			Vector2D value = -vector2D.Normal();
			Point3D location = toilet.GlobalConnector.Location;
			Point2D p = location.ToPointXY();
			Point2D item = p + value * toilet.Thickness;
			Point2D p2 = item + vector2D * toilet.Width;
			Point2D p3 = p + vector2D * toilet.Width;
			Segment2D seg = new Segment2D(p, -vector2D * 500.0);
			Segment2D seg2 = new Segment2D(item, -vector2D * 500.0);
			Segment2D seg3 = new Segment2D(p2, vector2D * 500.0);
			Segment2D seg4 = new Segment2D(p3, vector2D * 500.0);
			left = null;
			double num = double.MaxValue;
			right = null;
			double num2 = double.MaxValue;
			other = null;
			double num3 = double.MaxValue;
			other2 = null;
			double num4 = double.MaxValue;
			foreach (ConstructionFace wallFace in EffectiveRoom.WallFaces)
			{
				Segment2D segment2D = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
				Vector2D globalDirection = wallFace.GlobalDirection;
				globalDirection = -globalDirection.Normal();
				// Only faces whose inward normal points along the probe direction count as facing
				// that side.
				if (globalDirection * vector2D > 0.0)
				{
					double num5 = AccessoryPlacementBase.GetCrossingDistance(segment2D, seg, seg.P1);
					if (num5 < num)
					{
						num = num5;
						left = wallFace;
					}
					num5 = AccessoryPlacementBase.GetCrossingDistance(segment2D, seg2, seg2.P1);
					if (num5 < num2)
					{
						num2 = num5;
						right = wallFace;
					}
				}
				if (-vector2D * globalDirection > 0.0)
				{
					double num6 = AccessoryPlacementBase.GetCrossingDistance(segment2D, seg3, seg3.P1);
					if (num6 < num3)
					{
						num3 = num6;
						other = wallFace;
					}
					num6 = AccessoryPlacementBase.GetCrossingDistance(segment2D, seg4, seg4.P1);
					if (num6 < num4)
					{
						num4 = num6;
						other2 = wallFace;
					}
				}
			}
			foreach (Mural mural in EffectiveRoom.Murals)
			{
				location = mural.GlobalConnector.Location;
				// Murals entirely above or below the height band are skipped.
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
				// Only murals reaching at least 50 above the band top and at least 150 tall can
				// hold the holder.
				if (!(location.Z + mural.Height < mumax + 50.0) && !(mural.Height < 150.0))
				{
					List<ConstructionFace> list = GetMuralFaces(mural);
					if (list == null)
					{
						continue;
					}
					foreach (ConstructionFace item2 in list)
					{
						Segment2D segment2D2 = new Segment2D(item2.GlobalStartPoint, item2.GlobalEndPoint);
						Vector2D globalDirection2 = item2.GlobalDirection;
						globalDirection2 = -globalDirection2.Normal();
						if (globalDirection2 * vector2D > 0.0)
						{
							double num7 = AccessoryPlacementBase.GetCrossingDistance(segment2D2, seg, seg.P1);
							if (num7 < num)
							{
								num = num7;
								left = item2;
							}
							num7 = AccessoryPlacementBase.GetCrossingDistance(segment2D2, seg2, seg2.P1);
							if (num7 < num2)
							{
								num2 = num7;
								right = item2;
							}
							// A face facing one side cannot face the other, so the second test is
							// skipped.
							continue;
						}
						if (!(-vector2D * globalDirection2 > 0.0))
						{
							continue;
						}
						double num8 = AccessoryPlacementBase.GetCrossingDistance(segment2D2, seg3, seg3.P1);
						if (num8 < num3)
						{
							num3 = num8;
							other = item2;
						}
						num8 = AccessoryPlacementBase.GetCrossingDistance(segment2D2, seg4, seg4.P1);
						if (num8 < num4)
						{
							num4 = num8;
							other2 = item2;
						}
					}
				}
			}
		}
	}
}
