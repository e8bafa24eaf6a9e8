/*
 * Mutable holder for two values of the same type.
 */
namespace Alpha
{
    public class Pair<T>
    {
        public T Item1 { get; set; }
        public T Item2 { get; set; }
    }
}
