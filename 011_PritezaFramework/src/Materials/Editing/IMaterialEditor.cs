using System.Collections.Generic;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials.Editing
{
	/// <summary>
	/// Rozhrani editoru materialu. Editor materialu slouzi k zobrazeni materialu v jinych formularich.
	/// </summary>
	public interface IMaterialEditor
	{
		/// <summary>
		/// Seskupi podobne materialy, ktere jsou v editoru. Jedna se o materialy napr. floor 1, floor 2.
		/// </summary>
		void GroupMaterials();

		/// <summary>
		/// Maps each material in the editor to the object that uses it.
		/// </summary>
		Dictionary<Material, object> GetMaterials();

		/// <summary>
		/// Every use of old is switched to the new material.
		/// </summary>
		void ReplaceMaterial(Material old, Material @new);
	}
}
