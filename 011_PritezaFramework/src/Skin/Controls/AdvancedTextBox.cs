/*
 * Presents a text box that draws its own skinned border. The control is a TextBox with its client
 * edge removed, and the typing happens in an inner borderless TextBox placed on a panel that fills
 * the control. Text, font, alignment, read-only, password and colour properties are forwarded to
 * the inner box, and its focus, text and key events are passed on as this control's own. The
 * border is painted on the panel in the schema colour, and in the active colour while the mouse
 * hovers. ValueChanged fires on Return or when focus leaves, and a context menu offers clipboard
 * commands whose captions follow the loaded edition's strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for TextBox.
	/// </summary>
	public class AdvancedTextBox : TextBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.TextBox m_textBoxName;

		/// <summary>
		/// Panel docked to fill this control; it hosts the inner box and is the surface the border
		/// is drawn on.
		/// </summary>
		private Priteza.Framework.Skin.Controls.Panels.Default mainPanel;
		private System.Windows.Forms.ToolTip m_toolTip = new System.Windows.Forms.ToolTip();
		private ContextMenuStrip m_contextTextBoxMenu;
		private ToolStripMenuItem m_menuItemCut;
		private ToolStripMenuItem m_menuItemPaste;
		private ToolStripMenuItem m_menuItemDelete;
		private ToolStripMenuItem m_menuItemSelectAll;
		private ToolStripMenuItem m_menuItemCopy;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Backs DrawHover; when false, hovering no longer switches the border to the active
		/// colour.
		/// </summary>
		private bool m_buttonRise = true;
		private System.Windows.Forms.ToolStripSeparator m_menuSepator;

		public AdvancedTextBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Menu captions are replaced with localized strings whenever an edition is loaded;
			// Dispose removes this handler again.
			Get.EditionManager.EditionLoadedEvent += InitializeLanguageSupport;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Keyboard focus that lands on the outer control is passed on to the inner box, where
			// the typing actually happens.
			this.m_textBoxName.Focus();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaching here keeps the edition manager from calling into a disposed control
				// and from holding a reference to it.
				Get.EditionManager.EditionLoadedEvent -= new Priteza.Framework.Edition.EditionLoadedDelegate(InitializeLanguageSupport);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ////////////////////////////////////////////////////////// CREATE COMPONENTS  ////////////////////////////////////////////////	
            this.m_textBoxName = new System.Windows.Forms.TextBox();
			this.mainPanel = new Priteza.Framework.Skin.Controls.Panels.Default();
			this.m_contextTextBoxMenu = new System.Windows.Forms.ContextMenuStrip();

			this.m_menuItemCut = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemCopy = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemPaste = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuSepator = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemSelectAll = new Priteza.Framework.UI.AdvancedToolStripMenuItem();

			this.m_contextTextBoxMenu.SuspendLayout();
			this.SuspendLayout();

			/////////////////////////////////////////////////////////////// SET COMPONENT CONFIGURATION //////////////////////////////////////////////////
			//
			// m_menuItemCut
			//
			this.m_menuItemCut.Name = "m_menuItemCut";
			this.m_menuItemCut.Size = new System.Drawing.Size(140, 22);
			this.m_menuItemCut.Text = "Cut";
			this.m_menuItemCut.Click += new System.EventHandler(this.m_menuItemCut_Click);
			//
			// m_menuItemCopy
			//
			this.m_menuItemCopy.Name = "m_menuItemCopy";
			this.m_menuItemCopy.Size = new System.Drawing.Size(140, 22);
			this.m_menuItemCopy.Text = "Copy";
			this.m_menuItemCopy.Click += new System.EventHandler(this.m_menuItemCopy_Click);
			//
			// m_menuItemPaste
			//
			this.m_menuItemPaste.Name = "m_menuItemPaste";
			this.m_menuItemPaste.Size = new System.Drawing.Size(140, 22);
			this.m_menuItemPaste.Text = "Paste";
			this.m_menuItemPaste.Click += new System.EventHandler(this.m_menuItemPaste_Click);
			//
			// m_menuItemDelete
			//
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Size = new System.Drawing.Size(140, 22);
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.Click += new System.EventHandler(this.m_menuItemDelete_Click);
			//
			// m_menuSepator
			//
			this.m_menuSepator.Name = "m_menuSepator";
			this.m_menuSepator.Size = new System.Drawing.Size(140, 22);
			//
			// m_menuItemSelectAll
			//
			this.m_menuItemSelectAll.Name = "m_menuItemSelectAll";
			this.m_menuItemSelectAll.Size = new System.Drawing.Size(140, 22);
			this.m_menuItemSelectAll.Text = "Select All";
			this.m_menuItemSelectAll.Click += new System.EventHandler(this.m_menuItemSelectAll_Click);

			//
			// m_textBoxMenu - Context Menu Strip
			//
			this.m_contextTextBoxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_menuItemCut,
			this.m_menuItemCopy,
			this.m_menuItemPaste,
			this.m_menuItemDelete,
			this.m_menuSepator,
			this.m_menuItemSelectAll});
			this.m_contextTextBoxMenu.Name = "m_contextTextBoxMenu";
			this.m_contextTextBoxMenu.Size = new System.Drawing.Size(141, 98);
			this.m_contextTextBoxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextTextBoxMenu_Opening);

			//
			// m_textBoxName
			//
			this.m_textBoxName.BackColor = System.Drawing.Color.White;
			this.m_textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_textBoxName.Location = new System.Drawing.Point(3, 4);
			this.m_textBoxName.ContextMenuStrip = this.m_contextTextBoxMenu;
			this.m_textBoxName.Name = "m_textBoxName";
			this.m_textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.m_textBoxName.ReadOnly = false;
			this.m_textBoxName.Size = new System.Drawing.Size(116, 13);
			this.m_textBoxName.TabIndex = 0;
			this.m_textBoxName.MouseLeave += new System.EventHandler(this.m_textBoxName_MouseLeave);
			this.m_textBoxName.MouseEnter += new System.EventHandler(this.m_textBoxName_MouseEnter);
			this.m_textBoxName.BackColorChanged += new System.EventHandler(this.m_textBoxName_BackColorChanged);
			this.m_textBoxName.TextChanged += new System.EventHandler(this.m_textBoxName_TextChanged);
			this.m_textBoxName.Leave += new System.EventHandler(this.m_textBoxName_Leave);
			this.m_textBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBoxName_KeyDown);
			this.m_textBoxName.GotFocus += new System.EventHandler(this.m_textBoxName_GotFocus);
			this.m_textBoxName.LostFocus += new System.EventHandler(this.m_textBoxName_LostFocus);
			//
			// mainPanel
			//
			this.mainPanel.BackColor = System.Drawing.Color.White;
			this.mainPanel.Controls.Add(this.m_textBoxName);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "m_mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(200, 20);
			this.mainPanel.TabIndex = 5;
			this.mainPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.mainPanel_Paint);
            //
            // AdvancedTextBox
            //
            this.Controls.Add(this.mainPanel);
            this.MinimumSize = new System.Drawing.Size(100, 20);
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Name = "AdvancedTextBox";
			this.Size = new System.Drawing.Size(200, 20);
			this.SizeChanged += new System.EventHandler(this.AdvancedTextBox_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.AdvancedTextBox_VisibleChanged);

			this.m_contextTextBoxMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// A border drawn with CreateGraphics is not kept, so it is redrawn on every panel paint.
		/// It is skipped when the panel background already has the border colour, since it would
		/// not show.
		/// </summary>
		private void mainPanel_Paint(object a, PaintEventArgs b)
		{
			Color newBorderColor = ColorSchema.TextBoxBorder;
			if (mainPanel.BackColor != newBorderColor)
			{
				DrawBorder(newBorderColor);
			}
		}

		public override string Text
		{
			get { return this.m_textBoxName.Text; }
			set
			{
				this.m_textBoxName.Text = value;
			}
		}

		public override System.Drawing.Font Font
		{
			// The base TextBox constructor asks for the font (its default size) before the inner box exists.
			get { return this.m_textBoxName != null ? this.m_textBoxName.Font : base.Font; }
			set
			{
				this.m_textBoxName.Font = value;
			}
		}

		public new HorizontalAlignment TextAlign
		{
			get { return m_textBoxName.TextAlign; }
			set { m_textBoxName.TextAlign = value; }
		}

		public new bool Multiline
		{
			get
			{
				return m_textBoxName.Multiline;
			}
			set
			{
				// The base is switched too, because a single-line TextBox keeps its height tied to
				// the font, and RepairLayout sizes the inner box from this control's height.
				m_textBoxName.Multiline = value;
				base.Multiline = value;
			}
		}

		public bool DrawHover
		{
			get { return m_buttonRise; }
			set { m_buttonRise = value; }
		}

		public new bool ReadOnly
		{
			get
			{
				return m_textBoxName.ReadOnly;
			}
			set
			{
				m_textBoxName.ReadOnly = value;
			}
		}

		public new bool UseSystemPasswordChar
		{
			get
			{
				return m_textBoxName.UseSystemPasswordChar;
			}
			set
			{
				m_textBoxName.UseSystemPasswordChar = value;
			}
		}

		public new Color ForeColor
		{
			get { return this.m_textBoxName.ForeColor; }
			set
			{
				m_textBoxName.ForeColor = value;
			}
		}

		public new Padding Margin
		{
			get { return this.m_textBoxName.Margin; }
			set { m_textBoxName.Margin = value; }
		}

		public new bool Focused { get { return m_textBoxName.Focused; } }

		public new void Focus()
		{
			m_textBoxName.Focus();
			// Unlike Control.Focus, this places the caret after the last character, for example at
			// 5 for "hello".
			SetCaretPosition(m_textBoxName.Text.Length);
		}

		public void SetCaretPosition(int position)
		{
			// Out-of-range positions are clamped: with text "abc", -2 becomes 0 and 10 becomes 3.
			// The selection is collapsed so that only a caret is left.
			int newPosition = position;
			if (position < 0) { newPosition = 0; }
			if (position > m_textBoxName.Text.Length) { newPosition = m_textBoxName.Text.Length; }
			m_textBoxName.SelectionStart = newPosition;
			m_textBoxName.SelectionLength = 0;
		}

		public int GetCaretPosition()
		{
			return m_textBoxName.SelectionStart;
		}

		protected override CreateParams CreateParams
		{
			get
			{
                var cp = base.CreateParams;
                // Dropping the sunken client edge of the outer TextBox leaves the panel-drawn
                // border as the only frame.
                cp.ExStyle &= (~0x200); // WS_EX_CLIENTEDGE
                return cp;
			}
		}
		#region Private Methods

		private void m_textBoxName_MouseEnter(object sender, EventArgs e)
		{
			// Hover highlighting applies only to boxes that are editable, enabled and have
			// DrawHover on.
			if (DrawHover && !this.ReadOnly && this.Enabled)
			{
				DrawBorder(ColorSchema.ActiveControlColor);
			}
		}

		private void m_textBoxName_MouseLeave(object sender, EventArgs e)
		{
			if (DrawHover && !this.ReadOnly && this.Enabled)
			{
				// Both branches redraw the border and so wipe the highlight: with the schema
				// colour, or with the panel background when the two match.
				Color color = ColorSchema.TextBoxBorder;
				{
					if (mainPanel.BackColor != color)
					{
						DrawBorder(color);
					}
					else
					{
						DrawBorder(mainPanel.BackColor);
					}
				}
			}
		}

		private void DrawBorder(Color color)
		{
			// The pen width comes from the DPI helper, and offset keeps a wider pen inside the
			// panel. For example, a width of 2 gives offset 1 and a rectangle from (1,1) of size
			// Width-2 by Height-2.
			int width = DpiCompensateHelper.CompensateDpi(1);
			int offset = width - 1;

			using (Pen p = new Pen(color, width))
			using (Graphics g = mainPanel.CreateGraphics())
			{
				g.DrawRectangle(p, offset, offset, this.ClientRectangle.Width - width, this.ClientRectangle.Height - width);
			}
		}

		private void RepairLayout()
		{
			if (this.Multiline)
			{
				// Multiline: the inner box sits at a scaled (3,4) and fills the height minus a
				// scaled 8, which leaves room for the border above and below.
				m_textBoxName.Location = DpiCompensateHelper.CompensateDpi(new Point(3, 4));
				m_textBoxName.Height = this.Height - DpiCompensateHelper.CompensateDpi(8);
			}
			else
			{
				// Single line: the inner box is centred vertically. A 20-pixel panel and a
				// 13-pixel box give y = 3 through integer division.
				this.m_textBoxName.Location = new Point(m_textBoxName.Location.X,
														(mainPanel.Height - m_textBoxName.Height) / 2);
			}
			// With no scaling, a 200-pixel control gets a 195-pixel inner box.
			m_textBoxName.Width = this.Width - DpiCompensateHelper.CompensateDpi(5);
		}
		#endregion

		private void AdvancedTextBox_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				RepairLayout();
			}
		}

		private void AdvancedTextBox_SizeChanged(object sender, EventArgs e)
		{
			// The panel is resized before RepairLayout runs, because RepairLayout reads
			// mainPanel.Height for centring.
			mainPanel.Size = this.Size;
			RepairLayout();
		}

		private void m_textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			// Passes edits in the inner box on as this control's TextChanged event.
			this.Text = m_textBoxName.Text;
			this.OnTextChanged(e);
		}

		private void m_textBoxName_LostFocus(object sender, System.EventArgs e)
		{
			this.OnLostFocus(e);
		}

		private void m_textBoxName_GotFocus(object sender, System.EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void m_textBoxName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// base.OnKeyDown raises this control's KeyDown event without going through the
			// override below, so Return raises ValueChanged only once here.
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Return)
			{
				OnValueChanged();
            }
		}

		/// <summary>
		/// Leaving the inner box commits the value, the same as pressing Return.
		/// </summary>
		private void m_textBoxName_Leave(object sender, EventArgs e)
		{
			OnValueChanged();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// No tooltip is set for password boxes, because it would show the hidden text in
			// clear.
			if (m_textBoxName.UseSystemPasswordChar) return;
			m_toolTip.AutoPopDelay = 5000;
			m_toolTip.InitialDelay = 800;
			m_toolTip.ReshowDelay = 100;
			m_toolTip.ShowAlways = true;
			m_toolTip.Active = true;
			// The tooltip shows the current full text and is set again on every mouse entry.
			m_toolTip.SetToolTip(this, this.Text);
		}

		/// <summary>
		/// Raised when an edit is committed: on Return in either key handler, or when focus leaves
		/// the inner box. Plain typing raises only TextChanged.
		/// </summary>
		public event EventHandler ValueChanged;

		private void OnValueChanged()
		{
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Return)
			{
				OnValueChanged();
			}
		}

		private void m_textBoxName_BackColorChanged(object sender, EventArgs e)
		{
			// Keeps the panel in the inner box's colour, which also decides whether
			// mainPanel_Paint draws a border.
			mainPanel.BackColor = m_textBoxName.BackColor;
		}

		private void m_contextTextBoxMenu_Opening(object sender, CancelEventArgs e)
		{
			// Item states are recomputed each time the menu opens. Cut, Copy and Delete need a
			// selection, Paste needs text on the clipboard, and Select All needs non-empty text.
			if (m_textBoxName.SelectedText.Length == 0)
			{
				m_menuItemCut.Enabled = false;
				m_menuItemCopy.Enabled = false;
				m_menuItemDelete.Enabled = false;
			}
			else
			{
				m_menuItemCut.Enabled = true;
				m_menuItemCopy.Enabled = true;
				m_menuItemDelete.Enabled = true;
			}

			if (System.Windows.Clipboard.ContainsText())
			{
				m_menuItemPaste.Enabled = true;
			}
			else
			{
				m_menuItemPaste.Enabled = false;
			}

			if (m_textBoxName.Text.Length == 0)
			{
				m_menuItemSelectAll.Enabled = false;
			}
			else
			{
				m_menuItemSelectAll.Enabled = true;
			}
		}

		private void m_menuItemCut_Click(object sender, EventArgs e)
		{
			m_textBoxName.Cut();
		}

		private void m_menuItemCopy_Click(object sender, EventArgs e)
		{
			m_textBoxName.Copy();
		}

		private void m_menuItemPaste_Click(object sender, EventArgs e)
		{
			m_textBoxName.Paste();
		}

		private void m_menuItemDelete_Click(object sender, EventArgs e)
		{
			int selectedStart = m_textBoxName.SelectionStart;
			int selectedLength = m_textBoxName.SelectionLength;

			// Example: "hello" with selection start 1 and length 3 becomes "ho", with the caret at
			// 1. Assigning Text raises TextChanged like any other edit.
			m_textBoxName.Text = m_textBoxName.Text.Remove(selectedStart, selectedLength);
			m_textBoxName.SelectionStart = selectedStart;
		}

		private void m_menuItemSelectAll_Click(object sender, EventArgs e)
		{
			m_textBoxName.SelectAll();
		}

		/// <summary>
		/// Runs for each loaded edition and replaces the English captions set in
		/// InitializeComponent.
		/// </summary>
		private void InitializeLanguageSupport()
		{
			this.m_menuItemCut.Text = FrameworkStrings.CUT;
			this.m_menuItemCopy.Text = FrameworkStrings.COPY;
			this.m_menuItemPaste.Text = FrameworkStrings.PASTE;
			this.m_menuItemSelectAll.Text = FrameworkStrings.SELECT_ALL;
			this.m_menuItemDelete.Text = FrameworkStrings.DELETE;
		}
	}
}
