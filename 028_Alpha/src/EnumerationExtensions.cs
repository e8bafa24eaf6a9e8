/*
 * Sets, tests and clears flag bits by boxing the enum and the value and casting both to int. Each
 * method throws ArgumentException unless both share one runtime type; Has needs every bit of value
 * set in flag.
 */
using System;

namespace Alpha
{
  public static class EnumerationExtensions
  {
    public static T Add<T>(this Enum flag, T value)
      where T : struct
    {
      if (flag.GetType() != value.GetType())
        throw new ArgumentException();

      return (T)(object)(((int)(object)flag | (int)(object)value));
    }

    public static bool Has<T>(this Enum flag, T value) where T : struct
    {
      if (flag.GetType() != value.GetType())
        throw new ArgumentException();

      return (((int)(object)flag & (int)(object)value) == (int)(object)value);
    }

    public static T Remove<T>(this Enum flag, T value)
      where T : struct
    {
      if (flag.GetType() != value.GetType())
        throw new ArgumentException();

      return (T)(object)(((int)(object)flag & ~(int)(object)value));
    }
  }
}
