/*
 * Reads the effect-wide standards-global parameter. After the base class resolves the handle,
 * SasParser takes the script class, order, output and technique list from the parameter's
 * annotations. If no techniques are listed, Script falls back to all techniques of the effect, so
 * it is never empty unless the effect's own collection is empty or null.
 */
using System;
using System.Linq;
using SlimDX.Direct3D9;
using System.Collections.ObjectModel;

namespace VeltaZa.Rendering.Sas.Parameters
{
    public class StandardGlobal : SasParameter
    {
        public const string SEMANTIC_NAME = "STANDARDSGLOBAL";

        public const string SCRIPTCALSS_ANNOTATION_NAME = "ScriptClass";
        public const string SCRIPTORDER_ANNOTATION_NAME = "ScriptOrder";
        public const string SCRIPTOUTPUT_ANNOTATION_NAME = "ScriptOutput";
        private ScriptClass m_scriptClass;
        public ScriptClass ScriptClass { get { return m_scriptClass; } }
        private ScriptOrder m_scriptOrder;

        public ScriptOrder ScriptOrder { get { return m_scriptOrder; } }
        private ScriptOutput m_scriptOutput;

        public ScriptOutput ScriptOutput { get { return m_scriptOutput; } }
        public const string SCRIPT_ANNOTATION_NAME = "Script";
        public const string SCRIPT_END_MARK_NAME = ";";
        public const string SCRIPT_TECHNIQUE_KEY_AND_SEPARATOR = "Technique=";
        public static readonly string[] ScriptTechniqueSeparetorMarkName = new string[] { "?", ":" };
        private Collection<SasTechnique> m_techniques;

        public Collection<SasTechnique> Script { get { return m_techniques; } }

        public StandardGlobal(SasEffect sasEffect, int structIndex, int parameterIndex)
            : base(sasEffect, structIndex, parameterIndex)
        {

        }

        public override void Initialize(VeltaZa.Core.Rendering.GraphicsDeviceManager graphicsDeviceManager)
        {
            base.Initialize(graphicsDeviceManager);

            // The annotations can only be read through a resolved handle; without one, the script
            // fields keep their defaults.
            if (Handle != null)
            {
                SasParser.GetStandardGlobalAnnotationData(SasEffect, Handle, out m_scriptClass, out m_scriptOrder, out m_scriptOutput, out m_techniques);
            }

            if ((m_techniques == null) || (m_techniques.Count <= 0))
            {
                // This shares the effect's own collection rather than copying it, so a change made
                // through Script also changes SasEffect.Techniques.
                m_techniques = SasEffect.Techniques;
            }
        }
    }
}
