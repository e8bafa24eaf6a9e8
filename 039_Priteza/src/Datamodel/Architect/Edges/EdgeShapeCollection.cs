namespace Priteza.Datamodel.Architect.Edges
{
	using System.Collections.Generic;

  using global::Priteza.Datamodel.Details.Common;

	/// <summary>
	/// Typed collection of <see cref="EShape"/> types.
	/// </summary>
	public class EdgeShapeCollection : List<EShape>
	{
    /// <summary>
    /// Gets the EShape item by its ID.
    /// </summary>
    /// <param name="value">The ID of EShape.</param>
    /// <returns>EShape object with <paramref name="value"/> ID.</returns>
    public EShape GetByID(uint value)
		{
      // A linear search by ID where the first match wins; no match gives null.
      foreach (var shape in this)
      {
        if (shape.EShapeID == value)
        {
          return shape;
        }
      }
      return null;
		}

    /// <summary>
    /// Gets the EShape object from collection that 
    /// has the same ID as <paramref name="value"/>.
    /// </summary>
    /// <param name="value">The shape to be found in collection.</param>
    /// <returns>EShape object with same ID as <paramref name="value"/>.</returns>
		public EShape GetByID(EShape value)
		{
      // Returns the collection's own instance with the same ID, not necessarily the argument; a
      // null argument throws.
      foreach (var shape in this)
      {
        if (shape.EShapeID == value.EShapeID)
        {
          return shape;
        }
      }
      return null;
		}
	}
}
