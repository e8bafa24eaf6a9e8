using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ApertureUi
{
	public class AperturePropertiesPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
        [DllImport("user32.dll")]
        private static extern IntPtr GetFocus();

        public AperturePropertiesPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Double buffering reduces flicker while the scrolling panel repaints.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ContainerControl, true);
		}
       
        /// <summary>
        /// Uses the Win32 focus handle, which also covers child controls; non-.NET windows give
        /// null.
        /// </summary>
        private static Control GetFocusedControl()
        {
            Control focusedControl = null;
            IntPtr focusedHandle = GetFocus();
            if (focusedHandle != IntPtr.Zero)
            {
                // Note that if the focused Control is not a .Net control, then this will return null.
                focusedControl = Control.FromHandle(focusedHandle);
            }
            return focusedControl;
        }
        //Supress mouse wheel for this Control
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Control focusedControl = GetFocusedControl();
            if (null != focusedControl)
            {
                if (focusedControl.GetType() == typeof(Priteza.Framework.Skin.Controls.AdvancedButton) ||
                   focusedControl.GetType() == typeof(Priteza.Framework.Skin.Controls.AdvancedTextBox) ||
                    focusedControl.GetType() == typeof(System.Windows.Forms.TextBox))
                {
                    return;
                }
            }
            base.OnMouseWheel(e);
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AperturePropertiesContainer
			// 
			this.AutoScroll = true;
			this.Name = "AperturePropertiesContainer";
			this.Size = new System.Drawing.Size(400, 616);
            this.Scroll += new ScrollEventHandler(AperturePropertiesContainer_Scroll);
			this.ResumeLayout(false);

		}
		#endregion

       


        /// <summary>
        /// Forces an immediate repaint while scrolling, so children are not left half drawn.
        /// </summary>
        void AperturePropertiesContainer_Scroll(object sender, ScrollEventArgs e)
        {
            this.Update();
        }
    }
}
