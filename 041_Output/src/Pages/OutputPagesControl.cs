using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI;

namespace Output.Pages
{
	/// <summary>
	/// The output pages explorer's control: the project's pages in a list (choosing one shows it),
	/// a preview of the current page, and the properties of the draft element (dimension or output
	/// line) that the drawing and editing tools hand over.
	/// </summary>
	public class OutputPagesControl : UserControl
	{
		private readonly ListBox m_pages = new ListBox { Dock = DockStyle.Top, Height = 160, IntegralHeight = false };
		private readonly PictureBox m_preview = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Gray };
		private readonly PropertyGrid m_properties = new PropertyGrid { Dock = DockStyle.Bottom, Height = 180, HelpVisible = false, ToolbarVisible = false };
		private PritezaView m_innerView;
		private bool m_filling;

		public OutputPagesControl()
		{
			Controls.Add(m_preview);
			Controls.Add(m_properties);
			Controls.Add(m_pages);
			m_pages.SelectedIndexChanged += (s, e) =>
			{
				if (!m_filling && m_pages.SelectedItem is PageItem item)
					OutputPages.ShowPage(item.Mode);
			};
		}

		private class PageItem
		{
			public AssociatedMode Mode;
			public string Text;
			public override string ToString() => Text;
		}

		/// <summary>The draft element whose properties the control shows.</summary>
		public object ShownProperties => m_properties.SelectedObject;

		/// <summary>
		/// The view the current page's plan is drawn with (made for the page's first plan), or null
		/// when no page with a plan is shown.
		/// </summary>
		public PritezaView InnerView => m_innerView;

		public void ShowProperties(object draftElement)
		{
			m_properties.SelectedObject = draftElement;
		}

		/// <summary>Lists the project's pages and shows the given one.</summary>
		public void ShowPage(AssociatedMode mode)
		{
			m_filling = true;
			try
			{
				m_pages.Items.Clear();
				if (Get.Document != null)
					foreach (KeyValuePair<AssociatedMode, PlanPageNodeSettings> page in Get.Document.PlanPageNodeSettings)
					{
						var item = new PageItem { Mode = page.Key, Text = page.Value?.Text ?? DraftElementManager.GetAssociatedModeShell(page.Key).GetViewName() };
						m_pages.Items.Add(item);
						if (page.Key.Equals(mode))
							m_pages.SelectedItem = item;
					}
			}
			finally
			{
				m_filling = false;
			}
			m_innerView?.Dispose();
			var plan = (mode?.Object as Priteza.Datamodel.Output.CustomOutputPage)?.Elements.OfType<Priteza.Datamodel.Output.CustomPageElements.PlanPageElement>().FirstOrDefault();
			m_innerView = OutputPages.CreateView(plan?.AssociatedMode ?? mode);
			RefreshPage();
		}

		/// <summary>Draws the current page's preview again.</summary>
		public void RefreshPage()
		{
			Image old = m_preview.Image;
			AssociatedMode mode = OutputPages.CurrentMode;
			m_preview.Image = mode == null ? null : OutputPages.RenderPage(mode, OutputPages.GetSettings(mode), 40);
			old?.Dispose();
		}

		/// <summary>The current page's preview.</summary>
		public Image Preview => m_preview.Image;
	}
}
