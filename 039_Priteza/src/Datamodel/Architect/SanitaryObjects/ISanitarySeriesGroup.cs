/*
 * A named, identified group of series within one sanitary database, comparable through IsEqualTo.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitarySeriesGroup
    {
        string Name { get; }

        string SeriesGroupID { get; }

        string Description { get; }

        string DescriptionExtended { get; }

        ISanitaryDatabase Database { get; }
        bool IsEqualTo(ISanitarySeriesGroup seriesGroup);
    }
}
