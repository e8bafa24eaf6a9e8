using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Framework.Document;

namespace Priteza.MiroTo.SelectionBasket
{
	public class SelectionBasketEventProcessor
	{
		public void OnSelectTile(Tile tile)
		{
			if (tile == null)
				return;

			// The mode is read once before any switch, so the sensor and generic branches compare
			// against the mode the user was in, not one set here.
			var workMode = Get.UIManager.WorkMode;

			// Parquet always forces parquet mode; sensor tiles need the no-wall mode; any other
			// tile moves to the architect view unless the current mode already places tiles.
			if (tile is Parquet)
			{
				Get.UIManager.SwitchWorkMode(WorkModes.Parquet);
			}
			else if (tile.TileType is { TyleTypeID: (uint)TileTypeServer.TTYPE_SENSOR })
			{
				if (workMode != WorkModes.NoWallTileMode)
					Get.UIManager.SwitchWorkMode(WorkModes.NoWallTileMode);
			}
			else if (workMode != WorkModes.Drawing3DMode && workMode != WorkModes.NoWallTileMode &&
					 workMode != WorkModes.SanitariesMode && workMode != WorkModes.Flexible360Mode)
			{
				Get.UIManager.SwitchWorkMode(WorkModes.Architect3D);
			}

			// Selection happens after the mode switch so the tile is registered for the mode just
			// entered.
			Get.TileSelector.SelectTileInCurrentMorkMode(tile);

			TilingSchema tilingSchema = LoadTilingSchemaData(tile);
			if (tilingSchema != null)
			{
				// A schema holding only this tile gets the selected tile's values copied in and
				// its materials invalidated so they rebuild from them.
				if (tilingSchema.Tiles.Count == 1 && tilingSchema.Tiles[0].TileID == tile.TileID)
				{
					tilingSchema.Tiles[0].SetTileValue(tile);
					tilingSchema.InvalidateMaterials();
				}
				Get.TileSelector.CurrentTilingSchema = tilingSchema;
			}

			// A drag-and-drop tool handles the tile itself, so the active tool is left as it is.
			if (!IsCurrentToolDragAndDropOne())
			{
				// This reads the mode after any switch above; modes not listed keep their current
				// tool.
				switch (Get.UIManager.WorkMode)
				{
					case WorkModes.SanitariesMode:
					case WorkModes.NoWallTileMode:
					case WorkModes.XRayMode:
					case WorkModes.XRayMode2:
						Get.UIManager.TilePlaceMode = TilePlaceModes.Follow;
						Get.UIManager.SetCurrentToolType(ToolTypes.Tile);
						break;
					case WorkModes.Parquet:
						Get.UIManager.SetCurrentToolType(ToolTypes.Tile);
						break;
					case WorkModes.Drawing3DMode:
						Get.UIManager.SetCurrentToolType(ToolTypes.DrawWall3D);
						break;
				}
			}

			// Parquet is never added to the quick series history.
			if (!(tile is Parquet))
			{
				// save last tile selected to history
				TileQuickSeriesHistoryManager.Instance.AddToQuickHistory(tile.Series);
			}
		}

		/// <summary>
		/// True only when a tool is active and it does its own drag-and-drop processing.
		/// </summary>
		private static bool IsCurrentToolDragAndDropOne()
		{
			var currentlySelectedTool = UIManager.GetActiveTool();

			return currentlySelectedTool != null && currentlySelectedTool.CustomDragDropProcessing;
		}

		/// <summary>
		/// Returns null when the operation yields no schema or something other than a TilingSchema.
		/// </summary>
		private static TilingSchema LoadTilingSchemaData(Tile tile)
		{
			return Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", tile) as TilingSchema;
		}

		public void OnDragTile(Tile tile)
		{
		}

		public void OnSelectMaterial(RegionMaterial material)
		{
			if (material == null)
				return;

			Get.CurrentTexture = material;
			Get.UIManager.WorkMode = WorkModes.XRayMode2;
			Get.UIManager.SetCurrentToolType(ToolTypes.DrawRoomRegion3D);
		}

