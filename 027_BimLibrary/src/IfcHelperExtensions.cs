/*
 * Extension helpers for IFC ids and Unix time.
 */
using System;

using Xbim.Ifc2x3.UtilityResource;

public static class IfcGloballyUniqueIdExtensions
{
    /// <summary>
    /// The receiver is ignored; a fresh Guid is returned on each call.
    /// </summary>
    public static IfcGloballyUniqueId CreateGUID(this IfcGloballyUniqueId ifcGloballyUniqueId)
    {
        // The Guid converts to the 22-character compressed form.
        return Guid.NewGuid();
    }
}
public static class DateTimeExtensions
{
    public static int ToUnixTime(this DateTime dateTime)
    {
        // Subtracts an epoch with no time zone set, and the cast truncates fractional seconds.
        var timeSpan = dateTime.Subtract(new DateTime(1970, 1, 1));
        return (int)timeSpan.TotalSeconds;
    }
}
