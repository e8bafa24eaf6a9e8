/*
 * Defines the Sepia mode of the image-filters style with two sliders and two colour pickers. Each
 * parameter is created, subscribed so that a change writes it to the style's shared entity,
 * registered in Parameters and pushed once immediately. As a result the entity holds all four
 * defaults from construction. Colours are written as Float3 vectors and sliders as floats, and
 * Apply only names the mode.
 */
using System.Drawing;
using RenderingStyleSupport;
using Priteza.Framework;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using VeltaZa.Exporter.RnderingStyles;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
  /// <summary>
  /// Коричневый фильтр, имитирующий старинные фотографии.
  /// </summary>
  public class SepiaStyleMode: RenderingStyleModeBase
  {
    /// <summary>
    /// Внутреннее имя фильтра.
    /// </summary>
    private const string ModeName= "Sepia";
    
    /// <summary>
    /// Сущность сцены, соответствующая фильтру.
    /// </summary>
    private readonly SceneEntity entity;
    
    /// <summary>
    /// Параметр фильтра.
    /// </summary>
    private SliderStyleParameter desaturation;
    
    /// <summary>
    /// Параметр фильтра.
    /// </summary>
    private SliderStyleParameter toning;
    
    /// <summary>
    /// Параметр фильтра.
    /// </summary>
    private ColorStyleParameter paperTone;
    
    /// <summary>
    /// Параметр фильтра.
    /// </summary>
    private ColorStyleParameter stainTone;

    public SepiaStyleMode( ImageFiltersStyle renderingStyle, SceneEntity sceneEntity ): base( renderingStyle )
    {
      entity= sceneEntity;

      // The desaturation slider is written under the Saturation key, not under its own name.
      desaturation= new SliderStyleParameter( this, "Desaturation", 0.0f, 1f, 0.1f, 0.5f );
      desaturation.ParameterValueChanged+=(sender,args)=>UpdateSaturation();
      Parameters.Add( desaturation );
      UpdateSaturation();
      
      toning= new SliderStyleParameter( this, "Toning", 0f, 1f, 0.1f, 0.5f);
      toning.ParameterValueChanged+=(sender,args)=>UpdateTone();
      Parameters.Add( toning );
      UpdateTone();
      
      // The default paper tone is RGB 255, 230, 127 with full alpha; the stain tone below defaults
      // to 51, 13, 0.
      paperTone= new ColorStyleParameter( this, "Paper Tone", Color.FromArgb( 255, 230, 127 ) );
      paperTone.ParameterValueChanged+=(sender,args)=>UpdatePaperTone();
      Parameters.Add( paperTone );
      UpdatePaperTone();
      
      stainTone= new ColorStyleParameter( this, "Stain Tone", Color.FromArgb( 51, 13, 0 ) );
      stainTone.ParameterValueChanged+=(sender,args)=>UpdateStainTone();
      Parameters.Add( stainTone );
      UpdateStainTone();
    }

    private void UpdateStainTone()
    {
      // ValueColor gives the typed colour, so the object Value need not be unboxed; the colour
      // becomes a three-component vector on the entity.
      Float3 c= stainTone.ValueColor.ToGalmeRelFloat3();
      entity.Parameters.SetParameter( "StainTone", c );
    }

    private void UpdatePaperTone()
    {
      Float3 c= paperTone.ValueColor.ToGalmeRelFloat3();
      entity.Parameters.SetParameter( "PaperTone", c );
    }
    
    private void UpdateTone()
    {
      // Written under the Tone key from the Toning slider, whose range is 0 to 1 in steps of 0.1.
      entity.Parameters.SetParameter( "Tone", (float)toning.Value );
    }

    private void UpdateSaturation()
    {
      entity.Parameters.SetParameter( "Saturation", (float)desaturation.Value );
    }


    public override string UiName
    {
      get
      {
        return RenderingStringLookup.LookUpUiText( new[] { "RENDERING_STYLE", Style.Name, "MODE", Name } );
      }
    }


    public override string Name
    {
      get
      {
        return ModeName;
      }
    }

    public override void Apply()
    {
      entity.Parameters.SetParameter( "RSMODE_NAME", ModeName );
    }
  }
}
