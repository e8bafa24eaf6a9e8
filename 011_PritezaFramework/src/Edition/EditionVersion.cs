/*
 * Holds an edition version's name, which ToString returns, and an archive node that callers may
 * set and read later; the class is marked serializable.
 */
using System;
using Priteza.Framework.Archive;

namespace Priteza.Framework.Edition
{
	/// <summary>
	/// Class describes Edition version
	/// </summary>
	[Serializable]
	public class EditionVersion
	{
		public EditionVersion(string name)
		{
			this.name = name;
		}

		private string name;
		public string Name { get { return name; } }

		public override string ToString()
		{
			return Name;
		}

		private ArchiveNode _archiveNode;
		public ArchiveNode ArchiveNode { get { return _archiveNode; } set { _archiveNode = value; } }
	}
}
