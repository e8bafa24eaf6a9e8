/*
 * Wraps a Grout so it can be listed as an IDatabaseObject. Identity and labels are read through
 * from the grout and its product, and the preview image is painted in the grout's colour. The
 * series wrapper is built once in the constructor. The preview bitmap is created lazily on the
 * first GetImage call and kept in m_preview.
 */
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public class GroutDatabaseObject : IDatabaseObject
    {
        #region Private fields
        /// <summary>
        /// Cached preview; null until GetImage first runs, then reused by every later call.
        /// </summary>
        private Image m_preview;
        #endregion

        public GroutDatabaseObject(Grout grout)
        {
            Grout = grout;

            // Series stays null for grout without a product. BrandName and SeriesName return
            // an empty string for such grout.
            if (grout.GroutProduct != null)
            {
                Series = new GroutDatabaseSeries(grout.GroutProduct);
            }
        }

        #region Public propeties
        public Grout Grout { get; private set; }
        #endregion

        #region IDatabaseObject
        public string ID => Grout.GroutID.ToString();
        public string OrderNumber => Grout.OrderNnumber;
        public string BrandName => Grout.GroutProduct?.Brand.Name ?? string.Empty;
        public string SeriesName => Grout.GroutProduct?.Name ?? string.Empty;
        /// <summary>
        /// Falls back to the order number when the grout's name is null or empty, e.g. Name "" with
        /// order number "A1" gives "A1".
        /// </summary>
        public string Name => string.IsNullOrEmpty(Grout.Name) ? Grout.OrderNnumber : Grout.Name;
        /// <summary>
        /// Does nothing; the displayed name comes only from the grout's own Name and OrderNnumber.
        /// </summary>
        public void SetName(string name)
        {
        }
        /// <summary>
        /// Mirrors Name, so the same order-number fallback applies to the description.
        /// </summary>
        public string Description => Name;
        public string ThumbnailFileName => string.Empty;
        public DatabaseTypes DatabaseType => DatabaseTypes.Grout;
        public IDatabaseSeries Series { get; private set; }
        public string GetToolTipText() => string.Empty;
        #endregion

        public Image GetImage()
        {
            if (m_preview != null)
            {
                return m_preview;
            }

            // The grout colour is read only on this first call; later calls return the same 96 by
            // 96 bitmap without repainting it.
            m_preview = new Bitmap(96, 96);
            using (var graphics = Graphics.FromImage(m_preview))
            using (var brs = new SolidBrush(Grout.RGB))
            {
                graphics.FillRectangle(brs, 0, 0, m_preview.Width, m_preview.Height);
            }

            return m_preview;
        }
    }
}
