using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Form presentation for Script commander.
    /// </summary>
    public partial class ScriptCommanderForm : Form
    {
        private readonly string warningSaveChanges = "Save changes in opened file";

        /// <summary>
        /// Init new instance of Script commander form.
        /// </summary>
        public ScriptCommanderForm()
        {
            InitializeComponent();

            // Events are wired only at run time so the designer does not touch the explorer and
            // error list.
            if (!this.DesignMode)
            {
                ScriptExplorer.OpenScript += this.OnScriptsExplorer_OpenScript;

                this.m_errorControl.SelectError += this.OnErrorsListControl_SelectError;
                ScriptExplorer.NodeRenamed += this.OnScriptsExplorer_NodeNameChanged;
                ScriptExplorer.CurrentNodeDeleted += this.OnScriptsExplorer_CurrentNodeDeleted;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.DesignMode)
            {
                this.m_buttonRun.Icon = Get.SkinManager.GetIconById("Main\\AnimationPlay.ico", 32);
                this.m_buttonSave.Icon = Get.SkinManager.GetIconById("Main\\saveDocument.ico", 32);
            }
        }

        /// <summary>
        /// update Script editor and errors control.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnScriptsExplorer_OpenScript(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Unsaved changes are offered for saving before another script replaces the editor
                // content.
                if (ScriptExplorer.OpenedScriptPath != "" && this.ScriptEditor.IsModified)
                {
                    if (MessageBox.Show(warningSaveChanges, "Massage", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes)
                    {
                        this.OnButtonSave_Click(this, new EventArgs());
                    }
                }

                this.m_errorControl.ClearErrors();
                // An empty property name means there is no script to load, so the editor keeps its
                // text while the errors are cleared.
                if (e.PropertyName != "")
                {
                    this.ScriptEditor.LoadScript(e.PropertyName);
                }
            }
            catch(Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Clear errors view when delete current node in script explorer.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnScriptsExplorer_CurrentNodeDeleted(object sender, EventArgs e)
        {
            this.ScriptEditor.ClearEditor();
            this.m_errorControl.ClearErrors();
        }

        /// <summary>
        /// Select error for script editor.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnErrorsListControl_SelectError(object sender, ErrorSelectedEventArgs e)
        {
            this.ScriptEditor.SelectLine(e.Line, e.Column);
        }

        /// <summary>
        /// Recompile methods.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnButtonRun_Click(object sender, EventArgs e)
        {
            // do compiling
            this.m_errorControl.ClearErrors();
            // Clearing and invalidating first keeps old errors off the list while the compile
            // runs.
            this.m_errorControl.Invalidate();

            CompilerErrorCollection errors = this.CompileAndAddScript();            

            this.m_errorControl.ShowErrors(errors);
        }

        /// <summary>
        /// Compiles the edited script as the methods of a room script and runs it when it compiles.
        /// </summary>
        private CompilerErrorCollection CompileAndAddScript()
        {
            return ScriptManager.Instance.CompileAndRun(this.ScriptEditor.ScriptText, string.Empty);
        }

        /// <summary>
        /// Cave code to file.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // With no opened script there is no path, so saving does nothing.
                if (ScriptExplorer.OpenedScriptPath != "")
                {
                    this.ScriptEditor.SaveScript(ScriptExplorer.OpenedScriptPath);
                }
            }
            catch(Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// update context namespace view tree.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnScriptsExplorer_NodeNameChanged(object sender, EventArgs e)
        {
            if (ScriptExplorer.OpenedScriptPath != "")
            {
                this.ScriptEditor.UpdateOpenedFileLabel(ScriptExplorer.OpenedScriptPath);
            }
        }

        /// <summary>
        /// Save code when form closing.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnSciptCommanderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No closes the form and drops the unsaved changes.
            if (ScriptExplorer.OpenedScriptPath != "" && this.ScriptEditor.IsModified)
            {
                if (MessageBox.Show(warningSaveChanges, "Massage", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.OnButtonSave_Click(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// clear resourses.
        /// </summary>
        /// <param name="disposing">disposing or not.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The explorer and error list outlive nothing here, but unsubscribing keeps their
            // handlers from calling back into a disposed form.
            if (disposing)
            {
                // unsubscribe from events
                ScriptExplorer.OpenScript -= this.OnScriptsExplorer_OpenScript;
                this.m_errorControl.SelectError -= this.OnErrorsListControl_SelectError;
                ScriptExplorer.NodeRenamed -= this.OnScriptsExplorer_NodeNameChanged;
            }

            base.Dispose(disposing);      
        }
    }
}
