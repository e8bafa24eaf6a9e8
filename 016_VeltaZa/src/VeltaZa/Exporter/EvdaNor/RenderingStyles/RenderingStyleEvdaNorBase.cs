using System;
using Priteza.JALRILIO.Scene;
using VeltaZa.Exporter.RnderingStyles;

namespace VeltaZa.Exporter.EvdaNor.RenderingStyles
{
	/// <summary>
  /// Базовый класс для стилей рендеринга EvdaNor.
  /// </summary>
  public abstract class RenderingStyleEvdaNorBase: RenderingStyleBase
	{
    /// <summary>
    /// Сцена EvdaNor.
    /// </summary>
    protected readonly Priteza.JALRILIO.Scene.Scene scene;
    
    /// <summary>
    /// Флаг, показывающий, что связанная с данным стилем post-process сущность добавлена в сцену.
    /// </summary>
    private bool isApplied;
    
    /// <summary>
    /// Сущность сцены, представляющяя стиль рендеринга.
    /// </summary>
    protected readonly SceneEntity styleEntity= new SceneEntity();

    /// <summary>
    /// Every derived style shares these post-process type tags; they are set before the derived
    /// constructor adds its own name.
    /// </summary>
    protected RenderingStyleEvdaNorBase( Priteza.JALRILIO.Scene.Scene scene, string name ): base( name )
    {
      this.scene= scene;
      
      styleEntity.Parameters.SetParameter( "SE_TYPE", "SE_POSTPROCESS" );
      styleEntity.Parameters.SetParameter( "PP_TYPE", "PP_RENDERINGSTYLE" );
      styleEntity.IsEnabled= true;
    }


    /// <summary>
    /// The mode name is written before the entity enters the scene, so the engine never sees it
    /// without a mode.
    /// </summary>
    public override void Apply()
    {
      if( !isApplied )
      {
        // If the entity is already in the scene the flag is still set, so a later UnApply removes
        // it.
        if( !scene.Entities.Contains( styleEntity ) )
        {
          Mode.Apply();
          scene.Entities.Add( styleEntity );
        }
        isApplied= true;
      }
    }
    
    /// <summary>
    /// Without a prior Apply this does nothing, so repeated calls are harmless.
    /// </summary>
    public override void UnApply()
    {
      if( isApplied )
      {
        scene.Entities.Remove( styleEntity );
        isApplied= false;
      }
    }
	}
}
