/*
 * Wraps one wall as a bindable list row. It holds the wall's name, thumbnail, a "length x height"
 * caption and its hidden flag, and raises change notifications through the base SetValue whenever
 * selection, hidden state, thumbnail or caption change. The caption and hidden flag are read from
 * the wall by InitializeMembers, which can run again later to pick up a new unit setting. Dispose
 * drops the wall and thumbnail references.
 */
using System;
using System.Windows.Media;
using WPFControls.Utils;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Math = System.Math;

namespace WPFControls.Explorers.WallExplorer
{
    public class WallItem : INPCItem, IDisposable
    {
        private bool m_isSelected;
        private bool m_isHidden;
        private ImageSource m_thumbnail;
        private string m_text1;

        /// <summary>
        /// SourceType must be assigned before InitializeMembers runs, because every branch there
        /// reads the wall's length, height and hidden flag.
        /// </summary>
        public WallItem(Wall sourceType, ImageSource thumbnail)
        {
            this.SourceType = sourceType;
            this.Name = Get.GetObjectName(sourceType);
            this.Thumbnail = thumbnail;

            this.InitializeMembers();
        }

        /// <summary>
        /// Chooses the unit by checking the imperial measurement system first, then the user's
        /// unit, and falls back to tenths of the stored value. Imperial values are printed
        /// unrounded.
        /// </summary>
        public void InitializeMembers()
        {
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                string length = Unit.ConvertMillimetersToFeet(this.SourceType.Length).ToString();
                string height = Unit.ConvertMillimetersToFeet(this.SourceType.Height).ToString();
                this.Text1 = String.Format("{0}x{1}", length, height);
            }
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit == Unit.mm)
            {
                // Math.Round defaults to banker's rounding, so a value such as 2600.25 becomes
                // 2600.2, not 2600.3.
                double length = Math.Round(this.SourceType.Length, 1);
                double height = Math.Round(this.SourceType.Height, 1);
                this.Text1 = String.Format("{0}x{1}", length, height);
            }
            else
            {
                // For a wall 2543.27 long and 2600 high, this gives 254.327 → 254.3 and 260 → 260,
                // so the caption reads "254.3x260".
                double length = Math.Round(this.SourceType.Length / 10.0, 1);
                double height = Math.Round(this.SourceType.Height / 10.0, 1);
                this.Text1 = String.Format("{0}x{1}", length, height);
            }

            this.IsHidden = this.SourceType.Hidden;
        }

        public Wall SourceType
        {
            get;
            set;
        }

        public String Name
        {
            get;
            set;
        }

        public bool IsSelectedItem
        {
            get
            {
                return this.m_isSelected;
            }
            set
            {
                this.SetValue(ref this.m_isSelected, value, "IsSelectedItem");
            }
        }

        public bool IsHidden
        {
            get
            {
                return this.m_isHidden;
            }
            set
            {
                this.SetValue(ref this.m_isHidden, value, "IsHidden");
            }
        }

        public ImageSource Thumbnail
        {
            get
            {
                return this.m_thumbnail;
            }
            set
            {
                this.SetValue(ref this.m_thumbnail, value, "Thumbnail");
            }
        }

        public String Text1
        {
            get
            {
                return this.m_text1;
            }
            set
            {
                this.SetValue(ref this.m_text1, value, "Text1");
            }
        }

        /// <summary>
        /// Setting Thumbnail to null goes through SetValue, so a bound view is notified and
        /// releases the image.
        /// </summary>
        public void Dispose()
        {
            this.SourceType = null;
            this.Thumbnail = null;
        }
    }
}
