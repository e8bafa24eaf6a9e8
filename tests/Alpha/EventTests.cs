/*
 * Checks the Alpha event plumbing. EventBus hands each pushed event only to the handlers
 * subscribed at that moment. WeakEvent ties each listener to an owner's WeakEventHandle and drops
 * it when the subscription or the handle lets go. LinkedList2 lets a walk over its nodes remove
 * the current node. MultiDisposable disposes every child even when some throw, then reports the
 * failures together. The private helpers stand in for the real types: TestEvent is a bare event,
 * Listener records the values it receives, Owner supplies a handle, and Disposable runs a given
 * action.
 */
using System;
using System.Collections.Generic;
using Alpha;
using Xunit;

namespace Program.Tests.Alpha
{
    public class EventTests
    {
        /// <summary>
        /// An empty event type; the bus test compares events by identity only.
        /// </summary>
        private class TestEvent : IEvent
        {
        }

        private interface IListener
        {
            void Changed(int value);
        }

        private class Listener : IListener
        {
            public readonly List<int> Values = new List<int>();

            public void Changed(int value)
            {
                Values.Add(value);
            }
        }

        /// <summary>
        /// Each owner gets its own fresh handle. The event records subscriptions against it, and
        /// UnsubscribeAll or Dispose on it affects only that owner's listeners.
        /// </summary>
        private class Owner : IWeakEventHandleOwner
        {
            public WeakEventHandle Handle { get; } = new WeakEventHandle();
        }

        [Fact]
        public void EventBusHandsEachPushedEventToTheCurrentSubscribers()
        {
            var bus = new EventBus();
            var first = new TestEvent();
            // This event is pushed before any handler exists and is never delivered later, so the
            // bus does not replay past events.
            bus.PushEvent(first);

            var received = new List<IEvent>();
            Action<IEvent> handler = received.Add;
            bus.EventPushed += handler;
            // Pushing through the IEventSink interface reaches the same subscribers as pushing on
            // the bus directly.
            IEventSink sink = bus;
            var second = new TestEvent();
            sink.PushEvent(second);
            bus.EventPushed -= handler;
            // This push comes after the handler is removed, so only the second event is received.
            bus.PushEvent(new TestEvent());

            Assert.Equal(new IEvent[] { second }, received);
        }

        [Fact]
        public void WeakEventRaisesToSubscribersUntilTheyUnsubscribe()
        {
            var changed = new WeakEvent<IListener>();
            int plainRaises = 0;
            // The plain Raised delegate fires on every Raise, whoever is subscribed, so it counts
            // all three.
            changed.Raised += () => plainRaises++;
            var owner1 = new Owner();
            var owner2 = new Owner();
            var listener1 = new Listener();
            var listener2 = new Listener();
            // There are two ways to subscribe: the owner-side extension, which returns an
            // IDisposable, and Subscribe on the event.
            IDisposable subscription1 = owner1.SubscribeTo(changed, listener1);
            changed.Subscribe(owner2, listener2);

            changed.Raise(l => l.Changed(1));
            // Disposing this subscription removes listener1 only, so it sees 1 while listener2
            // also sees 2.
            subscription1.Dispose();
            changed.Raise(l => l.Changed(2));
            // UnsubscribeAll on owner2's handle removes listener2, so the third raise reaches no
            // listener.
            owner2.Handle.UnsubscribeAll();
            changed.Raise(l => l.Changed(3));

            Assert.Equal(new[] { 1 }, listener1.Values);
            Assert.Equal(new[] { 1, 2 }, listener2.Values);
            Assert.Equal(3, plainRaises);
            // After both removals, the event has no subscribers and the handle lists nothing
            // attached.
            Assert.Equal(0, changed.GetSubscribersCount());
            Assert.Empty(owner2.Handle.GetAttached());

            // A handle disposed while still subscribed is an error at the next raise.
            changed.Subscribe(owner1, listener1);
            owner1.Handle.Dispose();
            Assert.Throws<InvalidOperationException>(() => changed.Raise(l => l.Changed(4)));
        }

        [Fact]
        public void LinkedList2LetsTheWalkRemoveTheCurrentNode()
        {
            var list = new LinkedList2<int>();
            list.AddTail(2);
            list.AddTail(3);
            list.InsertHead(1);
            list.AddTail(4);

            // Removing the node the walk is on does not stop the iteration, so both 2 and 4 are
            // removed in one pass.
            foreach (var node in list.Nodes)
            {
                if (node.Item % 2 == 0)
                    list.Remove(node);
            }

            // Count and LastNode stay right after the removals, and the new tail goes after 3.
            list.AddTail(5);
            Assert.Equal(new[] { 1, 3, 5 }, list);
            Assert.Equal(3, list.Count);
            Assert.Equal(5, list.LastNode.Item);
        }

        [Fact]
        public void MultiDisposableDisposesEveryChildAndReportsAllFailures()
        {
            var disposed = new List<int>();
            // The second and fourth children throw when disposed.
            var multi = new MultiDisposable(
                new Disposable(() => disposed.Add(1)),
                new Disposable(() => throw new InvalidOperationException("first")),
                new Disposable(() => disposed.Add(3)),
                new Disposable(() => throw new InvalidOperationException("second")));

            var error = Assert.Throws<AggregateException>(() => multi.Dispose());

            // Children 1 and 3 still ran after the first failure, and both failures are collected
            // into one AggregateException.
            Assert.Equal(new[] { 1, 3 }, disposed);
            Assert.Equal(2, error.InnerExceptions.Count);
            // A null child is rejected when the MultiDisposable is built, not when it is disposed.
            Assert.Throws<ArgumentNullException>(() => new MultiDisposable(new Disposable(() => { }), null));
        }

        private class Disposable : IDisposable
        {
            private readonly Action onDispose;

            public Disposable(Action onDispose)
            {
                this.onDispose = onDispose;
            }

            public void Dispose()
            {
                onDispose();
            }
        }
    }
}
