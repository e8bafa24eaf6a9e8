/*
 * Draws an in-game console each frame as a column of 20 one-line text boxes, but only when the
 * view has the advanced-rendering flag and the console is enabled. The bottom row shows the live
 * input line with a trailing underscore, and the 19 rows above show the tail of the history text
 * split on newlines. Each row is a new TextBox placed at a multiple of the line height and passed
 * to the GUI insertion helper.
 */
using System;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public class ConsoleEffectProducer : GuiDrawingEffectProducer
    {
        private const int WIDTH   = 2000;
        private const int HEIGHT  = 300;
        private const int MAX_LINES = 20;

        public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (!frame.RenderView.Info.Flags.HasAdvancedRenderingFlag() || !commonData.IsConsoleEnabled)
                return;

            string[] consoleLines = commonData.ConsoleHistory.ToString().Split('\n');
            string consoleLiveLine = commonData.ConsoleMessage.ToString();

            float textHeight = 15;
            // Rows are 15 pixels high, so the bottom row (i = 19) starts at Y = 285.
            int lineHeight = (int)Math.Floor(textHeight);

            bool isFirst = true;
            for (int i = 19; i >= 0; i--)
            {
                TextBox line = new TextBox(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, 1.0f);
                if (isFirst)
                {
                    line.Text = consoleLiveLine + "_";
                    line.ForegroundColor = new Float4(0.0f, 0.8f, 0.0f, 1.0f);
                    line.BackgroundColor = new Float4(0.117647f, 0.117647f, 0.117647f, 1.0f); ;
                    isFirst = false;
                }
                else
                {
                    // Maps row i to a history entry, so row 18 gets the last entry and each row
                    // above steps back one. With 5 entries, row 18 reads index 4 and row 14 reads
                    // index 0. Row 13 gets -1, which is shown as an empty line.
                    int lineIndex = consoleLines.Length - MAX_LINES + i + 1;
                    line.Text = lineIndex >= 0 ? consoleLines[lineIndex] : string.Empty;
                    line.ForegroundColor = new Float4(0.0f, 0.5f, 0.0f, 1.0f);
                    line.BackgroundColor = new Float4(0.054902f, 0.054902f, 0.054902f, 1.0f);
                }
                line.X = 0;
                line.Y = i * lineHeight;
                line.Width = WIDTH;
                line.Height = lineHeight;
                line.TextMargin = new Float4(0, 0, 0, 0);
                line.FontResource = resources.ConsoleFont;
                InsertInRegardsToGuiProperties(line, frame, IsolationThreads.FrameRenderMaster);
            }
            
        }
    }
}
