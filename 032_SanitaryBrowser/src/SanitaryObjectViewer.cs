/*
 * Shows one sanitary object at a time as an interactive 3D model or as a thumbnail, with size,
 * order number and brand text below. CreateViewer must run before any show or clear call, because
 * ClearObjectView and SetViewerBackColor use the 3D viewer without a null check.
 * ShowSanitaryObject routes to the thumbnail path while ViewerHidden is set, otherwise to a
 * geometry build. The geometry path validates the bounding box and formats sizes according to the
 * current measurement system. Build failures are reported, the panel is cleared, and the module's
 * current object is set to "-".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public partial class SanitaryObjectViewer : UserControl
	{
		/// <summary>
		/// Null until CreateViewer runs. A NullViewer is used outside the client application.
		/// </summary>
		private ObjectViewer.IObject3DViewer m_object3DViewer;
		/// <summary>
		/// Created lazily by the first thumbnail or image display.
		/// </summary>
		private PictureBox m_pictureBox;
		private bool m_viewerHidden;
		private bool m_showInfoPanel = true;
		private IContainer components;
		private AdvancedPanel m_panelObject3D;
		private Panel m_panelObjectInfo;
		private Label m_labelSize;
		private TextBox m_textBoxSize;
		private TextBox m_textBoxOrder;
		private Label m_labelOrder;
		private Panel m_panelObject3DPreview;
		private Label m_labelBrand;
		public SanitaryObjectViewer()
		{
			InitializeComponent();
			m_panelObject3DPreview.BackColor = ColorSchema.ObjectsPreviewBackColor;
		}
		/// <summary>
		/// Setting this before the viewer exists only records the flag. Afterwards it toggles the
		/// viewer's visibility and, when showing it, brings the viewer above the picture box.
		/// </summary>
		public bool ViewerHidden
		{
			get
			{
				return m_viewerHidden;
			}
			set
			{
				m_viewerHidden = value;
				if (m_object3DViewer == null)
				{
					return;
				}
				if (value)
				{
					((Control)m_object3DViewer).Visible = false;
					return;
				}
				((Control)m_object3DViewer).Visible = true;
				((Control)m_object3DViewer).BringToFront();
			}
		}
		/// <summary>
		/// Hides or shows the brand label together with the size and order strip.
		/// </summary>
		public bool ShowInfoPanel
		{
			get
			{
				return m_showInfoPanel;
			}
			set
			{
				m_showInfoPanel = value;
				m_labelBrand.Visible = m_showInfoPanel;
				m_panelObjectInfo.Visible = m_showInfoPanel;
			}
		}
		public void CreateViewer()
		{
			InitializeViewer();
		}
		/// <summary>
		/// Does nothing while the control is hidden; null clears the panel; resetCamera chooses
		/// whether the camera is reset after showing.
		/// </summary>
		public void ShowSanitaryObject(ISanitary sanitaryObject, bool resetCamera = true)
		{
			if (!Visible)
			{
				return;
			}
			if (sanitaryObject == null)
			{
				ClearObjectView();
				return;
			}
			// While the viewer is hidden, no geometry is built; only the stored thumbnail and the
			// object's own dimensions are shown.
			if (ViewerHidden)
			{
				ShowThumbnail(sanitaryObject);
				return;
			}
			ShowObjectInternal(sanitaryObject, resetCamera);
		}
		public void SetViewerBackColor(Color color)
		{
			((Control)m_object3DViewer).BackColor = color;
		}
		public void ClearView()
		{
			ClearObjectView();
		}
		/// <summary>
		/// Docks the chosen viewer to fill the preview panel in shaded mode. It ends by clearing
		/// the view, which also blanks the designer's "Brand" placeholder text.
		/// </summary>
		private void InitializeViewer()
		{
			SanitaryObjectViewer a = this;
			ObjectViewer.IObject3DViewer b;
			if (!SanitaryCommonFunctionality.IsClientApplication)
			{
				b = new NullViewer();
			}
			else
			{
				b = new ObjectViewer.Object3DViewerControl(true);
			}
			a.m_object3DViewer = b;
			m_panelObject3DPreview.Controls.Add((Control)m_object3DViewer);
			m_object3DViewer.SetCameraDistance(250f);
			((Control)m_object3DViewer).Dock = DockStyle.Fill;
			m_object3DViewer.SetViewMode(ObjectViewer.IObject3DViewer.ViewMode.Shaded);
			((Control)m_object3DViewer).Name = "m_object3DViewerDrametro";
			((Control)m_object3DViewer).TabIndex = 15;
			((Control)m_object3DViewer).BringToFront();
			((Control)m_object3DViewer).BackColor = ColorSchema.ObjectsPreviewBackColor;
			ClearObjectView();
		}
		private void CreatePictureBox()
		{
			m_pictureBox = new PictureBox();
			m_panelObject3DPreview.Controls.Add(m_pictureBox);
			m_pictureBox.Dock = DockStyle.Fill;
			m_pictureBox.Name = "m_pictureBox";
			// ShowImage later switches this to Zoom, and the setting is never set back, so
			// thumbnails shown after ShowImage are zoomed too.
			m_pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
		}
		private void ResetCamera()
		{
			// Fixed arguments, so every reset returns to the same view whatever the object's size.
			m_object3DViewer.Reset(0.3926991f, -0.3926991f, 800f);
		}
		private void ClearObjectView()
		{
			m_object3DViewer.ShowObject((Object3D)null);
			m_textBoxSize.Text = string.Empty;
			m_textBoxOrder.Text = string.Empty;
			m_labelBrand.Text = string.Empty;
		}

		/// <summary>
		/// When true, the built geometry is replaced by a copy carrying the default material before
		/// it is shown.
		/// </summary>
		public bool ShowObjectInGrayColor
		{
			get;
			set;
		}

		/// <summary>
		/// IDM objects are built from a clone of their IDMObject wrapped in a new IDMObjectData,
		/// not from the object passed in.
		/// </summary>
		private void ShowObjectInternal(ISanitary sanitaryObject, bool resetCamera = true)
		{
			using (new WaitCursor())
			{
				ClearObjectView();
				Object3D object3d;
				BoundingBox boundingBox = null;
				string text;
				try
				{
					if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
					{
						object3d = SanitaryGeometryBuilder.GetObject3DCopy(new IDMObjectData(((IDMObjectData)sanitaryObject).IDMObject.Clone()));
					}
					else
					{
						object3d = SanitaryGeometryBuilder.GetObject3DCopy(sanitaryObject);
					}
					if (ShowObjectInGrayColor)
					{
						object3d = DefaultMaterialCloner.CloneWithDefaultMaterial(object3d);
					}
					// The null check comes after the optional gray cloning, so either step
					// producing no geometry ends in the catch below.
					if (object3d == null)
					{
						throw new Exception("Can not build geometry");
					}
					boundingBox = object3d.CalculateBoundingBox();
					// Rejected only when all three sizes are zero; a flat object with one or two
					// zero sizes is still shown.
					if (boundingBox.SizeX == 0.0 && boundingBox.SizeY == 0.0 && boundingBox.SizeZ == 0.0)
					{
						throw new Exception("Object BoundingBox size XYZ = 0");
					}
					m_object3DViewer.ShowObject(object3d);
				}
				catch (Exception tb90)
				{
					ErrorManager.Report("SanitaryObjectViewer::ShowObjectInternal", "Can not build sanitary object", tb90, "", true);
					ModuleProperties.Instance.CurrentObject = "-";
					ClearObjectView();
					return;
				}
				// In the metric branch each size is rounded to whole millimetres; a SizeX of
				// 1499.6 becomes "1500".
				if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Mils)
				{
					m_labelSize.Text = FrameworkStrings.SIZE_INCHES;
					m_textBoxSize.Text = Unit.ConvertMillimetersToFeet(boundingBox.SizeX) + "; " + Unit.ConvertMillimetersToFeet(boundingBox.SizeY) + "; " + Unit.ConvertMillimetersToFeet(boundingBox.SizeZ);
				}
				else
				{
					m_labelSize.Text = FrameworkStrings.SIZE_MILLIMETERS;
					m_textBoxSize.Text = Math.Round(boundingBox.SizeX, 0) + " ; " + Math.Round(boundingBox.SizeY, 0) + " ; " + Math.Round(boundingBox.SizeZ, 0);
				}
				text = sanitaryObject.OrderNumber;
				// Falls back to the name only for an exactly empty order number; a null order
				// number stays null.
				if (text == string.Empty)
				{
					text = sanitaryObject.Name;
				}
				m_textBoxOrder.Text = text;
				m_labelBrand.Text = " " + DrametroResourceStrings.BRAND + ":  " + sanitaryObject.BrandName + ";   " + DrametroResourceStrings.SERIES + ":  " + sanitaryObject.SeriesName;
				ModuleProperties.Instance.CurrentObject = sanitaryObject.ObjectID.ToString();
				if (resetCamera)
				{
					ResetCamera();
				}
				((Control)m_object3DViewer).Refresh();
			}
		}
		/// <summary>
		/// Shows prebuilt geometry with no sanitary metadata, so the order and brand fields are
		/// blanked. A null argument only clears the view. CurrentObject is left untouched on
		/// success but set to "-" on failure.
		/// </summary>
		public void ShowGeometry(Object3D object3D, bool resetCamera = true)
		{
			using (new WaitCursor())
			{
				ClearObjectView();
				if (object3D == null)
				{
					return;
				}
				BoundingBox boundingBox = null;
				try
				{
					boundingBox = object3D.CalculateBoundingBox();
					if (boundingBox.SizeX == 0.0 && boundingBox.SizeY == 0.0 && boundingBox.SizeZ == 0.0)
					{
						throw new Exception("Object BoundingBox size XYZ = 0");
					}
					m_object3DViewer.ShowObject(object3D);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("SanitaryObjectViewer::ShowObject", "Can not build sanitary object", ex, "", true);
					ModuleProperties.Instance.CurrentObject = "-";
					ClearObjectView();
					return;
				}
				if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Mils)
				{
					m_labelSize.Text = FrameworkStrings.SIZE_INCHES;
					m_textBoxSize.Text = Unit.ConvertMillimetersToFeet(boundingBox.SizeX) + "; " + Unit.ConvertMillimetersToFeet(boundingBox.SizeY) + "; " + Unit.ConvertMillimetersToFeet(boundingBox.SizeZ);
				}
				else
				{
					m_labelSize.Text = FrameworkStrings.SIZE_MILLIMETERS;
					m_textBoxSize.Text = Math.Round(boundingBox.SizeX, 0) + " ; " + Math.Round(boundingBox.SizeY, 0) + " ; " + Math.Round(boundingBox.SizeZ, 0);
				}
				m_textBoxOrder.Text = "";
				m_labelBrand.Text = " ";
				if (resetCamera)
				{
					ResetCamera();
				}
				((Control)m_object3DViewer).Refresh();
			}
		}
		/// <summary>
		/// Image errors are swallowed so the size and order fields are still filled. The sizes come
		/// from the object's Width, Height and Thickness rather than a bounding box. The metric
		/// branch divides by 10 and keeps one decimal, so a width of 1505 shows "150.5". The size
		/// label text is not changed here.
		/// </summary>
		private void ShowThumbnail(ISanitary sanitaryObject)
		{
			using (new WaitCursor())
			{
				if (m_pictureBox == null)
				{
					CreatePictureBox();
				}
				m_pictureBox.BringToFront();
				m_pictureBox.Visible = true;
				try
				{
					Image image = ImageUtil.DecodeVsJpeg(sanitaryObject.ThumbnailFileName, true);
					image = ImageUtil.FitImageToScale(image, m_pictureBox.Size);
					m_pictureBox.Image = image;
				}
				catch
				{
				}
				if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Mils)
				{
					m_textBoxSize.Text = Unit.ConvertMillimetersToFeet(sanitaryObject.Width) + "; " + Unit.ConvertMillimetersToFeet(sanitaryObject.Height) + "; " + Unit.ConvertMillimetersToFeet(sanitaryObject.Thickness);
				}
				else
				{
					m_textBoxSize.Text = Math.Round(sanitaryObject.Width / 10.0, 1) + " ; " + Math.Round(sanitaryObject.Height / 10.0, 1) + " ; " + Math.Round(sanitaryObject.Thickness / 10.0, 1);
				}
				m_textBoxOrder.Text = sanitaryObject.OrderNumber;
				m_labelBrand.Text = " " + DrametroResourceStrings.BRAND + ":  " + sanitaryObject.BrandName;
				ModuleProperties.Instance.CurrentObject = sanitaryObject.ObjectID.ToString();
			}
		}
		/// <summary>
		/// Switches the picture box to Zoom and blanks every text field; CurrentObject is not
		/// changed.
		/// </summary>
		public void ShowImage(Image image)
		{
			using (new WaitCursor())
			{
				if (m_pictureBox == null)
				{
					CreatePictureBox();
				}
				m_pictureBox.BringToFront();
				m_pictureBox.Visible = true;
				m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
				m_pictureBox.Image = image;
				m_textBoxSize.Text = "";
				m_textBoxOrder.Text = "";
				m_labelBrand.Text = "";
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The preview panel fills the space above a 44-pixel info strip docked at the bottom. The
		/// brand label is docked along the preview's bottom edge.
		/// </summary>
		private void InitializeComponent()
		{
			m_panelObject3D = new AdvancedPanel();
			m_panelObject3DPreview = new Panel();
			m_labelBrand = new Label();
			m_panelObjectInfo = new Panel();
			m_labelSize = new Label();
			m_textBoxSize = new TextBox();
			m_textBoxOrder = new TextBox();
			m_labelOrder = new Label();
			m_panelObject3D.SuspendLayout();
			m_panelObject3DPreview.SuspendLayout();
			m_panelObjectInfo.SuspendLayout();
			SuspendLayout();

			m_panelObject3D.Advanced3DBorder = false;
			m_panelObject3D.BackColor = SystemColors.Control;
			m_panelObject3D.BackColorGradient = Color.White;
			m_panelObject3D.Controls.Add(m_panelObject3DPreview);
			m_panelObject3D.Controls.Add(m_panelObjectInfo);
			m_panelObject3D.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_panelObject3D.Dock = DockStyle.Fill;
			m_panelObject3D.ForeColorGradient = Color.FromArgb(233, 229, 224);
			m_panelObject3D.IsCurrent = false;
			m_panelObject3D.Location = new Point(0, 0);
			m_panelObject3D.Name = "m_panelObject3D";
			m_panelObject3D.NeedPaintDeepness = false;
			m_panelObject3D.Size = new Size(320, 314);
			m_panelObject3D.TabIndex = 3;
			m_panelObject3D.UseGradient = false;
			m_panelObject3DPreview.Controls.Add(m_labelBrand);
			m_panelObject3DPreview.Dock = DockStyle.Fill;
			m_panelObject3DPreview.Location = new Point(0, 0);
			m_panelObject3DPreview.Name = "m_panelObject3DPreview";
			m_panelObject3DPreview.Size = new Size(320, 270);
			m_panelObject3DPreview.TabIndex = 12;
			m_labelBrand.BackColor = Color.Transparent;
			m_labelBrand.Dock = DockStyle.Bottom;
			m_labelBrand.Location = new Point(0, 248);
			m_labelBrand.Name = "m_labelBrand";
			m_labelBrand.Size = new Size(320, 22);
			m_labelBrand.TabIndex = 13;
			m_labelBrand.Text = "Brand";
			m_labelBrand.TextAlign = ContentAlignment.MiddleLeft;
			m_panelObjectInfo.Controls.Add(m_labelSize);
			m_panelObjectInfo.Controls.Add(m_textBoxSize);
			m_panelObjectInfo.Controls.Add(m_textBoxOrder);
			m_panelObjectInfo.Controls.Add(m_labelOrder);
			m_panelObjectInfo.Dock = DockStyle.Bottom;
			m_panelObjectInfo.Location = new Point(0, 270);
			m_panelObjectInfo.Name = "m_panelObjectInfo";
			m_panelObjectInfo.Size = new Size(320, 44);
			m_panelObjectInfo.TabIndex = 28;
			m_labelSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_labelSize.Location = new Point(175, 3);
			m_labelSize.Name = "m_labelSize";
			m_labelSize.Size = new Size(104, 16);
			m_labelSize.TabIndex = 10;
			m_labelSize.Text = "Size";
			m_textBoxSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_textBoxSize.BackColor = SystemColors.HighlightText;
			m_textBoxSize.BorderStyle = BorderStyle.FixedSingle;
			m_textBoxSize.Location = new Point(175, 20);
			m_textBoxSize.Name = "m_textBoxSize";
			m_textBoxSize.ReadOnly = true;
			m_textBoxSize.Size = new Size(136, 20);
			m_textBoxSize.TabIndex = 11;
			m_textBoxOrder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_textBoxOrder.BackColor = SystemColors.HighlightText;
			m_textBoxOrder.BorderStyle = BorderStyle.FixedSingle;
			m_textBoxOrder.Location = new Point(3, 20);
			m_textBoxOrder.Name = "m_textBoxOrder";
			m_textBoxOrder.ReadOnly = true;
			m_textBoxOrder.Size = new Size(164, 20);
			m_textBoxOrder.TabIndex = 9;
			m_labelOrder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_labelOrder.Location = new Point(3, 3);
			m_labelOrder.Name = "m_labelOrder";
			m_labelOrder.Size = new Size(128, 16);
			m_labelOrder.TabIndex = 8;
			m_labelOrder.Text = "Order number";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_panelObject3D);
			Name = "SanitaryObjectViewer";
			Size = new Size(320, 314);
			m_panelObject3D.ResumeLayout(false);
			m_panelObject3DPreview.ResumeLayout(false);
			m_panelObjectInfo.ResumeLayout(false);
			m_panelObjectInfo.PerformLayout();
			ResumeLayout(false);
		}
	}
}
