/*
 * Five GUI render pools, valued 0 to 4 in the order listed.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public enum GuiRenderPool
    {
        BeginAA,
        AA,
        EndAA,
        PostAA,
        Final,
    }
}
