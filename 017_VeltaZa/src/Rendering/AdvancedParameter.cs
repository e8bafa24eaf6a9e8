/*
 * Wraps one parameter of a Direct3D9 effect and resolves its handle in OnLoadContent, either at
 * top level, inside a named struct parameter, or inside one element of it. Values and textures are
 * written only when the caller's attribute flags overlap the parameter's Usage. Handle stays null
 * until OnLoadContent runs, and OnUnloadContent or Dispose releases it, so writes are meaningful
 * only between a load and the next unload.
 */
using System.Diagnostics;
using VeltaZa.Core.Components;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using DXEffect = SlimDX.Direct3D9.Effect;

namespace VeltaZa.Rendering
{
    [DebuggerDisplay("Name = {Name} {m_structParameterName == null ? \"\" : \", Structure = \" + m_structParameterName,nq}, Usage = {Usage}")]
    public sealed class AdvancedParameter : IResource
    {
        private readonly DXEffect m_effect;
        private readonly string m_structParameterName;
        private readonly int m_elementIndex;

        public string Name { get; private set; }

        public EffectHandle Handle { get; private set; }

        public AdvancedEffectAttributes Usage { get; private set; }

        /// <summary>
        /// A null or blank structParameterName means the parameter is looked up at the top level of
        /// the effect, and an elementIndex below zero means no array element is selected; the
        /// shorter constructors pass -1 for this.
        /// </summary>
        public AdvancedParameter(DXEffect effect, string name, string structParameterName, int elementIndex, AdvancedEffectAttributes usage)
        {
            m_effect = effect;
            m_structParameterName = structParameterName;
            m_elementIndex = elementIndex;

            Name = name;
            Usage = usage;
        }

        public AdvancedParameter(DXEffect effect, string name, string structParameterName, AdvancedEffectAttributes usage)
            : this(effect, name, structParameterName, -1, usage)
        {
        }

        public AdvancedParameter(DXEffect effect, string name, AdvancedEffectAttributes usage)
            : this(effect, name, null, -1, usage)
        {
        }

        public void SetValue<T>(AdvancedEffectAttributes attributes, T value)
            where T : struct
        {
            // The test is a bitwise overlap, not equality: with Usage holding two flags, a call
            // that passes just one of them still writes the value.
            if ((attributes & Usage) != 0)
                m_effect.SetValue(Handle, value);
        }

        /// <summary>
        /// Returns whether the texture was written, so the caller can tell that this parameter
        /// ignored the given attributes.
        /// </summary>
        public bool SetTexture(AdvancedEffectAttributes attributes, BaseTexture value)
        {
            if ((attributes & Usage) != 0)
            {
                m_effect.SetTexture(Handle, value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing is done here because the handle depends on the loaded effect and is resolved in
        /// OnLoadContent.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
        }

        public void OnLoadContent()
        {
            // A null parent handle makes GetParameter search the effect's top-level parameters.
            EffectHandle structHandle = string.IsNullOrWhiteSpace(m_structParameterName) ? null : m_effect.GetParameter(null, m_structParameterName);
            if (m_elementIndex >= 0)
            {
                // The element handle replaces the struct handle, so the final lookup of Name
                // happens inside that single element.
                structHandle = m_effect.GetParameterElement(structHandle, m_elementIndex);
            }
            Handle = m_effect.GetParameter(structHandle, Name);
            // The struct or element handle is only needed for the lookup and is disposed here;
            // only Handle is kept.
            if (structHandle != null)
            {
                structHandle.Dispose();
            }
        }

        public void OnUnloadContent()
        {
            ReleaseResources();
        }

        public void Dispose()
        {
            ReleaseResources();
        }

        /// <summary>
        /// Setting Handle to null after disposing it means a second call, for example Dispose after
        /// OnUnloadContent, does nothing.
        /// </summary>
        private void ReleaseResources()
        {
            if (Handle != null)
            {
                Handle.Dispose();
                Handle = null;
            }
        }
    }
}
