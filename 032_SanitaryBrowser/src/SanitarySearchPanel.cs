/*
 * Lets the user search sanitary catalogues by order number, description, checked object types,
 * checked brands and optional size and height limits, and hands the matches to subscribers of
 * OnSearchResults. LoadDefaults must run first, because it fills the brand and type trees that the
 * search reads; SetMode refills them when the mode changes. A search builds one
 * SanitaryObjectFilter, picks the catalogues of the checked brands and loads them on a background
 * task. Meanwhile the UI thread polls and pumps messages, so the progress bar and the Stop button
 * keep working. The workers share the Cancel flag, a result list and a list of failing catalogues,
 * and the two lists are only changed under lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using static Priteza.Framework.Unit;
using Priteza.Framework.UI;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Threading.Tasks;

namespace SanitaryBrowser
{
	public class SanitarySearchPanel : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_panelBottom;
		private System.Windows.Forms.Panel m_panelMain;
		private NumericUpDownEx m_numericUpDownSizeX;
		private NumericUpDownEx m_numericUpDownSizeY;
		private System.Windows.Forms.Label m_labelConditionSize;
		private NumericUpDownEx m_numericUpDownSizeZ;
		private System.Windows.Forms.Label m_labelx;
		/// <summary>
		/// Items are set in InitializeComponent: index 0 is "+/-", 1 is "&gt;=" and 2 is "&lt;=".
		/// The index is passed straight to SanitaryObjectFilter.Configure.
		/// </summary>
		private AdvancedComboBox m_comboBoxConditionSize;
		/// <summary>
		/// Shown only while the size condition is at index 0 ("+/-"); with "&gt;=" or "&lt;=" it is
		/// hidden.
		/// </summary>
		private NumericUpDownEx m_numericUpDownConditionSize;
		private AdvancedTextBox m_textBoxDescription;
		private AdvancedTextBox m_textBoxOrderNumber;
		private System.Windows.Forms.Label m_labelDescription;
		private System.Windows.Forms.Label m_labelOrderNumber;
		private AdvancedProgressBar m_progressBar;
		private AdvancedButton m_buttonSearch;
		/// <summary>
		/// Three levels deep: each category node holds subcategory nodes, which hold object-type
		/// nodes, and each node's Tag holds the matching model object.
		/// </summary>
		private System.Windows.Forms.TreeView m_treeViewObjectType;
		private SeparatedGroupBox m_groupBoxTypes;
		private AdvancedButton m_buttonResetTypes;
		private SeparatedGroupBox separatedGroupDimensions;
		private AdvancedPanel m_panelSize;
		private AdvancedPanel m_panelHeight;
		private AdvancedPanel m_panelDimensions;
		private AdvancedComboBox m_comboboxConditionHeight;
		private NumericUpDownEx m_numericUpDownConditionHeight;
		private System.Windows.Forms.Label m_labelConditionHeight;
		/// <summary>
		/// Has a single root node whose children are tagged with ISanitaryDatabase;
		/// GetSelectedBrands reads only the children of Nodes[0].
		/// </summary>
		private System.Windows.Forms.TreeView m_treeViewBrands;
		private System.Windows.Forms.Label m_labelBrands;
		private AdvancedButton m_buttonResetBrands;
		private AdvancedButton m_buttonStop;
		private AdvancedCheckBox m_checkBoxSize;
		private AdvancedCheckBox m_checkBoxHeight;

		/// <summary>
		/// Decides which brands and categories the trees show; it starts as Standard and only
		/// SetMode changes it.
		/// </summary>
		private Phase m_advancedSearch = Phase.Standard;

		/// <summary>
		/// Constructor
		/// </summary>
		public SanitarySearchPanel()
			: base()
		{
			// Builds the controls and wires their handlers; both trees stay empty until
			// LoadDefaults or SetMode fills them.
			InitializeComponent();
		}

        /// <summary>
        /// Delegate for Search result delegate
        /// </summary>
        /// <param name="sanitaryObjects"></param>
        public delegate void SearchResultsHandler(List<ISanitary> sanitaryObjects);

        /// <summary>
        /// Вызывается, когда найдена Сантехника
        /// </summary>
        public event SearchResultsHandler OnSearchResults;


        /// <summary>
        /// Set by the Stop button or by RequestCancel, and cleared only when a search starts while
        /// no other search is running; worker threads read it between catalogues.
        /// </summary>
        private bool Cancel { get; set; }
        #region Public methods
        /// <summary>
        /// Init all controls
        /// </summary>
		public void LoadDefaults()
		{
			BackColor = ColorSchema.PanelBackgroundColor;

            // The trees are built from the current mode. Setting both condition indices to 0
            // afterwards raises SelectedIndexChanged, which shows the tolerance boxes.
            UpdateBrands();
            LoadObjectTypesTree();

			m_comboBoxConditionSize.SelectedIndex = 0;
			m_comboboxConditionHeight.SelectedIndex = 0;

			// иконки                       
			m_buttonSearch.Icon = Get.SkinManager.GetIconById("\\Main\\Zooming_24.ico", 24);
            m_buttonStop.Icon = Get.SkinManager.GetIconById("Main\\BasketHide.ico", 16);

			m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
		}

        /// <summary>
        /// Прерывает текущий поиск
        /// </summary>
        public void RequestCancel()
        {
            // Only raises the flag: the catalogue being loaded finishes, later ones are skipped,
            // and SearchProducts then drops all results.
            Cancel = true;
        }

        /// <summary>
        /// Устанавливает режим и перестраивает деревья типов и брендов
        /// </summary>
        /// <param name="mode"></param>
        internal void SetMode(Phase mode)
        {
            // Rebuilds only on a real change, so calling it again with the same mode keeps the
            // user's checks.
            if (m_advancedSearch != mode)
            {
                m_advancedSearch = mode;
                LoadObjectTypesTree();
                UpdateBrands();
            }
        }
        #endregion

        #region Private methods
        
		/// <summary>
		/// Заполняем на дерево брендов
		/// </summary>
		private void UpdateBrands()
		{
            // Every brand node and the root start checked, so by default a search covers every
            // listed brand.
            m_treeViewBrands.Nodes.Clear();
			var master      = new TreeNode(DrametroResourceStrings.All_BRANDS); 
			master.Checked  = true;
			foreach (var brand in SanitaryDataAccess.Instance.GetDatabases(true).OrderBy(d => d.BrandName).ToList())
			{
                // OtminiLight keeps only exterior databases, Standard drops them, and any other
                // mode keeps every database. For example, with one user, one DRAMETRO and one
                // exterior database, Standard lists two brands and OtminiLight lists one.
                if(m_advancedSearch == Phase.OtminiLight)
                {
                    if(brand.DatabaseType != SanitaryDatabaseTypes.ExteriorDatabase)
                        continue;
                }
                else if (m_advancedSearch == Phase.Standard)
                {
                    if(brand.DatabaseType == SanitaryDatabaseTypes.ExteriorDatabase)
                        continue;
                }

                TreeNode node	 = new TreeNode(brand.ToString());
				node.Checked	 = true;
				node.Tag		 = brand;
				master.Nodes.Add(node);
			}
            m_treeViewBrands.Nodes.Add(master);
			master.Expand();
		}

		/// <summary>
		/// Заполняем дерево Типов
		/// </summary>
		public void LoadObjectTypesTree()
		{
			// BeginUpdate/EndUpdate stop the tree redrawing while it is rebuilt; all new nodes
			// start unchecked.
			m_treeViewObjectType.BeginUpdate();
			m_treeViewObjectType.Nodes.Clear();
			
			foreach (var category in SanitaryObjectTypeManager.Instance.GetCategories())
			{
                // Finitura categories are never listed; in OtminiLight mode only Accessories
                // categories remain.
                if (category.Type == SanitaryCategoryTypes.Finitura)
                    continue;

                if (m_advancedSearch == Phase.OtminiLight)
                {
                    if(category.Type != SanitaryCategoryTypes.Accessories)
                        continue;
                }
                
				TreeNode categoryNode = new TreeNode(category.Description);
				categoryNode.Tag = category;
				foreach (var subCategory in category.SubCategories)
				{
					// Hidden subcategories and object types from the manager are skipped; a
					// subcategory whose types are all hidden is still added, with no children.
					if (SanitaryObjectTypeManager.Instance.HiddenSubCategoryTypes.Contains(subCategory.Type))
						continue;
					TreeNode subCategoryNode = new TreeNode(subCategory.Description);
					subCategoryNode.Tag = subCategory;
					foreach (var sanitaryObjectType in subCategory.ObjectTypes)
					{
						if (SanitaryObjectTypeManager.Instance.HiddenObjectTypesIDs.Contains(sanitaryObjectType.ObjectTypeID))
							continue;
						TreeNode node = new TreeNode(sanitaryObjectType.Description);
						node.Tag = sanitaryObjectType;
						subCategoryNode.Nodes.Add(node);
					}
					categoryNode.Nodes.Add(subCategoryNode);
				}
				m_treeViewObjectType.Nodes.Add(categoryNode);
			}
			m_treeViewObjectType.EndUpdate();
		}

		/// <summary>
		/// возвращает выбранные типы сантехники
		/// </summary>
		/// <returns></returns>
		private List<SanitaryObjectType> GetSelectedObjectTypes()
		{
			// Walks exactly three levels and collects only checked leaf nodes tagged with
			// SanitaryObjectType. A checked category counts only through the children that the
			// AfterCheck cascade has checked.
			List<SanitaryObjectType> res = new List<SanitaryObjectType>();
			foreach (TreeNode category in m_treeViewObjectType.Nodes)
				foreach (TreeNode subCategory in category.Nodes)
					foreach (TreeNode node in subCategory.Nodes)
					{
						SanitaryObjectType t = node.Tag as SanitaryObjectType;
						if (node.Checked && t != null)
						{
							res.Add(t);
						}
					}
			return res;
		}

		/// <summary>
		/// Возвращает список выбранных брендов
		/// </summary>
		/// <returns></returns>
		private List<ISanitaryDatabase> GetSelectedBrands()
		{
			List<ISanitaryDatabase> res = new List<ISanitaryDatabase>();
			// Needs UpdateBrands to have added the root first. Unchecked brands are left out, and
			// an unchecked root after a reset yields an empty list.
			foreach (TreeNode n in m_treeViewBrands.Nodes[0].Nodes)
				if (n.Checked)
				{
					res.Add(n.Tag as ISanitaryDatabase);
				}
			return res;
		}

		/// <summary>
		/// Сбросить выбранный тип сантехники
		/// </summary>
		private void ResetObjectType()
		{
			// Unchecking a category raises AfterCheck, and the explicit SetAll unchecks its
			// subcategories, whose own AfterCheck events then clear the object types below them.
			foreach (TreeNode categoryNode in m_treeViewObjectType.Nodes)
			{
				categoryNode.Checked = false;
				SetAll(categoryNode, false);
			}
		}

        /// <summary>
        /// Сбросить выбранные бренды
        /// </summary>
        private void ResetBrands()
        {
            // The brand tree has one root, so this unchecks it and, through SetAll, every brand.
            foreach (TreeNode nodeBrand in m_treeViewBrands.Nodes)
            {
                nodeBrand.Checked = false;
                SetAll(nodeBrand, false);
            }
        }

		/// <summary>
		/// Устанавливает все чекбоксы дочерних узлов
		/// </summary>
		/// <param name="node"></param>
		private void SetAll(TreeNode node, bool check)
		{
			// Goes one level only; deeper levels follow because each changed child raises
			// AfterCheck, which calls SetAll again.
			foreach (TreeNode subNode in node.Nodes)
			{
				subNode.Checked = check;
			}
		}
        #endregion

        #region Event Handlers
        /// <summary>
        /// Событие нажатия кнопки Reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_buttonResetTypes_Click(object sender, EventArgs e)
		{
			ResetObjectType();
		}

        /// <summary>
        /// Собитие нажатия кнопки Reset Brands
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_buttonResetBrands_Click( object sender, EventArgs e )
        {
            ResetBrands();
        }

        /// <summary>
        /// Событие нажатия кнопки остановки поиска
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_buttonStop_Click(object sender, EventArgs e)
        {
            RequestCancel();
        }

		/// <summary>
		/// Изменение текста в поле Артикул
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_textBoxOrderNumber_TextChanged(object sender, EventArgs e)
		{
			// A bold label marks that this text field will take part in the search.
			SetBold(m_textBoxOrderNumber.Text.Length > 0, m_labelOrderNumber);
		}

		/// <summary>
		/// Изменение текста в поле Боешание
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_textBoxDescription_TextChanged(object sender, EventArgs e)
		{
			SetBold(m_textBoxDescription.Text.Length > 0, m_labelDescription);
		}

		/// <summary>
		/// Изменение критерия поиска (Длина, ширина, глубина)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_comboBoxConditionSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			// "+/-" needs a tolerance value, so the box is visible only at index 0.
			if (m_comboBoxConditionSize.SelectedIndex == 0)
				m_numericUpDownConditionSize.Visible = true;
			else
				m_numericUpDownConditionSize.Visible = false;
		}

		/// <summary>
		/// Изменение критерия поиска (Высота)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_comboboxConditionHeight_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same rule as for the size condition: the tolerance box is visible only for "+/-".
			m_numericUpDownConditionHeight.Visible = m_comboboxConditionHeight.SelectedIndex == 0;
		}

		/// <summary>
		/// Собитие нажатия на чек бокс размеров (x,y,z)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_checkBoxSize_CheckedChanged(object sender, EventArgs e)
		{
			// The panel grows from 30 to 55 DPI-scaled pixels, which reveals the condition row
			// placed near y=31; X and Y are editable only while the box is checked.
			m_panelSize.Height = DpiCompensateHelper.CompensateDpi(m_checkBoxSize.Checked ? 55 : 30);
			SetBold(m_checkBoxSize.Checked, m_checkBoxSize);
			m_numericUpDownSizeX.Enabled = m_numericUpDownSizeY.Enabled = m_checkBoxSize.Checked;
			ActualizeGroupDimensionsHeight();		
		}


		/// <summary>
		/// Собитие нажатия на чек бокс Высота
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_checkBoxHeight_CheckedChanged(object sender, EventArgs e)
		{
			// Same as for size, for the height row and the Z field.
			m_panelHeight.Height = DpiCompensateHelper.CompensateDpi(m_checkBoxHeight.Checked ? 55 : 30);
			SetBold(m_checkBoxHeight.Checked, m_checkBoxHeight);
			m_numericUpDownSizeZ.Enabled = m_checkBoxHeight.Checked;
			ActualizeGroupDimensionsHeight();
			m_panelHeight.Focus();
		}

		/// <summary>
		/// Актуализируем высоту группбокса с критериями размерами
		/// </summary>
		private void ActualizeGroupDimensionsHeight()
		{
			// The heights add up from the two sub-panels: 55+55=110 when both are checked,
			// 55+30=85 when one is, 30+30=60 when neither is. The group box is about 40 pixels
			// taller for its header.
			if (m_checkBoxSize.Checked && m_checkBoxHeight.Checked) 
			{
				m_panelDimensions.Height = DpiCompensateHelper.CompensateDpi(110);
				separatedGroupDimensions.Height = DpiCompensateHelper.CompensateDpi(152);
			}
			else if (m_checkBoxSize.Checked || m_checkBoxHeight.Checked) 
			{
				m_panelDimensions.Height = DpiCompensateHelper.CompensateDpi(85);
				separatedGroupDimensions.Height = DpiCompensateHelper.CompensateDpi(125);
			}
			else 
			{
				m_panelDimensions.Height = DpiCompensateHelper.CompensateDpi(60);
				separatedGroupDimensions.Height = DpiCompensateHelper.CompensateDpi(100);
			}
		}

		/// <summary>
		/// Устанавливет боеый или обычный шрифт
		/// </summary>
		/// <param name="bold">если true - будет жирный</param>
		/// <param name="ctrl">контрол на котором будет установлен шрифт</param>
		private void SetBold(bool bold, Control ctrl)
		{
			// Builds a new Font from the current one and replaces it, keeping family and size and
			// changing only the style.
			ctrl.Font = new Font(ctrl.Font, bold ? FontStyle.Bold : FontStyle.Regular);
		}
        
        /// <summary>
        /// Выполняется при изменении отметки бренда
        /// Дочерние узлы получают такую же отметку
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_treeViewBrands_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// The children get the parent's state. Because a programmatic Checked change raises
			// AfterCheck again, the whole subtree follows.
			if (e.Node.Nodes.Count > 0)
				SetAll(e.Node, e.Node.Checked);
		}

        /// <summary>
        /// Выполняется при изменении отметки типа
        /// Дочерние узлы получают такую же отметку
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_treeViewObjectType_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Same cascade as for brands, going category, then subcategory, then object type.
			if (e.Node.Nodes.Count > 0)
				SetAll(e.Node, e.Node.Checked);
		}

        void m_buttonSearch_Click(object sender, EventArgs e)
		{
            // The wait cursor stays for the whole search, including the polling loop.
            using (new WaitCursor())
			{
 				SearchButtonClick();	
			}
		}
        private void SearchButtonClick()
        {
            // The flag is cleared only while no search runs. A call that arrives during message
            // pumping, such as Enter pressed mid-search, leaves it alone and is then stopped by
            // the guard in SearchProducts.
            if (m_buttonSearch.Enabled)
                Cancel = false;
            SearchProducts();
        }

		/// <summary>
		///  Отрабатывает Enter в полях поиска
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void onKeyDownOrderNumber(object sender, KeyEventArgs e)
		{
			// Wired to the order-number, description, X, Y, Z and size-tolerance fields; Enter
			// starts a search.
			if (e.KeyCode == Keys.Enter)
				SearchButtonClick();
		}


		/// <summary>
		///  Отрабатывает Enter в поле условия высоты
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void onKeyDownDescription(object sender, KeyEventArgs e)
		{
			// Wired to the height tolerance field; it behaves the same as onKeyDownOrderNumber.
			if (e.KeyCode == Keys.Enter)
				SearchButtonClick();
		}

		/// <summary>
		/// выполняет поиск
		/// </summary>
		private void SearchProducts()
		{
			// Blocks re-entry: Application.DoEvents in the polling loop can deliver clicks and
			// Enter presses while a search runs, and the disabled button makes those calls return.
			if (!m_buttonSearch.Enabled)
				return;
			bool hasError = false; // есть ошибки
			var brands = new List<ISanitaryDatabase>();
			try
			{
				m_buttonSearch.Enabled = false;
				m_progressBar.Visible = true;
                m_buttonStop.Visible = true;
				
				var types = GetSelectedObjectTypes();
				var snBrands = GetSelectedBrands();
				// With no criteria at all it returns early; the finally block still restores the
				// button and the progress bar. With all brands checked by default, this case needs
				// the brands reset.
				if (m_textBoxOrderNumber.Text.Length == 0 && m_textBoxDescription.Text.Length == 0 &&
					types.Count == 0 && snBrands.Count == 0 && !m_checkBoxSize.Checked && !m_checkBoxHeight.Checked)
					return;
				var filter = new SanitaryObjectFilter();

				// Takes the control values converted to double, together with the raw condition
				// indices (0 "+/-", 1 ">=", 2 "<=").
				filter.Configure(m_textBoxOrderNumber.Text, m_textBoxDescription.Text, types,
					m_checkBoxSize.Checked, m_checkBoxHeight.Checked,
					(double)m_numericUpDownSizeX.Value, (double)m_numericUpDownSizeY.Value,
					(double)m_numericUpDownSizeZ.Value, (double)m_numericUpDownConditionSize.Value,
					m_comboBoxConditionSize.SelectedIndex, (double)m_numericUpDownConditionHeight.Value,
					m_comboboxConditionHeight.SelectedIndex);
                List<ISanitary> spObjects = new List<ISanitary>();

                var catalogs = SanitaryDataAccess.Instance.GetDatabases(true);

				List<ISanitaryDatabase> processedBrands= new List<ISanitaryDatabase>();
				// Keeps, in catalogue order, each catalogue whose BrandID matches a checked brand.
				// Several catalogues with one BrandID are all kept, and a brand checked twice does
				// not add a catalogue twice.
				foreach (var subCatalog in catalogs.Where(subCatalog => snBrands.Any(b => b.BrandID == subCatalog.BrandID)))
				{
					processedBrands.Add(subCatalog);
				}

				// The maximum is the count of all catalogues; each successfully loaded catalogue
				// adds one step.
				m_progressBar.Maximum = catalogs.Count;
                m_progressBar.Step = 1;
                m_progressBar.Value = 0;
				// Captured on the UI thread, so the PerformStep tasks queued by LoadObjects run on
				// it.
				var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
				var loadingTask = new Task(()=>
				{
					// The reassigned list is read only after the loop below has seen the task
					// complete.
					spObjects = LoadObjects1(filter, processedBrands, brands, scheduler);
				});
				loadingTask.Start();
				// The UI thread polls every 20 ms and pumps messages so the progress bar and Stop
				// button keep working. It leaves only when the loading task has completed. After
				// Cancel is set the workers stop between catalogues, and any partial results are then dropped.
				while (true)
				{
					if (loadingTask.IsCompleted)
						break;
					System.Threading.Thread.Sleep(20);
					Application.DoEvents();
				}
				// On cancel no event is raised and no error is shown, because hasError is still
				// false.
				m_progressBar.Value = 0;
				if (Cancel)
				{
					return;
				}
				// brands was filled by the workers with every catalogue that threw.
				hasError = brands.Count > 0;
				if (OnSearchResults != null)
					OnSearchResults(spObjects);
			}
			finally
			{
				// Runs on every exit, including the early returns, so the Search button always
				// becomes usable again.
				m_buttonSearch.Enabled = true;
				m_progressBar.Visible = false;
                m_buttonStop.Visible = false;
			}
			if (hasError)
			{
				// Lists each failing brand name on its own line after the error caption.
				string error = FrameworkStrings.ERROR + ":\n\r";
				foreach (var brand in brands)
					error += brand.BrandName + "\n\r";
				PritezaMessageBox.Show(error, PritezaMessageBoxTypes.Exclamation, false, null);
			}
		}

		/// <summary>
		/// Searches the given catalogues in three groups. User and exterior databases run one after
		/// another in one task. DRAMETRO databases in "xml" format run in parallel. DRAMETRO databases in
		/// "mdb" format run one at a time and start only after the first group is done. Failing
		/// catalogues are added to skipBrands.
		/// </summary>
		private List<ISanitary> LoadObjects1(SanitaryObjectFilter filter,
			IEnumerable<ISanitaryDatabase> brands, List<ISanitaryDatabase>  skipBrands,TaskScheduler scheduler)
		{
			// Shared by all three tasks; LoadObjects adds to it only under lock.
			var spObjects = new List<ISanitary>();
            // Material templates of DRAMETRO databases are read first, on this thread and one by one,
            // before any parallel loading starts.
            foreach(var brand in  brands)
            {
				// A cancel stops the remaining template reads too.
				if (Cancel)
					break;
                if (brand.DatabaseType == SanitaryDatabaseTypes.DrametroDatabase)
                {
                    (brand as DrametroDatabase)?.DrametroDb.ReadMaterialTemplates();
                }
            }
            // The first group: user and exterior databases, loaded one after another.
            Task task = new Task(() => {
				foreach (var brand in brands)
				{
					if (Cancel)
						break;
					if (brand.DatabaseType != SanitaryDatabaseTypes.UserSanitaryDatabases 
						 && brand.DatabaseType != SanitaryDatabaseTypes.ExteriorDatabase) 
						 continue;
					LoadObjects(filter, brand, skipBrands,scheduler, spObjects);
				}
			});
			task.Start();

            // Started right away, so the "xml" group runs at the same time as the first group.
            Task task2 = new Task(() =>{
                Parallel.ForEach(brands, brand =>
                {
                    if (Cancel)
                        return;
                    if (brand.DatabaseType != SanitaryDatabaseTypes.DrametroDatabase)
                        return;
                    if (((string)(((DrametroDatabase)brand).DrametroDb.DBFormat)) != "xml")
                        return;
                    // Only a database that was not already loaded is opened and loaded here, and
                    // only that one is closed in finally, so databases that were already loaded
                    // stay open.
                    bool needUnload = false;
                    try
                    {
                        if (!((DrametroDatabase)brand).DrametroDb.IsDatabaseLoaded())
                        {
                            needUnload = true;
                            ((DrametroDatabase)brand).DrametroDb.OpenConnection(false);
                            ((DrametroDatabase)brand).DrametroDb.LoadDatabase();
                        }
                        LoadObjects(filter, brand, skipBrands, scheduler, spObjects);
                    }
                    catch { lock (skipBrands) skipBrands.Add(brand); }
                    finally
                    {
                        if (needUnload)
                            ((DrametroDatabase)brand)?.DrametroDb.CloseConnection();
                    }
                });

            });
            task2.Start();

            Task task3 = new Task(() =>{
                // MaxDegreeOfParallelism 1 makes the "mdb" group load one database at a time. For
                // example, with user A, exterior B, xml C and D and mdb E: A then B, C and D in
                // parallel, and E only after B.
                Parallel.ForEach(brands, new ParallelOptions { MaxDegreeOfParallelism = 1 }, brand => {
                    if (Cancel)
                        return;
                    if (brand.DatabaseType != SanitaryDatabaseTypes.DrametroDatabase)
                        return;
                    if (((string)(((DrametroDatabase)brand).DrametroDb.DBFormat)) != "mdb")
                        return;
                    bool needUnload = false;
                    try
                    {
                        if (!((DrametroDatabase)brand).DrametroDb.IsDatabaseLoaded())
                        {
                            needUnload = true;
                            ((DrametroDatabase)brand).DrametroDb.OpenConnection(false);
                            ((DrametroDatabase)brand).DrametroDb.LoadDatabase();
                        }
                        LoadObjects(filter, brand, skipBrands, scheduler, spObjects);
                    }
                    catch { lock (skipBrands) skipBrands.Add(brand); }
                    finally
                    {
                        if (needUnload)
                            ((DrametroDatabase)brand)?.DrametroDb.CloseConnection();
                    }
                });
            });
            // task3 starts only after the first group ends, and may overlap task2. Because the
            // groups interleave, the order of results changes from run to run.
            task.Wait();
            task3.Start();
            task3.Wait();
            task2.Wait();
            return spObjects;
		}

		/// <summary>
		/// A cancelled catalogue returns without a progress step. Any exception records the
		/// catalogue in skipBrands under lock, and its matches are not added.
		/// </summary>
		private void LoadObjects(SanitaryObjectFilter filter, ISanitaryDatabase brand, List<ISanitaryDatabase>  skipBrands,TaskScheduler scheduler, List<ISanitary> spObjects)
		{
            try
            {
                if (Cancel)
                    return;
                var objects = LoadSpObjects(brand, filter);
                lock (spObjects)
                    spObjects.AddRange(objects);
                var t = new Task(() =>
                {
                    m_progressBar.PerformStep();
                });
                // Queued on the UI scheduler; it runs when the polling loop pumps messages.
                t.Start(scheduler);

            }
            catch (Exception)
            {
                // здесь в брендах будут перечислены все сбойные бренды
                lock (skipBrands)
                    skipBrands.Add(brand);
            }
		}

        /// <summary>
        /// Ищет все подходящие объекты в базе
        /// </summary>
        /// <param name="sanitaryCatalog">База</param>
        /// <param name="filter">Фильтр</param>
        /// <returns>Список типов спобъектов</returns>
        private List<ISanitary> LoadSpObjects( ISanitaryDatabase sanitaryCatalog, SanitaryObjectFilter filter)
        {
            List<ISanitary> result = new List<ISanitary>();
            // Runs for each catalogue before its objects are read.
            SanitaryCommonFunctionality.BuildOrderNumberIndexes2(sanitaryCatalog);

            List<ISanitary> sanitaryObjects = SanitaryDataAccess.Instance.GetSanitaryObjects(sanitaryCatalog);
            foreach (var sanitaryObject in sanitaryObjects)
            {
                // The filter built in SearchProducts decides each object on its own.
                if (filter.Matches(sanitaryObject))
                    result.Add(sanitaryObject);
            }
            // Fallback for user databases only: when an order number is given and nothing matched,
            // the IDs returned for the trimmed order number select objects from the same list.
            if (!String.IsNullOrEmpty(m_textBoxOrderNumber.Text) && result.Count == 0 && sanitaryCatalog.DatabaseType == SanitaryDatabaseTypes.UserSanitaryDatabases)
            {
                var ids = SanitaryDataAccess.Instance.GetObjectIds(sanitaryCatalog, m_textBoxOrderNumber.Text.Trim());
                if (ids.Count > 0)
                {
                    foreach (var sanitaryObject in sanitaryObjects)
                    {
                        if (ids.Contains(sanitaryObject.ObjectID))
                            result.Add(sanitaryObject);
                    }
                }
            }
            // Applies order-number variations only when exactly one object matched; with two or
            // more results nothing is applied.
            if (result.Count == 1 && !String.IsNullOrEmpty(m_textBoxOrderNumber.Text))
            {
                result[0].TryApplyVariationsByOrderNamber(m_textBoxOrderNumber.Text.Trim());
            }

            return result;
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created components, and base.Dispose disposes the
			// child controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Lays out the panel and wires every event handler used above. Both dimension check boxes
		/// start unchecked and both sub-panels start at 30 pixels, matching the "none checked" case
		/// of ActualizeGroupDimensionsHeight (60 and 100).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_progressBar = new AdvancedProgressBar();
			this.m_buttonSearch = new AdvancedButton();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_buttonResetBrands = new AdvancedButton();
			this.m_labelBrands = new System.Windows.Forms.Label();
			this.m_treeViewBrands = new System.Windows.Forms.TreeView();
			this.separatedGroupDimensions = new SeparatedGroupBox(this.components);
			this.m_panelDimensions = new AdvancedPanel();
			this.m_panelHeight = new AdvancedPanel();
			this.m_comboboxConditionHeight = new AdvancedComboBox();
			this.m_numericUpDownConditionHeight = new NumericUpDownEx();
			this.m_checkBoxHeight = new AdvancedCheckBox();
			this.m_labelConditionHeight = new System.Windows.Forms.Label();
			this.m_numericUpDownSizeZ = new NumericUpDownEx();
			this.m_panelSize = new AdvancedPanel();
			this.m_numericUpDownSizeY = new NumericUpDownEx();
			this.m_comboBoxConditionSize = new AdvancedComboBox();
			this.m_numericUpDownSizeX = new NumericUpDownEx();
			this.m_numericUpDownConditionSize = new NumericUpDownEx();
			this.m_labelConditionSize = new System.Windows.Forms.Label();
			this.m_checkBoxSize = new AdvancedCheckBox();
			this.m_labelx = new System.Windows.Forms.Label();
			this.m_groupBoxTypes = new SeparatedGroupBox(this.components);
			this.m_buttonResetTypes = new AdvancedButton();
			this.m_treeViewObjectType = new System.Windows.Forms.TreeView();
			this.m_textBoxDescription = new AdvancedTextBox();
			this.m_textBoxOrderNumber = new AdvancedTextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_labelOrderNumber = new System.Windows.Forms.Label();
			this.m_buttonStop = new AdvancedButton();
			this.m_panelBottom.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.separatedGroupDimensions.SuspendLayout();
			this.m_panelDimensions.SuspendLayout();
			this.m_panelHeight.SuspendLayout();
			this.m_panelSize.SuspendLayout();
			this.m_groupBoxTypes.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_buttonStop);
			this.m_panelBottom.Controls.Add(this.m_progressBar);
			this.m_panelBottom.Controls.Add(this.m_buttonSearch);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 616);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(344, 69);
			this.m_panelBottom.TabIndex = 0;
			// 
			// m_progressBar
			// 
			this.m_progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_progressBar.Location = new System.Drawing.Point(13, 46);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(294, 18);
			this.m_progressBar.Step = 1;
			this.m_progressBar.TabIndex = 29;
			this.m_progressBar.Visible = false;
			// 
			// m_panelMain
			// 
			this.m_panelMain.AutoScroll = true;
			this.m_panelMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_panelMain.Controls.Add(this.m_buttonResetBrands);
			this.m_panelMain.Controls.Add(this.m_labelBrands);
			this.m_panelMain.Controls.Add(this.m_treeViewBrands);
			this.m_panelMain.Controls.Add(this.separatedGroupDimensions);
			this.m_panelMain.Controls.Add(this.m_groupBoxTypes);
			this.m_panelMain.Controls.Add(this.m_textBoxDescription);
			this.m_panelMain.Controls.Add(this.m_textBoxOrderNumber);
			this.m_panelMain.Controls.Add(this.m_labelDescription);
			this.m_panelMain.Controls.Add(this.m_labelOrderNumber);
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new System.Drawing.Point(0, 0);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new System.Drawing.Size(344, 616);
			this.m_panelMain.TabIndex = 1;
			// 
			// m_labelBrands
			// 
			this.m_labelBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelBrands.Location = new System.Drawing.Point(15, 77);
			this.m_labelBrands.Name = "m_labelBrands";
			this.m_labelBrands.Size = new System.Drawing.Size(199, 18);
			this.m_labelBrands.TabIndex = 57;
			this.m_labelBrands.Text = "Brands";
			// 
			// m_treeViewBrands
			// 
			this.m_treeViewBrands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_treeViewBrands.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_treeViewBrands.CheckBoxes = true;
			this.m_treeViewBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.471698F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_treeViewBrands.Location = new System.Drawing.Point(21, 100);
			this.m_treeViewBrands.Name = "m_treeViewBrands";
			this.m_treeViewBrands.Size = new System.Drawing.Size(308, 147);
			this.m_treeViewBrands.TabIndex = 15;
			this.m_treeViewBrands.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewBrands_AfterCheck);
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_textBoxDescription.Location = new System.Drawing.Point(99, 38);
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new System.Drawing.Size(230, 20);
			this.m_textBoxDescription.TabIndex = 3;
			this.m_textBoxDescription.TextChanged += new System.EventHandler(this.m_textBoxDescription_TextChanged);
			this.m_textBoxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_textBoxOrderNumber
			// 
			this.m_textBoxOrderNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_textBoxOrderNumber.Location = new System.Drawing.Point(99, 10);
			this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
			this.m_textBoxOrderNumber.Size = new System.Drawing.Size(230, 20);
			this.m_textBoxOrderNumber.TabIndex = 2;
			this.m_textBoxOrderNumber.TextChanged += new System.EventHandler(this.m_textBoxOrderNumber_TextChanged);
			this.m_textBoxOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(6, 37);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(87, 19);
			this.m_labelDescription.TabIndex = 50;
			this.m_labelDescription.Text = "Description";
			this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelOrderNumber
			// 
			this.m_labelOrderNumber.Location = new System.Drawing.Point(3, 1);
			this.m_labelOrderNumber.Name = "m_labelOrderNumber";
			this.m_labelOrderNumber.Size = new System.Drawing.Size(90, 32);
			this.m_labelOrderNumber.TabIndex = 49;
			this.m_labelOrderNumber.Text = "Order number";
			this.m_labelOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_buttonResetBrands
			// 
			this.m_buttonResetBrands.ActiveTextColor = false;
			this.m_buttonResetBrands.AdvancedMode = false;
			this.m_buttonResetBrands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonResetBrands.AutoCheck = false;
			this.m_buttonResetBrands.AutoScaleIcon = false;
			this.m_buttonResetBrands.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonResetBrands.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonResetBrands.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonResetBrands.BorderStyleLeft = BorderStyles.None;
			this.m_buttonResetBrands.BorderStyleRight = BorderStyles.None;
			this.m_buttonResetBrands.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonResetBrands.Checked = false;
			this.m_buttonResetBrands.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonResetBrands.Description = "";
			this.m_buttonResetBrands.DisabledIcon = null;
			this.m_buttonResetBrands.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonResetBrands.Icon = null;
			this.m_buttonResetBrands.IconMouseDown = null;
			this.m_buttonResetBrands.IconMouseOver = null;
			this.m_buttonResetBrands.Id = null;
			this.m_buttonResetBrands.IgnoreSkin = false;
			this.m_buttonResetBrands.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonResetBrands.Location = new System.Drawing.Point(239, 73);
			this.m_buttonResetBrands.Name = "m_buttonResetBrands";
			this.m_buttonResetBrands.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonResetBrands.ShowDialogIndicator = false;
			this.m_buttonResetBrands.ShowMenuIndicator = false;
			this.m_buttonResetBrands.ShowSettingsIndicator = false;
			this.m_buttonResetBrands.Size = new System.Drawing.Size(87, 22);
			this.m_buttonResetBrands.Style = ButtonStyles.Normal;
			this.m_buttonResetBrands.TabIndex = 15;
			this.m_buttonResetBrands.Text = "Reset";
			this.m_buttonResetBrands.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonResetBrands.TextAntiAlias = false;
			this.m_buttonResetBrands.TextOffset = 0;
			this.m_buttonResetBrands.UseOverline = false;
			this.m_buttonResetBrands.UseRightLine = false;
			this.m_buttonResetBrands.UseVisualStyleBackColor = false;
			this.m_buttonResetBrands.Click += new System.EventHandler(this.m_buttonResetBrands_Click);
			// 
			// separatedGroupDimensions
			// 
			this.separatedGroupDimensions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.separatedGroupDimensions.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.separatedGroupDimensions.BoldHeader = true;
			this.separatedGroupDimensions.BottomBorderImage = null;
			this.separatedGroupDimensions.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.separatedGroupDimensions.Checked = false;
			this.separatedGroupDimensions.Controls.Add(this.m_panelDimensions);
			this.separatedGroupDimensions.DrawLeftLine = false;
			this.separatedGroupDimensions.Location = new System.Drawing.Point(2, 466);
			this.separatedGroupDimensions.Name = "separatedGroupDimensions";
			this.separatedGroupDimensions.Size = new System.Drawing.Size(342, 100);
			this.separatedGroupDimensions.TabIndex = 56;
			this.separatedGroupDimensions.TabStop = false;
			this.separatedGroupDimensions.Text = "Dimensions";
			this.separatedGroupDimensions.TextLocationX = 16;
			this.separatedGroupDimensions.TopBorderImage = null;
			this.separatedGroupDimensions.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.separatedGroupDimensions.VisibleCheckbox = false;
			// 
			// m_panelDimensions
			// 
			this.m_panelDimensions.Advanced3DBorder = false;
			this.m_panelDimensions.BackColorGradient = System.Drawing.Color.White;
			this.m_panelDimensions.BottomBorder = false;
			this.m_panelDimensions.Controls.Add(this.m_panelHeight);
			this.m_panelDimensions.Controls.Add(this.m_panelSize);
			this.m_panelDimensions.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_panelDimensions.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_panelDimensions.IgnoreSkin = false;
			this.m_panelDimensions.IsCurrent = false;
			this.m_panelDimensions.Location = new System.Drawing.Point(19, 39);
			this.m_panelDimensions.Name = "m_panelDimensions";
			this.m_panelDimensions.NeedPaintDeepness = false;
			this.m_panelDimensions.Size = new System.Drawing.Size(305, 60);
			this.m_panelDimensions.TabIndex = 46;
			this.m_panelDimensions.TopBorder = false;
			this.m_panelDimensions.UseGradient = false;
			// 
			// m_panelHeight
			// 
			this.m_panelHeight.Advanced3DBorder = false;
			this.m_panelHeight.BackColorGradient = System.Drawing.Color.White;
			this.m_panelHeight.BottomBorder = false;
			this.m_panelHeight.Controls.Add(this.m_comboboxConditionHeight);
			this.m_panelHeight.Controls.Add(this.m_numericUpDownConditionHeight);
			this.m_panelHeight.Controls.Add(this.m_checkBoxHeight);
			this.m_panelHeight.Controls.Add(this.m_labelConditionHeight);
			this.m_panelHeight.Controls.Add(this.m_numericUpDownSizeZ);
			this.m_panelHeight.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_panelHeight.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelHeight.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_panelHeight.IgnoreSkin = false;
			this.m_panelHeight.IsCurrent = false;
			this.m_panelHeight.Location = new System.Drawing.Point(0, 30);
			this.m_panelHeight.Name = "m_panelHeight";
			this.m_panelHeight.NeedPaintDeepness = false;
			this.m_panelHeight.Size = new System.Drawing.Size(305, 30);
			this.m_panelHeight.TabIndex = 45;
			this.m_panelHeight.TopBorder = false;
			this.m_panelHeight.UseGradient = false;
			// 
			// m_comboboxConditionHeight
			// 
			this.m_comboboxConditionHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboboxConditionHeight.Items.AddRange(new object[] {
			"+/-",
			">=",
			"<="});
			this.m_comboboxConditionHeight.Location = new System.Drawing.Point(93, 31);
			this.m_comboboxConditionHeight.Name = "m_comboboxConditionHeight";
			this.m_comboboxConditionHeight.Size = new System.Drawing.Size(61, 21);
			this.m_comboboxConditionHeight.TabIndex = 8;
			this.m_comboboxConditionHeight.SelectedIndexChanged += new System.EventHandler(this.m_comboboxConditionHeight_SelectedIndexChanged);
			// 
			// m_numericUpDownConditionHeight
			// 
			this.m_numericUpDownConditionHeight.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownConditionHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownConditionHeight.DecimalPlaces = 1;
			this.m_numericUpDownConditionHeight.Empty = false;
			this.m_numericUpDownConditionHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownConditionHeight.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownConditionHeight.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownConditionHeight.ListIncrement = new decimal[] {
			new decimal(new int[] { 1, 0, 0, 65536 }),
			new decimal(new int[] { 5, 0, 0, 65536 }),
			new decimal(new int[] { 1, 0, 0, 0 }),
			new decimal(new int[] { 5, 0, 0, 0 }),
			new decimal(new int[] { 10, 0, 0, 0 }),
			new decimal(new int[] { 50, 0, 0, 0 }),
			new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericUpDownConditionHeight.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownConditionHeight.Location = new System.Drawing.Point(176, 31);
			this.m_numericUpDownConditionHeight.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.m_numericUpDownConditionHeight.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericUpDownConditionHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownConditionHeight.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownConditionHeight.Name = "m_numericUpDownConditionHeight";
			this.m_numericUpDownConditionHeight.QuickMode = false;
			this.m_numericUpDownConditionHeight.ReadOnly = false;
			this.m_numericUpDownConditionHeight.Size = new System.Drawing.Size(58, 20);
			this.m_numericUpDownConditionHeight.SizeButtons = new System.Drawing.Size(20, 18);
			this.m_numericUpDownConditionHeight.TabIndex = 9;
			this.m_numericUpDownConditionHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownConditionHeight.UnitID = UnitID.None;
			this.m_numericUpDownConditionHeight.UseUnitsFromSettings = true;
			this.m_numericUpDownConditionHeight.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownConditionHeight.ValueHidden = false;
			this.m_numericUpDownConditionHeight.VisibleButtons = false;
			this.m_numericUpDownConditionHeight.VisibleIncrementButton = false;
			this.m_numericUpDownConditionHeight.VisibleUnit = true;
			this.m_numericUpDownConditionHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownDescription);
			// 
			// m_checkBoxHeight
			// 
			this.m_checkBoxHeight.Location = new System.Drawing.Point(3, 3);
			this.m_checkBoxHeight.Name = "m_checkBoxHeight";
			this.m_checkBoxHeight.Size = new System.Drawing.Size(84, 25);
			this.m_checkBoxHeight.TabIndex = 6;
			this.m_checkBoxHeight.Text = "Height";
			this.m_checkBoxHeight.UseVisualStyleBackColor = true;
			this.m_checkBoxHeight.CheckedChanged += new System.EventHandler(this.m_checkBoxHeight_CheckedChanged);
			// 
			// m_labelConditionHeight
			// 
			this.m_labelConditionHeight.Location = new System.Drawing.Point(5, 28);
			this.m_labelConditionHeight.Name = "m_labelConditionHeight";
			this.m_labelConditionHeight.Size = new System.Drawing.Size(80, 25);
			this.m_labelConditionHeight.TabIndex = 46;
			this.m_labelConditionHeight.Text = "Condition";
			this.m_labelConditionHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_labelConditionHeight.Visible = false;
			// 
			// m_numericUpDownSizeZ
			// 
			this.m_numericUpDownSizeZ.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownSizeZ.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownSizeZ.DecimalPlaces = 1;
			this.m_numericUpDownSizeZ.Empty = false;
			this.m_numericUpDownSizeZ.Enabled = false;
			this.m_numericUpDownSizeZ.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeZ.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeZ.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownSizeZ.ListIncrement = new decimal[] {
			new decimal(new int[] { 1, 0, 0, 65536 }),
			new decimal(new int[] { 5, 0, 0, 65536 }),
			new decimal(new int[] { 1, 0, 0, 0 }),
			new decimal(new int[] { 5, 0, 0, 0 }),
			new decimal(new int[] { 10, 0, 0, 0 }),
			new decimal(new int[] { 50, 0, 0, 0 }),
			new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericUpDownSizeZ.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownSizeZ.Location = new System.Drawing.Point(93, 5);
			this.m_numericUpDownSizeZ.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.m_numericUpDownSizeZ.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericUpDownSizeZ.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeZ.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownSizeZ.Name = "m_numericUpDownSizeZ";
			this.m_numericUpDownSizeZ.QuickMode = false;
			this.m_numericUpDownSizeZ.ReadOnly = false;
			this.m_numericUpDownSizeZ.Size = new System.Drawing.Size(61, 20);
			this.m_numericUpDownSizeZ.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownSizeZ.TabIndex = 7;
			this.m_numericUpDownSizeZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownSizeZ.UnitID = UnitID.None;
			this.m_numericUpDownSizeZ.UseUnitsFromSettings = true;
			this.m_numericUpDownSizeZ.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeZ.ValueHidden = false;
			this.m_numericUpDownSizeZ.VisibleButtons = false;
			this.m_numericUpDownSizeZ.VisibleIncrementButton = false;
			this.m_numericUpDownSizeZ.VisibleUnit = true;
			this.m_numericUpDownSizeZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_panelSize
			// 
			this.m_panelSize.Advanced3DBorder = false;
			this.m_panelSize.BackColorGradient = System.Drawing.Color.White;
			this.m_panelSize.BottomBorder = false;
			this.m_panelSize.Controls.Add(this.m_numericUpDownSizeY);
			this.m_panelSize.Controls.Add(this.m_comboBoxConditionSize);
			this.m_panelSize.Controls.Add(this.m_numericUpDownSizeX);
			this.m_panelSize.Controls.Add(this.m_numericUpDownConditionSize);
			this.m_panelSize.Controls.Add(this.m_labelConditionSize);
			this.m_panelSize.Controls.Add(this.m_checkBoxSize);
			this.m_panelSize.Controls.Add(this.m_labelx);
			this.m_panelSize.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_panelSize.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelSize.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_panelSize.IgnoreSkin = false;
			this.m_panelSize.IsCurrent = false;
			this.m_panelSize.Location = new System.Drawing.Point(0, 0);
			this.m_panelSize.Name = "m_panelSize";
			this.m_panelSize.NeedPaintDeepness = false;
			this.m_panelSize.Size = new System.Drawing.Size(305, 30);
			this.m_panelSize.TabIndex = 44;
			this.m_panelSize.TopBorder = false;
			this.m_panelSize.UseGradient = false;
			// 
			// m_numericUpDownSizeY
			// 
			this.m_numericUpDownSizeY.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownSizeY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownSizeY.DecimalPlaces = 1;
			this.m_numericUpDownSizeY.Empty = false;
			this.m_numericUpDownSizeY.Enabled = false;
			this.m_numericUpDownSizeY.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeY.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeY.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownSizeY.ListIncrement = new decimal[] {
			new decimal(new int[] { 1, 0, 0, 65536 }),
			new decimal(new int[] { 5, 0, 0, 65536 }),
			new decimal(new int[] { 1, 0, 0, 0 }),
			new decimal(new int[] { 5, 0, 0, 0 }),
			new decimal(new int[] { 10, 0, 0, 0 }),
			new decimal(new int[] { 50, 0, 0, 0 }),
			new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericUpDownSizeY.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownSizeY.Location = new System.Drawing.Point(176, 3);
			this.m_numericUpDownSizeY.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.m_numericUpDownSizeY.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericUpDownSizeY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeY.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownSizeY.Name = "m_numericUpDownSizeY";
			this.m_numericUpDownSizeY.QuickMode = false;
			this.m_numericUpDownSizeY.ReadOnly = false;
			this.m_numericUpDownSizeY.Size = new System.Drawing.Size(58, 20);
			this.m_numericUpDownSizeY.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownSizeY.TabIndex = 3;
			this.m_numericUpDownSizeY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownSizeY.UnitID = UnitID.None;
			this.m_numericUpDownSizeY.UseUnitsFromSettings = true;
			this.m_numericUpDownSizeY.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeY.ValueHidden = false;
			this.m_numericUpDownSizeY.VisibleButtons = false;
			this.m_numericUpDownSizeY.VisibleIncrementButton = false;
			this.m_numericUpDownSizeY.VisibleUnit = true;
			this.m_numericUpDownSizeY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_comboBoxConditionSize
			// 
			this.m_comboBoxConditionSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxConditionSize.Items.AddRange(new object[] {
			"+/-",
			">=",
			"<="});
			this.m_comboBoxConditionSize.Location = new System.Drawing.Point(93, 31);
			this.m_comboBoxConditionSize.Name = "m_comboBoxConditionSize";
			this.m_comboBoxConditionSize.Size = new System.Drawing.Size(61, 21);
			this.m_comboBoxConditionSize.TabIndex = 4;
			this.m_comboBoxConditionSize.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxConditionSize_SelectedIndexChanged);
			// 
			// m_numericUpDownSizeX
			// 
			this.m_numericUpDownSizeX.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownSizeX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownSizeX.DecimalPlaces = 1;
			this.m_numericUpDownSizeX.Empty = false;
			this.m_numericUpDownSizeX.Enabled = false;
			this.m_numericUpDownSizeX.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeX.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownSizeX.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownSizeX.ListIncrement = new decimal[] {
			new decimal(new int[] { 1, 0, 0, 65536 }),
			new decimal(new int[] { 5, 0, 0, 65536 }),
			new decimal(new int[] { 1, 0, 0, 0 }),
			new decimal(new int[] { 5, 0, 0, 0 }),
			new decimal(new int[] { 10, 0, 0, 0 }),
			new decimal(new int[] { 50, 0, 0, 0 }),
			new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericUpDownSizeX.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownSizeX.Location = new System.Drawing.Point(93, 4);
			this.m_numericUpDownSizeX.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.m_numericUpDownSizeX.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericUpDownSizeX.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeX.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownSizeX.Name = "m_numericUpDownSizeX";
			this.m_numericUpDownSizeX.QuickMode = false;
			this.m_numericUpDownSizeX.ReadOnly = false;
			this.m_numericUpDownSizeX.Size = new System.Drawing.Size(61, 20);
			this.m_numericUpDownSizeX.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownSizeX.TabIndex = 2;
			this.m_numericUpDownSizeX.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownSizeX.UnitID = UnitID.None;
			this.m_numericUpDownSizeX.UseUnitsFromSettings = true;
			this.m_numericUpDownSizeX.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownSizeX.ValueHidden = false;
			this.m_numericUpDownSizeX.VisibleButtons = false;
			this.m_numericUpDownSizeX.VisibleIncrementButton = false;
			this.m_numericUpDownSizeX.VisibleUnit = true;
			this.m_numericUpDownSizeX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_numericUpDownConditionSize
			// 
			this.m_numericUpDownConditionSize.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownConditionSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownConditionSize.DecimalPlaces = 1;
			this.m_numericUpDownConditionSize.Empty = false;
			this.m_numericUpDownConditionSize.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownConditionSize.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownConditionSize.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownConditionSize.ListIncrement = new decimal[] {
			new decimal(new int[] { 1, 0, 0, 65536 }),
			new decimal(new int[] { 5, 0, 0, 65536 }),
			new decimal(new int[] { 1, 0, 0, 0 }),
			new decimal(new int[] { 5, 0, 0, 0 }),
			new decimal(new int[] { 10, 0, 0, 0 }),
			new decimal(new int[] { 50, 0, 0, 0 }),
			new decimal(new int[] { 100, 0, 0, 0 })};
			this.m_numericUpDownConditionSize.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownConditionSize.Location = new System.Drawing.Point(176, 32);
			this.m_numericUpDownConditionSize.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.m_numericUpDownConditionSize.MeasurementSystem = MeasurementSystem.Metric;
			this.m_numericUpDownConditionSize.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownConditionSize.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownConditionSize.Name = "m_numericUpDownConditionSize";
			this.m_numericUpDownConditionSize.QuickMode = false;
			this.m_numericUpDownConditionSize.ReadOnly = false;
			this.m_numericUpDownConditionSize.Size = new System.Drawing.Size(58, 20);
			this.m_numericUpDownConditionSize.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownConditionSize.TabIndex = 5;
			this.m_numericUpDownConditionSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownConditionSize.UnitID = UnitID.None;
			this.m_numericUpDownConditionSize.UseUnitsFromSettings = true;
			this.m_numericUpDownConditionSize.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.m_numericUpDownConditionSize.ValueHidden = false;
			this.m_numericUpDownConditionSize.VisibleButtons = false;
			this.m_numericUpDownConditionSize.VisibleIncrementButton = false;
			this.m_numericUpDownConditionSize.VisibleUnit = true;
			this.m_numericUpDownConditionSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.onKeyDownOrderNumber);
			// 
			// m_labelConditionSize
			// 
			this.m_labelConditionSize.Location = new System.Drawing.Point(5, 28);
			this.m_labelConditionSize.Name = "m_labelConditionSize";
			this.m_labelConditionSize.Size = new System.Drawing.Size(80, 25);
			this.m_labelConditionSize.TabIndex = 43;
			this.m_labelConditionSize.Text = "Condition";
			this.m_labelConditionSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_labelConditionSize.Visible = false;
			// 
			// m_checkBoxSize
			// 
			this.m_checkBoxSize.Location = new System.Drawing.Point(3, 2);
			this.m_checkBoxSize.Name = "m_checkBoxSize";
			this.m_checkBoxSize.Size = new System.Drawing.Size(84, 25);
			this.m_checkBoxSize.TabIndex = 1;
			this.m_checkBoxSize.Text = "Size";
			this.m_checkBoxSize.UseVisualStyleBackColor = true;
			this.m_checkBoxSize.CheckedChanged += new System.EventHandler(this.m_checkBoxSize_CheckedChanged);
			// 
			// m_labelx
			// 
			this.m_labelx.AutoSize = true;
			this.m_labelx.Location = new System.Drawing.Point(158, 7);
			this.m_labelx.Name = "m_labelx";
			this.m_labelx.Size = new System.Drawing.Size(12, 13);
			this.m_labelx.TabIndex = 42;
			this.m_labelx.Text = "х";
			// 
			// m_groupBoxTypes
			// 
			this.m_groupBoxTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_groupBoxTypes.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.m_groupBoxTypes.BoldHeader = true;
			this.m_groupBoxTypes.BottomBorderImage = null;
			this.m_groupBoxTypes.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
			this.m_groupBoxTypes.Checked = false;
			this.m_groupBoxTypes.Controls.Add(this.m_buttonResetTypes);
			this.m_groupBoxTypes.Controls.Add(this.m_treeViewObjectType);
			this.m_groupBoxTypes.DrawLeftLine = false;
			this.m_groupBoxTypes.Location = new System.Drawing.Point(0, 253);
			this.m_groupBoxTypes.Name = "m_groupBoxTYpes";
			this.m_groupBoxTypes.Size = new System.Drawing.Size(344, 213);
			this.m_groupBoxTypes.TabIndex = 55;
			this.m_groupBoxTypes.TabStop = false;
			this.m_groupBoxTypes.Text = "Types";
			this.m_groupBoxTypes.TextLocationX = 16;
			this.m_groupBoxTypes.TopBorderImage = null;
			this.m_groupBoxTypes.TopBorderType = SeparatedGroupBoxBorderTypes.Line;
			this.m_groupBoxTypes.VisibleCheckbox = false;
			// 
			// m_buttonResetTypes
			// 
			this.m_buttonResetTypes.ActiveTextColor = false;
			this.m_buttonResetTypes.AdvancedMode = false;
			this.m_buttonResetTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonResetTypes.AutoCheck = false;
			this.m_buttonResetTypes.AutoScaleIcon = false;
			this.m_buttonResetTypes.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonResetTypes.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonResetTypes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonResetTypes.BorderStyleLeft = BorderStyles.None;
			this.m_buttonResetTypes.BorderStyleRight = BorderStyles.None;
			this.m_buttonResetTypes.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonResetTypes.Checked = false;
			this.m_buttonResetTypes.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonResetTypes.Description = "";
			this.m_buttonResetTypes.DisabledIcon = null;
			this.m_buttonResetTypes.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonResetTypes.Icon = null;
			this.m_buttonResetTypes.IconMouseDown = null;
			this.m_buttonResetTypes.IconMouseOver = null;
			this.m_buttonResetTypes.Id = null;
			this.m_buttonResetTypes.IgnoreSkin = false;
			this.m_buttonResetTypes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonResetTypes.Location = new System.Drawing.Point(242, 12);
			this.m_buttonResetTypes.Name = "m_buttonResetTypes";
			this.m_buttonResetTypes.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonResetTypes.ShowDialogIndicator = false;
			this.m_buttonResetTypes.ShowMenuIndicator = false;
			this.m_buttonResetTypes.ShowSettingsIndicator = false;
			this.m_buttonResetTypes.Size = new System.Drawing.Size(87, 22);
			this.m_buttonResetTypes.Style = ButtonStyles.Normal;
			this.m_buttonResetTypes.TabIndex = 14;
			this.m_buttonResetTypes.Text = "Reset";
			this.m_buttonResetTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonResetTypes.TextAntiAlias = false;
			this.m_buttonResetTypes.TextOffset = 0;
			this.m_buttonResetTypes.UseOverline = false;
			this.m_buttonResetTypes.UseRightLine = false;
			this.m_buttonResetTypes.UseVisualStyleBackColor = false;
			this.m_buttonResetTypes.Click += new System.EventHandler(this.m_buttonResetTypes_Click);
			// 
			// m_treeViewObjectType
			// 
			this.m_treeViewObjectType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_treeViewObjectType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_treeViewObjectType.CheckBoxes = true;
			this.m_treeViewObjectType.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.471698F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_treeViewObjectType.Location = new System.Drawing.Point(21, 40);
			this.m_treeViewObjectType.Name = "m_treeViewObjectType";
			this.m_treeViewObjectType.Size = new System.Drawing.Size(308, 170);
			this.m_treeViewObjectType.TabIndex = 5;
			this.m_treeViewObjectType.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewObjectType_AfterCheck);
			// 
			// m_buttonSearch
			// 
			this.m_buttonSearch.AdvancedMode = false;
			this.m_buttonSearch.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonSearch.AutoCheck = false;
			this.m_buttonSearch.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
			this.m_buttonSearch.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonSearch.BorderStyleLeft = BorderStyles.None;
			this.m_buttonSearch.BorderStyleRight = BorderStyles.None;
			this.m_buttonSearch.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonSearch.Checked = false;
			this.m_buttonSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonSearch.Description = "";
			this.m_buttonSearch.DisabledIcon = null;
			this.m_buttonSearch.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonSearch.Icon = null;
			this.m_buttonSearch.IconMouseDown = null;
			this.m_buttonSearch.IconMouseOver = null;
			this.m_buttonSearch.IgnoreSkin = false;
			this.m_buttonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonSearch.Location = new System.Drawing.Point(13, 7);
			this.m_buttonSearch.Name = "m_buttonSearch";
			this.m_buttonSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonSearch.ShowDialogIndicator = false;
			this.m_buttonSearch.ShowSettingsIndicator = false;
			this.m_buttonSearch.Size = new System.Drawing.Size(316, 35);
			this.m_buttonSearch.Style = ButtonStyles.Large;
			this.m_buttonSearch.TabIndex = 13;
			this.m_buttonSearch.Text = "Search";
			this.m_buttonSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonSearch.TextAntiAlias = false;
			this.m_buttonSearch.TextOffset = 0;
			this.m_buttonSearch.UseVisualStyleBackColor = false;
			this.m_buttonSearch.Click += new System.EventHandler(this.m_buttonSearch_Click);
			// 
			// m_buttonStop
			// 
			this.m_buttonStop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonStop.Description = "";
			this.m_buttonStop.Location = new System.Drawing.Point(309, 45);
			this.m_buttonStop.Name = "advancedButton1";
			this.m_buttonStop.Size = new System.Drawing.Size(20, 20);
			this.m_buttonStop.Style = ButtonStyles.Small;
			this.m_buttonStop.TabIndex = 30;
			this.m_buttonStop.Visible = false;
			this.m_buttonStop.Click += new System.EventHandler(this.m_buttonStop_Click);
			// 
			// SanitarySearchPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_panelBottom);
			this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.Name = "SanitarySearch";
			this.Size = new System.Drawing.Size(344, 685);
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.m_panelMain.PerformLayout();
			this.separatedGroupDimensions.ResumeLayout(false);
			this.m_panelDimensions.ResumeLayout(false);
			this.m_panelHeight.ResumeLayout(false);
			this.m_panelSize.ResumeLayout(false);
			this.m_panelSize.PerformLayout();
			this.m_groupBoxTypes.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
