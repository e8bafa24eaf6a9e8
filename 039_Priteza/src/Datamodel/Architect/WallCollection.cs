/*
 * Holds a level's walls. It invalidates the document updater's selected-wall and current-wall
 * entries when those change. When a wall becomes current, it makes the side of that wall that
 * faces the level's current room that room's current wall face.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect
{
	[Serializable()]
	public sealed class WallCollection : MultiselectCollection<Wall>
	{
		public WallCollection()
		{
		}

		internal WallCollection( Level level ) : base(level)
		{}

		protected override void OnSelChange()
		{
			Document.Updator.SelWall.Invalidate();
		}

		new public Wall Current
		{
			get 
			{
				return base.Current;
			}
			set
			{
				// Reassigning the same wall returns early, so no change handlers run.
				if(base.Current == value) return;
				base.Current = value;
			}
		}

		protected override void OnCurrentChange()
		{
			Document.Updator.CurWall.Invalidate();
		}


		/// <summary>
		/// Reruns the room-face sync without changing Current.
		/// </summary>
		public void UpdateCurrent()
		{
			this.OnSetCurrent();
		}
		protected override void OnSetCurrent()
		{
			// Works only when the parent is a Level. If both sides face the current room, the back
			// face wins because it is assigned last.
			if(InnerParent is Level)
			{
				Level level = (Level)InnerParent;
				Room room = level.CurrentRoom;
				if(room == null || Current == null)
					return;
				WallFace f1 = Current.FrontFace;
				if(f1.Room == room)
					room.CurrentWallFace = f1;
				WallFace f2 = Current.BackFace;
				if(f2.Room == room)
					room.CurrentWallFace = f2;
			}
		}

		#region Serialization

		#region BinarySerialization

		private WallCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion //BinarySerialization

		#endregion //Serialization

	}
}
