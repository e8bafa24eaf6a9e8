/*
 * Bag that hands items back in random order and removes each one it takes. The fixed seed 42 makes
 * the order repeat across runs for the same sequence of puts and takes.
 */
using System;
using System.Collections.Generic;

namespace Alpha
{
    public class RandomBox<T>
    {
        readonly Random random;
        readonly List<T> items;

        public RandomBox()
        {
            this.random = new Random(42);
            this.items = new List<T>();
        }

        public void Put(T item)
        {
            items.Add(item);
        }

        public T Take()
        {
            int index = random.Next(items.Count);
            T item = items[index];
            items.RemoveAt(index);
            return item;
        }

        public bool IsEmpty => items.Count == 0;
    }
}
