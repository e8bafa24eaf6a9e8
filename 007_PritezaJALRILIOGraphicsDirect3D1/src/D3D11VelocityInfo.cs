/*
 * Produces per-frame camera jitter and previous-frame transforms for velocity rendering, keeping
 * all history in a VelocityExternalResources object rather than in this class. The constructor
 * aliases that object's matrix arrays, so writes made here persist into later frames, then calls
 * Initialize to pick a jitter sample per viewport and update the stored previous jitter.
 * TryResetVectorsForSignificantCameraChange compares each camera with the matrices remembered from
 * its last call and clears history on a jump. UpdatePrevViewProjMatrices refills each camera's
 * per-entity world-view-projection matrices.
 */
using System.Collections.Generic;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class D3D11VelocityInfo : IVelocityInfo
    {
        /// <summary>
        /// Compared with a squared distance, so the camera may move up to the square root of 10,
        /// about 3.16 units, between frames before its history is discarded.
        /// </summary>
        private const uint MAX_CAMERA_DISTANCE_AMONG_FRAMES = 10;
        /// <summary>
        /// Threshold on the cosine between consecutive view directions; 0.939 rejects turns of a
        /// little more than 20 degrees.
        /// </summary>
        private const float MIN_CAMERA_DIRECTION_COS_AMONG_FRAMES = 0.939f;

        /// <summary>
        /// Snapshot taken at construction; TryResetVectorsForSignificantCameraChange writes the new
        /// index to the shared resources, not to this field.
        /// </summary>
        private readonly uint m_lastFrameIndex;

        private readonly VelocityExternalResources m_velocityExternalResources;

        public Float4x4[] CameraPrevFrameViewMatrices { get; }

        public Float4x4[] CameraPrevFrameViewProjMatrices { get; }

        public Dictionary<string, Float4x4>[] CameraPrevFrameWorldViewProjectionMatrices { get; }

        public Dictionary<string, Float4x4>[] PM1PrevFrameWorldViewProjectionMatrices { get; }

        public Dictionary<string, Float4x4>[] PM2PrevFrameWorldViewProjectionMatrices { get; }

        /// <summary>
        /// Per viewport, half the difference between this frame's and the previous frame's scaled
        /// raw jitter.
        /// </summary>
        public Float2[] JitterOffset { get; private set; }

        public Float4x4[] OffsetMatrix { get; private set; }

        public D3D11VelocityInfo(uint jitterMode, float jitterScale, RenderView renderView, ulong frameIndex, VelocityExternalResources velocityExternalResources)
        {
            m_velocityExternalResources = velocityExternalResources;

            m_lastFrameIndex = velocityExternalResources.LastFrameIndex;
            CameraPrevFrameWorldViewProjectionMatrices = velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices;
            PM1PrevFrameWorldViewProjectionMatrices = velocityExternalResources.PM1PrevFrameWorldViewProjectionMatrices;
            PM2PrevFrameWorldViewProjectionMatrices = velocityExternalResources.PM2PrevFrameWorldViewProjectionMatrices;
            CameraPrevFrameViewMatrices = velocityExternalResources.CameraPrevFrameViewMatrices;
            CameraPrevFrameViewProjMatrices = velocityExternalResources.CameraPrevFrameProjMatrices;

            Initialize(frameIndex, velocityExternalResources, renderView, jitterMode, jitterScale);
        }

        /// <summary>
        /// For each camera render set, creates or empties its dictionary, then stores each opaque
        /// entity's Transform times the set's first view-projection matrix under the entity's Name.
        /// Only opaque entities are recorded, and a later entity with the same name overwrites an
        /// earlier one.
        /// </summary>
        public void UpdatePrevViewProjMatrices(RenderSet[] cameraRenderSet, RenderSet?[] pm1RenderSet, RenderSet?[] pm2RenderSet)
        {
            Evdanor.Instance.ThreadsSynchronizer.EnsureFrameBuilderThread();
            for (int i = 0; i < cameraRenderSet.Length; ++i)
            {
                if (m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i] == null)
                {
                    m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                }
                else
                {
                    m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i].Clear();
                }

                Float4x4 viewProjMatrix = cameraRenderSet[i].ViewProjMatrices[0];
                foreach (KeyValuePair<ShaderFeatures, List<DrawingEntity>> keyValuePair in cameraRenderSet[i].Opaque)
                {
                    foreach (DrawingEntity geometryRenderEntity in keyValuePair.Value)
                    {
                        m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i][geometryRenderEntity.Name] = geometryRenderEntity.Transform * viewProjMatrix;
                    }
                }
            }
        }

        /// <summary>
        /// History is cleared and the previous jitter zeroed on a skipped frame or a large move or
        /// turn. Either way, the current view and view-projection matrices become the previous ones
        /// for the next call. Example: stored index 41 and frameIndex 42, with a move of 2 units
        /// (squared 4) and a 10 degree turn (cosine 0.985), keeps history.
        /// </summary>
        public void TryResetVectorsForSignificantCameraChange(RenderSet[] cameraRenderSet, RenderSet?[] pm1RenderSet, RenderSet?[] pm2RenderSet, uint frameIndex)
        {
            for (int i = 0; i < cameraRenderSet.Length; ++i)
            {
                Float4x4 prevFrameViewMatrix = CameraPrevFrameViewMatrices[i];
                Float4x4 viewMatrix = cameraRenderSet[i].ViewMatrices[0];
                Float3 consecutiveFrameViewDir = Util.GetViewDirectionFromViewMatrix(prevFrameViewMatrix).Normalize();
                Float3 viewDir = Util.GetViewDirectionFromViewMatrix(viewMatrix).Normalize();
                float dirCosAmongConsFrames = Float3.Dot(consecutiveFrameViewDir, viewDir);

                Float4x4 prevFrameViewProjMatrix = CameraPrevFrameViewProjMatrices[i];
                Float4x4 viewProjMatrix = cameraRenderSet[i].ViewProjMatrices[0];

                Float3 consecutiveFrameViewPos = Util.GetViewPositionFromViewMatrix(prevFrameViewMatrix);
                Float3 viewPos = Util.GetViewPositionFromViewMatrix(viewMatrix);

                float distAmongConsFrames = Float3.DistanceSquared(consecutiveFrameViewPos, viewPos);
                // frameIndex - 1 is unsigned, so for frameIndex 0 it wraps to uint.MaxValue and
                // the history resets unless that was the stored index.
                if (m_lastFrameIndex != frameIndex - 1 || distAmongConsFrames > MAX_CAMERA_DISTANCE_AMONG_FRAMES || dirCosAmongConsFrames < MIN_CAMERA_DIRECTION_COS_AMONG_FRAMES)
                {
                    if (m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i] == null)
                    {
                        m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                    }
                    else
                    {
                        m_velocityExternalResources.CameraPrevFrameWorldViewProjectionMatrices[i].Clear();
                    }

                    m_velocityExternalResources.PrevJitterOffset[i] = Float2.Zero;
                }

                m_velocityExternalResources.LastFrameIndex = frameIndex;
                CameraPrevFrameViewMatrices[i] = viewMatrix;
                CameraPrevFrameViewProjMatrices[i] = viewProjMatrix;
            }
        }

        /// <summary>
        /// Pairs sampleIdx / numSamples with the bit-reversed index: for 4 samples, indices 0 to 3
        /// give (0,0), (0.25,0.5), (0.5,0.25) and (0.75,0.75).
        /// </summary>
        Float2 Hammersley2D(ulong sampleIdx, ulong numSamples)
        {
            return new Float2((float)sampleIdx / numSamples, RadicalInverseBase2((uint)sampleIdx));
        }

        /// <summary>
        /// Swaps the 16-bit halves, then single bits, bit pairs, nibbles and bytes, which together
        /// reverse all 32 bits; the scale maps the result into [0, 1), e.g. 1 becomes 0x80000000
        /// and then 0.5.
        /// </summary>
        float RadicalInverseBase2(uint bits)
        {
            bits = (bits << 16) | (bits >> 16);
            bits = ((bits & 0x55555555) << 1) | ((bits & 0xAAAAAAAA) >> 1);
            bits = ((bits & 0x33333333) << 2) | ((bits & 0xCCCCCCCC) >> 2);
            bits = ((bits & 0x0F0F0F0F) << 4) | ((bits & 0xF0F0F0F0) >> 4);
            bits = ((bits & 0x00FF00FF) << 8) | ((bits & 0xFF00FF00) >> 8);
            return bits * 2.3283064e-10f; // / 0x100000000
        }

        /// <summary>
        /// Each construction rewrites the shared PrevJitterOffset, so building two instances for
        /// one frame advances that history twice.
        /// </summary>
        void Initialize(ulong frameIndex, VelocityExternalResources velocityExternalResources, RenderView renderView, uint jitterMode, float jitterScale)
        {
            // For frameIndex 0 this wraps to ulong.MaxValue, which picks the last sample of each
            // pattern: +0.5 for mode 2, and index 3, 7 or 15 for modes 3 to 5.
            frameIndex--;

            int numViewports = renderView.Info.Viewports.Length;
            JitterOffset = new Float2[numViewports];
            OffsetMatrix = new Float4x4[numViewports];

            for (int i = 0; i < renderView.Info.Viewports.Length; ++i)
            {
                Float2 rawJitter = new Float2(0, 0);

                switch (jitterMode)
                {
                    case 1:
                        // Mode 1 leaves this viewport's JitterOffset and OffsetMatrix at their
                        // array defaults and PrevJitterOffset untouched; modes outside 1 to 5 fall
                        // through with zero jitter instead.
                        continue;
                    case 2:
                        rawJitter = (frameIndex % 2 == 0) ? new Float2(-0.5f) : new Float2(0.5f);
                        break;
                    case 3:
                        {
                            ulong sampleIndex = frameIndex % 4;
                            // Maps the unit-square point to [-1, 1): the four samples become
                            // (-1,-1), (-0.5,0), (0,-0.5) and (0.5,0.5). Modes 4 and 5 do the same
                            // with 8 and 16 samples.
                            rawJitter = Hammersley2D(sampleIndex, 4) * 2 - new Float2(1.0f);
                            break;
                        }
                    case 4:
                        {
                            ulong sampleIndex = frameIndex % 8;
                            rawJitter = Hammersley2D(sampleIndex, 8) * 2 - new Float2(1.0f);
                            break;
                        }
                    case 5:
                        {
                            ulong sampleIndex = frameIndex % 16;
                            rawJitter = Hammersley2D(sampleIndex, 16) * 2 - new Float2(1.0f);
                            break;
                        }
                }

                rawJitter *= jitterScale;

                Rectangle viewport = renderView.Info.Viewports[i];
                // E.g. a raw jitter of 0.5 on a 1920-wide viewport gives an X offset of about
                // 0.00026.
                float jitterOffsetX = rawJitter.X * (1f / viewport.Width);
                float jitterOffsetY = rawJitter.Y * (1f / viewport.Height);

                OffsetMatrix[i] = Float4x4.Translation(new Float3(jitterOffsetX, -jitterOffsetY, 0f));
                // Previous (-0.5,-0.5) and current (0.5,0.5) give (0.5,0.5). After a reset the
                // previous value is zero, so the correction is half the current jitter.
                Float2 correction = (rawJitter - velocityExternalResources.PrevJitterOffset[i]) * 0.5f;
                velocityExternalResources.PrevJitterOffset[i] = rawJitter;
                JitterOffset[i] = correction;
            }
        }
    }
}
