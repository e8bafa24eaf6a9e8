/*
 * Turns the frame profiler's last results into a column of half-transparent text boxes on the
 * right side of a viewport. ProduceEffects checks the gating conditions and places the column.
 * ProcessFrameProfilingResults writes one multi-line box per top-level block with its non-zero
 * counters, then passes each child to ProcessProfilingResults, which writes one indented line per
 * block and recurses. The y position is passed by ref through every call, so each new box starts
 * right under the previous one, and all boxes are appended to the frame's master render items in
 * that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public class FrameProfilingProducer : IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        #region -> Internal constants <-

        /// <summary>
        /// Keeps Low-severity children out of the listing; such a child's whole subtree is dropped,
        /// because its own children are never visited.
        /// </summary>
        private const bool SKIP_LOW_INTERVALS = true;

        #endregion -> Internal constants <-

        #region -> Interface members <-

        public void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            // MAX_STATUS_LINES also serves as the line height in pixels and as the starting y, so
            // every text line is 20 pixels tall and the column starts 20 pixels from the top.
            const int MAX_STATUS_LINES = 20;
            const int MAX_STATUS_WIDTH = 600;

            // Nothing is drawn unless the view has the advanced rendering flag, the profiler is
            // enabled and valid with results, and the scene property DbgInf exists and is true.
            if (frame.RenderView.Info.Flags.HasAdvancedRenderingFlag() && frame.RenderView.Profiler.IsEnabled && frame.RenderView.Profiler.IsValid && frame.RenderView.Profiler.LastResults != null
                && frame.IsolatedScene.Value.Properties.TryGetParameter("DbgInf", out bool needToProcessEffects) && needToProcessEffects)
            {
                SharpDX.Viewport viewport = new SharpDX.Viewport(commonData.RenderRect[viewportIndex].ToSharpDXRectangle());

                // The column is 600 pixels wide and right-aligned; for a 1920-pixel viewport it
                // starts at x = 1320.
                int xPosInfoWindow = viewport.Width - MAX_STATUS_WIDTH;
                int yPosInfoWindow = MAX_STATUS_LINES;

                ProcessFrameProfilingResults(viewportIndex, resources, commonData, frame.ProfilingSession, frame.RenderView.Profiler.LastResults, frame.CancellationToken, frame.MasterRenderItems,
                    xPosInfoWindow, ref yPosInfoWindow, MAX_STATUS_WIDTH, MAX_STATUS_LINES, 0);
            }
        }

        #endregion -> Interface members <-

        #region -> Profiling data processing <-

        private static void ProcessFrameProfilingResults(int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData,
            FrameProfiler.FrameProfilingSession profilingSession, Block[] lastProfilingResults, FrameCancellationToken cancellationToken,
            ThreadIsolatedCollection<IRenderItem> effectsList, int x, ref int y, int textWidth, int textHeight, int level)
        {
            StringBuilder stb = new StringBuilder();

            // Height starts one line above the text lines, so each box is one line taller than its
            // content: a block with a name and a draw-call count gets 20 + 20 + 20 = 60 pixels.
            int frameStatusHeight = textHeight;

            if (lastProfilingResults == null)
            {
                return;
            }

            foreach (Block block in lastProfilingResults)
            {
                if (block == null)
                {
                    // A null entry ends the list, so the results array can be longer than the
                    // number of filled blocks.
                    break;
                }

                stb.AppendLine(block.Name);
                frameStatusHeight += textHeight;

                // Each counter adds a text line, and one line of height, only when its value is
                // above zero.
                if (block.DrawCalls > 0)
                {
                    stb.AppendLine($"Draw calls(dc): {block.DrawCalls}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberDrawnVetexes > 0)
                {
                    stb.AppendLine($"Number primitives(np): {block.NumberDrawnVetexes}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberCalculatedThreads > 0)
                {
                    stb.AppendLine($"Number calculated threads(ct): {block.NumberCalculatedThreads}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberPlaneMirrors > 0)
                {
                    stb.AppendLine($"Plane mirrors: {block.NumberPlaneMirrors}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberCubeMaps > 0)
                {
                    stb.AppendLine($"Cube Maps: {block.NumberCubeMaps}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberShadowMaps > 0)
                {
                    stb.AppendLine($"Shadow maps: {block.NumberShadowMaps}");
                    frameStatusHeight += textHeight;
                }

                if (block.NumberXvgiVoxelization > 0 || block.NumberVxgiComputeGI > 0)
                {
                    stb.AppendLine($"VXGI: Voxelization [{block.NumberXvgiVoxelization}], Compute GI [{block.NumberVxgiComputeGI}]");
                    frameStatusHeight += textHeight;
                }

                // The background alternates between Gray and DimGray at half alpha by the parity
                // of the list's count at that moment, and that count includes any items the frame
                // already held.
                effectsList.Add(
                    new TextBox(resources, commonData, profilingSession, cancellationToken, viewportIndex, 0.75f)
                    {
                        ForegroundColor = new Float4(0.0f, 0.0f, 1.0f, 1.0f),
                        BackgroundColor = effectsList.Count % 2 > 0 ? new Float4(Util.Gray.XYZ(), 0.5f) : new Float4(Util.DimGray.XYZ(), 0.5f),
                        X = x,
                        Y = y,
                        Width = textWidth,
                        Height = frameStatusHeight,
                        FontResource = resources.ConsoleFont,
                        Text = stb.ToString(),
                        BlendingMode = ControlBlendingMode.AlphaBlend
                    }
                );

                // Moving y down by the box height before the children run puts their lines
                // directly below this box.
                y += frameStatusHeight;
                stb.Clear();
                // Resetting to one line height gives the next top-level block the same extra line.
                frameStatusHeight = textHeight;

                IEnumerable<Block> children = block.Children.Where(child => (!SKIP_LOW_INTERVALS || child.Severity != BlockSeverity.Low));

                foreach (Block child in children)
                {
                    ProcessProfilingResults(viewportIndex, resources, commonData, profilingSession, cancellationToken, child, effectsList, x, ref y, textWidth, textHeight, level + 1);
                }
            }
        }

        /// <summary>
        /// Writes one line per block: two spaces of indent per level, then '&gt;', the name, the
        /// duration's Milliseconds value, and the counts when non-zero; for example, level 2 with 5
        /// draw calls and 900 primitives gives '    &gt;Name[3ms][5dc][900np]'.
        /// </summary>
        private static void ProcessProfilingResults(int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData,
            FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
            Block block, ThreadIsolatedCollection<IRenderItem> effectsList, int x, ref int y, int textWidth, int textHeight, int level)
        {
            StringBuilder stb = new StringBuilder();

            for (int i = 0; i < level; i++)
            {
                stb.Append("  ");
            }

            stb.Append(">");

            stb.Append(block.Name);
            stb.Append("[");
            stb.Append(block.Duration.Milliseconds);
            stb.Append("ms]");

            if (block.DrawCalls > 0)
            {
                stb.Append("[");
                stb.Append(block.DrawCalls);
                stb.Append("dc][");
                stb.Append(block.NumberDrawnVetexes);
                stb.Append("np]");
            }

            if (block.NumberCalculatedThreads > 0)
            {
                stb.Append("[");
                stb.Append(block.NumberCalculatedThreads);
                stb.Append("ct]");
            }

            // Child lines use the block's own colour and a fixed height of one line, unlike the
            // top-level boxes.
            effectsList.Add(
                new TextBox(resources, commonData, profilingSession, cancellationToken, viewportIndex, 0.75f)
                {
                    ForegroundColor = block.Color,
                    BackgroundColor = effectsList.Count % 2 > 0 ? new Float4(Util.Gray.XYZ(), 0.5f) : new Float4(Util.DimGray.XYZ(), 0.5f),
                    X = x,
                    Y = y,
                    Width = textWidth,
                    Height = textHeight,
                    FontResource = resources.ConsoleFont,
                    Text = stb.ToString(),
                    BlendingMode = ControlBlendingMode.AlphaBlend
                }
            );

            y += textHeight;
            stb.Clear();

            IEnumerable<Block> children = block.Children.Where(child => (!SKIP_LOW_INTERVALS || child.Severity != BlockSeverity.Low));

            // Depth-first order: a block's children are listed right after it, each one level
            // deeper.
            foreach (Block child in children)
            {
                ProcessProfilingResults(viewportIndex, resources, commonData, profilingSession, cancellationToken, child, effectsList, x, ref y, textWidth, textHeight, level + 1);
            }
        }

        #endregion -> Profiling data processing <-
    }
}
