/*
 * Lists a database's geometries in a tree list that can be searched, shows their preview
 * thumbnails, and can show an optional dependent-objects panel. SetDatabase loads the database,
 * rebuilds the columns, resets the thumbnail cache and fills the tree through PopulateTree, which
 * filters by the quick-search text. Thumbnails load lazily: the column's ImageGetter calls
 * GetThumbnailIndex, which adds each preview to imageListThumbnails and caches its index by
 * geometry ID. Choosing a row raises GeometrySelected and, while the dependent-objects button is
 * checked, passes the geometry to the right panel. InitializeControl, normally run from OnLoad,
 * creates that panel and the image lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using BrightIdeasSoftware;
using System.Globalization;
using Priteza.Datamodel.Drametro;
using Priteza.Framework.Util;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    public partial class GeometryListView : UserControl
    {
        /// <summary>
        /// Large-icon image list, 150 by 150 scaled for DPI. After ResetThumbnails its first four
        /// slots (0 to 3) hold placeholders, so the first loaded preview lands at index 4.
        /// </summary>
        private ImageList imageListThumbnails = new ImageList { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(150, 150)), ColorDepth = ColorDepth.Depth32Bit };
        /// <summary>
        /// Dictonary to search wheter an image exist in list ID->ImageListIndex
        /// </summary>
        private Dictionary<uint, int> m_imageListIndex = new Dictionary<uint, int>();

        /// <summary>
        /// Public delegate field. Subscribers receive this control and the selected Geometrie,
        /// raised only when a row with a node is selected.
        /// </summary>
        public EventHandler<Geometrie> GeometrySelected;

        /// <summary>
        /// Only set here, so InitializeControl creates the dependent-objects control. If it were
        /// false, m_dependentObjectsControl would stay null, which the null-conditional call in the
        /// selection handler tolerates.
        /// </summary>
        private bool SupportDependendObjects { get; set; } = true;
        DrametroDependentObjectsListControl m_dependentObjectsControl;
         /// <summary>
         /// Makes InitializeControl run its setup once, even though both OnLoad and outside callers
         /// can invoke it.
         /// </summary>
         bool IsInitialized;
        public GeometryListView()
        {
            InitializeComponent();
            // Every text change re-filters the tree unless DissableQuickSearch is set.
            m_textBoxQuickSearch.TextChanged += m_textBox_Geometry_TextChanged;
        }
        /// <summary>
        /// True only inside ClearSearch, so clearing the box programmatically does not trigger a
        /// search.
        /// </summary>
        public bool DissableQuickSearch { get; private set; }

        /// <summary>
        /// Null after SetDatabase receives something that is not a DrametroDatabase;
        /// SearchGeoemtries then does nothing.
        /// </summary>
        DrametroDatabase CurrDatabase
        {
            get;
            set;
        }

        private void InitializeImageListTreeListView()
        {
            
            // Small icons are scaled to 28 by 28 for DPI. The two node icons take indices 0 and 1
            // in load order.
            var imageList = new ImageList { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(28, 28)), ColorDepth = ColorDepth.Depth32Bit };

            // A failed image lookup is swallowed, so the list may hold fewer than two icons but
            // the tree still gets its image lists.
            try
            {
                imageList.Images.Add(SkinManager.GetImageById("LanlaNo\\plsNode.png"));
                imageList.Images.Add(SkinManager.GetImageById("LanlaNo\\wgsNode.png"));
              
            }
            catch
            {
                // ignored
            }
            m_treeListView.SmallImageList = imageList;
            m_treeListView.LargeImageList = imageListThumbnails;
        }


        internal void ResetThumbnails(List<Geometrie> list)
        {
            // The images and the ID-to-index map must be cleared together; otherwise cached
            // indices would point at the wrong images.
            imageListThumbnails.Images.Clear();
            m_imageListIndex.Clear();

            #region Bilder für den Menüpunkt Viewing
            // Laden der "NothingFound.png" Grafik, die beim
            // der Generierung der Vorschaubilder als Bilder der
            // Geometrien verwendet wird. Es werden 4 Bilder geladen.
            imageListThumbnails.Images.Add((SkinManager.GetImageById(@"\ImageListView\NothingFound.png")));
            imageListThumbnails.Images.Add((SkinManager.GetImageById(@"\ImageListView\NothingFound.png")));
            imageListThumbnails.Images.Add((SkinManager.GetImageById(@"\ImageListView\NothingFound.png")));
            imageListThumbnails.Images.Add((SkinManager.GetImageById(@"\ImageListView\NothingFound.png")));
            #endregion
        }

        /// <summary>
        /// Returns the cached index when the geometry ID is known. Otherwise it loads the preview,
        /// appends it, and stores its position as Count - 1. Example: with only the four
        /// placeholders present, the first preview is stored at 4.
        /// </summary>
        internal int GetThumbnailIndex(Geometrie drametroGeometry )
        {
            if (m_imageListIndex.ContainsKey(drametroGeometry.GeometryID))
                return m_imageListIndex[drametroGeometry.GeometryID];
            try
            {


                var image = PreviewBuilder.LoadGeometryPreview(drametroGeometry, CurrDatabase.DrametroDb);
                if (image != null)
                {
                    imageListThumbnails.Images.Add(image);
                    m_imageListIndex.Add(drametroGeometry.GeometryID, imageListThumbnails.Images.Count - 1);
                    return m_imageListIndex[drametroGeometry.GeometryID];
                }
            }
            catch (Exception)
            {

                // ignored
            }

            // A null image or any exception is not cached, so the preview is tried again on the
            // next call and index 0 (a placeholder) is shown meanwhile.
            return 0; //Not Founded
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Skipped in the designer. Exceptions from setup are swallowed so loading the
                // control does not fail.
                if (DesignMode == false)
                    InitializeControl();
            }
            catch { }
           
           
        }

        public void InitializeControl()
        {
            if (IsInitialized)
                return;
            InitializeImageListTreeListView();
          
            InitializeIcons();
            // The panel hosts the dependent-objects list filled by
            // m_treeListView_SelectedIndexChanged, and stays hidden until the toggle button is
            // checked.
            if (SupportDependendObjects)
            {
                m_dependentObjectsControl = new DrametroDependentObjectsListControl();
                m_panelRight.Controls.Add(m_dependentObjectsControl);
                m_dependentObjectsControl.Dock = DockStyle.Fill;
            }

            IsInitialized = true;
        }

        private void InitializeIcons()
        {
            m_buttonCerateGeometry.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            m_buttonDelete.Icon = SkinManager.GetIconById("Main\\Delete.ico", 32);
            m_buttonEdit.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
            m_ButtonDependedObjects.Icon = SkinManager.GetIconById("RoomEditor\\Objects_Library.ico", 24);
        }

        /// <summary>
        /// Setze die Spalten im Objekt ListViewObjects
        /// </summary>
        private void treeListViewGeometry()
        {
            // This function is optional if all of the objects in the tree
            // give definite answers as to whether they can be expanded or not
            m_treeListView.CanExpandGetter = delegate (object x)
            {
                return ((x as GeometryNode).Children.Count > 0);
            };

            // This tells the tree how to find the children given a branch.
            // In this case it is trivial since our objects already know their children,
            // but often this is a database lookup, for example.
            m_treeListView.ChildrenGetter = delegate (object x)
            {
                return (x as GeometryNode).Children;
            };

            // Each getter casts the row object to GeometryNode and yields null for anything else.
            var name = new OLVColumn("Description", "Description")
            {
                AspectGetter = delegate (object x) { return (x as GeometryNode)?.Description; },
                Width = DpiCompensateHelper.CompensateDpi(370),
                CellPadding = new Rectangle(5, 5, 5, 5)
            };

            var id = new OLVColumn("GeometryID", "Id")
            {
                AspectGetter = delegate (object x) { return (x as GeometryNode)?.GeometryId; },
                Width = DpiCompensateHelper.CompensateDpi(86)
            };


            // In Details view, rows with a geometry get their lazily loaded thumbnail index. In
            // other views they get 1 and rows without one get 0. Details rows without a geometry
            // fall through to the final 0.
            name.ImageGetter = delegate (object x)
            {
                var o = x as GeometryNode;
                switch (m_treeListView.View)
                {
                    case System.Windows.Forms.View.Details:

                        if (o?.Geometrie != null)
                            return GetThumbnailIndex(o.Geometrie);
                        break;
                    default:
                        if (o?.Geometrie != null)
                            return 1;

                        return 0;
                }
                return 0;
            };
            var geometryType = new OLVColumn("GeometryType", "GeometryType")
            {
                AspectGetter = delegate (object x) { return (x as GeometryNode)?.GeometryTypeName; },
                Width = DpiCompensateHelper.CompensateDpi(100)
            };

            var FileName = new OLVColumn("WrmFileName", "WrmFileName")
            {
                Width = DpiCompensateHelper.CompensateDpi(160),
                AspectGetter = delegate (object x) { return (x as GeometryNode)?.FileName; }
            };
            var Variation = new OLVColumn("Variation_ID", "Variation_ID")
            {
                Width = DpiCompensateHelper.CompensateDpi(100),
                AspectGetter = delegate (object x) { return (x as GeometryNode)?.VariationId; }
            };
            // Columns are cleared first because SetDatabase rebuilds them for every database;
            // otherwise they would be duplicated.
            this.m_treeListView.Columns.Clear();
            this.m_treeListView.Columns.Add(name);
            this.m_treeListView.Columns.Add(id);
            this.m_treeListView.Columns.Add(geometryType);
            this.m_treeListView.Columns.Add(FileName);
            this.m_treeListView.Columns.Add(Variation);
        }

        public void SetDatabase(ISanitaryDatabase db)
        {
            // Runs before the new database is read so PopulateTree sees an empty filter. With the
            // guard flag set, clearing does not search the previous database.
            ClearSearch();
            var drametroDb = db as DrametroDatabase;
            CurrDatabase = drametroDb;
            if (drametroDb == null)
            {
                // On a non-matching database the tree is emptied and the columns and thumbnails
                // are left as they were.
                this.m_treeListView.Clear();
                return;
            }

            // Order matters: the database must be loaded before MapGeometry is read, and columns
            // must exist before roots are assigned.
            CurrDatabase.DrametroDb.LoadDatabase();
            treeListViewGeometry();
            var all = CurrDatabase.DrametroDb.MapGeometry.Values.ToList();
            ResetThumbnails(all);
            PopulateTree(all);

        }

        private void SearchGeoemtries()
        {
            if (CurrDatabase == null)
                return;
            var all = CurrDatabase.DrametroDb.MapGeometry.Values.ToList();

            PopulateTree(all);
        }

        public void PopulateTree(List<Geometrie> all)
        {

            var InputList = new List<GeometryNode>();
            // The filter is trimmed and lowercased. A geometry is kept if its file name or
            // description contains it case-insensitively, or if its GeometryID or Variation_ID
            // digits contain it. Example: "12" keeps ID 112. An empty filter keeps everything.
            var search = m_textBoxQuickSearch.Text.ToLower(CultureInfo.InvariantCulture).Trim();
            foreach (var g in all)
            {
                if (!string.IsNullOrEmpty(search))
                    if (g.WrmFileName.ToLower().Contains(search) == false)
                    {
                        if (g.GeometryID.ToString().Contains(search) == false &&
                            g.Description.ToLower().Contains(search) == false && g.Variation_ID.ToString().Contains(search) == false)

                            continue;
                    }

                var wrma = new GeometryNode(g);

                InputList.Add(wrma);
            }
            // Assigning Roots replaces the whole tree with the filtered nodes.
            this.m_treeListView.Roots = InputList;
        }

        void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            ApplyViewMode(m_treeListView, (ComboBox)sender);

            if (m_treeListView.UseTranslucentHotItem)
            {
                // Reassigns the current hot-item style to itself so its setter runs again after
                // the view change.
                m_treeListView.HotItemStyle = m_treeListView.HotItemStyle;
            }
            m_treeListView.UseTranslucentSelection = m_treeListView.UseTranslucentHotItem;
            m_treeListView.Invalidate();
        }

        /// <summary>
        /// Change the view of the listview to the selected view
        /// </summary>
        /// <param name="lv">the listview</param>
        /// <param name="comboView">the combo box containing the view names</param>
        public void ApplyViewMode(ObjectListView lv, ComboBox comboView)
        {
            if (comboView.SelectedIndex == 3)
            {
                if (lv.CheckBoxes == true)
                {
                    PritezaMessageBox.Show("Microsoft says that Tile view can't have checkboxes, so CheckBoxes have been turned off on this list.");
                    lv.CheckBoxes = false;
                }      
            }
            // Index 0 selects Details and 1 selects LargeIcon. Any other index leaves the view
            // unchanged.
            switch (comboView.SelectedIndex)
            {
                case 0:
                    lv.View = System.Windows.Forms.View.Details;
                    break;

                case 1:
                    lv.View = System.Windows.Forms.View.LargeIcon;
                    break;
            
            }

        }



        private void m_treeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var geometryThumbnail = m_treeListView.SelectedObject as GeometryNode;
            if (geometryThumbnail != null)
            {
                GeometrySelected?.Invoke(this, geometryThumbnail.Geometrie);
            }
            // The panel is refreshed even when nothing is selected, passing a null geometry. Focus
            // is then returned to the tree.
            if (m_ButtonDependedObjects.Checked)
            {
                m_dependentObjectsControl?.ShowGeometry(CurrDatabase.DrametroDb, geometryThumbnail?.Geometrie);
                m_treeListView.Focus();
            }
        }

        private void buttonCerateGeometry_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Previews are generated for every geometry in the database, whatever the search
                // filter shows. Images already cached in imageListThumbnails are not replaced by
                // this loop; the others are read when the list is drawn again.
                foreach (var geom in CurrDatabase.DrametroDb.MapGeometry )
                    PreviewBuilder.GenerateImage(geom.Value, CurrDatabase.DrametroDb);
                // Forces a redraw so ImageGetter asks again for thumbnails that are not yet
                // cached.
                m_treeListView.Invalidate();
            }


        }

        private void m_ButtonDependedObjects_Click(object sender, EventArgs e)
        {
            // The designer sets AutoCheck to false, so the checked state is toggled here. The
            // panel and splitter visibility follow it.
            m_ButtonDependedObjects.Checked = !m_ButtonDependedObjects.Checked;
            m_panelRight.Visible = m_ButtonDependedObjects.Checked;
            m_splitterRight.Visible = m_ButtonDependedObjects.Checked;
        }

        private void m_textBox_Geometry_TextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
                return;
            // Shows a wait cursor while the tree is rebuilt, then puts focus back in the search
            // box.
            using (new WaitCursor())
            {
                RefreshSearch();
                m_textBoxQuickSearch.Focus();
            }
        }

        private void RefreshSearch()
        {
            SearchGeoemtries();
        }

        private void ClearSearch()
        {
            // The finally block clears the guard flag even if setting the text throws, so later
            // typing still searches.
            try
            {
                DissableQuickSearch = true;
                m_textBoxQuickSearch.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }


        }
    }
}
