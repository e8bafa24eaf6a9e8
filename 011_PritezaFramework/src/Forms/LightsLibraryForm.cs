/*
 * Shows the ceiling lights from the lights database as a grid of thumbnails and reports the chosen
 * light through SelectedLightId. InitForm sets up a DPI-scaled 32-bit image list and fills it
 * through LoadLights. When the form becomes visible, the item whose ObjectID matches
 * SelectedLightId is selected again. FormResult writes the ObjectID of the selected item back to
 * SelectedLightId.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System.Linq;
using System.Collections.Generic;

namespace Priteza.Framework.Forms
{
    public class LightsLibraryForm : StandardDialog
    {
        private System.ComponentModel.IContainer components;

        private ListViewEx m_listViewLights;

        /// <summary>
        /// Works both ways: a caller sets it to preselect a light, and FormResult overwrites it
        /// when an item is selected. An empty value selects nothing.
        /// </summary>
        public string SelectedLightId { get; set; } = string.Empty;

        public LightsLibraryForm()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();
            m_listViewLights.BackColor = ColorSchema.ListViewBackColor;
            m_listViewLights.View = System.Windows.Forms.View.LargeIcon;
            m_listViewLights.LargeImageList = new System.Windows.Forms.ImageList();
            // The base 70 by 70 thumbnail size goes through DpiCompensateHelper before it is
            // applied to the large image list.
            m_listViewLights.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(70, 70)));
            m_listViewLights.LargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            m_listViewLights.SmallImageList = new System.Windows.Forms.ImageList();
            m_listViewLights.BringToFront();

            LoadLights();
        }

        /// <summary>
        /// Uses the series whose SeriesID is "1" when the database has one, and otherwise every
        /// object in the database. In both cases the result is sorted by Name.
        /// </summary>
        public static List<ISanitary> GetCeilingLights()
        {
            var db = SanitaryDatabaseManager.Instance.GetDatabase(LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID);
            var ceilingLightsSeries = GetSeries(db.GetSeries(true));

            return (ceilingLightsSeries == null
                    ? SanitaryDatabaseManager.Instance.GetSanitaryObjects(db)
                    : SanitaryDatabaseManager.Instance.GetSanitaryObjects(ceilingLightsSeries))
                .OrderBy(s => s.Name).ToList();
        }

        /// <summary>
        /// Returns the first series with SeriesID "1", or null when the list is null or has no such
        /// series.
        /// </summary>
        private static ISanitarySeries GetSeries(List<ISanitarySeries> series)
        {
            if (series == null)
            {
                return null;
            }

            foreach (var s in series)
            {
                if (s.SeriesID == "1")
                {
                    return s;
                }
            }

            return null;
        }

        private void LoadLights()
        {
            // BeginUpdate and EndUpdate group the clear and all the adds into one redraw.
            m_listViewLights.BeginUpdate();
            m_listViewLights.Clear();

            var ceilingLights = GetCeilingLights();
            for (var i = 0; i < ceilingLights.Count; i++)
            {
                var light = ceilingLights[i];
                var item = new ImageListViewItem(SanitaryDescriptionHelper.CreateDescription(light), light.ThumbnailFileName) { Tag = light };

                if (light.ObjectID == SelectedLightId)
                {
                    item.Selected = true;
                }

                m_listViewLights.Items.Add(item);
                m_listViewLights.LargeImageList.Images.Add(item.GetImage());

                // The image was appended in this same iteration, so index i points to this light's
                // thumbnail.
                item.ImageIndex = i;
            }

            m_listViewLights.EndUpdate();
            m_listViewLights.Refresh();
        }

        /// <summary>
        /// Clears any selection first, then selects only the first item whose ObjectID matches.
        /// </summary>
        private void SelectLightByObjectId()
        {
            m_listViewLights.SelectedItems.Clear();
            if (string.IsNullOrEmpty(SelectedLightId))
            {
                return;
            }

            foreach (ImageListViewItem item in m_listViewLights.Items)
            {
                if (((ISanitary)item.Tag).ObjectID == SelectedLightId)
                {
                    item.Selected = true;
                    return;
                }
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                // Runs on each show, so a SelectedLightId set after InitForm still takes effect.
                SelectLightByObjectId();
            }
        }

        /// <summary>
        /// A double-click goes through the same path as the OK button.
        /// </summary>
        private void OnListViewDoubleClick(object sender, System.EventArgs e)
        {
            OnOkClick(this, e);
        }

        protected override void FormResult()
        {
            base.FormResult();
            // If nothing is selected, SelectedLightId keeps its previous value.
            var item = m_listViewLights.SelectedItems.Count > 0 ? m_listViewLights.SelectedItems[0] : null;
            if (item == null)
            {
                return;
            }

            SelectedLightId = ((ISanitary)item.Tag).ObjectID;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_listViewLights = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.SuspendLayout();
            // 
            // m_listViewLights
            // 
            this.m_listViewLights.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewLights.AllowColumnReorder = false;
            this.m_listViewLights.AllowDrop = false;
            this.m_listViewLights.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewLights.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewLights.FullRowSelect = true;
            this.m_listViewLights.HideSelectionAdvanced = true;
            this.m_listViewLights.LabelEdit = false;
            this.m_listViewLights.Location = new System.Drawing.Point(0, 0);
            this.m_listViewLights.MultiSelect = false;
            this.m_listViewLights.NAImg = null;
            this.m_listViewLights.Name = "m_listViewLights";
            this.m_listViewLights.Size = new System.Drawing.Size(800, 590);
            this.m_listViewLights.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_listViewLights.TabIndex = 0;
            this.m_listViewLights.DoubleClick += new System.EventHandler(this.OnListViewDoubleClick);
            // 
            // LightsLibraryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.m_listViewLights);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(350, 400);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "LightsLibraryForm";
            this.Text = "Lights Library";
            this.ResumeLayout(false);
        }
    }
}
