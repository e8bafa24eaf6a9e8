/*
 * Applies a new set of selected variation properties to a room object's sanitary object and
 * returns a command that puts back the previous set. DoCommand first clones the current properties
 * into a fresh instance of the same command, then overwrites them, so running the returned command
 * swaps them back and yields the next inverse in turn. After each swap it recalculates variations
 * and clears derived state: order number, bitmap, 3D object, pin sockets and cached geometry. For
 * objects from the IDM database it also resets width scaling for plinths and ceiling fillers and
 * re-derives worktop texture offsets.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class ChangeVariationPropertiesCommand : Command
	{
		private RoomObject _roomObject;
		private ISanitaryVariationProperties _variationProperties;

		/// <summary>
		/// Leaves both fields unset; only the two-argument constructor fills them.
		/// </summary>
		public ChangeVariationPropertiesCommand()
			: base("Change variation properties")
		{
		}

		public ChangeVariationPropertiesCommand(RoomObject roomObject, ISanitaryVariationProperties variationProperties)
			: this()
		{
			_roomObject = roomObject;
			_variationProperties = variationProperties;
		}

		protected override Command DoCommand()
		{
			RoomObject roomObject = _roomObject;
			if(roomObject.SanitaryObject == null)
				return DoNothing;

			// The undo is built before SetSelectedVariationProperties, so its clone holds the old
			// properties; swapping these two steps would make undo reapply the new ones.
			var cmd = new ChangeVariationPropertiesCommand(roomObject, roomObject.SanitaryObject.CloneSelectedVariationProperties());
			roomObject.SanitaryObject.SetSelectedVariationProperties(_variationProperties);
			// Variations must be recalculated after the new properties are set, and before the
			// caches below are cleared, so that they rebuild from the new variation.
			roomObject.SanitaryObject.CalculateVariations();
			roomObject.RefreshOrederNumber();
			roomObject.InvalidateBitmap();
			roomObject.InvalidateObject3D();
			roomObject.ClearPinSockets();
			roomObject.SanitaryObject.ClearCachedGeometry();
			roomObject.HasUniqueMaterial = false;

			// The plinth, ceiling filler and worktop follow-up runs only for objects whose
			// database type is SANIIDM.
			if(roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.SANIIDM)
			{
				var data = roomObject.SanitaryObject.GetIDMObjectData();

				if(data != null && (data.IDMObject is Priteza.Datamodel.Priteza.Datamodel.IDM.IDMPlinthObject || 
									data.IDMObject is Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMCeilingFiller))
				{
					// Plinths and ceiling fillers get their width scale set back to 1 whenever
					// their variation changes.
					_roomObject.ScaleWidth = 1;
				}

				UpdateWorktop(roomObject);
			}

			// Reported as a ParameterChange, while the nested undo class reports SanitaryObject.
			ChangeManager.Invalidate(roomObject, ChangeAspect.ParameterChange);
			return cmd;
		}

		/// <summary>
		/// Произодит принудительное обновление столешницы после замены подключенных кабиентов.
		/// </summary>
		private void UpdateWorktop(RoomObject roomObject)
		{
			if(roomObject == null)
				return;

			var idm = roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject;

			if(idm == null)
				return;

			// Only base cabinets and sinks carry a worktop, so other IDM types are left untouched.
			if(idm.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.BaseCabinet || idm.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.Sink)
			{
				var left = idm.GetConnectedCabinet(Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.BaseCabinet, true);

				var right = idm.GetConnectedCabinet(Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.BaseCabinet, false);

				// An offset is needed only when a right neighbour exists and either there is no
				// left neighbour or worktop connection is enabled for this object.
				bool needTextureOffset = (left == null || Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject.EnabledWorktopConnection(idm)) && right != null;

				double worktopLeftTextureOffset = 0;

				//Поправка текстурирования столешницы элементов вы подстольях (invisible_seating_wall)
				foreach(var child in idm.Children)
				{
					// Recess element children are shifted by their own width, and only when a
					// right neighbour exists.
					if(child.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.RECESS_ELEMENT)
					{
						if(child is Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMRecessElementObject &&
						   right != null)
						{
							Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.SetRecessElementTextureOffset(child, child.Width);
						}
					}
				}

				var worktop = Priteza.Framework.DB.IDM.IDMDatabaseBuilder.GetWorktop(idm, false);

				if(worktop != null)
				{
					// Stays 0 when no worktop is found; for example, a carcase width of 600 sets
					// the right neighbour's WorktopTexturePositionLeft to -600.
					worktopLeftTextureOffset = worktop.GetCarcaseWidth();
				}

				if(needTextureOffset)
				{
					right.WorktopTexturePositionLeft = -worktopLeftTextureOffset;
				}

				// Recomputes the worktop texture offset for this object itself, whether or not the
				// neighbour was shifted.
				Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.SetWorktopTextureOffset(((Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData)(object)roomObject.SanitaryObject).IDMObject);
			}
		}

		/// <summary>
		/// Swaps in the variation properties captured when the instance was created and returns a
		/// new instance holding the properties that were replaced.
		/// </summary>
		public class ChangeVariationPropertiesUndo : Command
		{
			private RoomObject _roomObject;
			private ISanitaryVariationProperties _variationProperties;

			public ChangeVariationPropertiesUndo(string name, RoomObject roomObject)
				: base(name)
			{
				this._roomObject = roomObject;
				// Cloning at construction freezes the state of that moment, so later edits to the
				// object do not change what this undo restores.
				this.ClonePropertiesFromRoomObject();
			}

			private void ClonePropertiesFromRoomObject()
			{
				this._variationProperties = _roomObject.SanitaryObject.CloneSelectedVariationProperties();
			}

			private void ApplyPropertiesToRoomObject()
			{
				ISanitary sanitaryObject = this._roomObject.SanitaryObject;
				sanitaryObject.SetSelectedVariationProperties(_variationProperties);
				sanitaryObject.CalculateVariations();
			}

			protected override Command DoCommand()
			{
				if(this._roomObject.SanitaryObject == null)
					return DoNothing;

				// Built before applying, so it captures the current properties and serves as the
				// redo.
				var cmd = new ChangeVariationPropertiesUndo(Description, this._roomObject);
				this.ApplyPropertiesToRoomObject();
				this._roomObject.RefreshOrederNumber();
				this._roomObject.InvalidateBitmap();
				this._roomObject.InvalidateObject3D();
				this._roomObject.ClearPinSockets();
				this._roomObject.SanitaryObject.ClearCachedGeometry();
				this._roomObject.HasUniqueMaterial = false;
				ChangeManager.Invalidate(this._roomObject, ChangeAspect.SanitaryObject);
				return cmd;
			}
		}
	}
}
