/*
 * Turns an IDM object's selected variations into prices from the manufacturer tables held by the
 * IDMDbManager singleton. Each lookup goes from the manufacturer manager for a database to the
 * price feature group named by a price reference, then to a finish, then to the price item stored
 * under that finish's field. The finish is the group's only finish when it has no option
 * references, or the finish whose option reference matches a selected variation. CalculatePrice
 * adds the main item and the additional-group items; CalculateBlockObjectPrice uses the block
 * field instead. The class holds no state of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;
using Priteza.Framework.DB.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
  public class IDMPriceBuilder
  {
    /// <summary>
    /// Returns the block item's PRICE as stored, without the division by 100 that CalculatePrice
    /// applies, or 0 when no item is found.
    /// </summary>
    public double CalculateBlockObjectPrice(IDMObject blockObject)
    {
      IDMCalculatePriceItem idmCalculatePriceItem = GetBlockPriceItem(blockObject);
      if (idmCalculatePriceItem == null)
        return 0;

      return idmCalculatePriceItem.PriceItem.PRICE;
    }
    /// <summary>
    /// Works like GetMainPriceItem but reads BLOCK_PRICE_FIELD instead of PRICE_FIELD. It makes no
    /// ReadVariationsDataIfNecessary call, so it uses whatever maps the manager already holds.
    /// </summary>
    private IDMCalculatePriceItem GetBlockPriceItem(IDMObject idmObject)
    {
      IDMCalculatePriceItem calculatePriceItem = null;

      IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);
      IDMPriceFeatureGroup priceFeatureGroup = null;
      if (manufacturerDBManager.MapPriceFeatureGroups.ContainsKey(idmObject.PriceFeatureGroupBasePriceRef.PRICE_FEATURE_GROUP_NO))
      {
        priceFeatureGroup = manufacturerDBManager.MapPriceFeatureGroups[idmObject.PriceFeatureGroupBasePriceRef.PRICE_FEATURE_GROUP_NO];
      }
      if (priceFeatureGroup == null)
        return calculatePriceItem;

      // Default case: a group with exactly one finish and no option references prices the object
      // unconditionally, as long as the base price reference has an item under that finish's block
      // field.
      if (priceFeatureGroup.Finish.Count == 1 && priceFeatureGroup.Finish.FirstOrDefault().OPTION_REF.Count == 0
          && idmObject.PriceFeatureGroupBasePriceRef.PriceItems.ContainsKey(priceFeatureGroup.Finish.FirstOrDefault().BLOCK_PRICE_FIELD))
      {
        IDMPriceType priceType = null;
        if (manufacturerDBManager.MapPriceTypes.ContainsKey(idmObject.PRICE_TYPE_NO))
        {
          priceType = manufacturerDBManager.MapPriceTypes[idmObject.PRICE_TYPE_NO];
        }

        calculatePriceItem = new IDMCalculatePriceItem()
        {
          PriceFeatureGroup = priceFeatureGroup,
          PriceType = priceType,
          CalcGroup = GetCalcGroup(manufacturerDBManager, idmObject.CALC_GROUP_NO),
          Finish = priceFeatureGroup.Finish.FirstOrDefault(),
          OptionRef = null,
          PriceItem = idmObject.PriceFeatureGroupBasePriceRef.PriceItems[priceFeatureGroup.Finish.FirstOrDefault().BLOCK_PRICE_FIELD]
        };
      }

      foreach (KeyValuePair<string, string> selectedVariationID in idmObject.SelectedVariationIDs)
      {
        // uint.TryParse leaves optionNo at 0 when the key is not a number, so such a key is looked
        // up as option 0.
        uint.TryParse(selectedVariationID.Key, out var optionNo);
        var optionRefValue = selectedVariationID.Value;

        // The first finish whose option reference for this option carries the selected key
        // decides. If its field has no price item, the scan stops and the earlier result stands. A
        // later matching variation replaces an earlier one, so the last match in enumeration order
        // wins.
        foreach (var finish in priceFeatureGroup.Finish)
        {
          if (finish.OPTION_REF.ContainsKey(optionNo) && finish.OPTION_REF[optionNo].OptionKey == optionRefValue)
          {
            if (!idmObject.PriceFeatureGroupBasePriceRef.PriceItems.ContainsKey(finish.BLOCK_PRICE_FIELD))
              break;

            IDMPriceType priceType = null;
            if (manufacturerDBManager.MapPriceTypes.ContainsKey(idmObject.PRICE_TYPE_NO))
            {
              priceType = manufacturerDBManager.MapPriceTypes[idmObject.PRICE_TYPE_NO];
            }

            calculatePriceItem = new IDMCalculatePriceItem()
            {
              PriceFeatureGroup = priceFeatureGroup,
              PriceType = priceType,
              CalcGroup = GetCalcGroup(manufacturerDBManager, idmObject.CALC_GROUP_NO),
              Finish = finish,
              OptionRef = finish.OPTION_REF[optionNo],
              PriceItem = idmObject.PriceFeatureGroupBasePriceRef.PriceItems[finish.BLOCK_PRICE_FIELD]
            };
            break;
          }
        }
      }

      return calculatePriceItem;
    }
    /// <summary>
    /// Adds the main price item and the additional items and returns the sum divided by 100.
    /// Returns 0 when the manager or its price feature group map is missing.
    /// </summary>
    public double CalculatePrice(IDMObject idmObject)
    {
      // This manager comes from the object's own DatabaseInfo, while the item lookups use
      // ProductGroup.Series.DatabaseInfo.
      IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.DatabaseInfo);
      // Variation data is loaded before the map check, so the first call can fill
      // MapPriceFeatureGroups.
      manufacturerDBManager?.ReadVariationsDataIfNecessary();
      if (manufacturerDBManager?.MapPriceFeatureGroups == null)
        return 0;

      List<IDMCalculatePriceItem> calculatePriceItems = new List<IDMCalculatePriceItem>();

      // Without a base price reference, the stored object with the same ID is cloned and priced
      // instead. The clone carries over the current variation properties, profile and handing, and
      // the parameter is only re-pointed locally. If no stored object exists, the original stays
      // and gets no main item.
      if (idmObject.PriceFeatureGroupBasePriceRef == null)
      {
        IDMObject tempObj = manufacturerDBManager?.GetIDMObject(idmObject.ID)?.Clone();
        if (tempObj != null)
        {
          tempObj.SetVariarionProperties(idmObject.GetVariarionPropertiesCopy());
          tempObj.BasicProfile = idmObject.BasicProfile;
          tempObj.LeftRightHandingType = idmObject.LeftRightHandingType;



          idmObject = tempObj;
        }
      }

      if (idmObject.PriceFeatureGroupBasePriceRef != null)
      {
        IDMCalculatePriceItem mainCalculatePriceItem = GetMainPriceItem(idmObject);
        if (mainCalculatePriceItem != null)
        {
          calculatePriceItems.Add(mainCalculatePriceItem);
        }
      }
      calculatePriceItems.AddRange(GetObjectAdditionalPricesItems(idmObject));

      int sum = 0;
      foreach (IDMCalculatePriceItem calculatePriceItem in calculatePriceItems)
      {
        // Items whose group has PRICE_CALC_METHOD 0 add nothing.
        if (calculatePriceItem.PriceFeatureGroup.PRICE_CALC_METHOD != 0)
        {
          int calcFactor = 0;
          if (calculatePriceItem.CalcGroup != null)
          {
            calcFactor = (int)calculatePriceItem.CalcGroup.CALCULATION_FACTOR;
          }

          sum += calculatePriceItem.PriceItem.PRICE;
        }
      }

      // Example: items of 12990 and 1500 give a sum of 14490 and a result of 144.9.
      return ((double)sum) / 100;
    }
    /// <summary>
    /// Resolves the main price item through PRICE_FIELD. Returns null when the group is unknown, or
    /// when neither the single-finish default nor any selected variation yields a price item.
    /// PriceFeatureGroupBasePriceRef must be set; CalculatePrice checks this first.
    /// </summary>
    private IDMCalculatePriceItem GetMainPriceItem(IDMObject idmObject)
    {
      IDMCalculatePriceItem calculatePriceItem = null;

      IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);
      IDMPriceFeatureGroup priceFeatureGroup = null;
      if (manufacturerDBManager.MapPriceFeatureGroups.ContainsKey(idmObject.PriceFeatureGroupBasePriceRef.PRICE_FEATURE_GROUP_NO))
      {
        priceFeatureGroup = manufacturerDBManager.MapPriceFeatureGroups[idmObject.PriceFeatureGroupBasePriceRef.PRICE_FEATURE_GROUP_NO];
      }
      if (priceFeatureGroup == null)
        return calculatePriceItem;

      if (priceFeatureGroup.Finish.Count == 1 && priceFeatureGroup.Finish.FirstOrDefault().OPTION_REF.Count == 0
          && idmObject.PriceFeatureGroupBasePriceRef.PriceItems.ContainsKey(priceFeatureGroup.Finish.FirstOrDefault().PRICE_FIELD))
      {
        IDMPriceType priceType = null;
        if (manufacturerDBManager.MapPriceTypes.ContainsKey(idmObject.PRICE_TYPE_NO))
        {
          priceType = manufacturerDBManager.MapPriceTypes[idmObject.PRICE_TYPE_NO];
        }

        calculatePriceItem = new IDMCalculatePriceItem()
        {
          PriceFeatureGroup = priceFeatureGroup,
          PriceType = priceType,
          CalcGroup = GetCalcGroup(manufacturerDBManager, idmObject.CALC_GROUP_NO),
          Finish = priceFeatureGroup.Finish.FirstOrDefault(),
          OptionRef = null,
          PriceItem = idmObject.PriceFeatureGroupBasePriceRef.PriceItems[priceFeatureGroup.Finish.FirstOrDefault().PRICE_FIELD]
        };
      }

      foreach (KeyValuePair<string, string> selectedVariationID in idmObject.SelectedVariationIDs)
      {
        uint.TryParse(selectedVariationID.Key, out var optionNo);
        var optionRefValue = selectedVariationID.Value;

        // Same selection as for the block item. With variations {"3": "A", "5": "B"} and finishes
        // matching both, the finish for option 5 is used if it is enumerated after option 3.
        foreach (var finish in priceFeatureGroup.Finish)
        {
          if (finish.OPTION_REF.ContainsKey(optionNo) && finish.OPTION_REF[optionNo].OptionKey == optionRefValue)
          {
            if (!idmObject.PriceFeatureGroupBasePriceRef.PriceItems.ContainsKey(finish.PRICE_FIELD))
              break;

            IDMPriceType priceType = null;
            if (manufacturerDBManager.MapPriceTypes.ContainsKey(idmObject.PRICE_TYPE_NO))
            {
              priceType = manufacturerDBManager.MapPriceTypes[idmObject.PRICE_TYPE_NO];
            }

            calculatePriceItem = new IDMCalculatePriceItem()
            {
              PriceFeatureGroup = priceFeatureGroup,
              PriceType = priceType,
              CalcGroup = GetCalcGroup(manufacturerDBManager, idmObject.CALC_GROUP_NO),
              Finish = finish,
              OptionRef = finish.OPTION_REF[optionNo],
              PriceItem = idmObject.PriceFeatureGroupBasePriceRef.PriceItems[finish.PRICE_FIELD]
            };
            break;
          }
        }
      }

      return calculatePriceItem;
    }
    /// <summary>
    /// Adds one item per selected variation that matches a finish of each additional group, so a
    /// group can give several items or none. Any null argument gives an empty list.
    /// </summary>
    public List<IDMCalculatePriceItem> GetAdditionalPricesItems(IDMDatabaseInfo databaseInfo, List<IDMAdditionalPriceGroup> additionalPriceGroups, Dictionary<string, string> selectedVariationIDs)
    {
      List<IDMCalculatePriceItem> calculatePriceItems = new List<IDMCalculatePriceItem>();

      if (databaseInfo == null)
        return calculatePriceItems;

      if (additionalPriceGroups == null)
        return calculatePriceItems;

      if (selectedVariationIDs == null)
        return calculatePriceItems;

      IDMManufacturerDBManager manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(databaseInfo);
      manufacturerDBManager?.ReadVariationsDataIfNecessary();
      var mapPriceFeatureGroups = manufacturerDBManager.MapPriceFeatureGroups;
      foreach (IDMAdditionalPriceGroup additionalPriceGroup in additionalPriceGroups)
      {
        IDMPriceFeatureGroup priceFeatureGroup = null;
        if (manufacturerDBManager.MapPriceFeatureGroups.ContainsKey(additionalPriceGroup.PRICE_FEATURE_GROUP_REF.PRICE_FEATURE_GROUP_NO))
        {
          priceFeatureGroup = manufacturerDBManager.MapPriceFeatureGroups[additionalPriceGroup.PRICE_FEATURE_GROUP_REF.PRICE_FEATURE_GROUP_NO];
        }

        if (priceFeatureGroup != null)
        {

          foreach (KeyValuePair<string, string> selectedVariationID in selectedVariationIDs)
          {
            uint.TryParse(selectedVariationID.Key, out var optionNo);
            var optionRefValue = selectedVariationID.Value;

            foreach (var finish in priceFeatureGroup.Finish)
            {
              if (finish.OPTION_REF.ContainsKey(optionNo) && finish.OPTION_REF[optionNo].OptionKey == optionRefValue)
              {
                // The price item, price type and calc group come from the additional group's own
                // references, not from the object's.
                if (!additionalPriceGroup.PRICE_FEATURE_GROUP_REF.PriceItems.ContainsKey(finish.PRICE_FIELD))
                  break;

                IDMPriceType priceType = null;
                if (manufacturerDBManager.MapPriceTypes.ContainsKey(additionalPriceGroup.PRICE_TYPE_NO_REF))
                {
                  priceType = manufacturerDBManager.MapPriceTypes[additionalPriceGroup.PRICE_TYPE_NO_REF];
                }

                IDMCalculatePriceItem calculatePriceItem = new IDMCalculatePriceItem()
                {
                  PriceFeatureGroup = priceFeatureGroup,
                  PriceType = priceType,
                  CalcGroup = GetCalcGroup(manufacturerDBManager, additionalPriceGroup.CALC_GROUP_NO_REF),
                  Finish = finish,
                  OptionRef = finish.OPTION_REF[optionNo],
                  PriceItem = additionalPriceGroup.PRICE_FEATURE_GROUP_REF.PriceItems[finish.PRICE_FIELD]
                };

                calculatePriceItems.Add(calculatePriceItem);
                break;
              }
            }
          }
        }
      }


      return calculatePriceItems;
    }

    /// <summary>
    /// Passes the object's series database, additional groups and selections to the public method.
    /// </summary>
    private List<IDMCalculatePriceItem> GetObjectAdditionalPricesItems(IDMObject idmObject)
    {
      return GetAdditionalPricesItems(idmObject.ProductGroup.Series.DatabaseInfo, idmObject.AdditionalPriceGroups, idmObject.SelectedVariationIDs);
    }
    /// <summary>
    /// Merchandise groups are keyed by the number as text, e.g. 12 → "12". The first calc group of
    /// that merchandise group is returned, or null when the key is absent. A found group must hold
    /// at least one calc group.
    /// </summary>
    private IDMCalcGroup GetCalcGroup(IDMManufacturerDBManager manuDb, uint groupNo)
    {
      IDMCalcGroup idmCalcGroup = null;
      string calcGroupNoKey = groupNo.ToString();
      if (manuDb.MapMerchandiseGroups.ContainsKey(calcGroupNoKey))
      {
        return manuDb.MapMerchandiseGroups[calcGroupNoKey].CalcGroups[0];
      }

      return idmCalcGroup;
    }
    /// <summary>
    /// One resolved price: the group, the chosen finish and option reference (null for the
    /// single-finish default), the price item, and the looked-up price type and calc group, null
    /// when not found.
    /// </summary>
    public class IDMCalculatePriceItem
    {
      public IDMPriceFeatureGroup PriceFeatureGroup { get; set; }
      public IDMPriceType PriceType { get; set; }
      public IDMCalcGroup CalcGroup { get; set; }
      public IDMFinish Finish { get; set; }
      public IDMOptionRef OptionRef { get; set; }
      public IDMPriceItem PriceItem { get; set; }

      /// <summary>
      /// Each part goes through its own ToString, and a null part appears as empty text.
      /// </summary>
      public override string ToString()
      {
        return "Group:" + PriceFeatureGroup + "; Price:" + PriceItem + "; PriceType:" + PriceType + "; CalcGroup: " + CalcGroup;
      }
    }
  }
}
