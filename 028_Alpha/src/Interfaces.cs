/*
 * Small contracts used by the list, matcher and weak event code: cloning, event pushing, carried
 * items, linked nodes and weak event handle ownership.
 */
using System;

namespace Alpha
{
    public interface ICloneable<T>
    {
        T Clone();
    }

    public interface IEventSink
    {
        void PushEvent(IEvent busEvent);
    }

    public interface IItemCarrier<T>
    {
        T Item { get; }
    }

    public interface ILinkedListNode<T>
    {
        T Item { get; set; }
        ILinkedListNode<T> Next { get; }
        ILinkedListNode<T> Previous { get; }

        bool IsPseudoNode { get; }
    }

    public interface IWeakEventHandleOwner
    {
        WeakEventHandle Handle { get; }
    }
}
