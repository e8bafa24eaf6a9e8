using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Sani
{
	public interface ISaniBuilder : IExternalManager
	{
		/// <summary>
		/// The bool result reports whether the geometry was built.
		/// </summary>
		bool BuildGeometry(SaniObject saniObject);
		/// <summary>
		/// Both optional flags default to false. A call with only the object neither assigns
		/// references to object parts nor builds for export.
		/// </summary>
		bool BuildGeometry(EditableSaniObject editableSaniObject, bool assingReferenceToObjectPart = false, bool buildForExport = false);
		EditableSaniObject BuildEditableSaniObject(SaniObject saniObject);
		Object3DGroup BuildGeometry(ObjectPartGroup objectPartGroup);

		/// <summary>
		/// BuildGeometry for our index view
		/// </summary>
		/// <param name="database"></param>
		/// <param name="objectPartGroupID"></param>
		/// <returns></returns>
		Object3DGroup BuildGeometry(SaniDBInfo database, uint objectPartGroupID);

		void BuildConnections(SaniObject saniObject);
		string GetThumbnailFileName(SaniObject saniObject);
		string GetBrandLogoFileName(SaniDBInfo dbInfo);
		ISaniDatabaseManager GetSaniDatabaseManager(SaniDBInfo dbInfo);
		ISaniDatabaseManager GetSaniDatabaseManager(string brandID);
		/// <summary>
		/// Lets callers check cheaply before fetching the whole list with GetAllOrderNumbers.
		/// </summary>
		bool HasMoreOrderNumbers(SaniObject saniObject);
		List<string> GetAllOrderNumbers(SaniObject saniObject);
		Material CopyMaterialTexturesToDatabaseFolder(string brandID, Material material);
		void ReplaceMaterial(EditableSaniObject editableSaniObject, ObjectPart objectPart, Material newMaterial);
		Architect.SanitaryObjects.ISanitaryVariationManager CreateVariationManager(SaniObject saniObject);
		void LoadConnections(SaniObject saniObject);

		/// <summary>
		/// It´s possible that order number of the sani-object is changed ... 
		/// This function should update the obbject with new
		/// order number, or is_deleted flag.
		/// </summary>
		/// <param name="saniObject"></param>
		void UpdateOrderNumber(SaniObject saniObject);
		/// <summary>
		/// Takes a list of series and returns the filtered list.
		/// </summary>
		List<ISanitarySeries> FilterSeries(List<ISanitarySeries> series);
	}
}
