/*
 * Immutable pair holding a lower and an upper value.
 */
namespace GalmeRel.Shapes2
{
  public readonly struct Range<T>
  {
    public readonly T Min;
    public readonly T Max;
    
    public Range(T min, T max)
    {
      Min = min;
      Max = max;
    }
  }
}
