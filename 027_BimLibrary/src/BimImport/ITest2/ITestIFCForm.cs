/*
 * A test window that imports the walls of an IFC file and shows the results of several wall
 * analyses in a 2D view, with a 3D model beside it. Import runs each analysis step once on an
 * IfcTest2 importer and keeps the results in the cached properties. Each bottom button clears the
 * staged 2D state (GeneralPath, GeneralPath2, WallNames, WallPoints), stages one cached result and
 * calls Redraw, which pushes that state into the 2D view. Models whose schema is not Ifc2X3 are
 * rejected, and a model with several spaces only fills the space list; picking a space there draws
 * that space's outline instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using __Framework.Licensing;
using BimImport.Import;
using BimImport.Import._2D;
using BimImport.Import._3D;
using BimLibrary.Import;
using Priteza.BinProject;
using DralaVan;
using Priteza.DataModel;
using Priteza.DataModel.Architect;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Layers;
using Priteza.Framework.PIList;
using Priteza.Framework.UI;
using Priteza.Geom.IntersectionLib;
using Priteza.Geom2D;
using Priteza.Geom2D.IntersectionLib;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Algo;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D.Operations;
using Priteza.Geom3D.Operations.Operator;
using Priteza.Geom3D.Utils;
using Priteza.Geom3D.Utils.Triangulations;
using Priteza.Geom3D.Utils.Triangulations.Rhino;
using Priteza.GeomData.Win.Importers;
using Priteza.OGLHelper;


namespace BimImport.ITest2
{
    public partial class ITestIFCForm : Form
    {
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent. Redraw writes straight into
        /// its public fields.
        /// </summary>
        private IfcObjectView m_IfcObject2DView;
        private IContainer components;
        private Panel m_panelBottom;
        private Panel m_panelMain;
        private Panel m_panelLeft;
        private Panel m_panel3D;
        private Panel m_panel2D;
        private Button m_buttonIfcWall2D;
        private Button button2;
        private Button button1;
        private Button button3;
        private Button button4;
        private ListView m_advancedListView;
        private Button button5;
        private Splitter splitter1;

        public ITestIFCForm()
        {
            InitializeComponent();
            m_IfcObject2DView = new IfcObjectView { Dock = DockStyle.Fill };
            m_panel2D.Controls.Add(m_IfcObject2DView);
            // Brought to the top of the z-order so it covers anything else docked in m_panel2D.
            m_IfcObject2DView.BringToFront();

            // These three columns match the three sub-items that both list fillers supply: name,
            // long name and floor.
            m_advancedListView.Columns.Add(FrameworkStrings.NAME, 150);
            m_advancedListView.Columns.Add("LONG_NAME", 150);
            m_advancedListView.Columns.Add(FrameworkStrings.FLOOR, 150);

        }

        /// <summary>
        /// The 3D viewer may already exist if SetObject3d ran before the form was shown. Whatever
        /// 2D state is staged at that point is drawn and fitted.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitViewer3DIfNeed();

            Redraw2D();
            m_IfcObject2DView.FitToAll();
            m_IfcObject2DView.HardInvalidate();
        }

        /// <summary>
        /// Lazy creation guarded by the null check. The viewer is created and added to m_panel3D
        /// once, whichever of OnLoad or SetObject3d reaches it first.
        /// </summary>
        private void InitViewer3DIfNeed()
        {
            if (m_object3DViewer != null)
            {
                return;
            }

            m_object3DViewer = new Object3DViewer(Camera.CameraType.Default) { Dock = DockStyle.Fill };
            m_panel3D.Controls.Add(m_object3DViewer);
            m_object3DViewer.BackColor = Priteza.Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
            m_object3DViewer.SetMinMaxOrthoSize(900);
            m_object3DViewer.Dock = DockStyle.Fill;
            m_object3DViewer.SetShadingCount(Geom3D.POLYHEADRON);
            m_object3DViewer.Name = "m_object3DViewer";
            m_object3DViewer.BringToFront();
        }

        public GeneralPath GeneralPath { get; set; }
        public GeneralPath GeneralPath2 { get; set; }
        /// <summary>
        /// New instances are assigned instead of calling Clear. Redraw hands WallNames to the view
        /// by reference, so clearing in place would also empty the dictionary the view is drawing
        /// from.
        /// </summary>
        private void Clear2DData()
        {
            GeneralPath = null;
            GeneralPath2 = null;
            WallNames = new Dictionary<string, Point2D>();
            WallPoints = new List<Tuple<Point2D, double>>();
        }

        public Dictionary<string, Point2D> WallNames = new Dictionary<string, Point2D>();
        public List<Tuple<Point2D, double>> WallPoints = new List<Tuple<Point2D, double>>();

        /// <summary>
        /// Draws in this order: the view is cleared, then the main path, wall names, second path
        /// and wall points are loaded. WallNames is shared by reference and is not copied.
        /// </summary>
        public void Redraw()
        {
            m_IfcObject2DView.ClearData();
           
            if (GeneralPath != null)
            {
                m_IfcObject2DView.LoadGeneralPathsToPreview(new[] {GeneralPath});
            }

            m_IfcObject2DView.m_wallNames = WallNames;

            if (GeneralPath2 != null)
            {
                m_IfcObject2DView.m_generalPathes2.AddRange(new[] {GeneralPath2});
            }

            m_IfcObject2DView.m_wallPoints.AddRange(WallPoints);

            m_IfcObject2DView.HardInvalidate();
        }

        public void Redraw2D()
        {
            Redraw();
        }
        /// <summary>
        /// Callers pass null first and then the object, which reloads the viewer. The centre and
        /// rotation are reset to fixed values on every call.
        /// </summary>
        public void SetObject3d(Object3D object3D)
        {
            InitViewer3DIfNeed();

            m_object3DViewer?.LoadObjects(object3D);
            m_object3DViewer.ResetCenterAndRotationTo(new Point3D(-0.3926991, -0.3926991, 650));
        }

        /// <summary>
        /// Rows are sorted by the floor string (Value[2]) with ordinal-style string comparison, so
        /// "10" sorts before "9". Every value array needs at least three entries. The dictionary
        /// key goes into Tag.
        /// </summary>
        private void Fill_Spaces_ListView(Dictionary<string, string[]> spaces)
        {
            m_advancedListView.Items.Clear();

            m_advancedListView.BeginUpdate();

            spaces = spaces.OrderBy(x => x.Value[2]).ToDictionary(x => x.Key, x => x.Value);
            foreach (var kvp in spaces)
            {
                ListViewItem item =
                    new ListViewItem(new[] { kvp.Value[0]/*name*/, kvp.Value[1]/*long name*/, kvp.Value[2] /*floor*/ });
                item.Tag = kvp.Key;

                m_advancedListView.Items.Add(item);
            }

            m_advancedListView.EndUpdate();

            var firstItem = m_advancedListView.Items.Count > 0 ? m_advancedListView.Items[0] : null;

            if (firstItem != null)
            {
                // Setting FocusedItem does not select the row, so no space is loaded until the
                // user picks one.
                m_advancedListView.FocusedItem = firstItem;
            }
        }

        /// <summary>
        /// Tag holds the IIfcSpace itself; the selection handler reads it back with an "as" cast.
        /// The floor cell is null when the space has no elevation.
        /// </summary>
        private void Fill_Spaces_ListView2(List<Xbim.Ifc2x3.Interfaces.IIfcSpace> spaces)
        {
            m_advancedListView.Items.Clear();

            m_advancedListView.BeginUpdate();

            foreach (var ifcSpace in spaces)
            {
                ListViewItem item =
                    new ListViewItem(new[] { ifcSpace.Name.ToString()/*name*/, ifcSpace.LongName.ToString()/*long name*/, ifcSpace.ElevationWithFlooring?.Value?.ToString() /*floor*/ });

                item.Tag = ifcSpace;
                m_advancedListView.Items.Add(item);
            }

            m_advancedListView.EndUpdate();

            var firstItem = m_advancedListView.Items.Count > 0 ? m_advancedListView.Items[0] : null;

            if (firstItem != null)
            {
                m_advancedListView.FocusedItem = firstItem;
            }
        }

        /// <summary>
        /// Filled by Import and read by the buttons. If Import returns early, these stay default,
        /// with null fields, so the buttons draw little or nothing.
        /// </summary>
        GeneralPath OriginWallsPath { get; set; }
        (GeneralPath CenterLine, GeneralPath CenterLine2, Dictionary<string, Point2D> Names) CenterLineOfWallInfo { get; set; }
        (GeneralPath Shape, Dictionary<string, Point2D> WallNames, List<Tuple<Point2D, double>> Points) WallsConnectionPointsInfo { get; set; }
        (GeneralPath Shape, Dictionary<string, Point2D> WallNames) StartEndPointWallInfo { get; set; }
        Object3D Object3D { get; set; }

        /// <summary>
        /// The tuple results are cached for the buttons. The return values of
        /// DetectWallsConnectionsByShapes, DetectInternalWalls and DetectlWallsRings are not kept.
        /// BuildObjec3d runs last, on the same wall collection.
        /// </summary>
        public void Import(string fileName)
        {
            IfcTest2 imp = new IfcTest2();
            Text = fileName;

            var allListeningWalls = imp.ImportIfcWallsInfo(fileName, out _);

            // Only Ifc2X3 is accepted because the space list and the selection handler work with
            // Xbim.Ifc2x3 space interfaces.
            if (imp.m_ifcModel.SchemaVersion != Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
            {
                MessageBox.Show("Not Supported SchemaVersion: " + imp.m_ifcModel.SchemaVersion);
                return;
            }

            if (imp.Spaces != null)
            {
                Fill_Spaces_ListView2(imp.m_ifcSpaces);

                // With more than one space, no wall analysis runs; the user works from the space
                // list instead.
                if (imp.Spaces.Count > 1)
                {
                    return;
                }
            }

            OriginWallsPath = imp.GetGeneralPath(allListeningWalls);
            imp.DetectWallsConnectionsByShapes(allListeningWalls);

            CenterLineOfWallInfo = imp.DetectCenterLineOfWall(allListeningWalls);
            WallsConnectionPointsInfo = imp.DetectWallsConnectionPoints(allListeningWalls);

            StartEndPointWallInfo = imp.DetectStartEndPointsWalls2(allListeningWalls);

            imp.DetectInternalWalls(allListeningWalls);
            imp.DetectlWallsRings(allListeningWalls, addShortWalls: true);

            var obj3d = Object3D = imp.BuildObjec3d(allListeningWalls);
            
            SetObject3d(null);
            SetObject3d(obj3d);

            // The view gets a Clone, so OriginWallsPath stays cached for the buttons that reuse
            // it.
            GeneralPath = OriginWallsPath.Clone(); 
            Redraw2D();
            m_IfcObject2DView.FitToAll();
            m_IfcObject2DView.HardInvalidate();
        }

        private void m_buttonIfcWall2D_Click(object sender, EventArgs e)
        {
            Clear2DData();
            GeneralPath = OriginWallsPath?.Clone();
             Redraw2D();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Clear2DData();
            GeneralPath = OriginWallsPath?.Clone(); 
            // Draws the original walls with the second centre-line path and the wall labels on
            // top.
            GeneralPath2 = CenterLineOfWallInfo.CenterLine2?.Clone();
            WallNames = CenterLineOfWallInfo.Names;
            Redraw2D();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Clear2DData();
            GeneralPath = WallsConnectionPointsInfo.Shape?.Clone(); 
            WallNames = WallsConnectionPointsInfo.WallNames;
            // A null list is replaced because Redraw passes WallPoints to AddRange, which throws
            // ArgumentNullException on null.
            WallPoints = WallsConnectionPointsInfo.Points ?? new List<Tuple<Point2D, double>>();
            Redraw2D();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Clear2DData();
            // The cached shape itself is staged here, not a clone.
            GeneralPath = StartEndPointWallInfo.Shape;
            WallNames = StartEndPointWallInfo.WallNames;
            Redraw2D();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            m_IfcObject2DView.FitToAll();
            m_IfcObject2DView.HardInvalidate();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Reloads the cached 3D object through the same null-then-object sequence used by
            // Import.
            SetObject3d(null);
            SetObject3d(Object3D);
        }

        /// <summary>
        /// MultiSelect is off, so only the first selected item matters. A new importer is created
        /// for each selection. Rows filled by Fill_Spaces_ListView hold string tags, so for them
        /// the cast gives a null space.
        /// </summary>
        private void OnAdvancedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_advancedListView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = m_advancedListView.SelectedItems[0];
            IfcWallModelImporter importer = new IfcWallModelImporter();
            var space = item.Tag as Xbim.Ifc2x3.Interfaces.IIfcSpace;
            IfcSpaceInfo info = importer.ImportSpace(space);
 
            Clear2DData();
            
            // When nothing could be imported, the 2D view is still redrawn, which leaves it empty.
            if (info == null)
            {
                Redraw2D();
                return;
            }

            // Draws only the outline of the space's Mural shape, converted to a general path.
            GeneralPath = info.Mural.Shape.ToGeneralPath();
            Redraw2D();
            m_IfcObject2DView.FitToAll();
         
            m_IfcObject2DView.HardInvalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: buttons sit in the bottom panel and the space list in the left panel. In the
        /// main area, m_panel2D docks left and m_panel3D fills the rest, and splitter1 between them
        /// resizes the 2D width.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.m_buttonIfcWall2D = new System.Windows.Forms.Button();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_panel3D = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.m_panel2D = new System.Windows.Forms.Panel();
            this.m_panelLeft = new System.Windows.Forms.Panel();
            this.m_advancedListView = new System.Windows.Forms.ListView();
            this.m_panelBottom.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_panelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.button5);
            this.m_panelBottom.Controls.Add(this.button4);
            this.m_panelBottom.Controls.Add(this.button3);
            this.m_panelBottom.Controls.Add(this.button2);
            this.m_panelBottom.Controls.Add(this.button1);
            this.m_panelBottom.Controls.Add(this.m_buttonIfcWall2D);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1625);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(3545, 180);
            this.m_panelBottom.TabIndex = 0;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(1655, 26);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(165, 128);
            this.button5.TabIndex = 5;
            this.button5.Text = "Object3D";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(22, 25);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(96, 128);
            this.button4.TabIndex = 4;
            this.button4.Text = "Fit";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(958, 25);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(236, 128);
            this.button3.TabIndex = 3;
            this.button3.Text = "Start -End points line";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(692, 25);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(236, 128);
            this.button2.TabIndex = 2;
            this.button2.Text = "Connecton Point";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(423, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(236, 128);
            this.button1.TabIndex = 1;
            this.button1.Text = "Center Line";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // m_buttonIfcWall2D
            // 
            this.m_buttonIfcWall2D.Location = new System.Drawing.Point(151, 25);
            this.m_buttonIfcWall2D.Name = "m_buttonIfcWall2D";
            this.m_buttonIfcWall2D.Size = new System.Drawing.Size(236, 128);
            this.m_buttonIfcWall2D.TabIndex = 0;
            this.m_buttonIfcWall2D.Text = "Imput Ifc Wall 2D";
            this.m_buttonIfcWall2D.UseVisualStyleBackColor = true;
            this.m_buttonIfcWall2D.Click += new System.EventHandler(this.m_buttonIfcWall2D_Click);
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_panel3D);
            this.m_panelMain.Controls.Add(this.splitter1);
            this.m_panelMain.Controls.Add(this.m_panel2D);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(566, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(2979, 1625);
            this.m_panelMain.TabIndex = 1;
            // 
            // m_panel3D
            // 
            this.m_panel3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel3D.Location = new System.Drawing.Point(1500, 0);
            this.m_panel3D.Name = "m_panel3D";
            this.m_panel3D.Size = new System.Drawing.Size(1479, 1625);
            this.m_panel3D.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Control;
            this.splitter1.Location = new System.Drawing.Point(1484, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(16, 1625);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // m_panel2D
            // 
            this.m_panel2D.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panel2D.Location = new System.Drawing.Point(0, 0);
            this.m_panel2D.Name = "m_panel2D";
            this.m_panel2D.Size = new System.Drawing.Size(1484, 1625);
            this.m_panel2D.TabIndex = 1;
            // 
            // m_panelLeft
            // 
            this.m_panelLeft.Controls.Add(this.m_advancedListView);
            this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new System.Drawing.Size(566, 1625);
            this.m_panelLeft.TabIndex = 2;
            // 
            // m_advancedListView
            // 
            this.m_advancedListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_advancedListView.FullRowSelect = true;
            this.m_advancedListView.HideSelection = false;
            this.m_advancedListView.Location = new System.Drawing.Point(22, 92);
            this.m_advancedListView.Margin = new System.Windows.Forms.Padding(6);
            this.m_advancedListView.MinimumSize = new System.Drawing.Size(496, 381);
            this.m_advancedListView.MultiSelect = false;
            this.m_advancedListView.Name = "m_advancedListView";
            this.m_advancedListView.Size = new System.Drawing.Size(531, 1479);
            this.m_advancedListView.TabIndex = 2;
            this.m_advancedListView.UseCompatibleStateImageBehavior = false;
            this.m_advancedListView.View = System.Windows.Forms.View.Details;
            this.m_advancedListView.SelectedIndexChanged += new System.EventHandler(this.OnAdvancedListView_SelectedIndexChanged);
            // 
            // ImportIFCForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(3545, 1805);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelLeft);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "ImportIFCForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportIFCForm";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
