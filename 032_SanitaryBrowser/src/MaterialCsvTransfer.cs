/*
 * Moves IDM material data between a manufacturer database and delimited text files chosen through
 * file dialogs. Export writes one row per material: number, texture file name, real X/Y
 * measurements, scale, orientation, a size derived from the texture image's pixels and DPI, and
 * the first option linked to the material. Import detects the delimiter from the header line and
 * maps the required columns by name. It parses the rows into materials keyed by number, then
 * copies positive X/Y measurements onto materials already in the database and saves once. The
 * header labels written on export are the ones import requires, so an exported file can be read
 * back.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
  internal class MaterialCsvTransfer
  {
    //  csv contraction
    private const string MaterialIdColumn = "MaterialID";
    private const string NameColumn = "Name";
    private const string WidthColumn = "Width";
    private const string HeightColumn = "Height";
    private const string ScaleColumn = "Scale";

    public static void ExportMaterialsToCsv(IDMDatabaseInfo databaseInfo, List<IDMMaterial> materials)
        {
      // An empty list returns before any dialog is shown or file is written.
      if (materials.Count == 0)
      {
        return;
      }

      var dialog = new System.Windows.Forms.SaveFileDialog();
      dialog.InitialDirectory = ".";
      dialog.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";
      // The suggested name uses the first material's BrandID, e.g. BrandID "X1" gives
      // "Material_X1_", and it is checked relative to the current directory.
      var baseName = "Material_" + materials.FirstOrDefault()?.BrandID + "_";
      string defaultPath = dialog.InitialDirectory + "\\" + baseName + ".csv";
      // When that default file already exists, the suggested name becomes whatever
      // GenerateNextFileName returns for the full path.
      if (File.Exists(defaultPath))
      {
        baseName = FileNameGenerator.GenerateNextFileName(defaultPath);
      }

      dialog.FileName = baseName;
      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // Export always uses tabs; import does not depend on this, because it detects the
        // delimiter from the header.
        string separator = "\t";
        try
        {
          using (new WaitCursor())
          {
            WriteMaterialsCsv(dialog.FileName, materials, databaseInfo, separator);
          }
        }
        catch (Exception ex)
        {
          PritezaMessageBox.Show(ex.Message);
        }
      }
    }

    // Imports and updates Material from csv. Generated from the admin and it has set xy mm dimensions
    public static void ImportMaterialsFromCsv(IDMDatabaseInfo databaseInfo)
        {
      var dialog = new System.Windows.Forms.OpenFileDialog();
      dialog.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";  // <- filters all other files
      if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        using (new WaitCursor())
        {
          // The comparison is exact, so a file ending in ".CSV" is dropped without a message even
          // after the user confirmed the dialog.
          if (System.IO.Path.GetExtension(dialog.FileName) != ".csv")
          {
            return;
          }

          try
          {
            var importedMaterials = ReadMaterialsCsv(dialog.FileName);
            var dbManager = IDMDbManager.Instance.GetManufacturerDBManager(databaseInfo);
            foreach (KeyValuePair<string, IDMMaterial> entry in importedMaterials)
            {
              var importedMaterial = entry.Value;
              // Rows whose key is missing from MapMaterials are skipped, so an import never
              // creates materials. The dictionary key is MATERIAL_NO, and the lookup uses it too.
              if (dbManager.MapMaterials.ContainsKey(importedMaterial.MATERIAL_NO))
              {
                var existingMaterial = dbManager.MapMaterials[importedMaterial.MATERIAL_NO];
                // A zero left by a failed parse keeps the existing value; only X and Y are copied,
                // and the name and scale read from the file are not applied.
                if (importedMaterial.REAL_MEASUREMENT_X > 0)
                  existingMaterial.REAL_MEASUREMENT_X = importedMaterial.REAL_MEASUREMENT_X;
                if (importedMaterial.REAL_MEASUREMENT_Y > 0)
                  existingMaterial.REAL_MEASUREMENT_Y = importedMaterial.REAL_MEASUREMENT_Y;
                // Each matched material is updated on its own, while the database is saved only
                // once, after the loop.
                IdmObjectsEditor.Instance.UpdateMaterial3(existingMaterial, databaseInfo, false);
              }
            }

            // The save also runs when no row matched. If an exception stops the loop, the save is
            // skipped, but the measurements already assigned to earlier materials stay set on
            // those objects.
            IdmObjectsEditor.Instance.SaveDatabase(databaseInfo);
            return;
          }
          catch (Exception ex)
          {
            PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
            return;
          }
        }
      }
    }

    // ** for export
    // Create a dictionary of Material list
    private static void WriteMaterialsCsv(string fileName, List<IDMMaterial> materials, IDMDatabaseInfo databaseInfo, string separator = "\t")
        {
      // tab-separated files
      try
      {
        // These header labels match the names ReadMaterialsCsv requires, and the last three extra
        // columns are ignored on import.
        var writer = new CsvWriter(fileName);
        writer.ValueSeparator = separator;
        // header
        writer.Write("MaterialID");
        writer.Write("Name");
        writer.Write("Width");
        writer.Write("Height");
        writer.Write("Scale");
        writer.Write("Orientation");
        writer.Write("Size by DPI");
        writer.Write("Variation Name");
        writer.WriteLine();
        // elements
        for (int index = 0, loopTo = materials.Count - 1; index <= loopTo; index++)
        {
          var material = materials[index];
          writer.Write(material.MATERIAL_NO);
          writer.Write(material.TextureFileName);
          // original width in MM
          writer.Write(material.REAL_MEASUREMENT_X.ToString());
          // original height in MM
          writer.Write(material.REAL_MEASUREMENT_Y.ToString());
          writer.Write(material.MAPPING_SCALE?.ToString());
          writer.Write(material.TEXTURE_DELIVERED_ORIENTATION?.ToString());
          // size by DPI
          string sizeByDpi = "---";
          // A missing image file or any failure while reading it leaves "---" in this column.
          try
          {
            // The image is looked up as DrametroDatabasePath, then the BrandID, then "images",
            // then the texture file name.
            string imagePath = System.IO.Path.Combine(Get.PritezaSettings.DrametroDatabasePath, material.BrandID, "images", material.TextureFileName);
            if (System.IO.File.Exists(imagePath))
            {
              int width, height;
              float dpiX, dpiY;
              MaterialsListViewControl.ReadImageSize(imagePath, out width, out height, out dpiX, out dpiY);
              // Pixels over DPI give inches, times 2.54 gives centimetres rounded to whole units,
              // and times 10 gives millimetres. For example, 2000 px at 200 DPI gives 10 in, then
              // 25.4 cm rounded to 25, written as 250.
              float widthInches = width / dpiY;
              float heightInches = height / dpiX;
              double widthMm = Math.Round(widthInches * 2.54, 0) * 10d;
              double heightMm = Math.Round(heightInches * 2.54, 0) * 10d;
              sizeByDpi = widthMm.ToString() + " x " + heightMm.ToString();
            }
          }
          catch
          {
          }

          writer.Write(sizeByDpi);
          // variation name
          var option = IdmObjectsEditor.Instance.GetOptionsForMaterial(databaseInfo, material).FirstOrDefault();
          string variationName = "";
          if (option is not null)
          {
            variationName = option.OptionKey + "; " + option.Name;
          }

          writer.Write(variationName);
          writer.WriteLine();
        }

        writer.Close();
      }
      catch (Exception ex)
      {
        PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
      }
    }

    // Import materials
    private static Dictionary<string, IDMMaterial> ReadMaterialsCsv(string fileName)
        {
      var materials = new Dictionary<string, IDMMaterial>();
      try
      {
        using (var parser = new TextFieldParser(fileName))
        {
          string headerLine;
          // The header is read as a raw line and later split with a plain string split, so quoted
          // header names keep their quotes and will not match the required names.
          headerLine = parser.ReadLine(); // first line
          string delimiter = DetectDelimiter(headerLine);
          // DetectDelimiter returns a tab for any non-empty line, so this exit only happens for an
          // empty or missing first line.
          if (string.IsNullOrEmpty(delimiter))
          {
            return materials;
          }

          var columns = MapHeaderColumns(delimiter, headerLine);
          parser.TextFieldType = FieldType.Delimited;
          parser.SetDelimiters(new string[] { delimiter });
          // If any of the five required columns is missing, an empty dictionary comes back; the
          // import then updates nothing but still saves.
          if (!columns.ContainsKey("MaterialID") | !columns.ContainsKey("Name") | !columns.ContainsKey("Width") | !columns.ContainsKey("Height") | !columns.ContainsKey("Scale"))
          {
            return materials;
          }

          while (!parser.EndOfData)
          {
            string[] fields = parser.ReadFields();
            if (fields is not null)
            {
              // Rows with too few fields to reach every required column are skipped without
              // notice.
              if (columns["MaterialID"] < fields.Length && columns["Name"] < fields.Length && columns["Width"] < fields.Length && columns["Height"] < fields.Length && columns["Scale"] < fields.Length)
              {
                string materialNumber = fields[columns["MaterialID"]];
                string name = fields[columns["Name"]];
                string widthText = fields[columns["Width"]].Trim();
                string heightText = fields[columns["Height"]].Trim();
                string scaleText = fields[columns["Scale"]].Trim();
                uint width;
                // A failed parse, including negative or decimal values, leaves 0, and a 0 is
                // not written to the material.
                uint.TryParse(widthText, out width);
                uint height;
                uint.TryParse(heightText, out height);
                float floatResult;
                // The scale is parsed with the invariant culture, so "1.5" reads as 1.5 regardless
                // of locale; a failure leaves 0.
                float.TryParse(scaleText, NumberStyles.Any, CultureInfo.InvariantCulture, out floatResult);
                var newMaterial = new IDMMaterial() { MATERIAL_NO = materialNumber, TextureFileName = name, REAL_MEASUREMENT_X = width, REAL_MEASUREMENT_Y = height, MAPPING_SCALE = floatResult };
                // When material numbers repeat, the first row wins and later duplicates are
                // ignored.
                if (!materials.ContainsKey(materialNumber))
                {
                  materials.Add(materialNumber, newMaterial);
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }

      return materials;
    }

    // Pair the keywords with the index columns in the variation
    private static Dictionary<string, int> MapHeaderColumns(string delimiter, string headerLine)
        {
      var columns = new Dictionary<string, int>();
      // Header names must match exactly, case and surrounding spaces included, and a repeated
      // header keeps its first index.
      string[] headers = headerLine.Split(new string[] { delimiter }, System.StringSplitOptions.None);
      for (int index = 0, loopTo = headers.Length - 1; index <= loopTo; index++)
      {
        if (headers[index] == "MaterialID" & !columns.ContainsKey("MaterialID"))
        {
          columns.Add("MaterialID", index);
        }

        if (headers[index] == "Name" & !columns.ContainsKey("Name"))
        {
          columns.Add("Name", index);
        }

        if (headers[index] == "Width" & !columns.ContainsKey("Width"))
        {
          columns.Add("Width", index);
        }

        if (headers[index] == "Height" & !columns.ContainsKey("Height"))
        {
          columns.Add("Height", index);
        }

        if (headers[index] == "Scale" & !columns.ContainsKey("Scale"))
        {
          columns.Add("Scale", index);
        }
      }

      return columns;
    }

    // Find most common delimiter
    private static string DetectDelimiter(string line)
        {
      if (string.IsNullOrEmpty(line))
      {
        return string.Empty;
      }

      // The delimiter that splits the header into the most parts wins, and ties keep the earlier
      // candidate. "a;b;c" gives 1 part by tab and 3 by ';', so ';' wins. "a,b" gives 1, 1 and
      // then 2, so ',' wins. A line with none of the three stays tab.
      string delimiter = "\t";
      int count = line.Split('\t').Length;
      if (line.Split(';').Length > count)
      {
        count = line.Split(';').Length;
        delimiter = ";";
      }

      if (line.Split(',').Length > count)
      {
        delimiter = ",";
      }

      return delimiter;
    }
  }
}
