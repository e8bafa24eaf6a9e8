/*
 * Resolves changes to a wall and keeps rooms tied to its two faces. Update either treats the wall
 * as removed, resizing the floors and ceilings of the rooms on its faces, or, for a wall on a
 * level, makes sure the level has a current room, links an unattached wall's faces to neighbouring
 * rooms, then rebuilds the wall and queues its roof bevel. GetSimilarObjects orders dependents so
 * the wall's own descendants come before room floors, ceilings and, on Resize, murals cornered on
 * its faces. The static helpers link faces into rooms by position and can move a room onto the
 * opposite faces when its traced outline has the larger area.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Document;
using Priteza.Framework.UI;

namespace Priteza.Framework.ObjectShells
{
    ///<summary>
    /// Represents Wall like a main object for resolving changes of this object
    /// </summary>
    public class WallShell : ObjectShell
    {
        ///<summary>
        /// Constructor for the class WallShell
        /// </summary>
        public WallShell(Wall wall)
        {
            if (wall == null)
            {
                throw new ArgumentNullException("wall");
            }

            this.Wall = wall;
        }

        public Wall Wall
        {
            get;
            private set;
        }

        /// <summary>
        /// Update object depended from main object by specific way
        /// </summary>
        /// <param name="aspect">aspect of changing object</param>

        public override void Update(ChangeAspect aspect)
        {
            // A wall no longer on its level is removed, whatever change was queued for it before its
            // removal (its apertures' removal queues it as Stacking).
            if (aspect == ChangeAspect.Remove || this.Wall.Level == null)
            {
                ArrayList rooms = new ArrayList(this.Wall.Rooms);

                foreach (var face in this.Wall.Faces)
                {
                    if (face.Room != null && face.Room != null)
                    {
                        // The floor and ceiling of each face's room are resized so their outline
                        // follows the wall's removal.
                        ChangeManager.Invalidate(face.Room.Floor, ChangeAspect.Resize);
                        ChangeManager.Invalidate(face.Room.Ceil, ChangeAspect.Resize);
                    }
                }

                DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);
            }
            else
            {
                // A wall on a level needs a current room; one is created if the level has none
                // yet.
                Room room = this.Wall.Level.CurrentRoom;

                if (room == null)
                {
                    room = CreateCurrentRoomToLevel(this.Wall.Level);
                }

				// Only a wall with neither face in a room is linked; a wall already attached keeps
				// its rooms.
				if (this.Wall.BackFace.Room == null && this.Wall.FrontFace.Room == null)
				{
					SelectBestRoomFaces(this.Wall);
				}

                this.Wall.Update();

                // When this wall is the level's current wall, the level's wall list refreshes its
                // current entry after the wall itself is rebuilt.
                if (this.Wall.Level.CurrentWall == this.Wall)
                {
                    this.Wall.Level.Walls.UpdateCurrent();
                }

                // Only an available roof bevel is queued, and it gets the same aspect as the wall.
                if (this.Wall.RoofBevel.IsAvailable)
                {
                    ChangeManager.Invalidate(this.Wall.RoofBevel, aspect);
                }

                // By ChangeAspect's declared order, aspects from Flip onward recompute the room's
                // accessibility values, and those after Transform also reset level view
                // dimensions.
                if (aspect >= ChangeAspect.Flip)
                {
                    LayoutManager.SetAccessibilityValues(room);
                }

                if (aspect > ChangeAspect.Transform)
                {
                    DraftElementManager.ResetViewDimensions(WorkModeCategory.Level);
                }
            }
        }

        internal override ChangedObjectList GetSimilarObjects(ChangeAspect aspect)
        {
            ChangedObjectList list = new ChangedObjectList();

            // Сначала добавляем потомочные объекты перегородки
            list.AddRange(ConstructionShell.GetSimilarObjectsCore(this.Wall, this.GetSimilarRoomsCore(aspect), aspect));

            // Тут важно, чтобы-то порядок был правильный, и чтобы сначала отрабатывались изменения перегородки

            // Потом добавляем потомочные объекты комнаты (при необходимости)
            if (this.Wall.FrontFace.Room != null)
            {
                list.Add(this.Wall.FrontFace.Room.Floor, aspect);
                list.Add(this.Wall.FrontFace.Room.Ceil, aspect);
            }

            if (this.Wall.BackFace.Room != null)
            {
                list.Add(this.Wall.BackFace.Room.Floor, aspect);
                list.Add(this.Wall.BackFace.Room.Ceil, aspect);
            }

            // Если Resize, добавляем потомков мурали, размещенных в комнатах перегородки, один-раз (на случай, если они есть в обоих комнатах)
            if (aspect == ChangeAspect.Resize)
            {
                // Both faces are checked, and a mural is added only when its corner connector
                // names that exact face.
                this.AddMuralChildrenToRemInDependObjects(this.Wall.FrontFace, list);
                this.AddMuralChildrenToRemInDependObjects(this.Wall.BackFace, list);
            }

            return list;
        }

        private void AddMuralChildrenToRemInDependObjects(WallFace face, ChangedObjectList list)
        {
            if (face == null || face.Room == null)
            {
                return;
            }

            foreach (Mural mural in face.Room.Murals)
            {
                CornerConnector connector = mural.Connector as CornerConnector;

                if (connector != null && connector.Face == face)
                {
                    list.Add(mural, ChangeAspect.Resize);
                }
            }
        }

        internal override RoomCollection GetSimilarRoomsCore(ChangeAspect aspect)
        {
            RoomCollection rooms = new RoomCollection();

            // The front room is listed before the back room; a face without a room adds nothing.
            if (this.Wall.FrontFace.Room != null)
            {
                rooms.Add(this.Wall.FrontFace.Room);
            }

            if (this.Wall.BackFace.Room != null)
            {
                rooms.Add(this.Wall.BackFace.Room);
            }

            return rooms;
        }

        public override int GetUpdatePriority()
        {
            return 1;
        }

        public override string GetName()
        {
            return FrameworkStrings.WALL + " " + this.Wall.ID;
        }

        public override Priteza.Datamodel.Document.Document Document
        {
            get { return this.Wall.Document; }
        }

        public override EdgeCollection GetDependEdges(ChangeAspect aspect)
        {
			return ConstructionShell.GetDependEdges(this.Wall, this.GetSimilarRoomsCore(aspect), aspect);
        }

        /// <summary>
        /// Auto detecting best variant of faces for room and swapping its, if need
        /// </summary>

        public static void SelectBestRoomFaces(Room room)
        {
            if (room == null)
            {
                return;
            }

            // Traces the room's outline from its current faces, front faces from start to end and
            // back faces reversed so they run in one direction, and builds area1 from it.
            var traces = new Geom2D.Shapes.GeneralPath();
            foreach (var item in room.WallFaces)
            {
                Geom2D.Shapes.Line2D line = null;

                if (item.Type == ConstructionFaceType.FrontSide)
                {
                    line = new Geom2D.Shapes.Line2D(item.StartPoint, item.EndPoint);
                }
                else if (item.Type == ConstructionFaceType.BackSide)
                {
                    line = new Geom2D.Shapes.Line2D(item.EndPoint, item.StartPoint);
                }

                traces.Append(line, true);
            }

            var area1 = new Geom2D.Shapes.Area(traces);
            traces.Reset();

            // Traces the same outline again from each face's opposite, giving area2 for the other
            // side of every wall.
            foreach (WallFace item in room.WallFaces)
            {
                Geom2D.Shapes.Line2D line = null;
                var opposite = item.Opposite;

                if (opposite.Type == ConstructionFaceType.FrontSide)
                {
                    line = new Geom2D.Shapes.Line2D(opposite.StartPoint, opposite.EndPoint);
                }
                else if (opposite.Type == ConstructionFaceType.BackSide)
                {
                    line = new Geom2D.Shapes.Line2D(opposite.EndPoint, opposite.StartPoint);
                }

                traces.Append(line, true);
            }

            var area2 = new Geom2D.Shapes.Area(traces);

            // The swap runs only while the static NeedSwapRoomFaces is true; e.g. area1 of 12
            // against area2 of 10 moves the room onto the opposite faces, while 10 against 12
            // leaves it as is.
            if (NeedSwapRoomFaces && area1.CalculateArea() > area2.CalculateArea())
            {
                SwapRoomFaces(room);
            }
        }

		/// <summary>
		/// Adds a new room to the level and registers the room, its floor and its ceiling with
		/// Enumerator before queuing Create for floor and ceiling.
		/// </summary>
		private static Room CreateCurrentRoomToLevel(Level level)
		{
			Room room = new Room();

			level.Rooms.Add(room);

			Enumerator.RegisterNewInstance(room);
			Enumerator.RegisterNewInstance(room.Floor);
			Enumerator.RegisterNewInstance(room.Ceil);

            ChangeManager.Invalidate(room.Floor, ChangeAspect.Create);
            ChangeManager.Invalidate(room.Ceil, ChangeAspect.Create);

			return room;
		}

		private static void SelectBestRoomFaces(Wall wall)
		{
			// A wall with no other wall at either knot stands alone, so only its back face joins
			// the level's current room.
			if (wall.StartKnot.Walls.Count == 1 &&
				wall.EndKnot.Walls.Count == 1)
			{
				Room room = wall.Level.CurrentRoom;

				room.WallFaces.Add(wall.BackFace);
				wall.BackFace.SetRoom(room);

				return;
			}

			// Otherwise each face tries to join the room of the adjacent face on the previous wall
			// and then on the next wall; a face already in that neighbour's room is not added
			// again.
			SetAppropriateFace(wall.FrontFace, 
				wall.FrontFace.PrevWallFaceOnPrevWall);
			SetAppropriateFace(wall.FrontFace, 
				wall.FrontFace.NextWallFaceOnNextWall);
			SetAppropriateFace(wall.BackFace, 
				wall.BackFace.PrevWallFaceOnPrevWall);
			SetAppropriateFace(wall.BackFace, 
				wall.BackFace.NextWallFaceOnNextWall);

			foreach (Aperture aperture in wall.Apertures)
			{
				if (aperture.FrontHalf != null && aperture.FrontHalf.Face != null && aperture.FrontHalf.Room == null)
				{
					if (aperture.FrontHalf.Face == wall.FrontFace)
					{
						aperture.FrontHalf.Face = wall.FrontFace;
					}
					else if (aperture.FrontHalf.Face == wall.BackFace)
					{
						aperture.FrontHalf.Face = wall.BackFace;
					}
				}
				
				if (aperture.BackHalf != null && aperture.BackHalf.Face != null && aperture.BackHalf.Room == null)
				{
					if (aperture.BackHalf.Face == wall.FrontFace)
					{
						aperture.BackHalf.Face = wall.FrontFace;
					}
					else if (aperture.BackHalf.Face == wall.BackFace)
					{
						aperture.BackHalf.Face = wall.BackFace;
					}
				}
			}
		}

        /// <summary>
        /// Static and shared by every caller; while false, SelectBestRoomFaces never swaps faces.
        /// </summary>
        public static bool NeedSwapRoomFaces
        {
            get { return needSwapRoomFaces; }
            set { needSwapRoomFaces = value; }
        }
        private static bool needSwapRoomFaces = true;

        private static void SwapRoomFaces(Room room)
		{
			if (room == null)
			{
				return;
			}

			// wallFaces holds a copy, so the loops below keep working on the original faces after
			// room.WallFaces is cleared and refilled.
			FaceCollection faces = new FaceCollection();
			FaceCollection wallFaces = new FaceCollection();

			foreach (WallFace item in room.WallFaces)
			{
				wallFaces.Add(item);
			}

			// Each opposite face takes the room of its partner and is collected in the same order
			// as the original faces.
			foreach (WallFace face in wallFaces)
			{
				WallFace opposite = face.Opposite;

				opposite.SetRoom(face.Room);
				faces.Add(opposite);

				face.ResetRoom();
			}

			foreach (ConstructionFace face in wallFaces)
			{
				face.ResetRoom();
			}

			// The room's face list is replaced by the opposites, keeping the order of the faces
			// they came from.
			room.WallFaces.Clear();
			room.WallFaces.AddRange(faces);

			// Each opposite is reset and then set again to this room so its room link matches the
			// new list.
			foreach (ConstructionFace face in faces)
			{
				face.ResetRoom();
				face.SetRoom(room);
			}

			// Floor, ceiling and every available roof bevel on the level are resized to follow the
			// swapped outline.
			ChangeManager.Invalidate(room.Floor, ChangeAspect.Resize);
			ChangeManager.Invalidate(room.Ceil, ChangeAspect.Resize);

			foreach (Wall wall in room.Level.Walls)
			{
				if (wall.RoofBevel.IsAvailable)
				{
					ChangeManager.Invalidate(wall.RoofBevel, ChangeAspect.Resize);
				}
			}
		}

		/// <summary>
		/// Inserts wallFace into the room of otherWallFace, next to it, unless it is already there
		/// or otherWallFace has no room.
		/// </summary>
		private static void SetAppropriateFace(WallFace wallFace, WallFace otherWallFace)
		{
			if (wallFace == null || otherWallFace == null)
			{
				return;
			}

			Room room = otherWallFace.Room;

			if (room != null)
			{
				if (room.WallFaces.Contains(wallFace) == false)
				{
					int index = room.WallFaces.IndexOf(otherWallFace);

					// When this face's wall starts where the other's wall ends, it goes right
					// after the other face; otherwise it takes the other face's index and pushes
					// it one on. Example: the other face at index 2 gives 3 in the first case and
					// 2 in the second.
					if (wallFace.Wall.StartPoint == otherWallFace.Wall.EndPoint)
					{
						index++;
					}

					room.WallFaces.Insert(index, wallFace);
	
					wallFace.SetRoom(room);
				}
			}
		}
    }
}
