using System;

namespace Priteza.Framework.Rendering
{
    /// <summary>
    /// Argumenty události progress changed
    /// </summary>
    public class RenderTaskProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Informační text
        /// </summary>
        public string Info { get; private set; }

        /// <summary>
        /// aktuální pozice v procentech v intervalu 0% až 100%
        /// </summary>
        public double Progress { get; private set; }

        /// <summary>
        /// Argumenty události progress changed
        /// </summary>
        /// <param name="info">Informační text</param>
        /// <param name="progress">aktuální pozice v procentech v intervalu 0% až 100%</param>
        public RenderTaskProgressChangedEventArgs(string info, double progress)
        {
            // Progress is taken as given; the 0 to 100 range is not checked here.
            Info = info;
            Progress = progress;
        }
    }
}
