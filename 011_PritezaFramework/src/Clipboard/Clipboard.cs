using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.Clipboard
{
    /// <summary>
    /// What the program's clipboard holds: one serializable object of the document.
    /// </summary>
    public interface IClipboardData
    {
        ISerializable Object { get; }
    }

    /// <summary>
    /// The program's own clipboard for copying and pasting document objects. It holds one item at
    /// a time; the Windows clipboard is not involved.
    /// </summary>
    public static class Clipboard
    {
        private static IClipboardData data;

        /// <summary>
        /// Replaces what the clipboard holds; null empties it.
        /// </summary>
        public static void SetData(IClipboardData clipboardData)
        {
            data = clipboardData;
        }

        /// <summary>
        /// The item itself, for looking at it; null when the clipboard is empty.
        /// </summary>
        public static IClipboardData GetDataReference()
        {
            return data;
        }

        /// <summary>
        /// A copy of the item, so every paste gets its own objects; null when the clipboard is
        /// empty.
        /// </summary>
        public static IClipboardData GetData()
        {
            ICloneable cloneable = data as ICloneable;
            return cloneable != null ? (IClipboardData)cloneable.Clone() : data;
        }

        /// <summary>
        /// The type of the object held, or null when the clipboard is empty.
        /// </summary>
        public static Type GetObjectType()
        {
            if (data == null || data.Object == null)
            {
                return null;
            }
            return data.Object.GetType();
        }
    }
}
