/*
 * A dialog for saving the open document as a project folder, or, after SetSelectFoldersMode, for
 * picking project folders by check box. When the form is shown, OnVisibleChanged fills the folder
 * tree and selects the current projects folder. Each tree selection sets CurrentPath and reloads
 * the project list, and picking a listed project copies its name into the name box. The Save
 * button runs CheckProjectName and then the read-only checks before SaveProject. SaveProject
 * writes the project and copies files from the old location. SetCheckedFolders must be called
 * before the form is shown, because the checked folders are only applied while it becomes visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Newtonsoft.Json;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// The flag isFoldersSelectMode chooses between the two behaviours: saving under a typed name,
    /// or confirming checked folders and reading them back through GetCheckedFolders.
    /// </summary>
    public class SaveProjectForm : Priteza.Framework.UI.PritezaDialog
    {
        /// <summary>
        /// SkinThemeChanged rebuilds this list with a single document image, which
        /// FillProjectsInFolder uses for every listed project.
        /// </summary>
        ImageList imageListIcons = new ImageList();
        AdvancedTextBox m_textBoxProjectName;
        AdvancedButton m_buttonSave;
        AdvancedButton m_buttonCancel;
        Label m_labelProjectFolder;
        Label m_labelProjectName;
        AdvancedCheckBox m_checkBoxSaveTiles;
        AdvancedListView m_listViewProjectList;
        /// <summary>
        /// Backing field for CurrentPath. It stays null until a tree folder is selected or the Save
        /// button falls back to the document manager's current projects folder.
        /// </summary>
        string path;
        ProjectFoldersTree m_projectFoldersTree;
        private AdvancedButton m_buttonCustomerInfo;
        private AdvancedCheckBox m_checkBoxSaveGeometry;
        private AdvancedPanel m_panelBottom;
        private System.ComponentModel.Container components;
        CustomerInfo m_customerInfo;
        AdvancedCheckBox m_checkBoxSaveMedia;
        /// <summary>
        /// Set only by SetSelectFoldersMode. It makes the Save button confirm without saving and
        /// makes SkinThemeChanged pick the OK icon.
        /// </summary>
        bool isFoldersSelectMode = false;
        /// <summary>
        /// Folders to check in the tree. They are applied in OnVisibleChanged each time the form
        /// becomes visible.
        /// </summary>
        List<string> m_projectFolders;

        public SaveProjectForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.m_textBoxProjectName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_buttonSave = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelProjectFolder = new System.Windows.Forms.Label();
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_checkBoxSaveTiles = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_listViewProjectList = new Priteza.Framework.Skin.Controls.AdvancedListView();
            this.m_buttonCustomerInfo = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_checkBoxSaveGeometry = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_projectFoldersTree = new ProjectFoldersTree();
            this.m_checkBoxSaveMedia = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxProjectName.DrawHover = true;
            this.m_textBoxProjectName.HideSelection = false;
            this.m_textBoxProjectName.Location = new System.Drawing.Point(274, 475);
            this.m_textBoxProjectName.MaxLength = 230;
            this.m_textBoxProjectName.MinimumSize = new System.Drawing.Size(500, 22);
            this.m_textBoxProjectName.Name = "m_textBoxProjectName";
            this.m_textBoxProjectName.Size = new System.Drawing.Size(200, 22);
            this.m_textBoxProjectName.TabIndex = 5;
            this.m_textBoxProjectName.TextChanged += new System.EventHandler(this.m_textBoxProjectName_TextChanged);
            // 
            // m_buttonSave
            // 
            this.m_buttonSave.ActiveTextColor = false;
            this.m_buttonSave.AdvancedMode = false;
            this.m_buttonSave.AutoCheck = false;
            this.m_buttonSave.AutoScaleIcon = false;
            this.m_buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSave.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSave.BorderStyleLeft = BorderStyles.None;
            this.m_buttonSave.BorderStyleRight = BorderStyles.None;
            this.m_buttonSave.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSave.Checked = false;
            this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSave.Description = "";
            this.m_buttonSave.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonSave.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonSave.IconMouseDown = null;
            this.m_buttonSave.IconMouseOver = null;
            this.m_buttonSave.Id = null;
            this.m_buttonSave.IgnoreSkin = false;
            this.m_buttonSave.Location = new System.Drawing.Point(710, 0);
            this.m_buttonSave.Name = "m_buttonSave";
            this.m_buttonSave.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSave.ShowDialogIndicator = false;
            this.m_buttonSave.ShowMenuIndicator = false;
            this.m_buttonSave.ShowSettingsIndicator = false;
            this.m_buttonSave.Size = new System.Drawing.Size(74, 84);
            this.m_buttonSave.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonSave.TabIndex = 2;
            this.m_buttonSave.Text = "Save";
            this.m_buttonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSave.TextAntiAlias = false;
            this.m_buttonSave.TextOffset = 0;
            this.m_buttonSave.UseOverline = false;
            this.m_buttonSave.UseRightLine = false;
            this.m_buttonSave.UseVisualStyleBackColor = false;
            this.m_buttonSave.Click += new System.EventHandler(this.m_buttonSave_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(636, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_labelProjectFolder
            // 
            this.m_labelProjectFolder.Location = new System.Drawing.Point(8, 8);
            this.m_labelProjectFolder.Name = "m_labelProjectFolder";
            this.m_labelProjectFolder.Size = new System.Drawing.Size(184, 16);
            this.m_labelProjectFolder.TabIndex = 0;
            this.m_labelProjectFolder.Text = "PriteZa project folder:";
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelProjectName.Location = new System.Drawing.Point(271, 454);
            this.m_labelProjectName.Name = "m_labelProjectName";
            this.m_labelProjectName.Size = new System.Drawing.Size(184, 16);
            this.m_labelProjectName.TabIndex = 4;
            this.m_labelProjectName.Text = "Project name:";
            // 
            // m_checkBoxSaveTiles
            // 
            this.m_checkBoxSaveTiles.AutoSize = true;
            this.m_checkBoxSaveTiles.Location = new System.Drawing.Point(8, 14);
            this.m_checkBoxSaveTiles.Name = "m_checkBoxSaveTiles";
            this.m_checkBoxSaveTiles.Size = new System.Drawing.Size(232, 40);
            this.m_checkBoxSaveTiles.TabIndex = 0;
            this.m_checkBoxSaveTiles.Text = "Save tiles pictures with the project";
            this.m_checkBoxSaveTiles.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_listViewProjectList
            // 
            this.m_listViewProjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listViewProjectList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_listViewProjectList.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.m_listViewProjectList.Location = new System.Drawing.Point(274, 24);
            this.m_listViewProjectList.MultiSelect = false;
            this.m_listViewProjectList.Name = "m_listViewProjectList";
            this.m_listViewProjectList.OwnerDraw = true;
            this.m_listViewProjectList.Size = new System.Drawing.Size(500, 424);
            this.m_listViewProjectList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewProjectList.TabIndex = 2;
            this.m_listViewProjectList.UseCompatibleStateImageBehavior = false;
            this.m_listViewProjectList.View = System.Windows.Forms.View.List;
            this.m_listViewProjectList.ItemActivate += new System.EventHandler(this.m_listViewProjectList_ItemActivate);
            this.m_listViewProjectList.SelectedIndexChanged += new System.EventHandler(this.m_listViewProjectList_SelectedIndexChanged);
            // 
            // m_buttonCustomerInfo
            // 
            this.m_buttonCustomerInfo.ActiveTextColor = false;
            this.m_buttonCustomerInfo.AdvancedMode = false;
            this.m_buttonCustomerInfo.AutoCheck = false;
            this.m_buttonCustomerInfo.AutoScaleIcon = false;
            this.m_buttonCustomerInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCustomerInfo.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCustomerInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCustomerInfo.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCustomerInfo.BorderStyleRight = BorderStyles.None;
            this.m_buttonCustomerInfo.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCustomerInfo.Checked = false;
            this.m_buttonCustomerInfo.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCustomerInfo.Description = "";
            this.m_buttonCustomerInfo.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonCustomerInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCustomerInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_buttonCustomerInfo.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCustomerInfo.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonCustomerInfo.IconMouseDown = null;
            this.m_buttonCustomerInfo.IconMouseOver = null;
            this.m_buttonCustomerInfo.Id = null;
            this.m_buttonCustomerInfo.IgnoreSkin = false;
            this.m_buttonCustomerInfo.Location = new System.Drawing.Point(0, 0);
            this.m_buttonCustomerInfo.Name = "m_buttonCustomerInfo";
            this.m_buttonCustomerInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCustomerInfo.ShowDialogIndicator = false;
            this.m_buttonCustomerInfo.ShowMenuIndicator = false;
            this.m_buttonCustomerInfo.ShowSettingsIndicator = false;
            this.m_buttonCustomerInfo.Size = new System.Drawing.Size(74, 84);
            this.m_buttonCustomerInfo.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonCustomerInfo.TabIndex = 0;
            this.m_buttonCustomerInfo.Text = "Project Info...";
            this.m_buttonCustomerInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCustomerInfo.TextAntiAlias = false;
            this.m_buttonCustomerInfo.TextOffset = 0;
            this.m_buttonCustomerInfo.UseOverline = false;
            this.m_buttonCustomerInfo.UseRightLine = false;
            this.m_buttonCustomerInfo.UseVisualStyleBackColor = false;
            this.m_buttonCustomerInfo.Click += new System.EventHandler(this.m_buttonCustomerInfo_Click);
            // 
            // m_checkBoxSaveGeometry
            // 
            this.m_checkBoxSaveGeometry.AutoSize = true;
            this.m_checkBoxSaveGeometry.Location = new System.Drawing.Point(25, 19);
            this.m_checkBoxSaveGeometry.Name = "m_checkBoxSaveGeometry";
            this.m_checkBoxSaveGeometry.Size = new System.Drawing.Size(197, 37);
            this.m_checkBoxSaveGeometry.TabIndex = 0;
            this.m_checkBoxSaveGeometry.Text = "Save objects geometries with the project";
            this.m_checkBoxSaveGeometry.Visible = false;
            this.m_checkBoxSaveGeometry.CheckedChanged += new System.EventHandler(this.m_checkBoxSaveGeometry_CheckedChanged);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonCustomerInfo);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonSave);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 529);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(784, 84);
            this.m_panelBottom.TabIndex = 6;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_projectFoldersTree
            // 
            this.m_projectFoldersTree.AllowDrop = true;
            this.m_projectFoldersTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.m_projectFoldersTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_projectFoldersTree.CurrentProjectsFolder = null;
            this.m_projectFoldersTree.Location = new System.Drawing.Point(8, 24);
            this.m_projectFoldersTree.MinimumSize = new System.Drawing.Size(160, 0);
            this.m_projectFoldersTree.Name = "m_projectFoldersTree";
            this.m_projectFoldersTree.NewFolderName = "NewFolder";
            this.m_projectFoldersTree.ShowButtonSetRootFolder = false;
            this.m_projectFoldersTree.ShowNetworkProjects = true;
            this.m_projectFoldersTree.ShowOnlineProjects = false;
            this.m_projectFoldersTree.ShowToolbar = true;
            this.m_projectFoldersTree.Size = new System.Drawing.Size(260, 473);
            this.m_projectFoldersTree.TabIndex = 1;
            this.m_projectFoldersTree.AfterSelect += new System.EventHandler(this.m_projectFoldersTree_AfterSelect);
            this.m_projectFoldersTree.DeleteFolder += new System.EventHandler(this.m_projectFoldersTree_DeleteFolder);
            // 
            // m_checkBoxSaveMedia
            // 
            this.m_checkBoxSaveMedia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkBoxSaveMedia.AutoSize = true;
            this.m_checkBoxSaveMedia.Location = new System.Drawing.Point(274, 503);
            this.m_checkBoxSaveMedia.Name = "m_checkBoxSaveMedia";
            this.m_checkBoxSaveMedia.Size = new System.Drawing.Size(400, 17);
            this.m_checkBoxSaveMedia.TabIndex = 7;
            this.m_checkBoxSaveMedia.Text = "Save media with the project";
            this.m_checkBoxSaveMedia.CheckedChanged += new System.EventHandler(this.m_checkBoxSaveMedia_CheckedChanged);
            // 
            // SaveProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 613);
            this.Controls.Add(this.m_checkBoxSaveMedia);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_projectFoldersTree);
            this.Controls.Add(this.m_listViewProjectList);
            this.Controls.Add(this.m_labelProjectFolder);
            this.Controls.Add(this.m_textBoxProjectName);
            this.Controls.Add(this.m_labelProjectName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "SaveProjectForm";
            this.Text = "Save Project";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override void FormResult()
        {
            base.FormResult();
        }

        /// <summary>
        /// Folder-select mode closes through OnOkClick with no validation. Otherwise the checks run
        /// in this order: the name rules, then saving over the open read-only document's own
        /// folder, then a read-only parent or target folder, then a read-only target .vpr file. Any
        /// failure leaves the dialog open.
        /// </summary>
        private void m_buttonSave_Click(object sender, System.EventArgs e)
        {
            if (isFoldersSelectMode)
            {
                OnOkClick(this, EventArgs.Empty);
                return;
            }

            string fileName = m_textBoxProjectName.Text;
            // Leading and trailing spaces are dropped, so " Kitchen " and "Kitchen" name the same
            // folder.
            fileName = fileName?.Trim();

            // If no tree folder has been selected yet, the manager's current projects folder is
            // used, so Path.Combine below always gets a base folder.
            if (String.IsNullOrEmpty(CurrentPath))
                CurrentPath = DocumentManager.CurrentFolderOfProjects;

            if (!CheckProjectName(fileName))
                return;

            string newProjectPath = Path.Combine(CurrentPath, fileName);

            MainPritezaOperations.CloseNonDocumentCommands();

            // Only the read-only document's own folder is refused here; saving it under a
            // different name or in a different folder goes ahead.
            if (Get.Document.IsReadOnly && String.Equals(Get.Document.FolderPath, newProjectPath))
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_READ_ONLY_PLEASE_SPECIFY_ANOTHER_NAME, PritezaMessageBoxTypes.Error);
                return;
            }

            if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(CurrentPath) || DocumentReadOnlyManager.CheckDirectoryIsReadOnly(newProjectPath))
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_IN_READ_ONLY_DIRECTORY_PLEASE_CHOOSE_ANOTHER_FOLDER, PritezaMessageBoxTypes.Error);
                return;
            }
            string newDocumentPath = Path.Combine(newProjectPath, fileName + ".vpr");
            if (DocumentReadOnlyManager.CheckProjectIsReadOnly(newDocumentPath, false))
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_READ_ONLY_PLEASE_SPECIFY_ANOTHER_NAME, PritezaMessageBoxTypes.Error);
                return;
            }

            // A too-long path is only flagged inside the catch and reported afterwards, so the
            // name box can be focused and selected for editing. Any other exception shows its
            // message. In both cases SaveProject never reaches OnOkClick, so the dialog stays
            // open.
            bool pathTooLongExceptionOccurred = false;
            try
            {
                SaveProject(fileName);
            }
            catch (PathTooLongException)
            {
                pathTooLongExceptionOccurred = true;
            }
            catch (Exception exc)
            {
                PritezaMessageBox.Show($"{ControlsStrings.CANNOT_SAVE_PROJECT}\n{exc.Message}", PritezaMessageBoxTypes.Error, true);
            }

            if (pathTooLongExceptionOccurred)
            {
                PritezaMessageBox.Show(ControlsStrings.THE_SPECIFIED_PATH_IS_TOO_LONG, PritezaMessageBoxTypes.Error);
                m_textBoxProjectName.Focus();
                m_textBoxProjectName.SelectAll();
                return;
            }
        }

        /// <summary>
        /// Returns false at the first rule that fails: a valid folder name, a combined folder path
        /// of at most 240 characters, the user's consent to overwrite a listed project, a name that
        /// is not reserved, and no existing folder of that name without its .vpr file.
        /// </summary>
        private bool CheckProjectName(string fileName)
        {
            // This method shows no message for an invalid name; the text is just focused and
            // selected.
            if (!TextValidator.IsValidFolderName(fileName, true))
            {
                m_textBoxProjectName.Focus();
                m_textBoxProjectName.SelectAll();
                return false;
            }

            string projectFolder = Path.Combine(CurrentPath, fileName);
            // Path.Combine inserts a separator, so a 230-character folder and a 10-character name
            // give 241 characters, which is rejected.
            if (projectFolder.Length > 240)
            {
                PritezaMessageBox.Show(this, ControlsStrings.THE_SPECIFIED_PATH_IS_TOO_LONG, PritezaMessageBoxTypes.Error);
                m_textBoxProjectName.Focus();
                m_textBoxProjectName.SelectAll();
                return false;
            }
            // Answering No to the overwrite prompt keeps the dialog open with the name selected.
            // Answering Yes lets the save overwrite the project.
            if (!ShowSameNameProjectMessage(fileName))
            {
                m_textBoxProjectName.SelectAll();
                return false;
            }
            if (TextValidator.IsFolderNameReserved(fileName))
            {
                PritezaMessageBox.Show(this, ControlsStrings.CANT_CREATE_FOLDER_WITH_THIS_NAME, PritezaMessageBoxTypes.Error);
                return false;
            }
            string filePath = Path.Combine(projectFolder, fileName + ".vpr");
            // A folder that has the name but no matching .vpr file is not treated as a project, so
            // saving into it is refused. A folder that does contain the .vpr is a project and
            // falls under the overwrite prompt above.
            if (Directory.Exists(projectFolder) && !File.Exists(filePath))
            {
                PritezaMessageBox.Show(this, ControlsStrings.FOLDER_WITH_THE_SAME_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only projects currently shown in the list are compared, so the prompt depends on the
        /// last FillProjectsInFolder call. Returns true when nothing matches or the user agrees to
        /// overwrite.
        /// </summary>
        private bool ShowSameNameProjectMessage(string projectName)
        {
            foreach (ListViewItem item in m_listViewProjectList.Items)
            {
                // Replace removes ".vpr" wherever it appears in the text, not only at the end. The
                // comparison ignores case, matching the file system, so a name that differs only
                // in case also gets the overwrite prompt here.
                string curName = item.Text.Replace(".vpr", "");
                if (String.Equals(curName, projectName, StringComparison.OrdinalIgnoreCase))
                {
                    if (PritezaMessageBox.Show(ControlsStrings.PROJECT_WITH_THE_SAME_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.YesNo) == DialogResult.Yes)
                        return true;
                    else
                        return false;
                }
            }

            return true;
        }

        string CurrentPath
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Rebuilds the list from CurrentPath. Each item shows the project name plus ".vpr" and
        /// keeps its ProjectRecord in Tag.
        /// </summary>
        private void FillProjectsInFolder()
        {
            m_listViewProjectList.Clear();
            m_listViewProjectList.View = System.Windows.Forms.View.List;

            m_listViewProjectList.LargeImageList = imageListIcons;
            m_listViewProjectList.SmallImageList = imageListIcons;

            List<ProjectRecord> projectList = ProjectFolderProcessor.GetFolderProjectList(CurrentPath);
            if (projectList.Count == 0)
                return;

            foreach (ProjectRecord projectRecord in projectList)
            {
                ListViewItem item = new ListViewItem(projectRecord.Name + ".vpr");
                item.Tag = projectRecord;
                // With the single image that SkinThemeChanged loads, Count - 1 is 0. An empty
                // image list gives -1, meaning no image.
                item.ImageIndex = imageListIcons.Images.Count - 1;
                m_listViewProjectList.Items.Add(item);
            }
        }

        /// <summary>
        /// Strips the last four characters, the ".vpr" added in FillProjectsInFolder, so
        /// "Kitchen.vpr" becomes "Kitchen". Focus returns to the name box even when the selection
        /// is cleared.
        /// </summary>
        private void m_listViewProjectList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_listViewProjectList.SelectedItems.Count == 1)
            {
                string name = m_listViewProjectList.SelectedItems[0].Text;
                name = name.Remove(name.Length - 4, 4);
                m_textBoxProjectName.Text = name;
            }
            m_textBoxProjectName.Focus();
        }

        private void m_projectFoldersTree_AfterSelect(object sender, System.EventArgs e)
        {
            // The node's Tag holds the folder path. Writing it to the document manager as well
            // makes the choice outlive this dialog, and the Save button also falls back to it.
            DocumentManager.CurrentFolderOfProjects = (string)m_projectFoldersTree.SelectedNode.Tag;
            CurrentPath = DocumentManager.CurrentFolderOfProjects;
            FillProjectsInFolder();
            m_textBoxProjectName.Focus();
        }

        /// <summary>
        /// Starts from the document's customer info, or a new one if there is none. On OK the
        /// dialog's result is stored on the main document and the document is marked modified.
        /// </summary>
        private void m_buttonCustomerInfo_Click(object sender, System.EventArgs e)
        {
            if (Get.Document.CustomerInfo == null)
            {
                m_customerInfo = new Priteza.Datamodel.Document.CustomerInfo();
            }
            else
            {
                m_customerInfo = Get.Document.CustomerInfo;
            }
            CustomerInfoDialog infoDlg = SystemDialogController.Instance.CustomerInfoDialog;
            infoDlg.Initialize(true, m_customerInfo, null);
            if (infoDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Get.DocumentManager.MainDocument.CustomerInfo = infoDlg.CustomerInfo;
                Get.DocumentManager.IsModified = true;
            }
            m_textBoxProjectName.Focus();
        }

        /// <summary>
        /// Loads the skin icons, makes Enter press Save and Escape press Cancel, and hides the
        /// project info button for one customer setting. It also subscribes to theme changes so the
        /// icons follow the skin.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();

            SkinThemeChanged();
            AcceptButton = m_buttonSave;
            CancelButton = m_buttonCancel;
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
            {
                m_buttonCustomerInfo.Visible = false;
            }

            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            SkinThemeChanged();
        }

        /// <summary>
        /// Reloads the icons and fonts. It rebuilds imageListIcons as a single 32x32 image, which
        /// keeps FillProjectsInFolder's last-image index at 0.
        /// </summary>
        private void SkinThemeChanged()
        {
            if (isFoldersSelectMode)
                m_buttonSave.Icon = Get.SkinManager.GetOkIcon();
            else
                m_buttonSave.Icon = Get.SkinManager.GetIconById("Main\\Save.ico", 32);
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonCustomerInfo.Icon = Get.SkinManager.GetIconById("Main\\customer.ico", 32);

            imageListIcons.ColorDepth = ColorDepth.Depth32Bit;
            imageListIcons.ImageSize = new Size(32, 32);
            imageListIcons.Images.Clear();
            imageListIcons.Images.Add(Get.SkinManager.GetImageById("ProjectBrowser\\document.png"));

            m_listViewProjectList.Font = Get.SkinManager.GetDefaultFont(10F, FontStyle.Regular);
            m_textBoxProjectName.Font = Get.SkinManager.GetDefaultFont(10F, FontStyle.Regular);

            m_listViewProjectList.BorderStyle = BorderStyle.None;
            m_listViewProjectList.BackColor = ColorSchema.ControlBackColor;
        }

        /// <summary>
        /// On show it refreshes the tree, selection, checks, check boxes, media size text,
        /// prefilled name and saved geometry. On hide it stores the geometry for next time.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                m_projectFoldersTree.FillTreeViewProjectFolders(true);
                // Selects the manager's current projects folder. This fires AfterSelect, which
                // fills the project list.
                m_projectFoldersTree.SelectFolderByName(CurrentProjectsFolderName, DocumentManager.CurrentFolderOfProjects, false);
                m_projectFoldersTree.CheckNodes(m_projectFolders);
                m_projectFoldersTree.RefreshNetworkProjects();

                if (m_customerInfo == null)
                {
                    m_customerInfo = new Priteza.Datamodel.Document.CustomerInfo();
                }
                else
                {
                    m_customerInfo = Get.Document.CustomerInfo;
                }

                // The check boxes start from the user settings. The save-media handler writes
                // changes back, so the check box and the setting stay in step.
                if (Get.PritezaSettings.CurrentUserSettings.SaveGeometryWithProject != m_checkBoxSaveGeometry.Checked)
                    m_checkBoxSaveGeometry.Checked = Get.PritezaSettings.CurrentUserSettings.SaveGeometryWithProject;
                // Stretches the tree so its bottom lines up with the project list's bottom.
                m_projectFoldersTree.Height = m_listViewProjectList.Bottom - m_projectFoldersTree.Location.Y;

                if (Get.PritezaSettings.CurrentUserSettings.SaveMediaWithProject != m_checkBoxSaveMedia.Checked)
                    m_checkBoxSaveMedia.Checked = Get.PritezaSettings.CurrentUserSettings.SaveMediaWithProject;
                // The file name "Untitled" marks a document that has never been saved. The media
                // option is hidden then, and SaveProject copies media for such projects regardless
                // of the setting.
                var isNewProject = Get.Document.FileName == "Untitled";
                m_checkBoxSaveMedia.Visible = !isNewProject;
                if (!isNewProject)
                {
                    var projectRecord = new ProjectRecord(Get.Document.FileName);
                    projectRecord.ProjectFolder = Get.Document.FolderPath;
                    // Sums the bytes under the panoramas, pictures and video folders; missing
                    // folders count as 0. The size is shown only above 100 bytes: for example,
                    // 2,500,000 bytes adds " (2.5MB)" to the label.
                    long mediaSize = GetFolderSize(new DirectoryInfo(projectRecord.PanoramasFolder));
                    mediaSize += GetFolderSize(new DirectoryInfo(projectRecord.PicturesFolder));
                    mediaSize += GetFolderSize(new DirectoryInfo(projectRecord.VideoFolder));
                    m_checkBoxSaveMedia.Text = ControlsStrings.SAVE_MEDIA_WITH_PROJECT;
                    if (mediaSize > 100)
                        m_checkBoxSaveMedia.Text += " (" + GetStringSize(mediaSize) + ")";
                }


                // Under that customer setting the name is prefilled with the next project ID.
                // Otherwise it is empty for a new project and the current name for a saved one.
                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
                {
                    m_textBoxProjectName.Text = Get.DocumentManager.GetNextProjectID();
                }
                else
                {
                    m_textBoxProjectName.Text = isNewProject ? string.Empty : Get.Document.FileName;
                }
                if (!String.IsNullOrEmpty(ModuleProperties.Instance.SaveProjectFormGeometrySettings))
                    FormPositionSettings.ApplyFormSettings(ModuleProperties.Instance.SaveProjectFormGeometrySettings, this);
                // Restored geometry can leave the form off screen, for example after a display
                // change, so it is centered in that case.
                if (!UIManager.IsOnScreen(this))
                    UIManager.CenterFormOnScreen(this);
            }
            else
            {
                ModuleProperties.Instance.SaveProjectFormGeometrySettings = FormPositionSettings.ConvertToString(this);
            }
        }

        /// <summary>
        /// Uses decimal units of 1000 and rounds to two places, so 1,234,567 gives "1.23MB" and 999
        /// gives "999B".
        /// </summary>
        string GetStringSize(long size)
        {
            if (size > 1000 * 1000 * 1000)
                return Math.Round((double)size / 1000 / 1000 / 1000, 2) + "GB";
            else
                if (size > 1000 * 1000)
                return Math.Round((double)size / 1000 / 1000, 2) + "MB";
            else
                if (size > 1000)
                return Math.Round((double)size / 1000, 2) + "KB";
            else
                if (size < 1000)
                return size + "B";

            return size.ToString();
        }

        /// <summary>
        /// Adds file lengths recursively through all subfolders. A folder that does not exist
        /// counts as 0, which covers media folders a project never created. Other IO errors are not
        /// caught here.
        /// </summary>
        long GetFolderSize(DirectoryInfo folder)
        {
            long folderSize = 0;
            try
            {
                FileInfo[] files = folder.GetFiles();
                foreach (FileInfo file in files)
                {
                    folderSize += file.Length;
                }

                DirectoryInfo[] folders = folder.GetDirectories();
                foreach (DirectoryInfo directory in folders)
                {
                    folderSize += GetFolderSize(directory);
                }
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                return 0;
            }

            return folderSize;
        }

        /// <summary>
        /// Counts files matching the mask in dir and all its subfolders. Returns 0 when the folder
        /// is missing or the search throws.
        /// </summary>
        int GetFileCount(string dir, string fileMask)
        {
            if (!Directory.Exists(dir))
            {
                return 0;
            }

            int result = 0;

            try
            {
                var count = Directory.GetFiles(dir, fileMask, SearchOption.AllDirectories);
                result = count.Length;

            }
            catch (System.Exception)
            {
            }

            return result;
        }


        private void m_projectFoldersTree_DeleteFolder(object sender, System.EventArgs e)
        {
            FillProjectsInFolder();
        }

        /// <summary>
        /// Activating a listed project saves straight under its name. CheckProjectName will
        /// therefore show the overwrite prompt. Here any read-only open document is refused, not
        /// only one in the same folder. The local path is the project folder, not the field.
        /// </summary>
        private void m_listViewProjectList_ItemActivate(object sender, System.EventArgs e)
        {
            if (m_listViewProjectList.SelectedItems.Count != 1)
                return;

            var name = m_listViewProjectList.SelectedItems[0].Text;
            name = name.Remove(name.Length - 4, 4);

            string path = Path.Combine(CurrentPath, name);

            if (!CheckProjectName(name))
                return;

            if (Get.Document.IsReadOnly)
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_READ_ONLY_PLEASE_SPECIFY_ANOTHER_NAME, PritezaMessageBoxTypes.Error);
                return;
            }

            if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(CurrentPath) || DocumentReadOnlyManager.CheckDirectoryIsReadOnly(path))
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_IN_READ_ONLY_DIRECTORY_PLEASE_CHOOSE_ANOTHER_FOLDER, PritezaMessageBoxTypes.Error);
                return;
            }

            SaveProject(name);
        }

        /// <summary>
        /// Gets current project folders name.
        /// </summary>
        public string CurrentProjectsFolderName
        {
            // Returns the text after the last backslash: "C:\Projects\Kitchens" gives "Kitchens".
            // A trailing backslash leaves an empty string, which becomes the root label. A path
            // with no backslash is returned whole.
            get
            {
                string curFolderName = DocumentManager.CurrentFolderOfProjects;
                for (int i = curFolderName.Length - 1; i >= 0; i--)
                {
                    if (curFolderName[i] == '\\')
                    {
                        curFolderName = curFolderName.Substring(i + 1);
                        break;
                    }
                }
                if (curFolderName == "")
                    curFolderName = FrameworkStrings.ROOT;

                return curFolderName;
            }
        }

        /// <summary>
        /// Gets value that determines whether we should save tiles pictures with the project.
        /// </summary>
        public bool DoSaveTiles
        {
            get { return m_checkBoxSaveTiles.Checked; }
        }

        /// <summary>
        /// Saves the current project under the given name in the current folder.
        /// </summary>
        /// <param name="projectName"></param>
        void SaveProject(string projectName)
        {
            // With no current room, nothing is saved and OnOkClick is not called, so the dialog
            // stays open.
            if (Get.CurRoom == null)
                return;

            using (new WaitCursor(this))
            {
                // Get Attributes of the Project
                Get.Document.IsReadOnly = false;

                // The old name and folder are kept so the pictures, panoramas, output and basket
                // files can be copied from the previous location below.
                string oldName = Get.Document.FileName;
                string oldPath = Get.Document.FolderPath;

                // Set New Props
                Get.Document.FileName = projectName;
                Get.DocumentManager.IncrementProjectNumber();

                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
                {
                    Get.Document.ProjectInfo.Id = Get.DocumentManager.GetProjectID();
                }

                ProjectRecord projectRecord = new ProjectRecord(projectName);
                projectRecord.ProjectFolder = Path.Combine(CurrentPath, projectName);

                if (!Directory.Exists(projectRecord.ProjectFolder))
                    Directory.CreateDirectory(projectRecord.ProjectFolder);

                // Every save through this dialog gives the project a new Guid, even when the name
                // and folder are unchanged.
                Get.Document.ProjectInfo.Guid = System.Guid.NewGuid();

                bool isNewProject = oldName == "Untitled";

                // When saving to a different folder, any variations folder already there is
                // deleted first, so an overwritten project's variations are not mixed in. Delete
                // errors are ignored.
                if (projectRecord.ProjectFolder != oldPath)
                {
                    try
                    {
                        if (Directory.Exists(projectRecord.VariationsFolder))
                            Directory.Delete(projectRecord.VariationsFolder, true);
                    }
                    catch (Exception) { }
                }

                // Variations are always saved for a project that has never been saved; otherwise
                // the user setting decides.
                bool saveVariations = isNewProject || Get.PritezaSettings.CurrentUserSettings.SaveVariationsWithProject;

                MainPritezaOperations.SaveProject(projectRecord, saveVariations);

                if (!isNewProject)
                {
                    Get.DocumentManager.LoadVariationsForRenamedProject(projectRecord);
                }

                // The target's pictures and panoramas are cleared before the copy step below
                // refills them from the old location. Errors are ignored.
                if (projectRecord.ProjectFolder != oldPath)
                {
                    try
                    {
                        if (Directory.Exists(projectRecord.PicturesFolder))
                            Directory.Delete(projectRecord.PicturesFolder, true);
                        if (Directory.Exists(projectRecord.PanoramasFolder))
                            Directory.Delete(projectRecord.PanoramasFolder, true);
                    }
                    catch (Exception) { }
                }

                // Both paths are compared with every backslash removed, so a trailing separator
                // does not matter. When the old folder is the user recover folder, nothing is
                // copied. Otherwise output and basket folders are always copied, and media only
                // for new projects or when saving media is enabled.
                if (Path.GetFullPath(DocumentRecoverItemsManager.Instance.GetUserRecoverPath()).Replace("\\", "") != oldPath.Replace("\\", ""))
                {
                    if (isNewProject || Get.PritezaSettings.CurrentUserSettings.SaveMediaWithProject)
                    {
                        Get.DocumentManager.CopyPictures(projectRecord.PicturesFolder, oldName, oldPath);
                        Get.DocumentManager.CopyPanoramas(projectRecord.PanoramasFolder, oldName, oldPath);
                    }
                    Get.DocumentManager.CopyOutputFolder(projectRecord.OutputFolder, oldName, oldPath);
                    Get.DocumentManager.CopyBasketFolder(projectRecord.BasketFolder, oldName, oldPath);
                }

                if (NetworkProjectOperation.IsNetworkProject(CurrentPath))
                {
                    // Makes the path relative to the network projects root. For example, root
                    // N:\Shared and folder N:\Shared\Team give "\Team\".
                    string networkProjectPath = Path.GetFullPath(CurrentPath) + "\\";
                    networkProjectPath = networkProjectPath.Replace(Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), "");
                    bool okAnswer = NetworkProjectOperation.UploadProject(networkProjectPath, projectRecord);
                }
            }

            // Reached only after a complete save; an exception in the steps above skips it.
            OnOkClick(this, EventArgs.Empty);
        }

        private void m_textBoxProjectName_TextChanged(object sender, EventArgs e)
        {
            // When no folder is selected yet, CurrentPath is null, so path is "\" and the limit
            // becomes 249.
            string path = CurrentPath + "\\";
            // The room left for the name is what remains of 250 characters after the folder path.
            // For example, a 200-character folder gives 250 - 201 = 49. The limit is kept at one
            // character or more, since TextBox rejects a negative MaxLength with an exception.
            m_textBoxProjectName.MaxLength = Math.Max(1, 250 - path.Length);
        }

        private void m_checkBoxSaveGeometry_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void m_checkBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selecting the prefilled name lets the user type over it straight away.
        /// </summary>
        protected override void OnFirstPaint()
        {
            base.OnFirstPaint();
            m_textBoxProjectName.Focus();
            m_textBoxProjectName.SelectAll();
        }

        /// <summary>
        /// Stores the choice in the user settings. SaveProject reads that setting to decide whether
        /// media is copied, and OnVisibleChanged restores it the next time the form is shown.
        /// </summary>
        private void m_checkBoxSaveMedia_CheckedChanged(object sender, EventArgs e)
        {
            if (m_checkBoxSaveMedia.Checked != Get.PritezaSettings.CurrentUserSettings.SaveMediaWithProject)
                Get.PritezaSettings.CurrentUserSettings.SaveMediaWithProject = m_checkBoxSaveMedia.Checked;
        }

        /// <summary>
        /// Turns the Save button into an OK button that only calls OnOkClick. It hides the name and
        /// project info controls and shows check boxes in the tree; the result is read through
        /// GetCheckedFolders.
        /// </summary>
        public void SetSelectFoldersMode()
        {
            Text = "Select folder";
            isFoldersSelectMode = true;
            m_buttonSave.Text = Framework.FrameworkStrings.OK;
            m_buttonSave.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCustomerInfo.Visible = false;
            m_textBoxProjectName.Visible = false;
            m_labelProjectName.Visible = false;
            m_projectFoldersTree.ShowToolbar = false;
            m_projectFoldersTree.DisplayCheckBoxes(true);
        }

        public List<string> GetCheckedFolders()
        {
            return m_projectFoldersTree.GetCheckedFolders();
        }

        public void SetCheckedFolders(List<string> projectFolders)
        {
            // Only stored here. The tree's check boxes are set from it the next time the form
            // becomes visible.
            m_projectFolders = projectFolders;
        }
    }
}
