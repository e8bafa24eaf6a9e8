/*
 * Specializes the shared selection dialog to list impact images. It supplies the folder from
 * settings, the "png" extension, and a mapping from impact type names to display strings. While
 * the group list is filled, the item named ImpactTypes.Sanitary is moved to the front. Once the
 * form has loaded, that item is looked up again and selected. Both steps go through GetDefaultItem
 * and are skipped when it finds no such item and returns null.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Architect.Impacts;

namespace Priteza.Framework.Forms
{
	public class SelectImpactDialog : SelectionDialog
	{
		/// <summary>
		/// Designer component container; Dispose releases it only when it was actually created.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectImpactDialog() : base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectImpactDialog));
			this.SuspendLayout();
			// 
			// m_listView
			// 
			this.m_listView.LoadingImg = ((System.Drawing.Image)(resources.GetObject("m_listView.LoadingImg")));
			this.m_listView.Size = new System.Drawing.Size(1440, 802);
			// 
			// SelectImpactDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1614, 958);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "SelectImpactDialog";
			this.Text = "Impacts Library";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Looks the default item up by position instead of assuming index 0, so selection still
		/// lands on it if the list order differs. Nothing is selected when no item carries that
		/// name.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ImageListViewItem waterInOutItem = GetDefaultItem(GroupListView);
			if (waterInOutItem != null)
			{
				int index = GroupListView.Items.IndexOf(waterInOutItem);
				GroupListView.SetSelectedIndex(index);
			}
		}

		/// <summary>
		/// Remove must come before Insert, otherwise the same item would sit in the collection
		/// twice. The result is that the matching item ends up at index 0 and the other items keep
		/// their relative order.
		/// </summary>
		protected override void FillGroupListView(ImageListView imageListView)
		{
			base.FillGroupListView(imageListView);
			ImageListViewItem waterInOutItem = GetDefaultItem(imageListView);
			if (waterInOutItem != null)
			{
				imageListView.Items.Remove(waterInOutItem);
				imageListView.Items.Insert(0, waterInOutItem);
			}
		}

		/// <summary>
		/// Linear scan that returns the first item whose Name matches, or null when none does; both
		/// callers null-check the result.
		/// </summary>
		private static ImageListViewItem GetDefaultItem(ImageListView listView)
		{
			foreach (ImageListViewItem item in listView.Items)
			{
				if (item.Name == ImpactTypes.Sanitary)
				{
					return item;
				}
			}
			return null;
		}

		protected override string GetPath()
		{
			return Get.PritezaSettings.ImpactsPath;
		}

		/// <summary>
		/// The extension is given without a leading dot.
		/// </summary>
		protected override string GetFileExtension()
		{
			return "png";
		}

		/// <summary>
		/// Maps each known impact file name to its localized caption; an unmatched name falls
		/// through to the base translation. For example, a file named ImpactTypes.WC is shown as
		/// FrameworkStrings.IMPACT_WC. The checks run in order, so the first equal constant wins.
		/// </summary>
		protected override string TranslateFileName(string str)
		{
			if (str == ImpactTypes.Electrical)
			{
				return FrameworkStrings.IMPACT_ELECTRICAL;
			}
			else if (str == ImpactTypes.Sanitary)
			{
				return FrameworkStrings.IMPACT_SANITARY;
			}
			else if (str == ImpactTypes.WaterInOut)
			{
				return FrameworkStrings.IMPACT_WATERINOUT;
			}
			else if (str == ImpactTypes.WC)
			{
				return FrameworkStrings.IMPACT_WC;
			}
			else if (str == ImpactTypes.Shower)
			{
				return FrameworkStrings.IMPACT_SHOWER;
			}
			else if (str == ImpactTypes.DIMMER)
			{
				return FrameworkStrings.IMPACT_EL_DIMMER;
			}
			else if (str == ImpactTypes.TOGGLE_SWITCH)
			{
				return FrameworkStrings.IMPACT_EL_TOGGLE_SWITCH;
			}
			else if (str == ImpactTypes.SOCKET_OUTLET_WITH_SWITCH)
			{
				return FrameworkStrings.IMPACT_EL_SOCKET_OUTLET_WITH_SWITCH;
			}
			else if (str == ImpactTypes.SWITCH)
			{
				return FrameworkStrings.IMPACT_EL_SWITCH;
			}
			else if (str == ImpactTypes.WALL_LIGHT)
			{
				return FrameworkStrings.IMPACT_EL_WALL_LIGHT;
			}
			else if (str == ImpactTypes.DOUBLE_SOCKET_OUTLET)
			{
				return FrameworkStrings.IMPACT_EL_DOUBLE_SOCKET_OUTLET;
			}
			else if (str == ImpactTypes.SOCKET_OUTLET_SWITCHABLE)
			{
				return FrameworkStrings.IMPACT_EL_SOCKET_OUTLET_SWITCHABLE;
			}
			else if (str == ImpactTypes.SOCKET_OUTLET)
			{
				return FrameworkStrings.IMPACT_EL_SOCKET_OUTLET;
			}
			else if (str == ImpactTypes.DOUBLE_SWITCH)
			{
				return FrameworkStrings.IMPACT_EL_DOUBLE_SWITCH;
			}
			else if (str == ImpactTypes.CENTRAL_EARTHING)
			{
				return FrameworkStrings.IMPACT_EL_CENTRAL_EARTHING;
			}
			else if (str == ImpactTypes.EARTHING)
			{
				return FrameworkStrings.IMPACT_EL_EARTHING;
			}
			else if (str == ImpactTypes.LIGHT)
			{
				return FrameworkStrings.IMPACT_EL_LIGHT;
			}
			else if (str == ImpactTypes.BREAKER)
			{
				return FrameworkStrings.IMPACT_EL_BREAKER;
			}
			else if (str == ImpactTypes.BREAKER_2POLE)
			{
				return FrameworkStrings.IMPACT_EL_BREAKER_2POLE;
			}
			else if (str == ImpactTypes.BREAKER_3POLE)
			{
				return FrameworkStrings.IMPACT_EL_BREAKER_3POLE;
			}
			return base.TranslateFileName(str);
		}
	}
}
