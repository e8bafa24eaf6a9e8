/*
 * Keeps the switched-on 3D drawing layers as two flag combinations, one shared by the level and
 * room work-mode categories and one for tile. Queries are answered against whichever applies to
 * the current category read from Get.UIManager. SetActiveDrawingLayer3D changes those flags and
 * raises SettingChanged only when the stored flags actually change. GetActiveDrawingLayers3DTypes
 * and GetSanitaryTransparency fall back to fixed values when EnabledLayers reports that the
 * current mode has no layer control.
 */
using System;
using Priteza.Framework.UI;

namespace Priteza.Framework.Settings
{
	public static class View3DDrawingConfiguration
	{
		/// <summary>
		/// Level and room work modes both read and write this one field, so a change made in either
		/// shows in the other.
		/// </summary>
		private static DrawingLayer3DTypes levelDrawing3DLayers = DrawingLayer3DTypes.TileTexture | DrawingLayer3DTypes.Sanitary;
		private static DrawingLayer3DTypes tileDrawing3DLayers = DrawingLayer3DTypes.TileTexture | DrawingLayer3DTypes.Sanitary;

		public static Action<DrawingLayer3DTypes, bool> SettingChanged;

		public static void InvokeSettingChanged(DrawingLayer3DTypes types, bool enabled)
		{
			// Copied to a local so the null check and the call see the same delegate even if the
			// field is reassigned in between.
			Action<DrawingLayer3DTypes, bool> settingChanged = SettingChanged;
			if (settingChanged != null)
			{
				settingChanged(types, enabled);
			}
		}

		public static DrawingLayer3DTypes GetAvailableDrawing3DLayers()
		{
			switch (Get.UIManager.GetCurrentWorkModeCategory())
			{
				case WorkModeCategory.Level:
				case WorkModeCategory.Room:
				{
					DrawingLayer3DTypes drawingLayer3DTypes = DrawingLayer3DTypes.RegionsOutline | DrawingLayer3DTypes.TileGrid | DrawingLayer3DTypes.TechnicalRegion;
					drawingLayer3DTypes |= DrawingLayer3DTypes.Sanitary;
					// The null-conditional chain gives null when the settings or user settings are
					// missing, which is treated like developer mode being off.
					bool? developersMode = Get.PritezaSettings?.CurrentUserSettings?.DevelopersMode;
					if (developersMode.HasValue && developersMode.Value)
					{
						drawingLayer3DTypes |= DrawingLayer3DTypes.Wireframe | DrawingLayer3DTypes.Normals | DrawingLayer3DTypes.UndoDoubleside;
					}
					if (ViewDrawingConfiguration.IsAvailableModeForSanitaryAccessibilityArea)
					{
						return drawingLayer3DTypes | DrawingLayer3DTypes.SanitaryAccessibilityArea;
					}
					return drawingLayer3DTypes;
				}
				case WorkModeCategory.Tile:
					// Tile mode offers a fixed combination that ignores developer mode;
					// TileTexture and Sanitary are not in it.
					return DrawingLayer3DTypes.Wireframe | DrawingLayer3DTypes.Normals | DrawingLayer3DTypes.UndoDoubleside | DrawingLayer3DTypes.TileGrid | DrawingLayer3DTypes.RulerRegions | DrawingLayer3DTypes.RegionsInnerSplit | DrawingLayer3DTypes.RegionsOutline;
				default:
					return DrawingLayer3DTypes.None;
			}
		}

		public static DrawingLayer3DTypes LevelDrawing3DLayers
		{
			get
			{
				return levelDrawing3DLayers;
			}
			set
			{
				levelDrawing3DLayers = value;
			}
		}

		public static DrawingLayer3DTypes TileDrawing3DLayers
		{
			get
			{
				return tileDrawing3DLayers;
			}
			set
			{
				tileDrawing3DLayers = value;
			}
		}

		public static float SanitaryTransparencyInRoomMode = 1.0f;
		public static float SanitaryTransparencyInTileMode = 1.0f;

