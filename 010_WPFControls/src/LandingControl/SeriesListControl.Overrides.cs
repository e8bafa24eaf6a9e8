/*
 * Row model for the landing lists; its properties raise change notifications through
 * `INPCItem.SetValue`. All rows share three icons held in static fields, which `InitSkinResources`
 * loads. The object in `Tag` drives both selection matching and image work. `ContainsItem`
 * compares a selected object with `Tag` by kind and identifier, and the image methods pass `Tag`
 * to `LandingControlImageGenerator`. Every behaviour method is virtual so derived rows can replace
 * it.
 */
using System.Drawing;
using System.Windows.Media;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Tiles;
using static Priteza.Framework.Get;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.LandingControl
{
    public class SeriesLandingListItem : INPCItem
    {
        /// <summary>
        /// Static, so all rows read the same three icons; they stay null until `InitSkinResources`
        /// runs.
        /// </summary>
        private static ImageSource m_infoIcon;
        private static ImageSource m_infoIconSelected;
        private static ImageSource m_nextIcon;

        private string m_name;
        private bool m_isSelected;
        private bool m_isMouseOver;
        private bool m_showToolTipIcon;
        private bool m_showNextIcon;
        private ImageSource m_renderThumbnail;
        private ImageSource m_brandLogo;

        /// <summary>
        /// Loads the 16-pixel info, selected-info and arrow icons from the current skin into the
        /// shared static fields, so it must run before rows are shown.
        /// </summary>
        public static void InitSkinResources()
        {
            m_infoIcon = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Menu\\Info.ico", 16));
            m_infoIconSelected = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Menu\\Info_white.ico", 16));
            m_nextIcon = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Main\\arrow_ri.ico", 16));
        }

        /// <summary>
        /// These setters write the shared static field, so a value set through one row changes the
        /// icon for every row, though only that row raises the change notification.
        /// </summary>
        public ImageSource InfoIcon { get => m_infoIcon; set => SetValue(ref m_infoIcon, value); }
        public ImageSource InfoIconSelected { get => m_infoIconSelected; set => SetValue(ref m_infoIconSelected, value); }
        public ImageSource NextIcon { get => m_nextIcon; set => SetValue(ref m_nextIcon, value); }
        public bool IsImageGenerated { get; set; }
        public bool NeedGenerateCollage { get; set; }
        public object Tag { get; set; }

        public string Name { get => m_name; set => SetValue(ref m_name, value); }
        public bool IsSelected { get => m_isSelected; set => SetValue(ref m_isSelected, value); }
        public bool IsMouseOver { get => m_isMouseOver; set => SetValue(ref m_isMouseOver, value); }
        public bool ShowToolTipIcon { get => m_showToolTipIcon; set => SetValue(ref m_showToolTipIcon, value); }
        public bool ShowNextIcon { get => m_showNextIcon; set => SetValue(ref m_showNextIcon, value); }
        public ImageSource RenderThumbnail { get => m_renderThumbnail; set => SetValue(ref m_renderThumbnail, value); }
        public ImageSource BrandLogo { get => m_brandLogo; set => SetValue(ref m_brandLogo, value); }

        /// <summary>
        /// Returns true when `selectedTag` and `Tag` are the same kind of object with the same
        /// identifier, checked kind by kind and stopping at the first match. For example, two
        /// distinct `Series` objects with SeriesID 5 match, but a `Brand` with BrandID 5 does not
        /// match a `Series` tag, because each check needs both objects to be of the same type.
        /// </summary>
        public virtual bool ContainsItem(object selectedTag)
        {
            if (selectedTag is Series seriesNode && Tag is Series compareSeriesNode && compareSeriesNode.SeriesID == seriesNode.SeriesID)
            {
                return true;
            }
            if (selectedTag is Brand brandNode && Tag is Brand compareBrandNode && brandNode.BrandID == compareBrandNode.BrandID)
            {
                return true;
            }
            if (selectedTag is ISanitarySeries sanitaryNode && Tag is ISanitarySeries compareSanitaryNode && compareSanitaryNode.SeriesID == sanitaryNode.SeriesID)
            {
                return true;
            }
            if (selectedTag is ISanitaryDatabase sanitaryDatabaseNode && Tag is ISanitaryDatabase compareSanitaryDatabaseNode && compareSanitaryDatabaseNode.BrandID == sanitaryDatabaseNode.BrandID)
            {
                return true;
            }
            // Product types have no identifier check here and are compared through their own
            // `IsEqualTo`.
            if (selectedTag is ISanitaryProductType sanitaryProductTypeNode && Tag is ISanitaryProductType compareSanitaryProductTypeNode && sanitaryProductTypeNode.IsEqualTo(compareSanitaryProductTypeNode))
            {
                return true;
            }
            // Material groups match on the `CategoryID` of their `MaterialCategory`, not on the
            // group objects themselves.
            if (selectedTag is MaterialLibraryGroup materialLibraryGroup && Tag is MaterialLibraryGroup compareMaterialLibraryGroup && materialLibraryGroup.MaterialCategory.CategoryID == compareMaterialLibraryGroup.MaterialCategory.CategoryID)
            {
                return true;
            }
            if (selectedTag is MaterialBrand materialBrand && Tag is MaterialBrand compareMaterialBrand && materialBrand.BrandID == compareMaterialBrand.BrandID)
            {
                return true;
            }
            if (selectedTag is MaterialSeries materialSeries && Tag is MaterialSeries compareMaterialSeries && materialSeries.SeriesID == compareMaterialSeries.SeriesID)
            {
                return true;
            }
            if (selectedTag is ISanitarySeriesGroup seiresGroup && Tag is ISanitarySeriesGroup compareSeriesGroup && seiresGroup.SeriesGroupID == compareSeriesGroup.SeriesGroupID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when there is no `Tag`; otherwise it builds a collage for the `Tag` at the
        /// requested size, passing `false` as the generator's last argument.
        /// </summary>
        public virtual Image GenerateImage(int width, int height, bool smallStyle)
        {
            if (Tag != null)
            {
                return LandingControlImageGenerator.GenerateCollage(Tag, width, height, smallStyle, false);
            }

            return null;
        }
        /// <summary>
        /// Passes `Tag` through unchanged, even when it is null.
        /// </summary>
        public virtual Image LoadImage()
        {
            return LandingControlImageGenerator.LoadPicture(Tag);
        }

        public virtual string GetImagePath()
        {
            return LandingControlImageGenerator.GetImagePath(Tag);
        }
    }
}
