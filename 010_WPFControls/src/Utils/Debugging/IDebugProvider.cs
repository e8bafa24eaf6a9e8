using System.Windows;

namespace WPFControls.Utils.Debugging
{
	/// <summary>
	/// When a debug provider's page in the state debugger is refreshed.
	/// </summary>
	public enum UpdateInitiateType
	{
		None,
		Timer,
		OnHover,
		OnTextChanged,
		OnDirect,
	}

	/// <summary>
	/// A source of internal state shown as one tab of the state debugger: its header, the control
	/// that shows the state, and when that page is refreshed.
	/// </summary>
	public interface IDebugProvider
	{
		string Header { get; }

		UpdateInitiateType UpdateInitiateType { get; }

		FrameworkElement GetControl();
	}
}
