/*
 * Maps archive nodes to archive nodes on a DictionaryBase Hashtable; the getter yields null for a
 * missing key, Add throws on a duplicate key, and the indexer setter overwrites.
 */
using System.Collections;

namespace Priteza.Framework.Archive
{
	public class ArchiveNodeMap : DictionaryBase 
	{
		public ArchiveNodeMap()
		{
		}

		/// <summary>
		/// Indexer method
		/// </summary>
		public ArchiveNode this[ArchiveNode node]
		{
			get
			{
				return (ArchiveNode) this.Dictionary[node];
			}
			set
			{
				this.Dictionary[node] = value;
			}
		}
	
		public void Add(ArchiveNode key, ArchiveNode value)
		{
			this.Dictionary.Add(key, value);
		}
	}
}
