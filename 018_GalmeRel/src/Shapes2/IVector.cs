/*
 * Vector operations that generic geometry code needs, with the self-referencing constraint making
 * each operation return the concrete vector type.
 */
using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
  public interface IVector<T>
    where T : IVector<T>
  {
    T Add(T other);
    
    T Subtract(T other);

    T Scale(float v);

    float Length();
    
    float LengthSquared();

    T Normalize();

    Range<T> SortComponents(T other);

    /// <summary>
    /// Builds a new vector of the same type from the given components.
    /// </summary>
    T Make(IEnumerable<float> components);

    int Dimensions { get; }
    
    float this[int i] { get; }
    
    string ConstructionString { get; }
  }
}
