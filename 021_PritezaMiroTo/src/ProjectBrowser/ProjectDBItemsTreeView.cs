/*
 * Shows the folder tree under the configured projects path as selectable project brands. A
 * separate node for recent projects is kept at the top. Fill rebuilds the tree, selects the folder
 * that matches the given brand, and returns a brand for every node in depth-first order.
 * GetProjectBrand turns a node into a brand by removing the tag of its root ancestor from its own
 * path tag. Expanding a node runs ProjectFolderProcessor.ProcessDirectory on it under a wait
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ProjectBrowser
{
    internal class ProjectDBItemsTreeView : AdvancedTreeView
    {
        private System.ComponentModel.IContainer components;

        #region events

        /// <summary>
        /// Raised after the base focus-loss handling has run.
        /// </summary>
        public event EventHandler LostFocus;

        #endregion

        #region properties
        
        private string _rootFolderPath
        {
            get { return Get.PritezaSettings.ProjectsPath; }
        }
        #endregion

        #region Constructor

        public ProjectDBItemsTreeView()
        {
            InitializeComponent();
        }       
        #endregion

        #region overrides
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (LostFocus != null)
            {
                LostFocus(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region methods

        private void InitializeComponent()
        {
            BorderStyle = BorderStyle.None;
        }

        public List<IDBCommonProperties> Fill(ProjectDatabaseBrand selectedBrand)
        {
            // The nodes are cleared before BeginUpdate, so the clearing is not part of the batched
            // update.
            Nodes.Clear();
            BeginUpdate();
            HideSelection = false;
            ProjectFolderProcessor.GetFileSystemNodes(Nodes, _rootFolderPath);
            if (Nodes.Count > 0)
            {
                // This expands the first folder root; the recent-projects node is inserted above
                // it only later.
                Nodes[0].Expand();
            }
            
            if (selectedBrand != null && selectedBrand.ID != ProjectDatabaseManager.RecentProjectsBrandId)
            {
                //для выравнивания ID - пути (при изменении пути в галерее)
                string id = System.IO.Path.GetFileName(selectedBrand.FolderPath);
                // If the folder path has no last component, for example when it ends in a
                // separator, the brand name is used to find the folder instead.
                if (string.IsNullOrEmpty(id))
                {
                    id = selectedBrand.Name;
                }
                ProjectFoldersTree.SelectFolderByName(this, id, selectedBrand.FolderPath, false);
                SelectedNode?.EnsureVisible();
            }
            
            var recentProjectsNode = new TreeNode(ProjectDatabaseManager.GetRecentProjectsBrandName());
            recentProjectsNode.Tag = ProjectDatabaseManager.RecentProjectsBrandId;
            // The tag of the recent node is the recent-projects brand ID, so GetProjectBrand
            // recognises it as its own root.
            Nodes.Insert(0,recentProjectsNode);

            // The recent node becomes the selection when no folder was matched, when no brand was
            // given, or when the recent brand was requested.
            if (SelectedNode == null || selectedBrand == null || selectedBrand.ID == ProjectDatabaseManager.RecentProjectsBrandId)
            {
                SelectedNode = Nodes[0];
            }

            EndUpdate();
            Focus();           
            var projectBrands = new List<IDBCommonProperties>();
            // The list is built in pre-order, recent node first, and holds null for any node whose
            // tag is empty.
            BuildProjectBrands(Nodes, projectBrands);

            return projectBrands;
        }

        private void BuildProjectBrands(TreeNodeCollection nodes, List<IDBCommonProperties> projectBrands)
        {
            foreach (TreeNode node in nodes)
            {
                projectBrands.Add(GetProjectBrand(node));
                if (node.Nodes.Count > 0)
                {
                    BuildProjectBrands(node.Nodes, projectBrands);
                }
            }
        }
        

        /// <summary>
        /// Example: with a root tag of C:\Projects, the node C:\Projects\Kitchen gets the ID and
        /// name \Kitchen and keeps its full path as the third argument.
        /// </summary>
        public ProjectDatabaseBrand GetProjectBrand(TreeNode node)
        {
            var nodeTag = node?.Tag as string;
            if (string.IsNullOrEmpty(nodeTag))
            {
                return null;
            }
            string rootfolderFullName = GetNodeRootName(node);

            if (rootfolderFullName == ProjectDatabaseManager.RecentProjectsBrandId)
            {
                var brandId = ProjectDatabaseManager.RecentProjectsBrandId;
                var brandName = ProjectDatabaseManager.GetRecentProjectsBrandName();
                return new ProjectDatabaseBrand(brandId, brandName, brandId);
            }

            string projectBrandId = nodeTag.Remove(0, rootfolderFullName.Length);
            var brandName2 = projectBrandId;
            var brandId2 = projectBrandId;

            // The root folder itself leaves an empty remainder, so it takes the root name and root
            // ID instead.
            if (string.IsNullOrEmpty(projectBrandId))
            {
                brandName2 = ProjectDatabaseManager.GetRootName();
                brandId2 = ProjectDatabaseManager.RootId;
            }
            return new ProjectDatabaseBrand(brandId2, brandName2, nodeTag);            
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            using (new WaitCursor())
            {
                ProjectFolderProcessor.ProcessDirectory(e.Node);
            }
            base.OnAfterExpand(e);
        }

        /// <summary>
        /// Walks up the parents and returns the tag of the top-level node as a string, or null if
        /// that tag is not a string.
        /// </summary>
        private string GetNodeRootName(TreeNode node)
        {
            if (node.Parent == null)
                return node.Tag as string;

            return GetNodeRootName(node.Parent);
        }
        #endregion

        
    }
}
