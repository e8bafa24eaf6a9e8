using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Represents one menu item with an icon and a text
	/// </summary>
	public partial class AdvancedMenuItemControl : UserControl
	{
		/// <summary>
		/// Background to restore on mouse leave; it is refreshed whenever the theme changes.
		/// </summary>
		private Color? m_color;
		/// <summary>
		/// Ctor
		/// </summary>
		public AdvancedMenuItemControl()
		{
			InitializeComponent();
			OnSkinThemeChanged();
			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
			Disposed += (s, e) => Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			OnSkinThemeChanged();
		}

		private void OnSkinThemeChanged()
		{
			this.BackColor = ColorSchema.PanelBackgroundColor;
			m_color = new Color?(this.BackColor);
			m_panelIcon.BackColor = this.BackColor;
		}

		/// <summary>
		/// Icon to show in the control
		/// </summary>
		public Icon Icon { get; set; }

		/// <summary>
		/// Text of the control
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			// The caption lives in the label, so reading Text back returns what was set.
			get
			{
				return m_label.Text;
			}
			set
			{
				m_label.Text = value;
			}
		}

		/// <summary>
		/// Paint event handler, paints the icon
		/// </summary>
		private void m_panelIcon_Paint(object sender, PaintEventArgs e)
		{
			if (Icon == null)
			{
				return;
			}
			e.Graphics.DrawIcon(Icon, 0, 0);
		}

		/// <summary>
		/// Click event headler
		/// </summary>
		private void MenuItemControl_Click(object sender, EventArgs e)
		{
			// Label and icon clicks are forwarded as a click on the whole item.
			InvokeOnClick(this, EventArgs.Empty);
		}

		/// <summary>
		/// MouseEnter event handler
		/// </summary>
		private void MenuItemControl_MouseEnter(object sender, EventArgs e)
		{
			// Only stored when unset, so the colour saved is the normal background, not the hover
			// highlight.
			if (!m_color.HasValue)
			{
				m_color = new Color?(BackColor);
			}
			BackColor = m_panelIcon.BackColor = ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f);
		}

		/// <summary>
		/// MouseLeave event handler
		/// </summary>
		private void MenuItemControl_MouseLeave(object sender, EventArgs e)
		{
			if (m_color.HasValue)
			{
				BackColor = m_color.Value;
				m_panelIcon.BackColor = m_color.Value;
			}
		}
	}
}
