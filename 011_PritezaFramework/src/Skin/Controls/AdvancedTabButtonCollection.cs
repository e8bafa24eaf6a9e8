using System;
using System.Windows.Forms;
using System.Collections;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for AdvancedTabButtonCollection.
	/// </summary>
	public class AdvancedTabButtonCollection : CollectionBase
	{
		
		private ViewPanelTabControl m_owner = null;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner"></param>
		internal AdvancedTabButtonCollection(ViewPanelTabControl owner)
		{
			m_owner = owner;
		}

		private ViewPanelTabControl Owner
		{
			get { return m_owner; }
		}

		public AdvancedTabButton this [int i]
		{
			get { return (AdvancedTabButton) (this.List[i]); }
		}

		/// <summary>
		/// Add new TaskButton in collection.
		/// </summary>
		/// <param name="button"></param>
		public void Add(AdvancedTabButton button)
		{
			List.Add(button);
		}

        /// <summary>
        /// Remove TaskButton from collection.
        /// </summary>
        /// <param name="button"></param>
        public void Remove(AdvancedTabButton button)
        {
            List.Remove(button);
        }

		protected override void OnClear()
		{
			base.OnClear ();
			// The collection is already cleared by the base call here, so the loop below has no
			// buttons left to unhook.
			Owner.ButtonsPanel.Controls.Clear();
            foreach (Object obj in this)
            {
                ((AdvancedTabButton)obj).Click -= new System.EventHandler(button_Click);
            }
		}

		protected override void OnRemove(int index, Object value)
		{
			base.OnRemove (index, value);
			AdvancedTabButton button = (AdvancedTabButton) value;
			button.Parent = null;
			// The click handler is removed so a removed button can no longer switch the owner's
			// view.
			button.Click -= new System.EventHandler(button_Click);
		}

		protected override void OnInsert(int index, object value)
		{
			base.OnInsert (index, value);
			AdvancedTabButton button = (AdvancedTabButton) value;

			Owner.ButtonsPanel.SuspendLayout();
			button.Parent = Owner.ButtonsPanel;

			// Docked controls lay out in reverse child order, so the index is mirrored to keep
			// buttons left to right in collection order.
			int ind = this.Count - index;
			Owner.ButtonsPanel.Controls.SetChildIndex(button, ind);

			button.Dock = DockStyle.Left;
			// Each button is docked left with a fixed width of 64 px.
			button.Width = 64;
            Owner.ButtonsPanel.ResumeLayout();

			button.Click += new System.EventHandler(button_Click);
		}

		/// <summary>
		/// Switches the owner to the view panel of the clicked button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_Click(Object sender, EventArgs e)
		{
		    var button = (AdvancedTabButton) sender;

		    // Setting CurrentName switches the shown view; the current panel may be null
		    // afterwards, hence the null check.
		    Owner.Panels.CurrentName = button.ViewPanelName;
            Owner.Panels.CurrentViewPanel?.Update();
        }
	}
}
