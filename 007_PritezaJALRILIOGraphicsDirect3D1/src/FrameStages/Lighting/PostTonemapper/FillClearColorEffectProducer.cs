/*
 * Adds a FillClearColorEffect to the frame's master render items for a viewport when the
 * tonemapper can be produced there and the common data lists no environments. It records this in
 * commonData.IsFillClearColorEffectEnabled for other code that reads the shared data.
 */
using GalmeRel;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper;
using Priteza.JALRILIO.Portals;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.PostTonemapper
{
    public class FillClearColorEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        // Lighting light light produces only one group of effects with only one effect inside for every
        // viewport
        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData
        )
        {
            if (TonemapperProducer.CanBeProduced(commonData, viewportIndex) 
                && commonData.Environments.Count == 0
                )
            {
                frame.MasterRenderItems.Add(new FillClearColorEffect(resources, commonData,
                    frame.ProfilingSession, frame.CancellationToken, viewportIndex));
                // When the condition fails, the flag is left unchanged rather than set to false.
                commonData.IsFillClearColorEffectEnabled = true;
            }
        }
    }
}
