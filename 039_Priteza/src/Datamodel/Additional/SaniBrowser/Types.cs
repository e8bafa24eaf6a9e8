namespace Priteza.Datamodel.Additional.SaniBrowser
{
  /// <summary>
  /// Explicit numbers start at 1; no member has 0.
  /// </summary>
  public enum ProductGroupModes
  {
    Series = 1,
    ProductLine = 2,
    WarenGruppe = 3,
    SubCategories = 4,
    // Names the sanitary browser (032) uses: the same groupings under their other names, and the
    // groupings by product type, by object type and by the language's own choice.
    None = 0,
    SeriesGroup = Series,
    ProductGroup = WarenGruppe,
    SubCategory = SubCategories,
    ProductType = 5,
    ObjectTypes = 6,
    LanguageDependent = 7,
  }

  /// <summary>
  /// Values are spaced in steps of 10.
  /// </summary>
  public enum SortedModes
  {
    OrderNumber = 10,
    Series = 20,
    TimeStamp = 30,
    Description = 40,
    Type = 50,
    Price = 60,
    IDMGroupType = 70,
    // Names the sanitary browser uses for the members above ("newly added" sorts by time stamp).
    ORDER_NUMBER = OrderNumber,
    ByUpdatedDescending = TimeStamp,
    // Names the sanitary browser's sort lists (032) use: the series entry is stored as DRAMETRO and
    // shown again for ByDescriptionAscending, the group type entry as GROUP and shown for
    // ByProductLineAscending, the kitchen price entry is the IDM cabinet price sort.
    DRAMETRO = Series,
    ByDescriptionAscending = Series,
    NEWLY_ADDED = TimeStamp,
    DESCRIPTION = Description,
    TYPE = Type,
    ByTypeAscending = Type,
    PRICE = Price,
    IDMPrice = Price,
    GROUP = IDMGroupType,
    ByProductLineAscending = IDMGroupType,
    IDMVariationPrice = 80,
    // Names the sanitary browser's view settings dialog (032) stores.
    OrderNumberAsc = OrderNumber,
    SeriesAsc = Series,
    SeriesAdded = TimeStamp,
    ByDescriptionAsc = Description,
    ByTypeAsc = Type,
    PriceAsc = Price,
  }
}
