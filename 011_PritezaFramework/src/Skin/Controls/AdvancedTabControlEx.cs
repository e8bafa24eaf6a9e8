using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace  Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// This class can be used as an improved TabControl control.
	/// </summary>
	public class AdvancedTabControlEx : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel m_panelPages;
		private int m_nSelectedIndex;
		private AdvancedTabPageExCollection m_tabPages;
        private System.Windows.Forms.Panel m_panelButtonsPanel;
        private ArrayList m_arrayButtons = new ArrayList();
		private System.Drawing.Size m_tabSize = new System.Drawing.Size(80,30);
		private System.Drawing.Color m_foreColorGradientSelected = System.Drawing.Color.Red;
		private System.Drawing.Color m_backColorGradientSelected = System.Drawing.Color.Orange;
		private System.Drawing.Color m_foreColorGradient = System.Drawing.Color.Blue;
		private System.Drawing.Color m_backColorGradient = System.Drawing.Color.Violet;
		private bool  our_bSetOrabold = false;
 
		/// <summary>
		/// Default constructor
		/// </summary>
		public AdvancedTabControlEx()
		{
			InitializeComponent();
			// The button strip height follows ItemSize, so setting ItemSize later resizes the
			// strip as well.
			m_panelButtonsPanel.Height=ItemSize.Height;
			m_tabPages = new AdvancedTabPageExCollection();
			// Add, AddRange and Insert raise this event. Removed pages are not dropped until the
			// next add.
			m_tabPages.OnAddTabPageEvent+=new AdvancedTabPageExCollection.AddPageHandler(OnTabPages_OnAddTabPageEvent);
			base.VisibleChanged+=new EventHandler(AdvancedTabControlEx_VisibleChanged);
		}

		/// <summary>
		/// Event raised when the selected index changes.
		/// </summary>
		public event System.EventHandler SelectedIndexChanged;
	
		
		/// <summary>
		/// Returns the current selected index.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return m_nSelectedIndex;
			}
			set
			{
				// Negative values are ignored. There is no upper bound check, so an index past the
				// last page throws in SetSelectedTab. Reassigning the current index raises no
				// event.
				if (value >= 0 && value != m_nSelectedIndex)
				{
					m_nSelectedIndex = value;

                    //Set the selected tab button and selected tab page
					SetButtons();
					SetSelectedTab(m_nSelectedIndex);

					//Fire off the index changed event
					if (SelectedIndexChanged != null)
					{
						// The event is raised with null event arguments, not EventArgs.Empty.
						SelectedIndexChanged(this,null);
					}
				}
			}
		}

		/// <summary>
		/// Returns the current tab page
		/// </summary>
		public AdvancedTabPageEx SelectedTab
		{
			get
			{
				// This throws when there are no pages, because the default index 0 is out of
				// range.
				return m_tabPages[SelectedIndex];
			}
			set
			{
				// A page that is not in the collection gives -1, which SelectedIndex ignores.
				int index = m_tabPages.IndexOf(value);
				SelectedIndex = index;
			}
		}

		/// <summary>
		/// Gets or sets the tab pages that are associated with this tab control.
		/// </summary>
		public AdvancedTabPageExCollection TabPages
		{
			get
			{
				return m_tabPages;
			}
			set
			{
				// Replacing the collection does not move the add handler to the new one or rebuild
				// the pages or buttons.
				m_tabPages = value;
			}
		}

		/// <summary>
		/// Rebuilds everything on each add: every page is re-docked into the page panel, then all
		/// header buttons are recreated.
		/// </summary>
		public void OnTabPages_OnAddTabPageEvent()
		{
            m_panelPages.Controls.Clear();
			foreach (AdvancedTabPageEx page in TabPages)
			{
				page.Dock = DockStyle.Fill;
                m_panelPages.Controls.Add(page);
			}
			InitializeTabButtons();
		}

        private ArrayList ButtonsArray
        {
            get 
            {
                return m_arrayButtons;
            }
            set
            {
                m_arrayButtons = value;
            }
        }

		/// <summary>
		/// The size of the tabs
		/// </summary>
		public Size ItemSize
		{
			get
			{
				return m_tabSize;
			}
			set
			{
				m_tabSize = value;
				m_panelButtonsPanel.Height=ItemSize.Height;
			}
		}

		/// <summary>
		/// Buttons are laid out left to right at ItemSize width. The Tag holds the page index that
		/// TabButton_OnSelected turns back into SelectedIndex.
		/// </summary>
		private void InitializeTabButtons()
		{
			this.SuspendLayout();
            ClearButtons();
            int nextLocationX = 0;
            foreach (AdvancedTabPageEx page in TabPages)
            {
                AdvancedTabButton button = new AdvancedTabButton();
                button.Text = page.Text;
                button.Size = ItemSize;
                button.Location = new Point(nextLocationX, 0);

                button.Tag = TabPages.IndexOf(page);
                button.TabStop = false;

                button.BorderStyleLeft = BorderStyles.SeparatorLight;
                button.BorderStyleRight =  BorderStyles.SeparatorDark;

                // The first button is marked as the left end and has no left separator.
                if (nextLocationX == 0)
                {
                    button.IsLeft= true;
                    button.BorderStyleLeft = BorderStyles.None;
                }
 
                Rectangle rc = button.Bounds;
                // A button is marked as the right end only when it ends exactly at the panel's
                // right edge. For example, with 80-pixel buttons and a 272-pixel panel, no button
                // is marked.
                if (rc.Right == m_panelButtonsPanel.Width)
                {
                    button.IsRight = true;
                }
 
                nextLocationX += button.Size.Width;
               
                ButtonsArray.Add(button);
                m_panelButtonsPanel.Controls.Add(button);
            }
            //Add  the click handlers
            foreach (object control in ButtonsArray)
            {
                ((AdvancedTabButton)control).Click += new EventHandler(TabButton_OnSelected);
            }

			this.ResumeLayout(); 
		}

		/// <summary>
		/// Clear the tab buttons
		/// </summary>
		private void ClearButtons()
		{
			foreach (object control in ButtonsArray)
			{
				((AdvancedTabButton)control).Click -= new EventHandler(TabButton_OnSelected);
			}
            m_panelButtonsPanel.Controls.Clear();
			ButtonsArray.Clear();
        }

		/// <summary>
		/// Re-Set the tab buttons
		/// </summary>
		private void SetButtons()
		{
			int nextLocationX = 0;
			//Reset button locations, text and selection
			foreach (AdvancedTabButton button in ButtonsArray)
			{
				// Text, size and position are refreshed from the pages on each call, so page text
				// changes show on the next repaint.
				button.Text = TabPages[(int)button.Tag].Text;
				button.Size = ItemSize;
				button.Location = new Point(nextLocationX, 0);
				nextLocationX += button.Size.Width;

				if ((int)(button.Tag) == SelectedIndex)
				{
					// A new Font is made on every call, and the earlier font is not disposed. Bold
					// marks the selected button.
					button.Font = new Font(button.Font, FontStyle.Bold);
				}
				else
				{
					button.Font = new Font(button.Font, FontStyle.Regular);
				}
			}
		}
 




        public bool BoldFont
        {
            get
            {
                return our_bSetOrabold;
            }

            set
            {
                our_bSetOrabold = value;
            }
        }

		/// <summary>
		/// Select a button
		/// </summary>
		/// <param name="sender">See MSDN help</param>
		/// <param name="e">See MSDN help</param>
		private void TabButton_OnSelected(object sender, System.EventArgs e)
		{
			AdvancedTabButton button = sender as AdvancedTabButton;
			if (button == null)
			{
				return;
			}
			int index = (int)(button.Tag);
			SelectedIndex = index;
		}

		/// <summary>
		/// Set the current selected tab
		/// </summary>
		/// <param name="index">Tab index</param>
		private void SetSelectedTab(int index)
		{ 

			// Pages are stacked in the filled panel, so bringing one to the front is what selects
			// it visually.
			TabPages[index].BringToFront();
 
			Invalidate();
			// Update paints at once, so the new page shows before the index-change event returns.
			this.Update() ;		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		public Color ForeColorGradientSelected
		{
			get 
			{
				return m_foreColorGradientSelected;
			}
			set
			{
				m_foreColorGradientSelected = value;
			}
		}

		public Color BackColorGradientSelected
		{
			get 
			{
				return m_backColorGradientSelected;
			}
			set
			{
				m_backColorGradientSelected = value;
			}
		}

		public Color ForeColorGradient
		{
			get 
			{
				return m_foreColorGradient;
			}
			set
			{
				m_foreColorGradient = value;
			}
		}

		public Color BackColorGradient
		{
			get 
			{
				return m_backColorGradient;
			}
			set
			{
				m_backColorGradient = value;
			}
		}

		private void InitializeComponent()
		{
            this.m_panelButtonsPanel = new System.Windows.Forms.Panel();
            this.m_panelPages = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_panelButtonsPanel
            // 
            this.m_panelButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.m_panelButtonsPanel.Name = "m_panelButtonsPanel";
            this.m_panelButtonsPanel.Size = new System.Drawing.Size(272, 24);
            this.m_panelButtonsPanel.TabStop = false;
            this.m_panelButtonsPanel.TabIndex = 0;
            // 
            // m_panelPages
            // 
            this.m_panelPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelPages.Location = new System.Drawing.Point(0, 24);
            this.m_panelPages.Name = "m_panelPages";
            this.m_panelPages.Size = new System.Drawing.Size(272, 296);
            this.m_panelPages.TabStop = false;
            this.m_panelPages.TabIndex = 0;
            // 
            // AdvancedTabControlEx
            // 
            this.Controls.Add(this.m_panelPages);
            this.Controls.Add(this.m_panelButtonsPanel);
            this.Name = "AdvancedTabControlEx";
            this.Size = new System.Drawing.Size(272, 320);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// This re-syncs the buttons and the visible page when visibility changes. The page is not
        /// brought forward if the stored index is past the last page, for example when there are no pages.
        /// </summary>
        private void AdvancedTabControlEx_VisibleChanged(object sender, EventArgs e)
        {
            SetButtons();

            if (SelectedIndex < TabPages.Count)
            {
                SetSelectedTab(SelectedIndex);
            }
		}

		/// <summary>
		/// This hides Control.Invalidate, so only calls made through this type re-layout the
		/// buttons first.
		/// </summary>
		public void Invalidate()
		{
			SetButtons();
			base.Invalidate ();
		}


        public delegate void SelectedIndexChangedHandler(object sender, EventArgs e);

	}

}
