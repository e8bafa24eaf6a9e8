/*
 * Holds one ModuleProperties object, created by the static readonly field and exposed through
 * Instance. The private constructor stops outside code from creating more, and LevelEditorModule
 * registers this instance as property set 1.
 */
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.Settings;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;


namespace Priteza.LevelEditor
{
    public class ModuleProperties 
    {
       
        #region constructor

        private ModuleProperties()
        {
           
        }
               
        #endregion

        #region interface
        

        public static ModuleProperties Instance
        {
            get { return instance; }
        }

        private static readonly ModuleProperties instance = new ModuleProperties();

        #endregion
    }
}
