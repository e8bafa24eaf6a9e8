/*
 * Implements two script commands that copy a value from a named effect parameter into the owning
 * SasEffect's clear settings: one reads the clear color as a Float4, the other the clear depth as
 * a float. Each keeps its raw command text from the constructor and parses it only in Initialize.
 * There the parameter is looked up by name in the compiled effect and its value is read once. Do
 * writes that stored copy to SasEffect.ClearColor or ClearDepth, where later Clear commands use
 * it, so changes made to the effect parameter after Initialize are not seen.
 */
using System;

using GalmeRel;

namespace VeltaZa.Rendering.Sas.Commands
{
    public class ClearSetColorCommand : SasScriptCommandBase
    {
        private readonly string m_commandString;

        #region For Command

        public const string COMMAND_NAME = "ClearSetColor";


        /// <summary>
        /// Filled only by Initialize, from the effect parameter named in the command.
        /// </summary>
        private Float4 m_clearColor;

        public ClearSetColorCommand( SasEffect sasEffect, ICommandOwner owner, string commandString )
            : base( sasEffect, owner, commandString )
        {
            m_commandString = commandString;
        }

        #endregion

        #region Overrides

        public override void Begin()
        { }

        public override void Do( ref int jumpOffset )
        {
            base.Do( ref jumpOffset );

            // Overwrites the color used by every later Clear command of this effect until another
            // ClearSetColor runs.
            SasEffect.ClearColor = m_clearColor;
        }

        public override void End()
        { }

        #region

        public override void Initialize( Core.Rendering.GraphicsDeviceManager graphicsDeviceManager )
        {
            // Requires exactly a name and a value, the value being the effect parameter's name. A
            // missing value leaves one piece and throws.
            string[] commandStringArray = m_commandString.Split( new string[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries );
            if ( commandStringArray.Length != 2 )
            {
                throw new Exception( String.Format( "Command {0} is incorrect.", m_commandString ) );
            }

            // Looks the name up as a top-level parameter of the compiled effect, so
            // SasEffect.Effect must exist before this runs. The handle is disposed once the value
            // has been read.
            using ( SlimDX.Direct3D9.EffectHandle handle = SasEffect.Effect.GetParameter( null, commandStringArray[1] ) )
            {
                if ( handle == null )
                {
                    throw new Exception( String.Format( "Could not find parameter {0} in effect {1}. Command {2} is incorrect.", commandStringArray[1], SasEffect.Name, m_commandString ) );
                }
                m_clearColor = SasEffect.Effect.GetValue<Float4>( handle );
            }
        }

        public override void OnLoadContent()
        { }

        public override void OnUnloadContent()
        { }

        public override void Dispose()
        { }

        #endregion

        #endregion
    }

    public class ClearSetDepthCommand : SasScriptCommandBase
    {
        private readonly string m_commandString;

        #region For Command

        public const string COMMAND_NAME = "ClearSetDepth";


        /// <summary>
        /// Filled only by Initialize, from the float effect parameter named in the command.
        /// </summary>
        private float m_clearDepth;

        public ClearSetDepthCommand( SasEffect sasEffect, ICommandOwner owner, string commandString )
            : base( sasEffect, owner, commandString )
        {
            m_commandString = commandString;
        }

        #endregion

        #region Overrides

        public override void Begin()
        { }

        public override void Do( ref int jumpOffset )
        {
            base.Do( ref jumpOffset );

            // Overwrites the depth used by every later Clear command of this effect until another
            // ClearSetDepth runs.
            SasEffect.ClearDepth = m_clearDepth;
        }

        public override void End()
        { }

        #region

        public override void Initialize( Core.Rendering.GraphicsDeviceManager graphicsDeviceManager )
        {
            string[] commandStringArray = m_commandString.Split( new string[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries );
            if ( commandStringArray.Length != 2 )
            {
                throw new Exception( String.Format( "Command {0} is incorrect.", m_commandString ) );
            }

            // Same lookup as the color command, but the value is read as a single float.
            using ( SlimDX.Direct3D9.EffectHandle handle = SasEffect.Effect.GetParameter( null, commandStringArray[1] ) )
            {
                if ( handle == null )
                {
                    throw new Exception( String.Format( "Could not find parameter {0} in effect {1}. Command {2} is incorrect.", commandStringArray[1], SasEffect.Name, m_commandString ) );
                }
                m_clearDepth = SasEffect.Effect.GetValue<float>( handle );
            }
        }

        public override void OnLoadContent()
        { }

        public override void OnUnloadContent()
        { }

        public override void Dispose()
        { }

        #endregion

        #endregion
    }
}
