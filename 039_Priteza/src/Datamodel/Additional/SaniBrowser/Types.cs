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
  }
}
