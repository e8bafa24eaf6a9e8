/*
 * Holds one container's named children and its current child, and reports additions and show/hide
 * changes back to that container.
 */
using System.Collections;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
	public class ViewPanelMap:DictionaryBase
	{
		private ViewPanelContainer m_Container;

		internal ViewPanelMap(ViewPanelContainer container)
		{
			m_Container = container;
		}

		private ViewPanelContainer Container { get { return m_Container; } }

		public ViewPanel this[string name]
		{
			get{return (ViewPanel)(InnerHashtable[name]);}
		}

		/// <summary>
		/// A ViewPanelGroup already stored under the name is replaced by the new panel, which must
		/// then be a container and receives the group's panels. Groups are never announced to the
		/// owner.
		/// </summary>
		public void Add(string name, ViewPanel panel)
		{
			CheckName(name);
			ViewPanelGroup pg = InnerHashtable[name] as ViewPanelGroup;
			if (pg != null)
			{
				pg.Register((ViewPanelContainer)panel);
				InnerHashtable[name] = panel;
			}
			else
				InnerHashtable.Add(name, panel);

			if (!(panel is ViewPanelGroup))
				Container.NotifyAddPanel(name, panel);
		}

		internal static void CheckName(string name)
		{
		}

		public ViewPanel CurrentViewPanel
		{ 
			get
			{
				if (CurrentName == null)
					return null;
				else
					return this[CurrentName];
			}
		}

		private string m_CurrentName;
		/// <summary>
		/// Only a real change acts: the old panel is hidden first, and the new one is shown only
		/// while the owner is current.
		/// </summary>
		public string CurrentName
		{
			get{return m_CurrentName;}
			set
			{
				if (CurrentName != value)
				{
					if (CurrentViewPanel != null)
						Container.NotifyHidePanel(CurrentName, CurrentViewPanel);

					m_CurrentName = value;
					if (Container.IsCurrent)
						Container.NotifyShowPanel(CurrentName, CurrentViewPanel);
				}
			}
		}

		public ICollection Names
		{
			get{ return InnerHashtable.Keys; }
		}

		public ICollection Values
		{ 
			get{ return InnerHashtable.Values; }
		}
	}
}
