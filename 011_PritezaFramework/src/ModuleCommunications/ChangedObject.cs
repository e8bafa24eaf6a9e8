using System;
using System.Collections.Generic;

namespace Priteza.Framework.ModuleCommunications
{
    /// <summary>
    /// A queued change: which object changed in which aspect, who reported it, and the update
    /// priority of the object's shell. Two changes are the same when they name the same object
    /// and aspect.
    /// </summary>
    public class ChangedObject
    {
        public ChangedObject(object sender, object obj, ChangeAspect aspect, int priority)
        {
            Sender = sender;
            Object = obj;
            Aspect = aspect;
            Priority = priority;
        }

        public object Sender { get; set; }

        public object Object { get; private set; }

        public ChangeAspect Aspect { get; private set; }

        public int Priority { get; private set; }

        public override bool Equals(object obj)
        {
            ChangedObject other = obj as ChangedObject;
            return other != null && ReferenceEquals(other.Object, Object) && other.Aspect == Aspect;
        }

        public override int GetHashCode()
        {
            return (Object == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Object)) ^ (int)Aspect;
        }
    }

    /// <summary>
    /// The changes waiting for the next update.
    /// </summary>
    public class ChangedObjectList : List<ChangedObject>
    {
        /// <summary>
        /// Queues the change unless the same change is already waiting.
        /// </summary>
        public void AddSimilar(ChangedObject changedObject)
        {
            if (!Contains(changedObject))
            {
                Add(changedObject);
            }
        }
    }

    /// <summary>
    /// Orders changes by the update priority of their objects, lowest first.
    /// </summary>
    public class ChangedObjectsComparer : IComparer<ChangedObject>
    {
        public int Compare(ChangedObject x, ChangedObject y)
        {
            return x.Priority.CompareTo(y.Priority);
        }
    }
}
