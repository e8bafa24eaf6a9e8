/*
 * Represents one technique of a SasEffect: its handle, description, passes, command script and the
 * effect parameters it lists. Initialize finds the technique by index, creates one SasPass per
 * pass and parses the technique's Script annotation. It then initializes the passes before its own
 * script. Begin, Perform and End are forwarded to the script, and SasEffect calls them from
 * BeginScene, Draw and EndScene. The handle is released on unload and dispose and looked up again
 * by name on the next OnLoadContent, which also rebuilds the parameter list.
 */
using System;
using System.Collections.ObjectModel;

using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.Sas.Commands;
using VeltaZa.Rendering.Sas.Parameters;
using VeltaZa.Scene;

namespace VeltaZa.Rendering.Sas
{
    public class SasTechnique : ICommandOwner, VeltaZa.Core.Components.IResource, IDisposable
    {
        private const string TECHNIQUE_ANNOTATION_PARAMETERS = "Parameters";
        /// <summary>
        /// Separates the names in the Parameters annotation; SasParser.GetTechniqueParameters
        /// splits on it.
        /// </summary>
        public const char TECHNIQUE_PARAMATERS_SEPARATE_MARK = ';';

        private readonly SasEffect m_effect;

        /// <summary>
        /// Position of the technique in the effect; only the lookup in Initialize uses it.
        /// </summary>
        private int Index { get; set; }

        public string Name
        {
            get;
            private set;
        }

        public SlimDX.Direct3D9.EffectHandle Handle
        {
            get;
            private set;
        }

        public SlimDX.Direct3D9.TechniqueDescription Description
        {
            get;
            private set;
        }

        public SasParametersScript Script
        {
            get;
            private set;
        }

        public VeltaZa.Core.Components.ResourceCollection<SasPass> Passes
        {
            get;
            private set;
        }

        public Collection<SasParameter> Parameters
        {
            get;
            private set;
        }

        /// <summary>
        /// The current pass. SasPass.Perform sets it, and it keeps pointing at the last pass
        /// performed.
        /// </summary>
        public SasPass Pass
        {
            get;
            set;
        }

        public SasTechnique( SasEffect effect, int index )
        {
            m_effect = effect;
            Index = index;
        }

        public void Begin()
        {
            Script.Begin();
        }

        public void Perform()
        {
            Script.Perform();
        }

        public void End()
        {
            Script.End();
        }

        #region Overrides

        public void Initialize( GraphicsDeviceManager graphicsDeviceManager )
        {
            Handle = m_effect.Effect.GetTechnique( Index );
            if ( Handle == null )
            {
                throw new Exception( String.Format( "Effect does not contain technique by name {0}", Name ) );
            }

            Description = m_effect.Effect.GetTechniqueDescription( Handle );
            Name = Description.Name;

            Passes = new Core.Components.ResourceCollection<SasPass>();
            // Creates one pass object per pass the description reports; their handles and scripts
            // come later, from Passes.Initialize.
            for ( int passIndex = 0; passIndex < Description.Passes; passIndex++ )
            {
                Passes.Add( new SasPass( m_effect, this, passIndex ) );
            }

            using ( SlimDX.Direct3D9.EffectHandle annotationHandle = m_effect.Effect.GetAnnotation( Handle, "Script" ) )
            {
                // A technique without a Script annotation gets an empty script.
                string scriptString = (annotationHandle == null) ? String.Empty : m_effect.Effect.GetString( annotationHandle );
                Script = SasParser.GetCommandOwnerScript( m_effect, this, scriptString );
            }

            // Passes are initialized before the technique's own script.
            Passes.Initialize( graphicsDeviceManager );
            Script.Initialize( graphicsDeviceManager );
        }

        public void OnLoadContent()
        {
            // After OnUnloadContent the handle is null, so it is fetched again by the name saved
            // in Initialize.
            if ( Handle == null )
            {
                Handle = m_effect.Effect.GetTechnique( Name );
            }

            Script.OnLoadContent();
            Passes.OnLoadContent();

            using ( SlimDX.Direct3D9.EffectHandle annotationHandle = m_effect.Effect.GetAnnotation( Handle, TECHNIQUE_ANNOTATION_PARAMETERS ) )
            {
                // The list is rebuilt on every load. A technique without a Parameters annotation
                // gets an empty list, and Parameters stays null until the first OnLoadContent.
                Parameters = (annotationHandle == null)
                    ? new Core.Components.ResourceCollection<SasParameter>()
                    : new Core.Components.ResourceCollection<SasParameter>( SasParser.GetTechniqueParameters( m_effect.Effect.GetString( annotationHandle ), m_effect ) );
            }
        }

        public void OnUnloadContent()
        {
            // The handle is released first, so it is fetched anew on the next load.
            ReleaseEffectHandles();
            Script.OnUnloadContent();
            Passes.OnUnloadContent();
        }

        public void Dispose()
        {
            ReleaseEffectHandles();
            Script.Dispose();
            Passes.Dispose();
        }

        #endregion

        #region For Private

        private void ReleaseEffectHandles()
        {
            // The null check makes a second release, such as Dispose after OnUnloadContent, do
            // nothing.
            if ( Handle != null )
            {
                Handle.Dispose();
                Handle = null;
            }
        }

        #endregion
    }
}
