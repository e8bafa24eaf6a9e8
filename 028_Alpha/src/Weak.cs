/*
 * Typed wrapper over System.WeakReference, plus a factory method that infers the type argument.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Alpha
{
    public static class Weak
    {
        public static WeakReference<T> Reference<T>(T item) where T: class
        {
            return new WeakReference<T>(item);
        }
    }

    /// <summary>
    /// Reference which is tracking resurrection by default.
    /// </summary>
    public class WeakReference<T>:WeakReference where T: class
    {
        /// <summary>
        /// Passes to the single-argument base constructor. The two-argument form lets the caller
        /// choose resurrection tracking.
        /// </summary>
        public WeakReference(T target) : base(target)
        {
        }

        public WeakReference(T target, bool trackResurrection) : base(target, trackResurrection)
        {
        }

        protected WeakReference(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Hides the base Target with a typed view that returns null once the target is collected.
        /// </summary>
        public new T Target
        {
            get { return (T) base.Target; }
            set { base.Target = value;  }
        }
    }
}
