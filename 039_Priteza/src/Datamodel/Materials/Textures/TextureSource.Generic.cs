/*
 * Equality base for texture sources: Equals admits only objects of exactly the same runtime type,
 * so each subclass's EqualsImpl can cast without further checks.
 */
using System;

namespace Priteza.Datamodel.Materials.Textures
{    
    public abstract class TextureSource<T> : TextureSource, IEquatable<TextureSource<T>>
        where T : TextureSource<T>
    {
        protected abstract bool EqualsImpl(T other);
        protected abstract int GetHashCodeImpl();

        #region Implementation of IEquatable<TextureSource<T>>

        /// <summary>
        /// Routes to the object override so both paths share the same type test.
        /// </summary>
        bool IEquatable<TextureSource<T>>.Equals(TextureSource<T> other)
        {
            return Equals(other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return EqualsImpl((T) obj);
        }

        /// <summary>
        /// Subclasses must keep GetHashCodeImpl consistent with EqualsImpl.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCodeImpl();
        }
        #endregion
    }
}
