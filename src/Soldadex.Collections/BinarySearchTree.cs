namespace Soldadex.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Unbalanced tree: inserting items already in order builds a single chain, so Add, Contains
    /// and Remove degrade to linear time. Parent links let in-order traversal run without a stack.
    /// </summary>
    public sealed class BinarySearchTree<T> : ICollection<T>, IReadOnlyCollection<T>, System.Collections.Generic.ICollection<T>
        where T : IComparable<T>
    {
        private Node _Root;

        private Int32 _Count;

        /// <summary>
        /// Gets the number of items contained in the binary search tree. This value might be smaller than the actual collection size, because duplicates are ignored.
        /// </summary>
        public Int32 Count
        {
            get { return _Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        Boolean System.Collections.Generic.ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Adds an item to the binary search tree. If the tree already contains this value, it is not added.
        /// </summary>
        /// <param name="Item">the value to be added</param>
        /// <returns>true if the item is unique, false if the item is already part of the collection</returns>
        /// <exception cref="ArgumentNullException">if the passed value is null</exception>
        public Boolean Add(T Item)
        {
            // For a value type T this null test is always false, so only reference types can throw
            // here.
            if (Item == null) { throw new ArgumentNullException(); }

            if (_Root == null)
            {
                _Root = new Node(Item);
            }
            else
            {
                var Position = _Root;

                while (true)
                {
                    // If the specified item is smaller than the item on the current node,
                    // then move to the left, otherwise move to the right. Note that for the
                    // search is complete we have to insert a node when we hit a null entry.

                    var CompareValue = Item.CompareTo(Position.Value);

                    // Items are ordered only by CompareTo. Two distinct objects comparing 0 count
                    // as the same item, and the later one is not stored.
                    if (CompareValue < 0)
                    {
                        if (Position.Left != null)
                        {
                            Position = Position.Left;
                        }
                        else
                        {
                            Position.Left = new Node(Item, Position);
                            break;
                        }
                    }
                    else if (CompareValue > 0)
                    {
                        if (Position.Right != null)
                        {
                            Position = Position.Right;
                        }
                        else
                        {
                            Position.Right = new Node(Item, Position);
                            break;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            _Count += 1;

            return true;
        }

        /// <summary>
        /// The interface Add drops the result, so a duplicate added through ICollection&lt;T&gt; is
        /// silently ignored.
        /// </summary>
        void System.Collections.Generic.ICollection<T>.Add(T Item)
        {
            Add(Item);
        }

        /// <summary>
        /// Removes all items contained in the collection.
        /// </summary>
        public void Clear()
        {
            // Dropping the root releases the tree, but enumerators already created keep their own
            // node reference and can still walk the detached nodes.
            _Root = null;
            _Count = 0;
        }

        /// <summary>
        /// Determines whether the specified value is part of the collection.
        /// </summary>
        /// <param name="Item">the value to test</param>
        /// <returns>true if the value is a member of the collection, otherwise false</returns>
        /// <exception cref="ArgumentNullException">if the passed argument is null</exception>
        public Boolean Contains(T Item)
        {
            if (Item == null) { throw new ArgumentNullException(); }

            var Position = _Root;

            while (Position != null)
            {
                var CompareValue = Item.CompareTo(Position.Value);

                if (CompareValue < 0)
                {
                    Position = Position.Left;
                }
                else if (CompareValue > 0)
                {
                    Position = Position.Right;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the elements in ascending order to the specified array.
        /// </summary>
        /// <param name="Array">the array where the items are to be copied</param>
        /// <param name="Index">the index in the array where copying should start</param>
        /// <exception cref="ArgumentNullException">if the passed array is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">if the passed index is out of range</exception>
        /// <exception cref="ArgumentException">if the number of elements is greater than the available space from index to the end of the array</exception>
        public void CopyTo(T[] Array, Int32 Index)
        {
            if (Array == null) { throw new ArgumentNullException(); }
            // Index must be a valid slot of Array even when the tree is empty; a zero-length Array
            // throws ArgumentOutOfRangeException.
            if ((Index < 0) || (Index >= Array.Length)) { throw new ArgumentOutOfRangeException(); }
            if ((Array.Length - Index) < _Count) { throw new ArgumentException(); }

            if (_Root == null) { return; }

            var Position = _Root;

            // Start at the leftmost node, the smallest item.
            while (Position.Left != null)
            {
                Position = Position.Left;
            }

            while (true)
            {
                Array[Index] = Position.Value;

                // In-order successor without a stack. With no right subtree, climb while coming
                // from a right child; the first parent reached from its left side is next.
                // Reaching the root's null parent ends the copy.
                if (Position.Right == null)
                {
                    while (true)
                    {
                        if (Position.Parent == null) { return; }
                        if (Position != Position.Parent.Right) { break; }

                        Position = Position.Parent;
                    }

                    Position = Position.Parent;
                }
                else
                {
                    // With a right subtree, the successor is that subtree's leftmost node.
                    Position = Position.Right;

                    while (Position.Left != null)
                    {
                        Position = Position.Left;
                    }
                }

                Index += 1;
            }
        }

        /// <summary>
        /// Gets the enumerator to iterate through all items in ascending order.
        /// </summary>
        /// <returns>the enumerator</returns>
        public AscendingOrderEnumerator GetEnumerator()
        {
            return new AscendingOrderEnumerator(_Root);
        }

        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Removes the item from the collection.
        /// </summary>
        /// <param name="Item">the value to remove</param>
        /// <returns>true if the item has been removed, otherwise false</returns>
        /// <exception cref="ArgumentNullException">if the passed argument is null</exception>
        public Boolean Remove(T Item)
        {
            if (Item == null) { throw new ArgumentNullException(); }

            var Current = _Root;

            while (Current != null)
            {
                var CompareValue = Item.CompareTo(Current.Value);

                if (CompareValue < 0)
                {
                    Current = Current.Left;
                }
                else if (CompareValue > 0)
                {
                    Current = Current.Right;
                }
                else
                {
                    // Case 1: no right child, so the left subtree, possibly empty, takes Current's
                    // place.
                    if (Current.Right == null)
                    {
                        if (Current.Left != null)
                        {
                            Current.Left.Parent = Current.Parent;
                        }

                        if (Current.Parent == null)
                        {
                            _Root = Current.Left;
                        }
                        else
                        {
                            if (Current == Current.Parent.Left)
                            {
                                Current.Parent.Left = Current.Left;
                            }
                            else
                            {
                                Current.Parent.Right = Current.Left;
                            }
                        }
                    }
                    else if (Current.Right.Left == null)
                    {
                        // Case 2: the right child has no left child, so it is the successor. It
                        // adopts Current's left subtree and takes Current's place.
                        if (Current.Left != null)
                        {
                            Current.Left.Parent = Current.Right;
                            Current.Right.Left = Current.Left;
                        }

                        Current.Right.Parent = Current.Parent;

                        if (Current.Parent == null)
                        {
                            _Root = Current.Right;
                        }
                        else
                        {
                            if (Current == Current.Parent.Left)
                            {
                                Current.Parent.Left = Current.Right;
                            }
                            else
                            {
                                Current.Parent.Right = Current.Right;
                            }
                        }
                    }
                    else
                    {
                        // Case 3: the successor is the leftmost node under Current.Right. It has
                        // no left child, so it can be unlinked and moved into Current's slot.
                        var Candidate = Current.Right.Left;
                        while (Candidate.Left != null)
                        {
                            Candidate = Candidate.Left;
                        }

                        if (Current.Left != null)
                        {
                            Current.Left.Parent = Candidate;

                            Candidate.Left = Current.Left;
                        }

                        // The candidate is always a left child here, since it was reached by going
                        // left at least once. This must run before Candidate.Parent is overwritten
                        // below.
                        Candidate.Parent.Left = Candidate.Right;

                        if (Candidate.Right != null)
                        {
                            Candidate.Right.Parent = Candidate.Parent;
                        }

                        // Example: removing root 5, whose right child 8 has left child 6, which
                        // has right child 7. Here 6 is the candidate, 7 becomes 8's left child,
                        // and 6 becomes the root with right child 8.
                        Current.Right.Parent = Candidate;

                        Candidate.Right = Current.Right;
                        Candidate.Parent = Current.Parent;

                        if (Current.Parent == null)
                        {
                            _Root = Candidate;
                        }
                        else
                        {
                            if (Current == Current.Parent.Left)
                            {
                                Current.Parent.Left = Candidate;
                            }
                            else
                            {
                                Current.Parent.Right = Candidate;
                            }
                        }
                    }

                    // Count falls only on an actual removal; a missing item returns false and
                    // leaves it unchanged.
                    _Count -= 1;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Initializes a new binary search tree instance.
        /// </summary>
        public BinarySearchTree()
        {
            // Initializing an empty tree is quite simple -- just take care of the root
            // node and specify that we don't have any items in the collection.

            _Root = null;
            _Count = 0;
        }

        /// <summary>
        /// Represents a single node in a binary search tree instance.
        /// </summary>
        internal sealed class Node
        {
            /// <summary>
            /// Gets or sets the value stored on this node.
            /// </summary>
            public T Value;

            /// <summary>
            /// Gets or sets the parent node for this instance. If no parent node exists, this property returns null.
            /// </summary>
            public Node Parent;

            /// <summary>
            /// Gets or sets the left child node for the current instance. If no such node exists, this property returns null.
            /// </summary>
            public Node Left;

            /// <summary>
            /// Gets or sets the right child node for the current instance. If no such node exists, this property returns null.
            /// </summary>
            public Node Right;

            /// <summary>
            /// Initializes a new node instance.
            /// </summary>
            /// <param name="Value">the value to store on this node</param>
            public Node(T Value)
            {
                this.Value = Value;
            }

            /// <summary>
            /// Initializes a new node instance.
            /// </summary>
            /// <param name="Value">the value to store on this node</param>
            /// <param name="Parent">the parent node</param>
            public Node(T Value, Node Parent)
            {
                this.Value = Value;

                this.Parent = Parent;
            }
        }

        /// <summary>
        /// Enables enumeration of a binary search tree instance in ascending order.
        /// </summary>
        public struct AscendingOrderEnumerator : System.Collections.Generic.IEnumerator<T>
        {
            /// <summary>
            /// Represents the node to be visited next during the enumeration.
            /// </summary>
            private Node _Next;

            /// <summary>
            /// Represents the current item during the enumeration.
            /// </summary>
            private T _Current;

            /// <summary>
            /// Current is default(T) before the first MoveNext and keeps the last item after the
            /// end.
            /// </summary>
            public T Current { get { return _Current; } }

            Object IEnumerator.Current { get { return _Current; } }

            /// <summary>
            /// Advances the enumerator to the next item of the collection.
            /// </summary>
            /// <returns>true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
            public Boolean MoveNext()
            {
                // The enumerator is a struct, so a copy advances independently. Changes to the
                // tree during enumeration are not detected.
                if (_Next == null) { return false; }

                _Current = _Next.Value;

                if (_Next.Right == null)
                {
                    // Climb while coming from a right child. The first ancestor entered from its
                    // left is next, or null after the largest item.
                    while ((_Next.Parent != null) && (_Next == _Next.Parent.Right))
                    {
                        _Next = _Next.Parent;
                    }

                    _Next = _Next.Parent;
                }
                else
                {
                    _Next = _Next.Right;

                    while (_Next.Left != null) _Next = _Next.Left;
                }

                return true;
            }

            void IEnumerator.Reset()
            {
                // To start over, get a new enumerator from the tree.
                throw new NotSupportedException();
            }

            void IDisposable.Dispose()
            {
            }

            /// <summary>
            /// Initializes a new instance of this type. This method is called automatically when the binary search tree returns a new enumerator instance.
            /// </summary>
            /// <param name="Node">the root node</param>
            internal AscendingOrderEnumerator(Node Node)
            {
                // Locate the node with the lowest value, that is the node
                // with no left child node. This node is our starting point.

                if (Node != null)
                {
                    while (Node.Left != null) { Node = Node.Left; }
                }

                // An empty tree leaves _Next null, so the first MoveNext returns false.
                _Next = Node;

                _Current = default(T);
            }
        }
    }
}
