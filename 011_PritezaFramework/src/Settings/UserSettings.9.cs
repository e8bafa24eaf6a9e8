using System;
using System.Globalization;
using Priteza.Datamodel.RenderEngine;
using Priteza.Datamodel;
using Priteza.Datamodel.Jobs;
using Priteza.Datamodel.Marble;
using Priteza.Datamodel.Marble.DatabaseEntries;
using Priteza.Datamodel.RenderEngine.SlabCutters;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Workgroups;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Archive;
using Priteza.Utils.Math;
using Priteza.Utils;
using System.Net.Configuration;
using Priteza.Datamodel.CNC.Machines;
using Priteza.Utils.GL;
using Priteza.Datamodel.Tiling.SpacingMachines;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.TexturedObjects;
using System.Windows;

namespace Priteza.Framework.Settings
{
	/// <summary>
	/// Contains General Settings, ie Settings that must be stored with UserProfiles
	/// </summary>
	public partial class UserSettings
	{
		#region Internal

		/// <summary>
		/// Default snap mode, kept as text because it is written straight into the profile node. It
		/// must parse as a Byte (0 to 255).
		/// </summary>
		private const string SNAP_MODE = "37";

		[SettingsType(PriteZaSettingsType.Internal)]
		public bool IsRenderingStyleEnabled
		{
			get
			{
				try
				{
					// Any failure, including a missing node or text that is not "True"/"False",
					// falls back to false and rewrites the node. The other settings here catch
					// only ArchiveFormatException.
					return Boolean.Parse(fgr.SubNodes["is-rendering-style-enabled"].Value);
				}
				catch
				{
					createAndSetValue("is-rendering-style-enabled", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					// The old value is read before the write so the change event can carry it. If
					// the node is missing, this read creates it with false, so the assignment
					// below then finds it.
					var oldValue = IsRenderingStyleEnabled;
					fgr.SubNodes["is-rendering-style-enabled"].Value = value.ToString();
					// The change event fires only on a real change. Writing the same value again
					// raises nothing.
					if (oldValue != value)
					{
						Get.PritezaSettings.InvokeSettingChanged("is-rendering-style-enabled", oldValue, value);
					}
				}
				catch (ArchiveFormatException)
				{
					// This path only runs if the node is still missing after the read above. The
					// event is not raised here.
					this.createAndSetValue("is-rendering-style-enabled", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public string RenderingStyle
		{
			get
			{
				try
				{
					return fgr.SubNodes["rendering-style"].Value;
				}
				catch
				{
					createAndSetValue("rendering-style", "");
					return "";
				}
			}
			set
			{
				try
				{
					var oldValue = RenderingStyle;
					fgr.SubNodes["rendering-style"].Value = value;
					if (oldValue != value)
					{
						Get.PritezaSettings.InvokeSettingChanged("rendering-style", oldValue, value);
					}
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("rendering-style", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Internal)]
		public Byte SnapMode
		{
			get
			{
				try
				{
					// Only a missing node falls back to the default. Text that is not a valid byte
					// throws out of the getter.
					return Byte.Parse(fgr.SubNodes["SnapMode"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("SnapMode", SNAP_MODE);
					return Convert.ToByte(SNAP_MODE);
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["SnapMode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// The node has to exist before the indexer can assign to it. So it is first
					// created with the default, then overwritten with the requested value. The
					// other setters with two steps follow the same order.
					this.createAndSetValue("SnapMode", SNAP_MODE);
					fgr.SubNodes["SnapMode"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double SegmentationLength
		{
			get
			{
				try
				{
					return Convert.ToDouble(fgr.SubNodes["SegmentationLength"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("SegmentationLength", "200");
					return Convert.ToDouble("200");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["SegmentationLength"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("SegmentationLength", "200");
					fgr.SubNodes["SegmentationLength"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double SegmentationNumber
		{
			get
			{
				try
				{
					return Convert.ToDouble(fgr.SubNodes["SegmentationNumber"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("SegmentationNumber", "5");
					return Convert.ToDouble("5");
				}
			}

			set
			{
				try
				{
					fgr.SubNodes["SegmentationNumber"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("SegmentationNumber", "5");
					fgr.SubNodes["SegmentationNumber"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean ApplySegmentationLength
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["ApplySegmentationLength"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("ApplySegmentationLength", "true");
					return Convert.ToBoolean("true");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["ApplySegmentationLength"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("ApplySegmentationLength", "true");
					fgr.SubNodes["ApplySegmentationLength"].Value = value.ToString();
				}
			}
		}

		

		public string WorldBoxRootPath
		{
			get
			{
				// Plain string concatenation with no separator added, so the folder name is
				// appended directly to whatever the textures path ends with.
				return Get.PritezaSettings.TexturesPathFor3DEngine + "world\\";
			}
		}

		[SettingsType(PriteZaSettingsType.CurrentSelection)]
		public string SelectedMaterialDatabaseID
		{
			get
			{
				try
				{
					return Convert.ToString(fgr.SubNodes["selected-material-db-ID"].Value);
				}
				catch (ArchiveFormatException)
				{
					// Text is written to the node and returned as is. Any non-null string is
					// accepted by the setter.
					this.createAndSetValue("selected-material-db-ID", "BASE MATERIAL");
					return Convert.ToString("BASE MATERIAL");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["selected-material-db-ID"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("selected-material-db-ID", "BASE MATERIAL");
					fgr.SubNodes["selected-material-db-ID"].Value = value;
				}
			}
		}


		[SettingsType(PriteZaSettingsType.CurrentSelection)]
		public string SelectedMaterialObjectID
		{
			get
			{
				try
				{
					return Convert.ToString(fgr.SubNodes["selected-material-object-ID"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("selected-material-object-ID", "");
					return "";
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["selected-material-object-ID"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("selected-material-object-ID", "");
					fgr.SubNodes["selected-material-object-ID"].Value = value;
				}
			}
		}

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool TileCustomMuralsWithBoard
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["tileCustomMuralsWithBoards"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Only a missing node falls back to false. Text other than "True" or "False"
                    // throws out of the getter.
                    this.createAndSetValue("tileCustomMuralsWithBoards", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["tileCustomMuralsWithBoards"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("tileCustomMuralsWithBoards", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool TileRoofDormersWithBoard
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["tileRoofDormersWithBoards"].Value);
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("tileRoofDormersWithBoards", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["tileRoofDormersWithBoards"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("tileRoofDormersWithBoards", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool PlaceBordersOnHollowsAndApertures
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["placeBordersOnHollowsAndApertures"].Value);
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("placeBordersOnHollowsAndApertures", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["placeBordersOnHollowsAndApertures"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("placeBordersOnHollowsAndApertures", value.ToString());
                }
            }
        }
		
		[SettingsType(PriteZaSettingsType.Settings)]
		public bool TileHollowAfterCreation
		{
			get
			{
				try
				{
                    return Boolean.Parse(fgr.SubNodes["TileHollowAfterCreation"].Value);
				}
				catch (ArchiveFormatException)
				{
					// The default here is true, unlike the neighbouring board and border flags,
					// which default to false.
					this.createAndSetValue("TileHollowAfterCreation", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["TileHollowAfterCreation"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("TileHollowAfterCreation", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.UI)]
		public SidePanelWorkModes SidePanelWorkMode
		{
			get
			{
				try
				{
					SidePanelWorkModes workMode;

					// Parsing ignores case. Unknown text returns BasketBrowser but leaves the
					// stored text unchanged, so the fallback repeats on every read.
					return Enum.TryParse<SidePanelWorkModes>(fgr.SubNodes["side-panel-work-mode"].Value, true, out workMode) ? workMode : SidePanelWorkModes.BasketBrowser;
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("side-panel-work-mode", SidePanelWorkModes.BasketBrowser.ToString());
					return SidePanelWorkModes.BasketBrowser;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["side-panel-work-mode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("side-panel-work-mode", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Internal)]
		public bool OverrideMaterialWorkMode
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["Override-Material-Work-Mode"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("Override-Material-Work-Mode", true.ToString());
					// This defaults to true, so the override is active on a profile that has never
					// stored it.
					return true;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["Override-Material-Work-Mode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("Override-Material-Work-Mode", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean DisableSaniPreviewInDynamic
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["disableSanitaryPreviewInDynamic"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("disableSanitaryPreviewInDynamic", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["disableSanitaryPreviewInDynamic"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("disableSanitaryPreviewInDynamic", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean UseRandomOrientationForMultitiles
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["UseRandomOrientationForMultitiles"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("UseRandomOrientationForMultitiles", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["UseRandomOrientationForMultitiles"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("UseRandomOrientationForMultitiles", value.ToString());
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double WallTileViewProjectionLineHeight
		{
			get
			{
				double result;
				// The imperial and metric values live under separate keys, suffixed "_I" for
				// imperial. Switching units keeps each one and never converts between them. The
				// unit check runs on every get and set, so the key used can change between calls.
				if (UsesImperialUnits())
				{
					try
					{
						result = Double.Parse(fgr.SubNodes["WallTileViewProjectionLineHeight_I"].Value);
					}
					catch (ArchiveFormatException)
					{
						// 2032 is 80 × 25.4, that is 80 inches expressed in the same unit as the
						// metric default of 2000.
						this.createAndSetValue("WallTileViewProjectionLineHeight_I", "2032");
						result = Int32.Parse("2032");
					}
					catch (FormatException)
					{
						this.createAndSetValue("WallTileViewProjectionLineHeight_I", "2032");
						result = Double.Parse("2032");
					}
				}
				else
				{
					try
					{
						result = Double.Parse(fgr.SubNodes["WallTileViewProjectionLineHeight"].Value);
					}
					catch (ArchiveFormatException)
					{
						this.createAndSetValue("WallTileViewProjectionLineHeight", "2000");
						result = Int32.Parse("2000");
					}
					catch (FormatException)
					{
						this.createAndSetValue("WallTileViewProjectionLineHeight", "2000");
						result = Double.Parse("2000");
					}
				}
				return result;
			}
			set
			{
				if (UsesImperialUnits())
				{
					try
					{
						// Only the key for the current unit system is written. The other system's
						// value is left untouched.
						fgr.SubNodes["WallTileViewProjectionLineHeight_I"].Value = value.ToString();
					}
					catch (ArchiveFormatException)
					{
						this.createAndSetValue("WallTileViewProjectionLineHeight_I", "2032");
						fgr.SubNodes["WallTileViewProjectionLineHeight_I"].Value = value.ToString();
					}
				}
				else
				{
					try
					{
						fgr.SubNodes["WallTileViewProjectionLineHeight"].Value = value.ToString();
					}
					catch (ArchiveFormatException)
					{
						this.createAndSetValue("WallTileViewProjectionLineHeight", "2000");
						fgr.SubNodes["WallTileViewProjectionLineHeight"].Value = value.ToString();
					}
				}
			}
		}

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool RoofBevelDepth2MProjectionLineEnabled
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // "True" is parsed back to keep the stored text and the returned value
                    // identical. The same reset applies to unparsable text.
                    this.createAndSetValue("RoofBevelDepth2MProjectionLineEnable", "True");
                    return Boolean.Parse("True");
                }
                catch (FormatException)
                {
                    this.createAndSetValue("RoofBevelDepth2MProjectionLineEnable", "True");
                    return Boolean.Parse("True");
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.createAndSetValue("RoofBevelDepth2MProjectionLineEnable", "True");
                    fgr.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value = value.ToString();
                }
            }
        }

		[SettingsType(PriteZaSettingsType.Settings)]
		public bool WallTileViewProjectionLineEnable
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["WallTileViewProjectionLineEnable"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("WallTileViewProjectionLineEnable", "True");
					return Boolean.Parse("True");
				}
				catch (FormatException)
				{
					this.createAndSetValue("WallTileViewProjectionLineEnable", "True");
					return Boolean.Parse("True");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["WallTileViewProjectionLineEnable"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.createAndSetValue("WallTileViewProjectionLineEnable", "True");
					fgr.SubNodes["WallTileViewProjectionLineEnable"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public int DefaultCenterViewpointHeight
		{
			get
			{
				try
				{
					// This value is stored under the key "videoFrameRate". Renaming the key would
					// drop values already saved in existing profiles.
					return Int32.Parse(fgr.SubNodes["videoFrameRate"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("videoFrameRate", "1600");
					return Int32.Parse("1600");
				}
				catch (FormatException)
				{
					createAndSetValue("videoFrameRate", "1600");
					return Int32.Parse("1600");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["videoFrameRate"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("videoFrameRate", "1600");
					fgr.SubNodes["videoFrameRate"].Value = value.ToString();
				}

				// The static default on Viewpoint is updated only by this setter, after the
				// profile write. Reading the property does not push the stored value to Viewpoint.
				Viewpoint.DefaultCenterViewpointHeight = value;

			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public int DefaultCameraViewAngle
		{
			get
			{
				try
				{
					return Int32.Parse(fgr.SubNodes["defaultCameraViewAngle"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("defaultCameraViewAngle", "45");
					return Int32.Parse("45");
				}
				catch (FormatException)
				{
					createAndSetValue("defaultCameraViewAngle", "45");
					return Int32.Parse("45");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["defaultCameraViewAngle"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("defaultCameraViewAngle", "45");
					fgr.SubNodes["defaultCameraViewAngle"].Value = value.ToString();
				}

				// The setting is stored in degrees and converted to radians here. For example, 45
				// becomes π × 45 / 180 ≈ 0.785.
				Viewpoint.InitialAngleOfView = (Math.PI * value) / 180;

			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public TilesOrientationPattern DefaultTilesOrientation
		{
			get
			{
				try
				{
					// Stored as the enum's integer value. The cast does not check range, so a
					// number outside the enum's defined members comes back as an undefined
					// TilesOrientationPattern.
					return (TilesOrientationPattern)Int32.Parse(fgr.SubNodes["DefaultTilesOrientation"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("DefaultTilesOrientation", "0");
					return (TilesOrientationPattern)Int32.Parse("0");
				}
				catch (FormatException)
				{
					createAndSetValue("DefaultTilesOrientation", "0");
					return (TilesOrientationPattern)Int32.Parse("0");
				}
			}
			set
			{
				try
				{
					// The enum is written as its integer, not its name. Renumbering the enum
					// members would change how stored values are read.
					fgr.SubNodes["DefaultTilesOrientation"].Value = ((Int32)value).ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("DefaultTilesOrientation", "0");
					fgr.SubNodes["DefaultTilesOrientation"].Value = ((Int32)value).ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardBottomOffset
		{
			get
			{
				try
				{
					return Double.Parse(fgr.SubNodes["WallBoardBottomOffset"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("WallBoardBottomOffset", "100");
					// The default is stored as the text "100" and returned as 100.0.
					return Int32.Parse("100");
				}
				catch (FormatException)
				{
					createAndSetValue("WallBoardBottomOffset", "100");
					return Double.Parse("100");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["WallBoardBottomOffset"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("WallBoardBottomOffset", "100");
					fgr.SubNodes["WallBoardBottomOffset"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean DefaultUseWallboardFixedSize
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["key-wallboard-use-fixed-size"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-use-fixed-size", "false");
					return false;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["key-wallboard-use-fixed-size"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-use-fixed-size", "false");
					fgr.SubNodes["key-wallboard-use-fixed-size"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardFixedWidth
		{
			get
			{
				try
				{
					return Double.Parse(fgr.SubNodes["key-wallboard-fixed-width"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-fixed-width", "1000");
					// The default fixed width and height are both 1000. Each is stored
					// independently, and nothing links them to the use-fixed-size flag.
					return Double.Parse("1000");
				}
				catch (FormatException)
				{
					createAndSetValue("key-wallboard-fixed-width", "1000");
					return Double.Parse("1000");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["key-wallboard-fixed-width"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-fixed-width", "1000");
					fgr.SubNodes["key-wallboard-fixed-width"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardFixedHeight
		{
			get
			{
				try
				{
					return Double.Parse(fgr.SubNodes["key-wallboard-fixed-height"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-fixed-height", "1000");
					return Double.Parse("1000");
				}
				catch (FormatException)
				{
					createAndSetValue("key-wallboard-fixed-height", "1000");
					return Double.Parse("1000");
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["key-wallboard-fixed-height"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("key-wallboard-fixed-height", "1000");
					fgr.SubNodes["key-wallboard-fixed-height"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean UseRandomViewpointOrder
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["use-random-viewpoint-order"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("use-random-viewpoint-order", "false");
					return false;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["use-random-viewpoint-order"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("use-random-viewpoint-order", "false");
					fgr.SubNodes["use-random-viewpoint-order"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean AnimateCameraDuringViewpointsChange
		{
			get
			{
				try
				{
					return Boolean.Parse(fgr.SubNodes["animate-camera-during-viewpoints-change"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("animate-camera-during-viewpoints-change", "false");
					return false;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["animate-camera-during-viewpoints-change"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("animate-camera-during-viewpoints-change", "false");
					fgr.SubNodes["animate-camera-during-viewpoints-change"].Value = value.ToString();
				}
			}
		}

		[SettingsType(PriteZaSettingsType.Settings)]
		public Int32 QuantityOfLayoutsToGenerate
		{
			get
			{
				try
				{
					// Only a missing node is replaced with 20. A non-integer value throws to the
					// caller.
					return Int32.Parse(fgr.SubNodes["quantity-of-layouts-to-generate"].Value);
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("quantity-of-layouts-to-generate", 20.ToString());
					return 20;
				}
			}
			set
			{
				try
				{
					fgr.SubNodes["quantity-of-layouts-to-generate"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					createAndSetValue("quantity-of-layouts-to-generate", 20.ToString());
					fgr.SubNodes["quantity-of-layouts-to-generate"].Value = value.ToString();
				}
			}
		}

        [SettingsType(PriteZaSettingsType.Settings)]
        public Boolean AllowDropObjects
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["allow-drop-sanitary-objects"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // This defaults to true on first read, like snapping to the tile grid below.
                    createAndSetValue("allow-drop-sanitary-objects", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["allow-drop-sanitary-objects"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("allow-drop-sanitary-objects", true.ToString());
                    fgr.SubNodes["allow-drop-sanitary-objects"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Boolean SnapSanitaryObjectsToTileGrid
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["snap-sanitary-objects-to-tile-grid"].Value);
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("snap-sanitary-objects-to-tile-grid", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["snap-sanitary-objects-to-tile-grid"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("snap-sanitary-objects-to-tile-grid", true.ToString());
                    fgr.SubNodes["snap-sanitary-objects-to-tile-grid"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Double DistanceBetweenWCAndBidet
        {
            get
            {
                try
                {
                    return Double.Parse(fgr.SubNodes["distance-between-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The -1 default is written through the current culture's formatting. It is
                    // read back with Double.Parse under the same culture.
                    createAndSetValue("distance-between-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["distance-between-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("distance-between-wc-bidet", Convert.ToDouble(-1).ToString());
                    fgr.SubNodes["distance-between-wc-bidet"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Double WidthOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(fgr.SubNodes["width-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("width-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["width-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("width-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    fgr.SubNodes["width-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Double HeightOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(fgr.SubNodes["height-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("height-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["height-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("height-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    fgr.SubNodes["height-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public Double ThicknessOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(fgr.SubNodes["thickness-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("thickness-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["thickness-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("thickness-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    fgr.SubNodes["thickness-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool CreateLedLightForBath
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["CreateLedLightForBath"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The default is kept in a local so that the stored text and the returned
                    // value cannot differ.
                    Boolean value = false;
                    createAndSetValue("CreateLedLightForBath", value.ToString());
                    return value;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["CreateLedLightForBath"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // When the node is missing, it is created directly with the requested value
                    // rather than with the default first.
                    createAndSetValue("CreateLedLightForBath", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public bool CreateFootSpaceForBath
        {
            get
            {
                try
                {
                    return Boolean.Parse(fgr.SubNodes["CreateFootSpaceForBath"].Value);
                }
                catch (ArchiveFormatException)
                {
                    Boolean value = false;
                    createAndSetValue("CreateFootSpaceForBath", value.ToString());
                    return value;
                }
            }
            set
            {
                try
                {
                    fgr.SubNodes["CreateFootSpaceForBath"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    createAndSetValue("CreateFootSpaceForBath", value.ToString());
                }
            }
        }

        [SettingsType(PriteZaSettingsType.Settings)]
        public double BathtubFootSpaceDepth
        {
            get
            {
                double result;
                if (UsesImperialUnits())
                {
                    // 101.6 is 4 × 25.4, the imperial default expressed in the same unit as the
                    // metric default of 100.
                    double defaultTubFootSpaceDepth = 101.6;
                    try
                    {
                        result = Double.Parse(fgr.SubNodes["BathtubFootSpaceDepth_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        createAndSetValue("BathtubFootSpaceDepth_I", defaultTubFootSpaceDepth.ToString());
                        result = defaultTubFootSpaceDepth;
                    }
                    catch (FormatException)
                    {
                        createAndSetValue("BathtubFootSpaceDepth_I", defaultTubFootSpaceDepth.ToString());
                        result = defaultTubFootSpaceDepth;

                    }
                }
                else
                {
                    try
                    {
                        // The metric key falls back only when the node is missing. Unparsable text
                        // throws, while the imperial branch above resets it.
                        result = Double.Parse(fgr.SubNodes["BathtubFootSpaceDepth"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        createAndSetValue("BathtubFootSpaceDepth", "100");
                        result = Double.Parse("100");
                    }
                }
                return result;
            }
            set
            {
                if (UsesImperialUnits())
                {
                    try
                    {
                        // The current culture is passed explicitly, which matches how Double.Parse
                        // reads the value back in the getter.
                        fgr.SubNodes["BathtubFootSpaceDepth_I"].Value = value.ToString(CultureInfo.CurrentCulture);
                    }
                    catch (ArchiveFormatException)
                    {
                        // A missing node is created holding the requested value itself. No
                        // separate default is written first.
                        createAndSetValue("BathtubFootSpaceDepth_I", value.ToString(CultureInfo.CurrentCulture));
                    }
                }
                else
                {
                    try
                    {
                        // This writes only the metric key. The imperial value stays as it was.
                        fgr.SubNodes["BathtubFootSpaceDepth"].Value = value.ToString(CultureInfo.CurrentCulture);
                    }
                    catch (ArchiveFormatException)
                    {
                        createAndSetValue("BathtubFootSpaceDepth", value.ToString(CultureInfo.CurrentCulture));
                    }
                }
            }
        }

        #endregion
    }
}
