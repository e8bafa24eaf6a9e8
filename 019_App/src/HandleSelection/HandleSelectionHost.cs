/*
 * A Windows Forms user control that embeds the WPF handle list through an ElementHost, so that
 * Windows Forms code can use it. It relays the WPF double click as its own HandleDoubleClick
 * event. It forwards selection get and set calls by database ID. The WPF control is created in the
 * constructor, after InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Skin;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Datamodel.Materials;

namespace HandleSelection
{
    public class HandleSelectionHost : UserControl
    {
        #region Members
        private HandleSelectionControlWpf handleSelectionControlWPF;
		private IContainer components;        
        #endregion

		public event EventHandler HandleDoubleClick;

		private void OnHandleDoubleClick(EventArgs e)
		{
			// Copying to a local keeps the null check and the call on the same delegate, even if a
			// handler unsubscribes in between.
			EventHandler handler = HandleDoubleClick;
			if (handler != null)
				handler(this, e);
		}

        #region Constructors

        public HandleSelectionHost()
        {
            InitializeComponent();
            SetUIText();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Builds the content: it clears any existing controls, then fills this control with an
        /// ElementHost whose child is the WPF list. Exceptions during construction are reported,
        /// not rethrown.
        /// </summary>
        private void SetUIText()
        {
            try
            {
                Controls.Clear();
                handleSelectionControlWPF = new HandleSelectionControlWpf();
                ElementHost host = new ElementHost();
                host.Child = handleSelectionControlWPF;
                host.Dock = DockStyle.Fill;
                Controls.Add(host);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SanitaryIntegrationTool::DetailsListView", ex);
            }

            handleSelectionControlWPF.HandleDoubleClicked += new EventHandler(OnControlDoubleClicked);
        }

		private void OnControlDoubleClicked(object sender, EventArgs e)
		{
			OnHandleDoubleClick(EventArgs.Empty);
		}

        #endregion

		/// <summary>
		/// Returns 0 when nothing is selected.
		/// </summary>
		public uint GetSelectedId()
		{
			return handleSelectionControlWPF.GetSelectedDatabaseId();
		}

		public void SetSelectedId(uint id)
		{
			handleSelectionControlWPF.SelectDatabaseId(id);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			BorderStyle = BorderStyle.None;
			Name = "HandleSelectionControlHolder";
			Size = new Size(130, 57);
			ResumeLayout(false);
        }

        #endregion
    	
    }

}
