/*
 * Plain data record that pairs a RenderViewFlags value with an on/off state and a display text;
 * the constructor only copies its three arguments into the public fields.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public struct DiagnosticsBufferDrawingEntity
    {
        public RenderViewFlags DiagnosticsBufferKind;
        public bool IsActive;
        public string Text;


        public DiagnosticsBufferDrawingEntity(RenderViewFlags diagnosticsBufferKind, bool isActive, string text)
        {
            DiagnosticsBufferKind = diagnosticsBufferKind;
            IsActive = isActive;
            Text = text;
        }
    }
}
