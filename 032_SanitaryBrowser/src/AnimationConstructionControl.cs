/*
 * Hosts a 3D preview of an assembly beside rotation and translation editors for one geometry
 * variation. InitializeControl must run first, because it creates the viewer and loads the arrow
 * model that every later preview uses. ShowObject then stores the assembly, object and variation,
 * gives the scaled bounding box to both editors, and picks which editor is shown. After that, any
 * change from an editor, a checkbox or the scale slider rebuilds the whole scene through
 * RefreshPreview from the stored values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Loading;
using ObjectViewer;

namespace SanitaryBrowser
{
	public partial class AnimationConstructionControl : UserControl
	{
		/// <summary>
		/// CreateViewer creates this viewer, not the designer code, so it stays null until
		/// InitializeControl has run.
		/// </summary>
		private GridViewerBase m_objectViwer;
		#region Initialization

		/// <summary>
		/// Setting index 0 in each combo box fires their change handlers, so the rotation editor
		/// starts with side "Front" and is the editor shown.
		/// </summary>
		public AnimationConstructionControl()
		{
			InitializeComponent();

			m_comboBoxSide.SelectedIndex = 0;
			m_comboBoxAnimatiomType.SelectedIndex = 0;
		}

		#endregion Initialization

		public bool ShowVector3D { get; set; }
		private Object3D GeometryOfVector3D { get; set; }

		#region Methods

		/// <summary>
		/// Order matters: the viewer and the arrow model must exist before ShowObject or any
		/// handler calls RefreshPreview.
		/// </summary>
		public void InitializeControl()
		{
            CreateViewer();

			this.LoadVectorGeometry();
			m_rotationAnimationBuilder.LoadButtonIcons();
			m_translationAnimationBuilder.ApplyButtonIcons();
		}

		private void CreateViewer()
		{
			m_objectViwer = new GridViewerBase(true);
			m_panelObjectViwer.Controls.Add(m_objectViwer);
			m_objectViwer.Dock = DockStyle.Fill;
			m_objectViwer.BackColor = Priteza.Framework.Skin.ColorSchema.ObjectsPreviewBackColor;
			m_objectViwer.ReloadGrid();
			m_objectViwer.UseGrid = true;
			((VeltaZa.Exporter.ViewAdapter)m_objectViwer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
		}

		public void ClearPreview()
		{
			((IObject3DViewer)m_objectViwer).ShowObject(null);
			Enabled = false;
		}

		/// <summary>
		/// Held in the scaled units of the preview, and it is the same box that both editors
		/// receive.
		/// </summary>
		private BoundingBox BoundingBoxOfObjectParts { get; set; }
		private Priteza.Datamodel.Drametro.Geo.Baugruppe Baugruppe { get; set; }
		private Priteza.Datamodel.Drametro.DrametroObject DrametroObject { get; set; }
		private Priteza.Datamodel.drametro.Geo.GeoVariation GeoVariation { get; set; }

		public void ShowObject(Baugruppe baugr, Priteza.Datamodel.Drametro.DrametroObject drametroObject, Priteza.Datamodel.drametro.Geo.GeoVariation geoVariation)
		{
			Baugruppe = baugr;
			DrametroObject = drametroObject;
			GeoVariation = geoVariation;
			// The assembly is scaled by 1000 on every axis, both here and in RefreshPreview, so
			// the bounding box, the editor inputs and the arrow position all share one scale.
			Object3D _geometry = PreviewBuilder.BuildAssembly(baugr, drametroObject, null);
			_geometry.Scale(1000, 1000, 1000);

			BoundingBox _boundingBox = _geometry.CalculateBoundingBox();
			BoundingBoxOfObjectParts = _boundingBox;

			m_rotationAnimationBuilder.BoundingBox = _boundingBox;
			m_translationAnimationBuilder.BoundingBox = _boundingBox;
			// Each coordinate is rounded to two decimals, so 12.3456 is shown as 12.35.
			m_labelBoundingBox.Text = "BoundingBox: " + 
				"Min (" + Math.Round(_boundingBox.MinX, 2) + ", " + Math.Round(_boundingBox.MinY, 2) + ", " + Math.Round(_boundingBox.MinZ, 2) + ") " +
				"Max (" + Math.Round(_boundingBox.MaxX, 2) + ", " + Math.Round(_boundingBox.MaxY, 2) + ", " + Math.Round(_boundingBox.MaxZ, 2) + ") " +
				"Center (" + Math.Round(_boundingBox.CenterPoint.X, 2) + ", " + Math.Round(_boundingBox.CenterPoint.Y, 2) + ", " + Math.Round(_boundingBox.CenterPoint.Z, 2) + ") ";

			m_translationAnimationBuilder.Visible = false;
			m_rotationAnimationBuilder.Visible = false;

			// Setting SelectedIndex raises the combo handler, which also toggles the editors. For
			// any other transformation type, the translation editor is shown and the combo keeps
			// its previous selection.
			if (geoVariation.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Rotation)
			{
				m_comboBoxAnimatiomType.SelectedIndex = 0;
				m_rotationAnimationBuilder.Visible = true;
				m_rotationAnimationBuilder.BringToFront();
			}
			else if (geoVariation.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Translation)
			{
				m_comboBoxAnimatiomType.SelectedIndex = 1;
				m_translationAnimationBuilder.Visible = true;
				m_translationAnimationBuilder.BringToFront();
			}
			else
			{
				m_translationAnimationBuilder.Visible = true;
				m_translationAnimationBuilder.BringToFront();
			}

			// The rotation editor also receives the text of the currently selected side, "Front"
			// or "Top".
			m_rotationAnimationBuilder.LoadVariation(geoVariation, BoundingBoxOfObjectParts, m_comboBoxSide.SelectedItem as string);
			m_translationAnimationBuilder.SetVariation(geoVariation, BoundingBoxOfObjectParts);

			RefreshPreview();
		}

		/// <summary>
		/// Rebuilds the scene from the values that ShowObject stored. The optional arrow is grouped
		/// with a clone of the assembly, and the grid flag is applied again on each call.
		/// </summary>
		public void RefreshPreview()
		{
			Object3D visualObject = PreviewBuilder.BuildAssembly(Baugruppe, DrametroObject, null);
			visualObject.Scale(1000, 1000, 1000);

			Object3DGroup group3d = new Object3DGroup();
			group3d.Children.Add(visualObject.Clone());

			if (m_checkBoxVector.Checked == true)
			{
				group3d.Children.Add(BuildVectorGeometry(GeoVariation));
			}

			m_objectViwer.UseGrid = m_checkBoxGrid.Checked;
			((VeltaZa.Exporter.ViewAdapter)m_objectViwer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
			((IObject3DViewer)m_objectViwer).ShowObject(group3d);
		}

		private Object3D BuildVectorGeometry(Priteza.Datamodel.drametro.Geo.GeoVariation geoVariation)
		{
			Object3D vetor3D = this.GeometryOfVector3D.Clone();
			// The slider runs from 10 to 1000, which gives a uniform factor from 0.005 to 0.5; the
			// default of 300 gives 0.15.
			vetor3D.Scale(m_trackBarScaleVector.Value * 0.0005, m_trackBarScaleVector.Value * 0.0005, m_trackBarScaleVector.Value * 0.0005);

			//translation
			Matrix4D matrixTranslate = Matrix4D.BuildTranslation(geoVariation.PosX * 1000, geoVariation.PosY * 1000, geoVariation.PosZ * 1000);

			// Default direction along +Z, which every branch below replaces.
			Priteza.Geom3D.Vector3D orientation = new Priteza.Geom3D.Vector3D(0, 0, 1);
			//rotation
			if (geoVariation.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Rotation)
			{
				// For a rotation, the arrow points along the rotation vector with its Z component
				// negated.
				orientation = new Priteza.Geom3D.Vector3D(geoVariation.RotVector.X, geoVariation.RotVector.Y, geoVariation.RotVector.Z * -1);
			}
			else if (geoVariation.TransformationType == Priteza.Datamodel.drametro.Geo.TransformationTypes.Translation)
			{
				// For a translation, the arrow points opposite to the position offset: position
				// (0, 0, 0.2) gives (0, 0, -0.2), which normalizes to (0, 0, -1).
				orientation = new Priteza.Geom3D.Vector3D(geoVariation.PosX * -1, geoVariation.PosY * -1, geoVariation.PosZ * -1);
			}
			else
			{
				// Any other type uses the negated plane normal of the variation.
				orientation = Priteza.Datamodel.Priteza.Datamodel.drametro.Geo.GeoGeometryTransformation.GetPlaneNormal(geoVariation) * -1;
			}

			// Normalized so that only the direction feeds the rotation. The arrow's position still
			// comes from PosX/Y/Z times 1000, which matches the assembly scale.
			orientation.Normalize();

			matrixTranslate *= Matrix4D.BuildRotationFromDirection(orientation);

			vetor3D.Transform = matrixTranslate;
			vetor3D.CompileTransform();

			return vetor3D;
		}

		#endregion Methods

		#region Events handle

		private void m_menuItemDelete_Click(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
			}
		}

		/// <summary>
		/// Loaded once per InitializeControl from the Priteza data path; BuildVectorGeometry works
		/// on a Clone of it for each preview.
		/// </summary>
		private void LoadVectorGeometry()
		{
			GeometryOfVector3D = GeometryLoader.Load(Priteza.Framework.Get.PritezaSettings.PritezaDataPath + @"\3dengine\CoordinateSystem\vectorX.WRL");
		}

		/// <summary>
		/// The designer wires both the Vector and the Grid checkbox to this handler, so toggling
		/// either one rebuilds the preview.
		/// </summary>
		private void m_checkBoxVector_CheckedChanged(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				this.RefreshPreview();
			}
		}

		private void OnTranslationAnimationChanged()
		{
			using (new WaitCursor())
			{
				this.RefreshPreview();
			}
		}

		private void OnRotationAnimationChanged()
		{
			using (new WaitCursor())
			{
				this.RefreshPreview();
			}
		}

		/// <summary>
		/// Only the rotation editor takes a side.
		/// </summary>
		private void m_comboBoxSide_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_rotationAnimationBuilder.ObjectSide = m_comboBoxSide.SelectedItem as string;
		}

		/// <summary>
		/// Index 0 shows the rotation editor and index 1 shows the translation editor; any other
		/// index changes nothing.
		/// </summary>
		private void m_comboBoxAnimatiomType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_comboBoxAnimatiomType.SelectedIndex == 0)
			{
				m_translationAnimationBuilder.Visible = false;
				m_rotationAnimationBuilder.Visible = true;
			}
			else if (m_comboBoxAnimatiomType.SelectedIndex == 1)
			{
				m_translationAnimationBuilder.Visible = true;
				m_translationAnimationBuilder.BringToFront();
				m_rotationAnimationBuilder.Visible = false;
			}
		}

		/// <summary>
		/// Rebuilds the full preview, assembly and arrow together, on every value step of the
		/// slider.
		/// </summary>
		private void m_trackBarScaleVector_ValueChanged(object sender, EventArgs e)
		{
			this.RefreshPreview();
		}

		#endregion Events handle
	}
}
