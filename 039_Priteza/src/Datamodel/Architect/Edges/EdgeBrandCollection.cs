using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Architect.Edges
{
	public class EdgeBrandCollection : List<EBrand>
	{
		/// <summary>
		/// Finds the brand with the given ID
		/// </summary>
		/// <param name="value">EBrandID</param>
		/// <returns>Matching brand, or null</returns>
		public EBrand GetByID( uint value )
		{
			// Returns the first brand with this ID, or null when none matches.
			var b = this.FirstOrDefault( brand => brand.EBrandID == value );
			return b;
		}

		public EBrand GetByID( EBrand value )
		{
			// Matches on the ID alone, so a different instance with the same ID is found.
			var b = this.FirstOrDefault( brand => brand.EBrandID == value.EBrandID );
			return b;
		}
	}
}
