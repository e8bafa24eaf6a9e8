/*
 * Shows one MaterialObject in a WinForms panel and writes the user's edits back into it.
 * SetMaterialObject fills the three combo lists on its first call, then copies the object's values
 * into the controls while IsSettingData is true, so the change handlers that fire during that copy
 * return at once. After that, each handler copies its controls into MaterialObject and raises
 * MaterialChanged. It passes true when the rendered preview should be rebuilt and false for
 * catalog fields such as name, size, price and type. SetMaterialObject must run before any user
 * edit, because every handler dereferences MaterialObject.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework;
using Priteza.Framework.Materials;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Datamodel;

namespace Priteza.MiroTo.MaterialBrowser
{
	public class SimpleMaterialObjectEditorControl : UserControl
	{
		#region Delegates

		/// <summary>
		/// rebuildPreview is true from the appearance, preview-geometry and assign-mode handlers,
		/// and false from the text, numeric-size/price and material-type handlers.
		/// </summary>
		public delegate void MaterialChangedDelegate(MaterialObject materialObject, bool rebuildPreview);

		#endregion Delegates

		#region Events

		public event MaterialChangedDelegate MaterialChanged;

		#endregion Events

		#region Fields

		private bool m_bIsActive;

		#endregion Fields

		#region Construction and Destruction

		public SimpleMaterialObjectEditorControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Construction and Destruction

		#region Control Events

		/// <summary>
		/// Set on the first SetMaterialObject call so the combo lists are filled only once; later
		/// calls reuse the existing items.
		/// </summary>
		private bool IsInitalizedControl
		{
			get;
			set;
		}

		public MaterialObject MaterialObject
		{
			get;
			private set;
		}

		/// <summary>
		/// True only inside SetMaterialObject; every change handler checks it so programmatic
		/// control updates neither write back into MaterialObject nor raise MaterialChanged.
		/// </summary>
		private bool IsSettingData
		{
			get;
			set;
		}

		public bool IsActive
		{
			get
			{
				return m_bIsActive;
			}
			set
			{
				if (m_bIsActive != value)
				{
					m_bIsActive = value;
				}
			}
		}

		#endregion Control Events

		#region Operations

		private void IntializeMeasurementInformationControls()
		{
			if (!this.IsInitalizedControl)
			{
				this.IsInitalizedControl = true;

				this.InitializeMaterialTypeControls();

				this.InitializeMaterialPreviewGeometryTypeControls();

				this.InitializeMaterialAssignModeControls();
			}
		}

		private void InitializeMaterialTypeControls()
		{
			m_comboBoxMaterialType.Items.Clear();

			foreach (MaterialType materialType in MaterialTypeManager.Instance.MaterialTypes)
			{
				m_comboBoxMaterialType.Items.Add(materialType);
			}
		}

		private void InitializeMaterialPreviewGeometryTypeControls()
		{
			m_comboBoxPreviewGeometryTypes.Items.Clear();

			// Adds one wrapped item per enum value, in the order Enum.GetValues returns them
			// (ascending underlying value).
			foreach (MaterialObject.PreviewGeometryTypes type in Enum.GetValues(typeof(MaterialObject.PreviewGeometryTypes)))
			{
				m_comboBoxPreviewGeometryTypes.Items.Add(new WrraperPreviewGeometryType(type));
			}
		}

		private void InitializeMaterialAssignModeControls()
		{
			m_comboBoxAssignModes.Items.Clear();

			foreach (MaterialObject.AssignModes type in Enum.GetValues(typeof(MaterialObject.AssignModes)))
			{
				m_comboBoxAssignModes.Items.Add(new WrraperAssignMode(type));
			}
		}

		public void SetMaterialObject(MaterialObject materialObject)
		{

			// materialObject must not be null, since its members are read right away.
			IntializeMeasurementInformationControls();
			try
			{
				IsSettingData = true;

				MaterialObject = materialObject;

				m_textBoxOrderNumber.Text = materialObject.OrderNumber;
				m_textBoxName.Text = materialObject.Name;
				m_textBoxDescription.Text = materialObject.Description;
				m_numericWidth.Value = (decimal)materialObject.TextureWidth;
				m_numericHeight.Value = (decimal)materialObject.TextureHeight;
				// Price may be NaN; casting NaN to decimal throws OverflowException, so it is
				// shown as 0 instead.
				if (!double.IsNaN(materialObject.Price))
				{
					m_numericPrice.Value = (decimal)materialObject.Price;
				}
				else
				{
					m_numericPrice.Value = 0;
				}
				// Clearing the selection first leaves the combo blank when no item matches,
				// instead of keeping the previous object's choice.
				m_comboBoxMaterialType.SelectedIndex = -1;
				m_comboBoxPreviewGeometryTypes.SelectedIndex = -1;

				// lets find the material type.
				foreach (object item in m_comboBoxMaterialType.Items)
				{
					MaterialType mt = item as MaterialType;
					// Matched by TypeID rather than by reference; the first match wins.
					if (mt != null && materialObject.MaterialTypeID == mt.TypeID)
					{
						m_comboBoxMaterialType.SelectedItem = item;
						break;
					}
				}

				// lets find the preview geometry type.
				foreach (object item in m_comboBoxPreviewGeometryTypes.Items)
				{
					WrraperPreviewGeometryType wi = item as WrraperPreviewGeometryType;
					if (wi != null && materialObject.PreviewGeometryType == wi.GeometryType)
					{
						m_comboBoxPreviewGeometryTypes.SelectedItem = item;
						break;
					}
				}

				foreach (object item in m_comboBoxAssignModes.Items)
				{
					WrraperAssignMode wa = item as WrraperAssignMode;
					if (wa != null && materialObject.AssignMode == wa.AssignMode)
					{

						m_comboBoxAssignModes.SelectedItem = item;
						break;
					}
				}

				// Material stores fractions and the controls show percent; for example, 0.25
				// becomes 25.
				m_numericReflectivity.Value = (decimal)(materialObject.Material.Reflectivity * 100f);
				m_numericTransparency.Value = (decimal)(materialObject.Material.Transparency * 100f);
				m_textureOrColorPicker.MaterialPreview = CustomMaterialOperation.RenderMaterialPreview(null, materialObject, false, false);

			}
			finally
			{
				IsSettingData = false;
			}
		}

		private void DoOperationMaterialChanged(bool buildPreview = true)
		{
			MaterialChangedDelegate handler = MaterialChanged;
			if (handler != null)
			{
				handler(MaterialObject, buildPreview);
			}
		}

		#endregion Operations

		#region Property Events

		/// <summary>
		/// Handles the color/texture picker and the reflectivity and transparency boxes. The
		/// sender's runtime type decides whether the diffuse map is cleared (a Color) or replaced
		/// by the picked texture (an ITextureSource); the numeric boxes match neither branch.
		/// </summary>
		private void OnMaterialPropertyChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			Material m = MaterialObject.Material;
			// Color.Empty means no color has been chosen, so the existing diffuse color is kept.
			if (m_textureOrColorPicker.Color != Color.Empty)
			{
				m.Diffuse = m_textureOrColorPicker.Color;
			}
			// Converts percent back to a fraction; for example, 25 becomes 0.25.
			m.Reflectivity = (float)((float)m_numericReflectivity.Value / 100);
			m.Transparency = (float)((float)m_numericTransparency.Value / 100);

			// Only when the material has a diffuse_weight below 0.3 (say 0.2, but not 0.3) is
			// refr_color set to the picker color. The cast throws if that parameter is not a
			// MaterialFloat.
			if (m.Parameters.Contains("diffuse_weight"))
			{
				MaterialFloat diffuseWeight = (MaterialFloat)m.Parameters["diffuse_weight"];
				if (diffuseWeight.ValueFloat < 0.3f)
				{

					m.Parameters["refr_color"] = new MaterialColor(m_textureOrColorPicker.Color);
				}
			}
			if (sender is Color)
			{
				m.DiffuseMap = null;
			}

			// Set Height and Width from Diffuse texture
			if (sender is ITextureSource)
			{
				m.DiffuseMap = m_textureOrColorPicker.Texture;
				Image image = ImageUtil.ReadImageFromTextureSource(m.DiffuseMap);
				// Setting these values can fire OnMaterialPropertiesDoubleChanged, because
				// IsSettingData is false here. That handler writes width, height and price and
				// raises MaterialChanged(false) before this handler's own event.
				m_numericWidth.Value = (decimal)image.Width;
				m_numericHeight.Value = (decimal)(image.Height);
				MaterialObject.TextureWidth = image.Width;
				MaterialObject.TextureHeight = image.Height;

			}
			// The preview is re-rendered first, then listeners are told with rebuildPreview true.
			m_textureOrColorPicker.MaterialPreview = CustomMaterialOperation.RenderMaterialPreview(null, MaterialObject, false, false);
			DoOperationMaterialChanged();
		}

		private void SetMaterial(Material material)
		{
			MaterialObject.Material = material;
		}

		private void OnMaterialPropertiesChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			// Shared by all three text boxes, so any edit copies all three texts.
			MaterialObject.OrderNumber = m_textBoxOrderNumber.Text;
			MaterialObject.Name = m_textBoxName.Text;
			MaterialObject.Description = m_textBoxDescription.Text;

			DoOperationMaterialChanged(false);
		}

		private void OnMaterialPropertiesDoubleChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			// Shared by the width, height and price boxes, so any one of them changing copies all
			// three values.
			MaterialObject.TextureWidth = (double)m_numericWidth.Value;
			MaterialObject.TextureHeight = (double)m_numericHeight.Value;
			MaterialObject.Price = (double)m_numericPrice.Value;

			DoOperationMaterialChanged(false);
		}

		private void OnMaterialPropertiesMaterialTypeChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			// With no selection (index -1) the TypeID is left unchanged, but MaterialChanged is
			// still raised.
			MaterialType mt = m_comboBoxMaterialType.SelectedItem as MaterialType;
			if (mt != null)
			{
				MaterialObject.MaterialTypeID = mt.TypeID;
			}

			DoOperationMaterialChanged(false);
		}

		private void OnMaterialPropertiesMaterialPreviewTypeChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			WrraperPreviewGeometryType wi = m_comboBoxPreviewGeometryTypes.SelectedItem as WrraperPreviewGeometryType;
			if (wi != null)
			{
				MaterialObject.PreviewGeometryType = wi.GeometryType;
			}

			DoOperationMaterialChanged();
		}

		private void OnMaterialPropertiesAssignModeChanged(object sender, EventArgs e)
		{
			if (IsSettingData)
			{
				return;
			}

			WrraperAssignMode wi = m_comboBoxAssignModes.SelectedItem as WrraperAssignMode;
			if (wi != null)
			{
				MaterialObject.AssignMode = wi.AssignMode;
			}

			DoOperationMaterialChanged();
		}

		#endregion Property Events

		#region Component Designer generated code

		/// <summary>
		/// Container for designer components; it is disposed in Dispose when disposing is true.
		/// </summary>
		private IContainer components;
		private SeparatedGroupBox m_separatedGroupBoxDetails;
		private AdvancedLabel m_labelMaterialName;
		private SeparatedGroupBox m_separatedGroupBoxMaterial;
		/// <summary>
		/// Both its SelectedTextureChanged and SelectedColorChanged events route to
		/// OnMaterialPropertyChanged.
		/// </summary>
		private TextureOrColorPicker m_textureOrColorPicker;
		private NumericUpDownEx m_numericReflectivity;
		private AdvancedLabel label1;
		private NumericUpDownEx m_numericTransparency;
		private AdvancedLabel label2;
		private AdvancedComboBox m_comboBoxPreviewGeometryTypes;
		private AdvancedLabel m_labelGeometryPreview;
		private AdvancedComboBox m_comboBoxMaterialType;
		private AdvancedLabel label4;
		private AdvancedLabel m_labelPrice;
		private NumericUpDownEx m_numericPrice;
		private TextBox m_textBoxDescription;
		private TextBox m_textBoxName;
		private AdvancedLabel label3;
		private AdvancedLabel m_labelWidth;
		private AdvancedLabel label5;
		private NumericUpDownEx m_numericWidth;
		private AdvancedLabel m_labelHeight;
		private NumericUpDownEx m_numericHeight;
		private AdvancedLabel label6;
		private TextBox m_textBoxOrderNumber;
		private AdvancedComboBox m_comboBoxAssignModes;
		private AdvancedLabel m_labelAssignMode;

		/// <summary>
		/// Each numeric box's initial Value is assigned before its ValueChanged handler is
		/// attached, so building the form does not invoke the handlers while MaterialObject is
		/// still null.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_separatedGroupBoxDetails = new SeparatedGroupBox(this.components);
			this.m_comboBoxAssignModes = new AdvancedComboBox();
			this.m_labelAssignMode = new AdvancedLabel();
			this.m_comboBoxPreviewGeometryTypes = new AdvancedComboBox();
			this.m_labelGeometryPreview = new AdvancedLabel();
			this.m_comboBoxMaterialType = new AdvancedComboBox();
			this.label4 = new AdvancedLabel();
			this.m_labelPrice = new AdvancedLabel();
			this.m_numericPrice = new NumericUpDownEx();
			this.m_textBoxDescription = new TextBox();
			this.m_textBoxName = new TextBox();
			this.label3 = new AdvancedLabel();
			this.m_labelWidth = new AdvancedLabel();
			this.label5 = new AdvancedLabel();
			this.m_numericWidth = new NumericUpDownEx();
			this.m_labelHeight = new AdvancedLabel();
			this.m_numericHeight = new NumericUpDownEx();
			this.label6 = new AdvancedLabel();
			this.m_textBoxOrderNumber = new TextBox();
			this.m_labelMaterialName = new AdvancedLabel();
			this.m_separatedGroupBoxMaterial = new SeparatedGroupBox(this.components);
			this.m_textureOrColorPicker = new TextureOrColorPicker();
			this.m_numericReflectivity = new NumericUpDownEx();
			this.label1 = new AdvancedLabel();
			this.m_numericTransparency = new NumericUpDownEx();
			this.label2 = new AdvancedLabel();
			this.m_separatedGroupBoxDetails.SuspendLayout();
			this.m_separatedGroupBoxMaterial.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_separatedGroupBoxDetails
			// 
			this.m_separatedGroupBoxDetails.BoldHeader = true;
			this.m_separatedGroupBoxDetails.BottomBorderImage = null;
			this.m_separatedGroupBoxDetails.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_comboBoxAssignModes);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_labelAssignMode);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_comboBoxPreviewGeometryTypes);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_labelGeometryPreview);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_comboBoxMaterialType);
			this.m_separatedGroupBoxDetails.Controls.Add(this.label4);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_labelPrice);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_numericPrice);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_textBoxDescription);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_textBoxName);
			this.m_separatedGroupBoxDetails.Controls.Add(this.label3);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_labelWidth);
			this.m_separatedGroupBoxDetails.Controls.Add(this.label5);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_numericWidth);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_labelHeight);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_numericHeight);
			this.m_separatedGroupBoxDetails.Controls.Add(this.label6);
			this.m_separatedGroupBoxDetails.Controls.Add(this.m_textBoxOrderNumber);
			this.m_separatedGroupBoxDetails.Dock = DockStyle.Top;
			this.m_separatedGroupBoxDetails.DrawLeftLine = true;
			this.m_separatedGroupBoxDetails.Location = new Point(0, 0);
			this.m_separatedGroupBoxDetails.Margin = new Padding(0);
			this.m_separatedGroupBoxDetails.Name = "m_separatedGroupBoxDetails";
			this.m_separatedGroupBoxDetails.Size = new Size(328, 293);
			this.m_separatedGroupBoxDetails.TabIndex = 0;
			this.m_separatedGroupBoxDetails.TabStop = false;
			this.m_separatedGroupBoxDetails.Text = "Details";
			this.m_separatedGroupBoxDetails.TextLocationX = 16;
			this.m_separatedGroupBoxDetails.TopBorderImage = null;
			this.m_separatedGroupBoxDetails.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			// 
			// m_comboBoxAssignModes
			// 
			this.m_comboBoxAssignModes.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxAssignModes.Location = new Point(130, 219);
			this.m_comboBoxAssignModes.Name = "m_comboBoxAssignModes";
			this.m_comboBoxAssignModes.Size = new Size(189, 21);
			this.m_comboBoxAssignModes.TabIndex = 15;
			this.m_comboBoxAssignModes.SelectedIndexChanged += new EventHandler(this.OnMaterialPropertiesAssignModeChanged);
			// 
			// m_labelAssignMode
			// 
			this.m_labelAssignMode.BackColor = Color.Transparent;
			this.m_labelAssignMode.Location = new Point(3, 217);
			this.m_labelAssignMode.Name = "m_labelAssignMode";
			this.m_labelAssignMode.Size = new Size(121, 23);
			this.m_labelAssignMode.TabIndex = 14;
			this.m_labelAssignMode.Text = "Assign Mode";
			this.m_labelAssignMode.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_comboBoxPreviewGeometryTypes
			// 
			this.m_comboBoxPreviewGeometryTypes.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxPreviewGeometryTypes.Location = new Point(130, 191);
			this.m_comboBoxPreviewGeometryTypes.Name = "m_comboBoxPreviewGeometryTypes";
			this.m_comboBoxPreviewGeometryTypes.Size = new Size(189, 21);
			this.m_comboBoxPreviewGeometryTypes.TabIndex = 13;
			this.m_comboBoxPreviewGeometryTypes.SelectedIndexChanged += new EventHandler(this.OnMaterialPropertiesMaterialPreviewTypeChanged);
			// 
			// m_labelGeometryPreview
			// 
			this.m_labelGeometryPreview.BackColor = Color.Transparent;
			this.m_labelGeometryPreview.Location = new Point(3, 189);
			this.m_labelGeometryPreview.Name = "m_labelGeometryPreview";
			this.m_labelGeometryPreview.Size = new Size(121, 23);
			this.m_labelGeometryPreview.TabIndex = 12;
			this.m_labelGeometryPreview.Text = "Preview";
			this.m_labelGeometryPreview.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_comboBoxMaterialType
			// 
			this.m_comboBoxMaterialType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxMaterialType.Location = new Point(131, 109);
			this.m_comboBoxMaterialType.Name = "m_comboBoxMaterialType";
			this.m_comboBoxMaterialType.Size = new Size(189, 21);
			this.m_comboBoxMaterialType.TabIndex = 7;
			this.m_comboBoxMaterialType.SelectedIndexChanged += new EventHandler(this.OnMaterialPropertiesMaterialTypeChanged);
			// 
			// label4
			// 
			this.label4.BackColor = Color.Transparent;
			this.label4.Location = new Point(3, 81);
			this.label4.Name = "label4";
			this.label4.Size = new Size(122, 19);
			this.label4.TabIndex = 4;
			this.label4.Text = "Description";
			this.label4.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_labelPrice
			// 
			this.m_labelPrice.BackColor = Color.Transparent;
			this.m_labelPrice.Location = new Point(8, 246);
			this.m_labelPrice.Name = "m_labelPrice";
			this.m_labelPrice.Size = new Size(117, 20);
			this.m_labelPrice.TabIndex = 16;
			this.m_labelPrice.Text = "Price";
			this.m_labelPrice.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_numericPrice
			// 
			this.m_numericPrice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_numericPrice.BackColor = Color.White;
			this.m_numericPrice.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericPrice.DecimalPlaces = 2;
			this.m_numericPrice.Empty = false;
			this.m_numericPrice.Increment = 1m;
			this.m_numericPrice.IncrementImperial = 1m;
			this.m_numericPrice.IsIncrementOnMouseWheel = true;
			this.m_numericPrice.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.m_numericPrice.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			this.m_numericPrice.Location = new Point(131, 246);
			this.m_numericPrice.Maximum = 1000000000m;
			this.m_numericPrice.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericPrice.Minimum = 0m;
			this.m_numericPrice.MinimumSize = new Size(0, 20);
			this.m_numericPrice.Name = "m_numericPrice";
			this.m_numericPrice.QuickMode = false;
			this.m_numericPrice.ReadOnly = false;
			this.m_numericPrice.Size = new Size(109, 20);
			this.m_numericPrice.SizeButtons = new Size(24, 18);
			this.m_numericPrice.TabIndex = 17;
			this.m_numericPrice.TextAlign = HorizontalAlignment.Left;
			this.m_numericPrice.UnitID = UnitID.None;
			this.m_numericPrice.UseUnitsFromSettings = false;
			this.m_numericPrice.Value = 0m;
			this.m_numericPrice.ValueHidden = false;
			this.m_numericPrice.VisibleButtons = true;
			this.m_numericPrice.VisibleIncrementButton = false;
			this.m_numericPrice.VisibleUnit = false;
			this.m_numericPrice.ValueChanged += new EventHandler(this.OnMaterialPropertiesDoubleChanged);
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxDescription.Location = new Point(131, 81);
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new Size(189, 20);
			this.m_textBoxDescription.TabIndex = 5;
			this.m_textBoxDescription.TextChanged += new EventHandler(this.OnMaterialPropertiesChanged);
			// 
			// m_textBoxName
			// 
			this.m_textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxName.Location = new Point(131, 57);
			this.m_textBoxName.Name = "m_textBoxName";
			this.m_textBoxName.Size = new Size(189, 20);
			this.m_textBoxName.TabIndex = 3;
			this.m_textBoxName.TextChanged += new EventHandler(this.OnMaterialPropertiesChanged);
			// 
			// label3
			// 
			this.label3.BackColor = Color.Transparent;
			this.label3.Location = new Point(3, 107);
			this.label3.Name = "label3";
			this.label3.Size = new Size(121, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Type";
			this.label3.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_labelWidth
			// 
			this.m_labelWidth.BackColor = Color.Transparent;
			this.m_labelWidth.Location = new Point(5, 135);
			this.m_labelWidth.Name = "m_labelWidth";
			this.m_labelWidth.Size = new Size(120, 23);
			this.m_labelWidth.TabIndex = 8;
			this.m_labelWidth.Text = "Width";
			this.m_labelWidth.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.BackColor = Color.Transparent;
			this.label5.Location = new Point(3, 56);
			this.label5.Name = "label5";
			this.label5.Size = new Size(122, 20);
			this.label5.TabIndex = 2;
			this.label5.Text = "Name";
			this.label5.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_numericWidth
			// 
			this.m_numericWidth.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_numericWidth.BackColor = Color.White;
			this.m_numericWidth.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericWidth.DecimalPlaces = 1;
			this.m_numericWidth.Empty = false;
			this.m_numericWidth.Increment = 10m;
			this.m_numericWidth.IncrementImperial = 1m;
			this.m_numericWidth.IsIncrementOnMouseWheel = true;
			this.m_numericWidth.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.m_numericWidth.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			this.m_numericWidth.Location = new Point(131, 138);
			this.m_numericWidth.Maximum = 100000m;
			this.m_numericWidth.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericWidth.Minimum = 1m;
			this.m_numericWidth.MinimumSize = new Size(0, 20);
			this.m_numericWidth.Name = "m_numericWidth";
			this.m_numericWidth.QuickMode = false;
			this.m_numericWidth.ReadOnly = false;
			this.m_numericWidth.Size = new Size(188, 20);
			this.m_numericWidth.SizeButtons = new Size(20, 18);
			this.m_numericWidth.TabIndex = 9;
			this.m_numericWidth.TextAlign = HorizontalAlignment.Left;
			this.m_numericWidth.UnitID = UnitID.None;
			this.m_numericWidth.UseUnitsFromSettings = true;
			this.m_numericWidth.Value = 10m;
			this.m_numericWidth.ValueHidden = false;
			this.m_numericWidth.VisibleButtons = true;
			this.m_numericWidth.VisibleIncrementButton = true;
			this.m_numericWidth.VisibleUnit = true;
			this.m_numericWidth.ValueChanged += new EventHandler(this.OnMaterialPropertiesDoubleChanged);
			// 
			// m_labelHeight
			// 
			this.m_labelHeight.BackColor = Color.Transparent;
			this.m_labelHeight.Location = new Point(7, 161);
			this.m_labelHeight.Name = "m_labelHeight";
			this.m_labelHeight.Size = new Size(118, 23);
			this.m_labelHeight.TabIndex = 10;
			this.m_labelHeight.Text = "Height";
			this.m_labelHeight.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_numericHeight
			// 
			this.m_numericHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_numericHeight.BackColor = Color.White;
			this.m_numericHeight.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericHeight.DecimalPlaces = 1;
			this.m_numericHeight.Empty = false;
			this.m_numericHeight.Increment = 10m;
			this.m_numericHeight.IncrementImperial = 1m;
			this.m_numericHeight.IsIncrementOnMouseWheel = true;
			this.m_numericHeight.ListIncrement = new decimal[] { 0.1m, 0.5m, 1m, 5m, 10m, 50m, 100m };
			this.m_numericHeight.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			this.m_numericHeight.Location = new Point(131, 164);
			this.m_numericHeight.Maximum = 10000m;
			this.m_numericHeight.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericHeight.Minimum = 1m;
			this.m_numericHeight.MinimumSize = new Size(0, 20);
			this.m_numericHeight.Name = "m_numericHeight";
			this.m_numericHeight.QuickMode = false;
			this.m_numericHeight.ReadOnly = false;
			this.m_numericHeight.Size = new Size(188, 20);
			this.m_numericHeight.SizeButtons = new Size(20, 18);
			this.m_numericHeight.TabIndex = 11;
			this.m_numericHeight.TextAlign = HorizontalAlignment.Left;
			this.m_numericHeight.UnitID = UnitID.None;
			this.m_numericHeight.UseUnitsFromSettings = true;
			this.m_numericHeight.Value = 10m;
			this.m_numericHeight.ValueHidden = false;
			this.m_numericHeight.VisibleButtons = true;
			this.m_numericHeight.VisibleIncrementButton = true;
			this.m_numericHeight.VisibleUnit = true;
			this.m_numericHeight.ValueChanged += new EventHandler(this.OnMaterialPropertiesDoubleChanged);
			// 
			// label6
			// 
			this.label6.BackColor = Color.Transparent;
			this.label6.Location = new Point(3, 31);
			this.label6.Name = "label6";
			this.label6.Size = new Size(125, 21);
			this.label6.TabIndex = 0;
			this.label6.Text = "Order number";
			this.label6.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_textBoxOrderNumber
			// 
			this.m_textBoxOrderNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_textBoxOrderNumber.Location = new Point(131, 32);
			this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
			this.m_textBoxOrderNumber.Size = new Size(189, 20);
			this.m_textBoxOrderNumber.TabIndex = 1;
			this.m_textBoxOrderNumber.TextChanged += new EventHandler(this.OnMaterialPropertiesChanged);
			// 
			// m_labelMaterialName
			// 
			this.m_labelMaterialName.Location = new Point(10, 43);
			this.m_labelMaterialName.Name = "m_labelMaterialName";
			this.m_labelMaterialName.Size = new Size(93, 35);
			this.m_labelMaterialName.TabIndex = 0;
			this.m_labelMaterialName.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_separatedGroupBoxMaterial
			// 
			this.m_separatedGroupBoxMaterial.BoldHeader = true;
			this.m_separatedGroupBoxMaterial.BottomBorderImage = null;
			this.m_separatedGroupBoxMaterial.BottomBorderType = SeparatedGroupBoxBorderTypes.Shadow;
			this.m_separatedGroupBoxMaterial.Controls.Add(this.m_labelMaterialName);
			this.m_separatedGroupBoxMaterial.Controls.Add(this.m_textureOrColorPicker);
			this.m_separatedGroupBoxMaterial.Controls.Add(this.m_numericReflectivity);
			this.m_separatedGroupBoxMaterial.Controls.Add(this.label1);
			this.m_separatedGroupBoxMaterial.Controls.Add(this.m_numericTransparency);
			this.m_separatedGroupBoxMaterial.Controls.Add(this.label2);
			this.m_separatedGroupBoxMaterial.Dock = DockStyle.Fill;
			this.m_separatedGroupBoxMaterial.DrawLeftLine = true;
			this.m_separatedGroupBoxMaterial.Location = new Point(0, 293);
			this.m_separatedGroupBoxMaterial.Margin = new Padding(0);
			this.m_separatedGroupBoxMaterial.Name = "m_separatedGroupBoxMaterial";
			this.m_separatedGroupBoxMaterial.Padding = new Padding(3, 20, 3, 3);
			this.m_separatedGroupBoxMaterial.Size = new Size(328, 348);
			this.m_separatedGroupBoxMaterial.TabIndex = 1;
			this.m_separatedGroupBoxMaterial.TabStop = false;
			this.m_separatedGroupBoxMaterial.Text = "Material";
			this.m_separatedGroupBoxMaterial.TextLocationX = 16;
			this.m_separatedGroupBoxMaterial.TopBorderImage = null;
			this.m_separatedGroupBoxMaterial.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			// 
			// m_textureOrColorPicker
			// 
			this.m_textureOrColorPicker.Color = Color.Empty;
			this.m_textureOrColorPicker.Location = new Point(109, 43);
			this.m_textureOrColorPicker.Name = "m_textureOrColorPicker";
			this.m_textureOrColorPicker.Size = new Size(201, 60);
			this.m_textureOrColorPicker.TabIndex = 1;
			this.m_textureOrColorPicker.Texture = null;
			this.m_textureOrColorPicker.SelectedTextureChanged += new EventHandler(this.OnMaterialPropertyChanged);
			this.m_textureOrColorPicker.SelectedColorChanged += new EventHandler(this.OnMaterialPropertyChanged);
			// 
			// m_numericReflectivity
			// 
			this.m_numericReflectivity.BackColor = Color.White;
			this.m_numericReflectivity.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericReflectivity.DecimalPlaces = 1;
			this.m_numericReflectivity.Empty = false;
			this.m_numericReflectivity.Increment = 10m;
			this.m_numericReflectivity.IncrementImperial = 1m;
			this.m_numericReflectivity.IsIncrementOnMouseWheel = true;
			this.m_numericReflectivity.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
			this.m_numericReflectivity.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			this.m_numericReflectivity.Location = new Point(117, 135);
			this.m_numericReflectivity.Margin = new Padding(5);
			this.m_numericReflectivity.Maximum = 100m;
			this.m_numericReflectivity.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericReflectivity.Minimum = 0m;
			this.m_numericReflectivity.MinimumSize = new Size(0, 20);
			this.m_numericReflectivity.Name = "m_numericReflectivity";
			this.m_numericReflectivity.QuickMode = false;
			this.m_numericReflectivity.ReadOnly = false;
			this.m_numericReflectivity.Size = new Size(136, 20);
			this.m_numericReflectivity.SizeButtons = new Size(20, 18);
			this.m_numericReflectivity.TabIndex = 5;
			this.m_numericReflectivity.TextAlign = HorizontalAlignment.Left;
			this.m_numericReflectivity.UnitID = UnitID.None;
			this.m_numericReflectivity.UseUnitsFromSettings = false;
			this.m_numericReflectivity.Value = 0m;
			this.m_numericReflectivity.ValueHidden = false;
			this.m_numericReflectivity.VisibleButtons = true;
			this.m_numericReflectivity.VisibleIncrementButton = true;
			this.m_numericReflectivity.VisibleUnit = false;
			this.m_numericReflectivity.ValueChanged += new EventHandler(this.OnMaterialPropertyChanged);
			// 
			// label1
			// 
			this.label1.Location = new Point(5, 107);
			this.label1.Name = "label1";
			this.label1.Size = new Size(106, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "Transparency";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_numericTransparency
			// 
			this.m_numericTransparency.BackColor = Color.White;
			this.m_numericTransparency.BorderStyle = BorderStyle.Fixed3D;
			this.m_numericTransparency.DecimalPlaces = 0;
			this.m_numericTransparency.Empty = false;
			this.m_numericTransparency.Increment = 10m;
			this.m_numericTransparency.IncrementImperial = 1m;
			this.m_numericTransparency.IsIncrementOnMouseWheel = true;
			this.m_numericTransparency.ListIncrement = new decimal[] { 1m, 5m, 10m, 50m, 100m };
			this.m_numericTransparency.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
			this.m_numericTransparency.Location = new Point(117, 107);
			this.m_numericTransparency.Margin = new Padding(5);
			this.m_numericTransparency.Maximum = 100m;
			this.m_numericTransparency.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericTransparency.Minimum = 0m;
			this.m_numericTransparency.MinimumSize = new Size(0, 20);
			this.m_numericTransparency.Name = "m_numericTransparency";
			this.m_numericTransparency.QuickMode = false;
			this.m_numericTransparency.ReadOnly = false;
			this.m_numericTransparency.Size = new Size(136, 20);
			this.m_numericTransparency.SizeButtons = new Size(20, 18);
			this.m_numericTransparency.TabIndex = 3;
			this.m_numericTransparency.TextAlign = HorizontalAlignment.Left;
			this.m_numericTransparency.UnitID = UnitID.None;
			this.m_numericTransparency.UseUnitsFromSettings = false;
			this.m_numericTransparency.Value = 0m;
			this.m_numericTransparency.ValueHidden = false;
			this.m_numericTransparency.VisibleButtons = true;
			this.m_numericTransparency.VisibleIncrementButton = true;
			this.m_numericTransparency.VisibleUnit = false;
			this.m_numericTransparency.ValueChanged += new EventHandler(this.OnMaterialPropertyChanged);
			// 
			// label2
			// 
			this.label2.Location = new Point(2, 129);
			this.label2.Name = "label2";
			this.label2.Size = new Size(109, 33);
			this.label2.TabIndex = 4;
			this.label2.Text = "Reflectivity";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// SimpleMaterialObjectEditorControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_separatedGroupBoxMaterial);
			this.Controls.Add(this.m_separatedGroupBoxDetails);
			this.Name = "SimpleMaterialObjectEditorControl";
			this.Size = new Size(328, 641);
			this.m_separatedGroupBoxDetails.ResumeLayout(false);
			this.m_separatedGroupBoxDetails.PerformLayout();
			this.m_separatedGroupBoxMaterial.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
