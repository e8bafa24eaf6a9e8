/*
 * Decides whether a render view gets VxgiExternalResources, builds them from the view's flags and
 * quality, and tells the base allocator when existing ones no longer match. Resources are offered
 * only to views that have both the advanced rendering and GI flags. The relativity check defers to
 * the base class first, then compares each tracer and cube map setting and the quality, so a
 * change to any of them forces reallocation.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Views;
using SharpDX.Direct3D11;
namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
  internal unsafe class VxgiExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
  {
    Direct3D11ResourceManager m_refResourceManager;
    VxgiSystem *m_pVxgiSystem;

    /// <summary>
    /// The resource manager is stored without a check. Only the native system pointer is validated,
    /// and that happens after both fields are set.
    /// </summary>
    internal VxgiExternalResourcesAllocator( Direct3D11ResourceManager resourceManager, VxgiSystem *vxgiSystem )
    {
      m_refResourceManager = resourceManager;
      m_pVxgiSystem = vxgiSystem;

      if( vxgiSystem == null )
      {
        throw new NullReferenceException( "vxgiSystem" );
      }
    }

    protected override bool AreResourcesAvailable( IRenderViewInfo info )
    {
      RenderViewFlags flags = ( RenderViewFlags )info.Flags;
      return flags.HasAdvancedRenderingFlag() && flags.HasGIFlag();
    }

    protected override bool AreResourcesAllocatedByMyself( IRenderViewExternalResources resources )
    {
      // This is an exact type comparison, so a subclass of VxgiExternalResources is not treated as
      // allocated here.
      return resources.GetType() == typeof( VxgiExternalResources );
    }

    protected override RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself( IRenderViewInfo info, IRenderViewExternalResources resources )
    {
      RenderViewFlags flags = ( RenderViewFlags )info.Flags;
      bool reqPlaneMirrorLevel1Tracer = flags.HasGIPlaneMirrorLevel1Flag();
      bool reqPlaneMirrorLevel2Tracer = flags.HasGIPlaneMirrorLevel2Flag();
      bool reqHqCubemap = ( flags.HasCubeMapHQFlag() && flags.HasGICubeMapFlag() );
      bool reqLqCubemap = ( flags.HasCubeMapLQFlag() && flags.HasGICubeMapFlag() );

      VxgiExternalResources vxres = resources as VxgiExternalResources;

      // Only a view that the base class considers unchanged gets the VXGI-specific comparison; any
      // other base state is returned as is. For example, resources built without a level-2 plane
      // mirror tracer, on a view that now has that flag, turn NoChangesRequired into
      // ReallocationRequired.
      RenderViewResourceRelativityState state = base.GetRelativityStateForResoucesAllocatedByMyself( info, resources );
      if( state == RenderViewResourceRelativityState.NoChangesRequired )
      {
        if( vxres.GetPml1TracersCreated() != reqPlaneMirrorLevel1Tracer ||
            vxres.GetPml2TracersCreated() != reqPlaneMirrorLevel2Tracer ||
            vxres.GetHqCubeMapResourcesCreated() != reqHqCubemap ||
            vxres.GetLqCubeMapResourcesCreated() != reqLqCubemap ||
            vxres.Quality != info.Quality )
        {
          state = RenderViewResourceRelativityState.ReallocationRequired;
        }
      }
      return state;
    }

    public override bool TryAllocate( IRenderViewInfo info, out IRenderViewExternalResources externalResources )
    {
      try
      {
        if( AreResourcesAvailable( info ) )
        {
          RenderViewFlags flags = ( RenderViewFlags )info.Flags;

          bool bHQ = ( flags.HasCubeMapHQFlag() && flags.HasCubeMapNormalBufferFlag() );
          bool bLQ = ( flags.HasCubeMapLQFlag() && flags.HasCubeMapNormalBufferFlag() );

          bool gipl1 = flags.HasGIPlaneMirrorLevel1Flag();
          bool gipl2 = flags.HasGIPlaneMirrorLevel2Flag();
          // The serial viewport pass mode is passed on as the wait-for-renders argument.
          bool bWaitForRenders = ( info.ViewportsPassMode == ViewportsPassMode.Serial );

          externalResources =
            new VxgiExternalResources( m_refResourceManager, m_pVxgiSystem,
                                       info.Viewports, bHQ, bLQ,
                                       gipl1, gipl2, info.Quality, bWaitForRenders );

          return true;
        }
      }
      catch( Exception exc )
      {
        System.Diagnostics.Debug.WriteLine( "VxgiExternalResources creation failed. Error: " + exc.Message );
      }

      externalResources = null;
      return false;
    }
  }
}
