/*
 * Lets the user type a new name and applies it to whatever the current work mode points at: the
 * current aperture, a viewpoint handed in through SetObject, or the current room element. Callers
 * set the starting text through SetName and, for viewpoints, the target through SetObject.
 * CheckValidInputData stores the typed name in m_strName, and FormResult passes it to the matching
 * rename call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ApertureCommands;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using VfUtils = Priteza.Framework.Get;
using Priteza.Framework.UI;

namespace Priteza.MiroTo
{
    /// <summary>
    /// Provides rename dialog implementation
    /// </summary>
    public class RenameRoomElementDialog : StandardDialog
    {
        private String m_strName;
        /// <summary>
        /// True once focus has been moved into the name box for the current showing. FormResult and
        /// OnClosing clear it, so the next showing focuses the box again.
        /// </summary>
        private Boolean m_bFirstActivity;
        private Object m_oObject;
        private System.ComponentModel.IContainer components;
        private TextBox m_textBoxElementName;
        private Label m_label;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public RenameRoomElementDialog()
        {
            InitializeComponent();         
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public String SetName
        {
            // The setter fills the box and also keeps the value as the fallback name. The getter
            // reads the box, trimmed, not that field.
            set
            {
                m_textBoxElementName.Text = value;
                m_strName = value;
            }
            get
            {
                return m_textBoxElementName.Text.Trim();
            }
        }  

        /// <summary>
        /// Inits the form
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            m_label.Text = string.Format("{0}:", FrameworkStrings.PLEASE_ENTER_THE_NAME);
            Text = FrameworkStrings.RENAME;
        }

        /// <summary>
        /// Sets item that should be renamed
        /// </summary>
        public object SetObject 
        {
            set { m_oObject = value; }
        }

        #endregion

        /// <summary>
        /// Checks data is valid
        /// </summary>
        /// <returns>Empty stirng is returned if there is no error</returns>
        protected override string CheckValidInputData()
        {
            String sName = m_textBoxElementName.Text;
            // Empty or whitespace input keeps whatever m_strName already held, such as the SetName
            // value, and no error is ever returned. A stored name is the raw box text, not
            // trimmed.
            if (!String.IsNullOrWhiteSpace(sName))
            {
                m_strName = sName;
            }
            return String.Empty;
        }

        /// <summary>
        /// Rename item
        /// </summary>
        protected override void FormResult()
        {
            m_bFirstActivity = false;
           
            // Work modes other than these four rename nothing. In the viewpoint case, an object
            // that is not a Viewpoint, or none at all, reaches the rename call as null.
            if (VfUtils.UIManager.WorkMode == WorkModes.PaintingArea)
            {
                PaintingAreaExtensions.MyRename(VfUtils.CurLevel.CurrentAperture, m_strName);
            }
            else if (VfUtils.UIManager.WorkMode == WorkModes.ViewpointsExplorer)
            {
                ViewPointExtensions.MyRename(m_strName, m_oObject as Viewpoint);
            }
            else if (VfUtils.UIManager.WorkMode == WorkModes.SetupExplorer || VfUtils.UIManager.WorkMode == WorkModes.TilesExplorer)
            {
                Item3DExtensions.MyRename(VfUtils.GetCurrentRoomElement(), m_strName);
            }
        }

        /// <summary>
        /// Overriden to get event that form is painted
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Focus is moved only on the first paint, so later repaints do not pull it back from
            // another control.
            if (m_bFirstActivity) return;
            ActiveControl = m_textBoxElementName;
            m_bFirstActivity = true;
        }

        /// <summary>
        /// Overriden to reset member variable
        /// </summary>
        /// <param name="e">Cancel event</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Clearing the target here keeps a later showing from renaming the previous viewpoint
            // if SetObject is not called again.
            m_bFirstActivity = false;
            m_oObject = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_textBoxElementName = new TextBox();
            m_label = new Label();
            SuspendLayout();
            m_textBoxElementName.Location = new Point(156, 47);
            m_textBoxElementName.MaxLength = 64;
            m_textBoxElementName.Name = "m_textBoxElementName";
            m_textBoxElementName.Size = new Size(204, 20);
            m_textBoxElementName.TabIndex = 1;
            m_label.Location = new Point(12, 38);
            m_label.Name = "m_label";
            m_label.RightToLeft = RightToLeft.No;
            m_label.Size = new Size(138, 36);
            m_label.TabIndex = 0;
            m_label.Text = "Please enter the name";
            m_label.TextAlign = ContentAlignment.MiddleRight;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(469, 194);
            Controls.Add(m_label);
            Controls.Add(m_textBoxElementName);
            Name = "RenameRoomElementDialog";
            Text = "";
            Controls.SetChildIndex(m_textBoxElementName, 0);
            Controls.SetChildIndex(m_label, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
