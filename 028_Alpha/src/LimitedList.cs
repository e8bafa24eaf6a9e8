/*
 * Fixed-size ring buffer where Put overwrites the oldest slot once full. With Max 3, putting a, b,
 * c, d leaves [d, b, c].
 */
namespace Alpha
{
    public class LimitedList<T>
    {
        public readonly T[] Items;
        public readonly int Max;

        private int itemIndex;

        public LimitedList(int max)
        {
            this.Max = max;
            this.Items = new T[max];
        }

        public void Put(T item)
        {
            Items[itemIndex] = item;
            itemIndex = (itemIndex + 1) % Max;
        }
    }
}
