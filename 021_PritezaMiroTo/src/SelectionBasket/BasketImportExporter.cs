/*
 * Moves selection baskets in and out of the application in two formats. The first is a zipped
 * package holding the basket's data file and its content folder. The second is a plain CSV list of
 * sanitary and tile references, which is resolved against the installed databases when read. The
 * public dialog methods only collect a path and hand it to the file-level export or import
 * routine. The zip routines stage their work in a GUID-named folder under the temp path, then
 * register the basket with the shared SelectionBasketManager singleton and save its basket list.
 * CSV import can also offer to queue downloads for brand databases it could not find locally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.ObjectBuilder;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.SelectionBasket
{
  /// <summary>
  /// Stateless helper, so every method works only on its arguments and on the
  /// SelectionBasketManager and database singletons.
  /// </summary>
  internal static class BasketImportExporter
  {
    /// <summary>
    /// Row markers in the CSV format: a sanitary row is "s,brandId,objectId" and a tile row is
    /// "t,tileId[,brandId]".
    /// </summary>
    private const string SanitaryLineType = "s";
    private const string TileLineType = "t";
    private const string CsvFileFilter = "{0} (*.csv)|*.csv";
    private const string BasketFileFilter = "{0} (*.basket)|*.basket";
    /// <summary>
    /// Splitting on both characters with empty entries removed makes "\r\n", "\n" and "\r" line
    /// ends behave the same, with no blank rows.
    /// </summary>
    private static readonly char[] LineSeparators = new char[]{'\n', '\r'};
    private static readonly char[] ValueSeparators = new char[]{','};


    /// <summary>
    /// Asks for a CSV file and merges its items into the given basket, which stays the same basket
    /// object.
    /// </summary>
    public static void ImportBasket(SelectionBasketItems basket)
    {
      var openFileDialog = new OpenFileDialog()
      {
        Filter = (string.Format("{0} (*.csv)|*.csv", ControlsStrings.CSV_FILES))
      };
      // A cancelled dialog leaves the basket untouched.
      if (openFileDialog.ShowDialog() != DialogResult.OK)
        return;
      ImportBasketFromCsvFile(basket, openFileDialog.FileName);
    }


    /// <summary>
    /// Asks for a package file and adds the basket it contains as a new basket; the passed basket
    /// is not read.
    /// </summary>
    public static void OpenBasket(SelectionBasketItems basket)
    {
      var openFileDialog = new OpenFileDialog()
      {
        Filter = (string.Format("{0} (*.basket)|*.basket", ControlsStrings.BASKET_FILES))
      };
      if (openFileDialog.ShowDialog() != DialogResult.OK)
        return;
      ImportBasketFromFile(openFileDialog.FileName);
    }


    /// <summary>
    /// Offers the basket name as the default file name and writes the basket as CSV rows.
    /// </summary>
    public static void ExportBasket(SelectionBasketItems basket)
    {
      var saveFileDialog = new SaveFileDialog()
      {
        Filter = (string.Format("{0} (*.csv)|*.csv", ControlsStrings.CSV_FILES)),
        FileName = (basket.Name)
      };
      if (saveFileDialog.ShowDialog() != DialogResult.OK)
        return;
      ExportBasketToCsv(basket, saveFileDialog.FileName);
    }


    /// <summary>
    /// An empty basket returns before any dialog is shown, so no empty package is ever written.
    /// </summary>
    public static void SaveBasket(SelectionBasketItems basket)
    {
      if (basket.AllItems.Count == 0)
        return;
      var saveFileDialog = new SaveFileDialog()
      {
        Filter = (string.Format("{0} (*.basket)|*.basket", ControlsStrings.BASKET_FILES)),
        FileName = (basket.Name)
      };
      if (saveFileDialog.ShowDialog() != DialogResult.OK)
        return;
      ExportBasketToFile(basket, saveFileDialog.FileName);
    }


    /// <summary>
    /// Builds a zip package at fileName that holds "basket.data" at its root, next to a copy of the
    /// basket's content folder. ImportBasketFromFile expects exactly this layout. Any failure is
    /// reported rather than thrown, so the caller gets no signal that the export failed.
    /// </summary>
    public static void ExportBasketToFile(SelectionBasketItems basket, string fileName)
    {
      try
      {
        // A fresh GUID folder keeps concurrent or repeated exports from mixing their staged files.
        string guid = Guid.NewGuid().ToString();
        var outputPath = Path.Combine(PritezaSettings.TempPath, guid);
        var isPrjBasket = basket.ProjectBasket;
        var isQrBasket = basket.IsQrBasket;
        using (new WaitCursor())
        {
          if (!Directory.Exists(outputPath))
            Directory.CreateDirectory(outputPath);
          string basketDataFile = outputPath + "\\" + "basket.data";
          // Project and QR baskets are exported through a renamed copy, so the package carries an
          // ordinary folder name and not the one used for the special basket.
          if (isPrjBasket || isQrBasket)
          {
            // For QR baskets the name is "QR-" plus seven hex digits. The dashes are removed from
            // a new GUID, which leaves 32 hex characters, and Substring(1, 7) takes characters 2
            // to 8, e.g. "3f2a9b1c..." gives "QR-f2a9b1c".
            string newFolderName = isPrjBasket
              ? "prj-"
              : ("QR-" + Guid.NewGuid().ToString().Replace("-", "").Substring(1, 7));
            var basketCopy = new SelectionBasketItems(basket.Name + " " + FrameworkStrings.COPY, newFolderName, false);
            SelectionBasketManager.Instance.CopyBasket(basket, basketCopy, true);
            // From here on, basket refers to the copy, so the data file and folder that get
            // packaged are the copy's.
            basket = basketCopy;
          }

          var basketFolderPath = Path.Combine(SelectionBasketManager.Instance.GetBasketPath(basket), basket.FolderName);
          string folderName = basket.FolderName;
          SelectionBasketManager.Instance.SaveBasketToFile(basketDataFile, basket);
          new CopyDirectoryOperation(basketFolderPath, Path.Combine(outputPath, folderName)).Run();
          var zipCompressionHelper = new ZipCompressionHelper();
          // The whole staging folder is zipped, so the archive root contains basket.data and the
          // folder named after basket.FolderName.
          zipCompressionHelper.CreateZip(fileName, outputPath, true, "", "*", false);
          Directory.Delete(outputPath, true);
          // Only the temporary copy made for project or QR baskets has its content folder removed;
          // a normal basket's folder stays in place.
          if (!isPrjBasket && !isQrBasket)
            return;
          Directory.Delete(basketFolderPath, true);
        }
      }
      catch (Exception ex)
      {
        ErrorManager.Report("Error exporting basket", ex);
      }
    }


    /// <summary>
    /// Zips only the basket's content folder into the archive named by dirName; unlike
    /// ExportBasketToFile, no basket.data is written at the root. ImportBasketFromDirectory reads
    /// this layout back.
    /// </summary>
    public static void ExportBasketToDirectory(SelectionBasketItems basket, string dirName)
    {
      try
      {
        string guid = Guid.NewGuid().ToString();
        var outputPath = Path.Combine(PritezaSettings.TempPath, guid);
        if (!Directory.Exists(outputPath))
          Directory.CreateDirectory(outputPath);
        var basketFolderPath = Path.Combine(SelectionBasketManager.Instance.GetBasketPath(basket), basket.FolderName);
        new CopyDirectoryOperation(basketFolderPath, Path.Combine(outputPath, basket.FolderName)).Run();
        var zipCompressionHelper = new ZipCompressionHelper();
        zipCompressionHelper.CreateZip(dirName, outputPath, true, "", "*", false);
        Directory.Delete(outputPath, true);
      }
      catch (Exception ex)
      {
        ErrorManager.Report(nameof(BasketImportExporter) + "::" + nameof(ExportBasketToDirectory), ex);
      }
    }


    /// <summary>
    /// Unpacks a package written by ExportBasketToFile and registers its basket. With
    /// createNewBasket false, the first existing basket with the same name is deleted first, so the
    /// import replaces it. If a folder with the same name already exists on disk, the import gets a
    /// new folder name and the existing folder is left in place. Errors are reported, not thrown.
    /// </summary>
    public static void ImportBasketFromFile(string fileName, bool createNewBasket = true)
    {
      try
      {
        string guid = Guid.NewGuid().ToString();
        var extractPath = Path.Combine(PritezaSettings.TempPath, guid);
        if (!Directory.Exists(extractPath))
          Directory.CreateDirectory(extractPath);
        var zipCompressionHelper = new ZipCompressionHelper();
        zipCompressionHelper.ExtractZip(fileName, extractPath, "", "*");

        var basketDataFile = extractPath + "\\" + "basket.data";
        // Reads the basket.data file at the archive root; its FolderName decides which extracted
        // subfolder holds the content.
        var basket = SelectionBasketManager.Instance.LoadBasketFromFile(basketDataFile);
        if (!createNewBasket)
        {
          foreach (var existingBasket in SelectionBasketManager.Instance.Baskets)
          {
            if (existingBasket.Name == basket.Name)
            {
              SelectionBasketManager.Instance.DeleteBasket(existingBasket);
              break;
            }
          }
        }

        var folderName = basket.FolderName;
        var originalFolderName = basket.FolderName;
        // GetBasketFolderPath throws if the folder name read from the package resolves outside the
        // user's basket folder; that exception reaches the outer catch and aborts the import.
        var targetPath = GetBasketFolderPath(SelectionBasketManager.Instance.GetCurrentWindowsUserBasketPath(), folderName);
        var backupPath = targetPath + "___";
        // A folder with this name is already present, so the imported content has to be given
        // another name.
        if (Directory.Exists(targetPath))
        {
          try
          {
            // A leftover backup from an earlier run is cleared so that the Move below does not
            // fail on an existing target.
            if (Directory.Exists(backupPath))
              Directory.Delete(backupPath, true);
            if (Directory.Exists(targetPath))
              Directory.Move(targetPath, backupPath);
            Directory.Move(GetBasketFolderPath(extractPath, basket.FolderName), targetPath);
            var uniqueFolderName = GetUniqueFolderName(basket, targetPath);
            var basketItems = new SelectionBasketItems(basket.Name, uniqueFolderName, false)
            {
              EnableInUltimate = basket.EnableInUltimate
            };
            // Copies the imported basket into the new basket under the unique folder name. The
            // flag differs from the export path, which passes true.
            SelectionBasketManager.Instance.CopyBasket(basket, basketItems, false);
            Directory.Delete(targetPath, true);
            // Once the copy exists, the staged content is discarded and the parked folder goes
            // back to its original path.
            Directory.Move(backupPath, targetPath);
            SelectionBasketManager.Instance.Baskets.Add(basketItems);
            SelectionBasketManager.Instance.InvokeOnBasketAddedExternalyEvent(basketItems);
          }
          finally
          {
            // The backup still exists only if a step above failed before it was moved back. In
            // that case whatever now sits at the original path is deleted, and the backup is
            // restored there, so the user's existing basket folder survives a failed import.
            if (Directory.Exists(backupPath))
            {
              targetPath = Path.Combine(SelectionBasketManager.Instance.GetCurrentWindowsUserBasketPath(), originalFolderName);
              if (Directory.Exists(targetPath))
                Directory.Delete(targetPath, true);
              Directory.Move(backupPath, targetPath);
            }

            // The basket list is saved even when the try block threw, and the exception then
            // carries on to the outer catch.
            SelectionBasketManager.Instance.SaveBaskets();
          }
        }
        else
        {
          try
          {
            // A copy failure is reported separately and does not stop registration, so the basket
            // can be added without all of its content.
            new CopyDirectoryOperation(GetBasketFolderPath(extractPath, folderName), targetPath).Run();
          }
          catch (Exception ex)
          {
            ErrorManager.Report("Error copying the opened basket content", ex);
          }

          SelectionBasketManager.Instance.Baskets.Add(basket);
          SelectionBasketManager.Instance.InvokeOnBasketAddedExternalyEvent(basket);
          SelectionBasketManager.Instance.SaveBaskets();
        }
      }
      catch (Exception ex)
      {
        ErrorManager.Report("Error importing basket", ex);
      }
    }


    /// <summary>
    /// Imports an archive written by ExportBasketToDirectory. Each top-level folder is expected to
    /// contain "BasketItems.data" in place of a root basket.data. The replace and folder-conflict
    /// handling after loading matches ImportBasketFromFile step for step.
    /// </summary>
    public static void ImportBasketFromDirectory(string dirName, bool createNewBasket = true)
    {
      try
      {
        string guid = Guid.NewGuid().ToString();
        var outputPath = Path.Combine(PritezaSettings.TempPath, guid);
        if (!Directory.Exists(outputPath))
          Directory.CreateDirectory(outputPath);
        var zipCompressionHelper = new ZipCompressionHelper();
        zipCompressionHelper.ExtractZip(dirName, outputPath, "", "*");

        SelectionBasketItems basket = null;
        // Every extracted folder is loaded, and basket ends up as the last one enumerated; each
        // loaded basket is marked EnableInUltimate.
        foreach (string directory in Directory.GetDirectories(outputPath))
        {
          string fileName = directory + "\\" + "BasketItems.data";
          basket = SelectionBasketManager.Instance.LoadBasketFromFile(fileName);
          basket.EnableInUltimate = true;
        }

        if (!createNewBasket)
        {
          foreach (var existingBasket in SelectionBasketManager.Instance.Baskets)
          {
            if (existingBasket.Name == basket.Name)
            {
              SelectionBasketManager.Instance.DeleteBasket(existingBasket);
              break;
            }
          }
        }

        var folderName = basket.FolderName;
        var originalFolderName = basket.FolderName;
        var targetPath = GetBasketFolderPath(SelectionBasketManager.Instance.GetCurrentWindowsUserBasketPath(), folderName);
        var backupPath = targetPath + "___";
        // Same backup, move, copy and restore sequence as in ImportBasketFromFile; see the
        // comments there.
        if (Directory.Exists(targetPath))
        {
          try
          {
            if (Directory.Exists(backupPath))
              Directory.Delete(backupPath, true);
            if (Directory.Exists(targetPath))
              Directory.Move(targetPath, backupPath);
            Directory.Move(GetBasketFolderPath(outputPath, basket.FolderName), targetPath);
            var uniqueFolderName = GetUniqueFolderName(basket, targetPath);
            var basketItems = new SelectionBasketItems(basket.Name, uniqueFolderName, false)
            {
              EnableInUltimate = basket.EnableInUltimate
            };
            SelectionBasketManager.Instance.CopyBasket(basket, basketItems, false);
            Directory.Delete(targetPath, true);
            Directory.Move(backupPath, targetPath);
            SelectionBasketManager.Instance.Baskets.Add(basketItems);
            SelectionBasketManager.Instance.InvokeOnBasketAddedExternalyEvent(basketItems);
          }
          finally
          {
            // Restores the parked folder if the sequence stopped before moving it back.
            if (Directory.Exists(backupPath))
            {
              targetPath = Path.Combine(SelectionBasketManager.Instance.GetCurrentWindowsUserBasketPath(), originalFolderName);
              if (Directory.Exists(targetPath))
                Directory.Delete(targetPath, true);
              Directory.Move(backupPath, targetPath);
            }

            SelectionBasketManager.Instance.SaveBaskets();
          }
        }
        else
        {
          try
          {
            new CopyDirectoryOperation(GetBasketFolderPath(outputPath, folderName), targetPath).Run();
          }
          catch (Exception ex)
          {
            ErrorManager.Report("Error copying the opened basket content", ex);
          }

          SelectionBasketManager.Instance.Baskets.Add(basket);
          SelectionBasketManager.Instance.InvokeOnBasketAddedExternalyEvent(basket);
          SelectionBasketManager.Instance.SaveBaskets();
        }
      }
      catch (Exception ex)
      {
        ErrorManager.Report("Error importing basket", ex);
      }
    }


    /// <summary>
    /// Joins a base folder and a folder name, and throws InvalidDataException when the full path
    /// does not lie inside the base. The base gets exactly one trailing separator, so "C:\B" is not
    /// taken to contain "C:\Bx". For example, base "C:\B" with name "..\x" resolves to "C:\x",
    /// which does not start with "C:\B\", so it throws.
    /// </summary>
    private static string GetBasketFolderPath(string baseFolder, string folderName)
    {
      var combinedPath = Path.Combine(baseFolder, folderName);
      var basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
                     Path.DirectorySeparatorChar;
      if (!Path.GetFullPath(combinedPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        throw new InvalidDataException("Basket folder name points outside of its base folder: " + folderName);
      return combinedPath;
    }


    /// <summary>
    /// Compares the folder name with every known basket, ignoring case. On the first match it asks
    /// FileNameGenerator for the next folder path and keeps only the part after the last backslash.
    /// The name is changed at most once, and targetPath is a local copy, so the caller's path is
    /// unchanged.
    /// </summary>
    private static string GetUniqueFolderName(SelectionBasketItems basket, string targetPath)
    {
      string folderName = basket.FolderName;
      foreach (var existingBasket in SelectionBasketManager.Instance.AllBaskets)
      {
        if (existingBasket.FolderName.ToLowerInvariant() == folderName.ToLowerInvariant())
        {
          targetPath = FileNameGenerator.GenerateNextFolderName(targetPath);
          folderName = targetPath.Substring(targetPath.LastIndexOf('\\') + 1);
          break;
        }
      }

      return folderName;
    }


    /// <summary>
    /// Writes one row per sanitary item whose sanitary object resolves, then one row per tile. Tile
    /// IDs are written with the invariant culture, so ImportBasketFromCsv can read them back with
    /// uint.TryParse. A tile's brand is written only when the tile is found in the tile database.
    /// </summary>
    private static void ExportBasketToCsv(SelectionBasketItems basket, string fileName)
    {
      var csvWriter = new CsvWriter(fileName) {ValueSeparator = ","};
      foreach (var sanitaryItem in basket.Sanitary)
      {
        var roomObject = SelectionBasketManager.Instance.GetSanitary(basket, sanitaryItem);
        var sanitaryObject = roomObject.SanitaryObject;
        // Items without a resolvable sanitary object are skipped, so the CSV can hold fewer rows
        // than the basket has items.
        if (sanitaryObject != null)
        {
          csvWriter.Write("s");
          csvWriter.Write(sanitaryObject.BrandID);
          csvWriter.Write(sanitaryObject.ObjectID);
          csvWriter.WriteLine();
        }
      }

      foreach (var tile in basket.Tiles)
      {
        csvWriter.Write("t");
        csvWriter.Write(tile.TileID.ToString(CultureInfo.InvariantCulture));
        var tileById = TileDBManager.GetTileByID(tile.TileID);
        if (tileById != null)
          csvWriter.Write(tileById.Brand.BrandID.ToString());
        csvWriter.WriteLine();
      }

      csvWriter.Close();
    }


    /// <summary>
    /// Reads the whole file and reports any read or parse error instead of throwing, so a bad row
    /// loses the rest of the import.
    /// </summary>
    private static void ImportBasketFromCsvFile(SelectionBasketItems basket, string sourceFile)
    {
      try
      {
        string s = File.ReadAllText(sourceFile);
        ImportBasketFromCsv(basket, s);
      }
      catch (Exception ex)
      {
        ErrorManager.Report("Imports basket from file", ex);
      }
    }


    /// <summary>
    /// Parses CSV text row by row, collects the objects and tiles it can resolve, and adds them to
    /// the basket in two batches. It also records the brand IDs that could not be resolved. After
    /// adding, it looks for database updates for those brands and asks once whether to queue them
    /// for download.
    /// </summary>
    private static void ImportBasketFromCsv(SelectionBasketItems basket, string str)
    {
      List<RoomObject> roomObjects = new List<RoomObject>();
      TileCollection tileCollection = new TileCollection();
      var lines = str.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
      var missingSanitaryDbs = new List<string>();
      var missingTileDbs = new List<string>();
      foreach (string line in lines)
      {
        char[] separator = ValueSeparators;
        // Empty fields are dropped, so "s,,x" splits into two values, not three.
        string[] values = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        if (values[0] == "s")
        {
          string brandId = values[1];
          string objectId = values[2];
          // Lookup order: exact object ID first, then the value read as an order number, then a
          // scan of the brand's database.
          ISanitary sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(brandId, objectId);
          if (sanitaryObject == null)
            sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObjectByOrderNumber(brandId, objectId);
          if (sanitaryObject == null)
          {
            var database = SanitaryDatabaseManager.Instance.GetDatabase(brandId);
            if (database != null)
            {
              string orderNumber = objectId;
              // An object ID such as "AB12_3" is reduced to the order number "AB12" for the
              // similarity test. An underscore at index 0 is ignored, so the whole ID is used.
              int underscoreIndex = objectId.IndexOf('_');
              if (underscoreIndex > 0)
                orderNumber = objectId.Substring(0, underscoreIndex);
              foreach (var candidate in SanitaryDatabaseManager.Instance.GetSanitaryObjects(database))
              {
                // Stops the scan once the inner order-number loop has found a match, because that
                // inner break only leaves the inner loop.
                if (sanitaryObject != null)
                  break;
                if (candidate.ObjectID == objectId)
                {
                  sanitaryObject = candidate;
                  break;
                }

                // Only candidates with a similar order number and more than one order number are
                // searched for an exact order number equal to objectId.
                if (SanitaryUtil.ObjectHasEqualOrSimilarOrderNumber(candidate, orderNumber) &&
                    candidate.HasMoreOrderNumbers())
                {
                  var saniObjectData = candidate as SaniObjectData;
                  foreach (var candidateOrderNumber in candidate.GetAllOrderNumbers())
                  {
                    if (candidateOrderNumber == objectId)
                    {
                      // The matched order number selects the variation on the candidate, and on
                      // its underlying SaniObject when the candidate is SaniObjectData.
                      candidate.TryApplyVariationsByOrderNamber(objectId);
                      if (saniObjectData != null)
                        SanitaryBuilder.Instance.ApplyVariationByOrderNumber(saniObjectData.SaniObject, objectId);
                      sanitaryObject = candidate;
                      break;
                    }
                  }
                }
              }
            }
          }

          // Each missing brand is listed once, however many of its rows fail.
          if (sanitaryObject == null && !missingSanitaryDbs.Contains(brandId))
            missingSanitaryDbs.Add(brandId);
          if (sanitaryObject != null)
          {
            var roomObject = new RoomObject(sanitaryObject, true);
            roomObjects.Add(roomObject);
          }
        }

        if (values[0] == "t")
        {
          string tileBrandId = string.Empty;
          // The brand field is optional on tile rows; without it, a missing tile cannot lead to a
          // database update.
          if (values.Length > 2)
            tileBrandId = values[2];
          uint result;
          // A tile ID that does not parse as a uint causes the row to be skipped without any
          // report.
          if (uint.TryParse(values[1], out result))
          {
            var tileById = TileDBManager.GetTileByID(result);
            if (tileById == null)
            {
              if (!string.IsNullOrEmpty(tileBrandId) && !missingTileDbs.Contains(tileBrandId))
                missingTileDbs.Add(tileBrandId);
            }
            else
              tileCollection.Add(tileById);
          }
        }

        // A row holding only a number is read as a bare tile ID. Such a tile is added if found,
        // but a missing one is not recorded.
        if (values.Length == 1)
        {
          uint result;
          if (uint.TryParse(values[0], out result))
          {
            var tileById = TileDBManager.GetTileByID(result);
            if (tileById != null)
              tileCollection.Add(tileById);
          }
        }
      }

      SelectionBasketManager.Instance.AddItem(basket, roomObjects, false);
      SelectionBasketManager.Instance.AddItem(basket, tileCollection, false);
      var updates = new List<UpdateItemInfo>();
      updates.AddRange(GetUpdatesForDatabases(missingSanitaryDbs, VersionType.Sani));
      updates.AddRange(GetUpdatesForDatabases(missingTileDbs, VersionType.Tile));
      // The question is shown only when at least one matching update exists, and only the answer
      // Yes queues downloads.
      if (updates.Count <= 0 || PritezaMessageBox.Show(FrameworkStrings
            .WOULD_YOU_WANT_TO_INSTALL_THE_DATABASES_FROM_THE_FILE, PritezaMessageBoxTypes.Question, false) !=
          DialogResult.Yes)
        return;
      foreach (var databaseItemInfo in updates)
        UpdateTaskManager.Instance.AddToDownloadQueue(databaseItemInfo, false);
    }


    /// <summary>
    /// Returns the pending updates of the given type whose BrandID matches one of dbs, ignoring
    /// case. The not-installed list is extended with new updates before matching. A null
    /// not-installed list gives an empty result, and new updates are not checked in that case.
    /// </summary>
    private static List<UpdateItemInfo> GetUpdatesForDatabases(List<string> dbs, VersionType vType)
    {
      var updateItemInfoList = new List<UpdateItemInfo>();
      var notInstalledUpdates = UpdateItemManager.GetNotInstalledUpdates(vType);
      if (notInstalledUpdates == null)
        return updateItemInfoList;
      notInstalledUpdates.AddRange(UpdateItemManager.GetNewUpdates(vType));
      foreach (var updateItemInfo in notInstalledUpdates)
      {
        foreach (string db in dbs)
        {
          if (string.Equals(db, updateItemInfo.BrandID, StringComparison.OrdinalIgnoreCase))
            updateItemInfoList.Add(updateItemInfo);
        }
      }

      return updateItemInfoList;
    }

    /// <summary>
    /// Reads a semicolon-separated file whose first line is a manufacturer ID. Each line's first
    /// field is matched against that manufacturer's IDM objects by order number, and an optional
    /// "R" or "L" second field sets the handing. All matched objects are added to the basket in one
    /// call. Errors are reported, not thrown.
    /// </summary>
    public static void ImportToIDMObjectstoBasket(SelectionBasketItems basket, string fileName)
    {
      try
      {
        string content = File.ReadAllText(fileName);
        // Line ends are normalised first, so a split on "\n" alone leaves no stray "\r" on order
        // numbers.
        content = content.Replace("\r\n", "\n");
        List<string> lines = content.Split(new char[]
        {
          '\n'
        }).ToList<string>();
        // A file with fewer than two lines has no object rows and is ignored silently.
        if (lines.Count < 2)
        {
          return;
        }

        string manufacturerId = lines[0];
        IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(manufacturerId);
        // An unknown manufacturer ID ends the import without any message.
        if (manufacturerDBManager == null)
        {
          return;
        }

        List<RoomObject> roomObjects = new List<RoomObject>();
        List<IDMObject> allIDMObjects = manufacturerDBManager.GetAllIDMObjects();
        foreach (string line in lines)
        {
          string[] values = line.Split(new char[]
          {
            ';'
          });
          if (values.Length != 0)
          {
            string handing = string.Empty;
            // Any second field other than exactly "R" or "L" leaves the handing unset.
            if (values.Length > 1 && (values[1] == "R" || values[1] == "L"))
            {
              handing = values[1];
            }

            IDMObjectData idmobjectData = FindIDMObjectByOrderNumber(allIDMObjects, values[0]);
            if (idmobjectData != null)
            {
              if (handing == "R")
              {
                idmobjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Right;
              }
              else if (handing == "L")
              {
                idmobjectData.IDMObject.LeftRightHandingType = IDMLeftRightHandingTypes.Left;
              }

              roomObjects.Add(new RoomObject(idmobjectData, true));
            }
          }
        }

        SelectionBasketManager.Instance.AddItem(basket, roomObjects, false);
      }
      catch (Exception ex)
      {
        ErrorManager.Report("BasketImportExporter:ImportToIDMObjectstoBasket", ex);
      }
    }

    /// <summary>
    /// Compares order numbers by upper-casing both sides, so "ab-1" matches "AB-1". It returns a
    /// new IDMObjectData for the first match, or null when nothing matches.
    /// </summary>
    private static IDMObjectData FindIDMObjectByOrderNumber(List<IDMObject> idmObjects, string orderNumber)
    {
      foreach (IDMObject idmobject in idmObjects)
      {
        if (orderNumber.ToUpper() == idmobject.OrderNumber.ToUpper())
        {
          return new IDMObjectData(idmobject);
        }
      }

      return null;
    }
  }
}
