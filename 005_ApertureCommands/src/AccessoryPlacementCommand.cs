/*
 * Removes from the effective room every sanitary object whose subcategory the accessory set
 * supports, or that is ILS, and then applies the accessory set. All the removals and the set
 * command go into one cumulative undo command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class AccessoryPlacementCommand : AccessoryPlacementBase
	{
		private readonly AccessorySet accessorySet;

		public AccessoryPlacementCommand(string description, AccessorySet set)
			: base(set, description)
		{
			accessorySet = set;
		}

		protected override Command DoCommand()
		{
			List<SanitarySubCategoryTypes> list = AccessorySet.GetSupportedTypes();
			list.Add(SanitarySubCategoryTypes.ILS);
			List<RoomObject> list2 = new List<RoomObject>();
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			foreach (RoomObject roomObject in EffectiveRoom.RoomObjects)
			{
				if (roomObject.SanitaryObject == null)
				{
					continue;
				}
				if (roomObject.HasObjectLight())
				{
					RoomObjectLight roomObjectLight = roomObject.GetRoomObjectLight();
					// Objects that carry an auto-created light stay in the room.
					if (roomObjectLight != null && roomObjectLight.AutoCreated)
					{
						continue;
					}
				}
				SanitarySubCategoryTypes subCategory = SanitaryCategoryResolver.GetSubCategory(roomObject);
				if (list.Contains(subCategory))
				{
					list2.Add(roomObject);
				}
			}
			// Removal starts only after the scan over EffectiveRoom.RoomObjects has finished.
			foreach (RoomObject item in list2)
			{
				undoCumulativeCommand.Insert(new RemoveRoomObjectCommand(item).InvokeWithUndo(true));
			}
			// The set command is inserted last, after every matching object has been removed.
			undoCumulativeCommand.Insert(new AccessorySetCommand("!", accessorySet).InvokeWithUndo(true));
			return undoCumulativeCommand;
		}
	}
}
