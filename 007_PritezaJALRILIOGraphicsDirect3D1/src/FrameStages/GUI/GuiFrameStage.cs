/*
 * Assembles the GUI frame stage from a fixed list of drawing effect producers and hands the
 * camera's render view to the stage as its external resource during common data setup.
 */
using System.Collections.Generic;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    /// <summary>
    /// Last stage of a frame: spatial GUI effects and their anti-aliasing session, controls,
    /// diagnostics and the final copy of the image into the frame buffer.
    /// </summary>
    public class GuiFrameStage : Direct3D11FrameStage<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        public override List<IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>> Producers { get; }

        public GuiFrameStage(GuiFrameStageResources stageResources) : base(stageResources)
        {
            // The anti-aliasing pool producers bracket the spatial effects producer, and the final
            // drawing producer comes last in the list.
            Producers = new List<IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>>
            {
                new BeginGuiAaPoolProducer(),
                new SpatialEffectsProducer(),
                new EndGuiAaPoolProducer(),
                new SceneControlsProducer(),
                new DiagnosticsBufferControlsProducer(),
                new ConsoleEffectProducer(),
                new FrameProfilingProducer(),
                new ShowDebugInfoEffectProducer(),
                new FinalDrawingEffectProducer()
            };
        }

        protected override void SetupCommonDataInternal(Scene.Scene scene, BaseCamera camera, ulong frameIndex, Direct3D11FrameStagesCommonData commonData)
        {
            // Passes the render view of the current camera; the scene and frame index are not used
            // here.
            SetupExternalResourcesOnce(commonData, camera.RenderView);
        }
    }
}
