using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.ProjectBrowser
{
	/// <summary>
	/// Summary description for ImportedProjectPathForm.
	/// </summary>
	public class ImportedProjectPathForm : StandardDialog
	{
		System.ComponentModel.IContainer components;
		private Priteza.MiroTo.ProjectBrowser.ProjectFoldersTree m_projectFoldersTree;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxPath;
		private System.Windows.Forms.Label m_labelImportTo;

		public ImportedProjectPathForm()
		{
			InitializeComponent();
		}

		private string RelativeFolderPath
		{
			get { return FolderPath.Substring(System.IO.Path.GetFullPath(ProjectsPath).Length); }
		}
		private static string ProjectsPath
		{
			get { return PritezaSettings.ProjectsPath; }
		}

		private string CurrentFolderName
		{
			get
			{
				string name = System.IO.Path.GetFileName(Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects);

				if (name == string.Empty)
				{
					return FrameworkStrings.ROOT;
				}

				return name;
			}
		}
		public string FolderPath
		{
			get { return (string)m_projectFoldersTree.SelectedNode.Tag; }
		}

		private void ImportedProjectDialog_Load(object sender, EventArgs e)
		{
			this.m_projectFoldersTree.RefreshTree();
			this.m_projectFoldersTree.SelectFolderByName(CurrentFolderName, Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects, false);
		}

		private void OnTreeAfterSelect(object sender, EventArgs e)
		{
			Priteza.Framework.Document.DocumentManager.CurrentFolderOfProjects = FolderPath;
			m_textBoxPath.Text = RelativeFolderPath;
		}

		protected override void OnFirstPaint()
		{
			base.OnFirstPaint();

			m_textBoxPath.Text = RelativeFolderPath;
			m_textBoxPath.Focus();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportedProjectPathForm));
			this.m_labelImportTo = new System.Windows.Forms.Label();
			this.m_textBoxPath = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_projectFoldersTree = new Priteza.MiroTo.ProjectBrowser.ProjectFoldersTree();
			this.SuspendLayout();
			// 
			// m_labelImportTo
			// 
			this.m_labelImportTo.Location = new System.Drawing.Point(12, 254);
			this.m_labelImportTo.Name = "m_labelImportTo";
			this.m_labelImportTo.Size = new System.Drawing.Size(168, 16);
			this.m_labelImportTo.TabIndex = 1;
			this.m_labelImportTo.Text = "Import to:";
			// 
			// m_textBoxPath
			// 
			this.m_textBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxPath.BackColor = System.Drawing.Color.White;
			this.m_textBoxPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_textBoxPath.Location = new System.Drawing.Point(12, 273);
			this.m_textBoxPath.MaxLength = 250;
			this.m_textBoxPath.Name = "m_textBoxPath";
			this.m_textBoxPath.ReadOnly = true;
			this.m_textBoxPath.Size = new System.Drawing.Size(375, 22);
			this.m_textBoxPath.TabIndex = 2;
			// 
			// m_projectFoldersTree
			// 
			this.m_projectFoldersTree.AllowDrop = true;
			this.m_projectFoldersTree.ShowNetworkProjects = false;
			this.m_projectFoldersTree.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.m_projectFoldersTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_projectFoldersTree.CurrentProjectsFolder = null;
			this.m_projectFoldersTree.Location = new System.Drawing.Point(12, 12);
			this.m_projectFoldersTree.MinimumSize = new System.Drawing.Size(160, 0);
			this.m_projectFoldersTree.Name = "m_projectFoldersTree";
			this.m_projectFoldersTree.NewFolderName = "NewFolder";
			this.m_projectFoldersTree.ShowToolbar = true;
			this.m_projectFoldersTree.Size = new System.Drawing.Size(375, 232);
			this.m_projectFoldersTree.TabIndex = 0;
			this.m_projectFoldersTree.AfterSelect += new System.EventHandler(this.OnTreeAfterSelect);
			// 
			// ImportedProjectPathForm
			// 
			this.AcceptButton = null;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			((System.Windows.Forms.Form)this).CancelButton = null;
			this.ClientSize = new System.Drawing.Size(399, 386);
			this.Controls.Add(this.m_labelImportTo);
			this.Controls.Add(this.m_textBoxPath);
			this.Controls.Add(this.m_projectFoldersTree);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImportedProjectPathForm";
			
			this.Text = "Import";
			this.Load += new System.EventHandler(this.ImportedProjectDialog_Load);
			this.Controls.SetChildIndex(this.m_projectFoldersTree, 0);
			this.Controls.SetChildIndex(this.m_textBoxPath, 0);
			this.Controls.SetChildIndex(this.m_labelImportTo, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
