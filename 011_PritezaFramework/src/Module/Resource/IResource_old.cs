/*
 * Resource contract that reports its descriptor and its design name and description, and
 * round-trips its content through an ArchiveNode.
 */
using Priteza.Framework.Archive;
using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public interface IResource_old
	{
		ResourceDescriptor GetDescriptor();

		string GetDesignName();
		string GetDesignDescription();

		ArchiveNode ToArchiveNode();
		void InitFromArchiveNode(ArchiveNode node);
	}
}