		public static void SetActiveDrawingLayer3D(DrawingLayer3DTypes type, bool active)
		{
			WorkModeCategory currentWorkModeCategory = Get.UIManager.GetCurrentWorkModeCategory();
			if (active)
			{
				switch (currentWorkModeCategory)
				{
					case WorkModeCategory.Level:
					case WorkModeCategory.Room:
						// A multi-flag type counts as already set only when all its bits are
						// present. For example, with A set and type A|B, B gets added and the
						// event fires.
						if ((levelDrawing3DLayers & type) == type)
						{
							return;
						}
						levelDrawing3DLayers |= type;
						break;
					case WorkModeCategory.Tile:
						if ((tileDrawing3DLayers & type) == type)
						{
							return;
						}
						tileDrawing3DLayers |= type;
						break;
					default:
						return;
				}
			}
			else switch (currentWorkModeCategory)
			{
				case WorkModeCategory.Level:
				case WorkModeCategory.Room:
					// Clearing is skipped unless every bit of type is set. With only A set,
					// clearing A|B leaves A in place and raises no event.
					if ((levelDrawing3DLayers & type) != type)
					{
						return;
					}
					levelDrawing3DLayers &= ~type;
					break;
				case WorkModeCategory.Tile:
					if ((tileDrawing3DLayers & type) != type)
					{
						return;
					}
					tileDrawing3DLayers &= ~type;
					break;
				default:
					return;
			}

			// Reached only after the stored flags changed; every early return above skips the
			// notification.
			InvokeSettingChanged(type, active);
		}

		public static DrawingLayer3DTypes GetActiveDrawingLayers3DTypes()
		{
			// Outside supported modes the fixed combination of TileTexture and Sanitary is
			// reported instead of the stored flags.
			if (!EnabledLayers())
				return DrawingLayer3DTypes.TileTexture | DrawingLayer3DTypes.Sanitary;

			switch (Get.UIManager.GetCurrentWorkModeCategory())
			{
				case WorkModeCategory.Level:
				case WorkModeCategory.Room:
					return levelDrawing3DLayers;
				case WorkModeCategory.Tile:
					return tileDrawing3DLayers;
				default:
					return DrawingLayer3DTypes.TileTexture | DrawingLayer3DTypes.Sanitary;
			}
		}

		public static bool IsEnabled(DrawingLayer3DTypes type)
		{
			switch (Get.UIManager.GetCurrentWorkModeCategory())
			{
				case WorkModeCategory.Level:
				case WorkModeCategory.Room:
					// With type None the mask is zero, so this returns true in every supported
					// category.
					return (levelDrawing3DLayers & type) == type;
				case WorkModeCategory.Tile:
					return (tileDrawing3DLayers & type) == type;
				default:
					return false;
			}
		}

		public static bool EnabledLayers()
		{
			// The WorkModes check comes first, so none and Light give false whatever their
			// category.
			if (Get.UIManager.WorkMode == WorkModes.none || Get.UIManager.WorkMode == WorkModes.Light)
				return false;

			WorkModeCategory currentWorkModeCategory = Get.UIManager.GetCurrentWorkModeCategory();
			if (currentWorkModeCategory == WorkModeCategory.Level)
				return true;
			else if (currentWorkModeCategory == WorkModeCategory.Room)
				return true;
			else if (currentWorkModeCategory == WorkModeCategory.Tile)
				return true;
			else
				return false;
		}

		public static float GetSanitaryTransparency()
		{
			if (!EnabledLayers())
				return 1.0f;

			var currentWorkModeCategory = Get.UIManager.GetCurrentWorkModeCategory();

			if (currentWorkModeCategory == WorkModeCategory.Level || currentWorkModeCategory == WorkModeCategory.Room)
			{
				// Returns 0 while the Sanitary flag is off in the current mode's flags; otherwise
				// returns the per-mode value, which starts at 1.0.
				if ((levelDrawing3DLayers & DrawingLayer3DTypes.Sanitary) != DrawingLayer3DTypes.Sanitary)
					return 0;
				return SanitaryTransparencyInRoomMode;
			}
			else if (currentWorkModeCategory == WorkModeCategory.Tile)
			{
				if ((tileDrawing3DLayers & DrawingLayer3DTypes.Sanitary) != DrawingLayer3DTypes.Sanitary)
					return 0;
				return SanitaryTransparencyInTileMode;
			}
			else
				return 1.0f;
		}
	}
}