		public void OnSelectSanitary(RoomObject obj)
		{
			using (new WaitCursor())
			{
				Get.UIManager.SetCurrentToolType(ToolTypes.UniversalTool);
				Get.SaniSelector.CurrentRoomObject = obj;

#if OTHER_VERSION // another version's brand databases: no sanitary object of this version is of either type (the
				// commit's objects are Drametro, Sani or IDM ones), so nothing reaches these lines
				// Only these two database types in sanitaries mode go on to replacement or direct
				// placement; every other case ends with the rotation tool.
				if (obj.SanitaryObject != null 
					&& (obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Duravit || obj.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Kohler)
					&& Get.UIManager.WorkMode == WorkModes.SanitariesMode)
				{
					var room = Get.CurRoom;
					// When replacement is possible, the chosen object replaces the existing one
					// and the default tool returns, so no rotation step follows.
					if (ReplaceSanitaryCommand.CanReplace(Get.CurRoom, Get.SaniSelector.CurrentRoomObject))
					{
						new ReplaceSanitaryCommand(Get.SaniSelector.CurrentRoomObject).Invoke();
						Get.UIManager.SetDefaultToolType();
						return;
					}
					
					if (room != null)
					{
						// The count before the reload shows whether the reload command added an
						// object to the room.
						int count = room.RoomObjects.Count;

						new SimulateReloadWithInvalidationCommand(obj).Invoke();

						IDMObject idmObject = obj.SanitaryObject.GetIDMObjectData()?.IDMObject;
						bool hasEdgeEquip = idmObject != null && (idmObject.HasEquipment(IDMEquipmentTypes.EDGE) || idmObject.HasEquipment(IDMEquipmentTypes.Coupling));

						// An added object or edge or coupling equipment ends the selection with
						// the default tool instead of rotation.
						if (room.RoomObjects.Count > count || hasEdgeEquip)
						{
							Get.UIManager.SetDefaultToolType();
							return;
						}
					}
				}

#endif
				Get.UIManager.SetCurrentToolType(ToolTypes.PlaceableObjectRotation);
			}
		}
		/// <summary>
		/// The sanitary is wrapped in a new room object and handled like any other room object.
		/// </summary>
		public void OnSelectSanitary(ISanitary sanitary)
		{
			RoomObject obj = new RoomObject(sanitary);
			OnSelectSanitary(obj);
		}

		public void OnSelectGroup(GroupObject obj)
		{
			using (new WaitCursor())
			{
				Get.GroupObjectSelector.Current = obj;
				Get.UIManager.SetCurrentToolType(ToolTypes.PlaceGroup3D);
			}
		}

		public void ResetCurrentTool()
		{
			Get.UIManager.SetCurrentToolType(ToolTypes.Unknown);
		}

		public void OnSelectEdge(EdgeDatabaseObject edgeDbObject, bool enableTool = true)
		{
			if (edgeDbObject == null)
			{
				return;
			}

			EdgeDatabaseManager manager = CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.UserEdges] as EdgeDatabaseManager;
			// Edges the user-edge manager cannot resolve to full info are ignored, and the work
			// mode stays unchanged.
			if (!(manager?.GetEdgeObjectWithFullInfo(edgeDbObject) is EdgeDatabaseObject edgeWithFullInfo))
				return;

			EdgeObject edge = edgeWithFullInfo.EdgeObject;
			var lastModeWith2DShareRegions = Get.UIManager.WorkMode;
			Get.UIManager.SwitchWorkMode(WorkModes.RoomEdit2DEditor);
			ApertureCommands.EdgeCommander2.LastSelectedEdgeObjectFromDB = edge;

			// With the tool disabled, only the edge tab page is refreshed for the chosen edge.
			if (!enableTool)
			{
				Get.OperationManager.Execute("void RegionEditor::RefresEdgeTabPage(EdgeObject)", edge);
			}
			else
			{
				Get.UIManager.SetCurrentToolType(ToolTypes.Edges);
			}
		}
	}
}
