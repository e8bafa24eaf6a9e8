namespace Priteza.Framework.Module.Operations
{
	/// <summary>
	/// The delegate of an operation.
	/// </summary>
	public delegate object OperationHandler(params object[] parameters);
}
