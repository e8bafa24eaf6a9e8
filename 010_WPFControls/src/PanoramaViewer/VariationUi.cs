/*
 * Holds one variation's index, preview image and name for the panorama viewer, and derives the
 * origin name from the variation name on each read.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;

namespace WPFControls.PanoramaViewer
{
    public class VariationUi
    {
        public int Index { get; set; }
        public BitmapImage Preview { get; set; }

        public String VariationName { get; set; }

        public String OriginName
        {
            get
            {
                var origin_name = VariationName;

                //the variation name looks like vi_OriginName_012
                if (!String.IsNullOrEmpty(VariationName))
                {
                    // Group 2 is greedy, so only the last underscore-digits run is cut:
                    // "vi_Bath_Main_012" yields "Bath_Main"; a null or empty name, or one without
                    // the vi_ prefix or digit suffix, is returned unchanged.
                    var r = new Regex(@"(^vi_)(.+)(_\d+$)");
                    if (r.IsMatch(VariationName))
                    {
                        var m = r.Match(VariationName);
                        if (m.Success)
                        {
                            if (m.Groups.Count == 4)
                            {
                                origin_name = m.Groups[2].ToString();
                            }
                        }
                    }
                }

                return origin_name;
            }
        }
    }
}
