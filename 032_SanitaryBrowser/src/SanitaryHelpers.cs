/*
 * Static helpers for a browser of sanitary objects stored in a Drametro database. Edit guards show
 * a stop message box and report whether changes are blocked. Unit conversions cover angles and
 * lengths. Queries load every sanitary object through SanitaryDatabaseManager and filter them in
 * memory by numbering scheme, variation property, assembly, geometry or material. Mutators rewrite
 * numbering schemes or materials and persist through DrametroDbService, and none of them consult
 * the guards. Assembly trees are walked recursively through Baugruppes and Geometries links by
 * private helpers; a material short-code builder, a fixed material catalog and an object-type list
 * complete the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework.Sanitary;


namespace SanitaryBrowser
{
  /// <summary>
  /// Hilfsfunktionen
  /// </summary>
  public class SanitaryHelpers
  {
    /// <summary>
    /// Meldung falls modifikation mit schreibgeschützteZieldatenbank
    /// </summary>
    /// <param name="database"></param>
    /// <returns></returns>
    public static bool IsSanitaryEditBlocked(ISanitaryDatabase database)
    {
      // The as cast gives null for any other ISanitaryDatabase implementation instead of throwing,
      // and the null-conditional access keeps that null flowing into IsDrametroEditBlocked.
      DrametroDatabase sanitaryDatabase = database as DrametroDatabase;

      return (IsDrametroEditBlocked(sanitaryDatabase?.DrametroDb));
    }

    /// <summary>
    /// Meldung falls modifikation mit schreibgeschützteZieldatenbank
    /// </summary>
    /// <param name="database"></param>
    /// <returns></returns>
    public static bool IsDrametroDatabaseEditBlocked(DrametroDatabase database)
    {
      // Same check as IsSanitaryEditBlocked for callers that already hold the concrete
      // DrametroDatabase; a null argument also ends up in the not-selected message.
      return (IsDrametroEditBlocked(database?.DrametroDb));
    }

    /// <summary>
    /// Meldung falls modifikation mit schreibgeschützteZieldatenbank
    /// </summary>
    /// <param name="database"></param>
    /// <returns></returns>
    public static bool IsDrametroEditBlocked(IDrametroDB database)
    {
      // A null database, including a non-DrametroDatabase passed to the wrappers above, is reported as
      // not selected and counts as blocked.
      if (database == null)
      {
        // Both true results show a message box before returning, so a caller that gets true has
        // already informed the user.
        Priteza.Framework.UI.PritezaMessageBox.Show("The database is not selected!", Priteza.Framework.UI.PritezaMessageBoxTypes.Stop, false, null);
        return true;
      }

      // A writable database returns false without any message, so the usual case is silent.
      if (!database.Readonly) { return false; }

      Priteza.Framework.UI.PritezaMessageBox.Show("The current database is read-only! \n\rYou can't make changes.", Priteza.Framework.UI.PritezaMessageBoxTypes.Stop, false, null);
      return true;
    }

    //######## rad to deg
    /// <summary>
    /// Arg -> Grad
    /// </summary>
    /// <param name="radians"></param>
    /// <returns></returns>
    public static decimal RadiansToDecimalDegrees(double radians)
    {
      // Multiplies by 180/π, e.g. π/2 gives 90; the cast from double to decimal throws
      // OverflowException for NaN, infinity or values beyond decimal's range.
      return ((decimal)(radians * (180.0 / Math.PI)));
    }
    /// <summary>
    /// Grad -> Arg
    /// </summary>
    /// <param name="degrees"></param>
    /// <returns></returns>
    public static double DegreesToRadians(double degrees)
    {
      // Multiplies by π/180, e.g. 180 gives π; unlike RadiansToDecimalDegrees the result stays a
      // double.
      return (degrees * (Math.PI / 180.0));
    }
    /// <summary>
    /// Grad -> Arg
    /// </summary>
    /// <param name="degrees"></param>
    /// <returns></returns>
    public static double DecimalDegreesToRadians(decimal degrees)
    {
      // The decimal is converted to double before scaling, so digits beyond double precision are
      // lost; 90m gives about 1.5708.
      return ((double)degrees) * (Math.PI / 180.0);
    }

    //#### m/Meter->mm/Millimeter
    /// <summary>
    /// Meter zu millimeter
    /// </summary>
    /// <param name="meters"></param>
    /// <returns></returns>
    public static decimal MetersToMillimeters(double meters)
    {
      // Scales in double before the decimal cast, e.g. 1.25 gives 1250; NaN or huge values throw
      // on the cast.
      return ((decimal)(meters * 1000));
    }
    /// <summary>
    /// Millimeter zu Meter
    /// </summary>
    /// <param name="millimeters"></param>
    /// <returns></returns>
    public static double MillimetersToMeters(double millimeters)
    {
      // Inverse of MetersToMillimeters but stays in double, e.g. 1250 gives 1.25.
      return (millimeters / 1000);
    }
    /// <summary>
    /// Millimeter zu Meter
    /// </summary>
    /// <param name="millimeters"></param>
    /// <returns></returns>
    public static double DecimalMillimetersToMeters(decimal millimeters)
    {
      // Converts to double first and then divides, e.g. 2500m gives 2.5.
      return (((double)millimeters) / 1000);
    }



    /// <summary>
    /// Hilfsfunktion: liest DrametroObjekte aus DB für das gegeben NummernSchema aus
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="aNumberSchemeID"></param>
    /// <returns></returns>
    public static List<ISanitary> GetObjectsBySchemaId(IDrametroDB drametro,
              string aNumberSchemeID)
    {
      // The whole object list of the database is loaded, so the cost of the scan grows with the
      // database size, not with the number of matches.
      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);
      List<ISanitary> res = new List<ISanitary>();

      foreach (ISanitary sani in all)
      {
        // Invariant upper-casing makes the match case-insensitive, so "ab1" and "AB1" select the
        // same objects; a null aNumberSchemeID or an object whose SceneObject has no NummernSchema
        // throws NullReferenceException here.
        if (sani.GetDrametroObjectData().DrametroObject.SceneObject.NummernSchema.SchemaID.ToUpperInvariant() == aNumberSchemeID.ToUpperInvariant())
        {
          res.Add(sani);
        }
      }
      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest HatVariations aus DB für ein bestimmtes NummernSchema aus und gibt sie mit DrametroObject-Ursprung im Dictionary
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="aNumberSchemeID"></param>
    /// <returns></returns>
    public static Dictionary<DrametroObject, List<HatVariation>> GetSchemaVariationsByObject(IDrametroDB drametro,
              string aNumberSchemeID)
    {
      Dictionary<DrametroObject, List<HatVariation>> res = new Dictionary<DrametroObject, List<HatVariation>>();

      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);

      foreach (ISanitary sani in all)
      {
        DrametroObjectData drametroObject = sani.GetDrametroObjectData();

        // Every hat variation of the object is checked, so one object can contribute several
        // entries to its list.
        foreach (var hatVar in drametroObject.DrametroObject.GetAllHatVariations())
        {
          // Unlike GetObjectsBySchemaId this comparison is ordinal and case-sensitive, so "ab1"
          // does not match a scheme with ID "AB1".
          if (hatVar.NummernSchema.SchemaID == aNumberSchemeID)
          {
            // Keys are DrametroObject instances, and each HatVariation is stored once per object.
            // Objects with no matching variation get no entry at all, so an empty dictionary means
            // no match.
            if (!res.ContainsKey(drametroObject.DrametroObject))
            { res.Add(drametroObject.DrametroObject, new List<HatVariation>() { hatVar }); }
            else if (!res[drametroObject.DrametroObject].Contains(hatVar))
            { res[drametroObject.DrametroObject].Add(hatVar); }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest DrametroObjekte aus DB für dem gegeben VariationProperty aus
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="property"></param>
    /// <returns></returns>
    public static List<ISanitary> GetObjectsByVariationProperty(IDrametroDB drametro,
              VariationProperty property)
    {
      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);
      List<ISanitary> res = new List<ISanitary>();

      foreach (ISanitary sanitary in all)
      {
        // Assumes every ISanitary returned for this database is an DrametroObjectData; any other type
        // yields null here and throws on the next access.
        DrametroObject drametroObject = (sanitary as DrametroObjectData).DrametroObject;

        foreach (var hatVar in drametroObject.GetAllHatVariations())
        {
          // The cast to object forces reference comparison: only the very same VariationProperty
          // instance matches, not another instance describing the same property.
          if ((object)hatVar.Variation != property) { continue; }

          res.Add(sanitary);
          // Stopping at the first matching variation adds each sanitary object at most once.
          break;
        }
      }

      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest DrametroObjekte aus DB, die den gegeben Bauteil enthalten
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="bauteil"></param>
    /// <returns></returns>
    public static List<ISanitary> GetObjectsInAssembly(IDrametroDB drametro,
              Priteza.Datamodel.Drametro.Geo.Baugruppe bauteil)
    {
      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);
      List<ISanitary> res = new List<ISanitary>();

      // A null assembly returns an empty list instead of searching.
      if (bauteil == null) { return res; }

      foreach (ISanitary sanitary in all)
      {
        DrametroObjectData drametroObject = (sanitary as DrametroObjectData);
        bool isParent = false;

        // Each top-level assembly of the object's geometry is searched down its whole subtree.
        foreach (HatBaugruppe item in drametroObject.DrametroObject.SceneObject.GeoObject.Baugruppes)
        {
          // isParent is reassigned on every pass, so without the break below a later miss would
          // reset an earlier match to false.
          isParent = GetBauteile_contains(item.Baugruppe, bauteil);
          if (isParent) { break; }
        }

        if (isParent)
        { res.Add(sanitary); }
      }

      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest DrametroObjekte aus DB, die die gegeben Geometrie enthalten
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="bauteil"></param>
    /// <returns></returns>
    public static List<ISanitary> GetObjectsWithGeometry(IDrametroDB drametro,
              Geometrie bauteil)
    {
      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);
      List<ISanitary> res = new List<ISanitary>();

      // A null geometry returns an empty list instead of searching.
      if (bauteil == null) { return res; }

      foreach (ISanitary sanitary in all)
      {
        DrametroObjectData drametroObject = (sanitary as DrametroObjectData);
        bool isParent = false;

        foreach (HatBaugruppe item in drametroObject.DrametroObject.SceneObject.GeoObject.Baugruppes)
        {
          // Finds the geometry anywhere in the assembly subtree by ID, with the same
          // stop-at-first-hit pattern as GetObjectsInAssembly.
          isParent = GetGeometries_contains(item.Baugruppe, bauteil);
          if (isParent) { break; }
        }

        if (isParent)
        { res.Add(sanitary); }
      }

      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest VariationPropertyItems aus DB für einen gegeben material aus
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="aMaterial"></param>
    /// <returns></returns>
    public static List<VariationPropertyItem> GetMaterialVariationItems(IDrametroDB drametro,
              Material aMaterial)
    {
      List<VariationPropertyItem> res = new List<VariationPropertyItem>();

      // Scans the variation definitions of the database directly rather than the object list, so
      // items are found whether or not any object refers to them.
      foreach (VariationProperty variation in drametro.Variations.Values)
      {
        foreach (VariationPropertyItem variationItem in variation.Values.Values)
        {
          // Items that are not MaterialVariationItem become null here, and the ?. chain turns them
          // and items without a Material into non-matches.
          MaterialVariationItem mVItem = variationItem as MaterialVariationItem;

          // Matching is by MaterialID, so a different Material instance with the same ID counts;
          // aMaterial itself must not be null.
          if (mVItem?.Material?.MaterialID == aMaterial.MaterialID)
          {
            res.Add(mVItem);
            // Only the first matching item per VariationProperty is collected; two items of one
            // variation that both use the material add one entry.
            break;
          }
        }
      }

      return res;
    }

    /// <summary>
    /// Hilfsfunktion: liest DrametroObjekte aus DB für dem gegeben material aus
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="aMaterial"></param>
    /// <returns></returns>
    public static List<ISanitary> GetObjectsByMaterial(IDrametroDB drametro,
              Material aMaterial)
    {
      List<ISanitary> all = SanitaryDatabaseManager.Instance.GetObjects(drametro, false);
      List<ISanitary> res = new List<ISanitary>();

      foreach (ISanitary objekt in all)
      {
        DrametroObjectData drametroObject = (objekt as DrametroObjectData);
        bool isParent = false;

        // Same recursive search as the assembly and geometry queries, here comparing the materials
        // of geometries by MaterialID.
        foreach (HatBaugruppe item in drametroObject.DrametroObject.SceneObject.GeoObject.Baugruppes)
        {
          isParent = GetMaterialen_contains(item.Baugruppe, aMaterial);
          if (isParent) { break; }
        }

        if (isParent)
        { res.Add(objekt); }
      }

      return res;
    }

    /// <summary>
    /// hilfsfunktion: search recursive for identical Material
    /// </summary>
    /// <param name="bauteil"></param>
    /// <param name="aMaterial"></param>
    /// <returns></returns>
    private static bool GetMaterialen_contains(Baugruppe bauteil, Material aMaterial)
    {
      // The assembly's own geometries are checked before descending, so a direct match returns
      // without visiting any child; children are then searched depth-first.
      foreach (HatGeometrie geometrie in bauteil.Geometries)
      {
        if (geometrie.Material.MaterialID == aMaterial.MaterialID) { return true; }
      }

      foreach (HatBaugruppe baugruppe in bauteil.Baugruppes)
      {
        if (GetMaterialen_contains(baugruppe.Baugruppe, aMaterial)) { return true; }
      }

      return false;
    }

    /// <summary>
    /// hilfsfunktion: search recursive for identical Geometrie
    /// </summary>
    /// <param name="bauteil"></param>
    /// <param name="geometrie"></param>
    /// <returns></returns>
    private static bool GetGeometries_contains(Baugruppe bauteil, Geometrie geometrie)
    {
      // The link's GeometrieID is compared with the Geometrie's GeometryID; these are two
      // differently spelled members on two types.
      foreach (HatGeometrie geometry in bauteil.Geometries)
      {
        if (geometry.GeometrieID == geometrie.GeometryID) { return true; }
      }

      foreach (HatBaugruppe baugruppe in bauteil.Baugruppes)
      {
        // Recursion goes depth-first through child assemblies and returns true as soon as any
        // subtree matches.
        if (GetGeometries_contains(baugruppe.Baugruppe, geometrie)) { return true; }
      }

      return false;
    }

    /// <summary>
    /// Nummernschema im Objekt setzen und OVERWRITE ALL!!!
    /// </summary>
    /// <param name="drametroObject"></param>
    /// <param name="aNumberScheme"></param>
    public static void SetNumberingSchema(DrametroObject drametroObject, string aNumberScheme)
    {
      // The scheme is looked up by its string in the object's own database, and the result is
      // assigned without a check, so the stored scheme is exactly what FindSchema returns.
      Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema numberScheme = DrametroDbService.Instance.FindSchema(drametroObject.DB, aNumberScheme);

      drametroObject.SceneObject.NummernSchema = numberScheme;
      // The scene object is written right after the assignment, replacing its previous scheme in
      // the database.
      DrametroDbService.Instance.UpdateVarObject2(drametroObject.DB, drametroObject.SceneObject);
    }

    /// <summary>
    /// Nummernschema im HatVariation setzen und OVERWRITE ALL!!!
    /// </summary>
    /// <param name="drametroObject"></param>
    /// <param name="aListHatVariation"></param>
    /// <param name="aNumberScheme"></param>
    public static void SetVariationsNumberingSchema(DrametroObject drametroObject,
                  List<HatVariation> aListHatVariation, string aNumberScheme)
    {
      Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema numberScheme = DrametroDbService.Instance.FindSchema(drametroObject.DB, aNumberScheme);

      // Every passed variation receives the same scheme instance, whatever scheme it had before.
      foreach (var hatVar in aListHatVariation)
      {
        hatVar.NummernSchema = numberScheme;
      }

      // No update is issued per HatVariation; the single UpdateVarObject2 call on the SceneObject
      // is the only write in this method.
      DrametroDbService.Instance.UpdateVarObject2(drametroObject.DB, drametroObject.SceneObject);
    }

    /// <summary>
    /// tauscht Material im Objekt aus
    /// </summary>
    /// <param name="drametroObject"></param>
    /// <param name="aOldMaterial"></param>
    /// <param name="aNewMaterial"></param>
    public static void ReplaceMaterial(DrametroObject drametroObject, Material aOldMaterial, Material aNewMaterial)
    {
      // Collects only the assemblies whose geometries changed, so the write loop touches nothing
      // else.
      List<Baugruppe> modifedBaugruppe = new List<Baugruppe>();

      foreach (HatBaugruppe bauteil in drametroObject.SceneObject.GeoObject.Baugruppes)
      {
        // Material_switch changes the in-memory geometries at once; nothing is written until the
        // second loop.
        List<Baugruppe> diese = Material_switch(bauteil.Baugruppe, aOldMaterial, aNewMaterial);
        modifedBaugruppe.AddRange(diese);
      }

      foreach (var bauteil in modifedBaugruppe)
      {
        // One UpdateBaugruppe2 call per collected assembly; when no geometry used the old
        // material, nothing is written.
        DrametroDbService.Instance.UpdateBaugruppe2(drametroObject.DB, bauteil);
      }
    }

    /// <summary>
    /// hilfsfunktion: tauscht Material in bauteil aus, und alle Kindbauteil
    /// </summary>
    /// <param name="bauteil"></param>
    /// <param name="aOldMaterial"></param>
    /// <param name="aNewMaterial"></param>
    private static List<Baugruppe> Material_switch(Baugruppe bauteil, Material aOldMaterial, Material aNewMaterial)
    {
      List<Baugruppe> result = new List<Baugruppe>();

      foreach (HatGeometrie geometrie in bauteil.Geometries)
      {
        // Matching is by MaterialID, so any Material instance carrying the old ID is replaced by
        // the new instance.
        if (geometrie.Material.MaterialID == aOldMaterial.MaterialID)
        {
          geometrie.Material = aNewMaterial;
          // The Contains check lists an assembly once even when several of its geometries match,
          // e.g. three matching geometries add it once.
          if (!result.Contains(bauteil)) { result.Add(bauteil); }
        }
      }

      // Child assemblies are handled after the assembly's own geometries, and their changed
      // assemblies are appended after it.
      foreach (HatBaugruppe baugruppe in bauteil.Baugruppes)
      {
        List<Baugruppe> diese = Material_switch(baugruppe.Baugruppe, aOldMaterial, aNewMaterial);
        result.AddRange(diese);
      }

      return result;
    }

    /// <summary>
    /// tauscht Material im VariationPropertyItem aus
    /// </summary>
    /// <param name="drametro"></param>
    /// <param name="aProperty"></param>
    /// <param name="aOldMaterial"></param>
    /// <param name="aNewMaterial"></param>
    public static void ApplyMaterialVariation(IDrametroDB drametro, MaterialVariationItem aProperty, Material aOldMaterial, Material aNewMaterial)
    {
      // The Material reference and both selection strings are updated together, e.g. a material
      // with ID 42 sets Auswahl and InternalAuswahl to "42".
      aProperty.Material = aNewMaterial;
      aProperty.Auswahl = aNewMaterial.MaterialID.ToString();
      aProperty.InternalAuswahl = aNewMaterial.MaterialID.ToString();

      // The item is written back under its own Code.
      DrametroDbService.Instance.UpdateVariationItem2(drametro, aProperty.Code, aProperty);
    }

    /// <summary>
    /// hilfsfunktion: search recursive for identical Bauteil
    /// </summary>
    /// <param name="bauteil"></param>
    /// <param name="aBauteil"></param>
    /// <returns></returns>
    private static bool GetBauteile_contains(Baugruppe bauteil, Baugruppe aBauteil)
    {
      // Unlike the geometry and material searches, the node itself is compared by BaugruppeID
      // before its children, so passing a top-level assembly of the object matches at once.
      if (bauteil.BaugruppeID == aBauteil.BaugruppeID) { return true; }

      foreach (HatBaugruppe baugruppe in bauteil.Baugruppes)
      {
        if (GetBauteile_contains(baugruppe.Baugruppe, aBauteil)) { return true; }
      }

      return false;
    }

    /// <summary>
    /// Each map entry becomes one display entry: the key is kept as the shown ID, and the value is
    /// looked up as an object type.
    /// </summary>
    internal static List<DrametroObjectTypeInfo> GetDrametroObjectTypes()
    {
      // Result order follows the dictionary's enumeration order.
      Dictionary<uint, uint> dict = SanitaryObjectTypeManager.Instance.GetDrametroObjectTypeMap();
      List<DrametroObjectTypeInfo> res = new List<DrametroObjectTypeInfo>();

      foreach (KeyValuePair<uint, uint> item in dict)
      {
        var stayi = SanitaryObjectTypeManager.Instance.GetObjectType(item.Value);


        // Gives "SubCategory > Description"; a missing SubCategory leaves " > Description" because
        // a null string concatenates as empty.
        string nam = stayi?.SubCategory?.Description + " > " + stayi?.Description;
        // A missing type replaces the label entirely, so key 5 with no type shows as "5 - Unknown"
        // through DrametroObjectTypeInfo.ToString.
        if (stayi == null) { nam = "Unknown"; }

        res.Add(new DrametroObjectTypeInfo(item.Key, nam));
      }

      return res;
    }

    /// <summary>
    /// Kurzcode: Anzahl der Kennbuchstaben, danach der Rest ohne Kennbuchstaben und Bindestriche
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static string BuildMaterialCode(string code)
    {
      // Counts thirteen capital letters case-sensitively, so lowercase letters are neither counted
      // nor stripped later; a null code throws here.
      int c1 = code.Count(d => d == 'A');
      int c2 = code.Count(d => d == 'O');
      int c3 = code.Count(d => d == 'H');
      int c4 = code.Count(d => d == 'B');
      int c5 = code.Count(d => d == 'T');
      int c6 = code.Count(d => d == 'V');
      int c7 = code.Count(d => d == 'C');
      int c8 = code.Count(d => d == 'R');
      int c9 = code.Count(d => d == 'U');
      int c10 = code.Count(d => d == 'G');
      int c11 = code.Count(d => d == 'F');
      int c12 = code.Count(d => d == 'P');
      int c13 = code.Count(d => d == 'W');

      // The A count is always written, even when it is zero; the other letters appear only when
      // present, in the fixed order O H B T V C R U G F P W.
      string shorty = c1 + "A";
      if (c2 > 0) { shorty += c2 + "O"; }
      if (c3 > 0) { shorty += c3 + "H"; }
      if (c4 > 0) { shorty += c4 + "B"; }
      if (c5 > 0) { shorty += c5 + "T"; }
      if (c6 > 0) { shorty += c6 + "V"; }
      if (c7 > 0) { shorty += c7 + "C"; }
      if (c8 > 0) { shorty += c8 + "R"; }
      if (c9 > 0) { shorty += c9 + "U"; }
      if (c10 > 0) { shorty += c10 + "G"; }
      if (c11 > 0) { shorty += c11 + "F"; }
      if (c12 > 0) { shorty += c12 + "P"; }
      if (c13 > 0) { shorty += c13 + "W"; }

      // The remainder is the original code with all thirteen capital letters removed, appended
      // after an underscore.
      shorty += "_" + code.Replace("A", "").Replace("O", "").Replace("H", "").Replace("B", "").Replace("T", "").Replace("V", "").Replace("C", "").Replace("R", "").Replace("U", "").Replace("G", "").Replace("F", "").Replace("P", "").Replace("W", "");

      // Trace: "AAB-12" gives counts "2A1B", then "2A1B_-12", and removing hyphens yields
      // "2A1B_12".
      shorty = shorty.Replace("-", "");

      return shorty;
    }

    public static List<MaterialTypeItem> GetMaterialCatalog()
    {
      // A new list is built on every call, so a caller changing the returned list does not affect
      // later calls.
      return new List<MaterialTypeItem>()
      {
        new MaterialTypeItem(0, "Standard", "", "", ""),

        new MaterialTypeItem(1000, "1.Metall ", "", "", "Neutral"),
        new MaterialTypeItem(1001, "1.Metall ", "", "", "Glanz"),
        new MaterialTypeItem(1002, "1.Metall ", "", "", "Matt"),

        new MaterialTypeItem(1010, "1.Metall ", "", "Textur", "Neutral"),
        new MaterialTypeItem(1011, "1.Metall ", "", "Textur", "Neutral"),
        new MaterialTypeItem(1012, "1.Metall ", "", "Textur", "Neutral"),

        new MaterialTypeItem(1020, "1.Metall ", "", "Verchromt", "Neutral"),
        new MaterialTypeItem(1021, "1.Metall ", "", "Verchromt", "Glanz"),
        new MaterialTypeItem(1022, "1.Metall ", "", "Verchromt", "Matt"),

        new MaterialTypeItem(1030, "1.Metall ", "", "Reflektion", "Neutral"),
        new MaterialTypeItem(1031, "1.Metall ", "", "Reflektion", "Matt"),
        new MaterialTypeItem(1032, "1.Metall ", "", "Reflektion", "Glanz"),

        new MaterialTypeItem(2000, "2.Glas", "Klar", "Transparent", "Neutral"),

        new MaterialTypeItem(2110, "2.Glas", "satiniert", "Teiltransparent", "Neutral"),

        new MaterialTypeItem(2210, "2.Glas", "Textur", "Texturtransparent", "Neutral"),

        new MaterialTypeItem(3000, "3.Natur", "Holz", "", "Neutral"),
        new MaterialTypeItem(3001, "3.Natur", "Holz", "", "Glanz"),
        new MaterialTypeItem(3002, "3.Natur", "Holz", "", "Matt"),

        new MaterialTypeItem(3010, "3.Natur", "Holz", "Textur", "Neutral"),
        new MaterialTypeItem(3011, "3.Natur", "Holz", "Textur", "Glanz"),
        new MaterialTypeItem(3012, "3.Natur", "Holz", "Textur", "Matt"),

        new MaterialTypeItem(3100, "3.Natur", "Stein", "", "Neutral"),
        new MaterialTypeItem(3101, "3.Natur", "Stein", "", "Glanz"),
        new MaterialTypeItem(3102, "3.Natur", "Stein", "", "Matt"),

        new MaterialTypeItem(3110, "3.Natur", "Stein", "Textur", "Neutral"),
        new MaterialTypeItem(3111, "3.Natur", "Stein", "Textur", "Glanz"),
        new MaterialTypeItem(3112, "3.Natur", "Stein", "Textur", "Matt"),

        new MaterialTypeItem(3200, "3.Natur", "Keramik", "", "Neutral"),
        new MaterialTypeItem(3201, "3.Natur", "Keramik", "", "Glanz"),
        new MaterialTypeItem(3202, "3.Natur", "Keramik", "", "Matt"),

        new MaterialTypeItem(3210, "3.Natur", "Keramik", "Textur", "Neutral"),
        new MaterialTypeItem(3211, "3.Natur", "Keramik", "Textur", "Glanz"),
        new MaterialTypeItem(3212, "3.Natur", "Keramik", "Textur", "Matt"),

        new MaterialTypeItem(3220, "3.Natur", "Keramik", "Halbtransparent", "Neutral"),
        new MaterialTypeItem(3221, "3.Natur", "Keramik", "Halbtransparent", "Glanz"),
        new MaterialTypeItem(3222, "3.Natur", "Keramik", "Halbtransparent", "Matt"),

        new MaterialTypeItem(4000, "4.Kunststoff", "Keramik", "", "Neutral"),
        new MaterialTypeItem(4001, "4.Kunststoff", "Keramik", "", "Glanz"),
        new MaterialTypeItem(4002, "4.Kunststoff", "Keramik", "", "Matt"),

        new MaterialTypeItem(4010, "4.Kunststoff", "Keramik", "Textur", "Neutral"),
        new MaterialTypeItem(4011, "4.Kunststoff", "Keramik", "Textur", "Glanz"),
        new MaterialTypeItem(4012, "4.Kunststoff", "Keramik", "Textur", "Matt"),

        new MaterialTypeItem(4020, "4.Kunststoff", "Keramik", "Halbtransparent", "Neutral"),
        new MaterialTypeItem(4021, "4.Kunststoff", "Keramik", "Halbtransparent", "Glanz"),
        new MaterialTypeItem(4022, "4.Kunststoff", "Keramik", "Halbtransparent", "Matt"),

        new MaterialTypeItem(9000, "9.Deko", "Textur", "", "Neutral"),
        new MaterialTypeItem(9001, "9.Deko", "Textur", "", "Glanz"),
        new MaterialTypeItem(9002, "9.Deko", "Textur", "", "Matt"),

        new MaterialTypeItem(9010, "9.Deko", "Textur", "Texturtransparent", "Neutral"),
        new MaterialTypeItem(9011, "9.Deko", "Textur", "Texturtransparent", "Glanz"),
        new MaterialTypeItem(9012, "9.Deko", "Textur", "Texturtransparent", "Matt"),

        new MaterialTypeItem(9100, "9.Deko", "Spiegel", "Reflektion", "Neutral"),

        new MaterialTypeItem(9200, "9.Deko", "Beleuchtung", "Glühfarbe", "Schwach"),
        new MaterialTypeItem(9201, "9.Deko", "Beleuchtung", "Glühfarbe", "Mittel"),
        new MaterialTypeItem(9202, "9.Deko", "Beleuchtung", "Glühfarbe", "Stark"),
      };
    }
  }


  /// <summary>
  /// Display record for one object type built by GetDrametroObjectTypes; both properties are
  /// settable after construction.
  /// </summary>
  internal class DrametroObjectTypeInfo
  {
    public DrametroObjectTypeInfo(uint drametroObjectTypeId, string description)
    {
      DrametroObjectTypeID = drametroObjectTypeId;
      Description = description;
    }

    public uint DrametroObjectTypeID { get; set; }

    public string Description { get; set; }

    public override string ToString()
    {
      // Joins ID and description, e.g. 12 and "X > Y" give "12 - X > Y".
      return (DrametroObjectTypeID + " - " + Description);
    }
  }
}
