using System.Windows.Forms;
using Priteza.Framework.Module;
// ReSharper disable InconsistentNaming
// ReSharper disable EventNeverSubscribedTo.Global

namespace Priteza.Framework.ScreenSaver
{
	/// <summary>
	/// A screensaver draws on the control passed to Init. StartAnimation and StopAnimation switch
	/// the drawing on and off, and IsRunning reflects that state.
	/// </summary>
	public interface IScreenSaver
	{
		/// <summary>
		/// Human readable name of the screen saver
		/// </summary>
		string Name { get; }
        
		/// <summary>
		/// Returns GUID of the screen saver.
		/// </summary>
		string GUID { get; }
        
		/// <summary>
		/// Setups the control on which screens saver will draw images.
		/// </summary>
		/// <param name="control"></param>
		void Init(Control control);
        
		/// <summary>
		/// Starts drawing on the control.
		/// </summary>
		void StartAnimation();
        
		/// <summary>
		/// Stops drawing on the control.
		/// </summary>
		void StopAnimation();

        /// <summary>
        /// Indicates if screensaver is running.
        /// </summary>
	    bool IsRunning { get; }

        /// <summary>
		/// Shows the dialog used to set-up screensaver.
		/// </summary>
		void ShowSettingsDialog();

        /// <summary>
        /// Shows the dialog used to set-up screensaver.
        /// </summary>
        void ShowSettingsDialog(Form form);
        
	    /// <summary>
	    /// Moves on to the next image.
	    /// </summary>
	    void Next();

        /// <summary>
        /// Goes back to the previous image.
        /// </summary>
        void Prev();

		/// <summary>
		/// Specifies, if the screen saver checks for mode before showing images.
		/// </summary>
		LivingWallMode RequiredMode { get; }
	}
}
