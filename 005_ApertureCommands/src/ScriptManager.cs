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
        /// Compiles the script, its methods put into a room script class and the source ahead of
        /// its namespace, against the assemblies the program has loaded; with no error the script
        /// builds its room. The errors come back with their lines counted in the methods, or in
        /// the source for an error there.
        /// </summary>
        public CompilerErrorCollection CompileAndRun(string methodsText, string sourceText)
        {
            this.Errors.Clear();
            CompilerParameters parameters = new CompilerParameters { GenerateInMemory = true, GenerateExecutable = false };
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && !string.IsNullOrEmpty(assembly.Location))
                {
                    parameters.ReferencedAssemblies.Add(assembly.Location);
                }
            }
            CompilerResults results;
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp"))
            {
                results = provider.CompileAssemblyFromSource(parameters, AppendMethodToString(methodsText, sourceText));
            }
            // The source lines stand between the using directives and the wrapper around the methods.
            int sourceLines = string.IsNullOrEmpty(sourceText) ? 0 : sourceText.Split('\n').Length - 1;
            foreach (CompilerError error in results.Errors)
            {
                error.Line -= error.Line <= SourceHeaderLines + sourceLines ? SourceHeaderLines : MethodsHeaderLines + sourceLines;
                this.Errors.Add(error);
            }
            this.ErrorCounter = this.Errors.Count;
            if (!results.Errors.HasErrors)
            {
                results.CompiledAssembly.GetType("DralaVan.CommandScripts.Rooms.DemoRoom").GetMethod("BuildRoom").Invoke(null, null);
            }
            return this.Errors;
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
