/*
 * A dialog for editing the position point and direction vector of a GeoVariation. It uses two 2D
 * VectorHandleView editors, which start on the Front and Top planes, and a 3D preview that shows
 * the object with an arrow. LoadVariation must run before editing: it hands the object to both
 * editors, seeds the point (the stored position times 1000) and the vector, and builds the
 * preview. While a drag is in progress, each editor mirrors the point or vector into the other.
 * When the drag ends, the dialog stores the value and rebuilds the preview. OK copies the point
 * and vector into the variation and hides the dialog, and hiding clears the edit state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Geo;
using ObjectViewer;


namespace SanitaryBrowser
{
    public class AnimationAdvancedDialog : Priteza.Framework.UI.PritezaDialog
    {
        /// <summary>
        /// Loaded lazily through VectorModel and kept for the dialog's lifetime. Each arrow is made
        /// from a clone of it.
        /// </summary>
        private Object3D m_vectorModel;
        private VectorHandleView m_frontView;
        private VectorHandleView m_topView;
        private GridViewerBase m_previewView;
        /// <summary>
        /// Null means there is nothing to edit. LoadVariation and the end-of-drag handlers set it,
        /// and hiding the dialog clears it. CreateVectorObject and OnOkClick need both this and
        /// m_vector to have a value.
        /// </summary>
        private Point3D? m_point;
        private Vector3D? m_vector;
        private GeoVariation m_variation;
        /// <summary>
        /// Holds a clone of the loaded object. Each preview clones this group again before adding
        /// the arrow, so the group itself never gains children.
        /// </summary>
        private Object3DGroup m_objectGroup;
        private IContainer components;
        private AdvancedPanel advancedPanel1;
        private AdvancedPanel m_frontViewPanel;
        private AdvancedPanel advancedPanel4;
        private AdvancedPanel m_topViewPanel;
        private AdvancedPanel m_panelBottom;
        private Splitter splitter2;
        private AdvancedButton m_buttonOK;
        private AdvancedButton m_buttonCancel;
        private Splitter splitter1;
        private AdvancedComboBox m_topComboBox;
        private AdvancedComboBox m_frontComboBox;

        public AnimationAdvancedDialog()
        {
            // InitViews adds the editors to panels created here, so InitializeComponent must run
            // first.
            InitializeComponent();

            InitViews();
        }

        /// <summary>
        /// LoadVariation resets this to false, and OK sets it from HasChanges. It stays false if
        /// the dialog is closed any other way.
        /// </summary>
        public bool IsProprtisChanged { get; private set; }

        private Object3D VectorModel
        {
            get
            {
                // The model file is read on the first access only. Later arrows clone the cached
                // object.
                if (m_vectorModel == null)
                {
                    m_vectorModel = Loading.GeometryLoader.Load(Get.PritezaSettings.PritezaPath + @"\Data\3dengine\CoordinateSystem\vectorX.WRL");
                }
                return m_vectorModel;
            }
        }

        /// <summary>
        /// Both editors get the same grid settings and differ only in size and Plane. Each editor's
        /// live-change events go to its own mirroring handler, while both editors share the
        /// end-of-change handlers. This means the dialog state and the preview update only when a
        /// drag finishes.
        /// </summary>
        private void InitViews()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionPointDialog));
            this.m_frontView = new VectorHandleView();
            this.m_frontView.AutoScale = false;
            this.m_frontView.AutoScroll = true;
            this.m_frontView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_frontView.CenteringView = true;
            this.m_frontView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_frontView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_frontView.EnableDrawGrid = true;
            this.m_frontView.GraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Standard;
            this.m_frontView.GridColor = System.Drawing.Color.LightGray;
            this.m_frontView.GridDensity = 5D;
            this.m_frontView.GridOrigin = ((Priteza.Geom2D.Point2D)(resources.GetObject("m_frontView.GridOrigin")));
            this.m_frontView.InnerGraphicsScale = 1;
            this.m_frontView.IsInvertedCoordSystem = true;
            this.m_frontView.Location = new System.Drawing.Point(0, 0);
            this.m_frontView.Name = "m_frontView";
            this.m_frontView.RotateViewAngle = 0D;
            this.m_frontView.Size = new System.Drawing.Size(494, 676);
            this.m_frontView.TabIndex = 8;
            this.m_frontView.ToolSnapDistance = ((uint)(20));
            this.m_frontView.Plane = Alignment.Front;
            this.m_frontView.OnChangePointLocation += new VectorHandleView.PointChangedHandler(OnFrontPointChanging);
            this.m_frontView.OnEndChangePointLocation += new VectorHandleView.PointChangedHandler(OnPointChanged);
            this.m_frontView.OnChangeVector += new VectorHandleView.VectorChangedHandler(OnFrontVectorChanging);
            this.m_frontView.OnEndChangeVector += new VectorHandleView.VectorChangedHandler(OnVectorChanged);
            this.m_frontViewPanel.Controls.Add(this.m_frontView);
            this.m_topView = new VectorHandleView();
            this.m_topView.AutoScale = false;
            this.m_topView.AutoScroll = true;
            this.m_topView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_topView.CenteringView = true;
            this.m_topView.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_topView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_topView.EnableDrawGrid = true;
            this.m_topView.GraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Standard;
            this.m_topView.GridColor = System.Drawing.Color.LightGray;
            this.m_topView.GridDensity = 5D;
            this.m_topView.GridOrigin = ((Priteza.Geom2D.Point2D)(resources.GetObject("m_frontView.GridOrigin")));
            this.m_topView.InnerGraphicsScale = 1;
            this.m_topView.IsInvertedCoordSystem = true;
            this.m_topView.Location = new System.Drawing.Point(0, 0);
            this.m_topView.Name = "m_frontView";
            this.m_topView.RotateViewAngle = 0D;
            this.m_topView.Size = new System.Drawing.Size(494, 363);
            this.m_topView.TabIndex = 8;
            this.m_topView.ToolSnapDistance = ((uint)(20));
            this.m_topView.Plane = Alignment.Top;
            this.m_topView.OnChangePointLocation += new VectorHandleView.PointChangedHandler(OnTopPointChanging);
            this.m_topView.OnEndChangePointLocation += new VectorHandleView.PointChangedHandler(OnPointChanged);
            this.m_topView.OnChangeVector += new VectorHandleView.VectorChangedHandler(OnTopVectorChanging);
            this.m_topView.OnEndChangeVector += new VectorHandleView.VectorChangedHandler(OnVectorChanged);

            this.m_topViewPanel.Controls.Add(this.m_topView);
            this.m_previewView = new GridViewerBase(true);
            this.m_previewView.Dock = System.Windows.Forms.DockStyle.Fill;
            // The preview's background comes from the colour schema. On the next line the view
            // adapter is then given a colour with zero alpha.
            this.m_previewView.BackColor = ColorSchema.ObjectsPreviewBackColor;
            this.m_previewView.ReloadGrid();
            this.m_previewView.UseGrid = true;
            ((VeltaZa.Exporter.ViewAdapter)this.m_previewView.GetViewAdapter()).BackgroundColor = System.Drawing.Color.FromArgb(0, 80, 80, 80);
            this.advancedPanel4.Controls.Add(this.m_previewView);
        }

        protected override void InitForm()
        {
            base.InitForm();

            // Keeps each combo box drawn above the editor that fills the same panel.
            this.m_topComboBox.BringToFront();
            this.m_frontComboBox.BringToFront();
            // Both lists hold Top, Front, Side in that order. Index 0 (Top) and index 1 (Front)
            // therefore match the planes that InitViews gave the two editors.
            this.m_topComboBox.Items.Add(Alignment.Top);
            this.m_topComboBox.Items.Add(Alignment.Front);
            this.m_topComboBox.Items.Add(Alignment.Side);
            this.m_topComboBox.SelectedIndex = 0;
            // Subscribing after SelectedIndex is set means the initial selection does not reassign
            // the plane or refit the view.
            this.m_topComboBox.SelectedIndexChanged += new EventHandler(OnTopComboBoxSelectedIndexChanged);
            this.m_frontComboBox.Items.Add(Alignment.Top);
            this.m_frontComboBox.Items.Add(Alignment.Front);
            this.m_frontComboBox.Items.Add(Alignment.Side);
            this.m_frontComboBox.SelectedIndex = 1;
            this.m_frontComboBox.SelectedIndexChanged += new EventHandler(OnFrontComboBoxSelectedIndexChanged);
            SetIcons();
        }

        private void SetIcons()
        {
            this.m_buttonOK.Icon = Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Runs at the end of a vector drag in either editor and is the only place an edited vector
        /// reaches dialog state.
        /// </summary>
        private void OnVectorChanged(Priteza.Geom3D.Vector3D vector)
        {
            this.m_vector = vector;
            this.UpdatePreview();
        }

        private void OnTopVectorChanging(Priteza.Geom3D.Vector3D vector)
        {
            // Mirroring only: the dialog's m_vector and the preview stay unchanged until the drag
            // ends.
            this.m_frontView.SetVector(vector);
        }

        private void OnFrontVectorChanging(Priteza.Geom3D.Vector3D vector)
        {
            this.m_topView.SetVector(vector);
        }

        private void OnPointChanged(Priteza.Geom3D.Point3D point)
        {
            // Runs at the end of a point drag in either editor. The point is in the editors'
            // units, which are 1000 times the variation's position.
            this.m_point = point;
            this.UpdatePreview();
        }

        private void OnFrontPointChanging(Priteza.Geom3D.Point3D point)
        {
            // Keeps the other editor showing the dragged point live, without touching dialog
            // state.
            this.m_topView.SetPoint(point);
        }

        private void OnTopPointChanging(Priteza.Geom3D.Point3D point)
        {
            this.m_frontView.SetPoint(point);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // Fits each editor to its loaded object every time the dialog is shown.
                this.m_frontView.FitToAll();
                this.m_topView.FitToAll();
            }
            else
            {
                // m_variation is kept, so GetVariation still returns the edited variation after
                // the dialog is hidden.
                this.m_point = null;
                this.m_vector = null;
                this.m_objectGroup = null;
            }
        }

        internal void LoadVariation(GeoVariation geoVariation, Object3D object3D)
        {
            // The order matters: SetViewsFromVariation reads from the argument, while m_variation,
            // m_point and m_vector must all be set before CreateVectorObject can return an arrow.
            // For example, PosX 0.25 becomes a point X of 250.
            this.IsProprtisChanged = false;
            this.m_frontView.SetObject(object3D);
            this.m_topView.SetObject(object3D);
            this.SetViewsFromVariation(geoVariation);
            this.m_variation = geoVariation;
            this.m_objectGroup = new Object3DGroup();
            // The group holds a clone, so transforms applied to the preview do not reach the
            // object shown in the 2D editors.
            this.m_objectGroup.Children.Add(object3D.Clone());
            this.m_point = new Point3D(this.m_variation.PosX * 1000, this.m_variation.PosY * 1000, this.m_variation.PosZ * 1000);
            this.m_vector = this.m_variation.RotVector;
            Object3D vectorObject = this.CreateVectorObject();
            // A clone of the group receives the arrow, so arrows do not pile up in m_objectGroup
            // across updates.
            Object3DGroup m_object3dGroup = this.m_objectGroup.Clone() as Object3DGroup;
            if (vectorObject != null)
            {
                m_object3dGroup.Children.Add(vectorObject);
            }
            ((IObject3DViewer)this.m_previewView).ShowObject(m_object3dGroup);
        }

        private void SetViewsFromVariation(GeoVariation geoVariation)
        {
            // Scales the stored position by 1000 into editor units, the same conversion
            // LoadVariation applies to m_point.
            Point3D eogPoint = new Priteza.Geom3D.Point3D(geoVariation.PosX * 1000, geoVariation.PosY * 1000, geoVariation.PosZ * 1000);
            this.m_frontView.SetPointAndVector(eogPoint, geoVariation.RotVector);
            this.m_topView.SetPointAndVector(eogPoint, geoVariation.RotVector);
        }

        private Object3D CreateVectorObject()
        {
            // Returns null when there is no variation, point or vector. The preview is then shown
            // without an arrow.
            if (this.m_variation == null || !this.m_point.HasValue || !this.m_vector.HasValue)
            {
                return null;
            }
            Point3D eogPoint = this.m_point.Value;
            Vector3D eoeVector = this.m_vector.Value;
            // Cloning keeps the scale and transform off the cached model.
            Object3D m_object3d = this.VectorModel.Clone();
            m_object3d.Scale(0.15, 0.15, 0.15);
            // The arrow is placed at the edited point and turned toward a direction chosen by the
            // variation's TransformationType.
            Matrix4D matrix = Matrix4D.BuildTranslation(eogPoint.X, eogPoint.Y, eogPoint.Z);
            if (this.m_variation.TransformationType == TransformationTypes.Vector)
            {
                // For Vector variations, the arrow follows the negated edited vector, so (0,0,2)
                // gives the direction (0,0,-1).
                Vector3D eoeVector1 = new Priteza.Geom3D.Vector3D(eoeVector.X * -1, eoeVector.Y * -1, eoeVector.Z * -1);
                eoeVector1.Normalize();
                matrix *= Matrix4D.BuildRotationFromDirection(eoeVector1);
            }
            else if (this.m_variation.TransformationType == TransformationTypes.Center)
            {
                // For Center variations, the direction runs from the point toward the origin. A
                // point of (0,0,500) gives (0,0,-1), whatever the edited vector is.
                Vector3D eoeVector2 = new Priteza.Geom3D.Vector3D(eogPoint.X * -1, eogPoint.Y * -1, eogPoint.Z * -1);
                eoeVector2.Normalize();
                matrix *= Matrix4D.BuildRotationFromDirection(eoeVector2);
            }
            else
            {
                // Any other type uses the negated normal that GeoGeometryTransformation derives
                // from the variation.
                Vector3D v2 = GeoGeometryTransformation.GetPlaneNormal(this.m_variation) * -1;
                v2.Normalize();
                matrix *= Matrix4D.BuildRotationFromDirection(v2);
            }
            m_object3d.Transform = matrix;
            m_object3d.CompileTransform();
            return m_object3d;
        }

        /// <summary>
        /// Does nothing until LoadVariation has set a variation. Otherwise it repeats the preview
        /// build from LoadVariation with the current point and vector.
        /// </summary>
        private void UpdatePreview()
        {
            if (this.m_variation == null)
            {
                return;
            }
            Object3D vectorObject = this.CreateVectorObject();
            Object3DGroup m_object3dGroup = this.m_objectGroup.Clone() as Object3DGroup;
            if (vectorObject != null)
            {
                m_object3dGroup.Children.Add(vectorObject);
            }
            ((IObject3DViewer)this.m_previewView).ShowObject(m_object3dGroup);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // If any part of the edit state is missing, the variation is left untouched, but the
            // dialog still hides.
            if (this.m_point.HasValue && this.m_variation != null && this.m_vector.HasValue)
            {
                // HasChanges must run before the setters below, because it compares against the
                // variation's current values.
                this.IsProprtisChanged = this.HasChanges();
                // The point is written back in view units; the callers (GeoVariationForm,
                // TransformationDialog) divide it by 1000 on the way back.
                this.m_variation.SetPosX(this.m_point.Value.X);
                this.m_variation.SetPosY(this.m_point.Value.Y);
                this.m_variation.SetPosZ(this.m_point.Value.Z);
                // The variation is the same instance that was passed to LoadVariation and that
                // GetVariation returns, so callers see these writes directly.
                this.m_variation.SetRotVector(this.m_vector.Value);
            }
            this.Hide();

        }

        private bool HasChanges()
        {
            // The position is compared in view units, so the stored position is scaled by 1000 in
            // the same way as on load.
            if (this.m_variation.PosX * 1000 != this.m_point.Value.X)
            {
                return true;
            }
            if (this.m_variation.PosY * 1000 != this.m_point.Value.Y)
            {
                return true;
            }
            if (this.m_variation.PosZ * 1000 != this.m_point.Value.Z)
            {
                return true;
            }
            // The vector is compared with the != operator of its type.
            if (this.m_variation.RotVector != this.m_vector.Value)
            {
                return true;
            }
            return false;
        }

        private void OnFrontComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only changes which plane this editor shows and then refits it. The point and vector
            // remain the same.
            this.m_frontView.Plane = (Alignment)this.m_frontComboBox.SelectedItem;
            this.m_frontView.FitToAll();

        }

        private void OnTopComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_topView.Plane = (Alignment)this.m_topComboBox.SelectedItem;
            this.m_topView.FitToAll();
        }

        internal GeoVariation GetVariation()
        {
            // Returns the instance passed to LoadVariation, after any changes OK has written into
            // it.
            return this.m_variation;
        }
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in the code shown, so only base disposal does any work
            // there.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.advancedPanel1 = new AdvancedPanel();
            this.advancedPanel4 = new AdvancedPanel();
            this.splitter2 = new Splitter();
            this.m_topViewPanel = new AdvancedPanel();
            this.m_topComboBox = new AdvancedComboBox();
            this.m_frontViewPanel = new AdvancedPanel();
            this.m_frontComboBox = new AdvancedComboBox();
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonOK = new AdvancedButton();
            this.splitter1 = new Splitter();
            this.advancedPanel1.SuspendLayout();
            this.m_topViewPanel.SuspendLayout();
            this.m_frontViewPanel.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Advanced3DBorder = false;
            this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel1.BottomBorder = false;
            this.advancedPanel1.Controls.Add(this.advancedPanel4);
            this.advancedPanel1.Controls.Add(this.splitter2);
            this.advancedPanel1.Controls.Add(this.m_topViewPanel);
            this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel1.IgnoreSkin = false;
            this.advancedPanel1.IsCurrent = false;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel1.Margin = new System.Windows.Forms.Padding(6);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.NeedPaintDeepness = false;
            this.advancedPanel1.Size = new System.Drawing.Size(1200, 1505);
            this.advancedPanel1.TabIndex = 0;
            this.advancedPanel1.TopBorder = false;
            this.advancedPanel1.UseGradient = false;
            // 
            // advancedPanel4
            // 
            this.advancedPanel4.Advanced3DBorder = false;
            this.advancedPanel4.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel4.BottomBorder = false;
            this.advancedPanel4.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPanel4.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel4.IgnoreSkin = false;
            this.advancedPanel4.IsCurrent = false;
            this.advancedPanel4.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel4.Margin = new System.Windows.Forms.Padding(6);
            this.advancedPanel4.Name = "advancedPanel4";
            this.advancedPanel4.NeedPaintDeepness = false;
            this.advancedPanel4.Size = new System.Drawing.Size(1200, 718);
            this.advancedPanel4.TabIndex = 1;
            this.advancedPanel4.TopBorder = false;
            this.advancedPanel4.UseGradient = false;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 718);
            this.splitter2.Margin = new System.Windows.Forms.Padding(6);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(1200, 12);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            // 
            // m_topViewPanel
            // 
            this.m_topViewPanel.Advanced3DBorder = false;
            this.m_topViewPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_topViewPanel.BottomBorder = false;
            this.m_topViewPanel.Controls.Add(this.m_topComboBox);
            this.m_topViewPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_topViewPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_topViewPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_topViewPanel.IgnoreSkin = false;
            this.m_topViewPanel.IsCurrent = false;
            this.m_topViewPanel.Location = new System.Drawing.Point(0, 730);
            this.m_topViewPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_topViewPanel.Name = "m_topViewPanel";
            this.m_topViewPanel.NeedPaintDeepness = false;
            this.m_topViewPanel.Size = new System.Drawing.Size(1200, 775);
            this.m_topViewPanel.TabIndex = 0;
            this.m_topViewPanel.TopBorder = false;
            this.m_topViewPanel.UseGradient = false;
            // 
            // m_topComboBox
            // 
            this.m_topComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_topComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_topComboBox.DrawText = true;
            this.m_topComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_topComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_topComboBox.FormattingEnabled = true;
            this.m_topComboBox.ItemImageShift = 0;
            this.m_topComboBox.ItemTextShift = 0F;
            this.m_topComboBox.Location = new System.Drawing.Point(24, 12);
            this.m_topComboBox.Margin = new System.Windows.Forms.Padding(6);
            this.m_topComboBox.Name = "m_topComboBox";
            this.m_topComboBox.Size = new System.Drawing.Size(252, 33);
            this.m_topComboBox.TabIndex = 1;
            // 
            // m_frontViewPanel
            // 
            this.m_frontViewPanel.Advanced3DBorder = false;
            this.m_frontViewPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_frontViewPanel.BottomBorder = false;
            this.m_frontViewPanel.Controls.Add(this.m_frontComboBox);
            this.m_frontViewPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_frontViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_frontViewPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_frontViewPanel.IgnoreSkin = false;
            this.m_frontViewPanel.IsCurrent = false;
            this.m_frontViewPanel.Location = new System.Drawing.Point(1212, 0);
            this.m_frontViewPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_frontViewPanel.Name = "m_frontViewPanel";
            this.m_frontViewPanel.NeedPaintDeepness = false;
            this.m_frontViewPanel.Size = new System.Drawing.Size(1200, 1505);
            this.m_frontViewPanel.TabIndex = 0;
            this.m_frontViewPanel.TopBorder = false;
            this.m_frontViewPanel.UseGradient = false;
            // 
            // m_frontComboBox
            // 
            this.m_frontComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_frontComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_frontComboBox.DrawText = true;
            this.m_frontComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_frontComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_frontComboBox.FormattingEnabled = true;
            this.m_frontComboBox.ItemImageShift = 0;
            this.m_frontComboBox.ItemTextShift = 0F;
            this.m_frontComboBox.Location = new System.Drawing.Point(12, 23);
            this.m_frontComboBox.Margin = new System.Windows.Forms.Padding(6);
            this.m_frontComboBox.Name = "m_frontComboBox";
            this.m_frontComboBox.Size = new System.Drawing.Size(252, 33);
            this.m_frontComboBox.TabIndex = 0;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOK);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1505);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(2412, 162);
            this.m_panelBottom.TabIndex = 1;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Clear;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Clear;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconID = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(2116, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(148, 162);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.PressOnFull;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.ActiveTextColor = false;
            this.m_buttonOK.AdvancedMode = false;
            this.m_buttonOK.AutoCheck = false;
            this.m_buttonOK.AutoScaleIcon = false;
            this.m_buttonOK.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOK.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Clear;
            this.m_buttonOK.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Clear;
            this.m_buttonOK.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOK.Checked = false;
            this.m_buttonOK.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOK.Description = "";
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.DisabledIcon = null;
            this.m_buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOK.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonOK.Icon = null;
            this.m_buttonOK.IconID = null;
            this.m_buttonOK.IconMouseDown = null;
            this.m_buttonOK.IconMouseOver = null;
            this.m_buttonOK.Id = null;
            this.m_buttonOK.IgnoreSkin = false;
            this.m_buttonOK.Location = new System.Drawing.Point(2264, 0);
            this.m_buttonOK.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.OneLine = false;
            this.m_buttonOK.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOK.ShowDialogIndicator = false;
            this.m_buttonOK.ShowMenuIndicator = false;
            this.m_buttonOK.ShowSettingsIndicator = false;
            this.m_buttonOK.Size = new System.Drawing.Size(148, 162);
            this.m_buttonOK.Style = Priteza.Framework.Skin.Controls.ButtonStyles.PressOnFull;
            this.m_buttonOK.TabIndex = 1;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOK.TextAntiAlias = false;
            this.m_buttonOK.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonOK.TextOffset = 0;
            this.m_buttonOK.UseOverline = false;
            this.m_buttonOK.UseRightLine = false;
            this.m_buttonOK.UseVisualStyleBackColor = true;
            this.m_buttonOK.Click += new EventHandler(OnOkClick);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(1200, 0);
            this.splitter1.Margin = new System.Windows.Forms.Padding(6);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(12, 1505);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // SetAnimationAdvancedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2412, 1667);
            this.Controls.Add(this.m_frontViewPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.advancedPanel1);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "SetAnimationAdvancedForm";
            this.Text = "SetAnimationAdvancedForm";
            this.advancedPanel1.ResumeLayout(false);
            this.m_topViewPanel.ResumeLayout(false);
            this.m_frontViewPanel.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// The position and direction dialog of a geometry variation: the 2D editor of
    /// AnimationAdvancedDialog on the variation's assembly. OK leaves the edited position (in
    /// metres, as the variation keeps it) and direction in the variation given to
    /// LoadAssemblyVariation.
    /// </summary>
    public class TransformationDialog : AnimationAdvancedDialog
    {
        /// <summary>
        /// The variation from the last LoadAssemblyVariation call. It is cleared after its position
        /// has been converted once.
        /// </summary>
        private GeoVariation m_target;

        /// <summary>
        /// Scales the built assembly by 1000 so it matches the editor units that LoadVariation uses
        /// for the position.
        /// </summary>
        public void LoadAssemblyVariation(Priteza.Datamodel.Drametro.Geo.Baugruppe assembly, Priteza.Datamodel.Drametro.DrametroObject drametroObject, GeoVariation variation)
        {
            m_target = variation;
            // The 2D editor works in millimetres, as in GeoVariationForm.
            Object3D model = PreviewBuilder.BuildAssembly(assembly, drametroObject, null);
            model.Scale(1000, 1000, 1000);
            LoadVariation(variation, model);
        }

        /// <summary>
        /// Runs after the base class has cleared the edit state. It relies on the OK button's
        /// DialogResult of OK to tell an accepted edit from any other close.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // OK writes the position back in millimetres before hiding the dialog.
            if (!Visible && DialogResult == DialogResult.OK && m_target != null)
            {
                // Returns the position to metres: 250 written by OK becomes 0.25.
                m_target.PosX /= 1000;
                m_target.PosY /= 1000;
                m_target.PosZ /= 1000;
                // Clearing the target stops a later hide with the same DialogResult from dividing
                // the position a second time.
                m_target = null;
            }
        }
    }
}
