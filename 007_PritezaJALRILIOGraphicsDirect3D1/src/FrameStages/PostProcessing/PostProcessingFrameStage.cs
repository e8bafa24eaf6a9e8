/*
 * Post-processing frame stage. Its producer list puts the rendering style producer before the
 * antialiasing producer. Before drawing, SetupCommonDataInternal fills the shared data those
 * effects read: per-viewport view-projection matrices and render rectangles. It then scans scene
 * entities for TAA and FXAA markers and hands them to the antialiasing producer.
 */
using System.Collections.Generic;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle;
using Priteza.JALRILIO.Scene;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing
{
    public class PostProcessingFrameStage : Direct3D11FrameStage<PostProcessingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        public override List<IDrawingEffectProducer<PostProcessingFrameStageResources, Direct3D11FrameStagesCommonData>> Producers { get; }

        public PostProcessingFrameStage(PostProcessingFrameStageResources stageResources) : base(stageResources)
        {
            Producers = new List<IDrawingEffectProducer<PostProcessingFrameStageResources, Direct3D11FrameStagesCommonData>>
            {
                new RenderingStyleProducer(),
                new AntialiasingDrawingEffectProducer()
            };
        }

        protected override void SetupCommonDataInternal(Scene.Scene scene, BaseCamera camera, ulong frameIndex, Direct3D11FrameStagesCommonData commonData)
        {
            SetupExternalResourcesOnce(commonData, camera.RenderView);

            // Assumes RenderRect and the matrix arrays were sized for at least as many viewports
            // as the render view has now; otherwise the writes below throw.
            for (int i = 0; i < camera.RenderView.Info.Viewports.Length; i++)
            {
                Float4x4 viewMatrix;
                camera.CalculateViewMatrix(i, out viewMatrix);

                Float4x4 projectionMatrix;
                float nearPlane, farPlane;
                camera.CalculateProjectionMatrixNearFarPlanes(i, commonData.SceneBB.SceneBounds, out projectionMatrix, out nearPlane,
                    out farPlane);

                Float4x4 viewProjMatrix;
                Float4x4.Multiply(ref viewMatrix, ref projectionMatrix, out viewProjMatrix);
                commonData.ViewProjMatrixNoJitter[i] = viewProjMatrix;

                // The second projection is fitted to a 100000-radius sphere around the scene
                // center instead of the scene bounds, so its planes cover that larger sphere. The
                // near and far values from both calls are discarded.
                camera.CalculateProjectionMatrixNearFarPlanes(i, new BoundingSphere(commonData.SceneBB.SceneBounds.Center, 100000), out projectionMatrix, out nearPlane,
                    out farPlane);
                Float4x4.Multiply(ref viewMatrix, ref projectionMatrix, out viewProjMatrix);
                commonData.ViewProjMatrixNoJitterUnbound[i] = viewProjMatrix;

                commonData.RenderRect[i] = camera.RenderView.Info.Viewports[i];
            }

            // Works on a copy of scene.Entities taken here, so later changes to the scene's
            // collection do not affect this loop.
            var entities = new List<SceneEntity>(scene.Entities);
            for (int i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                string seType;
                // Entities without SE_TYPE, or with any other value, are skipped. Several SE_TAA
                // entities would each be processed in list order.
                if (entity.Parameters.TryGetParameter("SE_TYPE", out seType))
                {
                    switch (seType)
                    {
                        case "SE_TAA":
                            AntialiasingDrawingEffectProducer.ProcessTaaEntity(commonData, scene, camera, entity);
                            break;
                        case "SE_FXAA":
                            AntialiasingDrawingEffectProducer.ProcessFxaaEntity(commonData, camera, entity);
                            break;
                    }
                }
            }
        }
    }
}
