/*
 * Serves as the abstract base for a named module resource. It holds the owning module, a
 * descriptor, a design-time name and description, and a string list that subclasses install with
 * SetStrings. StoreState writes a "resource" node carrying the descriptor string as its "id"
 * attribute, then lets the subclass add its content through StoreStateToArchive.
 * ReadStateFromArchive and UpdateStringList are left to subclasses.
 */
using System;
using System.Security.Cryptography;

using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public abstract class Resource
	{
		internal const string Tag = "resource";
		internal const string ID = "id";	

		private IModule m_module;
		private string m_designName;
		private string m_designDescription;
		
		protected ResourceDescriptor m_descriptor;

		private IStringList m_strings;

		public abstract void UpdateStringList();

		protected abstract void StoreStateToArchive(ArchiveNode node);

		public abstract void ReadStateFromArchive(ArchiveNode node);

		/// <summary>
		/// All four arguments are required; a null one throws ArgumentNullException naming that
		/// argument.
		/// </summary>
		protected Resource(IModule module,ResourceDescriptor descriptor,string designName,string designDescription)
		{
			if(module==null)
				throw new ArgumentNullException("module");
			if(descriptor==null)
				throw new ArgumentNullException("descriptor");
			if(designName==null)
				throw new ArgumentNullException("designName");
			if(designDescription==null)
				throw new ArgumentNullException("designDescription");

			m_module=module;
			m_descriptor=descriptor;
			m_designName=designName;
			m_designDescription=designDescription;
		}


		protected Resource(IModule module,string descriptor,string designName,string designDescription):this(module,new ResourceDescriptor(descriptor),designName,designDescription){}
		private Resource(IModule module,int descriptor,string designName,string designDescription):this(module,new ResourceDescriptor(descriptor),designName,designDescription){}

		public IModule Module{get{return m_module;}}
		public string DesignName{get{return m_designName;} set{m_designName=value;}}
		public string DesignDescription{get{return m_designDescription;} set{m_designDescription=value;}}

		public ResourceDescriptor Descriptor{get{return m_descriptor;}}

		/// <summary>
		/// Stays null until a subclass calls SetStrings, which refuses null.
		/// </summary>
		public IStringList Strings{get{return m_strings;}}
		protected void SetStrings(IStringList strings)
		{
			if ( strings == null )
				throw new ArgumentNullException("strings");
			m_strings = strings;
		}

		protected IStringList GetStrings()
		{
			return m_strings;
		}	

		public ArchiveNode StoreState()
		{
			ArchiveNode node=new ArchiveNode(Tag);
			// The id attribute is added before StoreStateToArchive runs, so subclasses only add
			// the node's content.
			node.Attributes.Add(ID,Descriptor.ToString());
			StoreStateToArchive(node);
			return node;
		}

		/// <summary>
		/// Returns the design name; unlike the constructor, the DesignName setter accepts null.
		/// </summary>
		public override string ToString() { return DesignName; }

		#region Properties 

		/// <summary>
		/// Subclasses may override this; the base reports every resource as used.
		/// </summary>
		public virtual bool Used { get { return true; } }

		#endregion
	}//Resource
}
