namespace Priteza.Framework.UI
{
	/// <summary>
	/// Windows messages that the views look for in WndProc.
	/// </summary>
	public enum WinMessages
	{
		WM_KEYDOWN = 0x0100,
		WM_HSCROLL = 0x0114,
		WM_VSCROLL = 0x0115
	}
}
