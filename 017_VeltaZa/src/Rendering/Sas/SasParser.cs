/*
 * Turns the annotations of a compiled Direct3D 9 effect into the SAS object model. GetParameters
 * walks the effect's top-level parameters and maps each one to a parameter class by semantic or by
 * type, recursing into its members. GetCommandOwnerScript splits a technique's or pass's Script
 * annotation into command objects in source order. The annotation readers fill out-parameters with
 * UI hints, or with the standard global's script class, order, output and technique list, and keep
 * defaults for anything missing or unparseable. GetTechniqueParameters resolves a list of
 * parameter names against the effect's parsed parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.Sas.Commands;
using VeltaZa.Rendering.Sas.Parameters;
using VeltaZa.Scene;

namespace VeltaZa.Rendering.Sas
{
    public static class SasParser
    {
        public static SasParametersScript GetCommandOwnerScript( SasEffect effect, ICommandOwner commandOwner, string scriptString )
        {
            SasParametersScript sasParametersScript = new SasParametersScript();

            // Empty pieces between command marks are dropped, so a trailing mark adds no command.
            string[] commandOwnerScriptCommandStringArray = scriptString.Split( new string[] { SasScriptCommandBase.CommandMark }, StringSplitOptions.RemoveEmptyEntries );
            foreach ( string commandOwnerScriptCommandString in commandOwnerScriptCommandStringArray )
            {
                // Unlike the split on command marks, this split keeps empty pieces. A command with
                // an empty value still yields two parts and passes the check below, while a piece
                // containing two name-value marks gives three parts and throws.
                string[] commandOwnerScriptCommandStringInArray = commandOwnerScriptCommandString.Split( new string[] { SasScriptCommandBase.CommandNameValueMark }, StringSplitOptions.None );

                if ( commandOwnerScriptCommandStringInArray.Length != 2 )
                {
                    throw new ArgumentException( String.Format( "Command forma is incorrect: {0}.", commandOwnerScriptCommandString ), "scriptString" );
                }

                SasScriptCommandBase command;
                // Names match case-sensitively. The bare RenderColorTarget name and its four
                // numbered forms all create the same command type, which receives the full command
                // text.
                switch ( commandOwnerScriptCommandStringInArray[0] )
                {
                    case "Pass":
                        // The owner is converted with "as", so a pass owner reaches the command as
                        // null instead of throwing. ScriptExternal below uses a cast, which throws
                        // InvalidCastException when the owner is not a technique.
                        command = new PassCommand( effect, commandOwner as SasTechnique, commandOwnerScriptCommandString );
                        break;
                    case "RenderColorTarget":
                    case "RenderColorTarget0":
                    case "RenderColorTarget1":
                    case "RenderColorTarget2":
                    case "RenderColorTarget3":
                        command = new RenderColorTargetCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "RenderDepthStencilTarget":
                        command = new RenderDepthStencilTargetCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case ClearSetColorCommand.COMMAND_NAME:
                        command = new ClearSetColorCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case ClearSetDepthCommand.COMMAND_NAME:
                        command = new ClearSetDepthCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case ClearCommand.COMMAND_NAME:
                        command = new ClearCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "Draw":
                        command = new DrawCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "LoopByCount":
                        command = new LoopByCountCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "LoopGetIndex":
                        command = new LoopGetIndexCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "LoopEnd":
                        command = new LoopEndCommand( effect, commandOwner, commandOwnerScriptCommandString );
                        break;
                    case "ScriptExternal":
                        command = new ScriptExternalCommand( effect, (SasTechnique) commandOwner, commandOwnerScriptCommandString );
                        break;
                    default:
                        // Unrecognized command names are skipped without error.
                        continue;
                }

                // Commands are appended in the order they appear in the script.
                sasParametersScript.Commands.Add( command );
            }

            return sasParametersScript;
        }

        public static IEnumerable<SasParameter> GetParameters( SasEffect sasEffect )
        {
            // This is a lazy iterator: nothing is read from the effect until the caller enumerates
            // it, and each enumeration reads every parameter again. Top-level parameters use
            // struct index -1, and a null result marks an unsupported parameter, which is skipped.
            for ( int parameterIndex = 0; parameterIndex < sasEffect.Effect.Description.Parameters; parameterIndex++ )
            {
                SasParameter sasParameter = GetParameter( sasEffect, -1, parameterIndex );
                if ( sasParameter != null )
                {
                    yield return sasParameter;
                }
            }
        }
        private static SasParameter GetParameter( SasEffect sasEffect, int structIndex, int parameterIndex )
        {
            SasParameter parameter = null;

            // A negative struct index marks a top-level parameter, looked up with a null parent
            // handle; otherwise the parent is fetched by its top-level index. Both handles are
            // disposed before the method returns.
            using ( SlimDX.Direct3D9.EffectHandle structHandle = ( structIndex >= 0 ) ? sasEffect.Effect.GetParameter( null, structIndex ) : null )
            {
                using ( SlimDX.Direct3D9.EffectHandle handle = sasEffect.Effect.GetParameter( structHandle, parameterIndex ) )
                {
                    SlimDX.Direct3D9.ParameterDescription parameterDescription = sasEffect.Effect.GetParameterDescription( handle );

                    // Known semantics take priority: a parameter with one of these four semantics
                    // gets its own class whatever its type or element count.
                    switch ( parameterDescription.Semantic )
                    {
                        case "STANDARDSGLOBAL":
                            parameter = new StandardGlobal( sasEffect, structIndex, parameterIndex );
                            break;
                        case "VIEWPORTPIXELSIZE":
                            parameter = new ViewportSize( sasEffect, structIndex, parameterIndex );
                            break;
                        case "RESOURCE_TEXTURE_2D":
                            parameter = new ResourceTexture2DParameter( sasEffect, structIndex, parameterIndex );
                            break;
                        case "CONVERTPIXELSTOTEXELS":
                            parameter = new ConvertPixelToTexel( sasEffect, structIndex, parameterIndex );
                            break;
                        default:
                            {
                                // An array parameter (more than one element) without a known
                                // semantic yields null.
                                if ( parameterDescription.Elements > 1 )
                                {
                                    break;
                                }

                                // Only these scalar, string and texture types become a plain
                                // SasParameter; any other type yields null.
                                switch ( parameterDescription.Type )
                                {
                                    case SlimDX.Direct3D9.ParameterType.Bool:
                                    case SlimDX.Direct3D9.ParameterType.Int:
                                    case SlimDX.Direct3D9.ParameterType.Float:
                                    case SlimDX.Direct3D9.ParameterType.String:
                                    case SlimDX.Direct3D9.ParameterType.Texture:
                                    case SlimDX.Direct3D9.ParameterType.Texture1D:
                                    case SlimDX.Direct3D9.ParameterType.Texture2D:
                                    case SlimDX.Direct3D9.ParameterType.Texture3D:
                                    case SlimDX.Direct3D9.ParameterType.TextureCube:
                                        parameter = new SasParameter( sasEffect, structIndex, parameterIndex );

                                        // Members are parsed with this parameter's index as the
                                        // struct index. Each result is added as returned, null
                                        // included.
                                        for ( int structMemberIndex = 0; structMemberIndex < parameterDescription.StructMembers; structMemberIndex++ )
                                        {
                                            SasParameter sasParameter = GetParameter( sasEffect, parameterIndex, structMemberIndex );
                                            parameter.Members.Add( sasParameter );
                                        }

                                        break;
                                    default:
                                        break;
                                }

                                break;
                            }
                    }
                }
            }

            return parameter;
        }

        /// <summary>
        /// Each annotation is read in its own try block, so an ArgumentException from one leaves
        /// that output at its default while the rest are still read. A null parameter handle
        /// returns all defaults: None, an empty name, and 0 for step, min and max.
        /// </summary>
        public static void GetParameterUIAnnotationData( SasEffect sasEffect, SlimDX.Direct3D9.EffectHandle parameterHandle, out UIWidget uiWidget, out string uiName, out float uiStep, out float uiMin, out float uiMax )
        {
            uiWidget = UIWidget.None;
            uiName = String.Empty;
            uiStep = uiMin = uiMax = 0.0f;

            SlimDX.Direct3D9.Effect effect = sasEffect.Effect;

            if ( parameterHandle != null )
            {
                try
                {
                    using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "UIWidget" ) )
                    {
                        if ( handle != null )
                        {
                            // The match ignores case, so an annotation of "none" gives
                            // UIWidget.None. A string that matches no member throws
                            // ArgumentException, and the default is kept.
                            uiWidget = (UIWidget) Enum.Parse( typeof( UIWidget ), effect.GetString( handle ), true );
                        }
                    }
                }
                catch ( ArgumentException )
                { }

                try
                {
                    using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "UIName" ) )
                    {
                        if ( handle != null )
                        {
                            uiName = effect.GetString( handle );
                        }
                    }
                }
                catch ( ArgumentException )
                { }

                try
                {
                    using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "UIStep" ) )
                    {
                        if ( handle != null )
                        {
                            uiStep = effect.GetValue<float>( handle );
                        }
                    }
                }
                catch ( ArgumentException )
                { }

                try
                {
                    using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "UIMin" ) )
                    {
                        if ( handle != null )
                        {
                            uiMin = effect.GetValue<float>( handle );
                        }
                    }
                }
                catch ( ArgumentException )
                { }

                try
                {
                    using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "UIMax" ) )
                    {
                        if ( handle != null )
                        {
                            uiMax = effect.GetValue<float>( handle );
                        }
                    }
                }
                catch ( ArgumentException )
                { }

                // The caller's handle is disposed here, so the caller must not use it after this
                // call.
                parameterHandle.Dispose();
            }
        }

        /// <summary>
        /// Script class, order and output default to Object, Standard and Color, and the technique
        /// list starts empty. A Script annotation ending in ";" is required, because a missing one
        /// leaves an empty string, which fails the semicolon check and throws.
        /// </summary>
        public static void GetStandardGlobalAnnotationData( SasEffect sasEffect, SlimDX.Direct3D9.EffectHandle parameterHandle, out ScriptClass scriptClass, out ScriptOrder scriptOrder, out ScriptOutput scriptOutput, out Collection<SasTechnique> script )
        {
            SlimDX.Direct3D9.Effect effect = sasEffect.Effect;

            scriptClass = ScriptClass.Object;
            scriptOrder = ScriptOrder.Standard;
            scriptOutput = ScriptOutput.Color;
            script = new Collection<SasTechnique>();

            try
            {
                using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "ScriptClass" ) )
                {
                    if ( handle != null )
                    {
                        scriptClass = (ScriptClass) Enum.Parse( typeof( ScriptClass ), effect.GetString( handle ), true );
                    }
                }
            }
            catch ( ArgumentException )
            { }

            try
            {
                using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "ScriptOrder" ) )
                {
                    if ( handle != null )
                    {
                        scriptOrder = (ScriptOrder) Enum.Parse( typeof( ScriptOrder ), effect.GetString( handle ), true );
                    }
                }
            }
            catch ( ArgumentException )
            { }

            try
            {
                using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "ScriptOutput" ) )
                {
                    if ( handle != null )
                    {
                        scriptOutput = (ScriptOutput) Enum.Parse( typeof( ScriptOutput ), effect.GetString( handle ), true );
                    }
                }
            }
            catch ( ArgumentException )
            { }

            string scriptString = String.Empty;
            try
            {
                using ( SlimDX.Direct3D9.EffectHandle handle = effect.GetAnnotation( parameterHandle, "Script" ) )
                {
                    if ( handle != null )
                    {
                        scriptString = effect.GetString( handle );
                    }
                }
            }
            catch ( ArgumentException )
            { }

            if ( !scriptString.EndsWith( ";" ) )
            {
                throw new ArgumentException( String.Format( "{0}'s scriptString must ends with {1}.", "Script", ";" ) );
            }

            // The first ten characters, the length of "Technique=", are removed without checking
            // what they are, and the text from the last ";" onward is cut. Example:
            // "Technique=Main;" becomes "Main;", then "Main", giving one name.
            string scriptString2 = scriptString.Remove( 0, "Technique=".Length );
            string scriptString3 = scriptString2.Remove( scriptString2.LastIndexOf( ";" ) );
            // Empty names are dropped. A script of just "Technique=;" becomes an empty string
            // here, yields no names and throws below.
            string[] techniqueNames = scriptString3.Split( StandardGlobal.ScriptTechniqueSeparetorMarkName, StringSplitOptions.RemoveEmptyEntries );

            if ( techniqueNames.Length == 0 )
            {
                throw new ArgumentException( String.Format( "{0}'s scriptString must contain et least one technique.", "Script" ) );
            }

            // Names match the techniques' Name values exactly. Unmatched names are skipped, so the
            // list can be shorter than the names given, and a repeated name is added twice.
            foreach ( string techniqueName in techniqueNames )
            {
                SasTechnique technique = null;
                foreach ( SasTechnique tech in sasEffect.Techniques )
                {
                    if ( tech.Name == techniqueName )
                    {
                        technique = tech;
                        break;
                    }
                }

                if ( technique != null )
                {
                    script.Add( technique );
                }
            }
        }

        /// <summary>
        /// Returns an empty collection for null or empty input. Example: "A;B;" splits into "A",
        /// "B" and an empty name, because empty pieces are kept. Each name takes the first
        /// parameter with that exact name, and names with no match are skipped.
        /// </summary>
        public static IList<SasParameter> GetTechniqueParameters( string parametersString, SasEffect m_effect )
        {
            Collection<SasParameter> parameters = new Collection<SasParameter>();

            if ( !String.IsNullOrEmpty( parametersString ) )
            {
                string[] parameterNames = parametersString.Split( SasTechnique.TECHNIQUE_PARAMATERS_SEPARATE_MARK );
                foreach ( string parameterName in parameterNames )
                {
                    SasParameter parameter = null;
                    foreach ( SasParameter para in m_effect.Parameters )
                    {
                        if ( parameterName == para.Name )
                        {
                            parameter = para;
                            break;
                        }
                    }

                    if ( parameter != null )
                    {
                        parameters.Add( parameter );
                    }
                }
            }

            return parameters;
        }
    }
}
