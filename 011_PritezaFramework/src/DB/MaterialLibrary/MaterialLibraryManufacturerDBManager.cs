/*
 * Exposes a material-library database by forwarding each operation to an IMaterialLibraryDBAdapter
 * held by the DBManager base class. InitializeAdapter must install the adapter first, and the
 * other members read it back through the cast property and pass the call straight on, returning
 * any result unchanged. Members that take a brand, series, material object or translation reject
 * null with ArgumentException before the adapter is reached. Connection handling, schema
 * conversion and unique-ID resetting are also plain pass-throughs, so their effects and required
 * order come from the adapter.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;

namespace Priteza.Framework.DB.MaterialLibrary
{
    public class MaterialLibraryManufacturerDBManager : DBManager
    {
        /// <summary>
        /// Casts the adapter stored in the base class on every access, so every call here fails the
        /// cast unless the stored adapter implements the material-library interface.
        /// </summary>
        IMaterialLibraryDBAdapter Adapter => (IMaterialLibraryDBAdapter)base.Adapter;
        /// <summary>
        /// Must run before any other member, because each one reaches the database only through the
        /// adapter stored here.
        /// </summary>
        public void InitializeAdapter(IMaterialLibraryDBAdapter adapter)
        {
            SetBaseAdapter(adapter);
        }

        public bool OpenConnection()
        {
            return Adapter.OpenConnection();
        }

        public void CloseConnection()
        {
            Adapter.CloseConnection();
        }

        public void CloseConnectionImmediately()
        {
            Adapter.CloseConnectionImmediately();
        }

        /// <summary>
        /// Unlike the other members, this casts to the concrete MaterialLibraryMSAccessAdapter
        /// because LoadStaticTables is not called through the interface. It therefore requires that
        /// adapter type to be installed.
        /// </summary>
        internal void LoadStaticTables()
        {
            (Adapter as MaterialLibraryMSAccessAdapter).LoadStaticTables();
        }

        /// <summary>
        /// Read from the adapter on each access rather than cached here, so it reflects whatever
        /// the adapter currently holds.
        /// </summary>
        public MaterialBrand DBInfo => Adapter.DBInfo;

        public List<MaterialSeries> GetSeries()
        {
            return Adapter.GetSeries();
        }

        public List<MaterialObject> GetMaterialObjects()
        {
            return Adapter.GetMaterialObjects();
        }

        public List<MaterialObject> GetMaterialObjects(uint materaiTypeID)
        {
            return Adapter.GetMaterialObjects(materaiTypeID);
        }

        public List<MaterialObject> GetMaterialObjects(MaterialSeries series)
        {
            // Checked here so a null series never reaches the adapter's query.
            if (series == null)
            {
                throw new ArgumentException("series == null");
            }
            
            return Adapter.GetMaterialObjects(series);
        }

        public MaterialObject GetMaterialObject(uint objectID)
        {
            return Adapter.GetMaterialObject(objectID);
        }

        /// <summary>
        /// Both this overload and GetMaterialObjectByGlobalUniqueID take a global unique ID, but
        /// they forward to different adapter methods, so any difference in their results comes from
        /// the adapter.
        /// </summary>
        public MaterialObject GetMaterialObject(string globalUniqueID)
        {
            return Adapter.GetMaterialObject(globalUniqueID);
        }

        public MaterialObject GetMaterialObjectByTextureName(string textureName)
        {
            return Adapter.GetMaterialObjectByTextureName(textureName);
        }

        public MaterialObject GetMaterialObjectByGlobalUniqueID(string globalUniqueID)
        {
            return Adapter.GetMaterialObjectByGlobalUniqueID(globalUniqueID);
        }

        public int InsertDBInfo(MaterialBrand dbInfo)
        {
            // The insert and update members share this guard and return the adapter's integer
            // result without interpreting it.
            if (dbInfo == null)
            {
                throw new ArgumentException("dbInfo == null");
            }
            
            return Adapter.InsertDBInfo(dbInfo);
        }

        public int UpdateDBInfo(MaterialBrand dbInfo)
        {
            if (dbInfo == null)
            {
                throw new ArgumentException("dbInfo == null");
            }
            
            return Adapter.UpdateDBInfo(dbInfo);
        }

        public int InsertSeries(MaterialSeries series)
        {
            if (series == null)
            {
                throw new ArgumentException("series == null");
            }
            
            return Adapter.InsertSeries(series);
        }

        public int InsertMaterialObject(MaterialObject materilaObject)
        {
            if (materilaObject == null)
            {
                throw new ArgumentException("libraryObject == null");
            }
            
            return Adapter.InsertMaterialObject(materilaObject);
        }

        public int UpdateMaterialObject(MaterialObject materialObject)
        {          
            if (materialObject == null)
            {
                throw new ArgumentException("materialObject == null");
            }
            
            return Adapter.UpdateMaterialObject(materialObject);
        }

        public int DeleteSeries(uint seriesID)
        {
            return Adapter.DeleteSeries(seriesID);
        }

        /// <summary>
        /// Forwards to the adapter's DeleteMaterial, whose name differs from this wrapper's.
        /// </summary>
        public int DeleteMaterialObject(uint materialObjectID)
        {
            return Adapter.DeleteMaterial(materialObjectID);
        }

        public List<string> GetTextureFileNamesOfObject(uint materialObjectID)
        {
            return Adapter.GetTextureFileNamesOfObject(materialObjectID);
        }

        /// <summary>
        /// Passes the file name through without a null check, unlike the translation and object
        /// members.
        /// </summary>
        public bool HasReferencesToTexture(string textureFileName)
        {
            return Adapter.HasReferencesToTexture(textureFileName);
        }

        public List<MaterialLibraryTranslation> GetTranslations()
        {
            return Adapter.GetTranslations();
        }

        public bool ExistTranslation(MaterialLibraryTranslation translation)
        {
            if (translation == null)
            {
                throw new ArgumentException("translation == null");
            }

            return Adapter.ExistTranslation(translation);
        }

        public int InsertTranslation(MaterialLibraryTranslation translation)
        {
            if (translation == null)
            {
                throw new ArgumentException("translation == null");
            }
            
            return Adapter.InsertTranslation(translation);
        }

        public int UpdateTranslation(MaterialLibraryTranslation translation)
        {
            if (translation == null)
            {
                throw new ArgumentException("translation == null");
            }
            
            return Adapter.UpdateTranslation(translation);
        }

        /// <summary>
        /// Converts the database schema in place through the adapter and returns nothing, so a
        /// failure surfaces only as an exception from the adapter.
        /// </summary>
        public void ConvertDBStructureToLastVersion()
        {
            Adapter.ConvertDBStructureToLastVersion();
        }

        public void ResetGlobalUniqueID()
        {
            Adapter.ResetGlobalUniqueID();
        }
    }
}
