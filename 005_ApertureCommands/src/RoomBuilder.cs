/*
 * Builds preset room outlines by chaining wall commands. Each *Command method returns a
 * CumulativeCommand that starts with RemoveWallsCommand, adds WallCreateCommand segments point to
 * point in outline order, and in all but the single-wall case adds JoinKnotsCommand. Place*
 * methods either Invoke(true) that group or hand it to ApplyToLevel, which runs each child
 * directly against a given Level. Optional bevel, arc and mural steps are slotted in right after
 * the wall they refer to, so the order of Add calls matters. The HasNoSelfCrossing* methods
 * rebuild outlines as closed segment loops and test them for crossings.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class RoomBuilder
	{
		private RoomBuilder() { }

		public static void BuildDefaultQuickRoom()
		{
			// The wait cursor and the profiler bracket both scene branches; TimeProfiler.End
			// closes the measurement opened by the Start just below.
			using (new WaitCursor())
			{
				TimeProfiler.Start("Build default quick room");

				// Which scene runs depends only on the OS user name: an exact match with this
				// literal picks TeapotRoomScene, and every other user gets EmptyScene.
				if (System.Environment.UserName == "devuser")
				{
					new TeapotRoomScene().Execute();
				}
				else
				{
					new EmptyScene().Execute();
				}

				TimeProfiler.End();
			}
		}

		public static void PlaceRectangularRoom(double width, double height)
		{
			RectangularRoomCommand(width, height).Invoke(true);
		}

		public static void PlaceRectangularRoomOnLevel(double width, double height, Level level)
		{
			ApplyToLevel(level, RectangularRoomCommand(width, height));
		}

		/// <summary>
		/// Applies the same four steps as RectangularRoomCommand straight to the level, without a
		/// group or Invoke: clear the walls, build the two walls, then JoinKnotsCommand last.
		/// </summary>
		public static void PlaceRectangularWalls(double width, double height, Level level)
		{
			new RemoveWallsCommand("").BuildCommand(level);
			new WallCreateCommand("", new Point2D(0, height), Point2D.Zero).BuildCommand(level);
			new WallCreateCommand("", Point2D.Zero, new Point2D(width, 0)).BuildCommand(level);
			new JoinKnotsCommand("").BuildCommand(level);
		}

		public static void PlaceSShapeRoomOnLevel(double width, double height, double mainLx, double mainLy, double secondaryLx, double secondaryLy, Level level)
		{
			ApplyToLevel(level, SShapeRoomCommand(width, height, mainLx, mainLy, secondaryLx, secondaryLy));
		}

		public static void PlaceTShapeRoomOnLevel(double width, double height, double lx, double ly, double lxoffset, Level level)
		{
			ApplyToLevel(level, TShapeRoomCommand(width, height, lx, ly, lxoffset));
		}

		public static void PlaceLShapeRoomOnLevel(double width, double height, double lx, double ly, Level level)
		{
			ApplyToLevel(level, LShapeRoomCommand(width, height, lx, ly, false, false));
		}

		public static void PlacePentagonalRoomOnLevel(double width, double height, double lx, double ly, Level level)
		{
			ApplyToLevel(level, PentagonalRoomCommand(width, height, lx, ly));
		}

		public static void PlaceSingleWallOnLevel(double width, Level level)
		{
			ApplyToLevel(level, SingleWallCommand(width));
		}

		public static void PlaceRoundWallRoomOnLevel(double width, double height, double lx, Level level)
		{
			ApplyToLevel(level, RoundWallRoomCommand(width, height, lx));
		}

		/// <summary>
		/// Precondition: command must be a CumulativeCommand, because the as-cast result is
		/// dereferenced at once and anything else throws NullReferenceException. Children run in
		/// insertion order; any child that is neither a LevelEditCommand nor a PlacementCommand is
		/// skipped silently.
		/// </summary>
		private static void ApplyToLevel(Level level, Command command)
		{
			foreach (Command com in ((command as CumulativeCommand).Commands))
			{
				LevelEditCommand roomCommand = com as LevelEditCommand;

				if (roomCommand != null)
				{
					roomCommand.BuildCommand(level);
				}
				else
				{
					// Placement steps are tried only when the child is not a LevelEditCommand, and
					// they act on level.CurrentRoom rather than on the level itself.
					PlacementCommand bindCommand = com as PlacementCommand;

					if (bindCommand != null)
					{
						bindCommand.PerformInRoom(level.CurrentRoom);
					}
				}
			}
		}

		/// <summary>
		/// Worked example: width 4 and height 3 give walls (0,3)-&gt;(0,0) and (0,0)-&gt;(4,0), two
		/// sides meeting at the origin, followed by JoinKnotsCommand.
		/// </summary>
		public static Command RectangularRoomCommand(double width, double height)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_RECTANGULAR_ROOM);
			result.Add(new RemoveWallsCommand(""));
			result.Add(new WallCreateCommand("", new Point2D(0, height), Point2D.Zero));
			result.Add(new WallCreateCommand("", Point2D.Zero, new Point2D(width, 0)));
			result.Add(new JoinKnotsCommand(""));

			return result;
		}

		public static void PlaceLShapeRoom(double width, double height, double lx, double ly)
		{
			LShapeRoomCommand(width, height, lx, ly, false, false).Invoke(true);
		}

		/// <summary>
		/// The walls form one chain: width 5, height 4, lx 2, ly 1 give the points (0,4), (0,0),
		/// (2,0), (2,3), (5,3), (5,4). Each flag only inserts a bevel step right after the wall it
		/// is placed beside.
		/// </summary>
		public static Command LShapeRoomCommand(double width, double height, double lx, double ly, bool snapSideWithWallOnTheLeft = false, bool snapMainWithWallOnTheRight = false)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_LSHAPE_ROOM);
			result.Add(new RemoveWallsCommand(string.Empty));

			Point2D leftTopPoint = new Point2D(lx, 0);
			Point2D leftBottomPoint = new Point2D(lx, height - ly);
			Point2D rightBottomPoint = new Point2D(width, height - ly);
			Point2D rightTopPoint = new Point2D(width, height);
			Point2D leftBottomOriginPoint = new Point2D(0, height);

			result.Add(new WallCreateCommand(string.Empty, leftBottomOriginPoint, Point2D.Zero));
			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, leftTopPoint));
			result.Add(new WallCreateCommand(string.Empty, leftTopPoint, leftBottomPoint));

			if (snapSideWithWallOnTheLeft)
			{
				// The bevel point is the middle of the wall from (lx, 0) to (lx, height - ly),
				// shifted by Vector2D.OrtX; with lx 2, height 4 and ly 1 that is (2, 1.5) plus
				// OrtX.
				result.Add(new AddRoofBevelCommand(
					string.Empty,
					new Point2D(leftBottomPoint.X, leftBottomPoint.Y / 2) + Vector2D.OrtX));
			}

			result.Add(new WallCreateCommand(string.Empty, leftBottomPoint, rightBottomPoint));

			if (snapMainWithWallOnTheRight)
			{
				// Here the point is the middle of the horizontal wall at y = height - ly, shifted
				// by minus Vector2D.OrtY; with lx 2 and width 5 its x is 3.5.
				result.Add(new AddRoofBevelCommand(
					string.Empty,
					new Point2D((leftBottomPoint.X + rightBottomPoint.X) / 2, leftBottomPoint.Y) - Vector2D.OrtY));
			}

			result.Add(new WallCreateCommand(string.Empty, rightBottomPoint, rightTopPoint));

			result.Add(new JoinKnotsCommand(string.Empty));

			return result;
		}

		public static void PlaceTShapeRoom(double width, double height, double lx, double ly, double lxoffset)
		{
			TShapeRoomCommand(width, height, lx, ly, lxoffset).Invoke(true);
		}

		/// <summary>
		/// Tracing width 6, height 3, lx 2, ly 2, lxoffset 2 gives (0,3), (0,0), (6,0), (6,3),
		/// (4,3), (4,5), (2,5), (2,3): a rectangle whose top edge carries a bump from x = lx to x =
		/// lx + lxoffset, ly high.
		/// </summary>
		public static Command TShapeRoomCommand(double width, double height, double lx, double ly, double lxoffset)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_TSHAPE_ROOM);
			result.Add(new RemoveWallsCommand(""));

			Point2D bottomRight = new Point2D(width, 0);
			Point2D bottomLeft = new Point2D(width, height);
			Point2D middleRight = new Point2D(lx + lxoffset, height);
			Point2D topRight = new Point2D(lx + lxoffset, height + ly);
			Point2D topLeft = new Point2D(lx, height + ly);
			Point2D middleLeft = new Point2D(lx, height);
			Point2D origin = new Point2D(0, height);


			result.Add(new WallCreateCommand("", origin, Point2D.Zero));
			result.Add(new WallCreateCommand("", Point2D.Zero, bottomRight));
			result.Add(new WallCreateCommand("", bottomRight, bottomLeft));
			result.Add(new WallCreateCommand("", bottomLeft, middleRight));
			result.Add(new WallCreateCommand("", middleRight, topRight));
			result.Add(new WallCreateCommand("", topRight, topLeft));
			result.Add(new WallCreateCommand("", topLeft, middleLeft));


			result.Add(new JoinKnotsCommand(""));

			return result;
		}

		public static void PlaceSShapeRoom(double width, double height, double mainLx, double mainLy, double secondaryLx, double secondaryLy)
		{
			SShapeRoomCommand(width, height, mainLx, mainLy, secondaryLx, secondaryLy).Invoke(true);
		}

		/// <summary>
		/// With width 6, height 2, mainLx 2, mainLy 2, secondaryLx 2, secondaryLy 1 the chain is
		/// (0,4), (0,2), (2,2), (2,0), (4,0), (4,1), (6,1), (6,4), a stepped outline whose top lies
		/// at height + mainLy.
		/// </summary>
		public static Command SShapeRoomCommand(double width, double height, double mainLx, double mainLy, double secondaryLx, double secondaryLy)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_SSHAPE_ROOM);
			result.Add(new RemoveWallsCommand(""));

			Point2D bottomMiddle = new Point2D(mainLx, 0);
			Point2D bottomRight = new Point2D(mainLx + secondaryLx, 0);
			Point2D bottomRightTopCorner = new Point2D(mainLx + secondaryLx, secondaryLy);
			Point2D bottomLeftTopCorner = new Point2D(width, secondaryLy);
			Point2D topRight = new Point2D(width, height + mainLy);
			Point2D topLeft = new Point2D(0, height + mainLy);
			Point2D middleLeft = new Point2D(0, mainLy);
			Point2D middleMiddle = new Point2D(mainLx, mainLy);

			result.Add(new WallCreateCommand("", topLeft, middleLeft));
			result.Add(new WallCreateCommand("", middleLeft, middleMiddle));
			result.Add(new WallCreateCommand("", middleMiddle, bottomMiddle));
			result.Add(new WallCreateCommand("", bottomMiddle, bottomRight));
			result.Add(new WallCreateCommand("", bottomRight, bottomRightTopCorner));
			result.Add(new WallCreateCommand("", bottomRightTopCorner, bottomLeftTopCorner));
			result.Add(new WallCreateCommand("", bottomLeftTopCorner, topRight));


			result.Add(new JoinKnotsCommand(""));

			return result;
		}

		/// <summary>
		/// The corner at (width, 0) is cut by a diagonal spanning lx along both axes: width 5,
		/// height 4, lx 1 give (0,4), (0,0), (4,0), (5,1), (5,4).
		/// </summary>
		public static Command PentagonalRoomCommand(double width, double height, double lx, double ly)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_PENTAGONAL_ROOM);
			result.Add(new RemoveWallsCommand(string.Empty));

			Point2D bottomRight = new Point2D(width - lx, 0);
			Point2D rightWall = new Point2D(width, lx);
			Point2D topRight = new Point2D(width, height);
			Point2D topLeft = new Point2D(0, height);


			result.Add(new WallCreateCommand(string.Empty, topLeft, Point2D.Zero));
			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, bottomRight));
			result.Add(new WallCreateCommand(string.Empty, bottomRight, rightWall));
			result.Add(new WallCreateCommand(string.Empty, rightWall, topRight));


			result.Add(new JoinKnotsCommand(string.Empty));

			return result;
		}

		/// <summary>
		/// A single wall from the origin to (width, 0); unlike the other outlines, no
		/// JoinKnotsCommand is added.
		/// </summary>
		public static Command SingleWallCommand(double width)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_SINGLE_WALL);
			result.Add(new RemoveWallsCommand(string.Empty));

			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, new Point2D(width, 0)));

			return result;
		}

		/// <summary>
		/// Same outline as PentagonalRoomCommand, with the arc step inserted right after the
		/// diagonal wall from (width - lx, 0) to (width, lx) and before the next wall is created.
		/// </summary>
		public static Command RoundWallRoomCommand(double width, double height, double lx)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_ROOM_WITH_ROUND_WALL);
			result.Add(new RemoveWallsCommand(string.Empty));

			Point2D bottomRight = new Point2D(width - lx, 0);
			Point2D rightWall = new Point2D(width, lx);
			Point2D topRight = new Point2D(width, height);
			Point2D topLeft = new Point2D(0, height);

			result.Add(new WallCreateCommand(string.Empty, topLeft, Point2D.Zero));
			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, bottomRight));
			result.Add(new WallCreateCommand(string.Empty, bottomRight, rightWall));
			// The arc point is (width - lx, lx); with width 5 and lx 1 that is (4, 1).
			result.Add(new SetWallArcCommand(string.Empty, new Point2D(width - lx, lx), 1, false));
			result.Add(new WallCreateCommand(string.Empty, rightWall, topRight));


			result.Add(new JoinKnotsCommand(string.Empty));

			return result;
		}

		public static void PlaceRoomWithOpeningOnLevel(double width, double height, Level level)
		{
			ApplyToLevel(level, BuildRoomWithOpenings(width, height, false, false, true, false));
		}

		public static void PlaceRoomWithTwoOpeningsOnLevel(double width, double height, Level level)
		{
			ApplyToLevel(level, BuildRoomWithOpenings(width, height, true, false, true, false));
		}

		public static void PlaceRoomWithOpeningAndBayOnLevel(double width, double height, Level level)
		{
			ApplyToLevel(level, BuildRoomWithOpenings(width, height, false, false, true, true));
		}

		/// <summary>
		/// Two walls meet at the origin as in RectangularRoomCommand, but JoinKnotsCommand carries
		/// the CLOSE_ROOM label and a mural step follows it at (width, 0), the free end of the
		/// second wall.
		/// </summary>
		public static Command RectangularRoomWithMuralCommand(double width, double height)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_RECTANGULAR_ROOM);
			result.Add(new RemoveWallsCommand(string.Empty));

			Point2D rightTop = new Point2D(width, 0);

			result.Add(new WallCreateCommand(string.Empty, new Point2D(0, height), Point2D.Zero));
			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, new Point2D(width, 0)));

			result.Add(new JoinKnotsCommand(CommandsStrings.CLOSE_ROOM));

			result.Add(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.Divider), rightTop));

			return result;
		}

		/// <summary>
		/// These two L-shape variants differ from PlaceLShapeRoomOnLevel only in the bevel flags:
		/// this one sets just the side flag, and the next one sets both.
		/// </summary>
		public static void PlaceRoomWithWestOpeningOnLevel(double width, double height, double lx, double ly, Level level)
		{
			ApplyToLevel(level, LShapeRoomCommand(width, height, lx, ly, true, false));
		}

		public static void PlaceRoomWithOpeningsOnLevel(double width, double height, double lx, double ly, Level level)
		{
			ApplyToLevel(level, LShapeRoomCommand(width, height, lx, ly, true, true));
		}

		public static void PlaceRoomWithMuralOnLevel(double width, double height, Level level)
		{
			ApplyToLevel(level, RectangularRoomWithMuralCommand(width, height));
		}

		/// <summary>
		/// Three walls run (0,height)-&gt;(0,0)-&gt;(width,0)-&gt;(width,height), and each optional
		/// bevel is added right after its wall. snapMainWithWall2 is the only bevel added after
		/// JoinKnotsCommand, at the top side. The wrappers above pass the right flag alone, left
		/// plus right, or right plus the second main flag.
		/// </summary>
		public static Command BuildRoomWithOpenings(double width, double height, bool snapLeftWithWall, bool snapMainWithWall, bool snapRightWithWall, bool snapMainWithWall2)
		{
			CumulativeCommand result = new CumulativeCommand(CommandsStrings.BUILD_RECTANGULAR_ROOM);
			result.Add(new RemoveWallsCommand(string.Empty));

			Point2D leftTop = new Point2D(0, height);
			Point2D rightBottom = new Point2D(width, 0);
			Point2D rightTop = new Point2D(width, height);

			result.Add(new WallCreateCommand(string.Empty, leftTop, Point2D.Zero));

			if (snapLeftWithWall)
			{
				// Middle of the left wall shifted by minus OrtX: height 4 gives (0, 2) - OrtX.
				result.Add(new AddRoofBevelCommand(string.Empty, new Point2D(leftTop.X, leftTop.Y / 2) - Vector2D.OrtX));
			}

			result.Add(new WallCreateCommand(string.Empty, Point2D.Zero, rightBottom));

			if (snapMainWithWall)
			{
				// Middle of the bottom wall, shifted by minus OrtY.
				result.Add(new AddRoofBevelCommand(string.Empty, new Point2D(rightBottom.X / 2, rightBottom.Y) - Vector2D.OrtY));
			}

			result.Add(new WallCreateCommand(string.Empty, rightBottom, rightTop));

			if (snapRightWithWall)
			{
				// Middle of the right wall shifted by plus OrtX: width 5 and height 4 give (5, 2)
				// + OrtX.
				result.Add(new AddRoofBevelCommand(string.Empty, new Point2D(rightTop.X, rightTop.Y / 2) + Vector2D.OrtX));
			}

			result.Add(new JoinKnotsCommand(CommandsStrings.CLOSE_ROOM));

			if (snapMainWithWall2)
			{
				// Middle of the top side at (width / 2, height), shifted by plus OrtY.
				result.Add(new AddRoofBevelCommand(string.Empty, new Point2D(rightTop.X / 2, rightTop.Y) + Vector2D.OrtY));
			}

			return result;
		}

		/// <returns>True - success</returns>
		public static bool HasNoSelfCrossingSShape(double width, double height, double lx, double ly, double lxoffset, double llysize)
		{
			// Builds an eight-segment closed loop whose last segment returns to bottomRight, so it
			// can be checked as a ring. Tracing width 6, height 2, lx 2, ly 2, lxoffset 2, llysize
			// 1 gives (2,0), (4,0), (4,1), (6,1), (6,4), (0,4), (0,2), (2,2) and back to (2,0).
			Point2D bottomRight = new Point2D(lx, 0);
			Point2D bottomLeft = new Point2D(lx + lxoffset, 0);
			Point2D bottomLeftTopCorner = new Point2D(lx + lxoffset, llysize);
			Point2D topLeft = new Point2D(width, llysize);
			Point2D topRight = new Point2D(width, height + ly);
			Point2D origin = new Point2D(0, height + ly);
			Point2D middleLeft = new Point2D(0, ly);
			Point2D middleRight = new Point2D(lx, ly);

			return HasNoSelfCrossing(new Segment2DCollection
			{
				{ bottomRight, bottomLeft },
				{ bottomLeft, bottomLeftTopCorner },
				{ bottomLeftTopCorner, topLeft },
				{ topLeft, topRight },
				{ topRight, origin },
				{ origin, middleLeft },
				{ middleLeft, middleRight },
				{ middleRight, bottomRight }
			});
		}

		/// <returns>True - success</returns>
		public static bool HasNoSelfCrossingTShape(double width, double height, double lx, double ly, double lxoffset)
		{
			// Uses the same points as TShapeRoomCommand, but the seven-segment loop closes with
			// one segment straight from (0, height) to (width, 0) instead of passing through the
			// origin.
			Point2D bottomRight = new Point2D(width, 0);
			Point2D bottomLeft = new Point2D(width, height);
			Point2D middleRight = new Point2D(lx + lxoffset, height);
			Point2D topRight = new Point2D(lx + lxoffset, height + ly);
			Point2D topLeft = new Point2D(lx, height + ly);
			Point2D middleLeft = new Point2D(lx, height);
			Point2D origin = new Point2D(0, height);

			return HasNoSelfCrossing(new Segment2DCollection
			{
				{ bottomRight, bottomLeft },
				{ bottomLeft, middleRight },
				{ middleRight, topRight },
				{ topRight, topLeft },
				{ topLeft, middleLeft },
				{ middleLeft, origin },
				{ origin, bottomRight }
			});
		}

		/// <summary>
		/// Neighbouring edges share an endpoint, so they are excluded from the check. The loops
		/// cover every segment, and the first and last segments, which also meet, are treated as
		/// neighbours. The index j == (i+1)%n means j follows i, and
		/// the symmetric pair is covered as the loops swap roles.
		/// </summary>
		private static bool HasNoSelfCrossing(Segment2DCollection segments)
		{
			// An empty collection returns true, and so does a single segment, since its only pair
			// has i == j; every other unordered pair is tested twice, once in each order.
			int n = segments.Count;
			for (int i = 0; i < n; i++)
			{
				for (int j = 0; j < n; j++)
				{
					// Short-circuit evaluation means CrossedWith runs only on non-adjacent pairs;
					// with n 7, i 6 skips j 0 because (6 + 1) % 7 is 0. The first crossing found
					// ends the search.
					if (i != j && (i + 1) % n != j && (j + 1) % n != i && segments[i].CrossedWith(segments[j], true))
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
