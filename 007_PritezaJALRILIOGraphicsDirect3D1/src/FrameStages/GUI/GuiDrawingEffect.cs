/*
 * Base for effects drawn in the GUI stage; it holds the GUI stage resources, plus the pool and
 * z-order that GuiDrawingEffectProducer packs into a sort key to place the effect in a frame's
 * render list. It reports to the profiler in violet with Low block severity.
 */
using GalmeRel;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public abstract class GuiDrawingEffect : Direct3D11DrawingEffect
    {
        #region -> Overridden fields/properties <-

        protected override Float4 ProfileColor => Util.Violet;
        protected override BlockSeverity ProfileBlockSeverity => BlockSeverity.Low;

        #endregion -> Overridden fields/properties <-

        #region -> Protected fields/properties <-

        protected readonly GuiFrameStageResources m_stageResources;

        #endregion -> Protected fields/properties <-

        #region -> Public fields/properties <-

        public GuiRenderPool Pool { get; }
        public float ZOrder { get; }

        public bool IsZBufferEnabled { get; set; }

        #endregion -> Public fields/properties <-

        #region -> Constructors <-

        protected GuiDrawingEffect(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex,
            GuiRenderPool pool, float zOrder)
            : base(commonData, profilingSession, cancellationToken, viewportIndex)
        {
            m_stageResources = stageResources;

            Pool = pool;
            // Pool and ZOrder have no setters, so the sort key built from them when the effect is
            // inserted stays valid afterwards.
            ZOrder = zOrder;
        }

        #endregion -> Constructors <-
    }
}
