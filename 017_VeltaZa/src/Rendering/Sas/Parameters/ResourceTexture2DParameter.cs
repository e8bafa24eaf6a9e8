/*
 * Binds a 2D texture effect parameter to a texture looked up by name. Initialize reads the name
 * from the parameter's ResourceName annotation, gets a holder for it from the engine's texture
 * manager and sets that texture on the effect. UpdateValue sets it again on every call, and
 * Dispose hands the holder back to the manager.
 */
using System;
using SlimDX.Direct3D9;
using VeltaZa.Mediate;
using VeltaZa.Scene;

namespace VeltaZa.Rendering.Sas.Parameters
{
    public class ResourceTexture2DParameter : SasParameter
    {
        private const string ANNOTATION_RESOURCE_NAME = "ResourceName";
        public const string SEMANTIC_NAME = "RESOURCE_TEXTURE_2D";
        private Texture2DHolder m_textureHolder;

        public ResourceTexture2DParameter(SasEffect sasEffect, int structIndex, int parameterIndex)
            : base(sasEffect, structIndex, parameterIndex)
        {

        }

        public override void Initialize(VeltaZa.Core.Rendering.GraphicsDeviceManager graphicsDeviceManager)
        {
            // This must run first, because the base call resolves Handle, and both the annotation
            // lookup and SetTexture below depend on it.
            base.Initialize(graphicsDeviceManager);
            using (var resourceNameAnnota = SasEffect.Effect.GetAnnotation(Handle, ANNOTATION_RESOURCE_NAME))
            {
                if (resourceNameAnnota == null)
                {
                    // A missing annotation is fatal, since the parameter has no other source for
                    // the resource name.
                    throw new Exception(string.Format("Effect parameter does not contain {0} annotation.", ANNOTATION_RESOURCE_NAME));
                }
                string resourceName = SasEffect.Effect.GetString(resourceNameAnnota);
                m_textureHolder = PritezaEngine.Instance.TextureManager.GetTexture(resourceName, false);
            }
            SasEffect.Effect.SetTexture(Handle, m_textureHolder.Texture);
        }

        public override void UpdateValue()
        {
            // This ignores m_needUpdateValue and skips RefreshValue, so the holder's current
            // Texture is written on every call, even if it changed after Initialize.
            SasEffect.Effect.SetTexture(Handle, m_textureHolder.Texture);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Returns the holder obtained in Initialize to the manager, then drops the reference.
            PritezaEngine.Instance.TextureManager.RemoveTexture(m_textureHolder);
            m_textureHolder = null;
        }

    }
}
