using Priteza.Framework;
using Priteza.JALRILIO.Scene;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
	/// <summary>
  /// Стиль рендеринга, использующий фильтры с постобработке.
  /// </summary>
  public class ImageFiltersStyle: RenderingStyleEvdaNorBase
	{
    /// <summary>
    /// Внутреннее имя стиля.
    /// Используется, в том числе, для поиска соответствующей строки ресурсов.
    /// </summary>
    private const string StyleName= "ImageFilters";
    
    /// <summary>
    /// The same entity is handed to both modes; switching modes rewrites its mode name rather than
    /// creating a new entity.
    /// </summary>
    public ImageFiltersStyle( Priteza.JALRILIO.Scene.Scene scene ): base( scene, StyleName )
    {
      styleEntity.Parameters.SetParameter( "RS_NAME", "RS_IMAGEFILTERS" );
      
      // Grayscale is added before sepia, so it takes index 0 in Modes.
      Modes.Add( new GrayscaleStyleMode( this, styleEntity ) );
      Modes.Add( new SepiaStyleMode( this, styleEntity ) );
    }
  }
}
