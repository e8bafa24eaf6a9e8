namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Každener s nástroji by měl implementovat tento interface
	/// </summary>
    public interface IToolManager
	{
		/// <summary>
		/// Returns the tool that currently takes input.
		/// </summary>
		ITool GetActiveTool(); 
	}
}
