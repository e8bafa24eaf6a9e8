/*
 * Shows a geo variation of an object within an assembly in an embedded 3D construction view, and
 * lets the user correct its position in a separate 2D dialog. SetData stores the assembly, object
 * and variation and displays them; both it and OnLoad call a one-time initializer, so the order in
 * which a caller sets data and shows the form does not matter. The 2D edit works on a clone in a
 * model scaled by 1000 and, on OK, writes only the scaled-back position into the stored variation.
 * OK and Cancel close the form through their DialogResult settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using static Priteza.Framework.Get;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
    public class GeoVariationForm : Form
    {
        /// <summary>
        /// Set only after icons and the view control initialize without an exception, so a failed
        /// attempt is retried on the next call.
        /// </summary>
        private bool initialized;

        private Baugruppe assembly;
        private DrametroObject drametroObject;
        private GeoVariation geoVariation;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonOk;
        private AnimationConstructionControl animationConstructionControl;
        private Priteza.Framework.Skin.Controls.AdvancedButton buttonEditIn2DView;

        public GeoVariationForm()
        {
            InitializeComponent();
        }

        public void InitControlsIfNecessary()
        {
            if (initialized)
                return;

            try
            {
                SetIcons();
                animationConstructionControl.InitializeControl();
                initialized = true;
            }
            catch (Exception ex)
            {
                // Errors are reported rather than rethrown, leaving the form open with
                // uninitialized controls.
                Priteza.Framework.Diagnostics.ErrorManager.Report("DrametroObjectGeoVariationForm::InitControlsIfNecessary()", ex);
            }
        }

        private void SetIcons()
        {
            buttonOk.Icon = SkinManager.GetOkIcon();
            buttonCancel.Icon = SkinManager.GetCancelIcon();
            Icon = SkinManager.GetIconById("MainApp.ico", 32);
            buttonEditIn2DView.Icon = SkinManager.GetIconById("Main\\Edit.ico", 32);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitControlsIfNecessary();
        }

        /// <summary>
        /// Initializes first so the view control is ready before ShowObject, even when this runs
        /// before the form is loaded.
        /// </summary>
        public void SetData(Baugruppe assembly, DrametroObject drametroObject, GeoVariation variation)
        {
            this.assembly = assembly;
            this.drametroObject = drametroObject;
            geoVariation = variation;
            InitControlsIfNecessary();

            animationConstructionControl.ShowObject(assembly, drametroObject, variation);
        }

        private void OnEditIn2DViewClick(object sender, EventArgs e)
        {
            AnimationAdvancedDialog dialog = new AnimationAdvancedDialog();
            Object3D model = PreviewBuilder.BuildAssembly(assembly, drametroObject, null);
            model.Scale(1000, 1000, 1000);

            // The dialog edits a copy, so cancelling leaves the stored variation untouched.
            var variationCopy = geoVariation.Clone();
            dialog.LoadVariation(variationCopy, model);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                var result = dialog.GetVariation();
                // Divides by 1000 to undo the model's scaling, e.g. a dialog value of 3000 is
                // stored as 3; other fields of the result are not copied back.
                geoVariation.PosX = result.PosX / 1000;
                geoVariation.PosY = result.PosY / 1000;
                geoVariation.PosZ = result.PosZ / 1000;

                // Redraws the view with the updated position.
                animationConstructionControl.ShowObject(assembly, drametroObject, geoVariation);
            }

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
            panelBottom = new System.Windows.Forms.Panel();
            buttonEditIn2DView = new Priteza.Framework.Skin.Controls.AdvancedButton();
            buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            animationConstructionControl = new AnimationConstructionControl();
            panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            panelBottom.Controls.Add(this.buttonEditIn2DView);
            panelBottom.Controls.Add(this.buttonCancel);
            panelBottom.Controls.Add(this.buttonOk);
            panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelBottom.Location = new System.Drawing.Point(0, 1052);
            panelBottom.Margin = new System.Windows.Forms.Padding(6);
            panelBottom.Name = "m_panelBottom";
            panelBottom.Size = new System.Drawing.Size(2253, 138);
            panelBottom.TabIndex = 12;
            // 
            // m_buttonEditin2DView
            // 
            buttonEditIn2DView.ActiveTextColor = false;
            buttonEditIn2DView.AdvancedMode = false;
            buttonEditIn2DView.AutoCheck = false;
            buttonEditIn2DView.AutoScaleIcon = false;
            buttonEditIn2DView.BackColor = System.Drawing.Color.Transparent;
            buttonEditIn2DView.BackColorGradient = System.Drawing.Color.White;
            buttonEditIn2DView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonEditIn2DView.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonEditIn2DView.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonEditIn2DView.BottomColorGradient = System.Drawing.Color.Empty;
            buttonEditIn2DView.Checked = false;
            buttonEditIn2DView.DarkShadeColor = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonEditIn2DView.Description = "";
            buttonEditIn2DView.DisabledIcon = null;
            buttonEditIn2DView.Dock = System.Windows.Forms.DockStyle.Right;
            buttonEditIn2DView.ForeColorGradient = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonEditIn2DView.Icon = null;
            buttonEditIn2DView.IconID = null;
            buttonEditIn2DView.IconMouseDown = null;
            buttonEditIn2DView.IconMouseOver = null;
            buttonEditIn2DView.Id = null;
            buttonEditIn2DView.IgnoreSkin = false;
            buttonEditIn2DView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonEditIn2DView.Location = new System.Drawing.Point(1684, 0);
            buttonEditIn2DView.Margin = new System.Windows.Forms.Padding(6);
            buttonEditIn2DView.Name = "m_buttonEditin2DView";
            buttonEditIn2DView.OneLine = false;
            buttonEditIn2DView.Orientation = System.Windows.Forms.Orientation.Horizontal;
            buttonEditIn2DView.ShowDialogIndicator = false;
            buttonEditIn2DView.ShowMenuIndicator = false;
            buttonEditIn2DView.ShowSettingsIndicator = false;
            buttonEditIn2DView.Size = new System.Drawing.Size(281, 138);
            buttonEditIn2DView.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            buttonEditIn2DView.TabIndex = 7;
            buttonEditIn2DView.Text = "2D Correction";
            buttonEditIn2DView.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            buttonEditIn2DView.TextAntiAlias = false;
            buttonEditIn2DView.TextLineAlignment = System.Drawing.StringAlignment.Center;
            buttonEditIn2DView.TextOffset = 0;
            buttonEditIn2DView.UseOverline = false;
            buttonEditIn2DView.UseRightLine = false;
            buttonEditIn2DView.UseVisualStyleBackColor = false;
            buttonEditIn2DView.Click += new System.EventHandler(OnEditIn2DViewClick);
            // 
            // m_buttonCancel
            // 
            buttonCancel.ActiveTextColor = false;
            buttonCancel.AdvancedMode = false;
            buttonCancel.AutoCheck = false;
            buttonCancel.AutoScaleIcon = false;
            buttonCancel.BackColor = System.Drawing.Color.Transparent;
            buttonCancel.BackColorGradient = System.Drawing.Color.White;
            buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            buttonCancel.Checked = false;
            buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonCancel.Description = "";
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.DisabledIcon = null;
            buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonCancel.Icon = null;
            buttonCancel.IconID = null;
            buttonCancel.IconMouseDown = null;
            buttonCancel.IconMouseOver = null;
            buttonCancel.Id = null;
            buttonCancel.IgnoreSkin = false;
            buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonCancel.Location = new System.Drawing.Point(1965, 0);
            buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            buttonCancel.Name = "m_buttonCancel";
            buttonCancel.OneLine = false;
            buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            buttonCancel.ShowDialogIndicator = false;
            buttonCancel.ShowMenuIndicator = false;
            buttonCancel.ShowSettingsIndicator = false;
            buttonCancel.Size = new System.Drawing.Size(144, 138);
            buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            buttonCancel.TextAntiAlias = false;
            buttonCancel.TextLineAlignment = System.Drawing.StringAlignment.Center;
            buttonCancel.TextOffset = 0;
            buttonCancel.UseOverline = false;
            buttonCancel.UseRightLine = false;
            buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            buttonOk.ActiveTextColor = false;
            buttonOk.AdvancedMode = false;
            buttonOk.AutoCheck = false;
            buttonOk.AutoScaleIcon = false;
            buttonOk.BackColor = System.Drawing.Color.Transparent;
            buttonOk.BackColorGradient = System.Drawing.Color.White;
            buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Default;
            buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            buttonOk.Checked = false;
            buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonOk.Description = "";
            buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOk.DisabledIcon = null;
            buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, (int)(155), (int)(140));
            buttonOk.Icon = null;
            buttonOk.IconID = null;
            buttonOk.IconMouseDown = null;
            buttonOk.IconMouseOver = null;
            buttonOk.Id = null;
            buttonOk.IgnoreSkin = false;
            buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonOk.Location = new System.Drawing.Point(2109, 0);
            buttonOk.Margin = new System.Windows.Forms.Padding(6);
            buttonOk.Name = "m_buttonOk";
            buttonOk.OneLine = false;
            buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            buttonOk.ShowDialogIndicator = false;
            buttonOk.ShowMenuIndicator = false;
            buttonOk.ShowSettingsIndicator = false;
            buttonOk.Size = new System.Drawing.Size(144, 138);
            buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            buttonOk.TabIndex = 5;
            buttonOk.Text = "OK";
            buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            buttonOk.TextAntiAlias = false;
            buttonOk.TextLineAlignment = System.Drawing.StringAlignment.Center;
            buttonOk.TextOffset = 0;
            buttonOk.UseOverline = false;
            buttonOk.UseRightLine = false;
            buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_animationConstractionControl
            // 
            animationConstructionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            animationConstructionControl.Location = new System.Drawing.Point(0, 0);
            animationConstructionControl.Margin = new System.Windows.Forms.Padding(6);
            animationConstructionControl.Name = "m_animationConstractionControl";
            animationConstructionControl.ShowVector3D = false;
            animationConstructionControl.Size = new System.Drawing.Size(2253, 1052);
            animationConstructionControl.TabIndex = 13;
            // 
            // DrametroObjectGeoVariationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF((float)(12), (float)(25));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2253, 1190);
            this.Controls.Add(animationConstructionControl);
            this.Controls.Add(panelBottom);
            this.Name = "DrametroObjectGeoVariationForm";
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "Geo Variation";
            panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
