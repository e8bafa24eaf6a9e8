/*
 * Blank user control whose setup only names it, sets inherited auto-scaling and a 366×361 size. It
 * disposes its component container when disposed explicitly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    public class PropertiesContainer : UserControl
    {
        private IContainer components;

        #region Constructor
        public PropertiesContainer()
        {
            InitializeComponent();
        }
        #endregion

#region Base Overrides

        /// <summary>
        /// Owned components are released only on an explicit dispose, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

#endregion
        
#region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = "PropertiesContainer";
            this.Size = new System.Drawing.Size(366, 361);
            this.ResumeLayout(false);

        }

#endregion

    }
}
