/*
 * Holds one value plus a reference to the following node in a singly linked chain.
 */
#region Using Directives


#endregion


namespace Soldadex.Collections
{
    public sealed class SinglyLinkedListNode<T>
    {
        public T Item;
        public SinglyLinkedListNode<T> Next;
        /// <summary>
        /// Next stays null here until it is assigned.
        /// </summary>
        public SinglyLinkedListNode(T Item)
        {
            this.Item = Item;
        }
        public SinglyLinkedListNode(T Item, SinglyLinkedListNode<T> Next)
        {
            this.Item = Item;
            this.Next = Next;
        }
    }
}
