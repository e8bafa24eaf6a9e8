using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.ExternalManagment
{
	/// <summary>
	/// Manages the loading of all materials
	/// </summary>
	public interface IMaterialsManager : IExternalManager
	{
		/// <summary>
		/// Gets or sets the local material avatar generator.
		/// </summary>
		/// <value>The local material avatar generator.</value>
		IMaterialAvatarGenerator AvatarGenerator
		{
			// Settable, so the avatar generator can be swapped after the manager is created.
			get;
			set;
		}

		/// <summary>
		/// Returns the localized name of the given material
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		string GetLocalizedName(string name);

		/// <summary>
		/// Returns the predefined material, that has the given (non localized name)
		/// </summary>
		/// <param name="name">The raw material name key</param>
		/// <returns></returns>
		Material GetPredefinedMaterial(string name);

		/// <summary>
		/// Returns the predefined material, that has the given (non localized name).
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="result">The resulting material.</param>
		/// <returns><c>true</c> if the material could be loaded successfully; otherwise <c>false</c></returns>
		bool GetPredefinedMaterial(string name, out Material result);

		/// <summary>
		/// Returns the associated material.
		/// </summary>
		/// <param name="edgeObject">The edge object.</param>
		/// <returns></returns>
		Material GetMaterialForEdge(EdgeObject edgeObject);

		/// <summary>
		/// Returns the associated material 2.
		/// </summary>
		/// <param name="edgeObject">The edge object.</param>
		/// <returns></returns>
		Material GetMaterial2ForEdge(EdgeObject edgeObject);

		/// <summary>
		/// Creates a proper material for the given tile. The material will have disableUpdateEvents set to true.
		/// </summary>
		/// <param name="tile"></param>
		/// <returns></returns>
		Material CreateDefaultMaterialForTile(Tile tile);

		/// <summary>
		/// Read-only here. Callers can use the descriptor library but cannot replace it through
		/// this interface.
		/// </summary>
		MaterialParameterDescriptorLibrary DescriptorLibrary
		{
			get;
		}

		/// <summary>
		/// Invalidates the given material.
		/// </summary>
		/// <param name="material">The material.</param>
		void InvalidateMaterial(Material material);

		/// <summary>
		/// Returns the material for the given association.
		/// </summary>
		/// <param name="association">The association.</param>
		/// <returns></returns>
		Material GetAssociativeMaterial(MaterialAssociation association);

		/// <summary>
		/// Returns the associated material that is saved in the datafile of the framework
		/// </summary>
		/// <param name="setting">The key in the datafile</param>
		/// <returns></returns>
		Material GetMaterialFromDb(string setting);

		/// <summary>
		/// When DRAMETRO studio material is detected, it is possible that this material is already loaded. We check all 
		/// loaded materials and let the user seleczt the material from loaded materials. If user select that he still want to create
		/// new material then this method will be used.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="datamodelMaterial"></param>
		/// <returns></returns>
		bool TryAutoDetectDrametroTemplateMaterial(string name, out Material datamodelMaterial, out bool changeDiffuse);

		/// <summary>
		/// Tries to auto detect drametro material.
		/// </summary>
		/// <param name="drametroMaterialName">Name of the drametro material.</param>
		/// <param name="manufacturerName">Name of the manufacturer.</param>
		/// <param name="result">The result.</param>
		/// <returns><c>true</c> if an drametro material could be resolved; otherwise <c>false</c></returns>
		bool TryAutoDetectDrametroMaterial(string drametroMaterialName, string manufacturerName, out Material result);

		/// <summary>
		/// Raw names of the predefined DRAMETRO materials, returned as a list of plain strings.
		/// </summary>
		List<string> GetPredefinedDrametroMaterialNames();

		/// <summary>
		/// Inits the auto apply save.
		/// </summary>
		void RefreshAutoApplyList();

		/// <summary>
		/// Temporary entries are keyed by database name and material name, the same pair
		/// SetTemporaryMaterialAsDeleted takes.
		/// </summary>
		void SetTemporaryMaterial(string templateName, string dbName, string materialName);

		/// <summary>
		/// Needs only the database and material name, not the template name, to mark an entry as
		/// deleted.
		/// </summary>
		void SetTemporaryMaterialAsDeleted(string dbName, string materialName);

		/// <summary>
		/// Drops every temporary entry registered through the two methods above.
		/// </summary>
		void ClearTemporaryMaterials();

		/// <summary>
		/// Determine whether the given texture source has transparent parts (alpha channel is used).
		/// </summary>
		/// <param name="textureSource">The texture source.</param>
		/// <returns></returns>
		bool DetermineTextureSourceContainsTransparency(ITextureSource textureSource);

		/// <summary>
		/// Read-only. The folder comes from the implementation and cannot be set by callers.
		/// </summary>
		string PathToMaterialFolder
		{
			get;
		}
	}
}
