/*
 * Radio button that can paint an icon over its face, centred or right-aligned. It shows a tooltip
 * from a hidden label's text or, when that is empty, from its own Text. Each click is reported to
 * UserInteractionAnalyzer before normal click handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.Skin.Controls
{
	public class RadioButtonEx : System.Windows.Forms.RadioButton
	{
		/// <summary>
		/// Hidden label used only to store the Description text.
		/// </summary>
		private System.Windows.Forms.Label m_labelDescription;	// <- Windows Form designer: null warning, sigh...
		private Icon m_icon;
		private ToolTip ToolTip= new ToolTip();
		private HorizontalAlignment m_alignment= HorizontalAlignment.Center;


		public RadioButtonEx() : base()
		{
			InitializeComponent();

			BackColor= Color.Transparent;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_labelDescription.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code

		private void InitializeComponent()
		{
			m_labelDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(0, 0);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(0, 0);
			this.m_labelDescription.TabIndex = 0;
			this.m_labelDescription.Visible = false;
			m_labelDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(0, 0);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(0, 0);
			this.m_labelDescription.TabIndex = 0;
			this.m_labelDescription.Visible = false;
			// 
			// RadioButtonEx
			// 
			this.Controls.Add(this.m_labelDescription);
			this.Name = "RadioButtonEx";
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code


		public string Description
		{
			get
			{
				string description= m_labelDescription.Text;
				// An empty description falls back to the button Text, so a plain button still gets
				// a tooltip.
				if(description == string.Empty)
				{
					description= this.Text;
				}
				return description;
			}
			set
			{
				m_labelDescription.Text= value;
			}
		}

		public HorizontalAlignment IconAlignment
		{
			set
			{
				m_alignment= value;
			}
			get
			{
				return m_alignment;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			ToolTip.Active= false;
			
			base.OnMouseLeave (e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			// No tooltip is set up when both the description and Text are empty.
			if(Description != string.Empty)
			{
				ToolTip.ShowAlways= true;
				ToolTip.Active= true;
				ToolTip.SetToolTip(this, Description);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			UserInteractionAnalyzer.Instance.RecordRadioButtonSelection(this);
			base.OnClick(e);
		}

		public Icon Icon
		{
			get
			{
				return m_icon;
			}
			set
			{
				m_icon = value;
				// Repaints so that the new icon appears at once.
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (Icon != null)
			{
				// Any alignment except Right centres the icon: a 16-pixel icon on a 40-pixel
				// button sits at x = 12, or at x = 24 when right-aligned; on a 20-pixel height y =
				// 2.
				int x = (IconAlignment == HorizontalAlignment.Right)
					? Width - Icon.Width
					: ((Width - Icon.Width)/ 2);
				int y = (Height / 2) - (Icon.Height / 2);
				e.Graphics.DrawIcon(Icon, x , y);
			}
		}
	}
}
