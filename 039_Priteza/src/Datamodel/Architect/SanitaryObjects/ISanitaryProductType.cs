/*
 * A named product type belonging to one sanitary database, comparable through IsEqualTo.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryProductType
    {
        string Name { get; }

        string Description { get; }

        string DescriptionExtended { get; }

        ISanitaryDatabase Database { get; }

        bool IsEqualTo(ISanitaryProductType type);
    }
}
