/*
 * Edits one colour-valued parameter of a rendering-style mode as a small control: a read-only name
 * box above a colour indicator with a button beside it. Every path that changes the colour,
 * whether the Value or ValueColor setters, UpdateFromString or the indicator's own ColorChanged
 * event, ends in ParameterValueChanged. The owning mode uses that event to push the colour to its
 * scene entity. Maintain snapshots the current colour and Retrieve restores it through Value, so
 * the restore is announced too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using VeltaZa.Exporter.RnderingStyles;

namespace RenderingStyleSupport
{
	internal class ColorStyleParameter: UserControl, IStyleParameter
	{
    private readonly RenderingStyleModeBase styleMode;
    private readonly string parameterName;
    private readonly Color defaultColor;
    private AdvancedButton buttonChangeColor;
    private ColorIndicator colorIndicator;
    /// <summary>
    /// Snapshot taken by Maintain and restored by Retrieve; it starts as the default colour.
    /// </summary>
    private Color storedColor;
    private Panel panelColorPicker;
    private TextBox textBoxName;
    internal ColorStyleParameter( RenderingStyleModeBase style, string script, Color c )
    {
      InitializeComponent();
      
      styleMode= style;
      parameterName= script;
      defaultColor= c;
      storedColor= defaultColor;
      colorIndicator.Color= storedColor;
      // Attached after the initial colour is set, so that assignment does not come back through
      // this handler.
      colorIndicator.ColorChanged+=OnColorIndicatorColorChanged;
    }
    
    
    public event EventHandler ParameterValueChanged;
    public object Value
    {
      get
      {
        return colorIndicator.Color;
      }
      set
      {
        if( !( value is Color ) )
          throw new ArgumentException( "Value shuld be of System.Drawing.Color type", "value" );
        colorIndicator.Color= (Color)value;
        RaiseParameterValueChanged();
      }
    }
    
    public Color ValueColor
    {
      get
      {
        return colorIndicator.Color;
      }
      set
      {
        colorIndicator.Color= value;
        RaiseParameterValueChanged();
      }
    }
    
    public void Maintain()
    {
      storedColor= colorIndicator.Color;
    }
    
    public void Retrieve()
    {
      Value= storedColor;
    }
    
    public void UpdateFromString( string script )
    {
      if( String.IsNullOrEmpty( script ) )
        throw new ArgumentException( "script" );
      int a;
      if( !Int32.TryParse( script, out a ) )
        throw new ArgumentException( "script" );
      // Takes a signed packed ARGB integer, the same form ToString writes: "-16744448" is
      // 0xFF008000, which is A=255, R=0, G=128, B=0.
      Color c= Color.FromArgb( a );
      colorIndicator.Color= c;
      RaiseParameterValueChanged();
    }
    
    public void SetDefault()
    {
      Value= defaultColor;
    }

    
    private void InitializeComponent()
    {
      colorIndicator= new ColorIndicator();
      panelColorPicker= new Panel();
      buttonChangeColor= new AdvancedButton();
      textBoxName= new TextBox();
      panelColorPicker.SuspendLayout();
      this.SuspendLayout();
      //
      // m_colorIndicator
      //
      colorIndicator.Color= Color.Green;
      colorIndicator.Cursor= Cursors.Hand;
      colorIndicator.Dock= DockStyle.Left;
      colorIndicator.Location= new Point( 0, 0 );
      colorIndicator.Margin= new Padding( 0 );
      colorIndicator.Name= "m_colorIndicator";
      colorIndicator.Size= new Size( 93, 20 );
      colorIndicator.TabIndex= 4;
      //
      // m_panelColorPicker
      //
      panelColorPicker.Controls.Add( buttonChangeColor );
      panelColorPicker.Controls.Add( colorIndicator );
      panelColorPicker.Location= new Point( 3, 36 );
      panelColorPicker.Margin= new Padding( 3, 3, 3, 10 );
      panelColorPicker.Name= "m_panelColorPicker";
      panelColorPicker.Size= new Size( 144, 20 );
      panelColorPicker.TabIndex= 0;
      //
      // m_buttonChangeColor
      //
      buttonChangeColor.AdvancedMode= false;
      buttonChangeColor.AutoCheck= false;
      buttonChangeColor.BackColor= Color.FromArgb( 233, 229, 224 );
      buttonChangeColor.BackColorGradient= Color.White;
      buttonChangeColor.BorderStyleLeft= BorderStyles.None;
      buttonChangeColor.BorderStyleRight= BorderStyles.None;
      buttonChangeColor.BottomColorGradient= Color.Empty;
      buttonChangeColor.Checked= false;
      buttonChangeColor.DarkShadeColor= Color.FromArgb( 168, 155, 140 );
      buttonChangeColor.Description= "";
      buttonChangeColor.DisabledIcon= null;
      buttonChangeColor.Dock= DockStyle.Right;
      buttonChangeColor.ForeColorGradient= Color.FromArgb( 233, 229, 224 );
      buttonChangeColor.Icon= null;
      buttonChangeColor.IconMouseDown= null;
      buttonChangeColor.IconMouseOver= null;
      buttonChangeColor.ImageAlign= ContentAlignment.MiddleRight;
      buttonChangeColor.Location= new Point( 72, 0 );
      buttonChangeColor.Name= "m_buttonChangeColor";
      buttonChangeColor.Orientation= Orientation.Horizontal;
      buttonChangeColor.ShowDialogIndicator= false;
      buttonChangeColor.ShowSettingsIndicator= false;
      buttonChangeColor.Size= new Size( 72, 20 );
      buttonChangeColor.Style= ButtonStyles.Gradient;
      buttonChangeColor.TabIndex= 5;
      buttonChangeColor.Text= "...";
      buttonChangeColor.TextOffset= 0;
      buttonChangeColor.UseVisualStyleBackColor= false;
      buttonChangeColor.Click+=OnButtonChangeColorClick;
      //
      // m_textBoxName
      //
      textBoxName.Location= new Point( 3, 10 );
      textBoxName.Margin= new Padding( 3, 10, 3, 3 );
      textBoxName.Name= "m_textBoxName";
      textBoxName.ReadOnly= true;
      textBoxName.Size= new Size( 144, 22 );
      textBoxName.TabIndex= 1;
      //
      // ColorStyleParameter
      //
      this.AutoScaleDimensions= new SizeF( 6F, 13F );
      this.AutoScaleMode= AutoScaleMode.Font;
      this.BackColor= Color.Transparent;
      this.Controls.Add( textBoxName );
      this.Controls.Add( panelColorPicker );
      this.Name= "ColorStyleParameter";
      this.Size= new Size( 150, 88 );
      panelColorPicker.ResumeLayout( false );
      this.ResumeLayout( false );
      this.PerformLayout();
    }
    
    private void OnColorIndicatorColorChanged( object sender, EventArgs e )
    {
      RaiseParameterValueChanged();
    }
    
    private void RaiseParameterValueChanged()
    {
      if( ParameterValueChanged!=null )
        ParameterValueChanged( this, EventArgs.Empty );
    }
    
    private void OnButtonChangeColorClick( object sender, EventArgs e )
    {
      colorIndicator.PerformClick();
    }
    
    
    public override string ToString()
    {
      return ( (Color)Value ).ToArgb().ToString();
    }
    
    public void UpdateUI()
    {
      textBoxName.Text= RenderingStringLookup.LookUpUiText( "RENDERING_STYLE", styleMode.Style.Name, parameterName );
    }
	}
}
