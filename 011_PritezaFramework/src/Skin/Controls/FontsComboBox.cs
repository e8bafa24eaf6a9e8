namespace Priteza.Framework.Skin.Controls
{
    #region using directives

    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;
    using Priteza.Framework.Util;
    using Priteza.Framework.Diagnostics;

    #endregion

    #region class FontItem

    /// <summary>
    /// This is a drop-down entry whose image is a preview of the font, made once when the item is
    /// created.
    /// </summary>
    public class FontItem : ImageDropDownItem
    {
        #region Constructor

        /// <summary>
        /// Class constructor for valid font
        /// </summary>
        /// <param name="name"></param>
        public FontItem(string name)
            : this(name, true)
        {
        }

        /// <summary>
        /// Class constructor 
        /// </summary>
        /// <param name="name">Name of font</param>
        /// <param name="valid">Indicate whether font installed. 
        /// For valid fonts image will be font name preview
        /// For not valid fonts will draw cross for it</param>
        public FontItem(string name, bool valid)
            : base(null, name)
        {
            // An installed font shows its own preview. A font that isn't available shows the
            // invalid-font image instead, so the stored name can still be displayed.
            if (valid)
                image = FontManager.GetFontIcon(name);
            else
                image = FontManager.GetInvalidFontIcon();
        }

        #endregion


        #region image

        /// <summary>
        /// Gets font preview image
        /// </summary>
        public override Image Image
        {
            get
            {
                return image;
            }
        }

        #endregion

        private Image image;
    };

    #endregion

    /// <summary>
    /// Class which allows to select font from a list of installed fonts
    /// </summary>
    public class FontsComboBox : ImageComboBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Class public constructor
        /// </summary>
        public FontsComboBox()
        {
            InitializeForm();
            // Owner drawing is needed so GetItemImage can supply each preview. DropDownList stops
            // free text, so only listed fonts can be picked.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            MaxDropDownItems = 20;
            // The text is shifted 20 pixels to leave room for the preview image drawn at the left
            // edge.
            ItemTextShift = 20.0f;
            ItemImageShift = 0;
        }

        /// <summary>
        /// Loads all valid fonts into the list
        /// </summary>
        public void LoadFonts()
        {
            // The list is cleared and rebuilt, and a preview image is created for every font, so
            // this is costly with many fonts installed.
            System.Collections.ICollection fontNamesLst = FontManager.GetAllValidFonts();
            Items.Clear();
            foreach (string fontName in fontNamesLst)
                Items.Add(new FontItem(fontName));
        }

        /// <summary>
        /// Append a FontItem to this combobox if its not exist.
        /// </summary>
        /// <param name="fontName">font name</param>
        public void AppendFontIfNeeded(string fontName)
        {
            // A font name that isn't in the list is added and marked invalid. This lets a stored
            // selection that is no longer installed still be shown and selected.
            if (!IsValidFont(fontName))
            {
                Items.Add(new FontItem(fontName, false));
            }
        }

        /// <summary>
        /// Indicate if the specific fontname is a valid item in our items list
        /// </summary>
        /// <param name="fontName">Font name to check</param>
        /// <returns>True is valid.</returns>
        private bool IsValidFont(string fontName)
        {
            foreach (object item in Items)
            {
                FontItem fi = item as FontItem;
                // Names are compared exactly, including case. Every item is expected to be a
                // FontItem.
                if (fontName == fi.Name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeForm()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Gets image for specify item
        /// </summary>
        /// <param name="e">Arguments for determining item</param>
        /// <returns>Image</returns>
        protected override Image GetItemImage(DrawItemEventArgs e)
        {
            // The drop-down only contains FontItem entries, so the cast is expected to succeed for
            // any drawn index.
            return ((FontItem)Items[e.Index]).Image;
        }
    }
}
