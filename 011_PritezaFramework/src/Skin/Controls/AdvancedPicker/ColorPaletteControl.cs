/*
 * Hosts a WPF palette view, PritezaPaletteForm, inside a Windows Forms user control through an
 * ElementHost, and defines the data classes the palette uses. The constructor builds the palette
 * from a list of PaletteXaml ranges and hosts it. It also relays the palette's color selection to
 * OnSelectedEvent. RefreshPalette and ClosePalette just forward to the palette.
 * SimilarPritezaPaletteColor groups a main color index with related indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Skin.Controls.AdvancedPicker
{
    /// <summary>
    /// One palette entry for data binding. Only IsCurrent raises PropertyChanged; the other setters
    /// store the value without notifying.
    /// </summary>
    public class PaletteColorXaml : INotifyPropertyChanged
    {
        uint m_paletteColorId;

        public uint PaletteColorID
        {
            get { return m_paletteColorId; }
            set { m_paletteColorId = value; }
        }

        int m_colorRgb;

        public int ColorRgb
        {
            get { return m_colorRgb; }
            set { m_colorRgb = value; }
        }

        bool m_isUsable;

        public bool IsUsable
        {
            get { return m_isUsable; }
            set { m_isUsable = value; }
        }

        Brush m_color;
        public Brush Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public ImageSource ImageCurrent { get; set; }

        bool isCurrent;

        public bool IsCurrent
        {
            get { return isCurrent; }
            set
            {
                isCurrent = value;
                OnPropertyChanged("IsCurrent");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the id, RGB value and usable flag under their field names. Color,
            // ImageCurrent and IsCurrent are not written.
            info.AddValue("m_paletteColorId", m_paletteColorId);
            info.AddValue("m_colorRgb", m_colorRgb);
            info.AddValue("m_isUsable", m_isUsable);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null test means a handler removed between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// One range of palette entries; ColorPaletteControl receives a list of these ranges.
    /// </summary>
    public class PaletteXaml : List<PaletteColorXaml>
    {
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {


        }
    }

    /// <summary>
    /// Permet de gerer l'instanciation des palettes dans VF
    /// </summary>
    public class ColorPaletteControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Declaration du composant Palette
        /// </summary>
        private PritezaPaletteForm m_wpfPalette;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Integration.ElementHost m_elementHost;


        public event SelectedColorPassDelegate OnSelectedEvent;


        /// <summary>
        /// Constructeur du contrôle palette
        /// Declaration de l'instance
        /// </summary>
        public ColorPaletteControl(System.Collections.Generic.List<PaletteXaml> ranges)
        {
            // Must run first because it creates m_elementHost, which the last step of this
            // constructor fills.
            InitializeComponent();

            m_wpfPalette = new PritezaPaletteForm(ranges);

            // The handler is attached before the palette is shown in the host, so no selection
            // made in the view goes unrelayed.
            this.m_wpfPalette.OnSelectColorEvent += new SelectedColorDelegate(PaletteSelectedColor);

            this.m_elementHost.Child = m_wpfPalette;
        }


        /// <summary>
        /// Passes the tiles, color and alpha on unchanged. With no subscriber to OnSelectedEvent,
        /// the selection is dropped.
        /// </summary>
        void PaletteSelectedColor(System.Collections.Generic.List<TileSelectedColor> lst, System.Drawing.Color col, uint Alpha)
        {
            if (OnSelectedEvent != null)
                OnSelectedEvent(lst, col, Alpha);
        }


        public void RefreshPalette(System.Collections.Generic.List<int> m_paletteColors, TileCollection selTiles)
        {
            m_wpfPalette.ShowPalette(m_paletteColors, selTiles);
        }


        public void ClosePalette()
        {
            m_wpfPalette.ClosePalette();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so this branch does not run. The hosted
            // ElementHost is disposed by the base through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the host to fill a 374 by 221 control with no margin. DPI autoscaling from a 96
        /// DPI design base scales the layout on other screen densities.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // m_elementHost
            // 
            this.m_elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_elementHost.Location = new System.Drawing.Point(0, 0);
            this.m_elementHost.Margin = new System.Windows.Forms.Padding(0);
            this.m_elementHost.Name = "m_elementHostPalette";
            this.m_elementHost.Size = new System.Drawing.Size(374, 221);
            this.m_elementHost.TabIndex = 0;
            this.m_elementHost.Text = "elementHost1";
            this.m_elementHost.Child = null;
            // 
            // ColorPaletteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_elementHost);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ColorPaletteControl";
            this.Size = new System.Drawing.Size(374, 221);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Classe qui représentant les couleurs similaires dans la palette 32
    /// </summary>
    public class SimilarPritezaPaletteColor
    {
        /// <summary>
        /// Les indexes des couleurs
        /// </summary>
        private List<int> m_allColors = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="mainColorId">Index de la couleur principale</param>
        public SimilarPritezaPaletteColor(int mainColorId)
        {
            // The main index is always the first list entry, so GetSimilarColors returns it
            // together with the similar ones.
            m_allColors = new List<int>();
            m_allColors.Add(mainColorId);

            this.MainColor = mainColorId;
        }

        /// <summary>
        /// Accesseur de l'index de la couleur principale
        /// </summary>
        public int MainColor { get; set; }

        /// <summary>
        /// Permet d'ajouter les index des couleurs similaire
        /// </summary>
        public void AddSimilarColors(params int[] ids)
        {
            foreach (int c in ids)
            {
                // Duplicates are skipped, including the main index. For example, main 5 followed
                // by AddSimilarColors(5, 7, 7) leaves [5, 7].
                if (!m_allColors.Contains(c))
                    m_allColors.Add(c);
            }
        }

        /// <summary>
        /// Permet de retourner les couleurs similaires
        /// </summary>
        public List<int> GetSimilarColors()
        {
            // Returns the internal list itself, so a caller that modifies the result changes this
            // object's contents.
            return m_allColors;
        }
    }
}
