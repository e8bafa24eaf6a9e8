/*
 * Passes id and name to SanitaryLayoutDatabaseBrand and adds nothing of its own.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
	public class UltimateLayoutDatabaseBrand : SanitaryLayoutDatabaseBrand
	{
		public UltimateLayoutDatabaseBrand(string id, string name) : base(id, name)
		{
		}
	}
}
