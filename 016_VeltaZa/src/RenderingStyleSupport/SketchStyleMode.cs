/*
 * Defines the Sketch mode of the hand-drawing style with four sliders: edge width, edge intensity,
 * edge sharpness and overall distortion. Each is mirrored into the shared style entity under its
 * own key whenever its value changes, and once at construction. Apply records only the mode name.
 * The keys and ranges match those of DrawingStyleMode, and both modes receive the same entity from
 * HandDrawingStyle, so a change in either mode overwrites the value the other wrote.
 */
using Priteza.Framework;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.RnderingStyles;
using VeltaZa.Exporter.EvdaNor.RenderingStyles;

namespace RenderingStyleSupport
{
	internal class SketchStyleMode: RenderingStyleModeBase
	{
    private const string ModeName= "Sketch";
    private readonly SceneEntity entity;
    private VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter edgeWidth;
    private VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter edgeIntensity;
    private VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter edgeSharpness;
    private VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter overallDistortion;
    public SketchStyleMode( HandDrawingStyle renderingStyle, SceneEntity sceneEntity ): base( renderingStyle )
    {
      entity= sceneEntity;

      edgeWidth= new VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter( this, "Edge Width", 0.2f, 2f, 0.2f, 1.0f );
      edgeWidth.ParameterValueChanged+=(sender,args)=>UpdateEdgeWidth();
      Parameters.Add( edgeWidth );
      // Runs once now so the entity holds the default 1.0 before the first change event.
      UpdateEdgeWidth();

      edgeIntensity= new VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter( this, "Edge Intensity", 0.0f, 1f, 0.1f, 0.9f );
      edgeIntensity.ParameterValueChanged+=(sender,args)=>UpdateEdgeIntensity();
      Parameters.Add( edgeIntensity );
      UpdateEdgeIntensity();

      edgeSharpness= new VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter( this, "Edge Sharpness", 0f, 1f, 0.1f, 0.5f );
      edgeSharpness.ParameterValueChanged+=(sender,args)=>UpdateEdgeSharpness();
      Parameters.Add( edgeSharpness );
      UpdateEdgeSharpness();

      // The range is 0 to 0.5 in steps of 0.05, so after RoundToStep the values carry two
      // decimals, such as 0.05 and 0.15.
      overallDistortion= new VeltaZa.Exporter.EvdaNor.RenderingStyles.SliderStyleParameter( this, "Overall Distortion", 0.0f, 0.5f, 0.05f, 0.1f );
      overallDistortion.ParameterValueChanged+=(sender,args)=>UpdateOverallDistortion();
      Parameters.Add( overallDistortion );
      UpdateOverallDistortion();
    }
    
    private void UpdateOverallDistortion()
    {
      entity.Parameters.SetParameter( "OverallDistortion", (float)overallDistortion.Value );
    }

    private void UpdateEdgeSharpness()
    {
      entity.Parameters.SetParameter( "EdgeSharpness", (float)edgeSharpness.Value );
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
      // Parameter values are already on the entity from the update handlers, so applying only
      // names the mode.
      entity.Parameters.SetParameter( "RSMODE_NAME", ModeName );
    }
  }
}
