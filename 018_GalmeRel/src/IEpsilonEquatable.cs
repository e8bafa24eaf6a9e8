/*
 * Lets a type compare itself to another value within a given tolerance.
 */
namespace GalmeRel
{
  public interface IEpsilonEquatable<TType, TEpsilon>
  {
    bool EpsilonEquals(TType other, TEpsilon epsilon);
  }
}
