/*
 * Holds variation groups and series, letting a caller set the chosen item of a group and set or
 * read the selected series.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryVariationManager
    {
        List<ISanitaryVariationGroup> VariationGroups { get; }

        List<ISanitarySeries> Series { get; }

        void SetSelectedVariationItem(ISanitaryVariationGroup variationGroup, ISanitaryVariationItem variationItem);

        void SetSelectedSeries(ISanitarySeries series);

        ISanitarySeries GetSelectedSeries();
    }
}
