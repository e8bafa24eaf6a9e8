/*
 * Edits one numeric shape parameter. ShowParameter labels the parameter by the first letter of its
 * name and shows its value. If From, To and StepSize are all present, it bounds the editor to
 * From–To; otherwise it shows a lock toggle. Checking the lock widens the range to 0–10000 and
 * makes the editor writable. Unchecking it restores the value captured by ShowParameter and raises
 * ValueChanged. Because ShowParameter sets the ID that ValueChanged reports, it must run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Unit;

namespace SanitaryBrowser
{
  public class ShapeParameterControl : UserControl
  {
    public delegate void ShapeParameterChangedHandler(string parameterID, double value);

    private string m_parameterID;
    /// <summary>
    /// Captured by ShowParameter and written back when the lock is unchecked.
    /// </summary>
    private double m_originalValue;

    private System.ComponentModel.IContainer components;
    private AdvancedLabel m_labelName;
    private NumericUpDownEx m_numericValue;
    private AdvancedButton m_lockButton;

    public ShapeParameterControl()
    {
      InitializeComponent();
    }

    public void LoadLockIcons()
    {
      m_lockButton.Icon = SkinManager.GetIconById("Main" + "\\" + "locked.ico", 16);
      m_lockButton.DisabledIcon = SkinManager.GetIconById("Main" + "\\" + "locked_.ico", 16);
      SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
    }

    internal void ShowParameter(string parameterID, IDMProfileShapeParameter parameter)
    {
      m_originalValue = parameter.Value;
      m_parameterID = parameterID;
      string text = string.Empty;
      // The tests are not exclusive, so a later match would win. A name starting with none of b, h
      // or t gets an empty description; for example, "r" gives " (r)", while "b1" gives the width
      // text followed by " (b1)".
      if (parameter.Name.StartsWith("b"))
      {
        text = FrameworkStrings.WIDTH;
      }
      if (parameter.Name.StartsWith("h"))
      {
        text = FrameworkStrings.HEIGHT;
      }
      if (parameter.Name.StartsWith("t"))
      {
        text = FrameworkStrings.MATERIAL_PARAMETER_REFL_DEPTH;
      }
      m_labelName.Text = text + " (" + parameter.Name + ")";
      // True when any of the three range values is missing. StepSize is only tested here and is
      // never applied to the editor.
      bool flag = !parameter.From.HasValue || !parameter.To.HasValue || !parameter.StepSize.HasValue;
      m_lockButton.Visible = flag;
      m_numericValue.SetValue(parameter.Value, flag);
      if (flag)
      {
        return;
      }
      m_numericValue.Maximum = (decimal)parameter.To.Value;
      m_numericValue.Minimum = (decimal)parameter.From.Value;
    }

    internal double Value
    {
      get
      {
        return m_numericValue.GetValue();
      }
      set
      {
        // Writes from outside are dropped while the editor is read-only.
        if (m_numericValue.ReadOnly)
        {
          return;
        }
        m_numericValue.SetValue(value);
      }
    }

    public event ShapeParameterChangedHandler ValueChanged;

    private void m_numericValue_ValueChanged(object sender, EventArgs e)
    {
      if (ValueChanged == null)
      {
        return;
      }
      ValueChanged(m_parameterID, m_numericValue.GetValue());
    }

    private void m_lockButton_CheckedChanged(object sender, EventArgs e)
    {
      if (m_lockButton.Checked)
      {
        m_numericValue.Maximum = new decimal(10000);
        m_numericValue.Minimum = new decimal(0);
        m_numericValue.ReadOnly = false;
        return;
      }
      // The second argument is true here, as in ShowParameter for a parameter with an incomplete
      // range.
      m_numericValue.SetValue(m_originalValue, !m_lockButton.Checked);
      if (ValueChanged == null)
      {
        return;
      }
      ValueChanged(m_parameterID, m_numericValue.GetValue());
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      m_labelName = new AdvancedLabel();
      m_numericValue = new NumericUpDownEx();
      m_lockButton = new AdvancedButton();
      SuspendLayout();
      //
      // m_labelName
      //
      m_labelName.BackColor = Color.Transparent;
      m_labelName.Location = new Point(0, 5);
      m_labelName.Name = "m_labelName";
      m_labelName.Size = new Size(100, 16);
      m_labelName.TabIndex = 63;
      m_labelName.TextAlign = ContentAlignment.MiddleRight;
      //
      // m_numericValue
      //
      m_numericValue.BackColor = Color.White;
      m_numericValue.BorderStyle = BorderStyle.Fixed3D;
      m_numericValue.DecimalPlaces = 2;
      m_numericValue.Empty = false;
      m_numericValue.Increment = 10M;
      m_numericValue.IncrementImperial = 1M;
      m_numericValue.IsIncrementOnMouseWheel = true;
      m_numericValue.ListIncrement = new decimal[] { 0.1M, 0.5M, 1M, 5M, 10M, 50M, 100M };
      m_numericValue.ListIncrementForImperialSystem = new string[] { "1/16\"", "1/4\"", "3/8\"", "1/2\"", "1\"", "5\"", "25\"", "50\"" };
      m_numericValue.Location = new Point(110, 4);
      m_numericValue.Maximum = 10000M;
      m_numericValue.MeasurementSystem = MeasurementSystem.Metric;
      m_numericValue.Minimum = 0M;
      m_numericValue.MinimumSize = new Size(0, 20);
      m_numericValue.Name = "m_numericValue";
      m_numericValue.QuickMode = false;
      m_numericValue.ReadOnly = false;
      m_numericValue.Size = new Size(156, 20);
      m_numericValue.SizeButtons = new Size(24, 20);
      m_numericValue.TabIndex = 62;
      m_numericValue.TextAlign = HorizontalAlignment.Left;
      m_numericValue.UnitID = UnitID.Millimeter;
      m_numericValue.UseUnitsFromSettings = false;
      m_numericValue.Value = 0M;
      m_numericValue.ValueHidden = false;
      m_numericValue.VisibleButtons = true;
      m_numericValue.VisibleIncrementButton = true;
      m_numericValue.VisibleUnit = true;
      m_numericValue.ValueChanged += new EventHandler(m_numericValue_ValueChanged);
      //
      // m_lockButton
      //
      m_lockButton.ActiveTextColor = false;
      m_lockButton.AdvancedMode = true;
      m_lockButton.AutoCheck = true;
      m_lockButton.AutoScaleIcon = false;
      m_lockButton.BackColorGradient = Color.White;
      m_lockButton.BackgroundImageLayout = ImageLayout.Stretch;
      m_lockButton.BorderStyleLeft = BorderStyles.None;
      m_lockButton.BorderStyleRight = BorderStyles.None;
      m_lockButton.BottomColorGradient = Color.Empty;
      m_lockButton.Checked = false;
      m_lockButton.DarkShadeColor = Color.FromArgb(168, 155, 140);
      m_lockButton.Description = "";
      m_lockButton.DisabledIcon = null;
      m_lockButton.ForeColorGradient = Color.FromArgb(235, 235, 235);
      m_lockButton.Icon = null;
      m_lockButton.IconMouseDown = null;
      m_lockButton.IconMouseOver = null;
      m_lockButton.Id = null;
      m_lockButton.IgnoreSkin = false;
      m_lockButton.Location = new Point(271, 3);
      m_lockButton.Name = "m_lockButton";
      m_lockButton.OneLine = false;
      m_lockButton.Orientation = Orientation.Horizontal;
      m_lockButton.ShowDialogIndicator = false;
      m_lockButton.ShowMenuIndicator = false;
      m_lockButton.ShowSettingsIndicator = false;
      m_lockButton.Size = new Size(24, 24);
      m_lockButton.Style = ButtonStyles.Toggle;
      m_lockButton.TabIndex = 64;
      m_lockButton.TextAntiAlias = false;
      m_lockButton.TextOffset = 0;
      m_lockButton.UseOverline = false;
      m_lockButton.UseRightLine = false;
      m_lockButton.UseVisualStyleBackColor = true;
      m_lockButton.CheckedChanged += new EventHandler(m_lockButton_CheckedChanged);
      //
      // ShapeParameterControl
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(m_lockButton);
      Controls.Add(m_labelName);
      Controls.Add(m_numericValue);
      Name = "ShapeParameterControl";
      Size = new Size(310, 30);
      ResumeLayout(false);
    }

    #endregion
  }
}
