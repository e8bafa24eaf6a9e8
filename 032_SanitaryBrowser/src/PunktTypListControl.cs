/*
 * Shows the point types of a database as root rows in a tree-list view and filters them as the
 * user types in the quick-search box. SetDatabase clears the search, loads the database, rebuilds
 * the columns and passes every entry of MapPunktTyps to PopulateTree. Each text change then runs
 * TextBoxQuickSearchTextChanged, DoQuickSearch and RebuildPunktTypList, which read the map again
 * from CurrDatabase. EnsureInitialized has to run before the images, icons and the
 * dependent-objects panel exist. OnLoad calls it outside design mode.
 */
using System;
using BrightIdeasSoftware;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using View = System.Windows.Forms.View;

namespace SanitaryBrowser
{
    public partial class PunktTypListControl : UserControl
    {
        /// <summary>
        /// While this is true, EnsureInitialized creates the dependent-objects list and docks it
        /// into the right panel.
        /// </summary>
        private readonly bool SupportDependendObjects = true;
        private DrametroDependentObjectsListControl _dependentObjectsList;
        /// <summary>
        /// Set at the end of EnsureInitialized so that later calls return at once and add no second
        /// dependent-objects list to the panel.
        /// </summary>
        private bool _controlLoaded;


        public PunktTypListControl()
        {
            InitializeComponent();
            // Every edit of the search text rebuilds the tree unless DissableQuickSearch is set.
            m_textBoxQuickSearch.TextChanged += TextBoxQuickSearchTextChanged;
        }

        /// <summary>
        /// Stays null until SetDatabase receives a DrametroDatabase. RebuildPunktTypList checks for
        /// this, but ShowDependentObjectsOfSelection dereferences it directly.
        /// </summary>
        private DrametroDatabase CurrDatabase { get; set; }

        /// <summary>
        /// Diese flag kennzeichnet, ob während des Tippens eine Suche angestartet wird, oder ob
        /// ich die Suche unterdrücken möchte!
        /// Flag is hart gesetzt worden, weil es keinen Vererbungsmodi, von Property in .Net gibt
        /// </summary>
        public bool DissableQuickSearch { get; private set; }

        private void InitImageList()
        {
            var imageList = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(28, 28)),
                ColorDepth = ColorDepth.Depth32Bit,
            };
            // Image loading failures are swallowed. The list is still assigned, and it may then
            // hold fewer than the two images that ImageGetter indexes.
            try
            {
                imageList.Images.Add(SkinManager.GetImageById("LanlaNo\\plsNode.png"));
                imageList.Images.Add(SkinManager.GetImageById("LanlaNo\\wgsNode.png"));
            }
            catch
            { }

