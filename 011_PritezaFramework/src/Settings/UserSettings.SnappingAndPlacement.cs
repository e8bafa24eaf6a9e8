/*
 * Stores a user profile's snapping, segmentation, tiling, viewpoint, wall board and sanitary
 * placement choices as text sub-nodes of userConfigurationRootNode, one key per property. Each
 * getter looks up its key and parses the text. When the lookup raises ArchiveFormatException, it
 * calls CreateDefaultNode with default text and returns the same default as a typed value; some
 * getters also do this on FormatException. Setters write value.ToString() and, if the node is
 * missing, create it before or while writing. Two settings raise change events through
 * Get.PritezaSettings, two push values into static Viewpoint members, and two keep separate
 * imperial and metric keys chosen on each call by IsImperialMeasurementSystem.
 */
using System;
using System.Globalization;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Archive;
using System.Net.Configuration;
using Priteza.Datamodel.Sanitary;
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

		/// <summary>
		/// Flag kept next to RenderingStyle, and the only setting here besides that one whose
		/// setter raises a change event. Code that writes the profile node directly bypasses the
		/// event.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Internal)]
		public bool IsRenderingStyleEnabled
		{
			// Unlike most getters here, this one also swallows FormatException and any other
			// exception from the lookup or parse, so it never throws to the caller.
			get
			{
				try
				{
					// Any failure, including a missing node or text that is not "True"/"False",
					// falls back to false and rewrites the node. The other settings here catch
					// only ArchiveFormatException.
					return Boolean.Parse(userConfigurationRootNode.SubNodes["is-rendering-style-enabled"].Value);
				}
				catch
				{
					// false.ToString() gives "False", which Boolean.Parse reads back
					// case-insensitively on the next get.
					CreateDefaultNode("is-rendering-style-enabled", false.ToString());
					return false;
				}
			}
			// Calling the getter inside the setter means a missing node is created with "False"
			// before the write, so on a first call with true, listeners see the change from false
			// to true.
			set
			{
				try
				{
					// The old value is read before the write so the change event can carry it. If
					// the node is missing, this read creates it with false, so the assignment
					// below then finds it.
					var oldValue = IsRenderingStyleEnabled;
					userConfigurationRootNode.SubNodes["is-rendering-style-enabled"].Value = value.ToString();
					// The change event fires only on a real change. Writing the same value again
					// raises nothing.
					if (oldValue != value)
					{
						// The node already holds the new text when listeners run, so a handler
						// that reads IsRenderingStyleEnabled gets the new value.
						Get.PritezaSettings.InvokeSettingChanged("is-rendering-style-enabled", oldValue, value);
					}
				}
				catch (ArchiveFormatException)
				{
					// This path only runs if the node is still missing after the read above. The
					// event is not raised here.
					this.CreateDefaultNode("is-rendering-style-enabled", value.ToString());
				}
			}
		}

		/// <summary>
		/// Free-text setting whose default is the empty string. Its setter follows the same read,
		/// write, notify order as the enabled flag above.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public string RenderingStyle
		{
			get
			{
				try
				{
					// The getter catches every exception, not only ArchiveFormatException, and any
					// failure resets the node to the empty string.
					return userConfigurationRootNode.SubNodes["rendering-style"].Value;
				}
				catch
				{
					CreateDefaultNode("rendering-style", "");
					return "";
				}
			}
			set
			{
				try
				{
					// As with the enabled flag, this read creates a missing node with "" so the
					// assignment on the next line succeeds and the catch below is normally not
					// reached.
					var oldValue = RenderingStyle;
					userConfigurationRootNode.SubNodes["rendering-style"].Value = value;
					// String inequality here is ordinal and case-sensitive, so changing only
					// letter case, such as "Flat" to "flat", still counts as a change and raises
					// the event.
					if (oldValue != value)
					{
						Get.PritezaSettings.InvokeSettingChanged("rendering-style", oldValue, value);
					}
				}
				catch (ArchiveFormatException)
				{
					// Unlike the write in the try block, this path does not raise the change
					// event, even when value differs from the default "".
					this.CreateDefaultNode("rendering-style", value.ToString());
				}
			}
		}

		/// <summary>
		/// Single-byte mode value whose default comes from SNAP_MODE. The same constant feeds both
		/// the stored text and the returned byte.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Internal)]
		public Byte SnapMode
		{
			// A stored number above 255 makes Byte.Parse throw OverflowException, and a
			// non-numeric string throws FormatException. Neither is caught here.
			get
			{
				try
				{
					// Only a missing node falls back to the default. Text that is not a valid byte
					// throws out of the getter.
					return Byte.Parse(userConfigurationRootNode.SubNodes["SnapMode"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("SnapMode", SNAP_MODE);
					// Converting the constant instead of repeating 37 keeps the stored text and
					// the returned value identical if SNAP_MODE is edited.
					return Convert.ToByte(SNAP_MODE);
				}
			}
			set
			{
				try
				{
					// Byte.ToString yields plain digits from "0" to "255", so anything written
					// here always parses back in the getter.
					userConfigurationRootNode.SubNodes["SnapMode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					// The node has to exist before the indexer can assign to it. So it is first
					// created with the default, then overwritten with the requested value. The
					// other setters with two steps follow the same order.
					this.CreateDefaultNode("SnapMode", SNAP_MODE);
					userConfigurationRootNode.SubNodes["SnapMode"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Stored as a double with default 200. Reading and writing both depend on the current
		/// culture's decimal separator.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double SegmentationLength
		{
			get
			{
				try
				{
					return Convert.ToDouble(userConfigurationRootNode.SubNodes["SegmentationLength"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("SegmentationLength", "200");
					// The default text "200" is parsed rather than written as a literal, so the
					// returned 200.0 always matches what was just stored.
					return Convert.ToDouble("200");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["SegmentationLength"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("SegmentationLength", "200");
					userConfigurationRootNode.SubNodes["SegmentationLength"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Default 5, also held as a double, so a fractional value such as 5.5 is written as "5.5"
		/// and returned unchanged.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double SegmentationNumber
		{
			get
			{
				try
				{
					// Only a missing node falls back to 5. Text that does not parse as a number
					// throws FormatException to the caller.
					return Convert.ToDouble(userConfigurationRootNode.SubNodes["SegmentationNumber"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("SegmentationNumber", "5");
					return Convert.ToDouble("5");
				}
			}

			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["SegmentationNumber"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("SegmentationNumber", "5");
					userConfigurationRootNode.SubNodes["SegmentationNumber"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Boolean flag whose default is true. The default is written in lowercase, while the
		/// setter writes "True" or "False".
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean ApplySegmentationLength
		{
			get
			{
				try
				{
					// Boolean.Parse ignores case and surrounding white space, so both the
					// lowercase default "true" and setter output such as "True" read back
					// correctly.
					return Boolean.Parse(userConfigurationRootNode.SubNodes["ApplySegmentationLength"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("ApplySegmentationLength", "true");
					// Convert.ToBoolean("true") returns true, the same value as the text just
					// written to the node.
					return Convert.ToBoolean("true");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["ApplySegmentationLength"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("ApplySegmentationLength", "true");
					userConfigurationRootNode.SubNodes["ApplySegmentationLength"].Value = value.ToString();
				}
			}
		}

		

		/// <summary>
		/// Read-only path with no profile node, no default and no SettingsType attribute. It is
		/// recomputed from TexturesPathFor3DEngine on every read, so a change to that setting shows
		/// up here immediately.
		/// </summary>
		public string WorldBoxRootPath
		{
			get
			{
				// Plain string concatenation with no separator added, so the folder name is
				// appended directly to whatever the textures path ends with.
				return Get.PritezaSettings.TexturesPathFor3DEngine + "world\\";
			}
		}

		/// <summary>
		/// Identifier of the selected material database, stored as plain text with "BASE MATERIAL"
		/// as its default.
		/// </summary>
		[SettingsType(PriteZaSettingsType.CurrentSelection)]
		public string SelectedMaterialDatabaseID
		{
			get
			{
				try
				{
					// Convert.ToString on a string returns the same string unchanged. This getter
					// does no conversion or trimming.
					return Convert.ToString(userConfigurationRootNode.SubNodes["selected-material-db-ID"].Value);
				}
				catch (ArchiveFormatException)
				{
					// Text is written to the node and returned as is. Any non-null string is
					// accepted by the setter.
					this.CreateDefaultNode("selected-material-db-ID", "BASE MATERIAL");
					return Convert.ToString("BASE MATERIAL");
				}
			}
			set
			{
				try
				{
					// The value is stored exactly as given, with no ToString call, trimming or
					// check against known databases.
					userConfigurationRootNode.SubNodes["selected-material-db-ID"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("selected-material-db-ID", "BASE MATERIAL");
					userConfigurationRootNode.SubNodes["selected-material-db-ID"].Value = value;
				}
			}
		}


		/// <summary>
		/// Identifier of the selected material object. Its default is the empty string, written and
		/// returned when the node is missing.
		/// </summary>
		[SettingsType(PriteZaSettingsType.CurrentSelection)]
		public string SelectedMaterialObjectID
		{
			get
			{
				try
				{
					return Convert.ToString(userConfigurationRootNode.SubNodes["selected-material-object-ID"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("selected-material-object-ID", "");
					return "";
				}
			}
			set
			{
				try
				{
					// Assigned as is, like the database ID above. The two IDs are stored
					// independently and nothing here keeps them consistent.
					userConfigurationRootNode.SubNodes["selected-material-object-ID"].Value = value;
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("selected-material-object-ID", "");
					userConfigurationRootNode.SubNodes["selected-material-object-ID"].Value = value;
				}
			}
		}

        /// <summary>
        /// The getter key is "tileCustomMuralsWithBoards", with a trailing "s" that the property
        /// name lacks. Renaming the key would drop values already saved in existing profiles.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool TileCustomMuralsWithBoard
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["tileCustomMuralsWithBoards"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // Only a missing node falls back to false. Text other than "True" or "False"
                    // throws out of the getter.
                    this.CreateDefaultNode("tileCustomMuralsWithBoards", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["tileCustomMuralsWithBoards"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // A missing node is created holding the requested value directly, so this
                    // setter needs only one step, unlike the SnapMode pattern of writing the
                    // default and then overwriting it.
                    this.CreateDefaultNode("tileCustomMuralsWithBoards", value.ToString());
                }
            }
        }

        /// <summary>
        /// Same pattern as the mural flag above, under the key "tileRoofDormersWithBoards", with
        /// default false and a one-step create in the setter.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool TileRoofDormersWithBoard
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["tileRoofDormersWithBoards"].Value);
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("tileRoofDormersWithBoards", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["tileRoofDormersWithBoards"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("tileRoofDormersWithBoards", value.ToString());
                }
            }
        }

        /// <summary>
        /// Default false. Only a missing node is replaced, and unparsable text throws
        /// FormatException from the getter.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool PlaceBordersOnHollowsAndApertures
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["placeBordersOnHollowsAndApertures"].Value);
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("placeBordersOnHollowsAndApertures", false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["placeBordersOnHollowsAndApertures"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("placeBordersOnHollowsAndApertures", value.ToString());
                }
            }
        }
		
		/// <summary>
		/// Uses the same one-step create in the setter as the neighbouring flags, but writes true
		/// into a missing node on first read.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public bool TileHollowAfterCreation
		{
			get
			{
				try
				{
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["TileHollowAfterCreation"].Value);
				}
				catch (ArchiveFormatException)
				{
					// The default here is true, unlike the neighbouring board and border flags,
					// which default to false.
					this.CreateDefaultNode("TileHollowAfterCreation", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["TileHollowAfterCreation"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("TileHollowAfterCreation", value.ToString());
				}
			}
		}

		/// <summary>
		/// Enum setting stored by member name, unlike DefaultTilesOrientation further down, which
		/// stores the integer value.
		/// </summary>
		[SettingsType(PriteZaSettingsType.UI)]
		public SidePanelWorkModes SidePanelWorkMode
		{
			get
			{
				try
				{
					// Enum.TryParse also accepts numeric text, so a stored "7" yields the member
					// with value 7, or an undefined enum value if no such member exists, rather
					// than the BasketBrowser fallback.
					SidePanelWorkModes workMode;

					// Parsing ignores case. Unknown text returns BasketBrowser but leaves the
					// stored text unchanged, so the fallback repeats on every read.
					return Enum.TryParse<SidePanelWorkModes>(userConfigurationRootNode.SubNodes["side-panel-work-mode"].Value, true, out workMode) ? workMode : SidePanelWorkModes.BasketBrowser;
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("side-panel-work-mode", SidePanelWorkModes.BasketBrowser.ToString());
					return SidePanelWorkModes.BasketBrowser;
				}
			}
			set
			{
				try
				{
					// ToString writes the member name, such as "BasketBrowser", which the
					// case-insensitive parse in the getter reads back.
					userConfigurationRootNode.SubNodes["side-panel-work-mode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("side-panel-work-mode", value.ToString());
				}
			}
		}

		/// <summary>
		/// Boolean flag with default true. Only a missing node falls back; other text throws from
		/// Boolean.Parse.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Internal)]
		public bool OverrideMaterialWorkMode
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["Override-Material-Work-Mode"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("Override-Material-Work-Mode", true.ToString());
					// This defaults to true, so the override is active on a profile that has never
					// stored it.
					return true;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["Override-Material-Work-Mode"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("Override-Material-Work-Mode", value.ToString());
				}
			}
		}

		/// <summary>
		/// Default false. Stored under "disableSanitaryPreviewInDynamic", a longer key than the
		/// property name.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean DisableSaniPreviewInDynamic
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["disableSanitaryPreviewInDynamic"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("disableSanitaryPreviewInDynamic", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["disableSanitaryPreviewInDynamic"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("disableSanitaryPreviewInDynamic", value.ToString());
				}
			}
		}

		/// <summary>
		/// Defaults to true, so random orientation is on for a profile that has never stored this
		/// flag.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean UseRandomOrientationForMultitiles
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["UseRandomOrientationForMultitiles"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("UseRandomOrientationForMultitiles", true.ToString());
					return true;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["UseRandomOrientationForMultitiles"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("UseRandomOrientationForMultitiles", value.ToString());
				}
			}
		}

		/// <summary>
		/// Double setting whose key depends on the unit system. The default is 2000 for metric and
		/// 2032 for imperial.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double WallTileViewProjectionLineHeight
		{
			get
			{
				double result;
				// The imperial and metric values live under separate keys, suffixed "_I" for
				// imperial. Switching units keeps each one and never converts between them. The
				// unit check runs on every get and set, so the key used can change between calls.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						result = Double.Parse(userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight_I"].Value);
					}
					catch (ArchiveFormatException)
					{
						// 2032 is 80 × 25.4, that is 80 inches expressed in the same unit as the
						// metric default of 2000.
						this.CreateDefaultNode("WallTileViewProjectionLineHeight_I", "2032");
						// Int32.Parse returns 2032, which is widened to the double 2032.0 on
						// assignment to result.
						result = Int32.Parse("2032");
					}
					catch (FormatException)
					{
						// Text that is present but not a number, such as "abc", is reset to the
						// imperial default instead of being thrown to the caller.
						this.CreateDefaultNode("WallTileViewProjectionLineHeight_I", "2032");
						result = Double.Parse("2032");
					}
				}
				else
				{
					try
					{
						result = Double.Parse(userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight"].Value);
					}
					catch (ArchiveFormatException)
					{
						this.CreateDefaultNode("WallTileViewProjectionLineHeight", "2000");
						result = Int32.Parse("2000");
					}
					catch (FormatException)
					{
						// Same reset for unparsable metric text. The key becomes "2000" and 2000.0
						// is returned.
						this.CreateDefaultNode("WallTileViewProjectionLineHeight", "2000");
						result = Double.Parse("2000");
					}
				}
				// result is assigned on every path through both branches, either the parsed value
				// or the default for the active unit system.
				return result;
			}
			set
			{
				// The unit system is checked again here, so a value read under one system and
				// written after a switch lands under the other key.
				if (IsImperialMeasurementSystem())
				{
					try
					{
						// Only the key for the current unit system is written. The other system's
						// value is left untouched.
						userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight_I"].Value = value.ToString();
					}
					catch (ArchiveFormatException)
					{
						this.CreateDefaultNode("WallTileViewProjectionLineHeight_I", "2032");
						userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight_I"].Value = value.ToString();
					}
				}
				else
				{
					try
					{
						userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight"].Value = value.ToString();
					}
					catch (ArchiveFormatException)
					{
						this.CreateDefaultNode("WallTileViewProjectionLineHeight", "2000");
						// Creating the node with "2000" and then overwriting it ensures the
						// indexer finds the key. The default text is replaced immediately.
						userConfigurationRootNode.SubNodes["WallTileViewProjectionLineHeight"].Value = value.ToString();
					}
				}
			}
		}

        /// <summary>
        /// The key ends in "Enable", not "Enabled" as in the property name. Changing either
        /// spelling in the getter alone would leave old profiles unread.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool RoofBevelDepth2MProjectionLineEnabled
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // "True" is parsed back to keep the stored text and the returned value
                    // identical. The same reset applies to unparsable text.
                    this.CreateDefaultNode("RoofBevelDepth2MProjectionLineEnable", "True");
                    return Boolean.Parse("True");
                }
                catch (FormatException)
                {
                    this.CreateDefaultNode("RoofBevelDepth2MProjectionLineEnable", "True");
                    return Boolean.Parse("True");
                }
            }
            set
            {
                try
                {
                    // Writes "True" or "False", which the getter's Boolean.Parse accepts. Other
                    // text, if it appears, is reset to "True" on the next read.
                    userConfigurationRootNode.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    this.CreateDefaultNode("RoofBevelDepth2MProjectionLineEnable", "True");
                    userConfigurationRootNode.SubNodes["RoofBevelDepth2MProjectionLineEnable"].Value = value.ToString();
                }
            }
        }

		/// <summary>
		/// Defaults to true. Like the roof bevel flag above, both a missing node and unparsable
		/// text reset the stored text to "True".
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public bool WallTileViewProjectionLineEnable
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["WallTileViewProjectionLineEnable"].Value);
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("WallTileViewProjectionLineEnable", "True");
					return Boolean.Parse("True");
				}
				catch (FormatException)
				{
					this.CreateDefaultNode("WallTileViewProjectionLineEnable", "True");
					return Boolean.Parse("True");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["WallTileViewProjectionLineEnable"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					this.CreateDefaultNode("WallTileViewProjectionLineEnable", "True");
					userConfigurationRootNode.SubNodes["WallTileViewProjectionLineEnable"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Integer height with default 1600. Besides the profile write, the setter copies the value
		/// into the static Viewpoint.DefaultCenterViewpointHeight.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public int DefaultCenterViewpointHeight
		{
			get
			{
				try
				{
					// This value is stored under the key "videoFrameRate". Renaming the key would
					// drop values already saved in existing profiles.
					return Int32.Parse(userConfigurationRootNode.SubNodes["videoFrameRate"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("videoFrameRate", "1600");
					// Int32.Parse("1600") returns 1600, keeping the returned default equal to the
					// stored text.
					return Int32.Parse("1600");
				}
				catch (FormatException)
				{
					// Text such as "1600.5" fails Int32.Parse with FormatException and is reset to
					// "1600". A number beyond Int32's range raises OverflowException, which is not
					// caught.
					CreateDefaultNode("videoFrameRate", "1600");
					return Int32.Parse("1600");
				}
			}
			// If both the direct write and the create-then-write throw, the exception leaves the
			// setter before the Viewpoint line, so the static default keeps its old value.
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["videoFrameRate"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("videoFrameRate", "1600");
					userConfigurationRootNode.SubNodes["videoFrameRate"].Value = value.ToString();
				}

				// The static default on Viewpoint is updated only by this setter, after the
				// profile write. Reading the property does not push the stored value to Viewpoint.
				Viewpoint.DefaultCenterViewpointHeight = value;

			}
		}

		/// <summary>
		/// Camera view angle in degrees, default 45. The setter also pushes the angle, in radians,
		/// to Viewpoint.InitialAngleOfView.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public int DefaultCameraViewAngle
		{
			get
			{
				try
				{
					// The getter only parses and returns the stored degrees. It does not touch
					// Viewpoint.InitialAngleOfView, so that field reflects only the last
					// assignment made through this setter.
					return Int32.Parse(userConfigurationRootNode.SubNodes["defaultCameraViewAngle"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("defaultCameraViewAngle", "45");
					return Int32.Parse("45");
				}
				catch (FormatException)
				{
					CreateDefaultNode("defaultCameraViewAngle", "45");
					return Int32.Parse("45");
				}
			}
			// No range check is applied, so 0, negative or very large angles are stored and
			// converted as given. For example, 90 becomes π / 2 ≈ 1.571.
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["defaultCameraViewAngle"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("defaultCameraViewAngle", "45");
					userConfigurationRootNode.SubNodes["defaultCameraViewAngle"].Value = value.ToString();
				}

				// The setting is stored in degrees and converted to radians here. For example, 45
				// becomes π × 45 / 180 ≈ 0.785.
				Viewpoint.InitialAngleOfView = (Math.PI * value) / 180;

			}
		}

		/// <summary>
		/// Default orientation pattern, stored as a number with default "0".
		/// </summary>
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
					return (TilesOrientationPattern)Int32.Parse(userConfigurationRootNode.SubNodes["DefaultTilesOrientation"].Value);
				}
				catch (ArchiveFormatException)
				{
					// "0" maps to whichever TilesOrientationPattern member has the value 0, or to
					// the enum's default value if none is declared.
					CreateDefaultNode("DefaultTilesOrientation", "0");
					return (TilesOrientationPattern)Int32.Parse("0");
				}
				catch (FormatException)
				{
					CreateDefaultNode("DefaultTilesOrientation", "0");
					return (TilesOrientationPattern)Int32.Parse("0");
				}
			}
			set
			{
				try
				{
					// The enum is written as its integer, not its name. Renumbering the enum
					// members would change how stored values are read.
					userConfigurationRootNode.SubNodes["DefaultTilesOrientation"].Value = ((Int32)value).ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("DefaultTilesOrientation", "0");
					userConfigurationRootNode.SubNodes["DefaultTilesOrientation"].Value = ((Int32)value).ToString();
				}
			}
		}

		/// <summary>
		/// Double offset with default 100. Both a missing node and unparsable text reset it to
		/// "100".
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardBottomOffset
		{
			get
			{
				try
				{
					return Double.Parse(userConfigurationRootNode.SubNodes["WallBoardBottomOffset"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("WallBoardBottomOffset", "100");
					// The default is stored as the text "100" and returned as 100.0.
					return Int32.Parse("100");
				}
				catch (FormatException)
				{
					// Unparsable text takes this path. It stores the same default as a missing
					// node, parsed as a double this time.
					CreateDefaultNode("WallBoardBottomOffset", "100");
					return Double.Parse("100");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["WallBoardBottomOffset"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("WallBoardBottomOffset", "100");
					userConfigurationRootNode.SubNodes["WallBoardBottomOffset"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Flag with default false, written in lowercase as "false". Boolean.Parse reads it
		/// regardless of case.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean DefaultUseWallboardFixedSize
		{
			get
			{
				try
				{
					// Only a missing node is handled. Stored text that is not a boolean throws
					// FormatException to the caller.
					return Boolean.Parse(userConfigurationRootNode.SubNodes["key-wallboard-use-fixed-size"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-use-fixed-size", "false");
					return false;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["key-wallboard-use-fixed-size"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-use-fixed-size", "false");
					userConfigurationRootNode.SubNodes["key-wallboard-use-fixed-size"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Fixed width with default 1000. Like the offset above, both a missing node and bad text
		/// reset it.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardFixedWidth
		{
			get
			{
				try
				{
					return Double.Parse(userConfigurationRootNode.SubNodes["key-wallboard-fixed-width"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-width", "1000");
					// The default fixed width and height are both 1000. Each is stored
					// independently, and nothing links them to the use-fixed-size flag.
					return Double.Parse("1000");
				}
				catch (FormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-width", "1000");
					return Double.Parse("1000");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["key-wallboard-fixed-width"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-width", "1000");
					userConfigurationRootNode.SubNodes["key-wallboard-fixed-width"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Height counterpart of the fixed width, under its own key "key-wallboard-fixed-height",
		/// with the same default of 1000 and the same two reset cases.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public double DefaultWallboardFixedHeight
		{
			get
			{
				try
				{
					return Double.Parse(userConfigurationRootNode.SubNodes["key-wallboard-fixed-height"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-height", "1000");
					return Double.Parse("1000");
				}
				catch (FormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-height", "1000");
					return Double.Parse("1000");
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["key-wallboard-fixed-height"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("key-wallboard-fixed-height", "1000");
					userConfigurationRootNode.SubNodes["key-wallboard-fixed-height"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Flag with default false. The setter uses the two-step create, writing "false" first and
		/// then the requested value.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean UseRandomViewpointOrder
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["use-random-viewpoint-order"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("use-random-viewpoint-order", "false");
					return false;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["use-random-viewpoint-order"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("use-random-viewpoint-order", "false");
					userConfigurationRootNode.SubNodes["use-random-viewpoint-order"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Flag with default false. Only a missing node falls back, and other text throws from
		/// Boolean.Parse.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Boolean AnimateCameraDuringViewpointsChange
		{
			get
			{
				try
				{
					return Boolean.Parse(userConfigurationRootNode.SubNodes["animate-camera-during-viewpoints-change"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("animate-camera-during-viewpoints-change", "false");
					return false;
				}
			}
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["animate-camera-during-viewpoints-change"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("animate-camera-during-viewpoints-change", "false");
					userConfigurationRootNode.SubNodes["animate-camera-during-viewpoints-change"].Value = value.ToString();
				}
			}
		}

		/// <summary>
		/// Integer count with default 20. 20.ToString() writes "20", which Int32.Parse reads back
		/// unchanged.
		/// </summary>
		[SettingsType(PriteZaSettingsType.Settings)]
		public Int32 QuantityOfLayoutsToGenerate
		{
			get
			{
				try
				{
					// Only a missing node is replaced with 20. A non-integer value throws to the
					// caller.
					return Int32.Parse(userConfigurationRootNode.SubNodes["quantity-of-layouts-to-generate"].Value);
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("quantity-of-layouts-to-generate", 20.ToString());
					return 20;
				}
			}
			// No range check, so 0 or a negative count is stored and returned exactly as given.
			set
			{
				try
				{
					userConfigurationRootNode.SubNodes["quantity-of-layouts-to-generate"].Value = value.ToString();
				}
				catch (ArchiveFormatException)
				{
					CreateDefaultNode("quantity-of-layouts-to-generate", 20.ToString());
					userConfigurationRootNode.SubNodes["quantity-of-layouts-to-generate"].Value = value.ToString();
				}
			}
		}

        /// <summary>
        /// The stored key is "allow-drop-sanitary-objects", narrower than the property name. Any
        /// change to the key must be made in all four places it appears.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Boolean AllowDropObjects
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["allow-drop-sanitary-objects"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // This defaults to true on first read, like snapping to the tile grid below.
                    CreateDefaultNode("allow-drop-sanitary-objects", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["allow-drop-sanitary-objects"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("allow-drop-sanitary-objects", true.ToString());
                    userConfigurationRootNode.SubNodes["allow-drop-sanitary-objects"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Default true. The setter writes that default first when the node is missing and then
        /// overwrites it with the requested value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Boolean SnapSanitaryObjectsToTileGrid
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["snap-sanitary-objects-to-tile-grid"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("snap-sanitary-objects-to-tile-grid", true.ToString());
                    return true;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["snap-sanitary-objects-to-tile-grid"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("snap-sanitary-objects-to-tile-grid", true.ToString());
                    userConfigurationRootNode.SubNodes["snap-sanitary-objects-to-tile-grid"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Double with default -1. The getter returns a stored -1 and a freshly created default the
        /// same way, so callers cannot tell them apart.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Double DistanceBetweenWCAndBidet
        {
            get
            {
                try
                {
                    return Double.Parse(userConfigurationRootNode.SubNodes["distance-between-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The -1 default is written through the current culture's formatting. It is
                    // read back with Double.Parse under the same culture.
                    CreateDefaultNode("distance-between-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["distance-between-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("distance-between-wc-bidet", Convert.ToDouble(-1).ToString());
                    userConfigurationRootNode.SubNodes["distance-between-wc-bidet"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Same -1 default and culture-based formatting as the WC and bidet distance above, under
        /// its own key.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Double WidthOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(userConfigurationRootNode.SubNodes["width-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("width-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["width-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("width-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    userConfigurationRootNode.SubNodes["width-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Height counterpart of the mural width. It is stored independently and also defaults to
        /// -1.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Double HeightOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(userConfigurationRootNode.SubNodes["height-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("height-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["height-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("height-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    userConfigurationRootNode.SubNodes["height-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Thickness uses the same -1 default. Only a missing node falls back, and unparsable text
        /// throws FormatException.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public Double ThicknessOfTheMuralBehindWCBidet
        {
            get
            {
                try
                {
                    return Double.Parse(userConfigurationRootNode.SubNodes["thickness-mural-wc-bidet"].Value);
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("thickness-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    return Convert.ToDouble(-1);
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["thickness-mural-wc-bidet"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("thickness-mural-wc-bidet", Convert.ToDouble(-1).ToString());
                    userConfigurationRootNode.SubNodes["thickness-mural-wc-bidet"].Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Flag with default false, following the one-step create in the setter shown below.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool CreateLedLightForBath
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["CreateLedLightForBath"].Value);
                }
                catch (ArchiveFormatException)
                {
                    // The default is kept in a local so that the stored text and the returned
                    // value cannot differ.
                    Boolean value = false;
                    CreateDefaultNode("CreateLedLightForBath", value.ToString());
                    return value;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["CreateLedLightForBath"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    // When the node is missing, it is created directly with the requested value
                    // rather than with the default first.
                    CreateDefaultNode("CreateLedLightForBath", value.ToString());
                }
            }
        }

        /// <summary>
        /// Same shape as the LED flag: default false, held in a local, and a one-step create
        /// holding the requested value.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public bool CreateFootSpaceForBath
        {
            get
            {
                try
                {
                    return Boolean.Parse(userConfigurationRootNode.SubNodes["CreateFootSpaceForBath"].Value);
                }
                catch (ArchiveFormatException)
                {
                    Boolean value = false;
                    CreateDefaultNode("CreateFootSpaceForBath", value.ToString());
                    return value;
                }
            }
            set
            {
                try
                {
                    userConfigurationRootNode.SubNodes["CreateFootSpaceForBath"].Value = value.ToString();
                }
                catch (ArchiveFormatException)
                {
                    CreateDefaultNode("CreateFootSpaceForBath", value.ToString());
                }
            }
        }

        /// <summary>
        /// Double depth stored under separate metric and imperial keys. The defaults are 100 and
        /// 101.6.
        /// </summary>
        [SettingsType(PriteZaSettingsType.Settings)]
        public double BathtubFootSpaceDepth
        {
            get
            {
                // Assigned on every path through both unit branches before the return below.
                double result;
                if (IsImperialMeasurementSystem())
                {
                    // 101.6 is 4 × 25.4, the imperial default expressed in the same unit as the
                    // metric default of 100.
                    double defaultTubFootSpaceDepth = 101.6;
                    try
                    {
                        result = Double.Parse(userConfigurationRootNode.SubNodes["BathtubFootSpaceDepth_I"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("BathtubFootSpaceDepth_I", defaultTubFootSpaceDepth.ToString());
                        // The default is returned as the double itself rather than parsed back
                        // from its text, so culture formatting of "101.6" cannot change the
                        // returned value.
                        result = defaultTubFootSpaceDepth;
                    }
                    catch (FormatException)
                    {
                        CreateDefaultNode("BathtubFootSpaceDepth_I", defaultTubFootSpaceDepth.ToString());
                        result = defaultTubFootSpaceDepth;

                    }
                }
                else
                {
                    try
                    {
                        // The metric key falls back only when the node is missing. Unparsable text
                        // throws, while the imperial branch above resets it.
                        result = Double.Parse(userConfigurationRootNode.SubNodes["BathtubFootSpaceDepth"].Value);
                    }
                    catch (ArchiveFormatException)
                    {
                        CreateDefaultNode("BathtubFootSpaceDepth", "100");
                        // Double.Parse("100") gives 100.0, the metric default just written.
                        result = Double.Parse("100");
                    }
                }
                // Which key was read depends on IsImperialMeasurementSystem at the moment of this
                // call.
                return result;
            }
            // Unlike WallTileViewProjectionLineHeight, this setter never writes a default first. A
            // missing node is created holding the requested value in one step.
            set
            {
                if (IsImperialMeasurementSystem())
                {
                    try
                    {
                        // The current culture is passed explicitly, which matches how Double.Parse
                        // reads the value back in the getter.
                        userConfigurationRootNode.SubNodes["BathtubFootSpaceDepth_I"].Value = value.ToString(CultureInfo.CurrentCulture);
                    }
                    catch (ArchiveFormatException)
                    {
                        // A missing node is created holding the requested value itself. No
                        // separate default is written first.
                        CreateDefaultNode("BathtubFootSpaceDepth_I", value.ToString(CultureInfo.CurrentCulture));
                    }
                }
                else
                {
                    try
                    {
                        // This writes only the metric key. The imperial value stays as it was.
                        userConfigurationRootNode.SubNodes["BathtubFootSpaceDepth"].Value = value.ToString(CultureInfo.CurrentCulture);
                    }
                    catch (ArchiveFormatException)
                    {
                        // The metric node is created holding the requested value, formatted with
                        // the current culture like the imperial branch.
                        CreateDefaultNode("BathtubFootSpaceDepth", value.ToString(CultureInfo.CurrentCulture));
                    }
                }
            }
        }

        #endregion
    }
}
