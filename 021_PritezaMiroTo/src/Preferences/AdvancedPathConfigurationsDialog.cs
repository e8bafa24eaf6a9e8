/*
 * Lets the user view and edit the folder and file locations kept in PritezaSettings, with a text
 * box and a "..." browse button for each location. Each time the dialog becomes visible, the boxes
 * are filled from the current settings. Browsing and typing change only the boxes, and each box's
 * Validated handler puts the stored value back when the folder, or the tile database file, does
 * not exist. Clicking OK runs DoApply, which writes only the values that differ from the settings
 * and, for some, reloads the matching database or cache and stores the path in the registry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.MiroTo.Preferences
{
	/// <summary>
	/// Summary description for AdvancedPathConfigurationsDialog.
	/// </summary>
	public class AdvancedPathConfigurationsDialog : StandardDialog
	{
		/// <summary>
		/// Designer container that Dispose releases, but only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Carries the "Object databases location:" caption above the drametro box; no code changes
		/// it after InitializeComponent.
		/// </summary>
		private AdvancedLabel m_sanitaryDatabasesLocationLabel;

		/// <summary>
		/// Holds the object database root path; on apply, a change here also reloads the sanitary
		/// database and writes the "SanitaryPath" registry value.
		/// </summary>
		private AdvancedTextBox m_drametroLocationTextBox;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_drametroLocationButton;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_materiallibrarylocationButton;
		private AdvancedTextBox m_materialLibraryLocationTextBox;
		private AdvancedLabel m_materiallibrarylocationLabel;

		private Priteza.Framework.Skin.Controls.AdvancedButton m_customMuralLocationButton;
		private AdvancedTextBox m_customMuralLocationTextBox;
		private AdvancedLabel m_customMuralLocationLabel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_tileBoardsLocationButton;
		private AdvancedTextBox m_tileBoardsLocationTextBox;
		private AdvancedLabel m_tileBoardsLocationLabel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_tilePatternsLocationButton;
		private AdvancedTextBox m_tilePatternsLocationTextBox;
		private AdvancedLabel m_tilePatternsLocationLabel;
		private AdvancedTextBox m_textBoxTileTexturesLocation;
		private AdvancedTextBox m_textBoxAutoRecoveryLocation;
		/// <summary>
		/// Unlike the other boxes, its value lives on PritezaSettings.CurrentUserSettings rather
		/// than directly on PritezaSettings.
		/// </summary>
		private AdvancedTextBox m_textBoxOutpulLabelsLocation;
		private AdvancedLabel m_labelTileTextures;
		private AdvancedLabel m_labelAutoRecovery;
		private AdvancedLabel m_labelOutpulLabels;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_tileTextureLocationButton;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_tileAutoRecoveryButton;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_outpulLabelsButton;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_tileDatabaseButton;
		/// <summary>
		/// Holds a file path rather than a folder; it is checked with File.Exists, and changing it
		/// reopens the tile database connection on apply.
		/// </summary>
		private AdvancedTextBox m_tileDatabaseTextBox;
		private AdvancedLabel m_tileDatabaseLabel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_projectsLocationButton;
		/// <summary>
		/// Its browse handler refuses drive roots and starts from the box's current text instead of
		/// the stored setting.
		/// </summary>
		private AdvancedTextBox m_projectsLocationTextBox;
		private AdvancedLabel m_projectlocationLabel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_phototuningButton;
		private AdvancedTextBox m_phototuningTextBox;
		private AdvancedLabel m_phototuningLabel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSanitaryLayoutTemplates;
		private AdvancedTextBox m_textBoxSanitaryLayoutTemplates;
		private AdvancedLabel m_labelSanitaryLayoutTemplates;

		/// <summary>
		/// Constructor
		/// </summary>
		public AdvancedPathConfigurationsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// DoApply is private and called only from this handler, so the settings change only
			// when OK is clicked.
			this.OkButton.Click += new EventHandler(OnOkButtonClick);
		}

		/// <summary>
		/// Gives each listed browse button the height of the custom mural text box so the buttons
		/// match the boxes; it runs only from that box's SizeChanged event.
		/// </summary>
		private void ResizeButtons()
		{
			m_drametroLocationButton.Height           = m_customMuralLocationTextBox.Height;
			m_materiallibrarylocationButton.Height = m_customMuralLocationTextBox.Height;
			m_customMuralLocationButton.Height    = m_customMuralLocationTextBox.Height;
			m_tileBoardsLocationButton.Height     = m_customMuralLocationTextBox.Height;
			m_tilePatternsLocationButton.Height   = m_customMuralLocationTextBox.Height;
			m_tileTextureLocationButton.Height    = m_customMuralLocationTextBox.Height;
			m_tileAutoRecoveryButton.Height       = m_customMuralLocationTextBox.Height;
			m_outpulLabelsButton.Height           = m_customMuralLocationTextBox.Height;
			m_tileDatabaseButton.Height           = m_customMuralLocationTextBox.Height;
			m_projectsLocationButton.Height       = m_customMuralLocationTextBox.Height;
			m_phototuningButton.Height            = m_customMuralLocationTextBox.Height;
		}

		private void OnMuralEditBoxSizeChanged(object sender, EventArgs e)
		{
			ResizeButtons();
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			// The wait cursor ends with the using block, including when DoApply throws.
			using (new WaitCursor())
			{
				try
				{
					DoApply();
				}
				catch (Exception ex)
				{
					// On failure, the branches of DoApply that already ran keep their new values
					// and the later ones are skipped. For example, if opening the new tile
					// connection fails, the new object database path stays applied, the new tile
					// file name is already stored, and the material library path is left
					// unchanged.
					PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false, null);
				}
			}
		}

		/// <summary>
		/// Resets DB if needed
		/// </summary>
		private void DoApply()
		{
			// Each block compares the box text with the current setting so unchanged paths trigger
			// no reload. C# string inequality is ordinal and case-sensitive, so "C:\Data" against
			// "c:\data" counts as a change.
			if (m_drametroLocationTextBox.Text != PritezaSettings.DrametroDatabaseRootPath)
			{
				//set the new path
				PritezaSettings.DrametroDatabaseRootPath = m_drametroLocationTextBox.Text;
				//update the objects
				DrametroDBManager.Instance.ReloadDatabases(PritezaSettings.DrametroDatabasePath);

				//also update the sanitary
				SaniDBManager.Instance.ReloadDatabase(PritezaSettings.SaniDatabasePath);
				// The reloads above read DrametroDatabasePath and SaniDatabasePath only after the
				// root path is assigned; the registry gets the same root text that was typed in
				// the box.
				this.SaveSetting("SanitaryPath", m_drametroLocationTextBox.Text);
				// Runs the named sanitary browser refresh through OperationManager with an empty
				// argument array, after both databases have been reloaded.
				OperationManager.Execute("ISanitary ElneNo::FillSaniBrowserDatabases()", new object[0]);
			}

			if (m_tileDatabaseTextBox.Text != PritezaSettings.TileDBFileName)
			{
				// The old connection is closed before the file name changes, then a connection is
				// opened on the new file. SetUseCoding and RefreshStaticTables run on it, and the
				// tile browser update runs last.
				Priteza.Framework.DB.Tile.TileDBManager.Instance.CloseConnection();
				PritezaSettings.TileDBFileName = m_tileDatabaseTextBox.Text;
				Priteza.Framework.DB.Tile.TileDBManager.Instance.CreateConnection(PritezaSettings.TileDBFileName);
				Priteza.Framework.DB.Tile.TileDBManager.Instance.SetUseCoding();
				Priteza.Framework.DB.Tile.TileDBManager.Instance.RefreshStaticTables();
				OperationManager.Execute("object TilingFunctionality::UpdateTileBrowser()", new object[0]);
			}

			if (m_materialLibraryLocationTextBox.Text != PritezaSettings.MaterialLibraryPath)
			{
				// Assigned before the reload so that MaterialLibraryDBManager reloads from the new
				// path; the registry value "MaterialLibraryPath" is written only after the reload
				// returns.
				PritezaSettings.MaterialLibraryPath = m_materialLibraryLocationTextBox.Text;
				MaterialLibraryDBManager.Instance.ReloadDatabases(PritezaSettings.MaterialLibraryPath);
				this.SaveSetting("MaterialLibraryPath", m_materialLibraryLocationTextBox.Text);
			}

			// This path and the others below without SaveSetting or a reload are only assigned to
			// the settings object.
			if (m_customMuralLocationTextBox.Text != PritezaSettings.CustomMuralsPath)
			{
				PritezaSettings.CustomMuralsPath = m_customMuralLocationTextBox.Text;
			}
			if (m_tileBoardsLocationTextBox.Text != PritezaSettings.BoardsPath)
			{
				PritezaSettings.BoardsPath = m_tileBoardsLocationTextBox.Text;
			}
			if (m_tilePatternsLocationTextBox.Text != PritezaSettings.PatternsPath)
			{
				PritezaSettings.PatternsPath = m_tilePatternsLocationTextBox.Text;
			}
			if (m_textBoxTileTexturesLocation.Text != PritezaSettings.TilesPicturesRoot)
			{
				PritezaSettings.TilesPicturesRoot = m_textBoxTileTexturesLocation.Text;
				// Tile textures are stored in the registry under "TilesImagesPath", not under a
				// key named after the setting.
				this.SaveSetting("TilesImagesPath", m_textBoxTileTexturesLocation.Text);
			}

			if (m_textBoxAutoRecoveryLocation.Text != PritezaSettings.RecoverFolderPath)
			{
				PritezaSettings.RecoverFolderPath = m_textBoxAutoRecoveryLocation.Text;
			}
			if (m_textBoxOutpulLabelsLocation.Text != PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath)
			{
				PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath = m_textBoxOutpulLabelsLocation.Text;
			}
			if (m_projectsLocationTextBox.Text != PritezaSettings.ProjectsPath)
			{
				PritezaSettings.ProjectsPath = m_projectsLocationTextBox.Text;
				// The project cache is reinitialized only after the new projects path has been
				// assigned.
				ProjectCacheManager.Initialize();
			}
			if(m_phototuningTextBox.Text != PritezaSettings.VrayScheduledTasksPath)
			{
				PritezaSettings.VrayScheduledTasksPath = m_phototuningTextBox.Text;
			}
			if (m_textBoxSanitaryLayoutTemplates.Text != PritezaSettings.SanitaryLayoutTemplatesPath)
			{
				PritezaSettings.SanitaryLayoutTemplatesPath = m_textBoxSanitaryLayoutTemplates.Text;
			}
		}


		/// <summary>
		/// Saves the settings under keyName to path
		/// </summary>
		/// <param name="keyName">The key whose value to set</param>
		/// <param name="path">The new path</param>
		private void SaveSetting(string keyName, string path)
		{
			// The registry key comes from GetPritezaRegistryKey. When it is null, nothing is
			// written and no message is shown. Without registry write rights, the user is asked to
			// run as administrator and the in-memory setting keeps its new value.
			Microsoft.Win32.RegistryKey key = Priteza.Framework.Settings.PritezaSettings.GetPritezaRegistryKey(false, true);
			try
			{				
				if (key != null)
				{
					key.SetValue(keyName, path);
				}
			}
			catch (System.Security.SecurityException)
			{
				// Both exception types show the same prompt; any other exception from SetValue, or
				// from GetPritezaRegistryKey outside the try, propagates to OnOkButtonClick.
				MessageBox.Show(FrameworkStrings.RUN_AS_ADMIN);
			}
			catch (System.UnauthorizedAccessException)
			{
				MessageBox.Show(FrameworkStrings.RUN_AS_ADMIN);
			}
		}

		/// <summary>
		/// Content update
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			// The base handler runs first. The boxes are refilled on every show, so unapplied text
			// left from an earlier showing is replaced by the stored settings.
			base.OnVisibleChanged(e);
			if(this.Visible==true)
			{
				m_drametroLocationTextBox.Text = PritezaSettings.DrametroDatabaseRootPath;
				m_materialLibraryLocationTextBox.Text = PritezaSettings.MaterialLibraryPath;
				m_customMuralLocationTextBox.Text = PritezaSettings.CustomMuralsPath;
				m_tileBoardsLocationTextBox.Text = PritezaSettings.BoardsPath;
				m_tilePatternsLocationTextBox.Text = PritezaSettings.PatternsPath;
				m_textBoxTileTexturesLocation.Text = PritezaSettings.TilesPicturesRoot;
				m_tileDatabaseTextBox.Text = PritezaSettings.TileDBFileName;
				m_textBoxAutoRecoveryLocation.Text = PritezaSettings.RecoverFolderPath;
				m_textBoxOutpulLabelsLocation.Text = PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath;
				m_projectsLocationTextBox.Text = PritezaSettings.ProjectsPath;
				m_phototuningTextBox.Text = PritezaSettings.VrayScheduledTasksPath;
				m_textBoxSanitaryLayoutTemplates.Text = PritezaSettings.SanitaryLayoutTemplatesPath;
			}
		}


		//used for changing a folder
		private string ShowBrowseFolderDialog(string caption)
		{
			// Despite its name, the parameter is the folder preselected in the browser and also
			// the fallback result.
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			string initialDir = caption;
			dialog.SelectedPath = initialDir;
			string folderPath;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				folderPath = dialog.SelectedPath;
				// Path.GetDirectoryName returns null for a root such as "C:\", so picking a drive
				// root returns the initial folder; picking "D:\Data" gives "D:\", which is not
				// null, so "D:\Data" is returned.
				if (Path.GetDirectoryName(folderPath) == null)
				{
					//a root folder keeps the initial path
					return initialDir;
				}
				return dialog.SelectedPath;
			}
			// Cancel also returns the initial folder, so every caller overwrites its box with some
			// path.
			return initialDir;
		}

		private void OnDrametroLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.DrametroDatabaseRootPath);
			m_drametroLocationTextBox.Text = NewPath;				
		}

		private void OnMaterialLibraryLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.MaterialLibraryPath);
			m_materialLibraryLocationTextBox.Text = NewPath;				
		}

		private void OnCustomMuralLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.CustomMuralsPath);
			m_customMuralLocationTextBox.Text = NewPath;				
		}

		private void OnBoardsLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.BoardsPath);
			m_tileBoardsLocationTextBox.Text = NewPath;				
		}

		private void OnPatternsLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.PatternsPath);
			m_tilePatternsLocationTextBox.Text = NewPath;				
		}

		private void OnTileTexturesLocationButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.TilesPicturesRoot);
			m_textBoxTileTexturesLocation.Text = NewPath;				
		}

		private void OnAutoReoveryLocationButtonClick(object sender, System.EventArgs e)
		{
			string path = IOUtils.FixPathSlashes(PritezaSettings.RecoverFolderPath);
			string NewPath = ShowBrowseFolderDialog(path);
			// A trailing backslash is appended to whatever comes back, including the unchanged
			// initial path after cancel or a root pick; for example "E:\Recover" becomes
			// "E:\Recover\". FixPathSlashes is applied only to the starting path.
			m_textBoxAutoRecoveryLocation.Text = NewPath + "\\";				
		}

		private void OnOutputLabelsLocationButtonClick(object sender, System.EventArgs e)
		{
			string path = IOUtils.FixPathSlashes(PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath);
			string NewPath = ShowBrowseFolderDialog(path);
			// Same flow as the auto recovery button: the starting path is passed through
			// FixPathSlashes, and a backslash is appended to the result.
			m_textBoxOutpulLabelsLocation.Text = NewPath + "\\";				
		}

		private void OnTileDatabaseButtonClick(object sender, System.EventArgs e)
		{
			//show the dialog for browsing the mdb files
			OpenFileDialog fileBrowser = new OpenFileDialog();
			// Only .mdb files are listed; cancelling leaves the box unchanged.
			fileBrowser.Filter = "mdb files (*.mdb)|*.mdb";
			if(fileBrowser.ShowDialog() == DialogResult.OK)
			{
				m_tileDatabaseTextBox.Text = fileBrowser.FileName;
			}
		}
		private void OnProjectsLocationButtonClick(object sender, System.EventArgs e)
		{
			//show the dialog
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			// Starts from the box text rather than the stored setting, so an unapplied earlier
			// choice is kept as the starting point.
			string initialDir = m_projectsLocationTextBox.Text;
			dialog.SelectedPath = initialDir;
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				//GetDirectoryName returns null for a root folder,
				//the projects folder cannot point to a root folder
				if(Path.GetDirectoryName(dialog.SelectedPath) == null)
				{
					// A root pick shows an error and restores the text from before browsing;
					// cancelling leaves the box as it was.
					PritezaMessageBox.Show(ControlsStrings.INVALID_PATH + " " + ControlsStrings.PROJECTS_FOLDER_CANNOT_POINT_TO_ROOT);
					m_projectsLocationTextBox.Text = initialDir;
				}
				else
				{
					m_projectsLocationTextBox.Text = dialog.SelectedPath;
				}
			}

		}

		private void OnPhototuningButton(object sender, EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.VrayScheduledTasksPath);
			m_phototuningTextBox.Text = NewPath;
		}

		/// <summary>
		/// Makes sure the path exists
		/// </summary>
		/// <param name="path">The path to test</param>
		/// <returns>True if path is ok, false otherwise</returns>
		private bool IsPathOk(string path)
		{
			// exMsg stays empty unless the check throws, so the usual error is the fixed text
			// followed by a newline.
			string exMsg = String.Empty;
			try
			{
				// Directory.Exists is false for a missing folder and for an empty box, so an empty
				// entry is rejected and reverted by the caller.
				if (Directory.Exists(path))
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				exMsg = ex.Message;
			}
			PritezaMessageBox.Show(FrameworkStrings.FOLDER_NAME_IS_NOT_CORRECT + "\n" + exMsg, PritezaMessageBoxTypes.Error, false, null);
			return false;
		}
		private void OnDrametroLocationValidated(object sender, System.EventArgs e)
		{
			// A rejected entry reverts to the stored setting, not to the last browsed value.
			if(!IsPathOk(m_drametroLocationTextBox.Text))
			{
				m_drametroLocationTextBox.Text = PritezaSettings.DrametroDatabaseRootPath;
			}
		}

		private void OnMaterialLibraryLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_materialLibraryLocationTextBox.Text))
			{
				m_materialLibraryLocationTextBox.Text = PritezaSettings.MaterialLibraryPath;
			}
		}

		private void OnCustomMulalLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_customMuralLocationTextBox.Text))
			{
				m_customMuralLocationTextBox.Text = PritezaSettings.CustomMuralsPath;
			}
		}

		private void OnBoardsLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_tileBoardsLocationTextBox.Text))
			{
				m_tileBoardsLocationTextBox.Text = PritezaSettings.BoardsPath;
			}
		}

		private void OnPatternsLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_tilePatternsLocationTextBox.Text))
			{
				m_tilePatternsLocationTextBox.Text = PritezaSettings.PatternsPath;
			}
		}

		private void OnTileTexturesLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_textBoxTileTexturesLocation.Text))
			{
				m_textBoxTileTexturesLocation.Text = PritezaSettings.TilesPicturesRoot;
			}
		}

		private void OnAutoRecoveryLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_textBoxAutoRecoveryLocation.Text))
			{
				m_textBoxAutoRecoveryLocation.Text = PritezaSettings.RecoverFolderPath;
			}		
		}

		private void OnOutputLabelsLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_textBoxOutpulLabelsLocation.Text))
			{
				m_textBoxOutpulLabelsLocation.Text = PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath;
			}
		}

		private void OnTileDatabaseLocationValidated(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike the folder boxes, a missing file is reverted without any message, and any
				// exception here is swallowed.
				if(!File.Exists(m_tileDatabaseTextBox.Text))
				{
					m_tileDatabaseTextBox.Text = PritezaSettings.TileDBFileName;
				}
			}
			catch
			{
			}
		}

		private void OnProjectsLocationValidated(object sender, System.EventArgs e)
		{
			if(!IsPathOk(m_projectsLocationTextBox.Text))
			{
				m_projectsLocationTextBox.Text = PritezaSettings.ProjectsPath;
			}
		}

		private void OnPhototuningValidated(object sender, EventArgs e)
		{
			if (!IsPathOk(m_phototuningTextBox.Text))
			{
				m_phototuningTextBox.Text = PritezaSettings.VrayScheduledTasksPath;
			}
		}

		private void OnSanitaryLayoutTemplatesButtonClick(object sender, System.EventArgs e)
		{
			string NewPath = ShowBrowseFolderDialog(PritezaSettings.SanitaryLayoutTemplatesPath);
			m_textBoxSanitaryLayoutTemplates.Text = NewPath;
		}

		private void OnSanitaryLayoutTemplatesValidated(object sender, System.EventArgs e)
		{
			// Same revert rule as the other folder boxes: a missing folder brings back
			// SanitaryLayoutTemplatesPath.
			if(!IsPathOk(m_textBoxSanitaryLayoutTemplates.Text))
			{
				m_textBoxSanitaryLayoutTemplates.Text = PritezaSettings.SanitaryLayoutTemplatesPath;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on explicit disposal; the base Dispose
			// always runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_sanitaryDatabasesLocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_drametroLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_drametroLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_materiallibrarylocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_materialLibraryLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_materiallibrarylocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_customMuralLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_customMuralLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_customMuralLocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_tileBoardsLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tileBoardsLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_tileBoardsLocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_tilePatternsLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tilePatternsLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_tilePatternsLocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxTileTexturesLocation = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxAutoRecoveryLocation = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxOutpulLabelsLocation = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelTileTextures = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelAutoRecovery = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelOutpulLabels = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_tileTextureLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tileAutoRecoveryButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_outpulLabelsButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tileDatabaseButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_tileDatabaseTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_tileDatabaseLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_projectsLocationButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_projectsLocationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_projectlocationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_phototuningButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_phototuningTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_phototuningLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_buttonSanitaryLayoutTemplates = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxSanitaryLayoutTemplates = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelSanitaryLayoutTemplates = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.SuspendLayout();
            // 
            // m_sanitaryDatabasesLocationLabel
            // 
            this.m_sanitaryDatabasesLocationLabel.AutoSize = true;
            this.m_sanitaryDatabasesLocationLabel.Location = new System.Drawing.Point(16, 78);
            this.m_sanitaryDatabasesLocationLabel.Name = "m_sanitaryDatabasesLocationLabel";
            this.m_sanitaryDatabasesLocationLabel.Size = new System.Drawing.Size(140, 13);
            this.m_sanitaryDatabasesLocationLabel.TabIndex = 6;
            this.m_sanitaryDatabasesLocationLabel.Text = "Object databases location:";
            // 
            // m_drametroLocationTextBox
            // 
            this.m_drametroLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_drametroLocationTextBox.DrawHover = true;
            this.m_drametroLocationTextBox.Location = new System.Drawing.Point(16, 96);
            this.m_drametroLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_drametroLocationTextBox.Name = "m_drametroLocationTextBox";
            this.m_drametroLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_drametroLocationTextBox.TabIndex = 7;
            this.m_drametroLocationTextBox.Validated += new System.EventHandler(this.OnDrametroLocationValidated);
            // 
            // m_drametroLocationButton
            // 
            this.m_drametroLocationButton.ActiveTextColor = false;
            this.m_drametroLocationButton.AdvancedMode = false;
            this.m_drametroLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_drametroLocationButton.AutoCheck = false;
            this.m_drametroLocationButton.AutoScaleIcon = false;
            this.m_drametroLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_drametroLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_drametroLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_drametroLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_drametroLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_drametroLocationButton.Checked = false;
            this.m_drametroLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_drametroLocationButton.Description = "Browse";
            this.m_drametroLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_drametroLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_drametroLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_drametroLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_drametroLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_drametroLocationButton.Id = null;
            this.m_drametroLocationButton.IgnoreSkin = false;
            this.m_drametroLocationButton.Location = new System.Drawing.Point(558, 96);
            this.m_drametroLocationButton.Name = "m_drametroLocationButton";
            this.m_drametroLocationButton.OneLine = false;
            this.m_drametroLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_drametroLocationButton.ShowDialogIndicator = false;
            this.m_drametroLocationButton.ShowMenuIndicator = false;
            this.m_drametroLocationButton.ShowSettingsIndicator = false;
            this.m_drametroLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_drametroLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_drametroLocationButton.TabIndex = 8;
            this.m_drametroLocationButton.Text = "...";
            this.m_drametroLocationButton.TextAntiAlias = false;
            this.m_drametroLocationButton.TextOffset = 0;
            this.m_drametroLocationButton.UseOverline = false;
            this.m_drametroLocationButton.UseRightLine = false;
            this.m_drametroLocationButton.UseVisualStyleBackColor = true;
            this.m_drametroLocationButton.Click += new System.EventHandler(this.OnDrametroLocationButtonClick);
            // 
            // m_materiallibrarylocationButton
            // 
            this.m_materiallibrarylocationButton.ActiveTextColor = false;
            this.m_materiallibrarylocationButton.AdvancedMode = false;
            this.m_materiallibrarylocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_materiallibrarylocationButton.AutoCheck = false;
            this.m_materiallibrarylocationButton.AutoScaleIcon = false;
            this.m_materiallibrarylocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_materiallibrarylocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_materiallibrarylocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_materiallibrarylocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_materiallibrarylocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_materiallibrarylocationButton.Checked = false;
            this.m_materiallibrarylocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_materiallibrarylocationButton.Description = "Browse";
            this.m_materiallibrarylocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_materiallibrarylocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_materiallibrarylocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_materiallibrarylocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_materiallibrarylocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_materiallibrarylocationButton.Id = null;
            this.m_materiallibrarylocationButton.IgnoreSkin = false;
            this.m_materiallibrarylocationButton.Location = new System.Drawing.Point(558, 192);
            this.m_materiallibrarylocationButton.Name = "m_materiallibrarylocationButton";
            this.m_materiallibrarylocationButton.OneLine = false;
            this.m_materiallibrarylocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_materiallibrarylocationButton.ShowDialogIndicator = false;
            this.m_materiallibrarylocationButton.ShowMenuIndicator = false;
            this.m_materiallibrarylocationButton.ShowSettingsIndicator = false;
            this.m_materiallibrarylocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_materiallibrarylocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_materiallibrarylocationButton.TabIndex = 11;
            this.m_materiallibrarylocationButton.Text = "...";
            this.m_materiallibrarylocationButton.TextAntiAlias = false;
            this.m_materiallibrarylocationButton.TextOffset = 0;
            this.m_materiallibrarylocationButton.UseOverline = false;
            this.m_materiallibrarylocationButton.UseRightLine = false;
            this.m_materiallibrarylocationButton.UseVisualStyleBackColor = true;
            this.m_materiallibrarylocationButton.Click += new System.EventHandler(this.OnMaterialLibraryLocationButtonClick);
            // 
            // m_materialLibraryLocationTextBox
            // 
            this.m_materialLibraryLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_materialLibraryLocationTextBox.DrawHover = true;
            this.m_materialLibraryLocationTextBox.Location = new System.Drawing.Point(16, 192);
            this.m_materialLibraryLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_materialLibraryLocationTextBox.Name = "m_materialLibraryLocationTextBox";
            this.m_materialLibraryLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_materialLibraryLocationTextBox.TabIndex = 10;
            this.m_materialLibraryLocationTextBox.Validated += new System.EventHandler(this.OnMaterialLibraryLocationValidated);
            // 
            // m_materiallibrarylocationLabel
            // 
            this.m_materiallibrarylocationLabel.AutoSize = true;
            this.m_materiallibrarylocationLabel.Location = new System.Drawing.Point(16, 174);
            this.m_materiallibrarylocationLabel.Name = "m_materiallibrarylocationLabel";
            this.m_materiallibrarylocationLabel.Size = new System.Drawing.Size(117, 13);
            this.m_materiallibrarylocationLabel.TabIndex = 9;
            this.m_materiallibrarylocationLabel.Text = "Material library location:";
            // 
            // m_customMuralLocationButton
            // 
            this.m_customMuralLocationButton.ActiveTextColor = false;
            this.m_customMuralLocationButton.AdvancedMode = false;
            this.m_customMuralLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_customMuralLocationButton.AutoCheck = false;
            this.m_customMuralLocationButton.AutoScaleIcon = false;
            this.m_customMuralLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_customMuralLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_customMuralLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_customMuralLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_customMuralLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_customMuralLocationButton.Checked = false;
            this.m_customMuralLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_customMuralLocationButton.Description = "Browse";
            this.m_customMuralLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_customMuralLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_customMuralLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_customMuralLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_customMuralLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_customMuralLocationButton.Id = null;
            this.m_customMuralLocationButton.IgnoreSkin = false;
            this.m_customMuralLocationButton.Location = new System.Drawing.Point(558, 240);
            this.m_customMuralLocationButton.Name = "m_customMuralLocationButton";
            this.m_customMuralLocationButton.OneLine = false;
            this.m_customMuralLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_customMuralLocationButton.ShowDialogIndicator = false;
            this.m_customMuralLocationButton.ShowMenuIndicator = false;
            this.m_customMuralLocationButton.ShowSettingsIndicator = false;
            this.m_customMuralLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_customMuralLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_customMuralLocationButton.TabIndex = 14;
            this.m_customMuralLocationButton.Text = "...";
            this.m_customMuralLocationButton.TextAntiAlias = false;
            this.m_customMuralLocationButton.TextOffset = 0;
            this.m_customMuralLocationButton.UseOverline = false;
            this.m_customMuralLocationButton.UseRightLine = false;
            this.m_customMuralLocationButton.UseVisualStyleBackColor = true;
            this.m_customMuralLocationButton.Click += new System.EventHandler(this.OnCustomMuralLocationButtonClick);
            // 
            // m_customMuralLocationTextBox
            // 
            this.m_customMuralLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_customMuralLocationTextBox.DrawHover = true;
            this.m_customMuralLocationTextBox.Location = new System.Drawing.Point(16, 240);
            this.m_customMuralLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_customMuralLocationTextBox.Name = "m_customMuralLocationTextBox";
            this.m_customMuralLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_customMuralLocationTextBox.TabIndex = 13;
            this.m_customMuralLocationTextBox.SizeChanged += new System.EventHandler(this.OnMuralEditBoxSizeChanged);
            this.m_customMuralLocationTextBox.Validated += new System.EventHandler(this.OnCustomMulalLocationValidated);
            // 
            // m_customMuralLocationLabel
            // 
            this.m_customMuralLocationLabel.AutoSize = true;
            this.m_customMuralLocationLabel.Location = new System.Drawing.Point(16, 222);
            this.m_customMuralLocationLabel.Name = "m_customMuralLocationLabel";
            this.m_customMuralLocationLabel.Size = new System.Drawing.Size(113, 13);
            this.m_customMuralLocationLabel.TabIndex = 12;
            this.m_customMuralLocationLabel.Text = "Custom mural location:";
            // 
            // m_tileBoardsLocationButton
            // 
            this.m_tileBoardsLocationButton.ActiveTextColor = false;
            this.m_tileBoardsLocationButton.AdvancedMode = false;
            this.m_tileBoardsLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_tileBoardsLocationButton.AutoCheck = false;
            this.m_tileBoardsLocationButton.AutoScaleIcon = false;
            this.m_tileBoardsLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_tileBoardsLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_tileBoardsLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileBoardsLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileBoardsLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_tileBoardsLocationButton.Checked = false;
            this.m_tileBoardsLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_tileBoardsLocationButton.Description = "Browse";
            this.m_tileBoardsLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_tileBoardsLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tileBoardsLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_tileBoardsLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_tileBoardsLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_tileBoardsLocationButton.Id = null;
            this.m_tileBoardsLocationButton.IgnoreSkin = false;
            this.m_tileBoardsLocationButton.Location = new System.Drawing.Point(558, 288);
            this.m_tileBoardsLocationButton.Name = "m_tileBoardsLocationButton";
            this.m_tileBoardsLocationButton.OneLine = false;
            this.m_tileBoardsLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_tileBoardsLocationButton.ShowDialogIndicator = false;
            this.m_tileBoardsLocationButton.ShowMenuIndicator = false;
            this.m_tileBoardsLocationButton.ShowSettingsIndicator = false;
            this.m_tileBoardsLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_tileBoardsLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_tileBoardsLocationButton.TabIndex = 17;
            this.m_tileBoardsLocationButton.Text = "...";
            this.m_tileBoardsLocationButton.TextAntiAlias = false;
            this.m_tileBoardsLocationButton.TextOffset = 0;
            this.m_tileBoardsLocationButton.UseOverline = false;
            this.m_tileBoardsLocationButton.UseRightLine = false;
            this.m_tileBoardsLocationButton.UseVisualStyleBackColor = true;
            this.m_tileBoardsLocationButton.Click += new System.EventHandler(this.OnBoardsLocationButtonClick);
            // 
            // m_tileBoardsLocationTextBox
            // 
            this.m_tileBoardsLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_tileBoardsLocationTextBox.DrawHover = true;
            this.m_tileBoardsLocationTextBox.Location = new System.Drawing.Point(16, 288);
            this.m_tileBoardsLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_tileBoardsLocationTextBox.Name = "m_tileBoardsLocationTextBox";
            this.m_tileBoardsLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_tileBoardsLocationTextBox.TabIndex = 16;
            this.m_tileBoardsLocationTextBox.Validated += new System.EventHandler(this.OnBoardsLocationValidated);
            // 
            // m_tileBoardsLocationLabel
            // 
            this.m_tileBoardsLocationLabel.AutoSize = true;
            this.m_tileBoardsLocationLabel.Location = new System.Drawing.Point(16, 270);
            this.m_tileBoardsLocationLabel.Name = "m_tileBoardsLocationLabel";
            this.m_tileBoardsLocationLabel.Size = new System.Drawing.Size(102, 13);
            this.m_tileBoardsLocationLabel.TabIndex = 15;
            this.m_tileBoardsLocationLabel.Text = "Tile boards location:";
            // 
            // m_tilePatternsLocationButton
            // 
            this.m_tilePatternsLocationButton.ActiveTextColor = false;
            this.m_tilePatternsLocationButton.AdvancedMode = false;
            this.m_tilePatternsLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_tilePatternsLocationButton.AutoCheck = false;
            this.m_tilePatternsLocationButton.AutoScaleIcon = false;
            this.m_tilePatternsLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_tilePatternsLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_tilePatternsLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tilePatternsLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tilePatternsLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_tilePatternsLocationButton.Checked = false;
            this.m_tilePatternsLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_tilePatternsLocationButton.Description = "Browse";
            this.m_tilePatternsLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_tilePatternsLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tilePatternsLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_tilePatternsLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_tilePatternsLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_tilePatternsLocationButton.Id = null;
            this.m_tilePatternsLocationButton.IgnoreSkin = false;
            this.m_tilePatternsLocationButton.Location = new System.Drawing.Point(558, 336);
            this.m_tilePatternsLocationButton.Name = "m_tilePatternsLocationButton";
            this.m_tilePatternsLocationButton.OneLine = false;
            this.m_tilePatternsLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_tilePatternsLocationButton.ShowDialogIndicator = false;
            this.m_tilePatternsLocationButton.ShowMenuIndicator = false;
            this.m_tilePatternsLocationButton.ShowSettingsIndicator = false;
            this.m_tilePatternsLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_tilePatternsLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_tilePatternsLocationButton.TabIndex = 20;
            this.m_tilePatternsLocationButton.Text = "...";
            this.m_tilePatternsLocationButton.TextAntiAlias = false;
            this.m_tilePatternsLocationButton.TextOffset = 0;
            this.m_tilePatternsLocationButton.UseOverline = false;
            this.m_tilePatternsLocationButton.UseRightLine = false;
            this.m_tilePatternsLocationButton.UseVisualStyleBackColor = true;
            this.m_tilePatternsLocationButton.Click += new System.EventHandler(this.OnPatternsLocationButtonClick);
            // 
            // m_tilePatternsLocationTextBox
            // 
            this.m_tilePatternsLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_tilePatternsLocationTextBox.DrawHover = true;
            this.m_tilePatternsLocationTextBox.Location = new System.Drawing.Point(16, 336);
            this.m_tilePatternsLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_tilePatternsLocationTextBox.Name = "m_tilePatternsLocationTextBox";
            this.m_tilePatternsLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_tilePatternsLocationTextBox.TabIndex = 19;
            this.m_tilePatternsLocationTextBox.Validated += new System.EventHandler(this.OnPatternsLocationValidated);
            // 
            // m_tilePatternsLocationLabel
            // 
            this.m_tilePatternsLocationLabel.AutoSize = true;
            this.m_tilePatternsLocationLabel.Location = new System.Drawing.Point(16, 318);
            this.m_tilePatternsLocationLabel.Name = "m_tilePatternsLocationLabel";
            this.m_tilePatternsLocationLabel.Size = new System.Drawing.Size(108, 13);
            this.m_tilePatternsLocationLabel.TabIndex = 18;
            this.m_tilePatternsLocationLabel.Text = "Tile patterns location:";
            // 
            // m_textBoxTileTexturesLocation
            // 
            this.m_textBoxTileTexturesLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_textBoxTileTexturesLocation.DrawHover = true;
            this.m_textBoxTileTexturesLocation.Location = new System.Drawing.Point(16, 389);
            this.m_textBoxTileTexturesLocation.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxTileTexturesLocation.Name = "m_textBoxTileTexturesLocation";
            this.m_textBoxTileTexturesLocation.Size = new System.Drawing.Size(540, 20);
            this.m_textBoxTileTexturesLocation.TabIndex = 22;
            this.m_textBoxTileTexturesLocation.Validated += new System.EventHandler(this.OnTileTexturesLocationValidated);
            // 
            // m_textBoxAutoRecoveryLocation
            // 
            this.m_textBoxAutoRecoveryLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_textBoxAutoRecoveryLocation.DrawHover = true;
            this.m_textBoxAutoRecoveryLocation.Location = new System.Drawing.Point(16, 442);
            this.m_textBoxAutoRecoveryLocation.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxAutoRecoveryLocation.Name = "m_textBoxAutoRecoveryLocation";
            this.m_textBoxAutoRecoveryLocation.Size = new System.Drawing.Size(540, 20);
            this.m_textBoxAutoRecoveryLocation.TabIndex = 28;
            this.m_textBoxAutoRecoveryLocation.Validated += new System.EventHandler(this.OnAutoRecoveryLocationValidated);
            // 
            // m_textBoxOutpulLabelsLocation
            // 
            this.m_textBoxOutpulLabelsLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_textBoxOutpulLabelsLocation.DrawHover = true;
            this.m_textBoxOutpulLabelsLocation.Location = new System.Drawing.Point(16, 495);
            this.m_textBoxOutpulLabelsLocation.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxOutpulLabelsLocation.Name = "m_textBoxOutpulLabelsLocation";
            this.m_textBoxOutpulLabelsLocation.Size = new System.Drawing.Size(540, 20);
            this.m_textBoxOutpulLabelsLocation.TabIndex = 29;
            this.m_textBoxOutpulLabelsLocation.Validated += new System.EventHandler(this.OnOutputLabelsLocationValidated);
            // 
            // m_labelTileTextures
            // 
            this.m_labelTileTextures.AutoSize = true;
            this.m_labelTileTextures.Location = new System.Drawing.Point(16, 371);
            this.m_labelTileTextures.Name = "m_labelTileTextures";
            this.m_labelTileTextures.Size = new System.Drawing.Size(107, 13);
            this.m_labelTileTextures.TabIndex = 21;
            this.m_labelTileTextures.Text = "Tile textures location:";
            // 
            // m_labelAutoRecovery
            // 
            this.m_labelAutoRecovery.AutoSize = true;
            this.m_labelAutoRecovery.Location = new System.Drawing.Point(16, 424);
            this.m_labelAutoRecovery.Name = "m_labelAutoRecovery";
            this.m_labelAutoRecovery.Size = new System.Drawing.Size(156, 13);
            this.m_labelAutoRecovery.TabIndex = 27;
            this.m_labelAutoRecovery.Text = "Auto recovery projects location:";
            // 
            // m_labelOutpulLabels
            // 
            this.m_labelOutpulLabels.AutoSize = true;
            this.m_labelOutpulLabels.Location = new System.Drawing.Point(16, 477);
            this.m_labelOutpulLabels.Name = "m_labelOutpulLabels";
            this.m_labelOutpulLabels.Size = new System.Drawing.Size(112, 13);
            this.m_labelOutpulLabels.TabIndex = 29;
            this.m_labelOutpulLabels.Text = "Output labels location:";
            // 
            // m_tileTextureLocationButton
            // 
            this.m_tileTextureLocationButton.ActiveTextColor = false;
            this.m_tileTextureLocationButton.AdvancedMode = false;
            this.m_tileTextureLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_tileTextureLocationButton.AutoCheck = false;
            this.m_tileTextureLocationButton.AutoScaleIcon = false;
            this.m_tileTextureLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_tileTextureLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_tileTextureLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileTextureLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileTextureLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_tileTextureLocationButton.Checked = false;
            this.m_tileTextureLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_tileTextureLocationButton.Description = "Browse";
            this.m_tileTextureLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_tileTextureLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tileTextureLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_tileTextureLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_tileTextureLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_tileTextureLocationButton.Id = null;
            this.m_tileTextureLocationButton.IgnoreSkin = false;
            this.m_tileTextureLocationButton.Location = new System.Drawing.Point(558, 389);
            this.m_tileTextureLocationButton.Name = "m_tileTextureLocationButton";
            this.m_tileTextureLocationButton.OneLine = false;
            this.m_tileTextureLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_tileTextureLocationButton.ShowDialogIndicator = false;
            this.m_tileTextureLocationButton.ShowMenuIndicator = false;
            this.m_tileTextureLocationButton.ShowSettingsIndicator = false;
            this.m_tileTextureLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_tileTextureLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_tileTextureLocationButton.TabIndex = 23;
            this.m_tileTextureLocationButton.Text = "...";
            this.m_tileTextureLocationButton.TextAntiAlias = false;
            this.m_tileTextureLocationButton.TextOffset = 0;
            this.m_tileTextureLocationButton.UseOverline = false;
            this.m_tileTextureLocationButton.UseRightLine = false;
            this.m_tileTextureLocationButton.UseVisualStyleBackColor = true;
            this.m_tileTextureLocationButton.Click += new System.EventHandler(this.OnTileTexturesLocationButtonClick);
            // 
            // m_tileAutoRecoveryButton
            // 
            this.m_tileAutoRecoveryButton.ActiveTextColor = false;
            this.m_tileAutoRecoveryButton.AdvancedMode = false;
            this.m_tileAutoRecoveryButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_tileAutoRecoveryButton.AutoCheck = false;
            this.m_tileAutoRecoveryButton.AutoScaleIcon = false;
            this.m_tileAutoRecoveryButton.BackColorGradient = System.Drawing.Color.White;
            this.m_tileAutoRecoveryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_tileAutoRecoveryButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileAutoRecoveryButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileAutoRecoveryButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_tileAutoRecoveryButton.Checked = false;
            this.m_tileAutoRecoveryButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_tileAutoRecoveryButton.Description = "Browse";
            this.m_tileAutoRecoveryButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_tileAutoRecoveryButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tileAutoRecoveryButton.Icon = ((System.Drawing.Icon)(null));
            this.m_tileAutoRecoveryButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_tileAutoRecoveryButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_tileAutoRecoveryButton.Id = null;
            this.m_tileAutoRecoveryButton.IgnoreSkin = false;
            this.m_tileAutoRecoveryButton.Location = new System.Drawing.Point(558, 442);
            this.m_tileAutoRecoveryButton.Name = "m_tileAutoRecoveryButton";
            this.m_tileAutoRecoveryButton.OneLine = false;
            this.m_tileAutoRecoveryButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_tileAutoRecoveryButton.ShowDialogIndicator = false;
            this.m_tileAutoRecoveryButton.ShowMenuIndicator = false;
            this.m_tileAutoRecoveryButton.ShowSettingsIndicator = false;
            this.m_tileAutoRecoveryButton.Size = new System.Drawing.Size(20, 20);
            this.m_tileAutoRecoveryButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_tileAutoRecoveryButton.TabIndex = 23;
            this.m_tileAutoRecoveryButton.Text = "...";
            this.m_tileAutoRecoveryButton.TextAntiAlias = false;
            this.m_tileAutoRecoveryButton.TextOffset = 0;
            this.m_tileAutoRecoveryButton.UseOverline = false;
            this.m_tileAutoRecoveryButton.UseRightLine = false;
            this.m_tileAutoRecoveryButton.UseVisualStyleBackColor = true;
            this.m_tileAutoRecoveryButton.Click += new System.EventHandler(this.OnAutoReoveryLocationButtonClick);
            // 
            // m_outpulLabelsButton
            // 
            this.m_outpulLabelsButton.ActiveTextColor = false;
            this.m_outpulLabelsButton.AdvancedMode = false;
            this.m_outpulLabelsButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_outpulLabelsButton.AutoCheck = false;
            this.m_outpulLabelsButton.AutoScaleIcon = false;
            this.m_outpulLabelsButton.BackColorGradient = System.Drawing.Color.White;
            this.m_outpulLabelsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_outpulLabelsButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_outpulLabelsButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_outpulLabelsButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_outpulLabelsButton.Checked = false;
            this.m_outpulLabelsButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_outpulLabelsButton.Description = "Browse";
            this.m_outpulLabelsButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_outpulLabelsButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_outpulLabelsButton.Icon = ((System.Drawing.Icon)(null));
            this.m_outpulLabelsButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_outpulLabelsButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_outpulLabelsButton.Id = null;
            this.m_outpulLabelsButton.IgnoreSkin = false;
            this.m_outpulLabelsButton.Location = new System.Drawing.Point(558, 495);
            this.m_outpulLabelsButton.Name = "m_outpulLabelsButton";
            this.m_outpulLabelsButton.OneLine = false;
            this.m_outpulLabelsButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_outpulLabelsButton.ShowDialogIndicator = false;
            this.m_outpulLabelsButton.ShowMenuIndicator = false;
            this.m_outpulLabelsButton.ShowSettingsIndicator = false;
            this.m_outpulLabelsButton.Size = new System.Drawing.Size(20, 20);
            this.m_outpulLabelsButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_outpulLabelsButton.TabIndex = 23;
            this.m_outpulLabelsButton.Text = "...";
            this.m_outpulLabelsButton.TextAntiAlias = false;
            this.m_outpulLabelsButton.TextOffset = 0;
            this.m_outpulLabelsButton.UseOverline = false;
            this.m_outpulLabelsButton.UseRightLine = false;
            this.m_outpulLabelsButton.UseVisualStyleBackColor = true;
            this.m_outpulLabelsButton.Click += new System.EventHandler(this.OnOutputLabelsLocationButtonClick);
            // 
            // m_tileDatabaseButton
            // 
            this.m_tileDatabaseButton.ActiveTextColor = false;
            this.m_tileDatabaseButton.AdvancedMode = false;
            this.m_tileDatabaseButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_tileDatabaseButton.AutoCheck = false;
            this.m_tileDatabaseButton.AutoScaleIcon = false;
            this.m_tileDatabaseButton.BackColorGradient = System.Drawing.Color.White;
            this.m_tileDatabaseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_tileDatabaseButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileDatabaseButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_tileDatabaseButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_tileDatabaseButton.Checked = false;
            this.m_tileDatabaseButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_tileDatabaseButton.Description = "Browse";
            this.m_tileDatabaseButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_tileDatabaseButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_tileDatabaseButton.Icon = ((System.Drawing.Icon)(null));
            this.m_tileDatabaseButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_tileDatabaseButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_tileDatabaseButton.Id = null;
            this.m_tileDatabaseButton.IgnoreSkin = false;
            this.m_tileDatabaseButton.Location = new System.Drawing.Point(558, 144);
            this.m_tileDatabaseButton.Name = "m_tileDatabaseButton";
            this.m_tileDatabaseButton.OneLine = false;
            this.m_tileDatabaseButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_tileDatabaseButton.ShowDialogIndicator = false;
            this.m_tileDatabaseButton.ShowMenuIndicator = false;
            this.m_tileDatabaseButton.ShowSettingsIndicator = false;
            this.m_tileDatabaseButton.Size = new System.Drawing.Size(20, 20);
            this.m_tileDatabaseButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_tileDatabaseButton.TabIndex = 26;
            this.m_tileDatabaseButton.Text = "...";
            this.m_tileDatabaseButton.TextAntiAlias = false;
            this.m_tileDatabaseButton.TextOffset = 0;
            this.m_tileDatabaseButton.UseOverline = false;
            this.m_tileDatabaseButton.UseRightLine = false;
            this.m_tileDatabaseButton.UseVisualStyleBackColor = true;
            this.m_tileDatabaseButton.Click += new System.EventHandler(this.OnTileDatabaseButtonClick);
            // 
            // m_tileDatabaseTextBox
            // 
            this.m_tileDatabaseTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_tileDatabaseTextBox.DrawHover = true;
            this.m_tileDatabaseTextBox.Location = new System.Drawing.Point(16, 144);
            this.m_tileDatabaseTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_tileDatabaseTextBox.Name = "m_tileDatabaseTextBox";
            this.m_tileDatabaseTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_tileDatabaseTextBox.TabIndex = 25;
            this.m_tileDatabaseTextBox.Validated += new System.EventHandler(this.OnTileDatabaseLocationValidated);
            // 
            // m_tileDatabaseLabel
            // 
            this.m_tileDatabaseLabel.AutoSize = true;
            this.m_tileDatabaseLabel.Location = new System.Drawing.Point(16, 126);
            this.m_tileDatabaseLabel.Name = "m_tileDatabaseLabel";
            this.m_tileDatabaseLabel.Size = new System.Drawing.Size(114, 13);
            this.m_tileDatabaseLabel.TabIndex = 24;
            this.m_tileDatabaseLabel.Text = "Tile database location:";
            // 
            // m_projectsLocationButton
            // 
            this.m_projectsLocationButton.ActiveTextColor = false;
            this.m_projectsLocationButton.AdvancedMode = false;
            this.m_projectsLocationButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_projectsLocationButton.AutoCheck = false;
            this.m_projectsLocationButton.AutoScaleIcon = false;
            this.m_projectsLocationButton.BackColorGradient = System.Drawing.Color.White;
            this.m_projectsLocationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_projectsLocationButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_projectsLocationButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_projectsLocationButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_projectsLocationButton.Checked = false;
            this.m_projectsLocationButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_projectsLocationButton.Description = "Browse";
            this.m_projectsLocationButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_projectsLocationButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_projectsLocationButton.Icon = ((System.Drawing.Icon)(null));
            this.m_projectsLocationButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_projectsLocationButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_projectsLocationButton.Id = null;
            this.m_projectsLocationButton.IgnoreSkin = false;
            this.m_projectsLocationButton.Location = new System.Drawing.Point(558, 48);
            this.m_projectsLocationButton.Name = "m_projectsLocationButton";
            this.m_projectsLocationButton.OneLine = false;
            this.m_projectsLocationButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_projectsLocationButton.ShowDialogIndicator = false;
            this.m_projectsLocationButton.ShowMenuIndicator = false;
            this.m_projectsLocationButton.ShowSettingsIndicator = false;
            this.m_projectsLocationButton.Size = new System.Drawing.Size(20, 20);
            this.m_projectsLocationButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_projectsLocationButton.TabIndex = 30;
            this.m_projectsLocationButton.Text = "...";
            this.m_projectsLocationButton.TextAntiAlias = false;
            this.m_projectsLocationButton.TextOffset = 0;
            this.m_projectsLocationButton.UseOverline = false;
            this.m_projectsLocationButton.UseRightLine = false;
            this.m_projectsLocationButton.UseVisualStyleBackColor = true;
            this.m_projectsLocationButton.Click += new System.EventHandler(this.OnProjectsLocationButtonClick);
            // 
            // m_projectsLocationTextBox
            // 
            this.m_projectsLocationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_projectsLocationTextBox.DrawHover = true;
            this.m_projectsLocationTextBox.Location = new System.Drawing.Point(16, 48);
            this.m_projectsLocationTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_projectsLocationTextBox.Name = "m_projectsLocationTextBox";
            this.m_projectsLocationTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_projectsLocationTextBox.TabIndex = 31;
            this.m_projectsLocationTextBox.Validated += new System.EventHandler(this.OnProjectsLocationValidated);
            // 
            // m_projectlocationLabel
            // 
            this.m_projectlocationLabel.AutoSize = true;
            this.m_projectlocationLabel.Location = new System.Drawing.Point(16, 30);
            this.m_projectlocationLabel.Name = "m_projectlocationLabel";
            this.m_projectlocationLabel.Size = new System.Drawing.Size(88, 13);
            this.m_projectlocationLabel.TabIndex = 32;
            this.m_projectlocationLabel.Text = "Projects location:";
            // 
            // m_phototuningButton
            // 
            this.m_phototuningButton.ActiveTextColor = false;
            this.m_phototuningButton.AdvancedMode = false;
            this.m_phototuningButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_phototuningButton.AutoCheck = false;
            this.m_phototuningButton.AutoScaleIcon = false;
            this.m_phototuningButton.BackColorGradient = System.Drawing.Color.White;
            this.m_phototuningButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_phototuningButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_phototuningButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_phototuningButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_phototuningButton.Checked = false;
            this.m_phototuningButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_phototuningButton.Description = "Browse";
            this.m_phototuningButton.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_phototuningButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_phototuningButton.Icon = ((System.Drawing.Icon)(null));
            this.m_phototuningButton.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_phototuningButton.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_phototuningButton.Id = null;
            this.m_phototuningButton.IgnoreSkin = false;
            this.m_phototuningButton.Location = new System.Drawing.Point(558, 548);
            this.m_phototuningButton.Name = "m_phototuningButton";
            this.m_phototuningButton.OneLine = false;
            this.m_phototuningButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_phototuningButton.ShowDialogIndicator = false;
            this.m_phototuningButton.ShowMenuIndicator = false;
            this.m_phototuningButton.ShowSettingsIndicator = false;
            this.m_phototuningButton.Size = new System.Drawing.Size(20, 20);
            this.m_phototuningButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_phototuningButton.TabIndex = 33;
            this.m_phototuningButton.Text = "...";
            this.m_phototuningButton.TextAntiAlias = false;
            this.m_phototuningButton.TextOffset = 0;
            this.m_phototuningButton.UseOverline = false;
            this.m_phototuningButton.UseRightLine = false;
            this.m_phototuningButton.UseVisualStyleBackColor = true;
            this.m_phototuningButton.Click += new System.EventHandler(this.OnPhototuningButton);
            // 
            // m_phototuningTextBox
            // 
            this.m_phototuningTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_phototuningTextBox.DrawHover = true;
            this.m_phototuningTextBox.Location = new System.Drawing.Point(16, 548);
            this.m_phototuningTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_phototuningTextBox.Name = "m_phototuningTextBox";
            this.m_phototuningTextBox.Size = new System.Drawing.Size(540, 20);
            this.m_phototuningTextBox.TabIndex = 34;
            this.m_phototuningTextBox.Validated += new System.EventHandler(this.OnPhototuningValidated);
            // 
            // m_phototuningLabel
            // 
            this.m_phototuningLabel.AutoSize = true;
            this.m_phototuningLabel.Location = new System.Drawing.Point(16, 530);
            this.m_phototuningLabel.Name = "m_phototuningLabel";
            this.m_phototuningLabel.Size = new System.Drawing.Size(190, 13);
            this.m_phototuningLabel.TabIndex = 35;
            this.m_phototuningLabel.Text = "Phototuning ScheduledTasks location:";
            // 
            // m_buttonSanitaryLayoutTemplates
            // 
            this.m_buttonSanitaryLayoutTemplates.ActiveTextColor = false;
            this.m_buttonSanitaryLayoutTemplates.AdvancedMode = false;
            this.m_buttonSanitaryLayoutTemplates.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_buttonSanitaryLayoutTemplates.AutoCheck = false;
            this.m_buttonSanitaryLayoutTemplates.AutoScaleIcon = false;
            this.m_buttonSanitaryLayoutTemplates.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSanitaryLayoutTemplates.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSanitaryLayoutTemplates.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSanitaryLayoutTemplates.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSanitaryLayoutTemplates.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSanitaryLayoutTemplates.Checked = false;
            this.m_buttonSanitaryLayoutTemplates.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSanitaryLayoutTemplates.Description = "Browse";
            this.m_buttonSanitaryLayoutTemplates.DisabledIcon = ((System.Drawing.Icon)(null));
            this.m_buttonSanitaryLayoutTemplates.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonSanitaryLayoutTemplates.Icon = ((System.Drawing.Icon)(null));
            this.m_buttonSanitaryLayoutTemplates.IconID = null;
            this.m_buttonSanitaryLayoutTemplates.IconMouseDown = ((System.Drawing.Icon)(null));
            this.m_buttonSanitaryLayoutTemplates.IconMouseOver = ((System.Drawing.Icon)(null));
            this.m_buttonSanitaryLayoutTemplates.Id = null;
            this.m_buttonSanitaryLayoutTemplates.IgnoreSkin = false;
            this.m_buttonSanitaryLayoutTemplates.Location = new System.Drawing.Point(558, 601);
            this.m_buttonSanitaryLayoutTemplates.Name = "m_buttonSanitaryLayoutTemplates";
            this.m_buttonSanitaryLayoutTemplates.OneLine = false;
            this.m_buttonSanitaryLayoutTemplates.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSanitaryLayoutTemplates.ShowDialogIndicator = false;
            this.m_buttonSanitaryLayoutTemplates.ShowMenuIndicator = false;
            this.m_buttonSanitaryLayoutTemplates.ShowSettingsIndicator = false;
            this.m_buttonSanitaryLayoutTemplates.Size = new System.Drawing.Size(20, 20);
            this.m_buttonSanitaryLayoutTemplates.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonSanitaryLayoutTemplates.TabIndex = 36;
            this.m_buttonSanitaryLayoutTemplates.Text = "...";
            this.m_buttonSanitaryLayoutTemplates.TextAntiAlias = false;
            this.m_buttonSanitaryLayoutTemplates.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonSanitaryLayoutTemplates.TextOffset = 0;
            this.m_buttonSanitaryLayoutTemplates.UseOverline = false;
            this.m_buttonSanitaryLayoutTemplates.UseRightLine = false;
            this.m_buttonSanitaryLayoutTemplates.UseVisualStyleBackColor = true;
            this.m_buttonSanitaryLayoutTemplates.PriteZaControlUniqueID = null;
            this.m_buttonSanitaryLayoutTemplates.Click += new System.EventHandler(this.OnSanitaryLayoutTemplatesButtonClick);
            // 
            // m_textBoxSanitaryLayoutTemplates
            // 
            this.m_textBoxSanitaryLayoutTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_textBoxSanitaryLayoutTemplates.DrawHover = true;
            this.m_textBoxSanitaryLayoutTemplates.Location = new System.Drawing.Point(16, 601);
            this.m_textBoxSanitaryLayoutTemplates.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxSanitaryLayoutTemplates.Name = "m_textBoxSanitaryLayoutTemplates";
            this.m_textBoxSanitaryLayoutTemplates.Size = new System.Drawing.Size(540, 20);
            this.m_textBoxSanitaryLayoutTemplates.TabIndex = 37;
            this.m_textBoxSanitaryLayoutTemplates.Validated += new System.EventHandler(this.OnSanitaryLayoutTemplatesValidated);
            // 
            // m_labelSanitaryLayoutTemplates
            // 
            this.m_labelSanitaryLayoutTemplates.AutoSize = true;
            this.m_labelSanitaryLayoutTemplates.Location = new System.Drawing.Point(16, 583);
            this.m_labelSanitaryLayoutTemplates.Name = "m_labelSanitaryLayoutTemplates";
            this.m_labelSanitaryLayoutTemplates.Size = new System.Drawing.Size(124, 13);
            this.m_labelSanitaryLayoutTemplates.TabIndex = 38;
            this.m_labelSanitaryLayoutTemplates.Text = "Sanitary layout templates";
            // 
            // AdvancedPathConfigurationsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 731);
            this.Controls.Add(this.m_buttonSanitaryLayoutTemplates);
            this.Controls.Add(this.m_textBoxSanitaryLayoutTemplates);
            this.Controls.Add(this.m_labelSanitaryLayoutTemplates);
            this.Controls.Add(this.m_phototuningButton);
            this.Controls.Add(this.m_phototuningTextBox);
            this.Controls.Add(this.m_phototuningLabel);
            this.Controls.Add(this.m_projectsLocationButton);
            this.Controls.Add(this.m_projectsLocationTextBox);
            this.Controls.Add(this.m_projectlocationLabel);
            this.Controls.Add(this.m_tileDatabaseButton);
            this.Controls.Add(this.m_tileDatabaseTextBox);
            this.Controls.Add(this.m_tileDatabaseLabel);
            this.Controls.Add(this.m_tileTextureLocationButton);
            this.Controls.Add(this.m_tileAutoRecoveryButton);
            this.Controls.Add(this.m_outpulLabelsButton);
            this.Controls.Add(this.m_textBoxTileTexturesLocation);
            this.Controls.Add(this.m_textBoxAutoRecoveryLocation);
            this.Controls.Add(this.m_textBoxOutpulLabelsLocation);
            this.Controls.Add(this.m_labelTileTextures);
            this.Controls.Add(this.m_labelAutoRecovery);
            this.Controls.Add(this.m_labelOutpulLabels);
            this.Controls.Add(this.m_tilePatternsLocationButton);
            this.Controls.Add(this.m_tilePatternsLocationTextBox);
            this.Controls.Add(this.m_tilePatternsLocationLabel);
            this.Controls.Add(this.m_tileBoardsLocationButton);
            this.Controls.Add(this.m_tileBoardsLocationTextBox);
            this.Controls.Add(this.m_tileBoardsLocationLabel);
            this.Controls.Add(this.m_customMuralLocationButton);
            this.Controls.Add(this.m_customMuralLocationTextBox);
            this.Controls.Add(this.m_customMuralLocationLabel);
            this.Controls.Add(this.m_materiallibrarylocationButton);
            this.Controls.Add(this.m_materialLibraryLocationTextBox);
            this.Controls.Add(this.m_materiallibrarylocationLabel);
            this.Controls.Add(this.m_drametroLocationButton);
            this.Controls.Add(this.m_drametroLocationTextBox);
            this.Controls.Add(this.m_sanitaryDatabasesLocationLabel);
            this.Name = "AdvancedPathConfigurationsDialog";
            this.Text = "Advanced Path Configuration";
            this.Controls.SetChildIndex(this.m_sanitaryDatabasesLocationLabel, 0);
            this.Controls.SetChildIndex(this.m_drametroLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_drametroLocationButton, 0);
            this.Controls.SetChildIndex(this.m_materiallibrarylocationLabel, 0);
            this.Controls.SetChildIndex(this.m_materialLibraryLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_materiallibrarylocationButton, 0);
            this.Controls.SetChildIndex(this.m_customMuralLocationLabel, 0);
            this.Controls.SetChildIndex(this.m_customMuralLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_customMuralLocationButton, 0);
            this.Controls.SetChildIndex(this.m_tileBoardsLocationLabel, 0);
            this.Controls.SetChildIndex(this.m_tileBoardsLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_tileBoardsLocationButton, 0);
            this.Controls.SetChildIndex(this.m_tilePatternsLocationLabel, 0);
            this.Controls.SetChildIndex(this.m_tilePatternsLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_tilePatternsLocationButton, 0);
            this.Controls.SetChildIndex(this.m_labelOutpulLabels, 0);
            this.Controls.SetChildIndex(this.m_labelAutoRecovery, 0);
            this.Controls.SetChildIndex(this.m_labelTileTextures, 0);
            this.Controls.SetChildIndex(this.m_textBoxOutpulLabelsLocation, 0);
            this.Controls.SetChildIndex(this.m_textBoxAutoRecoveryLocation, 0);
            this.Controls.SetChildIndex(this.m_textBoxTileTexturesLocation, 0);
            this.Controls.SetChildIndex(this.m_outpulLabelsButton, 0);
            this.Controls.SetChildIndex(this.m_tileAutoRecoveryButton, 0);
            this.Controls.SetChildIndex(this.m_tileTextureLocationButton, 0);
            this.Controls.SetChildIndex(this.m_tileDatabaseLabel, 0);
            this.Controls.SetChildIndex(this.m_tileDatabaseTextBox, 0);
            this.Controls.SetChildIndex(this.m_tileDatabaseButton, 0);
            this.Controls.SetChildIndex(this.m_projectlocationLabel, 0);
            this.Controls.SetChildIndex(this.m_projectsLocationTextBox, 0);
            this.Controls.SetChildIndex(this.m_projectsLocationButton, 0);
            this.Controls.SetChildIndex(this.m_phototuningLabel, 0);
            this.Controls.SetChildIndex(this.m_phototuningTextBox, 0);
            this.Controls.SetChildIndex(this.m_phototuningButton, 0);
            this.Controls.SetChildIndex(this.m_labelSanitaryLayoutTemplates, 0);
            this.Controls.SetChildIndex(this.m_textBoxSanitaryLayoutTemplates, 0);
            this.Controls.SetChildIndex(this.m_buttonSanitaryLayoutTemplates, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
