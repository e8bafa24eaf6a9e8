/*
 * Removes a room object, which is the given one or else the room's current object, together with
 * related commands collected into one cumulative command. These related commands are removing the
 * object from its IDM parent, removing water connections that belong to a shower armature, and a
 * backsplash command for the faces found before removal. If none of these is needed, the plain
 * remove command is returned on its own. The layer, layers and applyToGroup values are passed
 * unchanged to CreateRemoveRoomObjectCommand.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using System.Collections.Generic;

namespace ApertureCommands
{
	public class RemoveRoomObjectCommand : RoomCommandBase3
	{
		private readonly RoomObject removedObject;

		/// <summary>
		/// -1 is what the constructors without a layer argument leave in place.
		/// </summary>
		private readonly int layer = -1;

		private readonly Dictionary<RoomObject, int> layers;

		/// <summary>
		/// Only when this is true are water targets of a shower armature removed along with it.
		/// </summary>
		private bool removeConnectedObject;

		private readonly bool applyToGroup;

		public RemoveRoomObjectCommand(bool removeConnectedObject = false) : base(CommandsStrings.REMOVE_ROOMOBJECT)
		{
			this.removeConnectedObject = removeConnectedObject;
		}

		public RemoveRoomObjectCommand(RoomObject @object) : this()
		{
			removedObject = @object;
		}

		internal RemoveRoomObjectCommand(RoomObject @object, int layer, Dictionary<RoomObject, int> layers)
			: this(@object)
		{
			this.layer = layer;
			this.layers = layers;
		}

		internal RemoveRoomObjectCommand(RoomObject roomObject, bool applyToGroup)
			: this(roomObject)
		{
			this.applyToGroup = applyToGroup;
		}

		protected override Command DoCommand()
		{
			if (base.EffectiveRoom == null)
			{
				return Command.DoNothing;
			}
			// With no object given, the room's current object is removed instead, and isCurrent
			// tells the remove helper which case it is.
			RoomObject roomObject = removedObject;
			bool isCurrent = false;
			if (roomObject == null)
			{
				roomObject = base.EffectiveRoom.RoomObjects.Current;
				isCurrent = true;
			}
			// Removing an Impact sets a flag on the layout manager asking for a full update.
			if (roomObject is Impact)
			{
				Get.SaniSelector.LayoutManager.NeedFullUpdate = true;
			}
			// The backsplash faces are read before anything is removed, while the object still
			// exists.
			List<ConstructionFace> backsplashFaces = BacksplashCommand.GetBacksplashFaces(roomObject);
			CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
			Command removeChildCommand = CreateRemoveIdmChildCommand(roomObject);
			if (removeChildCommand != null && removeChildCommand != Command.DoNothing)
			{
				cumulativeCommand.Add(removeChildCommand);
			}
			UndoCumulativeCommand undoCumulativeCommand = CreateRemoveWaterTargetsCommand(roomObject);
			// The main remove command is built here but joins cumulativeCommand only after every
			// companion command has been gathered.
			Command removeCommand = this.CreateRemoveRoomObjectCommand(roomObject, isCurrent, layer, layers, true, applyToGroup);
			if (undoCumulativeCommand != null && undoCumulativeCommand != Command.DoNothing)
			{
				cumulativeCommand.Insert(undoCumulativeCommand);
			}
			if (backsplashFaces != null && backsplashFaces.Count > 0)
			{
				cumulativeCommand.Insert(new BacksplashCommand(CommandsStrings.CREATE_REGION, backsplashFaces, (RoomObject)null).InvokeWithUndo());
			}
			// The count is above zero only if an IDM child, water-target or backsplash command was
			// added.
			if (cumulativeCommand.Commands.Count > 0)
			{
				cumulativeCommand.Insert(removeCommand);
				return cumulativeCommand;
			}
			return removeCommand;
		}

		private UndoCumulativeCommand CreateRemoveWaterTargetsCommand(RoomObject roomObject)
		{
			// Returns null when the flag is off, the object belongs to a group, or it has no
			// sanitary object.
			if (!removeConnectedObject || roomObject?.Group != null || roomObject?.SanitaryObject == null)
			{
				return null;
			}
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			if (roomObject.SanitaryObject.GetObjectType().SubCategory.Type == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.ArmatureShower)
			{
				List<RoomObject> waterTargets = CollectWaterTargets(roomObject, base.EffectiveRoom.RoomObjects);
				// The collected targets are walked from last to first when their remove commands
				// are added.
				for (int i = waterTargets.Count - 1; i >= 0; i--)
				{
					undoCumulativeCommand.Add(this.CreateRemoveRoomObjectCommand(waterTargets[i], false));
				}
			}
			if (undoCumulativeCommand.Commands.Count <= 0)
			{
				return null;
			}
			return undoCumulativeCommand;
		}

		private Command CreateRemoveIdmChildCommand(RoomObject roomObject)
		{
			if (roomObject?.SanitaryObject == null)
			{
				return null;
			}
			// The child removal is created only when the IDM object still has a parent that lists
			// it among its children.
			if (roomObject?.SanitaryObject is IDMObjectData iDMObjectData && iDMObjectData.IDMObject?.Parent != null && iDMObjectData.IDMObject.Parent.Children.Contains(iDMObjectData.IDMObject))
			{
				return new RemoveIdmChildCommand(iDMObjectData.IDMObject.Parent, iDMObjectData.IDMObject).InvokeWithUndo();
			}
			return null;
		}
	}

}
