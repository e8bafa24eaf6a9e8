namespace Priteza.CylaRex.Import
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Datamodel.Architect.SanitaryObjects;
    using Framework;
    using Framework.Settings;
    using Framework.Skin;
    using Framework.Skin.Controls;
    using Framework.UI;
    using Framework.Util;

    public class IfcObjectReplacementForm : PritezaDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView m_dataGridViewObjectReplacement;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnDatabaseType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnIfcName;
        private System.Windows.Forms.DataGridViewComboBoxColumn m_columnShortcut;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_columnVisibleInMainView;
        private AdvancedButton m_buttonSave;
        private AdvancedButton m_buttonOk;
        private TextBox m_filterTextBox;
        private Dictionary<string, SanitaryObjectType> m_categoryLookup;
        private IfcTypeMatcher m_typeMatcherXML;

        public IfcObjectReplacementForm()
        {
            this.InitializeComponent();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(
                DpiCompensateHelper.CompensateDpi(1000),
                DpiCompensateHelper.CompensateDpi(575));
            this.m_dataGridViewObjectReplacement.RowTemplate.Height = DpiCompensateHelper.CompensateDpi(24);
            this.m_dataGridViewObjectReplacement.ColumnHeadersHeight = DpiCompensateHelper.CompensateDpi(48);
        }

        private bool IfcObjectTypeCheck()
        {
            foreach (DataGridViewRow m_dataGridViewRowToCheck in this.m_dataGridViewObjectReplacement.Rows)
            {
                foreach (DataGridViewRow m_dataGridViewRow in this.m_dataGridViewObjectReplacement.Rows)
                {
                    if (m_dataGridViewRowToCheck == m_dataGridViewRow)
                    {
                        continue;
                    }

                    if (m_dataGridViewRow.Cells[2].Value.ToString() == m_dataGridViewRowToCheck.Cells[2].Value.ToString())
                    {
                        if (m_dataGridViewRow.Cells[3].Value?.ToString() != m_dataGridViewRowToCheck.Cells[3].Value?.ToString())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private void Button_Save_Click(object sender, EventArgs e)
        {
            if (!IfcObjectTypeCheck())
            {
                PritezaMessageBox.Show(this, FrameworkStrings.CAN_NOT_SAVE, PritezaMessageBoxTypes.Message, true, false, null);
                return;
            }

            foreach (DataGridViewRow Row in this.m_dataGridViewObjectReplacement.Rows)
            {
                if (Row.Cells[3].Value == null)
                {
                    continue;
                }

                var SanitaryType = this.m_categoryLookup[Row.Cells[3].Value.ToString()];
                this.m_typeMatcherXML.RemoveIfcType(Row.Cells[2].Value.ToString());
                this.m_typeMatcherXML.AddIfcType(SanitaryType.ObjectTypeID.ToString(), Row.Cells[2].Value.ToString());
            }

            this.m_typeMatcherXML.SaveDoc(System.IO.Path.Combine(AllUsersDataPaths.IFCDirectoryPath, "IfcUserTypesMatch.xml"));
        }

        private void Button_Ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void IfcObjectReplacementForm_Load(object sender, EventArgs e)
        {
            this.m_columnIfcName.MinimumWidth = DpiCompensateHelper.CompensateDpi(50);
            this.m_columnVisibleInMainView.MinimumWidth = DpiCompensateHelper.CompensateDpi(20);
            this.m_columnShortcut.MinimumWidth = DpiCompensateHelper.CompensateDpi(80);
            this.m_columnDatabaseType.MinimumWidth = DpiCompensateHelper.CompensateDpi(50);
            this.m_columnIfcName.Width = DpiCompensateHelper.CompensateDpi(400);
            this.m_columnVisibleInMainView.Width = DpiCompensateHelper.CompensateDpi(40);
            this.m_columnShortcut.Width = DpiCompensateHelper.CompensateDpi(160);
            this.m_columnDatabaseType.Width = DpiCompensateHelper.CompensateDpi(110);
            this.m_dataGridViewObjectReplacement.RowTemplate.Height = DpiCompensateHelper.CompensateDpi(24);
            this.m_dataGridViewObjectReplacement.ColumnHeadersHeight = DpiCompensateHelper.CompensateDpi(48);
            this.BackColor = ColorSchema.ListViewBackColor;
            this.ForeColor = ColorSchema.ForeColor;
            Get.SkinManager.Skin.ProcessDataGridView(this.m_dataGridViewObjectReplacement);
            this.ChangeIcons();
        }

        private void m_dataGridViewObjectReplacement_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void Get_SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = ColorSchema.ListViewBackColor;
            this.ForeColor = ColorSchema.ForeColor;
            this.ChangeIcons();
        }

        private void ChangeIcons()
        {
            this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            this.m_buttonSave.Icon = Get.SkinManager.GetIconById(@"Main\Save.ico", 32);
            this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            System.Drawing.Color backgroundColor = m_dataGridViewObjectReplacement.Parent.BackColor;
            m_dataGridViewObjectReplacement.BackgroundColor = backgroundColor;
            m_dataGridViewObjectReplacement.RowHeadersDefaultCellStyle.BackColor = backgroundColor;
            m_dataGridViewObjectReplacement.RowsDefaultCellStyle.BackColor = backgroundColor;
            this.m_columnVisibleInMainView.HeaderText = "Import";
        }

        public void AddCategories(List<SanitaryObjectType> list)
        {
            this.m_categoryLookup = new Dictionary<string, SanitaryObjectType>();
            foreach (var item in list)
            {
                if (!this.m_categoryLookup.ContainsKey(item.SubCategory.Description + "  " + item.Description))
                {
                    this.m_categoryLookup.Add(item.SubCategory.Description + "  " + item.Description, item);
                }
            }
        }

        public IEnumerable<Tuple<string, SanitaryObjectType>> GetResult()
        {
            foreach (DataGridViewRow Row in this.m_dataGridViewObjectReplacement.Rows)
            {
                if ((bool)Row.Cells[0].Value)
                {
                    if(Row.Cells[3]?.Value?.ToString() != null)
                    {
                        var adress = this.m_categoryLookup[Row.Cells[3].Value.ToString()];
                        Tuple<string, SanitaryObjectType> res = new Tuple<string, SanitaryObjectType>(Row.Cells[1].Value.ToString() + Row.Cells[2].Value.ToString(), adress);
                        yield return res;
                    }
                }
            }
        }

        private void TermStandChanged(object sender, EventArgs e)
        {
            this.m_filterTextBox.Location = new System.Drawing.Point(600, 15);
            foreach (DataGridViewRow Row in this.m_dataGridViewObjectReplacement.Rows)
            {
                var restultFilter = this.Filter();
                DataGridViewComboBoxCell dataGridViewComboBoxCell = (DataGridViewComboBoxCell)Row.Cells[3];

                if (dataGridViewComboBoxCell.Value != null && !restultFilter.Contains(dataGridViewComboBoxCell.Value))
                {
                    restultFilter.Add(dataGridViewComboBoxCell.Value.ToString());
                }

                dataGridViewComboBoxCell.DataSource = restultFilter;
                dataGridViewComboBoxCell.ValueType = typeof(string);
            }
        }

        private List<string> Filter()
        {
            var list = new List<string>();
            String filter = this.m_filterTextBox.Text;
            foreach (var item in this.m_categoryLookup)
            {
                if (string.IsNullOrEmpty(filter) || item.Key.ToUpper().Contains(filter.ToUpper()))
                {
                    list.Add(item.Key);
                }
            }

            return list;
        }

        public void AddObjectType(List<Tuple<string, string>> type, IfcTypeMatcher typeMatcherXML)
        {
            this.m_filterTextBox.Text = "";
            this.m_dataGridViewObjectReplacement.Rows.Clear();
            //Create map
            this.m_typeMatcherXML = typeMatcherXML;
            var xmlDictByTermStandsInLinq = this.m_typeMatcherXML.ReadData();
          

            // Add rows
            this.m_dataGridViewObjectReplacement.Rows.Add(type.Count);
            for (int i = 0; i < type.Count; i++)
            {
                this.m_dataGridViewObjectReplacement.Rows[i].Cells[1].Value = type[i].Item1;
                this.m_dataGridViewObjectReplacement.Rows[i].Cells[2].Value = type[i].Item2;
                DataGridViewComboBoxCell comboBox = (DataGridViewComboBoxCell)this.m_dataGridViewObjectReplacement.Rows[i].Cells[3];
                var result = new List<string>();
                foreach (var item in this.m_categoryLookup)
                {
                    result.Add(item.Key);
                }

                comboBox.DataSource = result;
                comboBox.ValueType = typeof(string); // your data type value
              
                var categoryType = xmlDictByTermStandsInLinq.FirstOrDefault(x => x.Value.Contains(type[i].Item2)).Key;
                var value = this.m_categoryLookup.FirstOrDefault(x => x.Value.ObjectTypeID.ToString() == categoryType);
                comboBox.Value = value.Key;
                DataGridViewCheckBoxCell termStandCell = (DataGridViewCheckBoxCell)this.m_dataGridViewObjectReplacement.Rows[i].Cells[0];
                termStandCell.ValueType = typeof(bool);
                termStandCell.Value = true;
            }
        }
        
        private void InitializeComponent()
        {
            this.m_columnDatabaseType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnIfcName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnShortcut = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_columnVisibleInMainView = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_buttonSave = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_filterTextBox = new System.Windows.Forms.TextBox();
            this.m_dataGridViewObjectReplacement = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewObjectReplacement)).BeginInit();
            this.m_dataGridViewObjectReplacement.AllowUserToAddRows = false;
                this.m_dataGridViewObjectReplacement.AllowUserToDeleteRows = false;
                this.m_dataGridViewObjectReplacement.AllowUserToResizeColumns = false;
                this.m_dataGridViewObjectReplacement.AllowUserToResizeRows = false;
                this.m_dataGridViewObjectReplacement.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
                this.m_dataGridViewObjectReplacement.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.m_dataGridViewObjectReplacement.ColumnHeadersHeight = 48;
                this.m_dataGridViewObjectReplacement.Columns.AddRange(new DataGridViewColumn[] { m_columnVisibleInMainView, m_columnIfcName, m_columnDatabaseType, m_columnShortcut });
                this.m_dataGridViewObjectReplacement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.m_dataGridViewObjectReplacement.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
                this.m_dataGridViewObjectReplacement.Location = new System.Drawing.Point(0, 0);
                this.m_dataGridViewObjectReplacement.MultiSelect = false;
                this.m_dataGridViewObjectReplacement.Name = "m_dataGridViewObjectReplacement";
                this.m_dataGridViewObjectReplacement.RowHeadersVisible = false;
                this.m_dataGridViewObjectReplacement.RowTemplate.Height = 28;
                this.m_dataGridViewObjectReplacement.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                this.m_dataGridViewObjectReplacement.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
                this.m_dataGridViewObjectReplacement.Size = new System.Drawing.Size(1000, 500);
                this.m_dataGridViewObjectReplacement.StandardTab = true;
                this.m_dataGridViewObjectReplacement.ScrollBars = ScrollBars.Vertical;
                this.m_dataGridViewObjectReplacement.TabIndex = 0;
                this.m_dataGridViewObjectReplacement.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewObjectReplacement_CellEndEdit);

            this.m_filterTextBox.Location = new System.Drawing.Point(600, 15);
            this.m_filterTextBox.Name = "m_filterTextBox";
            this.m_filterTextBox.Size = new System.Drawing.Size(168, 20);
            this.m_filterTextBox.TabIndex = 0;
            this.m_filterTextBox.Text = "";
            this.m_filterTextBox.TextChanged += new System.EventHandler(this.TermStandChanged);

            this.m_columnDatabaseType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.m_columnDatabaseType.FillWeight = 100f;
                this.m_columnDatabaseType.HeaderText = "IFC Type";
                this.m_columnDatabaseType.MinimumWidth = 150;
                this.m_columnDatabaseType.Name = "m_columnDatabaseType";
                this.m_columnDatabaseType.ReadOnly = true;
                this.m_columnDatabaseType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                this.m_columnDatabaseType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            this.m_columnIfcName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.m_columnIfcName.FillWeight = 100f;
                this.m_columnIfcName.HeaderText = "IFC Name";
                this.m_columnIfcName.MinimumWidth = 200;
                this.m_columnIfcName.Name = "m_columnIfcName";
                this.m_columnIfcName.ReadOnly = true;
                this.m_columnIfcName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                this.m_columnIfcName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            this.m_columnShortcut.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.m_columnShortcut.HeaderText = "Type";
                this.m_columnShortcut.MinimumWidth = 150;
                this.m_columnShortcut.Name = "m_columnShortcut";
                this.m_columnShortcut.Resizable = System.Windows.Forms.DataGridViewTriState.True;
           
            this.m_columnVisibleInMainView.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.m_columnVisibleInMainView.Resizable = System.Windows.Forms.DataGridViewTriState.True;
                this.m_columnVisibleInMainView.HeaderText = "Import";
                this.m_columnVisibleInMainView.Name = "m_columnVisibleInMainView";

            this.m_buttonSave.Location = new System.Drawing.Point(850, 500);
                this.m_buttonSave.Name = "m_buttonSave";
                this.m_buttonSave.MinimumSize = new System.Drawing.Size(75, 75);
                this.m_buttonSave.Size = new System.Drawing.Size(75, 75);
                this.m_buttonSave.TabIndex = 3;
                this.m_buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                this.m_buttonSave.Text = "Save";
                this.m_buttonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.m_buttonSave.UseVisualStyleBackColor = false;
                this.m_buttonSave.Style = ButtonStyles.Standard;
                this.m_buttonSave.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
                this.m_buttonSave.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
                this.m_buttonSave.Click += new System.EventHandler(this.Button_Save_Click);

            this.m_buttonOk.Location = new System.Drawing.Point(925, 500);
                this.m_buttonOk.Name = "m_buttonOk";
                this.m_buttonOk.MinimumSize = new System.Drawing.Size(75, 75);
                this.m_buttonOk.Size = new System.Drawing.Size(75, 75);
                this.m_buttonOk.TabIndex = 3;
                this.m_buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                this.m_buttonOk.Text = FrameworkStrings.OK;
                this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.m_buttonOk.UseVisualStyleBackColor = false;
                this.m_buttonOk.Style = ButtonStyles.Standard;
                this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
                this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
                this.m_buttonOk.Click += new System.EventHandler(this.Button_Ok_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.components = new System.ComponentModel.Container();
            this.MinimumSize = new System.Drawing.Size(1000, 575);
            this.ClientSize = new System.Drawing.Size(1000, 575);
            this.Text = "Applying types to objects";
            this.Controls.Add(this.m_buttonSave);
            this.Controls.Add(this.m_buttonOk);
            this.Controls.Add(this.m_filterTextBox);
            this.Controls.Add(this.m_dataGridViewObjectReplacement);
            this.Load += new System.EventHandler(this.IfcObjectReplacementForm_Load);
            this.TopMost = true;
            Get.SkinManager.SkinThemeChanged += new EventHandler(this.Get_SkinManager_SkinThemeChanged);
        }
    }
}
