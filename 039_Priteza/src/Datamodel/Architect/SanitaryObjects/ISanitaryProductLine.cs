/*
 * A named product line in one sanitary database, listing its series and comparing itself to
 * another line.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryProductLine
    {
        string Name { get; }

        string Description { get; }
        string DescriptionExtended { get; }
        ISanitaryDatabase Database { get; }
        List<ISanitarySeries> GetSeries();

        bool IsEqualTo(ISanitaryProductLine series);
    }
}
