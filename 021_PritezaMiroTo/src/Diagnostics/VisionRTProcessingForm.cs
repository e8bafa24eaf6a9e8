using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.Diagnostics
{
    /// <summary>
    /// The form class to call debugging processes related to the VisionRT module
    /// </summary>
    public class VisionRTProcessingForm : Form
    {
        #region Private Fields

        private TileCollection m_tileCollection;

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// A boolean flag for trying to update the controls
        /// </summary>
        private bool UpdatingControls { get; set; }

        #endregion Private Properties

        #region Private Controls

        /// <summary>
        /// The instance variables maintaining the control instances
        /// </summary>
        private IContainer components;
        private GroupBox m_groupBox1;
        private RichTextBox m_richTextBoxOutput;
        private Label m_labelOutput;
        private TabControl m_tabControlModes;
        private TabPage tabPageRegions;
        private TabPage tabPage2;
        private Button m_buttonRegionCoordinates;
        private ComboBox m_comboBoxDBTiles;
        private CheckedListBox m_checkedListBoxTileSeries;
        private Label m_labelBrandTiles;
        private Label m_labelSeriesTiles;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_advancedButton1;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_advancedButton2;
        private Button m_buttonGetInfoOutput;
        private Button m_buttonGetCachedTiles;
        private GroupBox m_groupBoxDestination;
        private RadioButton m_radioButtonDestinationShowerFloor;
        private RadioButton m_radioButtonDestinationWall;
        private RadioButton m_radioButtonDestinationFloor;
        private Button m_buttonGetPredefinedTiles;
        private GroupBox m_groupBoxIdSection;
        private Label m_labelInput;
        private RichTextBox m_richTextBoxInput;
        private Button m_buttonProcessInput;
        private Label m_labelKey;
        private ComboBox m_comboBoxKeyValues;
        private Button m_buttonProcessFavorFile;
        private CheckBox m_checkBoxSelectAllSeries;
        private Button m_buttonResizeMainForm;
        private Button m_buttonCameraInfoMatrix;
        private Button m_buttonUpdatePredefinedTiles;

        #endregion Private Controls

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VisionRTProcessingForm"/> class.
        /// </summary>
        public VisionRTProcessingForm()
        {
            this.InitializeComponent();

            // Takes the 32-pixel variant of the main application icon.
            this.Icon = (SkinManager.GetIconById("MainApp.ico", 32));
        }

        #endregion Constructors and Destructors

        #region Protected Methods

        /// <summary>
        /// Called on OnLoad event.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fills the controls after base.OnLoad, so Load handlers run before the data is
            // loaded.
            this.FillData();
        }

        /// <summary>
        /// Whens closing the form.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding instead keeps this instance and its control state
            // alive, so the window can be shown again. It is only really released through Dispose.
            e.Cancel = true;
            base.OnClosing(e);
            this.Hide();
        }

        #endregion Protected Methods

        #region Button Click Handlers

        /// <summary>
        /// Handles the buttonRegionCoordinates button click event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonRegionCoordinatesButton_Click(object sender, System.EventArgs e)
        {
            this.m_richTextBoxOutput.Text = "";
            // Replaces the output with the text built by VisionRTProcessing.
#if OTHER_VERSION
            this.m_richTextBoxOutput.Text = VisionRTProcessing.OutputWallFaces();
#endif
        }

        /// <summary>
        /// Handles the FeedInfoObject comboBoxDBTiles SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void ComboBoxDBTilesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clears the select-all box before refilling. If the box was checked, clearing it
            // raises CheckedChanged, which already refills the list unchecked. The explicit call
            // then refills it again for the new brand.
            this.m_checkBoxSelectAllSeries.Checked = false;
            this.FillCheckedListBoxTileSeries(false);
        }

        /// <summary>
        /// Handles the checkedListBoxTileSeries SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void CheckedListBoxTileSeriesCheckedListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Receives the call from updating the main controls
        /// </summary>
        private void FillData()
        {
            // The flag is set only for the duration of the fill. The finally block clears it even
            // when loading brands or keys throws.
            this.UpdatingControls = true;

            try
            {
                this.FillTiles();

                this.FillIDTypes();
            }
            finally
            {
                this.UpdatingControls = false;
            }
        }

        /// <summary>
        /// Fill in the brand tiles
        /// </summary>
        private void FillTiles()
        {
            List<Brand> brands = new List<Brand>();

            // Only entries whose value is a Brand are kept. Other values are skipped.
            foreach (DictionaryEntry entry in TileDBManager.GetBrands(true))
            {
                if (entry.Value is Brand brand)
                {
                    brands.Add(brand);
                }
            }

            // Brands are sorted by short name. The combo shows ShortName and uses BrandID as its
            // value.
            List<Brand> sortedDockableTabs = brands.OrderBy(t => t.ShortName).ToList();
            this.m_comboBoxDBTiles.DataSource = sortedDockableTabs;
            this.m_comboBoxDBTiles.DisplayMember = "ShortName";
            this.m_comboBoxDBTiles.ValueMember = "BrandID";
        }

        /// <summary>
        /// Fill In the checkedListBoxTileSeries
        /// </summary>
        private void FillCheckedListBoxTileSeries(bool arg)
        {
            this.m_checkedListBoxTileSeries.Items.Clear();

            // The selection is null when no brand is loaded. The list is already cleared, so it
            // stays empty.
            Brand item = (Brand)this.m_comboBoxDBTiles.SelectedItem;
            if (item == null)
            {
                return;
            }

            SeriesCollection seriesCollection = TileDBManager.Series.GetSubset(item);

            // Each entry's Value is cast with `as`, so values that are not Series become null and
            // are filtered out in the loop below.
            List<Series> ss = seriesCollection.Cast<System.Collections.DictionaryEntry>().Select(d => d.Value as Series).ToList();

            List<Series> sort = ss.OrderBy(t => t.Name).ToList();

            foreach (Series series in sort)
            {
                // Only series marked Actual are listed, sorted by name. The argument sets whether
                // each one starts checked.
                if (series != null && series.Actual == true)
                {
                    if (arg == false)
                    {
                        this.m_checkedListBoxTileSeries.Items.Add(series, false);
                    }
                    else
                    {
                        this.m_checkedListBoxTileSeries.Items.Add(series, true);
                    }
                }
            }
        }

        /// <summary>
        /// Fill in the key values
        /// </summary>
        private void FillIDTypes()
        {
            this.m_comboBoxKeyValues.Items.Add("PredefinedTiles");
            this.m_comboBoxKeyValues.Items.Add("DefaultTile");
            this.m_comboBoxKeyValues.Items.Add("DefaultGrout");
            this.m_comboBoxKeyValues.Items.Add("DefaultMaterial");
            // Selects the first key so SelectedItem is never null when the process buttons read
            // it.
            this.m_comboBoxKeyValues.SelectedIndex = 0;
        }

        /// <summary>
        /// Handles the FeedInfoObject buttonSelectAllSeries_Click event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void SelectAllSeriesButton_Click(object sender, EventArgs e)
        {
            this.FillCheckedListBoxTileSeries(true);
        }

        /// <summary>
        /// Handles the FeedInfoObject buttonUnSelectAllSeries_Click event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void UnSelectAllSeriesButton_Click(object sender, EventArgs e)
        {
            this.FillCheckedListBoxTileSeries(false);
        }
        #endregion Button Click Handlers

        #region Private Methods

        /// <summary>
        /// Uploads tiles from the local TileDB
        /// </summary>
        private void UploadTileCollection()
        {
            // The collection is rebuilt from scratch on every call. It holds only tiles marked
            // Actual from the series currently checked. With nothing checked it stays empty.
            this.m_tileCollection = new TileCollection();

            foreach (Series series in this.m_checkedListBoxTileSeries.CheckedItems)
            {
                TileCollection tileCollection = TileDBManager.GetTiles(series);

                foreach (Tile tile in tileCollection)
                {
                    if (tile.Actual == true)
                    {
                        this.m_tileCollection.Add(tile);
                    }
                }
            }
        }

        /// <summary>
        /// Outputs the info object displayed in the app
        /// </summary>
        private string OutputInfoObjectString()
        {
            Brand brand = (Brand)this.m_comboBoxDBTiles.SelectedItem;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Brand: {0}", brand.ShortName);
            sb.AppendLine();
            sb.Append("Series: ");
            foreach (Series series in this.m_checkedListBoxTileSeries.CheckedItems)
            {
                // Every series name is followed by ", ", including the last, for example "Series:
                // A, B, ".
                sb.AppendFormat("{0}, ", series.Name);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Handles the FeedInfoObject buttonGetInfoOutput_Click event.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void GetInfoOutputButton_Click(object sender, EventArgs e)
        {
            Brand brand = (Brand)this.m_comboBoxDBTiles.SelectedItem;
            string materialName = string.Empty;
            // With no series checked, the series value is an empty string. With several checked,
            // only the first is used. The name is written in quotes.
            if (this.m_checkedListBoxTileSeries.CheckedItems.Count > 0)
            {
                Series series = (Series)this.m_checkedListBoxTileSeries.CheckedItems[0];
                materialName = series.Name;
            }

            StringBuilder output = new StringBuilder();

            output.Append(string.Format("\"DefaultTileBrand\": {0},", brand.BrandID));
            output.AppendLine();
            output.Append("\"DefaultTileSeries\": \"" + materialName + "\",");
            output.AppendLine();
            // The allowed-brands list holds only the selected brand.
            output.Append(string.Format("\"AllowedTileBrands\": [{0}],", brand.BrandID));
            this.m_richTextBoxOutput.Text = output.ToString();
        }

        /// <summary>
        /// Handles the buttonGetCachedTiles click event.
        /// Fills in the output string with tiles information
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void GetCachedTilesButton_Click(object sender, EventArgs e)
        {
            // Reloads the tiles first, so series checked since the last click are included.
            this.UploadTileCollection();

            this.AppendOutputData("\"CachedTiles\": [");
        }

        /// <summary>
        /// Handles the FeedInfoObject buttonProcessInput_Click event.
        /// Parses the id from the input richtextbox and populates it with tiles information
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Arguments for the event</param>
        private void ProcessInputButton_Click(object sender, EventArgs e)
        {
            string prefix = string.Empty;

            // The combo box items come from FillIDTypes. A value not listed here leaves the prefix
            // empty. Only "PredefinedTiles" opens a bracket; the other keys produce a single value
            // after the key.
            switch (this.m_comboBoxKeyValues.SelectedItem.ToString())
            {
                case "PredefinedTiles":
                    prefix = "\"PredefinedTiles\": [";
                    break;
                case "DefaultTile":
                    prefix = "\"DefaultTile\": ";
                    break;
                case "DefaultGrout":
                    prefix = "\"DefaultGrout\": ";
                    break;
                case "DefaultMaterial":
                    prefix = "\"DefaultMaterial\": ";
                    break;
            }
            
            this.AppendOutputDataForOrderIdType(prefix);
        }

        /// <summary>
        /// Handles the FeedInfoObject buttonGetPredefinedTiles_Click event.
        /// Registers the predefined tiles information
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void GetPredefinedTilesButton_Click(object sender, EventArgs e)
        {
            // Reloads the tiles first, so the output reflects the current series selection.
            this.UploadTileCollection();

            this.AppendOutputData("\"PredefinedTiles\": [");
        }

        /// <summary>
        /// Scans for tiles with the provided parameters and appends output data with their tileID
        /// </summary>
        /// <param name="prefix">the prefix to be appended for the resulting tileID parameters</param>
        private void AppendOutputData(string prefix)
        {
            this.AppendOutputData(prefix, m_tileCollection);
        }

        private void AppendOutputData(string prefix, TileCollection tileCollection)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(prefix);

            foreach (Tile tile in tileCollection)
            {
                // The three destination tests are checked in order: floor, then wall, then shower
                // floor. A tile is written at most once, even when several conditions hold. Floor
                // accepts destination IDs 4 and 3, and wall accepts 4, 3 and 2. Both exclude tile
                // type ID 5. Shower floor ignores the destination ID and goes only by the
                // application area ID.
                bool destCondition1 = (tile.Destination.DestinationID == 4 || tile.Destination.DestinationID == 3) && this.m_radioButtonDestinationFloor.Checked && tile.TileType.TyleTypeID != 5;
                bool destCondition2 = (tile.Destination.DestinationID == 4 || tile.Destination.DestinationID == 3 || tile.Destination.DestinationID == 2) && this.m_radioButtonDestinationWall.Checked && tile.TileType.TyleTypeID != 5;
                // Only the checked radio button can make a condition true. With no destination
                // selected, no tile is written and the output is just the prefix and the closing
                // bracket.
                bool destCondition3 = ApplicationAreaIsSF(tile.TileApplicationAreaID) && this.m_radioButtonDestinationShowerFloor.Checked;

                if (destCondition1)
                {
                    stringBuilder.Append(string.Format("\"{0}\",", tile.TileID));
                }
                else if (destCondition2)
                {
                    stringBuilder.Append(string.Format("\"{0}\",", tile.TileID));
                }
                else if (destCondition3)
                {
                    stringBuilder.Append(string.Format("\"{0}\",", tile.TileID));
                }
            }

            // Remove extra comma
            stringBuilder.Append("],");
            // Turns the trailing `",],` into `"],` so the last ID carries no comma. For example,
            // prefix + `"11","12",` + `],` becomes `... "11","12"],`. When no tile matched, the
            // text stays as prefix + `],`.
            string json = stringBuilder.ToString().Replace("\",],", "\"],");
            this.m_richTextBoxOutput.Text = json;
        }

        private void AppendOutputData_AllowedTileBrands(string prefix, TileCollection tileCollection)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(prefix);

            // Create a dictionary to eliminate duplicate brand values
            Dictionary<string, uint> _brands = new Dictionary<string, uint>();

            foreach (Tile tile in tileCollection)
            {
                // The first tile seen for each brand short name decides the BrandID stored. Later
                // tiles of the same brand are skipped, so each brand appears once.
                if (!_brands.ContainsKey(tile.Brand?.ShortName))
                {
                    _brands[tile.Brand?.ShortName] = tile.Brand.BrandID;
                }
            }

            // Brands are written in descending order of short name, not in tile order. For
            // example, short names "B" (ID 7) and "A" (ID 3) give `[7,3],`.
            foreach (var item in _brands.OrderByDescending(t => t.Key))
            {
                stringBuilder.Append(item.Value.ToString() + ",");
            }

            // Remove extra comma
            stringBuilder.Append("],");
            // Drops the comma after the last brand ID. An empty collection gives
            // `"AllowedTileBrands": [],`.
            string json = stringBuilder.ToString().Replace(",],", "],");
            string currentOutput = this.m_richTextBoxOutput.Text;
            // Prepends to the current output instead of replacing it, so the tile list written
            // just before is kept below.
            this.m_richTextBoxOutput.Text = json + "\n" + currentOutput;
        }

        /// <summary>
        /// Scans for tiles with the provided parameters and appends output data with their tileID
        /// </summary>
        /// <param name="prefix">the prefix to be appended for the resulting tileID parameters</param>
        private void AppendOutputDataForOrderIdType(string prefix)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(prefix);

            var input = this.m_richTextBoxInput.Text;
            // With empty input the method returns before touching the output, so the previous
            // output stays visible.
            if (input.Length == 0)
            {
                return;
            }

            // The input is a comma-separated list of order numbers. Empty tokens, such as those
            // from ",," or a trailing comma, are skipped.
            foreach (var item in input.Split(',').ToList())
            {
                // remove spaces and trim endline characters
                string item_tr = item.Replace(" ", "").Trim();
                if (string.IsNullOrEmpty(item_tr) || string.IsNullOrWhiteSpace(item_tr))
                    continue;

                var tiles = TileDBManager.GetTilesByOrderNumber(item_tr);

                if (tiles.Count == 0)
                {
                    // An unquoted placeholder is written for an order number with no match, so the
                    // remaining IDs keep their positions in the list.
                    stringBuilder.Append("MISSED,");
                    // The message shows the token as typed, before spaces were removed.
                    PritezaMessageBox.Show("The tile with OrderNumber=" + item + " is missed in the database. Please, check the input");
                }
                else
                {
                    if (tiles.Count > 1)
                    {
                        PritezaMessageBox.Show("There were found more than 1 tiles with OrderNumber=" + item + " in the database. Please, check the input");
                    }

                    // When several tiles share an order number, only the first one returned is
                    // used, after the warning.
                    stringBuilder.Append(string.Format("\"{0}\",", tiles[0].TileID));
                }
            }

            // Remove extra comma
            stringBuilder.Append(prefix.EndsWith("[") ? "]," : string.Empty);
            string json = stringBuilder.ToString().Replace("\",],", "\"],");
            this.m_richTextBoxOutput.Text = json;
        }

        /// <summary>
        /// Scans for the specified applicationAreaID in the list of application areas for SF
        /// </summary>
        /// <param name="applicationAreaID">the application area ID to test</param>
        /// <returns>true if ApplicationAreaID is one of {864, 2016, 10208, 71616, 79808, 81888, 100320, 108512, 112576, 114656, 124832, 139744, 264128, 362464, 368608}</returns>
        private bool ApplicationAreaIsSF(uint applicationAreaID)
        {
            // Returns true only for the application area IDs listed here, which are the ones shown
            // in the summary above.
            switch (applicationAreaID)
            {
                case 864:
                case 2016:
                case 10208:
                case 71616:
                case 79808:
                case 81888:
                case 100320:
                case 108512:
                case 112576:
                case 114656:
                case 124832:
                case 139744:
                case 264128:
                case 362464:
                case 368608:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Handles the "Process Favor File" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonProcessFavorFile_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "All Files|*.*";

                DialogResult result = ofd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    fileName = Path.GetFullPath(ofd.FileName);
                }
            }

            // An empty file name means the dialog was cancelled, so nothing is loaded and the
            // output is left unchanged.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            TileCollection tileCollection = Serializer.LoadTiles(fileName);
            
            string prefix = string.Empty;

            // Same key-to-prefix mapping as in ProcessInputButton_Click. Keep both in step with
            // FillIDTypes.
            switch (this.m_comboBoxKeyValues.SelectedItem.ToString())
            {
                case "PredefinedTiles":
                    prefix = "\"PredefinedTiles\": [";
                    break;
                case "DefaultTile":
                    prefix = "\"DefaultTile\": ";
                    break;
                case "DefaultGrout":
                    prefix = "\"DefaultGrout\": ";
                    break;
                case "DefaultMaterial":
                    prefix = "\"DefaultMaterial\": ";
                    break;
            }

            // The order matters here. The tile list is written first, replacing the output. The
            // allowed-brands line is then put in front of it, so the output shows brands first and
            // tiles second.
            this.AppendOutputData(prefix, tileCollection);
            AppendOutputData_AllowedTileBrands("\"AllowedTileBrands\": [", tileCollection);
        }

        /// <summary>
        /// Handles the select/unselect all series check box
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void CheckBoxSelectAllSeries_CheckedChanged(object sender, EventArgs e)
        {
            // Refills the list with every series checked or unchecked to match the box, discarding
            // individual checks.
            this.FillCheckedListBoxTileSeries(this.m_checkBoxSelectAllSeries.Checked);
        }

        /// <summary>
        /// Handles the resize main form button click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments that are ignored</param>
        private void ButtonResizeMainForm_Click(object sender, EventArgs e)
        {
            Priteza.Framework.Get.UIManager.InvokeChangeVisionScreenViewModeEvent();
        }

        /// <summary>
        /// Handles event of ouptut camera view*projection matrix
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments that are ignored</param>
        private void ButtonCameraInfoMatrix_Click(object sender, EventArgs e)
        {
            this.m_richTextBoxOutput.Text = "";
            // Replaces the output with the camera text built by VisionRTProcessing.
#if OTHER_VERSION
            this.m_richTextBoxOutput.Text = VisionRTProcessing.OutputCameraInfo();
#endif
        }

        /// <summary>
        /// Updates the static initializations of the predefined tiles list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonUpdatePredefinedTiles_Click(object sender, EventArgs e)
        {
#if OTHER_VERSION
            VisionRTProcessing.UpdatePredefinedTiles();
#endif
        }

        #endregion Private Methods

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, not from a
            // finalizer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupBox1 = new GroupBox();
            this.m_richTextBoxOutput = new RichTextBox();
            this.m_labelOutput = new Label();
            this.m_tabControlModes = new TabControl();
            this.tabPageRegions = new TabPage();
            this.m_buttonUpdatePredefinedTiles = new Button();
            this.m_buttonCameraInfoMatrix = new Button();
            this.m_buttonResizeMainForm = new Button();
            this.m_buttonRegionCoordinates = new Button();
            this.tabPage2 = new TabPage();
            this.m_checkBoxSelectAllSeries = new CheckBox();
            this.m_groupBoxIdSection = new GroupBox();
            this.m_labelKey = new Label();
            this.m_comboBoxKeyValues = new ComboBox();
            this.m_buttonProcessInput = new Button();
            this.m_richTextBoxInput = new RichTextBox();
            this.m_labelInput = new Label();
            this.m_groupBoxDestination = new GroupBox();
            this.m_buttonProcessFavorFile = new Button();
            this.m_buttonGetPredefinedTiles = new Button();
            this.m_radioButtonDestinationShowerFloor = new RadioButton();
            this.m_buttonGetCachedTiles = new Button();
            this.m_radioButtonDestinationWall = new RadioButton();
            this.m_radioButtonDestinationFloor = new RadioButton();
            this.m_buttonGetInfoOutput = new Button();
            this.m_comboBoxDBTiles = new ComboBox();
            this.m_checkedListBoxTileSeries = new CheckedListBox();
            this.m_labelBrandTiles = new Label();
            this.m_labelSeriesTiles = new Label();
            this.m_groupBox1.SuspendLayout();
            this.m_tabControlModes.SuspendLayout();
            this.tabPageRegions.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.m_groupBoxIdSection.SuspendLayout();
            this.m_groupBoxDestination.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Controls.Add(this.m_richTextBoxOutput);
            this.m_groupBox1.Controls.Add(this.m_labelOutput);
            this.m_groupBox1.Location = new System.Drawing.Point(6, 6);
            this.m_groupBox1.Margin = new Padding(2);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Padding = new Padding(2);
            this.m_groupBox1.Size = new System.Drawing.Size(584, 170);
            this.m_groupBox1.TabIndex = 28;
            this.m_groupBox1.TabStop = false;
            // 
            // m_richTextBoxOutput
            // 
            this.m_richTextBoxOutput.Location = new System.Drawing.Point(3, 21);
            this.m_richTextBoxOutput.Margin = new Padding(2);
            this.m_richTextBoxOutput.Name = "m_richTextBoxOutput";
            this.m_richTextBoxOutput.Size = new System.Drawing.Size(578, 148);
            this.m_richTextBoxOutput.TabIndex = 1;
            this.m_richTextBoxOutput.Text = "";
            // 
            // m_labelOutput
            // 
            this.m_labelOutput.AutoSize = true;
            this.m_labelOutput.Location = new System.Drawing.Point(3, 7);
            this.m_labelOutput.Margin = new Padding(2, 0, 2, 0);
            this.m_labelOutput.Name = "m_labelOutput";
            this.m_labelOutput.Size = new System.Drawing.Size(42, 13);
            this.m_labelOutput.TabIndex = 0;
            this.m_labelOutput.Text = "Output:";
            // 
            // m_tabControlModes
            // 
            this.m_tabControlModes.Controls.Add(this.tabPageRegions);
            this.m_tabControlModes.Controls.Add(this.tabPage2);
            this.m_tabControlModes.Location = new System.Drawing.Point(6, 179);
            this.m_tabControlModes.Margin = new Padding(2);
            this.m_tabControlModes.Name = "m_tabControlModes";
            this.m_tabControlModes.SelectedIndex = 0;
            this.m_tabControlModes.Size = new System.Drawing.Size(884, 318);
            this.m_tabControlModes.TabIndex = 0;
            // 
            // tabPageRegions
            // 
            this.tabPageRegions.Controls.Add(this.m_buttonUpdatePredefinedTiles);
            this.tabPageRegions.Controls.Add(this.m_buttonCameraInfoMatrix);
            this.tabPageRegions.Controls.Add(this.m_buttonResizeMainForm);
            this.tabPageRegions.Controls.Add(this.m_buttonRegionCoordinates);
            this.tabPageRegions.Location = new System.Drawing.Point(4, 22);
            this.tabPageRegions.Margin = new Padding(2);
            this.tabPageRegions.Name = "tabPageRegions";
            this.tabPageRegions.Padding = new Padding(2);
            this.tabPageRegions.Size = new System.Drawing.Size(876, 292);
            this.tabPageRegions.TabIndex = 0;
            this.tabPageRegions.Text = "Regions";
            this.tabPageRegions.UseVisualStyleBackColor = true;
            // 
            // m_buttonUpdatePredefinedTiles
            // 
            this.m_buttonUpdatePredefinedTiles.Location = new System.Drawing.Point(2, 41);
            this.m_buttonUpdatePredefinedTiles.Margin = new Padding(2);
            this.m_buttonUpdatePredefinedTiles.Name = "m_buttonUpdatePredefinedTiles";
            this.m_buttonUpdatePredefinedTiles.Size = new System.Drawing.Size(81, 50);
            this.m_buttonUpdatePredefinedTiles.TabIndex = 5;
            this.m_buttonUpdatePredefinedTiles.Text = "Update Predefined Tiles";
            this.m_buttonUpdatePredefinedTiles.UseVisualStyleBackColor = true;
            this.m_buttonUpdatePredefinedTiles.Click += new System.EventHandler(this.ButtonUpdatePredefinedTiles_Click);
            // 
            // m_buttonCameraInfoMatrix
            // 
            this.m_buttonCameraInfoMatrix.Location = new System.Drawing.Point(173, 4);
            this.m_buttonCameraInfoMatrix.Margin = new Padding(2);
            this.m_buttonCameraInfoMatrix.Name = "m_buttonCameraInfoMatrix";
            this.m_buttonCameraInfoMatrix.Size = new System.Drawing.Size(125, 34);
            this.m_buttonCameraInfoMatrix.TabIndex = 4;
            this.m_buttonCameraInfoMatrix.Text = "Camera View*Projection matrix";
            this.m_buttonCameraInfoMatrix.UseVisualStyleBackColor = true;
            this.m_buttonCameraInfoMatrix.Click += new System.EventHandler(this.ButtonCameraInfoMatrix_Click);
            // 
            // m_buttonResizeMainForm
            // 
            this.m_buttonResizeMainForm.Location = new System.Drawing.Point(88, 4);
            this.m_buttonResizeMainForm.Margin = new Padding(2);
            this.m_buttonResizeMainForm.Name = "m_buttonResizeMainForm";
            this.m_buttonResizeMainForm.Size = new System.Drawing.Size(81, 34);
            this.m_buttonResizeMainForm.TabIndex = 3;
            this.m_buttonResizeMainForm.Text = "Resize MainForm";
            this.m_buttonResizeMainForm.UseVisualStyleBackColor = true;
            this.m_buttonResizeMainForm.Click += new System.EventHandler(this.ButtonResizeMainForm_Click);
            // 
            // m_buttonRegionCoordinates
            // 
            this.m_buttonRegionCoordinates.Location = new System.Drawing.Point(3, 3);
            this.m_buttonRegionCoordinates.Margin = new Padding(2);
            this.m_buttonRegionCoordinates.Name = "m_buttonRegionCoordinates";
            this.m_buttonRegionCoordinates.Size = new System.Drawing.Size(81, 34);
            this.m_buttonRegionCoordinates.TabIndex = 2;
            this.m_buttonRegionCoordinates.Text = "Region coordinates";
            this.m_buttonRegionCoordinates.UseVisualStyleBackColor = true;
            this.m_buttonRegionCoordinates.Click += new System.EventHandler(this.ButtonRegionCoordinatesButton_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_checkBoxSelectAllSeries);
            this.tabPage2.Controls.Add(this.m_groupBoxIdSection);
            this.tabPage2.Controls.Add(this.m_groupBoxDestination);
            this.tabPage2.Controls.Add(this.m_buttonGetInfoOutput);
            this.tabPage2.Controls.Add(this.m_comboBoxDBTiles);
            this.tabPage2.Controls.Add(this.m_checkedListBoxTileSeries);
            this.tabPage2.Controls.Add(this.m_labelBrandTiles);
            this.tabPage2.Controls.Add(this.m_labelSeriesTiles);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(876, 292);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "info.json";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxSelectAllSeries
            // 
            this.m_checkBoxSelectAllSeries.AutoSize = true;
            this.m_checkBoxSelectAllSeries.Location = new System.Drawing.Point(6, 41);
            this.m_checkBoxSelectAllSeries.Margin = new Padding(2);
            this.m_checkBoxSelectAllSeries.Name = "m_checkBoxSelectAllSeries";
            this.m_checkBoxSelectAllSeries.Size = new System.Drawing.Size(144, 17);
            this.m_checkBoxSelectAllSeries.TabIndex = 58;
            this.m_checkBoxSelectAllSeries.Text = "Select/unselect all series";
            this.m_checkBoxSelectAllSeries.UseVisualStyleBackColor = true;
            this.m_checkBoxSelectAllSeries.CheckedChanged += new System.EventHandler(this.CheckBoxSelectAllSeries_CheckedChanged);
            // 
            // m_groupBoxIdSection
            // 
            this.m_groupBoxIdSection.Controls.Add(this.m_labelKey);
            this.m_groupBoxIdSection.Controls.Add(this.m_comboBoxKeyValues);
            this.m_groupBoxIdSection.Controls.Add(this.m_buttonProcessInput);
            this.m_groupBoxIdSection.Controls.Add(this.m_richTextBoxInput);
            this.m_groupBoxIdSection.Controls.Add(this.m_labelInput);
            this.m_groupBoxIdSection.Location = new System.Drawing.Point(266, 86);
            this.m_groupBoxIdSection.Margin = new Padding(2);
            this.m_groupBoxIdSection.Name = "m_groupBoxIdSection";
            this.m_groupBoxIdSection.Padding = new Padding(2);
            this.m_groupBoxIdSection.Size = new System.Drawing.Size(307, 204);
            this.m_groupBoxIdSection.TabIndex = 57;
            this.m_groupBoxIdSection.TabStop = false;
            this.m_groupBoxIdSection.Text = "ID section";
            // 
            // m_labelKey
            // 
            this.m_labelKey.AutoSize = true;
            this.m_labelKey.Location = new System.Drawing.Point(3, 147);
            this.m_labelKey.Margin = new Padding(2, 0, 2, 0);
            this.m_labelKey.Name = "m_labelKey";
            this.m_labelKey.Size = new System.Drawing.Size(56, 13);
            this.m_labelKey.TabIndex = 58;
            this.m_labelKey.Text = "Key string:";
            // 
            // m_comboBoxKeyValues
            // 
            this.m_comboBoxKeyValues.FormattingEnabled = true;
            this.m_comboBoxKeyValues.Location = new System.Drawing.Point(63, 145);
            this.m_comboBoxKeyValues.Margin = new Padding(2);
            this.m_comboBoxKeyValues.Name = "m_comboBoxKeyValues";
            this.m_comboBoxKeyValues.Size = new System.Drawing.Size(243, 21);
            this.m_comboBoxKeyValues.TabIndex = 57;
            // 
            // m_buttonProcessInput
            // 
            this.m_buttonProcessInput.Location = new System.Drawing.Point(6, 167);
            this.m_buttonProcessInput.Margin = new Padding(2);
            this.m_buttonProcessInput.Name = "m_buttonProcessInput";
            this.m_buttonProcessInput.Size = new System.Drawing.Size(81, 34);
            this.m_buttonProcessInput.TabIndex = 56;
            this.m_buttonProcessInput.Text = "Process input";
            this.m_buttonProcessInput.UseVisualStyleBackColor = true;
            this.m_buttonProcessInput.Click += new System.EventHandler(this.ProcessInputButton_Click);
            // 
            // m_richTextBoxInput
            // 
            this.m_richTextBoxInput.Location = new System.Drawing.Point(6, 29);
            this.m_richTextBoxInput.Margin = new Padding(2);
            this.m_richTextBoxInput.Name = "m_richTextBoxInput";
            this.m_richTextBoxInput.Size = new System.Drawing.Size(300, 114);
            this.m_richTextBoxInput.TabIndex = 2;
            this.m_richTextBoxInput.Text = "";
            // 
            // m_labelInput
            // 
            this.m_labelInput.AutoSize = true;
            this.m_labelInput.Location = new System.Drawing.Point(3, 14);
            this.m_labelInput.Margin = new Padding(2, 0, 2, 0);
            this.m_labelInput.Name = "m_labelInput";
            this.m_labelInput.Size = new System.Drawing.Size(34, 13);
            this.m_labelInput.TabIndex = 1;
            this.m_labelInput.Text = "Input:";
            // 
            // m_groupBoxDestination
            // 
            this.m_groupBoxDestination.Controls.Add(this.m_buttonProcessFavorFile);
            this.m_groupBoxDestination.Controls.Add(this.m_buttonGetPredefinedTiles);
            this.m_groupBoxDestination.Controls.Add(this.m_radioButtonDestinationShowerFloor);
            this.m_groupBoxDestination.Controls.Add(this.m_buttonGetCachedTiles);
            this.m_groupBoxDestination.Controls.Add(this.m_radioButtonDestinationWall);
            this.m_groupBoxDestination.Controls.Add(this.m_radioButtonDestinationFloor);
            this.m_groupBoxDestination.Location = new System.Drawing.Point(266, 1);
            this.m_groupBoxDestination.Margin = new Padding(2);
            this.m_groupBoxDestination.Name = "m_groupBoxDestination";
            this.m_groupBoxDestination.Padding = new Padding(2);
            this.m_groupBoxDestination.Size = new System.Drawing.Size(308, 84);
            this.m_groupBoxDestination.TabIndex = 56;
            this.m_groupBoxDestination.TabStop = false;
            this.m_groupBoxDestination.Text = "Destination";
            // 
            // m_buttonProcessFavorFile
            // 
            this.m_buttonProcessFavorFile.Location = new System.Drawing.Point(174, 47);
            this.m_buttonProcessFavorFile.Margin = new Padding(2);
            this.m_buttonProcessFavorFile.Name = "m_buttonProcessFavorFile";
            this.m_buttonProcessFavorFile.Size = new System.Drawing.Size(116, 34);
            this.m_buttonProcessFavorFile.TabIndex = 59;
            this.m_buttonProcessFavorFile.Text = "Get predefined tiles from Favorites File";
            this.m_buttonProcessFavorFile.UseVisualStyleBackColor = true;
            this.m_buttonProcessFavorFile.Click += new System.EventHandler(this.ButtonProcessFavorFile_Click);
            // 
            // m_buttonGetPredefinedTiles
            // 
            this.m_buttonGetPredefinedTiles.Location = new System.Drawing.Point(90, 47);
            this.m_buttonGetPredefinedTiles.Margin = new Padding(2);
            this.m_buttonGetPredefinedTiles.Name = "m_buttonGetPredefinedTiles";
            this.m_buttonGetPredefinedTiles.Size = new System.Drawing.Size(81, 34);
            this.m_buttonGetPredefinedTiles.TabIndex = 58;
            this.m_buttonGetPredefinedTiles.Text = "Get predefined tiles output";
            this.m_buttonGetPredefinedTiles.UseVisualStyleBackColor = true;
            this.m_buttonGetPredefinedTiles.Click += new System.EventHandler(this.GetPredefinedTilesButton_Click);
            // 
            // m_radioButtonDestinationShowerFloor
            // 
            this.m_radioButtonDestinationShowerFloor.AutoSize = true;
            this.m_radioButtonDestinationShowerFloor.Location = new System.Drawing.Point(98, 17);
            this.m_radioButtonDestinationShowerFloor.Margin = new Padding(2);
            this.m_radioButtonDestinationShowerFloor.Name = "m_radioButtonDestinationShowerFloor";
            this.m_radioButtonDestinationShowerFloor.Size = new System.Drawing.Size(87, 17);
            this.m_radioButtonDestinationShowerFloor.TabIndex = 2;
            this.m_radioButtonDestinationShowerFloor.TabStop = true;
            this.m_radioButtonDestinationShowerFloor.Text = "Shower Floor";
            this.m_radioButtonDestinationShowerFloor.UseVisualStyleBackColor = true;
            // 
            // m_buttonGetCachedTiles
            // 
            this.m_buttonGetCachedTiles.Location = new System.Drawing.Point(6, 47);
            this.m_buttonGetCachedTiles.Margin = new Padding(2);
            this.m_buttonGetCachedTiles.Name = "m_buttonGetCachedTiles";
            this.m_buttonGetCachedTiles.Size = new System.Drawing.Size(81, 34);
            this.m_buttonGetCachedTiles.TabIndex = 57;
            this.m_buttonGetCachedTiles.Text = "Get cached tiles output";
            this.m_buttonGetCachedTiles.UseVisualStyleBackColor = true;
            this.m_buttonGetCachedTiles.Click += new System.EventHandler(this.GetCachedTilesButton_Click);
            // 
            // m_radioButtonDestinationWall
            // 
            this.m_radioButtonDestinationWall.AutoSize = true;
            this.m_radioButtonDestinationWall.Location = new System.Drawing.Point(52, 17);
            this.m_radioButtonDestinationWall.Margin = new Padding(2);
            this.m_radioButtonDestinationWall.Name = "m_radioButtonDestinationWall";
            this.m_radioButtonDestinationWall.Size = new System.Drawing.Size(46, 17);
            this.m_radioButtonDestinationWall.TabIndex = 1;
            this.m_radioButtonDestinationWall.TabStop = true;
            this.m_radioButtonDestinationWall.Text = "Wall";
            this.m_radioButtonDestinationWall.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonDestinationFloor
            // 
            this.m_radioButtonDestinationFloor.AutoSize = true;
            this.m_radioButtonDestinationFloor.Location = new System.Drawing.Point(3, 17);
            this.m_radioButtonDestinationFloor.Margin = new Padding(2);
            this.m_radioButtonDestinationFloor.Name = "m_radioButtonDestinationFloor";
            this.m_radioButtonDestinationFloor.Size = new System.Drawing.Size(48, 17);
            this.m_radioButtonDestinationFloor.TabIndex = 0;
            this.m_radioButtonDestinationFloor.TabStop = true;
            this.m_radioButtonDestinationFloor.Text = "Floor";
            this.m_radioButtonDestinationFloor.UseVisualStyleBackColor = true;
            // 
            // m_buttonGetInfoOutput
            // 
            this.m_buttonGetInfoOutput.Location = new System.Drawing.Point(6, 180);
            this.m_buttonGetInfoOutput.Margin = new Padding(2);
            this.m_buttonGetInfoOutput.Name = "m_buttonGetInfoOutput";
            this.m_buttonGetInfoOutput.Size = new System.Drawing.Size(81, 34);
            this.m_buttonGetInfoOutput.TabIndex = 55;
            this.m_buttonGetInfoOutput.Text = "Get info output";
            this.m_buttonGetInfoOutput.UseVisualStyleBackColor = true;
            this.m_buttonGetInfoOutput.Click += new System.EventHandler(this.GetInfoOutputButton_Click);
            // 
            // m_comboBoxDBTiles
            // 
            this.m_comboBoxDBTiles.FormattingEnabled = true;
            this.m_comboBoxDBTiles.Location = new System.Drawing.Point(42, 7);
            this.m_comboBoxDBTiles.Margin = new Padding(2);
            this.m_comboBoxDBTiles.Name = "m_comboBoxDBTiles";
            this.m_comboBoxDBTiles.Size = new System.Drawing.Size(222, 21);
            this.m_comboBoxDBTiles.TabIndex = 45;
            this.m_comboBoxDBTiles.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDBTilesComboBox_SelectedIndexChanged);
            // 
            // m_checkedListBoxTileSeries
            // 
            this.m_checkedListBoxTileSeries.FormattingEnabled = true;
            this.m_checkedListBoxTileSeries.Location = new System.Drawing.Point(6, 59);
            this.m_checkedListBoxTileSeries.Margin = new Padding(2);
            this.m_checkedListBoxTileSeries.Name = "m_checkedListBoxTileSeries";
            this.m_checkedListBoxTileSeries.Size = new System.Drawing.Size(259, 94);
            this.m_checkedListBoxTileSeries.TabIndex = 44;
            this.m_checkedListBoxTileSeries.SelectedIndexChanged += new System.EventHandler(this.CheckedListBoxTileSeriesCheckedListBox_SelectedIndexChanged);
            // 
            // m_labelBrandTiles
            // 
            this.m_labelBrandTiles.AutoSize = true;
            this.m_labelBrandTiles.Location = new System.Drawing.Point(3, 9);
            this.m_labelBrandTiles.Margin = new Padding(2, 0, 2, 0);
            this.m_labelBrandTiles.Name = "m_labelBrandTiles";
            this.m_labelBrandTiles.Size = new System.Drawing.Size(38, 13);
            this.m_labelBrandTiles.TabIndex = 46;
            this.m_labelBrandTiles.Text = "Brand:";
            // 
            // m_labelSeriesTiles
            // 
            this.m_labelSeriesTiles.AutoSize = true;
            this.m_labelSeriesTiles.Location = new System.Drawing.Point(3, 26);
            this.m_labelSeriesTiles.Margin = new Padding(2, 0, 2, 0);
            this.m_labelSeriesTiles.Name = "m_labelSeriesTiles";
            this.m_labelSeriesTiles.Size = new System.Drawing.Size(163, 13);
            this.m_labelSeriesTiles.TabIndex = 47;
            this.m_labelSeriesTiles.Text = "Choose the series for processing:";
            // 
            // VisionRTProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(901, 552);
            this.Controls.Add(this.m_tabControlModes);
            this.Controls.Add(this.m_groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VisionRTProcessingForm";
            this.Text = "ViSionRT Processing";
            this.TopMost = true;
            this.m_groupBox1.ResumeLayout(false);
            this.m_groupBox1.PerformLayout();
            this.m_tabControlModes.ResumeLayout(false);
            this.tabPageRegions.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.m_groupBoxIdSection.ResumeLayout(false);
            this.m_groupBoxIdSection.PerformLayout();
            this.m_groupBoxDestination.ResumeLayout(false);
            this.m_groupBoxDestination.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
