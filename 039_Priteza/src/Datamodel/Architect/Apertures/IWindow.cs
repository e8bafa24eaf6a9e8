namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// Marks an aperture that is a window.
    /// </summary>
    public interface IWindow
    {
    }
}
