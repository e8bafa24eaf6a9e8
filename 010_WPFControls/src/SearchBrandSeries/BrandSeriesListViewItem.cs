/*
 * Holds one brand, or one brand with a series, as a quick-search result, and decides whether a
 * search string matches it. Matching ignores case by upper-casing both sides. A single character
 * must match at the start of a word; a longer string may match anywhere. A string with a space may
 * also match as a brand word plus a series word in either order. UpdateContent renders the "series
 * / brand" text into a TextBlock as one bold Run per character and colours the matched characters.
 * GetIndexOfSearchText supplies the match position the comparer sorts by. Equality and hashing use
 * only brand and series.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Priteza.Framework.Skin;

namespace WPFControls.SearchBrandSeries
{
    public class BrandSeriesListViewItem
    {
        private readonly string m_series;
        private readonly string m_brand;

        /// <summary>
        /// A brand-only item gets an empty series rather than null, which is what the IsNullOrEmpty
        /// checks elsewhere test for.
        /// </summary>
        public BrandSeriesListViewItem(string brand)
        {
            m_brand = brand;
            m_series = string.Empty;
        }

        public BrandSeriesListViewItem(string brand, string series)
        {
            m_brand = brand;
            m_series = series;
        }

        /// <summary>
        /// Series first, then brand, for example "Pro / Bosch". The brand alone is returned when
        /// there is no series.
        /// </summary>
        public string ItemText
        {
            get
            {
                if (string.IsNullOrEmpty(m_series))
                {
                    return m_brand;
                }
               
                return m_series + " / " + m_brand;
            }
        }

        public string Brand => m_brand;
        public string Series => m_series;

        /// <summary>
        /// Expects a non-null searchText, because it is upper-cased before any other check.
        /// </summary>
        public bool ContainSearchText(string searchText)
        {
            searchText = searchText.ToUpper();
            // With a one-character search the match switches from a substring test to a prefix
            // test.
            bool str = searchText.Length == 1; 
            if (string.IsNullOrEmpty(m_brand))
            {
                return false;
            }
            string content = m_brand.ToUpper();
            // The brand alone counts as a match only for brand-only items; an item with a series
            // must match through its series or the two-word rule.
            if ((str ? content.StartsWith(searchText) : content.Contains(searchText)) && string.IsNullOrEmpty(m_series))
            {
                return true;
            }
            if (string.IsNullOrEmpty(m_series))
            {
                return false;
            }
            string serchText = m_series.ToUpper();
            if (str ? serchText.StartsWith(searchText) : serchText.Contains(searchText))
            {
                return true;
            }

            // A string that matches neither field whole may still match as two words split between
            // the fields.
            return ContainsSerchTwoWord(searchText);
        }

        /// <summary>
        /// Splits at the first space only, so "bosch pro x" gives "BOSCH" and "PRO X". For "bosch
        /// pro" against brand Bosch and series Professional, the first test succeeds. The second
        /// test lets the words appear in the opposite order.
        /// </summary>
        public bool ContainsSerchTwoWord(string searchText)
        {
            if (string.IsNullOrEmpty(m_series) || string.IsNullOrEmpty(m_brand))
            {
                return false;
            }
            int index = searchText.IndexOf(" ", System.StringComparison.Ordinal);
            if (index == -1)
            {
                return false;
            }
            string word1 = searchText.Substring(0, index).ToUpper();
            string word2 = searchText.Substring(index+1, searchText.Length-index-1).ToUpper();
            string brand = m_brand.ToUpper();
            string series = m_series.ToUpper();
            if (brand.Contains(word1) && series.Contains(word2))
            {
                return true;
            }
            if (brand.Contains(word2) && series.Contains(word1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the TextBlock and rebuilds it only on a match. When nothing matches, the block is
        /// left empty.
        /// </summary>
        public void UpdateContent(TextBlock textBlock, string searchText)
        {
            textBlock.Text = string.Empty;
            int searchTextLength = searchText.Length;
            
            // The two-word case is checked first because a two-word match highlights a separate
            // range in each field. The single-string branch below highlights only one range.
            if (ContainsSerchTwoWord(searchText))
            {
                int index = searchText.IndexOf(" ", System.StringComparison.Ordinal);
                if (index == -1)
                {
                    return;
                }
                string word1 = searchText.Substring(0, index).ToUpper();
                string word2 = searchText.Substring(index + 1, searchText.Length - index - 1).ToUpper();
                // Both ranges stay at zero length when neither word order matches, so nothing
                // would be coloured.
                int seriesIndex = 0;
                int seriesLength = 0;
                int brandIndex = 0;
                int brandLength = 0;
                if (m_brand.ToUpper().Contains(word1) && m_series.ToUpper().Contains(word2))
                {
                    seriesIndex = m_series.ToUpper().IndexOf(word2.ToUpper(), System.StringComparison.Ordinal);
                    seriesLength = word2.Length;
                    brandIndex = m_brand.ToUpper().IndexOf(word1.ToUpper(), System.StringComparison.Ordinal);
                    brandLength = word1.Length;
                }
                else if (m_brand.ToUpper().Contains(word2) && m_series.ToUpper().Contains(word1))
                {
                    seriesIndex = m_series.ToUpper().IndexOf(word1.ToUpper(), System.StringComparison.Ordinal);
                    seriesLength = word1.Length;

                    brandIndex = m_brand.ToUpper().IndexOf(word2.ToUpper(), System.StringComparison.Ordinal);
                    brandLength = word2.Length;
                }

                // One Run per character, so each character can be coloured on its own. The order
                // series, " / ", brand matches ItemText.
                for (int i = 0; i < m_series.Length; i++)
                {
                    Run run = new Run {Text = m_series[ i ].ToString()}; 
                    run.FontWeight = FontWeights.Bold;
                    if (Enumerable.Range(seriesIndex, seriesLength).Contains(i))
                    {
                        
                        run.Foreground = new SolidColorBrush(Colors.DodgerBlue);
                    }
                    textBlock.Inlines.Add(run);
                }

                textBlock.Inlines.Add(" / ");
                for (int i = 0; i < m_brand.Length; i++)
                {
                    Run run = new Run { Text = m_brand[i].ToString() };
                    run.FontWeight = FontWeights.Bold;
                    if (Enumerable.Range(brandIndex, brandLength).Contains(i))
                    {

                        run.Foreground = new SolidColorBrush(Colors.DodgerBlue);
                    }
                    textBlock.Inlines.Add(run);
                }

                return;
            }


            if (ContainSearchText(searchText))
            {
                // For an item with a series, only the series gets highlighted, because
                // ContainSearchText accepts items with a series only through the series.
                if (!string.IsNullOrEmpty(m_series))
                {
                    int seriesItemIndex = m_series.ToUpper().IndexOf(searchText.ToUpper(), System.StringComparison.Ordinal);
                    for (int i = 0; i < m_series.Length; i++)
                    {
                        Run run = new Run {Text = m_series[ i ].ToString()};
                        run.FontWeight = FontWeights.Bold;
                        if (Enumerable.Range(seriesItemIndex, searchTextLength).Contains(i))
                        {
                            
                            run.Foreground = ColorSchemaBrushes.ActiveControlBrush;
                        }
                        textBlock.Inlines.Add(run);
                    }

                    textBlock.Inlines.Add(" / ");
                }
                // The brand is always written. Its characters are coloured only for brand-only
                // items, where the match was found in the brand.
                int brandItemIndex = m_brand.ToUpper().IndexOf(searchText.ToUpper(), System.StringComparison.Ordinal);
                for (int i = 0; i < m_brand.Length; i++)
                {
                    Run run = new Run {Text = m_brand[ i ].ToString()};
                    run.FontWeight = FontWeights.Bold;
                    if (string.IsNullOrEmpty(m_series) && Enumerable.Range(brandItemIndex, searchTextLength).Contains(i))
                    {
                        run.Foreground = ColorSchemaBrushes.ActiveControlBrush;
                    }
                    textBlock.Inlines.Add(run);
                }
            }
        }

        /// <summary>
        /// For a two-word match this returns the earlier of the two word positions in ItemText. For
        /// "bosch pro" on "Pro / Bosch", PRO is at 0 and BOSCH at 6, so 0 is returned. Otherwise it
        /// returns the whole string's position, or -1 when the string is absent. These IndexOf
        /// calls use culture-sensitive comparison.
        /// </summary>
        internal int GetIndexOfSearchText(string searchText)
        {
            if (ContainsSerchTwoWord(searchText))
            {
                int index = searchText.IndexOf(" ", System.StringComparison.Ordinal);
                if (index == -1)
                {
                    return -1;
                }
                string word1 = searchText.Substring(0, index).ToUpper();
                string word2 = searchText.Substring(index + 1, searchText.Length - index - 1).ToUpper();
                int index1 = ItemText.ToUpper().IndexOf(word1.ToUpper());
                int index2 = ItemText.ToUpper().IndexOf(word2.ToUpper());
                return System.Math.Min(index1, index2);
            }
            return ItemText.ToUpper().IndexOf(searchText.ToUpper());
        }

        public override string ToString()
        {
            // base.ToString() yields the type name, and ItemText is appended to it directly with
            // no separator.
            return base.ToString()+ ItemText;
        }

        public override bool Equals(object obj)
        {
            BrandSeriesListViewItem item = obj as BrandSeriesListViewItem;
            if (item == null)
            {
                return false;
            }

            // The fields are compared with ordinal string equality, which matches the default
            // string comparer used in GetHashCode.
            return m_series == item.m_series && m_brand == item.m_brand;
        }

        public override int GetHashCode()
        {
            // Combines the hash codes of the same two fields that Equals compares, so equal items
            // hash alike.
            return (unchecked(-496241946 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(m_series)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(m_brand);
        }
    }
}
