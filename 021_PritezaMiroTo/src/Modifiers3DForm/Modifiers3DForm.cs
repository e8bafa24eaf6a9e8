/*
 * Hosts the 3D modifier panel in a fixed-size, always-on-top tool window that is hidden rather
 * than destroyed. The constructor first builds the form, then creates a ModifierProcessor and the
 * Modifiers3DControl that uses it. It then subscribes to document, minimize and 3D-tool events,
 * and each of them hides the window. The individual modifier controls are re-exposed as properties
 * for callers outside the form.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.MiroTo.Modifiers3DForm
{
    public class Modifiers3DForm : Form
    {
        private Modifiers3DControl modifiers3DControl;
        private System.ComponentModel.IContainer components = null;
        
        public Modifiers3DForm() 
        {
            // The form's own scaling and size are set before the child control is added and docked
            // into the client area.
            InitializeComponent();

            InitializeControl();

            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }
               

        /// <summary>
        /// These properties only forward to the inner control, so they are usable once the
        /// constructor has created it.
        /// </summary>
        public Control FlipFacesModifierControl
        {
            get { return this.modifiers3DControl.FlipFacesModifierControl; }
        }

        public Control MirrorModifierControl
        {
            get { return modifiers3DControl.MirrorModifierControl; }
        }

        public Control RecalculateNormalsModifierControl
        {
            get { return modifiers3DControl.RecalculateNormalsModifierControl; }
        }

        public Control RotateModifierControl
        {
            get { return modifiers3DControl.RotateModifierControl; }
        }

        public Control SetupMappingModifierControl
        {
            get { return modifiers3DControl.SetupMappingModifierControl; }
        }
              

        private void InitializeControl() 
        {
            InitializeModifier3DControl();

            SubscribeToNeededClassEvents();
        }
              

        /// <summary>
        /// The handlers stay attached for the life of the form; each one only hides it, so showing
        /// it again is left to other code.
        /// </summary>
        private void SubscribeToNeededClassEvents() 
        {
            Get.DocumentManager.OnNewMainDocumentCreated += OnNewMainDocumentCreated;
            Get.UIManager.ApplicationMinimized += OnApplicationMinimozed;
            Get.UIManager.Tool3DActivated += OnTool3DActiveted;
        }

        private void OnTool3DActiveted(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void OnApplicationMinimozed(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void OnNewMainDocumentCreated()
        {
            Hide();
        }

        private void InitializeModifier3DControl()
        {
            // Each form owns its own ModifierProcessor, whose constructor hooks the
            // current-room-object change event.
            ModifierProcessor modifierProcessor = new ModifierProcessor();

            this.modifiers3DControl = new Modifiers3DControl(modifierProcessor);

            this.modifiers3DControl.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.modifiers3DControl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // Dock Fill makes the control take the form's whole client area, so the Size set below
            // is only a starting value before docking lays it out.
            this.modifiers3DControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modifiers3DControl.Location = new System.Drawing.Point(0, 0);
            this.modifiers3DControl.Name = "m_modifiers3DControl1";
            this.modifiers3DControl.Size = new System.Drawing.Size(269, 813);
            this.modifiers3DControl.TabIndex = 0;

            this.Controls.Add(modifiers3DControl);
        }

        /// <summary>
        /// Closing is cancelled and the window hidden instead, so the same instance, its processor
        /// and its event subscriptions survive and can be shown again.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnClosing(e);
            Hide();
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(295, 890);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "Modifiers3DForm";
            this.Text = "Modify object";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
