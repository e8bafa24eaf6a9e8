/*
 * Replaces the effective room's selection of murals, room objects and group objects with a given
 * list, then returns a command carrying the earlier selection so the change can be reversed. For
 * each group object it also picks a current mural and a current room object from its nested
 * children, using flags that stop the recursive searches once a match is stored. In mural or
 * object work mode, a selection with none of that mode's type switches the shown view panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public sealed class SelectRoomElementsCommand : PlacementCommand
	{
		/// <summary>
		/// Set once SetCurrentMural has stored a mural; checked to stop deeper recursion and
		/// further searches.
		/// </summary>
		private bool sElectedMurals;

		private bool sElectedRoomObjects;

		/// <summary>
		/// Set by the recursive bAllRoomObjects once a group's subtree holds an element of the
		/// requested type, which makes later checks return false at once.
		/// </summary>
		private bool selectRoomObjOrMural;

		public SelectRoomElementsCommand(List<RoomElement> elements) : base("INTERNAL:: SelectRoomElementsCommand")
		{
			base.Considerable = false;
			if (elements == null)
			{
				throw new ArgumentNullException("elements");
			}
			this.Elements = elements;
		}

		private List<RoomElement> Elements { get; set; }

		protected override Command DoCommand()
		{
			// Captured before any deselection so the returned command can restore it.
			List<RoomElement> selectedElements = this.EffectiveRoom.GetSelectedElements();
			// If even one element has no parent, the whole list is replaced by the current
			// selection, so the command reselects what was already selected.
			if (this.Elements.Any((RoomElement a) => a.Parent == null))
			{
				this.Elements = selectedElements;
			}
			this.EffectiveRoom.Murals.DeselectAll();
			this.EffectiveRoom.RoomObjects.DeselectAll();
			this.EffectiveRoom.GroupObjects.DeselectAll();
			foreach (RoomElement roomElement in this.Elements)
			{
				Mural mural = roomElement as Mural;
				if (mural != null)
				{
					this.EffectiveRoom.Murals.Select(mural);
				}
				else
				{
					RoomObject roomObject = roomElement as RoomObject;
					if (roomObject != null)
					{
						// Impact objects are skipped here, so they stay deselected.
						if (!(roomObject is Impact))
						{
							this.EffectiveRoom.RoomObjects.Select(roomObject);
						}
					}
					else
					{
						GroupObject groupObj = roomElement as GroupObject;
						if (groupObj != null)
						{
							this.EffectiveRoom.GroupObjects.Select(groupObj);
							this.SetCurrentMural(groupObj);
							// Clearing the flag right after the search lets each later group
							// object replace the current mural, whereas the current room object
							// stays with the first group that has one.
							this.sElectedMurals = false;
							this.SetCurrentRoomObject(groupObj);
						}
						else
						{
							throw new NotImplementedException("unknown type of room element");
						}
					}
				}
			}
			// With an empty list the work mode and invalidation are skipped; otherwise only the
			// first element is invalidated.
			if (this.Elements.Any<RoomElement>())
			{
				this.SetWorkMode();
				ChangeManager.Invalidate(this.Elements[0], ChangeAspect.Selected);
			}
			// Undo step: running it reselects what was selected before this command.
			return new SelectRoomElementsCommand(selectedElements);
		}

		private void SetWorkMode()
		{
			if (Get.UIManager.WorkMode == WorkModes.MURALS && !this.Elements.OfType<Mural>().Any<Mural>())
			{
				if (this.Elements.OfType<RoomObject>().Any<RoomObject>())
				{
					Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/SANI");
				}
				else if (this.Elements.OfType<GroupObject>().Any<GroupObject>() && this.bAllRoomObjects<Mural>())
				{
					Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/SANI/SANI");
				}
			}
			if (Get.UIManager.WorkMode == WorkModes.OBJECTS && !this.Elements.OfType<RoomObject>().Any<RoomObject>())
			{
				if (this.Elements.OfType<Mural>().Any<Mural>())
				{
					Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/MURAL");
					return;
				}
				if (this.Elements.OfType<GroupObject>().Any<GroupObject>() && this.bAllRoomObjects<RoomObject>())
				{
					Get.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/MURAL");
				}
			}
		}

		/// <summary>
		/// Returns false as soon as any selected group object holds an element of type T at any
		/// depth, otherwise true; when one is found, the search also sets the current mural and
		/// room object from that group.
		/// </summary>
		private bool bAllRoomObjects<T>() where T : RoomElement
		{
			foreach (GroupObject groupObject in from a in this.Elements.OfType<GroupObject>()
			select a)
			{
				this.bAllRoomObjects<T>(groupObject);
				if (this.selectRoomObjOrMural)
				{
					return false;
				}
			}
			return true;
		}

		private void SetCurrentMural(GroupObject obj)
		{
			if (this.sElectedMurals)
			{
				return;
			}
			Mural mural = (from a in obj.Children.OfType<Mural>()
			select a).FirstOrDefault<Mural>();
			if (mural == null)
			{
				foreach (GroupObject groupObj in from a in obj.Children.OfType<GroupObject>()
				select a)
				{
					if (this.sElectedMurals)
					{
						break;
					}
					this.SetCurrentMural(groupObj);
				}
				return;
			}
			this.EffectiveRoom.CurrentMural = mural;
			this.sElectedMurals = true;
		}

		private void SetCurrentRoomObject(GroupObject obj)
		{
			if (this.sElectedRoomObjects)
			{
				return;
			}
			RoomObject roomObject = (from a in obj.Children.OfType<RoomObject>()
			select a).FirstOrDefault<RoomObject>();
			if (roomObject == null)
			{
				foreach (GroupObject groupObj in from a in obj.Children.OfType<GroupObject>()
				select a)
				{
					if (this.sElectedRoomObjects)
					{
						break;
					}
					this.SetCurrentRoomObject(groupObj);
				}
				return;
			}
			this.EffectiveRoom.CurrentRoomObject = roomObject;
			this.sElectedRoomObjects = true;
		}

		private void bAllRoomObjects<T>(GroupObject obj) where T : RoomElement
		{
			if (this.selectRoomObjOrMural)
			{
				return;
			}
			foreach (RoomElement roomObject in obj.Children)
			{
				if (roomObject is GroupObject)
				{
					this.bAllRoomObjects<T>(roomObject as GroupObject);
				}
				if (roomObject is T)
				{
					this.SetCurrentMural(obj);
					this.SetCurrentRoomObject(obj);
					this.selectRoomObjOrMural = true;
				}
			}
		}
	}
}
