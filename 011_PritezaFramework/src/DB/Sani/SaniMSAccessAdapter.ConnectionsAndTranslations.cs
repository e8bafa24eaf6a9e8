/*
 * Reads and writes the sanitary object database through OleDb. It covers material variations with
 * their materials, effects, internal and external object connections, translations, object type
 * queries, and deleting an object together with its dependent rows and files. Every public method
 * follows one pattern: OpenConnection, build a command on m_saniConnection, read or execute it,
 * and CloseConnection in finally. Only OleDbException is turned into SaniDBException; other
 * exceptions, such as a failed Convert, pass through unchanged. Rows become data model objects
 * through CreateSaniMaterial, CreateSaniEffect and GetConnectionPoint. Columns added by newer
 * database versions are read only when DBInfo.Version is high enough.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Materials.Textures;
using System.Collections.Concurrent;
using Priteza.Datamodel.Materials;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>
    /// Adapternen skal udv√¶lges ud fra den givne SaniDB version.
    /// </summary>   
    public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
    {
        #region IAccessAdapter Members

        /// <summary>
        /// Returns a generic list of MaterialVariationItems for the specified variationgroup
        /// </summary>
        /// <param name="variationGroupID"></param>
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public List<MaterialVariationItem> GetMaterialVariationItems(uint variationGroupID)
        {
            // OpenConnection sits before the try, so if it fails, the exception is neither wrapped
            // nor followed by CloseConnection; the same holds in every method here.
            OpenConnection();
            List<MaterialVariationItem> ret = new List<MaterialVariationItem>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                // Selects the material variations of one group. The group table links to
                // variations, each variation points to its material, and the type filter drops
                // variations that are not of material type. The variation description is aliased
                // to VarDescription so that the name Description is left to the columns from
                // DBMaterialSelectClause that CreateSaniMaterial reads.
                cmd.CommandText =
                  " SELECT Variation.VariationID, Variation.Description as VarDescription, "
                  + DBMaterialSelectClause()
                  + " FROM  "
                  + " Variation, VariationToGroup, Material "
                  + " WHERE VariationToGroup.VariationGroupID = " + variationGroupID.ToString()
                  + " AND VariationToGroup.VariationID = Variation.VariationID "
                  + " AND Variation.MaterialID = Material.MaterialID "
                  + " AND VariationTypeID = " + ((uint)Priteza.Datamodel.Architect.SanitaryObjects.SanitaryVariationTypes.Material).ToString()
                  ;
                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // A NULL id makes Convert.ToUInt32 throw InvalidCastException, which the
                        // catch below does not wrap. Text columns read through Convert.ToString
                        // turn NULL into an empty string instead.
                        uint variationID = Convert.ToUInt32(r["VariationID"]);
                        string varDescription = Convert.ToString(r["VarDescription"]);
                        SaniMaterial material = CreateSaniMaterial(r);
                        MaterialVariationItem mVarItem = new MaterialVariationItem(variationID, varDescription, material);
                        ret.Add(mVarItem);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }
        /// <summary>
        /// Returns a generic list of MaterialVariationItems
        /// </summary>
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public List<MaterialVariationItem> GetMaterialVariationItems()
        {
            OpenConnection();
            List<MaterialVariationItem> ret = new List<MaterialVariationItem>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                // Same projection as the group query, but over all variations of material type,
                // without the group table; the alias here is VariationDescription.
                cmd.CommandText =
                  " SELECT Variation.VariationID,  Variation.Description as VariationDescription, "

                  + DBMaterialSelectClause()

                  + " FROM  "
                  + " Variation, Material "
                  + " WHERE VariationTypeID = " + ((uint)Priteza.Datamodel.Architect.SanitaryObjects.SanitaryVariationTypes.Material).ToString()
                  + " AND   Variation.MaterialID = Material.MaterialID ";

                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint materialID = Convert.ToUInt32(r["MaterialID"]);
                        uint variationID = Convert.ToUInt32(r["VariationID"]);
                        string varDescription = Convert.ToString(r["VariationDescription"]);
                        SaniMaterial material = CreateSaniMaterial(r);
                        MaterialVariationItem mVarItem = new MaterialVariationItem(variationID, varDescription, material);
                        ret.Add(mVarItem);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }
        /// <summary>
        /// Returns a generic list of MaterialVariationItems
        /// </summary>
        /// <param name="materialID"></param>
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public List<MaterialVariationItem> GetMaterialVariationItemsDependentFromMaterial(uint materialID)
        {
            OpenConnection();
            List<MaterialVariationItem> ret = new List<MaterialVariationItem>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                // Reads only the variation columns, and every row matches the materialID filter.
                // Each row still makes its own GetMaterial call, so n variations mean n material
                // lookups while this reader is open.
                cmd.CommandText =
                  " SELECT Variation.VariationID, Variation.MaterialID, Variation.Description " +
                  " FROM  Variation" +
                  " WHERE MaterialID = " + materialID;

                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint materialID1 = Convert.ToUInt32(r["MaterialID"]);
                        uint variationID = Convert.ToUInt32(r["VariationID"]);
                        string varDescription = Convert.ToString(r["Description"]);
                        SaniMaterial material = GetMaterial(materialID1);
                        MaterialVariationItem mVarItem = new MaterialVariationItem(variationID, varDescription, material);
                        ret.Add(mVarItem);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }

        /// <summary>
        /// Builds a SaniMaterial from a row holding the columns of DBMaterialSelectClause. It
        /// starts from the material deserialized from SerializationData, or from the default
        /// associative material. It then overwrites the texture maps present in the row, the name,
        /// description, diffuse color and template fields, and finally runs the fix-ups for older
        /// binary forms.
        /// </summary>
        private SaniMaterial CreateSaniMaterial(System.Data.IDataReader r)
        {
            uint materialID = Convert.ToUInt32(r["MaterialID"]);
            string description = Convert.ToString(r["Description"]);
            string name = Convert.ToString(r["Name"]);
            // farven diffuse
            int diffuseColor = Convert.ToInt32(r["DiffuseColor"]);

            string diffuseMap = Convert.ToString(r["DiffuseMap"]);
            string reflectionMap = Convert.ToString(r["ReflectionMap"]);
            string glossinessMap = Convert.ToString(r["GlossinessMap"]);
            string bumpMap = Convert.ToString(r["BumpMap"]);
            string templateName = Convert.ToString(r["TemplateName"]);
            string templateVariationName = Convert.ToString(r["TemplateVariationName"]);

            string displacementMap = string.Empty;
            // The displacement column is read only from database version 1.4 on; older databases
            // leave the map empty.
            if (DBInfo.Version >= new System.Version(1, 4))
            {
                displacementMap = Convert.ToString(r["DisplacementMap"]);
            }

            string normalMap = string.Empty;
            if (DBInfo.Version >= new System.Version(1, 6))
            {

                // NULL is checked explicitly, so a missing normal map stays empty. This column is
                // read only from version 1.6 on, and the ambient occlusion map below only from
                // 1.11 on.
                object mapObj = r["NormalMap"];
                if (mapObj != DBNull.Value)
                {
                    normalMap = Convert.ToString(mapObj);
                }
            }

            string ambientOccMap = string.Empty;
            if (DBInfo.Version >= new System.Version(1, 11))
            {

                object mapObj = r["AmbientOcclusionMap"];
                if (mapObj != DBNull.Value)
                {
                    ambientOccMap = Convert.ToString(mapObj);
                }
            }

            //Serialisering
            Material mat = null;
            // SerializationData holds the material in its short binary form. FromShortBinaryForm
            // also reports that form's version, which decides the fix-ups at the end.
            object serializationObj = r["SerializationData"];
            // Stays 1.0 when the row has no serialization data, so all three version fix-ups at
            // the end run.
            System.Version materialBinaryFormVersion = new System.Version(1, 0);
            if (serializationObj != DBNull.Value)
            {
                try
                {
                    // A failing deserialization is swallowed and mat stays null, so the default
                    // material below takes its place.
                    mat = Material.FromShortBinaryForm((byte[])serializationObj, out materialBinaryFormVersion, null);
                }
                catch (Exception) { }
            }
            //Hvis der ikke er gemt noget serialisering p√• base-materialet, har vi skullet lave et material selv.
            if (mat == null)
            {
                mat = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Default);
            }

            string textureBrandPath = "Textures";

            // Texture paths are made relative to the brand folder: BrandID "7" and file "oak.jpg"
            // give 7\Textures\oak.jpg on Windows. Empty or NULL columns leave that map of the
            // material as it was.
            if (!string.IsNullOrEmpty(diffuseMap))
            {
                diffuseMap = Path.Combine(DBInfo.BrandID, textureBrandPath, diffuseMap);
                mat.DiffuseMap = new SaniTextureSource(diffuseMap);
            }

            if (!string.IsNullOrEmpty(reflectionMap))
            {
                reflectionMap = Path.Combine(DBInfo.BrandID, textureBrandPath, reflectionMap);
                mat.ReflectionMap = new SaniTextureSource(reflectionMap);
            }

            if (!string.IsNullOrEmpty(glossinessMap))
            {
                glossinessMap = Path.Combine(DBInfo.BrandID, textureBrandPath, glossinessMap);
                mat.GlossinessMap = new SaniTextureSource(glossinessMap);
            }

            if (!string.IsNullOrEmpty(bumpMap))
            {
                bumpMap = Path.Combine(DBInfo.BrandID, textureBrandPath, bumpMap);
                mat.BumpMap = new SaniTextureSource(bumpMap);
            }

            if (!string.IsNullOrEmpty(displacementMap))
            {
                displacementMap = Path.Combine(DBInfo.BrandID, textureBrandPath, displacementMap);
                mat.DisplacementMap = new SaniTextureSource(displacementMap);
            }

            if (!string.IsNullOrEmpty(normalMap))
            {
                normalMap = Path.Combine(DBInfo.BrandID, textureBrandPath, normalMap);
                mat.NormalMap = new SaniTextureSource(normalMap);
            }

            if (!string.IsNullOrEmpty(ambientOccMap))
            {
                ambientOccMap = Path.Combine(DBInfo.BrandID, textureBrandPath, ambientOccMap);
                mat.AmbientOcclusionMap = new SaniTextureSource(ambientOccMap);
            }

            // Row values always override the deserialized ones, so name, description, diffuse
            // color and template names come from the columns on every load.
            mat.Name = name;
            mat.Description = description;
            // FromArgb(int) uses all 32 bits, alpha included. A stored 16711680 (0x00FF0000) gives
            // red with alpha 0, while -16777216 (0xFF000000) gives opaque black.
            mat.Diffuse = System.Drawing.Color.FromArgb(diffuseColor);
            mat.TemplateName = templateName;
            mat.TemplateVariationName = templateVariationName;

            SaniMaterial ret = new SaniMaterial(materialID, mat);

            // Only in read-only databases do CERAMICS templates get skip_inside_refl set to false;
            // in writable ones the parameter is left as the material had it.
            if (templateName == "CERAMICS" && m_DBInfo.ReadOnly)
            {
                mat.SetParameter("skip_inside_refl", false);
            }            

            // The three fix-ups are cumulative by binary form version. A material stored in form
            // 2.3 gets only the last two, one in form 2.4 only the shower glass fix, and forms
            // from 2.5 on get none.
            if (materialBinaryFormVersion < new System.Version(2, 3))
            {
                Priteza.Datamodel.Materials.Material.AddSupportPlanarReflectionAndCubeMapReflection(description, mat);
            }

              if (materialBinaryFormVersion < new System.Version(2, 4))
            {
                Priteza.Datamodel.Materials.Material.FixUsageOfPlanarReflectionAndCubeMapReflection(description, mat);
            }

            if (materialBinaryFormVersion < new System.Version(2, 5))
            {
                Priteza.Datamodel.Materials.Material.FixShowerGlassReflection(description, mat);
            }

            return ret;
        }
        
        /// <summary>
        /// Returns null when the row has no effect, has no parameter data, has an effect type other
        /// than light or geometry hair, or holds data that fails to deserialize; any exception in
        /// that step is swallowed.
        /// </summary>
        private SaniEffect CreateSaniEffect(System.Data.IDataReader r)
        {
            if (r["EffectID"] == DBNull.Value)
                return null;

            uint effectID = Convert.ToUInt32(r["EffectID"]);
            uint effectTypeID = Convert.ToUInt32(r["EffectTypeID"]);
            string effectName = Convert.ToString(r["EffectName"]);

            object parameteresObj = r["ParametersData"];
            if (parameteresObj == DBNull.Value)
                return null;

            SaniEffect saniEffect = null;

            if (effectTypeID == (uint)SaniEffectTypes.Light)
            {
                try
                {
                    // The parameters are a BinaryFormatter stream resolved through
                    // DocumentSerializationBinder. If the stored object is not an ObjectLight, the
                    // cast throws into the empty catch and the result stays null.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    b.Binder = new DocumentSerializationBinder();
                    using (MemoryStream memoryStream = new MemoryStream((byte[])parameteresObj))
                    {
                        ObjectLight objectLight = (ObjectLight)b.Deserialize(memoryStream);
                        saniEffect = new SaniLightEffect(effectID, effectName, objectLight);
                    }
                }
                catch { }
            }
            else if (effectTypeID == (uint)SaniEffectTypes.GeomHair)
            {
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    b.Binder = new DocumentSerializationBinder();
                    using (MemoryStream memoryStream = new MemoryStream((byte[])parameteresObj))
                    {
                        // Same pattern as the light branch, but the stream must hold a
                        // GeomHairEffect.
                        GeomHairEffect geomHairEffect = (GeomHairEffect)b.Deserialize(memoryStream);
                        saniEffect = new Priteza.Datamodel.Priteza.Datamodel.Sani.SaniHairEffect(effectID, effectName, geomHairEffect);
                    }
                }
                catch { }
            }


            return saniEffect;
        }
        /// <summary>
        /// Metoden returnerer en generisk liste med alle InternalObjectConnections for saniObjectID
        /// </summary>
        /// <param name="saniObjectID"></param>
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID)
        {
            // Each row's connection point is loaded by a separate GetConnectionPoint call made
            // while this reader is still open.
            OpenConnection();
            List<InternalObjectConnection> ret = new List<InternalObjectConnection>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText =
                  " SELECT *"
                 + " FROM  "
                 + " InternalObjectConnection"
                 + " WHERE ObjectID = " + saniObjectID;


                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint internalObjectConnectionID = Convert.ToUInt32(r["InternalObjectConnectionID"]);

                        uint objectPartGroupID = Convert.ToUInt32(r["ObjectPartGroupID"]);
                        uint connectionPointID = Convert.ToUInt32(r["ConnectionPointID"]);
                        uint variationGroupID = Convert.ToUInt32(r["VariationGroupID"]);

                        ConnectionPoint connectionPoint = GetConnectionPoint(connectionPointID);

                        InternalObjectConnectionTypes internObjectConnnectionType = InternalObjectConnectionTypes.None;
                        // The connection type column exists from database version 1.1 on; before
                        // that every connection gets InternalObjectConnectionTypes.None.
                        if (DBInfo.Version >= new System.Version(1, 1))
                        {
                            internObjectConnnectionType = (InternalObjectConnectionTypes)Convert.ToUInt32(r["InternalObjectConnectionTypeID"]);                        
                        }
                        InternalObjectConnection internObjectConnection = new InternalObjectConnection(
                            internalObjectConnectionID, internObjectConnnectionType, connectionPoint, objectPartGroupID, variationGroupID,
                            saniObjectID
                        );
                        ret.Add(internObjectConnection);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }

        /// <summary>
        /// Connections of one object, limited to one part group. Unlike the overload above, it
        /// reads InternalObjectConnectionTypeID without a version check, so it needs a database of
        /// version 1.1 or later.
        /// </summary>
        public List<InternalObjectConnection> GetInternalObjectConnections(uint saniObjectID, uint objectpartGroupID)
        {
            OpenConnection();
            List<InternalObjectConnection> ret = new List<InternalObjectConnection>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText =
                  " SELECT InternalObjectConnectionID, InternalObjectConnectionTypeID, ObjectPartGroupID, VariationGroupID, ConnectionPointID"
                 + " FROM  "
                 + " InternalObjectConnection"
                 + " WHERE ObjectID = " + saniObjectID + " AND ObjectPartGroupID = " + objectpartGroupID;

                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint internalObjectConnectionID = Convert.ToUInt32(r["InternalObjectConnectionID"]);
                        uint internalObjectConnectionTypeID = Convert.ToUInt32(r["InternalObjectConnectionTypeID"]);
                        uint objectPartGroupID = Convert.ToUInt32(r["ObjectPartGroupID"]);
                        uint variationGroupID = Convert.ToUInt32(r["VariationGroupID"]);
                        uint connectionPointID = Convert.ToUInt32(r["ConnectionPointID"]);

                        ConnectionPoint connectionPoint = GetConnectionPoint(connectionPointID);
                        // Casting a number to an enum does not check its range, so an unknown type
                        // id becomes an unnamed enum value instead of an error.
                        InternalObjectConnectionTypes internalObjectConnectionType = (InternalObjectConnectionTypes)internalObjectConnectionTypeID;
                        InternalObjectConnection internObjectConnection = new InternalObjectConnection(
                            internalObjectConnectionID, internalObjectConnectionType, connectionPoint, objectPartGroupID, variationGroupID,
                            saniObjectID
                        );

                        ret.Add(internObjectConnection);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }
        /// <summary>
        /// Returnerer en generic liste med alle ObjectConnections fra databasen, der h√∏rer til obejktet med id som saniObjectID
        /// </summary>
        /// <param name="saniObjectID"></param>
        /// <returns></returns>
        public List<ObjectConnection> GetObjectConnections(uint saniObjectID)
        {
            OpenConnection();
            List<ObjectConnection> ret = new List<ObjectConnection>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                // External connections of one object, each returned with its connection point and
                // connection type.
                cmd.CommandText =
                  " SELECT ObjectConnectionID, ObjectID, ConnectionPointID, ObjectConnectionTypeID"
                 + " FROM  "
                 + " ObjectConnection"
                 + " WHERE ObjectID = " + saniObjectID;
                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint objectConnectionID = Convert.ToUInt32(r["ObjectConnectionID"]);
                        uint connectionPointID = Convert.ToUInt32(r["ConnectionPointID"]);
                        ObjectConnectionTypes objectConnectionTypeID = (ObjectConnectionTypes)Convert.ToUInt32(r["ObjectConnectionTypeID"]);
                        ConnectionPoint connectionPoint = GetConnectionPoint(connectionPointID);
                        ObjectConnection objConnection = new ObjectConnection(objectConnectionID, saniObjectID, connectionPoint, objectConnectionTypeID);
                        ret.Add(objConnection);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }
        /// <summary>
        /// Returnerer dictionary n√∏glen er tableID og value er translationValue
        /// </summary>
        /// <param name="languageID"></param>
        /// <param name="translatedTableField"></param>
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public Dictionary<uint, string> GetTranslationsValue(string languageID, string translatedTableField)
        {
            OpenConnection();
            Dictionary<uint, string> retTranslationValues = new Dictionary<uint, string>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                // OleDb binds parameters by position, not by name, so they are added in the order
                // their placeholders appear in the WHERE clause: TableField first, then
                // LanguageID. A null argument is sent as an empty string.
                OleDbParameter pTableField = new OleDbParameter("@TableField", OleDbType.VarChar);
                pTableField.Value = translatedTableField ?? string.Empty;
                cmd.Parameters.Add(pTableField);

                OleDbParameter pLanguageID = new OleDbParameter("@LanguageID", OleDbType.VarChar);
                pLanguageID.Value = languageID ?? string.Empty;
                cmd.Parameters.Add(pLanguageID);

                cmd.CommandText =
                  " SELECT [TableID], TranslationValue "
                 + " FROM  "
                 + " [Translation]"
                 + " WHERE [TableField] = " + pTableField.ParameterName + " " +
                 " AND [LanguageID] = " + pLanguageID.ParameterName + " ";

                using (System.Data.Common.DbDataReader rObject = cmd.ExecuteReader())
                {
                    while (rObject.Read())
                    {
                        uint tableID = Convert.ToUInt32(rObject["TableID"]);
                        string translationValue = Convert.ToString(rObject["TranslationValue"]);                        
                        // Dictionary.Add throws ArgumentException if two rows share a TableID, and
                        // that exception is not wrapped into SaniDBException.
                        retTranslationValues.Add(tableID, translationValue);
                    }
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return retTranslationValues;
        }


        /// <summary>
        /// Checks if any objects in the database of the specified types are present.
        /// </summary>
        /// <param name="objectTypeIDs"></param>
        /// <returns>Returns true if any objects of the specified types were found.</returns>
        /// <exception>SaniDBException</exception>
        public bool HasObjectsOfTypes(List<uint> objectTypeIDs)
        {
            OpenConnection();
            bool retValue = false;
            
            try
            {
                // Builds a comma-separated id list for the IN clause; for example, 3, 5 and 8
                // become "3, 5, 8".
                string csvObjectTypeIDs = string.Empty;
                foreach (uint id in objectTypeIDs)
                {
                    if (csvObjectTypeIDs == string.Empty)
                    {
                        csvObjectTypeIDs = id.ToString();
                    }
                    else
                    {
                        csvObjectTypeIDs += ", " + id;
                    }
                }


                // COUNT returns a single row, so the loop reads one value; the result is true when
                // at least one object has one of the given types.
                string sqlSearch = "SELECT Count(*) AS countObjects FROM [Object] WHERE ObjectTypeID  in ( " + csvObjectTypeIDs + " )";

                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText = sqlSearch;
                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        int countObjects = Convert.ToInt32(r["countObjects"]);                        
                        if (countObjects > 0)
                        {
                            retValue = true;
                            break;
                        }
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return retValue;
        }


        public List<uint> GetObjectsTypeIDs()
        {
            OpenConnection();
            List<uint> retValue = new List<uint>();

            try
            {

                // GROUP BY yields each ObjectTypeID once; the list keeps whatever order the
                // database returns.
                string sqlSearch = "SELECT ObjectTypeID FROM [Object] Group BY ObjectTypeID";

                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText = sqlSearch;
                using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        uint objectTypeID = Convert.ToUInt32(r["ObjectTypeID"]);
                        retValue.Add(objectTypeID);
                    }
                    r.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return retValue;
        }
        /// <summary>
        /// Returnerer en generisk liste med alle oversættelser fra TranslationTabellen
        /// </summary>        
        /// <returns></returns>
        /// <exception>SaniDBException</exception>
        public List<SaniTranslation> GetTranslations()
        {
            OpenConnection();
            List<SaniTranslation> retSaniTranslation = new List<SaniTranslation>();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                // Loads the whole Translation table into memory, one SaniTranslation per row.
                cmd.CommandText =
                  " SELECT *"
                 + " FROM  "
                 + " [Translation]";

                using (System.Data.Common.DbDataReader rObject = cmd.ExecuteReader())
                {
                    while (rObject.Read())
                    {
                        string languageID = Convert.ToString(rObject["LanguageID"]);
                        string TableFiels = Convert.ToString(rObject["TableField"]);
                        uint tableID = Convert.ToUInt32(rObject["TableID"]);
                        string translationValue = Convert.ToString(rObject["TranslationValue"]);

                        SaniTranslation saniTranslation = new SaniTranslation(
                            languageID, TableFiels, tableID, translationValue
                        );

                        retSaniTranslation.Add(saniTranslation);
                    }
                    rObject.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return retSaniTranslation;
        }

        public bool ExistTranslation(SaniTranslation translation)
        {
            OpenConnection();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                // LanguageID and TableField are added in the order of their placeholders, while
                // TableID is written into the text as a number.
                OleDbParameter pLanguageID = new OleDbParameter("@LanguageID", OleDbType.VarChar);
                pLanguageID.Value = translation.LanguageID ?? string.Empty;
                cmd.Parameters.Add(pLanguageID);

                OleDbParameter pTableField = new OleDbParameter("@TableField", OleDbType.VarChar);
                pTableField.Value = translation.TableField ?? string.Empty;
                cmd.Parameters.Add(pTableField);

                cmd.CommandText =
                  " SELECT Count(*) as CountRecords FROM [Translation] "
                 + " WHERE  [LanguageID] = " + pLanguageID.ParameterName + "  "
                 + " AND [TableField] = " + pTableField.ParameterName + " "
                 + " AND [TableID] = " + translation.TableID;

                // Stays 0 if the reader returns no row, which gives the answer false.
                int countRecords = 0;
                using (System.Data.Common.DbDataReader rObject = cmd.ExecuteReader())
                {
                    while (rObject.Read())
                    {
                        countRecords = Convert.ToInt32(rObject["CountRecords"]);
                    }
                    rObject.Close();
                }

                if (countRecords > 0)
                {
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed on both answers.
                    return true;
                }
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return false;
        }

        /// <summary>
        /// Adds one Translation row and returns what SelectIdentity reads on the same command, cast
        /// to int. ExistTranslation tests the same key of language, field and table id.
        /// </summary>
        public int InsertTranslation(SaniTranslation translation)
        {
            OpenConnection();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                // The parameters are added in the order of the VALUES list; TableID goes into the
                // text as a number.
                OleDbParameter pLanguageID = new OleDbParameter("@LanguageID", OleDbType.VarChar);
                pLanguageID.Value = translation.LanguageID ?? string.Empty;
                cmd.Parameters.Add(pLanguageID);

                OleDbParameter pTableField = new OleDbParameter("@TableField", OleDbType.VarChar);
                pTableField.Value = translation.TableField ?? string.Empty;
                cmd.Parameters.Add(pTableField);

                OleDbParameter pTranslationValue = new OleDbParameter("@TranslationValue", OleDbType.VarChar);
                pTranslationValue.Value = translation.TranslationValue;
                cmd.Parameters.Add(pTranslationValue);

                cmd.CommandText =
                  " INSERT INTO [Translation] ([LanguageID], [TableField], [TableID], [TranslationValue] ) " +
                  " VALUES ( " + pLanguageID.ParameterName + ", " + pTableField.ParameterName + ", " + translation.TableID + ", " + pTranslationValue + " )";

                // The row count from ExecuteNonQuery is not checked; a failed insert shows up as
                // an OleDbException.
                cmd.ExecuteNonQuery();

                return (int)SelectIdentity(cmd);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Rewrites the text of the row keyed by language, field and table id. The parameters are
        /// added in placeholder order, the value first and the two key fields after it.
        /// </summary>
        public int UpdateTranslation(SaniTranslation translation)
        {
            OpenConnection();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                OleDbParameter pTranslationValue = new OleDbParameter("@TranslationValue", OleDbType.VarChar);
                pTranslationValue.Value = translation.TranslationValue;
                cmd.Parameters.Add(pTranslationValue);

                OleDbParameter pLanguageID = new OleDbParameter("@LanguageID", OleDbType.VarChar);
                pLanguageID.Value = translation.LanguageID ?? string.Empty;
                cmd.Parameters.Add(pLanguageID);

                OleDbParameter pTableField = new OleDbParameter("@TableField", OleDbType.VarChar);
                pTableField.Value = translation.TableField ?? string.Empty;
                cmd.Parameters.Add(pTableField);

                cmd.CommandText =
                  " Update [Translation] SET " +
                  " [TranslationValue] =  " + pTranslationValue +
                  "  WHERE  [LanguageID] = " + pLanguageID.ParameterName + "  " +
                  " AND [TableField] = " + pTableField.ParameterName + " " +
                  " AND [TableID] = " + translation.TableID;

                cmd.ExecuteNonQuery();

                return (int)SelectIdentity(cmd);

            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Writes the type, the location and the OrtX and OrtZ axes into the Location, Vector1 and
        /// Vector2 columns of the row with the point's id; all numbers go through ValueToString. It
        /// returns 1 whenever no exception occurs, including when no row matched.
        /// </summary>
        private int UpdateConnectionPoint(ConnectionPoint cp)
        {
            OpenConnection();
            try
            {
                Point3D loc = cp.Location;
                Vector3D v1 = cp.OrtX;
                Vector3D v2 = cp.OrtZ;

                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();
                cmd.CommandText =
                    "UPDATE [ConnectionPoint] SET " +
                    " ConnectionPointTypeID = " + ((int)cp.Type) +
                    ", LocationX = " + ValueToString(loc.X) + ", LocationY = " + ValueToString(loc.Y) + ", LocationZ = " + ValueToString(loc.Z) +
                    ", Vector1X = " + ValueToString(v1.X) + ", Vector1Y = " + ValueToString(v1.Y) + ", Vector1Z = " + ValueToString(v1.Z) +
                    ", Vector2X = " + ValueToString(v2.X) + ", Vector2Y = " + ValueToString(v2.Y) + ", Vector2Z =  " + ValueToString(v2.Z) +
                    " WHERE ConnectionPointID = " + cp.ConnectionPointID;

                cmd.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }


        /// <summary>
        /// Updates the connection point first when there is one. It then changes only the part
        /// group and variation group of the connection row; its type and object stay as stored.
        /// Returns 1 on any run without an exception.
        /// </summary>
        public int UpdateInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {
            OpenConnection();
            try
            {
                if (internalObjectConnection.ConnectionPoint != null)
                {
                    UpdateConnectionPoint(internalObjectConnection.ConnectionPoint);
                }

                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                cmd.CommandText =
                  " Update InternalObjectConnection SET " +
                  " ObjectPartGroupID = " + internalObjectConnection.ObjectPartGroupID + ", " +
                  " VariationGroupID =  " + internalObjectConnection.VariationGroupID +
                  " WHERE InternalObjectConnectionID = " + internalObjectConnection.ID;

                cmd.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Metoden sletter et objekt i med saniObjectID i databasen (rækker med objektID i andre tabeller bliver også fjernet)
        /// </summary>
        /// <param name="saniObjectID"></param>
        /// <returns>1 ved succes</returns>
        /// <exception>SaniDBException</exception>
        public int DeleteSaniObject(uint saniObjectID)
        {
            // Deletes in dependency order without a transaction. If a statement fails, the earlier
            // deletes and removed files stay done, and the OleDbException comes out as
            // SaniDBException. Errors from File.Delete are not wrapped.
            OpenConnection();
            try
            {
                System.Data.Common.DbCommand cmd = m_saniConnection.CreateCommand();

                // Slet .ifs filerne
                if (DBInfo.Version >= new System.Version(1, 7))
                {
                    // Geometry files are found through ObjectPart, so this query must run before
                    // the ObjectPart rows are deleted. Only geometries stored as files in the
                    // database folder have one; for example, id 42 maps to Geometry\42.ifs under
                    // DatabaseFolder.
                    cmd.CommandText =
                  "  SELECT Geometry.GeometryID FROM Geometry" +
                  "   WHERE Geometry.GeometryID in (SELECT GeometryID FROM ObjectPart WHERE ObjectID = " + saniObjectID + ") AND Geometry.DataLocationTypeID = " + (int)SaniGeometry.GeometryLocationTypes.FilesInDbFolder;

                    using (System.Data.Common.DbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            uint geometryID = Convert.ToUInt32(r["GeometryID"]);

                            string ifsPath = Path.Combine(DatabaseFolder, "Geometry", geometryID + ".ifs");
                            if (File.Exists(ifsPath))
                            {
                                File.Delete(ifsPath);
                            }
                        }
                        r.Close();

                    }
                }
                // Fjern object fra dens serie
                if (DBInfo.Version >= new System.Version(1, 7))
                {
                    // Series membership exists from database version 1.7 on, the same threshold as
                    // the geometry files above.
                    cmd.CommandText =
                        "DELETE FROM  ObjectToSeries WHERE ObjectID =" + saniObjectID;

                    cmd.ExecuteNonQuery();
                }

                // The subquery goes through ObjectPart as well, so this delete comes before the
                // ObjectPart delete.
                cmd.CommandText =
                      "DELETE FROM Geometry" +
                      "   WHERE Geometry.GeometryID in (SELECT GeometryID FROM ObjectPart WHERE ObjectID = " + saniObjectID + ")";

                cmd.ExecuteNonQuery();
                                
                // Slet dependet materials file
                List<SaniMaterial> dependentMaterials = GetMaterialsOfObject(saniObjectID);

                // The object's materials were collected just above, before any of its parts were
                // deleted. They go to DeleteUnusedMaterials only after the Object row is gone.
                cmd.CommandText =
                    "DELETE FROM ObjectPart WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();

                // ObjectPartToGroup and Animation rows are found through ObjectPartGroup, so both
                // deletes come before ObjectPartGroup itself.
                cmd.CommandText =
                    "DELETE FROM ObjectPartToGroup WHERE ObjectPartGroupID in (SELECT ObjectPartGroupID FROM  ObjectPartGroup WHERE  ObjectID =" + saniObjectID + ")";

                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM Animation WHERE AnimationID in (SELECT AnimationID FROM  ObjectPartGroup WHERE  ObjectID =" + saniObjectID + ")";
                
                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM ObjectPartGroup WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM OrderNumberPart WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM OrderNumberSchema WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM Price WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();


                // Connection points are found through ObjectConnection, so they are deleted before
                // the ObjectConnection rows.
                cmd.CommandText =
                    "DELETE FROM ConnectionPoint WHERE ConnectionPointID in (SELECT ConnectionPointID FROM  ObjectConnection WHERE ObjectID =" + saniObjectID + ")";

                cmd.ExecuteNonQuery();

                cmd.CommandText =
                    "DELETE FROM  ObjectConnection WHERE ObjectID =" + saniObjectID;

                cmd.ExecuteNonQuery();

                // The DependentVariation table exists from database version 1.1 on.
                if (DBInfo.Version >= new System.Version(1, 1))
                {
                    // Remove possible DependentVariations.
                    cmd.CommandText =
                      "DELETE FROM  DependentVariation WHERE ObjectID =" + saniObjectID;

                    cmd.ExecuteNonQuery();
                }

                // The Object row goes last, after every table that refers to it by ObjectID.
                cmd.CommandText =
                    "DELETE FROM [Object] WHERE ObjectID = " + saniObjectID;

                cmd.ExecuteNonQuery();

                // Delete dependent maps and materials file
                DeleteUnusedMaterials(dependentMaterials);

                // Delete possibly from valid searchResultTypes
                string tmp;
                // Drops the object's entry from apiIdCache; the removed value is not used.
                apiIdCache.TryRemove(saniObjectID, out tmp);
            }
            catch (OleDbException ex)
            {
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

		/// <summary>
		/// Removes only the geometry file of one part,
		/// DatabaseFolder\Geometry\&lt;GeometryID&gt;.ifs, and leaves the database rows untouched.
		/// </summary>
		private void DeleteGeomrtry(ObjectPart objectPart)
		{
			string ifsPath = Path.Combine(DatabaseFolder, "Geometry", objectPart.SaniGeometry.GeometryID + ".ifs");
			// A file that does not exist is skipped instead of raising an error.
			if (File.Exists(ifsPath))
			{
				File.Delete(ifsPath);
			}
		}
		#endregion
    }
}
