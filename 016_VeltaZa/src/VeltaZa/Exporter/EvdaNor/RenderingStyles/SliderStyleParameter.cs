/*
 * Turns a slider into a rendering-style parameter whose items are the values from Min to Max by
 * Step, each tagged with a rounded float. Changes made on the slider start a 500 ms timer whose
 * tick raises ParameterValueChanged once and then stops it. Setting Value, by contrast, raises the
 * event at once. Maintain and Retrieve snapshot and restore the selected value, and the owning
 * mode writes it to its entity when notified.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenderingStyleSupport;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using VeltaZa.Exporter.RnderingStyles;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
	public class SliderStyleParameter: SliderControl, IStyleParameter
	{
    private readonly RenderingStyleModeBase styleMode;
    private readonly string parameterName;
    private readonly float defaultValue;
    private float storedValue;
    private readonly Timer notifyTimer;
    
    public event EventHandler ParameterValueChanged;

    public float Min { get; set; }
    public float Max { get; set; }
    public float Step { get; set; }

    public object Value
    {
      get
      {
        return base.SelectedTag;
      }
      set
      {
        base.SelectedTag= value;
        RaiseParameterValueChanged();
      }
    }


    internal SliderStyleParameter( RenderingStyleModeBase style, string script, float min, float max, float step, float c )
    {
      parameterName= script;
      Min= min;
      Max= max;
      Step= step;
      
      InitializeComponent();

      this.Dock= DockStyle.Bottom;
      this.Anchor= AnchorStyles.Right | AnchorStyles.Left;
      
      this.Padding= new Padding( 5 );

		  notifyTimer= new Timer {Interval=500};
      // The timer stops itself after one tick, so a run of slider changes inside the interval
      // yields one notification.
      notifyTimer.Tick+=(sender, args )=>
      {
        RaiseParameterValueChanged();
        notifyTimer.Stop();
      };

      styleMode= style;
      List<object> addedTags= new List<object>();
		  for( float f= Min; f < Max; f+= Step )
      {
        float val= RoundToStep( f, step );
        base.AddItem( val.ToString( System.Globalization.CultureInfo.InvariantCulture ), val );
        addedTags.Add( val );
      }
      // Float steps drift, so the loop may stop short of Max or reach a rounded value equal to it.
      // Max is added only when absent, and the check works because boxed floats compare by value.
      if( !addedTags.Contains( Max ) )
        base.AddItem( Max.ToString( System.Globalization.CultureInfo.InvariantCulture ), Max );

      defaultValue= RoundToStep( c, step );

      storedValue= defaultValue;
      base.SelectedTag= defaultValue;
    }


    private static float RoundToStep( float value, float step )
    {
      int digits= 0;
      // Counts the decimals of step by scaling it by ten until it is near a whole number, up to
      // seven: 0.2 gives one digit, and 0.05 gives two, since neither 0.05 nor 0.5 is whole but 5
      // is.
      for( float s= step; digits < 7 && Math.Abs( s - (float)Math.Round( s ) ) > 1e-3f * s; s*= 10 )
        digits+= 1;
      return GalmeRel.MathF.Round( value, digits );
    }


    public string Script
    {
      get
      {
        return ToString();
      }
    }
    
    public void Maintain()
    {
      // Relies on the selected tag being a boxed float, as is every item added in the constructor.
      storedValue= (float)base.SelectedTag;
    }
    
    public void Retrieve()
    {
      Value= storedValue;
    }
    
    public void UpdateFromString( string script )
    {
      if( String.IsNullOrEmpty( script ) )
        throw new ArgumentException( "script" );
      float a;
      if( !Single.TryParse( script, out a ) )
        throw new ArgumentException( "script" );
      Value= a;
    }

    public void SetDefault()
    {
      Value= defaultValue;
    }

    protected override void OnValueChanged( EventArgs e )
    {
      notifyTimer.Start();
    }
    
    private void RaiseParameterValueChanged()
    {
      if( ParameterValueChanged!=null )
        ParameterValueChanged( this, EventArgs.Empty );
    }

    public override string ToString()
    {
      return Value.ToString();
    }
    
    private void InitializeComponent()
    {
      this.SuspendLayout();
      //
      // m_sliderControl
      //
      this.AutoScaleDimensions= new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode= System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor= System.Drawing.Color.Transparent;
      this.Name= "SliderStyleParameter";
      this.Size= new System.Drawing.Size( 150, 88 );
      this.ResumeLayout( false );
      this.PerformLayout();
    }
    
    public void UpdateUI()
    {
      this.Text= RenderingStringLookup.LookUpUiText( "RENDERING_STYLE", styleMode.Style.Name, parameterName );
    }
	}
}
