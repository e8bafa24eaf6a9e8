/*
 * Wraps IComparer and IEqualityComparer around delegates and adds readable comparison helpers on
 * top of any IComparer. The helpers test only the sign of Compare, so any positive result counts
 * as greater.
 */
using System;
using System.Collections.Generic;

namespace Alpha
{
    public static class ComparisonExtensions
    {
        public static bool GreaterThan<T>(this T first, T second, IComparer<T> comparer)
        {
            // For example, a comparer that returns 5 for (7, 2) makes 7.GreaterThan(2, comparer)
            // true.
            return comparer.Compare(first, second) > 0;
        }

        public static bool LessThan<T>(this T first, T second, IComparer<T> comparer)
        {
            return comparer.Compare(first, second) < 0;
        }

        public static bool IsEqualTo<T>(this T first, T second, IComparer<T> comparer)
        {
            return comparer.Compare(first, second) == 0;
        }
    }

    public class LambdaComparer<T> : IComparer<T>
    {
        private readonly Func<T, T, int> comparer;

        public LambdaComparer(Func<T, T, int> comparer)
        {
            // A null delegate is rejected here, so Compare can call it without a check.
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }

            this.comparer = comparer;
        }

        public int Compare(T x, T y)
        {
            return this.comparer(x, y);
        }
    }

    public class LambdaEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> equals;
        private readonly Func<T, int> getHashCode;

        public LambdaEqualityComparer(Func<T, T, bool> equals, Func<T, int> getHashCode)
        {
            // Neither delegate is checked for null, so a null one fails only when Equals or
            // GetHashCode is called.
            this.equals = equals;
            this.getHashCode = getHashCode;
        }

        public bool Equals(T x, T y)
        {
            return this.equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return this.getHashCode(obj);
        }
    }
}
