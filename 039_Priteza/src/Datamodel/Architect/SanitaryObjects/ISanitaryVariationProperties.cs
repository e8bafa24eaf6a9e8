/*
 * Variation settings tagged with their database type, comparable through EqualsVariation.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryVariationProperties
    {
        SanitaryDatabaseTypes DatabaseType { get; }
        bool EqualsVariation(ISanitaryVariationProperties variationProperties);
    }
}
