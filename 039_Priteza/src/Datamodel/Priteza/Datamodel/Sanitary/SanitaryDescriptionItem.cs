using System;
namespace Priteza.Datamodel.Priteza.Datamodel.Sanitary
{
    #region Sub Classes
    /// <summary>
    /// Each member is a separate bit, so they combine with |. For example, OrderNumber | Name is
    /// 0x11 (17). None is the empty combination.
    /// </summary>
    [Flags]
    public enum SanitaryDescriptionItem
    {
        None = 0x0,
        OrderNumber = 0x1,
        Size = 0x2,
        Type = 0x4,
        Description = 0x8,
        Name = 0x10,
        // Print settings of sanitary descriptions: catalog, brand and series of the article;
        // LeftRight shows the left or right version of an object.
        Catalog = 0x20,
        Brand = 0x40,
        Series = 0x80,
        LeftRight = 0x100,

        // Names the settings and browsers use for the items above.
        ArticleNumber = OrderNumber,
        SanitaryObjectType = Type,
        ObjectName = Name
    }
    #endregion Sub Classes
}
