/*
 * A Windows Forms dialog that hosts the handle chooser and passes its selected database ID to and
 * from callers. A double click on the list sets the result to OK and runs the OK handler. The ID
 * getter and setter go straight through to the hosted control.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.LevelEditor;

namespace HandleSelection
{
    public class HandleSelectionDialog : StandardDialog
    {
        private IContainer components = null;
        private HandleSelectionHost m_handleSelectionControlHolder;

        public HandleSelectionDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the localized title replaces the designer's fixed
            // "Select Handle" text.
            SetUIText();

			m_handleSelectionControlHolder.HandleDoubleClick += new EventHandler(OnDoubleClick);
        }

        private void SetUIText()
        {
			this.Text = LevelStrings.HANDLES_LIBRARY;
			CancelButton.Text = Priteza.Framework.FrameworkStrings.CANCEL;
			OkButton.Text = Priteza.Framework.FrameworkStrings.OK;
        }

		void OnDoubleClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			// Passes a null sender because no button was clicked.
			OnOkClick(null, EventArgs.Empty);
		}


		/// <summary>
		/// Returns selected handle DB ID
		/// id = 0 means no item is selected
		/// </summary>
		public uint GetSelectedId()
		{
			return m_handleSelectionControlHolder.GetSelectedId();
		}

		public void SetSelectedId(uint id)
		{
			m_handleSelectionControlHolder.SetSelectedId(id);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region inits

		private void InitializeComponent()
		{
			m_handleSelectionControlHolder = new HandleSelectionHost();
			SuspendLayout();

			m_handleSelectionControlHolder.Dock = DockStyle.Fill;
			m_handleSelectionControlHolder.BorderStyle = BorderStyle.None;
			m_handleSelectionControlHolder.Name = "m_handleSelectionControlHolder";
			m_handleSelectionControlHolder.Margin = new Padding(0);
			m_handleSelectionControlHolder.Size = new Size(904, 321);
			m_handleSelectionControlHolder.TabIndex = 7;
			//
			// HandleSelectionDialog
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(904, 405);
			Controls.Add(m_handleSelectionControlHolder);
			Name = "HandleSelectionDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Select Handle";

			Controls.SetChildIndex(m_handleSelectionControlHolder, 0);

			ResumeLayout(false);
		}

        #endregion

        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            SkinManager.Skin.ProcessForm(this);
            SkinManager.Skin.ProcessControl(OkButton);
            SkinManager.Skin.ProcessControl(CancelButton);
        }        
    }
}
