/*
 * Holds editing commands for room elements, plus a base class that treats a non-empty list of room
 * elements as one unit. In that base class only the X and Y distances can be written, and writing
 * them moves the elements. SelectElementCommand3 toggles the selection of an element, or of its
 * root group when the explorer is not active. It keeps the current mural and room object in step
 * and may show a work-mode panel. RemoveSelectedCommand clears the selection and removes the
 * selected murals, room objects and groups. MuralMaterialCommand applies per-surface-type styles
 * to a mural's eligible surfaces, and SelectFaceCommand2 changes the room's current face,
 * collecting or returning the resulting commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;
using DralaVan;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
	/**
	 Base for a set of room elements that is placed and moved as one.
	 */
	public abstract class PlacedElementBase: IConnectable, ISizeModifyable
	{
		/// <summary>
		/// Filled by the derived Initialize; the Width, Thickness and Height setters discard
		/// writes, so these change only from subclass code.
		/// </summary>
		protected double width;
		protected double thickness;
		protected double height;
		/// <summary>
		/// Current offsets, which must stay in step with the elements' real position because the
		/// setters move the elements by the difference from them.
		/// </summary>
		protected double distanceX;
		protected double distanceY;

		/// <summary>
		/// Called from the list constructor after Elements is assigned; it runs before any derived
		/// constructor body, so state set there is not yet available.
		/// </summary>
		protected abstract void Initialize();

		/// <summary>
		/// Receives a relative offset rather than a new position.
		/// </summary>
		protected abstract void MoveBy(Vector2D offset);

		public abstract double MountingHeight { get; set; }

		protected PlacedElementBase()
		{
		}

		/// <summary>
		/// Rejects a null or empty list, so Initialize can rely on at least one element.
		/// </summary>
		protected PlacedElementBase(List<RoomElement> elements)
		{
			if (elements == null)
			{
				throw new ArgumentNullException("elements");
			}
			if (elements.Count == 0)
			{
				throw new ArgumentException("no elements specified");
			}
			Elements = elements;
			Initialize();
		}

		protected List<RoomElement> Elements { get; set; }

		public AbstractConnector Connector { get; set; }

		public AbstractConnector GlobalConnector { get; private set; }

		public Matrix4D GlobalMatrix { get; private set; }

		public double Width
		{
			get { return width; }
			set { }
		}

		public double Thickness
		{
			get { return thickness; }
			set { }
		}

		public double Height
		{
			get { return height; }
			set { }
		}

		public double DistanceX
		{
			get { return distanceX; }
			set
			{
				// From distanceX 10 to a value of 25 the offset is (15, 0); MoveBy runs before the
				// field is updated, so it still sees the old distance.
				Vector2D offset = new Vector2D(value - distanceX, 0d);
				MoveBy(offset);
				distanceX = value;
			}
		}

		public double DistanceY
		{
			get { return distanceY; }
			set
			{
				Vector2D offset = new Vector2D(0d, value - distanceY);
				MoveBy(offset);
				distanceY = value;
			}
		}

		public bool CanModifyAngle
		{
			get { return false; }
		}

		public bool CanModifyWidth
		{
			get { return false; }
		}

		public bool CanModifyThickness
		{
			get { return false; }
		}

		public bool CanModifyHeight
		{
			get { return false; }
		}

		public virtual bool CanModifyDistanceX
		{
			get { return true; }
		}

		public virtual bool CanModifyDistanceY
		{
			get { return true; }
		}

		public virtual bool CanModifyMountingHeight
		{
			get { return true; }
		}

		protected virtual void MoveElements(Vector3D offset)
		{
			// Translates the whole Elements list in one command run through Command.Processor,
			// using the current work mode.
			Command.Processor.Do(new TranslateElementsCommand(CommandsStrings.MOVE_ROOM_ELEMENTS, Elements, offset, Get.UIManager.WorkMode, false), true);
		}
	}

	/**
	 Represents the "Select one element" command.
	 This will NOT deselect other elements, if at the time of performance there're other selected element.
	 */
	internal sealed class SelectElementCommand3: PlacementCommand
	{
		private const string MURAL_PANEL_CODE = "FUNCPANEL/ROOM/MURAL";
		private const string SANI_PANEL_CODE = "FUNCPANEL/SANI/SANI";

		private RoomElement Element { get; set; } = null;

		/// <summary>
		/// Working copy of the room's selection, rebuilt in each DoCommand; SelectElementAndReset
		/// and DeselectElement keep it in step so later checks see the changes made so far.
		/// </summary>
		private List<RoomElement> selectAgain = null;

		public SelectElementCommand3(RoomElement element): base(string.Empty)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			this.Considerable = false;
			this.Element = element;
		}

		protected override Command DoCommand()
		{
			// Taken before any change; the returned SelectRoomElementsCommand is built from this
			// earlier selection.
			List<RoomElement> wereSelected = EffectiveRoom.GetSelectedElements();

			// Don't select children
			Mural mural = Element as Mural;
			RoomObject bench = Element as RoomObject;
			GroupObject group = Element as GroupObject;
			// Outside explorer mode a grouped mural or room object is replaced by its root group,
			// and the child variable is cleared so only the group is invalidated below.
			if (mural != null && mural.Group != null && !Get.UIManager.ExplorerActivated())
			{
				group = mural.GetRootParentGroup();
				mural = null;
			}
			else if (bench != null && bench.Group != null && !Get.UIManager.ExplorerActivated())
			{
				group = bench.GetRootParentGroup();
				bench = null;
			}

			selectAgain = new List<RoomElement>();
			selectAgain.AddRange(EffectiveRoom.RoomObjects.Selected);
			selectAgain.AddRange(EffectiveRoom.Murals.Selected);
			selectAgain.AddRange(EffectiveRoom.GroupObjects.Selected);
			ChangeSelectionStatus(group ?? this.Element);
			ActivateModePanel();
			// Picks the mural, else the room object, else the group; if the element is none of
			// these types, null is passed.
			RoomElement invalidated = mural ?? (RoomElement)bench ?? group;
			ChangeManager.Invalidate(invalidated, ChangeAspect.Selection);

			return new SelectRoomElementsCommand(wereSelected);
		}

		private void ChangeSelectionStatus(RoomElement element)
		{
			Mural mural = element as Mural;
			RoomObject bench = element as RoomObject;
			GroupObject group = element as GroupObject;

			// Runs before the toggle, so an element it adds here counts as already selected and is
			// then deselected by the branch below.
			CheckTargetsStatus();

			if (!selectAgain.Contains(element))
			{
				// Outside explorer mode, an element with a parent group selects that parent group
				// (element.Group) instead of itself.
				if (!Get.UIManager.ExplorerActivated() && element.Group != null)
				{
					SelectElementAndReset(element.Group);
				}
				else if (mural != null)
				{
					SelectElementAndReset(mural); // will set the current mural.
				}
				else if (bench != null)
				{
					SelectElementAndReset(bench); // will set the current bench.
				}
				else if (group != null)
				{
					SelectElementAndReset(group);
					ProcessFirstChildGroup(group); // look for any benches or murals in the children, even if plain Explorer is used.
					// ProcessFirstChildGroup sets this same flag when it finds a room object, so
					// it is cleared here or the mural search would return at once.
					childMuralProcessed = false;
					ProcessFirstChildMural(group);
				}
			}
			else if (selectAgain.Contains(element)) // was already selected
			{
				// The current mural or room object then falls back to the last one of its kind
				// still selected, or otherwise to a child found under the first selected group.
				DeselectElement(element);
				if (mural != null && selectAgain.OfType<Mural>().Any())
				{
					EffectiveRoom.CurrentMural = selectAgain.OfType<Mural>().Last();
				}
				else if (bench != null && selectAgain.OfType<RoomObject>().Any())
				{
					EffectiveRoom.CurrentRoomObject = selectAgain.OfType<RoomObject>().Last();
				}
				else if (selectAgain.OfType<GroupObject>().Any())
				{
					ProcessFirstChildGroup(selectAgain.OfType<GroupObject>().FirstOrDefault());
					// The flag left by the room-object search decides whether the mural panel is
					// shown in Mural mode; it is then cleared so the mural search can run.
					if (Get.UIManager.WorkMode == WorkModes.Mural && !childMuralProcessed)
					{
						Get.ViewPanelManager.ShowViewPanel(MURAL_PANEL_CODE);
					}
					childMuralProcessed = false;
					ProcessFirstChildMural(selectAgain.OfType<GroupObject>().FirstOrDefault());
					// After the mural search, Sani mode shows the Sani panel only when no mural
					// was found.
					if (!childMuralProcessed && Get.UIManager.WorkMode == WorkModes.Sani)
					{
						Get.ViewPanelManager.ShowViewPanel(SANI_PANEL_CODE);
					}
				}
			}

			// Whichever branch ran, a mural or room object that ends up in selectAgain becomes the
			// current one of its kind.
			if (mural != null && selectAgain.Contains(mural))
			{
				EffectiveRoom.CurrentMural = mural; // sets the current mural
				return;
			}
			if (bench != null && selectAgain.Contains(bench))
			{
				EffectiveRoom.CurrentRoomObject = bench; // sets the current bench
			}
		}

		private bool childMuralProcessed = false; // handles the case of group in group in group... to only use FIRST mural found

		// Keeps the current mural (Sani mode) or the current bench (Mural mode) selected, or its root group
		// if no explorer is used, when no element of that kind is selected.
		private void CheckTargetsStatus()
		{
			// Reads EffectiveRoom.CurrentMural and CurrentRoomObject without a null check, so a
			// current element of the mode's kind is expected.
			if (Get.UIManager.WorkMode == WorkModes.Sani && !selectAgain.OfType<Mural>().Any())
			{
				if (!Get.UIManager.ExplorerActivated() && EffectiveRoom.CurrentMural.Group != null)
				{
					GroupObject group = EffectiveRoom.CurrentMural.GetRootParentGroup();
					if (!selectAgain.Contains(group))
					{
						SelectElementAndReset(group);
					}
				}
				else if (!selectAgain.Contains(EffectiveRoom.CurrentMural))
				{
					SelectElementAndReset(EffectiveRoom.CurrentMural);
				}
			}
			else if (Get.UIManager.WorkMode == WorkModes.Mural && !selectAgain.OfType<RoomObject>().Any())
			{
				if (!Get.UIManager.ExplorerActivated() && EffectiveRoom.CurrentRoomObject.Group != null)
				{
					GroupObject group = EffectiveRoom.CurrentRoomObject.GetRootParentGroup();
					if (!selectAgain.Contains(group))
					{
						SelectElementAndReset(group);
					}
				}
				else if (!selectAgain.Contains(EffectiveRoom.CurrentRoomObject))
				{
					SelectElementAndReset(EffectiveRoom.CurrentRoomObject);
				}
			}
		}

		private void ProcessFirstChildMural(GroupObject group)
		{
			// Direct mural children are checked before descending. Example: group A with children
			// [group B containing mural m1, mural m2] picks m2. The flag stops all remaining
			// recursion once one is found.
			if (childMuralProcessed)
			{
				return;
			}
			Mural childMural = group.Children.OfType<Mural>().FirstOrDefault();
			if (childMural != null)
			{
				EffectiveRoom.CurrentMural = childMural;
				childMuralProcessed = true;
				return;
			}

			foreach (GroupObject childGroup in group.Children.OfType<GroupObject>())
			{
				if (childMuralProcessed)
				{
					return;
				}
				ProcessFirstChildMural(childGroup);
			}
		}

		// Handles the case of group in group in group: children first...
		private void ProcessFirstChildGroup(GroupObject group)
		{
			if (childMuralProcessed)
			{
				return;
			}
			// Same search as ProcessFirstChildMural but for room objects, sharing its flag; an
			// Impact, being a RoomObject, can be picked here.
			RoomObject childBenchProcessed = group.Children.OfType<RoomObject>().FirstOrDefault();
			if (childBenchProcessed != null)
			{
				EffectiveRoom.CurrentRoomObject = childBenchProcessed;
				childMuralProcessed = true;
				return;
			}

			foreach (GroupObject childGroup in group.Children.OfType<GroupObject>())
			{
				if (childMuralProcessed)
				{
					return;
				}
				ProcessFirstChildGroup(childGroup);
			}
		}

		private void SelectElementAndReset(RoomElement element)
		{
			// Added to selectAgain before the type check, so an Impact is recorded there even
			// though the room does not select it.
			selectAgain.Add(element);
			Mural mural = element as Mural;
			if (mural != null)
			{
				EffectiveRoom.Murals.Select(mural);
				return;
			}
			RoomObject bench = element as RoomObject;
			if (bench != null)
			{
				if (bench is Impact)  // Impacts are not selectable, even though they derive from RoomObject.
				{
					return;
				}
				EffectiveRoom.RoomObjects.Select(bench);
				return;
			}
			GroupObject group = element as GroupObject;
			if (group != null)
			{
				EffectiveRoom.GroupObjects.Select(group);
				return;
			}
		}

		private void DeselectElement(RoomElement element)
		{
			// List.Remove drops only the first occurrence.
			selectAgain.Remove(element);
			Mural mural = element as Mural;
			if (mural != null)
			{
				EffectiveRoom.Murals.Deselect(mural);
				return;
			}
			RoomObject bench = element as RoomObject;
			if (bench != null)
			{
				EffectiveRoom.RoomObjects.Deselect(bench);
				return;
			}
			GroupObject group = element as GroupObject;
			if (group != null)
			{
				EffectiveRoom.GroupObjects.Deselect(group);
				return;
			}
		}

		// Shows the panel of the current workmode when only elements of its own kind are selected
		private void ActivateModePanel()
		{
			if (Get.UIManager.WorkMode == WorkModes.Sani)
			{
				// The Sani panel shows only when room objects and nothing else are selected; in
				// Mural mode the Mural panel shows only when murals alone are selected.
				if (!selectAgain.OfType<Mural>().Any() && !selectAgain.OfType<GroupObject>().Any() && selectAgain.OfType<RoomObject>().Any())
				{
					Get.ViewPanelManager.ShowViewPanel(SANI_PANEL_CODE);
				}
			}
			else if (Get.UIManager.WorkMode == WorkModes.Mural)
			{
				if (!selectAgain.OfType<RoomObject>().Any() && !selectAgain.OfType<GroupObject>().Any() && selectAgain.OfType<Mural>().Any())
				{
					Get.ViewPanelManager.ShowViewPanel(MURAL_PANEL_CODE);
				}
			}
		}
	}

	/**
	 Represents the "Remove all selected elements" command
	 */
	internal sealed class RemoveSelectedCommand: PlacementCommand
	{
		public RemoveSelectedCommand(): base(CommandsStrings.REMOVE_SELECTED_OBJECTS)
		{
		}

		protected override Command DoCommand()
		{
			CumulativeCommand cumulativeCommand = new CumulativeCommand(this.Description);

			// Copied before anything runs, because the following steps change the room's
			// selections.
			List<Mural> murals = new List<Mural>(EffectiveRoom.Murals.Selected);
			List<RoomObject> benches = new List<RoomObject>(EffectiveRoom.RoomObjects.Selected);
			List<GroupObject> groups = new List<GroupObject>(EffectiveRoom.GroupObjects.Selected);

			// The selection is cleared first, then murals, room objects and groups are removed in
			// that order; the command each Perform returns is collected. With nothing selected,
			// only the selection clear is collected.
			cumulativeCommand.Insert(new SelectRoomElementsCommand(new List<RoomElement>()).Perform());
			foreach (Mural mural in murals)
			{
				cumulativeCommand.Insert(new RemoveMuralCommand(mural).Perform());
			}
			foreach (RoomObject bench in benches)
			{
				cumulativeCommand.Insert(new RemoveRoomObjectCommand(bench).Perform());
			}
			foreach (GroupObject group in groups)
			{
				cumulativeCommand.Insert(new RemoveGroupCommand(group).Perform());
			}

			return cumulativeCommand;
		}
	}

	/**
	Represents the command of applying the configured surface styles to all surfaces of the specified mural.
	*/
	public sealed class MuralMaterialCommand: PlacementCommand
	{
		// Constructor.
		public MuralMaterialCommand(Mural mural, MuralSurfaceStyles materials):
		base(string.Empty)
		{
			Mural = mural;
			Materials = materials;
		}

		// The mural on which to apply the styles
		private Mural Mural { get; set; }

		// The styles to apply, per surface type.
		private MuralSurfaceStyles Materials { get; set; }

		// Applies the styles
		protected override Command DoCommand()
		{
			CumulativeCommand cumulativeCommand = new CumulativeCommand(this.Description);
			foreach (Surface surface in Mural.AllSurfaces)
			{
				// Skips surfaces with no main region, with both areas empty, or that are fully
				// connected.
				if (surface.MainRegion == null)
				{
					continue;
				}
				else if (Area.IsNullOrEmpty(surface.MainRegion.FullArea) && Area.IsNullOrEmpty(surface.MainRegion.Area))
				{
					continue;
				}
				else if (surface.MainRegion.IsFullConnected())
				{
					continue;
				}
				// Surface types with no configured style are left untouched.
				SurfaceStyle conf = Materials.GetStyle(surface.Type);
				if (conf == null)
				{
					continue;
				}
				object data = conf.GetStyleObject();
				LevelKind wheretoApply = conf.StyleKind;

				// StyleKind decides how the style object is cast; an object of another type throws
				// InvalidCastException, and an unknown kind throws NotImplementedException.
				switch (wheretoApply)
				{
					case LevelKind.TilingSchemaBoardDriven:
						WallTileBoard wallBoard = (WallTileBoard)data;
						cumulativeCommand.Insert(new WallBoardTilingCommand(surface, wallBoard).ExecuteTiling());
						break;
					case LevelKind.FloorBoardDriven:
						FloorTileBoard floorBoard = (FloorTileBoard)data;
						cumulativeCommand.Insert(new SurfaceFloorTileCommand(surface, floorBoard) { IsMuralTop = true }.Build());
						break;
					case LevelKind.TilingSchemaDriven:
						TilingSchema schema = (TilingSchema)data;
						cumulativeCommand.Insert(new SurfaceTilingBase(surface, schema).Execute());
						((TiledRegion)surface.MainRegion.FillRegion).StartingPoint = ((TiledSurfaceStyle)conf).StartingPoint;
						break;
					case LevelKind.MaterialDriven:
						Region region = surface.MainRegion.FillRegion;
						cumulativeCommand.Insert(new TextureRegionCommand((RegionMaterial)data, region).RunInternal());
						break;
					default:
						throw new NotImplementedException();
				}
			}
			// Runs once after all surfaces, even when none were styled.
			cumulativeCommand.Insert(new OptimizeTilingCommand().CreateMuralCommand(this.Mural));
			return cumulativeCommand;
		}

		public Command BuildCommand()
		{
			// Each call runs the tiling steps again and returns a new combined command.
			return this.DoCommand();
		}
	}

	/**
	 Makes the given face the current face of the room.
	 */
	public class SelectFaceCommand2: PlacementCommand
	{
		private ConstructionFace ConstructionFace { get; set; } = null;

		public SelectFaceCommand2(ConstructionFace constructionFace): base("!")
		{
			this.Considerable = false;
			ConstructionFace = constructionFace;
		}

		override protected Command DoCommand()
		{
			// A missing room or face yields DoNothing without touching any state.
			if (EffectiveRoom == null || ConstructionFace == null)
			{
				return Command.DoNothing;
			}

			// Only a mural face changes the current mural and mural face; this happens even when
			// the face is already current, before the early return below.
			Mural mural = ConstructionFace.Construction as Mural;
			if (mural != null)
			{
				EffectiveRoom.CurrentMural = mural;
				if (EffectiveRoom.CurrentMuralFace != ConstructionFace)
				{
					EffectiveRoom.CurrentMuralFace = ConstructionFace;
				}
			}
			ConstructionFace previousFace = EffectiveRoom.CurrentFace;
			// Choosing the face that is already current returns DoNothing.
			if (ConstructionFace == null || ConstructionFace == previousFace)
			{
				return Command.DoNothing;
			}
			EffectiveRoom.CurrentFace = ConstructionFace;
			// When a mural face is chosen while a wall face is visible, that wall face is kept as
			// the current wall face, and CurrentFace is assigned again afterwards so it ends as
			// the chosen face.
			if (EffectiveRoom.CurrentVisibleFace != ConstructionFace && mural != null && EffectiveRoom.CurrentVisibleFace is WallFace)
			{
				EffectiveRoom.CurrentWallFace = (WallFace)EffectiveRoom.CurrentVisibleFace;      // Keep current wall
				EffectiveRoom.CurrentFace = ConstructionFace;
			}
			// Built with the face that was current before the change.
			return new SetCurrentFaceCommand(this, previousFace);
		}
	}
}
