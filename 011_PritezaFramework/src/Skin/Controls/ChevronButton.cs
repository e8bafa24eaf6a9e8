/*
 * A button with a small chevron image in its top-right corner that opens a context menu above the
 * button. Callers fill the menu through InitMenu, which replaces all items and applies the shared
 * context menu style. The chevron's background follows the button color and turns to a translucent
 * active color while hovered. Its mouse enter and leave are raised on the button too. The chevron
 * icon is reloaded on each skin theme change until the button is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls.AdvancedMenu;

namespace Priteza.Framework.Skin.Controls
{
    using System.Collections.Generic;

    public class ChevronButton : AdvancedButton
    {
        #region Fields (3)

        private readonly ContextMenuStrip m_menu;
        private System.ComponentModel.IContainer components = null;
        private PictureBox m_chevronPictureBox;

        #endregion Fields

        #region Constructors (1)

        public ChevronButton()
        {
            this.InitializeComponent();
            // The menu is created after InitializeComponent and before InitializeStyles. It lives
            // as long as the button and is only refilled, never replaced, by InitMenu.
            m_menu = new ContextMenuStrip();
            this.InitializeStyles();

            // Subscribed to a shared manager and removed in Dispose, so the manager does not keep a
            // reference to this button.
            Get.SkinManager.SkinThemeChanged += new System.EventHandler(this.OnSkinManagerSkinThemeChanged);

            // Replaces the fixed 16 by 16 size from InitializeComponent with one adjusted for the
            // screen DPI.
            this.m_chevronPictureBox.Size = Util.DpiCompensateHelper.CompensateDpi(new Size(16, 16));
        }

        private void OnSkinManagerSkinThemeChanged(object sender, System.EventArgs e)
        {
            this.InitializeStyles();
        }

        private void InitializeStyles()
        {
            this.m_chevronPictureBox.Image = Get.SkinManager.GetIconById("Main\\comboUp.ico", 16).ToBitmap();

            this.m_chevronPictureBox.BackColor = this.BackColor;
        }

        #endregion Constructors

        #region Public Methods (1) 

        /// <summary>
        /// Initializes the popup menu item with given items collection.
        /// </summary>
        /// <param name="items">The items collection.</param>
        public void InitMenu(List<ToolStripMenuItem> items)
        {
            // The button color may have changed since construction, so the chevron background is
            // synced again whenever the menu is rebuilt.
            m_chevronPictureBox.BackColor = this.BackColor;

            m_menu.Items.Clear();
            m_menu.Items.AddRange(items.ToArray());

            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(this.m_menu);
        }

        #endregion Public Methods 

        #region Mouse Events (3)

        /// <summary>
        /// Shows the popup menu above the button.
        /// </summary>
        private void m_chevronPictureBox_Click(object sender, EventArgs e)
        {
            // A Y offset of minus the menu height puts the menu's bottom edge on the button's top
            // edge. For example, a 60 pixel tall menu is shown at (0, -60) relative to the button.
            m_menu.Show(this, new Point(0, -m_menu.Height));
        }

        private void m_chevronPictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Raising the button's own leave and enter keeps its hover handling in step while the
            // pointer is over the chevron.
            OnMouseLeave(e);
            m_chevronPictureBox.BackColor = this.BackColor;
        }

        private void m_chevronPictureBox_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            // Alpha 150 out of 255 makes the active color partly transparent over the button
            // background.
            m_chevronPictureBox.BackColor = Color.FromArgb(150, ColorSchema.ActiveControlColor);
        }

        #endregion Mouse Events 

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                Get.SkinManager.SkinThemeChanged -= new System.EventHandler(this.OnSkinManagerSkinThemeChanged);
            }
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chevronPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_chevronPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_chevronPictureBox
            // 
            this.m_chevronPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chevronPictureBox.Location = new System.Drawing.Point(58, 0);
            this.m_chevronPictureBox.Name = "m_chevronPictureBox";
            this.m_chevronPictureBox.Size = new System.Drawing.Size(16, 16);
            this.m_chevronPictureBox.TabIndex = 1;
            this.m_chevronPictureBox.TabStop = false;
            this.m_chevronPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_chevronPictureBox.Click += new System.EventHandler(this.m_chevronPictureBox_Click);
            this.m_chevronPictureBox.MouseEnter += new System.EventHandler(this.m_chevronPictureBox_MouseEnter);
            this.m_chevronPictureBox.MouseLeave += new System.EventHandler(this.m_chevronPictureBox_MouseLeave);
            // 
            // ChevronButton
            // 
            this.Controls.Add(this.m_chevronPictureBox);
            this.Name = "ChevronButton";
            this.Size = new System.Drawing.Size(74, 84);
            ((System.ComponentModel.ISupportInitialize)(this.m_chevronPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
