/*
 * Produces variation thumbnails and a brand-name logo image, tests sanitary objects against a
 * typed order number, and sorts object lists. Thumbnail requests enter through the public
 * generators, which pick a private helper by the item's runtime type. Each material helper tries a
 * stored texture or encoded image first; otherwise it paints a solid swatch of the material's
 * diffuse colour, or white when there is no material. The two order-number tests read the same
 * lower-cased fields, and SANI objects use Name in place of ObjectID. Every image returned is
 * newly created and owned by the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Priteza.Datamodel;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;

namespace Priteza.Framework.Sanitary
{
    /// <summary>
    ///   Summary description for SanitaryUtil.
    /// </summary>
    public static class SanitaryUtil
    {
      #region Public Methods (5)
      /// <summary>
      /// Picks a thumbnail by the runtime type of the variation item. Material items become a
      /// texture or a colour swatch, left/right items a hand image, and optional-assembly and any
      /// other item types throw. scaleFactor and drametroObject are not read here. The caller owns and
      /// must dispose the returned bitmap.
      /// </summary>
      public static Bitmap GenerateDrametroVariationThumbnail(VariationPropertyItem item, DrametroObject drametroObject, int scaleFactor)
      {
        MaterialVariationItem materialItem = item as MaterialVariationItem;
        if (materialItem != null)
        {
          return GenerateDrametroMaterialVariationThumbnail(materialItem);
        }
        if (item is OptionalBaugruppeVariationItem)
        {
          throw new NotImplementedException();
        }
        LeftRightVariationItem leftRightItem = item as LeftRightVariationItem;
        if (leftRightItem != null)
        {
          return GenerateDrametroLeftRightVariationThumbnail(leftRightItem);
        }
        throw new NotImplementedException("Unknown type of variation item.");
      }
      /// <summary>
      /// Pixel size of the solid colour swatch only; loaded textures and hand images keep their own
      /// dimensions.
      /// </summary>
      private const int THUMB_HEIGTH = 100;
      private const int THUMB_WIDTH = 100;

      /// <summary>
      ///   Note that caller has to dispose generated bitmap.
      /// </summary>
      /// <param name="item"></param>
      /// <param name="saniObject"></param>
      /// <param name="scaleFactor"></param>
      /// <returns></returns>
      public static Bitmap GenerateSaniVariationThumbnail(Priteza.Datamodel.Sani.VariationItem item, Priteza.Datamodel.Sani.SaniObject saniObject, int scaleFactor)
      {
        // Only material items produce a thumbnail; geometry items and any other item type throw
        // NotImplementedException. saniObject and scaleFactor are not read.
        Priteza.Datamodel.Sani.MaterialVariationItem materialItem = item as Priteza.Datamodel.Sani.MaterialVariationItem;
        if (materialItem != null)
        {
          return GenerateSaniMaterialVariationThumbnail(materialItem);
        }
        if (item is Priteza.Datamodel.Sani.GeometryVariationItem)
        {
          throw new NotImplementedException();
        }
        throw new NotImplementedException("Unknown type of variation item.");
      }

      #endregion Public Methods

      #region Private Methods (3)
      private static Bitmap GenerateDrametroMaterialVariationThumbnail(MaterialVariationItem item)
      {
        // Prefers the texture file, resolved relative to the DRAMETRO database path. If the file is
        // missing, the code falls through to a solid swatch of the diffuse colour.
        if (item.Material != null && !String.IsNullOrEmpty(item.Material.Texture))
        {
          // Texture holds a path relative to the DRAMETRO database folder. An existing file is
          // loaded at its own size, and GDI+ keeps that file open for as long as the returned
          // bitmap lives.
          string bitmapPath = Path.Combine(Get.PritezaSettings.DrametroDatabasePath, item.Material.Texture);
          if (File.Exists(bitmapPath))
          {
            return new Bitmap(bitmapPath);
          }
        }

        SolidBrush solidBrush;
        if (item.Material != null)
        {
          // Diffuse components are cast to int, which truncates them (R = 200.7 gives 200). Each
          // must then lie in 0–255, or Color.FromArgb throws ArgumentException.
          solidBrush = new SolidBrush(Color.FromArgb((int)item.Material.Definition.Diffuse.R, (int)item.Material.Definition.Diffuse.G, (int)item.Material.Definition.Diffuse.B));
        }
        else
        {
          solidBrush = new SolidBrush(Color.White);
        }

        // The graphics context is released before the bitmap is returned, so the caller gets a
        // finished image it can draw on or save.
        Bitmap bitmap = new Bitmap(THUMB_WIDTH, THUMB_HEIGTH);
        Graphics g = Graphics.FromImage(bitmap);
        g.FillRectangle(solidBrush, 0, 0, bitmap.Width, bitmap.Height);
        g.Dispose();

        return bitmap;
      }

      private static Bitmap GenerateSaniMaterialVariationThumbnail(Priteza.Datamodel.Sani.MaterialVariationItem item)
      {
        if (item.SaniMaterial.Material != null && item.SaniMaterial.Material.DiffuseMap != null)
        {
          var ms = item.SaniMaterial.Material.DiffuseMap.GetStream();
          try
          {
            // The decoded image is copied into a new Bitmap, so the result does not depend on img.
            // A null result from the decoder, with no exception, falls through to the colour
            // swatch below.
            Image img = Priteza.Framework.Util.ImageUtil.LoadFromEncodedStream(ms);
            if (img != null)
            {
              return new Bitmap(img);
            }
          }
          catch (Exception)
          {
            // If the utility decoder throws, GDI+ tries to decode the same stream directly. If
            // that also fails, the error is reported and the swatch below is painted instead.
            try
            {
              return new Bitmap(ms);
            }
            catch (Exception ex)
            {
              ErrorManager.Report("SanitaryUtil", "Cannot create material variation thumbnail", ex);
            }
          }
        }

        SolidBrush solidBrush;
        if (item.SaniMaterial.Material != null)
        {
          solidBrush = new SolidBrush(Color.FromArgb((int)item.SaniMaterial.Material.Diffuse.R, (int)item.SaniMaterial.Material.Diffuse.G, (int)item.SaniMaterial.Material.Diffuse.B));
        }
        else
        {
          solidBrush = new SolidBrush(Color.White);
        }

        Bitmap bitmap = new Bitmap(THUMB_WIDTH, THUMB_HEIGTH);
        Graphics g = Graphics.FromImage(bitmap);
        g.FillRectangle(solidBrush, 0, 0, bitmap.Width, bitmap.Height);
        g.Dispose();

        return bitmap;
      }

      private static Bitmap GenerateDrametroLeftRightVariationThumbnail(LeftRightVariationItem item)
      {
        Image img;
        // Auswahl is matched case-sensitively. Only exactly "L" or "R" picks a side; anything
        // else, including null, shows the undefined-hand image.
        switch (item.Auswahl)
        {
          case "L":
            img = Get.SkinManager.GetImageById("\\LanlaNo\\handLeft_v.jpg");
            break;
          case "R":
            img = Get.SkinManager.GetImageById("\\LanlaNo\\handRight_v.jpg");
            break;
          default:
            img = Get.SkinManager.GetImageById("\\LanlaNo\\handUndef_v.jpg"); 
            break;
        }
        // Copies the skin image, so disposing the result leaves the skin manager's own image
        // untouched.
        return new Bitmap(img);
      }
      #endregion Private Methods

      /// <summary>
      /// Draws BrandName in dark blue, 12-pixel bold, anti-aliased, into a 160×48 bitmap, wrapping
      /// inside the layout rectangle. A null database returns null; otherwise the caller owns and
      /// disposes the new image.
      /// </summary>
      public static Image GenerateBrandLogo(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database)
      {
        if (database == null)
        {
          return null;
        }
        Image image = new Bitmap(160, 48);
        RectangleF rectFConvert = new RectangleF(3, 15, 153, 42);
        using (Graphics graph = Graphics.FromImage(image))
        {
          string s = database.BrandName;

          Font font = new Font(Get.SkinManager.BoldFontFamily, 12f, FontStyle.Bold, GraphicsUnit.Pixel);

          SolidBrush solidBrushDarkBlue = new SolidBrush(Color.DarkBlue);
          graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

          graph.DrawString(s, font, solidBrushDarkBlue, rectFConvert);
          font.Dispose();
          solidBrushDarkBlue.Dispose();
        }
        return image;
      }

    /// <summary>
    /// Separators stripped from the search text, order number and object ID before the last,
    /// separator-insensitive round of comparisons.
    /// </summary>
    private static string[] spaceReplacementCharacters = { " ", "-" };

    /// <summary>
    /// True when, after lower-casing, one of the two strings is a prefix of the other, comparing
    /// the search with the order number or with the object ID (Name for SANI). Tests run in this
    /// order and the first hit wins: direct prefix, underscore wildcard, series-ID prefix for
    /// DRAMETRO objects, then the prefix tests again with spaces and hyphens removed.
    /// </summary>
    public static bool ObjectHasEqualOrSimilarOrderNumber(ISanitary sanitary, string searchOrderNumber)
    {
      if (String.IsNullOrEmpty(searchOrderNumber))
      {
        return false;
      }
      String searchOrderNumberLower = searchOrderNumber.ToLowerInvariant();

      String sanitaryOrderNumberLower = sanitary.OrderNumber.ToLowerInvariant(); // "FMDNesa2"
      String sanitaryObjectIDLower = sanitary.ObjectID.ToLowerInvariant(); // "OEM", "OE"

      if (sanitary.DatabaseType == SanitaryDatabaseTypes.Sani)
      {
        // SANI objects compare by Name instead of ObjectID. Name is lower-cased here, so the
        // prefix tests against it are case-insensitive.
        sanitaryObjectIDLower = sanitary.Name == null ? null : sanitary.Name.ToLowerInvariant(); // "MK"
      }

      if (!String.IsNullOrEmpty(sanitaryOrderNumberLower))
      {
        // Prefix test in both directions. Search "fmdnesa2-100" starts with order "fmdnesa2", and
        // a partial search "fmd" is a prefix of "fmdnesa2"; both return true.
        if (searchOrderNumberLower.IndexOf(sanitaryOrderNumberLower) == 0)
        {
          return true;
        }

        if (sanitaryOrderNumberLower.IndexOf(searchOrderNumberLower) == 0)
        {
          return true;
        }
      }
      if (!String.IsNullOrEmpty(sanitaryObjectIDLower))
      {
        if (searchOrderNumberLower.IndexOf(sanitaryObjectIDLower) == 0)
        {
          return true;
        }

        if (sanitaryObjectIDLower.IndexOf(searchOrderNumberLower) == 0)
        {
          return true;
        }

        // Merge EM and OEM. German. (e.g.)
        if (sanitaryObjectIDLower.Contains("_"))
        {
          // Each underscore becomes \w, which matches one letter, digit or underscore, and square
          // brackets are escaped so they stay literal. The match is not anchored: ID "o_m" becomes
          // "o\wm" and matches "oem" anywhere in the search, e.g. "xoem1". A pattern that the
          // Regex constructor rejects is skipped by the empty catch.
          try
          {
            sanitaryObjectIDLower = sanitaryObjectIDLower.Replace("[", "\\[");
            sanitaryObjectIDLower = sanitaryObjectIDLower.Replace("]", "\\]");

            System.Text.RegularExpressions.Regex nameRegex = new System.Text.RegularExpressions.Regex(sanitaryObjectIDLower.Replace("_", "\\w"));
            foreach (System.Text.RegularExpressions.Match match in nameRegex.Matches(searchOrderNumberLower))
            {
              if (match.Success)
              {
                return true;
              }
            }
          }
          catch (Exception) { }
        }
      }

      // Support manufacturer prefix
      if (sanitary.DatabaseType == SanitaryDatabaseTypes.Drametro)
      {
        DrametroObjectData drametroObjectData = sanitary as DrametroObjectData;
        // This branch assumes every DRAMETRO-typed object is DrametroObjectData with a scene object. It
        // only applies when there is more than one series (PG). It accepts a search that starts
        // with a series ObjektID followed by the object ID.
        if (drametroObjectData.DrametroObject.SceneObject.PGs.Count > 1)
        {
          foreach (VarObject item in drametroObjectData.DrametroObject.SceneObject.PGs)
          {
            String pgObjectID = item.ObjektID.ToLowerInvariant();

            // Both IDs are lower-cased, so this test is case-insensitive. Example: series ObjektID
            // "ab" and object ID "oem" accept the search "aboem2".
            if (searchOrderNumberLower.IndexOf(pgObjectID + sanitaryObjectIDLower) == 0)
            {
              return true;
            }
          }
        }
      }

      // Spaces
      String newSearchOrderNumberLower = searchOrderNumberLower;
      String newSanitaryOrderNumberLower = sanitaryOrderNumberLower;
      String newSanitaryObjectIDLower = sanitaryObjectIDLower;

      // Example: the search "fmd nesa-2" becomes "fmdnesa2" and now matches order "fmdnesa2",
      // which failed the direct test.
      foreach (string space in spaceReplacementCharacters)
      {
        newSearchOrderNumberLower = newSearchOrderNumberLower.Replace(space, "");
        newSanitaryOrderNumberLower = newSanitaryOrderNumberLower.Replace(space, "");
        newSanitaryObjectIDLower = newSanitaryObjectIDLower.Replace(space, "");
      }

      // avoid unnecessary checks.
      if (String.IsNullOrEmpty(newSearchOrderNumberLower))
      {
        return false;
      }

      // The stripped comparisons run only when stripping changed at least one of the three
      // strings; otherwise they would repeat the direct tests. A search made only of separators,
      // such as " - ", has already returned false just above.
      if (newSearchOrderNumberLower != searchOrderNumberLower
        || newSanitaryOrderNumberLower != sanitaryOrderNumberLower
        || newSanitaryObjectIDLower != sanitaryObjectIDLower)
      {
        if (!String.IsNullOrEmpty(newSanitaryOrderNumberLower))
        {
          if (newSearchOrderNumberLower.IndexOf(newSanitaryOrderNumberLower) == 0)
          {
            return true;
          }

          if (newSanitaryOrderNumberLower.IndexOf(newSearchOrderNumberLower) == 0)
          {
            return true;
          }
        }
        if (!String.IsNullOrEmpty(newSanitaryObjectIDLower))
        {
          if (newSearchOrderNumberLower.IndexOf(newSanitaryObjectIDLower) == 0)
          {
            return true;
          }

          if (newSanitaryObjectIDLower.IndexOf(newSearchOrderNumberLower) == 0)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Looser test than the prefix matcher: true if the search text appears anywhere in the order
    /// number or the object ID/Name. The comparison against Name is case-insensitive.
    /// </summary>
    public static bool ObjectContainsPartOfOrderNumber(ISanitary sanitary, string searchOrderNumber)
    {
      if (String.IsNullOrEmpty(searchOrderNumber))
      {
        return false;
      }
      String searchOrderNumberLower = searchOrderNumber.ToLowerInvariant();

      String sanitaryOrderNumberLower = sanitary.OrderNumber.ToLowerInvariant(); // "FMDNesa2"
      String sanitaryObjectIDLower = sanitary.ObjectID.ToLowerInvariant(); // "OEM", "OE"

      if (sanitary.DatabaseType == SanitaryDatabaseTypes.Sani)
      {
        sanitaryObjectIDLower = sanitary.Name == null ? null : sanitary.Name.ToLowerInvariant(); // "MK"
      }

      // Substring test, not a prefix test. Contains is ordinal, and both sides are lower-cased, so
      // the search "nesa" matches order "fmdnesa2".
      if (sanitaryOrderNumberLower.Contains(searchOrderNumberLower))
      {
        return true;
      }

      if (sanitaryObjectIDLower.Contains(searchOrderNumberLower))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Orders objects by their generated description text using an ordinal comparison, so character
    /// codes decide. Uppercase sorts before lowercase, which places "Zeta" ahead of "alpha".
    /// </summary>
    public class ComparerISanitaryByDescriptionExtended : IComparer<ISanitary>
    {
      #region IComparer<ISanitary> Members

      public Int32 Compare(ISanitary current, ISanitary other)
      {
        return String.Compare
        (
          SanitaryDescriptionHelper.CreateDescription(current),
          SanitaryDescriptionHelper.CreateDescription(other),
          StringComparison.Ordinal
        );
      }

      #endregion
    }
      /// <summary>
      /// Sorts the list in place by the chosen mode; any mode not tested here falls back to
      /// order-number order. List.Sort is not stable, so objects that compare equal may swap
      /// places.
      /// </summary>
      public static void SortSanitaryObjects(List<ISanitary> saniObjects, SortedModes sortMode)
      {
        if (sortMode == SortedModes.Series)
        {
          saniObjects.Sort(new ComparerISanitaryBySeries());
        }
        else if (sortMode == SortedModes.TimeStamp)
        {
          saniObjects.Sort(new ComparerISanitaryByTimeStamp());
        }
        else if (sortMode == SortedModes.Description)
        {
          saniObjects.Sort(new ComparerISanitaryByDescriptionExtended());
        }
        else if (sortMode == SortedModes.Type)
        {
          saniObjects.Sort(new ComparerISanitaryByType());
        }
        else if (sortMode == SortedModes.Price)
        {
          saniObjects.Sort(new ComparerISanitaryByPrice());
        }
        else
        {
          saniObjects.Sort(new ComparerISanitaryByOrderNumber());
        }
      }

    
    }
}
