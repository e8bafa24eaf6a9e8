/*
 * Turns each text-box description in the common data into a new TextBox control every frame and
 * passes it to the GUI insertion helper, but only when the view has the advanced-rendering flag.
 * TextBoxSceneEntity is the plain data record those controls are copied from.
 */
using GalmeRel;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public class SceneControlsProducer : GuiDrawingEffectProducer
    {
        public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (!frame.RenderView.Info.Flags.HasAdvancedRenderingFlag())
                return;

            foreach (var textBoxSE in commonData.TextBoxEntities)
            {
                // The entity's ZOrder goes to the constructor, and the colors, rectangle, font and
                // text are copied field by field.
                TextBox textBox =
                    new TextBox(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, textBoxSE.ZOrder)
                    {
                        ForegroundColor = textBoxSE.ForegroundColor,
                        BackgroundColor = textBoxSE.BackgroundColor,
                        X = textBoxSE.X,
                        Y = textBoxSE.Y,
                        Width = textBoxSE.Width,
                        Height = textBoxSE.Height,
                        FontResource = textBoxSE.FontResource,
                        Text = textBoxSE.Text
                    };

                InsertInRegardsToGuiProperties(textBox, frame, IsolationThreads.FrameRenderMaster);
            }
        }
    }

    /// <summary>
    /// Mutable record with public fields; nothing here checks for null text or font.
    /// </summary>
    public class TextBoxSceneEntity
    {
        public string Text;
        public FontResource FontResource;
        public Float4 TextMargin;

        public int X, Y;
        public int Width, Height;
        public Float4 ForegroundColor, BackgroundColor;
        public float ZOrder;

    }
}
