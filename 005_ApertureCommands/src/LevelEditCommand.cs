/*
 * Provides the base for commands that edit a level's wall graph (walls joined at knots, plus the
 * rooms they bound), along with the helpers those commands share. DoCommand runs the abstract
 * BuildCommand on the current level, and Execute runs it on any level. The hit-test helpers find
 * knots, walls and rooms under a plan point. The split, merge, move and delete helpers change
 * level.Walls, level.Knots and room faces directly and collect their undo steps in an
 * UndoCumulativeCommand. Moving a knot first records the attached room elements, apertures and
 * cosmetic regions, changes the geometry, and then inserts undoable corrections for them. The
 * static OrthoMode, SnapConflict and AlignToOppositeKnot values are shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	/// <summary>
	/// Subclasses supply BuildCommand, which performs the edit on the given level and returns the
	/// resulting Command.
	/// </summary>
	public abstract class LevelEditCommand : Command
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected LevelEditCommand(string purpose) : base(purpose) {}
		
		
		/// <summary>
		/// Binds the edit to whatever level Get.CurLevel returns at the moment the command runs.
		/// </summary>
		protected override Command DoCommand()
		{
			return BuildCommand(Get.CurLevel);
		}
		
		public abstract Command BuildCommand(Level level);

		/// <summary>Runs the command on the given level (not only the current one) and returns its undo step.</summary>
		public Command Execute(Level level) => BuildCommand(level);
		
		
		/// <summary>
		/// Returns null when level is null or nothing is hit. With AlignToOppositeKnot off and a
		/// wall in progress (level.CurrentWall), that wall's start and end knots are checked first.
		/// A click there therefore continues from them even when another knot overlaps. Otherwise
		/// the knot with the fewest walls among those whose ground shape approximately contains the
		/// point wins, and the comparison uses &lt;=, so a tie goes to the later knot in
		/// level.Knots. Example: if knots with 3 walls and 1 wall both cover the point, the 1-wall
		/// knot is returned.
		/// </summary>
		protected WallKnot FindKnotAt(Level level, Point2D hitPoint)
		{
			if (level == null)
				return null;
			// Starting at int.MaxValue lets the first matching knot always be taken.
			int minWallCount = int.MaxValue;
			WallKnot nearestKnot = null;
			
			//If system is waiting for a knot from wall to wall, attach to this knot
			if (!AlignToOppositeKnot && level.CurrentWall != null)
			{
				WallKnot wallKnot = level.CurrentWall.StartKnot;
				if (wallKnot != null && wallKnot.ShapeOnGround.ApproximateContains(hitPoint))
					return wallKnot;
				wallKnot = level.CurrentWall.EndKnot;
				if (wallKnot != null && wallKnot.ShapeOnGround.ApproximateContains(hitPoint))
					return wallKnot;
			}
			
			foreach (WallKnot knot in level.Knots)
			{
				if (knot.ShapeOnGround.ApproximateContains(hitPoint))
				{
					if (knot.Walls.Count <= minWallCount)
					{
						nearestKnot = knot;
						minWallCount = knot.Walls.Count;
					}
				}
			}
			return nearestKnot;
		}
		
		/// <summary>
		/// Returns the first wall in level.Walls order whose ground shape contains the point. This
		/// uses the exact Contains, unlike the approximate test used for knots.
		/// </summary>
		protected Wall FindWallAt(Level level, Point2D hitPoint)
		{
			if (level == null)
				return null;
			foreach (Wall W in level.Walls)
				if (W.GetShapeOnGround().Contains(hitPoint))
					return W;
			return null;
		}
		
		/// <summary>
		/// Tests each room's floor main-region area in level.Rooms order. Expects a non-null level.
		/// </summary>
		protected Room FindRoomAt(Level level, Point2D hitPoint)
		{
			foreach (Room r in level.Rooms)
				if (r.Floor.Surface.MainRegion.Area.Contains(hitPoint))
					return r;
			return null;
		}
		
		/// <summary>
		/// Checks in a fixed order: knot, then wall, then room. Knots lie at wall ends, so a click
		/// on a wall's end returns the knot rather than the wall.
		/// </summary>
		protected object FindElementAt(Level level, Point2D hitPoint)
		{
			if (level == null)
				return null;
			
			WallKnot knot = FindKnotAt(level, hitPoint);
			if (knot != null)
				return knot;
			
			Wall wall = FindWallAt(level, hitPoint);
			if (wall != null)
				return wall;
			
			Room room = FindRoomAt(level, hitPoint);
			if (room != null)
				return room;
			
			return null;
		}
		
		/// <summary>
		/// Collects every knot whose ground shape approximately contains the point, in level.Knots
		/// order, with no preference among them. The list is empty when none match.
		/// </summary>
		public static ArrayList KnotsAt(Level level, Point2D hitPoint)
		{
			ArrayList al = new ArrayList();
			foreach (WallKnot knot in level.Knots)
			{
				if (knot.ShapeOnGround.ApproximateContains(hitPoint))
				{
					al.Add(knot);
				}
			}
			return al;
		}
		
		/// <summary>
		/// A wall is added only when neither of its knots is already in the list. A hit on a knot
		/// therefore yields that knot but not the walls meeting at it.
		/// </summary>
		public static ArrayList CollectElementsAt(Level level, Point2D hitPoint)
		{
			ArrayList al = KnotsAt(level, hitPoint);
			foreach (Wall w in level.Walls)
			{
				if (!al.Contains(w.StartKnot) && !al.Contains(w.EndKnot) && w.GetShapeOnGround().Contains(hitPoint))
				{
					al.Add(w);
				}
			}
			return al;
		}
		
		/// <summary>
		/// Passes nulls, so SplitWallCore copies the wall itself and reuses the copy's start knot
		/// as the split knot.
		/// </summary>
		public static Command SplitWallAt(Level curLevel, Wall wall, Point2D hitPoint)
		{
			WallKnot knot2 = null;
			Wall wall2 = null;
			return SplitWallCore(curLevel, wall, hitPoint, ref knot2, ref wall2);
		}
		
		/// <summary>
		/// The caller supplies the split knot and the second wall. Changes SplitWallCore makes
		/// through ref stay in this method's parameters and do not reach the caller.
		/// </summary>
		public static Command SplitWallFrom(Level curLevel, Wall wall, Point2D hitPoint, WallKnot keepKnot, Wall wallCopy)
		{
			return SplitWallCore(curLevel, wall, hitPoint, ref keepKnot, ref wallCopy);
		}
		
		/// <summary>
		/// Splits the wall at hitPoint. The original keeps its start and now ends at the split
		/// knot, and wallCopy runs from that knot to the original's old end knot. The point is
		/// first passed through wall.Transform before it becomes the knot position. The method
		/// returns null, so it yields no undo command of its own.
		/// </summary>
		public static Command SplitWallCore(Level curLevel, Wall wall, Point2D hitPoint, ref WallKnot keepKnot, ref Wall wallCopy)
		{
			hitPoint = wall.Transform(hitPoint);
			if (wallCopy == null)
				wallCopy = wall.Copy();
			
			// A supplied keepKnot becomes the copy's start. Otherwise keepKnot is set to whatever
			// start knot the copy already has.
			if (keepKnot != null)
				wallCopy.StartKnot = keepKnot;
			else
				keepKnot = wallCopy.StartKnot;
			if (wallCopy.StartKnot == null)
				wallCopy.StartKnot = new WallKnot();
			if (wallCopy.EndKnot == null)
				wallCopy.EndKnot = new WallKnot();
			
			wallCopy.EndKnot = wall.EndKnot;
			wallCopy.StartKnot.Point = hitPoint;
			
			wall.EndKnot = wallCopy.StartKnot;

			// The Contains checks keep the lists free of duplicates when the caller passes a wall
			// or knot that is already in the level.
			if (!curLevel.Walls.Contains(wallCopy))
				curLevel.Walls.Add(wallCopy);
			if (!curLevel.Knots.Contains(wallCopy.StartKnot))
				curLevel.Knots.Add(wallCopy.StartKnot);
			if (!curLevel.Knots.Contains(wallCopy.EndKnot))
				curLevel.Knots.Add(wallCopy.EndKnot);
			
			ChangeManager.Invalidate(wallCopy.StartKnot, ChangeAspect.Location);
			ChangeManager.Invalidate(wallCopy.EndKnot, ChangeAspect.Location);
			
			// The first half becomes CurrentWall, which FindKnotAt consults for its knots.
			curLevel.CurrentWall = wall;
			
			return null;
		}
		
		/// <summary>
		/// Reattaches every wall of knotB to knotA, removes knotB from the level (moving its
		/// selection to knotA), and returns a ReplaceWallKnotCommand built from wall lists copied
		/// before the rewiring. knotA must have at least one wall, because its first wall anchors
		/// the reordering. The loop runs from the end so it stays valid if reassigning a wall's
		/// knot changes knotB.Walls.
		/// </summary>
		protected Command MergeKnots(Level level, WallKnot knotA, WallKnot knotB)
		{
			ArrayList wallsToSearchA = new ArrayList(knotA.Walls);
			ArrayList wallsToSearchB = new ArrayList(knotB.Walls);
			Wall wallToMove = knotB.Walls.Count == 1
				? knotB.Walls[0]
				: null;
			Wall wallToKeep = knotA.Walls[0];
			for (int i = knotB.Walls.Count - 1; i >= 0; i--)
			{
				Wall wall = knotB.Walls[i];
				if (knotB == wall.StartKnot)
				{
					wall.StartKnot = knotA;
				}
				else if (knotB == wall.EndKnot)
				{
					wall.EndKnot = knotA;
				}
			}

			if (level.Knots.IsSelected(knotB))
			{
				level.Knots.Select(knotA);
			}
			level.Knots.Remove(knotB);
			
			// Reordering happens only when knotB ended exactly one wall. That wall and the chain
			// behind it are then moved next to knotA's first wall in level.Walls, and the chain's
			// knots next to knotA in level.Knots.
			if (wallToMove != null)
			{
				int indexKeep = level.Walls.IndexOf(wallToKeep);
				int indexMove = level.Walls.IndexOf(wallToMove);
				int indexNewKnot = level.Knots.IndexOf(knotA);
					
				// When knotA starts the kept wall, the moved chain must sit just before it, and
				// the list is treated as circular. Example: in Walls [K, X, Y, M], K has index 0
				// and M index 3 = Count-1, so M already wraps around to precede K and nothing
				// moves.
				if (wallToKeep.StartKnot == knotA)
				{
					if (indexKeep == 0)
					{
						// нужно подвинуть его на первое место.
						if (indexMove != level.Walls.Count - 1) MoveKnot(level, wallToKeep, wallToMove, true);
					}
					else if (indexMove == level.Walls.Count - 1)
					{
						// нужно подвинуть его на последнее место
						if (indexKeep != indexMove - 1) MoveKnot(level, wallToKeep, wallToMove, true);
					}
					else if ((indexKeep - indexMove) != 1)
					{
						// indexKeep - indexMove == 1 means the moved wall already sits directly
						// before the kept wall.
						MoveKnot(level, wallToKeep, wallToMove, true);
					}
						
					// The knots follow the same rule: the moved wall's start knot must precede
					// knotA in level.Knots, again wrapping from the last index to index 0.
					WallKnot oppositeWallToMove = wallToMove.StartKnot;
					int indexOppositeWall = level.Knots.IndexOf(oppositeWallToMove);
					if (indexNewKnot == 0)
					{
						// нужно подвинуть его на первое место.
						if (indexOppositeWall != level.Knots.Count - 1) MoveKnot(level, knotA, oppositeWallToMove, true);
						else if (level.Knots.Count == 3)
						{
							// With exactly three knots, where knotA is first and the opposite knot
							// last, the middle knot is moved to the front. Example: [A, B, O]
							// becomes [B, A, O].
							WallKnot realOppositeWallToMove = level.Knots[1];
							level.Knots.RemoveRange(1, 1);
							if (realOppositeWallToMove != null)
								level.Knots.InsertRange(0, new List<WallKnot> { realOppositeWallToMove });
						}
					}
					else if (indexOppositeWall == level.Knots.Count - 1)
					{
						// нужно подвинуть его на последнее место
						if (indexNewKnot != indexOppositeWall - 1) MoveKnot(level, knotA, oppositeWallToMove, true);
					}
					else if ((indexNewKnot - indexOppositeWall) != 1)
					{
						MoveKnot(level, knotA, oppositeWallToMove, true);
					}
				}
				else if (wallToKeep.EndKnot == knotA)
				{
					// This is the mirror case: when knotA ends the kept wall, the moved chain must
					// follow it. A kept wall at the last index is followed by the one at index 0.
					if (indexKeep == level.Walls.Count - 1)
					{
						if (indexMove != 0) MoveKnot(level, wallToKeep, wallToMove, false);
					}
					else if (indexKeep == 0)
					{
						if (indexMove != level.Walls.Count - 1) MoveKnot(level, wallToKeep, wallToMove, false);
					}
					else if ((indexMove - indexKeep) != 1)
					{
						MoveKnot(level, wallToKeep, wallToMove, false);
					}

					// The moved wall's end knot must follow knotA in level.Knots, wrapping in the
					// same way.
					WallKnot oppositeWallToMove = wallToMove.EndKnot;
					int indexOppositeWall = level.Knots.IndexOf(oppositeWallToMove);
					if (indexNewKnot == level.Knots.Count - 1)
					{
						// нужно подвинуть его на последнее место
						if (indexOppositeWall != 0) MoveKnot(level, knotA, oppositeWallToMove, false);
					}
					else if (indexNewKnot == 0)
					{
						// нужно подвинуть его на первое место.
						if (indexOppositeWall != level.Knots.Count - 1)
							MoveKnot(level, knotA, oppositeWallToMove, false);
					}
					else if ((indexOppositeWall - indexNewKnot) != 1)
					{
						MoveKnot(level, knotA, oppositeWallToMove, false);
					}                  
				}
			}
			// The command receives both knots and the wall lists from before the merge.
			return new ReplaceWallKnotCommand(null, level, knotA, knotB, wallsToSearchA, wallsToSearchB);
		}
		/// <summary>
		/// Gathers the knot chain starting at knotToMove (up to knotToKeep) and removes it from
		/// level.Knots. It then reinserts the chain before knotToKeep when KeepIsStart, or after it
		/// otherwise. When knotToKeep is first and KeepIsStart is set, the chain goes to the end of
		/// the list instead, which wraps around to precede it.
		/// </summary>
		private void MoveKnot(Level level, WallKnot knotToKeep, WallKnot knotToMove, bool KeepIsStart)
		{
			List<WallKnot> knotsFromMove = GetKnotsToMove(knotToMove, knotToKeep, KeepIsStart);
			foreach (WallKnot knot in knotsFromMove)
			{
				int index = level.Knots.IndexOf(knot);
				if (index != -1)
				{
					level.Knots.RemoveRange(index, 1);
				}
			}
			int indexWall = level.Knots.IndexOf(knotToKeep);
			if (KeepIsStart && (indexWall == 0))
			{
				level.Knots.InsertRange(level.Knots.Count, knotsFromMove);
			}
			else if (indexWall != -1)
			{
				level.Knots.InsertRange(KeepIsStart ? indexWall : indexWall + 1, knotsFromMove);
			}
		}
		//За основу берется стена с индексом 0.
		//Переносятся на противоположный Knot Ветви, не вошедшие в эту стену
		private void MoveKnot(Level level, Wall wallToKeep, Wall wallToMove, bool KeepIsStart)
		{
			// The room comes from the kept wall's back face. AddWallsToRoom pulls the chain's
			// walls out of level.Walls and their faces out of the room, so both can be reinserted
			// at the new position.
			Room room = wallToKeep.BackFace.Room;
			List<Wall> wallsFromMove = GetWallsToMove(wallToMove, wallToKeep, KeepIsStart);
			List<WallFace> faces = AddWallsToRoom(wallsFromMove, level, room);
			int indexWall = level.Walls.IndexOf(wallToKeep);
			if (KeepIsStart && (indexWall == 0))
			{
				level.Walls.InsertRange(level.Walls.Count, wallsFromMove);
				if (room != null) room.WallFaces.InsertRange(room.WallFaces.Count, faces);
			}
			else
			{
				int rindex = KeepIsStart ? indexWall : indexWall + 1; 
				level.Walls.InsertRange(rindex, wallsFromMove);
				if (room != null)
				{
					// Faces are placed relative to the kept wall's back face, or from index 0 if
					// that face is not in the room.
					rindex = room.WallFaces.IndexOf(wallToKeep.BackFace);
					if (rindex == -1)
						rindex = 0;
					room.WallFaces.InsertRange(KeepIsStart ? rindex : rindex + 1, faces);
				}
			}
			// Reinserted faces with no room are attached to the kept wall's room.
			foreach (WallFace face in faces)
			{
				if (face.Room == null)
					face.SetRoom(room);
			}
		}
		/// <summary>
		/// Walks from firstWall through its start knot (or its end knot when firstIsStart is false)
		/// to the other wall at that knot. Only Walls[0] and Walls[1] of each knot are looked at.
		/// The walk stops at a knot with fewer than two walls or on reaching secondWall, which is
		/// excluded. With firstIsStart, each wall is inserted at the front, so firstWall ends up
		/// last.
		/// </summary>
		private List<Wall> GetWallsToMove(Wall firstWall, Wall secondWall, bool firstIsStart)
		{
			List<Wall> newWallList = new List<Wall>();
			Wall currentWall = firstWall;
			while (currentWall != null)
			{
				if (firstIsStart)
					newWallList.Insert(0, currentWall);
				else
					newWallList.Add(currentWall);
					
				WallKnot current = firstIsStart
					? currentWall.StartKnot
					: currentWall.EndKnot;

				if (current.Walls.Count < 2)
					currentWall = null;
				else
					currentWall = current.Walls[0] == currentWall
						? current.Walls[1]
						: current.Walls[0];

				if (currentWall == secondWall)
					currentWall = null;
			}
			return newWallList;
		}
		/// <summary>
		/// Walks the knot chain the same way. The next knot is the start (or end) knot of the
		/// current knot's first wall, or of its second wall if the first wall leads back to the
		/// current knot. The walk stops at a knot with fewer than two walls or at secondKnot, which
		/// is not included.
		/// </summary>
		private List<WallKnot> GetKnotsToMove(WallKnot firstKnot, WallKnot secondKnot, bool firstIsStart)
		{
			List<WallKnot> newKnotList = new List<WallKnot>();
			while (firstKnot != null)
			{
				if (firstIsStart)
					newKnotList.Insert(0, firstKnot);
				else
					newKnotList.Add(firstKnot);
				if (firstKnot.Walls.Count < 2)
					firstKnot = null;
				else
				{
					WallKnot first = firstIsStart
						? firstKnot.Walls[0].StartKnot
						: firstKnot.Walls[0].EndKnot;
					firstKnot = first == firstKnot
						? firstIsStart
							? firstKnot.Walls[1].StartKnot
							: firstKnot.Walls[1].EndKnot
						: first;
				}
				if (firstKnot == secondKnot)
					firstKnot = null;
			}
			return newKnotList;
		}
		/// <summary>
		/// Removes each wall from level.Walls and both of its faces from room.WallFaces. Only the
		/// back faces are returned for reinsertion, and the list stays empty when room is null.
		/// </summary>
		private List<WallFace> AddWallsToRoom(IEnumerable<Wall> wallCollection, Level level, Room room)
		{
			List<WallFace> faces = new List<WallFace>();
			foreach (Wall wall in wallCollection)
			{
				int index = level.Walls.IndexOf(wall);
				if (index != -1)
					level.Walls.RemoveRange(index, 1);
				if (room != null)
				{
					index = room.WallFaces.IndexOf(wall.BackFace);
					if (index != -1)
						room.WallFaces.RemoveRange(index, 1);
					index = room.WallFaces.IndexOf(wall.FrontFace);
					if (index != -1)
						room.WallFaces.RemoveRange(index, 1);
					faces.Add(wall.BackFace);
				}
			}
			return faces;
		}
		
		/// <summary>
		/// Returns the level's current wall, or a new wall that is not added to the level. The new
		/// wall starts with thickness 15 * 10. That value is replaced by the user's WallThickness
		/// setting, and any exception while reading the setting keeps the default.
		/// </summary>
		public static Wall GetOrCreateCurrentWall(Level level)
		{
			if (level == null || level.CurrentWall == null)
			{
				Wall wall = new Wall();
				wall.Thickness = 15 * 10;
				try
				{
					wall.Thickness = Get.PritezaSettings.CurrentUserSettings.WallThickness;
				}
				catch
				{
				}
				return wall;
			}
			else
				return level.CurrentWall;
		}
		/// <summary>
		/// The tolerance is applied per axis, so the test is a square, not a circle. Example: (0,
		/// 0) and (0.0009, 0.0009) count as equal even though their distance is about 0.00127.
		/// </summary>
		protected bool ArePointsEqual(Point2D point1, Point2D point2)
		{
			double eps = 1e-3;
			bool result = true;
			if (Math.Abs(point1.X - point2.X) > eps)
				result = false;
			if (Math.Abs(point1.Y - point2.Y) > eps)
				result = false;
			return result;
		}
		/// <summary>
		/// Looks only at the first wall's GlobalAngle, truncated toward zero before the modulo.
		/// Examples: 89.9 becomes 89 and is not aligned, 90.7 becomes 90 and is aligned, and -180.4
		/// becomes -180 and is aligned. The knot needs at least one wall.
		/// </summary>
		protected bool IsKnotAxisAligned(Level level, WallKnot knot)
		{
			const int rightAngle = 90;
			double angle = knot.Walls[0].GlobalAngle;
			int wholeAngle = (int) angle;
			if (wholeAngle % rightAngle == 0)
				return true;
			return false;
		}
		
		/// <summary>
		/// Merging is refused when more than one wall or more than two knots are selected. It is
		/// also refused when, for the selected wall, any wall starting at one of its knots has an
		/// inner start angle whose rounded value is not a multiple of 90. Examples: 89.6 rounds to
		/// 90 and passes, while 135 leaves 45 and fails. NaN angles are ignored.
		/// </summary>
		public static bool CanMergeSelection(Level level)
		{
			if (level.Walls.Selected.Count > 1)
				return false;
			if (level.Knots.Selected.Count > 2)
				return false;

			foreach (Wall wall in level.Walls.Selected)
			{
				foreach (WallKnot knot in wall.Knots)
				{
					foreach (Wall wallInKnot in knot.Walls)
					{
						if (knot == wallInKnot.StartKnot)
						{
							double innerAngle = wallInKnot.InnerStartAngle;
							if (!double.IsNaN(innerAngle) && Math.Abs(Math.Round(innerAngle) % 90) > 0.1)
								return false;
						}
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Both rooms are read before DisconectSurfaces runs. Undo steps for the roof bevel, the
		/// detachment, an arc reset and RestoreWallCommand are collected before the wall is removed
		/// from the level and its knots are cleared.
		/// </summary>
		public static Command DeleteWall(Level level, Wall wall)
		{
			Room backRoom = wall.FrontFace.Room;
			Room frontRoom = wall.BackFace.Room;
			wall.DisconectSurfaces();
			UndoCumulativeCommand cum = new UndoCumulativeCommand(null);
			if (wall.RoofBevel.IsAvailable)
			{
				cum.Insert(new RemoveRoofBevelCommand(wall.RoofBevel).PerformRemoval());
			}
			cum.Insert(new DetachElementCommand(wall).BuildCommand(level));
			
			// A NaN radius marks a straight wall. For an arc, the sign of the radius passes to
			// SetWallArcCommand as -1 or 1.
			if (!double.IsNaN(wall.Radius))
			{
				cum.Insert(
					new SetWallArcCommand(string.Empty,
					                     wall,
					                     wall.GetArcCenterPoint(),
					                     wall.Radius < 0 ? -1 : 1,
					                     false));
			}

			cum.Insert(new RestoreWallCommand(null, level, wall));

			level.Walls.Remove(wall);

			ChangeManager.Invalidate(wall, ChangeAspect.Remove);
			
			// Each knot is read before the property is cleared. It is dropped from the level only
			// if IsEmpty reports nothing left on it.
			WallKnot knot = wall.StartKnot;
			wall.StartKnot = null;
			if (knot.IsEmpty())
			{
				level.Knots.Remove(knot);
			}
			knot = wall.EndKnot;
			wall.EndKnot = null;
			if (knot.IsEmpty())
			{
				level.Knots.Remove(knot);
			}
			// A room is deleted only when it has no wall faces left. The frontRoom != backRoom
			// check keeps the same room from being deleted twice.
			if (backRoom != null && backRoom.WallFaces.Count == 0)
				cum.Insert(DeleteRoom(level, backRoom));
			if (frontRoom != null && frontRoom != backRoom && frontRoom.WallFaces.Count == 0)
				cum.Insert(DeleteRoom(level, frontRoom));
			
			if (level == Get.CurLevel)
			{
				ChangeManager.Invalidate(wall,
				                         ChangeAspect.Visibility);
				foreach (Wall wallInRoom in level.Walls)
					ChangeManager.Invalidate(wallInRoom,
					                         ChangeAspect.Visibility);
					
				// Once the last wall of the current level is gone, NoWallChanged resets level-wide
				// state.
				if (level.Walls.Count == 0)
					NoWallChanged(level);
			}
			return cum;
		}

		//при перемещении WallKnot прочие присоединенные стены деформируются или растягиваются
		protected Command MoveKnot(Level level, WallKnot sourceKnot, Point2D newPoint, bool moveChilds)
		{
			// The move is refused, setting SnapConflict and returning DoNothing, if newPoint lands
			// within 0.1 of another knot that joins two or more walls. Knots that end a single
			// wall do not block it.
			foreach (WallKnot wallKnot in level.Knots)
			{
				if (sourceKnot == wallKnot)
					continue;
				
				if (wallKnot.Walls.Count == 1)
					continue;
				
				double distance = newPoint.Distance(wallKnot.Point);
				if (double.IsNaN(distance) || distance < 0.1)
				{
					SnapConflict = true;
					return Command.DoNothing;
				}
			}

			// A knot ending a single wall, with moveChilds set, is moved by the axis-snapping
			// MoveOneWallKnot instead.
			if (moveChilds && sourceKnot.Walls.Count == 1)
				return MoveOneWallKnot(sourceKnot, newPoint);

			UndoCumulativeCommand cum = new UndoCumulativeCommand(this);
			Point2D oldPoint = sourceKnot.Point;
			Vector2D delta = newPoint - oldPoint;

			// Each entry holds the element, its Location, UserDistanceX, UserDistanceY and Angle,
			// as CollectMovedElements records them.
			List<(RoomElement, Point3D, double, double, double)> historyChilds = new List<(RoomElement, Point3D, double, double, double)>();
			// Each entry holds a cosmetic region, its bounds, and the length of its face at the
			// time it was recorded.
			List<System.Tuple<Region, Rectangle2D, double>> historyFaces = new List<System.Tuple<Region, Rectangle2D, double>>();
			List<System.Tuple<RoomElement, HalfAperture, Point3D>> movedAperturedElements = new List<Tuple<RoomElement, HalfAperture, Point3D>>();

			List<Wall> changedWalls = new List<Wall>();

			Point2D newOppositePoint = default(Point2D);
				
			// Each attached wall keeps its direction. Line1 runs from newPoint parallel to the old
			// wall, and the opposite knot slides along its neighbouring wall's line (or along the
			// wall's normal when there is no neighbour) to where line1 crosses it. Example: for a
			// move of (10, 0), line1 passes through newPoint and oppositeKnot.Point + (10, 0).
			foreach (Wall wall in sourceKnot.Walls)
			{
				WallKnot oppositeKnot =
					(wall.StartKnot == sourceKnot)
					? wall.EndKnot
					: wall.StartKnot;
				Point2D movePoint = oppositeKnot.Point + delta;
				StreightLine2D line1 = new StreightLine2D(newPoint, movePoint);
				StreightLine2D line2 = null;
				foreach (Wall wallInKnot in oppositeKnot.Walls)
				{
					if (wall != wallInKnot)
					{
						line2 = wallInKnot.Line;
						break;
					}
				}
				if (line2 == null)
					line2 = new StreightLine2D(oppositeKnot.Point, wall.Normal);
				// Parallel lines give a NaN crossing. The cross-product test keeps the opposite
				// knot in place when the lines are collinear within 1e-3. Otherwise the NaN
				// remains, the distance checks below see NaN, and a snap conflict results.
				line1.AbsoluteCross(line2, out newOppositePoint);
				if (Point2D.IsNaN(newOppositePoint))
				{
					if (Math.Abs((line1.P1.Y - line1.P2.Y) * (line1.P1.X - line2.P1.X) -  (line1.P1.X - line1.P2.X) * (line1.P1.Y - line2.P1.Y)) < 1e-3)
						newOppositePoint = oppositeKnot.Point;
				}
				// The move stops with SnapConflict if the new opposite point falls within 0.1 of
				// any other knot or of newPoint. The returned cum holds the MoveWallKnotCommands
				// of the walls already processed.
				foreach (WallKnot knot in level.Knots)
				{
					if (oppositeKnot != knot)
					{
						double distance = newOppositePoint.Distance(knot.Point);
						if (double.IsNaN(distance) || distance < 1e-1)
						{
							SnapConflict = true;
							return cum;
						}
						distance = newOppositePoint.Distance(newPoint);
						if (double.IsNaN(distance) || distance < 1e-1)
						{
							SnapConflict = true;
							return cum;
						}
					}
				}

				// Only when the opposite knot really moves (by more than tolerance 1) are the
				// other walls at it recorded. Each such wall's connected elements,
				// aperture-connected objects and cosmetic regions are captured once, using
				// changedWalls, before the geometry changes.
				if (!oppositeKnot.Point.Equals(newOppositePoint, 1))
				{
					Vector2D moveDelta = new Vector2D(oppositeKnot.Point, newOppositePoint);
					foreach (Wall w in oppositeKnot.Walls)
					{
						if (!sourceKnot.Walls.Contains(w))
						{
							if (changedWalls.Contains(w))
								continue;
							changedWalls.Add(w);

							CollectMovedElements(Get.CurRoom, w, moveDelta, historyChilds);
							
							movedAperturedElements.AddRange(ConnectorUtil.GetApertureConnectedObjects(Get.CurRoom, w));

                            historyFaces.AddRange(CollectCosmeticRegions(new List<Wall>() { w }, Get.CurRoom));
                        }
                    }
					
				}
				// The undo step stores the old point, so it has to be inserted before the
				// assignment below.
				cum.Insert(new MoveWallKnotCommand(null, oppositeKnot, oppositeKnot.Point));
				oppositeKnot.Point = newOppositePoint;

                // Arc radii are checked after the move, so they are compared with the new chord
                // length.
                AdjustArcRadii(oppositeKnot, cum);
                
                if (level == Get.CurLevel)
				{
					ChangeManager.Invalidate(oppositeKnot,
					                         ChangeAspect.Location);
				}
			}

			// The source knot moves only after every opposite point has been derived from
			// newPoint.
			sourceKnot.Point = newPoint;
            AdjustArcRadii(sourceKnot, cum);

			// The corrections run after the geometry has changed, in this order: room elements by
			// the source knot's displacement, then aperture clamping, then aperture-connected
			// objects, then cosmetic regions.
			if (historyChilds.Count > 0)
				ShiftRoomElements(historyChilds, cum, new Vector2D(oldPoint, newPoint));
			if (changedWalls.Count > 0)
				ShiftConnectedApertures(changedWalls, cum);
			if (movedAperturedElements.Count > 0)
				RevertApertureLocations(movedAperturedElements, cum);
			if (historyFaces.Count > 0)
				RevertRegionSizes(historyFaces, cum);
			
			if (level == Get.CurLevel)
			{
				ChangeManager.Invalidate(sourceKnot, ChangeAspect.Location);
			}
			cum.Insert(new MoveWallKnotCommand((Command)null, sourceKnot, oldPoint));
			return cum;
		}

        /// <summary>
        /// При перетаскивании Knot, у которого есть примыкающая арка, необходимо создать Undo!
        /// </summary>
        public static void AdjustArcRadii(WallKnot knot, UndoCumulativeCommand cum)
        {
            // An arc's radius cannot be shorter than half its chord. Any attached arc that is too
            // short is widened to exactly half the chord, keeping its sign, through an undoable
            // WallRadiusCommand. Example: with a chord of 300, a radius of -120 becomes -150.
            foreach (Wall w in knot.Walls)
            {
                double radius = w.Radius;
                if (!double.IsNaN(radius))
                {
                    int sign = radius < 0 ? -1 : 1;
                    double arcRealRadius = w.StartPoint.Distance(w.EndPoint) / 2;
                    if (Math.Abs(radius) < arcRealRadius)
                    {
                        cum.Add(new WallRadiusCommand(string.Empty, sign * arcRealRadius, w).InvokeWithUndo(true));
                    }
                }
            }
        }

        /// <summary>
        /// Snaps the free end horizontally or vertically. Only the X or the Y part of the offset
        /// from start is kept, whichever is longer. Example: with start (0, 0) and newPoint (30,
        /// 10), the knot goes to (30, 0). With AlignToOppositeKnot set, start is the wall's other
        /// knot, so the wall itself becomes axis-aligned.
        /// </summary>
        private Command MoveOneWallKnot(WallKnot wallKnot, Point2D newPoint)
		{
			Point2D start = wallKnot.Point;
			Wall w = wallKnot.Walls[0];
			if (AlignToOppositeKnot)
				start = w.GetOppositeKnot(wallKnot).Point;
			
			Vector2D newVec = newPoint - start;
			Vector2D localVec = Vector2D.OrtX;
			Vector2D v1 = newVec * localVec * localVec;
			localVec = Vector2D.OrtY;
			Vector2D v2 = newVec * localVec * localVec;
			if (v1.LengthSqr() > v2.LengthSqr())
				newVec = v1;
			else
				newVec = v2;
			
			Point2D oldPoint = wallKnot.Point;
			wallKnot.Point = start + newVec;
			if (wallKnot.Level == Get.CurLevel)
			{
				ChangeManager.Invalidate(wallKnot,
				                         ChangeAspect.Location);
			}
			return new MoveWallKnotCommand(this, wallKnot, oldPoint);
		}
		
		/// <summary>
		/// Detaches the floor, applies RoomSurfaceCommand, and inserts an AddRoomCommand for the
		/// room before removing it from the level, then refreshes the floor and the ceiling.
		/// </summary>
		public static Command DeleteRoom(Level level, Room room)
		{
			UndoCumulativeCommand cum = new UndoCumulativeCommand(null);
			cum.Insert(new DetachElementCommand(room.Floor).BuildCommand(level));
			cum.Insert(new RoomSurfaceCommand(string.Empty, true, true, true, true).ExecuteCommand());
			cum.Insert(new AddRoomCommand(null, level, room));
			level.Rooms.Remove(room);
			ChangeManager.Invalidate(room.Floor, ChangeAspect.Visibility | ChangeAspect.Geometry);
			ChangeManager.Invalidate(room.Ceil, ChangeAspect.Visibility | ChangeAspect.Geometry);
			return cum;
		}
		
		/// <summary>
		/// Resets level-wide state after the last wall is removed. It flags WallShell face
		/// swapping, refreshes the land area and the level bounds, clears the document's
		/// viewpoints, raises the viewpoint update, and keeps only the first light.
		/// </summary>
		private static void NoWallChanged(Level level)
		{
			WallShell.NeedSwapRoomFaces = true;
			ChangeManager.Invalidate(level.Document.LandArea, ChangeAspect.Visibility);
			level.UpdateBoundsShapes();
			Get.Document.ClearViewpoints();
			Get.DocumentManager.PerformUpdateViewPointsEvent();
			LightCommands.KeepOnlyFirstLight();
		}
		
		public static event VoidCallback ChangeOrthoModeEvent;

		/// <summary>
		/// Starts true. The setter below raises ChangeOrthoModeEvent only when the value actually
		/// changes.
		/// </summary>
		private static bool orthoMode = true;
		public static bool OrthoMode
		{
			get { return orthoMode; }
			set
			{
				if (orthoMode == value)
					return;
				
				orthoMode = value;
				if (ChangeOrthoModeEvent != null)
				{
					ChangeOrthoModeEvent();
				}
			}
		}
		/// <summary>
		/// Set to true by the knot-moving code on a snap conflict. Nothing in this class resets it
		/// to false.
		/// </summary>
		private static bool snapConflict = false;

        public static bool SnapConflict
        {
            get { return snapConflict; }
            set { snapConflict = value; }
        }

		/// <summary>
		/// When true, FindKnotAt skips the current wall's knots, and MoveOneWallKnot snaps relative
		/// to the opposite knot.
		/// </summary>
		private static bool alignToOppositeKnot = false;

		public static bool AlignToOppositeKnot
		{
			get { return alignToOppositeKnot; }
			set { alignToOppositeKnot = value; }
		}

		/// <summary>
		/// Leaves Render mode alone. In other modes it cancels the active view's tool editing mode,
		/// if one is running.
		/// </summary>
		protected void CancelActiveEditing()
		{
			if (Get.UIManager.ViewMode != ViewModes.Render)
			{
				PritezaView view = Get.UIManager.GetActiveView();
				if (view != null && view.ToolManager != null && view.ToolManager.IsEditingMode)
					view.ToolManager.CancelEditMode(true);
			}
		}

		/// <summary>
		/// Replays recorded element state after a knot move. WindowSillMurals are skipped, and in a
		/// shower drain group only the cut object is handled. Free-standing elements are
		/// translated, while wall-bound ones (those not on a SocketConnector) get their recorded
		/// distances and angle restored. The dictionary records how far each element actually
		/// moved, so a child later in the list follows its parent's real displacement. This
		/// requires a parent to come before its children in the list.
		/// </summary>
		internal static void ShiftRoomElements(List<(RoomElement, Point3D, double, double, double)> history, UndoCumulativeCommand command, Vector2D moveDelta)
		{
			if (history.Count == 0 || Get.CurRoom == null)
				return;
			
			Dictionary<RoomElement, Vector3D> group = new Dictionary<RoomElement, Vector3D>();
			
			Area roomShape = Get.CurRoom.GetShape();
			
			foreach (var trip in history)
			{
				RoomElement element = trip.Item1;
				
				if (element is WindowSillMural)
					continue;
				
				ShowerDrainGroup gr = element.Group as ShowerDrainGroup;
				if (gr != null && gr.CutObject != element)
					continue;
				
				if (element.Connector is FreeObjectConnector)
				{
					FreeObjectConnector connector = element.Connector as FreeObjectConnector;

					Point3D oldConnectorLocation = element.GlobalConnector.Location;

					Vector3D newDelta = new Vector3D(moveDelta, 0);

					if (connector.ParentObject != null && group.ContainsKey(connector.ParentObject))
					{
						newDelta = group[connector.ParentObject];
					}
					else
					{
						// A free-standing element with no moved parent stays put when both its
						// connector point and the point one width along its connector X axis are
						// still inside the current room (tolerance 1).
						Point2D connectStartPoint = element.GlobalConnector.Location.ToPointXY();
						Point2D connectEndPoint = (element.GlobalConnector.Location + (element.Width * element.Connector.OrtX)).ToPointXY();
						if (roomShape.ApproximateContains(connectStartPoint, 1) &&
							roomShape.ApproximateContains(connectEndPoint, 1))
						{
							continue;
						}
					}

					// двигаем сам элемент
					command.Insert(new TranslateElementsCommand("!",
						new List<RoomElement>(new RoomElement[] { element }),
						newDelta, WorkModes.VectorMove, false).InvokeWithUndo(true));
					
					group.Add(element, new Vector3D(oldConnectorLocation, element.GlobalConnector.Location));
				}
				else if (!(element.Connector is SocketConnector))
				{
					Point3D oldLocation = element.GlobalConnector.Location;
					double distanceFromStart = trip.Item3;
					if (
							(!double.IsNaN(element.Connector.Length)) &&
							(element.Connector.Length > 0)
						)
					{
						// Elements placed by their center need only half their width free from the
						// end; other elements need the full width.
						double minBoundary = element.UserLocationType == RoomElement.UserLocationTypes.ByCenter || element.UserLocationType == RoomElement.UserLocationTypes.ByCenterFromTop
										? element.Width / 2.0
										: element.Width;

						// If the connector is nearly unrotated and the recorded distance would
						// push the element past the connector's end, the distance is clamped.
						// Example: width 60, placed by center (so the margin is 30), length 200
						// and recorded distance 190. Since 200 < 220 and 190 > 30, the distance
						// becomes 170.
						if (
								(Math.Abs(element.Connector.RotationZ) < 1.0) &&
								(element.Connector.Length < minBoundary + trip.Item3) &&
								(distanceFromStart > element.Width - minBoundary) 
							)
						{
							if (element.Connector.Length > element.Width)
							{
								distanceFromStart = element.Connector.Length - minBoundary;
							}
							else
							{
								distanceFromStart = element.Width - minBoundary;
							}
						}
					}

					// For grouped elements, the group is first rotated back by the angle
					// difference. The member's distances are then set to measure the resulting
					// offset, the member is put back, and the whole group is translated by that
					// offset.
					if (gr != null || element.Group != null)
					{
						// двигаем
						double shift = element.Angle - trip.Item5;
						if (Math.Abs(shift) > 0)
						{
							command.Insert(new RotateGroupCommand("RotateGroup",
								element.Group, element.Group.Angle - shift).InvokeWithUndo(true));
						}

						Point3D newGroupLocation = element.GlobalConnector.Location;

						element.UserDistanceX = distanceFromStart;
						element.UserDistanceY = trip.Item4;

						Vector3D newDelta = new Vector3D(newGroupLocation, element.GlobalConnector.Location);
						element.GlobalConnector.Location = newGroupLocation;

						command.Insert(new TranslateElementsCommand("Shift Group",
							new List<RoomElement>(new RoomElement[] { element.Group }),
							newDelta, WorkModes.VectorMove, true).InvokeWithUndo(true));
					}
					else
					{
						
						command.Insert(new SetUserDistanceXCommand("!", element,
								distanceFromStart, false).InvokeWithUndo(true));
						command.Insert(new SetUserDistanceYCommand("!", element,
								trip.Item4, false).InvokeWithUndo(true));
						if (!double.IsNaN(trip.Item5))
						{
							command.Insert(new SetAngleCommand("!", element,
									trip.Item5, false).InvokeWithUndo(true));
						}

						if (group.ContainsKey(element))
						{
							group[element] += new Vector3D(oldLocation, element.GlobalConnector.Location);
						}
						else
						{
							group.Add(element, new Vector3D(oldLocation, element.GlobalConnector.Location));
						}
					}
				}
			}
		}

		/// <summary>
		/// Clamps the apertures of each changed wall, and of its roof bevel if one is available, to
		/// the wall's current length.
		/// </summary>
		internal static void ShiftConnectedApertures(List<Wall> changedWalls, UndoCumulativeCommand command)
		{
			foreach (Wall wall in changedWalls)
			{
				double length = wall.Length;
				RevertItemDistances(wall.Apertures, length, command);
				if (wall.RoofBevel.IsAvailable)
					RevertItemDistances(wall.RoofBevel.Apertures, length, command);
			}
		}
		
		/// <summary>
		/// An aperture wider than the wall is shrunk to the wall's length and moved to distance 0.
		/// One that overhangs the end is slid back to length - width. NaN marks the width as
		/// unchanged. Example: length 300, width 100 and distance 250 give 300 - 250 - 100 = -50,
		/// so the distance becomes 200. The distance command is issued only if the new distance is
		/// more than 0.01 below the old one.
		/// </summary>
		private static void RevertItemDistances(List<Aperture> list, double length, UndoCumulativeCommand command)
		{
			foreach (Aperture aperture in list)
			{
				double distance = aperture.Distance;
				double width = aperture.Width;
				if (length < width)
				{
					width = length;
					distance = 0;
				}
				else if (length - distance - width < 0)
				{
					distance = length - width;
					width = double.NaN;
				}
				else
					continue;

				if (!double.IsNaN(width))
					command.Insert(new ApertureWidthCommand("!", width, aperture).InvokeWithUndo(true));
				if (distance + 0.01 < aperture.Distance)
					command.Insert(new ApertureDistanceCommand("!", distance, aperture).InvokeWithUndo(true));
			}
		}
		
		
		/// <summary>
		/// Each construction and aperture is updated once before its BasePlane is read. Each
		/// element is then translated from the point stored in its tuple to the half-aperture's
		/// current base point.
		/// </summary>
		internal static void RevertApertureLocations(List<System.Tuple<RoomElement, HalfAperture, Point3D>> list, UndoCumulativeCommand command)
		{
			List<Construction> allConstructions = new List<Construction>();
			List<Aperture> allApertures = new List<Aperture>();
			foreach (System.Tuple<RoomElement, HalfAperture, Point3D> trio in list)
			{
				if (!allConstructions.Contains(trio.Item2.Face.Construction))
				{
					trio.Item2.Face.Construction.Update();
					allConstructions.Add(trio.Item2.Face.Construction);
				}
				if (!allApertures.Contains(trio.Item2.Aperture))
				{
					trio.Item2.Aperture.Update();
					allApertures.Add(trio.Item2.Aperture);
				}
				

				Point3D realConnectorLocation = trio.Item2.BasePlane.BasePoint;
				Vector3D deltaBack = new Vector3D(trio.Item3, realConnectorLocation);

				command.Insert(new TranslateElementsCommand("!",
					new List<RoomElement>(new RoomElement[] { trio.Item1 }),
					deltaBack, WorkModes.VectorMove, false).InvokeWithUndo(true));
			}
        }

		/// <summary>
		/// For each region, delta is the face's new length minus its recorded length. When the
		/// change is at least 1, the region is shifted so its left edge sits at the old MinX plus
		/// delta, and a tiled region's starting point also moves by delta. Example: a face growing
		/// from 400 to 450 moves a region with MinX 250 to 300. Regions with no surface face are
		/// skipped.
		/// </summary>
		internal static void RevertRegionSizes(List<System.Tuple<Region,Rectangle2D, double>> list, UndoCumulativeCommand command)
		{
			foreach (System.Tuple<Region, Rectangle2D, double> item in list)
			{
				ConstructionFace parent = item.Item1.Surface?.Face;
				if (parent != null)
				{
					double delta = parent.Length - item.Item3;
					if (!(Math.Abs(delta) < 1))
					{
						double rectDelta = item.Item2.MinX + delta;
						command.Insert(new HorizontalShiftCommand("!", rectDelta, item.Item1, true, ViewModes.Plan).InvokeWithUndo(true));

						if (item.Item1 is TiledRegion tiledRegion)
						{
							command.Insert(new StartingPointCommand("!", new Vector2D(delta, 0), false, tiledRegion).InvokeWithUndo(true));
						}
					}
				}
			}
		}

		/// <summary>
		/// Records regions only from the faces of each wall that belong to the given room. A wall
		/// whose back and front faces both border it contributes from both.
		/// </summary>
		public static List<System.Tuple<Region,Rectangle2D, double>> CollectCosmeticRegions(List<Wall> wallList, Room roomList)
		{
			List<System.Tuple<Region, Rectangle2D, double>> result = new List<System.Tuple<Region, Rectangle2D, double>>();

			foreach (Wall wall in wallList)
			{
				if (wall.BackFace?.Room != null && wall.BackFace.Room == roomList)
				{
					result.AddRange(GetSizesOfCosmeticRegions(wall.BackFace));
				}

				if (wall.FrontFace?.Room != null && wall.FrontFace.Room == roomList)
				{
					result.AddRange(GetSizesOfCosmeticRegions(wall.FrontFace));
				}
			}

			return result;
		}

		/// <summary>
		/// Returns only the cosmetic regions whose bounds center lies more than 1 to the right of
		/// the center of the main region's FullArea (or of its Area when FullArea is null).
		/// Example: with a wall center of 200, a region centered at 350 is recorded, but one
		/// centered at 201 is not.
		/// </summary>
		private static List<System.Tuple<Region, Rectangle2D, double>> GetSizesOfCosmeticRegions(WallFace wall)
		{
			List<System.Tuple<Region, Rectangle2D, double>> result = new List<System.Tuple<Region, Rectangle2D, double>>();

			MainRegion region = wall?.Surface?.MainRegion;
			// The -1 sends a missing main region to the same early return as an empty list.
			int cosmeticRegionsCount = region != null
				? region.CosmeticRegions.Count
				: -1;

			// проверяем: не требуется ли запомнить размеры вырезки на плоскости
			if (cosmeticRegionsCount <= 0)
				return result;

			Area wallFullArea = region.FullArea ?? region.Area;
			if (wallFullArea == null)
				return result;
			
			double middleOfWall = wallFullArea.GetBounds().CenterX;
			foreach (Region cosmeticRegion in region.CosmeticRegions)
			{
				var area = cosmeticRegion.Area;
				if (area != null)
				{
					Rectangle2D bounds = area.GetBounds();
					double middleOfRegion = bounds.CenterX;
					if (middleOfWall < middleOfRegion && middleOfRegion - middleOfWall > 1)
					{
						result.Add(new System.Tuple<Region, Rectangle2D, double>(cosmeticRegion, bounds, wall.Length));
					}
				}
				
			}

			return result;
		}

		/// <summary>
		/// Adds the elements connected to the wall with their current location, distances and angle to the list.
		/// Of each group only one element is added.
		/// </summary>
		internal static void CollectMovedElements(Room room, Wall wall, Vector2D moveDelta, List<(RoomElement, Point3D, double, double, double)> list)
		{
			if (list == null || wall == null)
				return;
			
			// Ungrouped connected elements also bring in all their children, which follow their
			// parent in the list, as ShiftRoomElements relies on.
			RoomElementCollection ret = new RoomElementCollection();
			foreach (RoomElement element in ConnectorUtil.GetConnectedElements(wall, room))
			{
				ret.Add(element);

				if (element.Group == null)
					ret.AddRange(RoomShell.GetAllChildren(element));
			}
			
			
			Dictionary<GroupObject, List<RoomElement>> metaGroup = new Dictionary<GroupObject, List<RoomElement>>();
			
			foreach (RoomElement re in ret)
			{
				if (re.Group == null)
				{
					list.Add((re, re.Location, re.UserDistanceX, re.UserDistanceY, re.Angle));
					continue;
				}
				
				// Members of top-level groups are pooled per group. Members of nested groups
				// (whose group has a group) are left out entirely.
				if (re.Group.Group == null)
				{
					if (metaGroup.ContainsKey(re.Group))
					{
						metaGroup[re.Group].Add(re);
					}
					else
					{
						metaGroup.Add(re.Group, new List<RoomElement>(new RoomElement[] {re}));
					}
					continue;
				}
			}
			
			foreach (KeyValuePair<GroupObject, List<RoomElement>> pair in metaGroup)
			{
				RoomElement objectWithDistance = null;
					
				// Each group is represented by one element: the cut object for a shower drain
				// group (skipped if null), the only member of a one-member group, or otherwise the
				// member nearest the wall start along the dominant axis of the move.
				if (pair.Key is ShowerDrainGroup gr)
				{
					objectWithDistance = gr.CutObject;
				}
				else
				{
					if (pair.Value.Count == 1)
					{
						objectWithDistance = pair.Value[0];
					}
					else
					{
						Vector2D moveDirection = wall.Direction;
						Vector2D moveDirectionNormal = moveDirection.Normal();
						
						Line2D escLine = new Line2D(Point2D.Zero, moveDirection);
						Line2D escLineNormal = new Line2D(Point2D.Zero, moveDirectionNormal);
						
						double distanceFromAxisEsc;
						bool isEsc;
						
						double minDistanceFromEsc;
						double minDistanceFromEscNormal;
						
						Point2D movePoint = Point2D.Zero;
						
						// These are the lengths of moveDelta's parts along the wall direction and
						// along its normal. Example: with direction (1, 0) and delta (5, 2) they
						// are 5 and 2, so isEsc is true and UserDistanceX is compared.
						double distanceFromAxisEscNormal = movePoint.Distance(escLineNormal.GetProjection(moveDelta.GetPoint()));
						distanceFromAxisEsc = movePoint.Distance(escLine.GetProjection(moveDelta.GetPoint()));

						
						isEsc = (distanceFromAxisEsc >= distanceFromAxisEscNormal);
						
						minDistanceFromEsc = double.MaxValue;
						minDistanceFromEscNormal = double.MaxValue;
						
						foreach (RoomElement element in pair.Value)
						{
							if (isEsc)
							{
								double delata = element.UserDistanceX;
								// Distances within 1 count as a tie, which is broken by the
								// smaller distance on the other axis.
								if (Math.Abs(minDistanceFromEsc - delata) < 1)
								{
									double delataNormal = element.UserDistanceY;
									if (minDistanceFromEscNormal <= delataNormal)
										continue;
									objectWithDistance = element;
									minDistanceFromEscNormal = delataNormal;
									minDistanceFromEsc = delata;
								}
								else if (delata < minDistanceFromEsc)
								{
									objectWithDistance = element;
									minDistanceFromEscNormal = element.UserDistanceY;
									minDistanceFromEsc = delata;
								}
							}
							else
							{
								double delataNormal = element.UserDistanceY;
								if (Math.Abs(minDistanceFromEscNormal - delataNormal) < 1)
								{
									double delata = element.UserDistanceX;
									if (minDistanceFromEsc <= delata)
										continue;
									objectWithDistance = element;
									minDistanceFromEscNormal = delataNormal;
									minDistanceFromEsc = delata;
								}
								else if (delataNormal < minDistanceFromEscNormal)
								{
									objectWithDistance = element;
									minDistanceFromEscNormal = delataNormal;
									minDistanceFromEsc = element.UserDistanceX;
								}
							}
						}
					}
				}
				
				if (objectWithDistance != null)
				{
					list.Add((objectWithDistance, objectWithDistance.Location, objectWithDistance.UserDistanceX, objectWithDistance.UserDistanceY, objectWithDistance.Angle));
				}
			}
		}
	}
}
