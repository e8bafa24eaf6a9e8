/*
 * Replaces a room object's sanitary object with the corresponding object from the SANIDatabase,
 * unless it already comes from there or no match is found. The nested undo class keeps a reference
 * to the previous sanitary object and puts it back; each undo run returns another undo built from
 * the object being replaced. RunDoCommand calls DoCommand directly and returns its undo.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;

namespace ApertureCommands
{
	public class ReplaceSanitaryObjectCommand2 : Command
	{
		private readonly RoomObject _roomObject;

		public ReplaceSanitaryObjectCommand2()
			: base(string.Empty)
		{
		}

		public ReplaceSanitaryObjectCommand2(RoomObject roomObject)
			: base(string.Empty)
		{
			_roomObject = roomObject;
		}

		protected override Command DoCommand()
		{
			// Falls back to the current room object when none was given to the constructor.
			var roomObject = _roomObject ?? Get.CurRoomObject;
			if(roomObject == null || roomObject.SanitaryObject == null)
				return DoNothing;

			// Objects already from the SANIDatabase have nothing to replace.
			if(roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.SANIDatabase)
				return DoNothing;

			var corrSani = SanitaryDatabaseManager.Instance.FindCorrespondingDrametroObjectInSANIDatabase(roomObject.SanitaryObject);

			if(corrSani == null)
				return DoNothing;

			// Это нужно, чтобы в прицнипе работал undo
			var cmd = new ReplaceSanitaryObjectUndo(Description, roomObject);

			// The replacement passes true here, while the undo passes false.
			roomObject.ReplaceSanitaryObject(corrSani, true);
			roomObject.RefreshOrederNumber();
			roomObject.InvalidateBitmap();
			roomObject.InvalidateObject3D();
			ChangeManager.Invalidate(roomObject, ChangeAspect.StructureChange);
			return cmd;
		}

		public Command RunDoCommand()
		{
			return DoCommand();
		}

		public class ReplaceSanitaryObjectUndo : Command
		{
			private readonly RoomObject roomObject;
			private readonly ISanitary sanitaryObject;

			public ReplaceSanitaryObjectUndo(string name, RoomObject roomObject)
				: base(name)
			{
				this.roomObject = roomObject;
				// Stores the sanitary object reference itself rather than a clone, so undo
				// restores that same instance.
				sanitaryObject = this.roomObject.SanitaryObject;
			}

			protected override Command DoCommand()
			{
				var cmd =
					new ReplaceSanitaryObjectUndo(Description, roomObject);

				// The undo-of-undo is created just above, while the object still holds the
				// sanitary object about to be replaced.
				roomObject.ReplaceSanitaryObject(sanitaryObject, false);

				roomObject.InvalidateBitmap();
				roomObject.InvalidateObject3D();
				roomObject.RefreshOrederNumber();
				roomObject.HasUniqueMaterial = false;

				ChangeManager.Invalidate(roomObject, ChangeAspect.SanitaryObject);
				return cmd;
			}
		}
	}
}
