/*
 * Undo step that holds one wall face: running it makes that face the current room's current wall
 * face and its wall the current level's current wall, then runs the base undo.
 */
using System.Runtime.CompilerServices;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class RestoreWallFaceCommand : UndoCommand
	{
		private WallFace face;

		public RestoreWallFaceCommand(Command cmd, WallFace face) : base(cmd)
		{
			this.face = face;
			base.Considerable = false;
		}

		protected override Command DoCommand()
		{
			Get.CurRoom.CurrentWallFace = this.face;
			Get.CurLevel.CurrentWall = this.face.Wall;
			return base.DoCommand();
		}
	}
}
