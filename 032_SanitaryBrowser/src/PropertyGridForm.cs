/*
 * Hosts one PropertyGridControl that fills the form and forwards calls to it: ShowObject starts
 * browsing a new root, and ApplySkin skins the hosted control and loads its navigation icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Priteza.Framework.Get;

namespace SanitaryBrowser
{
  public class PropertyGridForm : Form
  {
    private System.ComponentModel.IContainer components;
    private PropertyGridControl propertyGridControl1;

    public PropertyGridForm()
    {
      InitializeComponent();
    }

    public void ApplySkin()
    {
      SkinManager.Skin.ProcessControlHirerarchy(propertyGridControl1, new List<Type>());
      propertyGridControl1.LoadNavigationIcons();
    }

    public void ShowObject(object selectedObject)
    {
      // Each call also discards the Back history of the previous object.
      propertyGridControl1.SetRootObject(selectedObject);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      propertyGridControl1 = new PropertyGridControl();
      SuspendLayout();
      //
      // propertyGridControl1
      //
      propertyGridControl1.Dock = DockStyle.Fill;
      propertyGridControl1.Location = new Point(0, 0);
      propertyGridControl1.Name = "propertyGrid1";
      propertyGridControl1.Size = new Size(470, 590);
      propertyGridControl1.TabIndex = 0;
      //
      // PropertyGridForm
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(470, 590);
      Controls.Add(propertyGridControl1);
      Name = "PropertyGridForm";
      Text = "PropertyGridForm";
      ResumeLayout(false);
    }

    #endregion
  }
}
