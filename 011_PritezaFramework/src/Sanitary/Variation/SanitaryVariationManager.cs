/*
 * Wraps one sanitary object and exposes its variation groups and, for DRAMETRO objects, its series
 * (PGs) for selection. The constructor dispatches on the object's concrete data type to one of
 * three builders, which fill the shared VariationGroups and Series lists; the IDM builder leaves
 * both lists empty. Selecting an item updates the group and then writes through to the object.
 * Selecting a series changes the DRAMETRO object's PG and rebuilds both lists. BuildPreview is
 * static and turns a variation item into a thumbnail through SanitaryUtil.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;

namespace Priteza.Framework.Sanitary.Variation
{
  public class SanitaryVariationManager : ISanitaryVariationManager
  {
    private ISanitary SanitaryObject { get; set; }

    private List<ISanitaryVariationGroup> variationGroups = new List<ISanitaryVariationGroup>();
    public List<ISanitaryVariationGroup> VariationGroups
    {
      get
      {
        return variationGroups;
      }
    }

    private readonly List<ISanitarySeries> series = new List<ISanitarySeries>();
    public List<ISanitarySeries> Series
    {
      get
      {
        return series;
      }
    }

    public SanitaryVariationManager(ISanitary sanitaryObjectData)
    {
      if (sanitaryObjectData == null)
      {
        throw new NullReferenceException();
      }

      SanitaryObject = sanitaryObjectData;

      // A SaniDBException while building is reported and swallowed. The manager is still
      // constructed, holding whatever groups were added before the failure.
      try
      {
        var drametroObjectData = sanitaryObjectData as DrametroObjectData;
        if (drametroObjectData != null)
        {
          BuildVariationGroups(drametroObjectData.DrametroObject);
          return;
        }

        var saniObjectData = sanitaryObjectData as SaniObjectData;
        if (saniObjectData != null)
        {
          BuildVariationGroups(saniObjectData.SaniObject);
          return;
        }

        var iDMObjectData = sanitaryObjectData as IDMObjectData;
        if (iDMObjectData != null)
        {
          BuildVariationGroups(iDMObjectData);
          return;
        }
      }
      catch (DB.Sani.SaniDBException saniDBEx)
      {
        ErrorManager.Report("SanitaryVariationManager::SanitaryVariationManager", saniDBEx);
        return;
      }

      // Reached only for data types other than DRAMETRO, SANI and IDM.
      throw new ArgumentException();
    }

    /// <summary>
    /// Builds groups from the SANI object directly and does not set SanitaryObject, which the
    /// selection and series methods read.
    /// </summary>
    public SanitaryVariationManager(SaniObject sanitObject)
    {
      if (sanitObject == null)
      {
        throw new NullReferenceException();
      }

      BuildVariationGroups(sanitObject);
    }

    /// <summary>
    /// Clears both lists first, so a rebuild after a series change replaces the old groups. Only
    /// properties with more than one value become groups, and a property reached through several
    /// primary items is added once. The selected item is looked up in SelectedProperties by the
    /// property. Series are listed only when the scene object has more than one PG, so a
    /// single-series object shows none.
    /// </summary>
    private void BuildVariationGroups(DrametroObject drametroObject)
    {
      VariationGroups.Clear();
      Series.Clear();

      var drametroVariationPropertys = new List<VariationProperty>();
      foreach (VariationPropertyItem item in drametroObject.PrimaryVariationsItems)
      {
        VariationProperty variationProperty = item.VariationProperty;
        if (variationProperty.Values.Count > 1 && !drametroVariationPropertys.Contains(variationProperty))
        {
          drametroVariationPropertys.Add(variationProperty);
          var drametroSaniVariationGroup = new DrametroVariationGroup(variationProperty);
          if (drametroObject.SelectedProperties.Contains(variationProperty))
          {
            ISanitaryVariationItem selectedVariationItem = new DrametroVariationItem(drametroObject.SelectedProperties[variationProperty] as VariationPropertyItem, drametroSaniVariationGroup);
            drametroSaniVariationGroup.SelectedVariationItem = selectedVariationItem;
          }
          VariationGroups.Add(drametroSaniVariationGroup);
        }
      } 
      if (drametroObject.SceneObject != null && drametroObject.SceneObject.PGs.Count > 1)
      {
        foreach (VarObject item in drametroObject.SceneObject.PGs)
        {
          Series.Add(new DrametroSanitarySeries(item));
        }
      }
    }

    /// <summary>
    /// Unlike the DRAMETRO builder, this one does not clear the lists first. Calling it again would
    /// append duplicate groups.
    /// </summary>
    private void BuildVariationGroups(SaniObject saniObject)
    {
      DB.Sani.SaniManufacturerDBManager dbmanager = DB.Sani.SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);

      // Without a manufacturer database manager for this object's DBInfo, no groups are built.
      if (dbmanager == null)
      {
        return;
      }

      Dictionary<uint, uint> defaultVariationItems = dbmanager.GetDefaultVariationItemIDs(saniObject.ObjectID);

      var saniVariationGroups = new List<VariationGroup>();

      List<MaterialVariationGroup> materialVariationGroups = dbmanager.GetMaterialVariationGroups(saniObject.ObjectID);
      var allMaterialVariationGroups = new List<MaterialVariationGroup>();

      // add Material variation groups of linked geometry variation groups (Prime section)
      var geometryVariationGroups = dbmanager.GetGeometryVariationGroups(saniObject.ObjectID);

      // Get linked geometry variation groups
      foreach (GeometryVariationGroup vGrp in geometryVariationGroups)
      {
        // For each object-geometry group with a selection, the chosen item's linked SANI object
        // adds its own material groups. The materials of the selected geometry therefore appear
        // beside the object's own materials.
        if (vGrp.VariationType == SanitaryVariationTypes.ObjectGeometry
          && saniObject.SelectedVariationIDs.ContainsKey(vGrp.VariationGroupID))
        {
          GeometryVariationItem vItem = dbmanager.GetGeometryVariationItem(saniObject.SelectedVariationIDs[vGrp.VariationGroupID]);
          if (vItem.SaniObject != null)
          {
            allMaterialVariationGroups.AddRange(dbmanager.GetMaterialVariationGroups(vItem.SaniObject.ObjectID));
          }
        }
      }

      materialVariationGroups.AddRange(allMaterialVariationGroups);

      // Resulting order: the object's own material groups, then the linked geometry's material
      // groups, then the geometry groups.
      saniVariationGroups.AddRange(materialVariationGroups);
      saniVariationGroups.AddRange(geometryVariationGroups);

      List<uint> dependentVariationGroupIDs = dbmanager.GetDependentVariationGroupIDs(saniObject.ObjectID);

      foreach (VariationGroup vGroup in saniVariationGroups)
      {
        // Groups listed as dependent are left out of the top-level list.
        if (!dependentVariationGroupIDs.Contains(vGroup.VariationGroupID))
        {
          var saniVariationGroup = new SaniVariationGroup(vGroup);

          // Both the selection and the default are resolved through GetMaterialVariationItem. When
          // it returns null, the group simply has no selected or default item.
          if (saniObject.SelectedVariationIDs.ContainsKey(vGroup.VariationGroupID))
          {
            uint variationItemID = saniObject.SelectedVariationIDs[vGroup.VariationGroupID];

            VariationItem vItem = dbmanager.GetMaterialVariationItem(variationItemID);

            if (vItem != null)
            {
              ISanitaryVariationItem selectedVariationItem = new SaniVariationItem(vItem, saniVariationGroup);
              saniVariationGroup.SelectedVariationItem = selectedVariationItem;
            }
          }

          if (defaultVariationItems.ContainsKey(vGroup.VariationGroupID))
          {
            uint variationItemID = defaultVariationItems[vGroup.VariationGroupID];

            VariationItem vItem = dbmanager.GetMaterialVariationItem(variationItemID);

            if (vItem != null)
            {
              ISanitaryVariationItem defaultVariationItem = new SaniVariationItem(vItem, saniVariationGroup);
              saniVariationGroup.SetDefaultVariationItem(defaultVariationItem);
            }
          }

          VariationGroups.Add(saniVariationGroup);
        }
      }
    }

    private void BuildVariationGroups(IDMObjectData iDMObjectData)
    {
      VariationGroups.Clear();
      Series.Clear();
    }

    public void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem)
    {
      // The group is updated before the object, so if the object's call throws, the group already
      // shows the new item.
      variationGroup.SelectedVariationItem = variationItem;
      SanitaryObject.SetSelectedVariationItem(variationGroup, variationItem);
    }

    /// <summary>
    /// Only DRAMETRO objects support series. Selecting a series rebuilds all groups, so group
    /// references held earlier become stale. A series that is not an DrametroSanitarySeries throws.
    /// </summary>
    public void SetSelectedSeries(ISanitarySeries series)
    {
      var drametroObjectData = SanitaryObject as DrametroObjectData;
      if (drametroObjectData != null)
      {
        drametroObjectData.DrametroObject.SelectedPG = (series as DrametroSanitarySeries).VarObject;
        BuildVariationGroups(drametroObjectData.DrametroObject);
      }
    }

    /// <summary>
    /// Each call returns a new wrapper around SelectedPG, or null when no PG is selected.
    /// Non-DRAMETRO objects throw NotImplementedException.
    /// </summary>
    public ISanitarySeries GetSelectedSeries()
    {
      var drametroObjectData = SanitaryObject as DrametroObjectData;
      if (drametroObjectData != null)
      {
        if (drametroObjectData.DrametroObject.SelectedPG == null)
        {
          return null;
        }
        return new DrametroSanitarySeries(drametroObjectData.DrametroObject.SelectedPG);
      }

      throw new NotImplementedException();
    }

    /// <summary>
    /// Returns null when the item is neither an DRAMETRO nor a SANI variation item. The caller disposes
    /// any bitmap returned.
    /// </summary>
    public static Bitmap BuildPreview(ISanitaryVariationItem sanitaryVariationItem, ISanitary sanitaryObject)
    {
      Bitmap preview = null;
      var drametroSanitaryVariationItem = sanitaryVariationItem as DrametroVariationItem;
      var saniSanitaryVariationItem = sanitaryVariationItem as SaniVariationItem;
      // The item's type picks the generator, and sanitaryObject is cast to the matching data type.
      // The scale factor passed is 1, and neither generator reads it.
      if (drametroSanitaryVariationItem != null)
      {
        var drametroSanitaryObject = sanitaryObject as DrametroObjectData;
        preview = SanitaryUtil.GenerateDrametroVariationThumbnail(drametroSanitaryVariationItem.VariationPropertyItem, drametroSanitaryObject.DrametroObject, 1);
      }
      else if (saniSanitaryVariationItem != null)
      {
        var saniSanitaryObject = sanitaryObject as SaniObjectData;
        preview = SanitaryUtil.GenerateSaniVariationThumbnail(saniSanitaryVariationItem.VariationItem, saniSanitaryObject.SaniObject, 1);
      }

      return preview;
    }

  }
}
