using System;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Wrapper class to pass trackbar draw event arguments
    /// </summary>
    public class TrackBarDrawItemEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only after construction; the Graphics is only borrowed from the caller and not
        /// disposed here.
        /// </summary>
        private System.Drawing.Rectangle bounds;
        private System.Drawing.Graphics graphics;
        private TrackBarItemState state;

        /// <summary>
        /// Initializes a new instance of TrackBarDrawItemEventArgs class
        /// </summary>
        /// <param name="graphics">The graphics surface that will be drawn onto</param>
        /// <param name="bounds">The item rectangle that will be drawn into</param>
        /// <param name="state">Visio state of the item. Hot, highlight, disabled, etc</param>
        public TrackBarDrawItemEventArgs(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, TrackBarItemState state)
        {
            this.graphics = graphics;
            this.bounds = bounds;
            this.state = state;
        }

        /// <summary>
        /// Gets the item rectangle that will be drawn into
        /// </summary>
        public System.Drawing.Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        /// <summary>
        /// Gets the graphics surface that will be drawn onto
        /// </summary>
        public System.Drawing.Graphics Graphics
        {
            get
            {
                return this.graphics;
            }
        }

        /// <summary>
        /// Gets visio state of the item. Hot, highlight, disabled, etc
        /// </summary>
        public TrackBarItemState State
        {
            get
            {
                return this.state;
            }
        }
    }
}
