/*
 * Sorts variation group entries by Description with culture-sensitive String.Compare; a null
 * Description sorts first.
 */
using System;
using System.Collections.Generic;

namespace WPFControls.Sanitary.ItemVariations
{
    public class VariationGroupItemComparer : IComparer<VariationGroupItem>
    {
        public int Compare(VariationGroupItem x, VariationGroupItem y)
        {
            return String.Compare(x.Description, y.Description);
        }
    }
}
