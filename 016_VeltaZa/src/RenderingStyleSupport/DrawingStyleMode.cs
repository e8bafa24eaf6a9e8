/*
 * Defines the Drawing mode of the hand-drawing style, which exposes six slider parameters and
 * mirrors each into the scene entity it is given. The constructor wires every slider the same way:
 * create it, subscribe an update that writes its float value under a fixed key, register it in
 * Parameters, then run the update once. That way the entity carries each default before any user
 * change, and Apply only has to record the mode name. HandDrawingStyle hands the same entity to
 * SketchStyleMode, which writes four of the same keys, so the last slider changed in either mode
 * sets them.
 */
using Priteza.Framework;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Exporter.EvdaNor.RenderingStyles;

namespace RenderingStyleSupport
{
  internal class DrawingStyleMode: RenderingStyleModeBase
  {
    private const string ModeName= "Drawing";
    private readonly SceneEntity entity;
    private readonly SliderStyleParameter edgeWidth;
    private readonly SliderStyleParameter edgeIntensity;
    private readonly SliderStyleParameter brightAmount;
    private readonly SliderStyleParameter edgeSharpness;
    private readonly SliderStyleParameter preHandDraw;
    private readonly SliderStyleParameter overallDistortion;
    public DrawingStyleMode( HandDrawingStyle renderingStyle, SceneEntity sceneEntity ): base( renderingStyle )
    {
      entity= sceneEntity;

      // The arguments after the name are minimum, maximum, step and default, so this slider offers
      // 0.2, 0.4 and so on up to 2, and starts at 1.0.
      edgeWidth= new SliderStyleParameter( this, "Edge Width", 0.2f, 2f, 0.2f, 1.0f );
      edgeWidth.ParameterValueChanged+=(sender,args)=>UpdateEdgeWidth();
      Parameters.Add( edgeWidth );
      UpdateEdgeWidth();

      edgeIntensity= new SliderStyleParameter( this, "Edge Intensity", 0.0f, 1f, 0.1f, 0.9f );
      edgeIntensity.ParameterValueChanged+=(sender,args)=>UpdateEdgeIntensity();
      Parameters.Add( edgeIntensity );
      UpdateEdgeIntensity();
      
      brightAmount= new SliderStyleParameter( this, "Bright Amount", 0.0f, 1f, 0.1f, 0.5f );
      brightAmount.ParameterValueChanged+=(sender,args)=>UpdateBrightAmount();
      Parameters.Add( brightAmount );
      UpdateBrightAmount();

      edgeSharpness= new SliderStyleParameter( this, "Edge Sharpness", 0f, 1f, 0.1f, 0.5f );
      edgeSharpness.ParameterValueChanged+=(sender,args)=>UpdateEdgeSharpness();
      Parameters.Add( edgeSharpness );
      UpdateEdgeSharpness();

      preHandDraw= new SliderStyleParameter( this, "Pre Hand Draw", 1.0f, 6.0f, 0.5f, 3.0f );
      preHandDraw.ParameterValueChanged+=(sender,args)=>UpdatePreHandDraw();
      Parameters.Add( preHandDraw );
      UpdatePreHandDraw();

      overallDistortion= new SliderStyleParameter( this, "Overall Distortion", 0.0f, 0.5f, 0.05f, 0.1f );
      overallDistortion.ParameterValueChanged+=(sender,args)=>UpdateOverallDistortion();
      Parameters.Add( overallDistortion );
      UpdateOverallDistortion();
    }
    
    private void UpdateOverallDistortion()
    {
      // The cast unboxes the slider's selected tag, which SliderStyleParameter stores as a float.
      entity.Parameters.SetParameter( "OverallDistortion", (float)overallDistortion.Value );
    }

    private void UpdateEdgeSharpness()
    {
      entity.Parameters.SetParameter( "EdgeSharpness", (float)edgeSharpness.Value );
    }

    private void UpdatePreHandDraw()
    {
      entity.Parameters.SetParameter( "PreHandDraw", (float)preHandDraw.Value );
    }

    private void UpdateBrightAmount()
    {
      entity.Parameters.SetParameter( "BrightAmount", (float)brightAmount.Value );
    }

    private void UpdateEdgeIntensity()
    {
      entity.Parameters.SetParameter( "EdgeIntensity", (float)edgeIntensity.Value );
    }

    private void UpdateEdgeWidth()
    {
      entity.Parameters.SetParameter( "EdgeWidth", (float)edgeWidth.Value );
    }

    public override string UiName
    {
      get
      {
        // Looks up the key parts RENDERING_STYLE, style name, MODE and Drawing, with the fallbacks
        // of RenderingStringLookup.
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
