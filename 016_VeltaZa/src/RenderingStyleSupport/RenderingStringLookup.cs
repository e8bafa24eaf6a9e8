/*
 * Builds the default rendering styles and resolves UI strings from resource key parts, falling
 * back across style names.
 */
using Priteza.Framework;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.EvdaNor.RenderingStyles;

namespace RenderingStyleSupport
{
  /// <summary>
  /// Фабрика стилей рендеринга.
  /// </summary>
  internal static class RenderingStringLookup
  {
    /// <summary>
    /// Создание стилей рендеринга по умолчанию.
    /// </summary>
    internal static RenderingStyleEvdaNorBase[] CreateRenderingStyles( Priteza.JALRILIO.Scene.Scene scene )
    {
      return new RenderingStyleEvdaNorBase[] { new HandDrawingStyle( scene ), new ImageFiltersStyle( scene ) };
    }


    /// <summary>
    /// Получение строки ресурсов, с учётом хардкода.
    /// </summary>
    internal static string LookUpUiText( params string[] nameParts )
    {
      string text= FrameworkStrings.GetStringByFieldNameParts( nameParts );
      if( string.IsNullOrEmpty( text ) )
      {
        // When the lookup misses, the second part (the style name) is replaced in the given array,
        // first by HANDDRAWING and then by IMAGEFILTERS. At least two parts are needed, and if all
        // three tries miss, the empty or null result is returned.
        nameParts[ 1 ]= "HANDDRAWING";
        text= FrameworkStrings.GetStringByFieldNameParts( nameParts );
      }
      if( string.IsNullOrEmpty( text ) )
      {
        nameParts[ 1 ]= "IMAGEFILTERS";
        text= FrameworkStrings.GetStringByFieldNameParts( nameParts );
      }
      return text;
    }
  }
}
