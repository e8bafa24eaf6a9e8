using System;

namespace Priteza.Framework.UI.Tools.Select
{
    /// <summary>
    /// This exception is thrown when an object cannot be added to the selection.
    /// The object is not connected to any Room.
    /// </summary>
    public sealed class LostObjectException:ApplicationException
    {
        /// <summary>
        /// Message.
        /// </summary>
        public override string Message => "The object is not connected to any room";
    }
}
