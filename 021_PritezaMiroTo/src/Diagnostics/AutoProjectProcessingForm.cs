/*
 * Batch-generates pictures for catalogue tiles and, on a separate tab, for a folder of projects,
 * writing them to chosen output folders along with a text log. The folder paths, picture size and
 * optional pause in the top group are shared by every tab. On the Tile tab the user picks a brand
 * and some of its series, and buttonStartProcessingTiles_Click runs ProcessImagesGeneration, which
 * collects matching tiles through ProcessTilesGeneration and hands each one to
 * AutoProjectProcessing. The run stays on the UI thread and pumps messages between tiles, so the
 * stop button only sets a flag that the loop reads before its next tile. ManageControlsStates
 * recomputes whether the tile start button is enabled from the checked series and the two save
 * checkboxes, and the run passes its final message to the start handler through a shared field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.Diagnostics;

namespace Priteza.MiroTo.Diagnostics
{
	/// <summary>
	/// Summary description for AutoProjectProcessingForm.
	/// </summary>
	public class AutoProjectProcessingForm : PritezaDialog
	{
		/// <summary>
		/// Stop request flag. The stop button sets it and the tile loop reads it right after each
		/// Application.DoEvents call. The loop clears it again when it honours the request, so the
		/// next run starts unstopped.
		/// </summary>
		private bool m_isStopped;
		/// <summary>
		/// Folder for 2D output, built as the project folder text plus "\Results_2DDepart". It is
		/// rebuilt whenever the project folder text changes and is opened by the 2D open-folder
		/// button.
		/// </summary>
		private string m_output2DDepartFolderPath;
		/// <summary>
		/// Tiles chosen for the current run. ProcessTilesGeneration replaces it with a fresh list
		/// on each run, and ProcessImagesGeneration reads its count for the progress bar and the
		/// log before iterating it.
		/// </summary>
		private List<Tile> m_actualTiles;
		/// <summary>
		/// Result of the optional pre-scan in ProcessImagesGeneration: true when
		/// AutoProjectProcessing.DetectTileInfoIssue reported a problem for some tile. While it is
		/// true, the run writes a "Found issues:" heading into the log.
		/// </summary>
		private bool m_isTileDataAreNotValid;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label m_labelProjectFolderPath;
		private System.Windows.Forms.Label m_labelOutputFolderPath;
		private System.Windows.Forms.Button m_buttonOpenOutputFolder;
		private System.Windows.Forms.TextBox m_textBoxProjectFolderPath;
		private System.Windows.Forms.Button m_buttonOutputFolderPath;
		private System.Windows.Forms.Button m_buttonProjectFolderPath;
		private System.Windows.Forms.TextBox m_textBoxOutputFolderPath;
		private System.Windows.Forms.Label m_labelPriteZaBuild;
		private System.Windows.Forms.Label m_labelPictureSize;
		private System.Windows.Forms.Label m_labelDelayBeforeSaving;
		private System.Windows.Forms.Label m_labelMiliseconds;
		private System.Windows.Forms.CheckBox m_checkBoxActivateDelay;
		private System.Windows.Forms.TextBox m_textBoxProjectDelayValue;
		private System.Windows.Forms.Label m_labelPriteZaBuildNumber;
		private System.Windows.Forms.Label m_labelX;
		private NumericUpDownEx m_numericPictureSizeHeight;
		private NumericUpDownEx m_numericPictureSizeWidth;
		private TabControl m_tabControlModes;
		private TabPage m_tabPageTile;
		private TabPage m_tabSani;
		private TabPage m_tabProjects;
		private Label m_LabelNumberOfSelectedTileSeriesSeries;
		private Label m_labelTextOfSelectedTileSeries;
		private CheckBox m_checkBoxTileFromDate;
		private DateTimePicker m_dateTileTimePicker;
		private AdvancedButton m_buttonNoCheckTileSeries;
		private AdvancedButton m_buttonCheckAllTileSeries;
		private Label m_labelCurrentStatusTileValue;
		private Label m_labelCurrentStatusTileText;
		private CheckBox m_checkBoxTileInfoChecking;
		private Button m_buttonStopProcessingTiles;
		private AdvancedProgressBar m_progressBarTile;
		private Label m_labelSeriesTiles;
		private Label m_labelBrandTiles;
		private ComboBox m_comboBoxDBTiles;
		private CheckedListBox m_checkedListBoxTileSeries;
		private Button m_buttonStartProcessingTiles;
		private Button m_buttonStopProcessingSani;
		private Button m_buttonStartProcessingSani;
		private AdvancedProgressBar m_progressBarSani;
		private Label m_labelCurrentStatusSaniValue;
		private Label m_labelCurrentStatusSaniText;
		private Label m_LabelNumberOfSelectedSaniSeriesSeries;
		private Label m_labelTextOfSelectedSaniSeries;
		private AdvancedButton m_buttonNoCheckSaniSeries;
		private AdvancedButton m_buttonCheckAllSaniSeries;
		private CheckedListBox m_checkedListBoxSaniSeries;
		private Label m_labelSeriesSani;
		private Label m_labelBrandSani;
		private ComboBox m_comboBoxDBSani;
		private Button m_buttonStartAutoImageGeneration;
		private CheckBox m_checkBoxIsSavedToResults;
		private Button m_buttonOpenOutputFolder2DDepart;
		private CheckBox m_checkBoxIsSavedToResults2D;

		/// <summary>
		/// Text shown after a tile run. ProcessImagesGeneration overwrites it on the empty, stopped
		/// and completed paths, and buttonStartProcessingTiles_Click displays whatever it holds
		/// once the run returns.
		/// </summary>
		private string m_messageOfProcessingFinising = "Pictures have been generated";

		public AutoProjectProcessingForm()
		{
			// Creates every control, lays them out and wires their events. The data-dependent
			// setup (default paths, brand lists, button states) is done separately in InitForm
			// through InitControls.
			InitHolder();
		}

		/// <summary>
		/// Перегружаем основные методы PritezaForm
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			InitControls();

			// Both progress bars take the active-control colour of the current skin instead of
			// their default bar colour.
			m_progressBarTile.ProgressBarColor = ColorSchema.ActiveControlColor;
			m_progressBarSani.ProgressBarColor = ColorSchema.ActiveControlColor;
		}

		/// <summary>
		/// Marks that InitControls is assigning control values. It is raised at the start of
		/// InitControls and cleared in its finally block, so it returns to false even when loading
		/// a brand list throws.
		/// </summary>
		private bool UpdatingControls { get; set; }

		private void InitControls()
		{
			UpdatingControls = true;
			
			try
			{
				// Replaces the placeholder text from InitHolder with the running product version.
				// Both processing handlers read the build number back from this label.
				m_labelPriteZaBuildNumber.Text = ProductVersionInfo.ProductVersion;
				// The subfolder name is appended to ProjectsPath with no separator, so
				// ProjectsPath must end with a path separator for this to name a subfolder. For
				// example, a value ending in "Projects\" gives "...Projects\AutoImagesGeneration".
				// Setting the text box fires m_textBoxProjectFolderPath_TextChanged, which derives
				// the 2D output folder from it.
				string projectsFolder = Get.PritezaSettings.ProjectsPath + "AutoImagesGeneration";
				m_textBoxProjectFolderPath.Text = projectsFolder;
				string outputFolder = projectsFolder + "\\Results"; // Results По умолчанию будет папка в папке "Проекты"
				m_textBoxOutputFolderPath.Text = outputFolder;
				// The text was just set to a non-empty default, so the output folder picker button
				// ends up enabled here.
				m_buttonOutputFolderPath.Enabled = m_textBoxOutputFolderPath.Text != string.Empty;

				// Binding a brand list selects its first entry. That selection raises the combo's
				// SelectedIndexChanged handler, which loads that brand's series unchecked. This is
				// why the series lists are already filled before the label and button resets
				// below.
				InitDBTilesSeries();
				InitDBSaniSeries();

				// buttonStartProcessing & buttonStopProcessing
				//
				m_buttonStopProcessingTiles.Enabled = false;
				// Blanks the series count that the series reload has just written, and the status
				// text as well, until the user checks series or a run reports progress.
				m_LabelNumberOfSelectedTileSeriesSeries.Text = string.Empty;
				m_labelCurrentStatusTileValue.Text = string.Empty;

				// The delay box and its unit label follow the Activate checkbox. That checkbox
				// has its own handler that keeps them in step on every change.
				m_textBoxProjectDelayValue.Enabled = m_checkBoxActivateDelay.Checked;
				m_labelMiliseconds.Enabled = m_checkBoxActivateDelay.Checked;
				// Both save checkboxes stay usable. Their designer default is checked, so a
				// freshly opened dialog saves to both output folders.
				m_checkBoxIsSavedToResults.Enabled = true;
				m_checkBoxIsSavedToResults2D.Enabled = true;

				// Recomputes the tile start button from the loaded series and the save flags.
				// After the unchecked reload above no series is checked, so the start button
				// begins disabled.
				ManageControlsStates();
			}
			finally
			{
				UpdatingControls = false;
			}
		}

		/// <summary>
		/// Управляет доступностью кнопки запуска обработки плиток.
		/// null - доступность определяется выбранными сериями и флажками сохранения,
		/// иначе устанавливается переданное значение.
		/// </summary>
		/// <param name="condition"></param>
		private void ManageControlsStates(bool? condition = null)
		{
			// A passed value wins. Otherwise the start button needs at least one checked series
			// and at least one save target. For example, two checked series with only the 2D box
			// on gives true, while the same series with both boxes off gives false. Only the tile
			// start button is handled here; the Sani start button is set directly by its own
			// handlers.
			m_buttonStartProcessingTiles.Enabled = condition != null
				? (bool)condition
				: m_checkedListBoxTileSeries.CheckedItems.Count > 0 && (m_checkBoxIsSavedToResults2D.Checked || m_checkBoxIsSavedToResults.Checked);
		}

		#region События перехода по вкладкам

		private void m_tabPageAutoImageGeneration_GotFocus(object sender, EventArgs e)
		{
		}

		#endregion

		#region Получение исходных путей

		private void buttonProjectFolderPath_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dialogProjectFolderPath = new FolderBrowserDialog())
			{
				System.Windows.Forms.DialogResult resultProjectFolderPath 
					= dialogProjectFolderPath.ShowDialog();
				// Cancelling the browser leaves the path unchanged. Choosing a folder updates the
				// text, and through TextChanged also the derived 2D output folder.
				if (resultProjectFolderPath == DialogResult.OK)
				{
					m_textBoxProjectFolderPath.Text = dialogProjectFolderPath.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Projects-tab run. It reads the shared folder paths, build number, picture size and
		/// pause, then hands the whole project folder to AutoProjectProcessing in one call. This
		/// form shows no progress and makes no stop check for this run.
		/// </summary>
		private void buttonStartAutoImageGeneration_Click(object sender, EventArgs e)
		{
			string projectsFolderPath = m_textBoxProjectFolderPath.Text;
			string buildNumber = m_labelPriteZaBuildNumber.Text;
			string outputFolderPath = m_textBoxOutputFolderPath.Text;

			// The numeric boxes allow two decimal places, but the int cast drops the fraction: a
			// height of 1080.75 becomes 1080.
			int pictureSizeHeight = (int)m_numericPictureSizeHeight.Value;
			int pictureSizeWidth = (int)m_numericPictureSizeWidth.Value;
			// Size takes the width first, so the designer defaults give a 1920 x 1080 picture.
			Size pictureSize = new Size(pictureSizeWidth, pictureSizeHeight);

			int delay;
			// The pause is used only when Activate is checked and the text parses as an int, and
			// its sign is dropped: "-250" gives 250, while "abc" or an unchecked box gives 0. Both
			// branches write AutoProjectProcessing.Delay, so the previous run's pause is always
			// replaced before this call.
			if (m_checkBoxActivateDelay.Checked && int.TryParse(m_textBoxProjectDelayValue.Text, out delay))
			{
				AutoProjectProcessing.Delay = Math.Abs(delay);
			}
			else
			{
				AutoProjectProcessing.Delay = 0;
			}
			AutoProjectProcessing.ProcessImagesGeneration(projectsFolderPath, buildNumber, pictureSize, outputFolderPath);
		}

		private void buttonOutputFolderPath_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dialogOutputFolderPath = new FolderBrowserDialog())
			{
				System.Windows.Forms.DialogResult resultProjectFolderPath
					= dialogOutputFolderPath.ShowDialog();

				// Same pattern as the project folder picker: cancelling keeps the current output
				// path.
				if (resultProjectFolderPath == DialogResult.OK)
				{
					m_textBoxOutputFolderPath.Text = dialogOutputFolderPath.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Runs when the Results save box changes. The open-folder button follows the box, and the
		/// start button is recomputed because at least one save target must be checked before a run
		/// can start.
		/// </summary>
		private void m_checkBoxIsSavedToResultsChanged(object sender, EventArgs e)
		{
			m_buttonOpenOutputFolder.Enabled = m_checkBoxIsSavedToResults.Checked;
			ManageControlsStates();
		}

		private void buttonOpenOutputFolder_Click(object sender, EventArgs e)
		{
			// An empty path is skipped. Any other text is passed to Process.Start, which lets the
			// shell open the folder.
			if (m_textBoxOutputFolderPath.Text != string.Empty)
			{
				System.Diagnostics.Process.Start(m_textBoxOutputFolderPath.Text);
			}
		}
		/// <summary>
		/// The 2D folder always sits inside the project folder, not inside the output folder:
		/// "...\AutoImagesGeneration" gives "...\AutoImagesGeneration\Results_2DDepart". Its open
		/// button is enabled only if that folder exists at the moment the text changes.
		/// m_checkBoxIsSavedToResults2DChanged later sets the same button from the 2D checkbox
		/// instead.
		/// </summary>
		private void m_textBoxProjectFolderPath_TextChanged(object sender, EventArgs e)
		{
			m_output2DDepartFolderPath = m_textBoxProjectFolderPath.Text + "\\Results_2DDepart";
			bool checkOfOutput2DDepartFolderPath = Directory.Exists(m_output2DDepartFolderPath);
			m_buttonOpenOutputFolder2DDepart.Enabled = checkOfOutput2DDepartFolderPath;
		}
		private void buttonOpenOutputFolder2DDepart_Click(object sender, EventArgs e)
		{
			if (m_output2DDepartFolderPath != string.Empty)
			{
				System.Diagnostics.Process.Start(m_output2DDepartFolderPath);
			}
		}

		#endregion

		#region Обработка плиток

		/// <summary>
		/// Tile-tab run, executed synchronously on the UI thread. The order matters: the start
		/// button is locked and the stop button unlocked before the pause is stored and the run
		/// begins. The run sits inside try so that the cursor, the start button and the stop button
		/// are restored even if processing throws.
		/// </summary>
		private void buttonStartProcessingTiles_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			ManageControlsStates(false);///блочим во время процесса обработки

			m_buttonStopProcessingTiles.Enabled = true;

			int delay;

			// Same pause rule as the Projects tab: checked and parseable gives the absolute value,
			// and anything else gives 0.
			if (m_checkBoxActivateDelay.Checked && int.TryParse(m_textBoxProjectDelayValue.Text, out delay))
			{
				AutoProjectProcessing.Delay = Math.Abs(delay);
			}
			else
			{
				AutoProjectProcessing.Delay = 0;
			}

			try
			{
				ProcessImagesGeneration();
			}
			finally
			{
				this.Cursor = Cursors.Default;
				// Start is forced on rather than recomputed, so after a run it is enabled whatever
				// the current checked series or save boxes are.
				ManageControlsStates(true);///разблочим, когда закончиться процесс обработки
				m_buttonStopProcessingTiles.Enabled = false;
			}

			// The message is skipped when the form is no longer visible, for example when it was
			// closed mid-run and the loop ended because Visible turned false. The text comes from
			// m_messageOfProcessingFinising as the run left it.
			if (this.Visible)
			{
				PritezaMessageBox.Show(m_messageOfProcessingFinising);
			}
		}

		// Заполняем cmb баз данных плиток
		private void InitDBTilesSeries()
		{
			// GetBrands yields dictionary entries. Values that are not Brand instances are
			// skipped, and the rest are sorted by ShortName so the combo lists them
			// alphabetically.
			List<Brand> brands = new List<Brand>();
			foreach (DictionaryEntry kvp in Get.TileDBManager.GetBrands(true))
			{
				Brand brand = kvp.Value as Brand;
				if(brand == null)  continue;

				brands.Add(brand);
			}

			List<Brand> actualBrands = brands.OrderBy(b => b.ShortName).ToList();

			// Assigning DataSource selects the first brand and raises
			// comboBoxDBTiles_SelectedIndexChanged, which fills the series list. With an empty
			// brand list SelectedItem stays null, and InitTileDBSeriesList then leaves the series
			// list empty.
			m_comboBoxDBTiles.DataSource = actualBrands;
			m_comboBoxDBTiles.DisplayMember = "ShortName";
			m_comboBoxDBTiles.ValueMember = "BrandID";
		}

		// Заполняем cmb баз данных сантехники
		private void InitDBSaniSeries()
		{
			// Null databases are dropped before sorting, because the BrandName sort key would
			// otherwise be read from a null entry.
			List<ISanitaryDatabase> brands = new List<ISanitaryDatabase>();
			foreach (ISanitaryDatabase kvp in SanitaryDatabaseManager.Instance.GetSaniDatabases())
			{
				if (kvp != null)
				{
					brands.Add(kvp);
				} 
			}

			List<ISanitaryDatabase> actualBrands = brands.OrderBy(b => b.BrandName).ToList();

			// As with tiles, binding selects the first database and triggers
			// comboBoxDBSani_SelectedIndexChanged to load its series.
			m_comboBoxDBSani.DataSource = actualBrands;
			m_comboBoxDBSani.DisplayMember = "BrandName";
			m_comboBoxDBSani.ValueMember = "BrandID";
		}

		/// <summary>
		/// Forms an actual list of series
		/// </summary>
		/// <param name="check"></param>
		private void InitTileDBSeriesList(bool check)
		{
			// Rebuilds the tile series list for the selected brand, with every entry checked or
			// every entry unchecked as check says. It clears the list first, so with no brand
			// selected it returns and leaves the list empty. Series come from the brand's subset
			// of the tile database, ordered by Name, and only those marked Actual are added.
			m_checkedListBoxTileSeries.Items.Clear();

			Brand selectedBrand = (Brand)m_comboBoxDBTiles.SelectedItem;

			if (selectedBrand == null) return;

			SeriesCollection seriesCollection = Get.TileDBManager.Series.GetSubset(selectedBrand);
			// The subset enumerates as dictionary entries, and their values are cast to Series to
			// build a list that can be ordered by name.
			List<Series> seriesCol = seriesCollection.Cast<DictionaryEntry>().Select(kvp => kvp.Value as Series).ToList();
			List<Series> actualSeriesCol = seriesCol.OrderBy(s => s.Name).ToList();

			foreach (Series series in actualSeriesCol)
			{
				if (series == null || !series.Actual) continue;

				// The check flag is applied as each item is added. Select All passes true, so
				// every actual series appears checked; a brand change passes false.
				if (!check)
				{
					m_checkedListBoxTileSeries.Items.Add(series, false);
				}
				else
				{
					m_checkedListBoxTileSeries.Items.Add(series, true);
				}
			}

			ManageControlsStates();///разблочить кнопочки перед обработкой

			// The count shows the state right after the reload: 0 for an unchecked load, or the
			// number of actual series for Select All.
			m_LabelNumberOfSelectedTileSeriesSeries.Text = m_checkedListBoxTileSeries.CheckedItems.Count.ToString();
		}
		/// <summary>
		/// Sani counterpart of InitTileDBSeriesList. Series come from GetSeries(true) on the
		/// selected database, ordered by name and all added with the same check state. It sets the
		/// Sani start button directly from the checked count instead of through
		/// ManageControlsStates, which only manages the tile button.
		/// </summary>
		private void InitSaniSeriesList(bool check)
		{
			m_checkedListBoxSaniSeries.Items.Clear();

			ISanitaryDatabase selectedBrand = (ISanitaryDatabase)m_comboBoxDBSani.SelectedItem;
			// With no selected database the cleared list stays empty, and the Sani start button
			// and count label keep their previous values.
			if (selectedBrand == null) return;


			List<ISanitarySeries> actualSeriesCol = new List<ISanitarySeries>();
			actualSeriesCol = selectedBrand.GetSeries(true);
			List<ISanitarySeries> sortecSeriesCol = actualSeriesCol.OrderBy(s => s.Name).ToList();

			foreach (ISanitarySeries series in sortecSeriesCol)
			{
				if (series == null) continue;

				if (!check)
				{
					m_checkedListBoxSaniSeries.Items.Add(series, false);
				}
				else
				{
					m_checkedListBoxSaniSeries.Items.Add(series, true);
				}
			}

			m_buttonStartProcessingSani.Enabled = m_checkedListBoxSaniSeries.CheckedItems.Count > 0;
			m_LabelNumberOfSelectedSaniSeriesSeries.Text = m_checkedListBoxSaniSeries.CheckedItems.Count.ToString();
		}

		/// <summary>
		/// Changing the tile brand always reloads its series unchecked, discarding any earlier
		/// selection. The checked count is then 0, so the stop button ends up disabled.
		/// </summary>
		private void comboBoxDBTiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			InitTileDBSeriesList(false);
			m_buttonStopProcessingTiles.Enabled = m_checkedListBoxTileSeries.CheckedItems.Count > 0;
		}

		/// <summary>
		/// Same for the Sani brand: the series reload unchecked, then the Sani stop button follows
		/// the checked count, which is now zero.
		/// </summary>
		private void comboBoxDBSani_SelectedIndexChanged(object sender, EventArgs e)
		{
			InitSaniSeriesList(false);
			m_buttonStopProcessingSani.Enabled = m_checkedListBoxSaniSeries.CheckedItems.Count > 0;
		}

		/// <summary>
		/// Select All reloads the list from the database rather than ticking the existing items, so
		/// the list also picks up the current series of the selected brand.
		/// </summary>
		private void m_buttonCheckAllTileSeries_Click(object sender, EventArgs e)
		{
			InitTileDBSeriesList(true);
		}
		private void m_buttonCheckAllSaniSeries_Click(object sender, EventArgs e)
		{
			InitSaniSeriesList(true);
		}

		/// <summary>
		/// Select None reloads everything unchecked and then forces both tile buttons off. With
		/// nothing checked there is nothing to process.
		/// </summary>
		private void m_buttonNoCheckTileSeries_Click(object sender, EventArgs e)
		{
			InitTileDBSeriesList(false);
			ManageControlsStates(false);///блочим т.к. не было выбрано серии для обработки- нечего обрабатывать
			m_buttonStopProcessingTiles.Enabled = false;
		}

		/// <summary>
		/// Sani version of Select None: reload unchecked and force both Sani buttons off.
		/// </summary>
		private void m_buttonNoCheckSaniSeries_Click(object sender, EventArgs e)
		{
			InitSaniSeriesList(false);
			m_buttonStartProcessingSani.Enabled = false;
			m_buttonStopProcessingSani.Enabled = false; 
		}

		/// <summary>
		/// Wrapper around m_isStopped, shared by the stop button handler and the processing loop.
		/// </summary>
		private bool IsProcessingStopped
		{
			get { return m_isStopped; }
			set { m_isStopped = value; }
		}

		/// <summary>
		/// Stop handler. Because the run blocks the UI thread, this only executes inside the loop's
		/// Application.DoEvents call; a click made while a tile is being processed waits until that
		/// tile finishes. The loop tests the flag right after DoEvents, so no further tile starts
		/// once this has run. The progress bar and status text are reset here at once.
		/// </summary>
		private void m_buttonBreakProcessing_Click(object sender, EventArgs e)
		{
			if (!IsProcessingStopped)
			{
				IsProcessingStopped = true;
			}

			// The start button stays disabled until the running loop returns; the start handler
			// re-enables it in its finally block.
			ManageControlsStates(false);///блочим до окончания обработки
			m_progressBarTile.Value = 0;
			m_labelCurrentStatusTileValue.Text = string.Empty;
		}

		/// <summary>
		/// Collects the tiles of every checked series that are marked Actual. When From date is
		/// checked, it also drops tiles updated before the picker's day. Value.Date drops the time
		/// of day: with a picker time of 10:11, a tile updated at 08:00 on that same day is kept,
		/// while one updated the evening before is skipped.
		/// </summary>
		private void ProcessTilesGeneration()
		{
			m_actualTiles = new List<Tile>();
			
			foreach (Series checkedSeries in m_checkedListBoxTileSeries.CheckedItems)
			{
				TileCollection tileCol = Get.TileDBManager.GetTiles(checkedSeries);
				foreach (Tile tile in (List<Tile>)tileCol)
				{
					if (!tile.Actual)
						continue;

					// The comparison is computed for every tile but only matters when From date is
					// checked. A negative result means the tile was updated before the chosen day.
					int dateComparingResult = DateTime.Compare(tile.Updated, m_dateTileTimePicker.Value.Date);
					if (m_checkBoxTileFromDate.Checked && dateComparingResult < 0)
						continue;

					m_actualTiles.Add(tile);
				}
			}
		}

		/// <summary>
		/// Builds the brand and series header for the log. For example, brand ABC with series A and
		/// B gives "Brand: ABC", a line break, then "Series: A, B, " with a separator after each
		/// name. It needs a selected tile brand; a run can only start with checked series, and
		/// those exist only once a brand is selected.
		/// </summary>
		private string GetDescriptionOfProduceSeries()
		{
			Brand selectedBrand = (Brand)m_comboBoxDBTiles.SelectedItem;
			StringBuilder descriptionOfTileSeries = new StringBuilder();
			descriptionOfTileSeries.AppendFormat("Brand: {0}", selectedBrand.ShortName);
			descriptionOfTileSeries.AppendLine();
			descriptionOfTileSeries.Append("Series: ");
			foreach (Series checkedSeries in m_checkedListBoxTileSeries.CheckedItems)
			{
				descriptionOfTileSeries.AppendFormat("{0}, ", checkedSeries.Name);
			}
			return descriptionOfTileSeries.ToString();
		}

		/// <summary>
		/// Main tile run. It reads the shared settings once, fills m_actualTiles, and returns early
		/// with an explanatory message when no tile qualifies, before touching the view, the log or
		/// the progress bar. Otherwise it switches to the 3D view, clears the results log and
		/// writes a header, optionally pre-scans the tiles for info issues, and processes the tiles
		/// one by one. Before each tile it checks for a stop request or a hidden form. The stopped
		/// and completed paths both end by creating a new main document.
		/// </summary>
		private void ProcessImagesGeneration()
		{
			string projectsFolderPath = m_textBoxProjectFolderPath.Text;
			string buildNumber = m_labelPriteZaBuildNumber.Text;
			string outputFolderPath = m_textBoxOutputFolderPath.Text;
			int pictureSizeHeight = (int)m_numericPictureSizeHeight.Value;
			int pictureSizeWidth = (int)m_numericPictureSizeWidth.Value;
			Size pictureSize = new Size(pictureSizeWidth, pictureSizeHeight);

			// One-based counter for the status text, so the first tile reads "tile 1 of N".
			int currentCount = 1;

			ProcessTilesGeneration();///наполняем переменную m_actualTiles Тайлами

			// No tiles qualify when the checked series have no actual tiles or the From date
			// filter excludes them all. The caller still shows this message because the form stays
			// visible.
			if (m_actualTiles.Count == 0)
			{
				m_messageOfProcessingFinising = "There are no actual tiles or datetime range is not correct";
				return;
			}
			int totalCount = m_actualTiles.Count;

			// The bar runs from 0 to the tile count, and the designer sets Step to 1, so each
			// PerformStep adds one tile: with 4 tiles it reads 1/4 after the first and 4/4 after
			// the last.
			m_progressBarTile.Value = 0;
			m_progressBarTile.Maximum = totalCount;

			// Switches the main window to the 3D view before any tile is processed.
			Get.ViewPanelManager.ShowViewPanel("MAINVIEW/3DVIEW");

			// The results log is cleared before this run's lines are appended, in a fixed order:
			// series description, tile count, project names, and finally the issues heading when
			// the pre-scan found a problem.
			AutoProjectProcessing.ClearOutputFileWithResults(outputFolderPath);
			AutoProjectProcessing.AppendLogInfoToOutput(m_textBoxOutputFolderPath.Text, GetDescriptionOfProduceSeries());
			AutoProjectProcessing.AppendLogInfoToOutput(m_textBoxOutputFolderPath.Text, "Number of tiles to be processed: " + totalCount);

			// Optional pre-scan. It stops at the first tile for which DetectTileInfoIssue reports
			// a problem, so the flag records only that some tile has an issue, not which tile or
			// how many.
			if (m_checkBoxTileInfoChecking.Checked)
			{
				foreach (Tile tileItem in m_actualTiles)
				{
					m_isTileDataAreNotValid = AutoProjectProcessing.DetectTileInfoIssue(tileItem);
					if (m_isTileDataAreNotValid)
					{
						// нашли один некорректный тайл - прерываемся
						break;
					}
				}
			}

			AutoProjectProcessing.AppendLogInfoToOutput(m_textBoxOutputFolderPath.Text, AutoProjectProcessing.GetDescriptionOfProjectNames(projectsFolderPath));
			
			// The heading is written after the project list and before any per-tile output of the
			// loop below.
			if(m_isTileDataAreNotValid)
			{
				AutoProjectProcessing.AppendLogInfoToOutput(m_textBoxOutputFolderPath.Text, "Found issues:");
			}

			foreach (Tile tile in m_actualTiles)
			{
				// Pumps pending window messages so that the stop button, form closing and repaints
				// of the progress bar and status label are handled between tiles. Without it, a
				// stop click could not run until the whole batch had finished.
				Application.DoEvents();
				// A stop request or a hidden form ends the run before this tile. The cursor is
				// reset, the flag is cleared for the next run, the stopped message is stored and a
				// new main document is created; the remaining tiles are skipped.
				if (IsProcessingStopped || !Visible)
				{
					this.Cursor = Cursors.Default;
					IsProcessingStopped = false;
					m_messageOfProcessingFinising = "Pictures generating has been stopped";
					Get.DocumentManager.NewMainDocument(); 
					return;
				}

				// Status and progress are updated before the tile is processed, so they describe
				// the tile in progress, for example "tile 3 of 10" while the third tile runs.
				m_labelCurrentStatusTileValue.Text = "tile " + currentCount + " of " + totalCount;
				m_progressBarTile.PerformStep();

				// Each tile is sent with the paths, build number and size read at the start of the
				// run. The two save flags, however, are read from their checkboxes for every tile,
				// so toggling one during a DoEvents pause affects the following tiles.
				AutoProjectProcessing.ProcessImagesGenerationForTiles(new ProcessingParameters()
				{
					ProjectsFolderPath = projectsFolderPath,
					BuildNumber = buildNumber,
					PictureSize = pictureSize,
					OutputFolderFolderPath = outputFolderPath,
					Tile = tile,
					IsSavedToResults = m_checkBoxIsSavedToResults.Checked,
					IsSavedToResults2D = m_checkBoxIsSavedToResults2D.Checked
				});///запускаем обработку

				if (m_checkBoxTileInfoChecking.Checked)///запускаем механизм проверки инфо тайла пользовательским алгоритмом
				{
					AutoProjectProcessing.ProcessAutoInfoCheckForTiles(outputFolderPath, tile);
				}

				currentCount++;
				// Because every completed tile resets the message, a run that processed at least
				// one tile reports success whatever an earlier run left in the field.
				m_messageOfProcessingFinising = "Pictures have been generated";
			}

			// Normal completion also ends with a fresh main document, as on the stopped path. Only
			// the early return for no tiles skips this.
			Get.DocumentManager.NewMainDocument();
		}

		/// <summary>
		/// Refreshes the tile start button and the checked-series count. It runs on selection
		/// change and, posted by the ItemCheck handler, after each check toggle. It also makes the
		/// status label visible again.
		/// </summary>
		private void m_checkedListBoxTileSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			ManageControlsStates();///нет необходимости разблокироать, если не было выбрано серии тайлов для обработки

			m_labelCurrentStatusTileValue.Visible = true;
			m_LabelNumberOfSelectedTileSeriesSeries.Text = m_checkedListBoxTileSeries.CheckedItems.Count.ToString();
		}

		private void m_checkedListBoxTileSeries_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// CheckedItems is updated only after this event, so the refresh is posted to run afterwards.
			BeginInvoke(new MethodInvoker(() => m_checkedListBoxTileSeries_SelectedIndexChanged(sender, EventArgs.Empty)));
		}

		/// <summary>
		/// Sani counterpart of the tile ItemCheck handler. The posted call sees the new state, so
		/// checking a third series shows 3 rather than the stale 2.
		/// </summary>
		private void m_checkedListBoxSaniSeries_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			BeginInvoke(new MethodInvoker(() => m_checkedListBoxSaniSeries_SelectedIndexChanged(sender, EventArgs.Empty)));
		}

		/// <summary>
		/// Keeps the delay box and its ms label enabled exactly when Activate is checked. The
		/// processing handlers test the same checkbox before reading the delay text.
		/// </summary>
		private void m_checkBoxActivateDelay_CheckedChanged(object sender, EventArgs e)
		{
			m_textBoxProjectDelayValue.Enabled = m_checkBoxActivateDelay.Checked;
			m_labelMiliseconds.Enabled = m_checkBoxActivateDelay.Checked;
		}

		private void m_checkedListBoxSaniSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The Sani start button follows the checked count directly, and the count label is
			// refreshed with it.
			m_buttonStartProcessingSani.Enabled = m_checkedListBoxSaniSeries.CheckedItems.Count > 0;

			m_labelCurrentStatusSaniValue.Visible = true;
			m_LabelNumberOfSelectedSaniSeriesSeries.Text = m_checkedListBoxSaniSeries.CheckedItems.Count.ToString();
		}

		/// <summary>
		/// Re-runs the whole initialisation: both folder paths return to their defaults, both brand
		/// lists are rebound and their series reload unchecked.
		/// </summary>
		private void labelPriteZaVersion_Click(object sender, EventArgs e)
		{
			InitControls();
		}

		#endregion

		/// <summary>
		/// Same pattern as the Results box. The 2D open button follows the 2D box, overriding the
		/// folder-exists rule from m_textBoxProjectFolderPath_TextChanged, and the start button is
		/// recomputed because one save target must remain.
		/// </summary>
		private void m_checkBoxIsSavedToResults2DChanged(object sender, EventArgs e)
		{
			m_buttonOpenOutputFolder2DDepart.Enabled = m_checkBoxIsSavedToResults2D.Checked;
			ManageControlsStates();
		}

		/// <summary>
		/// When disposing managed resources, disposes the designer container if it exists, then
		/// lets the base dialog release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-style construction. It creates every control, suspends layout on the
		/// containers, sets properties, attaches event handlers, adds controls to their parents and
		/// resumes layout once at the end. Handlers attached here can fire as soon as InitControls
		/// starts assigning values.
		/// </summary>
		private void InitHolder()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_checkBoxIsSavedToResults = new System.Windows.Forms.CheckBox();
			this.m_numericPictureSizeHeight = new NumericUpDownEx();
			this.m_labelX = new System.Windows.Forms.Label();
			this.m_numericPictureSizeWidth = new NumericUpDownEx();
			this.m_labelPriteZaBuildNumber = new System.Windows.Forms.Label();
			this.m_labelPriteZaBuild = new System.Windows.Forms.Label();
			this.m_labelPictureSize = new System.Windows.Forms.Label();
			this.m_labelDelayBeforeSaving = new System.Windows.Forms.Label();
			this.m_labelMiliseconds = new System.Windows.Forms.Label();
			this.m_checkBoxActivateDelay = new System.Windows.Forms.CheckBox();
			this.m_textBoxProjectDelayValue = new System.Windows.Forms.TextBox();
			this.m_labelProjectFolderPath = new System.Windows.Forms.Label();
			this.m_buttonOpenOutputFolder = new System.Windows.Forms.Button();
			this.m_textBoxProjectFolderPath = new System.Windows.Forms.TextBox();
			this.m_buttonOutputFolderPath = new System.Windows.Forms.Button();
			this.m_buttonProjectFolderPath = new System.Windows.Forms.Button();
			this.m_textBoxOutputFolderPath = new System.Windows.Forms.TextBox();
			this.m_labelOutputFolderPath = new System.Windows.Forms.Label();
			this.m_tabControlModes = new System.Windows.Forms.TabControl();
			this.m_tabPageTile = new System.Windows.Forms.TabPage();
			this.m_checkBoxIsSavedToResults2D = new System.Windows.Forms.CheckBox();
			this.m_buttonOpenOutputFolder2DDepart = new System.Windows.Forms.Button();
			this.m_LabelNumberOfSelectedTileSeriesSeries = new System.Windows.Forms.Label();
			this.m_labelTextOfSelectedTileSeries = new System.Windows.Forms.Label();
			this.m_checkBoxTileFromDate = new System.Windows.Forms.CheckBox();
			this.m_dateTileTimePicker = new System.Windows.Forms.DateTimePicker();
			this.m_buttonNoCheckTileSeries = new AdvancedButton();
			this.m_buttonCheckAllTileSeries = new AdvancedButton();
			this.m_labelCurrentStatusTileValue = new System.Windows.Forms.Label();
			this.m_labelCurrentStatusTileText = new System.Windows.Forms.Label();
			this.m_checkBoxTileInfoChecking = new System.Windows.Forms.CheckBox();
			this.m_buttonStopProcessingTiles = new System.Windows.Forms.Button();
			this.m_progressBarTile = new AdvancedProgressBar();
			this.m_labelSeriesTiles = new System.Windows.Forms.Label();
			this.m_labelBrandTiles = new System.Windows.Forms.Label();
			this.m_comboBoxDBTiles = new System.Windows.Forms.ComboBox();
			this.m_checkedListBoxTileSeries = new System.Windows.Forms.CheckedListBox();
			this.m_buttonStartProcessingTiles = new System.Windows.Forms.Button();
			this.m_tabSani = new System.Windows.Forms.TabPage();
			this.m_buttonStopProcessingSani = new System.Windows.Forms.Button();
			this.m_buttonStartProcessingSani = new System.Windows.Forms.Button();
			this.m_progressBarSani = new AdvancedProgressBar();
			this.m_labelCurrentStatusSaniValue = new System.Windows.Forms.Label();
			this.m_labelCurrentStatusSaniText = new System.Windows.Forms.Label();
			this.m_LabelNumberOfSelectedSaniSeriesSeries = new System.Windows.Forms.Label();
			this.m_labelTextOfSelectedSaniSeries = new System.Windows.Forms.Label();
			this.m_buttonNoCheckSaniSeries = new AdvancedButton();
			this.m_buttonCheckAllSaniSeries = new AdvancedButton();
			this.m_checkedListBoxSaniSeries = new System.Windows.Forms.CheckedListBox();
			this.m_labelSeriesSani = new System.Windows.Forms.Label();
			this.m_labelBrandSani = new System.Windows.Forms.Label();
			this.m_comboBoxDBSani = new System.Windows.Forms.ComboBox();
			this.m_tabProjects = new System.Windows.Forms.TabPage();
			this.m_buttonStartAutoImageGeneration = new System.Windows.Forms.Button();
			// Layout is suspended on every container so the many property assignments below do not
			// trigger repeated layout passes. It is resumed at the end of this method.
			this.groupBox1.SuspendLayout();
			this.m_tabControlModes.SuspendLayout();
			this.m_tabPageTile.SuspendLayout();
			this.m_tabSani.SuspendLayout();
			this.m_tabProjects.SuspendLayout();
			this.SuspendLayout(); 
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_checkBoxIsSavedToResults);
			// The group box holds the settings shared by all tabs: folders, build, picture size,
			// pause and the Results save option.
			this.groupBox1.Controls.Add(this.m_numericPictureSizeHeight);
			this.groupBox1.Controls.Add(this.m_labelX);
			this.groupBox1.Controls.Add(this.m_numericPictureSizeWidth);
			this.groupBox1.Controls.Add(this.m_labelPriteZaBuildNumber);
			this.groupBox1.Controls.Add(this.m_labelPriteZaBuild);
			this.groupBox1.Controls.Add(this.m_labelPictureSize);
			this.groupBox1.Controls.Add(this.m_labelDelayBeforeSaving);
			this.groupBox1.Controls.Add(this.m_labelMiliseconds);
			this.groupBox1.Controls.Add(this.m_checkBoxActivateDelay);
			this.groupBox1.Controls.Add(this.m_textBoxProjectDelayValue);
			this.groupBox1.Controls.Add(this.m_labelProjectFolderPath);
			this.groupBox1.Controls.Add(this.m_buttonOpenOutputFolder);
			this.groupBox1.Controls.Add(this.m_textBoxProjectFolderPath);
			this.groupBox1.Controls.Add(this.m_buttonOutputFolderPath);
			this.groupBox1.Controls.Add(this.m_buttonProjectFolderPath);
			this.groupBox1.Controls.Add(this.m_textBoxOutputFolderPath);
			this.groupBox1.Controls.Add(this.m_labelOutputFolderPath);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(568, 147);
			this.groupBox1.TabIndex = 28;
			this.groupBox1.TabStop = false;
			// 
			// m_checkBoxIsSavedToResults
			// 
			this.m_checkBoxIsSavedToResults.AutoSize = true;
			this.m_checkBoxIsSavedToResults.Location = new System.Drawing.Point(13, 126);
			this.m_checkBoxIsSavedToResults.Name = "m_checkBoxIsSavedToResults";
			this.m_checkBoxIsSavedToResults.Size = new System.Drawing.Size(163, 17);
			this.m_checkBoxIsSavedToResults.TabIndex = 51;
			this.m_checkBoxIsSavedToResults.Text = "Save to output folder Results";
			this.m_checkBoxIsSavedToResults.UseVisualStyleBackColor = true;
			// Checked is set before the handler is attached on the next line, so
			// m_checkBoxIsSavedToResultsChanged does not run for this default, and the open-folder
			// button keeps its own initial enabled state.
			this.m_checkBoxIsSavedToResults.Checked = true;
			this.m_checkBoxIsSavedToResults.CheckedChanged += new System.EventHandler(this.m_checkBoxIsSavedToResultsChanged);
			// 
			// m_numericPictureSizeHeight
			// 
			this.m_numericPictureSizeHeight.BackColor = System.Drawing.Color.White;
			this.m_numericPictureSizeHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// Two decimal places are allowed, but the processing handlers truncate the value to a
			// whole pixel count.
			this.m_numericPictureSizeHeight.DecimalPlaces = 2;
			this.m_numericPictureSizeHeight.DefaultIncrement = new decimal?();
			this.m_numericPictureSizeHeight.Empty = false;
			this.m_numericPictureSizeHeight.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericPictureSizeHeight.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericPictureSizeHeight.IsIncrementOnMouseWheel = true;
			this.m_numericPictureSizeHeight.ListIncrement = new decimal[] {
        new decimal(new int[] 
        {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] 
        {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] 
        {
            1,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            5,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            10,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            50,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            100,
            0,
            0,
            0})};
			this.m_numericPictureSizeHeight.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericPictureSizeHeight.Location = new System.Drawing.Point(424, 46);
			this.m_numericPictureSizeHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.m_numericPictureSizeHeight.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			// Together with Maximum above, this sets a range of 100 to 100000; the default value
			// of 1080 below lies inside it.
			this.m_numericPictureSizeHeight.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericPictureSizeHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericPictureSizeHeight.Name = "m_numericPictureSizeHeight";
			this.m_numericPictureSizeHeight.QuickMode = false;
			this.m_numericPictureSizeHeight.ReadOnly = false;
			this.m_numericPictureSizeHeight.Size = new System.Drawing.Size(40, 20);
			this.m_numericPictureSizeHeight.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericPictureSizeHeight.TabIndex = 32;
			this.m_numericPictureSizeHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericPictureSizeHeight.UnitID = Priteza.Framework.Unit.UnitID.MM;
			this.m_numericPictureSizeHeight.UseUnitsFromSettings = false;
			// Default height of 1080. With the width default of 1920, a run produces 1920 x 1080
			// pictures.
			this.m_numericPictureSizeHeight.Value = new decimal(new int[] {
            1080,
            0,
            0,
            0});
			this.m_numericPictureSizeHeight.ValueHidden = false;
			this.m_numericPictureSizeHeight.VisibleButtons = false;
			this.m_numericPictureSizeHeight.VisibleIncrementButton = false;
			this.m_numericPictureSizeHeight.VisibleUnit = false;
			// 
			// m_labelX
			// 
			this.m_labelX.Location = new System.Drawing.Point(405, 53);
			this.m_labelX.Name = "m_labelX";
			this.m_labelX.Size = new System.Drawing.Size(13, 13);
			this.m_labelX.TabIndex = 31;
			this.m_labelX.Text = "X";
			this.m_labelX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_numericPictureSizeWidth
			// 
			this.m_numericPictureSizeWidth.BackColor = System.Drawing.Color.White;
			this.m_numericPictureSizeWidth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericPictureSizeWidth.DecimalPlaces = 2;
			this.m_numericPictureSizeWidth.DefaultIncrement = new decimal?();
			this.m_numericPictureSizeWidth.Empty = false;
			this.m_numericPictureSizeWidth.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericPictureSizeWidth.IncrementImperial = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericPictureSizeWidth.IsIncrementOnMouseWheel = true;
			this.m_numericPictureSizeWidth.ListIncrement = new decimal[] {
        new decimal(new int[] 
        {
            1,
            0,
            0,
            65536}),
        new decimal(new int[] 
        {
            5,
            0,
            0,
            65536}),
        new decimal(new int[] 
        {
            1,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            5,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            10,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            50,
            0,
            0,
            0}),
        new decimal(new int[] 
        {
            100,
            0,
            0,
            0})};
			this.m_numericPictureSizeWidth.ListIncrementForImperialSystem = new string[] {
        "1/16\"",
        "1/4\"",
        "3/8\"",
        "1/2\"",
        "1\"",
        "5\"",
        "25\"",
        "50\""};
			this.m_numericPictureSizeWidth.Location = new System.Drawing.Point(359, 46);
			this.m_numericPictureSizeWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.m_numericPictureSizeWidth.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericPictureSizeWidth.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_numericPictureSizeWidth.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericPictureSizeWidth.Name = "m_numericPictureSizeWidth";
			this.m_numericPictureSizeWidth.QuickMode = false;
			this.m_numericPictureSizeWidth.ReadOnly = false;
			this.m_numericPictureSizeWidth.Size = new System.Drawing.Size(40, 20);
			this.m_numericPictureSizeWidth.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericPictureSizeWidth.TabIndex = 30;
			this.m_numericPictureSizeWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_numericPictureSizeWidth.UnitID = Priteza.Framework.Unit.UnitID.MM;
			this.m_numericPictureSizeWidth.UseUnitsFromSettings = false;
			// Default width of 1920, paired with the 1080 height default.
			this.m_numericPictureSizeWidth.Value = new decimal(new int[] {
            1920,
            0,
            0,
            0});
			this.m_numericPictureSizeWidth.ValueHidden = false;
			this.m_numericPictureSizeWidth.VisibleButtons = false;
			this.m_numericPictureSizeWidth.VisibleIncrementButton = false;
			this.m_numericPictureSizeWidth.VisibleUnit = false;
			// 
			// m_labelPriteZaBuildNumber
			// 
			this.m_labelPriteZaBuildNumber.AutoSize = true;
			this.m_labelPriteZaBuildNumber.Location = new System.Drawing.Point(332, 32);
			this.m_labelPriteZaBuildNumber.Name = "m_labelPriteZaBuildNumber";
			this.m_labelPriteZaBuildNumber.Size = new System.Drawing.Size(58, 13);
			this.m_labelPriteZaBuildNumber.TabIndex = 29;
			// Placeholder text; InitControls replaces it with the running product version.
			this.m_labelPriteZaBuildNumber.Text = "2000.0.0.1";
			// 
			// m_labelPriteZaBuild
			// 
			this.m_labelPriteZaBuild.AutoSize = true;
			this.m_labelPriteZaBuild.Location = new System.Drawing.Point(293, 32);
			this.m_labelPriteZaBuild.Name = "m_labelPriteZaBuild";
			this.m_labelPriteZaBuild.Size = new System.Drawing.Size(33, 13);
			this.m_labelPriteZaBuild.TabIndex = 28;
			this.m_labelPriteZaBuild.Text = "Build:";
			// 
			// m_labelPictureSize
			// 
			this.m_labelPictureSize.Location = new System.Drawing.Point(293, 53);
			this.m_labelPictureSize.Name = "m_labelPictureSize";
			this.m_labelPictureSize.Size = new System.Drawing.Size(70, 13);
			this.m_labelPictureSize.TabIndex = 27;
			this.m_labelPictureSize.Text = "Picture Size:";
			this.m_labelPictureSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_labelDelayBeforeSaving
			// 
			this.m_labelDelayBeforeSaving.AutoSize = true;
			this.m_labelDelayBeforeSaving.Location = new System.Drawing.Point(293, 78);
			this.m_labelDelayBeforeSaving.Name = "m_labelDelayBeforeSaving";
			this.m_labelDelayBeforeSaving.Size = new System.Drawing.Size(159, 13);
			this.m_labelDelayBeforeSaving.TabIndex = 13;
			this.m_labelDelayBeforeSaving.Text = "Use pause before image saving:";
			// 
			// m_labelMiliseconds
			// 
			this.m_labelMiliseconds.AutoSize = true;
			this.m_labelMiliseconds.Location = new System.Drawing.Point(424, 94);
			this.m_labelMiliseconds.Name = "m_labelMiliseconds";
			this.m_labelMiliseconds.Size = new System.Drawing.Size(20, 13);
			this.m_labelMiliseconds.TabIndex = 13;
			this.m_labelMiliseconds.Text = "ms";
			// 
			// m_checkBoxActivateDelay
			// 
			this.m_checkBoxActivateDelay.AutoSize = true;
			this.m_checkBoxActivateDelay.Location = new System.Drawing.Point(294, 94);
			this.m_checkBoxActivateDelay.Name = "m_checkBoxActivateDelay";
			this.m_checkBoxActivateDelay.Size = new System.Drawing.Size(65, 17);
			this.m_checkBoxActivateDelay.TabIndex = 50;
			this.m_checkBoxActivateDelay.Text = "Activate";
			this.m_checkBoxActivateDelay.UseVisualStyleBackColor = true;
			// Toggling the delay refreshes the enabled state of the delay box.
			this.m_checkBoxActivateDelay.CheckedChanged += new System.EventHandler(this.m_checkBoxActivateDelay_CheckedChanged);
			// 
			// m_textBoxProjectDelayValue
			// 
			this.m_textBoxProjectDelayValue.Location = new System.Drawing.Point(360, 94);
			this.m_textBoxProjectDelayValue.Name = "m_textBoxProjectDelayValue";
			this.m_textBoxProjectDelayValue.Size = new System.Drawing.Size(64, 20);
			this.m_textBoxProjectDelayValue.TabIndex = 50;
			// Default pause text. Even with Activate checked, "0" parses to 0 and gives a Delay of
			// 0.
			this.m_textBoxProjectDelayValue.Text = "0";
			// 
			// m_labelProjectFolderPath
			// 
			this.m_labelProjectFolderPath.AutoSize = true;
			this.m_labelProjectFolderPath.Location = new System.Drawing.Point(10, 13);
			this.m_labelProjectFolderPath.Name = "m_labelProjectFolderPath";
			this.m_labelProjectFolderPath.Size = new System.Drawing.Size(75, 13);
			this.m_labelProjectFolderPath.TabIndex = 13;
			this.m_labelProjectFolderPath.Text = "Project Folder:";
			// 
			// m_buttonOpenOutputFolder
			// 
			this.m_buttonOpenOutputFolder.Location = new System.Drawing.Point(10, 100);
			this.m_buttonOpenOutputFolder.Name = "m_buttonOpenOutputFolder";
			this.m_buttonOpenOutputFolder.Size = new System.Drawing.Size(254, 23);
			this.m_buttonOpenOutputFolder.TabIndex = 26;
			this.m_buttonOpenOutputFolder.Text = "Open output folder in Explorer";
			this.m_buttonOpenOutputFolder.UseVisualStyleBackColor = true;
			this.m_buttonOpenOutputFolder.Click += new System.EventHandler(this.buttonOpenOutputFolder_Click);
			// 
			// m_textBoxProjectFolderPath
			// 
			this.m_textBoxProjectFolderPath.Location = new System.Drawing.Point(13, 32);
			this.m_textBoxProjectFolderPath.Name = "m_textBoxProjectFolderPath";
			this.m_textBoxProjectFolderPath.Size = new System.Drawing.Size(221, 20);
			this.m_textBoxProjectFolderPath.TabIndex = 15;
			// Every change of the project path, including the default set in InitControls,
			// recomputes the 2D output folder and its button state.
			this.m_textBoxProjectFolderPath.TextChanged += new System.EventHandler(this.m_textBoxProjectFolderPath_TextChanged);
			// 
			// m_buttonOutputFolderPath
			// 
			this.m_buttonOutputFolderPath.Location = new System.Drawing.Point(238, 74);
			this.m_buttonOutputFolderPath.Name = "m_buttonOutputFolderPath";
			this.m_buttonOutputFolderPath.Size = new System.Drawing.Size(26, 20);
			this.m_buttonOutputFolderPath.TabIndex = 25;
			this.m_buttonOutputFolderPath.Text = "...";
			this.m_buttonOutputFolderPath.UseVisualStyleBackColor = true;
			this.m_buttonOutputFolderPath.Click += new System.EventHandler(this.buttonOutputFolderPath_Click);
			// 
			// m_buttonProjectFolderPath
			// 
			this.m_buttonProjectFolderPath.Location = new System.Drawing.Point(241, 32);
			this.m_buttonProjectFolderPath.Name = "m_buttonProjectFolderPath";
			this.m_buttonProjectFolderPath.Size = new System.Drawing.Size(26, 20);
			this.m_buttonProjectFolderPath.TabIndex = 16;
			this.m_buttonProjectFolderPath.Text = "...";
			this.m_buttonProjectFolderPath.UseVisualStyleBackColor = true;
			this.m_buttonProjectFolderPath.Click += new System.EventHandler(this.buttonProjectFolderPath_Click);
			// 
			// m_textBoxOutputFolderPath
			// 
			this.m_textBoxOutputFolderPath.Location = new System.Drawing.Point(10, 74);
			this.m_textBoxOutputFolderPath.Name = "m_textBoxOutputFolderPath";
			this.m_textBoxOutputFolderPath.Size = new System.Drawing.Size(221, 20);
			// No change handler: the output path is read directly when a run starts and when its
			// open button is clicked.
			this.m_textBoxOutputFolderPath.TabIndex = 24;
			// 
			// m_labelOutputFolderPath
			// 
			this.m_labelOutputFolderPath.AutoSize = true;
			this.m_labelOutputFolderPath.Location = new System.Drawing.Point(7, 58);
			this.m_labelOutputFolderPath.Name = "m_labelOutputFolderPath";
			this.m_labelOutputFolderPath.Size = new System.Drawing.Size(74, 13);
			this.m_labelOutputFolderPath.TabIndex = 23;
			this.m_labelOutputFolderPath.Text = "Output Folder:";
			// 
			// m_tabControlModes
			// 
			this.m_tabControlModes.Controls.Add(this.m_tabPageTile);
			this.m_tabControlModes.Controls.Add(this.m_tabSani);
			this.m_tabControlModes.Controls.Add(this.m_tabProjects);
			this.m_tabControlModes.Location = new System.Drawing.Point(12, 165);
			this.m_tabControlModes.Name = "m_tabControlModes";
			// The Tile tab is shown first.
			this.m_tabControlModes.SelectedIndex = 0;
			this.m_tabControlModes.Size = new System.Drawing.Size(573, 383);
			this.m_tabControlModes.TabIndex = 0;
			// 
			// m_tabPageTile
			// 
			this.m_tabPageTile.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_tabPageTile.Controls.Add(this.m_checkBoxIsSavedToResults2D);
			this.m_tabPageTile.Controls.Add(this.m_buttonOpenOutputFolder2DDepart);
			this.m_tabPageTile.Controls.Add(this.m_LabelNumberOfSelectedTileSeriesSeries);
			this.m_tabPageTile.Controls.Add(this.m_labelTextOfSelectedTileSeries);
			this.m_tabPageTile.Controls.Add(this.m_checkBoxTileFromDate);
			this.m_tabPageTile.Controls.Add(this.m_dateTileTimePicker);
			this.m_tabPageTile.Controls.Add(this.m_buttonNoCheckTileSeries);
			this.m_tabPageTile.Controls.Add(this.m_buttonCheckAllTileSeries);
			this.m_tabPageTile.Controls.Add(this.m_labelCurrentStatusTileValue);
			this.m_tabPageTile.Controls.Add(this.m_labelCurrentStatusTileText);
			this.m_tabPageTile.Controls.Add(this.m_checkBoxTileInfoChecking);
			this.m_tabPageTile.Controls.Add(this.m_buttonStopProcessingTiles);
			this.m_tabPageTile.Controls.Add(this.m_progressBarTile);
			this.m_tabPageTile.Controls.Add(this.m_labelSeriesTiles);
			this.m_tabPageTile.Controls.Add(this.m_labelBrandTiles);
			this.m_tabPageTile.Controls.Add(this.m_comboBoxDBTiles);
			this.m_tabPageTile.Controls.Add(this.m_checkedListBoxTileSeries);
			this.m_tabPageTile.Controls.Add(this.m_buttonStartProcessingTiles);
			this.m_tabPageTile.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageTile.Name = "tabPageTile";
			this.m_tabPageTile.Padding = new System.Windows.Forms.Padding(3);
			this.m_tabPageTile.Size = new System.Drawing.Size(565, 357);
			this.m_tabPageTile.TabIndex = 0;
			this.m_tabPageTile.Text = "Tile";
			// 
			// m_checkBoxIsSavedToResults2D
			// 
			this.m_checkBoxIsSavedToResults2D.AutoSize = true;
			this.m_checkBoxIsSavedToResults2D.Location = new System.Drawing.Point(8, 325);
			this.m_checkBoxIsSavedToResults2D.Name = "m_checkBoxIsSavedToResults2D";
			this.m_checkBoxIsSavedToResults2D.Size = new System.Drawing.Size(215, 17);
			this.m_checkBoxIsSavedToResults2D.TabIndex = 60;
			this.m_checkBoxIsSavedToResults2D.Text = "Save to output folder Results_2DDepart";
			this.m_checkBoxIsSavedToResults2D.UseVisualStyleBackColor = true;
			// As with the Results box, Checked is set before the handler is attached, so the 2D
			// open button is not driven by this default and keeps the state set by
			// m_textBoxProjectFolderPath_TextChanged.
			this.m_checkBoxIsSavedToResults2D.Checked = true;
			this.m_checkBoxIsSavedToResults2D.CheckedChanged += new System.EventHandler(this.m_checkBoxIsSavedToResults2DChanged);
			// 
			// m_buttonOpenOutputFolder2DDepart
			// 
			this.m_buttonOpenOutputFolder2DDepart.Location = new System.Drawing.Point(8, 296);
			this.m_buttonOpenOutputFolder2DDepart.Name = "m_buttonOpenOutputFolder2DDepart";
			this.m_buttonOpenOutputFolder2DDepart.Size = new System.Drawing.Size(252, 23);
			this.m_buttonOpenOutputFolder2DDepart.TabIndex = 59;
			this.m_buttonOpenOutputFolder2DDepart.Text = "Open output folder in Explorer (2D Department)";
			this.m_buttonOpenOutputFolder2DDepart.UseVisualStyleBackColor = true;
			// Opens the 2D folder derived from the project path, not the Results output folder.
			this.m_buttonOpenOutputFolder2DDepart.Click += new System.EventHandler(this.buttonOpenOutputFolder2DDepart_Click);
			// 
			// m_LabelNumberOfSelectedTileSeriesSeries
			// 
			this.m_LabelNumberOfSelectedTileSeriesSeries.AutoSize = true;
			this.m_LabelNumberOfSelectedTileSeriesSeries.Location = new System.Drawing.Point(179, 212);
			this.m_LabelNumberOfSelectedTileSeriesSeries.Margin = new System.Windows.Forms.Padding(0);
			this.m_LabelNumberOfSelectedTileSeriesSeries.Name = "m_LabelNumberOfSelectedTileSeriesSeries";
			this.m_LabelNumberOfSelectedTileSeriesSeries.Size = new System.Drawing.Size(13, 13);
			this.m_LabelNumberOfSelectedTileSeriesSeries.TabIndex = 58;
			// Initial count text; InitControls blanks it after the first series load.
			this.m_LabelNumberOfSelectedTileSeriesSeries.Text = "0";
			// 
			// m_labelTextOfSelectedTileSeries
			// 
			this.m_labelTextOfSelectedTileSeries.AutoSize = true;
			this.m_labelTextOfSelectedTileSeries.Location = new System.Drawing.Point(5, 212);
			this.m_labelTextOfSelectedTileSeries.Name = "m_labelTextOfSelectedTileSeries";
			this.m_labelTextOfSelectedTileSeries.Size = new System.Drawing.Size(168, 13);
			this.m_labelTextOfSelectedTileSeries.TabIndex = 57;
			this.m_labelTextOfSelectedTileSeries.Text = "Number of series to be processed:";
			// 
			// m_checkBoxTileFromDate
			// 
			this.m_checkBoxTileFromDate.AutoSize = true;
			this.m_checkBoxTileFromDate.Location = new System.Drawing.Point(269, 15);
			this.m_checkBoxTileFromDate.Name = "m_checkBoxTileFromDate";
			this.m_checkBoxTileFromDate.Size = new System.Drawing.Size(76, 17);
			this.m_checkBoxTileFromDate.TabIndex = 56;
			this.m_checkBoxTileFromDate.Text = "From date:";
			// Unchecked by default, so the date filter stays off unless the user enables it.
			this.m_checkBoxTileFromDate.UseVisualStyleBackColor = true;
			// 
			// m_dateTileTimePicker
			// 
			this.m_dateTileTimePicker.Location = new System.Drawing.Point(351, 15);
			this.m_dateTileTimePicker.Name = "m_dateTileTimePicker";
			this.m_dateTileTimePicker.Size = new System.Drawing.Size(206, 20);
			this.m_dateTileTimePicker.TabIndex = 55;
			// Only the date part of this value is used, by the filter in ProcessTilesGeneration.
			this.m_dateTileTimePicker.Value = new System.DateTime(2000, 4, 14, 10, 11, 00, 000);
			// 
			// m_buttonNoCheckTileSeries
			// 
			this.m_buttonNoCheckTileSeries.ActiveTextColor = false;
			this.m_buttonNoCheckTileSeries.AdvancedMode = false;
			this.m_buttonNoCheckTileSeries.AutoCheck = false;
			this.m_buttonNoCheckTileSeries.AutoScaleIcon = false;
			this.m_buttonNoCheckTileSeries.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonNoCheckTileSeries.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNoCheckTileSeries.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonNoCheckTileSeries.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheckTileSeries.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheckTileSeries.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNoCheckTileSeries.Checked = false;
			this.m_buttonNoCheckTileSeries.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNoCheckTileSeries.Description = "";
			this.m_buttonNoCheckTileSeries.DisabledIcon = null;
			this.m_buttonNoCheckTileSeries.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonNoCheckTileSeries.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonNoCheckTileSeries.Icon = null;
			this.m_buttonNoCheckTileSeries.IconMouseDown = null;
			this.m_buttonNoCheckTileSeries.IconMouseOver = null;
			this.m_buttonNoCheckTileSeries.Id = null;
			this.m_buttonNoCheckTileSeries.IgnoreSkin = false;
			this.m_buttonNoCheckTileSeries.Location = new System.Drawing.Point(133, 164);
			this.m_buttonNoCheckTileSeries.Name = "m_buttonNoCheckTileSeries";
			this.m_buttonNoCheckTileSeries.OneLine = false;
			this.m_buttonNoCheckTileSeries.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNoCheckTileSeries.ShowDialogIndicator = false;
			this.m_buttonNoCheckTileSeries.ShowMenuIndicator = false;
			this.m_buttonNoCheckTileSeries.ShowSettingsIndicator = false;
			this.m_buttonNoCheckTileSeries.Size = new System.Drawing.Size(127, 23);
			this.m_buttonNoCheckTileSeries.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HideBorderWhenInactive;
			this.m_buttonNoCheckTileSeries.TabIndex = 54;
			this.m_buttonNoCheckTileSeries.Text = "Select None";
			this.m_buttonNoCheckTileSeries.TextAntiAlias = false;
			this.m_buttonNoCheckTileSeries.TextOffset = 0;
			this.m_buttonNoCheckTileSeries.UseOverline = false;
			this.m_buttonNoCheckTileSeries.UseRightLine = false;
			this.m_buttonNoCheckTileSeries.UseVisualStyleBackColor = false;
			this.m_buttonNoCheckTileSeries.Click += new System.EventHandler(this.m_buttonNoCheckTileSeries_Click);
			// 
			// m_buttonCheckAllTileSeries
			// 
			this.m_buttonCheckAllTileSeries.ActiveTextColor = false;
			this.m_buttonCheckAllTileSeries.AdvancedMode = false;
			this.m_buttonCheckAllTileSeries.AutoCheck = false;
			this.m_buttonCheckAllTileSeries.AutoScaleIcon = false;
			this.m_buttonCheckAllTileSeries.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCheckAllTileSeries.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCheckAllTileSeries.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCheckAllTileSeries.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAllTileSeries.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAllTileSeries.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCheckAllTileSeries.Checked = false;
			this.m_buttonCheckAllTileSeries.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCheckAllTileSeries.Description = "";
			this.m_buttonCheckAllTileSeries.DisabledIcon = null;
			this.m_buttonCheckAllTileSeries.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonCheckAllTileSeries.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCheckAllTileSeries.Icon = null;
			this.m_buttonCheckAllTileSeries.IconMouseDown = null;
			this.m_buttonCheckAllTileSeries.IconMouseOver = null;
			this.m_buttonCheckAllTileSeries.Id = null;
			this.m_buttonCheckAllTileSeries.IgnoreSkin = false;
			this.m_buttonCheckAllTileSeries.Location = new System.Drawing.Point(6, 164);
			this.m_buttonCheckAllTileSeries.Name = "m_buttonCheckAllTileSeries";
			this.m_buttonCheckAllTileSeries.OneLine = false;
			this.m_buttonCheckAllTileSeries.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCheckAllTileSeries.ShowDialogIndicator = false;
			this.m_buttonCheckAllTileSeries.ShowMenuIndicator = false;
			this.m_buttonCheckAllTileSeries.ShowSettingsIndicator = false;
			this.m_buttonCheckAllTileSeries.Size = new System.Drawing.Size(127, 23);
			this.m_buttonCheckAllTileSeries.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HideBorderWhenInactive;
			this.m_buttonCheckAllTileSeries.TabIndex = 53;
			this.m_buttonCheckAllTileSeries.Text = "Select All";
			this.m_buttonCheckAllTileSeries.TextAntiAlias = false;
			this.m_buttonCheckAllTileSeries.TextOffset = 0;
			this.m_buttonCheckAllTileSeries.UseOverline = false;
			this.m_buttonCheckAllTileSeries.UseRightLine = false;
			this.m_buttonCheckAllTileSeries.UseVisualStyleBackColor = false;
			this.m_buttonCheckAllTileSeries.Click += new System.EventHandler(this.m_buttonCheckAllTileSeries_Click);
			// 
			// m_labelCurrentStatusTileValue
			// 
			this.m_labelCurrentStatusTileValue.AutoSize = true;
			this.m_labelCurrentStatusTileValue.Location = new System.Drawing.Point(87, 229);
			this.m_labelCurrentStatusTileValue.Name = "m_labelCurrentStatusTileValue";
			this.m_labelCurrentStatusTileValue.Size = new System.Drawing.Size(13, 13);
			this.m_labelCurrentStatusTileValue.TabIndex = 52;
			this.m_labelCurrentStatusTileValue.Text = "0";
			// 
			// m_labelCurrentStatusTileText
			// 
			this.m_labelCurrentStatusTileText.AutoSize = true;
			this.m_labelCurrentStatusTileText.Location = new System.Drawing.Point(6, 229);
			this.m_labelCurrentStatusTileText.Name = "m_labelCurrentStatusTileText";
			this.m_labelCurrentStatusTileText.Size = new System.Drawing.Size(75, 13);
			this.m_labelCurrentStatusTileText.TabIndex = 51;
			this.m_labelCurrentStatusTileText.Text = "Current status:";
			// 
			// m_checkBoxTileInfoChecking
			// 
			this.m_checkBoxTileInfoChecking.AutoSize = true;
			this.m_checkBoxTileInfoChecking.Location = new System.Drawing.Point(6, 192);
			this.m_checkBoxTileInfoChecking.Name = "m_checkBoxTileInfoChecking";
			this.m_checkBoxTileInfoChecking.Size = new System.Drawing.Size(145, 17);
			this.m_checkBoxTileInfoChecking.TabIndex = 50;
			this.m_checkBoxTileInfoChecking.Text = "Perform tile info checking";
			// Unchecked by default: no pre-scan, no per-tile info check and no issues heading in
			// the log.
			this.m_checkBoxTileInfoChecking.UseVisualStyleBackColor = true;
			// 
			// m_buttonStopProcessingTiles
			// 
			this.m_buttonStopProcessingTiles.Location = new System.Drawing.Point(133, 267);
			this.m_buttonStopProcessingTiles.Name = "m_buttonStopProcessingTiles";
			this.m_buttonStopProcessingTiles.Size = new System.Drawing.Size(127, 23);
			this.m_buttonStopProcessingTiles.TabIndex = 49;
			this.m_buttonStopProcessingTiles.Text = "Stop Processing Tiles";
			this.m_buttonStopProcessingTiles.UseVisualStyleBackColor = true;
			// The stop button only sets the stop flag and resets the progress display; see
			// m_buttonBreakProcessing_Click.
			this.m_buttonStopProcessingTiles.Click += new System.EventHandler(this.m_buttonBreakProcessing_Click);
			// 
			// m_progressBarTile
			// 
			this.m_progressBarTile.Location = new System.Drawing.Point(6, 246);
			this.m_progressBarTile.Name = "m_progressBarTile";
			this.m_progressBarTile.Size = new System.Drawing.Size(253, 16);
			// A step of 1 matches the one PerformStep call per tile, which lets the bar's Maximum
			// be the tile count.
			this.m_progressBarTile.Step = 1;
			this.m_progressBarTile.TabIndex = 48;
			// 
			// m_labelSeriesTiles
			// 
			this.m_labelSeriesTiles.AutoSize = true;
			this.m_labelSeriesTiles.Location = new System.Drawing.Point(6, 38);
			this.m_labelSeriesTiles.Name = "m_labelSeriesTiles";
			this.m_labelSeriesTiles.Size = new System.Drawing.Size(163, 13);
			this.m_labelSeriesTiles.TabIndex = 47;
			this.m_labelSeriesTiles.Text = "Choose the series for processing:";
			// 
			// m_labelBrandTiles
			// 
			this.m_labelBrandTiles.AutoSize = true;
			this.m_labelBrandTiles.Location = new System.Drawing.Point(6, 17);
			this.m_labelBrandTiles.Name = "m_labelBrandTiles";
			this.m_labelBrandTiles.Size = new System.Drawing.Size(38, 13);
			this.m_labelBrandTiles.TabIndex = 46;
			this.m_labelBrandTiles.Text = "Brand:";
			// 
			// m_comboBoxDBTiles
			// 
			this.m_comboBoxDBTiles.FormattingEnabled = true;
			this.m_comboBoxDBTiles.Location = new System.Drawing.Point(44, 14);
			this.m_comboBoxDBTiles.Name = "m_comboBoxDBTiles";
			this.m_comboBoxDBTiles.Size = new System.Drawing.Size(216, 21);
			this.m_comboBoxDBTiles.TabIndex = 45;
			// Fires both on user selection and when InitDBTilesSeries binds the brand list.
			this.m_comboBoxDBTiles.SelectedIndexChanged += new System.EventHandler(this.comboBoxDBTiles_SelectedIndexChanged);
			// 
			// m_checkedListBoxTileSeries
			// 
			this.m_checkedListBoxTileSeries.FormattingEnabled = true;
			this.m_checkedListBoxTileSeries.Location = new System.Drawing.Point(6, 56);
			this.m_checkedListBoxTileSeries.Name = "m_checkedListBoxTileSeries";
			this.m_checkedListBoxTileSeries.Size = new System.Drawing.Size(254, 109);
			this.m_checkedListBoxTileSeries.TabIndex = 44;
			// Selection and check changes both refresh the count and the start button.
			this.m_checkedListBoxTileSeries.SelectedIndexChanged += new System.EventHandler(this.m_checkedListBoxTileSeries_SelectedIndexChanged);
			this.m_checkedListBoxTileSeries.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_checkedListBoxTileSeries_ItemCheck);
			// 
			// m_buttonStartProcessingTiles
			// 
			this.m_buttonStartProcessingTiles.Location = new System.Drawing.Point(6, 267);
			this.m_buttonStartProcessingTiles.Name = "m_buttonStartProcessingTiles";
			this.m_buttonStartProcessingTiles.Size = new System.Drawing.Size(127, 23);
			this.m_buttonStartProcessingTiles.TabIndex = 43;
			this.m_buttonStartProcessingTiles.Text = "Start Processing Tiles";
			this.m_buttonStartProcessingTiles.UseVisualStyleBackColor = true;
			this.m_buttonStartProcessingTiles.Click += new System.EventHandler(this.buttonStartProcessingTiles_Click);
			// 
			// m_tabSani
			// 
			this.m_tabSani.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_tabSani.Controls.Add(this.m_buttonStopProcessingSani);
			this.m_tabSani.Controls.Add(this.m_buttonStartProcessingSani);
			this.m_tabSani.Controls.Add(this.m_progressBarSani);
			this.m_tabSani.Controls.Add(this.m_labelCurrentStatusSaniValue);
			this.m_tabSani.Controls.Add(this.m_labelCurrentStatusSaniText);
			this.m_tabSani.Controls.Add(this.m_LabelNumberOfSelectedSaniSeriesSeries);
			this.m_tabSani.Controls.Add(this.m_labelTextOfSelectedSaniSeries);
			this.m_tabSani.Controls.Add(this.m_buttonNoCheckSaniSeries);
			this.m_tabSani.Controls.Add(this.m_buttonCheckAllSaniSeries);
			this.m_tabSani.Controls.Add(this.m_checkedListBoxSaniSeries);
			this.m_tabSani.Controls.Add(this.m_labelSeriesSani);
			this.m_tabSani.Controls.Add(this.m_labelBrandSani);
			this.m_tabSani.Controls.Add(this.m_comboBoxDBSani);
			this.m_tabSani.Location = new System.Drawing.Point(4, 22);
			this.m_tabSani.Name = "tabSani";
			this.m_tabSani.Padding = new System.Windows.Forms.Padding(3);
			this.m_tabSani.Size = new System.Drawing.Size(565, 357);
			this.m_tabSani.TabIndex = 1;
			this.m_tabSani.Text = "Sani";
			// 
			// m_buttonStopProcessingSani
			// 
			this.m_buttonStopProcessingSani.Location = new System.Drawing.Point(133, 267);
			this.m_buttonStopProcessingSani.Name = "m_buttonStopProcessingSani";
			this.m_buttonStopProcessingSani.Size = new System.Drawing.Size(127, 23);
			this.m_buttonStopProcessingSani.TabIndex = 65;
			this.m_buttonStopProcessingSani.Text = "Stop Processing Sani";
			this.m_buttonStopProcessingSani.UseVisualStyleBackColor = true;
			// 
			// m_buttonStartProcessingSani
			// 
			this.m_buttonStartProcessingSani.Location = new System.Drawing.Point(6, 267);
			this.m_buttonStartProcessingSani.Name = "m_buttonStartProcessingSani";
			this.m_buttonStartProcessingSani.Size = new System.Drawing.Size(127, 23);
			this.m_buttonStartProcessingSani.TabIndex = 64;
			this.m_buttonStartProcessingSani.Text = "Start Processing Sani";
			this.m_buttonStartProcessingSani.UseVisualStyleBackColor = true;
			// 
			// m_progressBarSani
			// 
			this.m_progressBarSani.Location = new System.Drawing.Point(6, 246);
			this.m_progressBarSani.Name = "m_progressBarSani";
			this.m_progressBarSani.Size = new System.Drawing.Size(253, 16);
			this.m_progressBarSani.Step = 1;
			this.m_progressBarSani.TabIndex = 63;
			// 
			// m_labelCurrentStatusSaniValue
			// 
			this.m_labelCurrentStatusSaniValue.AutoSize = true;
			this.m_labelCurrentStatusSaniValue.Location = new System.Drawing.Point(87, 229);
			this.m_labelCurrentStatusSaniValue.Name = "m_labelCurrentStatusSaniValue";
			this.m_labelCurrentStatusSaniValue.Size = new System.Drawing.Size(13, 13);
			this.m_labelCurrentStatusSaniValue.TabIndex = 62;
			this.m_labelCurrentStatusSaniValue.Text = "0";
			// 
			// m_labelCurrentStatusSaniText
			// 
			this.m_labelCurrentStatusSaniText.AutoSize = true;
			this.m_labelCurrentStatusSaniText.Location = new System.Drawing.Point(6, 229);
			this.m_labelCurrentStatusSaniText.Name = "m_labelCurrentStatusSaniText";
			this.m_labelCurrentStatusSaniText.Size = new System.Drawing.Size(75, 13);
			this.m_labelCurrentStatusSaniText.TabIndex = 61;
			this.m_labelCurrentStatusSaniText.Text = "Current status:";
			// 
			// m_LabelNumberOfSelectedSaniSeriesSeries
			// 
			this.m_LabelNumberOfSelectedSaniSeriesSeries.AutoSize = true;
			this.m_LabelNumberOfSelectedSaniSeriesSeries.Location = new System.Drawing.Point(179, 212);
			this.m_LabelNumberOfSelectedSaniSeriesSeries.Margin = new System.Windows.Forms.Padding(0);
			this.m_LabelNumberOfSelectedSaniSeriesSeries.Name = "m_LabelNumberOfSelectedSaniSeriesSeries";
			this.m_LabelNumberOfSelectedSaniSeriesSeries.Size = new System.Drawing.Size(13, 13);
			this.m_LabelNumberOfSelectedSaniSeriesSeries.TabIndex = 60;
			this.m_LabelNumberOfSelectedSaniSeriesSeries.Text = "0";
			// 
			// m_labelTextOfSelectedSaniSeries
			// 
			this.m_labelTextOfSelectedSaniSeries.AutoSize = true;
			this.m_labelTextOfSelectedSaniSeries.Location = new System.Drawing.Point(5, 212);
			this.m_labelTextOfSelectedSaniSeries.Name = "m_labelTextOfSelectedSaniSeries";
			this.m_labelTextOfSelectedSaniSeries.Size = new System.Drawing.Size(168, 13);
			this.m_labelTextOfSelectedSaniSeries.TabIndex = 59;
			this.m_labelTextOfSelectedSaniSeries.Text = "Number of series to be processed:";
			// 
			// m_buttonNoCheckSaniSeries
			// 
			this.m_buttonNoCheckSaniSeries.ActiveTextColor = false;
			this.m_buttonNoCheckSaniSeries.AdvancedMode = false;
			this.m_buttonNoCheckSaniSeries.AutoCheck = false;
			this.m_buttonNoCheckSaniSeries.AutoScaleIcon = false;
			this.m_buttonNoCheckSaniSeries.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonNoCheckSaniSeries.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNoCheckSaniSeries.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonNoCheckSaniSeries.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheckSaniSeries.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNoCheckSaniSeries.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNoCheckSaniSeries.Checked = false;
			this.m_buttonNoCheckSaniSeries.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNoCheckSaniSeries.Description = "";
			this.m_buttonNoCheckSaniSeries.DisabledIcon = null;
			this.m_buttonNoCheckSaniSeries.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonNoCheckSaniSeries.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonNoCheckSaniSeries.Icon = null;
			this.m_buttonNoCheckSaniSeries.IconMouseDown = null;
			this.m_buttonNoCheckSaniSeries.IconMouseOver = null;
			this.m_buttonNoCheckSaniSeries.Id = null;
			this.m_buttonNoCheckSaniSeries.IgnoreSkin = false;
			this.m_buttonNoCheckSaniSeries.Location = new System.Drawing.Point(133, 164);
			this.m_buttonNoCheckSaniSeries.Name = "m_buttonNoCheckSaniSeries";
			this.m_buttonNoCheckSaniSeries.OneLine = false;
			this.m_buttonNoCheckSaniSeries.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNoCheckSaniSeries.ShowDialogIndicator = false;
			this.m_buttonNoCheckSaniSeries.ShowMenuIndicator = false;
			this.m_buttonNoCheckSaniSeries.ShowSettingsIndicator = false;
			this.m_buttonNoCheckSaniSeries.Size = new System.Drawing.Size(127, 23);
			this.m_buttonNoCheckSaniSeries.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HideBorderWhenInactive;
			this.m_buttonNoCheckSaniSeries.TabIndex = 56;
			this.m_buttonNoCheckSaniSeries.Text = "Select None";
			this.m_buttonNoCheckSaniSeries.TextAntiAlias = false;
			this.m_buttonNoCheckSaniSeries.TextOffset = 0;
			this.m_buttonNoCheckSaniSeries.UseOverline = false;
			this.m_buttonNoCheckSaniSeries.UseRightLine = false;
			this.m_buttonNoCheckSaniSeries.UseVisualStyleBackColor = false;
			this.m_buttonNoCheckSaniSeries.Click += new System.EventHandler(this.m_buttonNoCheckSaniSeries_Click);
			// 
			// m_buttonCheckAllSaniSeries
			// 
			this.m_buttonCheckAllSaniSeries.ActiveTextColor = false;
			this.m_buttonCheckAllSaniSeries.AdvancedMode = false;
			this.m_buttonCheckAllSaniSeries.AutoCheck = false;
			this.m_buttonCheckAllSaniSeries.AutoScaleIcon = false;
			this.m_buttonCheckAllSaniSeries.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCheckAllSaniSeries.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCheckAllSaniSeries.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCheckAllSaniSeries.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAllSaniSeries.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCheckAllSaniSeries.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCheckAllSaniSeries.Checked = false;
			this.m_buttonCheckAllSaniSeries.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCheckAllSaniSeries.Description = "";
			this.m_buttonCheckAllSaniSeries.DisabledIcon = null;
			this.m_buttonCheckAllSaniSeries.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_buttonCheckAllSaniSeries.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCheckAllSaniSeries.Icon = null;
			this.m_buttonCheckAllSaniSeries.IconMouseDown = null;
			this.m_buttonCheckAllSaniSeries.IconMouseOver = null;
			this.m_buttonCheckAllSaniSeries.Id = null;
			this.m_buttonCheckAllSaniSeries.IgnoreSkin = false;
			this.m_buttonCheckAllSaniSeries.Location = new System.Drawing.Point(6, 164);
			this.m_buttonCheckAllSaniSeries.Name = "m_buttonCheckAllSaniSeries";
			this.m_buttonCheckAllSaniSeries.OneLine = false;
			this.m_buttonCheckAllSaniSeries.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCheckAllSaniSeries.ShowDialogIndicator = false;
			this.m_buttonCheckAllSaniSeries.ShowMenuIndicator = false;
			this.m_buttonCheckAllSaniSeries.ShowSettingsIndicator = false;
			this.m_buttonCheckAllSaniSeries.Size = new System.Drawing.Size(127, 23);
			this.m_buttonCheckAllSaniSeries.Style = Priteza.Framework.Skin.Controls.ButtonStyles.HideBorderWhenInactive;
			this.m_buttonCheckAllSaniSeries.TabIndex = 55;
			this.m_buttonCheckAllSaniSeries.Text = "Select All";
			this.m_buttonCheckAllSaniSeries.TextAntiAlias = false;
			this.m_buttonCheckAllSaniSeries.TextOffset = 0;
			this.m_buttonCheckAllSaniSeries.UseOverline = false;
			this.m_buttonCheckAllSaniSeries.UseRightLine = false;
			this.m_buttonCheckAllSaniSeries.UseVisualStyleBackColor = false;
			this.m_buttonCheckAllSaniSeries.Click += new System.EventHandler(this.m_buttonCheckAllSaniSeries_Click);
			// 
			// m_checkedListBoxSaniSeries
			// 
			this.m_checkedListBoxSaniSeries.FormattingEnabled = true;
			this.m_checkedListBoxSaniSeries.Location = new System.Drawing.Point(6, 56);
			this.m_checkedListBoxSaniSeries.Name = "m_checkedListBoxSaniSeries";
			this.m_checkedListBoxSaniSeries.Size = new System.Drawing.Size(254, 109);
			this.m_checkedListBoxSaniSeries.TabIndex = 50;
			this.m_checkedListBoxSaniSeries.SelectedIndexChanged += new System.EventHandler(this.m_checkedListBoxSaniSeries_SelectedIndexChanged);
			this.m_checkedListBoxSaniSeries.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_checkedListBoxSaniSeries_ItemCheck);
			// 
			// m_labelSeriesSani
			// 
			this.m_labelSeriesSani.AutoSize = true;
			this.m_labelSeriesSani.Location = new System.Drawing.Point(6, 38);
			this.m_labelSeriesSani.Name = "m_labelSeriesSani";
			this.m_labelSeriesSani.Size = new System.Drawing.Size(163, 13);
			this.m_labelSeriesSani.TabIndex = 49;
			this.m_labelSeriesSani.Text = "Choose the series for processing:";
			// 
			// m_labelBrandSani
			// 
			this.m_labelBrandSani.AutoSize = true;
			this.m_labelBrandSani.Location = new System.Drawing.Point(6, 17);
			this.m_labelBrandSani.Name = "m_labelBrandSani";
			this.m_labelBrandSani.Size = new System.Drawing.Size(38, 13);
			this.m_labelBrandSani.TabIndex = 48;
			this.m_labelBrandSani.Text = "Brand:";
			// 
			// m_comboBoxDBSani
			// 
			this.m_comboBoxDBSani.FormattingEnabled = true;
			this.m_comboBoxDBSani.Location = new System.Drawing.Point(44, 14);
			this.m_comboBoxDBSani.Name = "m_comboBoxDBSani";
			this.m_comboBoxDBSani.Size = new System.Drawing.Size(216, 21);
			this.m_comboBoxDBSani.TabIndex = 47;
			// A Sani brand change reloads that database's series unchecked.
			this.m_comboBoxDBSani.SelectedIndexChanged += new System.EventHandler(this.comboBoxDBSani_SelectedIndexChanged);
			// 
			// m_tabProjects
			// 
			this.m_tabProjects.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_tabProjects.Controls.Add(this.m_buttonStartAutoImageGeneration);
			this.m_tabProjects.Location = new System.Drawing.Point(4, 22);
			this.m_tabProjects.Name = "tabProjects";
			this.m_tabProjects.Padding = new System.Windows.Forms.Padding(3);
			this.m_tabProjects.Size = new System.Drawing.Size(565, 357);
			this.m_tabProjects.TabIndex = 1;
			this.m_tabProjects.Text = "Projects";
			// 
			// m_buttonStartAutoImageGeneration
			// 
			this.m_buttonStartAutoImageGeneration.Location = new System.Drawing.Point(6, 6);
			this.m_buttonStartAutoImageGeneration.Name = "m_buttonStartAutoImageGeneration";
			this.m_buttonStartAutoImageGeneration.Size = new System.Drawing.Size(75, 23);
			this.m_buttonStartAutoImageGeneration.TabIndex = 23;
			this.m_buttonStartAutoImageGeneration.Text = "Start";
			this.m_buttonStartAutoImageGeneration.UseVisualStyleBackColor = true;
			// The Projects tab's Start button runs the whole-folder generation through
			// buttonStartAutoImageGeneration_Click.
			this.m_buttonStartAutoImageGeneration.Click += new System.EventHandler(this.buttonStartAutoImageGeneration_Click);
			// 
			// AutoProjectProcessingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(601, 569);
			this.Controls.Add(this.m_tabControlModes);
			this.Controls.Add(this.groupBox1);
			this.Name = "AutoProjectProcessingForm";
			this.Text = "AutoProjectProcessingDialog";
			// Each container resumes without forcing layout. The group box and both series tabs
			// then get one explicit layout pass each.
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.m_tabControlModes.ResumeLayout(false);
			this.m_tabPageTile.ResumeLayout(false);
			this.m_tabPageTile.PerformLayout();
			this.m_tabSani.ResumeLayout(false);
			this.m_tabSani.PerformLayout();
			this.m_tabProjects.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
