/*
 * Builds on-screen previews of diagnostics buffers for one viewport when four conditions hold: the
 * view has advanced rendering and at least one diagnostics-buffer flag, the external diagnostics
 * resources exist, and the scene parameter DbgInf is true. Each listed buffer whose texture exists
 * for this viewport becomes a 100-pixel square Texture2DBox, with an optional caption TextBox, and
 * the previews sit two per row inside a gray Panel. If an active buffer is met, it is shown
 * instead at full render-rect size and the method stops, so no preview panel appears that frame.
 */
using System.Collections.Generic;
using GalmeRel;
using SharpDX.Direct3D9;
using Priteza.JALRILIO.Core;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public class DiagnosticsBufferControlsProducer : GuiDrawingEffectProducer
    {
        #region FIELDS

        private const int DB_PREVIEW_SIZE = 100;
        private const int DB_HORIZONTAL_PADDING = 10;
        private const int DB_VERTICAL_PADDING = 100;
        private const int DB_MARGIN = 5;
        private const int NUM_DBS_IN_ROW = 2;

        private static readonly Float4 s_bdBgColor = Util.Black;
        private static readonly Float4 s_bdTextColor = Util.White;
        private static readonly Float4 s_containerBgColor = Util.DimGray;

        #endregion  // FIELDS


        #region PUBLIC METHODS

        public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (!frame.RenderView.Info.Flags.HasAdvancedRenderingFlag() || !frame.RenderView.Info.Flags.HasAnyDiagnosticsBufferFlag() || commonData.DiagnosticsBufferExternalResources == null
                || !(frame.IsolatedScene.Value.Properties.TryGetParameter("DbgInf", out bool isDbgInfEnabled) && isDbgInfEnabled))
            {
                return;
            }

            var renderRect = commonData.RenderRect[viewportIndex];

            // Grid cell for the next preview. Only buffers whose texture is found advance it, so
            // missing buffers leave no gap.
            int xContainerIndex = 0, yContainerIndex = 0;
            List<Control> dbControls = new List<Control>();
            foreach (DiagnosticsBufferDrawingEntity dbDrawEntity in commonData.DiagnosticsBuffers)
            {
                if (commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex, dbDrawEntity.DiagnosticsBufferKind, out RenderTexture2D diagnosticsBufferData))
                {
                    if (dbDrawEntity.IsActive)
                    {
                        Texture2DBox activeDbControl = new Texture2DBox(
                            resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, 0.0f, diagnosticsBufferData.GetSRV())
                        {
                            Width = renderRect.Width,
                            Height = renderRect.Height,
                            BackgroundColor = s_bdBgColor
                        };

                        frame.MasterRenderItems.Add(activeDbControl);
                        // Returning here drops any previews already built in this call. The
                        // full-size view goes straight into the master render items rather than
                        // through the GUI insertion helper.
                        return;
                    }

                    // Wraps before placing: the third preview finds xContainerIndex at 2, resets
                    // it to 0 and moves to row 1.
                    if (xContainerIndex + 1 > NUM_DBS_IN_ROW)
                    {
                        xContainerIndex = 0;
                        yContainerIndex++;
                    }

                    // Positions are absolute and already include the panel offset plus one margin.
                    // The first preview lands at (15, 105), the second at (120, 105) and the third
                    // at (15, 210).
                    int dbControlX = (DB_HORIZONTAL_PADDING + DB_MARGIN) * 1 + (DB_PREVIEW_SIZE + DB_MARGIN) * xContainerIndex;
                    int dbControlY = (DB_VERTICAL_PADDING + DB_MARGIN) * 1 + (DB_PREVIEW_SIZE + DB_MARGIN) * (yContainerIndex);
                    Texture2DBox dbControl = new Texture2DBox(
                        resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, 0.0f, diagnosticsBufferData.GetSRV())
                    {
                        X = dbControlX,
                        Y = dbControlY,
                        Width = DB_PREVIEW_SIZE,
                        Height = DB_PREVIEW_SIZE,
                        BackgroundColor = s_bdBgColor
                    };
                    dbControls.Add(dbControl);
                    if (!string.IsNullOrWhiteSpace(dbDrawEntity.Text))
                    {
                        // The caption covers the same rectangle as its preview but has Z order
                        // 1.0, against the texture's 0.0.
                        TextBox infoTextBox = new TextBox(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, 1.0f)
                        {
                            X = dbControlX,
                            Y = dbControlY,
                            Width = DB_PREVIEW_SIZE,
                            Height = DB_PREVIEW_SIZE,
                            BackgroundColor = s_bdTextColor,
                            Text = dbDrawEntity.Text,
                            FontResource = resources.ConsoleFont
                        };
                        dbControls.Add(infoTextBox);
                    }

                    xContainerIndex++;
                }
            }

            if (dbControls.Count > 0)
            {
                Panel panel = new Panel(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, 1.0f)
                {
                    X = DB_HORIZONTAL_PADDING,
                    Y = DB_VERTICAL_PADDING,
                    Width = DB_PREVIEW_SIZE* NUM_DBS_IN_ROW + DB_MARGIN*(NUM_DBS_IN_ROW + 1),
                    Height = (DB_PREVIEW_SIZE + DB_MARGIN) * (yContainerIndex + 1) + DB_MARGIN,
                    BackgroundColor = s_containerBgColor,

                    
                };
                panel.Controls.AddRange(dbControls);

                InsertInRegardsToGuiProperties(panel, frame, IsolationThreads.FrameRenderMaster);
            }
        }

        #endregion  // PUBLIC METHODS
    }
}
