/*
 * Exposes a read-only Skalierung as an XYZ value.
 */
namespace Priteza.Datamodel.Drametro.Geo
{
    public interface ISkalierung
    {
        XYZ Skalierung { get; }
    }
}
