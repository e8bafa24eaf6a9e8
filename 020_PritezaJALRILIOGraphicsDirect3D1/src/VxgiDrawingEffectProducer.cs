using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using SharpDX.D3DCompiler;
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
  /// <summary>
  /// Inserts VXGI drawing into the lighting stage at one lighting level. The plugin keeps one
  /// instance per level it hooks.
  /// </summary>
  internal class VxgiDrawingEffectProducer
    : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
  {
    unsafe VxgiSystem *m_pVxgiSystem;
    VxgiResources m_refVxgiResources;
    LightingLevel m_level;
    int m_sceneID;

    /// <summary>
    /// Intentionally empty: this producer does not change the camera information.
    /// </summary>
    public virtual void UpdateCameraInfoProvider( Priteza.JALRILIO.Scene.Scene scene, RenderView renderView, ulong frameIndex, CameraInfoProvider cameraInfoProvider )
    {
    }

    /// <summary>
    /// The system pointer and resources are shared and owned by the plugin, which disposes the
    /// resources and deletes the system on unload; this producer frees neither.
    /// </summary>
    internal unsafe VxgiDrawingEffectProducer( VxgiSystem *pVxgiSystem, VxgiResources refVxgiResources, LightingLevel level )
    {
      m_pVxgiSystem = pVxgiSystem;
      m_refVxgiResources = refVxgiResources;
      this.m_level = level;

      // Both checks run after the fields are assigned, so a null argument throws before the
      // producer can be used.
      if( pVxgiSystem == null )
      {
        throw new NullReferenceException( "pVxgiSystem" );
      }
      if( refVxgiResources == null )
      {
        throw new NullReferenceException( "refVxgiResources" );
      }
    }
  }
}
