/*
 * Wraps a string translator as a resource whose descriptor is "str_" plus the given id, so id 42
 * becomes "str_42". Strings is an adapter holding a copy of the translator's entries taken at
 * construction. Setting an entry through the adapter's indexer raises ItemChanged, which
 * UpdateStateFromStringList writes straight to the translator, while UpdateStringList copies every
 * adapter entry to the translator at once. The archive stores each translator key as a sub node,
 * and reading it writes into the translator only, leaving the adapter's copy as it was.
 */
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class StringResource : Resource
	{
		private const string GlobalPrefix = "str_";

		private AbstractStringTranslator m_translator;

		private AbstractStringTranslator Translator{get{return m_translator;}}

		private StringResource(AbstractStringTranslator translator, IModule module, ResourceDescriptor descriptor, string designName, string designDescription):base(module,descriptor,designName,designDescription)
		{
			m_translator=translator;
			StringList selecton=new AbstractStringListTranslatorAdapter(translator);
			selecton.ItemChanged+=new ItemChangedDelegate(UpdateStateFromStringList);
			this.SetStrings(selecton);
	 	}

		public StringResource(AbstractStringTranslator translator, IModule module, string descriptor, string designName, string designDescription):this(translator,module,new ResourceDescriptor(GlobalPrefix+descriptor),designName,designDescription){}
		public StringResource(AbstractStringTranslator translator, IModule module, int descriptor, string designName, string designDescription):this(translator,module,descriptor.ToString(),designName,designDescription){}

		protected override void StoreStateToArchive(ArchiveNode node)
		{
			foreach(string key in Translator.Keys)
				node.SubNodes.Add(key,Translator[key]);
		}

		public override void ReadStateFromArchive(ArchiveNode node)
		{
			foreach(ArchiveNode subNode in node.SubNodes)
				Translator[subNode.Name]=subNode.Value;
		}

		public override void UpdateStringList()
		{
			((AbstractStringListTranslatorAdapter) Strings).UpdateToTranslator();
		}

		private void UpdateStateFromStringList(object sender, string key, string value)
		{
			Translator[key]=value;
		}

		private class AbstractStringListTranslatorAdapter : StringList
		{
			private AbstractStringTranslator m_translator;
			public AbstractStringListTranslatorAdapter(AbstractStringTranslator translator):base()
			{
				// The table is filled directly, so no ItemChanged fires while the copy is made.
				foreach(string key in translator.Keys)
					this.Strings.Add(key,translator[key]);
				m_translator=translator;
			}

			internal void UpdateToTranslator()
			{
				foreach(string key in this.Keys)
					m_translator[key]=this[key];
			}
		}
	}
}
