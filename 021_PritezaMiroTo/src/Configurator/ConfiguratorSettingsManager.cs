/*
 * Stores named configurator styles as XML files, each with a matching .jpg preview image, in a
 * ConfiguratorStyles folder under the user data path, plus one default style in its Defaults
 * subfolder. Styles are loaded lazily into a static dictionary keyed by file name without
 * extension; Save and Delete reload it after changing files, and ForceRefreshConfiguratorsStyles
 * clears it so the next lookup reloads. The remaining helpers turn selected objects into the short
 * strings a style stores, such as "tileset/board name", and resolve those strings back through the
 * sanitary set manager, the light template database and tiling operations that OperationManager
 * runs by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Selectors;
using static Priteza.Framework.Get;
using Priteza.Framework.DB.Managers;

namespace Priteza.MiroTo.Configurator
{
  public class ConfiguratorSettingsManager
  {
    /// <summary>
    /// Cache of loaded styles keyed by file name; null means not loaded yet, and the next reader
    /// fills it. It is static, so every caller in the process shares it.
    /// </summary>
    private static Dictionary<string, ConfiguratorSettingsItem> _configurationStyles;

    internal static string GetSanitarySetName(ObjectSet objectSet)
    {
      // Produces "FileName/DBName"; GetSanitarySet splits on the same slash.
      return objectSet == null ? string.Empty : objectSet.FileName + "/" + objectSet.DBName;
    }

    internal static void Save(
      ConfiguratorSettingsItem configuratorStyles,
      string name,
      Image image)
    {
      string stylesPath = GetStylesPath();
      try
      {
        if (!Directory.Exists(stylesPath))
          Directory.CreateDirectory(stylesPath);
        // The name becomes the file name directly, so characters invalid in paths make the save
        // fail, and the failure is reported below.
        string path = Path.Combine(stylesPath, name + ".xml");
        XmlSerializer xmlSerializer = new XmlSerializer(typeof (ConfiguratorSettingsItem));
        using (TextWriter textWriter = (TextWriter) new StreamWriter(path))
          xmlSerializer.Serialize(textWriter, (object) configuratorStyles);
        // Reloads the whole folder, so the new or overwritten style becomes visible to GetStyle
        // and GetStyleNames.
        _configurationStyles = GetConfiguratorStyles();
        // The preview is written after the XML; if this throws, the XML file is already saved and
        // the exception goes only to ErrorManager.Report.
        image.Save(Path.Combine(stylesPath, name + ".jpg"));
      }
      catch (Exception ex)
      {
        ErrorManager.Report("ConfiguratorSettingsManager::Save", ex);
      }
    }

    internal static void Delete(string name)
    {
      string stylesPath = GetStylesPath();
      try
      {
        if (!Directory.Exists(stylesPath))
          Directory.CreateDirectory(stylesPath);
        string path1 = Path.Combine(stylesPath, name + ".xml");
        if (File.Exists(path1))
          File.Delete(path1);
        string path2 = Path.Combine(stylesPath, name + ".jpg");
        if (File.Exists(path2))
          File.Delete(path2);
        // Exceptions while deleting are discarded here, not passed to ErrorManager.Report.
        _configurationStyles = GetConfiguratorStyles();
      }
      catch (Exception)
      {
      }
    }

    internal static ConfiguratorSettingsItem GetDefaultConfiguratorStyles()
    {
      // The same file that SaveDefaultConfiguratorStyles writes; returns null when no default has
      // been saved.
      string path = Path.Combine(Priteza.Framework.Get.PritezaSettings.UserDataPath, "ConfiguratorStyles", "Defaults", "DefaultValue.xml");
      if (!File.Exists(path))
        return (ConfiguratorSettingsItem) null;
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof (ConfiguratorSettingsItem));
        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
          return (ConfiguratorSettingsItem) xmlSerializer.Deserialize((Stream) fileStream);
      }
      catch (Exception ex)
      {
        ErrorManager.Report("ConfiguratorSettingsManager::GetConfiguratorStyles", ex);
      }
      return (ConfiguratorSettingsItem) null;
    }

    internal static void SaveDefaultConfiguratorStyles(
      ConfiguratorSettingsItem configuratorStyles)
    {
      string stylesPath = GetStylesPath();
      try
      {
        if (!Directory.Exists(stylesPath))
          Directory.CreateDirectory(stylesPath);
        // The Defaults folder must exist before the StreamWriter below opens a file in it.
        string path1 = Path.Combine(stylesPath, "Defaults");
        if (!Directory.Exists(path1))
          Directory.CreateDirectory(path1);
        // Equals GetStylesPath plus Defaults, so the file lands in the folder created just above.
        string path2 = Path.Combine(Priteza.Framework.Get.PritezaSettings.UserDataPath, "ConfiguratorStyles", "Defaults", "DefaultValue.xml");
        XmlSerializer xmlSerializer = new XmlSerializer(typeof (ConfiguratorSettingsItem));
        using (TextWriter textWriter = (TextWriter) new StreamWriter(path2))
          xmlSerializer.Serialize(textWriter, (object) configuratorStyles);
      }
      catch (Exception)
      {
      }
    }

    public static List<string> GetStyleNames()
    {
      if (_configurationStyles == null)
        _configurationStyles = GetConfiguratorStyles();
      // ToList returns a new list, so callers cannot change the cache through it.
      return _configurationStyles.Keys.ToList<string>();
    }

    public static string GetStyleImagePath(string styleName)
    {
      string stylesPath = GetStylesPath();
      // Returns the path even when no image file exists; only a missing styles folder gives an
      // empty string.
      return !Directory.Exists(stylesPath) ? string.Empty : Path.Combine(stylesPath, styleName + ".jpg");
    }

    public static string GetStylesPath()
    {
      return Path.Combine(Priteza.Framework.Get.PritezaSettings.UserDataPath, "ConfiguratorStyles");
    }

    private static Dictionary<string, ConfiguratorSettingsItem> GetConfiguratorStyles()
    {
      string stylesPath = GetStylesPath();
      if (!Directory.Exists(stylesPath))
        return new Dictionary<string, ConfiguratorSettingsItem>();
      Dictionary<string, ConfiguratorSettingsItem> configuratorStyles = new Dictionary<string, ConfiguratorSettingsItem>();
      try
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof (ConfiguratorSettingsItem));
        // Lists top-level files only, so the default style in the Defaults subfolder never appears
        // among the named styles.
        foreach (string file in Directory.GetFiles(stylesPath, "*.xml"))
        {
          // A file that fails to deserialize ends the loop; styles loaded before it remain in the
          // returned dictionary and the files after it are skipped.
          using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
            configuratorStyles.Add(Path.GetFileNameWithoutExtension(file), (ConfiguratorSettingsItem) xmlSerializer.Deserialize((Stream) fileStream));
        }
      }
      catch (Exception ex)
      {
        ErrorManager.Report("ConfiguratorSettingsManager::GetConfiguratorStyles", ex);
      }
      return configuratorStyles;
    }

    internal static void ForceRefreshConfiguratorsStyles()
    {
      ConfiguratorSettingsManager._configurationStyles = (Dictionary<string, ConfiguratorSettingsItem>) null;
    }

    public static ConfiguratorSettingsItem GetStyle(string name)
    {
      // The key lookup is case-sensitive, unlike ContainsConfiguratorStyle.
      if (string.IsNullOrEmpty(name))
        return (ConfiguratorSettingsItem) null;
      if (_configurationStyles == null)
        _configurationStyles = GetConfiguratorStyles();
      return _configurationStyles.ContainsKey(name) ? _configurationStyles[name] : (ConfiguratorSettingsItem) null;
    }

    internal static string GetLightTemplateName(LightTemplateProperties template)
    {
      // Keeps only the file name, so GetLightTemplate can rebuild the full path in the template
      // folder.
      return string.IsNullOrEmpty(template?.Filepath) ? string.Empty : Path.GetFileName(template.Filepath);
    }

    internal static LightTemplateProperties GetLightTemplate(string templateName)
    {
      if (string.IsNullOrEmpty(templateName))
        return (LightTemplateProperties) null;
      // Drops any folder part, so the template is always loaded from the light template directory.
      string fileName = Path.GetFileName(templateName);
      string path = Path.Combine(LightsTemplatesDatabaseManager.GetLightTemplatePath(), fileName);
      return LightsTemplatesDatabaseManager.CreateLightTemplateProperies(path);
    }

    internal static ObjectSet GetSanitarySet(string sanitarySetName, SanitaryCategoryTypes categoryType)
    {
      if (string.IsNullOrEmpty(sanitarySetName))
        return (ObjectSet) null;
      // Exactly one slash is required; e.g. "A/B" passes set name "B" and database name "A", while
      // "A/B/C" or "AB" returns null.
      string[] source = sanitarySetName.Split('/');
      if (((IEnumerable<string>) source).Count<string>() != 2)
        return (ObjectSet) null;
      string setName = source[1];
      string dbName = source[0];
      return ObjectsetsManager.GetSet(setName, dbName, categoryType);
    }

    internal static WallTileBoard GetWallTileBoard(string wallTileBoardName)
    {
      if (string.IsNullOrEmpty(wallTileBoardName))
        return (WallTileBoard) null;
      string[] source = wallTileBoardName.Split('/');
      if (((IEnumerable<string>) source).Count<string>() != 2)
        return (WallTileBoard) null;
      // The tileset ID comes before the slash and the board name after it; a board name containing
      // '/' yields three parts and so null.
      string tileSetID = source[0];
      string wallBoardName = source[1];
      return ConfiguratorSettingsManager.GetWallTileBoard(tileSetID, wallBoardName);
    }

    public static WallTileBoard GetWallTileBoard(string tileSetID, string wallBoardName)
    {
      // Runs the tiling operation named by its signature string; the result is null when it is not
      // a WallTileBoard.
      return OperationManager.Execute("WallTileBoard TilingFunctionality::GetWallTileBoardByName(string tilesetId, string wallBoardName)", (object) tileSetID, (object) wallBoardName) as WallTileBoard;
    }

    internal static FloorTileBoard GetFloorTileBoard(string floorTileBoardData)
    {
      if (string.IsNullOrEmpty(floorTileBoardData))
        return (FloorTileBoard) null;
      string[] source = floorTileBoardData.Split('/');
      if (((IEnumerable<string>) source).Count<string>() != 2)
        return (FloorTileBoard) null;
      int tileSetID;
      // Both parts must parse as int; e.g. "12/3" requests tileset 12 with floor board type 3,
      // while "12/x" returns null.
      if (!int.TryParse(source[0], out tileSetID))
        return (FloorTileBoard) null;
      int floorBoardType;
      return !int.TryParse(source[1], out floorBoardType) ? (FloorTileBoard) null : ConfiguratorSettingsManager.GetFloorTileBoard(tileSetID, floorBoardType);
    }

    public static FloorTileBoard GetFloorTileBoard(int tileSetID, int number)
    {
      return OperationManager.Execute("FloorTileBoard TilingFunctionality::GetFloorTileBoardByType(int tilesetId, int floorBoardType)", (object) tileSetID, (object) number) as FloorTileBoard;
    }

    internal static string GetWallTileBoardValue(WallTileBoard back)
    {
      return back == null ? string.Empty : string.Format("{0}/{1}", (object) back.SourceTileSetId, (object) ((TilingBoard) back).Name);
    }

    internal static string GetFloorTileBoardValue(FloorTileBoard back)
    {
      // A board without sections gives an empty string, which GetFloorTileBoard turns back into
      // null.
      if (back == null || back.AllSections.Count == 0)
        return string.Empty;
      FloorBoardTypes floorBoardType = back.GetFloorBoardType();
      // Stores the board type as its integer value, the form GetFloorTileBoard parses.
      return string.Format("{0}/{1}", (object) back.SourceTileSetId, (object) (int) floorBoardType);
    }

    internal static string GetNewStyleName()
    {
      string str = "";
      // Tries style1, style2 and so on up to style98, stopping at the first name not already
      // taken; if all 98 exist, style98 is returned.
      for (int index = 1; index < 99; ++index)
      {
        str = "style" + (object) index;
        if (!ConfiguratorSettingsManager.ContainsConfiguratorStyle(str))
          break;
      }
      return str;
    }

    private static bool ContainsConfiguratorStyle(string name)
    {
      if (_configurationStyles == null)
        _configurationStyles = GetConfiguratorStyles();
      foreach (string key in _configurationStyles.Keys)
      {
        // Comparing lowercased names makes "Style1" and "style1" count as the same style.
        if (key.ToLower() == name.ToLower())
          return true;
      }
      return false;
    }
  }
}
