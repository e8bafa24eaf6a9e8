/*
 * Fills the control with one trackbar row per geometry transformation variation and reports any
 * row's change as a single ValueChanged event. LoadVariations must be called to fill it, and each
 * call replaces the rows already shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;

namespace SanitaryBrowser
{
    public class DrametroSizeVariationControl : UserControl
    {
        private IContainer components;

        public event EventHandler<GeometryTransformationVariationItem> ValueChanged;

        public DrametroSizeVariationControl()
        {
            InitializeComponent();
        }

        internal void ApplySkin() => Priteza.Framework.Get.SkinManager.Skin.ProcessControlHirerarchy((Control) this, new List<Type>());

        public void LoadVariations(
          Priteza.Datamodel.Drametro.DrametroObject drametroObject,
          List<GeometryTransformationVariation> variations)
        {
            // Clearing first makes a reload replace the earlier rows instead of adding to them.
            this.Controls.Clear();
            foreach (GeometryTransformationVariation variationData in variations)
            {
                SizeVariationItemTrackBarControl itemControl = new SizeVariationItemTrackBarControl();
                // Top docking stacks the rows vertically, each at full width.
                itemControl.Dock = DockStyle.Top;
                itemControl.LoadVariation(drametroObject, variationData);
                this.Controls.Add((Control) itemControl);
                itemControl.ValueChanged += new SizeVariationItemTrackBarControl.ValueChangedHandler(Changed);
            }
        }

        /// <summary>
        /// The new numeric value is not passed on; subscribers get only the item, with this control
        /// as sender.
        /// </summary>
        private void Changed(GeometryTransformationVariationItem item, double value)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            EventHandler<GeometryTransformationVariationItem> valueChanged = ValueChanged;
            if (valueChanged == null)
                return;
            valueChanged((object) this, item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(12f, 25f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Margin = new Padding(3, 10, 3, 3);
            this.Name = nameof(DrametroSizeVariationControl);
            this.Size = new Size(570, 400);
            this.ResumeLayout(false);
        }
    }
}
