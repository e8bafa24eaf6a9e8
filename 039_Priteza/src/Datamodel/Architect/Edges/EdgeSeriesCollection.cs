namespace Priteza.Datamodel.Architect.Edges
{
  using global::Priteza.Datamodel.Details.Common;
	using System.Collections.Generic;

  /// <summary>
	/// A collection of <see cref="ESeries"/> elements.
	/// </summary>
	public class EdgeSeriesCollection : List<ESeries>
	{
    /// <summary>
    /// Retrieve series by ID/
    /// </summary>
    /// <param name="value">The ID.</param>
    /// <returns></returns>
    public ESeries GetByID(uint value)
		{
      // A linear search where the first match wins, so duplicate IDs hide later entries; no match
      // gives null.
      foreach (var series in this)
      {
        if (series.SeriesID == value)
        {
          return series;
        }
      }
      return null;
		}

    /// <summary>
    /// Retrieve series by ID/
    /// </summary>
    /// <param name="value">The ID.</param>
    /// <returns></returns>
		public ESeries GetByID(ESeries value)
		{
      // The argument must not be null; the match is by ID, not by reference.
      foreach (var series in this)
      {
        if (series.SeriesID == value.SeriesID)
        {
          return series;
        }
      }
      return null;
		}
	}
}
