/*
 * Lets the engine tests run frames without a graphics device while recording every call in order.
 * For each frame, every RecordingStage records its Setup, then records its Produce for each
 * viewport and adds a RecordingItem named after the stage and viewport to the frame's master
 * render items; that item records its name when it is performed. Together these record the full
 * sequence in the static Calls list. OffscreenAllocator hands out a do-nothing frame buffer for
 * off-screen views only, and the public CpuFrameProfiler can also be created directly by tests.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Program.Tests.JALRILIO
{
    /// <summary>
    /// Render system without a device for the engine tests: two stages that record their calls, a
    /// frame buffer for off-screen views and a CPU profiler. Evdanor creates it from its type name.
    /// </summary>
    public sealed class RecordingRenderSystem : RenderSystem
    {
        /// <summary>Calls of the stages and render items, in order; shared because the engine creates the instance.</summary>
        public static readonly List<string> Calls = new List<string>();

        public RecordingRenderSystem(RenderFeatures features) : base(features)
        {
            // The list order A then B sets the stage order that the expected call lists rely on.
            Stages = new List<IFrameStage> { new RecordingStage("A"), new RecordingStage("B") };
            FrameBufferAllocators = new List<IFrameBufferAllocator> { new OffscreenAllocator() };
            // No external resource allocators are provided.
            ExternalBufferAllocators = new List<RenderViewExternalResourcesAllocatorBase>();
        }

        public override List<IFrameStage> Stages { get; }
        public override List<IFrameBufferAllocator> FrameBufferAllocators { get; }
        public override List<RenderViewExternalResourcesAllocatorBase> ExternalBufferAllocators { get; }
        public override AssetManager AssetManager => null;
        public override GraphicsCapabilities Capabilities => default(GraphicsCapabilities);
        /// <summary>
        /// The common data is an empty object; the stages never read it.
        /// </summary>
        protected override IFrameStagesCommonData CreateCommonData(Scene scene, BaseCamera camera) => new CommonData();
        /// <summary>
        /// The state check always reports success.
        /// </summary>
        public override bool CheckState() => true;
        public override FrameProfiler CreateProfiler() => new CpuFrameProfiler();
        public override string GetAllocatedResourcesInfo(bool sortResourcesInInfo) => string.Empty;
        public override void Dispose() { }

        private sealed class CommonData : IFrameStagesCommonData { }

        private sealed class RecordingStage : IFrameStage
        {
            private readonly string m_name;
            public RecordingStage(string name) => m_name = name;
            public IFrameStageResources Resources => null;

            public void SetupCommonData(Scene scene, BaseCamera camera, ulong frameIndex, IFrameStagesCommonData commonData)
            {
                // Every append takes the Calls lock, the same lock the tests hold while clearing
                // and comparing.
                lock (Calls) Calls.Add(m_name + ".Setup");
            }

            public void ProduceEffects(Scene scene, BaseCamera camera, int viewportIndex, IFrameStagesCommonData commonData, Frame frame)
            {
                lock (Calls) Calls.Add(m_name + ".Produce" + viewportIndex);
                // The item name encodes stage and viewport, so stage B in viewport 1 performs as
                // "B.Render1".
                frame.MasterRenderItems.Add(new RecordingItem(m_name + ".Render" + viewportIndex));
            }
        }

        private sealed class RecordingItem : IRenderItem
        {
            private readonly string m_call;
            public RecordingItem(string call) => m_call = call;
            public void Perform() { lock (Calls) Calls.Add(m_call); }
        }

        public sealed class CpuFrameProfiler : FrameProfiler
        {
            protected override IProfilingToken OnBeginBlock(string name, global::GalmeRel.Float4 color)
            {
                // Each block gets a new token that starts timing at once; OnEndBlock ends that
                // same token.
                var token = new CpuProfilingToken();
                token.BeginEvent();
                return token;
            }

            protected override void OnEndBlock(IProfilingToken token) => token.EndEvent();
        }

        private sealed class OffscreenAllocator : IFrameBufferAllocator
        {
            public bool TryAllocate(IRenderViewInfo info, out IFrameBuffer frameBuffer)
            {
                // Only OffscreenRenderViewInfo gets a buffer; any other info gets null and false.
                frameBuffer = info is OffscreenRenderViewInfo ? new NullFrameBuffer() : null;
                return frameBuffer != null;
            }

            /// <summary>
            /// Always reports NoChangesRequired, whatever the info.
            /// </summary>
            public RenderViewResourceRelativityState CheckFrameBufferIsRelativeToInfo(IRenderViewInfo info, IFrameBuffer frameBuffer) =>
                RenderViewResourceRelativityState.NoChangesRequired;
        }

        /// <summary>
        /// All members are empty: no statistics, no update, no copy into the bitmap.
        /// </summary>
        private sealed class NullFrameBuffer : IFrameBuffer
        {
            public string DeviceStatistics => string.Empty;
            public void Update(global::GalmeRel.Rectangle[] viewports, uint flags) { }
            public void OnBeginRender(ulong frameIndex) { }
            public void OnEndRender(ulong frameIndex, FrameCancellationToken cancellationToken) { }
            public void CopyToBitmap(Bitmap bmp) { }
            public void Dispose() { }
        }
    }
}
