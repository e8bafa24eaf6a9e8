/*
 * Holds view panels with a row of tab buttons above them. Added panels are moved into a fill
 * panel. A button's Checked state follows the panel whose name matches its ViewPanelName as panels
 * are shown or hidden. SetButtonSize spreads the buttons evenly over a given width and marks the
 * first and last ones for border drawing.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;


namespace Priteza.Framework.Skin.Controls
{
	public class ViewPanelTabControl : ViewPanelContainer
	{
		private AdvancedTabButtonCollection m_tabButtons;
		private Panel m_buttonsPanel;
		private Panel m_fillPanel;


		public ViewPanelTabControl()
		{
			m_fillPanel= new Panel();
			m_fillPanel.Dock = DockStyle.Fill;
			// The fill panel is added before the top panel, so the top panel is docked first and
			// the fill panel takes the remaining area.
			m_fillPanel.Parent = this;
			m_fillPanel.Name = "m_fillPanel";

			m_buttonsPanel = new Panel();
			m_buttonsPanel.Dock = DockStyle.Top;
			m_buttonsPanel.Height = 64;
			m_buttonsPanel.Parent = this;
			m_buttonsPanel.Name ="m_buttonsPanel";

			m_tabButtons = new AdvancedTabButtonCollection(this);

			// Subscribes only when an edition is current; otherwise skin-up events are not
			// received.
			if(Get.EditionManager !=null && Get.EditionManager.CurrentEdtion != null)
				Get.EditionManager.CurrentEdtion.OnSkinUpControls += OnSkinUp;
		}

		public AdvancedTabButtonCollection Buttons
		{
			get { return m_tabButtons; }
		}

		internal Panel ButtonsPanel
		{
			get { return m_buttonsPanel; }
		}

		public void SetButtonSize(int numberOfButtons, int buttonHeight, int panelWidth)
		{
			ButtonsPanel.Height = buttonHeight;
			
			// numberOfButtons must be above zero and Buttons must not be empty.
			int width = panelWidth / numberOfButtons;
			foreach (AdvancedTabButton button in Buttons)
			{
				button.Width = width;
				button.BorderStyleRight = BorderStyles.SeparatorDark;
				button.BorderStyleLeft= BorderStyles.SeparatorLight;
				
				SetButtonLeftBorder(button);
				
				// The button at the left edge gets no left separator.
				if(button.Location.X == 0)
				{
					button.IsLeft = true;
					button.BorderStyleLeft = BorderStyles.None;
				}
			}

			// The remainder of the integer division goes one pixel each to the first buttons: 100
			// pixels over 3 buttons gives 33 each, which then become 34, 33, 33.
			int diff = panelWidth - (width * numberOfButtons);
			for(int i=0; i<diff; i++)
			{
				// Stops if the remainder is larger than the number of buttons in the collection.
				if(Buttons.Count < i+1)
					break;
				Buttons[i].Width++;
			}
			
			Buttons[Buttons.Count - 1].IsRight= true;
		}

		private void OnSkinUp(object sender, EventArgs e)
		{
			foreach (AdvancedTabButton button in Buttons)
			{
				SetButtonLeftBorder(button);
			}
		}

		private void SetButtonLeftBorder(AdvancedTabButton button)
		{
		}

		protected override void OnShowPanel(ViewPanelEventArgs e)
		{
			base.OnShowPanel (e);

			foreach (AdvancedTabButton button in Buttons)
			{
				if(button.ViewPanelName == e.PanelName) 
					button.Checked = true;
			}
		}
		protected override void OnHidePanel(ViewPanelEventArgs e)
		{
			base.OnHidePanel (e);

			foreach (AdvancedTabButton button in Buttons)
			{
				if(button.ViewPanelName == e.PanelName) 
					button.Checked = false;
			}
		}

		protected override void OnAddPanel(ViewPanelEventArgs e)
		{
			base.OnAddPanel (e);
			// Reparents every added panel into the fill area below the buttons.
			e.Panel.Parent = m_fillPanel;
		}

		public void UpdateButtons()
		{
			foreach (AdvancedTabButton button in Buttons)
			{
				button.Invalidate();
				// Update paints each button immediately instead of waiting for the next paint
				// cycle.
				button.Update();
			}
		}
	}
}
