/*
 * Ranks brand/series search results and reads back the plain text shown for one. The comparer
 * orders items by relevance to the static SearchText, which must be set before any sort, since
 * every comparison reads it. Items whose display text starts with the search text come first.
 * Brand-only items come before brand-with-series items, then earlier match positions, then display
 * text. The helper singleton rebuilds an item's text from the Runs that
 * BrandSeriesListViewItem.UpdateContent writes into a TextBlock.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace WPFControls.SearchBrandSeries
{
    public class BrandSeriesByNameComparer : IComparer<BrandSeriesListViewItem>
    {
        /// <summary>
        /// Shared by all comparer instances. It is dereferenced with ToUpper on every non-null
        /// comparison.
        /// </summary>
        public static string SearchText { get; set; }

        public int Compare(BrandSeriesListViewItem item1, BrandSeriesListViewItem item2)
        {
            // Null items sort after all non-null items, and two nulls compare equal.
            if (item1 == null && item2 == null)
            {
                return 0;
            }
            if (item1 == null)
            {
                return 1;
            }
            if (item2 == null)
            {
                return -1;
            }

            // Prefix matches outrank everything below; when both items or neither start with the
            // text, the later rules decide.
            if (item1.ItemText.ToUpper().StartsWith(SearchText.ToUpper()) && !item2.ItemText.ToUpper().StartsWith(SearchText.ToUpper()))
            {
                return -1;
            }
            if (item2.ItemText.ToUpper().StartsWith(SearchText.ToUpper()) && !item1.ItemText.ToUpper().StartsWith(SearchText.ToUpper()))
            {
                return 1;
            }

            // From here both items agree on the prefix test, and an item without a series precedes
            // one with a series.
            if (string.IsNullOrEmpty(item1.Series) && !string.IsNullOrEmpty(item2.Series))
            {
                return -1;
            }
            if (string.IsNullOrEmpty(item2.Series) && !string.IsNullOrEmpty(item1.Series))
            {
                return 1;
            }

            // Both are brand-only, so the match position in Brand decides. Take SearchText "ka":
            // "Akai" has index 1 and "Makita" has index 2, so Akai sorts first. Equal positions,
            // including -1 for both, fall back to the culture-sensitive ItemText comparison.
            if (string.IsNullOrEmpty(item2.Series) && string.IsNullOrEmpty(item1.Series))
            {
                int startIndex1 = item1.Brand.ToUpper().IndexOf(SearchText.ToUpper(), System.StringComparison.Ordinal);
                int startIndex2 = item2.Brand.ToUpper().IndexOf(SearchText.ToUpper(), System.StringComparison.Ordinal);
                if (startIndex1 == startIndex2)
                {
                    return item1.ItemText.CompareTo(item2.ItemText);
                }
                return startIndex1.CompareTo(startIndex2);
            }

            // Both items have a series; the position comes from GetIndexOfSearchText, which also
            // handles two-word searches.
            int start1 = item1.GetIndexOfSearchText(SearchText);
            int start2 = item2.GetIndexOfSearchText(SearchText);
            if (start1 == start2)
            {
                return item1.ItemText.CompareTo(item2.ItemText);
            }
            return start1.CompareTo(start2);
        }
    }

    public class BrandSeriesQuickSearchHelper
    {
        
        /// <summary>
        /// Created lazily on the first read of Instance; the private constructor leaves Instance as
        /// the only way to get one.
        /// </summary>
        private static BrandSeriesQuickSearchHelper m_instance;

        private BrandSeriesQuickSearchHelper()
        {
        }

        public static BrandSeriesQuickSearchHelper Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new BrandSeriesQuickSearchHelper();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Concatenates only Run inlines and skips other inline types; content that is not a
        /// TextBlock yields an empty string. The " / " separator that UpdateContent adds as a plain
        /// string is wrapped in a Run by InlineCollection, so it is included here.
        /// </summary>
        public string GetItemText(ListViewItem item)
        {
            TextBlock textBlock = item.Content as TextBlock; 
            if (textBlock == null)
            {
                return string.Empty;
            }
            string text = string.Empty;
            foreach (var inline in textBlock.Inlines)
            {
                if (inline is System.Windows.Documents.Run run)
                {
                    text += run.Text;
                }
            }

            return text;
        }
        
    }
}
