/*
 * Exposes a read-only translation as an XYZ value.
 */
namespace Priteza.Datamodel.Drametro.Geo
{
    public interface ITranslation
    {
        XYZ Translation { get; }
    }
}
