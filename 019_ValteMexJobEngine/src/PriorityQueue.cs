/*
 * Max-heap kept in a list: index 0 holds the item the comparer ranks highest, and the children of
 * index i are at 2i+1 and 2i+2. Enqueue appends and sifts up, while Dequeue and keyed Remove move
 * the last item into the freed slot and restore the order. Key lookups take a separate comparer
 * that only has to return zero on a match, and they scan linearly.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Binary heap that keeps the greatest item, as told by the comparer, at its head. Lookups by
    /// key take a second comparer and scan the heap.
    /// </summary>
    internal class PriorityQueue<T>
    {
        private readonly IComparer<T> comparer;
        private List<T> heap = new List<T>();

        public PriorityQueue(IComparer<T> comparer)
        {
            if (comparer == null) throw new ArgumentNullException("comparer");
            this.comparer = comparer;
        }

        public int Count
        {
            get { return heap.Count; }
        }

        public int Capacity
        {
            get { return heap.Capacity; }
            set
            {
                // A value below the current count is ignored rather than throwing, so shrinking
                // never drops items.
                if (value >= heap.Count)
                    heap.Capacity = value;
            }
        }

        public void Clear()
        {
            heap.Clear();
        }

        public void Enqueue(T value)
        {
            heap.Add(value);
            SiftUp(heap.Count - 1);
        }

        public T Peek()
        {
            if (heap.Count == 0) throw new InvalidOperationException("The queue is empty.");
            return heap[0];
        }

        public T Dequeue()
        {
            // Peek throws on an empty queue, so Dequeue throws before removing anything.
            T head = Peek();
            RemoveAt(0);
            return head;
        }

        public bool Contains(T value, IComparer<T> keyComparer)
        {
            return IndexOf(value, keyComparer) >= 0;
        }

        public bool TryFind(T value, IComparer<T> keyComparer, out T foundValue)
        {
            int index = IndexOf(value, keyComparer);
            foundValue = index >= 0 ? heap[index] : default(T);
            return index >= 0;
        }

        public bool Remove(T value, IComparer<T> keyComparer)
        {
            int index = IndexOf(value, keyComparer);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Returns the items in heap order, which is not sorted order.
        /// </summary>
        public T[] ToArray()
        {
            return heap.ToArray();
        }

        private int IndexOf(T value, IComparer<T> keyComparer)
        {
            for (int i = 0; i < heap.Count; i++)
            {
                // Returns the first match in heap order; with duplicate keys, which one is found
                // depends on the heap layout.
                if (keyComparer.Compare(heap[i], value) == 0)
                    return i;
            }
            return -1;
        }

        private void RemoveAt(int index)
        {
            int last = heap.Count - 1;
            // If the removed item was the last one, index now lies past the end and nothing needs
            // fixing.
            heap[index] = heap[last];
            heap.RemoveAt(last);
            if (index < heap.Count)
            {
                // The moved item may be smaller than its new children or larger than its new
                // parent, so both sifts run and at most one moves it. Example: in [9,5,8,1,2,7],
                // removing 1 at index 3 puts 7 there, and SiftUp swaps it with parent 5.
                SiftDown(index);
                SiftUp(index);
            }
        }

        private void SiftUp(int index)
        {
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                // A tie stops the climb, so an item equal to its parent stays below it.
                if (comparer.Compare(heap[index], heap[parent]) <= 0)
                    break;
                Swap(index, parent);
                index = parent;
            }
        }

        private void SiftDown(int index)
        {
            while (true)
            {
                int largest = index;
                int left = 2 * index + 1;
                int right = left + 1;
                // The right child replaces the left only when strictly greater, so the left child
                // wins ties.
                if (left < heap.Count && comparer.Compare(heap[left], heap[largest]) > 0)
                    largest = left;
                if (right < heap.Count && comparer.Compare(heap[right], heap[largest]) > 0)
                    largest = right;
                if (largest == index)
                    break;
                Swap(index, largest);
                index = largest;
            }
        }

        private void Swap(int a, int b)
        {
            T tmp = heap[a];
            heap[a] = heap[b];
            heap[b] = tmp;
        }
    }
}
