/*
 * Handles the preferences dialog's interactive controls: shortcut editing in the database grid
 * with conflict resolution, choosing and checking the projects folder, bulk checking and
 * reordering of the menu-button list, window sill settings, and one Select All/Select None context
 * menu shared by two checkbox columns of the database grid. Shortcut edits are kept in step
 * between grid cells and the userSideBrowserShortcuts dictionary, keyed by the DatabaseTypes value
 * stored in each row's Tag. The folder button and the projects-folder checkbox both go through
 * ChangeProjectsPath, whose boolean result decides whether the checkbox stays checked. Window sill
 * edits are written into the current user's settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DralaVan;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.XmlSerialization;
using Priteza.MiroTo.OnlineServices.Updates.Schedule;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.Preferences
{
    public partial class PreferencesForm : PritezaDialog
    {
        /// <summary>
        /// Only edits in column 1 are handled; column 0 supplies the row name shown in the conflict
        /// prompt. A new value that is empty or equal to the stored one is ignored, which also ends
        /// the re-entry caused when the writes below change cells and raise this event again. Each
        /// other row whose trimmed value equals the trimmed new value triggers a Yes/No prompt.
        /// Example: typing " F5" on row 2 while row 5 holds "F5" asks to overwrite; Yes gives F5 to
        /// row 2's database type and clears row 5, No puts row 2's old value back.
        /// </summary>
        private void OnCellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            int col = e.ColumnIndex;
            if (col != 1) { return; }
            string newValue = m_databaseList.Rows[e.RowIndex].Cells[col].Value as string;
            // Each row's Tag holds the DatabaseTypes value that keys that row's entry in
            // userSideBrowserShortcuts.
            DatabaseTypes dbType = (DatabaseTypes)m_databaseList.Rows[e.RowIndex].Tag;
            string oldValue = userSideBrowserShortcuts[dbType];
            if (newValue == oldValue || string.IsNullOrEmpty(newValue)) { return; }
            for (int i = 0; i < m_databaseList.RowCount; i++)
            {
                DataGridViewRow vrow = m_databaseList.Rows[i];
                if (i != e.RowIndex)
                {
                    string val = vrow.Cells[col].Value as string;
                    if (string.IsNullOrEmpty(val)) { continue; }
                    if (val.Trim() == newValue.Trim())
                    {
                        string text = FrameworkStrings.SHORTCUT_CURRENTLY_USED_FOR + ": " +
                         vrow.Cells[0].Value + ". " + CommandsStrings.OVERWRITE + "?";
                        DialogResult res =
                            PritezaMessageBox.Show(
                             text,
                              PritezaMessageBoxTypes.YesNo, false, null);
                        if (res == DialogResult.Yes)
                        {
                            // Within this handler the dictionary is written only here, after a
                            // confirmed overwrite.
                            userSideBrowserShortcuts[dbType] = newValue;
                            // The other row loses its shortcut both in the dictionary, through its
                            // own Tag, and in its grid cell.
                            userSideBrowserShortcuts[(DatabaseTypes)vrow.Tag] = string.Empty;
                            vrow.Cells[e.ColumnIndex].Value = string.Empty;
                        }
                        else
                        {
                            // Declining restores the previous value in the edited cell; the event
                            // raised by that write returns early because the value equals the
                            // stored one.
                            m_databaseList.Rows[e.RowIndex].Cells[col].Value = oldValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Combo box entry that pairs a CheckInternetUpdatesModes value with display text; ToString
        /// returns the text, so the combo box shows it.
        /// </summary>
        class CheckUpdatesModeComboBoxItem
        {
            public CheckInternetUpdatesModes CheckInternetUpdatesMode { get; private set; }

            public CheckUpdatesModeComboBoxItem(CheckInternetUpdatesModes mode, string text)
            {
                CheckInternetUpdatesMode = mode;
                Text = text;
            }

            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }

        private void m_changeProjectFolderButton_Click(object sender, EventArgs e)
        {
            ChangeProjectsPath();
        }

        /// <summary>
        /// The path text box and its button are shown and enabled exactly when m_checkBox26 is
        /// checked. When m_flag1 is set the method stops there and no folder picker opens.
        /// Otherwise checking the box with an empty path opens the picker, and if no valid folder
        /// results the box is unchecked again, which raises this event once more and hides the
        /// controls.
        /// </summary>
        private void m_useDefaultProjectsFolderCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            textBoxProjectsPath.Enabled = m_button13.Enabled = m_checkBox26.Checked;
            textBoxProjectsPath.Visible = m_button13.Visible = m_checkBox26.Checked;

            if (m_flag1) { return; }

            if (m_checkBox26.Checked && (string.IsNullOrEmpty(textBoxProjectsPath.Text) && !ChangeProjectsPath()))
            {
                m_checkBox26.Checked = false;
                return;
            }
        }

        /// <summary>
        /// The warning appears on close only when warnDatabasesNotInstalled is set and m_checkBox1
        /// is unchecked.
        /// </summary>
        private void preferencesForm_FormClosed(object sender, EventArgs e)
        {

            if ((!warnDatabasesNotInstalled)) { return; }
            if (!m_checkBox1.Checked)
            {
                PritezaMessageBox.Show(
                Priteza.MiroTo.ControlsStrings.THE_PROJECT_WILL_BE_OPENED_INCORRECTLY_IF_THE_REQUIRED_DATABASES_ARE_NOT_INSTALLED,
                PritezaMessageBoxTypes.Warning);
            }
        }

        /// <summary>
        /// Returns true only when the user confirms a folder that is not a drive root; cancelling
        /// returns false and leaves the text box as it was. Path.GetDirectoryName gives null for a
        /// root, so "C:\" is rejected with a message, while "C:\Projects" (parent "C:\") is
        /// accepted and written to the text box.
        /// </summary>
        private bool ChangeProjectsPath()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            string pathFromTextBox = textBoxProjectsPath.Text;
            // The picker opens at the path currently in the text box.
            dialog.SelectedPath = pathFromTextBox;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (System.IO.Path.GetDirectoryName(dialog.SelectedPath) == null)
                {
                    PritezaMessageBox.Show(Priteza.MiroTo.ControlsStrings.INVALID_PATH + " " + Priteza.MiroTo.ControlsStrings.PROJECTS_FOLDER_CANNOT_POINT_TO_ROOT);
                    textBoxProjectsPath.Text = pathFromTextBox;

                    return false;
                }
                textBoxProjectsPath.Text = dialog.SelectedPath;
                return true;
            }

            return false;

        }

        /// <summary>
        /// Sets the check mark on every entry of lbxMenuButtons; the select none and select all
        /// buttons below call it with false and true.
        /// </summary>
        private void SetProjectViewpointsState(bool isChecked)
        {
            for (int i = 0; i < lbxMenuButtons.Items.Count; i++)
            {
                MenuButtonListBoxItem item = lbxMenuButtons.Items[i] as MenuButtonListBoxItem;
                lbxMenuButtons.SetItemChecked(i, isChecked);
            }
        }

        private void selectNoneViewpointsButton_Click(object sender, EventArgs e)
        {
            this.SetProjectViewpointsState(false);
        }

        private void selectAllViewpointsButton_Click(object sender, EventArgs e)
        {
            this.SetProjectViewpointsState(true);
        }

        /// <summary>
        /// Combo box entry for an hour of the day. ToString adds Hour hours to midnight of
        /// DateTime.MinValue and formats the result as a short time in the current culture, so Hour
        /// 14 shows as "14:00" or "2:00 PM".
        /// </summary>
        class UpdateTimeComboBoxItem
        {
            public UpdateTimeComboBoxItem(int hour)
            {
                Hour = hour;
            }

            public int Hour { get; private set; }

            public override string ToString()
            {
                DateTime timeStart = DateTime.MinValue;
                timeStart = timeStart.AddHours(Hour);
                return timeStart.ToShortTimeString();
            }
        }

        /// <summary>
        /// The spin box value replaces the user's WindowDepth while the sill dialog is open and
        /// while the ledge is computed, and the saved depth is put back at the end whether or not
        /// the dialog returned OK. On OK the ledge is the sill thickness minus that depth, e.g.
        /// thickness 0.30 and depth 0.25 give a ledge of 0.05.
        /// </summary>
        private void m_windowSillSettingsButton_Click(object sender, EventArgs e)
        {
            double tempWindowDepth = Get.PritezaSettings.CurrentUserSettings.WindowDepth;
            Get.PritezaSettings.CurrentUserSettings.WindowDepth = (double)this.nudWindowDepth.Value;
            if (CommonForms.Instance.WindowSillPropertiesViewer.ShowPreferences() == System.Windows.Forms.DialogResult.OK)
            {
                Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.WindowSillMural windowSill = CommonForms.Instance.WindowSillPropertiesViewer.GetResultWindowSill();
                Get.PritezaSettings.CurrentUserSettings.WindowSillLedgeFromWall = windowSill.Thickness
                                                                                 - Get.PritezaSettings.CurrentUserSettings.WindowDepth;
                Get.PritezaSettings.CurrentUserSettings.WindowSillLengthCutIntoWall = windowSill.CutIntoWidth;
                Get.PritezaSettings.CurrentUserSettings.WindowSillThickness = windowSill.Height;
                // Only a RegionMaterial is serialized into the settings; any other material leaves
                // the stored material as it was.
                RegionMaterial material = windowSill.Material as RegionMaterial;
                if (material != null)
                {
                    Get.PritezaSettings.CurrentUserSettings.WindowSillMaterial = XmlSerializer.SerializeToString("material", material);
                }
                FaceBevel bevel = windowSill.GetSideTopFaceBevel();
                // Without a top side bevel the profile name is cleared, but the stored profile
                // height keeps its previous value.
                Get.PritezaSettings.CurrentUserSettings.WindowSillBevelProfile = bevel == null ? string.Empty : bevel.Name;
                if (bevel != null)
                {
                    Get.PritezaSettings.CurrentUserSettings.WindowSillBevelProfileHeight = bevel.Height;
                }
            }
            Get.PritezaSettings.CurrentUserSettings.WindowDepth = tempWindowDepth;
        }

        /// <summary>
        /// The settings button and the WindowSillEnabled setting both follow cbWindowSill, so the
        /// setting changes as soon as the box does.
        /// </summary>
        private void m_windowSillEnabled_CheckedChanged(object sender, EventArgs e)
        {
            m_button16.Enabled = cbWindowSill.Checked;
            Get.PritezaSettings.CurrentUserSettings.WindowSillEnabled = m_button16.Enabled;
        }

        private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while no tab is selected; only m_tabPage14 is repainted when it
            // becomes the selected tab.
            if (m_tabPages.SelectedIndex < 0) { return; }

            if (m_tabPages.SelectedTab == m_tabPage14)
            {
                m_tabPage14.Refresh();
            }
        }

        #region DataGridView´´s context menu

        /// <summary>
        /// One context menu serves both checkbox columns; its handlers work out which column to
        /// change from where the menu was opened.
        /// </summary>
        private void InitializeGridDatabasesContextMenu()
        {
            m_contextMenu = new System.Windows.Forms.ContextMenuStrip();
            m_contextMenu.Items.Add(FrameworkStrings.SELECT_ALL, null,
                   new System.EventHandler(this.dataGridSelectAllToolStripMenuItem_Click));
            m_contextMenu.Items.Add(FrameworkStrings.SELECT_NONE, null,
                   new System.EventHandler(this.dataGridSelectNoneToolStripMenuItem_Click));

            columnVisibleInPriteza.ContextMenuStrip = m_contextMenu;
            columnVisibleInConsultationMode.ContextMenuStrip = m_contextMenu;
            Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenu);
        }

        private void dataGridSelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {

            SetGridCheckState(true);
        }

        private void dataGridSelectNoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetGridCheckState(false);
        }

        private void SetGridCheckState(bool bstate)
        {
            // The menu's screen location is converted to grid client coordinates and tested
            // against the visible part of columnVisibleInPriteza; any other point, including one
            // outside both columns, applies to columnVisibleInConsultationMode.
            Point p = m_databaseList.PointToClient(m_contextMenu.Location);
            if (m_databaseList.GetColumnDisplayRectangle(columnVisibleInPriteza.DisplayIndex, true).Contains(p))
            {
                SetGridCheckState(bstate, columnVisibleInPriteza);
                return;
            }
            SetGridCheckState(bstate, columnVisibleInConsultationMode);
        }

        /// <summary>
        /// Writes the state into this column's cell of every row; a null column, or one not
        /// attached to a grid, changes nothing.
        /// </summary>
        private void SetGridCheckState(bool bstate, DataGridViewCheckBoxColumn column)
        {
            if (column == null) { return; }
            if (column.DataGridView == null) { return; }

            foreach (DataGridViewRow row in column.DataGridView.Rows)
            {
                row.Cells[column.Index].Value = bstate;
            }
        }
        #endregion

        /// <summary>
        /// The move removes and re-inserts the item, which drops its check mark, so the check state
        /// is read first and restored at the new index before the item is selected. The first item,
        /// or one not in the list, stays where it is.
        /// </summary>
        private void MoveUpViewpoint(MenuButtonListBoxItem item)
        {
            int index = this.lbxMenuButtons.Items.IndexOf(item);
            if (index == -1)
            {
                return;
            }
            if (index == 0)
            {
                return;
            }
            bool isChecked = this.lbxMenuButtons.GetItemChecked(index);
            this.lbxMenuButtons.Items.RemoveAt(index);
            this.lbxMenuButtons.Items.Insert(index - 1, item);

            this.lbxMenuButtons.SetItemChecked(index - 1, isChecked);

            this.lbxMenuButtons.SetSelected(index - 1, true);
        }

        /// <summary>
        /// Works like MoveUpViewpoint, except that the last item cannot move and an item only moves
        /// past a neighbour that is also a MenuButtonListBoxItem. Example: the item at index 3 is
        /// removed and re-inserted at 4 with its check mark kept.
        /// </summary>
        private void MoveDownViewpoint(MenuButtonListBoxItem item)
        {
            int index = this.lbxMenuButtons.Items.IndexOf(item);
            if (index == -1)
            {
                return;
            }
            if (index == this.lbxMenuButtons.Items.Count - 1)
            {
                return;
            }
            if (!(this.lbxMenuButtons.Items[index + 1] is MenuButtonListBoxItem))
            {
                return;
            }
            bool isChecked = this.lbxMenuButtons.GetItemChecked(index);
            this.lbxMenuButtons.Items.RemoveAt(index);
            this.lbxMenuButtons.Items.Insert(index + 1, item);
            this.lbxMenuButtons.SetItemChecked(index + 1, isChecked);

            this.lbxMenuButtons.SetSelected(index + 1, true);
        }
    }
}
