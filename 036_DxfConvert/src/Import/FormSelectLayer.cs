/*
 * A dialog that lists layer names for the user to pick one. Names are added with AddLayer.
 * Selecting an item stores its text in selected_layer, and the OK and Cancel buttons set
 * DialogResult to match.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;


namespace DxfConvert.Import
{
    public class FormSelectLayer : Form
    {
        internal string selected_layer;
        private IContainer components;
        ListBox lbLayers;
        Button bOk;
        Button bCancel;

        public FormSelectLayer()
        {
            InitializeComponent();
        }

        internal void AddLayer(string layerName)
        {
            lbLayers.Items.Add(layerName);
        }
        /// <summary>
        /// Only a non-null selection overwrites selected_layer, so clearing the selection keeps the
        /// previous name.
        /// </summary>
        private void lbLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbLayers.SelectedItem != null)
            {
                selected_layer = lbLayers.SelectedItem.ToString();
            }
        }
        private void lbLayers_Click(object sender, EventArgs e)
        {

        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes the form and returns
            // this value to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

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
            this.lbLayers = new System.Windows.Forms.ListBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbLayers
            // 
            this.lbLayers.FormattingEnabled = true;
            this.lbLayers.Location = new System.Drawing.Point(13, 13);
            this.lbLayers.Name = "lbLayers";
            this.lbLayers.Size = new System.Drawing.Size(120, 173);
            this.lbLayers.TabIndex = 0;
            this.lbLayers.Click += new System.EventHandler(this.lbLayers_Click);
            this.lbLayers.SelectedIndexChanged += new System.EventHandler(this.lbLayers_SelectedIndexChanged);
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(139, 14);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(139, 43);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "CANCEL";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // FormSelectLayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 193);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.lbLayers);
            this.Name = "FormSelectLayer";
            this.Text = "FormSelectLayer";
            this.ResumeLayout(false);

        }

    }
}
