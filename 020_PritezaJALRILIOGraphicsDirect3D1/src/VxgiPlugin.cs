/*
 * Plugs VXGI into a Direct3D 11 render system. Load creates one native VXGI system from the device
 * context and hands its pointer to a shader compiler, an external resources allocator and drawing
 * effect producers. It registers each of these with the render system and inserts the producers
 * into the first lighting frame stage, right after the producers whose passes they follow. Unload
 * detaches all of these from the render system and from every lighting stage, disposes the shared
 * VxgiResources, and deletes the native system last. Unload expects a successful Load before it,
 * because it dereferences the render system reference without a null check.
 */
using System;
using System.Collections.Generic;
using static Module1;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
  public class VxgiPlugin : IPlugin
  {
    /// <summary>
    /// Owned by the plugin: created with VxgiSystem_new in Load and released with VxgiSystem_delete
    /// at the end of Unload.
    /// </summary>
    unsafe VxgiSystem *m_pGISystem;

    Direct3D11RenderSystem m_refD3D11RenderSystem;
    VxgiExternalResourcesAllocator m_refExtResAlocator;
    VxgiShaderCompiler m_refShaderCompiler;

    VxgiDrawingEffectProducer m_refDrEffectProducer;
    /// <summary>
    /// Holds whichever cube map producer, low or high quality, Load created last.
    /// </summary>
    VxgiDrawingEffectProducer m_refDrEffectProducerCubemaps;
    VxgiDrawingEffectProducer m_refDrEffectProducerPlaneMirrorLevel1;
    VxgiDrawingEffectProducer m_refDrEffectProducerPlaneMirrorLevel2;

    VxgiResources m_refVxgiResources;

    public unsafe VxgiPlugin()
    {
      this.m_pGISystem = null;
      m_refD3D11RenderSystem = null;
      m_refExtResAlocator = null;

      m_refDrEffectProducer = null;
      m_refDrEffectProducerCubemaps = null;
      m_refDrEffectProducerPlaneMirrorLevel1 = null;
      m_refDrEffectProducerPlaneMirrorLevel2 = null;

      m_refVxgiResources = null;
    }

    public unsafe virtual void Load( RenderSystem refRenderSystem )
    {
      // Any other render system type is rejected before anything native is created.
      m_refD3D11RenderSystem = ( refRenderSystem as Direct3D11RenderSystem );
      if( m_refD3D11RenderSystem == null )
      {
        throw new ApplicationException( "Render system not supported." );
      }

      LightingFrameStage refLightingFrameStage = null;
      // The producers are inserted into the first LightingFrameStage found in the stage list.
      foreach( var refStage in m_refD3D11RenderSystem.Stages )
      {
        refLightingFrameStage = refStage as LightingFrameStage;
        if( refLightingFrameStage != null )
        {
          break;
        }
      }

      if( refLightingFrameStage == null )
      {
        throw new ApplicationException( "Couldn't find LightingFrameStage in Render System." );
      }

      // The managed device context is unwrapped to its raw native pointer, which VxgiSystem_new
      // takes.
      ID3D11DeviceContext* pD3D11Context = ( ID3D11DeviceContext* )m_refD3D11RenderSystem.GraphicsDeviceManager.ResourceManager.Context.NativePointer.ToPointer();
      m_pGISystem = VxgiSystem_new( pD3D11Context );

      // The compiler gets the lighting stage's resources cast with as, so it receives null if the
      // stage holds another resource type.
      m_refShaderCompiler =
        new VxgiShaderCompiler( refLightingFrameStage.Resources as LightingFrameStageResources, m_pGISystem );
      m_refD3D11RenderSystem.GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.RegisterExternalCompiler( m_refShaderCompiler );

      m_refExtResAlocator = new VxgiExternalResourcesAllocator( m_refD3D11RenderSystem.GraphicsDeviceManager.ResourceManager, m_pGISystem );
      m_refD3D11RenderSystem.ExternalBufferAllocators.Add( m_refExtResAlocator );

      m_refVxgiResources = new VxgiResources( m_refD3D11RenderSystem.GraphicsDeviceManager.ResourceManager );

      // The camera-level producer is always created, but it reaches the stage only if a
      // camera-level GBuffer producer exists.
      m_refDrEffectProducer = new VxgiDrawingEffectProducer( m_pGISystem, m_refVxgiResources, LightingLevel.Camera );

      // Producers.Count is reread on each pass, so the loop also walks over items it inserts. Each
      // inserted VXGI producer sits at i + 1, directly after the producer it follows. Because it
      // is neither a GBuffer nor an environment producer, it matches nothing when the loop reaches
      // it. For example, the list GBuffer(Camera), Environment(GenerateLqCubeMaps) becomes
      // GBuffer, VXGI camera, Environment, VXGI low-quality cube map.
      for( int i = 0; i < refLightingFrameStage.Producers.Count; i++ )
      {
        GBufferDrawingEffectProducer refGbuffDrawingProducer = refLightingFrameStage.Producers[i] as GBufferDrawingEffectProducer;
        if( refGbuffDrawingProducer != null && refGbuffDrawingProducer.Level == LightingLevel.Camera )
        {
          refLightingFrameStage.Producers.Insert( i + 1, m_refDrEffectProducer );
        }
        else
        {
          EnvironmentDrawingEffectProducer refEnvironmentDrawer = refLightingFrameStage.Producers[i] as EnvironmentDrawingEffectProducer;
          if( refEnvironmentDrawer != null && refEnvironmentDrawer.Level == LightingLevel.GenerateLqCubeMaps )
          {
            m_refDrEffectProducerCubemaps = new VxgiDrawingEffectProducer( m_pGISystem, m_refVxgiResources, LightingLevel.GenerateLqCubeMaps );
            refLightingFrameStage.Producers.Insert( i + 1, m_refDrEffectProducerCubemaps );
          }
          else
          {
            refEnvironmentDrawer = refLightingFrameStage.Producers[i] as EnvironmentDrawingEffectProducer;
            if( refEnvironmentDrawer != null && refEnvironmentDrawer.Level == LightingLevel.GenerateHqCubeMaps )
            {
              m_refDrEffectProducerCubemaps = new VxgiDrawingEffectProducer( m_pGISystem, m_refVxgiResources, LightingLevel.GenerateHqCubeMaps );
              refLightingFrameStage.Producers.Insert( i + 1, m_refDrEffectProducerCubemaps );
            }
            else
            {
              refGbuffDrawingProducer = refLightingFrameStage.Producers[i] as GBufferDrawingEffectProducer;
              if( refGbuffDrawingProducer != null && refGbuffDrawingProducer.Level == LightingLevel.PlaneReflectionLevel1 )
              {
                m_refDrEffectProducerPlaneMirrorLevel1 = new VxgiDrawingEffectProducer( m_pGISystem, m_refVxgiResources, LightingLevel.PlaneReflectionLevel1 );
                refLightingFrameStage.Producers.Insert( i + 1, m_refDrEffectProducerPlaneMirrorLevel1 );
              }
              else
              {
                refGbuffDrawingProducer = refLightingFrameStage.Producers[i] as GBufferDrawingEffectProducer;
                if( refGbuffDrawingProducer != null && refGbuffDrawingProducer.Level == LightingLevel.PlaneReflectionLevel2 )
                {
                  m_refDrEffectProducerPlaneMirrorLevel2 = new VxgiDrawingEffectProducer( m_pGISystem, m_refVxgiResources, LightingLevel.PlaneReflectionLevel2 );
                  refLightingFrameStage.Producers.Insert( i + 1, m_refDrEffectProducerPlaneMirrorLevel2 );
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Producers are removed from every lighting stage, not only from the stage Load inserted them
    /// into.
    /// </summary>
    public virtual unsafe void Unload()
    {
      foreach( var refStage in m_refD3D11RenderSystem.Stages )
      {
        LightingFrameStage refLightingFrameStage = refStage as LightingFrameStage;

        if( refLightingFrameStage != null )
        {
          refLightingFrameStage.Producers.Remove( m_refDrEffectProducer );
          refLightingFrameStage.Producers.Remove( m_refDrEffectProducerCubemaps );
          refLightingFrameStage.Producers.Remove( m_refDrEffectProducerPlaneMirrorLevel1 );
          refLightingFrameStage.Producers.Remove( m_refDrEffectProducerPlaneMirrorLevel2 );
        }
      }

      m_refDrEffectProducer = null;
      m_refDrEffectProducerCubemaps = null;
      m_refDrEffectProducerPlaneMirrorLevel1 = null;
      m_refDrEffectProducerPlaneMirrorLevel2 = null;

      // VxgiResources is disposed only if Load got far enough to create it.
      if( m_refVxgiResources != null )
      {
        m_refVxgiResources.Dispose();
      }
      m_refVxgiResources = null;
      m_refD3D11RenderSystem.ExternalBufferAllocators.Remove( m_refExtResAlocator );
      m_refExtResAlocator = null;
      m_refD3D11RenderSystem.GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.UnregisterExternalCompiler( m_refShaderCompiler );
      m_refShaderCompiler = null;

      m_refD3D11RenderSystem = null;

      // The native system is deleted only after the producers, allocator and shader compiler that
      // hold its pointer have been detached from the render system.
      VxgiSystem_delete( m_pGISystem );
      m_pGISystem = null;

    }
  }
}
