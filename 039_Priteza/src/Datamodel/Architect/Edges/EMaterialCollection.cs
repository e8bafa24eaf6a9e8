namespace Priteza.Datamodel.Architect.Edges
{
	using System.Collections.Generic;

  using global::Priteza.Datamodel.Details.Common;

	/// <summary>
	/// Represents the collection of e materials.
	/// </summary>
  public class EMaterialCollection : List<EMaterial>
	{
		#region Methods

    /// <summary>
    /// Gets the e material by id.
    /// </summary>
    /// <param name="value">The id.</param>
    /// <returns></returns>
		public EMaterial GetByID(uint value)
		{
      // A linear search where the first match wins; no match gives null.
      foreach (var eMaterial in this)
      {
        if (eMaterial.EMaterialID == value)
        {
          return eMaterial;
        }
      }
      return null;
		}

    /// <summary>
    /// Gets the e material by id.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
		public EMaterial GetByID(EMaterial value)
		{
      // A null argument throws; the match is by ID only.
      foreach (var eMaterial in this)
      {
        if (eMaterial.EMaterialID == value.EMaterialID)
        {
          return eMaterial;
        }
      }
      return null;
		}
		#endregion
	}
}
