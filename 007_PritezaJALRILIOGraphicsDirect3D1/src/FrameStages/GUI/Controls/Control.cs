/*
 * Base class for screen-space GUI controls drawn in the post-antialiasing GUI pool. Each draw
 * first fills the control's rectangle with BackgroundColor, then lets the subclass draw its
 * content over it through OnDraw. Position and size are pixels relative to the screen-buffer
 * viewport, and both passes target the viewport's LDR render chain.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Glyph;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls {
	public abstract class Control : GuiDrawingEffect {
		protected override void PerformDrawing()
		{
			// Background goes first so that whatever OnDraw renders is blended on top of it.
			OnDrawBackground();
			OnDraw();
		}

		protected internal virtual void OnDrawBackground()
		{
			var renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
			var     viewport      = GetScreenBufferViewport();
			// The texture argument is null; color and blend mode come from this control's own
			// properties.
			ControlsRenderer.FillRectangle(X, Y, Width, Height, BackgroundColor, BlendingMode, null,
				m_stageResources,
				renderChain.GetTargetRTV(), viewport, m_profilingSession, m_cancellationToken);
		}

		protected internal abstract void OnDraw();

		public int X { get; set; }
		public int Y { get; set; }
		
		public int Width { get; set; }
		public int Height { get; set; }
		public Float4 ForegroundColor { get; set; }
		public Float4 BackgroundColor { get; set; }

		public ControlBlendingMode BlendingMode { get; set; }

		protected Control(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int  viewportIndex, float zOrder) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, GuiRenderPool.PostAA, zOrder)
		{
			// Defaults are a 100 by 100 pixel box, with the foreground built from 1f and the
			// background from 0.7f.
			Width  = Height = 100;
			ForegroundColor = new Float4(1f);
			BackgroundColor = new Float4(0.7f);
		}
	}
}
