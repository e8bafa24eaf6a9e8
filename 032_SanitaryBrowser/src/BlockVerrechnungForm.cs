/*
 * Shows a dialog that lists block records for one sanitary database and recomputes them from three
 * amounts typed by the user and a chosen program option. SetAmountsAndLoad, or a change in the
 * database combo box, sets CurrDatabase, fills the program options and loads the raw block objects
 * into blockObjects. RefreshBlocks then parses the three text boxes and hands everything to
 * BlockVerrechnungManager, which returns the rows that rebuild the detail list. Amount, program
 * and database changes each trigger a refresh, and the import button copies a chosen XML file into
 * the database's BlockData folder before reloading. FormatCurrency and ParseCurrency convert
 * between doubles and comma-decimal text.
 */
namespace SanitaryBrowser
{
	using Priteza.ElneNo;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
	using Priteza.Datamodel.Priteza.Datamodel.IDM;
	using Priteza.Datamodel.Priteza.Datamodel.IDM.Price;
	using Priteza.Framework.DB.IDM;
	using static Priteza.Framework.Get;
	using Priteza.Framework.Sanitary;
	using Priteza.Framework.Sanitary.IDM;
	using Priteza.Framework.Sanitary.IDM.Helpers;
	using Priteza.Framework.Sanitary.IDM.Variation;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Framework.UI;
	using Priteza.Framework.Util;
	using Priteza.Datamodel.Architect.SanitaryObjects;
	using Priteza.Datamodel.Priteza.Datamodel.Database;
	using Priteza.Framework;
	using Priteza.MiroTo;

	public class BlockVerrechnungForm : Form
	{
		/// <summary>
		/// Set once EnsureInitialized has built the list view, so that later calls from OnLoad or
		/// SetAmountsAndLoad do nothing.
		/// </summary>
		private bool initialized;
		/// <summary>
		/// Raw block objects of the current database; null when no database or no block data
		/// manager exists, and passed as-is to BlockVerrechnungManager on every refresh.
		/// </summary>
		private List<IDMObject> blockObjects;
		/// <summary>
		/// True while FillDatabases repopulates the combo box, so OnDatabaseChanged ignores the
		/// selection changes that filling causes.
		/// </summary>
		private bool isUpdatingDatabases;
		/// <summary>
		/// Built lazily by GetGermanNumberFormat and shared by all instances.
		/// </summary>
		private static global::System.Globalization.NumberFormatInfo germanNumberFormat;
		private global::System.ComponentModel.IContainer components;
		private global::System.Windows.Forms.Panel m_panelBottom;
		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
		private global::System.Windows.Forms.Panel m_panelTop;
		private global::System.Windows.Forms.Panel m_panelMain;
		private global::Priteza.Framework.Skin.Controls.ImageListView m_listViewBlocks;
		private global::Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxWoodAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelWoodAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxAccessoriesAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedLabel m_labelAccessoriesAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxElectricAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedLabel m_labelElectricAmount;
		private global::Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxProgramStyle;
		private global::System.Windows.Forms.Label m_labelProgrammStyle;
		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddUpdateBlockData;
		private global::Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxDatabases;
		private global::System.Windows.Forms.Label m_labelDatabase;
		private global::System.Windows.Forms.OpenFileDialog m_openFileDialog;

		/// <summary>
		/// Any exception thrown by InitializeComponent is caught and ignored, so construction
		/// completes even if the designer setup fails partway.
		/// </summary>
		public BlockVerrechnungForm()
		{
			try
			{
				this.InitializeComponent();
			}
			catch
			{ }
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// Runs before ApplyIcons; it does nothing if SetAmountsAndLoad already initialized the
			// form before it was shown.
			this.EnsureInitialized();
			this.ApplyIcons();
		}

		private void OnSkinChanged(object sender, System.EventArgs e)
		{
			this.ApplyIcons();
		}

		private void ApplyIcons()
		{
			this.m_buttonOk.Icon = SkinManager.GetOkIcon();
			this.m_buttonCancel.Icon = SkinManager.GetCancelIcon();
			this.m_buttonAddUpdateBlockData.Icon = SkinManager.GetIconById("Main/AddToList.ico", 32);
		}

		/// <summary>
		/// Can run from either OnLoad or SetAmountsAndLoad, whichever comes first. The flag is set
		/// only after the list view is built and switched to details mode, and a failure loading
		/// the window icon is ignored.
		/// </summary>
		protected virtual void EnsureInitialized()
		{
			if (this.initialized)
			{
				return;
			}

			try
			{
				this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
			}
			catch (global::System.Exception)
			{ }

			this.InitImageListView();
			this.SetDetailsView(true);
			this.initialized = true;
		}

