/*
 * Dialog for editing the name and description of a material series. The caller passes an existing
 * MaterialSeries to Init, which keeps it in Series and copies its fields into two text boxes. From
 * then on, each edit in either box is written straight back to that same object through the
 * TextChanged handlers, so the object changes as the user types. InternalInit builds the layout
 * with fixed English captions, and InitForm replaces them with localized strings.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// Add series form
    /// </summary>
    public class AddMaterialSeriesForm : StandardDialog
    {
        #region Private members

        Label m_labelDescription;
		AdvancedTextBox m_textBoxDescription;
		AdvancedTextBox m_textBoxName;
		Label m_labelName;
		AdvancedPanel m_advancedPanelMain;
        System.ComponentModel.Container components = null;


		#endregion

		#region Constructors

		public AddMaterialSeriesForm()
		{
			InternalInit();
		}
		#endregion

		#region Public Properties

        /// <summary>
        /// Set only through Init. It stays null until Init receives a non-null series, and both
        /// text-changed handlers dereference it.
        /// </summary>
        public MaterialSeries Series { get; private set; }

		#endregion

		#region Internal methods

        /// <summary>
        /// A null series is ignored, which leaves Series and both boxes as they were. Series is
        /// assigned before the boxes are filled because setting Text raises TextChanged, and those
        /// handlers write into Series. The name text is selected so that typing replaces it.
        /// </summary>
        public void Init(MaterialSeries series)
        {
            if (series != null)
            {
                Series = series;
                m_textBoxName.Text = series.Name;
                m_textBoxName.SelectAll();
                m_textBoxDescription.Text = series.Description;
            }
        }
		#endregion

		#region Protected Methods
        /// <summary>
        /// Once the form loads, sets the window icon to the skin's MainApp.ico at size 32.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
        }
        /// <summary>
        /// Disposes the components container when there is one, then lets the base class dispose
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

		#region Private methods

		/// <summary>
		/// Builds a 228x233 panel docked to fill the form. It holds the Name label with a bold name
		/// box at the top and the Description label with its box below. Tab order runs 0 to 3 from
		/// top to bottom. Layout is suspended while the properties are set and resumed at the end.
		/// The captions set here are later overwritten in InitForm.
		/// </summary>
		private void InternalInit()
		{
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_labelName = new System.Windows.Forms.Label();
			this.m_advancedPanelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_advancedPanelMain.SuspendLayout();
			this.SuspendLayout();
            
			this.m_labelDescription.Location = new System.Drawing.Point(16, 72);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(144, 16);
			this.m_labelDescription.TabIndex = 2;
			this.m_labelDescription.Text = "Description";
            
			this.m_textBoxDescription.Location = new System.Drawing.Point(16, 89);
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new System.Drawing.Size(192, 20);
			this.m_textBoxDescription.TabIndex = 3;
			// Every keystroke in this box is pushed into Series.Description.
			this.m_textBoxDescription.TextChanged += new System.EventHandler(this.OnDescriptionTextChanged);
			// 
			// m_textBoxName
			// 
			this.m_textBoxName.AcceptsReturn = true;
			this.m_textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_textBoxName.Location = new System.Drawing.Point(16, 33);
			this.m_textBoxName.Name = "m_textBoxName";
			this.m_textBoxName.Size = new System.Drawing.Size(192, 20);
			this.m_textBoxName.TabIndex = 1;
			this.m_textBoxName.TextChanged += new System.EventHandler(this.OnNameTextChanged);

			this.m_labelName.Location = new System.Drawing.Point(16, 16);
			this.m_labelName.Name = "m_labelName";
			this.m_labelName.Size = new System.Drawing.Size(88, 16);
			this.m_labelName.TabIndex = 0;
			this.m_labelName.Text = "Name";
			// 
			// m_advancedPanelMain
			// 
			this.m_advancedPanelMain.Advanced3DBorder = false;
			this.m_advancedPanelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_advancedPanelMain.BackColorGradient = System.Drawing.Color.White;
			this.m_advancedPanelMain.Controls.Add(this.m_labelName);
			this.m_advancedPanelMain.Controls.Add(this.m_labelDescription);
			this.m_advancedPanelMain.Controls.Add(this.m_textBoxDescription);
			this.m_advancedPanelMain.Controls.Add(this.m_textBoxName);
			this.m_advancedPanelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_advancedPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_advancedPanelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));

			this.m_advancedPanelMain.IsCurrent = false;
			this.m_advancedPanelMain.Location = new System.Drawing.Point(0, 0);
			this.m_advancedPanelMain.Name = "m_advancedPanelMain";
			this.m_advancedPanelMain.NeedPaintDeepness = false;
			this.m_advancedPanelMain.Size = new System.Drawing.Size(228, 233);
			this.m_advancedPanelMain.TabIndex = 0;
			this.m_advancedPanelMain.UseGradient = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;

			this.ClientSize = new System.Drawing.Size(228, 233);
			this.Controls.Add(this.m_advancedPanelMain);
			this.Name = "AddSeriesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add Series";
			this.m_advancedPanelMain.ResumeLayout(false);
			this.m_advancedPanelMain.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Event handlers

		private void OnOkButtonClick(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
        /// <summary>
        /// Copies the name box into the series on each change, including the change Init itself
        /// makes when it fills the box.
        /// </summary>
        private void OnNameTextChanged(object sender, System.EventArgs e)
        {
            Series.Name = m_textBoxName.Text;
        }
		#endregion

        /// <summary>
        /// The base call runs first; the Name and Description captions and the window title are
        /// then taken from FrameworkStrings and ControlsStrings.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            m_labelName.Text = FrameworkStrings.NAME;
            m_labelDescription.Text = FrameworkStrings.DESCRIPTION;
            this.Text = ControlsStrings.ADD_SERIES;
        }
        #region Event handlers

        private void OnDescriptionTextChanged(object sender, System.EventArgs e)
        {
            Series.Description = m_textBoxDescription.Text;
        }
		#endregion
	}
}
