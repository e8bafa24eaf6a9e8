using System;

namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// Event data for the <see cref="Scene.EditEnded"/> event.
    /// </summary>
    public class EditEndedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="EditEndedEventArgs"/> class.</summary>
        /// <param name="significantChanges">
        /// Indicates whether or not during editing significant changes (such as new added geometry) to the scene were made.
        /// </param>
        /// 
        public EditEndedEventArgs(bool significantChanges)
        {
            // Only reported to subscribers; Scene clears its cache either way.
            SignificantChanges = significantChanges;
        }

        /// <summary>
        /// Indicates whether or not during editing significant changes (such as new added geometry) to the scene were made.
        /// </summary>
        public bool SignificantChanges { get; private set; }
    }
}
