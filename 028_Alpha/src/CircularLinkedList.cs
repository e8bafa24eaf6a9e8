using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alpha
{
    /// <summary>
    /// Linked list closed into a ring: the last node's Next is the first node and the first node's
    /// Previous is the last. Nodes enumerates each node once, starting at the first added.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class CircularLinkedList<T> : IEnumerable<T>
    {
        private LinkedListNode2<T> first;
        private int count;

        public CircularLinkedList()
        {
        }

        public CircularLinkedList(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        public int Count => this.count;

        public IEnumerable<ILinkedListNode<T>> Nodes
        {
            get
            {
                if (first == null)
                {
                    yield break;
                }

                LinkedListNode2<T> node = first;
                do
                {
                    yield return node;
                    node = node.Next;
                }
                while (node != first);
            }
        }

        /// <summary>
        /// Adds the item after the last node, before the first one.
        /// </summary>
        public ILinkedListNode<T> Add(T item)
        {
            LinkedListNode2<T> node = new LinkedListNode2<T> { Item = item };
            if (first == null)
            {
                node.Next = node;
                node.Previous = node;
                first = node;
            }
            else
            {
                LinkedListNode2<T> last = first.Previous;
                node.Previous = last;
                node.Next = first;
                last.Next = node;
                first.Previous = node;
            }

            count++;
            return node;
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (ILinkedListNode<T> node in Nodes)
            {
                yield return node.Item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
