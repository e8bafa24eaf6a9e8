/*
 * Static helpers that issue the Direct3D 11 draw calls for GUI controls. DrawText renders a string
 * as indexed quads textured from a font resource, and FillRectangle fills a rectangle through a
 * three-vertex draw with no vertex buffer. Both clip to the control by narrowing a copy of the
 * caller's viewport, bind all the pipeline state they use, draw with profiler reporting, and clear
 * the vertex and pixel shader bindings afterwards.
 */
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using System;
using System.Runtime.InteropServices;
using Priteza.JALRILIO.Glyph;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Format = SharpDX.DXGI.Format;
using PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls {
	public static class ControlsRenderer {
		/// <summary>
		/// will right enough space for text at y of size height (automattically clipped to render area)
		/// </summary>
		public static void DrawText(string text, Float4 color, VertexDataBuilder vertexDataBuilder,
			int                                                                    x, int y, int width, int height,
			GuiFrameStageResources                                                 stageResources,
			      ShaderResourceView                                               fontSRV,
			   RenderTargetView                                                    renderTargetView,
			   Viewport                                                            viewport,
			   FrameProfilingSession                                               profilingSession)
		{
			// Null, empty or whitespace-only text draws nothing and touches no pipeline state.
			if (string.IsNullOrWhiteSpace(text))
				return;

			// Viewport is a struct copy, so shifting it by the control position and resizing it to
			// the text box affects only this draw, and pixels outside the box are clipped.
			viewport.X         += x;
			viewport.Y         += y;
			viewport.Width     =  width;
			viewport.Height    =  height;
			
			//Truncate text to maximum 1024 characters, no need to
			//render more than this
			if (text.Length > 1024)
			{
				text = text.Substring(0, 1024);
			}

			//Build Vertices and setup buffers
			vertexDataBuilder.BuildTriangleList(text, false,
				out Float2[]  positions,
				out Float2[]  txCoords,
				out int[]     indices,
				1f);
			// Fills the shared text vertex and index buffers bound below. Treating positions as
			// row vectors, the matrix that follows maps box pixels to clip space as x*2/width - 1
			// and 1 - y*2/height: for width 200, x values of 0, 100 and 200 become -1, 0 and 1,
			// and y is flipped.
			stageResources.SetupTextVertexBuffer(positions, txCoords, indices);

			//Get NDC=>Screen coordinates transformation
			var float4X4 = new Float4x4(1.0f / width    * 2, 0, 0, 0,
			                            0, -1.0f / height * 2, 0, 0,
			                            0, 0, 1, 0,
			                            -1, 1, 0, 1);

			//Setup Constants
			stageResources.SetupPerDrawConstants(color, float4X4);

			//Get context
			var dc = stageResources.DeviceContext;

			//Setup IA
			dc.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			dc.InputAssembler.InputLayout       = stageResources.TextVertexLayout;
			dc.InputAssembler.SetIndexBuffer(stageResources.TextIndexBuffer,      Format.R16_UInt, 0);
			// A stride of 20 bytes per vertex has to match what SetupTextVertexBuffer writes and
			// TextVertexLayout describes.
			dc.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(
				stageResources.TextVertexBuffer, 20, 0));

			//Set VS
			dc.VertexShader.Set(stageResources.TextVS);

			//Setup VS Constants
			dc.VertexShader.SetConstantBuffer(0, stageResources.GuiConstants);

			//Setup Rasterizer
			dc.Rasterizer.State = stageResources.CwRasterizerState;
			dc.Rasterizer.SetViewport(viewport);

			//Setup PS
			dc.PixelShader.SetConstantBuffer(0, stageResources.GuiConstants);
			dc.PixelShader.SetShaderResource(0, fontSRV);
			dc.PixelShader.Set(stageResources.TextPS);

			//Setup input merger
			dc.OutputMerger.DepthStencilState = stageResources.DepthDisabledState;
			dc.OutputMerger.SetTargets(renderTargetView);
			dc.OutputMerger.BlendState        = stageResources.AlphaBlendState;
			dc.OutputMerger.BlendFactor       = (Color4)0;
			dc.OutputMerger.BlendSampleMask   = int.MaxValue;

			//Draw
			int size = text.Length * (3 * 2);
			// Six indices per character, two triangles of three: 12 characters draw 72 indices,
			// and the 1024-character cap limits this to 6144.
			dc.DrawIndexedAndReportToProfiler(size, 0, 0, profilingSession);

			//Cleanup
			dc.Cleanup(stageResources, CleanupTargets.VsPsTargets);
		}

		/// <summary>
		/// Fills the pixel rectangle x, y, width, height with color under the chosen blend mode.
		/// textureSrv may be null, as Control passes it.
		/// </summary>
		public static void FillRectangle(int x, int y, int width, int height, Float4 color,
			ControlBlendingMode blendingMode,
			ShaderResourceView  textureSrv,
			GuiFrameStageResources stageResources,
			RenderTargetView       renderTargetView,
			Viewport               viewport,
			FrameProfilingSession  profilingSession,
			FrameCancellationToken cancellationToken)
		{
			var deviceContext = stageResources.DeviceContext;

			//Setup constants
			var mappedResource = deviceContext.MapSubresource(stageResources.GuiConstants, 0,
				MapMode.WriteDiscard, SharpDX.Direct3D11.MapFlags.None);
			// WriteDiscard returns fresh memory, so the color is written whole at the start of
			// GuiConstants before unmapping.
			Marshal.StructureToPtr(color, mappedResource.DataPointer, false);
			deviceContext.UnmapSubresource(stageResources.GuiConstants, 0);

			//Setup IA
			deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			// With no input layout or vertex buffer, the vertex shader must produce its three
			// vertices from the vertex index alone.
			deviceContext.InputAssembler.InputLayout       = null;
			deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

			//Setup VS
			deviceContext.VertexShader.Set(stageResources.FullScreenTriangleVS);

			//Setup Rasterizer
			deviceContext.Rasterizer.State = stageResources.CwRasterizerState;
			// Rasterization is clipped to the viewport, so narrowing this copy bounds what the
			// triangle covers. With the viewport at X=0, x=10 and width=50 limit drawing to pixel
			// columns 10 through 59.
			viewport.X                     += x;
			viewport.Y                     += y;
			viewport.Width                 =  width;
			viewport.Height                =  height;
			deviceContext.Rasterizer.SetViewport(viewport);

			//Setup PS
			deviceContext.PixelShader.SetShaderResource(0, textureSrv);
			deviceContext.PixelShader.SetConstantBuffer(0, stageResources.GuiConstants);
			deviceContext.PixelShader.Set(stageResources.BgPS);

			//Setup OM
			deviceContext.OutputMerger.DepthStencilState = stageResources.DepthDisabledState;

			// Binds the target to slot 0, unbinds slot 1, and binds no depth-stencil view.
			var rtvs = new[]{renderTargetView, null};
			deviceContext.OutputMerger.SetTargets(rtvs);

			BlendState blendState;
			// Each mode maps to one prebuilt blend state. Any other value throws
			// ArgumentOutOfRangeException before the draw call.
			switch (blendingMode)
			{
				case ControlBlendingMode.Overlap:
					blendState = stageResources.BlendState;
					break;
				case ControlBlendingMode.AlphaBlend:
					blendState = stageResources.AlphaBlendState;
					break;
				case ControlBlendingMode.AplhaAdd:
					blendState = stageResources.AlphaAddBlendState;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(blendingMode), blendingMode, null);
			}
			
			deviceContext.OutputMerger.BlendState = blendState;
			deviceContext.OutputMerger.BlendFactor     = (Color4)0;
			deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

			//Draw
			deviceContext.DrawAndReportToProfiler(3, 0, profilingSession);

			//CleanUp
			deviceContext.Cleanup(stageResources, CleanupTargets.VsPsTargets);
		}
	}
}
