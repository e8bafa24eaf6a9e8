/*
 * A set of variation items of one type, with a default item and a selected one.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryVariationGroup
    {
        string Description { get; }

        bool IsEqualTo(ISanitaryVariationGroup variationGroup);

        SanitaryVariationTypes VariationType { get; }

        List<ISanitaryVariationItem> VariationItems { get; }

        /// <summary>
        /// Only the selection is settable; the default is fixed by the implementer.
        /// </summary>
        ISanitaryVariationItem SelectedVariationItem { get; set; }

        ISanitaryVariationItem DefaultVariationItem { get; }
    }
}
