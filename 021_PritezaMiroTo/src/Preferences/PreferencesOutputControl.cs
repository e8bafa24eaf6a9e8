/*
 * A preferences panel for print and output settings. It has two Edit buttons that each open a
 * modal settings dialog, and a folder path text box with a browse button. It also has a checkbox
 * for saving output settings with the project. LoadFromPreferences copies the two values from
 * PritezaSettings.CurrentUserSettings into the text box and checkbox, and SaveToPreferences writes
 * them back. Nothing inside the control calls either method, so edits reach the settings only when
 * SaveToPreferences runs. The browse handler uses ValidPath to decide whether the typed path is
 * usable or the default folder should be used. It then creates that folder on disk and finally
 * lets the user pick a replacement with a folder browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using PrintSettingsControl = Priteza.Framework.UI.PrintSettingsControl;
using SaveOutputConfigurationControl = Priteza.Framework.UI.SaveOutputConfigurationControl;

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// A plain UserControl whose children are all built in code by InitializeComponents. It keeps
    /// no state besides its child controls, so the text box and checkbox are the only copy of the
    /// values between a load and a save.
    /// </summary>
    public class PreferencesOutputControl : UserControl
    {
        /// <summary>
        /// The container created first in InitializeComponents and passed to both group box
        /// constructors. Dispose releases it when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AdvancedButton m_printEditButton;
        private AdvancedButton m_outputEditButton; 
        private SeparatedGroupBox m_printGroupBox;
        private SeparatedGroupBox m_outputGroupBox;
        private AdvancedLabel m_labelConfigurationsPath;
        /// <summary>
        /// Holds the output configurations folder as free text. The user may type into it directly,
        /// so its content can be anything until the browse handler checks it with ValidPath.
        /// </summary>
        private AdvancedTextBox m_textBoxPathToConfigurations;
        private AdvancedButton m_buttonChangeConfigurationsPath;
        /// <summary>
        /// Mirrors CurrentUserSettings.SaveOutputSettingsWithProject. It is read and written only
        /// by LoadFromPreferences and SaveToPreferences.
        /// </summary>
        private AdvancedCheckBox m_checkBoxSaveOutputSettingsWithProject;
        
        public PreferencesOutputControl()
        {
            // Builds the controls only; the text box stays empty and the checkbox unchecked until
            // LoadFromPreferences is called.
            this.InitializeComponents();
        }

        private void OnOutputSettings_Click(object sender, EventArgs e)
        {
            // Opens the output configuration editor modally each time the button is clicked; the
            // dialog result is ignored and the panel's own fields are not touched.
            new SaveOutputConfigurationControl().ShowDialog();
        }

        private void OnPrintSettings_Click(object sender, EventArgs e)
        {
            (new PrintSettingsControl()).ShowDialog();
        }

        /// <summary>
        /// Overwrites whatever the user typed or checked with the stored values, so calling it
        /// after edits discards them.
        /// </summary>
        internal void LoadFromPreferences()
        {
            this.m_textBoxPathToConfigurations.Text = PritezaSettings.CurrentUserSettings.OutputConfigurationsPath;
            this.m_checkBoxSaveOutputSettingsWithProject.Checked = PritezaSettings.CurrentUserSettings.SaveOutputSettingsWithProject;
        }

        /// <summary>
        /// Stores the text box content as it stands, without running ValidPath. A path the browse
        /// handler would replace with the default is still saved unchanged.
        /// </summary>
        internal void SaveToPreferences()
        {
            PritezaSettings.CurrentUserSettings.OutputConfigurationsPath = this.m_textBoxPathToConfigurations.Text;
            PritezaSettings.CurrentUserSettings.SaveOutputSettingsWithProject = this.m_checkBoxSaveOutputSettingsWithProject.Checked;
        }

        private void OnClick_ButtonChangeConfigurationsPath(object sender, EventArgs e)
        {
			// An empty, relative or otherwise rejected path is swapped for the default folder
			// before anything else happens. Because this change is made before the dialog opens,
			// the text box keeps the default even if the user then cancels.
			if (!ValidPath(this.m_textBoxPathToConfigurations.Text))
			{
				this.m_textBoxPathToConfigurations.Text = PritezaSettings.CurrentUserSettings.DefaultOutputConfigurationsPath;
			}
			var oldPath = m_textBoxPathToConfigurations.Text;
			// Makes sure the starting folder exists, so the dialog can open on it. This step can
			// create the default folder on disk even when the user then cancels. Any exception it
			// raises is reported, and the handler then returns without opening the dialog.
			try
			{
				// Creates the folder and any missing parent folders. When the folder already
				// exists this does nothing, so a valid existing path passes through unchanged.
				Directory.CreateDirectory(oldPath);
			}
			catch (IOException)
			{
				// The text box keeps whatever value it had at this point, possibly the default set
				// just above.
				PritezaMessageBox.Show(ControlsStrings.INVALID_PATH);
				return;
			}
			catch (UnauthorizedAccessException)
			{
				PritezaMessageBox.Show(ControlsStrings.INVALID_PATH);
				return;
			}
			// SelectedPath makes the browser open on the folder that was just ensured to exist.
			var folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = oldPath;
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
	            // GetDirectoryName returns null for a drive root, so choosing "D:\" is rejected
	            // while "D:\Out" (parent "D:\") is accepted. On rejection the text box is set back
	            // to the value captured before the dialog opened.
	            if (Path.GetDirectoryName(folderBrowserDialog.SelectedPath) == null)
	            {
		            PritezaMessageBox.Show(ControlsStrings.INVALID_PATH);
		            m_textBoxPathToConfigurations.Text = oldPath;
					return;
	            }

				// Only an OK result with a non-root folder changes the text box; Cancel leaves it
				// as it was after the default check.
				m_textBoxPathToConfigurations.Text = folderBrowserDialog.SelectedPath;
            }
        }

		/// <summary>
		/// Returns false for null or empty input, for a path with no root, and for any
		/// backslash-separated segment that contains a character invalid in a file name.
		/// </summary>
		private bool ValidPath(string path)
		{
			if (string.IsNullOrEmpty(path)) 
				return false;
			
			// A relative path such as "Out\Cfg" has an empty root and is rejected here.
			var pathRoot = Path.GetPathRoot(path);
			if (string.IsNullOrEmpty(pathRoot))
				return false;

			// File name characters are used rather than path characters, because each segment is
			// checked on its own as a single folder name.
			var invalidPathChars = Path.GetInvalidFileNameChars();
			// The cut starts one character before the end of the root, so it begins with the
			// root's last character. For "C:\Out\Cfg" the root "C:\" has length 3. The start is
			// therefore 2 and the length is 10 - 3 + 1 = 8, giving "\Out\Cfg".
			var pathWithoutRoot = path.Substring(pathRoot.Length - 1, path.Length - pathRoot.Length + 1);

			// Splitting "\Out\Cfg" gives "", "Out" and "Cfg". Only the backslash splits, so a
			// forward slash left inside a segment is treated as an invalid character.
			var folders = pathWithoutRoot.Split('\\');

			foreach (var folder in folders)
			{
				// Empty segments come from the leading backslash or from doubled or trailing
				// backslashes, and they do not make the path invalid.
				if(string.IsNullOrEmpty(folder)) 
					continue;

				// One bad character in any segment fails the whole path at once; later segments
				// are not examined.
				if (folder.IndexOfAny(invalidPathChars) >= 0)
					return false;
			}

			// Reached when every non-empty segment passed, including when there are no such
			// segments at all, as for a bare root like "C:\".
			return true;
		}

        protected override void Dispose(bool disposing)
        {
            // The null check covers a Dispose before InitializeComponents has created the
            // container. Child controls are disposed by the base class through the Controls
            // collection.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponents()
        {
            // Created before the group boxes, because both group box constructors receive it.
            this.components = new System.ComponentModel.Container();
            this.m_printEditButton = new AdvancedButton();
            this.m_outputEditButton = new AdvancedButton();

            // Both group boxes are tied to the shared container so they belong to the same
            // disposal scope.
            m_printGroupBox = new SeparatedGroupBox(components);
            m_outputGroupBox = new SeparatedGroupBox(components);

            this.m_buttonChangeConfigurationsPath = new AdvancedButton();
            this.m_textBoxPathToConfigurations = new AdvancedTextBox();
            this.m_labelConfigurationsPath = new AdvancedLabel();
            this.m_checkBoxSaveOutputSettingsWithProject = new AdvancedCheckBox();
            // Layout is suspended on both group boxes and on the panel while properties are set.
            // The matching ResumeLayout calls are at the end of this method.
            this.m_printGroupBox.SuspendLayout();
            this.m_outputGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_printEditButton
            // 
            this.m_printEditButton.ActiveTextColor = false;
            this.m_printEditButton.AdvancedMode = false;
            // Anchoring to both Left and Right makes the button widen with its group box. The
            // group boxes set no anchor of their own, so this happens only if their width is
            // changed elsewhere.
            this.m_printEditButton.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.m_printEditButton.AutoCheck = false;
            this.m_printEditButton.AutoScaleIcon = false;
            this.m_printEditButton.BackColor = System.Drawing.Color.Transparent;
            this.m_printEditButton.BackColorGradient = System.Drawing.Color.White;
            this.m_printEditButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_printEditButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_printEditButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_printEditButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_printEditButton.Checked = false;
            this.m_printEditButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_printEditButton.Description = "";
            this.m_printEditButton.DisabledIcon = null;
            this.m_printEditButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_printEditButton.Icon = null;
            this.m_printEditButton.IconMouseDown = null;
            this.m_printEditButton.IconMouseOver = null;
            this.m_printEditButton.Id = null;
            this.m_printEditButton.IgnoreSkin = false;
            // The button starts at x 182 and is 200 wide, so its right edge is at 382, matching
            // the right edge of the browse button.
            this.m_printEditButton.Location = new System.Drawing.Point(182, 39);
            this.m_printEditButton.Name = "m_printEditButton";
            this.m_printEditButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_printEditButton.ShowDialogIndicator = false;
            this.m_printEditButton.ShowMenuIndicator = false;
            this.m_printEditButton.ShowSettingsIndicator = false;
            this.m_printEditButton.Size = new System.Drawing.Size(200, 32);
            this.m_printEditButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.FixedSquare;
            this.m_printEditButton.TabIndex = 0;
            this.m_printEditButton.Text = "Edit...";
            this.m_printEditButton.TextAntiAlias = false;
            this.m_printEditButton.TextOffset = 0;
            this.m_printEditButton.UseOverline = false;
            this.m_printEditButton.UseRightLine = false;
            this.m_printEditButton.UseVisualStyleBackColor = false;
            this.m_printEditButton.Click += new System.EventHandler(this.OnPrintSettings_Click);
            // 
            // m_outputEditButton
            // 
            this.m_outputEditButton.ActiveTextColor = false;
            this.m_outputEditButton.AdvancedMode = false;
            this.m_outputEditButton.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_outputEditButton.AutoCheck = false;
            this.m_outputEditButton.AutoScaleIcon = false;
            this.m_outputEditButton.BackColor = System.Drawing.Color.Transparent;
            this.m_outputEditButton.BackColorGradient = System.Drawing.Color.White;
            this.m_outputEditButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_outputEditButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_outputEditButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_outputEditButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_outputEditButton.Checked = false;
            this.m_outputEditButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_outputEditButton.Description = "";
            this.m_outputEditButton.DisabledIcon = null;
            this.m_outputEditButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_outputEditButton.Icon = null;
            this.m_outputEditButton.IconMouseDown = null;
            this.m_outputEditButton.IconMouseOver = null;
            this.m_outputEditButton.Id = null;
            this.m_outputEditButton.IgnoreSkin = false;
            this.m_outputEditButton.Location = new System.Drawing.Point(182, 35);
            this.m_outputEditButton.Name = "m_outputEditButton";
            this.m_outputEditButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_outputEditButton.ShowDialogIndicator = false;
            this.m_outputEditButton.ShowMenuIndicator = false;
            this.m_outputEditButton.ShowSettingsIndicator = false;
            this.m_outputEditButton.Size = new System.Drawing.Size(200, 32);
            this.m_outputEditButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.FixedSquare;
            this.m_outputEditButton.TabIndex = 0;
            this.m_outputEditButton.Text = "Edit...";
            this.m_outputEditButton.TextAntiAlias = false;
            this.m_outputEditButton.TextOffset = 0;
            this.m_outputEditButton.UseOverline = false;
            this.m_outputEditButton.UseRightLine = false;
            this.m_outputEditButton.UseVisualStyleBackColor = false;
            this.m_outputEditButton.Click += new System.EventHandler(this.OnOutputSettings_Click);
            // 
            // m_printGroupBox
            // 
            this.m_printGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_printGroupBox.BoldHeader = true;
            this.m_printGroupBox.BottomBorderImage = null;
            this.m_printGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_printGroupBox.Checked = false;
            this.m_printGroupBox.Controls.Add(this.m_printEditButton);
            this.m_printGroupBox.DrawLeftLine = false;
            // Starts at y 20 and is 120 high, so it ends at 140 where the output group begins.
            this.m_printGroupBox.Location = new System.Drawing.Point(0, 20);
            this.m_printGroupBox.Name = "m_printGroupBox";
            this.m_printGroupBox.Size = new System.Drawing.Size(565, 120);
            this.m_printGroupBox.TabIndex = 2;
            this.m_printGroupBox.TabStop = false;
            this.m_printGroupBox.Text = "Print Settings";
            this.m_printGroupBox.TextLocationX = 16;
            this.m_printGroupBox.TextLocationY = 10;
            this.m_printGroupBox.TopBorderImage = null;
            this.m_printGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Solid;
            this.m_printGroupBox.VisibleCheckbox = false;
            // 
            // m_outputGroupBox
            // 
            this.m_outputGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_outputGroupBox.BoldHeader = true;
            this.m_outputGroupBox.BottomBorderImage = null;
            this.m_outputGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Solid;
            this.m_outputGroupBox.Checked = false;
            // Child order here only sets the collection order. The children do not overlap, as
            // their positions show.
            this.m_outputGroupBox.Controls.Add(this.m_checkBoxSaveOutputSettingsWithProject);
            this.m_outputGroupBox.Controls.Add(this.m_buttonChangeConfigurationsPath);
            this.m_outputGroupBox.Controls.Add(this.m_textBoxPathToConfigurations);
            this.m_outputGroupBox.Controls.Add(this.m_labelConfigurationsPath);
            this.m_outputGroupBox.Controls.Add(this.m_outputEditButton);
            this.m_outputGroupBox.DrawLeftLine = false;
            // Starts at y 140, directly below the print group, and is 190 high, so it ends at 330.
            this.m_outputGroupBox.Location = new System.Drawing.Point(0, 140);
            this.m_outputGroupBox.Name = "m_outputGroupBox";
            this.m_outputGroupBox.Size = new System.Drawing.Size(565, 190);
            this.m_outputGroupBox.TabIndex = 3;
            this.m_outputGroupBox.TabStop = false;
            this.m_outputGroupBox.Text = "Output Settings";
            this.m_outputGroupBox.TextLocationX = 16;
            this.m_outputGroupBox.TextLocationY = 10;
            this.m_outputGroupBox.TopBorderImage = null;
            this.m_outputGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Solid;
            this.m_outputGroupBox.VisibleCheckbox = false;

            this.m_buttonChangeConfigurationsPath.ActiveTextColor = false;
            this.m_buttonChangeConfigurationsPath.AdvancedMode = false;
            this.m_buttonChangeConfigurationsPath.AutoCheck = false;
            this.m_buttonChangeConfigurationsPath.AutoScaleIcon = false;
            this.m_buttonChangeConfigurationsPath.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonChangeConfigurationsPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonChangeConfigurationsPath.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonChangeConfigurationsPath.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonChangeConfigurationsPath.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonChangeConfigurationsPath.Checked = false;
            this.m_buttonChangeConfigurationsPath.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonChangeConfigurationsPath.Description = "Browse";
            this.m_buttonChangeConfigurationsPath.DisabledIcon = null;
            this.m_buttonChangeConfigurationsPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonChangeConfigurationsPath.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonChangeConfigurationsPath.Icon = null;
            this.m_buttonChangeConfigurationsPath.IconMouseDown = null;
            this.m_buttonChangeConfigurationsPath.IconMouseOver = null;
            this.m_buttonChangeConfigurationsPath.Id = null;
            this.m_buttonChangeConfigurationsPath.IgnoreSkin = false;
            // At x 362 with width 20, the browse button ends at 382 and starts exactly where the
            // text box (x 42, width 320) ends, so the two sit side by side.
            this.m_buttonChangeConfigurationsPath.Location = new System.Drawing.Point(362, 110);
            this.m_buttonChangeConfigurationsPath.Name = "m_buttonChangeConfigurationsPath";
            this.m_buttonChangeConfigurationsPath.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonChangeConfigurationsPath.ShowDialogIndicator = false;
            this.m_buttonChangeConfigurationsPath.ShowMenuIndicator = false;
            this.m_buttonChangeConfigurationsPath.ShowSettingsIndicator = false;
            this.m_buttonChangeConfigurationsPath.Size = new System.Drawing.Size(20, 20);
            this.m_buttonChangeConfigurationsPath.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Rounded;
            this.m_buttonChangeConfigurationsPath.TabIndex = 4;
            this.m_buttonChangeConfigurationsPath.Text = "...";
            this.m_buttonChangeConfigurationsPath.TextAntiAlias = false;
            this.m_buttonChangeConfigurationsPath.TextOffset = 0;
            this.m_buttonChangeConfigurationsPath.UseOverline = false;
            this.m_buttonChangeConfigurationsPath.UseRightLine = false;
            this.m_buttonChangeConfigurationsPath.UseVisualStyleBackColor = true;
            this.m_buttonChangeConfigurationsPath.Click += new System.EventHandler(this.OnClick_ButtonChangeConfigurationsPath);

            // 
            // m_textBoxPathToConfigurations
            // 
            this.m_textBoxPathToConfigurations.DrawHover = true;
            // Shares y 110 and height 20 with the browse button so both line up in one row.
            this.m_textBoxPathToConfigurations.Location = new System.Drawing.Point(42, 110);
            this.m_textBoxPathToConfigurations.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxPathToConfigurations.Name = "m_textBoxPathToConfigurations";
            this.m_textBoxPathToConfigurations.Size = new System.Drawing.Size(320, 20);
            this.m_textBoxPathToConfigurations.TabIndex = 3;
            // 
            // m_labelConfigurationsPath
            // 
            this.m_labelConfigurationsPath.AutoSize = true;
            // Starts at y 94 and is 13 high, ending at 107, just above the text box at 110.
            this.m_labelConfigurationsPath.Location = new System.Drawing.Point(39, 94);
            this.m_labelConfigurationsPath.Name = "m_labelConfigurationsPath";
            this.m_labelConfigurationsPath.Size = new System.Drawing.Size(117, 13);
            this.m_labelConfigurationsPath.TabIndex = 2;
            this.m_labelConfigurationsPath.Text = "Output configurations location:";
            // 
            // m_checkBoxSaveOutputSettingsWithProject
            // 
            this.m_checkBoxSaveOutputSettingsWithProject.BackColor = System.Drawing.Color.Transparent;
            // This checkbox starts at y 154 and is 36 high, so it reaches 190. The group box
            // containing it is 190 high.
            this.m_checkBoxSaveOutputSettingsWithProject.Location = new System.Drawing.Point(42, 154);
            this.m_checkBoxSaveOutputSettingsWithProject.Name = "m_checkBoxSaveOutputSettingsWithProject";
            this.m_checkBoxSaveOutputSettingsWithProject.Size = new System.Drawing.Size(336, 36);
            this.m_checkBoxSaveOutputSettingsWithProject.TabIndex = 4;
            this.m_checkBoxSaveOutputSettingsWithProject.Text = "Save output configuration with project";
            this.m_checkBoxSaveOutputSettingsWithProject.UseVisualStyleBackColor = false;
            // 
            // PreferencesOutputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_outputGroupBox);
            this.Controls.Add(this.m_printGroupBox);
            this.Name = "PreferencesOutputControl";
            // The panel is 772 high while the two groups only cover y 20 to 330, so the space
            // below them stays empty.
            this.Size = new System.Drawing.Size(565, 772);
            // Layout of the group boxes resumes without an immediate pass; only the output group,
            // which holds most of the children, is laid out at once by PerformLayout.
            this.m_printGroupBox.ResumeLayout(false);
            this.m_outputGroupBox.ResumeLayout(false);
            this.m_outputGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
