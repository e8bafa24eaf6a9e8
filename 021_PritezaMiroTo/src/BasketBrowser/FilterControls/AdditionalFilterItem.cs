/*
 * Holds one removable filter chip: the filter set it belongs to, the exact object inside that set
 * to clear, and the label text. All items share one cancel image through a static field, which
 * InitRes loads from the skin before items can show it.
 */
using Priteza.Framework;
using WPFControls.Utils;
using Priteza.Utils.WPF;
using System.Windows.Media;
using Priteza.Datamodel.Priteza.Datamodel.Database;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    public class AdditionalFilterItem : INPCItem
    {
        private static ImageSource m_cancelImage;
        internal static void InitRes()
        {
            m_cancelImage = Get.SkinManager.GetImageById("UpdatesManager\\cancel.png").ToImageSource();
        }

        public AdditionalFilterItem(IDatabaseFilters filter, object objectToChange, string value)
        {
            Filter = filter;
            ObjectToChange = objectToChange;
            Value = value;
        }

        public ImageSource CancelImage
        {
            get { return m_cancelImage; }
            set { SetValue(ref m_cancelImage, value, nameof(CancelImage)); }
        }
        public IDatabaseFilters Filter { get; }
        public object ObjectToChange { get; }
        public string Value { get;}
    }
}
