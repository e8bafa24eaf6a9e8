using System;
namespace Priteza.Datamodel.Priteza.Datamodel.Sanitary
{
    #region Sub Classes
    /// <summary>
    /// Each member is a separate bit, so they combine with |. For example, OrderNumber | Name is
    /// 0x11 (17). No member is 0, so an empty combination has no name.
    /// </summary>
    [Flags]
    public enum SanitaryDescriptionItem
    {
        OrderNumber = 0x1,
        Size = 0x2,
        Type = 0x4,
        Description = 0x8,
        Name = 0x10
    }
    #endregion Sub Classes
}
