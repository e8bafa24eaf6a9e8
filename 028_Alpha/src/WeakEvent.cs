/*
 * Event whose subscriber list holds only weak references to subscription records, while each
 * WeakEventHandle holds those records strongly, so a subscription lives as long as its handle is
 * reachable. Subscribe creates a record, adds a weak reference to it to the event's list and
 * attaches the record to the handle. Raise walks the list, drops dead entries and invokes the
 * rest. Disposing the returned object, or calling UnsubscribeAll on the handle, removes entries
 * from both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alpha
{
    public abstract class WeakEvent
    {
        protected interface IAttached
        {
            WeakEvent Event { get; }
        }

        protected abstract void UnsubscribeAllImpl(WeakEventHandle handle);

        /// <summary>
        /// Each attached record names its event, and that event removes every record of this handle
        /// belonging to it. Later records of the same event therefore find nothing left to remove.
        /// </summary>
        public static void UnsubscribeAll(WeakEventHandle handle)
        {
            foreach (object attached in handle.GetAttached())
            {
                ((IAttached)attached).Event.UnsubscribeAllImpl(handle);
            }
        }
    }

    public sealed class WeakEvent<T> : WeakEvent where T: class
    {
        private readonly LinkedList2<WeakReference<Attached>> subscribers = new LinkedList2<WeakReference<Attached>>();
        
        public event Action Raised;
        
        private void RaiseCommon()
        {
            Action raised = this.Raised;
            if (raised != null)
            {
                raised();
            }
        }

        public int GetSubscribersCount()
        {
            // trim collected subscribers
            foreach (ILinkedListNode<WeakReference<Attached>> node in subscribers.Nodes)
            {
                // Removing the current node is allowed because LinkedList2 keeps the removed
                // node's Next link.
                if (node.Item.Target == null)
                {
                    subscribers.Remove(node);
                }
            }

            return subscribers.Count;
        }

        public void Raise(Action<T> invoke)
        {
            // Raised fires before any subscriber, even when the list is empty.
            RaiseCommon();

            foreach (ILinkedListNode<WeakReference<Attached>> node in subscribers.Nodes)
            {            
                Attached attached = node.Item.Target;

                if (attached == null)
                {
                    subscribers.Remove(node);
                    continue;
                }

                // A live record whose handle was disposed but not unsubscribed makes Raise throw,
                // which stops the remaining subscribers from being invoked.
                if (attached.Handle.IsDisposed)
                {
                    throw new InvalidOperationException();
                }

                invoke(attached.Subscriber);
            }
        }

        /// <summary>
        /// The record is what the handle keeps alive, and Subscriber is held strongly through it.
        /// </summary>
        private class Attached: IAttached
        {
            public readonly T Subscriber;
            public readonly WeakEventHandle Handle;
            public readonly WeakEvent<T> Parent;

            public Attached(T subscriber, WeakEventHandle handle, WeakEvent<T> parent)
            {
                this.Subscriber = subscriber;
                this.Handle = handle;
                this.Parent = parent;
            }

            public WeakEvent Event => Parent;
        }

        public IDisposable Subscribe(WeakEventHandle handle, T subscriber)
        {
            Attached record = new Attached(subscriber, handle, this);
            WeakReference<Attached> recordRef = Weak.Reference(record);
            subscribers.AddTail(recordRef);
            handle.Attach(record);
            return new Unsubscriber(recordRef, this);
        }

        public IDisposable Subscribe(IWeakEventHandleOwner handleOwner, T subscriber)
        {
            return Subscribe(handleOwner.Handle, subscriber);
        }
        
        class Unsubscriber: IDisposable
        {
            private readonly WeakReference<Attached> recordReference;
            private readonly WeakEvent<T> eventBase;

            public Unsubscriber(WeakReference<Attached> recordReference, WeakEvent<T> eventBase)
            {
                this.recordReference = recordReference;
                this.eventBase = eventBase;
            }

            public void Dispose()
            {
                // Remove matches by Equals, which for a WeakReference is identity, so only this
                // subscription's node is removed. A missing node is ignored.
                eventBase.subscribers.Remove(recordReference);
                // A collected record means its handle had already let go of it.
                Attached record = recordReference.Target;
                if (record != null)
                {
                    record.Handle.Detach(record);
                }
            }
        }

        protected override void UnsubscribeAllImpl(WeakEventHandle handle)
        {
            foreach (object attachedObject in handle.GetAttached())
            {
                IAttached attached = (IAttached) attachedObject;
                
                if (!ReferenceEquals(attached.Event, this))
                {
                    continue;
                }

                // First throws InvalidOperationException if no subscriber node holds this record.
                ILinkedListNode<WeakReference<Attached>> node = subscribers.Nodes.First(e => ReferenceEquals(e.Item.Target, attached));
                subscribers.Remove(node);
                handle.Detach(attached);
            }
        }
    }
}
