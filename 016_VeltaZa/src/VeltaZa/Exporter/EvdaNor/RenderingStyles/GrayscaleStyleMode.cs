/*
 * Defines the Grayscale mode of the image-filters style, which has no parameters. Applying it only
 * writes its name under RSMODE_NAME on its style's entity, and its UI name comes from the key
 * parts RENDERING_STYLE, style name, MODE and Grayscale.
 */
using RenderingStyleSupport;
using Priteza.Framework;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.RnderingStyles;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
	public class GrayscaleStyleMode : RenderingStyleModeBase
	{
    private const string ModeName = "Grayscale";
    private readonly SceneEntity entity;
    public GrayscaleStyleMode( ImageFiltersStyle renderingStyle, SceneEntity sceneEntity ): base( renderingStyle )
    {
      entity= sceneEntity;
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
