/*
 * Doubly linked list with a pseudo head node, built so nodes can be removed while the list is
 * being enumerated. Removal unlinks a node from its neighbours but leaves the node's own Next and
 * Previous untouched. An enumerator standing on a removed node can therefore still step forward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alpha
{
    /// <summary>
    /// Linked list which offers immunity from concurrent modification (i.e. you can remove a node while iterating).
    /// Useful with WeakEvent.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class LinkedList2<T> : IEnumerable<T>
    {
        private int count;

        public ILinkedListNode<T> HeadNode => head;

        public ILinkedListNode<T> FirstNode => head.Next;

        public ILinkedListNode<T> LastNode => tail;

        private readonly LinkedListNode2<T> head;
        LinkedListNode2<T> tail;

        public LinkedList2()
        {
            // The head sentinel is never counted or enumerated. In an empty list tail equals head,
            // so AddTail can always insert after tail.
            this.head = new LinkedListNode2<T> { IsPseudoNode = true };
            tail = head;
        }

        /// <summary>
        /// Elements count in the list.
        /// </summary>
        public int Count => this.count;

        /// <summary>
        /// Enumerable of all the nodes.
        /// </summary>
        public IEnumerable<ILinkedListNode<T>> Nodes
        {
            get
            {
                // The walk starts past the sentinel and reads Next lazily at each step, so nodes
                // added or removed after the current one are seen as the walk reaches them.
                for (ILinkedListNode<T> node = this.head.Next; node != null; node = node.Next)
                {
                    yield return node;
                }
            }
        }

        public ILinkedListNode<T> AddTail(T item)
        {
            LinkedListNode2<T> node = (LinkedListNode2<T>)Insert(tail, item);
            tail = node;
            return node;
        }

        public ILinkedListNode<T> InsertHead(T item)
        {
            return Insert(head, item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Nodes.Select(e => e.Item).GetEnumerator();
        }

        public void Remove(ILinkedListNode<T> node)
        {
            LinkedListNode2<T> casted = (LinkedListNode2<T>)node;

            // Only the neighbours are relinked and casted keeps its own links. With head->A->B,
            // removing A during enumeration leaves A.Next on B, so the walk continues.
            if (casted.Previous != null)
            {
                casted.Previous.Next = casted.Next;
            }

            if (casted.Next != null)
            {
                casted.Next.Previous = casted.Previous;
            }

            count--;

            // When the last node is removed, tail falls back to its predecessor, which may be the
            // head sentinel.
            if (node == tail)
            {
                tail = casted.Previous;
            }
        }

        public void Remove(T item)
        {
            LinkedListNode2<T> node = FindFirst(item);

            if (node != null)
            {
                Remove(node);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        LinkedListNode2<T> FindFirst(T item)
        {
            // Uses object.Equals, so Remove(T) drops only the first node with an equal item, not
            // every equal one.
            return (LinkedListNode2<T>) Nodes.FirstOrDefault(e => Equals(e.Item, item));
        }

        public ILinkedListNode<T> Insert(ILinkedListNode<T> after, T item)
        {
            LinkedListNode2<T> casted = (LinkedListNode2<T>)after;

            LinkedListNode2<T> node = new LinkedListNode2<T>
            {
                Previous = (LinkedListNode2<T>) after,
                Item = item
            };

            node.Next = (LinkedListNode2<T>) after.Next;
            casted.Next = node;
            if (node.Next != null)
            {
                node.Next.Previous = node;
            }

            if (after == tail)
            {
                tail = node;
            }

            count++;

            return node;
        }
    }
}
