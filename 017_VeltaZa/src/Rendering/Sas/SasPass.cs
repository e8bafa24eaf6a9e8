/*
 * Represents one pass of a technique together with the command script read from that pass's Script
 * annotation. Initialize finds the pass by index under the owning technique's handle, takes its
 * name, and parses and initializes the script. Perform marks this pass as the technique's current
 * pass and runs the script. Load, unload and dispose are forwarded to the script, which is null
 * until Initialize runs, so Initialize must come first.
 */
using System;

using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.Sas.Commands;
using VeltaZa.Rendering.Sas.Parameters;

namespace VeltaZa.Rendering.Sas
{
    public class SasPass : ICommandOwner, VeltaZa.Core.Components.IResource, IDisposable
    {
        private readonly SasEffect m_effect;
        private readonly SasTechnique m_technique;

        public int Index
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public SasParametersScript Script
        {
            get;
            private set;
        }

        public SasPass( SasEffect effect, SasTechnique technique, int index )
        {
            m_effect = effect;
            m_technique = technique;

            Index = index;
        }

        public void Perform()
        {
            // Set first, so that while the script runs the technique's Pass refers to this pass.
            m_technique.Pass = this;
            Script.Perform();
        }

        #region

        public void Initialize( GraphicsDeviceManager graphicsDeviceManager )
        {
            // Needs the technique's handle, which SasTechnique.Initialize sets before it
            // initializes its passes. A pass index that does not exist throws.
            using ( SlimDX.Direct3D9.EffectHandle handle = m_effect.Effect.GetPass( m_technique.Handle, Index ) )
            {
                if ( handle == null )
                {
                    throw new Exception( String.Format( "Technique {0} does not contain pass by index {1}", m_technique.Name, Index ) );
                }

                SlimDX.Direct3D9.PassDescription passDescription = m_effect.Effect.GetPassDescription( handle );

                Name = passDescription.Name;

                using ( SlimDX.Direct3D9.EffectHandle annotationHandle = m_effect.Effect.GetAnnotation( handle, "Script" ) )
                {
                    // A pass with no Script annotation gets an empty script.
                    string scriptString = (annotationHandle == null) ? String.Empty : m_effect.Effect.GetString( annotationHandle );
                    Script = SasParser.GetCommandOwnerScript( m_effect, this, scriptString );
                }
            }

            // The script is initialized only after parsing has finished and the pass handles have
            // been disposed.
            Script.Initialize( graphicsDeviceManager );
        }

        public void OnLoadContent()
        {
            Script.OnLoadContent();
        }

        public void OnUnloadContent()
        {
            Script.OnUnloadContent();
        }

        public void Dispose()
        {
            Script.Dispose();
        }

        #endregion
    }
}
