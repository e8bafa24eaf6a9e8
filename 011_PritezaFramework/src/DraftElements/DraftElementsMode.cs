namespace Priteza.Framework.DraftElements
{
	/// <summary>
	/// Standard is 0 and so is the default value of the enum.
	/// </summary>
	public enum DraftElementsMode
	{
		Standard = 0,
		Local = 1,
		// Editing the draft of a view through a plan element of the output page.
		Remote = 2,
		// Names the callers use: elements drawn into the draft (and the plan overview with its
		// elevation marks) are the standard mode, elements of the current project page the local one.
		Draft = Standard,
		Overview = Standard,
		Project = Local,
	}
}
