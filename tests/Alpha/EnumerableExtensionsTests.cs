/*
 * Checks the Alpha sequence helpers: picking the first and last item, min and max by key, a single
 * match, an aggregate seeded from the first item, and wrap-around neighbours. It also checks array
 * concatenation and enumeration, combination counting, the uniqueness test, and a circular linked
 * list whose nodes close into a ring.
 */
using System;
using System.Linq;
using Alpha;
using Xunit;

namespace Program.Tests.Alpha
{
    public class EnumerableExtensionsTests
    {
        [Fact]
        public void SequenceHelpersPickFirstLastMinMaxAndSingle()
        {
            var words = new[] { "bb", "a", "ccc", "dd", "e" };

            // FirstLast returns the first and last items as a tuple.
            Assert.Equal(Tuple.Create("bb", "e"), words.FirstLast());
            // Ties keep the earliest item.
            Assert.Equal("a", words.Min2(w => w.Length));
            Assert.Equal("ccc", words.Max2(w => w.Length));
            Assert.Equal("ccc", words.SingleOrDefault2(w => w.Length == 3));
            // Two words have length 2, so SingleOrDefault2 gives null rather than throwing on more
            // than one match.
            Assert.Null(words.SingleOrDefault2(w => w.Length == 2));
            // The seed maps "bb" to 2, and then "a", "ccc", "dd" and "e" add 1, 3, 2 and 1, which
            // gives 9.
            Assert.Equal(9, words.Aggregate(w => w.Length, (sum, w) => sum + w.Length));
            // An empty sequence gives the default without calling the seed.
            Assert.Equal(0, new string[0].Aggregate(w => -1, (sum, w) => sum + 1));
            // Min2 on an empty sequence throws, while Aggregate above returns the default.
            Assert.Throws<InvalidOperationException>(() => new int[0].Min2(i => i));
            // Next wraps from the last index, 4, to the first item, and Previous wraps from index
            // 0 to the last item.
            Assert.Equal("bb", words.Next(4));
            Assert.Equal("e", words.Previous(0));
        }

        [Fact]
        public void ArrayHelpersConcatenateAndEnumerate()
        {
            int[] first = { 1, 2 };
            int[] second = { 3 };

            // Concat returns a new array, so writing to joined[0] leaves first unchanged.
            int[] joined = first.Concat(second);
            joined[0] = 9;

            Assert.Equal(new[] { 9, 2, 3 }, joined);
            Assert.Equal(new[] { 1, 2 }, first);
            Assert.Equal(new[] { 1, 2 }, first.Enumerate());
            // Three items have 2^3 − 1 = 7 non-empty subsets.
            Assert.Equal(7, new[] { 1, 2, 3 }.GetAllCombinations().Count);
            Assert.True(new[] { 1, 2, 3 }.AreUnique());
            Assert.False(new[] { 1, 2, 1 }.AreUnique());
        }

        [Fact]
        public void CircularListClosesItsNodesIntoARing()
        {
            var ring = new[] { 1, 2, 3 }.ToCircularList();
            // Add appends after the items the ring was built from.
            ring.Add(4);

            var nodes = ring.Nodes.ToArray();

            Assert.Equal(new[] { 1, 2, 3, 4 }, ring);
            Assert.Equal(4, ring.Count);
            // The last node's Next is the first node, and the first node's Previous is the last,
            // which closes the ring in both directions.
            Assert.Equal(1, nodes[3].Next.Item);
            Assert.Equal(4, nodes[0].Previous.Item);
            Assert.Equal(new[] { 2, 3, 4, 1 }, nodes.Select(n => n.Next.Item));
            // An empty list yields no nodes, rather than a ring of one.
            Assert.Empty(new CircularLinkedList<int>().Nodes);
        }
    }
}
