/*
 * A control that draws one string in ForegroundColor inside its rectangle, inset by TextMargin,
 * after Control has filled the background.
 */
using GalmeRel;
using Priteza.JALRILIO.Glyph;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls {
	public class TextBox : Control {
		public string Text { get; set; }
		public FontResource FontResource { get; set; }
		public Float4 TextMargin { get; set; }

		public TextBox(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, float zOrder) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, zOrder) {
		}

		protected internal override void OnDraw()
		{
			// TextMargin components act as left (W), top (X), right (Y) and bottom (Z). For X=10,
			// Width=200, W=5 and Y=5, the text starts at 15 and is 190 pixels wide.
			var textX      = (int)(   TextMargin.W + X);
			var textY      = (int)(   TextMargin.X + Y);
			var textWidth  = (int)(Width  - TextMargin.W - TextMargin.Y);
			var textHeight = (int)(Height - TextMargin.X - TextMargin.Z);

			// FontResource is dereferenced without a check and must be set before drawing. A null
			// or whitespace Text leaves only the background.
			var           vertexDataBuilder = new VertexDataBuilder(FontResource.Glyph, ' ');
			var           fontSrv           = FontResource.ShaderResourceView;
			var       renderChain       = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
			var viewPort = GetScreenBufferViewport();

			ControlsRenderer.DrawText(Text, ForegroundColor, vertexDataBuilder, textX, textY, textWidth, textHeight, m_stageResources, fontSrv,
				renderChain.GetTargetRTV(), viewPort, m_profilingSession);

		}

		protected override string ProfileText => "GUI:TextBox";
	}
}
