using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Regions
{
	#region RegionTypes enum
	/// <summary>
	/// List of all possible region-variations.
	/// </summary>
	public enum RegionTypes
	{
		/// <summary>
		/// Regular tile-region.
		/// </summary>
		Standard,

		/// <summary>
		/// Special-region, used for the separation between two wall parts.
		/// </summary>
		Free,

		/// <summary>
		/// When this type was defined the region cannot be recreate. Actually the only type used is aquadom.
		/// </summary>
		NonEditable,
		Default = 3,
		Ignor = 4,
		IsolatedRegion = 5,
		NORMAL = 6,
		Nothing = 7,
		PartyWall = 8,
		Polygonal = 9,
		TextureRegion = 10,
		TiledRegion = 11,
		Undefined = 12,
	}
	#endregion RegionTypes enum

	#region RegionAllocationTypes enum
	/// <summary>
	/// Undefined is 0, so an unset allocation reads as Undefined. The rest are numbered implicitly
	/// from 1 in declaration order, and inserting a member shifts all later values.
	/// </summary>
	public enum RegionAllocationTypes
	{
		Undefined = 0,
		WashbasinArea,
		ShowerArea,
		WCArea,
		BidetArea,
		Bathtub,
		/// <summary>
		/// As implicit values, KitchenBacksplash is 6 and WorktopPart is 7, after Bathtub at 5.
		/// </summary>
		KitchenBacksplash,
		WorktopPart,
		Auto = 8,
		Background = 9,
		BehindBath = Bathtub,
		BehindMirror = 11,
		BehindShowerCabin = ShowerArea,
		BehindShowerGroup = 13,
		BehindWashbasin = WashbasinArea,
		BELOW_BY_THE_WASHBASIN = 15,
		Ceiling = 16,
		ContainedInWall = 17,
		Frontal = 18,
		Generic = 19,
		KitchenBISRegion = 20,
		Niche = 21,
		Program = 22,
		Rails = 23,
		SHOWER_TRAY = ShowerArea,
		ThresholdRegion = 25,
		Tiling = 26,
		TilingArea = 27,
		Toilet = 28,
		Unite = 29,
		Unknown = 30,
		Wallboard = Undefined,
		WASH_BASIN = WashbasinArea,
		WASHBASIN = WashbasinArea,
		WASHBASIN_CHRISTIAN_SET = 34,
		WC = WCArea,
		WC1BASE_LEFT = 36,
		WC1BASE_RIGHT = 37,
	}
	#endregion RegionAllocationTypes enum

	#region TileCutPart enum
	/// <summary>
	/// Helper Enum containing all possible regions of a tile-cut
	/// </summary>
	/// <remarks>
	/// Please DO NOT CHANGE ORDER!
	/// </remarks>
	public enum TileCutPart
	{
		/// <summary>
		/// The lower part of the tile
		/// </summary>
		Green = 0,
		/// <summary>
		/// The part between the green and red parts
		/// </summary>
		Yellow = 1,
		/// <summary>
		/// The upper part of the tile that will be shown, if the tile is laid one stepp higher
		/// </summary>
		Red = 2,
		Complete = Green,
		Full = Green,
		HalfCut = Yellow,
		LittleCut = Red,
	}
	#endregion TileCutPart enum

	#region EventDelegates
	/// <summary>
	/// Delegate for region collection actions
	/// </summary>
	/// <param name="oldRegion">Old region</param>
	/// <param name="newRegion">New region</param>
	public delegate void RegionCollectionActions (Region oldRegion, Region newRegion);

	/// <summary>
	/// Delegate for the changing events
	/// </summary>
	public delegate void RegionCollectionChangeAction();
	#endregion EventDelegates


	#region TechnicalRegion Enums
	/// <summary>
	/// An enum with technical region types.
	/// </summary>
	public enum TechnicalRegionTypes
	{
		/// <summary>
		/// Electrical
		/// </summary>
		Electrical,

		/// <summary>
		/// The plimbing
		/// </summary>
		Plumbing
	};

	/// <summary>
	/// Used to split a region if certain actions require it.
	/// </summary>
	enum AreaPositions
	{
		/// <summary>
		/// Upper position
		/// </summary>
		Top = 0,

		/// <summary>
		/// Lower position
		/// </summary>
		Bottom,
	}

	#endregion TechnicalRegion Enums
}
