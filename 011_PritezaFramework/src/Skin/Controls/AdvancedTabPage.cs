/*
 * Extends the WinForms tab page with an optional icon and image that AdvancedTabControl reads when
 * drawing the page's header; the icon wins when both are set, and the image is drawn at its own
 * size. A components container is created in the constructor and disposed with the page.
 * AdvancedTabPageEx is an AdvancedPanel subtype with no members of its own, used as the page type
 * of AdvancedTabPageExCollection.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// A tab page that can show an icon or an image in its header.
	/// </summary>
	public class AdvancedTabPage : System.Windows.Forms.TabPage
	{
        #region Fields (3) 

        private System.ComponentModel.Container components;
		 private System.Drawing.Icon  our_icon = null;
        private System.Drawing.Image  our_image = null;
        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
		/// Default constructor
		/// </summary>
		public AdvancedTabPage()
		{
			InitializeComponent();
		}


        #endregion Constructors 

        #region Methods (2) 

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

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}



        #endregion Methods 

        #region Properties (2) 

        /// <summary>
        /// Setting this does not repaint the header; the change shows when the owning control next
        /// paints.
        /// </summary>
        public System.Drawing.Icon Icon
        {
            get
            {
                return our_icon;
            }

            set
            {
                our_icon = value;
            }
        }
        public System.Drawing.Image Image
        {
            get
            {
                return our_image;
            }

            set
            {
                our_image = value;
            }
        }
        #endregion Properties 

    }




    public class AdvancedTabPageEx : AdvancedPanel
    {
        #region Constructors (1) 

        public AdvancedTabPageEx()
        {
        }

        #endregion Constructors 
    }

    
}
