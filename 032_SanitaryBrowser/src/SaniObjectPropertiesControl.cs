using System;
using System.Windows.Forms;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	/// <summary>
	/// The properties page of the object dialog: order number, name, description, price and the
	/// sizes. Text edits are reported as property changes; a size edit as the scale it needs.
	/// </summary>
	public class SaniObjectPropertiesControl : UserControl
	{
		public delegate void SizeChangedHandler(object sender, Vector3D scale);

		public event SizeChangedHandler ObjectSizeChanged;

		public event EventHandler ObjectPropertiesChanged;

		private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
		private readonly TextBox m_textBoxOrderNumber = new TextBox();
		private readonly TextBox m_textBoxName = new TextBox();
		private readonly TextBox m_textBoxDescription = new TextBox { Multiline = true, Height = 80 };
		private readonly NumericUpDown m_numericPrice = new NumericUpDown { Maximum = 10000000, DecimalPlaces = 2 };
		private readonly NumericUpDown m_numericWidth = new NumericUpDown { Maximum = 100000, Minimum = 1 };
		private readonly NumericUpDown m_numericThickness = new NumericUpDown { Maximum = 100000, Minimum = 1 };
		private readonly NumericUpDown m_numericHeight = new NumericUpDown { Maximum = 100000, Minimum = 1 };
		private bool m_loading;

		public SaniObjectPropertiesControl()
		{
			Control[] editors = { m_textBoxOrderNumber, m_textBoxName, m_textBoxDescription, m_numericPrice, m_numericWidth, m_numericThickness, m_numericHeight };
			string[] labels = { FrameworkStrings.ORDER_NUMBER, FrameworkStrings.NAME, FrameworkStrings.DESCRIPTION, FrameworkStrings.PRICE, FrameworkStrings.WIDTH, FrameworkStrings.THICKNESS, FrameworkStrings.HEIGHT };
			for (int i = 0; i < editors.Length; i++)
			{
				editors[i].Dock = DockStyle.Fill;
				m_table.Controls.Add(new Label { Text = labels[i], AutoSize = true }, 0, i);
				m_table.Controls.Add(editors[i], 1, i);
			}
			Controls.Add(m_table);
			m_textBoxOrderNumber.TextChanged += (s, e) => OnPropertyEdited(() => OrderNumberChanged = true);
			m_numericPrice.ValueChanged += (s, e) => OnPropertyEdited(() => PriceChanged = true);
			m_textBoxName.TextChanged += (s, e) => OnPropertyEdited(null);
			m_textBoxDescription.TextChanged += (s, e) => OnPropertyEdited(null);
			m_numericWidth.ValueChanged += OnSizeEdited;
			m_numericThickness.ValueChanged += OnSizeEdited;
			m_numericHeight.ValueChanged += OnSizeEdited;
		}

		public bool PriceChanged { get; private set; }

		public bool OrderNumberChanged { get; private set; }

		private SaniObject SaniObject { get; set; }

		/// <summary>
		/// Shows an object that cannot be edited; only order number and price stay open when
		/// readOnly is set.
		/// </summary>
		public void LoadObject(SaniObject saniObject, bool readOnly)
		{
			m_loading = true;
			SaniObject = saniObject;
			m_textBoxOrderNumber.Text = saniObject.OrderNumber;
			m_textBoxName.Text = saniObject.Name;
			m_textBoxDescription.Text = saniObject.Description;
			m_numericPrice.Value = Math.Max(0, Math.Min(m_numericPrice.Maximum, (decimal)saniObject.GetPrice()));
			SetSize(m_numericWidth, saniObject.Width);
			SetSize(m_numericThickness, saniObject.Thickness);
			SetSize(m_numericHeight, saniObject.Height);
			m_textBoxName.ReadOnly = m_textBoxDescription.ReadOnly = readOnly;
			m_numericWidth.Enabled = m_numericThickness.Enabled = m_numericHeight.Enabled = !readOnly;
			PriceChanged = OrderNumberChanged = false;
			m_loading = false;
		}

		/// <summary>
		/// Shows a newly imported object (the add dialog); its sizes are taken from the model.
		/// </summary>
		public void Show(SaniObject saniObject, Object3D object3D)
		{
			BoundingBox box = object3D.CalculateBoundingBox();
			saniObject.Width = box.SizeX;
			saniObject.Thickness = box.SizeY;
			saniObject.Height = box.SizeZ;
			LoadObject(saniObject, false);
		}

		/// <summary>
		/// Empties the page (the add dialog, before the next import).
		/// </summary>
		public void Clear()
		{
			m_loading = true;
			SaniObject = null;
			m_textBoxOrderNumber.Text = m_textBoxName.Text = m_textBoxDescription.Text = string.Empty;
			m_loading = false;
		}

		public void LoadEditableObject(EditableSaniObject saniObject, bool readOnly)
		{
			LoadObject(saniObject, readOnly);
		}

		public string GetOrderNumber()
		{
			return m_textBoxOrderNumber.Text;
		}

		public double GetPrice()
		{
			return (double)m_numericPrice.Value;
		}

		/// <summary>
		/// Writes the texts and the price; the sizes reach the object through its scaling.
		/// </summary>
		public void ApplyToObject(EditableSaniObject saniObject)
		{
			saniObject.OrderNumber = GetOrderNumber();
			saniObject.Name = m_textBoxName.Text;
			saniObject.Description = m_textBoxDescription.Text;
			saniObject.SetPrice(GetPrice());
		}

		private static void SetSize(NumericUpDown numeric, double size)
		{
			numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, (decimal)Math.Round(size)));
		}

		private void OnPropertyEdited(Action flag)
		{
			if (m_loading)
			{
				return;
			}
			flag?.Invoke();
			ObjectPropertiesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The scale takes the edited size of the object to the value entered (width along X,
		/// thickness along Y, height along Z); the other two stay.
		/// </summary>
		private void OnSizeEdited(object sender, EventArgs e)
		{
			if (m_loading || SaniObject == null || SaniObject.Width <= 0 || SaniObject.Thickness <= 0 || SaniObject.Height <= 0)
			{
				return;
			}
			ObjectSizeChanged?.Invoke(this, new Vector3D(sender == m_numericWidth ? (double)m_numericWidth.Value / SaniObject.Width : 1, sender == m_numericThickness ? (double)m_numericThickness.Value / SaniObject.Thickness : 1, sender == m_numericHeight ? (double)m_numericHeight.Value / SaniObject.Height : 1));
		}
	}
}
