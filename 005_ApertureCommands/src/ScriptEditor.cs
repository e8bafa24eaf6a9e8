/*
 * A user control for editing one plain-text script. It shows the script in a monospaced rich text
 * box, with a label above it that names the open file. LoadScript, SaveScript and ClearEditor each
 * rewrite the label and clear the modified flag. The first text change after that appends "
 * (modified)" to the label and sets the flag, which callers read through IsModified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApertureCommands
{
    public partial class ScriptEditor : UserControl
    {
        /// <summary>
        /// True from the first text change after the last load, save or clear; this is what keeps
        /// the label suffix from being appended twice.
        /// </summary>
        private bool m_isModified;

        private IContainer components;
        private RichTextBox m_richTextBoxCode;
        private Label m_labelOpenedFile;

        public bool IsModified
        {
            get { return this.m_isModified; }
            private set { this.m_isModified = value; }
        }

        private readonly string m_openedFilePrefix = "Opened file: ";

        /// <summary>
        /// The script text being edited.
        /// </summary>
        public string ScriptText
        {
            get { return this.m_richTextBoxCode.Text; }
        }

        public ScriptEditor()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Clearing is skipped in the designer, so the designer keeps the label text set in
            // InitializeComponent.
            if (!this.DesignMode)
                this.ClearEditor();
        }

        public void LoadScript(string path)
        {
            this.m_richTextBoxCode.LoadFile(path, RichTextBoxStreamType.PlainText);
            this.UpdateOpenedFileLabel(path);
            // The flag is cleared after the load and after the label is rewritten, so a
            // TextChanged raised while loading can leave neither the flag set nor the suffix on
            // the label.
            this.IsModified = false;
        }

        public void SaveScript(string path)
        {
            this.m_richTextBoxCode.SaveFile(path, RichTextBoxStreamType.PlainText);
            this.UpdateOpenedFileLabel(path);
            this.IsModified = false;
        }
        public void SelectLine(int line, int column)
        {
            if (line == 0)
                return;
            try
            {
                this.m_richTextBoxCode.Select(
                    this.m_richTextBoxCode.GetFirstCharIndexFromLine(line - 1), this.m_richTextBoxCode.Lines[line - 1].Length);
            }
            catch (Exception)
            { }
        }
        private void OnCodeTextChanged(object sender, EventArgs e)
        {
            // Only the first change appends the suffix; later changes just keep the flag set.
            if (!this.IsModified)
                this.m_labelOpenedFile.Text += " (modified)";

            this.IsModified = true;
        }
        /// <summary>
        /// Shows the path of the script in the editor after the prefix.
        /// </summary>
        public void UpdateOpenedFileLabel(string path)
        {
            this.m_labelOpenedFile.Text = this.m_openedFilePrefix + path;
        }

        public void ClearEditor()
        {
            this.m_richTextBoxCode.Clear();
            // With an empty path the label reads only the prefix.
            this.UpdateOpenedFileLabel("");
            this.IsModified = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_richTextBoxCode = new RichTextBox();
            this.m_labelOpenedFile = new Label();
            this.SuspendLayout();

            this.m_richTextBoxCode.AcceptsTab = true;
            this.m_richTextBoxCode.Dock = DockStyle.Fill;
            this.m_richTextBoxCode.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.m_richTextBoxCode.HideSelection = false;
            this.m_richTextBoxCode.Location = new Point(0, 20);
            this.m_richTextBoxCode.Name = "m_richTextBoxCode";
            this.m_richTextBoxCode.Size = new Size(495, 268);
            this.m_richTextBoxCode.TabIndex = 0;
            this.m_richTextBoxCode.TabStop = false;
            this.m_richTextBoxCode.Text = "";
            this.m_richTextBoxCode.WordWrap = false;
            this.m_richTextBoxCode.TextChanged += new EventHandler(this.OnCodeTextChanged);

            this.m_labelOpenedFile.AutoSize = true;
            this.m_labelOpenedFile.Location = new Point(3, 3);
            this.m_labelOpenedFile.Name = "m_labelOpenedFile";
            this.m_labelOpenedFile.Size = new Size(64, 13);
            this.m_labelOpenedFile.TabIndex = 1;
            this.m_labelOpenedFile.Text = "Opened file:";

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_labelOpenedFile);
            this.Controls.Add(this.m_richTextBoxCode);
            this.Name = "ScriptEditor";
            this.Padding = new Padding(0, 20, 0, 0);
            this.Size = new Size(495, 288);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
