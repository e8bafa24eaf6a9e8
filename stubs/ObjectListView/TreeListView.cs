// Stand-in for ObjectListView (BrightIdeasSoftware.TreeListView): an ObjectListView whose rows
// are a tree of models: the roots, and below each expanded branch its children, indented. The
// first cell of a branch starts with a mark ("+" collapsed, "-" expanded); clicking the mark, or
// the Right and Left keys, expand and collapse it. Only the members SanitaryBrowser (032) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate bool CanExpandGetterDelegate(object model);

    public delegate IEnumerable ChildrenGetterDelegate(object model);

    /// <summary>Raised before a branch opens; the handler may still change the model's children.</summary>
    public class TreeBranchExpandingEventArgs : EventArgs
    {
        public TreeBranchExpandingEventArgs(object model)
        {
            this.Model = model;
        }

        public object Model { get; }
    }

    public class TreeListView : ObjectListView
    {
        private const string CollapsedMark = "+ ";
        private const string ExpandedMark = "- ";

        private readonly List<object> m_roots = new List<object>();
        private readonly HashSet<object> m_expanded = new HashSet<object>();
        private readonly Dictionary<object, int> m_levels = new Dictionary<object, int>();

        public event EventHandler<TreeBranchExpandingEventArgs> Expanding;

        public CanExpandGetterDelegate CanExpandGetter { get; set; }

        public ChildrenGetterDelegate ChildrenGetter { get; set; }

        /// <summary>The top models; setting them replaces the whole tree, all branches closed.</summary>
        public IEnumerable Roots
        {
            get
            {
                return this.m_roots.ToArray();
            }
            set
            {
                this.m_roots.Clear();
                this.m_expanded.Clear();
                if (value != null)
                {
                    foreach (object model in value)
                    {
                        this.m_roots.Add(model);
                    }
                }
                this.Rebuild();
            }
        }

        private void Expand(object model)
        {
            if (this.m_expanded.Contains(model) || !this.CanExpand(model))
            {
                return;
            }
            this.Expanding?.Invoke(this, new TreeBranchExpandingEventArgs(model));
            this.m_expanded.Add(model);
            this.Rebuild();
        }

        private void Collapse(object model)
        {
            if (this.m_expanded.Remove(model))
            {
                this.Rebuild();
            }
        }

        protected override string GetFirstCellText(object model, string text)
        {
            if (!this.CanExpand(model))
            {
                return text;
            }
            return (this.m_expanded.Contains(model) ? ExpandedMark : CollapsedMark) + text;
        }

        protected override int GetIndent(object model)
        {
            int level;
            return this.m_levels.TryGetValue(model, out level) ? level : 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ListViewHitTestInfo hit = this.HitTest(e.Location);
            if (hit.Item == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            object model = this.ShownModels[hit.Item.Index];
            // the mark sits at the start of the first cell, after the row's indent and image
            int markEnd = hit.Item.GetBounds(ItemBoundsPortion.Label).Left + this.Font.Height;
            if (this.CanExpand(model) && e.X < markEnd)
            {
                this.Toggle(model);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            object model = this.SelectedObject;
            if (model != null && e.KeyCode == Keys.Right)
            {
                this.Expand(model);
                e.Handled = true;
            }
            else if (model != null && e.KeyCode == Keys.Left)
            {
                this.Collapse(model);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        private void Toggle(object model)
        {
            if (this.m_expanded.Contains(model))
            {
                this.Collapse(model);
            }
            else
            {
                this.Expand(model);
            }
        }

        private bool CanExpand(object model)
        {
            return this.CanExpandGetter != null && this.CanExpandGetter(model);
        }

        /// <summary>Lists the roots and, below each expanded branch, its children, depth first.</summary>
        private void Rebuild()
        {
            var rows = new List<object>();
            this.m_levels.Clear();
            foreach (object root in this.m_roots)
            {
                this.AddRows(root, 0, rows);
            }
            this.ShowModels(rows);
        }

        private void AddRows(object model, int level, List<object> rows)
        {
            if (this.m_levels.ContainsKey(model))
            {
                // a model shown twice would make the rows ambiguous; a cycle would never end
                return;
            }
            rows.Add(model);
            this.m_levels[model] = level;
            if (!this.m_expanded.Contains(model) || this.ChildrenGetter == null)
            {
                return;
            }
            IEnumerable children = this.ChildrenGetter(model);
            if (children == null)
            {
                return;
            }
            foreach (object child in children)
            {
                this.AddRows(child, level + 1, rows);
            }
        }
    }
}
