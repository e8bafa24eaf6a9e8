namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>
    /// Shower kinds; values follow declaration order, so Tray is 0 and Drain is 1.
    /// </summary>
    public enum ShowerTypes
    {       
        Tray,
        Drain
    }
}