            // One list serves both views, so an index from ImageGetter points to the same image in
            // Details and LargeIcon mode.
            m_treeListView.SmallImageList = imageList;
            m_treeListView.LargeImageList = imageList;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Initialization errors are swallowed so that loading the control does not fail. In
            // the designer, initialization is skipped completely.
            try
            {
                if (!DesignMode)
                    EnsureInitialized();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This is public so a host can initialize the control before OnLoad. Repeated calls do
        /// nothing once _controlLoaded is set.
        /// </summary>
        public void EnsureInitialized()
        {
            if (_controlLoaded)
                return;

            InitImageList();
            InitIcons();

            if (SupportDependendObjects)
            {
                _dependentObjectsList = new DrametroDependentObjectsListControl();
                // The right panel starts hidden. ButtonDependedObjectsClick makes it and the
                // splitter visible.
                m_panelRight.Controls.Add(_dependentObjectsList);
                _dependentObjectsList.Dock = DockStyle.Fill;
            }

            _controlLoaded = true;
        }

        private void InitIcons()
        {
            m_buttonCerateGeometry.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            m_buttonDelete.Icon = SkinManager.GetIconById("Main\\Delete.ico", 32);
            m_buttonEdit.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
            m_ButtonDependedObjects.Icon = SkinManager.GetIconById("RoomEditor\\Objects_Library.ico", 24);
        }

        /// <summary>
        /// Initialisierung für die TreeView
        /// </summary>
        private void SetTreeViewColumns()
        {
            // Both delegates cast with "as" and dereference the result, so every model object in
            // the tree must be a PointTypeNode.
            m_treeListView.CanExpandGetter = delegate (object x) { return (x as PointTypeNode).Children.Count > 0; };
            m_treeListView.ChildrenGetter = delegate (object x) { return (x as PointTypeNode).Children; };

            // The two constructor arguments are the title and the aspect name. The AspectGetter
            // below supplies the cell value instead of a lookup by name.
            var columnInfoText = new OLVColumn("INFOTEXT", "INFOTEXT");
            columnInfoText.AspectGetter = x => (x as PointTypeNode)?.InfoText;
            columnInfoText.Width = DpiCompensateHelper.CompensateDpi(300);
            columnInfoText.CellPadding = new Rectangle(5, 5, 5, 5);

            var columnTypeId = new OLVColumn("PunktTypID", "PunktTypID");
            columnTypeId.AspectGetter = x => (x as PointTypeNode)?.TypeIdText;
            columnTypeId.Width = DpiCompensateHelper.CompensateDpi(86);

            columnInfoText.ImageGetter = delegate (object x)
            {
                var geometryNode = x as GeometryNode;
                if (m_treeListView.View == View.LargeIcon)
                    return (geometryNode?.Geometrie != null) ? 0 : 0;
                else
                {
                    // In Details view, a GeometryNode with a Geometrie gets index 1 and every
                    // other row gets index 0. The indices follow the order in which InitImageList
                    // adds the images.
                    if (geometryNode?.Geometrie != null)
                        return 1;
                    else
                        return 0;
                }
            };
            var columnType = new OLVColumn("Type", "PunktType");
            columnType.AspectGetter = x => (x as PointTypeNode)?.Kind;
            columnType.Width = DpiCompensateHelper.CompensateDpi(130);

            var columnLink = new OLVColumn("Verknuepfung", "Verknuepfung");
            columnLink.AspectGetter = x => (x as PointTypeNode)?.LinkDescription;
            columnLink.Width = DpiCompensateHelper.CompensateDpi(130);

            var columnExchangeGroup = new OLVColumn("Wechselgruppe", "Wechselgruppe");
            columnExchangeGroup.Width = DpiCompensateHelper.CompensateDpi(160);
            columnExchangeGroup.AspectGetter = x => (x as PointTypeNode)?.ExchangeGroupDescription;

            var columnVarSelection = new OLVColumn("VarAuswahl", "VarAuswahl");
            columnVarSelection.Width = DpiCompensateHelper.CompensateDpi(130);
            columnVarSelection.AspectGetter = x => (x as PointTypeNode)?.VariantSelection;

            // Clearing first stops repeated SetDatabase calls from appending duplicate columns.
            m_treeListView.Columns.Clear();
            m_treeListView.Columns.Add(columnInfoText);
            m_treeListView.Columns.Add(columnTypeId);
            m_treeListView.Columns.Add(columnType);
            m_treeListView.Columns.Add(columnLink);
            m_treeListView.Columns.Add(columnExchangeGroup);
            m_treeListView.Columns.Add(columnVarSelection);
        }

        public void SetDatabase(ISanitaryDatabase database)
        {
            // The old search text is removed before the new data loads so that the new tree is not
            // filtered by it. ClearSearch suppresses the rebuild that the text change would
            // otherwise start against the previous database.
            ClearSearch();
            var drametroDatabase = database as DrametroDatabase;
            CurrDatabase = drametroDatabase;
            // A null or non-DrametroDatabase input empties the tree and leaves CurrDatabase null.
            if (drametroDatabase == null)
            {
                m_treeListView.Clear();
                return;
            }

            // The database is reloaded on each call, even if the same database is set again.
            CurrDatabase.DrametroDb.LoadDatabase();
            SetTreeViewColumns();
            List<PunktTyp> plsList = new List<PunktTyp>();
            // Roots appear in the order in which the map enumerates its values.
            foreach (var pair in drametroDatabase.DrametroDb.MapPunktTyps)
            {
                plsList.Add(pair.Value);
            }

            PopulateTree(plsList);

        }

        /// <summary>
        /// Does nothing while no database has been set by SetDatabase.
        /// </summary>
        private void RebuildPunktTypList()
        {
            if (CurrDatabase == null)
                return;
            var list = new List<PunktTyp>();
            foreach (var pair in CurrDatabase.DrametroDb.MapPunktTyps)
            {
                list.Add(pair.Value);
            }

            PopulateTree(list);
        }

        /// <summary>
        /// A point type is kept when the search string is empty or when VarAuswahl, INFOTEXT or the
        /// decimal TypId contains the lower-cased, trimmed search text. For example, a search for "
        /// 12 " becomes "12", and it keeps TypId 3125 because "3125" contains "12". The field
        /// values are lower-cased with the current culture, while the search text uses the
        /// invariant culture.
        /// </summary>
        public void PopulateTree(List<PunktTyp> plsObjList)
        {
            var nodes = new List<PointTypeNode>();
            var searchString =
                m_textBoxQuickSearch.Text.ToLower(CultureInfo.InvariantCulture).Trim();
            foreach (var plsObj in plsObjList)
            {
                if (!string.IsNullOrEmpty(searchString) &&
                    !plsObj.VarAuswahl.ToLower().Contains(searchString) &&
                    !plsObj.INFOTEXT.ToLower().Contains(searchString) &&
                    !plsObj.TypId.ToString().Contains(searchString))
                    continue;
                PointTypeNode tree = new PointTypeNode(plsObj);
                nodes.Add(tree);
            }

            // Assigning Roots replaces the whole tree, so earlier rows and their expansion state
            // are not kept.
            m_treeListView.Roots = nodes;
        }

        private void ShowDependentObjectsOfSelection(object sender, System.EventArgs e)
        {
            var selectedNode = m_treeListView.SelectedObject as PointTypeNode;
            // Nothing is shown while the dependent-objects button is unchecked. When no row is
            // selected, ShowPoint receives null as the point type.
            if (m_ButtonDependedObjects.Checked)
            {
                _dependentObjectsList?.ShowPoint(CurrDatabase.DrametroDb, selectedNode?.PunktTyp);
                m_treeListView.Focus();
            }
        }

        private void ButtonDependedObjectsClick(object sender, System.EventArgs e)
        {
            // The button acts as a toggle, and the panel and splitter visibility always follow its
            // checked state.
            m_ButtonDependedObjects.Checked = !m_ButtonDependedObjects.Checked;
            m_panelRight.Visible = m_ButtonDependedObjects.Checked;
            m_splitterRight.Visible = m_ButtonDependedObjects.Checked;
        }

        private void TextBoxQuickSearchTextChanged(object value, System.EventArgs e)
        {
            if (DissableQuickSearch) return;
            // After the rebuild, focus goes back to the search box so typing can continue.
            using (new WaitCursor())
            {
                DoQuickSearch();
                m_textBoxQuickSearch.Focus();
            }
        }

        private void DoQuickSearch()
        {
            RebuildPunktTypList();
        }

        /// <summary>
        /// The flag stops the TextChanged handler from rebuilding while the text is cleared. The
        /// finally block resets the flag even if setting the text throws.
        /// </summary>
        private void ClearSearch()
        {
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
