using System;
using System.Collections.Generic;
using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document.Selectors;

namespace Priteza.MiroTo.SelectionBasket
{
	/// <summary>
	/// "Apply all" of the basket's sanitary page: the basket's objects become the current sanitary set, and the room
	/// editor's fast layout (AutoPlaceSanitaryWareCommand) places them in the current room, as one undo step.
	/// </summary>
	internal class AutoCreateRoomFromBasketCommand : Command
	{
		private readonly List<RoomObject> m_roomObjects;

		public AutoCreateRoomFromBasketCommand(List<RoomObject> roomObjects)
			: base(CommandsStrings.PLACE_AUTO_SANITARY_WARE)
		{
			m_roomObjects = roomObjects;
		}

		protected override Command DoCommand()
		{
			var set = new SanitarySet("Basket", "Basket", "Default", new Version(1, 0));
			foreach (RoomObject roomObject in m_roomObjects)
			{
				if (roomObject.SanitaryObject != null)
				{
					set.AddObjectIfTypeFits(roomObject.SanitaryObject);
				}
			}
			// The layouts are made from the current set, as the set panel's Apply makes them.
			ObjectSetSelector.Instance.SetCurrentSanitarySetSilent(set, true);
			Get.SaniSelector.LayoutManager.SetNeedFullUpdateSilent(true);
			return new AutoPlaceSanitaryWareCommand(true).InvokeWithUndo(false);
		}
	}
}
