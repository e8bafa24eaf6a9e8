/*
 * Picks which tool handles selection and editing in the plan view for the current work mode, and
 * finds the object under a point on the current level. The constructor creates one instance of
 * each tool, bound to this manager, and subscribes to the static ortho-mode event. Dispose removes
 * that handler and disposes tool instances. OnToolChange stamps the time of each tool switch, and
 * OnOrthoModeChanged reads that stamp to return to wall drawing when the ortho toggle closely
 * follows leaving the wall-drawing tool. GetBackgroundObject hit-tests object kinds in a fixed
 * priority order and returns the first one whose ground shape contains the point.
 */
using System;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
namespace ApertureTools
{
	public partial class PlanToolManager : PritezaToolManager
	{
		private readonly WallMultiSelectTool wallMultiSelectTool;
		private readonly ApertureSelectTool apertureSelectTool;
		private readonly ApertureCommands.RoofDormerSelectTool roofDormerSelectTool;
		private readonly ApertureCommands.RoofElementSelectTool auxiliarySelectTool;
		internal EditLevelTool wallEditTool;
		internal DrawWallsTool selectionTool;
		private readonly RoofBevelTool roofBevelTool;
		private readonly TransformRoofDormerTool transformRoofDormerTool;
		private readonly CreateRoofCornerTool createRoofCornerTool;
		private readonly CreateRoofDormerTool createRoofDormerTool;
		private readonly ApertureTool apertureTool;
		private readonly TransformApertureTool transformApertureTool;
		private readonly LightMultiSelectTool lightMultiSelectTool;
		private readonly TransformLightTool transformLightTool;
		private readonly TransformChainLightTool transformChainLightTool;
		private readonly LightTool lightTool;
		private readonly CreateChainLightsTool createChainLightsTool;
		private readonly EditSunTool editSunTool;
		private readonly SunOnGroundSelectTool sunOnGroundSelectTool;
		private readonly DrawHoleTool drawHoleTool;
		private readonly DrawFreeHollowTool drawFreeHollowTool;
		private readonly CenterApertureTool centerApertureTool;
		private readonly ApertureDimensionTool apertureDimensionTool;
		private readonly CenterLightsTool centerLightsTool;
		/// <summary>
		/// Environment.TickCount taken at the last tool change, in milliseconds. OnOrthoModeChanged
		/// compares it with the current tick.
		/// </summary>
		private int toolChangeTickCount;
		public PlanToolManager(PritezaView view)
			: base(view)
		{
			wallMultiSelectTool = new WallMultiSelectTool(this);
			apertureSelectTool = new ApertureSelectTool(this);
			wallEditTool = new EditLevelTool(this);
			selectionTool = new DrawWallsTool(this);
			roofBevelTool = new RoofBevelTool(this);
			createRoofCornerTool = new CreateRoofCornerTool(this);
			createRoofDormerTool = new CreateRoofDormerTool(this);
			roofDormerSelectTool = new ApertureCommands.RoofDormerSelectTool(this);
			transformRoofDormerTool = new TransformRoofDormerTool(this);
			apertureTool = new ApertureTool(this);
			auxiliarySelectTool = new ApertureCommands.RoofElementSelectTool(this);
			transformApertureTool = new TransformApertureTool(this);
			lightMultiSelectTool = new LightMultiSelectTool(this);
			transformLightTool = new TransformLightTool(this);
			transformChainLightTool = new TransformChainLightTool(this);
			lightTool = new LightTool(this);
			createChainLightsTool = new CreateChainLightsTool(this);
			centerLightsTool = new CenterLightsTool(this);
			editSunTool = new EditSunTool(this);
			sunOnGroundSelectTool = new SunOnGroundSelectTool(this);
			drawHoleTool = new DrawHoleTool(this);
			drawFreeHollowTool = new DrawFreeHollowTool(this);
			centerApertureTool = new CenterApertureTool(this);
			apertureDimensionTool = new ApertureDimensionTool(this);
			// The event is static, so it keeps a reference to this manager until Dispose removes
			// the handler.
			ApertureCommands.LevelEditCommand.ChangeOrthoModeEvent += OnOrthoModeChanged;
		}
		public override void Dispose()
		{
			base.Dispose();
			ApertureCommands.LevelEditCommand.ChangeOrthoModeEvent -= OnOrthoModeChanged;
			wallMultiSelectTool.Dispose();
			apertureSelectTool.Dispose();
			wallEditTool.Dispose();
			selectionTool.Dispose();
			roofBevelTool.Dispose();
			createRoofCornerTool.Dispose();
			createRoofDormerTool.Dispose();
			roofDormerSelectTool.Dispose();
			apertureTool.Dispose();
			auxiliarySelectTool.Dispose();
			transformApertureTool.Dispose();
			lightMultiSelectTool.Dispose();
			transformLightTool.Dispose();
			transformChainLightTool.Dispose();
			lightTool.Dispose();
			createChainLightsTool.Dispose();
			editSunTool.Dispose();
			sunOnGroundSelectTool.Dispose();
			centerLightsTool.Dispose();
		}
		/// <summary>
		/// Walls and WallDimensions share the wall multi-select tool. Modes not listed here fall
		/// back to the base tool.
		/// </summary>
		protected override Tool GetSelectTool()
		{
			switch (Get.UIManager.WorkMode)
			{
			case WorkModes.Walls:
			case WorkModes.WallDimensions:
				return wallMultiSelectTool;
			case WorkModes.Apertures:
				return apertureSelectTool;
			case WorkModes.Roof:
				return auxiliarySelectTool;
			case WorkModes.RoofDormers:
				return roofDormerSelectTool;
			case WorkModes.Lights:
				return lightMultiSelectTool;
			case WorkModes.Sunlight:
				return sunOnGroundSelectTool;
			default:
				return base.GetSelectTool();
			}
		}
		/// <summary>
		/// WallDimensions and Roof have no case here, so those modes get the base edit tool.
		/// </summary>
		protected override Tool GetEditTool()
		{
			switch (Get.UIManager.WorkMode)
			{
			case WorkModes.Walls:
				return wallEditTool;
			case WorkModes.Apertures:
				return transformApertureTool;
			case WorkModes.Lights:
				return transformChainLightTool;
			case WorkModes.RoofDormers:
				return transformRoofDormerTool;
			case WorkModes.Sunlight:
				return editSunTool;
			default:
				return base.GetEditTool();
			}
		}
		protected override void OnToolChange()
		{
			base.OnToolChange();
			toolChangeTickCount = System.Environment.TickCount;
		}
		/// <summary>
		/// Switches back to the DrawWalls tool when the ortho toggle comes within 500 ms after
		/// leaving selectionTool in the current view. Example: a tool change at tick 10000 and a
		/// toggle at 10400 gives 400, so the tool switches; a toggle at 10600 gives 600, so nothing
		/// changes. Int subtraction is unchecked by default, so the difference stays correct when
		/// TickCount wraps.
		/// </summary>
		private void OnOrthoModeChanged()
		{
			if (base.View.IsCurrent && base.PrevTool == selectionTool && System.Environment.TickCount - toolChangeTickCount <= 500)
			{
				Get.UIManager.SetCurrentToolType(ToolTypes.DrawWalls);
			}
		}
		/// <summary>
		/// Priority order: portal lights (Sunlight mode only), apertures, walls, then each room's
		/// murals and room objects, then roof dormers, then available roof bevels. The first shape
		/// that contains p wins, so an aperture lying over its wall is returned instead of the
		/// wall.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			Level curLevel = Get.CurLevel;
			if (curLevel == null)
			{
				return null;
			}
			if (Get.UIManager.WorkMode == WorkModes.Sunlight)
			{
				foreach (Light light in curLevel.Document.Lights)
				{
					if (light is PortalLight && light.GetShapeOnGround().Contains(p))
					{
						return light;
					}
				}
			}
			foreach (Aperture item in curLevel.Apertures)
			{
				if (item.ShapeOnGround.Contains(p))
				{
					return item;
				}
			}
			foreach (Wall wall in curLevel.Walls)
			{
				if (wall.GetShapeOnGround().Contains(p))
				{
					return wall;
				}
			}
			foreach (Room room in curLevel.Rooms)
			{
				foreach (Mural mural in room.Murals)
				{
					if (mural.GetShapeOnGround().Contains(p))
					{
						return mural;
					}
				}
				foreach (RoomObject roomObject in room.RoomObjects)
				{
					if (roomObject.GetShapeOnGround().Contains(p))
					{
						return roomObject;
					}
				}
			}
			foreach (RoofDormer roofDormer in curLevel.RoofDormers)
			{
				if (roofDormer.GetShapeOnGround().Contains(p))
				{
					return roofDormer;
				}
			}
			// Walls are scanned a second time for their bevels. Because this pass comes after the
			// wall bodies and dormers, those take priority over a bevel at the same point.
			foreach (Wall wall in curLevel.Walls)
			{
				if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().Contains(p))
				{
					return wall.RoofBevel;
				}
			}
			// Returns null when nothing is hit. Unlike the wall tool's override, this does not
			// fall back to the base implementation.
			return null;
		}
	}
}
