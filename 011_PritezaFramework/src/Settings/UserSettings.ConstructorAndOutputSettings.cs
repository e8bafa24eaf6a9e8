/*
 * Exposes user configuration values as typed properties, each backed by one named sub-node of
 * userConfigurationRootNode that holds its value as text. Getters parse that text into a string,
 * enum, double or bool. When the node access throws ArchiveFormatException, a getter calls
 * CreateDefaultNode with a default text and returns that default. Setters turn the value into
 * text; on the same exception they either create the node with the default and then write again,
 * or create it directly with the new value. The private fields at the end precompute default
 * texts, most of them through ToString calls that use the current culture.
 */
namespace Priteza.Framework.Settings
{
	public partial class UserSettings
	{
		/// <summary>
		/// static readonly rather than const, so other assemblies read the value at run time
		/// instead of compiling a copy of it into themselves.
		/// </summary>
		public static readonly System.String PelvabexCustomerID = "38721";

		public static readonly System.String NORRINOCustomerID = "48432";

		/// <summary>
		/// The constructor does nothing itself; the field initializers further down run before its
		/// body.
		/// </summary>
		public UserSettings()
		{
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public System.String OrderGroupsInSideExplorer
		{
			// Returns the stored text as is, a semicolon-separated list of group names with no
			// validation. On the exception it writes the default and returns the same literal
			// rather than reading it back.
			get
			{
				try
				{
					return this.userConfigurationRootNode.SubNodes["OrderGroupsInSideExplorer"].Value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("OrderGroupsInSideExplorer", "Sanitary;Armature;Furniture;Accessory;Decoration;Electrical;Heating;Storage;Undefined");
					return "Sanitary;Armature;Furniture;Accessory;Decoration;Electrical;Heating;Storage;Undefined";
				}
			}
			// The value is stored without checking its format. In the catch branch the default
			// node is created first so that the retried write has a node to set; if the retry also
			// throws, the exception reaches the caller.
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["OrderGroupsInSideExplorer"].Value = value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("OrderGroupsInSideExplorer", "Sanitary;Armature;Furniture;Accessory;Decoration;Electrical;Heating;Storage;Undefined");
					this.userConfigurationRootNode.SubNodes["OrderGroupsInSideExplorer"].Value = value;
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public Priteza.Datamodel.Priteza.Datamodel.Tiles.TileSortingTypes DefaultTileSortingType
		{
			get
			{
				try
				{
					// Parses the text as an integer and casts it to the enum without a range
					// check, so a stored "7" yields enum value 7 even if no member has it. Text
					// that is not a number throws FormatException, which is not caught here.
					return (Priteza.Datamodel.Priteza.Datamodel.Tiles.TileSortingTypes) System.Int32.Parse(this.userConfigurationRootNode.SubNodes["DefaultTileSortingType"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultTileSortingType", "1");
					// The fallback returns enum value 1, the same value written into the new node.
					return (Priteza.Datamodel.Priteza.Datamodel.Tiles.TileSortingTypes) System.Int32.Parse("1");
				}
			}
			set
			{
				try
				{
					// Stores the enum's numeric value, not its name; a member with value 2 is
					// saved as "2", which matches what the getter's Int32.Parse expects.
					this.userConfigurationRootNode.SubNodes["DefaultTileSortingType"].Value = ((System.Int32) value).ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultTileSortingType", "1");
					this.userConfigurationRootNode.SubNodes["DefaultTileSortingType"].Value = ((System.Int32) value).ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public Priteza.Datamodel.Priteza.Datamodel.Materials.MaterialSortingTypes DefaultMaterialSortingType
		{
			get
			{
				try
				{
					// Same scheme as the tile sorting setting, but the default is enum value 2.
					return (Priteza.Datamodel.Priteza.Datamodel.Materials.MaterialSortingTypes) System.Int32.Parse(this.userConfigurationRootNode.SubNodes["DefaultMaterialSortingType"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultMaterialSortingType", "2");
					return (Priteza.Datamodel.Priteza.Datamodel.Materials.MaterialSortingTypes) System.Int32.Parse("2");
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["DefaultMaterialSortingType"].Value = ((System.Int32) value).ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultMaterialSortingType", "2");
					this.userConfigurationRootNode.SubNodes["DefaultMaterialSortingType"].Value = ((System.Int32) value).ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public Priteza.Datamodel.Priteza.Datamodel.Tiles.EdgeSortingTypes DefaultEdgeSortingType
		{
			get
			{
				try
				{
					// Same integer-cast scheme; the default is enum value 2.
					return (Priteza.Datamodel.Priteza.Datamodel.Tiles.EdgeSortingTypes) System.Int32.Parse(this.userConfigurationRootNode.SubNodes["DefaultEdgeSortingType"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultEdgeSortingType", "2");
					return (Priteza.Datamodel.Priteza.Datamodel.Tiles.EdgeSortingTypes) System.Int32.Parse("2");
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["DefaultEdgeSortingType"].Value = ((System.Int32) value).ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("DefaultEdgeSortingType", "2");
					this.userConfigurationRootNode.SubNodes["DefaultEdgeSortingType"].Value = ((System.Int32) value).ToString();
				}
			}
		}

		public static readonly System.String BrivaliaCustomerID = "41822";

		/// <summary>
		/// This is the maximum distance required to let a selected tile snap to the tile grid.
		/// </summary>
		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.Double MaxDistanceToFitTileGrid
		{
			get
			{
				try
				{
					// Double.Parse here and value.ToString() in the setter both use the current
					// culture. Text written and read under one culture round-trips; under a
					// comma-decimal culture 0.5 is stored as "0,5".
					return System.Double.Parse(this.userConfigurationRootNode.SubNodes["MaxDistanceToFitTileGrid"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("MaxDistanceToFitTileGrid", "100");
					// After creating the default it re-reads the node instead of parsing the
					// literal, so the result comes from what CreateDefaultNode stored; "100" gives
					// 100.0.
					return System.Double.Parse(this.userConfigurationRootNode.SubNodes["MaxDistanceToFitTileGrid"].Value);
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["MaxDistanceToFitTileGrid"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("MaxDistanceToFitTileGrid", "100");
					this.userConfigurationRootNode.SubNodes["MaxDistanceToFitTileGrid"].Value = value.ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Pathes)]
		public System.String OutputConfigurationsPath
		{
			get
			{
				try
				{
					// Reads the node named OutputConfigurationsFolder, which differs from the
					// property name.
					System.String folder = this.userConfigurationRootNode.SubNodes["OutputConfigurationsFolder"].Value;

					// Adds a backslash unless the text already ends in either separator; "C:\Out"
					// becomes "C:\Out\", while "D:/x/" is returned unchanged.
					if (!folder.EndsWith("\\") && !folder.EndsWith("/"))
					{
						folder += "\\";
					}

					return folder;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					// The default is stored as it is and returned with the "\" the step above
					// appends, since the default folder has no trailing separator.
					this.CreateDefaultNode("OutputConfigurationsFolder", this.DefaultOutputConfigurationsPath);
					return this.DefaultOutputConfigurationsPath + "\\";
				}
			}
			set
			{
				try
				{
					// The path is stored exactly as given; the trailing separator is only added
					// when it is read.
					this.userConfigurationRootNode.SubNodes["OutputConfigurationsFolder"].Value = value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					// In this branch the node is created directly with the new value, so no second
					// write is needed.
					this.CreateDefaultNode("OutputConfigurationsFolder", value);
				}
			}
		}

		public System.String DefaultOutputConfigurationsPath
		{
			get
			{
				// Computed on every call and never stored. Because the last part is
				// "Configurations", the result has no trailing separator, which is why the getter
				// above appends one.
				return System.IO.Path.Combine(Priteza.Framework.Settings.AllUsersDataPaths.OutputDirectoryPath, "Configurations");
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public System.String StandardOutputScales
		{
			get
			{
				try
				{
					// Returns the raw semicolon-separated list; splitting it and parsing the
					// numbers is left to callers.
					return this.userConfigurationRootNode.SubNodes["StandardOutputScales"].Value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					// Default list "2;4;5;10;20;25;30;35;40;50;100", written to the node and
					// returned as the same literal.
					this.CreateDefaultNode("StandardOutputScales", "2;4;5;10;20;25;30;35;40;50;100");
					return "2;4;5;10;20;25;30;35;40;50;100";
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["StandardOutputScales"].Value = value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("StandardOutputScales", "2;4;5;10;20;25;30;35;40;50;100");
					this.userConfigurationRootNode.SubNodes["StandardOutputScales"].Value = value;
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public System.Boolean SaveOutputSettingsWithProject
		{
			get
			{
				try
				{
					// The node name comes from the constant used here. Boolean.Parse ignores case,
					// so the default "false" and the "True"/"False" that the setter writes both
					// parse. Any other text throws FormatException, which is not caught.
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode(KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT, "false");
					return System.Boolean.Parse("false");
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes[KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode(KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT, "false");
					this.userConfigurationRootNode.SubNodes[KEY_CFG_MUST_SAVE_OUTPUT_SETTINGS_WITH_PROJECT].Value = value.ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.Boolean PlaceGroupsFromActiveBasket
		{
			get
			{
				try
				{
					// Same boolean scheme; the fallback returns the literal false instead of
					// parsing the stored text.
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes["PlaceGroupsFromActiveBasket"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("PlaceGroupsFromActiveBasket", "false");
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["PlaceGroupsFromActiveBasket"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("PlaceGroupsFromActiveBasket", "false");
					this.userConfigurationRootNode.SubNodes["PlaceGroupsFromActiveBasket"].Value = value.ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.String SortedIDMCombinationObjectFilters
		{
			get
			{
				try
				{
					// The default here is an empty string, returned directly.
					return this.userConfigurationRootNode.SubNodes["SortedIDMCombinationObjectFilters"].Value;
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("SortedIDMCombinationObjectFilters", "");
					return "";
				}
			}
			set
			{
				try
				{
					// ToString on a string returns the same text, so a null value throws
					// NullReferenceException before the node is touched.
					this.userConfigurationRootNode.SubNodes["SortedIDMCombinationObjectFilters"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("SortedIDMCombinationObjectFilters", "");
					this.userConfigurationRootNode.SubNodes["SortedIDMCombinationObjectFilters"].Value = value.ToString();
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.Boolean UseCacheForProjectFolderTree
		{
			get
			{
				try
				{
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_USE_CACHE_FOR_PROJECT_FOLDER_TREE].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					// The default is written as false.ToString(), that is "False", which
					// Boolean.Parse accepts.
					this.CreateDefaultNode(KEY_CFG_USE_CACHE_FOR_PROJECT_FOLDER_TREE, false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes[KEY_CFG_USE_CACHE_FOR_PROJECT_FOLDER_TREE].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					// Creates the node with the new value itself rather than with the default.
					this.CreateDefaultNode(KEY_CFG_USE_CACHE_FOR_PROJECT_FOLDER_TREE, value.ToString());
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public System.Boolean AutoDetectJointColor
		{
			get
			{
				try
				{
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes["AutoDetectJointColor"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("AutoDetectJointColor", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["AutoDetectJointColor"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("AutoDetectJointColor", value.ToString());
				}
			}
		}

        [Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
        public System.Boolean ShowPriceButton
        {
            get
            {
                try
                {
                    // Key taken from the constant; same pattern as the other flags that default to
                    // false.
                    return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_SHOW_PRICE_BUTTON].Value);
                }
                catch (Priteza.Framework.Archive.ArchiveFormatException)
                {
                    this.CreateDefaultNode(KEY_CFG_KEY_SHOW_PRICE_BUTTON, false.ToString());
                    return false;
                }
            }
            set
            {
                try
                {
                    this.userConfigurationRootNode.SubNodes[KEY_CFG_KEY_SHOW_PRICE_BUTTON].Value = value.ToString();
                }
                catch (Priteza.Framework.Archive.ArchiveFormatException)
                {
                    this.CreateDefaultNode(KEY_CFG_KEY_SHOW_PRICE_BUTTON, value.ToString());
                }
            }
        }

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.Boolean MaskPriceButton
		{
			get
			{
				try
				{
					// Stored in its own node; nothing in this code links it to ShowPriceButton.
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes["MaskPriceButton"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("MaskPriceButton", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["MaskPriceButton"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("MaskPriceButton", value.ToString());
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Internal)]
		public System.Boolean WriteDebugLog
		{
			get
			{
				try
				{
					// The node name "write_debug_log" differs from the property name, so code that
					// reads the node tree directly must use that name.
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes["write_debug_log"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("write_debug_log", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["write_debug_log"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("write_debug_log", value.ToString());
				}
			}
		}

		[Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Settings)]
		public System.Boolean AddGaebToProjectArchive
		{
			get
			{
				try
				{
					// Same boolean pattern; on the exception the node is created with "False" and
					// false is returned.
					return System.Boolean.Parse(this.userConfigurationRootNode.SubNodes["AddGaebToProjectArchive"].Value);
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("AddGaebToProjectArchive", false.ToString());
					return false;
				}
			}
			set
			{
				try
				{
					this.userConfigurationRootNode.SubNodes["AddGaebToProjectArchive"].Value = value.ToString();
				}
				catch (Priteza.Framework.Archive.ArchiveFormatException)
				{
					this.CreateDefaultNode("AddGaebToProjectArchive", value.ToString());
				}
			}
		}

		/// <summary>
		/// Default texts below. Some are readonly and some are not, so only the readonly ones are
		/// fixed after construction.
		/// </summary>
		private readonly System.String defaultMeasurementSystem = Unit.MeasurementSystem.Metric.ToString();

		/// <summary>
		/// Default length unit text "cm".
		/// </summary>
		private System.String defaultLengthUnit = "cm";

		private System.String defaultCurrencyCode = Priteza.Datamodel.Details.Currency.Default.Code;

		private System.String defaultEmptyText = "";

		/// <summary>
		/// The descriptor's ToString result is stored, so its exact format is decided by
		/// SkinDescriptor.
		/// </summary>
		private System.String defaultSkin = new Priteza.Framework.Descriptor.SkinDescriptor(new System.Version("0.1"), "Default").ToString();

		/// <summary>
		/// Same approach with EditionDescriptor, version "0.0" and "edition.xml".
		/// </summary>
		private System.String defaultEdition = new Priteza.Framework.Descriptor.EditionDescriptor(new System.Version("0.0"), "edition.xml").ToString();

		private System.String defaultGraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Default.ToString();

		private readonly System.String default2500 = "2500";

		/// <summary>
		/// Converted with the current culture, so the text is "2438.4" or "2438,4" depending on the
		/// decimal separator.
		/// </summary>
		private readonly System.String default2438A = 2438.4.ToString();

		private readonly System.String default150 = "150";

		private readonly System.String default152 = 152.4.ToString();

		private System.String defaultFalseText = "false";

		private System.String default2000 = "2000";

		private System.String default2032 = "2032";

		private readonly System.String default800 = "800";

		private readonly System.String default914 = 914.4.ToString();

		private readonly System.String default812 = 812.8.ToString();

		private readonly System.String default76 = 76.2.ToString();

		private readonly System.String default50A = 50.8.ToString();

		/// <summary>
		/// Holds the same value as default50A.
		/// </summary>
		private readonly System.String default50B = 50.8.ToString();

		private readonly System.String default25 = 25.4.ToString();

		private readonly System.String default6 = 6.35.ToString();

		private readonly System.String default101A = 101.6.ToString();

		private readonly System.String default1625 = 1625.6.ToString();

		private readonly System.String default203A = 203.2.ToString();

		/// <summary>
		/// Unlike the fields around it, this one is formatted with the invariant culture; for the
		/// integer 5 the text is "5" either way.
		/// </summary>
		private System.String default5 = 5.ToString(System.Globalization.CultureInfo.InvariantCulture);

		private System.String defaultTileRange = TileRange.Actual.ToString();

		/// <summary>
		/// Kept as a digit string; nothing here converts it.
		/// </summary>
		private System.String defaultTicks = "630822816000000000";

		private System.String defaultListViewMode = ListViewMode.Thumbnails.ToString();

		private System.Boolean defaultEnabled = true;

		/// <summary>
		/// Formats two enum values cast from 1 and 8 and joins them with ", ". Each part shows the
		/// member name when the enum defines that value, and otherwise the number.
		/// </summary>
		private readonly System.String defaultSanitaryDescriptionItems = System.String.Format("{0}, {1}", (Priteza.Datamodel.Priteza.Datamodel.Sanitary.SanitaryDescriptionItem) 1, (Priteza.Datamodel.Priteza.Datamodel.Sanitary.SanitaryDescriptionItem) 8);

		private readonly System.String default203B = 203.2.ToString();

		private readonly System.String default203C = 203.2.ToString();

		/// <summary>
		/// Also used by default1219B, which has the same value.
		/// </summary>
		private readonly System.String default1219A = 1219.2.ToString();

		private readonly System.String default406A = 406.4.ToString();

		private readonly System.String default406B = 406.4.ToString();

		private readonly System.String default1219B = 1219.2.ToString();

		private readonly System.String default304A = 304.8.ToString();

		private readonly System.String default304B = 304.8.ToString();

		private readonly System.String default2438B = 2438.4.ToString();

		private readonly System.String default304C = 304.8.ToString();

		private readonly System.String default101B = 101.6.ToString();

		private readonly System.String default203D = 203.2.ToString();

		private readonly System.String default609 = 609.6.ToString();

		private readonly System.String default15 = 15.2.ToString();

		/// <summary>
		/// Held as a Double, not as text like its neighbours, so any use of it as a node value
		/// needs a conversion.
		/// </summary>
		private System.Double default5000 = 5000;

		private readonly System.String default12A = 12.7.ToString();

		private readonly System.String default50C = 50.8.ToString();

		/// <summary>
		/// Casts 2 and, on the next field, 3 to LineThickness and stores the resulting text, which
		/// is the member name when one is defined.
		/// </summary>
		private readonly System.String defaultLineThickness = ((Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness) 2).ToString();

		private readonly System.String defaultStrongLineThickness = ((Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness) 3).ToString();

		private readonly System.String default12B = 12.7.ToString();

		/// <summary>
		/// Current-culture conversion again, giving "2.5" or "2,5".
		/// </summary>
		private readonly System.String default2_5 = 2.5.ToString();

		/// <summary>
		/// Der Delegaten für einen Event, der ausgelöst wird, wenn für Module die Einstellungen geladen worden sind.
		/// </summary>
		public delegate void ModulePropertiesLoadedHandler();
	}
}
