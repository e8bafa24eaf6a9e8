/*
 * Wraps an aperture as a list row holding its name, a thumbnail, a selection flag and a
 * width-by-height text, each stored through SetValue. Both the constructor and later refreshes go
 * through InitializeMembers, which rereads the name and rebuilds the size text, so it can be
 * called again after the aperture changes. Dispose drops the aperture and thumbnail references.
 */
using System;
using System.Windows.Media;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using WPFControls.Utils;

namespace WPFControls.Explorers.AperturesExplorer
{
    public class ApertureItem : INPCItem, IDisposable
    {
        public ApertureItem(Aperture sourceType, ImageSource thumbnail)
        {
            SourceType = sourceType;

            Name = Get.GetObjectName(SourceType);
            Thumbnail = thumbnail;

            InitializeMembers();
        }

        /// <summary>
        /// Width and Height are read as millimetres, since the imperial branch passes them to
        /// ConvertMillimetersToFeet, and that branch does not round.
        /// </summary>
        public void InitializeMembers()
        {
            Name = Get.GetObjectName(SourceType);


            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                var width = Unit.ConvertMillimetersToFeet(SourceType.Width).ToString();
                var height = Unit.ConvertMillimetersToFeet(SourceType.Height).ToString();

                Text1 = $"{width}x{height}";
            }
            else
            {
                if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit == Unit.mm)
                {
                    var width = Math.Round(SourceType.Width, 1);
                    var height = Math.Round(SourceType.Height, 1);

                    Text1 = $"{width}x{height}";

                    // The early return skips the fallback below, which divides by 10 before
                    // rounding. A width of 1234.56 shows as 1234.6 here and as 123.5 there.
                    return;
                }

                var w = Math.Round(SourceType.Width / 10, 1);
                var h = Math.Round(SourceType.Height / 10, 1);

                Text1 = $"{w}x{h}";
            }
        }

        #region Members

        public Aperture SourceType { get; set; }

        string m_name;

        public string Name
        {
            get => m_name;
            set => SetValue(ref m_name, value);
        }

        private bool m_isSelected;

        public bool IsSelectedItem
        {
            get => m_isSelected;
            set => SetValue(ref m_isSelected, value);
        }

        private ImageSource m_thumbnail;

        public ImageSource Thumbnail
        {
            get => m_thumbnail;
            set => SetValue(ref m_thumbnail, value);
        }

        private string m_text1;

        public string Text1
        {
            get => m_text1;
            set => SetValue(ref m_text1, value);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only these two references are cleared. Name, Text1 and IsSelectedItem keep their last
        /// values.
        /// </summary>
        public void Dispose()
        {
            SourceType = null;
            Thumbnail = null;
        }

        #endregion
    }
}
