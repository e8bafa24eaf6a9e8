/*
 * Edits one assembly record, and optionally where that assembly is placed inside a parent, through
 * a scrollable panel of text boxes, spin boxes and buttons. ShowBaugruppe or ShowHatBaugruppe
 * loads the model into the controls while FillingControlsData is set, so the change events that
 * loading raises are ignored. After loading, any text edit copies every text field back into the
 * shown Baugruppe. A spin-box edit converts one axis value into the HatBaugruppe's translation,
 * rotation or scale, records the change in the tracker and raises TransformationChanged. The
 * buttons build geometry from the tracker's object and database for a preview, an export or a
 * modifier dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public partial class DrametroHatBaugruppePropertiesControl : UserControl
	{
		/// <summary>
		/// Created on the first Replace Geometry click and reused by later clicks, so the picker
		/// keeps its state between dialogs.
		/// </summary>
		private SanitaryObjectPicker m_sanitaryObjectPicker;

		/// <summary>
		/// Disposed in Dispose when present.
		/// </summary>
		private IContainer components;

		private AdvancedLabel m_LabelVarVersion;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxVarVersion;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelVarGeometriegruppe;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxVarGeometriegruppe;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelVarAuswahl;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxVarAuswahl;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxAuspraegungKey;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelAuspraegungKey;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelInfoText;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxInfoText;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelSelProduktgruppe;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxSelProduktgruppe;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelSelZiel;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxSelZiel;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelBaugruppeId;

		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxBaugruppeId;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericTranslationX;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelTranslationX;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericTranslationY;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelTranslationY;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericTranslationZ;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelTranslationZ;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericRotationX;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelRotationX;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericRotationY;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelRotationY;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericRotationZ;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelRotationZ;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericScaleX;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelScaleX;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericScaleY;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelScaleY;

		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_NumericScaleZ;

		private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelScaleZ;

		private Panel m_PanelMain;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonExportGeometry;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonGeometryModifier;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonReplaceGeometry;

		/// <summary>
		/// The record that the text boxes write back to when no HatBaugruppe is shown.
		/// </summary>
		private Baugruppe Baugruppe
		{
			get;
			set;
		}

		/// <summary>
		/// The placement link whose Translation, Rotation and Skalierung the spin boxes edit. The
		/// transform handlers dereference it without a null check, so they rely on
		/// FillingControlsData while it is unset.
		/// </summary>
		private HatBaugruppe HatBaugruppe
		{
			get;
			set;
		}

		/// <summary>
		/// Receives the modified marks. The export and modifier buttons also read DrametroObject
		/// and Database from it, so those buttons need it to be non-null.
		/// </summary>
		private DrametroObjectChangeTracker DrametroObjectModifiedProperties
		{
			get;
			set;
		}

		/// <summary>
		/// Decides what a transform edit marks: this parent Baugruppe when set, otherwise the
		/// tracker's GeoObjectMofified flag.
		/// </summary>
		private Baugruppe ParentBaugruppe
		{
			get;
			set;
		}

		/// <summary>
		/// While true, every change handler returns at once, so values written by code are not
		/// treated as user edits.
		/// </summary>
		private bool FillingControlsData
		{
			get;
			set;
		}

		/// <summary>
		/// Raised after each axis edit with the inner Baugruppe of the edited HatBaugruppe, letting
		/// a listener refresh the geometry.
		/// </summary>
		public event EventHandler<Baugruppe> TransformationChanged;

		public DrametroHatBaugruppePropertiesControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills only the text boxes. A null baugruppe returns early and leaves their previous text
		/// in place, but the finally block still resets the loading flag.
		/// </summary>
		internal void ShowBaugruppe(Baugruppe baugruppe, DrametroObjectChangeTracker tracker)
		{
			m_ButtonReplaceGeometry.Icon = SkinManager.GetIconById("RoomEditor\\ExchangeObject.ico", 24);
			m_ButtonGeometryModifier.Icon = SkinManager.GetIconById("Modifiers\\Modify.ico", 24);
			m_ButtonExportGeometry.Icon = SkinManager.GetIconById("Main\\export_24.ico", 24);
			// Filling the boxes raises TextChanged, and this flag stops OnTextChanged from writing
			// the half-filled values back.
			FillingControlsData = true;
			try
			{
				DrametroObjectModifiedProperties = tracker;
				Baugruppe = baugruppe;
				if (baugruppe == null)
				{
					return;
				}
				m_TextBoxBaugruppeId.Text = baugruppe.BaugruppeID.ToString();
				m_TextBoxInfoText.Text = baugruppe.InfoText;
				m_TextBoxAuspraegungKey.Text = baugruppe.Auspraegung_Key.ToString();
				m_TextBoxVarAuswahl.Text = baugruppe.VarAuswahl;
				m_TextBoxVarVersion.Text = baugruppe.VarVersion;
				m_TextBoxVarGeometriegruppe.Text = baugruppe.VarGeometryGroup;
				m_TextBoxSelZiel.Text = baugruppe.SelZiel;
				m_TextBoxSelProduktgruppe.Text = baugruppe.SelProduktgruppe;
			}
			finally
			{
				FillingControlsData = false;
			}
		}

		/// <summary>
		/// Clears everything, then fills the text boxes through ShowBaugruppe and the nine spin
		/// boxes from the placement. A null hatBaugruppe returns with the controls cleared and the
		/// flag still set, so edits do nothing.
		/// </summary>
		internal void ShowHatBaugruppe(HatBaugruppe hatBaugruppe, Baugruppe parentBaugruppe, DrametroObjectChangeTracker tracker)
		{
			FillingControlsData = true;
			ClearControls();
			if (hatBaugruppe == null)
			{
				return;
			}
			ShowBaugruppe(hatBaugruppe.Baugruppe, tracker);
			DrametroObjectModifiedProperties = tracker;
			HatBaugruppe = hatBaugruppe;
			ParentBaugruppe = parentBaugruppe;
			// Set again because the finally block in ShowBaugruppe has just reset it to false.
			FillingControlsData = true;
			try
			{
				// The model stores metres and the box shows millimetres. For example, 0.25 is
				// shown as 250.
				m_NumericTranslationX.Value = SanitaryHelpers.MetersToMillimeters(hatBaugruppe.Translation.X);
				m_NumericTranslationY.Value = SanitaryHelpers.MetersToMillimeters(hatBaugruppe.Translation.Y);
				m_NumericTranslationZ.Value = SanitaryHelpers.MetersToMillimeters(hatBaugruppe.Translation.Z);
				// The model stores radians and the box shows degrees. For example, 1.5708 is shown
				// as about 90.
				m_NumericRotationX.Value = SanitaryHelpers.RadiansToDecimalDegrees(hatBaugruppe.Rotation.X);
				m_NumericRotationY.Value = SanitaryHelpers.RadiansToDecimalDegrees(hatBaugruppe.Rotation.Y);
				m_NumericRotationZ.Value = SanitaryHelpers.RadiansToDecimalDegrees(hatBaugruppe.Rotation.Z);
				// Scale has no unit and is copied straight from double to decimal.
				m_NumericScaleX.Value = (decimal)hatBaugruppe.Skalierung.X;
				m_NumericScaleY.Value = (decimal)hatBaugruppe.Skalierung.Y;
				m_NumericScaleZ.Value = (decimal)hatBaugruppe.Skalierung.Z;
			}
			finally
			{
				FillingControlsData = false;
			}
		}

		private void ApplyTextChanges()
		{
			// The HatBaugruppe takes priority, so its wrapped Baugruppe is edited even when a
			// separate Baugruppe is also set.
			if (HatBaugruppe != null)
			{
				WriteBaugruppe(HatBaugruppe.Baugruppe);
			}
			else if (Baugruppe != null)
			{
				WriteBaugruppe(Baugruppe);
			}
		}

		/// <summary>
		/// Writes every editable text field at once, whichever box changed. The ID box is shown but
		/// never written back.
		/// </summary>
		private void WriteBaugruppe(Baugruppe baugruppe)
		{
			baugruppe.InfoText = m_TextBoxInfoText.Text;
			// The text goes through ParseDouble and then a uint cast, which drops any fraction.
			// For example, "42" gives 42.
			baugruppe.Auspraegung_Key = (uint)IDMManufacturerDBManager.ParseDouble(m_TextBoxAuspraegungKey.Text);
			baugruppe.VarAuswahl = m_TextBoxVarAuswahl.Text;
			baugruppe.VarVersion = m_TextBoxVarVersion.Text;
			baugruppe.VarGeometryGroup = m_TextBoxVarGeometriegruppe.Text;
			baugruppe.SelZiel = m_TextBoxSelZiel.Text;
			baugruppe.SelProduktgruppe = m_TextBoxSelProduktgruppe.Text;
			// The mark is skipped when no tracker was given.
			DrametroObjectModifiedProperties?.MarkBaugruppeModified(baugruppe);
		}

		public void ClearControls()
		{
			Baugruppe = null;
			HatBaugruppe = null;
			DrametroObjectModifiedProperties = null;
			// Set before the boxes are cleared and zeroed. Otherwise the ValueChanged handlers
			// would run against the HatBaugruppe, which is now null.
			FillingControlsData = true;
			((TextBoxBase)m_TextBoxBaugruppeId).Clear();
			((TextBoxBase)m_TextBoxInfoText).Clear();
			((TextBoxBase)m_TextBoxAuspraegungKey).Clear();
			((TextBoxBase)m_TextBoxVarAuswahl).Clear();
			((TextBoxBase)m_TextBoxVarVersion).Clear();
			((TextBoxBase)m_TextBoxVarGeometriegruppe).Clear();
			((TextBoxBase)m_TextBoxSelZiel).Clear();
			((TextBoxBase)m_TextBoxSelProduktgruppe).Clear();
			m_NumericTranslationX.Value = 0m;
			m_NumericTranslationY.Value = 0m;
			m_NumericTranslationZ.Value = 0m;
			m_NumericRotationX.Value = 0m;
			m_NumericRotationY.Value = 0m;
			m_NumericRotationZ.Value = 0m;
			// Scales are zeroed like the other boxes rather than set to 1.
			m_NumericScaleX.Value = 0m;
			m_NumericScaleY.Value = 0m;
			m_NumericScaleZ.Value = 0m;
		}

		/// <summary>
		/// All eight text boxes share this handler, the ID box included.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs args)
		{
			if (!FillingControlsData)
			{
				ApplyTextChanges();
			}
		}

		/// <summary>
		/// One handler serves the three translation boxes, and the sender picks which axis is
		/// written. For example, 1500 in the X box sets Translation.X to 1.5.
		/// </summary>
		private void OnTranslationChanged(object sender, EventArgs args)
		{
			if (FillingControlsData)
			{
				return;
			}
			if (sender == m_NumericTranslationX)
			{
				HatBaugruppe.Translation.X = SanitaryHelpers.DecimalMillimetersToMeters(m_NumericTranslationX.Value);
			}
			else if (sender == m_NumericTranslationY)
			{
				HatBaugruppe.Translation.Y = SanitaryHelpers.DecimalMillimetersToMeters(m_NumericTranslationY.Value);
			}
			else if (sender == m_NumericTranslationZ)
			{
				HatBaugruppe.Translation.Z = SanitaryHelpers.DecimalMillimetersToMeters(m_NumericTranslationZ.Value);
			}
			// Edits to a child placement mark the parent assembly. A top-level placement only sets
			// the tracker's geometry flag.
			if (ParentBaugruppe != null)
			{
				DrametroObjectModifiedProperties?.MarkBaugruppeModified(ParentBaugruppe);
			}
			else if (DrametroObjectModifiedProperties != null)
			{
				DrametroObjectModifiedProperties.GeoObjectMofified = true;
			}
			this.TransformationChanged?.Invoke(this, HatBaugruppe.Baugruppe);
		}

		/// <summary>
		/// The sender picks which axis is written, converted from degrees to radians. For example,
		/// 90 is stored as about 1.5708.
		/// </summary>
		private void OnRotationChanged(object sender, EventArgs args)
		{
			if (FillingControlsData)
			{
				return;
			}
			if (sender == m_NumericRotationX)
			{
				HatBaugruppe.Rotation.X = SanitaryHelpers.DecimalDegreesToRadians(m_NumericRotationX.Value);
			}
			else if (sender == m_NumericRotationY)
			{
				HatBaugruppe.Rotation.Y = SanitaryHelpers.DecimalDegreesToRadians(m_NumericRotationY.Value);
			}
			else if (sender == m_NumericRotationZ)
			{
				HatBaugruppe.Rotation.Z = SanitaryHelpers.DecimalDegreesToRadians(m_NumericRotationZ.Value);
			}
			if (ParentBaugruppe != null)
			{
				DrametroObjectModifiedProperties?.MarkBaugruppeModified(ParentBaugruppe);
			}
			else if (DrametroObjectModifiedProperties != null)
			{
				DrametroObjectModifiedProperties.GeoObjectMofified = true;
			}
			this.TransformationChanged?.Invoke(this, HatBaugruppe.Baugruppe);
		}

		/// <summary>
		/// Scale values go through unconverted. For example, 0.5 in the Z box sets Skalierung.Z to
		/// 0.5.
		/// </summary>
		private void OnScaleChanged(object sender, EventArgs args)
		{
			if (FillingControlsData)
			{
				return;
			}
			if (sender == m_NumericScaleX)
			{
				HatBaugruppe.Skalierung.X = (double)m_NumericScaleX.Value;
			}
			else if (sender == m_NumericScaleY)
			{
				HatBaugruppe.Skalierung.Y = (double)m_NumericScaleY.Value;
			}
			else if (sender == m_NumericScaleZ)
			{
				HatBaugruppe.Skalierung.Z = (double)m_NumericScaleZ.Value;
			}
			if (ParentBaugruppe != null)
			{
				DrametroObjectModifiedProperties?.MarkBaugruppeModified(ParentBaugruppe);
			}
			else if (DrametroObjectModifiedProperties != null)
			{
				DrametroObjectModifiedProperties.GeoObjectMofified = true;
			}
			this.TransformationChanged?.Invoke(this, HatBaugruppe.Baugruppe);
		}

		/// <summary>
		/// Nothing happens unless the picker dialog returns OK.
		/// </summary>
		private void OnReplaceGeometryClick(object sender, EventArgs args)
		{
			if (m_sanitaryObjectPicker == null)
			{
				m_sanitaryObjectPicker = new SanitaryObjectPicker();
			}
			if (m_sanitaryObjectPicker?.ShowDialog(this) == DialogResult.OK)
			{
				// Only the first picked sanitary object is built into geometry.
				Object3D @object = m_sanitaryObjectPicker.GetSanitaryObjects().FirstOrDefault<ISanitary>().Build();
				BoundingBox boundingBox = @object.CalculateBoundingBox();
				// Shifts the object so the minimum corner of its bounding box sits at the origin.
				// For example, a minimum of (-0.2, 0, 0.1) gives the translation (0.2, 0, -0.1).
				@object.Transform = Matrix4D.BuildTranslation(-boundingBox.MinX, -boundingBox.MinY, -boundingBox.MinZ);
				// Applies the translation to the geometry.
				@object.CompileTransform();
				// Groups the meshes by material so the preview form can list them per material.
				Dictionary<Priteza.Datamodel.Materials.Material, List<MaterialObejct3D>> dictionary = SanitaryDrametroExporter.GroupMaterialObjects(@object);
				ImportObjectPreviewForm previewForm = new ImportObjectPreviewForm();
				previewForm.PreviewMaterials(dictionary);
				previewForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Exports the built assembly through the program's 3D file export.
		/// </summary>
		private void OnExportGeometryClick(object sender, EventArgs args)
		{
			// Builds the assembly from the placement with the tracker's object and database, and
			// then names the result with the assembly's info text.
			Object3D @object = PreviewBuilder.BuildAssemblyGroup(HatBaugruppe, DrametroObjectModifiedProperties.DrametroObject, DrametroObjectModifiedProperties.Database);
			@object.Tag = HatBaugruppe.Baugruppe.InfoText;
			// The export is started through the operation manager by its registered name, with the
			// built object as the argument.
			Priteza.Framework.Get.OperationManager.Execute("void Irrlicht3DView::ExportObject3DToFile()", @object);
		}

		private void OnGeometryModifierClick(object sender, EventArgs args)
		{
			Object3D @object = PreviewBuilder.BuildAssemblyGroup(HatBaugruppe, DrametroObjectModifiedProperties.DrametroObject, DrametroObjectModifiedProperties.Database);
			// Scales every axis by 1000. For example, a coordinate of 0.25 becomes 250, matching
			// the millimetre display.
			@object.Transform = Matrix4D.BuildScale(1000.0, 1000.0, 1000.0);
			@object.CompileTransform();
			BaugruppeGeometryModifierForm modifierForm = new BaugruppeGeometryModifierForm();
			// The dialog gets the tracker's object and the inner Baugruppe of the placement.
			modifierForm.ShowBaugruppe(DrametroObjectModifiedProperties.DrametroObject, HatBaugruppe.Baugruppe);
			if (modifierForm.ShowDialog(FindForm()) == DialogResult.OK)
			{
				// Marks the assembly modified only when the dialog is confirmed with OK.
				DrametroObjectModifiedProperties?.MarkBaugruppeModified(HatBaugruppe.Baugruppe);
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
		/// Creates the panel layout and wires the events. Every text box goes to OnTextChanged,
		/// each group of three spin boxes goes to its own handler, and each button goes to its
		/// click handler. The spin boxes accept values within plus or minus one billion, with ten
		/// decimal places.
		/// </summary>
		private void InitializeComponent()
		{
			m_LabelVarVersion = new AdvancedLabel();
			m_TextBoxVarVersion = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelVarGeometriegruppe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxVarGeometriegruppe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelVarAuswahl = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxVarAuswahl = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_TextBoxAuspraegungKey = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelAuspraegungKey = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_LabelInfoText = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxInfoText = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelSelProduktgruppe = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxSelProduktgruppe = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelSelZiel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxSelZiel = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_LabelBaugruppeId = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_TextBoxBaugruppeId = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			m_NumericTranslationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelTranslationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericTranslationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelTranslationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericTranslationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelTranslationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericRotationX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelRotationX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericRotationY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelRotationY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericRotationZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelRotationZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericScaleX = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelScaleX = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericScaleY = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelScaleY = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_NumericScaleZ = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			m_LabelScaleZ = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			m_PanelMain = new Panel();
			m_ButtonExportGeometry = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_ButtonGeometryModifier = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_ButtonReplaceGeometry = new Priteza.Framework.Skin.Controls.AdvancedButton();
			m_PanelMain.SuspendLayout();
			SuspendLayout();
			m_LabelVarVersion.BackColor = Color.Transparent;
			m_LabelVarVersion.Location = new Point(14, 174);
			m_LabelVarVersion.Margin = new Padding(6, 0, 6, 0);
			m_LabelVarVersion.Name = "m_LabelVarVersion";
			m_LabelVarVersion.Size = new Size(220, 37);
			m_LabelVarVersion.TabIndex = 101;
			m_LabelVarVersion.Text = "VarVersion";
			m_LabelVarVersion.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxVarVersion.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxVarVersion.DrawHover = true;
			m_TextBoxVarVersion.Location = new Point(243, 177);
			m_TextBoxVarVersion.MinimumSize = new Size(200, 20);
			m_TextBoxVarVersion.Name = "m_TextBox_VarVersion";
			m_TextBoxVarVersion.Size = new Size(415, 31);
			m_TextBoxVarVersion.TabIndex = 100;
			m_TextBoxVarVersion.TextChanged += new EventHandler(OnTextChanged);
			m_LabelVarGeometriegruppe.BackColor = Color.Transparent;
			m_LabelVarGeometriegruppe.Location = new Point(4, 268);
			m_LabelVarGeometriegruppe.Margin = new Padding(6, 0, 6, 0);
			m_LabelVarGeometriegruppe.Name = "m_LabelVarGeometriegruppe";
			m_LabelVarGeometriegruppe.Size = new Size(230, 37);
			m_LabelVarGeometriegruppe.TabIndex = 99;
			m_LabelVarGeometriegruppe.Text = "VarGeometriegruppe";
			m_LabelVarGeometriegruppe.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxVarGeometriegruppe.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxVarGeometriegruppe.DrawHover = true;
			m_TextBoxVarGeometriegruppe.Location = new Point(243, 271);
			m_TextBoxVarGeometriegruppe.MinimumSize = new Size(200, 20);
			m_TextBoxVarGeometriegruppe.Name = "m_textBox_VarGeometriegruppe";
			m_TextBoxVarGeometriegruppe.Size = new Size(415, 31);
			m_TextBoxVarGeometriegruppe.TabIndex = 98;
			m_TextBoxVarGeometriegruppe.TextChanged += new EventHandler(OnTextChanged);
			m_LabelVarAuswahl.BackColor = Color.Transparent;
			m_LabelVarAuswahl.Location = new Point(14, 221);
			m_LabelVarAuswahl.Margin = new Padding(6, 0, 6, 0);
			m_LabelVarAuswahl.Name = "m_LabelVarAuswahl";
			m_LabelVarAuswahl.Size = new Size(220, 37);
			m_LabelVarAuswahl.TabIndex = 97;
			m_LabelVarAuswahl.Text = "VarAuswahl";
			m_LabelVarAuswahl.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxVarAuswahl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxVarAuswahl.DrawHover = true;
			m_TextBoxVarAuswahl.Location = new Point(243, 223);
			m_TextBoxVarAuswahl.MinimumSize = new Size(200, 20);
			m_TextBoxVarAuswahl.Name = "m_TextBoxVarAuswahl";
			m_TextBoxVarAuswahl.Size = new Size(415, 31);
			m_TextBoxVarAuswahl.TabIndex = 96;
			m_TextBoxVarAuswahl.TextChanged += new EventHandler(OnTextChanged);
			m_TextBoxAuspraegungKey.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxAuspraegungKey.DrawHover = true;
			m_TextBoxAuspraegungKey.Location = new Point(243, 127);
			m_TextBoxAuspraegungKey.MinimumSize = new Size(200, 20);
			m_TextBoxAuspraegungKey.Name = "m_textBoxAuspraegung_Key";
			m_TextBoxAuspraegungKey.Size = new Size(415, 31);
			m_TextBoxAuspraegungKey.TabIndex = 93;
			m_TextBoxAuspraegungKey.TextChanged += new EventHandler(OnTextChanged);
			m_LabelAuspraegungKey.BackColor = Color.Transparent;
			m_LabelAuspraegungKey.Location = new Point(14, 127);
			m_LabelAuspraegungKey.Margin = new Padding(6, 0, 6, 0);
			m_LabelAuspraegungKey.Name = "m_LabelAuspraegung_Key";
			m_LabelAuspraegungKey.Size = new Size(220, 31);
			m_LabelAuspraegungKey.TabIndex = 95;
			m_LabelAuspraegungKey.Text = "Auspraegung Key";
			m_LabelAuspraegungKey.TextAlign = ContentAlignment.MiddleRight;
			m_LabelInfoText.BackColor = Color.Transparent;
			m_LabelInfoText.Location = new Point(14, 73);
			m_LabelInfoText.Margin = new Padding(6, 0, 6, 0);
			m_LabelInfoText.Name = "m_orderInfotext";
			m_LabelInfoText.Size = new Size(220, 39);
			m_LabelInfoText.TabIndex = 94;
			m_LabelInfoText.Text = "Info Text";
			m_LabelInfoText.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxInfoText.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxInfoText.DrawHover = true;
			m_TextBoxInfoText.Location = new Point(243, 77);
			m_TextBoxInfoText.MinimumSize = new Size(200, 20);
			m_TextBoxInfoText.Name = "m_textBoxInfoText";
			m_TextBoxInfoText.Size = new Size(415, 31);
			m_TextBoxInfoText.TabIndex = 92;
			m_TextBoxInfoText.TextChanged += new EventHandler(OnTextChanged);
			m_LabelSelProduktgruppe.BackColor = Color.Transparent;
			m_LabelSelProduktgruppe.Location = new Point(4, 364);
			m_LabelSelProduktgruppe.Margin = new Padding(6, 0, 6, 0);
			m_LabelSelProduktgruppe.Name = "advancedLabel1";
			m_LabelSelProduktgruppe.Size = new Size(230, 37);
			m_LabelSelProduktgruppe.TabIndex = 105;
			m_LabelSelProduktgruppe.Text = "SelProduktgruppe";
			m_LabelSelProduktgruppe.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxSelProduktgruppe.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxSelProduktgruppe.DrawHover = true;
			m_TextBoxSelProduktgruppe.Location = new Point(243, 369);
			m_TextBoxSelProduktgruppe.MinimumSize = new Size(200, 20);
			m_TextBoxSelProduktgruppe.Name = "m_TextBoxSelProduktgruppe";
			m_TextBoxSelProduktgruppe.Size = new Size(415, 31);
			m_TextBoxSelProduktgruppe.TabIndex = 104;
			m_TextBoxSelProduktgruppe.TextChanged += new EventHandler(OnTextChanged);
			m_LabelSelZiel.BackColor = Color.Transparent;
			m_LabelSelZiel.Location = new Point(14, 319);
			m_LabelSelZiel.Margin = new Padding(6, 0, 6, 0);
			m_LabelSelZiel.Name = "advancedLabel2";
			m_LabelSelZiel.Size = new Size(220, 37);
			m_LabelSelZiel.TabIndex = 103;
			m_LabelSelZiel.Text = "SelZiel";
			m_LabelSelZiel.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxSelZiel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxSelZiel.DrawHover = true;
			m_TextBoxSelZiel.Location = new Point(243, 321);
			m_TextBoxSelZiel.MinimumSize = new Size(200, 20);
			m_TextBoxSelZiel.Name = "m_TextBoxSelZiel";
			m_TextBoxSelZiel.Size = new Size(415, 31);
			m_TextBoxSelZiel.TabIndex = 102;
			m_TextBoxSelZiel.TextChanged += new EventHandler(OnTextChanged);
			m_LabelBaugruppeId.BackColor = Color.Transparent;
			m_LabelBaugruppeId.Location = new Point(14, 26);
			m_LabelBaugruppeId.Margin = new Padding(6, 0, 6, 0);
			m_LabelBaugruppeId.Name = "advancedLabel3";
			m_LabelBaugruppeId.Size = new Size(220, 39);
			m_LabelBaugruppeId.TabIndex = 107;
			m_LabelBaugruppeId.Text = "Baugruppe_ID";
			m_LabelBaugruppeId.TextAlign = ContentAlignment.MiddleRight;
			m_TextBoxBaugruppeId.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_TextBoxBaugruppeId.DrawHover = true;
			m_TextBoxBaugruppeId.Location = new Point(243, 29);
			m_TextBoxBaugruppeId.MinimumSize = new Size(200, 20);
			m_TextBoxBaugruppeId.Name = "m_TextBox_Baugruppe_ID";
			m_TextBoxBaugruppeId.Size = new Size(415, 31);
			m_TextBoxBaugruppeId.TabIndex = 106;
			m_TextBoxBaugruppeId.TextChanged += new EventHandler(OnTextChanged);
			m_NumericTranslationX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericTranslationX.BackColor = Color.White;
			((UserControl)m_NumericTranslationX).BorderStyle = BorderStyle.Fixed3D;
			m_NumericTranslationX.DecimalPlaces = 10;
			m_NumericTranslationX.DefaultIncrement = null;
			m_NumericTranslationX.Empty = false;
			m_NumericTranslationX.Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			m_NumericTranslationX.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericTranslationX.IsIncrementOnMouseWheel = true;
			m_NumericTranslationX.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericTranslationX.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericTranslationX.Location = new Point(243, 438);
			m_NumericTranslationX.Margin = new Padding(6);
			m_NumericTranslationX.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericTranslationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericTranslationX.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericTranslationX.MinimumSize = new Size(0, 32);
			m_NumericTranslationX.Name = "m_numericTranslationX";
			m_NumericTranslationX.QuickMode = false;
			m_NumericTranslationX.ReadOnly = false;
			m_NumericTranslationX.Size = new Size(415, 34);
			m_NumericTranslationX.SizeButtons = new Size(32, 34);
			m_NumericTranslationX.TabIndex = 109;
			m_NumericTranslationX.TextAlign = HorizontalAlignment.Left;
			m_NumericTranslationX.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericTranslationX.UseUnitsFromSettings = false;
			m_NumericTranslationX.Value = new decimal(new int[4]);
			m_NumericTranslationX.ValueHidden = false;
			m_NumericTranslationX.VisibleButtons = true;
			m_NumericTranslationX.VisibleIncrementButton = true;
			m_NumericTranslationX.VisibleUnit = true;
			m_NumericTranslationX.ValueChanged += new EventHandler(OnTranslationChanged);
			m_LabelTranslationX.Location = new Point(18, 430);
			m_LabelTranslationX.Margin = new Padding(6, 0, 6, 0);
			m_LabelTranslationX.Name = "m_labelTranslationX";
			m_LabelTranslationX.Size = new Size(212, 54);
			m_LabelTranslationX.TabIndex = 108;
			m_LabelTranslationX.Text = "TranslationX";
			m_LabelTranslationX.TextAlign = ContentAlignment.MiddleRight;
			m_NumericTranslationY.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericTranslationY.BackColor = Color.White;
			((UserControl)m_NumericTranslationY).BorderStyle = BorderStyle.Fixed3D;
			m_NumericTranslationY.DecimalPlaces = 10;
			m_NumericTranslationY.DefaultIncrement = null;
			m_NumericTranslationY.Empty = false;
			m_NumericTranslationY.Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			m_NumericTranslationY.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericTranslationY.IsIncrementOnMouseWheel = true;
			m_NumericTranslationY.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericTranslationY.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericTranslationY.Location = new Point(243, 488);
			m_NumericTranslationY.Margin = new Padding(6);
			m_NumericTranslationY.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericTranslationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericTranslationY.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericTranslationY.MinimumSize = new Size(0, 32);
			m_NumericTranslationY.Name = "m_numericTranslationY";
			m_NumericTranslationY.QuickMode = false;
			m_NumericTranslationY.ReadOnly = false;
			m_NumericTranslationY.Size = new Size(415, 34);
			m_NumericTranslationY.SizeButtons = new Size(32, 34);
			m_NumericTranslationY.TabIndex = 111;
			m_NumericTranslationY.TextAlign = HorizontalAlignment.Left;
			m_NumericTranslationY.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericTranslationY.UseUnitsFromSettings = false;
			m_NumericTranslationY.Value = new decimal(new int[4]);
			m_NumericTranslationY.ValueHidden = false;
			m_NumericTranslationY.VisibleButtons = true;
			m_NumericTranslationY.VisibleIncrementButton = true;
			m_NumericTranslationY.VisibleUnit = true;
			m_NumericTranslationY.ValueChanged += new EventHandler(OnTranslationChanged);
			m_LabelTranslationY.Location = new Point(18, 480);
			m_LabelTranslationY.Margin = new Padding(6, 0, 6, 0);
			m_LabelTranslationY.Name = "m_labelTranslationY";
			m_LabelTranslationY.Size = new Size(212, 54);
			m_LabelTranslationY.TabIndex = 110;
			m_LabelTranslationY.Text = "TranslationY";
			m_LabelTranslationY.TextAlign = ContentAlignment.MiddleRight;
			m_NumericTranslationZ.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericTranslationZ.BackColor = Color.White;
			((UserControl)m_NumericTranslationZ).BorderStyle = BorderStyle.Fixed3D;
			m_NumericTranslationZ.DecimalPlaces = 10;
			m_NumericTranslationZ.DefaultIncrement = null;
			m_NumericTranslationZ.Empty = false;
			m_NumericTranslationZ.Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			m_NumericTranslationZ.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericTranslationZ.IsIncrementOnMouseWheel = true;
			m_NumericTranslationZ.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericTranslationZ.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericTranslationZ.Location = new Point(243, 538);
			m_NumericTranslationZ.Margin = new Padding(6);
			m_NumericTranslationZ.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericTranslationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericTranslationZ.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericTranslationZ.MinimumSize = new Size(0, 32);
			m_NumericTranslationZ.Name = "m_numericTranslationZ";
			m_NumericTranslationZ.QuickMode = false;
			m_NumericTranslationZ.ReadOnly = false;
			m_NumericTranslationZ.Size = new Size(415, 34);
			m_NumericTranslationZ.SizeButtons = new Size(32, 34);
			m_NumericTranslationZ.TabIndex = 113;
			m_NumericTranslationZ.TextAlign = HorizontalAlignment.Left;
			m_NumericTranslationZ.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericTranslationZ.UseUnitsFromSettings = false;
			m_NumericTranslationZ.Value = new decimal(new int[4]);
			m_NumericTranslationZ.ValueHidden = false;
			m_NumericTranslationZ.VisibleButtons = true;
			m_NumericTranslationZ.VisibleIncrementButton = true;
			m_NumericTranslationZ.VisibleUnit = true;
			m_NumericTranslationZ.ValueChanged += new EventHandler(OnTranslationChanged);
			m_LabelTranslationZ.Location = new Point(18, 530);
			m_LabelTranslationZ.Margin = new Padding(6, 0, 6, 0);
			m_LabelTranslationZ.Name = "m_labelTranslationZ";
			m_LabelTranslationZ.Size = new Size(212, 54);
			m_LabelTranslationZ.TabIndex = 112;
			m_LabelTranslationZ.Text = "TranslationZ";
			m_LabelTranslationZ.TextAlign = ContentAlignment.MiddleRight;
			m_NumericRotationX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericRotationX.BackColor = Color.White;
			((UserControl)m_NumericRotationX).BorderStyle = BorderStyle.Fixed3D;
			m_NumericRotationX.DecimalPlaces = 10;
			m_NumericRotationX.DefaultIncrement = null;
			m_NumericRotationX.Empty = false;
			m_NumericRotationX.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationX.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationX.IsIncrementOnMouseWheel = true;
			m_NumericRotationX.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericRotationX.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericRotationX.Location = new Point(243, 605);
			m_NumericRotationX.Margin = new Padding(6);
			m_NumericRotationX.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericRotationX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericRotationX.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericRotationX.MinimumSize = new Size(0, 32);
			m_NumericRotationX.Name = "m_numericRotationX";
			m_NumericRotationX.QuickMode = false;
			m_NumericRotationX.ReadOnly = false;
			m_NumericRotationX.Size = new Size(415, 34);
			m_NumericRotationX.SizeButtons = new Size(32, 34);
			m_NumericRotationX.TabIndex = 115;
			m_NumericRotationX.TextAlign = HorizontalAlignment.Left;
			m_NumericRotationX.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericRotationX.UseUnitsFromSettings = false;
			m_NumericRotationX.Value = new decimal(new int[4]);
			m_NumericRotationX.ValueHidden = false;
			m_NumericRotationX.VisibleButtons = true;
			m_NumericRotationX.VisibleIncrementButton = true;
			m_NumericRotationX.VisibleUnit = true;
			m_NumericRotationX.ValueChanged += new EventHandler(OnRotationChanged);
			m_LabelRotationX.Location = new Point(18, 597);
			m_LabelRotationX.Margin = new Padding(6, 0, 6, 0);
			m_LabelRotationX.Name = "advancedLabel4";
			m_LabelRotationX.Size = new Size(212, 54);
			m_LabelRotationX.TabIndex = 114;
			m_LabelRotationX.Text = "RotationX";
			m_LabelRotationX.TextAlign = ContentAlignment.MiddleRight;
			m_NumericRotationY.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericRotationY.BackColor = Color.White;
			((UserControl)m_NumericRotationY).BorderStyle = BorderStyle.Fixed3D;
			m_NumericRotationY.DecimalPlaces = 10;
			m_NumericRotationY.DefaultIncrement = null;
			m_NumericRotationY.Empty = false;
			m_NumericRotationY.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationY.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationY.IsIncrementOnMouseWheel = true;
			m_NumericRotationY.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericRotationY.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericRotationY.Location = new Point(243, 655);
			m_NumericRotationY.Margin = new Padding(6);
			m_NumericRotationY.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericRotationY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericRotationY.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericRotationY.MinimumSize = new Size(0, 32);
			m_NumericRotationY.Name = "m_numericRotationY";
			m_NumericRotationY.QuickMode = false;
			m_NumericRotationY.ReadOnly = false;
			m_NumericRotationY.Size = new Size(415, 34);
			m_NumericRotationY.SizeButtons = new Size(32, 34);
			m_NumericRotationY.TabIndex = 117;
			m_NumericRotationY.TextAlign = HorizontalAlignment.Left;
			m_NumericRotationY.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericRotationY.UseUnitsFromSettings = false;
			m_NumericRotationY.Value = new decimal(new int[4]);
			m_NumericRotationY.ValueHidden = false;
			m_NumericRotationY.VisibleButtons = true;
			m_NumericRotationY.VisibleIncrementButton = true;
			m_NumericRotationY.VisibleUnit = true;
			m_NumericRotationY.ValueChanged += new EventHandler(OnRotationChanged);
			m_LabelRotationY.Location = new Point(18, 647);
			m_LabelRotationY.Margin = new Padding(6, 0, 6, 0);
			m_LabelRotationY.Name = "advancedLabel5";
			m_LabelRotationY.Size = new Size(212, 54);
			m_LabelRotationY.TabIndex = 116;
			m_LabelRotationY.Text = "RotationY";
			m_LabelRotationY.TextAlign = ContentAlignment.MiddleRight;
			m_NumericRotationZ.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericRotationZ.BackColor = Color.White;
			((UserControl)m_NumericRotationZ).BorderStyle = BorderStyle.Fixed3D;
			m_NumericRotationZ.DecimalPlaces = 10;
			m_NumericRotationZ.DefaultIncrement = null;
			m_NumericRotationZ.Empty = false;
			m_NumericRotationZ.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationZ.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericRotationZ.IsIncrementOnMouseWheel = true;
			m_NumericRotationZ.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericRotationZ.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericRotationZ.Location = new Point(243, 705);
			m_NumericRotationZ.Margin = new Padding(6);
			m_NumericRotationZ.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericRotationZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericRotationZ.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericRotationZ.MinimumSize = new Size(0, 32);
			m_NumericRotationZ.Name = "m_numericRotationZ";
			m_NumericRotationZ.QuickMode = false;
			m_NumericRotationZ.ReadOnly = false;
			m_NumericRotationZ.Size = new Size(415, 34);
			m_NumericRotationZ.SizeButtons = new Size(32, 34);
			m_NumericRotationZ.TabIndex = 119;
			m_NumericRotationZ.TextAlign = HorizontalAlignment.Left;
			m_NumericRotationZ.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericRotationZ.UseUnitsFromSettings = false;
			m_NumericRotationZ.Value = new decimal(new int[4]);
			m_NumericRotationZ.ValueHidden = false;
			m_NumericRotationZ.VisibleButtons = true;
			m_NumericRotationZ.VisibleIncrementButton = true;
			m_NumericRotationZ.VisibleUnit = true;
			m_NumericRotationZ.ValueChanged += new EventHandler(OnRotationChanged);
			m_LabelRotationZ.Location = new Point(18, 697);
			m_LabelRotationZ.Margin = new Padding(6, 0, 6, 0);
			m_LabelRotationZ.Name = "advancedLabel6";
			m_LabelRotationZ.Size = new Size(212, 54);
			m_LabelRotationZ.TabIndex = 118;
			m_LabelRotationZ.Text = "RotationZ";
			m_LabelRotationZ.TextAlign = ContentAlignment.MiddleRight;
			m_NumericScaleX.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericScaleX.BackColor = Color.White;
			((UserControl)m_NumericScaleX).BorderStyle = BorderStyle.Fixed3D;
			m_NumericScaleX.DecimalPlaces = 10;
			m_NumericScaleX.DefaultIncrement = null;
			m_NumericScaleX.Empty = false;
			m_NumericScaleX.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
			m_NumericScaleX.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericScaleX.IsIncrementOnMouseWheel = true;
			m_NumericScaleX.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericScaleX.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericScaleX.Location = new Point(243, 773);
			m_NumericScaleX.Margin = new Padding(6);
			m_NumericScaleX.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericScaleX.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericScaleX.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericScaleX.MinimumSize = new Size(0, 32);
			m_NumericScaleX.Name = "m_numericSkalierungX";
			m_NumericScaleX.QuickMode = false;
			m_NumericScaleX.ReadOnly = false;
			m_NumericScaleX.Size = new Size(412, 34);
			m_NumericScaleX.SizeButtons = new Size(32, 34);
			m_NumericScaleX.TabIndex = 121;
			m_NumericScaleX.TextAlign = HorizontalAlignment.Left;
			m_NumericScaleX.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericScaleX.UseUnitsFromSettings = false;
			m_NumericScaleX.Value = new decimal(new int[4]);
			m_NumericScaleX.ValueHidden = false;
			m_NumericScaleX.VisibleButtons = true;
			m_NumericScaleX.VisibleIncrementButton = true;
			m_NumericScaleX.VisibleUnit = true;
			m_NumericScaleX.ValueChanged += new EventHandler(OnScaleChanged);
			m_LabelScaleX.Location = new Point(18, 765);
			m_LabelScaleX.Margin = new Padding(6, 0, 6, 0);
			m_LabelScaleX.Name = "advancedLabel7";
			m_LabelScaleX.Size = new Size(212, 54);
			m_LabelScaleX.TabIndex = 120;
			m_LabelScaleX.Text = "SkalierungX";
			m_LabelScaleX.TextAlign = ContentAlignment.MiddleRight;
			m_NumericScaleY.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericScaleY.BackColor = Color.White;
			((UserControl)m_NumericScaleY).BorderStyle = BorderStyle.Fixed3D;
			m_NumericScaleY.DecimalPlaces = 10;
			m_NumericScaleY.DefaultIncrement = null;
			m_NumericScaleY.Empty = false;
			m_NumericScaleY.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
			m_NumericScaleY.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericScaleY.IsIncrementOnMouseWheel = true;
			m_NumericScaleY.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericScaleY.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericScaleY.Location = new Point(243, 823);
			m_NumericScaleY.Margin = new Padding(6);
			m_NumericScaleY.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericScaleY.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericScaleY.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericScaleY.MinimumSize = new Size(0, 32);
			m_NumericScaleY.Name = "m_numericSkalierungY";
			m_NumericScaleY.QuickMode = false;
			m_NumericScaleY.ReadOnly = false;
			m_NumericScaleY.Size = new Size(415, 34);
			m_NumericScaleY.SizeButtons = new Size(32, 34);
			m_NumericScaleY.TabIndex = 123;
			m_NumericScaleY.TextAlign = HorizontalAlignment.Left;
			m_NumericScaleY.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericScaleY.UseUnitsFromSettings = false;
			m_NumericScaleY.Value = new decimal(new int[4]);
			m_NumericScaleY.ValueHidden = false;
			m_NumericScaleY.VisibleButtons = true;
			m_NumericScaleY.VisibleIncrementButton = true;
			m_NumericScaleY.VisibleUnit = true;
			m_NumericScaleY.ValueChanged += new EventHandler(OnScaleChanged);
			m_LabelScaleY.Location = new Point(18, 815);
			m_LabelScaleY.Margin = new Padding(6, 0, 6, 0);
			m_LabelScaleY.Name = "advancedLabel8";
			m_LabelScaleY.Size = new Size(212, 54);
			m_LabelScaleY.TabIndex = 122;
			m_LabelScaleY.Text = "SkalierungY";
			m_LabelScaleY.TextAlign = ContentAlignment.MiddleRight;
			m_NumericScaleZ.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_NumericScaleZ.BackColor = Color.White;
			((UserControl)m_NumericScaleZ).BorderStyle = BorderStyle.Fixed3D;
			m_NumericScaleZ.DecimalPlaces = 10;
			m_NumericScaleZ.DefaultIncrement = null;
			m_NumericScaleZ.Empty = false;
			m_NumericScaleZ.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
			m_NumericScaleZ.IncrementImperial = new decimal(new int[4] { 1, 0, 0, 0 });
			m_NumericScaleZ.IsIncrementOnMouseWheel = true;
			m_NumericScaleZ.ListIncrement = new decimal[7]
			{
				new decimal(new int[4] { 1, 0, 0, 65536 }),
				new decimal(new int[4] { 5, 0, 0, 65536 }),
				new decimal(new int[4] { 1, 0, 0, 0 }),
				new decimal(new int[4] { 5, 0, 0, 0 }),
				new decimal(new int[4] { 10, 0, 0, 0 }),
				new decimal(new int[4] { 50, 0, 0, 0 }),
				new decimal(new int[4] { 100, 0, 0, 0 })
			};
			m_NumericScaleZ.ListIncrementForImperialSystem = new string[8]
			{
				"1/16\"",
				"1/4\"",
				"3/8\"",
				"1/2\"",
				"1\"",
				"5\"",
				"25\"",
				"50\""
			};
			m_NumericScaleZ.Location = new Point(243, 873);
			m_NumericScaleZ.Margin = new Padding(6);
			m_NumericScaleZ.Maximum = new decimal(new int[4] { 1000000000, 0, 0, 0 });
			m_NumericScaleZ.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			m_NumericScaleZ.Minimum = new decimal(new int[4] { 1000000000, 0, 0, int.MinValue });
			m_NumericScaleZ.MinimumSize = new Size(0, 32);
			m_NumericScaleZ.Name = "m_numericSkalierungZ";
			m_NumericScaleZ.QuickMode = false;
			m_NumericScaleZ.ReadOnly = false;
			m_NumericScaleZ.Size = new Size(415, 34);
			m_NumericScaleZ.SizeButtons = new Size(32, 34);
			m_NumericScaleZ.TabIndex = 125;
			m_NumericScaleZ.TextAlign = HorizontalAlignment.Left;
			m_NumericScaleZ.UnitID = Priteza.Framework.Unit.UnitID.Length;
			m_NumericScaleZ.UseUnitsFromSettings = false;
			m_NumericScaleZ.Value = new decimal(new int[4]);
			m_NumericScaleZ.ValueHidden = false;
			m_NumericScaleZ.VisibleButtons = true;
			m_NumericScaleZ.VisibleIncrementButton = true;
			m_NumericScaleZ.VisibleUnit = true;
			m_NumericScaleZ.ValueChanged += new EventHandler(OnScaleChanged);
			m_LabelScaleZ.Location = new Point(18, 865);
			m_LabelScaleZ.Margin = new Padding(6, 0, 6, 0);
			m_LabelScaleZ.Name = "advancedLabel9";
			m_LabelScaleZ.Size = new Size(212, 54);
			m_LabelScaleZ.TabIndex = 124;
			m_LabelScaleZ.Text = "SkalierungZ";
			m_LabelScaleZ.TextAlign = ContentAlignment.MiddleRight;
			m_PanelMain.AutoScroll = true;
			m_PanelMain.Controls.Add(m_ButtonGeometryModifier);
			m_PanelMain.Controls.Add(m_ButtonReplaceGeometry);
			m_PanelMain.Controls.Add(m_ButtonExportGeometry);
			m_PanelMain.Controls.Add(m_TextBoxBaugruppeId);
			m_PanelMain.Controls.Add(m_NumericScaleX);
			m_PanelMain.Controls.Add(m_TextBoxInfoText);
			m_PanelMain.Controls.Add(m_LabelScaleX);
			m_PanelMain.Controls.Add(m_LabelInfoText);
			m_PanelMain.Controls.Add(m_NumericScaleY);
			m_PanelMain.Controls.Add(m_LabelAuspraegungKey);
			m_PanelMain.Controls.Add(m_LabelScaleY);
			m_PanelMain.Controls.Add(m_TextBoxAuspraegungKey);
			m_PanelMain.Controls.Add(m_NumericScaleZ);
			m_PanelMain.Controls.Add(m_TextBoxVarAuswahl);
			m_PanelMain.Controls.Add(m_LabelScaleZ);
			m_PanelMain.Controls.Add(m_LabelVarAuswahl);
			m_PanelMain.Controls.Add(m_NumericRotationX);
			m_PanelMain.Controls.Add(m_TextBoxVarGeometriegruppe);
			m_PanelMain.Controls.Add(m_LabelRotationX);
			m_PanelMain.Controls.Add(m_LabelVarGeometriegruppe);
			m_PanelMain.Controls.Add(m_NumericRotationY);
			m_PanelMain.Controls.Add(m_TextBoxVarVersion);
			m_PanelMain.Controls.Add(m_LabelRotationY);
			m_PanelMain.Controls.Add(m_LabelVarVersion);
			m_PanelMain.Controls.Add(m_NumericRotationZ);
			m_PanelMain.Controls.Add(m_TextBoxSelZiel);
			m_PanelMain.Controls.Add(m_LabelRotationZ);
			m_PanelMain.Controls.Add(m_LabelSelZiel);
			m_PanelMain.Controls.Add(m_NumericTranslationX);
			m_PanelMain.Controls.Add(m_TextBoxSelProduktgruppe);
			m_PanelMain.Controls.Add(m_LabelTranslationX);
			m_PanelMain.Controls.Add(m_LabelSelProduktgruppe);
			m_PanelMain.Controls.Add(m_NumericTranslationY);
			m_PanelMain.Controls.Add(m_LabelBaugruppeId);
			m_PanelMain.Controls.Add(m_LabelTranslationY);
			m_PanelMain.Controls.Add(m_LabelTranslationZ);
			m_PanelMain.Controls.Add(m_NumericTranslationZ);
			m_PanelMain.Dock = DockStyle.Fill;
			m_PanelMain.Location = new Point(0, 0);
			m_PanelMain.Name = "m_panelMain";
			m_PanelMain.Size = new Size(697, 1205);
			m_PanelMain.TabIndex = 126;
			m_ButtonExportGeometry.ActiveTextColor = false;
			m_ButtonExportGeometry.AdvancedMode = false;
			m_ButtonExportGeometry.AutoCheck = false;
			m_ButtonExportGeometry.AutoScaleIcon = false;
			m_ButtonExportGeometry.BackColor = Color.Transparent;
			m_ButtonExportGeometry.BackColorGradient = Color.White;
			m_ButtonExportGeometry.BackgroundImageLayout = ImageLayout.Stretch;
			m_ButtonExportGeometry.BorderStyleLeft = BorderStyles.Plain;
			m_ButtonExportGeometry.BorderStyleRight = BorderStyles.Plain;
			m_ButtonExportGeometry.BottomColorGradient = Color.Empty;
			m_ButtonExportGeometry.Checked = false;
			m_ButtonExportGeometry.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_ButtonExportGeometry.Description = "";
			m_ButtonExportGeometry.DisabledIcon = null;
			m_ButtonExportGeometry.ForeColorGradient = Color.FromArgb(168, 155, 140);
			m_ButtonExportGeometry.Icon = null;
			m_ButtonExportGeometry.IconMouseDown = null;
			m_ButtonExportGeometry.IconMouseOver = null;
			m_ButtonExportGeometry.Id = null;
			m_ButtonExportGeometry.IgnoreSkin = false;
			m_ButtonExportGeometry.ImageAlign = ContentAlignment.MiddleLeft;
			m_ButtonExportGeometry.Location = new Point(72, 987);
			m_ButtonExportGeometry.Margin = new Padding(6);
			m_ButtonExportGeometry.Name = "m_buttonExportGeometry";
			m_ButtonExportGeometry.OneLine = false;
			m_ButtonExportGeometry.Orientation = Orientation.Horizontal;
			m_ButtonExportGeometry.ShowDialogIndicator = false;
			m_ButtonExportGeometry.ShowMenuIndicator = false;
			m_ButtonExportGeometry.ShowSettingsIndicator = false;
			m_ButtonExportGeometry.Size = new Size(260, 83);
			m_ButtonExportGeometry.Style = ButtonStyles.Normal;
			m_ButtonExportGeometry.TabIndex = 170;
			m_ButtonExportGeometry.Text = "Export Geometry";
			m_ButtonExportGeometry.TextAlign = ContentAlignment.MiddleRight;
			m_ButtonExportGeometry.TextAntiAlias = false;
			m_ButtonExportGeometry.TextOffset = 0;
			m_ButtonExportGeometry.UseOverline = false;
			m_ButtonExportGeometry.UseRightLine = false;
			m_ButtonExportGeometry.UseVisualStyleBackColor = false;
			m_ButtonExportGeometry.Click += new EventHandler(OnExportGeometryClick);
			m_ButtonGeometryModifier.ActiveTextColor = false;
			m_ButtonGeometryModifier.AdvancedMode = false;
			m_ButtonGeometryModifier.AutoCheck = false;
			m_ButtonGeometryModifier.AutoScaleIcon = false;
			m_ButtonGeometryModifier.BackColor = Color.Transparent;
			m_ButtonGeometryModifier.BackColorGradient = Color.White;
			m_ButtonGeometryModifier.BackgroundImageLayout = ImageLayout.Stretch;
			m_ButtonGeometryModifier.BorderStyleLeft = BorderStyles.Plain;
			m_ButtonGeometryModifier.BorderStyleRight = BorderStyles.Plain;
			m_ButtonGeometryModifier.BottomColorGradient = Color.Empty;
			m_ButtonGeometryModifier.Checked = false;
			m_ButtonGeometryModifier.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_ButtonGeometryModifier.Description = "";
			m_ButtonGeometryModifier.DisabledIcon = null;
			m_ButtonGeometryModifier.ForeColorGradient = Color.FromArgb(168, 155, 140);
			m_ButtonGeometryModifier.Icon = null;
			m_ButtonGeometryModifier.IconMouseDown = null;
			m_ButtonGeometryModifier.IconMouseOver = null;
			m_ButtonGeometryModifier.Id = null;
			m_ButtonGeometryModifier.IgnoreSkin = false;
			m_ButtonGeometryModifier.ImageAlign = ContentAlignment.MiddleLeft;
			m_ButtonGeometryModifier.Location = new Point(72, 1100);
			m_ButtonGeometryModifier.Margin = new Padding(6);
			m_ButtonGeometryModifier.Name = "m_buttonGeometryModifier";
			m_ButtonGeometryModifier.OneLine = false;
			m_ButtonGeometryModifier.Orientation = Orientation.Horizontal;
			m_ButtonGeometryModifier.ShowDialogIndicator = false;
			m_ButtonGeometryModifier.ShowMenuIndicator = false;
			m_ButtonGeometryModifier.ShowSettingsIndicator = false;
			m_ButtonGeometryModifier.Size = new Size(260, 83);
			m_ButtonGeometryModifier.Style = ButtonStyles.Normal;
			m_ButtonGeometryModifier.TabIndex = 172;
			m_ButtonGeometryModifier.Text = "Geometry Modifier";
			m_ButtonGeometryModifier.TextAlign = ContentAlignment.MiddleRight;
			m_ButtonGeometryModifier.TextAntiAlias = false;
			m_ButtonGeometryModifier.TextOffset = 0;
			m_ButtonGeometryModifier.UseOverline = false;
			m_ButtonGeometryModifier.UseRightLine = false;
			m_ButtonGeometryModifier.UseVisualStyleBackColor = false;
			m_ButtonGeometryModifier.Click += new EventHandler(OnGeometryModifierClick);
			m_ButtonReplaceGeometry.ActiveTextColor = false;
			m_ButtonReplaceGeometry.AdvancedMode = false;
			m_ButtonReplaceGeometry.AutoCheck = false;
			m_ButtonReplaceGeometry.AutoScaleIcon = false;
			m_ButtonReplaceGeometry.BackColor = Color.Transparent;
			m_ButtonReplaceGeometry.BackColorGradient = Color.White;
			m_ButtonReplaceGeometry.BackgroundImageLayout = ImageLayout.Stretch;
			m_ButtonReplaceGeometry.BorderStyleLeft = BorderStyles.Plain;
			m_ButtonReplaceGeometry.BorderStyleRight = BorderStyles.Plain;
			m_ButtonReplaceGeometry.BottomColorGradient = Color.Empty;
			m_ButtonReplaceGeometry.Checked = false;
			m_ButtonReplaceGeometry.DarkShadeColor = Color.FromArgb(168, 155, 140);
			m_ButtonReplaceGeometry.Description = "";
			m_ButtonReplaceGeometry.DisabledIcon = null;
			m_ButtonReplaceGeometry.ForeColorGradient = Color.FromArgb(168, 155, 140);
			m_ButtonReplaceGeometry.Icon = null;
			m_ButtonReplaceGeometry.IconMouseDown = null;
			m_ButtonReplaceGeometry.IconMouseOver = null;
			m_ButtonReplaceGeometry.Id = null;
			m_ButtonReplaceGeometry.IgnoreSkin = false;
			m_ButtonReplaceGeometry.ImageAlign = ContentAlignment.MiddleLeft;
			m_ButtonReplaceGeometry.Location = new Point(381, 987);
			m_ButtonReplaceGeometry.Margin = new Padding(6);
			m_ButtonReplaceGeometry.Name = "m_buttonReplaceGeometry";
			m_ButtonReplaceGeometry.OneLine = false;
			m_ButtonReplaceGeometry.Orientation = Orientation.Horizontal;
			m_ButtonReplaceGeometry.ShowDialogIndicator = false;
			m_ButtonReplaceGeometry.ShowMenuIndicator = false;
			m_ButtonReplaceGeometry.ShowSettingsIndicator = false;
			m_ButtonReplaceGeometry.Size = new Size(260, 83);
			m_ButtonReplaceGeometry.Style = ButtonStyles.Normal;
			m_ButtonReplaceGeometry.TabIndex = 171;
			m_ButtonReplaceGeometry.Text = "Replace Geometry";
			m_ButtonReplaceGeometry.TextAlign = ContentAlignment.MiddleRight;
			m_ButtonReplaceGeometry.TextAntiAlias = false;
			m_ButtonReplaceGeometry.TextOffset = 0;
			m_ButtonReplaceGeometry.UseOverline = false;
			m_ButtonReplaceGeometry.UseRightLine = false;
			m_ButtonReplaceGeometry.UseVisualStyleBackColor = false;
			m_ButtonReplaceGeometry.Click += new EventHandler(OnReplaceGeometryClick);
			base.AutoScaleDimensions = new SizeF(12f, 25f);
			base.AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			base.Controls.Add(m_PanelMain);
			Name = "DrametroHatBaurgupperPropertiesControl";
			Size = new Size(697, 1205);
			m_PanelMain.ResumeLayout(false);
			m_PanelMain.PerformLayout();
			ResumeLayout(false);
		}
	}
}
