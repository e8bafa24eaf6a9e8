/*
 * Serves the output symbol library from the file system. Each sub-folder of the user's
 * OutputSymbolsPath becomes a brand, each sub-folder of a brand becomes a series, and each symbol
 * or label file becomes a database object paired with a same-named .jpg preview. Every lookup
 * reads the directories again through Directory calls, so results follow the current disk contents
 * and user settings rather than a cache. A brand folder ending in "Labels" is redirected to
 * OutputLabelsFolderPath and its objects are read as .xml files, while other folders use the
 * symbol file extension. Display names for brands and objects come from GetOutputSymbolName, which
 * maps known names to localized strings and passes any other name through.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Utils;
using System.Web;
using Priteza.Datamodel.Database;
using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel;
using System.IO;
using System.Diagnostics.Eventing;
using System.Windows.Interop;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Util;
using System.Windows.Documents;

namespace Priteza.Framework.DB.Managers
{
	/// <summary>
	/// Implements the BaseDBManager lookups for the symbol library; apart from the DatabaseInfo set
	/// in the constructor it declares no instance fields, and its static members ReadonlyNames,
	/// GetOutputSymbolName and CreateSymbolImage can be used without an instance.
	/// </summary>
	public class OutputSymbolsDatabaseManager : BaseDBManager
	{
		public OutputSymbolsDatabaseManager()
			: base()
		{
			// Registers this manager as the SymbolLibrary database, named with the localized
			// SYMBOL_LIBRARY string as it reads at construction time; ChangeLanguage refreshes
			// that name afterwards.
			base.DatabaseInfo = new DatabaseInfo(DatabaseTypes.SymbolLibrary, FrameworkStrings.SYMBOL_LIBRARY, true, true);
		}

		protected override void ChangeLanguage()
		{
			// Re-reads FrameworkStrings.SYMBOL_LIBRARY so the database name follows the strings'
			// current language; without it the name would stay in the language that was active
			// when the manager was built.
			DatabaseInfo.SetName(FrameworkStrings.SYMBOL_LIBRARY);
		}

		/// <summary>
		/// The brands for symbols are the directories in the PathToOutputSymbols.
		/// </summary>
		/// <returns></returns>
		public override List<IDatabaseBrand> GetBrands()
		{
			List<IDatabaseBrand> brands = new List<IDatabaseBrand>();
			// The root is read from the current user settings on every call, so a changed setting
			// takes effect on the next listing without rebuilding the manager.
			string outputSymbolsPath = Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath;
			if (!Directory.Exists(outputSymbolsPath))
			{
				// A missing, null or empty root yields an empty list instead of an exception from
				// Directory.GetDirectories below.
				return brands;
			}
			List<string> list = new List<string>(Directory.GetDirectories(outputSymbolsPath));
			// Sort uses the default string comparer; because every entry shares the same parent
			// path, this orders brands by folder name, e.g. "...\Electrical Symbols" before
			// "...\General".
			list.Sort();
			foreach (string entry in list)
			{
				// The last path segment serves both as the brand's folder name and as the key for
				// its display name.
				string folderName = Path.GetFileName(entry);
				string pathToFolder = entry;
				// EndsWith is case-sensitive and matches any folder whose name ends in "Labels";
				// such a brand keeps its folder name but reads its contents from
				// OutputLabelsFolderPath, the same path GetFileExtension recognizes when it
				// switches to .xml files.
				if (entry.EndsWith("Labels"))
				{
					pathToFolder = Get.PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath;
				}
				// The third argument is the display name, e.g. a folder "Water Symbols" is shown
				// as FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_WATER_SYMBOLS, while an unknown folder
				// "My Set" is shown as "My Set".
				OutputSymbolsDatabaseBrand outputSymbolDatabaseBrand = new OutputSymbolsDatabaseBrand(pathToFolder, folderName, GetOutputSymbolName(folderName));
				brands.Add(outputSymbolDatabaseBrand);
			}
			return brands;
		}

		/// <summary>
		/// Retrieves a single brand by its ID.
		/// </summary>
		/// <param name="barndID">The brand identifier.</param>
		/// <returns>IDatabaseBrand.</returns>
		public override IDatabaseBrand GetBrand(string barndID)
		{
			// Rebuilds the full brand list from disk for each lookup, then compares upper-cased
			// IDs so "general" finds an ID "General"; the first match wins, and null is returned
			// when nothing matches or the root is missing. A null barndID throws on ToUpper only
			// when at least one brand exists.
			foreach (IDatabaseBrand brand in GetBrands())
			{
				if (brand.ID.ToUpper() == barndID.ToUpper())
				{
					return brand;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the sub folders of the given brand as series; read-only brands return an empty list.
		/// Using GetDatabaseObjects(IDatabaseBrand databaseBrand) to access all symbols within the given IDatabaseBrand.
		/// </summary>
		/// <param name="dbBrand"></param>
		/// <returns></returns>
		public override List<IDatabaseSeries> GetSeries(IDatabaseBrand dbBrand)
		{
			List<IDatabaseSeries> series = new List<IDatabaseSeries>();
			// The ID is upper-cased with the current culture before the case-sensitive Contains,
			// and all ReadonlyNames entries are upper case; those built-in brands expose no
			// series, so their symbols are reached only through
			// GetDatabaseObjects(IDatabaseBrand).
			if (OutputSymbolsDatabaseManager.ReadonlyNames.Contains(dbBrand.ID.ToUpper()))
			{
				return series;
			}

			// Requires an OutputSymbolsDatabaseBrand: any other IDatabaseBrand makes the cast null
			// and the dereference throw NullReferenceException, and a PathToFolder that no longer
			// exists makes Directory.GetDirectories throw.
			List<string> list = new List<string>(Directory.GetDirectories((dbBrand as OutputSymbolsDatabaseBrand).PathToFolder));
			// Sorted like the brands, so series appear in folder-name order within their brand.
			list.Sort();
			foreach (string entry in list)
			{
				string serieName = Path.GetFileName(entry);
				// Each series keeps its full folder path, which
				// GetDatabaseObjects(IDatabaseSeries) later scans; the name passed is the bare
				// folder name and is not run through GetOutputSymbolName.
				OutputSymbolsDatabaseSeries outputSymbolDatabaseSeries = new OutputSymbolsDatabaseSeries(entry, serieName);
				series.Add(outputSymbolDatabaseSeries);
			}
			return series;
		}

		/// <summary>
		/// Retrieves a single series of a brand by its ID.
		/// </summary>
		/// <param name="dbBrand">The database brand.</param>
		/// <param name="seriesID">The series identifier.</param>
		/// <returns>IDatabaseSeries.</returns>
		public override IDatabaseSeries GetSeries(IDatabaseBrand dbBrand, string seriesID)
		{
			// Unlike GetSeries(IDatabaseBrand), this overload neither consults ReadonlyNames nor
			// sorts, and it compares names case-sensitively, so seriesID "switches" does not find
			// a folder "Switches", while a read-only brand can still return a series here.
			List<string> list = new List<string>(Directory.GetDirectories((dbBrand as OutputSymbolsDatabaseBrand).PathToFolder));
			foreach (string entry in list)
			{
				string serieName = Path.GetFileName(entry);
				if (serieName == seriesID)
				{
					return new OutputSymbolsDatabaseSeries(entry, serieName);
				}
			}
			// Null when no direct sub-folder of the brand has exactly that name.
			return null;
		}

		/// <summary>
		/// Retrieves a List of Output Symbols by a series.
		/// </summary>
		/// <param name="databaseSeries">The database series.</param>
		/// <returns>List{IDatabaseObject}.</returns>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseSeries databaseSeries)
		{
			// Expects a series created by GetSeries; the cast yields null for any other type, and
			// osds.PathToFolder then throws NullReferenceException.
			OutputSymbolsDatabaseSeries osds = databaseSeries as OutputSymbolsDatabaseSeries;
			return GetDatabaseObjectsEx(osds.PathToFolder);
		}

		/// <summary>
		/// Retrieves a List of Output Symbols by a brand.
		/// </summary>
		/// <param name="databaseBrand">The database brand.</param>
		/// <returns>List{IDatabaseObject}.</returns>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseBrand databaseBrand)
		{
			// Same cast rule as the series overload; for a labels brand PathToFolder is the
			// redirected OutputLabelsFolderPath, so its .xml labels are listed.
			OutputSymbolsDatabaseBrand osdb = databaseBrand as OutputSymbolsDatabaseBrand;
			return GetDatabaseObjectsEx(osdb.PathToFolder);
		}

		/// <summary>
		/// Filtering is not supported for Output Symbols.
		/// </summary>
		/// <param name="databaseFilters">The database filters.</param>
		/// <returns>Always null.</returns>
		public override List<IDatabaseObject> GetDatabaseObjects(IDatabaseFilters databaseFilters)
		{
			// Returns null rather than an empty list, so callers passing filters must check for
			// null before iterating.
			return null;
		}

		/// <summary>
		/// Retrieves a List of Database Objects in a String path to Folder.
		/// </summary>
		/// <param name="pathToFolder">The path to folder.</param>
		/// <returns>List{IDatabaseObject}.</returns>
		private List<IDatabaseObject> GetDatabaseObjectsEx(string pathToFolder)
		{
			List<IDatabaseObject> list = new List<IDatabaseObject>();
			// The extension is chosen from the top folder: the labels folder gives "*.xml", any
			// other folder gives the symbol file extension.
			List<string> files = new List<string>(Directory.GetFiles(pathToFolder, "*." + GetFileExtension(pathToFolder)));
			string[] directories = Directory.GetDirectories(pathToFolder);// we want to access all symbols within the given IDatabaseBrand.
			foreach (string directory in directories) // therefore the content within series should be include.
			{
				// Only one level of sub-folders is scanned, so a brand sees its own files plus
				// those of each series while deeper folders are skipped; the pattern still uses
				// the top folder's extension, so series inside the labels folder are searched for
				// .xml files too.
				string[] innerFolderFiles = Directory.GetFiles(directory, "*." + GetFileExtension(pathToFolder));
				files.AddRange(innerFolderFiles);
			}

			// Files from the top folder come first, then each sub-folder's files in the order
			// GetDirectories returned them; this list is not sorted.
			foreach (string entry in files)
			{
				// The file name without extension is both the object's name and the key for its
				// display name, e.g. "...\Electrical Symbols\Switch 2 Poles" plus extension gives
				// "Switch 2 Poles" and FrameworkStrings.DOUBLE_POWER_SWITCH.
				string serieName = Path.GetFileNameWithoutExtension(entry);
				// The preview path swaps the dotted extension for ".jpg" by string replacement
				// across the whole path, e.g. "...\Labels\Arrow.xml" becomes
				// "...\Labels\Arrow.jpg"; nothing checks that the .jpg exists.
				string path = entry.Replace("." + GetFileExtension(pathToFolder), ".jpg");
				OutputSymbolsDatabaseObject outputSymbolDatabaseObject = new OutputSymbolsDatabaseObject(entry, serieName, GetOutputSymbolName(serieName), path);
				list.Add(outputSymbolDatabaseObject);
			}
			
			return list;
		}

		#region Dotdt

		/// <summary>
		/// Folder name that GetFileExtension compares exactly and case-sensitively when choosing
		/// .xml.
		/// </summary>
		protected string LabelsFolderName { get { return "Labels"; } }

		/// <summary>
		/// Extension without the dot; callers prepend "*." for search patterns or "." for
		/// replacement.
		/// </summary>
		protected string XmlExtension { get { return "xml"; } }

		/// <summary>
		/// Chooses the extension, without a dot, in two steps: an exact match with the configured
		/// OutputLabelsFolderPath, then a last path segment equal to "Labels"; anything else gets
		/// OutputSymbolConstructor.SymbolFileExtension. E.g. "D:\Symbols\Labels" gives "xml" even
		/// when the labels setting points elsewhere, while "D:\Symbols\labels" gives the symbol
		/// extension unless it equals the setting.
		/// </summary>
		protected string GetFileExtension(string folderPath)
		{
			// Labels are provided as .xml
			if (folderPath == Get.PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath)
			{
				return XmlExtension;
			}

			// Path.GetFileName returns the last segment, or an empty string when the path ends in
			// a separator, in which case the symbol extension is used.
			string folderName = Path.GetFileName(folderPath);
			if (folderName == LabelsFolderName)
			{
				return XmlExtension;
			}

			return OutputSymbolConstructor.SymbolFileExtension;
		}

		/// <summary>
		/// Creates the image for the given symbol.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>Image.</returns>
		public static Image CreateSymbolImage(string path, int size)
		{
			// The path is relative to OutputSymbolsPath and lacks the extension, e.g.
			// "General\Clock" with size 48 reads "<OutputSymbolsPath>\General\Clock.jpg";
			// Path.Combine returns path unchanged when it is rooted.
			string symbolPath = Path.Combine(Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath, path + ".jpg");

			Image img = null;

			if (File.Exists(symbolPath))
			{
				// If the read leaves img null, the method returns null just as for a missing file.
				ImageUtil.TryReadImageFromFile(symbolPath, out img, true);
				if (img != null)
				{
					// Scales to a size×size square regardless of the source's aspect ratio, e.g. a
					// 200×100 preview becomes 32×32 for size 32; size must be positive for the
					// Bitmap constructor to succeed.
					img = new Bitmap(img, new System.Drawing.Size(size, size));
				}
			}
			else
			{
				// A missing preview file gives null, so callers must handle symbols without an
				// image.
				return null;
			}

			return img;
		}
		
		/// <summary>
		/// Backing list for ReadonlyNames, created on first access and shared by all instances of
		/// the class.
		/// </summary>
		private static List<string> _readonlyNames;

		/// <summary>
        /// Assure that symbols all new readonly symbol names are not allowed to be CRUD 
        /// </summary>
        /// <value>The readonly names.</value>
        public static List<string> ReadonlyNames
        {
            get
            {
                // Filled once on first read; later reads return the same list object, so a caller
                // that adds or removes entries changes the read-only set for every user of this
                // class.
                if (_readonlyNames == null)
                {
                    _readonlyNames = new List<string>();
                    // Entries are upper case because GetSeries upper-cases the brand ID before the
                    // case-sensitive Contains; they equal the keys of the first eight cases in
                    // GetOutputSymbolName.
                    _readonlyNames.Add("CUSTOM");
                    _readonlyNames.Add("LABELS");
                    _readonlyNames.Add("WATER SYMBOLS");
                    _readonlyNames.Add("GENERAL");
                    _readonlyNames.Add("ELECTRICAL SYMBOLS");
                    _readonlyNames.Add("LETTERS AND NUMBERS");
                    _readonlyNames.Add("PLUMBING SYMBOLS");
                    _readonlyNames.Add("SECURITY SYMBOLS");
                }
                return _readonlyNames;
            }
        }

		/// <summary>
		/// Maps a folder or file name to its display name. The name is upper-cased with the
		/// invariant culture so the lookup ignores case, e.g. "Water Symbols" and "WATER SYMBOLS"
		/// both give OUTPUT_SYMBOLS_FOLDER_WATER_SYMBOLS, and a name without a case is returned
		/// unchanged in its original casing. A null fileName throws NullReferenceException.
		/// </summary>
		public static string GetOutputSymbolName(string fileName)
		{
			// The invariant culture keeps the upper-casing, and therefore the matching, the same
			// whatever locale the user runs.
			switch (fileName.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
			{
				// The first eight cases are the brand folder names held in ReadonlyNames; the
				// remaining cases name individual symbol files.
				case "CUSTOM": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_CUSTOM;
				case "LABELS": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_LABELS;
				case "WATER SYMBOLS": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_WATER_SYMBOLS;
				case "GENERAL": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_GENERAL;
				case "ELECTRICAL SYMBOLS": return FrameworkStrings.OUTPUT_SYMBOL_ELECTRICAL_SYMBOLS;
				case "LETTERS AND NUMBERS": return FrameworkStrings.OUTPUT_SYMBOL_LETTERTS_AND_NUMBERS;
				case "PLUMBING SYMBOLS": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_PLUMBING;
				case "SECURITY SYMBOLS": return FrameworkStrings.OUTPUT_SYMBOLS_FOLDER_SECURITY;
				// A key must match the whole upper-cased name, spaces and punctuation included,
				// e.g. "3-Way Valve" matches here but "3 Way Valve" falls to the default.
				case "3-WAY VALVE": return FrameworkStrings.OUTPUT_3WAY_VALVE;
				case "4-WAY VALVE": return FrameworkStrings.OUTPUT_4WAY_VALVE;
				case "ACCUMULATOR": return FrameworkStrings.OUTPUT_ACCUMULATOR;
				case "AERATOR, FLOW FORM": return FrameworkStrings.OUTPUT_AERATOR_FLOW_FORM;
				case "ANGLE VALVE": return FrameworkStrings.OUTPUT_ANGLE_VALVE;
				case "AP": return FrameworkStrings.OUTPUT_AP;
				case "AP HOTEL": return FrameworkStrings.OUTPUT_AP_HOTEL;
				case "AP INTERN": return FrameworkStrings.OUTPUT_AP_INTERN;
				case "AP SU K": return FrameworkStrings.OUTPUT_AP_SU_K;
				case "ATTACHMENT POINT": return FrameworkStrings.ATTACHMENT_POINT;
				case "BACKFLOW PREVENTER": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER;
				case "BACKFLOW PREVENTER ABBREVIATION": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER_ABBREVIATION;
				case "BACKFLOW PREVENTER BASIC SYMBOL": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER_BASIC_SYMBOL;
				case "BACKFLOW PREVENTER KRV": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER_KRV;
				case "BACKFLOW PREVENTER RF": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER_RF;
				case "BACKFLOW PREVENTER SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_BACKFLOW_PREVENTER_SIMPLIFIED_REPRESENTATION;
				case "BOILER, DIRECTLY HEATED": return FrameworkStrings.OUTPUT_BOILER_DIRECTLY_HEATED;
				case "BOOSTER STATION": return FrameworkStrings.OUTPUT_BOOSTER_STATION;
				case "BRACHN DOUBLE SIDE": return FrameworkStrings.OUTPUT_BRACHN_DOUBLE_SIDE;
				case "BURGLAR ALARM SYSTEM": return FrameworkStrings.OUTPUT_BURGLAR_ALARM_SYSTEM;
				case "BUTTON 2": return FrameworkStrings.OUTPUT_BUTTON_2;
				case "BUTTON 4": return FrameworkStrings.OUTPUT_BUTTON_4;
				case "BUTTON 8": return FrameworkStrings.OUTPUT_BUTTON_8;
				case "BUTTON SENSOR": return FrameworkStrings.OUTPUT_BUTTON_SENSOR;
				case "CALORIMETERS": return FrameworkStrings.OUTPUT_CALORIMETERS;
				case "CAMERA 2": return FrameworkStrings.OUTPUT_CAMERA_2;
				case "CAMERA": return FrameworkStrings.OUTPUT_CAMERA;
				case "CEILING BLOCK-OUT": return FrameworkStrings.OUTPUT_CEILING_BLOCKOUT;
				case "CEILING DIFFUSER": return FrameworkStrings.OUTPUT_SYMBOL_CEILING_DIFFUSER;
				case "CEILING LIGHT CONNECTION": return FrameworkStrings.CEILING_LIGHT_CONNECTION;
				case "CENTRAL CONDUIT BOX": return FrameworkStrings.CENTRAL_CONDUIT_BOX;
				case "CLOCK": return FrameworkStrings.CLOCK_TIMER_SWITCH;
				case "COLD DRINKING WATER PIPELINE": return FrameworkStrings.OUTPUT_COLD_DRINKING_WATER_PIPELINE;
				case "COMBINATION HORIZONTAL VERTICAL": return FrameworkStrings.OUTPUT_SYMBOL_COMBINATION_HORIZONTAL_VERTICAL;
				case "CONNECTION FOR MEASURING INSTRUMENT": return FrameworkStrings.OUTPUT_CONNECTION_FOR_MEASURING_INSTRUMENT;
				case "CONNECTION POINT WIRED": return FrameworkStrings.CONNECTION_POINT_WIRED;
				case "CONNECTOR DISHWASHER": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_DISHWASHER;
				case "CONNECTOR HEATING PLANT": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_HEATING_PLANT;
				case "CONNECTOR MICROWAVE": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_MICROWAVE;
				case "CONNECTOR OVEN": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_OVEN;
				case "CONNECTOR REFRIGERATOR": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_REFRIGERATOR;
				case "CONNECTOR STOVE": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_STOVE;
				case "CONNECTOR TUMBLE DRYER": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_TUMBLE_DRYER;
				case "CONNECTOR WASHING MACHINE": return FrameworkStrings.OUTPUT_SYMBOL_CONNECTOR_WASHING_MACHINE;
				case "CROSS LINE (WITHOUT CONNECTION)": return FrameworkStrings.OUTPUT_CROSS_LINE_WITHOUT_CONNECTION;
				case "DETACHABLE CONNECTION": return FrameworkStrings.OUTPUT_DETACHABLE_CONNECTION;
				case "DIMMING ACTUATOR": return FrameworkStrings.OUTPUT_DIMMING_ACTUATOR;
				case "DISPLAY OR REGISTRY INSTRUMENT": return FrameworkStrings.OUTPUT_DISPLAY_OR_REGISTRY_INSTRUMENT;
				case "DISPLAY UNIT": return FrameworkStrings.OUTPUT_DISPLAY_UNIT;
				case "DOOR TERMINAL ": return FrameworkStrings.OUTPUT_DOOR_TERMINAL;
				case "DOORBELL": return FrameworkStrings.OUTPUT_SYMBOL_DOORBELL;
				case "DOUBLE SOCKET VERTICAL": return FrameworkStrings.OUTPUT_SYMBOL_DOUBLE_SOCKET_VERTICAL;
				case "DRAIN VALVE": return FrameworkStrings.OUTPUT_DRAIN_VALVE;
				case "DRAIN VALVE ALTERNATIVE": return FrameworkStrings.OUTPUT_DRAIN_VALVE_ALTERNATIVE;
				case "DRAIN VALVE WITH HOSE CONNECTION": return FrameworkStrings.OUTPUT_DRAIN_VALVE_WITH_HOSE_CONNECTION;
				case "DRINKING WATER PIPE CIRCULATION DN15": return FrameworkStrings.OUTPUT_DRINKING_WATER_PIPE_CIRCULATION_DN15;
				case "EARTH GROUND": return FrameworkStrings.OUTPUT_SYMBOL_EARTH_GROUND;
				case "ELECTRICAL SEPARATION INSULATION PIECE": return FrameworkStrings.OUTPUT_SYMBOL_ELECTRICAL_SEPARATION_INSULATION;
				case "EMERGENCY LIGHT WITH BUILT-IN POWER SUPPLY": return FrameworkStrings.OUTPUT_EMERGENCY_LIGHT_WITH_BUILTIN_POWER_SUPPLY;
				case "ENERGY-SAVING TERMINAL ": return FrameworkStrings.OUTPUT_ENERGYSAVING_TERMINAL;
				case "ETHERNET OUTLET": return FrameworkStrings.OUTPUT_ETHERNET_OUTLET;
				case "ETHERNET OUTLET 2": return FrameworkStrings.OUTPUT_ETHERNET_OUTLET_2;
				case "EXPANSION BEND": return FrameworkStrings.OUTPUT_EXPANSION_BEND;
				case "FIRE ALARM AUTOMATED": return FrameworkStrings.OUTPUT_FIRE_ALARM_AUTOMATED;
				case "FIRE ALARM MANUAL MODE": return FrameworkStrings.OUTPUT_FIRE_ALARM_MANUAL_MODE;
				case "FIRE ALARM SYSTEM": return FrameworkStrings.OUTPUT_FIRE_ALARM_SYSTEM;
				case "FLAME DETECTOR": return FrameworkStrings.OUTPUT_FLAME_DETECTOR;
				case "FLOOR APERTURE": return FrameworkStrings.OUTPUT_FLOOR_APERTURE;
				case "FLOOR BLOCK-OUT": return FrameworkStrings.OUTPUT_FLOOR_BLOCKOUT;
				case "FLUORESCENCE LAMP DOUBLE FLAMING": return FrameworkStrings.OUTPUT_FLUORESCENCE_LAMP_DOUBLE_FLAMING;
				case "FLUORESCENCE LAMP SINGLE FLAMING": return FrameworkStrings.OUTPUT_FLUORESCENCE_LAMP_SINGLE_FLAMING;
				case "FLUSHING TANK": return FrameworkStrings.OUTPUT_FLUSHING_TANK;
				case "FLUSHING TANK S (SURFACE-MOUNTED)": return FrameworkStrings.OUTPUT_FLUSHING_TANK_S_SURFACEMOUNTED;
				case "FLUSHING TANK UP (FLUSH-MOUNTED)": return FrameworkStrings.OUTPUT_FLUSHING_TANK_UP_FLUSHMOUNTED;
				case "FLUSHING VALVE": return FrameworkStrings.OUTPUT_FLUSHING_VALVE;
				case "FLUSHING VALVE ABBREVIATION": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_ABBREVIATION;
				case "FLUSHING VALVE BASIC SYMBOL": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_BASIC_SYMBOL;
				case "FLUSHING VALVE DS (SURFACE-MOUNTED VERSION)": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_DS_SURFACEMOUNTED_VERSION;
				case "FLUSHING VALVE DS-UP": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_DSUP;
				case "FLUSHING VALVE SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_SIMPLIFIED_REPRESENTATION;
				case "FLUSHING VALVE UP (FLUSH-MOUNTED)": return FrameworkStrings.OUTPUT_FLUSHING_VALVE_UP_FLUSHMOUNTED;
				case "FREEWHEEL, SYSTEM SEPARATION": return FrameworkStrings.OUTPUT_FREEWHEEL_SYSTEM_SEPARATION;
				case "GATE VALVE": return FrameworkStrings.OUTPUT_GATE_VALVE;
				case "GENERAL DEVICE, WITH ROTATING PARTS": return FrameworkStrings.OUTPUT_GENERAL_DEVICE_WITH_ROTATING_PARTS;
				case "GENERAL DEVICE, WITHOUT ROTATING PARTS": return FrameworkStrings.OUTPUT_GENERAL_DEVICE_WITHOUT_ROTATING_PARTS;
				case "GLOBE VALVE": return FrameworkStrings.OUTPUT_GLOBE_VALVE;
				case "GONG": return FrameworkStrings.OUTPUT_SYMBOL_GONG;
				case "GROUND CONNECTION": return FrameworkStrings.GROUND_CONNECTION;
				case "HALOGEN HEADLIGHTS": return FrameworkStrings.OUTPUT_HALOGEN_HEADLIGHTS;
				case "HAND FIRE DETECTOR": return FrameworkStrings.OUTPUT_HAND_FIRE_DETECTOR;
				case "HEAT DETECTOR": return FrameworkStrings.OUTPUT_HEAT_DETECTOR;
				case "HOSE": return FrameworkStrings.OUTPUT_HOSE;
				case "INDOOR SIREN": return FrameworkStrings.OUTPUT_INDOOR_SIREN;
				case "INFRARED MOTION DETECTOR": return FrameworkStrings.OUTPUT_INFRARED_MOTION_DETECTOR;
				case "ION EXCHANGER": return FrameworkStrings.OUTPUT_ION_EXCHANGER;
				case "ION EXCHANGER ABBREVIATION": return FrameworkStrings.OUTPUT_ION_EXCHANGER_ABBREVIATION;
				case "ION EXCHANGER BASIC SYMBOL": return FrameworkStrings.OUTPUT_ION_EXCHANGER_BASIC_SYMBOL;
				case "ION EXCHANGER SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_ION_EXCHANGER_SIMPLIFIED_REPRESENTATION;
				case "JALOUSIE ACTUATOR": return FrameworkStrings.OUTPUT_JALOUSIE_ACTUATOR;
				case "KNX POWER SUPPLY": return FrameworkStrings.OUTPUT_KNX_POWER_SUPPLY;
				case "KNY TRACE COUPLER ": return FrameworkStrings.OUTPUT_KNY_TRACE_COUPLER;
				case "LAMP ON THE WALL": return FrameworkStrings.OUTPUT_LAMP_ON_THE_WALL;
				case "LAMP WITH SWITCH": return FrameworkStrings.OUTPUT_LAMP_WITH_SWITCH;
				case "LIGHT": return FrameworkStrings.OUTPUT_LIGHT;
				case "LINE FIXED POINT": return FrameworkStrings.OUTPUT_LINE_FIXED_POINT;
				case "LINE RUN DIRECTION INFO DOWNWARD": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_DOWNWARD;
				case "LINE RUN DIRECTION INFO FROM ABOLVE TO THE END": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_FROM_ABOLVE_TO_THE_END;
				case "LINE RUN DIRECTION INFO FROM BOTTOM TO THE END": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_FROM_BOTTOM_TO_THE_END;
				case "LINE RUN DIRECTION INFO PASS THROUGH A": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_PASS_THROUGH_A;
				case "LINE RUN DIRECTION INFO PASS THROUGH B": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_PASS_THROUGH_B;
				case "LINE RUN DIRECTION INFO UPWARD": return FrameworkStrings.OUTPUT_LINE_RUN_DIRECTION_INFO_UPWARD;
				case "LINE TERMINATION": return FrameworkStrings.OUTPUT_LINE_TERMINATION;
				case "LUMINESCENT SCREEN TUBE GENERAL": return FrameworkStrings.OUTPUT_LUMINESCENT_SCREEN_TUBE_GENERAL;
				case "MAGNETIC CONTACT": return FrameworkStrings.OUTPUT_MAGNETIC_CONTACT;
				case "MARKING THE LOCATION A": return FrameworkStrings.OUTPUT_MARKING_THE_LOCATION_A;
				case "MARKING THE LOCATION B": return FrameworkStrings.OUTPUT_MARKING_THE_LOCATION_B;
				case "MEASURING DEVICE": return FrameworkStrings.OUTPUT_MEASURING_DEVICE;
				case "MECHANICAL VENTILATION CONNECTION": return FrameworkStrings.MECHANICAL_VENTILATION_CONNECTION;
				case "MECHANICAL VENTILATION SWITCH": return FrameworkStrings.MECHANICAL_VENTILATION_SWITCH;
				case "MIXER": return FrameworkStrings.OUTPUT_MIXER;
				case "MOTION DETECTOR": return FrameworkStrings.OUTPUT_MOTION_DETECTOR;
				case "MOVEMENT": return FrameworkStrings.MOVEMENT_SENSOR_SWITCH;
				case "OPEN VALVE": return FrameworkStrings.OUTPUT_OPEN_VALVE;
				case "OPTICAL SIGNAL TRANSMITTERS, INDICATORS": return FrameworkStrings.OUTPUT_OPTICAL_SIGNAL_TRANSMITTERS_INDICATORS;
				case "OUTDOOR SENSOR": return FrameworkStrings.OUTPUT_SYMBOL_OUTDOOR_SENSOR;
				case "OUTDOOR SIREN WITH FLASHER": return FrameworkStrings.OUTPUT_OUTDOOR_SIREN_WITH_FLASHER;
				case "PANIC BUTTON": return FrameworkStrings.OUTPUT_PANIC_BUTTON;
				case "PERMANENT BONDING": return FrameworkStrings.OUTPUT_PERMANENT_BONDING;
				case "PIPE AERATOR AND ASPIRATOR": return FrameworkStrings.OUTPUT_PIPE_AERATOR_AND_ASPIRATOR;
				case "PIPE AERATOR AND ASPIRATOR WITH DRIP WATER PIPE": return FrameworkStrings.OUTPUT_PIPE_AERATOR_AND_ASPIRATOR_WITH_DRIP_WATER_PIPE;
				case "PIPE INTERRUPTER": return FrameworkStrings.OUTPUT_PIPE_INTERRUPTER;
				case "PIPE SEPARATOR": return FrameworkStrings.OUTPUT_PIPE_SEPARATOR;
				// Keys and string members are paired only by these case labels, not by any naming
				// pattern, as these socket names show.
				case "POWERSOCKET 1": return FrameworkStrings.SINGLE_POWER_SOCKET;
				case "POWERSOCKET 2": return FrameworkStrings.DOUBLE_POWER_SOCKET;
				case "POWERSOCKET 3": return FrameworkStrings.TRIPLE_POWER_SOCKET;
				case "POWERSOCKET 4": return FrameworkStrings.QUADRUPLE_POWER_SOCKET;
				case "PRESSURE GAUGE ABBREVIATION": return FrameworkStrings.OUTPUT_PRESSURE_GAUGE_ABBREVIATION;
				case "PRESSURE GAUGE BASIC SYMBOL": return FrameworkStrings.OUTPUT_PRESSURE_GAUGE_BASIC_SYMBOL;
				case "PRESSURE GAUGE SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_PRESSURE_GAUGE_SIMPLIFIED_REPRESENTATION;
				case "PRESSURE MONITOR": return FrameworkStrings.OUTPUT_PRESSURE_MONITOR;
				case "PRESSURE TANK WITH AIR CUSHION": return FrameworkStrings.OUTPUT_PRESSURE_TANK_WITH_AIR_CUSHION;
				case "PRESSURE VESSEL": return FrameworkStrings.OUTPUT_PRESSURE_VESSEL;
				case "PUMP ALTERNATIVELY FIGURE": return FrameworkStrings.OUTPUT_PUMP_ALTERNATIVELY_FIGURE;
				case "PUMP FIGURE DIN": return FrameworkStrings.OUTPUT_PUMP_FIGURE_DIN;
				case "PUSH BUTTON": return FrameworkStrings.PUSHBUTTON_SWITCH;
				case "REDUCER, AS A PASSAGE VALVE": return FrameworkStrings.OUTPUT_REDUCER_AS_A_PASSAGE_VALVE;
				case "RISER": return FrameworkStrings.OUTPUT_RISER;
				case "ROOM CONTROLLER": return FrameworkStrings.OUTPUT_SYMBOL_ROOM_CONTROLLER;
				case "ROOM THERMOSTAT ONLY BY UNDERFLOOR HEATING": return FrameworkStrings.OUTPUT_SYMBOL_ROOM_THERMOSTAT;
				case "SADDLE CLAMP (E.Q. LATERAL)": return FrameworkStrings.OUTPUT_SADDLE_CLAMP_EQ_LATERAL;
				case "SAFETY RELIEF VALVE, SPRING-LOADED": return FrameworkStrings.OUTPUT_SAFETY_RELIEF_VALVE_SPRINGLOADED;
				case "SECURE LAMP -  EMERGENCY LAMP ": return FrameworkStrings.OUTPUT_SECURE_LAMP_EMERGENCY_LAMP;
				case "SENSOR": return FrameworkStrings.SENSOR_SWITCH;
				case "SERIAL TOGGLE SWITCH": return FrameworkStrings.OUTPUT_SYMBOL_SERIAL_TOGGLE_SWITCH;
				case "SHOWER HOSE A": return FrameworkStrings.OUTPUT_SHOWER_HOSE_A;
				case "SHOWER HOSE B": return FrameworkStrings.OUTPUT_SHOWER_HOSE_B;
				case "SHUT-OFF VALVE": return FrameworkStrings.OUTPUT_SHUTOFF_VALVE;
				case "SMOKE ALARM": return FrameworkStrings.OUTPUT_SMOKE_ALARM;
				case "SMOKE DETECTOR": return FrameworkStrings.OUTPUT_SMOKE_DETECTOR;
				case "SMOKE DETECTOR IONIZING": return FrameworkStrings.OUTPUT_SMOKE_DETECTOR_IONIZING;
				case "SMOKE DETECTOR WITH ALARM": return FrameworkStrings.OUTPUT_SMOKE_DETECTOR_WITH_ALARM;
				case "SOCKET ANTENNA": return FrameworkStrings.OUTPUT_SYMBOL_ANTENNA_SOCKET;
				case "SOCKET ANTENNA OUTLET": return FrameworkStrings.OUTPUT_SYMBOL_ANTENNA_SOCKET_OUTLET;
				case "SOCKET DATA": return FrameworkStrings.DATA_SOCKET;
				case "SOCKET NETWORK": return FrameworkStrings.OUTPUT_SYMBOL_NETWORK_SOCKET;
				case "SOCKET TELEPHONE": return FrameworkStrings.OUTPUT_SYMBOL_TELEPHONE_SOCKET;
				case "SOCKET-OUTLET 2": return FrameworkStrings.OUTPUT_SYMBOL_DOUBLE_SOCKET_OUTLET;
				case "SOCKET-OUTLET 3": return FrameworkStrings.OUTPUT_SYMBOL_TRIPLE_SOCKET_OUTLET;
				case "SOCKET-OUTLET SCHUKO": return FrameworkStrings.OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SCHUKO;
				case "SOCKET-OUTLET SCHUKO RAD": return FrameworkStrings.OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SCHUKO_RAD;
				case "SOCKET-OUTLET SWITCHED": return FrameworkStrings.OUTPUT_SYMBOL_SIMPLE_SOCKET_OUTLET_SWITCHED;
				case "STAND BATTERY": return FrameworkStrings.OUTPUT_STAND_BATTERY;
				case "START TRENCH VERTICAL": return FrameworkStrings.OUTPUT_START_TRENCH_VERTICAL;
				case "STRAIGHT-WAY TAP": return FrameworkStrings.OUTPUT_STRAIGHTWAY_TAP;
				case "SURVEYING MONUMENT": return FrameworkStrings.OUTPUT_SYMBOL_SURVEYING_MONUMENT;
				case "SWITCHGEAR": return FrameworkStrings.OUTPUT_SWITCHGEAR;
				case "SWITCH": return FrameworkStrings.OUTPUT_SWITCH;
				case "SWITCH 1 POLE": return FrameworkStrings.OUTPUT_SYMBOL_POWER_BUTTON_UNIPOLAR;
				case "SWITCH 2 POLES": return FrameworkStrings.DOUBLE_POWER_SWITCH;
				case "SWITCH 3 POLES": return FrameworkStrings.TRIPLE_POWER_SWITCH;
				case "SWITCH 4 POLES": return FrameworkStrings.FOUR_POLES_POWER_SWITCH;
				case "SWITCH 5 POLES": return FrameworkStrings.FIVE_POLES_SWITCH;
				case "SWITCH 6 POLES": return FrameworkStrings.SIX_POLES_SWITCH;
				case "SWITCH CENTRAL SHUTTER": return FrameworkStrings.OUTPUT_SYMBOL_CENTRAL_SHUTTER_SWITCH;
				case "SWITCH SHUTTER": return FrameworkStrings.OUTPUT_SYMBOL_SHUTTER_SWITCH;
				case "SWITCH CROSS UNIPOLAR": return FrameworkStrings.CROSS_SWITCH;
				case "SWITCH DIMMER": return FrameworkStrings.DIMMER_SWITCH;
				case "SWITCH DOUBLE TOGGLE 1 POLE": return FrameworkStrings.DOUBLE_TOGGLE_SWITCH;
				case "SWITCH DPDT DPCO": return FrameworkStrings.OUTPUT_SYMBOL_DPDT_DPCO;
				case "SWITCH DPST": return FrameworkStrings.OUTPUT_SYMBOL_DPST;
				case "SWITCH MULTIPLE POLES": return FrameworkStrings.MULTIPLE_POWER_SWITCH;
				case "SWITCH PULL": return FrameworkStrings.PULL_SWITCH;
				case "SWITCH PULSE": return FrameworkStrings.PULSE_SWITCH;
				case "SWITCH SERIAL 1 POLE": return FrameworkStrings.OUTPUT_SYMBOL_SERIAL_SWITCH_UNIPOLAR;
				case "SWITCH SERIAL TOGGLE 1 POLE": return FrameworkStrings.SERIAL_TOGGLE_SWITCH;
				case "SWITCH TOGGLE 1 POLE": return FrameworkStrings.OUTPUT_SYMBOL_TOGGLE_SWITCH_UNIPOLAR;
				case "SWITCH TOGGLE 2 POLE": return FrameworkStrings.TOGGLE_TWO_POLES_SWITCH;
				case "SWITCH UPDOWN": return FrameworkStrings.UP_DOWN_SWITCH;
				case "SWITCH WITH LED": return FrameworkStrings.OUTPUT_SYMBOL_POWER_BUTTON_WITH_LED;
				case "TANKS, UNPRESSURIZED, CLOSED, WITH OVERFLOW AND COMPRESSING-EXTRACTION": return FrameworkStrings.OUTPUT_TANKS_UNPRESSURIZED_CLOSED_WITH_OVERFLOW_AND_COMPRESSINGEXTRACTION;
				case "TANKS, UNPRESSURIZED, OPEN, WITH OVERFLOW": return FrameworkStrings.OUTPUT_TANKS_UNPRESSURIZED_OPEN_WITH_OVERFLOW;
				case "TAPPING VALVE (EG FROM ABOVE) A": return FrameworkStrings.OUTPUT_TAPPING_VALVE_EG_FROM_ABOVE_A;
				case "TAPPING VALVE (EG FROM ABOVE) B": return FrameworkStrings.OUTPUT_TAPPING_VALVE_EG_FROM_ABOVE_B;
				case "TEE EQUAL": return FrameworkStrings.OUTPUT_TEE_EQUAL;
				case "THERMOSTAT": return FrameworkStrings.THERMOSTAT;
				case "TRANSITION IN THE MATERIAL": return FrameworkStrings.OUTPUT_TRANSITION_IN_THE_MATERIAL;
				case "TRANSITION IN THE NOMINAL SIZE": return FrameworkStrings.OUTPUT_TRANSITION_IN_THE_NOMINAL_SIZE;
				case "ULTRASONIC MOTION SENSOR": return FrameworkStrings.OUTPUT_ULTRASONIC_MOTION_SENSOR;
				case "UNDERFLOOR HEATING": return FrameworkStrings.UNDERFLOOR_HEATING;
				case "VOLUME METER, WATER METER": return FrameworkStrings.OUTPUT_VOLUME_METER_WATER_METER;
				case "WALL BATTERY": return FrameworkStrings.OUTPUT_WALL_BATTERY;
				case "WALL BREAK": return FrameworkStrings.OUTPUT_WALL_BREAK;
				case "WALL LAMP": return FrameworkStrings.OUTPUT_WALL_LAMP;
				case "WALL LIGHT CONNECTION": return FrameworkStrings.WALL_LIGHT_CONNECTION;
				case "WALL OR CEILING DUCT": return FrameworkStrings.OUTPUT_WALL_OR_CEILING_DUCT;
				case "WALL OR CEILING DUCT CASING PIPE": return FrameworkStrings.OUTPUT_WALL_OR_CEILING_DUCT_CASING_PIPE;
				case "WALL OUTLET": return FrameworkStrings.OUTPUT_SYMBOL_WALL_OUTLET;
				case "WALL OUTLET WITH SWITCH": return FrameworkStrings.OUTPUT_SYMBOL_WALL_OUTLET_WITH_SWITCH;
				case "WARM DRINKING WATER PIPELINE": return FrameworkStrings.OUTPUT_WARM_DRINKING_WATER_PIPELINE;
				case "WASHING MACHINE": return FrameworkStrings.OUTPUT_WASHING_MACHINE;
				case "WASHING MACHINE ABBREVIATION": return FrameworkStrings.OUTPUT_WASHING_MACHINE_ABBREVIATION;
				case "WASHING MACHINE BASIC SYMBOL": return FrameworkStrings.OUTPUT_WASHING_MACHINE_BASIC_SYMBOL;
				case "WASHING MACHINE SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_WASHING_MACHINE_SIMPLIFIED_REPRESENTATION;
				case "WATER HEATERS, GENERAL": return FrameworkStrings.OUTPUT_WATER_HEATERS_GENERAL;
				case "WATER IN": return FrameworkStrings.OUTPUT_WATER_IN;
				case "WATER IN WC": return FrameworkStrings.WC_WATER_IN;
				case "WATER METER": return FrameworkStrings.OUTPUT_WATER_METER;
				case "WATER METER ABBREVIATION": return FrameworkStrings.OUTPUT_WATER_METER_ABBREVIATION;
				case "WATER METER BASIC SYMBOL": return FrameworkStrings.OUTPUT_WATER_METER_BASIC_SYMBOL;
				case "WATER METER SIMPLIFIED REPRESENTATION": return FrameworkStrings.OUTPUT_WATER_METER_SIMPLIFIED_REPRESENTATION;
				case "WATER OUT": return FrameworkStrings.OUTPUT_WATER_OUT;
				case "WATER OUT WC": return FrameworkStrings.WC_WATER_OUT;
				case "WATER SYMBOL1": return FrameworkStrings.OUTPUT_SYMBOL_WATER_SYMBOL1;
				case "WATER SYMBOL2": return FrameworkStrings.OUTPUT_SYMBOL_WATER_SYMBOL2;
				case "WATER SYMBOL3": return FrameworkStrings.OUTPUT_SYMBOL_WATER_SYMBOL3;
				case "WATER TREATMENT PLANT DOS (METERING)": return FrameworkStrings.OUTPUT_WATER_TREATMENT_PLANT_DOS_METERING;
				case "WATER TREATMENT PLANT EH (SOFTENING)": return FrameworkStrings.OUTPUT_WATER_TREATMENT_PLANT_EH_SOFTENING;
				case "WATER TREATMENT PLANT FIL (FILTER)": return FrameworkStrings.OUTPUT_WATER_TREATMENT_PLANT_FIL_FILTER;
				case "WATERPROOF TWILIGHT": return FrameworkStrings.WATERPROOF_TWILIGHT_SWITCH;
				// The only case that builds its result instead of returning a string member, e.g.
				// a base string "X" becomes "X 2".
				case "WATERPROOF TWILIGHT 2": return FrameworkStrings.WATERPROOF_TWILIGHT_SWITCH + " 2";
				case "WINDOW CONTACTOR": return FrameworkStrings.OUTPUT_SYMBOL_WINDOW_CONTACTOR;
				// Any other name, such as a user-added folder or file, comes back unchanged, so it
				// still shows a readable display name without a localized entry.
				default: return fileName;
			}
		}


		#endregion
	}
}
