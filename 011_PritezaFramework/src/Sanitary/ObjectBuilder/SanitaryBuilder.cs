using System;
using System.Collections.Generic;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Sanitary.ObjectBuilder.Internal;

namespace Priteza.Framework.Sanitary.ObjectBuilder
{
	///<summary>
	///This class implements as Singelton and build 3D geometry based on data stored in Sani database
	///It also builds connection points and basic variations if requested
	///</summary>
	public class SanitaryBuilder : ISaniBuilder, IExternalManager
	{
		/// <summary>
		/// Lazily created on first access to Instance. There is no lock, so two threads reading
		/// Instance for the first time at once could each create an instance.
		/// </summary>
		static SanitaryBuilder _instance = null;

		/// <summary>
		/// Protected rather than private, so a derived builder can still be constructed. Callers
		/// outside the hierarchy must go through Instance.
		/// </summary>
		protected SanitaryBuilder()
		{
		}

		///<summary>
		///Singleton instance
		///</summary>
		public static SanitaryBuilder Instance
		{
			get {
				if (_instance == null) {
					_instance = new SanitaryBuilder();
				}
				return _instance;
			}
		}

		#region ISaniBuilder Members

		/// <summary>
		/// This function builds only 3D geometry without variations
		/// </summary>
		/// <param name="saniObject">Object to build geometry for</param>
		/// <returns>True if geometry builds</returns>
		public bool BuildGeometry(Priteza.Datamodel.Sani.SaniObject saniObject)
		{
            // A missing Series or DBInfo counts as writable, so such objects take the helper path
            // below.
            bool readOnlyDB = saniObject.Series != null && saniObject.Series.DBInfo != null && saniObject.Series.DBInfo.ReadOnly;
            // Integration mode always uses the helper, even for a read-only database. Only
            // read-only databases outside integration mode go to SanitaryBuilderReadOnly.
            if (SaniObject.IntegrationMode || !readOnlyDB)
            {
                return SanitaryBuilderHelper.BuildGeometry(saniObject);
            }
            else
            {
                return SaniObjectGeometryCache.Instance.BuildGeometry(saniObject);
            }
        }

		/// <summary>
		/// This function builds only 3D geometry for editable saniobject - the object as it appears in catalog
		/// </summary>
		/// <param name="editableSaniObject">Editable object to build geometry for</param>
		/// <param name="assingReferenceToObjectPart">This indicates if internal edit object parts should reference the 3D geometry objects </param>
		/// <returns>True if geometry builds</returns>
		public bool BuildGeometry(Priteza.Datamodel.Sani.EditableSaniObject editableSaniObject, bool assingReferenceToObjectPart = false, bool buildForExport = false)
		{
			return SanitaryBuilderHelper.BuildGeometry(editableSaniObject, assingReferenceToObjectPart,buildForExport);
		}

		/// <summary>
		/// Builds object that can be edited in the interface: object parts and highlight parts are replace with 
		///actual 3D geometry with appropriate materials applied. All other information is left as is
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public EditableSaniObject BuildEditableSaniObject(SaniObject saniObject)
		{
			return SanitaryBuilderHelper.BuildEditableSaniObject(saniObject);
		}

		/// <summary>
		/// Builds 3D geometry for all object parts in object part group
		/// </summary>
		/// <param name="objectPartGroup">Object part group</param>
		/// <returns>3D group for all object parts in the group</returns>
		public Object3DGroup BuildGeometry(ObjectPartGroup objectPartGroup)
		{
			return SanitaryBuilderHelper.BuildGeometry(objectPartGroup);
		}

		/// <summary>
		/// Builds 3D geometry of a object part
		/// </summary>
		/// <param name="objectPart"></param>
		/// <returns></returns>
		public Object3D BuildGeometry(ObjectPart objectPart)
		{
			return SanitaryBuilderHelper.BuildObject3D(objectPart);
		}

        /// <summary>
        /// Builds 3D geometry of a object part group
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="objectPartGroupID"></param>
        /// <returns></returns>
        public Object3DGroup BuildGeometry(Priteza.Datamodel.Sani.SaniDBInfo dbInfo, uint objectPartGroupID)
        {
            // The manager's result is used without a null check, so an unknown dbInfo fails on the
            // next line rather than returning null.
            SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(dbInfo);
            ObjectPartGroup objectPartGroup = dbManager.GetObjectPartGroup(objectPartGroupID);
            if (objectPartGroup == null)
                return null;
            List<ObjectPart> objectParts = new List<ObjectPart>();
            //We actually only need one object part since all parts are similar
            if (objectPartGroup.SimilarParts && objectPartGroup.ObjectParts.Count>0)
            {
                // With SimilarParts set, only the first part is built, so the returned group holds
                // a single child however many parts the database lists. An empty similar group
                // falls through to AddRange and yields an empty group.
                objectParts.Add(objectPartGroup.ObjectParts[0]);
            }
            else
            {
                objectParts.AddRange(objectPartGroup.ObjectParts);
            }
            return SanitaryBuilderHelper.BuildGeometry(objectParts);
        }

        /// <summary>
		/// Builds connection points for this object in selected libraries
		/// </summary>
		/// <param name="saniObject">Sanitary object</param>
		public void BuildConnections(Priteza.Datamodel.Sani.SaniObject saniObject)
		{
			SanitaryBuilderHelper.LoadConnections(saniObject);
		}

		/// <summary>
		/// Returns full path to the thumbnail for the object
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public string GetThumbnailFileName(SaniObject saniObject)
		{
			return SanitaryBuilderHelper.GetThumbnailFileName(saniObject);
		}

