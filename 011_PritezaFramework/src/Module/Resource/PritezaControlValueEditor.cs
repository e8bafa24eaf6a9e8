/*
 * Shows a color picker with four owner-drawn list boxes: framework colors, system colors, web
 * colors and a fixed custom set. It reports each pick to the handler passed to its constructor.
 * Every list draws its rows through OnDrawColorItem and reports selection changes through
 * OnColorSelect. OnColorSelect stores the chosen item in SelectedColor before raising the event,
 * so a handler reads the pick from SelectedColor on the editor it receives as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Module.Resource
{
	public class PritezaControlValueEditor : System.Windows.Forms.UserControl
	{
		private Container components = null;

		private System.Windows.Forms.TabControl m_tabControl;
		private System.Windows.Forms.TabPage m_pritezaTab;
		private System.Windows.Forms.ListBox m_pritezaColors;
		private System.Windows.Forms.TabPage m_systemTab;
		private System.Windows.Forms.ListBox m_systemColors;
		private System.Windows.Forms.TabPage m_webTab;
		private System.Windows.Forms.ListBox m_webColors;
		private System.Windows.Forms.TabPage m_customTab;
		private System.Windows.Forms.Button m_moreColorsButton;
		private System.Windows.Forms.ListBox m_customColors;

		private PritezaColor m_selectedColor = new PritezaColor();

		public PritezaControlValueEditor(EventHandler selectHandler)
		{
			InitializeComponent();
			OnSelect+=selectHandler;
			foreach(PritezaColorEnum color in new PritezaColorEnum[] {PritezaColorEnum.Fixed, PritezaColorEnum.Main, PritezaColorEnum.MainLight, PritezaColorEnum.MainDark, PritezaColorEnum.Text})
			{
				m_pritezaColors.Items.Add(new PritezaColor(color));
			}

			// The Custom tab starts with these nine colors, in this order.
			foreach(Color color in new Color[] {Color.White, Color.Silver, Color.Black, Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Magenta, Color.Cyan  } )
			{
				m_customColors.Items.Add(new PritezaColor(color));
			}

			// Every KnownColor value lands in exactly one list: colors flagged IsSystemColor go to
			// the System tab and all the rest go to the Web tab.
			foreach( object knownColorObject in Enum.GetValues(typeof(KnownColor)))
			{
				Color color=System.Drawing.Color.FromKnownColor((KnownColor)knownColorObject);
				if(color.IsSystemColor)
					m_systemColors.Items.Add(new PritezaColor(color));
				else
					m_webColors.Items.Add(new PritezaColor(color));
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );

		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_tabControl = new System.Windows.Forms.TabControl();
			this.m_pritezaTab = new System.Windows.Forms.TabPage();
			this.m_pritezaColors = new System.Windows.Forms.ListBox();
			this.m_systemTab = new System.Windows.Forms.TabPage();
			this.m_systemColors = new System.Windows.Forms.ListBox();
			this.m_webTab = new System.Windows.Forms.TabPage();
			this.m_webColors = new System.Windows.Forms.ListBox();
			this.m_customTab = new System.Windows.Forms.TabPage();
			this.m_customColors = new System.Windows.Forms.ListBox();
			this.m_moreColorsButton = new System.Windows.Forms.Button();
			this.m_tabControl.SuspendLayout();
			this.m_pritezaTab.SuspendLayout();
			this.m_systemTab.SuspendLayout();
			this.m_webTab.SuspendLayout();
			this.m_customTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.Controls.Add(this.m_pritezaTab);
			this.m_tabControl.Controls.Add(this.m_systemTab);
			this.m_tabControl.Controls.Add(this.m_webTab);
			this.m_tabControl.Controls.Add(this.m_customTab);
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(264, 236);
			this.m_tabControl.TabIndex = 0;
			// 
			// m_pritezaTab
			// 
			this.m_pritezaTab.Controls.Add(this.m_pritezaColors);
			this.m_pritezaTab.Location = new System.Drawing.Point(4, 22);
			this.m_pritezaTab.Name = "m_pritezaTab";
			this.m_pritezaTab.Size = new System.Drawing.Size(256, 210);
			this.m_pritezaTab.TabIndex = 0;
			this.m_pritezaTab.Text = "PriteZa";
			// 
			// m_pritezaColors
			// 
			this.m_pritezaColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pritezaColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_pritezaColors.Location = new System.Drawing.Point(0, 0);
			this.m_pritezaColors.Name = "m_pritezaColors";
			this.m_pritezaColors.Size = new System.Drawing.Size(256, 199);
			this.m_pritezaColors.TabIndex = 0;
			this.m_pritezaColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawColorItem);
			this.m_pritezaColors.SelectedValueChanged += new System.EventHandler(this.OnColorSelect);
			// 
			// m_systemTab
			// 
			this.m_systemTab.Controls.Add(this.m_systemColors);
			this.m_systemTab.Location = new System.Drawing.Point(4, 22);
			this.m_systemTab.Name = "m_systemTab";
			this.m_systemTab.Size = new System.Drawing.Size(256, 210);
			this.m_systemTab.TabIndex = 1;
			this.m_systemTab.Text = "System";
			// 
			// m_systemColors
			// 
			this.m_systemColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_systemColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_systemColors.Location = new System.Drawing.Point(0, 0);
			this.m_systemColors.Name = "m_systemColors";
			this.m_systemColors.Size = new System.Drawing.Size(256, 199);
			this.m_systemColors.TabIndex = 1;
			this.m_systemColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawColorItem);
			this.m_systemColors.SelectedValueChanged += new System.EventHandler(this.OnColorSelect);
			// 
			// m_webTab
			// 
			this.m_webTab.Controls.Add(this.m_webColors);
			this.m_webTab.Location = new System.Drawing.Point(4, 22);
			this.m_webTab.Name = "m_webTab";
			this.m_webTab.Size = new System.Drawing.Size(256, 210);
			this.m_webTab.TabIndex = 2;
			this.m_webTab.Text = "Web";
			// 
			// m_webColors
			// 
			this.m_webColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_webColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_webColors.Location = new System.Drawing.Point(0, 0);
			this.m_webColors.Name = "m_webColors";
			this.m_webColors.Size = new System.Drawing.Size(256, 199);
			this.m_webColors.TabIndex = 2;
			this.m_webColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawColorItem);
			this.m_webColors.SelectedValueChanged += new System.EventHandler(this.OnColorSelect);
			// 
			// m_customTab
			// 
			this.m_customTab.Controls.Add(this.m_customColors);
			this.m_customTab.Controls.Add(this.m_moreColorsButton);
			this.m_customTab.Location = new System.Drawing.Point(4, 22);
			this.m_customTab.Name = "m_customTab";
			this.m_customTab.Size = new System.Drawing.Size(256, 210);
			this.m_customTab.TabIndex = 3;
			this.m_customTab.Text = "Custom";
			// 
			// m_customColors
			// 
			this.m_customColors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_customColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_customColors.Location = new System.Drawing.Point(0, 0);
			this.m_customColors.Name = "m_customColors";
			this.m_customColors.Size = new System.Drawing.Size(256, 186);
			this.m_customColors.TabIndex = 3;
			this.m_customColors.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawColorItem);
			this.m_customColors.SelectedValueChanged += new System.EventHandler(this.OnColorSelect);
			// 
			// m_moreColorsButton
			// 
			this.m_moreColorsButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_moreColorsButton.Location = new System.Drawing.Point(0, 194);
			this.m_moreColorsButton.Name = "m_moreColorsButton";
			this.m_moreColorsButton.Size = new System.Drawing.Size(256, 16);
			this.m_moreColorsButton.TabIndex = 0;
			this.m_moreColorsButton.Text = "More colors ...";
			// 
			// PritezaControlValueEditor
			// 
			this.Controls.Add(this.m_tabControl);
			this.Name = "PritezaControlValueEditor";
			this.Size = new System.Drawing.Size(264, 236);
			this.m_tabControl.ResumeLayout(false);
			this.m_pritezaTab.ResumeLayout(false);
			this.m_systemTab.ResumeLayout(false);
			this.m_webTab.ResumeLayout(false);
			this.m_customTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public PritezaColor SelectedColor
		{
			get { return m_selectedColor; }
			set { m_selectedColor = value; }
		}

		private void OnDrawColorItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			PritezaColor color=(PritezaColor)((ListBox)sender).Items[e.Index];
			Color displayColor=color.Color;

			// The swatch is twice as wide as the row is high, less a 2-pixel margin on each side.
			// With a 13-pixel row the swatch is 22 by 9 pixels at the row's left plus 2 and top
			// plus 2, and the name is drawn at x 26.
			int swatchWidth=e.Bounds.Height*2;
			Rectangle swatchBounds = new Rectangle( e.Bounds.Left+2, e.Bounds.Top+2, swatchWidth-4, e.Bounds.Height-4 );

			// An empty or partly transparent color gets a black cross first. The fill drawn over
			// it is translucent, or has zero alpha for Color.Empty, so the cross shows through and
			// marks the swatch as not opaque.
			if ( displayColor == Color.Empty || displayColor.A < 255 )
			{
				e.Graphics.DrawLine(System.Drawing.Pens.Black, swatchBounds.Left, swatchBounds.Top, swatchBounds.Right, swatchBounds.Bottom);
				e.Graphics.DrawLine(System.Drawing.Pens.Black, swatchBounds.Right, swatchBounds.Top, swatchBounds.Left, swatchBounds.Bottom);
			}

			SolidBrush displayBrush = new SolidBrush(displayColor);

			e.Graphics.FillRectangle(displayBrush, swatchBounds);
			e.Graphics.DrawRectangle( Pens.Black, swatchBounds );

			string name=color.ToString();
			SolidBrush textBrush=new SolidBrush(e.ForeColor);

			e.Graphics.DrawString(name, e.Font, textBrush, swatchWidth, e.Bounds.Top);

			// Both brushes are created for each row drawn and released here once drawing is done.
			displayBrush.Dispose();
			textBrush.Dispose();
		}

		private void OnColorSelect(object sender, EventArgs e)
		{
			// Every list holds PritezaColor items, so the cast matches whichever of the four lists
			// raised the change.
			SelectedColor=(PritezaColor)((ListBox)sender).SelectedItem;
			if(OnSelect!=null)
				OnSelect(this,e);
		}

		#region Events

		event EventHandler OnSelect;

		#endregion
	}
}
