/*
 * Sets up the hand-drawing style: marks its post-process entity with RS_HANDDRAWING and offers the
 * Drawing and Sketch modes, both of which write into that one entity.
 */
using RenderingStyleSupport;
using Priteza.Framework;
using Priteza.JALRILIO.Scene;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
	public class HandDrawingStyle: RenderingStyleEvdaNorBase
	{
    private const string StyleName= "HandDrawing";

    public HandDrawingStyle( Priteza.JALRILIO.Scene.Scene scene ): base( scene, StyleName )
    {
      styleEntity.Parameters.SetParameter( "RS_NAME", "RS_HANDDRAWING" );
      
      Modes.Add( new DrawingStyleMode( this, styleEntity ) );
      Modes.Add( new SketchStyleMode( this, styleEntity ) );
    }
  }
}
