/*
 * Collects the objects of a drametro database that were modified or deleted during an edit, so a
 * later step can tell what must be written back. Callers register modified items through the Mark
 * methods, which keep each list free of duplicates. The deleted lists and the two flags are filled
 * directly through the public properties. HasChanges then reports whether anything at all was
 * recorded. The tracker covers either a whole database or one DrametroObject together with that
 * object's database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;

namespace SanitaryBrowser
{
  /// <remarks>
  /// <para>
  /// Polymorphie vermeiden in der Application Schicht
  /// </para>
  /// </remarks>
  class DrametroObjectChangeTracker
  {
    #region c on s t r u c t o r
    /// <summary>
    /// Tracks changes for the whole database; DrametroObject stays null.
    /// </summary>
    public DrametroObjectChangeTracker(IDrametroDB a_adb)
    {
      // Only the database is stored; all change lists start empty from their field initializers.
      Database = a_adb;
    }

    //Erstellen wenn etwas in der Geoliste oder in den Scene Objects geändert wird
    public DrametroObjectChangeTracker(DrametroObject a_drametroObject)
    {
      // DB is read from the object, so a_drametroObject must not be null.
      DrametroObject = a_drametroObject;
      // Database and DrametroObject are assigned only in the constructors, because their setters
      // are private.
      Database = a_drametroObject.DB;
    }
    #endregion

    #region p r o p e r t i e s
    public IDrametroDB Database
    {
      get { return m_Db; }
      private set { m_Db = value; }
    }
    public DrametroObject DrametroObject
    {
      get { return m_DrametroObject; }
      private set { m_DrametroObject = value; }
    }
    /// <summary>
    /// Plain flags that this class never sets itself; callers raise them for changes that are not
    /// kept as list entries, and HasChanges counts either one as a change.
    /// </summary>
    public bool SceneObjectMofified
    {
      get { return m_SceneObjectMofified; }
      set { m_SceneObjectMofified = value; }
    }
    public bool GeoObjectMofified
    {
      get { return m_GeoObjectMofified; }
      set { m_GeoObjectMofified = value; }
    }
    /// <summary>
    /// The deleted lists have no Mark method; callers add to them directly through these
    /// properties, and HasChanges uses whatever list is currently assigned.
    /// </summary>
    public List<Baugruppe> DeletedBaugruppes
    {
      get { return m_deletedBaugruppen; }
      set { m_deletedBaugruppen = value; }
    }
    public List<Geometrie> DeletedGeometries
    {
      get { return m_deletedGeos; }
      set { m_deletedGeos = value; }
    }
    public List<GeoVariation> DeletedGeoVariation
    {
      get { return m_deletedGeoVariation; }
      set { m_deletedGeoVariation = value; }
    }
    public List<Punktgruppe> DeletedPunktgruppe
    {
      get { return m_deletedPunktgruppe; }
      set { m_deletedPunktgruppe = value; }
    }
    public List<GeoObject> ModifiedGeoObjects
    {
      get { return m_modifiedGeoObjects; }
      set { m_modifiedGeoObjects = value; }
    }
    public List<Baugruppe> ModifiedBaugruppes
    {
      get { return m_objektBaugruppen; }
      set { m_objektBaugruppen = value; }
    }
    public List<Geometrie> ModifiedGeometries
    {
      get { return m_geos; }
      set { m_geos = value; }
    }
    public List<Material> ModifiedMaterial
    {
      get { return m_material; }
      set { m_material = value; }
    }
    public List<GeoVariation> ModifiedGeoVariations
    {
      get { return m_GeoVariation; }
      set { m_GeoVariation = value; }
    }
    public List<Punktgruppe> ModifiedPunktgruppes
    {
      get { return m_Punktgruppen; }
      set { m_Punktgruppen = value; }
    }
    #endregion

    #region m e t h o d s
    /// <summary>
    /// Tests the ten lists in turn and then the two flags, returning true at the first non-empty
    /// list or set flag. It returns false only when every list is empty and both flags are false.
    /// Example: one entry in ModifiedMaterial and nothing else stops at that check with true.
    /// </summary>
    public bool HasChanges() 
    {
      // überprüfen ob Sachen vorhanden sind
      if (DeletedBaugruppes.Count > 0)
      {
        return true;
      }
      if (DeletedGeometries.Count > 0)
      {
        return true;
      }
      if (DeletedGeoVariation.Count > 0)
      {
        return true;
      }
      if (DeletedPunktgruppe.Count > 0)
      {
        return true;
      }
      if (ModifiedGeoObjects.Count > 0)
      {
        return true;
      }
      if (ModifiedBaugruppes.Count > 0)
      {
        return true;
      }
      if (ModifiedGeometries.Count > 0)
      {
        return true;
      }
      if (ModifiedMaterial.Count > 0)
      {
        return true;
      }
      if (ModifiedGeoVariations.Count > 0)
      {
        return true;
      }
      if (ModifiedPunktgruppes.Count > 0)
      {
        return true;
      }
      if (SceneObjectMofified)
      {
        return true;
      }
      if (GeoObjectMofified)
      {
        return true;
      }

      // wenn nicht returne false
      return false;
    }

    /// <summary>
    /// Each Mark method adds its argument only if List.Contains, which compares with Equals, does
    /// not already find it, so marking the same object twice leaves one entry. The check scans the
    /// whole list, so each call takes time linear in the list length.
    /// </summary>
    public void MarkGeoObjectModified(GeoObject a_georObjekt)
    {
      if (!(ModifiedGeoObjects.Contains(a_georObjekt)))
      {
        ModifiedGeoObjects.Add(a_georObjekt);
      }

    }
    public void MarkBaugruppeModified(Baugruppe a_sanitaerObjekt)
    {
      // Unlike the other Mark methods, a null Baugruppe is ignored here instead of being added.
      if (a_sanitaerObjekt == null)
        return;

      if (!(ModifiedBaugruppes.Contains(a_sanitaerObjekt)))
      {
        ModifiedBaugruppes.Add(a_sanitaerObjekt);
      }
    }
    public void MarkGeometryModified(Geometrie a_geometrie)
    {
      if (!((ModifiedGeometries.Contains(a_geometrie))))
      {
        ModifiedGeometries.Add(a_geometrie);
      }
    }
    public void MarkMaterialModified(Material a_material)
    {
      if (!((ModifiedMaterial.Contains(a_material))))
      {
        ModifiedMaterial.Add(a_material);
      }
    }
    public void MarkGeoVariationModified(GeoVariation a_geoVariation)
    {
      if (!((ModifiedGeoVariations.Contains(a_geoVariation))))
      {
        ModifiedGeoVariations.Add(a_geoVariation);
      }
    }
    public void MarkPunktgruppeModified(Punktgruppe a_Punktgruppe)
    {
      if (!(ModifiedPunktgruppes.Contains(a_Punktgruppe)))
      {
        ModifiedPunktgruppes.Add(a_Punktgruppe);
      }
    }
    #endregion

    #region m e m b e r s
    private IDrametroDB m_Db;
    private DrametroObject m_DrametroObject;

    /// <summary>
    /// Every list starts empty, so HasChanges and the Mark methods can use them right after
    /// construction.
    /// </summary>
    private List<Baugruppe> m_objektBaugruppen = new List<Baugruppe>();
    private List<Geometrie> m_geos = new List<Geometrie>();
    private List<Material> m_material = new List<Material>();
    private List<GeoVariation> m_GeoVariation = new List<GeoVariation> ();
    private List<Punktgruppe> m_Punktgruppen = new List<Punktgruppe>();

    private List<Baugruppe> m_deletedBaugruppen = new List<Baugruppe>();
    private List<Geometrie> m_deletedGeos = new List<Geometrie>();
    private List<GeoVariation> m_deletedGeoVariation = new List<GeoVariation>();
    private List<Punktgruppe> m_deletedPunktgruppe = new List<Punktgruppe>();

    private List<GeoObject> m_modifiedGeoObjects = new List<GeoObject>();

    private bool m_GeoObjectMofified;
    private bool m_SceneObjectMofified;
    #endregion
  }
}
