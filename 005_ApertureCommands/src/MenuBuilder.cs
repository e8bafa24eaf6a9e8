/*
 * Builds the WinForms context-menu items for the wall and aperture commands, and defines the
 * command and group classes that fill those menus. ActionMenuBuilder gets a tree of EntryGroup
 * objects from a menu provider and sends the view, point and tag of the mouse-down down that tree,
 * so each entry reacts before it is read. It then flattens the tree into ToolStripItems: named
 * groups become submenus, unnamed groups are inlined, and separators go between them. Each item
 * built from a MenuCommand keeps that command in its Tag, so DisposeItems can later unhook the
 * click handler and reset the command. The WallAction classes check the current level, wall and
 * selection in IsAvailable and do their work in OnInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureCommands
{
	public partial class ActionMenuBuilder : IActionMenuBuilder
	{
		#region Singleton

		static ActionMenuBuilder instance;

		/// <summary>
		/// Created on the first read; the ?? assignment makes every later read return that same
		/// object.
		/// </summary>
		public static ActionMenuBuilder Instance
		{
			get { return instance ?? (instance = new ActionMenuBuilder()); }
		}

		#endregion Singleton

		public static ToolStripItem[] BuildItems(PritezaView view, Point2D point)
		{
			return BuildItems(view, point, null);
		}

		/// <summary>
		/// The explicit IActionMenuBuilder members only forward to the public static builders, so
		/// the interface and the static methods produce the same items.
		/// </summary>
		ToolStripItem[] IActionMenuBuilder.Create(PritezaView view, Point2D point, object tag)
		{
			return BuildItems(view, point, tag);
		}

		ToolStripItem[] IActionMenuBuilder.CreateBottomItems(PritezaView view, Point2D point)
		{
			return BuildBottomItems(view, point);
		}

		void IActionMenuBuilder.ClearItems(ToolStripItemCollection items)
		{
			DisposeItems(items);
		}

		ToolStripItem[] IActionMenuBuilder.Create(PritezaView view, Point2D point)
		{
			return BuildItems(view, point);
		}

		/// <summary>
		/// Each call gets a new provider from MenuProviderFactory and builds from its primary
		/// groups. BuildBottomItems does the same with the secondary groups and always passes a
		/// null tag.
		/// </summary>
		public static ToolStripItem[] BuildItems(PritezaView view, Point2D point, object tag)
		{
			return BuildFromGroup(MenuProviderFactory.CreateMenuProvider().GetPrimaryGroups(), view, point, tag);
		}

		public static ToolStripItem[] BuildBottomItems(PritezaView view, Point2D point)
		{
			return BuildFromGroup(MenuProviderFactory.CreateMenuProvider().GetSecondaryGroups(), view, point, null);
		}

		/// <summary>
		/// A missing or empty group yields null rather than an empty array, so callers must test
		/// for null.
		/// </summary>
		static ToolStripItem[] BuildFromGroup(EntryGroup group, PritezaView view, Point2D point, object tag)
		{
			if (group == null || group.Count == 0)
			{
				return null;
			}

			// Runs before any item is read, so entries see the view, point and tag first;
			// ElementSelection, for example, adds its entries here.
			group.OnMouseDown(view, point, tag);

			List<ToolStripItem> items = new List<ToolStripItem>();
			// The top level never gets a leading separator.
			AppendGroup(group, items, false);
			group.Clear();
			return items.ToArray();
		}

		/// <summary>
		/// A single (named) group becomes one submenu item and ignores addSeparatorBefore. Any
		/// other group is spliced into the caller's list, after a separator when one is asked for.
		/// The group is emptied afterwards, so it can be flattened only once.
		/// </summary>
		static void AppendGroup(EntryGroup root, List<ToolStripItem> items, bool addSeparatorBefore)
		{
			if (root.IsSingle)
			{
				items.Add(CreateItem(root));
			}
			else
			{
				if (addSeparatorBefore)
				{
					items.Add(new ToolStripSeparator());
				}

				items.AddRange(CollectItems(root));
			}
			root.Clear();
		}
		static List<ToolStripItem> CollectItems(EntryGroup group)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			// Latches true after the first enabled command, or after any sub-group whose
			// HasSeparators is true, and never returns to false.
			bool seperatorAdded = false;
			for (int i = 0; i < group.Count; i++)
			{
				if (group[i] is MenuCommand)
				{
					items.Add(CreateItem((MenuCommand)group[i]));
					if (!seperatorAdded)
					{
						seperatorAdded = group[i].IsEnabledItem;
					}
				}
				else if (group[i] is EntryGroup)
				{
					EntryGroup subGroup = (EntryGroup)group[i];
					bool addSeparator = subGroup.HasSeparators;
					// A separator goes before an unnamed sub-group only if the sub-group reports
					// HasSeparators, is not the first entry, and an earlier entry set
					// seperatorAdded. Example: [enabled command, plain sub-group of two commands
					// with one enabled] gives command, separator, then both sub-group items. If
					// the first command is disabled, the separator is left out.
					AppendGroup(subGroup, items, addSeparator && i > 0 && seperatorAdded);
					if (!seperatorAdded)
					{
						seperatorAdded = addSeparator;
					}
				}
			}
			group.Clear();
			return items;
		}


		/// <summary>
		/// Drop-down items are handled depth first, before their parent. Each pass works on
		/// whatever item is at index 0, and the loop runs as many times as the collection held at
		/// the start; items.Clear() then empties the collection. An item with a Tag is cast to
		/// ToolStripMenuItem and released before it is disposed.
		/// </summary>
		public static void DisposeItems(ToolStripItemCollection items)
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				var mi = items[0] as ToolStripMenuItem;
				if (mi != null)
				{
					DisposeItems(mi.DropDownItems);
				}

				if (items[0].Tag == null)
				{
					items[0].Dispose();
				}
				else
				{
					ReleaseMenuItem((ToolStripMenuItem)items[0]);
					items[0].Dispose();
				}
			}
			items.Clear();
		}

		/// <summary>
		/// Image and Tag are cleared whatever the Tag holds. Only a MenuCommand tag has its OnClick
		/// handler removed and Reset called, which undoes what CreateItem(MenuCommand) set up.
		/// </summary>
		static void ReleaseMenuItem(ToolStripMenuItem menuItem)
		{
			MenuCommand cmd = menuItem.Tag as MenuCommand;
			menuItem.Image = null;
			menuItem.Tag = null;
			if (cmd == null)
			{
				return;
			}
			menuItem.Click -= cmd.OnClick;
			cmd.Reset();
		}

		/// <summary>
		/// A named group becomes one menu item whose drop-down holds the group's entries.
		/// </summary>
		static ToolStripItem CreateItem(EntryGroup group)
		{
			System.Drawing.Icon icon = group.Icon;
			// The submenu's entries go through CollectItems, so the same separator rules apply
			// inside the submenu.
			return new AdvancedToolStripMenuItem(group.Caption, icon == null ? null : icon.ToBitmap(), CollectItems(group).ToArray());
		}

		/// <summary>
		/// The item carries the command in its Tag, so ReleaseMenuItem can detach and reset it.
		/// </summary>
		static ToolStripItem CreateItem(MenuCommand command)
		{
			System.Drawing.Icon icon = command.Icon;
			ToolStripMenuItem menuItem = new AdvancedToolStripMenuItem(command.Caption, icon == null ? null : icon.ToBitmap(), command.OnClick, command.ShortcutKeys);
			menuItem.Tag = command;
			// Enabled, Checked and Available are read from the command when the item is built.
			menuItem.Enabled = command.IsEnabledItem;
			menuItem.Checked = command.IsChecked;
			menuItem.Available = command.IsAvailable;
			return menuItem;
		}
	}
	/// <summary>
	/// On mouse down it first collects every selection basket and passes them to the subclass's
	/// ShowAddToBasketDialog, and only then forwards the event to its entries.
	/// </summary>
	public abstract class BasketMenuBase : EntryGroup
	{
		protected abstract void ShowAddToBasketDialog(string name, List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> baskets);

		/// <summary>
		/// A separator comes before this group whenever it holds more than one entry, enabled or
		/// not.
		/// </summary>
		public override bool HasSeparators
		{
			get { return Count > 1; }
		}

		public override void OnMouseDown(PritezaView view, Point2D point, object tag)
		{
			PopulateBaskets();
			base.OnMouseDown(view, point, tag);
		}

		protected void PopulateBaskets()
		{
			List<Priteza.Datamodel.Document.Basket.SelectionBasketItems> baskets = new List<Priteza.Datamodel.Document.Basket.SelectionBasketItems>();
			baskets.AddRange(Priteza.Framework.Document.SelectionBasketManager.Instance.AllBaskets);
			// The project's own selection basket is added after all baskets from
			// SelectionBasketManager, so it is always last in the list.
			baskets.Add(Get.Document.ProjectSelectionBasketItems);
			ShowAddToBasketDialog(FrameworkStrings.ADD_TO_BASKET, baskets);
		}
	}

	public partial class EntryGroup : List<IToolItem>, IToolItem, IDisposable
	{
		private System.Drawing.Icon icon;
		/// <summary>
		/// Starts empty, and the Title setter ignores null, so a null name keeps the previous
		/// title.
		/// </summary>
		private string title = string.Empty;

		/// <summary>
		/// An unnamed group leaves IsSingle false, so its entries are inlined into the parent menu
		/// rather than placed in a submenu.
		/// </summary>
		public EntryGroup()
		{
		}

		public EntryGroup(string name) : this(name, null)
		{
		}

		/// <summary>
		/// A named group is shown as one item, a submenu holding its entries.
		/// </summary>
		public EntryGroup(string name, System.Drawing.Icon icon)
		{
			Title = name;
			Icon2 = icon;
			IsSingle = true;
		}

		public string Title
		{
			get { return this.title; }
			protected set
			{
				if (value == null) return;
				this.title = value;
			}
		}


		public System.Drawing.Icon Icon2
		{
			get { return this.icon; }
			protected set { this.icon = value; }
		}

		public System.Drawing.Bitmap Thumbnail { get; }
		public bool IsSelectable { get; }

		/// <summary>
		/// Default rule: true when at least one entry is enabled. An empty group gives false, the
		/// same result as IsEnabledItem.
		/// </summary>
		public virtual bool HasSeparators
		{
			get
			{
				foreach (IToolItem item in this)
				{
					if (item.IsEnabledItem)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Forwards to every entry, nested groups included, so the whole tree sees the event.
		/// </summary>
		public virtual void OnMouseDown(PritezaView view, Point2D point, object tag)
		{
			foreach (var item in this)
			{
				item.OnMouseDown(view, point, tag);
			}
		}

		public bool IsSingle { get; }

		public string Caption => Title;

		public System.Drawing.Icon Icon => Icon2;

		public bool IsChecked => false;

		public bool IsEnabledItem => this.Any(item => item.IsEnabledItem);

		public virtual void Reset()
		{
			foreach (IToolItem item in this)
			{
				item.Reset();
			}
		}

		/// <summary>
		/// Dispose only resets the entries; it does not remove them from the list.
		/// </summary>
		public void Dispose()
		{
			Reset();
		}
	}

	/// <summary>
	/// A named group captioned SELECT, so it appears as its own submenu. On mouse down it forwards
	/// the event to the entries it already holds, records the view, and then lets the subclass add
	/// commands for the elements at the point through PopulateAt.
	/// </summary>
	public abstract class ElementSelection : EntryGroup
	{
		/// <summary>
		/// Holds the groups that already have entries, so a group's commands are added once even
		/// when several of its members contain the point.
		/// </summary>
		List<Priteza.Datamodel.Architect.GroupObjects.GroupObject> addedGroups;

		protected ElementSelection(): base(FrameworkStrings.SELECT)
		{
		
		}

		protected abstract void PopulateAt(Point2D point);
		
		public override bool HasSeparators
		{
			get { return this.Count > 1; }
		}
		public override void OnMouseDown(PritezaView view, Point2D point, object tag)
		{
			base.OnMouseDown(view, point, tag);
			this.View = view;
			// With Point2D.NaN nothing is populated, but View has already been updated.
			if (point == Point2D.NaN)
			{
				return;
			}

			this.PopulateAt(point);			
		}

		public PritezaView View { get; private set; }

		/// <summary>
		/// Nothing is added unless the element's ground shape contains the point. An ungrouped
		/// element gets one command with false. For a grouped element whose group has not been seen
		/// yet, a command with true is added for the element, then a command with false for each
		/// child of the group that is a RoomObject or a Mural. Example: two members of the same
		/// group under the point produce that group's entries once.
		/// </summary>
		protected void AddElementsAt(RoomElement element, Point2D point)
		{
			if (addedGroups == null)
			{
				addedGroups = new List<Priteza.Datamodel.Architect.GroupObjects.GroupObject>();
			}
			var mural = element as Priteza.Datamodel.Architect.Murals.Mural;
			var ro = element as RoomObject;

			if (element.GetShapeOnGround().Contains(point))
			{
				if (element.Group == null)
				{
					if (mural != null)
					{
						Add(new ToggleMuralCommand(mural, false));
					}
					else
					{
						this.Add(new InvokeRoomObjectCommand(ro, false));
					}
				}
				else
				{
					if (!addedGroups.Contains(element.Group))
					{
						addedGroups.Add(element.Group);
						if (mural != null)
						{
							Add(new ToggleMuralCommand(mural, true));
						}
						else
						{
							this.Add(new InvokeRoomObjectCommand(ro, true));
						}
						foreach (RoomElement childOfGroup in element.Group.Children)
						{
							if (childOfGroup is RoomObject)
							{
								this.Add(new InvokeRoomObjectCommand((RoomObject)childOfGroup, false));
							}
							else if (childOfGroup is Priteza.Datamodel.Architect.Murals.Mural)
							{
								Add(new ToggleMuralCommand((Priteza.Datamodel.Architect.Murals.Mural)childOfGroup, false));
							}
						}
					}
				}
			}
		}
	}

	public class WallsNewProjectAction : WallAction
	{
		/// <summary>
		/// Available only when a current level exists, has a wall collection, and that collection
		/// holds at least one wall. NewProjectAction runs the same operation with no condition.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				Level level = Priteza.Framework.Get.CurLevel;
				if (level == null)
				{
					return false;
				}
				if (level.Walls == null)
				{
					return false;
				}
				return Priteza.Framework.Get.CurLevel.Walls.Count > 0;
			}
		}

		protected override void OnInitialize()
		{
			Priteza.Framework.Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");
		}
	}

	public class OpenKnotsAction : WallAction
	{
		public override bool IsAvailable
		{
			// True exactly when AllKnotsJoined is false, which includes the cases with no level or
			// no current room.
			get { return !AllKnotsJoined(); }
		}

		protected override void OnInitialize()
		{
			// The default tool is set and ChangeManager.PerformUpdate runs, in that order, before
			// ApertureUtilities.CloseRoom.
			Priteza.Framework.Get.UIManager.SetDefaultToolType();
			Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
			ApertureUtilities.CloseRoom();
		}

		/// <summary>
		/// False when there is no level, no knots, fewer than two knots, or no current room.
		/// Otherwise true only if every knot touches at least two walls. Example: a closed
		/// rectangle has four knots with two walls each and returns true; removing one wall leaves
		/// two knots with one wall, so it returns false.
		/// </summary>
		public static bool AllKnotsJoined()
		{
			var level = Priteza.Framework.Get.CurLevel;
			if (level == null || level.Knots == null || level.Knots.Count < 2)
			{
				return false;
			}

			if (Priteza.Framework.Get.CurRoom == null)
			{
				return false;
			}

			return !level.Knots.Any(a => a.Walls.Count <= 1);
		}
	}

	public class ConnectWallsAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				var level = Priteza.Framework.Get.CurLevel;
				// Requires exactly two selected walls.
				if (level == null || level.Walls.Selected.Count != 2)
				{
					return false;
				}

				Priteza.Datamodel.Architect.WallKnot sharedNode = null, nonSharedNode = null;
				double totalLength = 0;
				foreach (var wall in level.Walls.Selected)
				{
					int nStart = wall.StartKnot.Walls.Count;
					int nEnd = wall.EndKnot.Walls.Count;
					// A wall is rejected only if neither knot's wall count is 1 and the two counts
					// add up to less than 3.
					if (nStart + nEnd < 3 && nStart != 1 && nEnd != 1)
					{
						return false;
					}
					// If the start knot has one wall, the end knot is taken; otherwise the start
					// knot. The first wall's knot lands in sharedNode and the second's in
					// nonSharedNode.
					var knot = nStart == 1 ? wall.EndKnot : wall.StartKnot;
					if (sharedNode == null)
					{
						sharedNode = knot;
					}
					else
					{
						nonSharedNode = knot;
					}
					totalLength += wall.StartPoint.Distance(wall.EndPoint);
				}
				// The two chosen knots must lie no farther apart than the two wall lengths
				// combined. Example: walls of 300 and 400 with knots 800 apart give 800 > 700, so
				// the action is unavailable; at 500 apart it is offered.
				if (sharedNode.Point.Distance(nonSharedNode.Point) > totalLength)
				{
					return false;
				}

				return true;
			}
		}

		protected override void OnInitialize()
		{
			Priteza.Framework.Get.UIManager.SetDefaultToolType();
			Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();

			var level = Get.CurLevel;
			Priteza.Datamodel.Architect.Wall wallOne = null, wallTwo = null;
			// The first wall in Selected's enumeration order becomes wallOne, and the last one
			// becomes wallTwo.
			foreach (var wall in level.Walls.Selected)
			{
				if (wallOne == null)
				{
					wallOne = wall;
				}
				else
				{
					wallTwo = wall;
				}
			}

			// The shared end is the start knot when it holds more than one wall, otherwise the end
			// knot; the other end is the free one. distanceSharedToFreeNode is the DistanceSqr
			// between the two.
			Priteza.Datamodel.Architect.WallKnot sharedOne = (wallOne.StartKnot.Walls.Count > 1) ? wallOne.StartKnot : wallOne.EndKnot;
			Priteza.Datamodel.Architect.WallKnot nonSharedOne = (sharedOne == wallOne.StartKnot) ? wallOne.EndKnot : wallOne.StartKnot;
			var distanceSharedToFreeNodeOne = sharedOne.Point.DistanceSqr(nonSharedOne.Point);


			Priteza.Datamodel.Architect.WallKnot sharedTwo = (wallTwo.StartKnot.Walls.Count > 1) ? wallTwo.StartKnot : wallTwo.EndKnot;
			Priteza.Datamodel.Architect.WallKnot nonSharedTwo = (sharedTwo == wallTwo.StartKnot) ? wallTwo.EndKnot : wallTwo.StartKnot;
			var distanceSharedToFreeNodeTwo = sharedTwo.Point.DistanceSqr(nonSharedTwo.Point);

			Point2D intersectionPoint1 = default(Point2D), intersectionPoint2 = default(Point2D);
			// Each shared knot is passed with its wall's DistanceSqr value; count is the number of
			// intersection points found. With zero, nothing happens.
			var count = Intersection.CircleAndCircle(sharedOne.Point, distanceSharedToFreeNodeOne, sharedTwo.Point, distanceSharedToFreeNodeTwo, out intersectionPoint1, out intersectionPoint2);
			if (count == 0)
			{
				return;
			}

			var newPoint = intersectionPoint1;
			// With two candidate points, the one nearer to nonSharedOne wins. Example: distances
			// 50 and 120 pick intersectionPoint1.
			if (count == 2)
			{
				var distance1 = intersectionPoint1.Distance(nonSharedOne.Point);
				var distance2 = intersectionPoint2.Distance(nonSharedOne.Point);
				newPoint = distance1 < distance2 ? intersectionPoint1 : intersectionPoint2;
			}

			// The two free knots and the chosen point go to MergeKnotsCommand, which is invoked
			// with true.
			var command = new MergeKnotsCommand(DralaVan.CommandsStrings.CONNECT_WALLS, nonSharedOne, nonSharedTwo, newPoint);
			command.Invoke(true);
			return;
		}
	}

	public class NewProjectAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				return true;
			}
		}

		protected override void OnInitialize()
		{
			Priteza.Framework.Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");
		}
	}

	public class HideWallsAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				// The ?. chain gives null when any part is missing, and a null count is not
				// greater than 1, so the single-wall branch is used.
				if (Get.CurLevel?.Walls?.Selected?.Count > 1)
				{
					return Get.CurLevel.Walls.Selected.Any(a => !a.Hidden);
				}
				return Get.CurWall != null && !Get.CurWall.Hidden;
			}
		}

		protected override void OnInitialize()
		{
			var walls = Get.CurLevel.Walls.Selected;
			if (walls.Count > 1)
			{
				foreach (var wall in walls)
				{
					HideShowWallCommand.SetWallHidden(wall, true, null);
					// Each hidden wall is also registered with HiddenWallsManager, which
					// RestoreWallAction later asks for the last hidden wall.
					Priteza.Framework.HiddenElements.HiddenWallsManager.Instance.AddHiddenWall(wall);
					Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(wall, Priteza.Framework.ModuleCommunications.ChangeAspect.Structure);
				}
			}
			else
			{
				// The single-wall branch acts on CurLevel.CurrentWall.
				HideShowWallCommand.SetWallHidden(Get.CurLevel.CurrentWall, true, null);
				Priteza.Framework.HiddenElements.HiddenWallsManager.Instance.AddHiddenWall(Get.CurLevel.CurrentWall);
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Get.CurLevel.CurrentWall, Priteza.Framework.ModuleCommunications.ChangeAspect.Structure);
			}

		}
	}

	public class SharedKnotAction : WallAction
	{
		public override bool IsAvailable
		{
			get { return FindSharedKnot() != null; }
		}

		Priteza.Datamodel.Architect.WallKnot FindSharedKnot()
		{
			var level = Get.CurLevel;
			if (level == null)
			{
				return null;
			}

			if (level.Walls.Count < 2)
			{
				return null;
			}

			if (level.Walls.Selected.Count != 2)
			{
				return null;
			}
			Priteza.Datamodel.Architect.Wall[] walls = new Priteza.Datamodel.Architect.Wall[2];
			level.Walls.Selected.CopyTo(walls, 0);
			Priteza.Datamodel.Architect.Wall wallA = walls[0];
			Priteza.Datamodel.Architect.Wall wallB = walls[1];

			// Only head-to-tail order in the copied array counts: A's start on B's end, or A's end
			// on B's start. Walls joined start-to-start or end-to-end give null, so the action is
			// unavailable.
			if (wallA.StartKnot == wallB.EndKnot)
			{
				return wallA.StartKnot;
			}
			if (wallA.EndKnot == wallB.StartKnot)
			{
				return wallA.EndKnot;
			}

			return null;
		}

		protected override void OnInitialize()
		{
			// FindSharedKnot runs again here, so the knot matches the selection at the time of the
			// call.
			new JoinWallsCommand(DralaVan.CommandsStrings.JOIN_WALLS, FindSharedKnot()).Invoke(true);
		}
	}

	public class ToggleToolAction : WallAction
	{
		public override bool IsAvailable
		{
			get { return Get.CurWall != null; }
		}

		protected override void OnInitialize()
		{
			// If the corridor tool is already active, the default tool is restored; otherwise
			// corridor definition starts.
			if (Get.UIManager.CurrentToolType == Priteza.Framework.UI.Tools.ToolTypes.DefiningCorridor)
			{
				Get.UIManager.SetDefaultToolType();
				return;
			}

			ApertureUtilities.StartDefiningCorridor();			
		}
	}

	public class ShowHiddenWallsAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				return Get.CurLevel.Walls.Any(a => a.Hidden);
			}
		}

		protected override void OnInitialize()
		{
			// Every hidden wall on the current level is shown again, with no
			// ChangeManager.Invalidate call and no HiddenWallsManager update.
			foreach (var wall in Get.CurLevel.Walls.Where(a => a.Hidden))
			{
				HideShowWallCommand.SetWallHidden(wall, false, null);
			}
		}
	}

	public class ShowWallsAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				// Mirrors HideWallsAction: with several walls selected, true if any selected wall
				// is hidden; otherwise the current wall must exist and be hidden.
				if (Get.CurLevel?.Walls?.Selected?.Count > 1)
				{
					return Get.CurLevel.Walls.Selected.Any(a => a.Hidden);
				}
				return Get.CurWall != null && Get.CurWall.Hidden;
			}
		}

		protected override void OnInitialize()
		{
			var walls = Get.CurLevel.Walls.Selected;
			if (walls.Count > 1)
			{
				foreach (var wall in walls)
				{
					HideShowWallCommand.SetWallHidden(wall, false, null);
					Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(wall, Priteza.Framework.ModuleCommunications.ChangeAspect.Structure);
				}
			}
			else
			{
				HideShowWallCommand.SetWallHidden(Get.CurLevel.CurrentWall, false, null);
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Get.CurLevel.CurrentWall, Priteza.Framework.ModuleCommunications.ChangeAspect.Structure);
			}
		}
	}

	public class SplitWallAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				var wall = Get.CurWall;
				if (wall == null)
				{
					return false;
				}
				if (wall.Level == null)
				{
					return false;
				}
				if (wall.Level.Walls.Selected.Count > 1)
				{
					return false;
				}
				if (wall.RoofBevel.IsAvailable)
				{
					return false;
				}
				if (wall.Apertures.Count != 0)
				{
					return false;
				}
				// A curved wall (Radius not NaN) needs an Arc2D back face whose arc length, Extent
				// in degrees × π/180 × Radius, is at least 200. Example: 30° at radius 300 gives
				// about 157 and is refused; at radius 500 it gives about 262 and is allowed.
				if (!double.IsNaN(wall.Radius))
				{
					Priteza.Geom2D.Shapes.Arc2D arc = wall.BackFace.Shape as Priteza.Geom2D.Shapes.Arc2D;
					if (arc == null)
					{
						return false;
					}
					if (Math.Abs(arc.Extent * Math.PI / 180 * wall.Radius) < 200)
					{
						return false;
					}
				}
				return true;
			}
		}

		protected override void OnInitialize()
		{
			new WallArcSplitCommand(DralaVan.CommandsStrings.SPLIT_WALL, Priteza.Framework.Get.CurWall).Invoke(true);
		}
	}

	public class RestoreWallAction : WallAction
	{
		public override bool IsAvailable
		{
			get
			{
				if (Get.CurRoom == null)
				{
					return false;
				}
				return Get.CurLevel.Walls.Any(a => a.Hidden);
			}
		}

		protected override void OnInitialize()
		{
			// Restores only the most recent wall from HiddenWallsManager, one wall per call; a
			// null result does nothing. The invalidation uses the Selection aspect.
			var wall = Priteza.Framework.HiddenElements.HiddenWallsManager.Instance.GetLastHiddenWall();
			if (wall != null)
			{
				HideShowWallCommand.SetWallHidden(wall, false, null);
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(wall, Priteza.Framework.ModuleCommunications.ChangeAspect.Selection);
			}
		}
	}

	public abstract class WallAction : MenuCommand
	{
	}

	public class WallPropertiesAction : WallAction
	{
		public override bool IsAvailable
		{
			get { return Get.CurWall != null; }
		}

		protected override void OnInitialize()
		{
			Priteza.Datamodel.Architect.Wall wall = Get.CurWall;
			// The current wall is passed as the operation's argument.
			Priteza.Framework.Get.OperationManager.Execute("void MiroTo::ShowWallPropertiesDialog(Wall wall)", wall);
		}
	}

	class AddSelectionToBasketAction : ActionBase
	{
		Priteza.Datamodel.Document.Basket.SelectionBasketItems basket;

		public override bool IsEnabled
		{
			// Enabled only while a target basket is set; Reset clears it.
			get { return basket != null; }
		}

		public override bool IsAvailable
		{
			get
			{
				var room = Get.CurRoom;
				if (room == null)
				{
					return false;
				}
				return room.RoomObjects.Count > 0;
			}
		}

		protected override void OnInitialize()
		{
			using (new Priteza.Framework.Util.WaitCursor())
			{
				// The active basket changes only when basket is set and differs from it.
				// AddAllObjectsTobasket then fills whichever basket is active, with the wait
				// cursor shown throughout.
				if (basket != null && basket != Priteza.Framework.Document.SelectionBasketManager.Instance.ActiveBasket)
				{
					Priteza.Framework.Document.SelectionBasketManager.Instance.ActiveBasket = basket;
				}
				Priteza.Framework.Document.SelectionBasketManager.Instance.AddAllObjectsTobasket();
			}
		}

		public override void Reset()
		{
			base.Reset();
			this.basket = null;
		}
	}
}
