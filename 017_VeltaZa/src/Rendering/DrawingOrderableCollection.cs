/*
 * Keeps resources ordered by an integer key, which is DrawingOrderType unless a subclass overrides
 * GetItemComparationValue. While AutoSort is on, every insert or replace re-sorts the whole list,
 * and switching AutoSort on sorts at once. Each sort first computes every item's key once into a
 * dictionary keyed by reference, and the sort routines read keys from it.
 */
using System.Collections.Generic;
using VeltaZa.Core.Components;
using System.Runtime.CompilerServices;

namespace VeltaZa.Rendering
{
    public class DrawingOrderableCollection<T>
        : ResourceCollection<T>
        where T : class, IDrawingOrderableResource
    {
        /// <summary>
        /// Compares by reference so that items overriding Equals or GetHashCode still get one
        /// dictionary entry each.
        /// </summary>
        private sealed class ReferenceEqualityComparer<TT>
            : IEqualityComparer<TT>
            where TT : class
        {
            public bool Equals(TT x, TT y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(TT obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        private bool m_autoSort = true;

        public bool AutoSort
        {
            get { return m_autoSort; }
            // Assigning true sorts again even when it was already true.
            set
            {
                m_autoSort = value;
                if (m_autoSort)
                    DoSort();
            }
        }

        /// <summary>
        /// Вставляет имя в указанную позицию списка.
        /// </summary>
        /// <param name="index">Отсчитываемый от нуля индекс, по которому следует вставить элемент <paramref name="item" />.</param>
        /// <param name="item">Элемент, который требуется вставить.</param>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            if (AutoSort)
                DoSort();
        }

        /// <summary>
        /// Заменяет элемент в указанной позиции заданным элементом.
        /// </summary>
        /// <param name="index">Отсчитываемый от нуля индекс заменяемого элемента.</param>
        /// <param name="item">Новое значение элемента.</param>
        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);

            if (AutoSort)
                DoSort();
        }

        protected void DoSort()
        {
            // Dictionary.Add throws if the same instance appears twice in the collection, so each
            // item may be stored only once.
            var itemValues = new Dictionary<T, int>(new ReferenceEqualityComparer<T>());
            foreach (var item in Items)
            {
                itemValues.Add(item, GetItemComparationValue(item));
            }

            // After a single insert or replace the list is already nearly sorted, which is where
            // insertion sort is cheap and keeps equal keys in order; the quicksort branch does not
            // keep them in order.
            if (AutoSort)
                InsertionSort(itemValues);
            else
                QuickSort(itemValues, 0, Items.Count - 1);
        }

        /// <summary>
        /// Items with larger keys are shifted one slot right until a smaller or equal key is met.
        /// Example: keys [1,3,2] at i=2 shift 3 right, stop at 1 and put 2 in slot 1, giving
        /// [1,2,3].
        /// </summary>
        protected void InsertionSort(Dictionary<T, int> values)
        {
            int valuesCount = Count;
            for (int i = 1; i < valuesCount; i++)
            {
                T val = this[i];
                int j = i - 1;
                for (; j >= 0; j--)
                {
                    int res = values[Items[j]];
                    int random = values[val];
                    // Equal keys also stop the shift, so items with equal keys keep their insertion order.
                    if (res <= random)
                    {
                        break;
                    }

                    Items[j + 1] = Items[j];
                }
                Items[j + 1] = val;
            }
        }

        /// <summary>
        /// The first item is the pivot and its slot is a hole; items from the right with smaller
        /// keys and items from the left with larger keys are moved into the hole alternately. The
        /// pivot fills the final hole, and each side is then sorted recursively.
        /// </summary>
        protected void QuickSort(Dictionary<T, int> values, int left, int right)
        {
            T pivot = Items[left];
            int finalLeft = left;
            int finalRight = right;

            while (left < right)
            {
                while (values[Items[right]] >= values[pivot] && left < right)
                    right--;

                if (left != right)
                {
                    Items[left] = Items[right];
                    left++;
                }

                while (values[Items[left]] <= values[pivot] && left < right)
                    left++;

                if (left != right)
                {
                    Items[right] = Items[left];
                    right--;
                }
            }

            Items[left] = pivot;
            int pivotIndex = left;
            left = finalLeft;
            right = finalRight;

            if (left < pivotIndex)
            {
                QuickSort(values, left, pivotIndex - 1);
            }
            if (right > pivotIndex)
            {
                QuickSort(values, pivotIndex + 1, right);
            }
        }

        /// <summary>
        /// Uses the same partition scheme, but calls GetItemComparationValue on every comparison
        /// instead of reading precomputed keys.
        /// </summary>
        protected void QuickSort(int left, int right)
        {
            T pivot = Items[left];
            int finalLeft = left;
            int finalRight = right;

            while (left < right)
            {
                while (GetItemComparationValue(Items[right]) >= GetItemComparationValue(pivot) && left < right)
                    right--;

                if (left != right)
                {
                    Items[left] = Items[right];
                    left++;
                }

                while (GetItemComparationValue(Items[left]) <= GetItemComparationValue(pivot) && left < right)
                    left++;

                if (left != right)
                {
                    Items[right] = Items[left];
                    right--;
                }
            }

            Items[left] = pivot;
            int pivotIndex = left;
            left = finalLeft;
            right = finalRight;

            if (left < pivotIndex)
            {
                QuickSort(left, pivotIndex - 1);
            }
            if (right > pivotIndex)
            {
                QuickSort(pivotIndex + 1, right);
            }
        }

        protected virtual int GetItemComparationValue(T item)
        {
            return (int)item.DrawingOrderType;
        }
    }
}
