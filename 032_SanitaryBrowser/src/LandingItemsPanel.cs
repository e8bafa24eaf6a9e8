/*
 * Hosts a WPF SeriesLandingControl inside a WinForms panel and fills it with colour test items. On
 * first use LoadSampleItems creates the control through CreateLandingControl. It then builds a
 * list sorted by name and hands it to the control, unless the control already shows the same
 * source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WPFControls.LandingControl;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class LandingItemsPanel : UserControl
    {
        /// <summary>
        /// This field is static, so every panel shares it, and LoadSampleItems always talks to the
        /// control made by the latest CreateLandingControl call.
        /// </summary>
        static SeriesLandingControl m_seriesLandingControl;
        #region Constructor
        public LandingItemsPanel()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        internal void LoadSampleItems()
        {
            // The host child is created once per panel; later calls only refresh the items.
            if (m_landingHost.Child == null)
            {
                var control = CreateLandingControl();
                m_landingHost.Child = control;
            }

            var items = new List<SeriesLandingListItem>();
            SeriesLandingListItem item = new TestLandingItem();
            item.Name = "red";
            item.Tag = Color.Red;
            items.Add(item);

            item = new TestLandingItem();
            item.Name = "green";
            item.Tag = Color.Green;
            items.Add(item);

            var random = new Random();
            for (int i = 0; i < 10; i++)
            {
                // Next excludes its upper bound, so each colour component is 1 to 99.
                int red = random.Next(1, 100);
                int green = random.Next(1, 100);
                int blue = random.Next(1, 100);

                item = new TestLandingItem();
                // The name is the three decimal values run together, so 12, 5 and 40 give "12540".
                item.Name = red.ToString() + green + blue;
                item.Tag = Color.FromArgb(red, green, blue);
                items.Add(item);
            }

            // Items are compared by name as strings, so numeric names such as "12540" come before
            // "green" and "red".
            items.Sort(delegate (SeriesLandingListItem item1, SeriesLandingListItem item2) { return item1.Name.CompareTo(item2.Name); });

            var itemsCollection = new System.Collections.ObjectModel.ObservableCollection<SeriesLandingListItem>(items);

            // The current items are left untouched when the control reports this collection as its
            // source.
            if (m_seriesLandingControl.IsSameSource(itemsCollection))
                return;

            // Old items are cleared and size resources refreshed before the new source is set.
            m_seriesLandingControl.ClearItems();
            m_seriesLandingControl.UpdateSizeResources(false);

            m_seriesLandingControl.SetSource(itemsCollection, null);
        }
        #endregion

        #region public methods
        public SeriesLandingControl CreateLandingControl()
        {
            m_seriesLandingControl = new SeriesLandingControl();
            m_seriesLandingControl.ItemClick += M_seriesLandingControl_ItemClick;
            // Items are laid out in four columns.
            m_seriesLandingControl.SetColumnCount(4);
            return m_seriesLandingControl;
        }
        #endregion

        #region event handlers
        private void M_seriesLandingControl_ItemClick(object item)
        {
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_landingHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_groupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.SuspendLayout();
            // 
            // m_landingHost
            // 
            this.m_landingHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_landingHost.Location = new System.Drawing.Point(0, 33);
            this.m_landingHost.Name = "m_landingHost";
            this.m_landingHost.Size = new System.Drawing.Size(492, 454);
            this.m_landingHost.TabIndex = 0;
            this.m_landingHost.Text = "elementHost1";
            this.m_landingHost.Child = null;
            // 
            // m_groupBox
            // 
            this.m_groupBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_groupBox.BoldHeader = true;
            this.m_groupBox.BottomBorderImage = null;
            this.m_groupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBox.Checked = false;
            this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBox.DrawLeftLine = true;
            this.m_groupBox.Location = new System.Drawing.Point(0, 0);
            this.m_groupBox.Name = "m_groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(492, 33);
            this.m_groupBox.TabIndex = 1;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = "Items in the project";
            this.m_groupBox.TextLocationX = 16;
            this.m_groupBox.TextLocationY = 10;
            this.m_groupBox.TopBorderImage = null;
            this.m_groupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBox.VisibleCheckbox = false;
            // 
            // IDMAttachmentDebugControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_landingHost);
            this.Controls.Add(this.m_groupBox);
            this.Name = "IDMAttachmentDebugControl";
            this.Size = new System.Drawing.Size(492, 487);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost m_landingHost;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBox;
    }
}
