/*
 * Extends the texture selection dialog with pattern folders and drag-and-drop import. After the
 * base setup, InitForm adds a special tree node for every direct subfolder of the material
 * assistant's pattern folder and hooks drag events on the list view. GetSpecialControl hands one
 * shared MaterialAssistantControl to every node that has a name. Dropped texture files are
 * imported into the folder selected in the tree, and the list is then refilled.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Datamodel.Details;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms.MaterialAssistant;
namespace Priteza.Framework.Forms
{
    /// <summary>
    /// Summary description for SelectTextureDialogEx.
    /// </summary>
    public class SelectTextureDialogEx : SelectTextureDialog
    {        
        /// <summary>
        /// Created once with the dialog and returned for every named node, not one per node.
        /// </summary>
        MaterialAssistantControl materialAssistantControl = new MaterialAssistantControl();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public SelectTextureDialogEx()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }                
            }
            base.Dispose( disposing );
        }

  
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTextureDialogEx));
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.LoadingImg = ((System.Drawing.Image)(resources.GetObject("m_listView.LoadingImg")));
            this.m_listView.Size = new System.Drawing.Size(1606, 958);
            // 
            // m_foldersTreeControl
            // 
            this.m_foldersTreeControl.ImageSize = new System.Drawing.Size(34, 34);
            this.m_foldersTreeControl.Location = new System.Drawing.Point(16, 16);
            this.m_foldersTreeControl.Size = new System.Drawing.Size(230, 1116);
            // 
            // m_splitter
            // 
            this.m_splitter.Location = new System.Drawing.Point(246, 16);
            this.m_splitter.Size = new System.Drawing.Size(2, 1116);
            // 
            // SelectTextureDialogEx
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1874, 1132);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.Name = "SelectTextureDialogEx";
            this.ResumeLayout(false);

        }
        #endregion

        protected override void InitForm()
        {
            base.InitForm();
            // A missing or unreadable pattern folder is reported and skipped; the drag-and-drop
            // wiring below still runs, so import works without the pattern nodes.
            try
            {
                // GetDirectories is not recursive, so only the first level of subfolders becomes
                // nodes.
                string[] patternDirs = Directory.GetDirectories(MaterialAssistant.MaterialAssistant.PatternFolderAbsolutePath);                

                foreach (string patternDir in patternDirs)
                {
                    string folderName = Path.GetFileName(patternDir);
                    // The icon is a .jpg beside the folder with the same name, so a subfolder
                    // Stone gets PatternFolderAbsolutePath\Stone.jpg; the path is built whether or
                    // not that file exists.
                    string iconPath = MaterialAssistant.MaterialAssistant.PatternFolderAbsolutePath + "\\" + folderName + ".jpg";
                    m_foldersTreeControl.CreateSpecialNode(patternDir, iconPath, folderName);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SelectTextureDialogEx::InitForm", "Error during loading folders", ex, "", true);
            }

            m_listView.AllowDrop = true;
            m_listView.DragOver += new System.Windows.Forms.DragEventHandler(this.ListViewDragOver);
            m_listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListViewDragDrop);
            BackColor = SystemColors.Control;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);            
            // Applied again after base.OnLoad so the form ends with the system control colour,
            // matching the designer and InitForm settings.
            BackColor = SystemColors.Control;
        }

        protected override STSpecialControl GetSpecialControl(TreeNode item)
        {
            // Nodes with a null or empty Name get no special control; any other node gets the
            // shared one.
            if (string.IsNullOrEmpty(item.Name))
            {
                return null;
            }
            return materialAssistantControl;
        }

        private void ListViewDragDrop(object sender, DragEventArgs e)
        {
            // The wait cursor is restored when the using block disposes it, after the import and
            // list refresh finish.
            using (new WaitCursor())
            {
                DropTextures(e);
            }
        }

        private void DropTextures(DragEventArgs ev)
        {
            // Built by plain string concatenation, with no separator added between the root and
            // the current folder path.
            string currentPath = m_foldersTreeControl.RootPath + m_foldersTreeControl.CurrentFolderPath;
            try
            {
                foreach (String file in DragDropHandler.GetTextureFiles(ev.Data))
                {
                    string newFilePath = file;
                    // A dropped .png file is copied under a .jpg name to the temp folder before the
                    // compatibility check; the import re-encodes it as JPEG. The comparison is
                    // case-sensitive, and the original file is left untouched.
                    if (Path.GetExtension(file) == ".png")
                    {
                        newFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file) + ".jpg");
                        File.Copy(file, newFilePath, true);
                    }
                    // Files that fail the compatibility check are skipped without a message.
                    if (DragDropHandler.IsCompatibleTextureFile(newFilePath))
                    {                        
                        ImportTextureFile(currentPath, newFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining files and is reported instead of rethrown.
                ErrorManager.Report("SelectTextureDialogEx::DropTextures", ex);
            }
            // Refilled even after an error, so files imported before the failure appear.
            FillListView();
            UpdateVisibility();
        }

        private void ListViewDragOver(object sender, DragEventArgs e)
        {
            // Starts as None, so the early return refuses the drop.
            e.Effect = System.Windows.Forms.DragDropEffects.None;
            // Dropping is allowed only where EnableDeleteItem permits it for the selected node,
            // and then only for compatible texture data, which is shown with a Link effect.
            if (!EnableDeleteItem(m_foldersTreeControl.SelectedNode.Name))
            {
                return;
            }
            if (DragDropHandler.IsCompatibleTextureFile(e.Data))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Link;
            }
        }
    }
}
