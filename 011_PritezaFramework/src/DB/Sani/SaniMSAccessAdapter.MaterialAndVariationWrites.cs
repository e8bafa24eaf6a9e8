/*
 * Writes the Sani catalogue's effects, materials, object parts and groups, connection points,
 * prices with EANs, and material, geometry and dependent variations into an Access database
 * through OleDb. The methods pair OpenConnection with CloseConnection in a finally block and
 * rethrow OleDbException wrapped in SaniDBException; ContainsPriceRecord is the one method that
 * swallows it. Each write builds one SQL string: numbers and IDs are interpolated as literals,
 * while text and binary values go through OleDb parameters. Most inserts read the new key with
 * SelectIdentity and store it back on the model object. Callers must insert rows before any row
 * that references their ID, and some columns are written only when DBInfo.Version is new enough.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Priteza.Geom3D;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Details;


namespace Priteza.Framework.DB.Sani
{
    public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
    {
        /// <summary>
        /// Adds a Unicode text parameter and returns its name, so a call can sit inside an
        /// interpolated SQL string where the value belongs. OleDb binds parameters by the order
        /// they are added, not by name. Interpolation evaluates left to right, so the parameters
        /// are added in the same order as their placeholders appear in the text. A null value is
        /// stored as an empty string.
        /// </summary>
        private static string AddTextParameter(DbCommand command, string name, string value)
        {
            var parameter = new OleDbParameter(name, OleDbType.VarWChar);
            parameter.Value = value ?? string.Empty;
            command.Parameters.Add(parameter);
            return name;
        }

        /// <summary>
        /// Writes a number as an SQL literal, always with a decimal point whatever the UI culture.
        /// </summary>
        private static string ValueToString(double value)
        {
            // Under a culture with a decimal comma, 1.5 would print as "1,5" and split into two
            // values inside a VALUES list. The invariant culture always gives "1.5".
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        // --------------------------------------------Insertion------------------------------------
        public int InsertEffect(SaniEffect saniEffect)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                var bf = new BinaryFormatter();
                var ms = new MemoryStream();
                bf.Serialize(ms, saniEffect.Parameters);
                var arr = ms.ToArray();
                // The parameter's size is the exact byte count of the serialized array.
                var serializationData = new OleDbParameter("@ParametersData", OleDbType.VarBinary, arr.Length);
                serializationData.Value = arr;
                // Interpolating an OleDbParameter inserts its ParameterName, "@ParametersData".
                // Because that parameter is added after the interpolated @Name parameter, the
                // binding order matches the placeholder order.
                Command.CommandText = "INSERT INTO Effect (EffectTypeID, Name, ParametersData) "
                      + $" VALUES ( {(int)saniEffect.EffectType}, {AddTextParameter(Command, "@Name", saniEffect.Name)}, {serializationData})";
                Command.Parameters.Add(serializationData);
                Command.ExecuteNonQuery();

                // The identity is read on the same command and connection right after the insert,
                // then written back so later rows can reference this effect.
                uint id = SelectIdentity(Command);
                saniEffect.SetEffectID(id);

                return (int)id;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts a material row and sets the new MaterialID on the SaniMaterial.
        /// InsertMaterialVariationItem relies on that ID being set.
        /// </summary>
        public int InsertMaterial(SaniMaterial saniMaterial)
        {
            OpenConnection();            

            var mater = saniMaterial.Material;

            // Any map that is missing, or is not a SaniTextureSource, leaves its column as an
            // empty string.
            var dM = ""; var rM = ""; var gM = ""; var bM  = ""; var diM = ""; var nM = ""; var aoM = "";

            var sDiffuse = mater.DiffuseMap as SaniTextureSource;
            var sReflection = mater.ReflectionMap as SaniTextureSource;
            var sGlossiness = mater.GlossinessMap as SaniTextureSource;
            var sBump = mater.BumpMap as SaniTextureSource;
            var sDisplacement = mater.DisplacementMap as SaniTextureSource;
            var sNormal = mater.NormalMap as SaniTextureSource;
            var sAO = mater.AmbientOcclusionMap as SaniTextureSource;


            if(sDiffuse != null)
            {
                // Only the file name is kept and the directory is dropped: for example, a diffuse
                // map at "C:\tex\wood.jpg" is stored as "wood.jpg".
                dM = System.IO.Path.GetFileName(sDiffuse.Filename);
            }
            if(sReflection != null)
            {
                rM = System.IO.Path.GetFileName(sReflection.Filename);
            }
            if (sGlossiness != null)
            {
                gM = System.IO.Path.GetFileName(sGlossiness.Filename);
            }

            if (sBump != null)
            {
                bM = System.IO.Path.GetFileName(sBump.Filename);
            }

            if (sDisplacement != null)
            {
                diM = System.IO.Path.GetFileName(sDisplacement.Filename);
            }

            if (sNormal != null)
            {
                nM = System.IO.Path.GetFileName(sNormal.Filename);
            }

            if (sAO != null)
            {
                aoM = System.IO.Path.GetFileName(sAO.Filename);
            }

            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                
                // The full material is also stored in its short binary form, next to the
                // individual columns.
                var serializingData = saniMaterial.Material.ToShortBinaryForm(false);
                var serializationData = new OleDbParameter("@SerializationData", OleDbType.VarBinary, serializingData.Length);
                serializationData.Value = serializingData;

                Command.CommandText = "INSERT INTO [Material] ([Name],  Description,  DiffuseMap,  DiffuseColor,"
                                   + "  ReflectionMap,  GlossinessMap,  BumpMap,  DisplacementMap,  NormalMap,  AmbientOcclusionMap,"
                                   + "  TemplateName, TemplateVariationName,   SerializationData) "
                        + $" VALUES ( {AddTextParameter(Command, "@Name", mater.Name)}, {AddTextParameter(Command, "@Description", mater.Description)}, {AddTextParameter(Command, "@DiffuseMap", dM)}, {mater.Diffuse.ToArgb()}, "
                        + $"{AddTextParameter(Command, "@ReflectionMap", rM)}, {AddTextParameter(Command, "@GlossinessMap", gM)}, {AddTextParameter(Command, "@BumpMap", bM)}, {AddTextParameter(Command, "@DisplacementMap", diM)}, "
                        + $"{AddTextParameter(Command, "@NormalMap", nM)}, {AddTextParameter(Command, "@AmbientOcclusionMap", aoM)}, {AddTextParameter(Command, "@TemplateName", mater.TemplateName)}, "
                        + $"{AddTextParameter(Command, "@TemplateVariationName", mater.TemplateVariationName)}, {serializationData} )";
                Command.Parameters.Add(serializationData);


                Command.ExecuteNonQuery();

                uint id = SelectIdentity(Command);
                saniMaterial.SetMaterialID(id);

                return (int)id;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Rewrites the columns of the material row with this MaterialID. It returns 1 whether or
        /// not a row matched, and it takes its values from the SaniMaterial the same way
        /// InsertMaterial does.
        /// </summary>
        public int UpdateMaterial(SaniMaterial saniMaterial)
        {
            OpenConnection();
            var mater = saniMaterial.Material;

            var dM = ""; var rM = ""; var gM = ""; var bM = ""; var diM = ""; var nM = ""; var aoM = "";

            var sDiffuse = mater.DiffuseMap as SaniTextureSource;
            var sReflection = mater.ReflectionMap as SaniTextureSource;
            var sGlossiness = mater.GlossinessMap as SaniTextureSource;
            var sBump = mater.BumpMap as SaniTextureSource;
            var sDisplacement = mater.DisplacementMap as SaniTextureSource;
            var sNormal = mater.NormalMap as SaniTextureSource;
            var sAO = mater.AmbientOcclusionMap as SaniTextureSource;


            if (sDiffuse != null)
            {
                dM = System.IO.Path.GetFileName(sDiffuse.Filename);
            }
            if (sReflection != null)
            {
                rM = System.IO.Path.GetFileName(sReflection.Filename);
            }
            if (sGlossiness != null)
            {
                gM = System.IO.Path.GetFileName(sGlossiness.Filename);
            }

            if (sBump != null)
            {
                bM = System.IO.Path.GetFileName(sBump.Filename);
            }

            if (sDisplacement != null)
            {
                diM = System.IO.Path.GetFileName(sDisplacement.Filename);
            }

            if (sNormal != null)
            {
                nM = System.IO.Path.GetFileName(sNormal.Filename);
            }

            if (sAO != null)
            {
                aoM = System.IO.Path.GetFileName(sAO.Filename);
            }

            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                var serializingData = saniMaterial.Material.ToShortBinaryForm(false);
                var serializationData = new OleDbParameter("@SerializationData", OleDbType.VarBinary, serializingData.Length);
                serializationData.Value = serializingData;

                // The base SET list covers the columns common to every supported schema version.
                // NormalMap and AmbientOcclusionMap are appended below only for newer databases.
                Command.CommandText = "Update [Material] SET "
                                    + $"  [Name] =  {AddTextParameter(Command, "@Name", mater.Name)}, Description = {AddTextParameter(Command, "@Description", mater.Description)}, DiffuseMap = {AddTextParameter(Command, "@DiffuseMap", dM)}, DiffuseColor = {mater.Diffuse.ToArgb()}, "
                                    + $"ReflectionMap = {AddTextParameter(Command, "@ReflectionMap", rM)}, GlossinessMap = {AddTextParameter(Command, "@GlossinessMap", gM)}, BumpMap = {AddTextParameter(Command, "@BumpMap", bM)}, DisplacementMap = {AddTextParameter(Command, "@DisplacementMap", diM)}, "
                                    + $"TemplateName = {AddTextParameter(Command, "@TemplateName", mater.TemplateName)}, TemplateVariationName = {AddTextParameter(Command, "@TemplateVariationName", mater.TemplateVariationName)}, "
                                    + $"SerializationData = {serializationData} ";
                // This parameter is added before the version-dependent parameters. Their
                // placeholders also come after SerializationData in the text, so the OleDb
                // positional order still holds.
                Command.Parameters.Add(serializationData);

                // For example, a database at version 1.8 gets the NormalMap assignment but not
                // AmbientOcclusionMap, which needs 1.11 or later.
                if (DBInfo.Version >= new System.Version(1,6))
                {
                    Command.CommandText += ", NormalMap = " + AddTextParameter(Command, "@NormalMap", nM) + " "; ;
                }
                if (DBInfo.Version >= new System.Version(1, 11))
                {
                    Command.CommandText += ", AmbientOcclusionMap = " + AddTextParameter(Command, "@AmbientOcclusionMap", aoM) + " "; ;
                }

                // The WHERE clause is appended last, after the optional SET items, so that they
                // stay inside the SET list.
                Command.CommandText +=  " WHERE MaterialID = " + saniMaterial.MaterialID;

                Command.ExecuteNonQuery();

            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Changes only the Name column of the material row and returns 1 regardless of how many
        /// rows matched.
        /// </summary>
        public int UpdateMaterialName(SaniMaterial saniMaterial)
        {
            OpenConnection();
            var mater = saniMaterial.Material;

            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                Command.CommandText = "Update [Material] SET "
                                    + $"  [Name] =  {AddTextParameter(Command, "@Name", mater.Name)}" 
                                    + "  WHERE MaterialID = " + saniMaterial.MaterialID;

                Command.ExecuteNonQuery();

            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Reserializes the effect's Parameters and updates its Name and ParametersData by
        /// EffectID. It returns the number of rows affected, which is 0 when the ID is not in the
        /// table.
        /// </summary>
        public int UpdateEffect(SaniEffect saniEffect)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                var bf = new BinaryFormatter();
                var ms = new MemoryStream();
                bf.Serialize(ms, saniEffect.Parameters);
                var arr = ms.ToArray();
                var serializationData = new OleDbParameter("@ParametersData", OleDbType.VarBinary, arr.Length);
                serializationData.Value = arr;

                // @Name is added while the string is built, and @ParametersData is added
                // afterwards; this matches their order in the SET list.
                Command.CommandText = $" Update [Effect] SET  Name = {AddTextParameter(Command, "@Name", saniEffect.Name)} ," + "  ParametersData =  " + serializationData + " WHERE EffectID = " + saniEffect.EffectID;
                Command.Parameters.Add(serializationData);

                return Command.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts a part row that links the object, geometry, material and optional effect by
        /// their IDs, then sets the part's new ObjectPartID. The geometry and material must already
        /// be stored, because their IDs are read directly from them.
        /// </summary>
        public int InsertObjectPart(ObjectPart objectPart)
        {
            OpenConnection();
            try
            {
                // An ObjectPart without an effect stores EffectID 0.
                uint effectID = 0;
                if (objectPart.SaniEffect != null)
                {
                    effectID = objectPart.SaniEffect.EffectID;
                }

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = $"INSERT INTO ObjectPart (ObjectID, [Name], GeometryID, MaterialID, EffectID ) "
                     + $" VALUES ( {objectPart.SaniObjectID}, {AddTextParameter(Command, "@Name", objectPart.Name)}, {objectPart.SaniGeometry.GeometryID}, {objectPart.SaniMaterial.MaterialID}, {effectID} )";

                Command.ExecuteNonQuery();

                uint id = SelectIdentity(Command);
                objectPart.SetObjectPartID(id);

                return (int)id;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts the group row, then one ObjectPartToGroup link row per part, and returns the new
        /// group ID. The parts must already have their ObjectPartIDs, so InsertObjectPart has to
        /// run for them first.
        /// </summary>
        public int InsertObjectPartGroup(ObjectPartGroup objectPartGroup)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                int type = (int)objectPartGroup.Type;

                // A group without animation properties stores AnimationID 0.
                uint animID = 0;
                if (objectPartGroup.AnimationProperties != null)
                {
                    animID = objectPartGroup.AnimationProperties.AnimationPropertiesID;
                }

                Command.CommandText = " INSERT INTO ObjectPartGroup (ObjectID, ObjectPartGroupTypeID, VariationGroupID, AnimationID, Name, SimilarParts ) "
                                    + $" VALUES ( {objectPartGroup.SaniObjectID}, {type}, {objectPartGroup.VariationGroupID}, {animID}, {AddTextParameter(Command, "@Name", objectPartGroup.Name)}, {objectPartGroup.SimilarParts.ToString()} )";

                Command.ExecuteNonQuery();

                uint objectPartGroupID = SelectIdentity(Command);
                objectPartGroup.SetID(objectPartGroupID);
                // The link inserts reuse this command but have no placeholders, so the @Name
                // parameter from the group insert is removed first.
                Command.Parameters.Clear();

                foreach (ObjectPart part in objectPartGroup.ObjectParts)
                {
                    Command.CommandText = " INSERT INTO ObjectPartToGroup (ObjectPartGroupID, ObjectPartID ) "
                                        + $" VALUES ( {objectPartGroupID}, {part.ObjectPartID} )";

                    Command.ExecuteNonQuery();
                }

                return (int)objectPartGroupID;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Stores a location and two axis vectors (OrtX as Vector1 and OrtZ as Vector2) and sets
        /// the new ConnectionPointID. It is called by the connection inserts below before their own
        /// rows, because those rows reference this ID.
        /// </summary>
        private int InsertConnectionPoint(ConnectionPoint connectionPoint)
        {
            OpenConnection();
            try
            {
                Point3D loc = connectionPoint.Location;
                Vector3D vx = connectionPoint.OrtX;
                Vector3D vz = connectionPoint.OrtZ;

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [ConnectionPoint] (ConnectionPointTypeID, LocationX, LocationY, LocationZ, "
                                    + " Vector1X, Vector1Y, Vector1Z, Vector2X, Vector2Y, Vector2Z ) "
                      + $" VALUES ( {(int)connectionPoint.Type},{ValueToString(loc.X)}, {ValueToString(loc.Y)}, {ValueToString(loc.Z)}, "
                      + $" {ValueToString(vx.X)}, {ValueToString(vx.Y)}, {ValueToString(vx.Z)}, "
                      + $" {ValueToString(vz.X)}, {ValueToString(vz.Y)}, {ValueToString(vz.Z)} )";

                Command.ExecuteNonQuery();
                
                uint id = SelectIdentity(Command);
                connectionPoint.SetConnectionPointID(id);
                return (int)id;

            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }

        }

        /// <summary>
        /// Inserts the optional connection point first, then the internal connection row that
        /// references it, and sets the connection's new ID.
        /// </summary>
        public int InsertInternalObjectConnection(InternalObjectConnection internalObjectConnection)
        {
            OpenConnection();
            try
            {
                if (internalObjectConnection.ConnectionPoint != null)
                {
                    InsertConnectionPoint(internalObjectConnection.ConnectionPoint);
                }

                // With no connection point, the row stores ConnectionPointID 0.
                uint connectionPointID = 0;

                if (internalObjectConnection.ConnectionPoint != null)
                {
                    connectionPointID = internalObjectConnection.ConnectionPoint.ConnectionPointID;
                }

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [InternalObjectConnection] (InternalObjectConnectionTypeID, ObjectPartGroupID, ConnectionPointID, "
                                    + "   VariationGroupID, ObjectID ) "
                      + $" VALUES ( {(int)internalObjectConnection.ConnectionType }, {internalObjectConnection.ObjectPartGroupID}, {connectionPointID}, "
                      + $" {internalObjectConnection.VariationGroupID}, {internalObjectConnection.SaniObjectID} )";

                Command.ExecuteNonQuery();
                
                uint id = SelectIdentity(Command);
                internalObjectConnection.SetID(id);
                return (int)id;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Always inserts the connection point first; unlike the internal variant, it reads
        /// ConnectionPoint without a null check. It then inserts the connection row with the
        /// point's fresh ID and returns the connection's new ID.
        /// </summary>
        public int InsertObjectConnection(ObjectConnection objectConnection)
        {
            OpenConnection();
            try
            {
                
                InsertConnectionPoint(objectConnection.ConnectionPoint);
                uint connectionPointID = objectConnection.ConnectionPoint.ConnectionPointID;

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [ObjectConnection] (ObjectID, ConnectionPointID, ObjectConnectionTypeID ) "
                      + $" VALUES ( {objectConnection.SaniObjectID}, {connectionPointID}, {(int)objectConnection.Type} )";

                Command.ExecuteNonQuery();
                
                uint id = SelectIdentity(Command);
                objectConnection.SetObjectConnectionID(id);
                return (int)id;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Adds one Price row for an object and order number. The amount is a culture-invariant
        /// literal, and the currency is stored by its Code. The method returns the new row's
        /// identity.
        /// </summary>
        public int InsertPrice(uint objectID, string orderNumber, double price, Currency currency)
        {
            OpenConnection();
            try
            {
                string priceS = ValueToString(price);

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [Price] ([ObjectID], OrderNumber, [Price], [Currency] ) "
                + $" VALUES ( {objectID}, {AddTextParameter(Command, "@OrderNumber", orderNumber)}, {priceS}, {AddTextParameter(Command, "@Currency", currency.Code)}  )";

                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// On databases older than version 1.8 it writes nothing and returns 1. Otherwise it adds a
        /// zero-price row in the default currency that carries the EAN, then copies the EAN onto
        /// the matching Object row and marks that row Modified.
        /// </summary>
        public int InsertEAN(uint objectID, string orderNumber, string EAN)
        {
            if (DBInfo.Version < new System.Version(1, 8))
            {
                return 1;
            }
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [Price] ([ObjectID], OrderNumber, [Price], [Currency], [EAN] ) "
                                    + $" VALUES ( {objectID}, {AddTextParameter(Command, "@OrderNumber", orderNumber)}, 0, {AddTextParameter(Command, "@Currency", Currency.Default.Code)}, {AddTextParameter(Command, "@EAN", EAN)}  )";
                Command.ExecuteNonQuery();

                // The UPDATE needs new placeholders, so the insert's parameters are cleared.
                // Otherwise they would bind positionally to the UPDATE's placeholders.
                Command.Parameters.Clear();
                // The Object row must match both ObjectID and OrderNumber. @EAN is added before
                // @OrderNumber, which is the same order as in the text.
                Command.CommandText = "UPDATE [Object] SET " + $" Modified =  {TrueValueIndicator},"
                                    + $"  EAN = {AddTextParameter(Command, "@EAN", EAN)} WHERE ObjectID = {objectID}" + $" AND OrderNumber = {AddTextParameter(Command, "@OrderNumber", orderNumber)} ";
                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Like InsertEAN, but it also stores the real price and currency. On databases older than
        /// version 1.8 it falls back to InsertPrice, which drops the EAN.
        /// </summary>
        public int InsertPriceAndEAN(uint objectID, string orderNumber, double price, Currency currency, string EAN)
        {
            if (DBInfo.Version < new System.Version(1, 8))
            {
                return InsertPrice(objectID, orderNumber, price, currency);
            }
            OpenConnection();
            try
            {
                string priceS = ValueToString(price);

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [Price] ([ObjectID], OrderNumber, [Price], [Currency], [EAN] ) "
                                    + $" VALUES ( {objectID}, {AddTextParameter(Command, "@OrderNumber", orderNumber)}, {priceS}, {AddTextParameter(Command, "@Currency", currency.Code)}, {AddTextParameter(Command, "@EAN", EAN)}  )";
                Command.ExecuteNonQuery();

                Command.Parameters.Clear();
                Command.CommandText = "UPDATE [Object] SET " + $" Modified =  {TrueValueIndicator},  EAN =  {AddTextParameter(Command, "@EAN", EAN)} WHERE ObjectID = {objectID}"
                                    + $" AND OrderNumber = {AddTextParameter(Command, "@OrderNumber", orderNumber)} ";
                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Reports whether any Price row exists for the object and order number. An OleDbException
        /// is caught and leaves the result false.
        /// </summary>
        public bool ContainsPriceRecord(uint objectID, string orderNumber)
        {
            OpenConnection();
            bool contains = false;
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = $"SELECT * FROM [Price] WHERE ObjectID = {objectID} AND OrderNumber = {AddTextParameter(Command, "@OrderNumber", orderNumber)}";
                using (var reader = Command.ExecuteReader())
                {
                    contains = reader.HasRows;
                    reader.Close();
                }

            }
            catch (OleDbException)
            {
            }
            finally
            {
                CloseConnection();
            }
            return contains;
        }

        /// <summary>
        /// Stores a material variation. If its material has MaterialID 0, the material is inserted
        /// first, and InsertMaterial sets the ID that the variation row then references. The new
        /// VariationID is set on the item and returned.
        /// </summary>
        public int InsertMaterialVariationItem(MaterialVariationItem materialVariationItem)
        {
            OpenConnection();
            try
            {
                if (materialVariationItem.SaniMaterial.MaterialID == 0)
                {
                    InsertMaterial(materialVariationItem.SaniMaterial);
                }

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [Variation] (Description, VariationTypeID, MaterialID) "
                     + $" VALUES ( {AddTextParameter(Command, "@Description", materialVariationItem.Description)}, {(int)materialVariationItem.VariationType}, {materialVariationItem.SaniMaterial.MaterialID} )";
                Command.ExecuteNonQuery();

                uint variationID = SelectIdentity(Command);
                materialVariationItem.SetVariationID(variationID);

                return (int)variationID;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts a row linking a parent variation group and item to a dependent group and item
        /// for one object, and returns the new row's identity.
        /// </summary>
        public int InsertDependedVariation(DependentVariation dependentVariation)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [DependentVariation] (ObjectID, Root, ParentVariationGroupID, ParentVariationID, DependVariationGroupID, DependVariationID ) "
                   + $" VALUES ( {dependentVariation.ObjectID}, {dependentVariation.Root.ToString()}, {dependentVariation.ParentVariationGroupID}, {dependentVariation.ParentVariationItemID}, {dependentVariation.DependedVariationGroupID}, {dependentVariation.DependedVariationItemID}) ";
                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }
        /// <summary>
        /// Points an existing dependent-variation row at another dependent group and item, selected
        /// by the row's DependentVariationID.
        /// </summary>
        public int UpdateDependentVariationItem(uint dependentVariationID, uint dependVariationGroupID, uint dependedVariationItemID)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " UPDATE [DependentVariation] "
                  + $"SET  DependVariationGroupID = {dependVariationGroupID}, " + $" DependVariationID  = {dependedVariationItemID}"
                  + $"  WHERE DependentVariationID = {dependentVariationID}";
                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Updates the parent item and the dependent group and item of the row with the object's
        /// ID. ObjectID and ParentVariationGroupID are left unchanged.
        /// </summary>
        public int UpdateDependentVariation(DependentVariation dependentVariation)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " UPDATE [DependentVariation] "
                  + $"SET  ParentVariationID = {dependentVariation.ParentVariationItemID}, "
                  + $" DependVariationGroupID = {dependentVariation.DependedVariationGroupID}, "
                  + $" DependVariationID  = {dependentVariation.DependedVariationItemID}"
                  + $"  WHERE DependentVariationID = {dependentVariation.ID}";
                Command.ExecuteNonQuery();

                return (int)SelectIdentity(Command);
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Removes every dependent-variation row of the object whose parent is the given variation
        /// group, and returns how many rows were deleted.
        /// </summary>
        public int DeleteDependentVariation(uint saniObjectID, uint parentVarGroupID)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " DELETE FROM [DependentVariation] "
                  + $"  WHERE ParentVariationGroupID = {parentVarGroupID} AND objectID = {saniObjectID}";

                return Command.ExecuteNonQuery();

            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }
        /// <summary>
        /// Removes the single row with this ID and returns the number of rows deleted, which is 0
        /// or 1.
        /// </summary>
        public int DeleteDependentVariation(uint dependentVariationID)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " DELETE FROM [DependentVariation] "
                  + $"  WHERE dependentVariationID = {dependentVariationID}";

                return Command.ExecuteNonQuery();

            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }


        /// <summary>
        /// Saves the variation's material through UpdateMaterial first, then rewrites the Variation
        /// row. It returns the item's existing VariationID rather than a row count.
        /// </summary>
        public int UpdateMaterialVariationItem(MaterialVariationItem materialVariationItem)
        {
            OpenConnection();
            try
            {

                UpdateMaterial(materialVariationItem.SaniMaterial);

                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " UPDATE [Variation] "
                  + $"SET  Description = {AddTextParameter(Command, "@Description", materialVariationItem.Description)} , " + $" VariationTypeID = {(int)materialVariationItem.VariationType}, " + $" MaterialID = {materialVariationItem.SaniMaterial.MaterialID}"
                  + $" WHERE VariationID = {materialVariationItem.VariationID}";
                Command.ExecuteNonQuery();

                return (int)materialVariationItem.VariationID;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts the group row and sets its ID, then links each non-null item. Items that are not
        /// stored yet (VariationID 0) are inserted first so that the link row gets a real ID.
        /// </summary>
        public int InsertMaterialVariationGroup(MaterialVariationGroup materialVariationGroup)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [VariationGroup] (Description, VariationTypeID, StringID, DefaultVariationID ) "
                     + $" VALUES ( {AddTextParameter(Command, "@Description", materialVariationGroup.Description)}, {(int)materialVariationGroup.VariationType}, {AddTextParameter(Command, "@StringID", materialVariationGroup.StringID)}, {materialVariationGroup.DefaultVariationID} )";
                Command.ExecuteNonQuery();

                uint materialVarGroupID = SelectIdentity(Command);
                materialVariationGroup.SetVariationGroupID(materialVarGroupID);
                var materialVariations = materialVariationGroup.MaterialVariations;

                foreach (MaterialVariationItem materVar in materialVariations)
                {
                    if (materVar != null){

                        if (materVar.VariationID == 0)
                        {
                            InsertMaterialVariationItem(materVar);
                        }

                        // The item's Tag is cast to string and taken as the default order number
                        // part. Any other non-null Tag type makes this cast throw
                        // InvalidCastException.
                        string defaultOrderNumberPart = (string)materVar.Tag;

                        // The parameters are cleared on every pass. This drops the group insert's
                        // @Description and @StringID, and any @DefaultOrderNumberPart from the
                        // previous item.
                        Command.Parameters.Clear();
                        // A null or empty part chooses the two-column insert, which leaves
                        // DefaultOrderNumberPart out of the row.
                        if (string.IsNullOrEmpty(defaultOrderNumberPart))
                        {
                            Command.CommandText = " INSERT INTO VariationToGroup (VariationGroupID, VariationID ) "
                                 + $" VALUES ( {materialVarGroupID}, {materVar.VariationID} )";
                        }
                        else
                        {
                            Command.CommandText = " INSERT INTO VariationToGroup (VariationGroupID, VariationID, DefaultOrderNumberPart ) "
                                 + $" VALUES ( {materialVarGroupID}, {materVar.VariationID}, {AddTextParameter(Command, "@DefaultOrderNumberPart", defaultOrderNumberPart)} )";
                        }

                        Command.ExecuteNonQuery();
                    }
                }

                return (int)materialVarGroupID;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }
    
        /// <summary>
        /// Inserts the group row and sets its ID, then links each geometry item. Items with
        /// VariationID 0 are passed to InsertGeometryVariationItem first, and the link row reads
        /// the item's VariationID after that call. Unlike the material version, this loop has no
        /// null check.
        /// </summary>
        public int InsertGeometryVariationGroup(GeometryVariationGroup geometryVariationGroup)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();
                Command.CommandText = " INSERT INTO [VariationGroup] (Description, VariationTypeID, DefaultVariationID) "
                     + $" VALUES ( {AddTextParameter(Command, "@Description", geometryVariationGroup.Description)}, {(int)geometryVariationGroup.VariationType}, {geometryVariationGroup.DefaultVariationID} )";
                Command.ExecuteNonQuery();

                uint geomVarGroupID = SelectIdentity(Command);
                geometryVariationGroup.SetVariationGroupID(geomVarGroupID);
                // The link inserts have no placeholders, so clearing the parameters once here is
                // enough for the whole loop.
                Command.Parameters.Clear();
                var geometryVariations = geometryVariationGroup.GeometryVariations;

                foreach (GeometryVariationItem geomVar in geometryVariations)
                {

                    if (geomVar.VariationID == 0)
                    {
                        InsertGeometryVariationItem(geomVar);
                    }

                    Command.CommandText = " INSERT INTO VariationToGroup (VariationGroupID, VariationID ) "
                         + $" VALUES ( {geomVarGroupID}, {geomVar.VariationID} )";
                    Command.ExecuteNonQuery();
                }

                return (int)geomVarGroupID;
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Links one geometry item to an existing group and inserts the item first if it has no
        /// VariationID. It returns 1 on success.
        /// </summary>
        public int AddGeometryVariationItemToGroup(uint geometryVariationGroupID, GeometryVariationItem geometryVariationItem)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                if (geometryVariationItem.VariationID == 0)
                {
                    InsertGeometryVariationItem(geometryVariationItem);
                }

                Command.CommandText = " INSERT INTO VariationToGroup (VariationGroupID, VariationID ) "
                     + $" VALUES ( {geometryVariationGroupID}, {geometryVariationItem.VariationID} )";
                Command.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }

            return 1;
        }

        /// <summary>
        /// Does the same as AddGeometryVariationItemToGroup for a material item.
        /// InsertMaterialVariationItem also stores the item's material when that material has no ID
        /// yet.
        /// </summary>
        public int AddMaterialVariationItemToGroup(uint materialVariationGroupID, MaterialVariationItem materialVariationItem)
        {
            OpenConnection();
            try
            {
                DbCommand Command = m_saniConnection.CreateCommand();

                if (materialVariationItem.VariationID == 0)
                {
                    InsertMaterialVariationItem(materialVariationItem);
                }

                Command.CommandText = " INSERT INTO VariationToGroup (VariationGroupID, VariationID ) "
                     + $" VALUES ( {materialVariationGroupID}, {materialVariationItem.VariationID} )";
                Command.ExecuteNonQuery();
            }
            catch (OleDbException exc)
            {
                throw new SaniDBException(exc);
            }
            finally
            {
                CloseConnection();
            }
            return 1;
        }
    }

}
