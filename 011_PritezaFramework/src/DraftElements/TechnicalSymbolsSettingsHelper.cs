/*
 * Keeps per-object-type settings for technical layer symbols (symbol path, dimension text, scale,
 * description, floor and wall visibility, color) in a dictionary keyed by a uint id, behind one
 * static instance. The dictionary is built lazily on first access: defaults come from the
 * room-object symbols table, then entries from an XML file in the Sanitary folder under the output
 * directory override them. Setters change only existing entries and getters return fixed defaults
 * for unknown ids. SaveTechnicalLayerSettins writes the dictionary back to the same file through
 * ToXml.
 */
namespace Priteza.Framework.DraftElements
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Xml;
	using Priteza.Datamodel.Architect.SanitaryObjects;
	using Priteza.Framework.Diagnostics;
	using Priteza.Framework.Sanitary;
	using Priteza.Framework.Settings;

	public class TechnicalSymbolsSettingsHelper
	{
		/// <summary>
		/// Per-type record: defaults are scale 1, shown on wall and floor, and Color.Empty for no
		/// color; path, dimension text and scale can be set only inside this assembly.
		/// </summary>
		public class TechnicalLayerData
		{
			public string SymbolPath { get; internal set; }
			public string DimensionText { get; internal set; }
			public double Scale { get; internal set; } = 1;
			public string Description { get; set; }
			public bool ShowOnWall { get; set; } = true;
			public bool ShowOnFloor { get; set; } = true;
			public Color Color { get; set; } = Color.Empty;

			public TechnicalLayerData(string symbolPath, string dimensionText, double scale = 1)
			{
				SymbolPath = symbolPath;
				DimensionText = dimensionText;
				Scale = scale;
			}
		}

		/// <summary>
		/// Attribute names in the XML file; ToXml writes all eight, while the loader needs ID,
		/// SymbolPath and DimensionText and treats the rest as optional.
		/// </summary>
		private const string SETTINGS_ID = "ID";
		private const string SETTINGS_SYMBOL_PATH = "SymbolPath";
		private const string SETTINGS_DESCRIPTION = "Description";
		private const string SETTINGS_DIMENSION_TEXT = "DimensionText";
		private const string SETTINGS_SCALE = "Scale";
		private const string SETTINGS_FLOOR = "Floor";
		private const string SETTINGS_WALL = "Wall";
		private const string SETTINGS_COLOR = "Color";

		private static TechnicalSymbolsSettingsHelper instance = new TechnicalSymbolsSettingsHelper();

		/// <summary>
		/// Uses '.' as the decimal separator so Scale is written and parsed the same way under any
		/// current culture.
		/// </summary>
		public readonly NumberFormatInfo FormatInfo = new NumberFormatInfo() { NumberDecimalSeparator = ".", NumberDecimalDigits = 2 };

		public static TechnicalSymbolsSettingsHelper Instance { get { return instance; } }

		private Dictionary<uint, TechnicalLayerData> technicalLayerSymbols;

		/// <summary>
		/// Loads the dictionary on first access; every symbol getter and setter goes through here,
		/// while ToXml reads the field directly and so expects a load to have happened.
		/// </summary>
		private Dictionary<uint, TechnicalLayerData> TechnicalLayerSymbols
		{
			get
			{
				if (technicalLayerSymbols == null)
				{
					LoadTechnicalLayerSettings();
				}
				return technicalLayerSymbols;
			}
		}

		/// <summary>
		/// The list is new but holds the same TechnicalLayerData objects as the cache, so changing
		/// their public properties changes the cached settings.
		/// </summary>
		public List<(uint ID, TechnicalLayerData SymbolData)> GetTechnicalLayerSymbols()
		{
			List<(uint ID, TechnicalLayerData SymbolData)> result = new List<(uint ID, TechnicalLayerData SymbolData)>();

			foreach(var kvp in TechnicalLayerSymbols)
			{
				result.Add((kvp.Key, kvp.Value));
			}

			return result;
		}

		/// <summary>
		/// Takes the first entry whose SymbolPath equals the given path exactly; its own
		/// description wins, otherwise the object type's description is used. With no match the
		/// result is an empty string.
		/// </summary>
		public string GetSymbolTypeDescription(string filepath)
		{
			foreach (var kvp in TechnicalLayerSymbols)
			{
				TechnicalLayerData data = kvp.Value;
				if (data != null && data.SymbolPath == filepath)
				{
					string description = data.Description;
					if (!string.IsNullOrEmpty(description))
					{
						return description;
					}
					return SanitaryObjectTypeManager.Instance.GetObjectType(kvp.Key).Description;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// This and the other setters ignore ids not already in the dictionary and never add
		/// entries.
		/// </summary>
		public void SetSymbolPath(uint id, string path)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].SymbolPath = path;
			}
		}

		public void SetDimensionText(uint id, string dimensionText)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].DimensionText = dimensionText;
			}
		}

		public void SetSymbolDescription(uint id, string description)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].Description = description;
			}
		}

		public void SetSymbolScale(uint id, double scale)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				// Clamped to 0.01..1, e.g. 2.5 becomes 1 and 0 becomes 0.01.
				TechnicalLayerSymbols[id].Scale = Math.Max(0.01, Math.Min(scale, 1.0));
			}
		}

		public void SetSymbolColor(uint id, Color color)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].Color = color;
			}
		}

		public void SetSymbolShowOnFloor(uint id, bool show)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].ShowOnFloor = show;
			}
		}

		public void SetSymbolShowOnWall(uint id, bool show)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				TechnicalLayerSymbols[id].ShowOnWall = show;
			}
		}

		/// <summary>
		/// This and the other getters return defaults for unknown ids: empty text, scale 1,
		/// Color.Empty, and true for both visibility flags.
		/// </summary>
		public string GetSymbolPath(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].SymbolPath;
			}
			return string.Empty;
		}

		public double GetSymbolScale(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].Scale;
			}
			return 1;
		}

		public Color GetSymbolColor(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].Color;
			}
			return Color.Empty;
		}

		public string GetSymbolDimensionText(uint id)
		{
			// The dimension text is returned only while the symbol is shown on walls; otherwise
			// the result is empty.
			if (TechnicalLayerSymbols.ContainsKey(id) && TechnicalLayerSymbols[id].ShowOnWall)
			{
				return TechnicalLayerSymbols[id].DimensionText;
			}
			return string.Empty;
		}

		public string GetSymbolDescription(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].Description;
			}
			return string.Empty;
		}

		public bool GetSymbolShowOnFloor(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].ShowOnFloor;
			}
			return true;
		}

		public bool GetSymbolShowOnWall(uint id)
		{
			if (TechnicalLayerSymbols.ContainsKey(id))
			{
				return TechnicalLayerSymbols[id].ShowOnWall;
			}
			return true;
		}

		private string SettingsDirectoryPath
		{
			get
			{
				string dir = Path.Combine(AllUsersDataPaths.OutputDirectoryPath, "Sanitary");
				return dir;
			}
		}

		private string SettingsFileName { get { return "TechnicalLayerSymbols.xml"; } }

		private void LoadTechnicalLayerSettings()
		{
			try
			{
				// The field is set before anything that can throw, so after a failure the partly
				// filled dictionary stays and the lazy getter does not load again.
				technicalLayerSymbols = new Dictionary<uint, TechnicalLayerData>();

				string symbolSettingsFilePath = Path.Combine(SettingsDirectoryPath, SettingsFileName);

				var symbols = OutputSymbolConstructor.GetRoomObjectSymbolsTable();
				foreach (var kvp in symbols)
				{
					bool showOnFloor = true;
					if (SanitaryObjectTypeManager.Instance.MapObjectTypes.ContainsKey(kvp.Key))
					{
						SanitaryObjectType type = SanitaryObjectTypeManager.Instance.MapObjectTypes[kvp.Key];
						// Types in the Blinds subcategory default to hidden on the floor; all
						// others are shown.
						if (type?.SubCategory != null && (int)type.SubCategory.Type == (int)SanitarySubCategoryTypes.Blinds)
						{
							showOnFloor = false;
						}
					}
					technicalLayerSymbols.Add(kvp.Key, new TechnicalLayerData(kvp.Value, string.Empty) { ShowOnFloor = showOnFloor });
				}

				// Without a settings file only the defaults remain.
				if (!File.Exists(symbolSettingsFilePath)) return;

				var doc = new XmlDocument();
				// With no resolver, external resources the file refers to, such as a DTD, are not
				// fetched.
				doc.XmlResolver = null;
				doc.Load(symbolSettingsFilePath);

				// Walks each child element of each top-level element; element names are ignored
				// and the type id comes from the ID attribute.
				foreach (XmlElement element in doc)
				{
					foreach (XmlElement objectTypeIdElement in element)
					{
						uint id = uint.Parse(objectTypeIdElement.Attributes[SETTINGS_ID].InnerText);
						// Entries whose id the object type manager does not know are skipped.
						if (SanitaryObjectTypeManager.Instance.MapObjectTypes.ContainsKey(id))
						{
							var symbolPath = objectTypeIdElement.Attributes[SETTINGS_SYMBOL_PATH].InnerText;
							var dimensionText = objectTypeIdElement.Attributes[SETTINGS_DIMENSION_TEXT].InnerText;
							// A missing Scale attribute means 1; the value is parsed with
							// FormatInfo to match how ToXml writes it.
							double scale = double.Parse(objectTypeIdElement.HasAttribute(SETTINGS_SCALE) ? objectTypeIdElement.Attributes[SETTINGS_SCALE].InnerText : "1", FormatInfo);
							string description = objectTypeIdElement.HasAttribute(SETTINGS_DESCRIPTION) ? objectTypeIdElement.Attributes[SETTINGS_DESCRIPTION].InnerText : string.Empty;

							var type = SanitaryObjectTypeManager.Instance.MapObjectTypes[id];
							// Floor visibility: an explicit attribute wins, else the same Blinds
							// rule as the defaults applies; stored flags count as true only when
							// the number is 1.
							uint showOnFloor = 1;
							if (objectTypeIdElement.HasAttribute(SETTINGS_FLOOR))
							{
								showOnFloor = uint.Parse(objectTypeIdElement.Attributes[SETTINGS_FLOOR].InnerText);
							}
							else if (type?.SubCategory != null && (int)type.SubCategory.Type == (int)SanitarySubCategoryTypes.Blinds)
							{
								showOnFloor = 0;
							}

							uint showOnWall = objectTypeIdElement.HasAttribute(SETTINGS_WALL) ? uint.Parse(objectTypeIdElement.Attributes[SETTINGS_WALL].InnerText) : 1;

							Color color = Color.Empty;
							if (objectTypeIdElement.HasAttribute(SETTINGS_COLOR))
							{
								string colorString = objectTypeIdElement.Attributes[SETTINGS_COLOR].InnerText;
								if (!string.IsNullOrEmpty(colorString))
								{
									// ToXml stores color as "r, g, b"; Convert.ToInt32 accepts the
									// spaces after the commas, and FromArgb with three values
									// gives a fully opaque color.
									string[] rgb = colorString.Split(',');
									int r = Convert.ToInt32(rgb[0]), g = Convert.ToInt32(rgb[1]), b = Convert.ToInt32(rgb[2]);
									color = Color.FromArgb(r, g, b);
								}
							}

							if (technicalLayerSymbols.ContainsKey(id))
							{
								// For ids that have a default, an empty path, or one whose
								// "<path>.<extension>" file is not in the symbols folder, falls
								// back to the default path.
								if (string.IsNullOrEmpty(symbolPath))
								{
									symbolPath = technicalLayerSymbols[id].SymbolPath;
								}
								else
								{
									string outputDataDir = Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath;
									string filePath = symbolPath + "." + OutputSymbolConstructor.SymbolFileExtension;
									if (!File.Exists(Path.Combine(outputDataDir, filePath)))
									{
										symbolPath = technicalLayerSymbols[id].SymbolPath;
									}
								}
								technicalLayerSymbols[id] = new TechnicalLayerData(symbolPath, dimensionText, scale)
								{
									Description = description,
									ShowOnFloor = showOnFloor == 1,
									ShowOnWall = showOnWall == 1,
									Color = color
								};
							}
							else
							{
								// Ids known to the type manager but absent from the symbols table
								// are added with the path as read, without a file check.
								technicalLayerSymbols.Add(id, new TechnicalLayerData(symbolPath, dimensionText, scale)
								{
									Description = description,
									ShowOnFloor = showOnFloor == 1,
									ShowOnWall = showOnWall == 1,
									Color = color
								});
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception while loading is reported instead of thrown, so callers still get
				// a dictionary, possibly partly filled.
				ErrorManager.Report("TechnicalSymbolsSettingsHelper::LoadTechnicalLayerSettings", "Error loading settings for technical layer", ex, "", true);
			}
		}

		/// <summary>
		/// Builds a TechnicalLayerSymbols root with one ObjectTypeData&lt;id&gt; element per entry,
		/// each carrying all eight attributes.
		/// </summary>
		private XmlDocument ToXml()
		{
			var doc = new XmlDocument();
			var rootElement = doc.CreateElement("TechnicalLayerSymbols");
			foreach (var kvp in technicalLayerSymbols)
			{
				var objectTypeIdElement = doc.CreateElement("ObjectTypeData" + kvp.Key);

				var objectNameAttribute = doc.CreateAttribute(SETTINGS_ID);
				objectNameAttribute.InnerText = kvp.Key.ToString(CultureInfo.InvariantCulture);
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_SYMBOL_PATH);
				objectNameAttribute.InnerText = kvp.Value.SymbolPath;
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_DIMENSION_TEXT);
				objectNameAttribute.InnerText = kvp.Value.DimensionText;
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_SCALE);
				objectNameAttribute.InnerText = kvp.Value.Scale.ToString(FormatInfo);
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_DESCRIPTION);
				objectNameAttribute.InnerText = kvp.Value.Description;
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_FLOOR);
				// Booleans are written as 1 or 0, matching the loader's == 1 test.
				objectNameAttribute.InnerText = kvp.Value.ShowOnFloor ? "1" : "0";
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_WALL);
				objectNameAttribute.InnerText = kvp.Value.ShowOnWall ? "1" : "0";
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				objectNameAttribute = doc.CreateAttribute(SETTINGS_COLOR);
				// Color.Empty is written as an empty string, which the loader reads back as
				// Color.Empty.
				string colorString = kvp.Value.Color.IsEmpty ? string.Empty : string.Format("{0}, {1}, {2}", kvp.Value.Color.R, kvp.Value.Color.G, kvp.Value.Color.B);
				objectNameAttribute.InnerText = colorString;
				objectTypeIdElement.Attributes.Append(objectNameAttribute);

				rootElement.AppendChild(objectTypeIdElement);
			}
			doc.AppendChild(rootElement);

			return doc;
		}

		/// <summary>
		/// Creates the Sanitary folder when needed and overwrites the settings file with the
		/// current dictionary.
		/// </summary>
		public void SaveTechnicalLayerSettins()
		{
			var xml = ToXml();
			try
			{
				string settingsDirPath = SettingsDirectoryPath;

				if (!Directory.Exists(settingsDirPath))
				{
					Directory.CreateDirectory(settingsDirPath);
				}

				xml.Save(Path.Combine(settingsDirPath, SettingsFileName));
			}
			catch (XmlException ex)
			{
				// Only XML errors are rewrapped as IOException; other exceptions, including any
				// from ToXml, which runs before the try, pass through unchanged.
				throw new IOException("Could not save details as xml document", ex);
			}
		}
	}
}
