namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Marks an aperture that is a door.
    /// </summary>
    public interface IDoor
    {
    }
}
