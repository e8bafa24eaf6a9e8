/*
 * Node used by LinkedList2. The class lets the list set links, while the explicit interface
 * members expose Next and Previous read-only.
 */
namespace Alpha
{
    public class LinkedListNode2<T> : ILinkedListNode<T>
    {
        public T Item { get; set; }

        public LinkedListNode2<T> Next { get; set; }

        public LinkedListNode2<T> Previous { get; set; }

        public bool IsPseudoNode { get; set; }

        ILinkedListNode<T> ILinkedListNode<T>.Next => Next;

        ILinkedListNode<T> ILinkedListNode<T>.Previous => Previous;
    }
}
