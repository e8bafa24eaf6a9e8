namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Serializes types the Serializer does not handle itself. Each member returns null or false
	/// for a type it does not know, so the next serializer can try.
	/// </summary>
	public interface ICustomSeriaizer
	{
		ArchiveNode ToArchiveNode(object o, string nodeName);

		bool ToStringValue(ref object o);

		bool InitObject(ref object o, ArchiveNode node);
	}
}
