/*
 * Implements the script command that clears one buffer of the current render target set. The
 * constructor turns the command's value into a clear target once. Each Do then issues one device
 * clear. It uses the color and depth last stored on the owning SasEffect, which the ClearSetColor
 * and ClearSetDepth commands write.
 */
using System;

using VeltaZa.Core.Rendering;
using VeltaZa.Tools;

namespace VeltaZa.Rendering.Sas.Commands
{
    public class ClearCommand : SasScriptCommandBase
    {
        #region For Command

        public const string COMMAND_NAME = "Clear";


        private readonly ClearTarget m_clearTarget = ClearTarget.Color;

        private enum ClearTarget { Color, Depth, Stencil };

        public ClearCommand( SasEffect sasEffect, ICommandOwner owner, string commandString )
            : base( sasEffect, owner, commandString )
        {
            // The command must split into exactly a name and a value. Empty pieces are dropped, so
            // a command with nothing after the separator yields one piece and is rejected here.
            string[] commandStringArray = commandString.Split( new string[] { CommandNameValueMark }, StringSplitOptions.RemoveEmptyEntries );
            if ( commandStringArray.Length != 2 )
            {
                throw new ArgumentException( String.Format( "Command {0} is incorrect.", commandString ), "commandString" );
            }

            try
            {
                // The match ignores case, so a value of "depth" selects Depth. An unknown name
                // makes Enum.Parse throw ArgumentException, which is rethrown with the command
                // text.
                m_clearTarget = (ClearTarget) Enum.Parse( typeof( ClearTarget ), commandStringArray[1], true );
            }
            catch ( ArgumentException )
            {
                throw new ArgumentException( String.Format( "Could not find parameter {0} in effect {1}. Command {2} is incorrect.", commandStringArray[1], SasEffect.Name, commandString ), "commandString" );
            }
        }

        #endregion

        #region Overrides

        public override void Begin()
        { }

        public override void Do( ref int jumpOffset )
        {
            base.Do( ref jumpOffset );

            SlimDX.Direct3D9.Device device = SasEffect.Effect.Device;

            SlimDX.Direct3D9.ClearFlags clearFlags;
            // Maps the target onto a single Direct3D 9 clear flag, so one Clear command clears
            // only one buffer. Clearing both color and depth takes two commands.
            switch ( m_clearTarget )
            {
                case ClearTarget.Color:
                    clearFlags = SlimDX.Direct3D9.ClearFlags.Target;
                    break;
                case ClearTarget.Depth:
                    clearFlags = SlimDX.Direct3D9.ClearFlags.ZBuffer;
                    break;
                case ClearTarget.Stencil:
                    clearFlags = SlimDX.Direct3D9.ClearFlags.Stencil;
                    break;
                default:
                    clearFlags = SlimDX.Direct3D9.ClearFlags.None;
                    break;
            }

            // Color and depth are passed on every call, but the device only applies the value for
            // the flagged buffer. The stencil value is always 0, and no rectangles are given, so
            // the whole viewport is cleared.
            device.Clear(
                clearFlags,
                SlimDXGalmeRelExtensibility.ToSlimDXColor4( SasEffect.ClearColor ),
                SasEffect.ClearDepth,
                0
            );
        }

        public override void End()
        { }

        #region

        public override void Initialize( GraphicsDeviceManager graphicsDeviceManager )
        { }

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
