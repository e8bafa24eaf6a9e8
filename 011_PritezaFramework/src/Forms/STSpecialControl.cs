using System.ComponentModel;
using System.Windows.Forms;

namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Base for special material editors. Subclasses must implement Deactivate and
    /// GetResultMaterial; one-time setup goes in Initialization.
    /// </summary>
    public abstract class STSpecialControl : UserControl
    {
        #region Private fields

        private bool m_needInitialization = true;
        /// <summary>
        /// This reference is only stored and returned here, never created or disposed by this
        /// control.
        /// </summary>
        private MaterialDetailsControl m_detailsControl;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Create STSpecialControl instance
        /// </summary>
        public STSpecialControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Activate special control
        /// </summary>
        /// <param name="itemName">Item name</param>
        public virtual void Activate(string itemName)
        {
            // The flag is cleared before Initialization runs, so setup happens once per instance,
            // on the first Activate. An override of Activate that skips the base call also skips
            // that setup.
            if (m_needInitialization)
            {
                m_needInitialization = false;
                Initialization();
            }
        }

        /// <summary>
        /// Initialize special control
        /// </summary>
        protected virtual void Initialization()
        {
        }

        /// <summary>
        /// Deactivate special control
        /// </summary>
        public abstract void Deactivate();

        /// <summary>
        /// Get result material for special control
        /// </summary>
        /// <returns>Result material</returns>
        public abstract string GetResultMaterial();

        #region DetailsControl

        /// <summary>
        /// Material Details control property
        /// </summary>
        public MaterialDetailsControl DetailsControl
        {
            get
            {
                return m_detailsControl;
            }
            set
            {
                m_detailsControl = value;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Inherit;
        }
        #endregion
    }
}
