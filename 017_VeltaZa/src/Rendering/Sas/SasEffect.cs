/*
 * Wraps one compiled Direct3D 9 effect together with the techniques, parameters and script state
 * parsed from it. Initialize compiles the effect by name, creates one SasTechnique per technique
 * and parses the parameters through SasParser. It then makes sure a StandardGlobal exists and
 * makes the first technique of its script the active one. A frame runs BeginScene, then Draw
 * calls, then EndScene; Draw refreshes every parameter value and runs the active technique between
 * Effect.Begin and End. The screen buffers list is disposed and emptied when the buffer size
 * changes, on content unload and on dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Rendering.Sas.Parameters;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Scene;
using GalmeRel;
using Format = SlimDX.Direct3D9.Format;
using Rectangle = System.Drawing.Rectangle;
using ResourceUsage = SlimDX.Direct3D9.Usage;

namespace VeltaZa.Rendering.Sas
{
    public class SasEffect : EffectWrapper
    {
        #region Private members

        /// <summary>
        /// Size of the previous Draw's buffer. It starts as 0 by 0, so the first Draw always counts
        /// as a resize.
        /// </summary>
        private Size m_lastSize;
        #endregion

        #region Public properties

        public SasTechnique Technique { get; set; }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>
        /// The resources.
        /// </value>
        public ResourceCollection<SasTechnique> Techniques { get; private set; }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>
        /// The resources.
        /// </value>
        public ResourceCollection<SasParameter> Parameters { get; private set; }

        public StandardGlobal StandardGlobal { get; private set; }
        public Effect Effect { get; private set; }

        public MeshHolder Geometry { get; private set; }
        public RenderQuad Buffer { get; private set; }

        /// <summary>
        /// Written by the ClearSetColor and ClearSetDepth commands and read by Clear commands while
        /// a technique runs.
        /// </summary>
        public Float4 ClearColor { get; set; }
        public float ClearDepth { get; set; }


        public Surface BackBuffer { get; private set; }
        public Surface DepthStencil { get; private set; }

        public List<ScreenBuffer> ScreenBuffers { get; private set; }

        /// <summary>
        /// Has one slot per render target the device can bind at once; Initialize sizes it from the
        /// device capabilities.
        /// </summary>
        internal ScreenBuffer[] ScreenBufferRenderTargets { get; private set; }

        /// <summary>
        /// True only inside Draw. The outer finally resets it even if a parameter update or the
        /// technique throws, and it clears Buffer and Geometry the same way.
        /// </summary>
        public bool IsRendering { get; private set; }

        #endregion

        public SasEffect( string name )
            : base( name )
        {
            Name = name;

            ScreenBuffers = new List<ScreenBuffer>();
        }

        public override void Begin( SceneGraph sceneGraph, DrawingObject drawingObject )
        {
            base.Begin( sceneGraph, drawingObject );

            // After the base call, the effect is begun and ended once without drawing any pass.
            Effect.Begin( FX.None );
            Effect.End();
        }

        #region Overrides

        public override void Initialize( GraphicsDeviceManager graphicsDeviceManager )
        {
            base.Initialize( graphicsDeviceManager );

            ScreenBufferRenderTargets = new ScreenBuffer[graphicsDeviceManager.Direct3D9.Device.Capabilities.SimultaneousRTCount];

            #region Effect

            Effect = PritezaEngine.Instance.EffectManager.Compile( Name, null );

            #endregion Effect

            #region Load techniques

            // The technique objects exist before parameters are parsed, but their names and
            // handles are set only later, by Techniques.Initialize.
            Techniques = new ResourceCollection<SasTechnique>();
            for ( int techniqueIndex = 0; techniqueIndex < Effect.Description.Techniques; techniqueIndex++ )
            {
                Techniques.Add( new SasTechnique( this, techniqueIndex ) );
            }

            #endregion Load techniques

            #region Load parameters

            Parameters = new ResourceCollection<SasParameter>( new List<SasParameter>( SasParser.GetParameters( this ) ) );
            // Uses the first parameter with the STANDARDSGLOBAL semantic. If the effect has none,
            // a StandardGlobal with indices -1, -1 is added so the active technique can still be
            // chosen from it.
            StandardGlobal = (StandardGlobal) Parameters.FirstOrDefault( p => p is StandardGlobal );
            if ( StandardGlobal == null )
            {
                StandardGlobal = new StandardGlobal( this, -1, -1 );
                Parameters.Add( StandardGlobal );
            }

            Parameters.Initialize( graphicsDeviceManager );

            #endregion Load parameters

            #region Load technique

            Techniques.Initialize( graphicsDeviceManager );

            #endregion Load technique

            // The active technique defaults to the first entry of the standard global's script.
            Technique = StandardGlobal.Script[0];
        }

        public override void OnLoadContent()
        {
            base.OnLoadContent();

            // OnResetDevice and OnLostDevice are the Direct3D 9 effect's device-reset pair, and
            // they bracket the techniques' and parameters' own load and unload.
            Effect.OnResetDevice();
            Techniques.OnLoadContent();
            Parameters.OnLoadContent();
        }

        public override void OnUnloadContent()
        {
            base.OnUnloadContent();

            Effect.OnLostDevice();
            Techniques.OnUnloadContent();
            Parameters.OnUnloadContent();

            // Screen buffers are disposed here too, so none survive a content unload.
            ReleaseScreenBuffers();
        }

        public override void Dispose()
        {
            base.Dispose();

            Effect.Dispose();

            foreach ( SasTechnique technique in Techniques )
            {
                technique.Dispose();
            }

            foreach ( SasParameter parameter in Parameters )
            {
                parameter.Dispose();
            }

            ReleaseScreenBuffers();
        }

        #endregion Overrides

        /// <summary>
        /// Stores the surfaces until EndScene clears them and starts the active technique's script.
        /// Technique must already be set, as Initialize does.
        /// </summary>
        public void BeginScene( Surface backBuffer, Surface depthStencil )
        {
            BackBuffer = backBuffer;
            DepthStencil = depthStencil;
            Technique.Begin();
        }

        public void Draw( RenderQuad buffer, MeshHolder geometry = null )
        {
            var device = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9;

            try
            {
                IsRendering = true;
                Geometry = geometry;
                Buffer = buffer;

                // Every parameter recomputes its value before the technique runs.
                foreach ( var parameter in Parameters )
                {
                    parameter.UpdateValue();
                }

                var bufferSize = new Size( buffer.Width, buffer.Height );
                // Example: drawing to an 800x600 quad after a 1024x768 one disposes every screen
                // buffer and records 800x600.
                if ( m_lastSize != bufferSize )
                {
                    /// Resized, release allocated ScreenBuffers
                    ReleaseScreenBuffers();
                    m_lastSize = bufferSize;
                }

                // The technique is selected on each call, so changing Technique between draws
                // takes effect on the next Draw.
                Effect.Technique = Technique.Handle;

                try
                {
                    Effect.Begin( FX.None );

                    Technique.Perform();
                }
                finally
                {
                    // End runs even if Perform throws, which keeps Effect.Begin and End paired.
                    Effect.End();
                }
            }
            finally
            {
                Buffer = null;
                Geometry = null;
                IsRendering = false;
            }
        }

        public void EndScene()
        {
            Technique.End();
            BackBuffer = null;
            DepthStencil = null;
        }

        /// <summary>
        /// Disposes each buffer and empties the list, so a second call finds nothing to dispose.
        /// </summary>
        private void ReleaseScreenBuffers()
        {
            foreach ( var sb in ScreenBuffers )
            {
                sb.Dispose();
            }

            ScreenBuffers.Clear();
        }
    }
}
