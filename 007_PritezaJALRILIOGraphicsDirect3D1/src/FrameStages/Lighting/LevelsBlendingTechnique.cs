/*
 * Blend choices: Simple, three SATBox quality levels, and Bokeh.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public enum LevelsBlendingTechnique
    {
        Simple,
        SATBoxLQ,
        SATBoxMQ,
        SATBoxHQ,
        Bokeh,
    }
}
