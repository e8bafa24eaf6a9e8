/*
 * Draws two 3D line sets in the GUI stage that show the headset eyes' orientation. What
 * ProduceEffects does depends on the pass. On a pass with two render rectangles, it reads both eye
 * view matrices from the camera and stores their inverses. On any other pass, it lazily allocates
 * the line assets and queues one effect per asset, placed by those stored matrices. The matrices
 * are therefore shared state between passes and keep their defaults until a two-rectangle pass has
 * run with a camera set.
 */
using System.Collections.Generic;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Rectangle = GalmeRel.Rectangle;
using GalmeRel;

namespace Priteza.JALRILIO.OpenVirtualReality
{
    public class OpenVRCameraDirectionLinesProducer : IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        /// <summary>
        /// Set every frame by OpenVRPlugin.DrawScene, with null when OpenVR drew nothing, in which
        /// case ProduceEffects returns at once.
        /// </summary>
        private BaseCamera _camera;
        private Float4x4 _viewLeft;
        private Float4x4 _viewRight;
        /// <summary>
        /// Guards CreateObjects so the line assets are allocated once.
        /// </summary>
        private bool _objectsCreated = false;
        private string _assetLookLines;
        private string _assetUpLines;

        public void Setcamera(BaseCamera camera)
        {
            _camera = camera;
        }

        #region Methods

        /// <summary>
        /// Builds a depth-tested line effect in the post-AA GUI pool for the look lines, placed by
        /// the inverted left-eye view.
        /// </summary>
        private List<DrawingEffect> LookDirection(Core.Frame frame, GuiFrameStageResources resource, Direct3D11FrameStagesCommonData commonData)
        {
            var list = new List<DrawingEffect>();

            var drawingEffect = new Lines3DEffect(resource, commonData, frame.ProfilingSession,
              frame.CancellationToken,
              0, GuiRenderPool.PostAA, 0);
            drawingEffect.IsUnboundProjectionMode = false;
            drawingEffect.IsZBufferEnabled = true;
            var linesResource = (resource.AssetManager.Find(_assetLookLines)) as LinesResource;
            drawingEffect.Lines = linesResource;
            drawingEffect.Transform = _viewLeft;

            list.Add(drawingEffect);

            return list;
        }

        /// <summary>
        /// Same as LookDirection but for the up lines, placed by the inverted right-eye view.
        /// </summary>
        private List<DrawingEffect> UpDirection(Core.Frame frame, GuiFrameStageResources resource, Direct3D11FrameStagesCommonData commonData)
        {
            var list = new List<DrawingEffect>();

            var drawingEffect = new Lines3DEffect(resource, commonData, frame.ProfilingSession,
              frame.CancellationToken,
              0, GuiRenderPool.PostAA, 0);
            drawingEffect.IsUnboundProjectionMode = false;
            drawingEffect.IsZBufferEnabled = true;
            var linesResource = (resource.AssetManager.Find(_assetUpLines)) as LinesResource;
            drawingEffect.Lines = linesResource;
            drawingEffect.Transform = _viewRight;

            list.Add(drawingEffect);

            return list;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Frees both assets by the names AllocateLines returned, so CreateObjects must have run
        /// for those names to be set.
        /// </summary>
        public void FreeResources()
        {
            Core.Evdanor.Instance.RenderSystem.AssetManager.Free(_assetLookLines, false);
            Core.Evdanor.Instance.RenderSystem.AssetManager.Free(_assetUpLines, false);
        }

        private void CreateObjects()
        {
            if (_objectsCreated)
            {
                return;
            }

            // Both line sets share these positions and differ only in the colour of the first
            // vertex.
            Float3[] lookPos = new Float3[]
            {
                new Float3(0, 0, 0),
                new Float3(0, 0, 1500),
                new Float3(0, 0, 0),
                new Float3(0, 500, 0),
            };

            Float4[] lookColors = new Float4[]
            {
                new Float4(1, 0, 0, 0),
                new Float4(0, 1, 0, 0),
                new Float4(1, 0, 0, 0),
                new Float4(1, 1, 0, 0),
            };

            Float3[] upPos = new Float3[]
            {
                new Float3(0, 0, 0),
                new Float3(0, 0, 1500),
                new Float3(0, 0, 0),
                new Float3(0, 500, 0),
            };

            Float4[] upColors = new Float4[]
            {
                new Float4(0, 0, 0, 0),
                new Float4(0, 1, 0, 0),
                new Float4(1, 0, 0, 0),
                new Float4(1, 1, 0, 0),
            };

            Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateLines(lookPos, lookColors, out _assetLookLines);
            upColors[0] = new Float4(0, 0, 0, 0);
            Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateLines(upPos, upColors, out _assetUpLines);

            _objectsCreated = true;
        }

        #endregion

        #region IDrawingEffectProducer

        public void ProduceEffects(Core.Frame frame, int viewportIndex, GuiFrameStageResources resources,
          Direct3D11FrameStagesCommonData commonData)
        {
            if (_camera == null)
            {
                return;
            }

            // Two render rectangles mark the stereo eye pass; inverting each view turns it back
            // into an eye placement in world space for the lines.
            if (commonData.RenderRect.Length == 2)
            {
                _camera.CalculateViewMatrix(0, out _viewLeft);
                _camera.CalculateViewMatrix(1, out _viewRight);

                _viewLeft.Invert();
                _viewRight.Invert();
            }
            else
            {
                CreateObjects();

                List<DrawingEffect> list = LookDirection(frame, resources, commonData);
                list.AddRange(UpDirection(frame, resources, commonData));

                // The effects are added to the frame's master render items rather than to a
                // per-viewport list.
                frame.MasterRenderItems.AddRange(list);
            }
        }

        #endregion
    }
}
