namespace Priteza.Datamodel.ExternalManagment
{
    /// <summary>
    /// A service that the program hands to the data model through ExternalManagers.Initialize;
    /// the kind of manager is told by the interface it implements.
    /// </summary>
    public interface IExternalManager
    {
    }
}
