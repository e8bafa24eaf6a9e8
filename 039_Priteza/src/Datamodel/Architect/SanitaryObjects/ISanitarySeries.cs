/*
 * A product series in one sanitary database, linked upward to its series group and parent product
 * line, and listing its product groups.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitarySeries
    {
        string Name { get; }

        string SeriesID { get; }

        string Description { get; }

        string FolderName { get; }

        string DescriptionExtended { get; }

        ISanitaryDatabase Database { get; }

        ISanitarySeriesGroup SeriesGroup { get; }

        ISanitaryProductLine ParentProductLine { get; }
        bool IsEqualTo(ISanitarySeries series);

        List<ISanitaryProductType> GetProductGroups();
    }
}
