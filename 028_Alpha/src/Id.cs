/*
 * Gives each new instance a sequence number, starting at 1, from a counter shared per type
 * argument and incremented atomically.
 */
using System.Threading;

namespace Alpha
{
  public class Id<T>
  {
    private static long _counter;

    public Id()
    {
      long counter = Interlocked.Increment(ref _counter);
      Value = counter;
    }

    public long Value { get; private set; }

    public override string ToString()
    {
      return string.Format("{0}", Value);
    }
  }
}
