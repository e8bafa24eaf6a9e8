/*
 * Holds the 2D drawing-layer configurations for the level, room-floor, ceiling, face and tile
 * views as lazily created static DrawingLayers instances. Each is filled with its default layer
 * types on first read unless a value was set before. GetActiveDrawingLayers picks one of these for
 * a work-mode category and view mode and returns the stored instance itself, so changes made
 * through the result change the shared configuration. IsAvailableModeForSanitaryAccessibilityArea
 * decides from the current work mode and output state whether the sanitary accessibility area can
 * be offered; View3DDrawingConfiguration reads it when listing available 3D layers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;

namespace Priteza.Framework.Settings
{
	/// <summary>
	/// Konfiguration der allgemeinen Anzeige-Einstellungen (auf allen Output-Seiten gleich)
	/// </summary>
	public static class ViewDrawingConfiguration
	{
		#region Properties

		private static DrawingLayers levelDrawingLayers;
		public static DrawingLayers LevelDrawingLayers
		{
			get
			{
				// Created on first read; setting the property to null makes the next read rebuild
				// the defaults.
				if (levelDrawingLayers == null)
					levelDrawingLayers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.RulerRegions, DrawingLayersTypes.RegionsInnerSplit, DrawingLayersTypes.RegionsOutline, DrawingLayersTypes.TileGrid, DrawingLayersTypes.FalllinieRegions, DrawingLayersTypes.RegionAnglesAndNames, DrawingLayersTypes.SanitaryElectricalPlan, DrawingLayersTypes.SanitaryElectricalPlanFormattedText, DrawingLayersTypes.SanitaryElectricalPlanUnformattedText, DrawingLayersTypes.SanitaryElectricalPlanCalloutline });

				return levelDrawingLayers;
			}
			set
			{
				levelDrawingLayers = value;
			}
		}

		private static DrawingLayers roomFloorDrawingLayers;
		public static DrawingLayers RoomFloorDrawingLayers
		{
			get
			{
				if (roomFloorDrawingLayers == null)
					roomFloorDrawingLayers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.RulerRegions, DrawingLayersTypes.RegionsInnerSplit, DrawingLayersTypes.RegionsOutline, DrawingLayersTypes.TileGrid, DrawingLayersTypes.FalllinieRegions, DrawingLayersTypes.RegionAnglesAndNames, DrawingLayersTypes.SanitaryElectricalPlan, DrawingLayersTypes.SanitaryElectricalPlanFormattedText, DrawingLayersTypes.SanitaryElectricalPlanUnformattedText, DrawingLayersTypes.SanitaryElectricalPlanCalloutline });

				return roomFloorDrawingLayers;
			}
			set
			{
				roomFloorDrawingLayers = value;
			}
		}

		private static DrawingLayers levelCeilingDrawingLayers;
		public static DrawingLayers LevelCeilingDrawingLayers
		{
			get
			{
				// The ceiling default lacks RegionsInnerSplit and
				// SanitaryElectricalPlanCalloutline, which the level and room-floor defaults
				// contain.
				if (levelCeilingDrawingLayers == null)
					levelCeilingDrawingLayers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.RulerRegions, DrawingLayersTypes.RegionsOutline, DrawingLayersTypes.TileGrid, DrawingLayersTypes.FalllinieRegions, DrawingLayersTypes.RegionAnglesAndNames, DrawingLayersTypes.SanitaryElectricalPlan, DrawingLayersTypes.SanitaryElectricalPlanFormattedText, DrawingLayersTypes.SanitaryElectricalPlanUnformattedText });

				return levelCeilingDrawingLayers;
			}
			set
			{
				levelCeilingDrawingLayers = value;
			}
		}

		private static DrawingLayers levelFaceDrawingLayers;
		public static DrawingLayers LevelFaceDrawingLayers
		{
			get
			{
				// The face default differs from the level default only by lacking
				// SanitaryElectricalPlanCalloutline.
				if (levelFaceDrawingLayers == null)
					levelFaceDrawingLayers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.RulerRegions, DrawingLayersTypes.RegionsInnerSplit, DrawingLayersTypes.RegionsOutline, DrawingLayersTypes.TileGrid, DrawingLayersTypes.FalllinieRegions, DrawingLayersTypes.RegionAnglesAndNames, DrawingLayersTypes.SanitaryElectricalPlan, DrawingLayersTypes.SanitaryElectricalPlanFormattedText, DrawingLayersTypes.SanitaryElectricalPlanUnformattedText });

				return levelFaceDrawingLayers;
			}
			set
			{
				levelFaceDrawingLayers = value;
			}
		}

		private static DrawingLayers tileDrawingLayers = null;
		public static DrawingLayers TileDrawingLayers
		{
			get
			{
				// The null-coalescing assignment builds the defaults once, so the customer check
				// in CreateDefaultTileLayers runs only on that first read or after a null was
				// assigned.
				return tileDrawingLayers ?? (tileDrawingLayers = CreateDefaultTileLayers());
			}
			set
			{
				tileDrawingLayers = value;
			}
		}

		private static DrawingLayers CreateDefaultTileLayers()
		{
			// The tile default has no RegionAnglesAndNames and no SanitaryElectricalPlan. Exactly
			// one of TileFillEqualPatterns or BoundaryTilesRegionsShowGap is added below,
			// depending on the current customer.
			DrawingLayers defaultLayers = new DrawingLayers(new HashSet<DrawingLayersTypes> { DrawingLayersTypes.RulerRegions, DrawingLayersTypes.RegionsOutline, DrawingLayersTypes.TileGrid, DrawingLayersTypes.FalllinieRegions, DrawingLayersTypes.RegionsInnerSplit, DrawingLayersTypes.SanitaryElectricalPlanFormattedText, DrawingLayersTypes.SanitaryElectricalPlanUnformattedText });
			// Assumes PritezaSettings and CurrentUserSettings are not null at the first read of
			// TileDrawingLayers.
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
				defaultLayers.Types.Add(DrawingLayersTypes.TileFillEqualPatterns);
			else
				defaultLayers.Types.Add(DrawingLayersTypes.BoundaryTilesRegionsShowGap);
			return defaultLayers;
		}

		/// <summary>
		/// Starts as an empty set rather than null, so readers can iterate it before anything is
		/// assigned.
		/// </summary>
		private static HashSet<DrawingLayersTypes> outputActiveDrawingLayerTypes = new HashSet<DrawingLayersTypes>();
		public static HashSet<DrawingLayersTypes> OutputActiveDrawingLayerTypes
		{
			get
			{
				return outputActiveDrawingLayerTypes;
			}
			set
			{
				outputActiveDrawingLayerTypes = value;
			}
		}
		#endregion

		public static Action<DrawingLayersTypes, bool> OutputDrawingLayerTypesChanged;

		/// <summary>
		/// Gibt die zur OutputPage aktiven DrawingLayers zurück.
		/// </summary>
		public static DrawingLayers GetActiveDrawingLayers(WorkModeCategory workModeCategory, ViewModes viewMode)
		{
			if (workModeCategory == WorkModeCategory.Level || workModeCategory == WorkModeCategory.Room)
			{
				if (viewMode == ViewModes.Floor)
				{
					// Only the floor view tells room from level. Room with Floor gives
					// RoomFloorDrawingLayers, and Level with Floor gives LevelDrawingLayers.
					if (workModeCategory == WorkModeCategory.Room)
						return RoomFloorDrawingLayers;
					return LevelDrawingLayers;
				}
				else
				{
					if (viewMode == ViewModes.Ceiling)
						return LevelCeilingDrawingLayers;
					else if (viewMode == ViewModes.SideElevation)
						return LevelFaceDrawingLayers;
					else if (viewMode == ViewModes.Wall)
						return LevelFaceDrawingLayers;
					else if (viewMode == ViewModes.Technical)
					{
						// The technical view is crossed over: Level uses the room-floor layers and
						// Room uses the face layers.
						if (workModeCategory == WorkModeCategory.Level)
							return RoomFloorDrawingLayers;
						else
							return LevelFaceDrawingLayers;
					}
					else if (viewMode == ViewModes.Mural)
						return LevelFaceDrawingLayers;
				}
				// View modes not matched above, in the level or room category, fall back to the
				// level layers.
				return LevelDrawingLayers;
			}
			else if (workModeCategory == WorkModeCategory.Tile)
			{
				// Tile ignores viewMode entirely.
				return TileDrawingLayers;
			}
			// Any other category gets DrawingLayers.Empty instead of null.
			return DrawingLayers.Empty;
		}

		/// <summary>
		/// Gibt an, ob im aktuellen Modus der Sanitär-Bewegungsbereich angezeigt werden kann.
		/// </summary>
		/// <returns><c>true</c>, wenn der Sanitär-Bewegungsbereich angezeigt werden kann, ansonsten <c>false</c>.</returns>
		public static bool IsAvailableModeForSanitaryAccessibilityArea
		{
			get
			{
				// These two work modes qualify whatever the output state.
				if (Get.UIManager.WorkMode == WorkModes.SaniFast || Get.UIManager.WorkMode == WorkModes.RoomObject)
				{
					return true;
				}
				else if (PritezaView.OutputMode && DraftElementManager.GetAssociatedMode().WorkModeCategory == (int)WorkModeCategory.Ceiling)
				{
					// Reached in output mode when the associated mode's WorkModeCategory equals
					// Ceiling compared as an int. Because && stops early, GetAssociatedMode is
					// called only while OutputMode is true.
					return true;
				}
				return false;
			}
		}
	}
}
