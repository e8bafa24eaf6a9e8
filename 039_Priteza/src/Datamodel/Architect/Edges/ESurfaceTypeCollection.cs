namespace Priteza.Datamodel.Architect.Edges
{
	using System.Collections.Generic;

  using global::Priteza.Datamodel.Details.Common;

	/// <summary>
	/// Typed collection of <see cref="ESurfaceType"/> types.
	/// </summary>
  public class ESurfaceTypeCollection : List<ESurfaceType>
	{
    /// <summary>
    /// Gets the ESurfaceType by ID.
    /// </summary>
    /// <param name="value">The ESurfaceTypeID.</param>
    /// <returns>The matching ESurfaceType object.</returns>
		public ESurfaceType GetByID(uint value)
		{
      // A linear search where the first match wins; no match gives null.
      foreach (var eSurfaceType in this)
      {
        if (eSurfaceType.ESurfaceTypeID == value)
        {
          return eSurfaceType;
        }
      }
      return null;
		}

    /// <summary>
    /// Gets the ESurfaceType by ID.
    /// </summary>
    /// <param name="value">The ESurfaceTypeID.</param>
    /// <returns>The matching ESurfaceType object.</returns>
		public ESurfaceType GetByID(ESurfaceType value)
		{
      // A null argument throws; it returns the stored instance with the matching ID.
      foreach (var eSurfaceType in this)
      {
        if (eSurfaceType.ESurfaceTypeID == value.ESurfaceTypeID)
        {
          return eSurfaceType;
        }
      }
      return null;
		}
	}
}
