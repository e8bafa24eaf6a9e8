namespace MelneNix
{
	/// <summary>
	/// The viewer application as its controls reach it: the main window, which sets itself here
	/// when it is made.
	/// </summary>
	internal static class PritezaApp
	{
		internal static IMainWindow mainWindow;

		internal interface IMainWindow
		{
			/// <summary>Closes the panel of the animation (viewpoints and speed).</summary>
			void CloseAnimationSpeedPanel();
		}
	}
}
