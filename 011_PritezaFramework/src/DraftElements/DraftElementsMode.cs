namespace Priteza.Framework.DraftElements
{
	/// <summary>
	/// Standard is 0 and so is the default value of the enum.
	/// </summary>
	public enum DraftElementsMode
	{
		Standard = 0,
		Local = 1,
	}
}
