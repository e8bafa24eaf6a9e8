using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Represent a information for script command.
    /// </summary>
    public class ScriptManager
    {
        /// <summary>
        /// Dir name for script.
        /// </summary>
        public static readonly string ScriptsFolderName = "Scripts";

        /// <summary>
        /// file(script) extention.
        /// </summary>
        public static readonly string ScriptFileExtension = ".txt";

        /// <summary>
        /// File filter.
        /// </summary>
        public static readonly string FileFilter = "Text files *" + ScriptFileExtension + " | *" + ScriptFileExtension;

        /// <summary>
        /// Default text for method.
        /// </summary>
        private static readonly string METHOD_DEFAULT_TEXT = "  /// Type your commands here";

        /// <summary>
        /// default code for 'main' method.
        /// </summary>
        public static readonly string BuildMethodTemplate = "protected override void Build()\r\n{\r\n" + METHOD_DEFAULT_TEXT + "\r\n}";

        private static ScriptManager instance = new ScriptManager();

        private const int SourceHeaderLines = 3;

        private const int MethodsHeaderLines = 7;

        private ScriptCommanderForm scriptCommanderForm;

        /// <summary>
        /// Single instance of the script manager.
        /// </summary>
        public static ScriptManager Instance
        {
            get { return instance; }
        }

        private int errorCounter;

        /// <summary>
        /// Count of error.
        /// </summary>
        private int ErrorCounter
        {
            get { return this.errorCounter; }
            set { this.errorCounter = value; }
        }

        private CompilerErrorCollection errors = new CompilerErrorCollection();

        /// <summary>
        /// Compile errors.
        /// </summary>
        private CompilerErrorCollection Errors
        {
            get { return this.errors; }
        }

        /// <summary>
        /// Folder with scripts; created if it doesn't exist.
        /// </summary>
        public string ScriptsFolder
        {
            get
            {
                // Reading this property creates the folder if it is missing, so a caller always
                // gets an existing path.
                string folder = Path.Combine(Get.PritezaSettings.PritezaPath, ScriptsFolderName);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                return folder;
            }
        }

        /// <summary>
        /// Append method string to source text.
        /// </summary>
        /// <param name="methodsText">method string.</param>
        /// <param name="sourceText">source string.</param>
        /// <returns>source string with append method.</returns>
        private static string AppendMethodToString(string methodsText, string sourceText)
        {
            // The wrapper adds SourceHeaderLines lines of using directives before the user's
            // source text.
            StringBuilder sourceCode = new StringBuilder("using System;" + "\r\n");
            sourceCode.Append("using DralaVan;" + "\r\n");
            sourceCode.Append("using DralaVan.CommandScripts;" + "\r\n");
            sourceCode.Append(sourceText);
            sourceCode.Append("namespace DralaVan.CommandScripts.Rooms" + "\r\n" + "{" + "\r\n");
            sourceCode.Append("public class DemoRoom : RoomCommandScript" + "\r\n" + "{" + "\r\n");
            // The user's methods go inside a generated class that derives from the script base
            // class, and a static entry point is appended after them.
            sourceCode.Append(methodsText);
            // This break keeps the entry point off the last line of the user's methods when they
            // do not end with a line break.
            sourceCode.Append("\r\n");
            sourceCode.Append("public static void BuildRoom()" + "\r\n" + "{" + "\r\n");
            sourceCode.Append("new DemoRoom().Execute();" + "\r\n");
            sourceCode.Append("\r\n" + "}" + "\r\n" + "}" + "\r\n" + "}");

            return sourceCode.ToString();
        }

        /// <summary>
        /// Shows script commander form.
        /// </summary>
        public void ShowScriptForm()
        {
            // A closed form is disposed, so a new one is created instead of showing the old
            // instance.
            if (this.scriptCommanderForm == null || this.scriptCommanderForm.IsDisposed)
            {
                this.scriptCommanderForm = new ScriptCommanderForm();
            }

            if (!this.scriptCommanderForm.Visible)
            {
                // Passing null shows the form without an owner window.
                this.scriptCommanderForm.Show(null);
            }
        }
    }
}
