// Stand-in for ObjectListView (BrightIdeasSoftware.ObjectListView, OLVColumn): a small working list
// of model objects built on WinForms' ListView, with only the members that SanitaryBrowser (032)
// calls. Each row shows one model; each OLVColumn gets its cell text from its AspectGetter (or
// else from the model's property named by AspectName) and the row image from the first column's
// ImageGetter. It works with VirtualMode on (as 032's designers set it) or off.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>Returns an image index (int) or an image key (string) of the list's image lists.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>A column of an ObjectListView.</summary>
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
        }

        public OLVColumn(string title, string aspectName)
        {
            this.Text = title;
            this.AspectName = aspectName;
        }

        /// <summary>The name of the model property shown when there is no AspectGetter.</summary>
        public string AspectName { get; set; }

        public AspectGetterDelegate AspectGetter { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        /// <summary>Space around the cell contents (kept; the plain ListView draws its own cells).</summary>
        public Rectangle? CellPadding { get; set; }

        /// <summary>The value this column shows for the model.</summary>
        internal object GetValue(object rowObject)
        {
            if (this.AspectGetter != null)
            {
                return this.AspectGetter(rowObject);
            }
            if (rowObject == null || string.IsNullOrEmpty(this.AspectName))
            {
                return null;
            }
            PropertyInfo property = rowObject.GetType().GetProperty(this.AspectName, BindingFlags.Instance | BindingFlags.Public);
            return property?.GetValue(rowObject, null);
        }

        internal string GetStringValue(object rowObject)
        {
            return Convert.ToString(this.GetValue(rowObject)) ?? string.Empty;
        }
    }

    /// <summary>How the row under the mouse is decorated.</summary>
    public class HotItemStyle
    {
    }

    /// <summary>A ListView whose rows are model objects.</summary>
    public class ObjectListView : ListView
    {
        private readonly List<object> m_shownModels = new List<object>();

        public bool UseHotItem { get; set; }

        public bool UseTranslucentHotItem { get; set; }

        public bool UseTranslucentSelection { get; set; }

        public HotItemStyle HotItemStyle { get; set; }

        /// <summary>The models in the order of their rows.</summary>
        protected IList<object> ShownModels => this.m_shownModels;

        /// <summary>The model of the first selected row, or null; setting it selects only that model's row.</summary>
        public object SelectedObject
        {
            get
            {
                var indices = this.SelectedIndices;
                return indices.Count == 0 ? null : this.m_shownModels[indices[0]];
            }
            set
            {
                this.SelectedIndices.Clear();
                int index = this.m_shownModels.IndexOf(value);
                if (index >= 0)
                {
                    this.SelectedIndices.Add(index);
                }
            }
        }

        /// <summary>The models of all selected rows, in row order.</summary>
        public IList SelectedObjects
        {
            get
            {
                var result = new ArrayList();
                foreach (int index in this.SelectedIndices)
                {
                    result.Add(this.m_shownModels[index]);
                }
                return result;
            }
        }

        /// <summary>Removes all rows; the columns stay.</summary>
        public new void Clear()
        {
            this.ShowModels(new object[0]);
        }

        public void EnsureModelVisible(object model)
        {
            int index = this.m_shownModels.IndexOf(model);
            if (index >= 0)
            {
                this.EnsureVisible(index);
            }
        }

        /// <summary>Replaces the rows by one row per model, keeping the selected models selected.</summary>
        protected void ShowModels(IEnumerable<object> models)
        {
            var selected = this.SelectedObjects;
            this.BeginUpdate();
            try
            {
                this.SelectedIndices.Clear();
                this.m_shownModels.Clear();
                this.m_shownModels.AddRange(models);
                if (this.VirtualMode)
                {
                    this.VirtualListSize = this.m_shownModels.Count;
                }
                else
                {
                    this.Items.Clear();
                    foreach (object model in this.m_shownModels)
                    {
                        this.Items.Add(this.MakeItem(model));
                    }
                }
                foreach (object model in selected)
                {
                    int index = this.m_shownModels.IndexOf(model);
                    if (index >= 0)
                    {
                        this.SelectedIndices.Add(index);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
            this.Invalidate();
        }

        /// <summary>The text of the model's first cell; a tree list adds its branch marks.</summary>
        protected virtual string GetFirstCellText(object model, string text)
        {
            return text;
        }

        /// <summary>How far the model's row is indented.</summary>
        protected virtual int GetIndent(object model)
        {
            return 0;
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            e.Item = this.MakeItem(this.m_shownModels[e.ItemIndex]);
            base.OnRetrieveVirtualItem(e);
        }

        private ListViewItem MakeItem(object model)
        {
            var columns = new List<OLVColumn>();
            foreach (ColumnHeader header in this.Columns)
            {
                if (header is OLVColumn column)
                {
                    columns.Add(column);
                }
            }
            var item = new ListViewItem { Tag = model, IndentCount = this.GetIndent(model) };
            if (columns.Count == 0)
            {
                item.Text = this.GetFirstCellText(model, Convert.ToString(model));
                return item;
            }
            // the ListView shows the columns in DisplayIndex order, but the cells of an item in
            // the order of the Columns collection
            item.Text = this.GetFirstCellText(model, columns[0].GetStringValue(model));
            for (int i = 1; i < columns.Count; i++)
            {
                item.SubItems.Add(columns[i].GetStringValue(model));
            }
            object image = columns[0].ImageGetter?.Invoke(model);
            if (image is int imageIndex)
            {
                item.ImageIndex = imageIndex;
            }
            else if (image is string imageKey)
            {
                item.ImageKey = imageKey;
            }
            return item;
        }
    }
}
