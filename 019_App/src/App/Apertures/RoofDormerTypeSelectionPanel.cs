/*
 * A borderless pop-up form that lists every roof dormer type except the unknown one as large
 * icons, each with a preview image, and preselects the type held in
 * CreateRoofDormerTool.SharedDormerTypes. ShowAt rebuilds the list, then shows the form topmost at
 * the given place. A pick, by selection change or by a mouse release on the selected item, stores
 * the type in that shared field, switches the current tool to adding roof dormers and closes the
 * form. Losing focus closes it with no change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;

using Priteza.Datamodel;
using Priteza.Datamodel.Util;
using Priteza.Framework.ObjectShells;
using Priteza.Datamodel.Architect.RoofDormers;

using ApertureTools;

namespace App.Apertures
{
	public class RoofDormerTypeSelectionPanel : Form
	{
		private ListViewEx m_listViewRoofDormers;
		private Button m_buttonX;
		private System.ComponentModel.Container components;
		/// <summary>
		/// True only while Update fills the list, so OnMouseItemSelected ignores the selection
		/// changes that the preselection raises.
		/// </summary>
		private bool m_bUpdating = false;
		private ImageList m_imageList = new ImageList();

		public RoofDormerTypeSelectionPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_listViewRoofDormers = new Priteza.Framework.Skin.Controls.ListViewEx();
			this.m_buttonX = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_listViewRoofDormers
			// 
			this.m_listViewRoofDormers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_listViewRoofDormers.BottomTextMargin = 1;
			this.m_listViewRoofDormers.HideSelection = false;
			this.m_listViewRoofDormers.HideSelectionAdvanced = false;
			this.m_listViewRoofDormers.Location = new System.Drawing.Point(4, 4);
			this.m_listViewRoofDormers.NAImg = null;
			this.m_listViewRoofDormers.Name = "m_listViewRoofDormers";
			this.m_listViewRoofDormers.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
			this.m_listViewRoofDormers.Size = new System.Drawing.Size(276, 244);
			this.m_listViewRoofDormers.TabIndex = 0;
			this.m_listViewRoofDormers.TopImageMargin = 1;
			this.m_listViewRoofDormers.UseCompatibleStateImageBehavior = false;
			this.m_listViewRoofDormers.SelectedIndexChanged += new System.EventHandler(this.OnMouseItemSelected);
			this.m_listViewRoofDormers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.m_listViewRoofDormers.LostFocus += new System.EventHandler(this.OnLostFocus);
			// 
			// m_buttonX
			// 
			this.m_buttonX.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_buttonX.Enabled = false;
			this.m_buttonX.Location = new System.Drawing.Point(0, 0);
			this.m_buttonX.Name = "m_buttonX";
			this.m_buttonX.Size = new System.Drawing.Size(284, 252);
			this.m_buttonX.TabIndex = 1;
			// 
			// RoofDormerTypeSelectionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 252);
			this.ControlBox = false;
			this.Controls.Add(this.m_listViewRoofDormers);
			this.Controls.Add(this.m_buttonX);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RoofDormerTypeSelectionPanel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "RoofDormerTypeSelectionForm";
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Updates panel...
		/// </summary>
		private new void Update()
		{
			try
			{
				m_bUpdating = true;
				m_imageList.ColorDepth = ColorDepth.Depth24Bit;
				m_imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(64, 64));
				m_imageList.TransparentColor = Color.Transparent;

				m_listViewRoofDormers.Items.Clear();
				m_listViewRoofDormers.LargeImageList = m_imageList;
				m_listViewRoofDormers.SetDefaultIconSpacing();

				foreach (RoofDormerTypes type in Enum.GetValues(typeof(RoofDormerTypes)))
				{
					if (type != RoofDormerTypes.RoofDormerUnknown)
					{
						ListViewItem item = new ListViewItem(RoofDormerShell.TranslateRoofDormerName(type));
						item.Tag = type;

						Image img;
						try
						{
							// If loading the type's image fails, the catch falls back to a
							// placeholder so every listed type still gets an icon.
							img = Priteza.Framework.Get.SkinManager.GetImageById("RoofDormers\\" + type.ToString() + ".jpg");
						}
						catch
						{
							img = Get.SkinManager.GetImageById("NothingFound.png");
						}

						m_imageList.Images.Add(img);
						// Each image is added just before its item, so the last index belongs to
						// this item.
						int nImageIndex1 = m_imageList.Images.Count - 1;

						item.ImageIndex = nImageIndex1;
						// This preselection runs while m_bUpdating is set, so it does not count as
						// a pick.
						item.Selected = type == CreateRoofDormerTool.SharedDormerTypes;
						m_listViewRoofDormers.Items.Add(item);
					}
				}
			}
			finally
			{
				m_bUpdating = false;
			}
		}

		private void OnLostFocus(object sender, System.EventArgs e)
		{
			// Clicking elsewhere dismisses the panel and leaves the shared dormer type as it was.
			Close();
		}

		public void ShowAt(Point location, Size size)
		{
			// The list is rebuilt on every show so the preselection matches the current shared
			// type.
			Update();

			m_listViewRoofDormers.Focus();
			this.Location = location;
			this.Size = size;

			TopMost = true;
			base.Show();
		}

		private void OnMouseItemSelected(object sender, EventArgs e)
		{
			if (m_bUpdating == true)
				return;

			if (m_listViewRoofDormers.SelectedItems.Count == 0)
				return;

			// With several items selected, nothing is stored, but the form still closes.
			if (m_listViewRoofDormers.SelectedItems.Count == 1)
			{
				CreateRoofDormerTool.SharedDormerTypes = (RoofDormerTypes)m_listViewRoofDormers.SelectedItems[0].Tag;

				Get.UIManager.SetCurrentToolType(ToolTypes.AddRoofDormers);
			}

			Close();
		}

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_listViewRoofDormers.SelectedItems.Count == 0)
				return;

			// Only a release inside the selected item's bounds counts as a pick.
			if (m_listViewRoofDormers.SelectedItems[0].Bounds.Contains(e.Location))
			{
				CreateRoofDormerTool.SharedDormerTypes = (RoofDormerTypes)m_listViewRoofDormers.SelectedItems[0].Tag;

				Get.UIManager.SetCurrentToolType(ToolTypes.AddRoofDormers);
				Close();
			}
		}
	}
}
