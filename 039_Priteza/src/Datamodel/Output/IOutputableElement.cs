namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// Marks an element that can be placed on an output page (draft elements, dimension knots,
	/// page elements).
	/// </summary>
	public interface IOutputableElement
	{
	}
}
