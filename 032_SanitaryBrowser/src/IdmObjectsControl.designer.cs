using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    partial class IdmObjectsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenu = new ContextMenuStrip(this.components);
            this.m_menuItemCreateNewObject = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            this.m_menuItemCopy = new AdvancedToolStripMenuItem();
            this.m_menuItemPaste = new AdvancedToolStripMenuItem();
            this.m_menuItemDelete = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripSeparator();
            this.m_menuItemCopyFrontDivision = new AdvancedToolStripMenuItem();
            this.m_menuItemPasteFrontDivision = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.m_menuItemEditFrontDivision = new AdvancedToolStripMenuItem();
            this.m_menuItemKitchenObjectBuilder = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripSeparator();
            this.m_menuItemProperties = new AdvancedToolStripMenuItem();
            this.m_sanitaryObjectListView = new SanitaryBrowserControl();
            this.m_menuItemRenderPreviews = new AdvancedToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // m_contextMenu
            //
            this.m_contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenu.Items.AddRange(new ToolStripItem[] {
            this.m_menuItemCreateNewObject,
            this.toolStripMenuItem5,
            this.m_menuItemCopy,
            this.m_menuItemPaste,
            this.m_menuItemDelete,
            this.toolStripMenuItem6,
            this.m_menuItemCopyFrontDivision,
            this.m_menuItemPasteFrontDivision,
            this.toolStripMenuItem2,
            this.m_menuItemEditFrontDivision,
            this.m_menuItemKitchenObjectBuilder,
            this.toolStripMenuItem7,
            this.m_menuItemRenderPreviews,
            this.toolStripMenuItem3,
            this.m_menuItemProperties});
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new System.Drawing.Size(335, 458);
            this.m_contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.FavoritesContextMenu_Opening);
            //
            // m_menuItemCreateNewObject
            //
            this.m_menuItemCreateNewObject.Name = "m_menuItemCreateNewObject";
            this.m_menuItemCreateNewObject.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemCreateNewObject.Text = "Create New Object";
            this.m_menuItemCreateNewObject.Click += new System.EventHandler(this.CreateObjectButton_Click);
            //
            // toolStripMenuItem5
            //
            this.toolStripMenuItem5.Name = "toolStripMenuItem3";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(331, 6);
            //
            // m_menuItemCopy
            //
            this.m_menuItemCopy.Name = "m_menuItemCopy";
            this.m_menuItemCopy.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemCopy.Text = "Copy";
            this.m_menuItemCopy.Click += new System.EventHandler(this.CopyButton_Click);
            //
            // m_menuItemPaste
            //
            this.m_menuItemPaste.Name = "m_menuItemPaste";
            this.m_menuItemPaste.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemPaste.Text = "Paste";
            this.m_menuItemPaste.Click += new System.EventHandler(this.M_menuItemPaste_Click);
            //
            // m_menuItemDelete
            //
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += new System.EventHandler(this.M_menuItemDelete_Click);
            //
            // toolStripMenuItem6
            //
            this.toolStripMenuItem6.Name = "toolStripMenuItem4";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(331, 6);
            //
            // m_menuItemCopyFrontDivision
            //
            this.m_menuItemCopyFrontDivision.Name = "m_menuItemCopyFrontDivision";
            this.m_menuItemCopyFrontDivision.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemCopyFrontDivision.Text = "Copy Front Division";
            this.m_menuItemCopyFrontDivision.Click += new System.EventHandler(this.M_menuItemCopyFrontDivision_Click);
            //
            // m_menuItemPasteFrontDivision
            //
            this.m_menuItemPasteFrontDivision.Name = "m_menuItemPasteFrontDivision";
            this.m_menuItemPasteFrontDivision.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemPasteFrontDivision.Text = "Paste Front Division";
            this.m_menuItemPasteFrontDivision.Click += new System.EventHandler(this.FrontDivisionPasteButton_Click);
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem1";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(331, 6);
            //
            // m_menuItemEditFrontDivision
            //
            this.m_menuItemEditFrontDivision.Name = "m_menuItemEditFrontDivision";
            this.m_menuItemEditFrontDivision.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemEditFrontDivision.Text = "Edit Front Division";
            this.m_menuItemEditFrontDivision.Click += new System.EventHandler(this.M_frontDivisionsButton_Click);
            //
            // m_menuItemKitchenObjectBuilder
            //
            this.m_menuItemKitchenObjectBuilder.Name = "m_menuItemKitchenObjectBuilder";
            this.m_menuItemKitchenObjectBuilder.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemKitchenObjectBuilder.Text = "Kitchen Object Builder ";
            this.m_menuItemKitchenObjectBuilder.Click += new System.EventHandler(this.KitchenObjectBuilderToolStripMenuItem_Click);
            //
            // toolStripMenuItem7
            //
            this.toolStripMenuItem7.Name = "toolStripMenuItem2";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(331, 6);
            //
            // m_menuItemProperties
            //
            this.m_menuItemProperties.Name = "m_menuItemProperties";
            this.m_menuItemProperties.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemProperties.Text = "Properties";
            this.m_menuItemProperties.Click += new System.EventHandler(this.M_menuItemProperties_Click);
            //
            // m_sanitaryObjectListView
            //
            this.m_sanitaryObjectListView.CanShowLandingPage = false;
            this.m_sanitaryObjectListView.ContextMenuStrip = this.m_contextMenu;
            this.m_sanitaryObjectListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_sanitaryObjectListView.IDMIntegrationMode = true;
            this.m_sanitaryObjectListView.IntegrationMode = false;
            this.m_sanitaryObjectListView.IntegrationToolMode = false;
            this.m_sanitaryObjectListView.IsIdmSelected = false;
            this.m_sanitaryObjectListView.Location = new System.Drawing.Point(0, 0);
            this.m_sanitaryObjectListView.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.m_sanitaryObjectListView.Name = "m_sanitaryObjectListView";
            this.m_sanitaryObjectListView.SelectedLandingItem = null;
            this.m_sanitaryObjectListView.ShowPolygonsCount = false;
            this.m_sanitaryObjectListView.Size = new System.Drawing.Size(2024, 1185);
            this.m_sanitaryObjectListView.TabIndex = 0;
            this.m_sanitaryObjectListView.SelectedIndexChanged += new SanitaryBrowserControl.SanitaryObjectEventHandler(this.m_sanitaryObjectListView_SelectedIndexChanged);
            //
            // m_menuItemRenderPreviews
            //
            this.m_menuItemRenderPreviews.Name = "m_menuItemRenderPreviews";
            this.m_menuItemRenderPreviews.Size = new System.Drawing.Size(334, 38);
            this.m_menuItemRenderPreviews.Text = "Render previews";
            this.m_menuItemRenderPreviews.Click += new System.EventHandler(this.M_menuItemRenderPreviews_Click);
            //
            // toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem5";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(331, 6);
            //
            // IdmObjectsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_sanitaryObjectListView);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "IDMObjectsListViewControl";
            this.Size = new System.Drawing.Size(2024, 1185);
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        private SanitaryBrowserControl m_sanitaryObjectListView;
        private ContextMenuStrip m_contextMenu;
        private ToolStripMenuItem m_menuItemCopy;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem m_menuItemDelete;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem m_menuItemCopyFrontDivision;
        private ToolStripMenuItem m_menuItemPasteFrontDivision;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem m_menuItemProperties;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem m_menuItemCreateNewObject;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem m_menuItemPaste;
        private ToolStripMenuItem m_menuItemEditFrontDivision;
        private ToolStripMenuItem m_menuItemKitchenObjectBuilder;
        private ToolStripMenuItem m_menuItemRenderPreviews;
    }
}
