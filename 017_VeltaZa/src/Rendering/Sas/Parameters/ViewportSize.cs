/*
 * Feeds the back buffer's pixel width and height to the effect as a Float2, and writes the
 * parameter again only when the size has changed since the last update.
 */
using VeltaZa.Core.Rendering;
using GalmeRel;

namespace VeltaZa.Rendering.Sas.Parameters
{
    public class ViewportSize : SasParameter
    {
        public const string SEMANTIC_NAME = "VIEWPORTPIXELSIZE";

        public ViewportSize(SasEffect sasEffect, int structIndex, int parameterIndex)
            : base(sasEffect, structIndex, parameterIndex)
        {

        }

        public override void SetValue<T>(T value)
        {
            base.SetValue(value);
        }

        public override void UpdateValue()
        {
            var info = SasEffect.BackBuffer.Description;
            Float2 oldValue = (Float2)m_value;
            // For example, an 800x600 back buffer gives (800, 600). If the cached value already
            // equals that, the flag is set to false, even if a setter marked it dirty, and
            // base.UpdateValue writes nothing.
            Float2 value = new Float2(info.Width, info.Height);
            m_needUpdateValue = oldValue != value;
            m_value = value;
            base.UpdateValue();
        }
    }
}
