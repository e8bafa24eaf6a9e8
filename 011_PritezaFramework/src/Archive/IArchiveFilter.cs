namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Makes a new archive holding the part of an archive that the filter selects.
	/// </summary>
	public interface IArchiveFilter
	{
		Archive Filter(Archive archive);
	}
}
