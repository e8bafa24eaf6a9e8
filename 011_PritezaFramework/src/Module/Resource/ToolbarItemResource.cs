/*
 * Wraps a toolbar item as a resource whose descriptor is "toolbaritem_" plus the id, with a string
 * list of two keys, "text" and "hint". Setting either key through the list's indexer raises
 * ItemChanged, which PritezaToolbarItem_OnChanged copies onto the item. UpdateStringList copies
 * the item's values into the list the same way, so they flow back to the item unchanged. The
 * archive stores text and hint as sub nodes.
 */
using System;

using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class ToolbarItemResource:Resource
	{
		private const string TextTag = "text";
		private const string HintTag = "hint";

		private const string GlobalPrefix = "toolbaritem_";

		private PritezaToolbarItem m_toolbarItem;

		private ToolbarItemResource(PritezaToolbarItem toolbarItem, IModule module, ResourceDescriptor descriptor, string designName, string designDescription):base(module,descriptor,designName,designDescription)
		{
			// This check runs only after the base constructor has already validated the other
			// arguments.
			if(toolbarItem==null)
				throw new ArgumentNullException("toolbaritem");

			m_toolbarItem=toolbarItem;
			AddStringResources();
		}

		public ToolbarItemResource(PritezaToolbarItem toolbarItem, IModule module, string descriptor, string designName, string designDescription):this(toolbarItem,module,new ResourceDescriptor(GlobalPrefix+descriptor),designName,designDescription){}
		public ToolbarItemResource(PritezaToolbarItem toolbarItem, IModule module, int descriptor, string designName, string designDescription):this(toolbarItem,module,descriptor.ToString(),designName,designDescription){}

		private void AddStringResources()
		{
			// Add all strings of the control to the StringResource
			StringList strings = new StringList();
			// Both entries are seeded through the Hashtable directly, so no ItemChanged fires
			// during construction.
			strings.Strings[TextTag]=m_toolbarItem.Text;
			strings.Strings[HintTag]=m_toolbarItem.Hint;
			strings.ItemChanged+=new ItemChangedDelegate(PritezaToolbarItem_OnChanged);
			this.SetStrings(strings);
		}

		public PritezaToolbarItem ToolbarItem{get{return m_toolbarItem;}}

		public override void UpdateStringList()
		{
			this.GetStrings()[TextTag]=ToolbarItem.Text;
			this.GetStrings()[HintTag]=ToolbarItem.Hint;
		}

		private void PritezaToolbarItem_OnChanged(object sender, string key, string text)
		{
			switch(key)
			{
				case TextTag:
					m_toolbarItem.Text=text;
					break;
				case HintTag:
					m_toolbarItem.Hint=text;
					break;
				default:
					// Any key other than "text" or "hint" throws here, including one brought in
					// through SetNewValues.
					throw new InvalidOperationException("unexpected key value "+key);
			}
		}

		protected override void StoreStateToArchive(ArchiveNode node)
		{
			node.SubNodes.Add(TextTag,this.ToolbarItem.Text);
			node.SubNodes.Add(HintTag,this.ToolbarItem.Hint);
		}

		public override void ReadStateFromArchive(ArchiveNode node)
		{
			// A missing sub node leaves that property unchanged; the string list is not refreshed
			// by reading.
			ArchiveNode archiveNode=node.SubNodes.GetFirstNode(TextTag);
			if(archiveNode!=null)
				this.ToolbarItem.Text=archiveNode.Value;

			archiveNode=node.SubNodes.GetFirstNode(HintTag);
			if(archiveNode!=null)
				this.ToolbarItem.Hint=archiveNode.Value;
		}
	}
}
