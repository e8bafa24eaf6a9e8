using System;
using System.Windows.Media;
using Priteza.Datamodel.Tiles;
using WPFControls.Utils;

namespace WPFControls.Explorers.TilesExplorer
{
    /// <summary>
    /// Objekat koji se prikazuje za pločice u mapi za pločice
    /// </summary>
    public class TileItem : INPCItem, IDisposable
    {
        #region Fields

        /// <summary>
        /// Every field except SourceType is set through SetValue, which is expected to raise change
        /// notification for bindings.
        /// </summary>
        private string m_orderNumber;
        private string m_brand;
        private string m_series;
        private string m_amountToOrder;
        private string m_Unit;

        private ImageSource m_thumbnail;

        private bool m_isEnabled;
        private bool m_isSelected;

        #endregion

        #region Public Atributes

        /// <summary>
        /// Broj narudzbe
        /// </summary>
        public string OrderNumber
        {
            get { return m_orderNumber; }
            set { SetValue(ref m_orderNumber, value, nameof(OrderNumber)); }
        }

        /// <summary>
        /// Brend
        /// </summary>
        public string Brand
        {
            get { return m_brand; }
            set { SetValue(ref m_brand, value, nameof(Brand)); }
        }

        /// <summary>
        /// Serija
        /// </summary>
        public string Series
        {
            get { return m_series; }
            set { SetValue(ref m_series, value, nameof(Series)); }
        }

        /// <summary>
        /// Koliko kutija je potrebno kupiti da bi se pokrila odredjena poršina
        /// </summary>
        public string AmountToOrder
        {
            // Stored as ready-to-display text, not as a number, so it cannot be used in
            // calculations.
            get { return m_amountToOrder; }
            set { SetValue(ref m_amountToOrder, value, nameof(AmountToOrder)); }
        }

        /// <summary>
        /// Valuta
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { SetValue(ref m_Unit, value, nameof(Unit)); }
        }


        /// <summary>
        /// Slika pločice
        /// </summary>
        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set { SetValue(ref m_thumbnail, value, nameof(Thumbnail)); }
        }

        /// <summary>
        /// Pločica
        /// </summary>
        public Tile SourceType { get; set; }

        /// <summary>
        /// Da li je pločica aktivna
        /// </summary>
        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set { SetValue(ref m_isEnabled, value, nameof(IsEnabled)); }
        }


        /// <summary>
        /// Da li je selektovana pločica
        /// </summary>
        public bool IsSelectedItem
        {
            get { return m_isSelected; }
            set { SetValue(ref m_isSelected, value, nameof(IsSelectedItem)); }
        }
        #endregion

        /// <summary>
        /// Releases only the references to the tile and thumbnail; setting Thumbnail to null raises
        /// a change notification to any bindings still attached.
        /// </summary>
        public void Dispose()
        {
            SourceType = null;
            Thumbnail = null;
        }
    }
}
