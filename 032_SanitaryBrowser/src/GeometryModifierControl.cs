/*
 * Hosts a 3D viewer above a panel of spinners and buttons that edit a material object in place:
 * rotate about each axis, resize along one axis or uniformly, mirror, flip faces and rebuild
 * normals. SetMaterial keeps the passed object and a clone of it. Every edit works on the clone,
 * which GetProcessedMaterial returns, and after each edit a fresh copy of the clone is shown in
 * the viewer. The viewer is only created by EnsureInitialized, which must run before SetMaterial,
 * SetObject3D or ResetState, since all three draw through it. The size handlers share the
 * DoEventHandler flag, which is cleared whenever code writes the spinners, so those writes do not
 * rescale the geometry again.
 */
using System;
using System.Windows.Forms;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.ComponentModel;
using Priteza.Datamodel.Sani;
using VeltaZa.Exporter;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using ObjectViewer;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
	public class GeometryModifierControl : UserControl
	{
		/// <summary>
		/// Last spinner value already applied for each axis, in degrees, so a rotate handler
		/// applies only the step between this and the new value.
		/// </summary>
		private decimal m_previousRotateX = 0;
		private decimal m_previousRotateY = 0;
		private decimal m_previousRotateZ = 0;
		/// <summary>
		/// Guards EnsureInitialized so the viewer is created and added to the top panel at most
		/// once.
		/// </summary>
		private bool m_initialized = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer m_components;

		private Priteza.Framework.Skin.Controls.AdvancedPanel m_groupBox;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelSmoothThreshold;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericSmoothThreshold;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFlipFaces;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRecalculateNormals;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonFlipZ;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonFlipY;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonFlipX;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonFlip;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelWidth;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericWidth;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericThickness;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelHeight;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericHeight;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelThickness;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonLock;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByX;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotateOnZ;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByZ;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotateOnY;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownRotateByY;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRotateOnX;
		private Panel m_panelTop;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelInfo;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelCountPoligons;
		private Splitter m_splitterBottom;

		public GeometryModifierControl()
		{
			InitializeComponent();
			try
			{
				// Icon loading errors are reported rather than rethrown, so the control is still
				// built, just without icons.
				UpdateIcons();
			}
			catch(Exception e)
			{
				ErrorManager.Report("GeometryEditorControl::Constructor", "", e, "", true);
			}
			// Icons are reloaded on every theme change, so they follow the active skin.
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			UpdateIcons();
		}


		private void UpdateIcons()
		{
			m_buttonLock.Icon = Get.SkinManager.GetIconById("Main\\locked_24.ico", 24);
			m_buttonLock.DisabledIcon = Get.SkinManager.GetIconById("Main\\locked_24.ico", 24);
			m_buttonRecalculateNormals.Icon = Get.SkinManager.GetIconById("MaterialEditor\\Recalculate_Normals.ico", 24);
			m_buttonFlip.Icon = Get.SkinManager.GetIconById("Modifiers\\Flip_geometry.ico", 24);
			m_buttonFlipFaces.Icon = Get.SkinManager.GetIconById("Modifiers\\Flip_faces.ico", 24);
		}

		/// <summary>
		/// The object passed to SetMaterial, kept as given; edits never touch it.
		/// </summary>
		private MaterialObejct3D OrifinalMaterialObejct3D{ get; set; }

		/// <summary>
		/// Working clone that every edit changes and GetProcessedMaterial returns; null after
		/// ResetState or SetObject3D, which makes the rotate and size handlers return early.
		/// </summary>
		private MaterialObejct3D ProccessedMaterialObejct3D{ get; set; }

		public event GeometryChangedHandler GeometryChanged;

		/// <summary>
		/// False while code writes the size spinners, so their ValueChanged handlers skip
		/// rescaling; true once loading ends.
		/// </summary>
		private bool DoEventHandler { get; set; }

		public void EnsureInitialized()
		{
			if (m_initialized == false)
			{
				InitializeViewer();
				m_initialized = true;
			}
		}

		private void InitializeViewer()
		{
			this.m_viewer = new Object3DViewerControl(true);
			this.m_panelTop.Controls.Add(this.m_viewer);
			this.m_viewer.Dock = DockStyle.Fill;
			// The viewer is added after the labels and docked to fill the panel, so the polygon
			// count label is raised to stay visible above it.
			this.m_labelCountPoligons.BringToFront();
		}

		private Object3DViewerControl m_viewer;

		private void ConfigureViewer()
		{
			((ViewAdapter)this.m_viewer.GetViewAdapter()).BackgroundColor = System.Drawing.Color.FromArgb(0, 80, 80, 80);
			((IObject3DViewer)this.m_viewer).Reset((float)(System.Math.PI / 8), -(float)(System.Math.PI / 8), 550F);
			// Alpha is 0 here, matching the colour ShowObject gives this label.
			this.m_labelCountPoligons.BackColor = System.Drawing.Color.FromArgb(0, 80, 80, 80);
		}

		public void ResetState()
		{
			// The previous values are zeroed before the spinners, so if setting a spinner raises
			// its rotate handler, the step is 0 - 0 and no rotation is applied to the object still
			// loaded.
			this.m_previousRotateX = 0M;
			this.m_previousRotateY = 0M;
			this.m_previousRotateZ = 0M;

			this.m_numericUpDownRotateByX.Value = 0M;
			this.m_numericUpDownRotateByY.Value = 0M;
			this.m_numericUpDownRotateByZ.Value = 0M;

			OrifinalMaterialObejct3D = null;
			ProccessedMaterialObejct3D = null;

			// Clears the viewer and the count label and shows the info label; needs the viewer
			// created by EnsureInitialized.
			ShowObject(null);
		}

		public void SetMaterial(MaterialObejct3D material)
		{
			ResetState();
			this.OrifinalMaterialObejct3D = material;
			// All edits go to this clone, so the caller's object stays unchanged until it fetches
			// the processed one.
			this.ProccessedMaterialObejct3D = ((Object3D)material).Clone() as MaterialObejct3D;
			// Writing the size spinners in UpdateBoundingBox would otherwise call the size
			// handlers and rescale the fresh clone.
			this.DoEventHandler = false;
			UpdateBoundingBox();
			// The viewer gets its own copy, not the working clone, so later edits show only
			// through UpdateViewer.
			this.ShowObject(((Object3D)material).Clone());
			ConfigureViewer();
			this.DoEventHandler = true;
		}

		public void SetObject3D(Object3D object3D)
		{
			ResetState();
			this.DoEventHandler = false;
			// Shows only a copy for viewing; the working clone stays null, so the handlers that
			// test it do nothing.
			this.ShowObject(object3D.Clone());
			ConfigureViewer();
			this.DoEventHandler = true;
		}

		public MaterialObejct3D GetProcessedMaterial()
		{
			return (this.ProccessedMaterialObejct3D as MaterialObejct3D);
		}

		private void UpdateBoundingBox()
		{
			BoundingBox boundingBox = ((Object3D)this.ProccessedMaterialObejct3D).CalculateBoundingBox();
			m_numericWidth.Value = Convert.ToDecimal(boundingBox.SizeX);
			// The spinner labelled Size Z shows the Z extent and the one labelled Size Y shows the
			// Y extent, so the Height and Thickness field names map to Z and Y.
			m_numericHeight.Value = Convert.ToDecimal(boundingBox.SizeZ);//Height for Object3D
			m_numericThickness.Value = Convert.ToDecimal(boundingBox.SizeY);//Depth for Object3D
		}

		private void ShowObject(Object3D object3D)
		{
			((IObject3DViewer)this.m_viewer).ShowObject(object3D);
			this.m_viewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
			// The hint label is shown only when nothing is displayed, with the viewer's background
			// behind it.
			this.m_labelInfo.Visible = object3D == null;
			this.m_labelInfo.BackColor = this.m_viewer.BackColor;
			if (object3D == null)
			{
				this.m_labelCountPoligons.Text = "";
				return;
			}
			this.m_labelCountPoligons.Text = DrametroResourceStrings.POLIGONS + ": " + object3D.GetCountPolygons().ToString();
			this.m_labelCountPoligons.BackColor = System.Drawing.Color.FromArgb(0, 80, 80, 80);
		}

		private void UpdateViewer(bool doUpdate = true)
		{
			// A clone is shown each time, so the viewer never holds the working object itself.
			ShowObject(this.ProccessedMaterialObejct3D != null ? ((Object3D)(ProccessedMaterialObejct3D)).Clone() : null);
		}

		private void OnFlipClick(Object sender, EventArgs e)
		{
			// Mirrors the working geometry in place along the axes whose radio buttons are
			// checked.
			FlipGeometry(this.ProccessedMaterialObejct3D.Geometry as IndexedFaceSet, this.m_radioButtonFlipX.Checked, this.m_radioButtonFlipY.Checked, this.m_radioButtonFlipZ.Checked);
			UpdateViewer();
		}

		public static void FlipGeometry(IndexedFaceSet ifs, bool reverseX, bool reverseY, bool reverseZ)
		{
			ifs.Flip(reverseX, reverseY, reverseZ);
		}

		private void OnRotateXChanged(Object sender, EventArgs e)
		{
			if (this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			// Spinner in degrees to radians, as previous minus current: moving from 0 to 30 gives
			// (0 - 30) * pi/180, about -0.524 rad.
			double dPhi = (double)(this.m_previousRotateX - this.m_numericUpDownRotateByX.Value) * 0.017453292519943295;

			// Transform is set to this single step rather than combined with earlier rotations,
			// and CompileTransform is called at once, so each call applies only the change since
			// the last value.
			this.ProccessedMaterialObejct3D.Transform = Matrix4D.BuildRotationX(dPhi);
			this.ProccessedMaterialObejct3D.CompileTransform();
			// Stored only after the step is applied, so the next change is measured from here.
			m_previousRotateX = m_numericUpDownRotateByX.Value;
			this.UpdateViewer(true);
		}

		private void OnRotateYChanged(Object sender, EventArgs e)
		{
			if (this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			// Same step rule as the X handler, about Y: moving from 30 to 45 applies (30 - 45) *
			// pi/180, about -0.262 rad.
			double dPhi = (double)(this.m_previousRotateY - this.m_numericUpDownRotateByY.Value) * 0.017453292519943295;

			this.ProccessedMaterialObejct3D.Transform = Matrix4D.BuildRotationY(dPhi);
			this.ProccessedMaterialObejct3D.CompileTransform();
			m_previousRotateY = m_numericUpDownRotateByY.Value;
			UpdateViewer(true);
		}

		private void OnRotateZChanged(Object sender, EventArgs e)
		{
			if (this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			// Same step rule as the X handler, about Z.
			double dPhi = (double)(this.m_previousRotateZ - this.m_numericUpDownRotateByZ.Value) * 0.017453292519943295;

			this.ProccessedMaterialObejct3D.Transform = Matrix4D.BuildRotationZ(dPhi);
			this.ProccessedMaterialObejct3D.CompileTransform();
			m_previousRotateZ = m_numericUpDownRotateByZ.Value;
			UpdateViewer(true);
		}

		private void OnWidthChanged(Object sender, EventArgs e)
		{
			if ((DoEventHandler) == false || this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			// The current X extent is measured again from the geometry, so the factor is new value
			// over actual size, not over the spinner's last value.
			BoundingBox boundingBox = this.ProccessedMaterialObejct3D.CalculateBoundingBox();
			ResizeMaterial(this.ProccessedMaterialObejct3D, boundingBox.SizeX, Convert.ToDouble(this.m_numericWidth.Value), Vector3D.OrtX, this.m_buttonLock.Checked);
			try
			{
				// UpdateBoundingBox writes all three size spinners; the flag stops those writes
				// from calling the size handlers again, and finally restores it even if an update
				// throws.
				this.DoEventHandler = false;
				UpdateBoundingBox();
				UpdateViewer();
			}
			finally
			{
				this.DoEventHandler = true;
			}
		}

		private void OnThicknessChanged(Object sender, EventArgs e)
		{
			if ((DoEventHandler) == false || this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			BoundingBox boundingBox = this.ProccessedMaterialObejct3D.CalculateBoundingBox();
			// Same flow as the width handler, along Y, the axis shown in the thickness spinner.
			ResizeMaterial(this.ProccessedMaterialObejct3D, boundingBox.SizeY, Convert.ToDouble(this.m_numericThickness.Value), Vector3D.OrtY, this.m_buttonLock.Checked);
			try
			{
				this.DoEventHandler = false;
				UpdateBoundingBox();
				UpdateViewer();
			}
			finally
			{
				this.DoEventHandler = true;
			}
		}

		private void OnHeightChanged(Object sender, EventArgs e)
		{
			if ((DoEventHandler) == false || this.ProccessedMaterialObejct3D == null)
			{
				return;
			}
			BoundingBox boundingBox = this.ProccessedMaterialObejct3D.CalculateBoundingBox();
			// Same flow as the width handler, along Z, the axis shown in the height spinner.
			ResizeMaterial(this.ProccessedMaterialObejct3D, boundingBox.SizeZ, Convert.ToDouble(this.m_numericHeight.Value), Vector3D.OrtZ, this.m_buttonLock.Checked);
			try
			{
				this.DoEventHandler = false;
				UpdateBoundingBox();
				UpdateViewer();
			}
			finally
			{
				this.DoEventHandler = true;
			}
		}

		private static Vector3D ResizeMaterial(MaterialObejct3D material, double oldSize, double newSize, Vector3D sizeSense, bool proportional)
		{
			double num;
			// Scale factor for the chosen axis, e.g. 100 to 150 gives 1.5.
			num = Convert.ToDouble(newSize) / oldSize;
			Vector3D vector3D;
			if (proportional == true)
			{
				// With the lock button on, all three axes take the same factor, so 1.5 gives (1.5,
				// 1.5, 1.5).
				vector3D = new Vector3D(num, num, num);
			}
			else
			{
				// Keeps 1 on the other axes and puts the factor on the chosen one: with the X unit
				// vector and 1.5, (1,1,1) - (1,0,0) + (1.5,0,0) = (1.5,1,1).
				vector3D = new Vector3D(1.0, 1.0, 1.0) - sizeSense + sizeSense * num;
			}
			ScaleGeometry(material.Geometry as IndexedFaceSet, (float)vector3D.X, (float)vector3D.Y, (float)vector3D.Z);
			// Returns the factors rounded through float, as they were passed to the geometry.
			return new Vector3D((double)((float)vector3D.X), (double)((float)vector3D.Y), (double)((float)vector3D.Z));
		}

		private static void ScaleGeometry(IndexedFaceSet ifs, float sx, float sy, float sz)
		{
			// Zero offsets with the three factors, so the geometry is only scaled.
			ifs.Transfrom(0.0f, 0.0f, 0.0f, sx, sy, sz);
		}

		private void OnRecalculateNormalsClick(Object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				// Spinner degrees to radians; the default 55 gives 55 * pi / 180, about 0.96.
				Double? value = Math.PI * Convert.ToDouble(this.m_numericSmoothThreshold.Value) / 180;
				RebuildNormals2(this.ProccessedMaterialObejct3D.Geometry as IndexedFaceSet, value);
				UpdateViewer();
			}
		}

		public static void RebuildNormals2(IndexedFaceSet indexedFaceSet, Double? angleThreshold = null)
		{
			// A null threshold uses the overload without one; the click handler always passes a
			// value.
			if (angleThreshold == null)
			{
				indexedFaceSet.RebuildNormals();
			}
			else
			{
				indexedFaceSet.RebuildNormals(angleThreshold.Value); //generate smooth normals with angleThreshold for SmoothThreshold
			}
		}

		private void OnFlipFacesClick(Object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				(this.ProccessedMaterialObejct3D.Geometry as IndexedFaceSet).FlipFaces();
				UpdateViewer();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (this.m_components != null)
				{
					// Releases the designer container; the viewer is a child of the top panel, so
					// it is disposed with the controls.
					this.m_components.Dispose();
				}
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
			this.m_groupBox = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_labelSmoothThreshold = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericSmoothThreshold = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_buttonFlipFaces = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonRecalculateNormals = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_radioButtonFlipZ = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioButtonFlipY = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioButtonFlipX = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_buttonFlip = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_labelWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericWidth = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_numericThickness = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelHeight = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericHeight = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelThickness = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_buttonLock = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_numericUpDownRotateByX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelRotateOnZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericUpDownRotateByZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelRotateOnY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_numericUpDownRotateByY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelRotateOnX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_labelInfo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_labelCountPoligons = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_splitterBottom = new System.Windows.Forms.Splitter();
			this.m_groupBox.SuspendLayout();
			this.m_panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBox
			// 
			this.m_groupBox.Advanced3DBorder = false;
			this.m_groupBox.AutoScroll = true;
			this.m_groupBox.BackColorGradient = System.Drawing.Color.White;
			this.m_groupBox.BottomBorder = false;
			this.m_groupBox.Controls.Add(this.m_labelSmoothThreshold);
			this.m_groupBox.Controls.Add(this.m_numericSmoothThreshold);
			this.m_groupBox.Controls.Add(this.m_buttonFlipFaces);
			this.m_groupBox.Controls.Add(this.m_buttonRecalculateNormals);
			this.m_groupBox.Controls.Add(this.m_radioButtonFlipZ);
			this.m_groupBox.Controls.Add(this.m_radioButtonFlipY);
			this.m_groupBox.Controls.Add(this.m_radioButtonFlipX);
			this.m_groupBox.Controls.Add(this.m_buttonFlip);
			this.m_groupBox.Controls.Add(this.m_labelWidth);
			this.m_groupBox.Controls.Add(this.m_numericWidth);
			this.m_groupBox.Controls.Add(this.m_numericThickness);
			this.m_groupBox.Controls.Add(this.m_labelHeight);
			this.m_groupBox.Controls.Add(this.m_numericHeight);
			this.m_groupBox.Controls.Add(this.m_labelThickness);
			this.m_groupBox.Controls.Add(this.m_buttonLock);
			this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByX);
			this.m_groupBox.Controls.Add(this.m_labelRotateOnZ);
			this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByZ);
			this.m_groupBox.Controls.Add(this.m_labelRotateOnY);
			this.m_groupBox.Controls.Add(this.m_numericUpDownRotateByY);
			this.m_groupBox.Controls.Add(this.m_labelRotateOnX);
			this.m_groupBox.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_groupBox.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_groupBox.IgnoreSkin = false;
			this.m_groupBox.IsCurrent = false;
			this.m_groupBox.Location = new System.Drawing.Point(0, 307);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.NeedPaintDeepness = false;
			this.m_groupBox.Size = new System.Drawing.Size(361, 466);
			this.m_groupBox.TabIndex = 28;
			this.m_groupBox.TopBorder = false;
			this.m_groupBox.UseGradient = false;
			// 
			// m_labelSmoothThreshold
			// 
			this.m_labelSmoothThreshold.BackColor = System.Drawing.Color.Transparent;
			this.m_labelSmoothThreshold.Location = new System.Drawing.Point(5, 319);
			this.m_labelSmoothThreshold.Name = "m_labelSmoothThreshold";
			this.m_labelSmoothThreshold.Size = new System.Drawing.Size(103, 25);
			this.m_labelSmoothThreshold.TabIndex = 74;
			this.m_labelSmoothThreshold.Text = "Smooth threshold";
			this.m_labelSmoothThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericSmoothThreshold
			// 
			this.m_numericSmoothThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericSmoothThreshold.BackColor = System.Drawing.Color.White;
			this.m_numericSmoothThreshold.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericSmoothThreshold.DecimalPlaces = 0;
			this.m_numericSmoothThreshold.DefaultIncrement = null;
			this.m_numericSmoothThreshold.Empty = false;
			this.m_numericSmoothThreshold.Increment = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericSmoothThreshold.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericSmoothThreshold.IsIncrementOnMouseWheel = true;
			this.m_numericSmoothThreshold.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			30,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			90,
			0,
			0,
			0})
			};
			this.m_numericSmoothThreshold.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericSmoothThreshold.Location = new System.Drawing.Point(114, 322);
			this.m_numericSmoothThreshold.Maximum = new decimal(new int[] {
			180,
			0,
			0,
			0});
			this.m_numericSmoothThreshold.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericSmoothThreshold.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_numericSmoothThreshold.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericSmoothThreshold.Name = "m_numericSmoothThreshold";
			this.m_numericSmoothThreshold.QuickMode = false;
			this.m_numericSmoothThreshold.ReadOnly = false;
			this.m_numericSmoothThreshold.Size = new System.Drawing.Size(212, 20);
			this.m_numericSmoothThreshold.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericSmoothThreshold.TabIndex = 73;
			this.m_numericSmoothThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericSmoothThreshold.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericSmoothThreshold.UseUnitsFromSettings = false;
			this.m_numericSmoothThreshold.Value = new decimal(new int[] {
			55,
			0,
			0,
			0});
			this.m_numericSmoothThreshold.ValueHidden = false;
			this.m_numericSmoothThreshold.VisibleButtons = true;
			this.m_numericSmoothThreshold.VisibleIncrementButton = true;
			this.m_numericSmoothThreshold.VisibleUnit = false;
			// 
			// m_buttonFlipFaces
			// 
			this.m_buttonFlipFaces.ActiveTextColor = false;
			this.m_buttonFlipFaces.AdvancedMode = false;
			this.m_buttonFlipFaces.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonFlipFaces.AutoCheck = false;
			this.m_buttonFlipFaces.AutoScaleIcon = false;
			this.m_buttonFlipFaces.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonFlipFaces.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonFlipFaces.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonFlipFaces.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonFlipFaces.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonFlipFaces.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonFlipFaces.Checked = false;
			this.m_buttonFlipFaces.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonFlipFaces.Description = "";
			this.m_buttonFlipFaces.DisabledIcon = null;
			this.m_buttonFlipFaces.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonFlipFaces.Icon = null;
			this.m_buttonFlipFaces.IconMouseDown = null;
			this.m_buttonFlipFaces.IconMouseOver = null;
			this.m_buttonFlipFaces.Id = null;
			this.m_buttonFlipFaces.IgnoreSkin = false;
			this.m_buttonFlipFaces.Location = new System.Drawing.Point(19, 351);
			this.m_buttonFlipFaces.Name = "m_buttonFlipFaces";
			this.m_buttonFlipFaces.OneLine = false;
			this.m_buttonFlipFaces.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonFlipFaces.ShowDialogIndicator = false;
			this.m_buttonFlipFaces.ShowMenuIndicator = false;
			this.m_buttonFlipFaces.ShowSettingsIndicator = false;
			this.m_buttonFlipFaces.Size = new System.Drawing.Size(307, 36);
			this.m_buttonFlipFaces.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonFlipFaces.TabIndex = 71;
			this.m_buttonFlipFaces.Text = "Flip faces";
			this.m_buttonFlipFaces.TextAntiAlias = false;
			this.m_buttonFlipFaces.TextOffset = 0;
			this.m_buttonFlipFaces.UseOverline = false;
			this.m_buttonFlipFaces.UseRightLine = false;
			this.m_buttonFlipFaces.UseVisualStyleBackColor = false;
			this.m_buttonFlipFaces.Click += new System.EventHandler(this.OnFlipFacesClick);
			// 
			// m_buttonRecalculateNormals
			// 
			this.m_buttonRecalculateNormals.ActiveTextColor = false;
			this.m_buttonRecalculateNormals.AdvancedMode = false;
			this.m_buttonRecalculateNormals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonRecalculateNormals.AutoCheck = false;
			this.m_buttonRecalculateNormals.AutoScaleIcon = false;
			this.m_buttonRecalculateNormals.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonRecalculateNormals.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonRecalculateNormals.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonRecalculateNormals.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonRecalculateNormals.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonRecalculateNormals.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonRecalculateNormals.Checked = false;
			this.m_buttonRecalculateNormals.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonRecalculateNormals.Description = "";
			this.m_buttonRecalculateNormals.DisabledIcon = null;
			this.m_buttonRecalculateNormals.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonRecalculateNormals.Icon = null;
			this.m_buttonRecalculateNormals.IconMouseDown = null;
			this.m_buttonRecalculateNormals.IconMouseOver = null;
			this.m_buttonRecalculateNormals.Id = null;
			this.m_buttonRecalculateNormals.IgnoreSkin = false;
			this.m_buttonRecalculateNormals.Location = new System.Drawing.Point(19, 280);
			this.m_buttonRecalculateNormals.Name = "m_buttonRecalculateNormals";
			this.m_buttonRecalculateNormals.OneLine = false;
			this.m_buttonRecalculateNormals.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonRecalculateNormals.ShowDialogIndicator = false;
			this.m_buttonRecalculateNormals.ShowMenuIndicator = false;
			this.m_buttonRecalculateNormals.ShowSettingsIndicator = false;
			this.m_buttonRecalculateNormals.Size = new System.Drawing.Size(307, 36);
			this.m_buttonRecalculateNormals.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonRecalculateNormals.TabIndex = 63;
			this.m_buttonRecalculateNormals.Text = "Recalculate normals";
			this.m_buttonRecalculateNormals.TextAntiAlias = false;
			this.m_buttonRecalculateNormals.TextOffset = 0;
			this.m_buttonRecalculateNormals.UseOverline = false;
			this.m_buttonRecalculateNormals.UseRightLine = false;
			this.m_buttonRecalculateNormals.UseVisualStyleBackColor = false;
			this.m_buttonRecalculateNormals.Click += new System.EventHandler(this.OnRecalculateNormalsClick);
			// 
			// m_radioButtonFlipZ
			// 
			this.m_radioButtonFlipZ.AutoSize = true;
			this.m_radioButtonFlipZ.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonFlipZ.Location = new System.Drawing.Point(194, 254);
			this.m_radioButtonFlipZ.Name = "m_radioButtonFlipZ";
			this.m_radioButtonFlipZ.Size = new System.Drawing.Size(32, 17);
			this.m_radioButtonFlipZ.TabIndex = 62;
			this.m_radioButtonFlipZ.Text = "Z";
			this.m_radioButtonFlipZ.UseVisualStyleBackColor = false;
			// 
			// m_radioButtonFlipY
			// 
			this.m_radioButtonFlipY.AutoSize = true;
			this.m_radioButtonFlipY.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonFlipY.Location = new System.Drawing.Point(138, 254);
			this.m_radioButtonFlipY.Name = "m_radioButtonFlipY";
			this.m_radioButtonFlipY.Size = new System.Drawing.Size(35, 17);
			this.m_radioButtonFlipY.TabIndex = 61;
			this.m_radioButtonFlipY.Text = " Y";
			this.m_radioButtonFlipY.UseVisualStyleBackColor = false;
			// 
			// m_radioButtonFlipX
			// 
			this.m_radioButtonFlipX.AutoSize = true;
			this.m_radioButtonFlipX.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonFlipX.Checked = true;
			this.m_radioButtonFlipX.Location = new System.Drawing.Point(82, 254);
			this.m_radioButtonFlipX.Name = "m_radioButtonFlipX";
			this.m_radioButtonFlipX.Size = new System.Drawing.Size(32, 17);
			this.m_radioButtonFlipX.TabIndex = 60;
			this.m_radioButtonFlipX.TabStop = true;
			this.m_radioButtonFlipX.Text = "X";
			this.m_radioButtonFlipX.UseVisualStyleBackColor = false;
			// 
			// m_buttonFlip
			// 
			this.m_buttonFlip.ActiveTextColor = false;
			this.m_buttonFlip.AdvancedMode = false;
			this.m_buttonFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonFlip.AutoCheck = false;
			this.m_buttonFlip.AutoScaleIcon = false;
			this.m_buttonFlip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonFlip.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonFlip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonFlip.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonFlip.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonFlip.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonFlip.Checked = false;
			this.m_buttonFlip.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonFlip.Description = "";
			this.m_buttonFlip.DisabledIcon = null;
			this.m_buttonFlip.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonFlip.Icon = null;
			this.m_buttonFlip.IconMouseDown = null;
			this.m_buttonFlip.IconMouseOver = null;
			this.m_buttonFlip.Id = null;
			this.m_buttonFlip.IgnoreSkin = false;
			this.m_buttonFlip.Location = new System.Drawing.Point(19, 214);
			this.m_buttonFlip.Name = "m_buttonFlip";
			this.m_buttonFlip.OneLine = false;
			this.m_buttonFlip.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonFlip.ShowDialogIndicator = false;
			this.m_buttonFlip.ShowMenuIndicator = false;
			this.m_buttonFlip.ShowSettingsIndicator = false;
			this.m_buttonFlip.Size = new System.Drawing.Size(307, 36);
			this.m_buttonFlip.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
			this.m_buttonFlip.TabIndex = 24;
			this.m_buttonFlip.Text = "Mirror";
			this.m_buttonFlip.TextAntiAlias = false;
			this.m_buttonFlip.TextOffset = 0;
			this.m_buttonFlip.UseOverline = false;
			this.m_buttonFlip.UseRightLine = false;
			this.m_buttonFlip.UseVisualStyleBackColor = false;
			this.m_buttonFlip.Click += new System.EventHandler(this.OnFlipClick);
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.BackColor = System.Drawing.Color.Transparent;
			this.m_labelWidth.Location = new System.Drawing.Point(10, 21);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new System.Drawing.Size(96, 16);
			this.m_labelWidth.TabIndex = 57;
			this.m_labelWidth.Text = "Size X";
			this.m_labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericWidth
			// 
			this.m_numericWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericWidth.BackColor = System.Drawing.Color.White;
			this.m_numericWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericWidth.DecimalPlaces = 1;
			this.m_numericWidth.DefaultIncrement = null;
			this.m_numericWidth.Empty = false;
			this.m_numericWidth.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericWidth.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericWidth.IsIncrementOnMouseWheel = true;
			this.m_numericWidth.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			65536}),
			new decimal(new int[] {
			5,
			0,
			0,
			65536}),
			new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			100,
			0,
			0,
			0})
			};
			this.m_numericWidth.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericWidth.Location = new System.Drawing.Point(114, 18);
			this.m_numericWidth.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.m_numericWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericWidth.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericWidth.Name = "m_numericWidth";
			this.m_numericWidth.QuickMode = false;
			this.m_numericWidth.ReadOnly = false;
			this.m_numericWidth.Size = new System.Drawing.Size(212, 20);
			this.m_numericWidth.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericWidth.TabIndex = 54;
			this.m_numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericWidth.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericWidth.UseUnitsFromSettings = true;
			this.m_numericWidth.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericWidth.ValueHidden = false;
			this.m_numericWidth.VisibleButtons = true;
			this.m_numericWidth.VisibleIncrementButton = true;
			this.m_numericWidth.VisibleUnit = true;
			this.m_numericWidth.ValueChanged += new System.EventHandler(this.OnWidthChanged);
			// 
			// m_numericThickness
			// 
			this.m_numericThickness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericThickness.BackColor = System.Drawing.Color.White;
			this.m_numericThickness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericThickness.DecimalPlaces = 1;
			this.m_numericThickness.DefaultIncrement = null;
			this.m_numericThickness.Empty = false;
			this.m_numericThickness.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericThickness.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericThickness.IsIncrementOnMouseWheel = true;
			this.m_numericThickness.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			65536}),
			new decimal(new int[] {
			5,
			0,
			0,
			65536}),
			new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			100,
			0,
			0,
			0})
			};
			this.m_numericThickness.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericThickness.Location = new System.Drawing.Point(114, 46);
			this.m_numericThickness.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.m_numericThickness.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericThickness.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericThickness.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericThickness.Name = "m_numericThickness";
			this.m_numericThickness.QuickMode = false;
			this.m_numericThickness.ReadOnly = false;
			this.m_numericThickness.Size = new System.Drawing.Size(212, 20);
			this.m_numericThickness.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericThickness.TabIndex = 55;
			this.m_numericThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericThickness.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericThickness.UseUnitsFromSettings = true;
			this.m_numericThickness.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericThickness.ValueHidden = false;
			this.m_numericThickness.VisibleButtons = true;
			this.m_numericThickness.VisibleIncrementButton = true;
			this.m_numericThickness.VisibleUnit = true;
			this.m_numericThickness.ValueChanged += new System.EventHandler(this.OnThicknessChanged);
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.BackColor = System.Drawing.Color.Transparent;
			this.m_labelHeight.Location = new System.Drawing.Point(16, 67);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new System.Drawing.Size(90, 26);
			this.m_labelHeight.TabIndex = 59;
			this.m_labelHeight.Text = "Size Z";
			this.m_labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericHeight
			// 
			this.m_numericHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericHeight.BackColor = System.Drawing.Color.White;
			this.m_numericHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericHeight.DecimalPlaces = 1;
			this.m_numericHeight.DefaultIncrement = null;
			this.m_numericHeight.Empty = false;
			this.m_numericHeight.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericHeight.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericHeight.IsIncrementOnMouseWheel = true;
			this.m_numericHeight.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			65536}),
			new decimal(new int[] {
			5,
			0,
			0,
			65536}),
			new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			100,
			0,
			0,
			0})
			};
			this.m_numericHeight.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericHeight.Location = new System.Drawing.Point(114, 74);
			this.m_numericHeight.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.m_numericHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericHeight.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericHeight.Name = "m_numericHeight";
			this.m_numericHeight.QuickMode = false;
			this.m_numericHeight.ReadOnly = false;
			this.m_numericHeight.Size = new System.Drawing.Size(212, 20);
			this.m_numericHeight.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericHeight.TabIndex = 56;
			this.m_numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericHeight.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericHeight.UseUnitsFromSettings = true;
			this.m_numericHeight.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.m_numericHeight.ValueHidden = false;
			this.m_numericHeight.VisibleButtons = true;
			this.m_numericHeight.VisibleIncrementButton = true;
			this.m_numericHeight.VisibleUnit = true;
			this.m_numericHeight.ValueChanged += new System.EventHandler(this.OnHeightChanged);
			// 
			// m_labelThickness
			// 
			this.m_labelThickness.BackColor = System.Drawing.Color.Transparent;
			this.m_labelThickness.Location = new System.Drawing.Point(10, 40);
			this.m_labelThickness.Name = "m_labelThickness";
			this.m_labelThickness.Size = new System.Drawing.Size(96, 30);
			this.m_labelThickness.TabIndex = 58;
			this.m_labelThickness.Text = "Size Y";
			this.m_labelThickness.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_buttonLock
			// 
			this.m_buttonLock.ActiveTextColor = false;
			this.m_buttonLock.AdvancedMode = true;
			this.m_buttonLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonLock.AutoCheck = true;
			this.m_buttonLock.AutoScaleIcon = false;
			this.m_buttonLock.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonLock.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonLock.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonLock.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonLock.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonLock.Checked = true;
			this.m_buttonLock.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonLock.Description = "Proportional resizing";
			this.m_buttonLock.DisabledIcon = null;
			this.m_buttonLock.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonLock.Icon = null;
			this.m_buttonLock.IconMouseDown = null;
			this.m_buttonLock.IconMouseOver = null;
			this.m_buttonLock.Id = null;
			this.m_buttonLock.IgnoreSkin = false;
			this.m_buttonLock.Location = new System.Drawing.Point(330, 17);
			this.m_buttonLock.Name = "m_buttonLock";
			this.m_buttonLock.OneLine = false;
			this.m_buttonLock.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonLock.ShowDialogIndicator = false;
			this.m_buttonLock.ShowMenuIndicator = false;
			this.m_buttonLock.ShowSettingsIndicator = false;
			this.m_buttonLock.Size = new System.Drawing.Size(22, 76);
			this.m_buttonLock.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ToggleButton;
			this.m_buttonLock.TabIndex = 53;
			this.m_buttonLock.TextAntiAlias = false;
			this.m_buttonLock.TextOffset = 0;
			this.m_buttonLock.UseOverline = false;
			this.m_buttonLock.UseRightLine = false;
			this.m_buttonLock.UseVisualStyleBackColor = false;
			// 
			// m_numericUpDownRotateByX
			// 
			this.m_numericUpDownRotateByX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericUpDownRotateByX.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownRotateByX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownRotateByX.DecimalPlaces = 0;
			this.m_numericUpDownRotateByX.DefaultIncrement = null;
			this.m_numericUpDownRotateByX.Empty = false;
			this.m_numericUpDownRotateByX.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.m_numericUpDownRotateByX.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericUpDownRotateByX.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownRotateByX.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			30,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			90,
			0,
			0,
			0})
			};
			this.m_numericUpDownRotateByX.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericUpDownRotateByX.Location = new System.Drawing.Point(114, 107);
			this.m_numericUpDownRotateByX.Maximum = new decimal(new int[] {
			360,
			0,
			0,
			0});
			this.m_numericUpDownRotateByX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericUpDownRotateByX.Minimum = new decimal(new int[] {
			360,
			0,
			0,
			-2147483648});
			this.m_numericUpDownRotateByX.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownRotateByX.Name = "m_numericUpDownRotateByX";
			this.m_numericUpDownRotateByX.QuickMode = false;
			this.m_numericUpDownRotateByX.ReadOnly = false;
			this.m_numericUpDownRotateByX.Size = new System.Drawing.Size(212, 20);
			this.m_numericUpDownRotateByX.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownRotateByX.TabIndex = 19;
			this.m_numericUpDownRotateByX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownRotateByX.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericUpDownRotateByX.UseUnitsFromSettings = false;
			this.m_numericUpDownRotateByX.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_numericUpDownRotateByX.ValueHidden = false;
			this.m_numericUpDownRotateByX.VisibleButtons = true;
			this.m_numericUpDownRotateByX.VisibleIncrementButton = true;
			this.m_numericUpDownRotateByX.VisibleUnit = false;
			this.m_numericUpDownRotateByX.ValueChanged += new System.EventHandler(this.OnRotateXChanged);
			// 
			// m_labelRotateOnZ
			// 
			this.m_labelRotateOnZ.BackColor = System.Drawing.Color.Transparent;
			this.m_labelRotateOnZ.Location = new System.Drawing.Point(5, 156);
			this.m_labelRotateOnZ.Name = "m_labelRotateOnZ";
			this.m_labelRotateOnZ.Size = new System.Drawing.Size(103, 25);
			this.m_labelRotateOnZ.TabIndex = 24;
			this.m_labelRotateOnZ.Text = "Rotate on Z";
			this.m_labelRotateOnZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericUpDownRotateByZ
			// 
			this.m_numericUpDownRotateByZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericUpDownRotateByZ.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownRotateByZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownRotateByZ.DecimalPlaces = 0;
			this.m_numericUpDownRotateByZ.DefaultIncrement = null;
			this.m_numericUpDownRotateByZ.Empty = false;
			this.m_numericUpDownRotateByZ.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.m_numericUpDownRotateByZ.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericUpDownRotateByZ.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownRotateByZ.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			30,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			90,
			0,
			0,
			0})
			};
			this.m_numericUpDownRotateByZ.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericUpDownRotateByZ.Location = new System.Drawing.Point(114, 159);
			this.m_numericUpDownRotateByZ.Maximum = new decimal(new int[] {
			360,
			0,
			0,
			0});
			this.m_numericUpDownRotateByZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericUpDownRotateByZ.Minimum = new decimal(new int[] {
			360,
			0,
			0,
			-2147483648});
			this.m_numericUpDownRotateByZ.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownRotateByZ.Name = "m_numericUpDownRotateByZ";
			this.m_numericUpDownRotateByZ.QuickMode = false;
			this.m_numericUpDownRotateByZ.ReadOnly = false;
			this.m_numericUpDownRotateByZ.Size = new System.Drawing.Size(212, 20);
			this.m_numericUpDownRotateByZ.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownRotateByZ.TabIndex = 20;
			this.m_numericUpDownRotateByZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownRotateByZ.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericUpDownRotateByZ.UseUnitsFromSettings = false;
			this.m_numericUpDownRotateByZ.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_numericUpDownRotateByZ.ValueHidden = false;
			this.m_numericUpDownRotateByZ.VisibleButtons = true;
			this.m_numericUpDownRotateByZ.VisibleIncrementButton = true;
			this.m_numericUpDownRotateByZ.VisibleUnit = false;
			this.m_numericUpDownRotateByZ.ValueChanged += new System.EventHandler(this.OnRotateZChanged);
			// 
			// m_labelRotateOnY
			// 
			this.m_labelRotateOnY.BackColor = System.Drawing.Color.Transparent;
			this.m_labelRotateOnY.Location = new System.Drawing.Point(3, 130);
			this.m_labelRotateOnY.Name = "m_labelRotateOnY";
			this.m_labelRotateOnY.Size = new System.Drawing.Size(105, 25);
			this.m_labelRotateOnY.TabIndex = 23;
			this.m_labelRotateOnY.Text = "Rotate on Y";
			this.m_labelRotateOnY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_numericUpDownRotateByY
			// 
			this.m_numericUpDownRotateByY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_numericUpDownRotateByY.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownRotateByY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownRotateByY.DecimalPlaces = 0;
			this.m_numericUpDownRotateByY.DefaultIncrement = null;
			this.m_numericUpDownRotateByY.Empty = false;
			this.m_numericUpDownRotateByY.Increment = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.m_numericUpDownRotateByY.IncrementImperial = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.m_numericUpDownRotateByY.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownRotateByY.ListIncrement = new decimal[] {
				new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			30,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			90,
			0,
			0,
			0})
			};
			this.m_numericUpDownRotateByY.ListIncrementForImperialSystem = new string[] {
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""};
			this.m_numericUpDownRotateByY.Location = new System.Drawing.Point(114, 133);
			this.m_numericUpDownRotateByY.Maximum = new decimal(new int[] {
			360,
			0,
			0,
			0});
			this.m_numericUpDownRotateByY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.SI;
			this.m_numericUpDownRotateByY.Minimum = new decimal(new int[] {
			360,
			0,
			0,
			-2147483648});
			this.m_numericUpDownRotateByY.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownRotateByY.Name = "m_numericUpDownRotateByY";
			this.m_numericUpDownRotateByY.QuickMode = false;
			this.m_numericUpDownRotateByY.ReadOnly = false;
			this.m_numericUpDownRotateByY.Size = new System.Drawing.Size(212, 20);
			this.m_numericUpDownRotateByY.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownRotateByY.TabIndex = 21;
			this.m_numericUpDownRotateByY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownRotateByY.UnitID = Priteza.Framework.Unit.UnitID.Millimeter;
			this.m_numericUpDownRotateByY.UseUnitsFromSettings = false;
			this.m_numericUpDownRotateByY.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_numericUpDownRotateByY.ValueHidden = false;
			this.m_numericUpDownRotateByY.VisibleButtons = true;
			this.m_numericUpDownRotateByY.VisibleIncrementButton = true;
			this.m_numericUpDownRotateByY.VisibleUnit = false;
			this.m_numericUpDownRotateByY.ValueChanged += new System.EventHandler(this.OnRotateYChanged);
			// 
			// m_labelRotateOnX
			// 
			this.m_labelRotateOnX.BackColor = System.Drawing.Color.Transparent;
			this.m_labelRotateOnX.Location = new System.Drawing.Point(3, 104);
			this.m_labelRotateOnX.Name = "m_labelRotateOnX";
			this.m_labelRotateOnX.Size = new System.Drawing.Size(106, 25);
			this.m_labelRotateOnX.TabIndex = 22;
			this.m_labelRotateOnX.Text = "Rotate on X";
			this.m_labelRotateOnX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_panelTop
			// 
			this.m_panelTop.Controls.Add(this.m_labelInfo);
			this.m_panelTop.Controls.Add(this.m_labelCountPoligons);
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(361, 303);
			this.m_panelTop.TabIndex = 29;
			// 
			// m_labelInfo
			// 
			this.m_labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelInfo.BackColor = System.Drawing.Color.Transparent;
			this.m_labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_labelInfo.Location = new System.Drawing.Point(6, 72);
			this.m_labelInfo.Name = "m_labelInfo";
			this.m_labelInfo.Size = new System.Drawing.Size(348, 32);
			this.m_labelInfo.TabIndex = 2;
			this.m_labelInfo.Text = "Please, pick a part of object first";
			this.m_labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_labelCountPoligons
			// 
			this.m_labelCountPoligons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelCountPoligons.AutoSize = true;
			this.m_labelCountPoligons.BackColor = System.Drawing.SystemColors.Control;
			this.m_labelCountPoligons.ForeColor = System.Drawing.Color.Black;
			this.m_labelCountPoligons.Location = new System.Drawing.Point(7, 281);
			this.m_labelCountPoligons.Name = "m_labelCountPoligons";
			this.m_labelCountPoligons.Size = new System.Drawing.Size(50, 13);
			this.m_labelCountPoligons.TabIndex = 0;
			this.m_labelCountPoligons.Text = "Polygons";
			// 
			// m_splitterBottom
			// 
			this.m_splitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_splitterBottom.Location = new System.Drawing.Point(0, 303);
			this.m_splitterBottom.Name = "m_splitterBottom";
			this.m_splitterBottom.Size = new System.Drawing.Size(361, 4);
			this.m_splitterBottom.TabIndex = 31;
			this.m_splitterBottom.TabStop = false;
			// 
			// GeometryModifierControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_panelTop);
			this.Controls.Add(this.m_splitterBottom);
			this.Controls.Add(this.m_groupBox);
			this.Name = "DrametroGeometryModifierControl";
			this.Size = new System.Drawing.Size(361, 773);
			this.m_groupBox.ResumeLayout(false);
			this.m_groupBox.PerformLayout();
			this.m_panelTop.ResumeLayout(false);
			this.m_panelTop.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Signature for GeometryChanged subscribers, which receive the object being edited.
		/// </summary>
		public delegate void GeometryChangedHandler(EditableSaniObject editableSaniObject);
	}
}
