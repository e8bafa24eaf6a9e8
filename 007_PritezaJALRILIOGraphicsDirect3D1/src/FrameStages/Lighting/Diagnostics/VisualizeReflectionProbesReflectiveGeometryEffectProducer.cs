using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Portals;
using System;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Diagnostics
{
    public class VisualizeReflectionProbesReflectiveGeometryEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData
        )
        {
            // REQUIREMENTS FOR RENDERING DEBUGGING GEOMETRY
            //x Any lighting flag?
            //x Did HDR render chain external resources allocated?
            //x Have current camera produced any cube map? I.e. 'commonData.LastCubeReflectionMaps.Length != 0'
            //  Engine parameter "ShwRpGeo" is set to 'true'?
            //  engine parameter "VrpMshK" exist and contains valid mesh asset key?

            if(true
              && RenderViewFlagsExtensions.HasAdvancedRenderingFlag((RenderViewFlags)frame.RenderView.Info.Flags)
              && commonData.HdrRenderChainExternalResources != null

              && commonData.CubeReflectionMapsExternalResources != null
              && commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length != 0
              && frame.IsolatedScene.Value.Properties.TryGetParameter("ShwRpGeo", out bool shouldShowGeometry)
              && shouldShowGeometry
              && frame.IsolatedScene.Value.Properties.TryGetParameterResourceKey("VrpMshK", out string meshResourceKey)
              // Do not show debug geometry if there are no resources to render
              && resources.AssetManager.Find(meshResourceKey) is MeshResource meshResource
              )
            {
                var mapsList = new List<Tuple<CubeReflectionMap, int>>();
                for(int i = 0; i < commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length; i++)
                {
                    // The index is captured before sorting so that each map keeps its original
                    // index into the cube map resources.
                    mapsList.Add(new Tuple<CubeReflectionMap, int>(commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps[i], i));
                }

                mapsList.Sort(
                    (a, b)=>
                    {
                        // The squared-distance difference is truncated to int, so probes less than
                        // one squared unit apart compare as equal. Very large distances can
                        // overflow the int.
                        return (int)(Float3.DistanceSquared(commonData.CameraPosition, a.Item1.Position) - Float3.DistanceSquared(commonData.CameraPosition, b.Item1.Position));
                    });

                frame.MasterRenderItems.Add(
                    new VisualizeReflectionProbesReflectiveGeometryEffect(
                        resources, commonData,
                        frame.ProfilingSession, frame.CancellationToken,
                        commonData.RenderRect[viewportIndex], viewportIndex,
                        mapsList,
                        meshResource
                        )
                    );
            }
        }
    }
}
