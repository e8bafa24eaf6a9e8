/*
 * Hooks OpenVR into a Direct3D 11 render system. Load creates one OpenVRCore and registers a frame
 * buffer allocator that shares it. InitOpenVR then starts the runtime and its render view. Each
 * DrawScene call renders through the core and passes the resulting OpenVR camera to the
 * direction-lines producer, and Unload tears all of this down. Every member except
 * ShowCameraDirectionLines relies on fields set by Load, so Load must run first.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI;
using Priteza.JALRILIO.OpenVirtualReality;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Evdanor.OpenVirtualReality
{
    public class OpenVRPlugin : IPlugin
    {
        private Direct3D11RenderSystem _d3D11RenderSystem;

        private OpenVRFrameBufferAllocator _frameBufferAllocator;
        private OpenVRCore _openVRCore;
        private OpenVRCameraDirectionLinesProducer _cameraLinesProducer;

        public void Load(RenderSystem renderSystem)
        {
            // The cast throws InvalidCastException when the render system is not the Direct3D 11
            // one.
            _d3D11RenderSystem = (Direct3D11RenderSystem) renderSystem;
            _openVRCore = new OpenVRCore();
            _frameBufferAllocator =
              new OpenVRFrameBufferAllocator(_d3D11RenderSystem.GraphicsDeviceManager, _openVRCore);
            ((RenderSystem) _d3D11RenderSystem).FrameBufferAllocators.Add(_frameBufferAllocator);
        }

        /// <summary>
        /// Places the lines producer directly after each SpatialEffectsProducer in every GUI stage.
        /// The inserted entry is not a SpatialEffectsProducer, so the loop steps over it on the
        /// next iteration.
        /// </summary>
        private void InjectCameraDirectionLinesProducerInGuiStage()
        {
            _cameraLinesProducer = new OpenVRCameraDirectionLinesProducer();
            foreach (IFrameStage stage in ((RenderSystem) _d3D11RenderSystem).Stages)
            {
                if (stage is GuiFrameStage guiStage)
                {
                    for (int i = 0; i < guiStage.Producers.Count; i++)
                    {
                        if (guiStage.Producers[i] is Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
                          .SpatialEffectsProducer producer)
                        {
                            guiStage.Producers.Insert(i + 1, _cameraLinesProducer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Producers are taken out of the GUI stages before their line assets are freed, so no
        /// stage keeps a producer whose assets are gone; Remove does nothing where the producer was
        /// never inserted.
        /// </summary>
        public void Unload()
        {
            // попытка удалить наш дроуинг эффект из выпушенных в gui стадию продюсеров
            foreach (IFrameStage stage in ((RenderSystem) _d3D11RenderSystem).Stages)
            {
                if (stage is GuiFrameStage guiStage)
                {
                    guiStage.Producers.Remove(_cameraLinesProducer);
                }
            }

            _cameraLinesProducer?.FreeResources();
            _cameraLinesProducer = null;

            _openVRCore.ShutDownOpenVR();
            ((RenderSystem) _d3D11RenderSystem).FrameBufferAllocators.Remove(_frameBufferAllocator);
            _frameBufferAllocator = null;
            _d3D11RenderSystem = null;
        }

        public void InitOpenVR(RenderViewFlags flags, ResourceQuality effectsQuality)
        {
            _openVRCore.Init(flags, effectsQuality);
        }

        public bool ShowCameraDirectionLines()
        {
            return false;
        }

        public void DrawScene(Scene scene, BaseCamera camera)
        {
            OpenVRCamera openVrCamera;
            // openVrCamera comes back null while the core is uninitialized or suspended, which
            // leaves the producer without a camera, so it produces nothing that frame.
            _openVRCore.DrawScene(scene, camera, out openVrCamera);
            _cameraLinesProducer?.Setcamera(openVrCamera);
        }

        public void UpdateRenderViewOnDemand(RenderViewFlags flags, ResourceQuality effectsQuality)
        {
            _openVRCore.UpdateRenderViewOnDemand(flags, effectsQuality);
        }

        public void SetInitialRotation(int degrees)
        {
            _openVRCore.SetInitialRotation(degrees);
        }
    }
}
