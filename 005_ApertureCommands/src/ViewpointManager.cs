/*
 * Manages the document's list of saved camera viewpoints and applies them to the 3D view, and
 * builds context-menu items from command groups. ViewpointManager is a lazily created singleton
 * that reads the viewpoint collection from the current document on each access. It reorders that
 * list while skipping disabled auto viewpoints and empty entries, captures the current camera into
 * a new viewpoint, and activates a viewpoint by setting wall, object, mural and ceiling visibility
 * before applying it to the camera. Activation either applies the viewpoint at once or, when
 * animation is on in full 3D or walk-inside mode, hands the camera move to an operation executed
 * by name. MenuCommand records the view and cursor position on mouse-down, runs OnInitialize on
 * click and clears its state on Reset. MenuBuilder turns a provider's entry groups into menu
 * items, and each command item keeps its command in Tag so DisposeMenuItems can unhook and reset
 * it; MenuIcons loads icons by path from the skin manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	public class ViewpointManager : Priteza.Framework.Document.IViewpointManager
	{
		/// <summary>
		/// Created on the first read of Instance and reused afterwards.
		/// </summary>
		private static ViewpointManager instance;

		private ViewpointManager()
		{
		}

		public static ViewpointManager Instance => instance ?? (instance = new ViewpointManager());

		/// <summary>
		/// Not cached: each read goes to the current document, so every method here works on
		/// whichever document is current at the time of the call.
		/// </summary>
		public ViewpointCollection Viewpoints => Priteza.Framework.Get.Document.Viewpoints;

		/// <summary>
		/// Recreates each auto viewpoint for the current room in place and returns the same
		/// collection, not a copy.
		/// </summary>
		public ViewpointCollection RecreateAutoViewpoints()
		{
			foreach (AutoViewpointEx item in Viewpoints.OfType<AutoViewpointEx>())
			{
				item.Recreate(Priteza.Framework.Get.CurRoom);
			}
			return Viewpoints;
		}

		/// <summary>
		/// toIndex is applied after removal, so moving from 0 to 2 in [A,B,C,D] gives [B,C,A,D].
		/// </summary>
		public void MoveViewpoint(int fromIndex, int toIndex)
		{
			Viewpoint item = Viewpoints[fromIndex];
			Viewpoints.RemoveAt(fromIndex);
			Viewpoints.Insert(toIndex, item);
			// Listeners are notified once, after the list has its final order.
			Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
		}

		/// <summary>
		/// The viewpoint must be in the collection, because a missing viewpoint gives index -1,
		/// which RemoveAt cannot accept. Example: in [A, E, B] with E empty, FindNextIndex(0) skips
		/// E and returns 2; removing A gives [E, B] and inserting at 2 gives [E, B, A], so A lands
		/// after the next selectable entry.
		/// </summary>
		public void MoveViewpointDown(Viewpoint viewpoint)
		{
			int index = Viewpoints.IndexOf(viewpoint);
			int newIndex = FindNextIndex(index);
			// -1 means there is no selectable entry below, so the list and its listeners are left
			// untouched.
			if (newIndex != -1)
			{
				Viewpoints.RemoveAt(index);
				Viewpoints.Insert(newIndex, viewpoint);
				Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
			}
		}

		/// <summary>
		/// Because the target index is lower than the current one, removal does not shift it.
		/// Example: in [B, E, A], FindPreviousIndex(2) skips E and returns 0, and the result is [A,
		/// B, E].
		/// </summary>
		public void MoveViewpointUp(Viewpoint viewpoint)
		{
			int index = Viewpoints.IndexOf(viewpoint);
			int newIndex = FindPreviousIndex(index);
			if (newIndex != -1)
			{
				Viewpoints.RemoveAt(index);
				Viewpoints.Insert(newIndex, viewpoint);
				Priteza.Framework.Get.DocumentManager.PerformUpdateViewPointsEvent();
			}
		}

		/// <summary>
		/// Scans backward from the entry before index for the nearest entry that is not an
		/// EmptyViewpoint and is either not an AutoViewpointEx or is enabled for the current room;
		/// returns -1 when there is none.
		/// </summary>
		private int FindPreviousIndex(int index)
		{
			for (int i = index - 1; i >= 0; i--)
			{
				AutoViewpointEx autoViewpointEx = Viewpoints[i] as AutoViewpointEx;
				if ((autoViewpointEx == null || autoViewpointEx.IsEnabled(Priteza.Framework.Get.CurRoom)) && !(Viewpoints[i] is EmptyViewpoint))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The forward counterpart of FindPreviousIndex, with the same selection rule, bounded by
		/// the current Count.
		/// </summary>
		private int FindNextIndex(int index)
		{
			for (int i = index + 1; i < Viewpoints.Count; i++)
			{
				AutoViewpointEx autoViewpointEx = Viewpoints[i] as AutoViewpointEx;
				if ((autoViewpointEx == null || autoViewpointEx.IsEnabled(Priteza.Framework.Get.CurRoom)) && !(Viewpoints[i] is EmptyViewpoint))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Builds an unnamed viewpoint from the current camera; hidden objects are recorded only
		/// when a current level exists. The result is not added to the collection.
		/// </summary>
		public Viewpoint CaptureViewpoint()
		{
			Viewpoint viewpoint = new Viewpoint(string.Empty);
			if (Priteza.Framework.Get.Document.CurrentLevel != null)
			{
				viewpoint.SaveInvisibleObjects(Priteza.Framework.Get.Document.CurrentLevel);
			}
			viewpoint.Assign(Priteza.Framework.Get.Camera);
			return viewpoint;
		}

		/// <summary>
		/// Picks the size that auto viewpoints are fitted to, in this order: the user's global
		/// picture size when 3D curtains are shown and that size is non-empty; then the 3D view
		/// panel, or the current panel, using its inner view when it has one; finally the main form
		/// or the primary screen.
		/// </summary>
		public static Size GetViewpointPictureSize()
		{
			Size result = Size.Empty;
			if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains)
			{
				result = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize;
				if (result != Size.Empty)
				{
					return result;
				}
			}
			ViewPanel control = Priteza.Framework.Get.ViewPanelManager.GetViewPanel("MAINVIEW/3DVIEW") ?? Priteza.Framework.Get.ViewPanelManager.GetCurrentViewPanel();
			Size? size;
			if (control == null)
			{
				size = null;
			}
			else
			{
				Control innerView = control.GetInnerView();
				size = ((innerView == null) ? control.Size : innerView.Size);
			}
			result = size ?? Size.Empty;
			Control parent = control?.Parent;
			if (parent != null)
			{
				// Width is capped at the parent's width, while height takes the parent's height
				// when the two differ by more than 10 either way. Example: a panel of 800x590 in a
				// parent of 700x600 gives 700x590, since the heights differ by only 10; with a
				// parent of 700x620 the result is 700x620.
				Size size2 = parent.Size;
				if (size2.Width < result.Width)
				{
					result.Width = size2.Width;
				}
				if (Math.Abs(size2.Height - result.Height) > 10)
				{
					result.Height = size2.Height;
				}
			}
			// Reached when no panel was found or its size is 0x0; the form comes from an operation
			// executed by name, and the screen bounds are used when that call returns no Form.
			if (result == Size.Empty)
			{
				result = ((Priteza.Framework.Get.OperationManager.Execute("Form GetMainFormInstance()") is Form form) ? form.Size : Screen.PrimaryScreen.Bounds.Size);
			}
			return result;
		}

		/// <summary>
		/// Applies a viewpoint to the room's level and the camera without animation; does nothing
		/// when room or viewpoint is null.
		/// </summary>
		public void ActivateViewpoint(Viewpoint viewpoint, Room room)
		{
			if (room == null || viewpoint == null)
			{
				return;
			}
			bool isAutoViewpoint = viewpoint is AutoViewpoint;
			// Auto viewpoints are recomputed for this room and the picture size before use. With
			// fit-to-max and viewpoint-specific hiding, wall and ceiling auto-hiding is switched
			// on in user settings and stays on after this call.
			if (isAutoViewpoint)
			{
				Size controlSize = GetViewpointPictureSize();
				AutoViewpoint autoViewpoint = (AutoViewpoint)viewpoint;
				autoViewpoint.FitToMax = Priteza.Framework.Get.PritezaSettings.FitViewpointToMaxView;
				autoViewpoint.Recreate(room, controlSize);
				if (Priteza.Framework.Get.PritezaSettings.FitViewpointToMaxView && !autoViewpoint.UseGlobalHidingObjectsSettings)
				{
					Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
				}
			}
			Level level = room.Level;
			// The two global hide-with-wall flags are saved because the branch without auto-hiding
			// may overwrite them with the viewpoint's values; they are written back at the end
			// whenever the viewpoint does not use global settings.
			bool hideMuralsWithWall = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
			bool hideObjectsWithWall = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
			// With auto-hiding, walls are chosen by how they face the camera, and the stored
			// invisible list is not used for walls, objects or murals.
			if (viewpoint.EnableAutoHidingObjects)
			{
				HideWallsFacingCamera(viewpoint, level);
			}
			else
			{
				if (!viewpoint.UseGlobalHidingObjectsSettings)
				{
					Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint.HideMuralsWithWall;
					Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint.HideObjectsWithWall;
				}
				ArrayList invisibleObjects = viewpoint.GetInvisibleObjects(room);
				// For ordinary viewpoints, every hidden object and mural in the room is first
				// unhidden, so only the viewpoint's stored list ends up hidden. Objects that
				// HiddenElementsManager reports as skipped keep their hidden state. Auto
				// viewpoints leave objects and murals as they are.
				if (!isAutoViewpoint)
				{
					foreach (RoomObject roomObject in room.RoomObjects)
					{
						if (((RoomElement)roomObject).Hidden && !HiddenElementsManager.IsSkipedHiddenObject(roomObject))
						{
							((RoomElement)roomObject).Hidden = false;
							ChangeManager.Invalidate(roomObject, ChangeAspect.Import);
						}
					}
					foreach (Mural mural in room.Murals)
					{
						if (((RoomElement)mural).Hidden)
						{
							((RoomElement)mural).Hidden = false;
							// The mural's slave constructions are invalidated along with the
							// mural.
							InvalidateSlaveConstructions(mural);
							ChangeManager.Invalidate(mural, ChangeAspect.Import);
						}
					}
				}
				foreach (Wall allWall in level.Walls)
				{
					// A wall is shown unless it is in the invisible list and the viewpoint allows
					// hiding walls, so ForbidHideWalls shows every wall of the level.
					HideShowWallCommand.SetWallVisibility(allWall, (!viewpoint.ForbidHideWalls && invisibleObjects.Contains(allWall)) ? false : true, null, false, null);
				}
				if (!isAutoViewpoint)
				{
					// Only objects and murals in the list are hidden here; walls were handled
					// above, and other entries are ignored.
					foreach (object item in invisibleObjects)
					{
						if (item is RoomObject roomObject2)
						{
							((RoomElement)roomObject2).Hidden = true;
							ChangeManager.Invalidate(roomObject2, ChangeAspect.Import);
						}
						else if (item is Mural mural2)
						{
							((RoomElement)mural2).Hidden = true;
							EdgeCommander2.ApplyRoomElement(mural2, false);
							InvalidateSlaveConstructions(mural2);
							ChangeManager.Invalidate(mural2, ChangeAspect.Import);
						}
					}
				}
			}
			// Applies in both branches, including auto-hiding: the ceiling layer follows whether
			// the level's ceiling is in the viewpoint's invisible list.
			SetLevelVisibility(level, !viewpoint.GetInvisibleObjects(room).Contains(level.Ceil));
			Priteza.Framework.Get.Camera.Initialized = true;
			viewpoint.Apply(Priteza.Framework.Get.Camera);
			Updator.Invalidate(Priteza.Framework.Get.Camera);
			Updator.FireUpdate();
			// The modified flag is saved before PerformUpdate and restored after it, so activating
			// a viewpoint does not mark the document as changed.
			bool isModified = Priteza.Framework.Get.DocumentManager.IsModified;
			ChangeManager.PerformUpdate();
			Priteza.Framework.Get.DocumentManager.IsModified = isModified;
			if (!viewpoint.UseGlobalHidingObjectsSettings)
			{
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = hideMuralsWithWall;
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = hideObjectsWithWall;
			}
		}

		/// <summary>
		/// Invalidates each construction returned by GetSlaveConstructions with the Import aspect.
		/// </summary>
		private void InvalidateSlaveConstructions(Mural mural)
		{
			foreach (Construction slaveConstruction in mural.GetSlaveConstructions())
			{
				ChangeManager.Invalidate(slaveConstruction, ChangeAspect.Import);
			}
		}

		/// <summary>
		/// Animates only when animation is on in settings or is forced, and the UI is in full 3D or
		/// walk-inside mode. Otherwise it falls back to direct activation of endViewpoint, and
		/// startViewpoint is not used.
		/// </summary>
		public void ActivateViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint, Room room, bool forceAnimateCameraDuringViewpoints = false)
		{
			if ((Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange | forceAnimateCameraDuringViewpoints) && ((Priteza.Framework.Get.UIManager.ViewMode == ViewModes.MODE_FULL_3D) || (Priteza.Framework.Get.UIManager.ViewMode == ViewModes.MODE_WALK_INSIDE)))
			{
				MoveToViewpoint(startViewpoint, endViewpoint, room, forceAnimateCameraDuringViewpoints);
			}
			else
			{
				ActivateViewpoint(endViewpoint, room);
			}
		}

		/// <summary>
		/// Walls are only hidden, never shown, before the move: auto-hiding runs with fitToMax
		/// true, which skips re-showing walls, and the other branch hides only the listed walls.
		/// When animation is on, it returns right after the move operation, skipping the later
		/// ceiling, wall and camera steps.
		/// </summary>
		public void MoveToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint, Room room, bool forceAnimateCameraDuringViewpoints = false)
		{
			if (room == null)
			{
				return;
			}
			if (endViewpoint is AutoViewpoint)
			{
				AutoViewpoint autoViewpoint = (AutoViewpoint)endViewpoint;
				autoViewpoint.FitToMax = Priteza.Framework.Get.PritezaSettings.FitViewpointToMaxView;
				autoViewpoint.Recreate(room, GetViewpointPictureSize());
			}
			Level level = room.Level;
			if (endViewpoint.EnableAutoHidingObjects)
			{
				HideWallsFacingCamera(endViewpoint, level, fitToMax: true);
			}
			else
			{
				foreach (Wall allWall in level.Walls)
				{
					if (endViewpoint.GetInvisibleObjects(room).Contains(allWall))
					{
						HideShowWallCommand.SetWallVisibility(allWall, false, null, false, null);
					}
				}
			}
			if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange | forceAnimateCameraDuringViewpoints)
			{
				Priteza.Framework.Get.OperationManager.Execute("void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)", startViewpoint, endViewpoint);
				return;
			}
			// When the end viewpoint hides the ceiling, the ceiling is hidden before the move; a
			// visible ceiling is only set after the move.
			bool ceilingVisible = !endViewpoint.GetInvisibleObjects(room).Contains(level.Ceil);
			if (!ceilingVisible)
			{
				SetLevelVisibility(level, ceilingVisible);
			}
			Updator.FireUpdate();
			Priteza.Framework.Get.OperationManager.Execute("void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)", startViewpoint, endViewpoint);
			// After the move, the full wall pass runs: auto-hiding shows walls that face away
			// again, or each wall's visibility is set from the invisible list.
			if (endViewpoint.EnableAutoHidingObjects)
			{
				HideWallsFacingCamera(endViewpoint, level);
			}
			else
			{
				foreach (Wall allWall2 in level.Walls)
				{
					HideShowWallCommand.SetWallVisibility(allWall2, !endViewpoint.GetInvisibleObjects(room).Contains(allWall2), null, false, null);
				}
			}
			SetLevelVisibility(level, ceilingVisible);
			Priteza.Framework.Get.Camera.Initialized = true;
			endViewpoint.Apply(Priteza.Framework.Get.Camera);
			Updator.Invalidate(Priteza.Framework.Get.Camera);
		}

		/// <summary>
		/// Shows or hides the ceiling layer of a level: level and room ceilings, objects on the
		/// ceiling, high murals, roof-corner murals and roof bevels.
		/// </summary>
		public static void SetLevelVisibility(Level level, bool visible)
		{
			((AbstractChild)level.Ceil).Visible = visible;
			foreach (Room room in level.Rooms)
			{
				((AbstractChild)room.Ceil).Visible = visible;
				// A mural counts as a ceiling mural when its global mounting height is above the
				// level height minus the ceiling hiding distance. Hidden murals are left alone.
				// Example: a level height of 2700 and a distance of 50 give a threshold of 2650.
				double ceilingMuralHeight = level.Height - LightCommands.CeilingHidingDistance;
				foreach (RoomObject roomObject in room.RoomObjects)
				{
					if (MuralSizing.IsOnCeiling(roomObject))
					{
						((AbstractChild)roomObject).Visible = visible;
					}
				}
				foreach (Mural mural in room.Murals)
				{
					if (!((RoomElement)mural).Hidden && ((RoomElement)mural).GlobalMountingHeight > ceilingMuralHeight)
					{
						((AbstractChild)mural).Visible = visible;
					}
				}
			}
			HideShowCeilCommand.SetRoofCornerMuralVisibility(level, visible);
			// A bevel is shown only when the layer is visible and its wall is visible at this
			// moment, so it follows the wall visibility set before this call.
			foreach (Wall allWall in level.Walls)
			{
				((AbstractChild)allWall.RoofBevel).Visible = visible && ((AbstractChild)allWall).Visible;
			}
		}

		private static void HideWallsFacingCamera(Viewpoint viewpoint, Level level)
		{
			HideWallsFacingCamera(viewpoint, level, fitToMax: false);
		}

		/// <summary>
		/// Works in plan: a direction is taken from the camera position to the centre of the
		/// bounding box of the current room's floor. Without a current room nothing changes.
		/// Without fitToMax, walls that are not hidden are shown again; with it, they keep their
		/// state.
		/// </summary>
		private static void HideWallsFacingCamera(Viewpoint viewpoint, Level level, bool fitToMax)
		{
			Room currentRoom = level.CurrentRoom;
			if (currentRoom == null)
			{
				return;
			}
			Rectangle2D bounds = ((Priteza.Datamodel.Regions.Region)((Surface)currentRoom.Floor.Surface).MainRegion).Area.GetBounds();
			Point2D roomCenter = new Point2D(((RectangularShape)bounds).CenterX, ((RectangularShape)bounds).CenterY);
			Point2D cameraPoint = new Point2D(viewpoint.X, viewpoint.Y);
			Vector2D vector2D = new Vector2D(cameraPoint, roomCenter);
			vector2D.Normalize();
			foreach (WallFace wallFace in currentRoom.WallFaces)
			{
				double angle = vector2D.GetAngle(((ConstructionFace)wallFace).Normal);
				// The limit is 0.001 below pi/2. A face whose normal points exactly opposite the
				// camera-to-centre direction gives an angle of pi, so pi minus pi is 0 and the
				// wall is hidden. A normal at a right angle gives pi/2, which is not below the
				// limit, so the wall is not hidden.
				if (Math.PI - Math.Abs(angle) < 1.5697963267948967)
				{
					HideShowWallCommand.SetWallVisibility(wallFace.Wall, false, null, false, null);
				}
				else if (!fitToMax)
				{
					HideShowWallCommand.SetWallVisibility(wallFace.Wall, true, null, false, null);
				}
			}
		}
	}
	public abstract partial class MenuCommand : IToolItem, IDisposable
	{
		private string title;

		private Icon icon;

		private System.Windows.Forms.Keys shortcutKeys;

		private System.Windows.Forms.Shortcut shortcut;

		/// <summary>
		/// Set by OnMouseDown and cleared by Reset.
		/// </summary>
		public PritezaView View { get; private set; }

		/// <summary>
		/// Point2D.NaN means no click position is recorded.
		/// </summary>
		public Point2D CursorPosition { get; private set; }

		public abstract bool IsAvailable
		{
			get;
		}

		public string Title
		{
			get
			{
				return title;
			}
			protected set
			{
				title = value;
			}
		}

		public Icon Icon3
		{
			get
			{
				return icon;
			}
			protected set
			{
				icon = value;
			}
		}

		public Bitmap Bitmap
		{
			get;
		}

		public virtual bool IsChecked2 => false;

		public virtual bool IsEnabled => true;

		public System.Windows.Forms.Keys ShortcutKeys
		{
			get
			{
				return shortcutKeys;
			}
			protected set
			{
				shortcutKeys = value;
			}
		}

		public System.Windows.Forms.Shortcut Shortcut
		{
			get
			{
				return shortcut;
			}
			protected set
			{
				shortcut = value;
			}
		}

		protected MenuCommand()
		{
			CursorPosition = Point2D.NaN;
		}

		/// <summary>
		/// Records the view and position before OnExecute, so the command can read them then and
		/// later when it runs.
		/// </summary>
		public virtual void OnMouseDown(PritezaView view, Point2D cursorPosition, object context)
		{
			View = view;
			CursorPosition = cursorPosition;
			OnExecute(context);
		}

		protected virtual void OnExecute(object context)
		{
		}

		/// <summary>
		/// Dispose only calls Reset.
		/// </summary>
		public void Dispose()
		{
			Reset();
		}

		/// <summary>
		/// Runs the command's action; both OnClick and Invoke call it.
		/// </summary>
		protected abstract void OnInitialize();

		public string Caption => Title;

		public Icon Icon => Icon3;

		/// <summary>
		/// IsChecked and IsEnabledItem expose the overridable IsChecked2 and IsEnabled to menu
		/// code.
		/// </summary>
		public bool IsChecked => IsChecked2;

		public bool IsEnabledItem => IsEnabled;

		/// <summary>
		/// Forgets the view and cursor position of the last click, so the command can be offered
		/// in the next menu.
		/// </summary>
		public virtual void Reset()
		{
			View = null;
			CursorPosition = Point2D.NaN;
		}

		/// <summary>
		/// Click handler of the menu item built for this command: runs the command.
		/// </summary>
		public void OnClick(object sender, EventArgs e)
		{
			OnInitialize();
		}

		/// <summary>
		/// Runs the command from code, as a click on its menu item would.
		/// </summary>
		public void Invoke(object sender, Priteza.Framework.UI.Messages.IMessage message)
		{
			OnInitialize();
		}
	}
	public static partial class MenuBuilder
	{
		public static MenuItem[] BuildMenuItems(PritezaView view, Point2D cursorPosition)
		{
			return BuildMenuItemsWithContext(view, cursorPosition, null);
		}

		/// <summary>
		/// Returns null, not an empty array, when there are no primary groups. The group receives
		/// the click position before its items are collected, and collecting empties it.
		/// </summary>
		public static MenuItem[] BuildMenuItemsWithContext(PritezaView view, Point2D cursorPosition, object context)
		{
			List<MenuItem> items = new List<MenuItem>();
			EntryGroup primaryGroups = MenuProviderFactory.CreateMenuProvider().GetPrimaryGroups();
			if (primaryGroups == null || primaryGroups.Count == 0)
			{
				return null;
			}
			primaryGroups.OnMouseDown(view, cursorPosition, context);
			AddGroupItems(primaryGroups, items, false);
			return items.ToArray();
		}

		/// <summary>
		/// Works like the primary build for any group; it also returns null for a missing or empty
		/// group.
		/// </summary>
		private static MenuItem[] BuildGroupMenuItems(EntryGroup group, PritezaView view, Point2D cursorPosition, object context)
		{
			if (group == null || group.Count == 0)
			{
				return null;
			}
			group.OnMouseDown(view, cursorPosition, context);
			List<MenuItem> items = new List<MenuItem>();
			AddGroupItems(group, items, false);
			group.Clear();
			return items.ToArray();
		}

		public static MenuItem[] BuildBasketMenuItems(PritezaView view, Point2D cursorPosition)
		{
			return BuildGroupMenuItems(MenuProviderFactory.CreateMenuProvider().GetSecondaryGroups(), view, cursorPosition, null);
		}

		/// <summary>
		/// A single group becomes one submenu item and gets no separator; otherwise its entries are
		/// added flat, after a separator when one is requested.
		/// </summary>
		private static void AddGroupItems(EntryGroup group, List<MenuItem> items, bool separatorFirst)
		{
			if (group.IsSingle)
			{
				items.Add(CreateGroupMenuItem(group));
				return;
			}
			if (separatorFirst)
			{
				items.Add(new AdvancedMenuItem("-")
				{
					Name = "separatorMenuItem"
				});
			}
			items.AddRange(CollectGroupItems(group));
		}

		/// <summary>
		/// A separator before a subgroup is added only once something before it counts: an enabled
		/// command, or an earlier subgroup with separators. Example: [disabled command, group with
		/// separators, group with separators] gives no separator before the first group and one
		/// before the second, unless that group is single. Entries that are neither commands nor
		/// groups are skipped.
		/// </summary>
		private static List<MenuItem> CollectGroupItems(EntryGroup group)
		{
			List<MenuItem> items = new List<MenuItem>();
			bool separatorAllowed = false;
			for (int i = 0; i < group.Count; i++)
			{
				if (group[i] is MenuCommand)
				{
					items.Add(CreateCommandMenuItem((MenuCommand)group[i]));
					if (!separatorAllowed)
					{
						separatorAllowed = group[i].IsEnabledItem;
					}
					continue;
				}
				if (group[i] is EntryGroup)
				{
					EntryGroup subgroup = (EntryGroup)group[i];
					bool hasSeparators = subgroup.HasSeparators;
					AddGroupItems(subgroup, items, hasSeparators && i > 0 && separatorAllowed);
					if (!separatorAllowed)
					{
						separatorAllowed = hasSeparators;
					}
				}
			}
			// Emptying the group means each build consumes its entries.
			group.Clear();
			return items;
		}

		/// <summary>
		/// Each pass handles items[0] and counts down from the original count; submenus are
		/// disposed depth first, items holding a Tag are detached from their command first, and the
		/// final Clear empties the collection.
		/// </summary>
		public static void DisposeMenuItems(Menu.MenuItemCollection items)
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				DisposeMenuItems(items[0].MenuItems);
				if (items[0].Tag == null)
				{
					items[0].Dispose();
					continue;
				}
				DetachCommand(items[0]);
				items[0].Dispose();
			}
			items.Clear();
		}

		/// <summary>
		/// A named group becomes one menu item holding the group's entries as sub-items.
		/// </summary>
		private static MenuItem CreateGroupMenuItem(EntryGroup group)
		{
			return new AdvancedMenuItem(group.Caption, CollectGroupItems(group).ToArray());
		}

		/// <summary>
		/// The item carries the command in its Tag, so disposing the menu can detach and reset it.
		/// </summary>
		private static MenuItem CreateCommandMenuItem(MenuCommand command)
		{
			MenuItem menuItem = new AdvancedMenuItem(command.Caption, command.OnClick, command.Shortcut);
			menuItem.Tag = command;
			menuItem.Enabled = command.IsEnabledItem;
			menuItem.Checked = command.IsChecked;
			// Visible follows IsAvailable and Enabled follows IsEnabledItem, so an available but
			// disabled command is shown but cannot be clicked.
			menuItem.Visible = command.IsAvailable;
			return menuItem;
		}

		/// <summary>
		/// The Tag is cleared first; if it held a command, the click handler added in
		/// CreateCommandMenuItem is removed and the command's click state is reset.
		/// </summary>
		private static void DetachCommand(MenuItem menuItem)
		{
			MenuCommand menuCommand = menuItem.Tag as MenuCommand;
			menuItem.Tag = null;
			if (menuCommand == null)
			{
				return;
			}
			menuItem.Click -= menuCommand.OnClick;
			menuCommand.Reset();
		}
	}
	/// <summary>
	/// The private constructor keeps this lookup from being instantiated; every member is static.
	/// </summary>
	internal class MenuIcons
	{
		private MenuIcons()
		{
		}

		public static Icon GetIcon(string iconId)
		{
			// Each icon is requested at size 32 from the current skin.
			return Priteza.Framework.Get.SkinManager.GetIconById(iconId, 32);
		}

		public static Icon CopyIcon()
		{
			return GetIcon("\\Menu\\copy.ico");
		}

		public static Icon PasteIcon()
		{
			return GetIcon("\\Menu\\paste.ico");
		}

		public static Icon DeleteIcon()
		{
			return GetIcon("\\Menu\\delete_small.ico");
		}

		public static Icon DeleteAllIcon()
		{
			return GetIcon("\\Menu\\deleteAll.ico");
		}

		public static Icon ExportIcon()
		{
			return GetIcon("\\Menu\\Export.ico");
		}

		public static Icon ImportIcon()
		{
			return GetIcon("\\Menu\\Import.ico");
		}

		public static Icon EditIcon()
		{
			return GetIcon("\\Menu\\edit_small.ico");
		}

		public static Icon WallboardAssistantIcon()
		{
			return GetIcon("\\Tiling\\WBAssistant.ico");
		}

		public static Icon EditWallboardIcon()
		{
			return GetIcon("\\Tiling\\EditWallboard.ico");
		}

		public static Icon PropertiesIcon()
		{
			return GetIcon("\\Menu\\properties.ico");
		}

		public static Icon SendToBackIcon()
		{
			return GetIcon("\\Menu\\SendToBack.ico");
		}

		public static Icon BringToFrontIcon()
		{
			return GetIcon("\\Menu\\BringToFront.ico");
		}

		public static Icon AddToBasketIcon()
		{
			return GetIcon("\\Menu\\AddToBasket.ico");
		}

		public static Icon GroupIcon()
		{
			return GetIcon("\\Menu\\Group.ico");
		}

		public static Icon UngroupIcon()
		{
			return GetIcon("\\Menu\\Ungroup.ico");
		}

		public static Icon ToFreeMuralIcon()
		{
			return GetIcon("\\Menu\\ToFreeMural.ico");
		}

		public static Icon SaveIcon()
		{
			return GetIcon("\\Menu\\Save.ico");
		}

		public static Icon AlignCenter2Icon()
		{
			return GetIcon("\\Menu\\AlignCenter2.ico");
		}

		public static Icon AlignCenterIcon()
		{
			return GetIcon("\\Menu\\AlignCenter.ico");
		}

		public static Icon CenterBy2PointsIcon()
		{
			return GetIcon("\\Menu\\CenterBy2Points.ico");
		}

		public static Icon DivideIntoPartsIcon()
		{
			return GetIcon("\\Menu\\DivideIntoParts.ico");
		}

		public static Icon AddPageIcon()
		{
			return GetIcon("\\Menu\\AddPage.ico");
		}

		public static Icon AddPictureIcon()
		{
			return GetIcon("\\Menu\\AddPicture.ico");
		}

		public static Icon SetDistanceIcon()
		{
			return GetIcon("\\Menu\\SetDistance.ico");
		}
	}
}