		/// <summary>
		/// Sets up both image lists with DPI-compensated sizes before SetDetailsView swaps them, so
		/// the list starts in small-icon mode with no row headers.
		/// </summary>
		private void InitImageListView()
		{
			this.m_listViewBlocks.ViewMode = ImageListViewMode.SmallIcon;
			this.m_listViewBlocks.LargeImgList = new global::System.Windows.Forms.ImageList();
			this.m_listViewBlocks.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new global::System.Drawing.Size(120, 120)));
			this.m_listViewBlocks.LargeImgList.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_listViewBlocks.SmallImgList = new global::System.Windows.Forms.ImageList
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(new global::System.Drawing.Size(100, 100))
			};
			this.m_listViewBlocks.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new global::System.Drawing.Size(40, 40));
			this.m_listViewBlocks.InitStandardImages();
			this.m_listViewBlocks.SetRowHeadersVisibility(false);
		}

		/// <summary>
		/// Database whose blocks are shown; read by RefreshBlocks for preview images and by the
		/// import, which refuses to run while it is null.
		/// </summary>
		private global::Priteza.Datamodel.Priteza.Datamodel.IDM.IDMDatabaseInfo CurrDatabase
		{
			get; set;
		}

		/// <summary>
		/// Returns the Tag of the first selected item, or null when nothing is selected or the tag
		/// is not a block record.
		/// </summary>
		public IDMBlockVerrechnung GetSelectedBlock()
		{
			return this.m_listViewBlocks.SelectedItems?.FirstOrDefault()?.Tag as IDMBlockVerrechnung;
		}

		/// <summary>
		/// Writes the amounts without the currency symbol. Each assignment raises that box's
		/// TextChanged handler, which may call RefreshBlocks before the database and block objects
		/// below are set. A null database is filled from the main database of the current document,
		/// then from the basket browser's selected brand.
		/// </summary>
		public void SetAmountsAndLoad(IDMDatabaseInfo database, double woodAmount, double electricAmount, double accessoriesAmount)
		{
			this.EnsureInitialized();
			this.m_textBoxWoodAmount.Text = FormatCurrency(woodAmount, false);
			this.m_textBoxElectricAmount.Text = FormatCurrency(electricAmount, false);
			this.m_textBoxAccessoriesAmount.Text = FormatCurrency(accessoriesAmount, false);
			if (database == null)
			{
				database = IDMUtils.GetMainDatabaseOfCurrentDocument()?.Database;
				if (database == null)
				{
					database = ((SystemDialogController.Instance.BasketBrowserControl.SelectedDatabaseBrand as SanitaryDatabaseBrand)?.Database as IDMSanitaryDatabase)?.Database;
				}
			}
			this.CurrDatabase = database;
			this.FillDatabases(database);
			// The program option previously selected for this database, looked up by its ID, is
			// preselected when the combo box is filled.
			this.FillProgramOptions(database, IDMVariationManager.Instance.GetSelectedProgramID(database?.ID));
			// With no database, the list keeps whatever it showed before; only the combo boxes
			// have been refilled.
			if (database == null)
			{
				return;
			}
			var blockDataManager = IDMDbManager.Instance.GetBlockDataDBManager(database.ID);
			if (blockDataManager == null)
			{
				this.blockObjects = null;
				this.RefreshBlocks();
				return;
			}
			var objects = blockDataManager.GetAllIDMObjects();
			this.blockObjects = objects;
			this.RefreshBlocks();
		}

		/// <summary>
		/// Rebuilds the whole list from the current text of the three boxes, the selected program
		/// option (null if none) and blockObjects. For example, wood text "1.234,50" is passed as
		/// 1234.5, and an empty box is passed as 0.
		/// </summary>
		private void RefreshBlocks()
		{
			var woodAmount = this.ParseCurrency(this.m_textBoxWoodAmount.Text);
			var electricAmount = this.ParseCurrency(this.m_textBoxElectricAmount.Text);
			var accessoriesAmount = this.ParseCurrency(this.m_textBoxAccessoriesAmount.Text);
			var program = this.m_comboBoxProgramStyle.SelectedItem as OptionLabel;
			var blocks = BlockVerrechnungManager.Instance.GetBlockVerrechnungObjects(this.blockObjects, program?.Option, woodAmount, electricAmount, accessoriesAmount);
			this.FillListView(blocks, this.CurrDatabase);
		}

		/// <summary>
		/// Refills the combo box with unique databases of type IDM_SANITARY_OBJECT and selects the
		/// one whose ID matches the argument. If none matches, or the argument is null, nothing is
		/// selected.
		/// </summary>
		private void FillDatabases(IDMDatabaseInfo database)
		{
			this.isUpdatingDatabases = true;
			var allDatabases = SanitaryDatabaseManager.Instance.GetAllUniqueDatabases(true);
			var databases = allDatabases?.Where(candidate => candidate.DatabaseType == SanitaryDatabaseTypes.IDM_SANITARY_OBJECT);
			try
			{
				this.m_comboBoxDatabases.Items.Clear();
				// The combo box is Sorted, so the index of the matching entry is looked up after
				// all items are added instead of being taken from the insertion order.
				this.m_comboBoxDatabases.BeginUpdate();
				foreach (var entry in databases)
				{
					this.m_comboBoxDatabases.Items.Add(entry);
				}

				this.m_comboBoxDatabases.EndUpdate();
				foreach (var item in this.m_comboBoxDatabases.Items)
				{
					var sanitaryDatabase = item as IDMSanitaryDatabase;
					if (sanitaryDatabase.Database.ID == database?.ID)
					{
						this.m_comboBoxDatabases.SelectedIndex = this.m_comboBoxDatabases.Items.IndexOf(sanitaryDatabase);
					}
				}
			}
			finally
			{
				// Cleared in finally so a failure while filling cannot leave OnDatabaseChanged
				// permanently muted.
				this.isUpdatingDatabases = false;
			}
		}

		/// <summary>
		/// Fills the program combo box from the options of feature key 1 of the manufacturer's
		/// variation data. If the database, the manager or that feature is missing, the combo box
		/// keeps its previous items.
		/// </summary>
		private void FillProgramOptions(IDMDatabaseInfo database, string selectedProgramId)
		{
			if (database == null)
			{
				return;
			}

			var manager = IDMDbManager.Instance.GetManufacturerDBManager(database);
			if (manager == null)
			{
				return;
			}

			manager?.ReadVariationsDataIfNecessary();
			if (manager != null && manager.MapFeatures != null && manager.MapFeatures.ContainsKey(1u))
			{
				this.m_comboBoxProgramStyle.BeginUpdate();
				this.m_comboBoxProgramStyle.Items.Clear();
				foreach (var option in manager.MapFeatures[1u].Options)
				{
					this.m_comboBoxProgramStyle.Items.Add(new OptionLabel(option));
					// The matching option is the one just added, so it sits at the last index;
					// selecting it raises OnProgramChanged and thus a refresh.
					if (option.OptionKey == selectedProgramId)
					{
						this.m_comboBoxProgramStyle.SelectedItem = this.m_comboBoxProgramStyle.Items[this.m_comboBoxProgramStyle.Items.Count - 1];
					}
				}

				this.m_comboBoxProgramStyle.EndUpdate();
			}
		}

		/// <summary>
		/// Clears the list and adds one item per block, keyed by its block ID, with the block kept
		/// in Tag so that GetSelectedBlock can read it back.
		/// </summary>
		private void FillListView(List<IDMBlockVerrechnung> blocks, IDMDatabaseInfo database = null)
		{
			this.m_listViewBlocks.Clear();
			this.m_listViewBlocks.BeginUpdate();
			try
			{
				foreach (var block in blocks)
				{
					var blockId = block.BlockID;
					var image = ImageListViewItemIDMVariation.GetFeaturePreviewImage(999u, null, database);
					var item = new ImageListViewItem(blockId, image, "");
					item.Tag = block;
					this.UpdateItem(item, block, database);
					this.m_listViewBlocks.Items.Add(item);
				}
			}
			finally
			{
				this.m_listViewBlocks.EndUpdate();
			}

			this.m_listViewBlocks.Refresh();
			// Scrolls back to the top because the list has just been replaced.
			this.m_listViewBlocks.ScrollToTop();
		}

		/// <summary>
		/// Defines the nine read-only, sortable detail columns. UpdateItem fills the sub-items in
		/// this same order after the block ID, so a column added, removed or moved here must change
		/// there too.
		/// </summary>
		private void InitColumns()
		{
			var blockColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_BLOCK,
				Name = "Block",
				Tag = "Block"
			};

			blockColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			var validUntilColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_VALID_UNTIL,
				Name = "Valid until",
				Tag = "Valid until"
			};

			validUntilColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			var associationColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_ASSOCIATION,
				Name = "Association",
				Tag = "Association"
			};

			associationColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			var blockAmountColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_TBLOCK,
				Name = "T Block",
				Tag = "T Block"
			};

			blockAmountColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			var woodColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_TWOOD,
				Name = "TWood",
				Tag = "TWood"
			};

			woodColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			var electricColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_TELECTRIC,
				Name = "T Electric",
				Tag = "T Electric"
			};

			electricColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			var accessoriesColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_TACCESSORIES,
				Name = "T Accessories",
				Tag = "T Accessories"
			};

			accessoriesColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			var taxableAmountColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.IDM_TAXABLE_AMOUNT,
				Name = "Taxable Amount",
				Tag = "Taxable Amount"
			};

			taxableAmountColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			var descriptionColumn = new DataGridViewColumn
			{
				HeaderText = FrameworkStrings.DESCRIPTION,
				Name = "Description",
				Tag = "Description"
			};

			var columns = new List<DataGridViewColumn>
			{
				blockColumn,
				validUntilColumn,
				associationColumn,
				blockAmountColumn,
				woodColumn,
				electricColumn,
				accessoriesColumn,
				taxableAmountColumn,
				descriptionColumn
			};
			foreach (var column in columns)
			{
				column.ReadOnly = true;
				column.SortMode = DataGridViewColumnSortMode.Automatic;
			}

			this.m_listViewBlocks.SetDataGridViewColumns(columns, false);
		}

		/// <summary>
		/// Sub-items must follow the column order set by InitColumns: valid-until date,
		/// association, the five amounts with currency symbol, then the block object's short
		/// description.
		/// </summary>
		private void UpdateItem(ImageListViewItem item, IDMBlockVerrechnung block, IDMDatabaseInfo database)
		{
			item.SubItems.Clear();
			item.Text = block.BlockID;
			item.Tag = block;
			item.SubItems.Add(block.VALID_UNTIL.ToShortDateString());
			item.SubItems.Add(block.Association);
			item.SubItems.Add(FormatCurrency(block.TBlock, true));
			item.SubItems.Add(FormatCurrency(block.TWood, true));
			item.SubItems.Add(FormatCurrency(block.TElectric, true));
			item.SubItems.Add(FormatCurrency(block.TAccessories, true));
			item.SubItems.Add(FormatCurrency(block.TaxableAmount, true));
			item.SubItems.Add(block.BlockObject.ShortDescription);
		}

		/// <summary>
		/// In details mode the small image list is replaced by the large one after both are
		/// emptied, and the columns are rebuilt. Otherwise all images and items are removed and the
		/// list returns to small-icon mode.
		/// </summary>
		public void SetDetailsView(bool details)
		{
			if (details)
			{
				this.m_listViewBlocks.ViewMode = ImageListViewMode.Details;
				this.m_listViewBlocks.SmallImgList.Images.Clear();
				this.m_listViewBlocks.SmallImgList = this.m_listViewBlocks.LargeImgList;
				this.m_listViewBlocks.LargeImgList.Images.Clear();
				this.InitColumns();
			}
			else
			{
				this.m_listViewBlocks.LargeImgList.Images.Clear();
				this.m_listViewBlocks.SmallImgList.Images.Clear();
				this.m_listViewBlocks.Items.Clear();
				this.m_listViewBlocks.ViewMode = ImageListViewMode.SmallIcon;
			}
		}

		/// <summary>
		/// Refreshes only when the text has at least two characters or is empty. Typing "5" does
		/// nothing, "50" refreshes, and clearing the box refreshes with 0.
		/// </summary>
		private void OnWoodAmountChanged(object sender, System.EventArgs e)
		{
			if (this.m_textBoxWoodAmount.Text.Length >= 2 || this.m_textBoxWoodAmount.Text.Length == 0)
			{
				using (new WaitCursor())
				{
					this.RefreshBlocks();
				}
			}
		}

		private void OnElectricAmountChanged(object sender, System.EventArgs e)
		{
			if (this.m_textBoxElectricAmount.Text.Length >= 2 || this.m_textBoxElectricAmount.Text.Length == 0)
			{
				using (new WaitCursor())
				{
					this.RefreshBlocks();
				}
			}
		}

		private void OnAccessoriesAmountChanged(object sender, System.EventArgs e)
		{
			if (this.m_textBoxAccessoriesAmount.Text.Length >= 2 || this.m_textBoxAccessoriesAmount.Text.Length == 0)
			{
				using (new WaitCursor())
				{
					this.RefreshBlocks();
				}
			}
		}

		/// <summary>
		/// Also fires when FillProgramOptions selects the preselected option.
		/// </summary>
		private void OnProgramChanged(object sender, System.EventArgs e)
		{
			using (new WaitCursor())
			{
				this.RefreshBlocks();
			}
		}

		private void OnAddUpdateBlockDataClick(object sender, System.EventArgs e)
		{
			using (new WaitCursor())
			{
				this.ImportBlockDataFile();
			}
		}

		/// <summary>
		/// Needs a current database. Copies the chosen file to BlockData\blocks.xml under that
		/// database's folder in the Drametro database path, creating the folder when needed and
		/// replacing any existing file, then rescans all databases and reloads the block objects.
		/// </summary>
		private void ImportBlockDataFile()
		{
			if (this.CurrDatabase == null)
			{
				PritezaMessageBox.Show(DrametroResourceStrings.PLEASE_SELECT_CORESPONDING_MANUFACTURER, PritezaMessageBoxTypes.Error);
				return;
			}

			if (this.m_openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					var sourceFile = this.m_openFileDialog.FileNames?.FirstOrDefault();
					var blockDataFolder = System.IO.Path.Combine(PritezaSettings.DrametroDatabasePath, this.CurrDatabase.ID, "BlockData");
					var targetFile = blockDataFolder + "\\blocks.xml";
					if (!System.IO.Directory.Exists(blockDataFolder))
					{
						System.IO.Directory.CreateDirectory(blockDataFolder);
						System.IO.File.Copy(sourceFile, targetFile);
					}
					else
					{
						if (System.IO.File.Exists(targetFile))
						{
							System.IO.File.Delete(targetFile);
						}

						System.IO.File.Copy(sourceFile, targetFile, true);
					}

					IDMDbManager.Instance.ReScan();
					var blockDataManager = IDMDbManager.Instance.GetBlockDataDBManager(this.CurrDatabase.ID);
					var manufacturerManager = IDMDbManager.Instance.GetManufacturerDBManager(this.CurrDatabase.ID);
					// A manufacturer mismatch between the block data and the manufacturer database
					// only produces a message; the block objects are still loaded and shown.
					if (blockDataManager.DatabseInfo.Catalog.Manufacturer_ID != manufacturerManager.DatabseInfo.Catalog.Manufacturer_ID)
					{
						PritezaMessageBox.Show(FrameworkStrings.WRONG_VERSION_OF_THE_DATABASE + "\n\rConnected to the wrong database !!!  " + blockDataManager.DatabseInfo.Name + " >> " + manufacturerManager.DatabseInfo.Name, PritezaMessageBoxTypes.Error);
					}

					this.blockObjects = blockDataManager.GetAllIDMObjects();
					this.RefreshBlocks();
				}
				catch (System.Exception ex)
				{
					PritezaMessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Ignored while FillDatabases is filling the combo box. Otherwise blockObjects is reset
		/// first, so a database without block data refreshes to an empty set instead of keeping the
		/// old blocks.
		/// </summary>
		private void OnDatabaseChanged(object sender, System.EventArgs e)
		{
			if (this.isUpdatingDatabases)
			{
				return;
			}

			this.blockObjects = null;
			var database = (this.m_comboBoxDatabases.SelectedItem as IDMSanitaryDatabase)?.Database;
			this.CurrDatabase = database;
			this.FillProgramOptions(database, IDMVariationManager.Instance.GetSelectedProgramID(database.ID));
			var blockDataManager = IDMDbManager.Instance.GetBlockDataDBManager(database.ID);
			if (blockDataManager != null)
			{
				var objects = blockDataManager.GetAllIDMObjects();
				this.blockObjects = objects;
			}

			this.RefreshBlocks();
		}

		/// <summary>
		/// Uses comma as decimal separator and dot as group separator, with two currency digits and
		/// no currency symbol, so that formatting 1234.5 with "C" yields "1.234,50".
		/// </summary>
		public static global::System.Globalization.NumberFormatInfo GetGermanNumberFormat()
		{
			if (BlockVerrechnungForm.germanNumberFormat == null)
			{
				BlockVerrechnungForm.germanNumberFormat = new global::System.Globalization.NumberFormatInfo();
				BlockVerrechnungForm.germanNumberFormat.CurrencyDecimalDigits = 2;
				BlockVerrechnungForm.germanNumberFormat.CurrencyDecimalSeparator = ",";
				BlockVerrechnungForm.germanNumberFormat.CurrencyGroupSeparator = ".";
				BlockVerrechnungForm.germanNumberFormat.CurrencySymbol = "";
				BlockVerrechnungForm.germanNumberFormat.NumberDecimalSeparator = ",";
				BlockVerrechnungForm.germanNumberFormat.NumberGroupSeparator = ".";
				BlockVerrechnungForm.germanNumberFormat.CurrencySymbol = "";
			}

			return BlockVerrechnungForm.germanNumberFormat;
		}

		/// <summary>
		/// Makes the value positive before formatting and adds the minus sign itself, so the sign
		/// never depends on the currency negative pattern of the format. Example: -1234.567 rounds
		/// to 1234.57, formats as "1.234,57", gets " " plus the user's currency symbol when
		/// withSymbol is true, and becomes "-1.234,57 " followed by that symbol.
		/// </summary>
		public static string FormatCurrency(double value, bool withSymbol = true)
		{
			bool negative = value < 0;
			if (value < 0)
			{
				value *= -1;
			}

			var format = BlockVerrechnungForm.GetGermanNumberFormat();
			var text = global::System.Math.Round(value, 2).ToString("C", format);
			if (withSymbol)
			{
				text = text + " " + PritezaSettings.CurrentUserSettings.CurrentCurrency.Symbol;
			}

			if (negative)
			{
				text = "-" + text;
			}

			return text;
		}

		/// <summary>
		/// Reverses FormatCurrency: removes a trailing currency symbol, drops dots only when both a
		/// dot and a comma appear after the first character, then turns commas into dots and parses
		/// with the invariant culture. "1.234,57 X" with symbol X gives 1234.57, "12,5" gives 12.5,
		/// and text that cannot be parsed gives 0.
		/// </summary>
		public double ParseCurrency(string text)
		{
			double result = 0;
			var trimmed = text;
			var symbol = PritezaSettings.CurrentUserSettings.CurrentCurrency.Symbol;
			if (trimmed.EndsWith(symbol))
			{
				trimmed = trimmed.Replace(symbol, "");
				trimmed = trimmed.Trim();
			}

			var number = trimmed;
			if (trimmed.IndexOf('.') > 0 && trimmed.IndexOf(',') > 0)
			{
				number = trimmed.Replace(".", "");
			}

			number = number.Replace(",", ".");
			if (!string.IsNullOrEmpty(number))
			{
				double.TryParse(number, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.NumberFormatInfo.InvariantInfo, out result);
			}

			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a top panel with the database and program combo boxes, the three amount boxes and
		/// the import button; a fill panel holding the block list; and a bottom panel whose OK and
		/// Cancel buttons close the form through their DialogResult. It also wires the TextChanged,
		/// SelectedIndexChanged and Click handlers that drive the refreshes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.m_panelBottom = new global::System.Windows.Forms.Panel();
			this.m_buttonCancel = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOk = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_panelTop = new global::System.Windows.Forms.Panel();
			this.m_buttonAddUpdateBlockData = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_comboBoxDatabases = new global::Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_labelDatabase = new global::System.Windows.Forms.Label();
			this.m_comboBoxProgramStyle = new global::Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_labelProgrammStyle = new global::System.Windows.Forms.Label();
			this.m_textBoxAccessoriesAmount = new global::Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_labelAccessoriesAmount = new global::Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_textBoxElectricAmount = new global::Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_labelElectricAmount = new global::Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_textBoxWoodAmount = new global::Priteza.Framework.Skin.Controls.AdvancedTextBox();
			this.m_LabelWoodAmount = new global::Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_panelMain = new global::System.Windows.Forms.Panel();
			this.m_listViewBlocks = new global::Priteza.Framework.Skin.Controls.ImageListView();
			this.m_openFileDialog = new global::System.Windows.Forms.OpenFileDialog();
			this.m_panelBottom.SuspendLayout();
			this.m_panelTop.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.SuspendLayout();
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new global::System.Drawing.Point(0, 480);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new global::System.Drawing.Size(882, 72);
			this.m_panelBottom.TabIndex = 4;
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonCancel.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonCancel.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonCancel.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconID = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new global::System.Drawing.Point(738, 0);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new global::System.Drawing.Size(72, 72);
			this.m_buttonCancel.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
			this.m_buttonCancel.TabIndex = 6;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextLineAlignment = global::System.Drawing.StringAlignment.Center;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			this.m_buttonCancel.PriteZaControlUniqueID = null;
			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonOk.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonOk.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonOk.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconID = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new global::System.Drawing.Point(810, 0);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new global::System.Drawing.Size(72, 72);
			this.m_buttonOk.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
			this.m_buttonOk.TabIndex = 5;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextLineAlignment = global::System.Drawing.StringAlignment.Center;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.PriteZaControlUniqueID = null;
			this.m_panelTop.Controls.Add(this.m_buttonAddUpdateBlockData);
			this.m_panelTop.Controls.Add(this.m_comboBoxDatabases);
			this.m_panelTop.Controls.Add(this.m_labelDatabase);
			this.m_panelTop.Controls.Add(this.m_comboBoxProgramStyle);
			this.m_panelTop.Controls.Add(this.m_labelProgrammStyle);
			this.m_panelTop.Controls.Add(this.m_textBoxAccessoriesAmount);
			this.m_panelTop.Controls.Add(this.m_labelAccessoriesAmount);
			this.m_panelTop.Controls.Add(this.m_textBoxElectricAmount);
			this.m_panelTop.Controls.Add(this.m_labelElectricAmount);
			this.m_panelTop.Controls.Add(this.m_textBoxWoodAmount);
			this.m_panelTop.Controls.Add(this.m_LabelWoodAmount);
			this.m_panelTop.Dock = global::System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new global::System.Drawing.Point(0, 0);
			this.m_panelTop.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new global::System.Drawing.Size(882, 115);
			this.m_panelTop.TabIndex = 5;
			this.m_buttonAddUpdateBlockData.ActiveTextColor = false;
			this.m_buttonAddUpdateBlockData.AdvancedMode = false;
			this.m_buttonAddUpdateBlockData.AutoCheck = false;
			this.m_buttonAddUpdateBlockData.AutoScaleIcon = false;
			this.m_buttonAddUpdateBlockData.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonAddUpdateBlockData.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonAddUpdateBlockData.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAddUpdateBlockData.BorderStyleLeft = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonAddUpdateBlockData.BorderStyleRight = global::Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
			this.m_buttonAddUpdateBlockData.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonAddUpdateBlockData.Checked = false;
			this.m_buttonAddUpdateBlockData.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddUpdateBlockData.Description = "";
			this.m_buttonAddUpdateBlockData.DisabledIcon = null;
			this.m_buttonAddUpdateBlockData.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddUpdateBlockData.Icon = null;
			this.m_buttonAddUpdateBlockData.IconID = null;
			this.m_buttonAddUpdateBlockData.IconMouseDown = null;
			this.m_buttonAddUpdateBlockData.IconMouseOver = null;
			this.m_buttonAddUpdateBlockData.Id = null;
			this.m_buttonAddUpdateBlockData.IgnoreSkin = false;
			this.m_buttonAddUpdateBlockData.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAddUpdateBlockData.Location = new global::System.Drawing.Point(659, 21);
			this.m_buttonAddUpdateBlockData.Name = "m_buttonAddUpdateBlockData";
			this.m_buttonAddUpdateBlockData.OneLine = false;
			this.m_buttonAddUpdateBlockData.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAddUpdateBlockData.ShowDialogIndicator = false;
			this.m_buttonAddUpdateBlockData.ShowMenuIndicator = false;
			this.m_buttonAddUpdateBlockData.ShowSettingsIndicator = false;
			this.m_buttonAddUpdateBlockData.Size = new global::System.Drawing.Size(184, 74);
			this.m_buttonAddUpdateBlockData.Style = global::Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
			this.m_buttonAddUpdateBlockData.TabIndex = 114;
			this.m_buttonAddUpdateBlockData.Text = "Add\\Update Blocks Database";
			this.m_buttonAddUpdateBlockData.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonAddUpdateBlockData.TextAntiAlias = false;
			this.m_buttonAddUpdateBlockData.TextLineAlignment = global::System.Drawing.StringAlignment.Center;
			this.m_buttonAddUpdateBlockData.TextOffset = 0;
			this.m_buttonAddUpdateBlockData.UseOverline = false;
			this.m_buttonAddUpdateBlockData.UseRightLine = false;
			this.m_buttonAddUpdateBlockData.UseVisualStyleBackColor = false;
			this.m_buttonAddUpdateBlockData.PriteZaControlUniqueID = null;
			this.m_buttonAddUpdateBlockData.Click += new global::System.EventHandler(this.OnAddUpdateBlockDataClick);
			this.m_comboBoxDatabases.BackColor = global::System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxDatabases.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxDatabases.DrawText = true;
			this.m_comboBoxDatabases.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxDatabases.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxDatabases.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxDatabases.FormattingEnabled = true;
			this.m_comboBoxDatabases.ItemImageShift = 0;
			this.m_comboBoxDatabases.ItemTextShift = 0f;
			this.m_comboBoxDatabases.Location = new global::System.Drawing.Point(104, 23);
			this.m_comboBoxDatabases.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_comboBoxDatabases.Name = "m_comboBoxDatabases";
			this.m_comboBoxDatabases.Size = new global::System.Drawing.Size(229, 21);
			this.m_comboBoxDatabases.Sorted = true;
			this.m_comboBoxDatabases.TabIndex = 113;
			this.m_comboBoxDatabases.SelectedIndexChanged += new global::System.EventHandler(this.OnDatabaseChanged);
			this.m_labelDatabase.Location = new global::System.Drawing.Point(4, 21);
			this.m_labelDatabase.Margin = new global::System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_labelDatabase.Name = "m_labelDatabase";
			this.m_labelDatabase.Size = new global::System.Drawing.Size(96, 23);
			this.m_labelDatabase.TabIndex = 112;
			this.m_labelDatabase.Text = "Database";
			this.m_labelDatabase.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_comboBoxProgramStyle.BackColor = global::System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxProgramStyle.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_comboBoxProgramStyle.DrawText = true;
			this.m_comboBoxProgramStyle.DropDownHeight = 400;
			this.m_comboBoxProgramStyle.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxProgramStyle.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxProgramStyle.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxProgramStyle.FormattingEnabled = true;
			this.m_comboBoxProgramStyle.IntegralHeight = false;
			this.m_comboBoxProgramStyle.ItemImageShift = 0;
			this.m_comboBoxProgramStyle.ItemTextShift = 0f;
			this.m_comboBoxProgramStyle.Location = new global::System.Drawing.Point(104, 55);
			this.m_comboBoxProgramStyle.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_comboBoxProgramStyle.Name = "m_comboBoxProgramStyle";
			this.m_comboBoxProgramStyle.Size = new global::System.Drawing.Size(229, 21);
			this.m_comboBoxProgramStyle.TabIndex = 111;
			this.m_comboBoxProgramStyle.SelectedIndexChanged += new global::System.EventHandler(this.OnProgramChanged);
			this.m_labelProgrammStyle.Location = new global::System.Drawing.Point(2, 52);
			this.m_labelProgrammStyle.Margin = new global::System.Windows.Forms.Padding(2, 0, 2, 0);
			this.m_labelProgrammStyle.Name = "m_labelProgrammStyle";
			this.m_labelProgrammStyle.Size = new global::System.Drawing.Size(94, 23);
			this.m_labelProgrammStyle.TabIndex = 110;
			this.m_labelProgrammStyle.Text = "Program";
			this.m_labelProgrammStyle.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_textBoxAccessoriesAmount.DrawHover = true;
			this.m_textBoxAccessoriesAmount.Location = new global::System.Drawing.Point(495, 79);
			this.m_textBoxAccessoriesAmount.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_textBoxAccessoriesAmount.MinimumSize = new global::System.Drawing.Size(100, 20);
			this.m_textBoxAccessoriesAmount.Name = "m_textBoxAccessoriesAmount";
			this.m_textBoxAccessoriesAmount.Size = new global::System.Drawing.Size(124, 20);
			this.m_textBoxAccessoriesAmount.TabIndex = 109;
			this.m_textBoxAccessoriesAmount.TextChanged += new global::System.EventHandler(this.OnAccessoriesAmountChanged);
			this.m_labelAccessoriesAmount.BackColor = global::System.Drawing.Color.Transparent;
			this.m_labelAccessoriesAmount.Location = new global::System.Drawing.Point(353, 75);
			this.m_labelAccessoriesAmount.Name = "m_labelAccessoriesAmount";
			this.m_labelAccessoriesAmount.Size = new global::System.Drawing.Size(135, 24);
			this.m_labelAccessoriesAmount.TabIndex = 108;
			this.m_labelAccessoriesAmount.Text = "Accessories amount";
			this.m_labelAccessoriesAmount.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_textBoxElectricAmount.DrawHover = true;
			this.m_textBoxElectricAmount.Location = new global::System.Drawing.Point(495, 52);
			this.m_textBoxElectricAmount.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_textBoxElectricAmount.MinimumSize = new global::System.Drawing.Size(100, 20);
			this.m_textBoxElectricAmount.Name = "m_textBoxElectricAmount";
			this.m_textBoxElectricAmount.Size = new global::System.Drawing.Size(124, 20);
			this.m_textBoxElectricAmount.TabIndex = 107;
			this.m_textBoxElectricAmount.TextChanged += new global::System.EventHandler(this.OnElectricAmountChanged);
			this.m_labelElectricAmount.BackColor = global::System.Drawing.Color.Transparent;
			this.m_labelElectricAmount.Location = new global::System.Drawing.Point(356, 49);
			this.m_labelElectricAmount.Name = "m_labelElectricAmount";
			this.m_labelElectricAmount.Size = new global::System.Drawing.Size(132, 24);
			this.m_labelElectricAmount.TabIndex = 106;
			this.m_labelElectricAmount.Text = "Electric amount";
			this.m_labelElectricAmount.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_textBoxWoodAmount.DrawHover = true;
			this.m_textBoxWoodAmount.Location = new global::System.Drawing.Point(495, 24);
			this.m_textBoxWoodAmount.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_textBoxWoodAmount.MinimumSize = new global::System.Drawing.Size(100, 20);
			this.m_textBoxWoodAmount.Name = "m_textBoxWoodAmount";
			this.m_textBoxWoodAmount.Size = new global::System.Drawing.Size(124, 20);
			this.m_textBoxWoodAmount.TabIndex = 105;
			this.m_textBoxWoodAmount.TextChanged += new global::System.EventHandler(this.OnWoodAmountChanged);
			this.m_LabelWoodAmount.BackColor = global::System.Drawing.Color.Transparent;
			this.m_LabelWoodAmount.Location = new global::System.Drawing.Point(359, 19);
			this.m_LabelWoodAmount.Name = "m_LabelWoodAmount";
			this.m_LabelWoodAmount.Size = new global::System.Drawing.Size(129, 26);
			this.m_LabelWoodAmount.TabIndex = 104;
			this.m_LabelWoodAmount.Text = "Wood amount";
			this.m_LabelWoodAmount.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_panelMain.Controls.Add(this.m_listViewBlocks);
			this.m_panelMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new global::System.Drawing.Point(0, 115);
			this.m_panelMain.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new global::System.Drawing.Size(882, 365);
			this.m_panelMain.TabIndex = 6;
			this.m_listViewBlocks.Alignment = global::System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewBlocks.AllowColumnReorder = false;
			this.m_listViewBlocks.AscendingSortedImg = null;
			this.m_listViewBlocks.AutoFocusWhileDragItem = false;
			this.m_listViewBlocks.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_listViewBlocks.CellSelectionColor = global::System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_listViewBlocks.CorruptImg = null;
			this.m_listViewBlocks.DescendingSortedImg = null;
			this.m_listViewBlocks.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.m_listViewBlocks.EditMode = true;
			this.m_listViewBlocks.EnableAdvancedScrollbar = false;
			this.m_listViewBlocks.FullRowSelect = true;
			this.m_listViewBlocks.HideSelectionAdvanced = true;
			this.m_listViewBlocks.IsLastColumnFill = true;
			this.m_listViewBlocks.LabelEdit = false;
			this.m_listViewBlocks.LoadingImg = null;
			this.m_listViewBlocks.Location = new global::System.Drawing.Point(0, 0);
			this.m_listViewBlocks.MultiSelect = true;
			this.m_listViewBlocks.NAImg = null;
			this.m_listViewBlocks.Name = "m_listViewBlocks";
			this.m_listViewBlocks.OverrideZoomingOnMouseWheel = false;
			this.m_listViewBlocks.RowSelectionColor = global::System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_listViewBlocks.ShowAdvancedScrollbar = false;
			this.m_listViewBlocks.ShowItemText = true;
			this.m_listViewBlocks.ShowProgressBar = true;
			this.m_listViewBlocks.Size = new global::System.Drawing.Size(882, 365);
			this.m_listViewBlocks.SizeImageOfBothMode = new global::System.Drawing.Size(60, 60);
			this.m_listViewBlocks.Sorted = global::System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewBlocks.SortedColumn = -1;
			this.m_listViewBlocks.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewBlocks.TabIndex = 21;
			this.m_listViewBlocks.ViewMode = ImageListViewMode.SmallIcon;
			this.m_openFileDialog.FileName = "m_openFileDialog";
			this.m_openFileDialog.Filter = "Block Verrechnung DB XML (*.xml)|*.xml";
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new global::System.Drawing.Size(882, 552);
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_panelTop);
			this.Controls.Add(this.m_panelBottom);
			this.Margin = new global::System.Windows.Forms.Padding(2, 2, 2, 2);
			this.Name = "IDMBlockVerrechnungForm";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Block Verrechnung";
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelTop.ResumeLayout(false);
			this.m_panelTop.PerformLayout();
			this.m_panelMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
