/*
 * Holds one shared instance of user-facing settings. Some values live in its own fields; the rest
 * are forwarded to the static view, 3D and output dimension configuration classes. The layer-set
 * properties translate between the stored DrawingLayers sets and the form the settings side sees.
 * RulerRegions is stripped from the level, room and face sets. Some layer types are inverted by
 * toggling their presence, so getter and setter undo each other for those types. Each set handed
 * out or stored is a fresh copy made by CopyHashSet or HandleInvertedType, so callers never hold
 * the live configuration set.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Output;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;

namespace Priteza.Framework.Settings
{
	public class CommonProperties
	{
		/// <summary>
		/// Created on the first read of Instance; the private constructor keeps other code from
		/// making further instances.
		/// </summary>
		private static CommonProperties _instance;
		private DimensionDrawingMode _dimensionDrawingMode = DimensionDrawingMode.MetalBuilding;
		private bool _showDimensionExtensionLines = true;
		private bool enableDistanceBetweenWallRegions = true;
		/// <summary>
		/// Starts at 1200 and is passed through unchanged by the property; writes get no range
		/// check.
		/// </summary>
		private double sanitaryAccessibilityAreaSize = 1200;

		private CommonProperties() { }

		public static CommonProperties Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CommonProperties();
				}
				return _instance;
			}
		}
		[SettingsType(PriteZaSettingsType.Settings)]
		public DimensionDrawingMode DimensionDrawingMode
		{
			get
			{
				return _dimensionDrawingMode;
			}
			set
			{
				_dimensionDrawingMode = value;
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public bool ShowDimensionExtensionLines
		{
			get
			{
				return _showDimensionExtensionLines;
			}
			set
			{
				_showDimensionExtensionLines = value;
			}
		}
		[SettingsType(PriteZaSettingsType.NotUsed)]
		public bool ShowLabelBorder
		{
			// Reads always give false and writes are discarded, so this setting cannot be switched
			// on through this class.
			get { return false; }
			set { }
		}

		[SettingsType(PriteZaSettingsType.Internal)]
		public bool EnableDistanceBetweenWallRegions
		{
			get
			{
				return enableDistanceBetweenWallRegions;
			}
			set
			{
				enableDistanceBetweenWallRegions = value;
			}
		}

		#region LevelMode

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public HashSet<DrawingLayersTypes> LevelActiveDrawingLayerTypes
		{
			get
			{
				// Copied first because the Remove below would otherwise change the live level
				// configuration.
				var layerTypesToChange = CopyHashSet(ViewDrawingConfiguration.LevelDrawingLayers.Types);
				layerTypesToChange.Remove(DrawingLayersTypes.RulerRegions);
				// FalllinieRegions and TileGrid are toggled. With the default level set, which
				// contains both, the returned set lacks them; a stored set without TileGrid makes
				// TileGrid appear here.
				layerTypesToChange = HandleInvertedTypes(layerTypesToChange);
				return layerTypesToChange;
			}
			set
			{
				// HandleInvertedTypes returns a new set, so the following Remove changes that copy
				// and not the caller's set. RulerRegions is never stored through this path, even
				// though the default level set contains it.
				value = HandleInvertedTypes(value);
				value.Remove(DrawingLayersTypes.RulerRegions);
				ViewDrawingConfiguration.LevelDrawingLayers.Types = value;
				// Writing the level set also replaces the face, ceiling and room-floor sets with
				// separate copies of it. A write here therefore overwrites values set earlier
				// through RoomFloorDrawingLayers, LevelCeilingDrawingLayers or
				// LevelFaceDrawingLayers. The separate copies keep later edits to one from showing
				// in the others.
				ViewDrawingConfiguration.LevelFaceDrawingLayers.Types = CopyHashSet(ViewDrawingConfiguration.LevelDrawingLayers.Types);
				ViewDrawingConfiguration.LevelCeilingDrawingLayers.Types = CopyHashSet(ViewDrawingConfiguration.LevelDrawingLayers.Types);
				ViewDrawingConfiguration.RoomFloorDrawingLayers.Types = CopyHashSet(ViewDrawingConfiguration.LevelDrawingLayers.Types);
			}
		}

		#endregion

		#region RoomModeFloor

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public HashSet<DrawingLayersTypes> RoomFloorDrawingLayers
		{
			get
			{
				var layerTypesToChange = CopyHashSet(ViewDrawingConfiguration.RoomFloorDrawingLayers.Types);
				layerTypesToChange.Remove(DrawingLayersTypes.RulerRegions);
				layerTypesToChange = HandleInvertedTypes(layerTypesToChange);
				return layerTypesToChange;
			}
			set
			{
				value = HandleInvertedTypes(value);
				value.Remove(DrawingLayersTypes.RulerRegions);
				ViewDrawingConfiguration.RoomFloorDrawingLayers.Types = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public bool EnabledRoomTechnicalLayer
		{
			get
			{
				// Reads and writes the electrical-plan flag of the room-floor layers; this class
				// stores nothing for it.
				return ViewDrawingConfiguration.RoomFloorDrawingLayers.EnabledElectricalPlan;
			}
			set
			{
				ViewDrawingConfiguration.RoomFloorDrawingLayers.EnabledElectricalPlan = value;
			}
		}

		#endregion

		#region LevelModeCeiling

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public HashSet<DrawingLayersTypes> LevelCeilingDrawingLayers
		{
			get
			{
				var layerTypesToChange = CopyHashSet(ViewDrawingConfiguration.LevelCeilingDrawingLayers.Types);
				layerTypesToChange.Remove(DrawingLayersTypes.RulerRegions);
				layerTypesToChange = HandleInvertedTypes(layerTypesToChange);
				return layerTypesToChange;
			}
			set
			{
				value = HandleInvertedTypes(value);
				value.Remove(DrawingLayersTypes.RulerRegions);
				ViewDrawingConfiguration.LevelCeilingDrawingLayers.Types = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public bool EnabledCeilingTechnicalLayer
		{
			get
			{
				return ViewDrawingConfiguration.LevelCeilingDrawingLayers.EnabledElectricalPlan;
			}
			set
			{
				ViewDrawingConfiguration.LevelCeilingDrawingLayers.EnabledElectricalPlan = value;
			}
		}

		#endregion

		#region LevelModeFace

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public HashSet<DrawingLayersTypes> LevelFaceDrawingLayers
		{
			get
			{
				var layerTypesToChange = CopyHashSet(ViewDrawingConfiguration.LevelFaceDrawingLayers.Types);
				layerTypesToChange.Remove(DrawingLayersTypes.RulerRegions);
				layerTypesToChange = HandleInvertedTypes(layerTypesToChange);
				return layerTypesToChange;
			}
			set
			{
				value = HandleInvertedTypes(value);
				value.Remove(DrawingLayersTypes.RulerRegions);
				ViewDrawingConfiguration.LevelFaceDrawingLayers.Types = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public bool EnabledTechnicalLayerOnFace
		{
			get
			{
				return ViewDrawingConfiguration.LevelFaceDrawingLayers.EnabledElectricalPlan;
			}
			set
			{
				ViewDrawingConfiguration.LevelFaceDrawingLayers.EnabledElectricalPlan = value;
			}
		}

		#endregion

		#region TileMode

		/// <summary>
		/// Applies HandleInvertedType for FalllinieRegions, then for TileGrid. Toggling is its own
		/// inverse, so running it once in a getter and once in the matching setter restores the
		/// stored set.
		/// </summary>
		private HashSet<DrawingLayersTypes> HandleInvertedTypes(HashSet<DrawingLayersTypes> layer)
		{
			layer = HandleInvertedType(layer, DrawingLayersTypes.FalllinieRegions);
			return HandleInvertedType(layer, DrawingLayersTypes.TileGrid);
		}

		/// <summary>
		/// Returns a copy with type's presence flipped and leaves the input unchanged. Example:
		/// {TileGrid, RegionsOutline} with type TileGrid gives {RegionsOutline}, and
		/// {RegionsOutline} gives {RegionsOutline, TileGrid}.
		/// </summary>
		private HashSet<DrawingLayersTypes> HandleInvertedType(HashSet<DrawingLayersTypes> layer, DrawingLayersTypes type)
		{
			HashSet<DrawingLayersTypes> layerTypesToChange = CopyHashSet(layer);
			if (layerTypesToChange.Contains(type))
				layerTypesToChange.Remove(type);
			else
				layerTypesToChange.Add(type);
			return layerTypesToChange;
		}

		/// <summary>
		/// Builds a new set with the same members, so later Add or Remove calls on the result never
		/// reach the source set.
		/// </summary>
		private HashSet<DrawingLayersTypes> CopyHashSet(HashSet<DrawingLayersTypes> drawingLayersTypesSet)
		{
			HashSet<DrawingLayersTypes> copyOfSet = new HashSet<DrawingLayersTypes>();
			foreach (var type in drawingLayersTypesSet)
			{
				copyOfSet.Add(type);
			}
			return copyOfSet;
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public HashSet<DrawingLayersTypes> TileActiveDrawingLayerTypes
		{
			get
			{
				// Not copied here because HandleInvertedTypes copies before changing anything.
				var layerTypesToChange = ViewDrawingConfiguration.TileDrawingLayers.Types;
				layerTypesToChange = HandleInvertedTypes(layerTypesToChange);
				// Tile mode also toggles RegionsInnerSplit, which the level and room properties do
				// not. It keeps RulerRegions instead of stripping it.
				layerTypesToChange = HandleInvertedType(layerTypesToChange, DrawingLayersTypes.RegionsInnerSplit);
				return layerTypesToChange;
			}
			set
			{
				value = HandleInvertedTypes(value);
				// Applies the same three toggles as the getter, so reading back a written set
				// yields the same members.
				value = HandleInvertedType(value, DrawingLayersTypes.RegionsInnerSplit);
				ViewDrawingConfiguration.TileDrawingLayers.Types = value;
			}
		}
		[SettingsType(PriteZaSettingsType.NotUsed)]
		public DrawingLayer3DTypes TileActiveDrawingLayer3DTypes
		{
			get
			{
				// Forwards to the static 3D configuration; the value is a flag combination, so no
				// copy is needed.
				return View3DDrawingConfiguration.TileDrawing3DLayers;
			}
			set
			{
				View3DDrawingConfiguration.TileDrawing3DLayers = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public DrawingLayer3DTypes LevelActiveDrawingLayer3DTypes
		{
			get
			{
				return View3DDrawingConfiguration.LevelDrawing3DLayers;
			}
			set
			{
				View3DDrawingConfiguration.LevelDrawing3DLayers = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public float SanitaryTransparencyInRoomMode
		{
			get
			{
				return View3DDrawingConfiguration.SanitaryTransparencyInRoomMode;
			}
			set
			{
				View3DDrawingConfiguration.SanitaryTransparencyInRoomMode = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public float SanitaryTransparencyInTileMode
		{
			get
			{
				return View3DDrawingConfiguration.SanitaryTransparencyInTileMode;
			}
			set
			{
				View3DDrawingConfiguration.SanitaryTransparencyInTileMode = value;
			}
		}
		#endregion

		#region DimensionSettings

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public GeneralDimensionTypes LevelDimensionTypes
		{
			get
			{
				// Forwarded to OutputPagesDimensionSettings; this class keeps no value of its own
				// for the dimension types.
				return OutputPagesDimensionSettings.LevelDimensionTypes;
			}
			set
			{
				OutputPagesDimensionSettings.LevelDimensionTypes = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public GeneralDimensionTypes RoomFloorDimensionTypes
		{
			get
			{
				return OutputPagesDimensionSettings.RoomFloorDimensionTypes;
			}
			set
			{
				OutputPagesDimensionSettings.RoomFloorDimensionTypes = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public GeneralDimensionTypes RoomCeilingDimensionTypes
		{
			get
			{
				return OutputPagesDimensionSettings.RoomCeilingDimensionTypes;
			}
			set
			{
				OutputPagesDimensionSettings.RoomCeilingDimensionTypes = value;
			}
		}

		[SettingsType(PriteZaSettingsType.NotUsed)]
		public GeneralDimensionTypes RoomElevationDimensionTypes
		{
			get
			{
				return OutputPagesDimensionSettings.RoomElevationDimensionTypes;
			}
			set
			{
				OutputPagesDimensionSettings.RoomElevationDimensionTypes = value;
			}
		}

		#endregion

		[SettingsType(PriteZaSettingsType.Internal)]
		public double SanitaryAccessibilityAreaSize
		{
			get
			{
				return sanitaryAccessibilityAreaSize;
			}
			set
			{
				sanitaryAccessibilityAreaSize = value;
			}
		}
	}
}
