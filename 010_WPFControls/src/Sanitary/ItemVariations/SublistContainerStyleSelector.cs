/*
 * Chooses the container style for sub-list entries: SeriesItem entries get
 * ItemSubvariationsSeriesStyle and every other item gets ItemSubvariationsStyle. Both styles are
 * loaded once per selector instance from the shared item-variations resource dictionary.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace WPFControls.Sanitary.ItemVariations
{
    class SublistContainerStyleSelector : StyleSelector
    {
        public SublistContainerStyleSelector()
        {
            var rd = new ResourceDictionary { Source = new Uri("WPFControls;component/Sanitary/ItemVariations/ItemVariationsResources.xaml", UriKind.Relative) };
            SubitemVarPropertyStyle = (Style)rd["ItemSubvariationsStyle"];
            SubitemVarObjectStyle = (Style)rd["ItemSubvariationsSeriesStyle"];
        }

        private Style SubitemVarObjectStyle { get; set; }

         private Style SubitemVarPropertyStyle { get; set; }
           
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is SeriesItem)
                return SubitemVarObjectStyle;
            return SubitemVarPropertyStyle;
        }
    }
}
