/*
 * Popup panel with two radio choices for how object references appear in output: full text or an
 * order number mark. It is offered only in tile work mode or in the floor view of a room. Show
 * sets the radios from the active output layer types. Each user change is published through the
 * static ObjectReferenceTypeChanged delegate with the layer type and its new checked state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.DrawingLayers
{
    public class ObjectReferencesControl : DrawingLayerSettingsControl
    {
        #region Fields

        private bool m_nonEvent;

        #region ComponentDesigner generated

        private System.ComponentModel.IContainer components;
        private SeparatedGroupBox m_groupBoxMain;
        private AdvancedRadioButton m_radioButtonFullInfo;
        private AdvancedRadioButton m_radioButtonOrderNumber;

        #endregion ComponentDesigner generated        
        #endregion Fields

        #region Constructors

        public ObjectReferencesControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Static, so all instances share one set of subscribers; each call carries the layer type
        /// and whether its radio is now checked.
        /// </summary>
        public static Action<DrawingLayersTypes, bool> ObjectReferenceTypeChanged;

        protected override bool EnabledShowProperties()
        {
            var am = DraftElementManager.GetAssociatedMode();
            // && binds tighter than ||, so this is true for any object in tile mode, or for a Room
            // object in floor view.
            return (am != null) && (am.WorkModeCategory == (int)WorkModeCategory.Tile
                                   || am.ViewMode == (short)ViewModes.Floor && am.Object is Room);
        }

        protected override void UpdateControls()
        {
            base.UpdateControls();

            // Keeps the radio handlers from publishing the values assigned below.
            m_nonEvent = true;

            var layerTypes = ViewDrawingConfiguration.OutputActiveDrawingLayerTypes;
            m_radioButtonFullInfo.Checked = layerTypes.Contains(DrawingLayersTypes.ObjectReferenceText);
            m_radioButtonOrderNumber.Checked = layerTypes.Contains(DrawingLayersTypes.ObjectReferenceMark);

            // When the order number layer is not active, full info is selected, so one radio is
            // checked even when neither layer type is in the list.
            if (!m_radioButtonOrderNumber.Checked)
            {
                m_radioButtonFullInfo.Checked = true;
            }

            m_nonEvent = false;
        }

        private void m_radioButtonFullInfo_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            // The current Checked value is passed, so a radio turning off is reported as well as
            // one turning on.
            ObjectReferenceTypeChanged(DrawingLayersTypes.ObjectReferenceText, m_radioButtonFullInfo.Checked);
        }

        private void m_radioButtonOrderNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            ObjectReferenceTypeChanged(DrawingLayersTypes.ObjectReferenceMark, m_radioButtonOrderNumber.Checked);
        }

        #region ComponentDesigner generated methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxMain = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_radioButtonFullInfo = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonOrderNumber = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_groupBoxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.m_groupBoxMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_groupBoxMain.BoldHeader = true;
            this.m_groupBoxMain.BottomBorderImage = null;
            this.m_groupBoxMain.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxMain.Checked = false;
            this.m_groupBoxMain.Controls.Add(this.m_radioButtonOrderNumber);
            this.m_groupBoxMain.Controls.Add(this.m_radioButtonFullInfo);
            this.m_groupBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxMain.DrawLeftLine = true;
            this.m_groupBoxMain.HideText = false;
            this.m_groupBoxMain.IsSmallMode = false;
            this.m_groupBoxMain.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxMain.Name = "m_groupBoxMain";
            this.m_groupBoxMain.Padding = new System.Windows.Forms.Padding(4, 0, 1, 0);
            this.m_groupBoxMain.Size = new System.Drawing.Size(219, 92);
            this.m_groupBoxMain.TabIndex = 1;
            this.m_groupBoxMain.TabStop = false;
            this.m_groupBoxMain.TextLocationX = 16;
            this.m_groupBoxMain.TextLocationY = 10;
            this.m_groupBoxMain.TopBorderImage = null;
            this.m_groupBoxMain.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxMain.TopMarginDiference = 0;
            this.m_groupBoxMain.VisibleCheckbox = false;
            // 
            // m_radioButtonFullInfo
            // 
            this.m_radioButtonFullInfo.AutoSize = false;
            this.m_radioButtonFullInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_radioButtonFullInfo.Location = new System.Drawing.Point(4, 10);
            this.m_radioButtonFullInfo.Name = "m_radioButtonFullInfo";
            this.m_radioButtonFullInfo.Size = new System.Drawing.Size(214, 36);
            this.m_radioButtonFullInfo.TabIndex = 2;
            this.m_radioButtonFullInfo.TabStop = true;
            this.m_radioButtonFullInfo.Text = "Full info";
            this.m_radioButtonFullInfo.UseVisualStyleBackColor = true;
            this.m_radioButtonFullInfo.CheckedChanged += new System.EventHandler(this.m_radioButtonFullInfo_CheckedChanged);
            // 
            // m_radioButtonOrderNumber
            // 
            this.m_radioButtonOrderNumber.AutoSize = false;
            this.m_radioButtonOrderNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_radioButtonOrderNumber.Location = new System.Drawing.Point(4, 46);
            this.m_radioButtonOrderNumber.Name = "m_radioButtonOrderNumber";
            this.m_radioButtonOrderNumber.Size = new System.Drawing.Size(214, 36);
            this.m_radioButtonOrderNumber.TabIndex = 3;
            this.m_radioButtonOrderNumber.TabStop = true;
            this.m_radioButtonOrderNumber.Text = "Order number";
            this.m_radioButtonOrderNumber.UseVisualStyleBackColor = true;
            this.m_radioButtonOrderNumber.CheckedChanged += new System.EventHandler(this.m_radioButtonOrderNumber_CheckedChanged);
            // 
            // ObjectReferencesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxMain);
            this.Name = "ObjectReferencesControl";
            this.Size = new System.Drawing.Size(200, 92);
            this.m_groupBoxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion ComponentDesigner generated methods


        #endregion Methods
    }
}
