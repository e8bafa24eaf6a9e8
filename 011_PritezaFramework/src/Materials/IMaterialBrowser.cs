using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials
{
	/// <summary>
	/// Interface for material browser.
	/// </summary>
	public interface IMaterialBrowser
	{
		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <returns></returns>
		DialogResult ShowDialog();

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <returns></returns>
		DialogResult ShowDialog(IWin32Window owner);

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="handler">Handler</param>
		/// <param name="material">Material</param>
		/// <param name="defautSelectedCategory">Default category.</param>
		void ShowDialog(System.EventHandler handler, Material material, MaterialCategory defautSelectedCategory);

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="handler">Handler</param>
		/// <param name="material">Material</param>
		void ShowDialog(IWin32Window owner, System.EventHandler handler, Material material);

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="handler">Handler</param>
		/// <param name="relativeTextureFileName">Texture filename.</param>
		/// <param name="defautSelectedCategory">Default category.</param>
		void ShowDialog(IWin32Window owner, System.EventHandler handler, string relativeTextureFileName, MaterialCategory defautSelectedCategory);

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="handler">Handler</param>
		/// <param name="relativeTextureFileName">Texture filename.</param>
		/// <param name="defautSelectedCategory">Default category.</param>
		void ShowDialog(System.EventHandler handler, string relativeTextureFileName, MaterialCategory defautSelectedCategory);

		/// <summary>
		/// Gets the result material object.
		/// </summary>
		MaterialObject GetResultMaterialObject();

		/// <summary>
		/// Gets the result material.
		/// </summary>
		RegionMaterial GetResultRegionMaterial();

		/// <summary>
		/// Gets the result texture fine name.
		/// </summary>
		string GetResultTextureFileName();

		/// <summary>
		/// Sets the selected material.
		/// </summary>
		/// <param name="materialObject">The material object.</param>
		void SetSelectedMaterial(MaterialObject materialObject);

		/// <summary>
		/// Sets the selected material.
		/// </summary>
		/// <param name="regionMaterial">The region material.</param>
		void SetSelectedMaterial(RegionMaterial regionMaterial);

		/// <summary>
		/// Sets the selected material.
		/// </summary>
		/// <param name="material">The material.</param>
		/// <returns>True when a material is found.</returns>
		bool SetSelectedMaterial(Material material);

		/// <summary>
		/// Sets the selected material.
		/// </summary>
		/// <param name="brandID">The brand ID.</param>
		/// <param name="materialObjectID">The material object ID.</param>
		void SetSelectedMaterial(string brandID, uint materialObjectID);

		/// <summary>
		/// Sets the selected material category.
		/// </summary>
		/// <param name="materialCategory">Material category.</param>
		void SetSelectedMaterialCategory(MaterialCategory materialCategory);

		/// <summary>
		/// Sets the selected material catergory to custom database.
		/// </summary>
		void SetSelectedCustomDatabase();

		/// <summary>
		/// Adds material to custom database.
		/// </summary>
		/// <param name="material">Material.</param>
		void AddMaterialToCustomDatabse(Material material);
	}
}