		/// <summary>
		/// Returns logo file name for the brand
		/// </summary>
		/// <param name="dbInfo"></param>
		/// <returns></returns>
		public string GetBrandLogoFileName(SaniDBInfo dbInfo)
		{
			// Combine joins the database path and brand folder, and the file name is appended with
			// a literal backslash. For example, a database path of D:\Sani and brand ID AB give
			// D:\Sani\AB\Logo.jpg. Whether the file exists is not checked.
			return System.IO.Path.Combine(Get.PritezaSettings.SaniDatabasePath, dbInfo.BrandID) + "\\Logo.jpg";
		}

		/// <summary>
		/// Creates class used to manage variations of the object
		/// </summary>
		/// <param name="saniObject">Object for wjich variation manager is created</param>
		/// <returns>ISanitaryVariationManager</returns>
		public ISanitaryVariationManager CreateVariationManager(SaniObject saniObject)
		{
			return new Variation.SanitaryVariationManager(saniObject);
		}

		/// <summary>
		/// Retutnrs sani database manager for the specified manufacturer
		/// </summary>
		/// <param name="dbInfo">Manufacturer database info</param>
		/// <returns></returns>
		public ISaniDatabaseManager GetSaniDatabaseManager(SaniDBInfo dbInfo)
		{
			return SaniDBManager.Instance.GetManufacturerDBManager(dbInfo);
		}

		/// <summary>
		/// Retutnrs sani database manager for the specified manufacturer
		/// </summary>
		/// <param name="brandID">Manufacturer ID</param>
		/// <returns></returns>
		public ISaniDatabaseManager GetSaniDatabaseManager(string brandID)
		{
			return SaniDBManager.Instance.GetManufacturerDBManager(brandID);
		}

		/// <summary>
		/// Returns true if object has more then one order number
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public bool HasMoreOrderNumbers(SaniObject saniObject)
		{
			return SaniOrderNumberHelper.HasMoreOrderNumbers(saniObject);
		}

		/// <summary>
		/// Reteaves a list of all avialbe order numbers
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public List<string> GetAllOrderNumbers(SaniObject saniObject)
		{
			return SaniOrderNumberHelper.GetAllOrderNumbers(saniObject);
		}

		/// <summary>
		/// Reteaves a dictionary of all avialbe order numbers to all variation part IDs separated by ','
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetAllOrderNumbersToVariationPartIDs(SaniObject saniObject)
		{
			// Passes false for the helper's second argument. Callers needing the other mode must
			// call SanitaryOrderNumberHelper directly.
			return SaniOrderNumberHelper.GetAllOrderNumbersToVariationPartIDs(saniObject, false);
		}

		/// <summary>
		/// Applies variation parts to saniObject that correspond the specified ordernumber.
		///Does not build geometry
		/// </summary>
		/// <param name="saniObject"></param>
		/// <param name="orderNumber"></param>
		public void ApplyVariationByOrderNumber(SaniObject saniObject, string orderNumber)
		{
			SaniOrderNumberHelper.ApplyVariationByOrderNumber(saniObject, orderNumber);
		}

		/// <summary>
		/// Copies textures for the material to a database
		/// </summary>
		/// <param name="brandID"></param>
		/// <param name="material"></param>
		public Material CopyMaterialTexturesToDatabaseFolder(string brandID, Material material)
		{
			return SaniMaterialUploadHelper.CopyTexturesToDatabaseFolder(brandID, material);
		}

		/// <summary>
		/// Replace material of an internal copy of an object part with the specified material.
		/// This change will persist for the duration of EditableSaniObject
		/// </summary>
		/// <param name="editableSaniObject">Container object that holds copy of all prameters</param>
		/// <param name="objectPart">Original Saniobject part, we reference internal copy of object part</param>
		/// <param name="newMaterial">New material to apply to an internal object part</param>
		public void ReplaceMaterial(Priteza.Datamodel.Sani.EditableSaniObject editableSaniObject, Priteza.Datamodel.Sani.ObjectPart objectPart, Priteza.Datamodel.Materials.Material newMaterial)
		{
			SaniMaterialUploadHelper.ReplaceMaterial(editableSaniObject, objectPart, newMaterial);
		}

		/// <summary>
		/// Loads all standard connections for the object
		/// </summary>
		/// <param name="saniObject"></param>
		public void LoadConnections(SaniObject saniObject)
		{
			SanitaryBuilderHelper.LoadConnections(saniObject);
		}

		/// <summary>
		///Functio builds order number based on selected variations. This function implies editable
		///object on input
		/// </summary>
		/// <param name="saniObject"></param>
		/// <returns></returns>
		public void UpdateOrderNumber(Priteza.Datamodel.Sani.SaniObject saniObject)
		{
			// The cast yields null when the returned manager is not a SaniManufacturerDBManager.
			// In that case the order number is left unchanged.
			SaniManufacturerDBManager dbManager = this.GetSaniDatabaseManager(saniObject.DBInfo.BrandID) as SaniManufacturerDBManager;
			if (dbManager == null)
				return;
			SaniOrderNumberHelper.BuildOrderNumber(saniObject, dbManager);
		}

		/// <summary>
		/// Delegates to SanitaryFilterHelper. The list passed in is returned as the helper produces
		/// it.
		/// </summary>
		public List<ISanitarySeries> FilterSeries(List<ISanitarySeries> series)
		{
			return SanitaryFilterHelper.FilterExcludedSeries(series);
		}

		#endregion
	}
}
