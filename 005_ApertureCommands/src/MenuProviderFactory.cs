/*
 * Chooses the menu provider for the current state by testing work modes on Get.UIManager in a
 * fixed order and returning the first match, falling back to DefaultMenuProvider. The order
 * matters when a state supports several modes: moving a test changes which provider wins.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands;

public static class MenuProviderFactory
{
	public static MenuProviderBase CreateMenuProvider()
	{
		if (Get.UIManager.IsCurrentlySupported(WorkModes.SANITARY_EDITING))
		{
			// Within this mode, print layout gets the export provider instead of the edit one.
			if (Get.UIManager.ViewMode != ViewModes.PRINT_LAYOUT)
			{
				return new EditMenuProvider();
			}
			return new ExportMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.REGION_EDITING))
		{
			return new DrawingMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.CORNICE_EDITING))
		{
			return new LightingMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.DIVIDER_EDITING))
		{
			return new SimpleMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.EDGE_OBJECT_EDITING))
		{
			return new ToolMenuProvider();
		}
		// The combined LIGHT_EDITING | NODE flags are tested before LIGHT_EDITING alone, so a
		// state passing this test gets ViewMenuProvider2 even if it would also pass the next one.
		if (Get.UIManager.IsCurrentlySupported(WorkModes.LIGHT_EDITING | WorkModes.NODE))
		{
			return new ViewMenuProvider2();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.LIGHT_EDITING))
		{
			return new FaceMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.CUSTOM_OBJECT_EDITING))
		{
			return new EditMenuProvider2();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.CUSTOM_OBJECT_GROUP_EDITING))
		{
			return new MuralMenuProvider();
		}
		// Six work modes share the region provider; supporting any one of them is enough.
		if (Get.UIManager.IsCurrentlySupported(WorkModes.EXTERIOR_EDITING) || Get.UIManager.IsCurrentlySupported(WorkModes.RAIL_EDITING) || Get.UIManager.IsCurrentlySupported(WorkModes.RAIL_NODE_EDITING) || Get.UIManager.IsCurrentlySupported(WorkModes.CORNER_EDITING) || Get.UIManager.IsCurrentlySupported(WorkModes.BALUSTER_EDITING) || Get.UIManager.IsCurrentlySupported(WorkModes.TOOL_EDITING))
		{
			return new RegionMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.DECORATION_EDITING))
		{
			return new ObjectMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.DRAW_2D))
		{
			return new EdgeMenuProvider();
		}
		if (Get.UIManager.IsCurrentlySupported(WorkModes.PRIMITIVES_3D_EDITING))
		{
			return new ViewMenuProvider();
		}
		// Reached only when none of the tested modes is supported.
		return new DefaultMenuProvider();
	}
}
