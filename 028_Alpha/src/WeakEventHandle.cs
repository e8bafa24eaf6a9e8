/*
 * Subscription owner for weak events. Its list holds strong references to records, keeping them
 * alive while the handle is reachable. Dispose only sets IsDisposed without detaching anything, so
 * subscriptions stay listed and a later Raise throws until UnsubscribeAll runs.
 */
using System;

namespace Alpha
{
    public class WeakEventHandle : IDisposable
    {
        public bool IsDisposed { get; private set; }

        private readonly LinkedList2<object> attached = new LinkedList2<object>();

        public WeakEventHandle()
        {
            this.IsDisposed = false;
        }

        public System.Collections.Generic.IEnumerable<object> GetAttached()
        {
            // Returns the live list, not a copy. Detach during enumeration still works because
            // LinkedList2 tolerates removal.
            return attached;
        }

        public void Attach(object item)
        {
            attached.AddTail(item);
        }

        public void Detach(object item)
        {
            attached.Remove(item);
        }

        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }
    
    public static class
        WeakEventHandleExtensions
    {
        public static IDisposable SubscribeTo<T>(this IWeakEventHandleOwner handleOwner, WeakEvent<T> e, T subscriber) where T: class
        {
            return e.Subscribe(handleOwner, subscriber);
        }

        public static void UnsubscribeAll(this WeakEventHandle handle)
        {
            WeakEvent.UnsubscribeAll(handle);
        }
    }
}
