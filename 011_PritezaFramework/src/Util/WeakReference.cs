/*
 * Gives System.WeakReference a typed Target and implicit conversions. Converting from T rejects
 * null, and converting back yields null for a null reference or a collected target.
 */
using System;

namespace Priteza.Framework.Util
{
    [Serializable]
    public class WeakReference<T> : WeakReference where T : class
    {
        public WeakReference(T target) : base(target)
        {
        }

        public WeakReference(T target, bool trackResurrection) : base(target, trackResurrection)
        {
        }

        protected WeakReference(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public new T Target
        {
            // Returns null once the target has been collected.
            get { return (T)base.Target; }
            set { base.Target = value; }
        }

        public static implicit operator WeakReference<T>(T target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            return new WeakReference<T>(target);
        }

        public static implicit operator T(WeakReference<T> reference)
        {
            return reference == null ? null : reference.Target;
        }
    }
}
