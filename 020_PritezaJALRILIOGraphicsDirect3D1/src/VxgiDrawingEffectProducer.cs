/*
 * Adds a VXGI drawing effect to a frame's master render items for one lighting level.
 * ProduceEffects first requires VxgiExternalResources on the frame's render view. For cube map and
 * plane reflection levels it also requires that the matching tracers or cube map resources were
 * created. Finally it requires an enabled VXGI scene entity. The native VXGI system pointer and
 * the shared VxgiResources given at construction are passed unchanged to each effect it creates.
 */
using System;
using System.Linq;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11;
using SharpDX.D3DCompiler;
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
  internal class VxgiDrawingEffectProducer
    : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
  {
    /// <summary>
    /// Native VXGI system shared with the other producers; this class only passes the pointer on
    /// and never creates or frees it.
    /// </summary>
    unsafe VxgiSystem *m_pVxgiSystem;
    VxgiResources m_refVxgiResources;
    LightingLevel m_level;
    int m_sceneID;

    public virtual void UpdateCameraInfoProvider( Priteza.JALRILIO.Scene.Scene scene, RenderView renderView, ulong frameIndex, CameraInfoProvider cameraInfoProvider )
    {
    }

    /// <summary>
    /// The fields are assigned before the null checks, so a failed check throws out of the
    /// constructor. The exception message is the parameter name.
    /// </summary>
    internal unsafe VxgiDrawingEffectProducer( VxgiSystem *pVxgiSystem, VxgiResources refVxgiResources, LightingLevel level )
    {
      m_pVxgiSystem = pVxgiSystem;
      m_refVxgiResources = refVxgiResources;
      this.m_level = level;

      if( pVxgiSystem == null )
      {
        throw new NullReferenceException( "pVxgiSystem" );
      }
      if( refVxgiResources == null )
      {
        throw new NullReferenceException( "refVxgiResources" );
      }
    }

    /// <summary>
    /// Adds a VXGI effect for the level when the scene has an enabled VXGI entity and the view has
    /// the VXGI resources the level traces with. Cube map levels are traced once, at viewport 0.
    /// </summary>
    public unsafe void ProduceEffects( Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData )
    {
      // Only the first VxgiExternalResources attached to the view is used. A view without one gets
      // no VXGI effect at any level.
      VxgiExternalResources vxgiExternalResources = frame.RenderView.Resources.ExternalResources.OfType<VxgiExternalResources>().FirstOrDefault();
      if( vxgiExternalResources == null )
      {
        return;
      }

      // Levels not listed here, such as Camera, need no extra resource check and go straight to
      // the entity search.
      switch( m_level )
      {
        case LightingLevel.GenerateHqCubeMaps:
          if( viewportIndex != 0 || !vxgiExternalResources.GetHqCubeMapResourcesCreated() )
            return;
          break;
        case LightingLevel.GenerateLqCubeMaps:
          if( viewportIndex != 0 || !vxgiExternalResources.GetLqCubeMapResourcesCreated() )
            return;
          break;
        case LightingLevel.PlaneReflectionLevel1:
          if( !vxgiExternalResources.GetPml1TracersCreated() )
            return;
          break;
        case LightingLevel.PlaneReflectionLevel2:
          if( !vxgiExternalResources.GetPml2TracersCreated() )
            return;
          break;
      }

      Priteza.JALRILIO.Scene.Scene scene = frame.IsolatedScene.Value;
      SceneEntity vxgiEntity = null;
      // The first enabled entity whose SE_TYPE parameter equals the VXGI entity type is used and
      // the search stops. Entities without that parameter are skipped, and a scene with none
      // produces no effect.
      foreach( SceneEntity entity in scene.Entities )
      {
        if( entity.IsEnabled && entity.Parameters.TryGetParameter( "SE_TYPE", out string seType ) && seType == StandardSceneParameters.SCENE_ENTITY_TYPE_VXGI )
        {
          vxgiEntity = entity;
          break;
        }
      }
      if( vxgiEntity == null )
      {
        return;
      }

      m_sceneID = scene.ID;
      frame.MasterRenderItems.Add( new VxgiDrawingEffect( resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level,
                                                          m_pVxgiSystem, m_refVxgiResources, vxgiExternalResources, scene, vxgiEntity ) );
    }
  }
}
