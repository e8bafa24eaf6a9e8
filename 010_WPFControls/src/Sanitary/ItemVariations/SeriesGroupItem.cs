/*
 * Series row for a sanitary object. The base receives no variation group, so no thumbnail or
 * selected item is set, and the name shown comes from the selected series or is left empty.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary.Variation;

namespace WPFControls.Sanitary.ItemVariations
{
    internal class SeriesGroupItem : VariationGroupItem
    {
        public SeriesGroupItem(ISanitary sanitaryObject) : base(null, sanitaryObject)
        {
            this.SeriesVariationsName = FrameworkStrings.ARGEOBJECT_SERIES;
            this.BorderHeightForSeries = double.NaN;

            ISanitarySeries series = new SanitaryVariationManager(sanitaryObject).GetSelectedSeries();

            this.SelectedVariationName = series != null ? series.Name : string.Empty;

            this.Description = string.Empty;
        }
    }
}
