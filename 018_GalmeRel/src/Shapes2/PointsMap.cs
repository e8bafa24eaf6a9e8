/*
 * Map from vector keys to items, where keys match by tolerance, not exact equality. Entries live
 * in a list, so each lookup is a linear scan with EpsilonEquals. Entries are enumerated in the
 * order they were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel.Shapes2
{
  public class PointsMap<TVector, TItem> : IEnumerable<KeyValuePair<TVector, TItem>>
    where TVector : IEpsilonEquatable<TVector, float>
  {
    private readonly float _epsilon;
    private readonly List<Tuple<TVector, TItem>> _values;
    
    public PointsMap(float epsilon)
    {
      _epsilon = epsilon;
      _values = new List<Tuple<TVector, TItem>>();
    }

    public void Add(TVector vector, TItem item)
    {
      // Refuses a key within epsilon of any existing key, so no two stored keys are that close.
      if (ContainsKey(vector))
        throw new InvalidOperationException();
      
      _values.Add(new Tuple<TVector, TItem>(vector, item));
    }

    public bool ContainsKey(TVector v)
    {
      return _values.Any(a => a.Item1.EpsilonEquals(v, _epsilon));
    }

    public bool TryGetValue(TVector v, out TItem item)
    {
      item = default;
      // FirstOrDefault gives null when nothing matches, because Tuple is a reference type. That
      // null is how a miss is detected; item then stays at its default value.
      var entity = _values.FirstOrDefault(a => a.Item1.EpsilonEquals(v, _epsilon));

      if (entity == null)
        return false;

      item = entity.Item2;
      return true;
    }

    public IEnumerator<KeyValuePair<TVector, TItem>> GetEnumerator()
    {
      // Wraps each stored tuple in a new KeyValuePair as the enumeration goes.
      return _values.Select(a => new KeyValuePair<TVector, TItem>(a.Item1, a.Item2)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
