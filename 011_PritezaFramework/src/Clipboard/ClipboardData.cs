/*
 * Holds a serializable object for clipboard use and rejects null with ArgumentNullException; Clone
 * wraps the copy that Copier.SerializationClone makes of the held object.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Framework.UI.Auxiliary;
using System.Windows.Forms;

namespace Priteza.Framework.Clipboard
{
    public class ClipboardData : IClipboardData, ICloneable
    {
        /// <summary>
        /// Set only in the constructor, so Object is never null.
        /// </summary>
        ISerializable _object;
        public ClipboardData(ISerializable obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            _object = obj;
        }

        #region IClipboardData Members

        public ISerializable Object
        {
            get { return _object; }
        }

        #endregion
        #region ICloneable Members

        public object Clone()
        {
            return new ClipboardData(Copier.SerializationClone<ISerializable>(Object));
        }

        #endregion
    }
}
