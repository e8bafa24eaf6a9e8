/*
 * A dialog that loads a 3D model file through the object importer and previews a clone of it above
 * a grid sized to fit it. It also lets the user make the geometry double-sided and rotate the
 * model about X, Y and Z. ImportObject3D must run first: it stores the file path and sets m_model
 * and m_importedModel to the same instance, and the checkbox and rotation handlers do nothing
 * while Object3D is null. Each rotation change is applied to that shared instance as the
 * difference from the previous spinner value. Add either hides the dialog or, through
 * AddObjectToRoom, optionally rescales the model, wraps it as a room object for the sanitary
 * selector and switches the UI to room mode; closing resets models, spinners and stored angles.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.CylaRex.Import;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Sani;
using System.IO;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect.Connectors;

namespace Priteza.CylaRex.Import
{
    public partial class Import3DObjectForm : PritezaDialog
    {
        #region Constants

        /// <summary>
        /// Sizes use the units that ShowObject3D divides by 10 to show centimetres, so any
        /// bounding-box side above 10000 (1000 cm) makes CheckScalingNeeded propose a factor of 0.1
        /// for non-DWG/DXF files.
        /// </summary>
        private const int dy = 10000; //use it for objects too big compare to room size
        /// <summary>
        /// Any side below 100 (10 cm), with no side above dy, makes CheckScalingNeeded propose
        /// enlarging by 10.
        /// </summary>
        private const int dz = 100;   //use it for objects too small compare to room size

        #endregion

        #region Fields

        /// <summary>
        /// Grid template loaded by InitBoundary; AttachBoundaryToObject clones it for each preview,
        /// so this instance is never resized or shown itself.
        /// </summary>
        private Object3D m_boundary;

        /// <summary>
        /// Model being previewed and later added; null before a successful import and after
        /// AddObjectToRoom or closing, which is what the event handlers' null guards test.
        /// </summary>
        private Object3D m_model;

        /// <summary>
        /// Same instance as m_model after import, so double-side changes made here and rotations
        /// made through Object3D act on one model.
        /// </summary>
        private Object3D m_importedModel;

        /// <summary>
        /// Spinner values already applied, so each ValueChanged rotates only by the change since
        /// the last one; OnClosing resets them to 0 together with the spinners.
        /// </summary>
        private decimal m_prevRotateX;
        private decimal m_prevRotateY;
        private decimal m_prevRotateZ;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private ObjectViewer.Object3DViewerControl m_object3DViewer;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonAdd;
        private AdvancedButton m_buttonCancel;
        private System.Windows.Forms.Label m_labelSize;
        private System.Windows.Forms.Label m_labelCountPoligon;
        private System.Windows.Forms.Label m_labelCountPoligonsValue;
        private System.Windows.Forms.CheckBox m_checkBoxDoubleSide;
        private System.Windows.Forms.Label m_labelRotateOnZ;
        private System.Windows.Forms.Label m_labelRotateOnY;
        private System.Windows.Forms.Label m_labelRotateOnX;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByY;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByZ;
        private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByX;
        private System.Windows.Forms.Label m_labesizeValue;

        #endregion

        #region Constructors

        public Import3DObjectForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            SetFormSkin();
        }

        private void SetFormSkin()
        {
            m_object3DViewer.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by ImportObject3D; its extension selects the scaling rule in CheckScalingNeeded and
        /// its name and extension label the room object.
        /// </summary>
        private string FilePathToImportedObject
        {
            get;
            set;
        }

        /// <summary>
        /// When false, Add only hides the dialog with DialogResult.OK and leaves Object3D set.
        /// </summary>
        public bool AddObjectToRoomAfterClose
        {
            get; set;
        }

        private Object3D ImportedObject3D
        {
            get
            {
                return m_importedModel;
            }
            set
            {
                m_importedModel = value;
            }
        }

        internal Object3D Object3D
        {
            get
            {
                return m_model;
            }
            set
            {
                m_model = value;
            }
        }

        #endregion      

        #region PritezaForm implementation

        /// <summary>
        /// This method initializes the dialog
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            m_buttonAdd.Icon = Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Framework.Get.SkinManager.GetCancelIcon();

            m_labelCountPoligon.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
            m_labesizeValue.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
            m_labelCountPoligonsValue.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
            m_labelSize.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
            m_object3DViewer.BackColor = Framework.Skin.ColorSchema.ObjectsPreviewBackColor;

            // Loads the preview grid after the skin colours are applied.
            InitBoundary();            
        }        

        /// <summary>
        /// Initializes the default grid
        /// </summary>
        private void InitBoundary()
        {              
            m_boundary = VrmlSupport.WrapperConvertation.ObjectFromFile(Framework.Get.PritezaSettings.PritezaDataPath + "\\3dengine\\3dGrid.WRL");

            // Assigns the grid a dark grey material.
            Datamodel.Materials.Material material = new Datamodel.Materials.Material(0.25f, System.Drawing.Color.DarkGray, 0);
            IfcRoomImport.ObjectImporter.SetDefaultMaterial(m_boundary, material);
        }

        #endregion

        #region Public methods

        public bool ImportObject3D(string pathToFile)
        {
            FilePathToImportedObject = pathToFile;

            // Cleared before anything else so that unchecking the box below fires CheckedChanged
            // into its null guard instead of reprocessing a model; a failed import leaves it null.
            Object3D = null;
            bool isDoubleSide = m_checkBoxDoubleSide.Checked;

            Object3D importedObject3D = IfcRoomImport.ObjectImporter.ImportObject(pathToFile);

            if(importedObject3D == null)
            {
                return false;
            }

            ImportedObject3D = importedObject3D;

            // Meshes above 100000 polygons are forced single-sided whatever the user had chosen.
            if (importedObject3D.GetCountPolygons() > 100000)
            {
                isDoubleSide = false; // fix for big meshes
                m_checkBoxDoubleSide.Checked = false;
            }

            using (new WaitCursor())
            {
                // Geometries are changed only when their state differs from the checkbox, so a
                // model is never doubled twice or undone when already single-sided.
                ImportedObject3D.EnableDoubleSide(m_checkBoxDoubleSide.Checked);
                foreach (Geometry3D geometry in ImportedObject3D.GetGeometries())
                {
                    geometry.AllowDoubleSide = m_checkBoxDoubleSide.Checked;
                    if (m_checkBoxDoubleSide.Checked && !geometry.IsDoubleSided)
                    {
                        geometry.MakeDoubleside();
                    }
                    else
                    {
                        if (!m_checkBoxDoubleSide.Checked && geometry.IsDoubleSided)
                            geometry.UndoDoubleside();
                    }
                }
            }

            // Assigned only after the geometry is prepared; the viewer receives a clone and the
            // camera is reset for the new model.
            Object3D = importedObject3D;
            ShowObject3D(Object3D.Clone(), true, true);

            return true;
        }

        /// <summary>
        /// Returns true with a factor in denominator when a rescale should be offered; with no
        /// current room it returns false and leaves denominator at -1.
        /// </summary>
        private bool CheckScalingNeeded(Object3D currentObject, out bool scaleToLess, out double denominator)
        {
            scaleToLess = false;
            denominator = -1;
            if (Framework.Get.CurRoom == null)
            {
                return false;
            }

            //check if object size can be adjusted to room size   
            BoundingBox bbObject = currentObject.CalculateBoundingBox();

            // The extension match below is case-sensitive, so ".DWG" or ".DXF" takes the
            // size-threshold branch.
            string extensionOfCurrentFile = Path.GetExtension(FilePathToImportedObject);

            //check importing object for .dwg or .dxf files
            if (extensionOfCurrentFile == ".dwg" || extensionOfCurrentFile == ".dxf")
            {
                // The top of the first wall face's bounding box is taken as the room height.
                double wallFaceHeight = Framework.Get.CurRoom.WallFaces[0].CalculateBoundingBox().MaxZ;

                if (bbObject.MaxZ >= wallFaceHeight)
                {
                    // Scales the model so its top reaches half the wall height, e.g. wall 2500 and
                    // MaxZ 5000 give 0.25, and 5000 × 0.25 = 1250.
                    denominator = wallFaceHeight / bbObject.MaxZ / 2;
                    scaleToLess = true;
                }

                return denominator > 0;
            }
            else
            {
                // Too-big is tested first, so a model with one side over 10000 and another under
                // 100 is scaled by 0.1, not 10.
                if (bbObject.SizeX > dy || bbObject.SizeY > dy || bbObject.SizeZ > dy)
                {
                    denominator = 0.1;
                    scaleToLess = true;
                }
                else
                {
                    if(bbObject.SizeX < dz || bbObject.SizeY < dz || bbObject.SizeZ < dz)
                    {
                        denominator = 10;
                        scaleToLess = false;
                    }
                }

                return denominator > 0;
            }
        }

        /// <summary>
        /// Sets a uniform scale as the transform and compiles it into the object; the value is the
        /// factor itself, so 0.1 shrinks and 10 enlarges.
        /// </summary>
        private void ScaleObject(Object3D obj, double scale)
        {
            Matrix4D m = Matrix4D.BuildScale(scale);
            obj.Transform = m;
            obj.CompileTransform();
        }

        public void ShowObject3D(Object3D object3d, bool rotateObject, bool resetCameraPosition)
        {
            // Measured before the grid is added, so the size and polygon labels describe the model
            // alone.
            BoundingBox bb = object3d.CalculateBoundingBox();

            // Clears the viewer so only one model and grid group is shown at a time.
            m_object3DViewer.AddObject3D(null);

            Object3DGroup group = new Object3DGroup();
            group.Children.Add(object3d);

            group.Children.Add(AttachBoundaryToObject(object3d));

            m_object3DViewer.AddObject3D(group);

            if (resetCameraPosition)
            {
                m_object3DViewer.SetCameraPosition(0.3926991F, -0.3926991F, 650F);
            }            

            // Divides by 10 and rounds to two decimals, e.g. a 600×450×850 box shows "60x45x85
            // (cm)".
            m_labesizeValue.Text = Math.Round(bb.SizeX / 10,2).ToString() + "x" +
                         Math.Round(bb.SizeY / 10,2).ToString() + "x" +
                         Math.Round(bb.SizeZ / 10,2).ToString() + " (cm)";           

            m_labelCountPoligonsValue.Text = object3d.GetCountPolygons().ToString();
        }

        /// <summary>
        /// Returns a grid clone scaled to the object's footprint and moved under it; it reloads the
        /// template if m_boundary is null.
        /// </summary>
        private Object3D AttachBoundaryToObject(Object3D currentObject)
        {
            if (m_boundary == null)
            {

                InitBoundary();
                
            }

            Object3D boundary = m_boundary.Clone();

            BoundingBox boundaryBB = boundary.CalculateBoundingBox();
            BoundingBox currentObjectBB = currentObject.CalculateBoundingBox();

            double minSide = currentObjectBB.SizeX;
            if (currentObjectBB.SizeX < currentObjectBB.SizeY)
            {
                minSide = currentObjectBB.SizeX;
            }
            else
            {
                minSide = currentObjectBB.SizeY;
            }

            // Elongated footprints (ratio above 4) get a grid half the longest size wide, others
            // twice the shorter X/Y side: 2000×300 gives 1000, 600×500 gives 1000; a zero X or Y
            // size makes the ratio infinite and takes the first branch.
            if (currentObjectBB.MaxSize / minSide > 4)
            {
                ScaleAxis(boundary, boundaryBB.SizeX, currentObjectBB.MaxSize / 2, new Vector3D(1, 0, 0), true);
            }
            else
            {
                ScaleAxis(boundary, boundaryBB.SizeX, minSide * 2, new Vector3D(1, 0, 0), true);
            }           

            // Measured again because the proportional scale changed every axis of the grid.
            boundaryBB = boundary.CalculateBoundingBox();           

            // Offsets the grid by the object's centre X less half the grid width, its centre Y,
            // and its lowest Z less half the grid height.
            Matrix4D matrix = Matrix4D.BuildTranslation(currentObjectBB.CenterPoint.X - boundaryBB.SizeX / 2.0, currentObjectBB.CenterPoint.Y, currentObjectBB.MinZ - boundaryBB.SizeZ / 2.0);
            boundary.Transform = matrix;

            boundary.CompileTransform();

            return boundary;
        }

        /// <summary>
        /// Adds the imported objected to current room or to project as new object
        /// </summary>
        public void AddObjectToRoom()
        {
            // Clears the imported reference first; Object3D still holds the same model until it is
            // handed over below.
            ImportedObject3D = null;

            bool scaleToLess;
            double denominator;
            //if needed, scale object
            if (CheckScalingNeeded(Object3D, out scaleToLess, out denominator))
            {
                string value = scaleToLess ? ImportExportStrings.OBJECT_TOO_BIG : ImportExportStrings.OBJECT_TOO_SMALL;

                // Declining leaves the model unscaled; it is added either way.
                if (PritezaMessageBox.Show(this, string.Format("{0}{1}", value, ImportExportStrings.DO_YOU_WANT_SCALE_OBJECT), PritezaMessageBoxTypes.Question) == DialogResult.Yes)
                {
                    ScaleObject(Object3D, denominator);
                }
            }

            //import and scaling were ok, add object to room or project
            ImportObjectToRoom(Object3D);
            // After handing over, the preview and Object3D are cleared so the event handlers' null
            // guards stop any further changes to the added model.
            m_object3DViewer.AddObject3D(null);
            Object3D = null;

            Hide();

            // Change UI
            WorkModes workMode = WorkModes.Room;
            // The urgent mode-change message is sent only when the UI is not already in room mode.
            if (workMode != Framework.Get.UIManager.WorkMode)
                Framework.Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(this, workMode));

            Framework.Get.UIManager.SetCurrentToolType(Framework.UI.Tools.ToolTypes.SanitaryObjectSelector);
          }

        /// <summary>
        /// Turns the model into a RoomObject and makes it the selector's current room object; a
        /// null model does nothing.
        /// </summary>
        private void ImportObjectToRoom(Object3D object3D)
        {
            using (new WaitCursor())
            {
                if (object3D == null)
                {
                    return;
                }

                string info = string.Empty;
                string name = string.Empty;
                if (!String.IsNullOrEmpty(FilePathToImportedObject))
                {
                    // For "models\bath.obj" the name is "bath" and info is ".OBJ", so the database
                    // id becomes ".OBJ-dummy-db".
                    name = Path.GetFileNameWithoutExtension(FilePathToImportedObject);
                    info = Path.GetExtension(FilePathToImportedObject).ToUpper();
                }

                SaniDBInfo dbInfo = new SaniDBInfo(info + "-dummy-db", info + " import", info + " import", true, new Version("1.0"), DateTime.Now, DateTime.Now, "", "", "");

                // A new GUID is made on every call, so each import becomes a separate sanitary
                // object.
                SaniObjectData data = new SaniObjectData(new SaniObject(0, Guid.NewGuid().ToString(), new SaniSeries(0, "IFC-dummy", dbInfo), "", name,"", 0));
                RoomObject roomObject = new RoomObject(object3D, data) {  Connector = new DefaultConnector() };
                    

                if (roomObject != null)
                {
                    Framework.Get.SaniSelector.CurrentRoomObject = roomObject;
                }
            }
        }

        #endregion

        #region Event handling

        private void m_buttonAdd_Click(object sender, EventArgs e)
        {
            // Set before AddObjectToRoom, so the result reads OK even though that method hides the
            // form itself.
            this.DialogResult = DialogResult.OK;

            if (this.AddObjectToRoomAfterClose)
            {
                this.AddObjectToRoom();
                return;
            }

            Hide();
        }

        /// <summary>
        /// Does nothing before a model is loaded. After toggling, Object3D refers to the imported
        /// model, keeping its rotations, and the preview is redrawn without resetting the camera.
        /// </summary>
        private void m_checkBoxDoubleSide_CheckedChanged(object sender, EventArgs e)
        {
            if (Object3D == null)
            {
                return;
            }

            // ImportedObject3D is cleared by AddObjectToRoom at the same time as Object3D, so the
            // guard above also protects this use.
            using (new WaitCursor())
            {
                ImportedObject3D.EnableDoubleSide(m_checkBoxDoubleSide.Checked);
                foreach (Geometry3D geometry in ImportedObject3D.GetGeometries())
                {
                    geometry.AllowDoubleSide = m_checkBoxDoubleSide.Checked;
                    if (m_checkBoxDoubleSide.Checked && !geometry.IsDoubleSided)
                    {
                        geometry.MakeDoubleside();
                    }
                    else
                    {
                        if (!m_checkBoxDoubleSide.Checked && geometry.IsDoubleSided)
                            geometry.UndoDoubleside();
                    }
                }

                Object3D = ImportedObject3D;
                ShowObject3D(Object3D.Clone(), true, false);
            }
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Models are cleared before the spinners are zeroed, so the ValueChanged events those
            // resets fire hit the null guards and apply no rotation.
            base.OnClosing(e);
            ImportedObject3D = null;
            Object3D = null;
            m_object3DViewer.AddObject3D(null);
            m_numericUpDownRotateByX.Value = 0;
            m_numericUpDownRotateByY.Value = 0;
            m_numericUpDownRotateByZ.Value = 0;


            // Zeroed after the spinners so the next import starts from no stored angle.
            m_prevRotateX = 0;
            m_prevRotateY = 0;
            m_prevRotateZ = 0;
        }

        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Spinners run from -360 to 360 in steps of 90; each change rotates the shared model by
        /// the new value minus the stored one.
        /// </summary>
        private void m_numericUpDownRotateByX_ValueChanged(object sender, EventArgs e)
        {
            if (Object3D == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                Matrix4D cumulativeRotation = new Matrix4D();

                // Prev 0 and new 90 give angle -90, which the negation below turns into +π/2 about
                // X.
                double angle = Convert.ToDouble(m_prevRotateX - m_numericUpDownRotateByX.Value);

                cumulativeRotation.RotateX(-(angle * (Math.PI / 180)));
                // The transform is replaced by this step's rotation and compiled into the model,
                // so successive steps add up in the geometry.
                Object3D.Transform = cumulativeRotation;
                Object3D.CompileTransform();

                Object3D clone = Object3D.Clone();
                ShowObject3D(clone, false, false);
                m_prevRotateX = m_numericUpDownRotateByX.Value;
            }
        }

        private void m_numericUpDownRotateByY_ValueChanged(object sender, EventArgs e)
        {
            if (Object3D == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                Matrix4D cumulativeRotation = new Matrix4D();

                // The delta is not negated here, so prev 0 and new 90 rotate by -π/2 about Y, the
                // opposite sign convention to the X handler.
                double angle = Convert.ToDouble(m_prevRotateY - m_numericUpDownRotateByY.Value);

                cumulativeRotation.RotateY(angle * (Math.PI / 180));
                Object3D.Transform = cumulativeRotation;
                Object3D.CompileTransform();

                Object3D clone = Object3D.Clone();
                ShowObject3D(clone, false, false);

                m_prevRotateY = m_numericUpDownRotateByY.Value;
            }
        }

        private void m_numericUpDownRotateByZ_ValueChanged(object sender, EventArgs e)
        {
            if (Object3D == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                Matrix4D cumulativeRotation = new Matrix4D();

                // As in the Y handler, prev 0 and new 90 give -π/2 about Z.
                double angle = Convert.ToDouble(m_prevRotateZ - m_numericUpDownRotateByZ.Value);

                cumulativeRotation.RotateZ(angle * (Math.PI / 180));
                Object3D.Transform = cumulativeRotation;
                Object3D.CompileTransform();

                Object3D clone = Object3D.Clone();
                ShowObject3D(clone, false, false);

                m_prevRotateZ = m_numericUpDownRotateByZ.Value;
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Scales by needSizeAxis / currentSizeAxis, either uniformly or along one axis only; a
        /// null object is ignored.
        /// </summary>
        private void ScaleAxis(Object3D currentObject, double currentSizeAxis, double needSizeAxis, Vector3D axis, bool keepProportionally)
        {
            if (currentObject == null)
            {
                return;
            }

            double k = Convert.ToDouble(needSizeAxis) / currentSizeAxis;

            //scale all sides of geometry
            if (keepProportionally)
            {
                currentObject.CompileTransform(Matrix4D.BuildScale(k));
            }

            else
            {
                // For axis (1,0,0) and k 2 the scale vector is (1,1,1) - (1,0,0) + (2,0,0) =
                // (2,1,1), stretching X only.
                Vector3D secCoefScale = new Vector3D(1, 1, 1) - axis + axis * k;
                currentObject.CompileTransform(Matrix4D.BuildScale(secCoefScale.X, secCoefScale.Y, secCoefScale.Z));
            }
        }        

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes designer components when disposing is true, then defers to the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the viewer fills the area above an 84-pixel bottom panel holding the
        /// double-side checkbox, the three rotation spinners and the Cancel and Add buttons, with
        /// Cancel set as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_object3DViewer = new ObjectViewer.Object3DViewerControl(true);
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_labelRotateOnZ = new System.Windows.Forms.Label();
            this.m_labelRotateOnY = new System.Windows.Forms.Label();
            this.m_labelRotateOnX = new System.Windows.Forms.Label();
            this.m_numericUpDownRotateByY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericUpDownRotateByZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_numericUpDownRotateByX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
            this.m_checkBoxDoubleSide = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_buttonAdd = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelCountPoligonsValue = new System.Windows.Forms.Label();
            this.m_labesizeValue = new System.Windows.Forms.Label();
            this.m_labelSize = new System.Windows.Forms.Label();
            this.m_labelCountPoligon = new System.Windows.Forms.Label();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_object3DViewer
            // 
            this.m_object3DViewer.BackColor = System.Drawing.SystemColors.Control;
            this.m_object3DViewer.SetCameraDistance(900F);
            this.m_object3DViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_object3DViewer.Location = new System.Drawing.Point(0, 0);
            this.m_object3DViewer.SetNavigationMode(ObjectViewer.Object3DViewerControl.NavigationModes.Orbit);
            this.m_object3DViewer.Name = "m_object3DViewer";
            this.m_object3DViewer.Size = new System.Drawing.Size(857, 534);
            this.m_object3DViewer.TabIndex = 1;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelBottom.Controls.Add(this.m_labelRotateOnZ);
            this.m_panelBottom.Controls.Add(this.m_labelRotateOnY);
            this.m_panelBottom.Controls.Add(this.m_labelRotateOnX);
            this.m_panelBottom.Controls.Add(this.m_numericUpDownRotateByY);
            this.m_panelBottom.Controls.Add(this.m_numericUpDownRotateByZ);
            this.m_panelBottom.Controls.Add(this.m_numericUpDownRotateByX);
            this.m_panelBottom.Controls.Add(this.m_checkBoxDoubleSide);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonAdd);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 534);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(857, 84);
            this.m_panelBottom.TabIndex = 0;
            // 
            // m_labelRotateOnZ
            // 
            this.m_labelRotateOnZ.Location = new System.Drawing.Point(536, 15);
            this.m_labelRotateOnZ.Name = "m_labelRotateOnZ";
            this.m_labelRotateOnZ.Size = new System.Drawing.Size(112, 25);
            this.m_labelRotateOnZ.TabIndex = 6;
            this.m_labelRotateOnZ.Text = "Rotate on Z";
            this.m_labelRotateOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelRotateOnY
            // 
            this.m_labelRotateOnY.Location = new System.Drawing.Point(408, 15);
            this.m_labelRotateOnY.Name = "m_labelRotateOnY";
            this.m_labelRotateOnY.Size = new System.Drawing.Size(112, 25);
            this.m_labelRotateOnY.TabIndex = 4;
            this.m_labelRotateOnY.Text = "Rotate on Y";
            this.m_labelRotateOnY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelRotateOnX
            // 
            this.m_labelRotateOnX.Location = new System.Drawing.Point(277, 15);
            this.m_labelRotateOnX.Name = "m_labelRotateOnX";
            this.m_labelRotateOnX.Size = new System.Drawing.Size(112, 25);
            this.m_labelRotateOnX.TabIndex = 2;
            this.m_labelRotateOnX.Text = "Rotate on X";
            this.m_labelRotateOnX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numericUpDownRotateByY
            // 
            this.m_numericUpDownRotateByY.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByY.DecimalPlaces = 0;
            this.m_numericUpDownRotateByY.Empty = false;
            this.m_numericUpDownRotateByY.Increment = new decimal(new int[] { 90, 0, 0, 0 });
            this.m_numericUpDownRotateByY.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByY.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByY.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByY.Location = new System.Drawing.Point(408, 43);
            this.m_numericUpDownRotateByY.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByY.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByY.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByY.Name = "m_numericUpDownRotateByY";
            this.m_numericUpDownRotateByY.QuickMode = false;
            this.m_numericUpDownRotateByY.ReadOnly = false;
            this.m_numericUpDownRotateByY.Size = new System.Drawing.Size(112, 20);
            this.m_numericUpDownRotateByY.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByY.TabIndex = 5;
            this.m_numericUpDownRotateByY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByY.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericUpDownRotateByY.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByY.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByY.VisibleButtons = true;
            this.m_numericUpDownRotateByY.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByY.VisibleUnit = false;
            this.m_numericUpDownRotateByY.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByY_ValueChanged);
            // 
            // m_numericUpDownRotateByZ
            // 
            this.m_numericUpDownRotateByZ.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByZ.DecimalPlaces = 0;
            this.m_numericUpDownRotateByZ.Empty = false;
            this.m_numericUpDownRotateByZ.Increment = new decimal(new int[] { 90, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByZ.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByZ.Location = new System.Drawing.Point(536, 43);
            this.m_numericUpDownRotateByZ.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByZ.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByZ.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByZ.Name = "m_numericUpDownRotateByZ";
            this.m_numericUpDownRotateByZ.QuickMode = false;
            this.m_numericUpDownRotateByZ.ReadOnly = false;
            this.m_numericUpDownRotateByZ.Size = new System.Drawing.Size(112, 20);
            this.m_numericUpDownRotateByZ.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByZ.TabIndex = 7;
            this.m_numericUpDownRotateByZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByZ.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericUpDownRotateByZ.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByZ.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByZ.VisibleButtons = true;
            this.m_numericUpDownRotateByZ.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByZ.VisibleUnit = false;
            this.m_numericUpDownRotateByZ.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByZ_ValueChanged);
            // 
            // m_numericUpDownRotateByX
            // 
            this.m_numericUpDownRotateByX.BackColor = System.Drawing.Color.White;
            this.m_numericUpDownRotateByX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericUpDownRotateByX.DecimalPlaces = 0;
            this.m_numericUpDownRotateByX.Empty = false;
            this.m_numericUpDownRotateByX.Increment = new decimal(new int[] { 90, 0, 0, 0 });
            this.m_numericUpDownRotateByX.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpDownRotateByX.ListIncrement = new decimal[] {
                new decimal(new int[] { 1, 0, 0, 0 }),
                new decimal(new int[] { 5, 0, 0, 0 }),
                new decimal(new int[] { 10, 0, 0, 0 }),
                new decimal(new int[] { 30, 0, 0, 0 }),
                new decimal(new int[] { 50, 0, 0, 0 }),
                new decimal(new int[] { 90, 0, 0, 0 })};
            this.m_numericUpDownRotateByX.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericUpDownRotateByX.Location = new System.Drawing.Point(280, 43);
            this.m_numericUpDownRotateByX.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.m_numericUpDownRotateByX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericUpDownRotateByX.Minimum = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.m_numericUpDownRotateByX.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericUpDownRotateByX.Name = "m_numericUpDownRotateByX";
            this.m_numericUpDownRotateByX.QuickMode = false;
            this.m_numericUpDownRotateByX.ReadOnly = false;
            this.m_numericUpDownRotateByX.Size = new System.Drawing.Size(112, 20);
            this.m_numericUpDownRotateByX.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericUpDownRotateByX.TabIndex = 3;
            this.m_numericUpDownRotateByX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericUpDownRotateByX.UnitID = Priteza.Framework.Unit.UnitID.none;
            this.m_numericUpDownRotateByX.UseUnitsFromSettings = false;
            this.m_numericUpDownRotateByX.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numericUpDownRotateByX.VisibleButtons = true;
            this.m_numericUpDownRotateByX.VisibleIncrementButton = true;
            this.m_numericUpDownRotateByX.VisibleUnit = false;
            this.m_numericUpDownRotateByX.ValueChanged += new System.EventHandler(this.m_numericUpDownRotateByX_ValueChanged);
            // 
            // m_checkBoxDoubleSide
            // 
            this.m_checkBoxDoubleSide.Location = new System.Drawing.Point(25, 40);
            this.m_checkBoxDoubleSide.Name = "m_checkBoxDoubleSide";
            this.m_checkBoxDoubleSide.Size = new System.Drawing.Size(246, 27);
            this.m_checkBoxDoubleSide.TabIndex = 0;
            this.m_checkBoxDoubleSide.Text = "Double side";
            this.m_checkBoxDoubleSide.UseVisualStyleBackColor = true;
            this.m_checkBoxDoubleSide.CheckedChanged += new System.EventHandler(this.m_checkBoxDoubleSide_CheckedChanged);
            // 
            // m_buttonAdd
            // 
            this.m_buttonAdd.AdvancedMode = false;
            this.m_buttonAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonAdd.AutoCheck = false;
            this.m_buttonAdd.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAdd.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAdd.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAdd.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAdd.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAdd.Checked = false;
            this.m_buttonAdd.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAdd.Description = "";
            this.m_buttonAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonAdd.DisabledIcon = null;
            this.m_buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonAdd.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonAdd.Icon = null;
            this.m_buttonAdd.IconMouseDown = null;
            this.m_buttonAdd.IconMouseOver = null;
            this.m_buttonAdd.IgnoreSkin = false;
            this.m_buttonAdd.Location = new System.Drawing.Point(772, 5);
            this.m_buttonAdd.Name = "m_buttonAdd";
            this.m_buttonAdd.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAdd.ShowDialogIndicator = false;
            this.m_buttonAdd.ShowSettingsIndicator = false;
            this.m_buttonAdd.Size = new System.Drawing.Size(72, 72);
            this.m_buttonAdd.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonAdd.TabIndex = 8;
            this.m_buttonAdd.Text = "Add";
            this.m_buttonAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAdd.TextAntiAlias = false;
            this.m_buttonAdd.TextOffset = 0;
            this.m_buttonAdd.UseVisualStyleBackColor = false;
            this.m_buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(694, 5);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 9;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_labelCountPoligonsValue
            // 
            this.m_labelCountPoligonsValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelCountPoligonsValue.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCountPoligonsValue.Location = new System.Drawing.Point(128, 510);
            this.m_labelCountPoligonsValue.Name = "m_labelCountPoligonsValue";
            this.m_labelCountPoligonsValue.Size = new System.Drawing.Size(95, 21);
            this.m_labelCountPoligonsValue.TabIndex = 3;
            this.m_labelCountPoligonsValue.Text = "*";
            this.m_labelCountPoligonsValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labesizeValue
            // 
            this.m_labesizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labesizeValue.BackColor = System.Drawing.Color.Transparent;
            this.m_labesizeValue.Location = new System.Drawing.Point(352, 510);
            this.m_labesizeValue.Name = "m_labesizeValue";
            this.m_labesizeValue.Size = new System.Drawing.Size(196, 21);
            this.m_labesizeValue.TabIndex = 5;
            this.m_labesizeValue.Text = "*";
            this.m_labesizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelSize
            // 
            this.m_labelSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelSize.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSize.Location = new System.Drawing.Point(229, 510);
            this.m_labelSize.Name = "m_labelSize";
            this.m_labelSize.Size = new System.Drawing.Size(117, 21);
            this.m_labelSize.TabIndex = 4;
            this.m_labelSize.Text = "Original size:";
            this.m_labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelCountPoligon
            // 
            this.m_labelCountPoligon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelCountPoligon.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCountPoligon.Location = new System.Drawing.Point(-3, 510);
            this.m_labelCountPoligon.Name = "m_labelCountPoligon";
            this.m_labelCountPoligon.Size = new System.Drawing.Size(125, 21);
            this.m_labelCountPoligon.TabIndex = 2;
            this.m_labelCountPoligon.Text = "Polygons count:";
            this.m_labelCountPoligon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Import3DObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(857, 618);
            this.Controls.Add(this.m_labesizeValue);
            this.Controls.Add(this.m_labelSize);
            this.Controls.Add(this.m_labelCountPoligonsValue);
            this.Controls.Add(this.m_labelCountPoligon);
            this.Controls.Add(this.m_object3DViewer);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(770, 400);
            this.Name = "Import3DObjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import 3D objects";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
