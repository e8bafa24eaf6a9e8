/*
 * Reads materials, texture names, variation groups, variation items and dependent variations from
 * the sanitary catalogue database through the shared connection m_saniConnection. Each method that
 * runs a query itself follows one pattern: call OpenConnection, build SQL text, read rows with a
 * DbDataReader into model objects, rethrow any OleDbException as SaniDBException, and call
 * CloseConnection in finally. Column lists and tables are chosen by DBInfo.Version, so newer map
 * columns and the DependentVariation table are only queried from the versions that have them. Two
 * private builders take SQL from the public group methods and fold the rows into groups keyed by
 * ID. The material builder calls GetMaterialVariationItems for each group, and the geometry item
 * factory calls GetSaniObject, in both cases while the caller's reader is still open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.DB.Sani
{
	public partial class SaniMSAccessAdapter : ISaniDBAdapter, IDBAdapter, IDisposable
	{
		#region Public methods
        #region Material methods

        /// <summary>
        /// Returns list of material items of the specific sanitary object.
        /// </summary>
        /// <param name="saniObjectID">Sanitary object ID</param>
        /// <returns>Material part items</returns>
        private List<SaniMaterial> GetMaterialsOfObject(uint saniObjectID)
        {
            // OpenConnection is called before the try block, so if it throws, the finally block is
            // never entered. Once inside the try, CloseConnection runs on every exit: normal
            // return, wrapped exception, or any other exception.
            OpenConnection();
            // The list is created before the try block so it can be returned after finally. It is
            // empty when the object has no parts.
            List<SaniMaterial> parts = new List<SaniMaterial>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // The join yields one row per ObjectPart row of the object. A material used by two
                // parts of the same object is therefore read twice and appears twice in the
                // result. The select clause comes last, with no trailing comma, directly before
                // FROM. Every fragment starts with a space, so concatenation never fuses two SQL
                // tokens.
                command.CommandText
                    = " SELECT "
                    + this.DBMaterialSelectClause()

                    + " FROM "
                    + " Material, ObjectPart "
                    + " WHERE ObjectPart.MaterialID = Material.materialID "
                    + " AND ObjectPart.ObjectID = " + saniObjectID + "";

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        // Each row is passed to CreateSaniMaterial with the reader positioned on
                        // that row. The columns it can find are exactly those
                        // DBMaterialSelectClause put into this query for the current catalogue
                        // version.
                        parts.Add(this.CreateSaniMaterial(myReader));
                    }
                    myReader.Close();
                }
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is wrapped in SaniDBException. Other exceptions, such as an
                // InvalidCastException from a Convert call, pass through unwrapped, and
                // CloseConnection still runs.
                throw new SaniDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            // Returned after finally, so the connection has already been handed back to
            // CloseConnection when the caller receives the list.
            return parts;
        }

        /// <summary>
        /// Builds the comma-separated Material column list used by the material queries, without
        /// the SELECT keyword and without a trailing comma. A caller that puts its own columns in
        /// front ends them with a comma, as GetMaterialVariationItem does.
        /// </summary>
        private string DBMaterialSelectClause()
        {
            // Name is bracket-quoted as an identifier. These eleven columns are added for every
            // version. The version checks below only append columns at the end, so the order of
            // the base columns stays fixed.
            string commandText
                = " Material.MaterialID, "


                + " Material.[Name], "
                + " Material.Description, "
                + " Material.DiffuseColor, "
                + " Material.DiffuseMap, "
                + " Material.ReflectionMap, "
                + " Material.GlossinessMap, "
                + " Material.BumpMap, "
                + " Material.TemplateName, "
                + " Material.TemplateVariationName, "
                + "  Material.SerializationData";

            // System.Version compares component by component and numerically, so 1.10 is newer
            // than 1.6 (minor 10 > 6). Worked example: a catalogue at 1.6 gets DisplacementMap and
            // NormalMap but not AmbientOcclusionMap, and one at 1.3 gets none of the three.
            if (this.DBInfo.Version >= new Version(1, 4))
            {
                commandText += ", Material.DisplacementMap";
            }

            if (this.DBInfo.Version >= new Version(1, 6))
            {
                commandText += ", Material.NormalMap";
            }

            // From 1.11 all three optional maps are present, giving fourteen Material columns in
            // total.
            if (this.DBInfo.Version >= new Version(1, 11))
            {
                commandText += ", Material.AmbientOcclusionMap";
            }

            return commandText;
        }

        /// <summary>
        /// Column list for Effect rows. The effect name is returned under the alias EffectName, so
        /// a reader can find it separately from any other Name column in the same result. The
        /// string ends with a space, so FROM can follow directly.
        /// </summary>
        private string DBEffectSelectClause()
        {
            return
                  " Effect.EffectID, "
                + " Effect.[Name] as EffectName, "
                + " Effect.EffectTypeID, "
                + " Effect.ParametersData ";
        }

        /// <summary>
        /// Returns list of file names of textures that are used in the specified object.
        /// </summary>
        /// <param name="saniObjectID">ID of sanitary object</param>
        /// <returns>List of texture file names</returns>
        public List<string> GetTextureFileNamesOfObject(uint saniObjectID)
        {
            OpenConnection();
            // Names keep the order in which they first appear, row by row and column by column.
            // List.Contains is a linear search, so the duplicate check costs one scan of the list
            // per column read.
            List<string> textureFileNames = new List<string>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // The four map columns that every version has are read, plus the newer map columns
                // the catalogue's version provides. Null values become empty strings through
                // Convert.ToString, so an empty name can appear once in the result.
                command.CommandText
                    = " SELECT  "
                    + " DiffuseMap, ReflectionMap, GlossinessMap, BumpMap "
                    + (DBInfo.Version >= new Version(1, 4) ? ", DisplacementMap " : "")
                    + (DBInfo.Version >= new Version(1, 6) ? ", NormalMap " : "")
                    + (DBInfo.Version >= new Version(1, 11) ? ", AmbientOcclusionMap " : "")
                    + " FROM ObjectPart,  Material "
                    + " WHERE  "
                    + " ObjectPart.MaterialID = Material.MaterialID "
                    + " AND ObjectID = " + saniObjectID;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {

                        // The first four columns are read by name. The optional ones are read by
                        // position below, because which of them exist depends on the version.
                        string diffuseMap = Convert.ToString(myReader["DiffuseMap"]);
                        string reflectionMap = Convert.ToString(myReader["ReflectionMap"]);
                        string glossinessMap = Convert.ToString(myReader["GlossinessMap"]);
                        string bumpMap = Convert.ToString(myReader["BumpMap"]);

                        // Each name is added only if not already present, so a texture shared by
                        // two parts or two map slots is listed once.
                        if (!textureFileNames.Contains(diffuseMap))
                        {
                            textureFileNames.Add(diffuseMap);
                        }
                        if (!textureFileNames.Contains(reflectionMap))
                        {
                            textureFileNames.Add(reflectionMap);
                        }
                        if (!textureFileNames.Contains(glossinessMap))
                        {
                            textureFileNames.Add(glossinessMap);
                        }
                        if (!textureFileNames.Contains(bumpMap))
                        {
                            textureFileNames.Add(bumpMap);
                        }
                        // Ordinals from 4 upward are exactly the optional maps appended by the
                        // version checks above. Worked example: at version 1.6 FieldCount is 6, so
                        // ordinals 4 and 5 (DisplacementMap and NormalMap) are read. At 1.3
                        // FieldCount is 4 and the loop body never runs.
                        for (int i = 4; i < myReader.FieldCount; i++)
                        {
                            string extraMap = Convert.ToString(myReader[i]);
                            if (!textureFileNames.Contains(extraMap))
                            {
                                textureFileNames.Add(extraMap);
                            }
                        }
                    }
                    myReader.Close();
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

            return textureFileNames;
        }

        /// <summary>
        /// Determines whether database has some references to the specified texture file.
        /// </summary>
        /// <param name="textureFileName">Texture file name</param>
        /// <returns>True - there are references to texture, False - there are no references to texture</returns>
        public bool HaveReferencesToTexture(string textureFileName)
        {
            OpenConnection();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // Count(*) without GROUP BY always returns exactly one row, so the read loop below
                // runs once. The name is compared for exact equality against each map column, and
                // a match in any one of them counts the material.
                string commandText = " SELECT Count (*) as CountReference " +
                                    " FROM Material " +
                                    " WHERE " +
                                    " Material.DiffuseMap  = ? " +
                                    " OR Material.ReflectionMap  = ? " +
                                    " OR Material.GlossinessMap  = ? " +
                                    " OR Material.BumpMap  = ? ";
                // Every column adds one positional placeholder, and OleDb binds "?" markers by
                // order, not by name. The number of parameters added below must equal the number
                // of placeholders. At version 1.11 or later that is 4 + 1 + 1 + 1 = 7.
                int parameterCount = 4;

                // AmbientOcclusionMap, which the select clause reads from version 1.11, is also
                // part of this check from that version.
                if (DBInfo.Version >= new Version(1, 4))
                {
                    commandText += " OR Material.DisplacementMap  = ? ";
                    parameterCount++;
                }

                if (DBInfo.Version >= new Version(1, 6))
                {
                    commandText += " OR Material.NormalMap  = ? ";
                    parameterCount++;
                }

                if (DBInfo.Version >= new Version(1, 11))
                {
                    commandText += " OR Material.AmbientOcclusionMap  = ? ";
                    parameterCount++;
                }

                command.CommandText = commandText;
                // The same value is bound to each placeholder in turn. A null name is sent as an
                // empty string, which can then match map columns that hold an empty string.
                for (int i = 0; i < parameterCount; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.Value = textureFileName ?? string.Empty;
                    command.Parameters.Add(parameter);
                }

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {

                        // The alias CountReference set in the SELECT is the name read here. A
                        // count of 0 leaves the loop and falls through to the final return of
                        // false.
                        int countReference = Convert.ToInt32(myReader["CountReference"]);
                        if (countReference > 0)
                        {
                            // Returning from inside the using block disposes the reader, and the
                            // finally block still calls CloseConnection before the caller gets
                            // true.
                            return true;
                        }
                    }
                    myReader.Close();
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
            // Reached only when the single count row was 0.
            return false;
        }
        #endregion

        #region Variations methods
        #region Material variations methods

        /// <summary>
        /// Returns list of material variation groups of the specific sanitary object.
        /// </summary>
        /// <param name="saniObjectID">Sanitary object ID</param>
        /// <returns>List of material variation groups</returns>
        public  List<MaterialVariationGroup> GetMaterialVariationGroups(uint saniObjectID)
        {
            // First half of the query: groups attached to the object through ObjectPartGroup rows
            // of the material part-group type. The second half must select the same four columns
            // in the same order, which UNION requires. The object ID is a uint, so its text form
            // contains only digits.
            string commandText
                = " SELECT "
                + " VariationGroup.VariationGroupID, "
                + " VariationGroup.Description, "
                + " VariationGroup.StringID, "
                + " VariationGroup.DefaultVariationID "
                + " FROM "
                + " ObjectPartGroup, "
                + " VariationGroup "
                + " WHERE "
                + " ObjectPartGroup.VariationGroupID = VariationGroup.VariationGroupID "
                + " AND "
                + " ObjectPartGroup.ObjectID = " + saniObjectID

                + " AND "
                + " ObjectPartGroup.ObjectPartGroupTypeID = " + ((int)ObjectPartGroupTypes.Material).ToString();

            // Catalogues from version 1.1 have the DependentVariation table. There the object also
            // uses the parent groups of its dependent variations, limited to rows whose Root flag
            // equals TrueValueIndicator. UNION removes rows repeated across both halves.
            if (DBInfo.Version >= new Version(1, 1))
            {
                // The UNION is appended only from version 1.1. Before that the first half runs
                // alone, and an object linked to one group by several ObjectPartGroup rows returns
                // that group several times. The builder's dictionary then keeps the first row of
                // each group.
                commandText
                    += " UNION "
                    + " SELECT "
                    + " VariationGroup.VariationGroupID, "
                    + " VariationGroup.Description, "
                    + " VariationGroup.StringID, "
                    + " VariationGroup.DefaultVariationID "
                    + " FROM "
                    + " DependentVariation, "
                    + " VariationGroup "
                    + " WHERE "
                    + " DependentVariation.ParentVariationGroupID = VariationGroup.VariationGroupID "
                    + " AND "
                    + " DependentVariation.ObjectID = " + saniObjectID
                    + " AND "
                    + " DependentVariation.Root = "+ this.TrueValueIndicator;
            }

            // The combined text is run by the shared builder, which also loads the material items
            // of each group it creates.
            return this.GetMaterialVariationGroupsUsingCommandText(commandText);
        }

        /// <summary>
        /// Returns list of all material variation groups.
        /// </summary>
        /// <returns>List of material variation groups</returns>
        public List<MaterialVariationGroup> GetMaterialVariationGroups()
        {
            // Filters VariationGroup by the material variation type only, so every material group
            // is returned, whether or not any object uses it. GROUP BY over all four selected
            // columns merges identical rows, and the builder would drop a repeated ID in any case.
            string commandText
                = " SELECT "
                + " VariationGroup.VariationGroupID, "
                + " VariationGroup.Description, "
                + " VariationGroup.StringID, "
                + " VariationGroup.DefaultVariationID "
                + " FROM "
                + "  VariationGroup "
                + " WHERE "
                + "  VariationGroup.VariationTypeID = " + ((int)SanitaryVariationTypes.Material).ToString()
                + " GROUP BY "
                + "  VariationGroup.VariationGroupID, "
                + "  VariationGroup.Description, "
                + "  VariationGroup.StringID, "
                + "  VariationGroup.DefaultVariationID ";

            return this.GetMaterialVariationGroupsUsingCommandText(commandText);
        }


        /// <summary>
        /// Looks up one group by ID, but only if its type is the material variation type, so a
        /// geometry group's ID yields null. Because the shared builder is used, the group comes
        /// back with its items loaded.
        /// </summary>
        public MaterialVariationGroup GetMaterialVariationGroup(uint variationGroupID)
        {
            string commandText
                = " SELECT "
                + " VariationGroup.VariationGroupID, "
                + " VariationGroup.Description, "
                + " VariationGroup.StringID, "
                + " VariationGroup.DefaultVariationID "
                + " FROM "
                + " VariationGroup "
                + " WHERE "
                + " VariationGroup.VariationGroupID = " + variationGroupID + " AND "
                + " VariationGroup.VariationTypeID = " + ((int)SanitaryVariationTypes.Material).ToString();

            List<MaterialVariationGroup> variationGroup = GetMaterialVariationGroupsUsingCommandText(commandText);

            // The ID is fixed by the WHERE clause and the builder merges rows by ID, so the list
            // holds at most one group. An empty list becomes null.
            if (variationGroup.Count > 0)
            {
                return variationGroup[0];
            }
            return null;
        }

        /// <summary>
        /// Runs any query that returns VariationGroupID, Description, StringID and
        /// DefaultVariationID, and folds its rows into groups keyed by ID. The result lists groups
        /// in the order their first row arrived.
        /// </summary>
        private List<MaterialVariationGroup> GetMaterialVariationGroupsUsingCommandText(string commandText)
        {
            OpenConnection();
            List<MaterialVariationGroup> materialVariationGroups = new List<MaterialVariationGroup>();

            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                command.CommandText = commandText;

                // Keyed by group ID, so a group returned in several rows is created once from its
                // first row, and later rows with the same ID are skipped entirely.
                Dictionary<uint, MaterialVariationGroup> groups = new Dictionary<uint, MaterialVariationGroup>();

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        uint variationGroupID = Convert.ToUInt32(myReader["VariationGroupID"]);
                        string description = Convert.ToString(myReader["Description"]);
                        string stringID = Convert.ToString(myReader["StringID"]);
                        object defaultVariationIDObject = myReader["DefaultVariationID"];
                        // A NULL DefaultVariationID in the database is stored on the group as 0.
                        uint defaultVariationID = 0;
                        if (defaultVariationIDObject != DBNull.Value)
                        {
                            defaultVariationID = Convert.ToUInt32(defaultVariationIDObject);
                        }

                        // The ID, description, StringID and default of a group come only from its
                        // first row.
                        if (!groups.ContainsKey(variationGroupID))
                        {
                            MaterialVariationGroup group = new MaterialVariationGroup(variationGroupID, description);
                            group.StringID = stringID;
                            group.DefaultVariationID = defaultVariationID;
                            // For each new group, its items are fetched by
                            // GetMaterialVariationItems with the group ID while this reader is
                            // still open. That is one extra call per distinct group, so N groups
                            // cost N + 1 calls in total.
                            List<MaterialVariationItem> variations = GetMaterialVariationItems(variationGroupID);
                            group.MaterialVariations.AddRange(variations);
                            groups.Add(variationGroupID, group);
                            // The group goes both into the dictionary, for duplicate detection,
                            // and into the list, which keeps the order of first appearance.
                            materialVariationGroups.Add(group);
                        }
                    }
                    myReader.Close();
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
            return materialVariationGroups;
        }

        #endregion

        #region Geometry variations methods

        /// <summary>
        /// Returns list of geometry variation groups of the specific sanitary object.
        /// </summary>
        /// <param name="saniObjectID">Sanitary object ID</param>
        /// <returns>List of geometry variation groups</returns>
        public List<GeometryVariationGroup> GetGeometryVariationGroups(uint saniObjectID)
        {
            // Each row is one pair of group and variation. The group's Description and
            // VariationTypeID are aliased so they do not collide with the Variation columns of the
            // same names, which CreateGeometryVariationFromReaderEntry reads by their plain names.
            // The object reaches its groups through InternalObjectConnection and ObjectPartGroup.
            // GROUP BY over every selected column removes pairs repeated by several such links.
            string commandText
                = " SELECT  "
                + " VariationGroup.VariationGroupID, "
                + " VariationGroup.Description as VariationGroupDescription, "
                + " VariationGroup.VariationTypeID as GroupVariationTypeID, "
                + " VariationGroup.DefaultVariationID, "
                + " Variation.VariationID, "
                + " Variation.VariationTypeID, "
                + " Variation.Description, "
                + " Variation.ObjectID, "
                + " Variation.ObjectPartGroupID "

                + " FROM  "
                + " InternalObjectConnection, "
                + " ObjectPartGroup, "
                + " VariationGroup, "
                + " VariationToGroup, "
                + " Variation "
                + " WHERE"
                + " InternalObjectConnection.VariationGroupID = VariationGroup.VariationGroupID "
                + " AND "
                + " ObjectPartGroup.ObjectPartGroupID = InternalObjectConnection.ObjectPartGroupID "
                + " AND "
                + " VariationToGroup.VariationGroupID = VariationGroup.VariationGroupID "
                + " AND "
                + " VariationToGroup.VariationID = Variation.VariationID "
                + " AND "
                + " ObjectPartGroup.ObjectID = " + saniObjectID
                + " GROUP BY VariationGroup.VariationGroupID, "
                + "            VariationGroup.Description, "
                + "            VariationGroup.VariationTypeID, "
                + "            VariationGroup.DefaultVariationID, "

                + "           Variation.VariationID, "
                + "           Variation.VariationTypeID, "
                + "           Variation.Description, "
                + "           Variation.ObjectID, "
                + "           Variation.ObjectPartGroupID ";

            // No filter on group type is applied here. The builder turns every group whose type is
            // not ObjectGeometry into the object-part-group kind.
            return GetGeometryVariationGroupsUsingCommandText(commandText);
        }

        /// <summary>
        /// Returns geometry variation group specified by ID.
        /// </summary>
        /// <param name="variationGroupID">Variation group ID</param>
        /// <returns>Geometry variation group</returns>
        public GeometryVariationGroup GetGeometryVariationGroup(uint variationGroupID)
        {
            // Variation.* supplies every column the item factory reads, including
            // ObjectPartGroupID. The aliased group columns keep the group's own Description and
            // type apart. Only the two geometry group types are accepted, so a material group ID
            // yields no rows.
            string commandText
                = " SELECT "
                + " VariationGroup.VariationGroupID, "
                + " VariationGroup.Description as VariationGroupDescription, "
                + " VariationGroup.VariationTypeID as GroupVariationTypeID, "
                + " VariationGroup.DefaultVariationID, "
                + " Variation.* "

                + " FROM VariationGroup, "
                + " VariationToGroup, "
                + " Variation "
                + " WHERE "
                + " VariationToGroup.VariationGroupID = VariationGroup.VariationGroupID "
                + " AND "
                + "( VariationGroup.VariationTypeID = " + ((int)SanitaryVariationTypes.ObjectGeometry).ToString()
                + " OR "
                + " VariationGroup.VariationTypeID = " + ((int)SanitaryVariationTypes.ObjectPartGroupGeometry).ToString() + ") "
                + " AND "
                + " VariationToGroup.VariationID = Variation.VariationID "
                + " AND "
                + " VariationGroup.VariationGroupID = " + variationGroupID;

            List<GeometryVariationGroup> variationGroup = GetGeometryVariationGroupsUsingCommandText(commandText);

            // The ID is fixed, so the builder produces at most one group. No rows gives null.
            if (variationGroup.Count > 0)
            {
                return variationGroup[0];
            }
            return null;
        }


        /// <summary>
        /// Returns list of all geometry variation groups WITHOUT variations.
        /// </summary>
        /// <returns>List of geometry variation groups</returns>
        public List<GeometryVariationGroup> GetGeometryVariationGroupsWithoutVariations()
        {
            OpenConnection();

            List<GeometryVariationGroup> groups = new List<GeometryVariationGroup>();

            try
            {
                // SELECT * yields the group table's own Description and VariationTypeID, so no
                // aliases are needed. This query never touches Variation, and no variations are
                // added to the groups it returns.
                string commandText
                    = " SELECT "
                    + " * "
                    + " FROM [VariationGroup] "
                    + " WHERE "
                    + "[VariationTypeID] = " + ((int)SanitaryVariationTypes.ObjectGeometry).ToString() + " OR "
                    + "[VariationTypeID] = " + ((int)SanitaryVariationTypes.ObjectPartGroupGeometry).ToString() + " ";
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = commandText;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        // Each row makes one group, with no merging by ID, because only the group
                        // table is read.
                        uint variationGroupID = Convert.ToUInt32(myReader["VariationGroupID"]);
                        uint variationTypeID = Convert.ToUInt32(myReader["VariationTypeID"]);
                        string description = Convert.ToString(myReader["Description"]);
                        string stringID = Convert.ToString(myReader["StringID"]);

                        object defaultVariationIDObject = myReader["DefaultVariationID"];
                        uint defaultVariationID = 0;
                        if (defaultVariationIDObject != DBNull.Value)
                        {
                            defaultVariationID = Convert.ToUInt32(defaultVariationIDObject);
                        }

                        GeometryVariationGroup group = null;

                        // The same type split as in the builder: ObjectGeometry gives the plain
                        // group, and the only other type the WHERE clause admits gives the
                        // object-part-group subclass.
                        if (variationTypeID == (uint)SanitaryVariationTypes.ObjectGeometry)
                        {
                            group = new GeometryVariationGroup(variationGroupID, description);
                        }
                        else
                        {
                            group = new GeometryObjectPartGroupVariationGroup(variationGroupID, description);
                        }
                        // StringID is copied on this path, which the geometry builder does not
                        // read.
                        group.StringID = stringID;
                        group.DefaultVariationID = defaultVariationID;
                        groups.Add(group);
                    }
                    myReader.Close();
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

            return groups;
        }

        /// <summary>
        /// Returns list of all material variation groups WITHOUT variations.
        /// </summary>
        /// <returns>List of material variation groups</returns>
        public List<MaterialVariationGroup> GetMaterialVariationGroupsWithoutVariations()
        {
            OpenConnection();

            List<MaterialVariationGroup> groups = new List<MaterialVariationGroup>();

            try
            {
                // Reads every material-type group row. No items are fetched, so this costs a
                // single query whatever the number of groups. GetMaterialVariationGroups() instead
                // makes an extra GetMaterialVariationItems call per group.
                string commandText
                    = " SELECT "
                    + " *"
                    + " FROM [VariationGroup] "
                    + " WHERE "
                    + "[VariationTypeID] = " + ((int)SanitaryVariationTypes.Material).ToString();
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = commandText;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        uint variationGroupID = Convert.ToUInt32(myReader["VariationGroupID"]);

                        object defaultVariationIDObject = myReader["DefaultVariationID"];
                        uint defaultVariationID = 0;
                        if (defaultVariationIDObject != DBNull.Value)
                        {
                            defaultVariationID = Convert.ToUInt32(defaultVariationIDObject);
                        }

                        string description = Convert.ToString(myReader["Description"]);
                        string stringID = Convert.ToString(myReader["StringID"]);
                        MaterialVariationGroup group = null;

                        // Built from the row alone. Both DefaultVariationID (0 when NULL) and
                        // StringID are set, as in the material builder.
                        group = new MaterialVariationGroup(variationGroupID, description);
                        group.DefaultVariationID = defaultVariationID;
                        group.StringID = stringID;

                        groups.Add(group);
                    }
                    myReader.Close();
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

            return groups;
        }


        /// <summary>
        /// Returns variation group ID using the specified string ID.
        /// </summary>
        /// <param name="stringID">String ID of the variation group</param>
        /// <returns>Variation group ID</returns>
        public UInt32 GetVariationGroupIDByStringID(string stringID)
        {
            OpenConnection();

            UInt32 id = 0;
            try
            {
                // StringID is bound through a positional parameter, and a null argument is sent as
                // an empty string.
                string commandText
                    = " SELECT "
                    + " * "
                    + " FROM [VariationGroup] "
                    + " WHERE "
                    + " [StringID] = ? ";
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = commandText;
                DbParameter stringIDParameter = command.CreateParameter();
                stringIDParameter.Value = stringID ?? string.Empty;
                command.Parameters.Add(stringIDParameter);

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        // If several groups share the StringID, the loop leaves the ID of the last
                        // row read. With no match the method returns 0.
                        id = Convert.ToUInt32(myReader["VariationGroupID"]);
                    }
                    myReader.Close();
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

            return id;
        }


        /// <summary>
        /// Returns list of variation group IDs that contains the specified variation item.
        /// </summary>
        /// <param name="variationItemID">Variation item ID</param>
        /// <returns>List of variation group IDs</returns>
        public List<uint> GetVariationGroupIDs(uint variationItemID)
        {
            OpenConnection();

            List<uint> ids = new List<uint>();
            try
            {
                // One row per VariationToGroup link of the variation. The join with VariationGroup
                // keeps only links whose group row exists.
                string commandText
                    = " SELECT "
                    + " [VariationGroup].VariationGroupID "
                    + " FROM [VariationGroup], "
                    + " [VariationToGroup] "
                    + " WHERE "
                    + " [VariationGroup].VariationGroupID = [VariationToGroup].VariationGroupID "
                    + " AND "
                    + " [VariationToGroup].VariationID = " + variationItemID;
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = commandText;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        uint id = Convert.ToUInt32(myReader["VariationGroupID"]);
                        // A variation linked twice to the same group would give two rows. The
                        // Contains check keeps each ID once, in order of first appearance.
                        if (!ids.Contains(id))
                        {
                            ids.Add(id);
                        }
                    }
                    myReader.Close();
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

            return ids;
        }


        /// <summary>
        /// Determines whether database has some references to the specified variation group.
        /// </summary>
        /// <param name="variationGroupID">Variation group ID</param>
        /// <returns>True - there are references to variation group, False - there are no references to variation group</returns>
        public bool HaveReferencesToVariationGroup(uint variationGroupID)
        {
            OpenConnection();
            try
            {
                // One command object is reused for up to three counts. Each reader is disposed by
                // its using block before CommandText is changed and the next ExecuteReader runs.
                DbCommand command = m_saniConnection.CreateCommand();

                // Checks run in the order ObjectPartGroup, InternalObjectConnection,
                // DependentVariation. The first positive count returns true at once and skips the
                // rest, with CloseConnection still run by finally.
                command.CommandText = "SELECT Count(*) as CountReference FROM ObjectPartGroup WHERE VariationGroupID = " + variationGroupID;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        int countReference = Convert.ToInt32(myReader["CountReference"]);
                        if (countReference > 0)
                        {
                            return true;
                        }
                    }
                    myReader.Close();
                }

                command.CommandText = "SELECT Count(*) as CountReference FROM InternalObjectConnection WHERE VariationGroupID = " + variationGroupID;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        int countReference = Convert.ToInt32(myReader["CountReference"]);
                        if (countReference > 0)
                        {
                            return true;
                        }
                    }
                    myReader.Close();
                }

                // Only catalogues from 1.1 have the DependentVariation table, and only its
                // parent-group column is counted. A group that appears there only as
                // DependVariationGroupID does not count as referenced.
                if (DBInfo.Version >= new Version(1, 1))
                {
                    command.CommandText = "SELECT Count(*) as CountReference FROM DependentVariation WHERE ParentVariationGroupID = " + variationGroupID;

                    using (DbDataReader myReader = command.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            int countReference = Convert.ToInt32(myReader["CountReference"]);
                            if (countReference > 0)
                            {
                                return true;
                            }
                        }
                        myReader.Close();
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
            // Reached only when every count that was run returned 0.
            return false;
        }

        /// <summary>
        /// Returns string ID of variation group using the specified variation group ID.
        /// </summary>
        /// <param name="variationGroupID">Variation group ID</param>
        /// <returns>String ID of variation group</returns>
        public string GetStringIDOfVariationGroup(uint variationGroupID)
        {
            OpenConnection();
            // A null result means no group row matched. A matched row with a NULL StringID gives
            // an empty string, because Convert.ToString maps DBNull to an empty string.
            string stringID = null;
            try
            {
                string commandText
                    = " SELECT "
                    + " [StringID] "
                    + " FROM [VariationGroup] "
                    + " WHERE "
                    + " [VariationGroupID] = " + variationGroupID;
                DbCommand command = m_saniConnection.CreateCommand();
                command.CommandText = commandText;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        stringID = Convert.ToString(myReader["StringID"]);
                    }
                    myReader.Close();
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
            return stringID;
        }

        #endregion
        #region Common methods

        /// <summary>
        /// Returns list of geometry variation groups with their variations using the specified text command.
        /// </summary>
        /// <param name="commandText">Text command</param>
        /// <returns>List of variation groups</returns>
        private List<GeometryVariationGroup> GetGeometryVariationGroupsUsingCommandText(string commandText)
        {
            OpenConnection();
            List<GeometryVariationGroup> variationGroups = new List<GeometryVariationGroup>();

            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                command.CommandText = commandText;

                // Rows of one group need not be adjacent: the dictionary finds the existing group
                // for later rows. Example: rows (g7, v1), (g3, v5), (g7, v2) give [g7 with v1 and
                // v2, g3 with v5].
                Dictionary<uint, GeometryVariationGroup> groups = new Dictionary<uint, GeometryVariationGroup>();

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        uint variationGroupID = Convert.ToUInt32(myReader["VariationGroupID"]);
                        // The group's type and description must come under the aliases
                        // GroupVariationTypeID and VariationGroupDescription, as both geometry
                        // group queries provide them.
                        uint groupVariationTypeID = Convert.ToUInt32(myReader["GroupVariationTypeID"]);
                        string variationGroupDescription = Convert.ToString(myReader["VariationGroupDescription"]);
                        // As in the material path, a group row without a default variation gets 0.
                        object defaultVariationIDObject = myReader["DefaultVariationID"];
                        uint defaultVariationID = 0;
                        if (defaultVariationIDObject != DBNull.Value)
                        {
                            defaultVariationID = Convert.ToUInt32(defaultVariationIDObject);
                        }

                        GeometryVariationGroup currentGroup = null;
                        // The subclass, description and default of a group are fixed by its first
                        // row.
                        if (!groups.ContainsKey(variationGroupID))
                        {
                            // ObjectGeometry gives the plain group. Any other type, including ones
                            // the calling query did not filter out, gives
                            // GeometryObjectPartGroupVariationGroup.
                            if (groupVariationTypeID == (uint)SanitaryVariationTypes.ObjectGeometry)
                            {
                                currentGroup = new GeometryVariationGroup(variationGroupID, variationGroupDescription);
                            }
                            else
                            {
                                currentGroup = new GeometryObjectPartGroupVariationGroup(variationGroupID, variationGroupDescription);
                            }

                            currentGroup.DefaultVariationID = defaultVariationID;

                            groups.Add(variationGroupID, currentGroup);
                            variationGroups.Add(currentGroup);
                        }
                        else
                        {
                            currentGroup = groups[variationGroupID];
                        }

                        // Every row, including the first row of a group, adds exactly one
                        // variation built from the same reader row. For an ObjectGeometry
                        // variation, the factory loads a SaniObject through GetSaniObject while
                        // this reader is open.
                        GeometryVariationItem variation = CreateGeometryVariationFromReaderEntry(myReader);
                        currentGroup.GeometryVariations.Add(variation);
                    }
                    myReader.Close();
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
            return variationGroups;
        }

        /// <summary>
        /// Returns list of dependent variation group IDs of the specific object.
        /// </summary>
        /// <param name="objectID">Object ID</param>
        /// <returns>List of dependent variation group IDs</returns>
        public List<UInt32> GetDependentVariationGroupIDs(UInt32 objectID)
        {
            List<UInt32> variationGroupIDs = new List<UInt32>();
            // Older catalogues lack the DependentVariation table, so an empty list is returned
            // without opening the connection.
            if (this.DBInfo.Version < new Version(1, 1))
            {
                return variationGroupIDs;
            }
            OpenConnection();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // GROUP BY on the single selected column makes the returned IDs distinct.
                command.CommandText
                    = " SELECT "
                    + " DependVariationGroupID "
                    + " FROM " + " DependentVariation "
                    + " WHERE ObjectID = " + objectID
                    + " GROUP BY DependVariationGroupID";

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        UInt32 variationGroupID = Convert.ToUInt32(myReader["DependVariationGroupID"]);
                        variationGroupIDs.Add(variationGroupID);
                    }
                    myReader.Close();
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

            return variationGroupIDs;
        }

        public List<DependentVariation> GetDependentVariations(UInt32 objectID)
        {
            List<DependentVariation> variations = new List<DependentVariation>();
            // The same version gate as GetDependentVariationGroupIDs: before 1.1 the result is an
            // empty list and no query runs.
            if (this.DBInfo.Version < new Version(1, 1))
            {
                return variations;
            }
            OpenConnection();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // One DependentVariation per row, in the order the database returns them. The
                // objectID argument is passed to each one rather than read back from the row.
                command.CommandText = " SELECT * FROM " + " DependentVariation " + " WHERE ObjectID = " + objectID;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        // Convert.ToUInt32 throws InvalidCastException on a NULL column. That
                        // exception is not an OleDbException, so it leaves the method unwrapped
                        // after CloseConnection runs.
                        UInt32 dependentVariationID = Convert.ToUInt32(myReader["DependentVariationID"]);
                        UInt32 parentVariationGroupID = Convert.ToUInt32(myReader["ParentVariationGroupID"]);
                        UInt32 dependVariationGroupID = Convert.ToUInt32(myReader["DependVariationGroupID"]);
                        UInt32 parentVariationID = Convert.ToUInt32(myReader["ParentVariationID"]);
                        UInt32 dependVariationID = Convert.ToUInt32(myReader["DependVariationID"]);
                        // Root is read as a boolean here, which is the same column the group query
                        // compares with TrueValueIndicator.
                        bool root = Convert.ToBoolean(myReader["Root"]);

                        DependentVariation variation
                            = new DependentVariation
                                (
                                  dependentVariationID
                                , objectID
                                , root
                                , parentVariationGroupID
                                , parentVariationID
                                , dependVariationGroupID
                                , dependVariationID
                                );

                        variations.Add(variation);
                    }
                    myReader.Close();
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

            return variations;
        }

        #endregion
        #endregion

        
        #region Material variation item methods

        /// <summary>
        /// Returns material variation specified by variation ID.
        /// </summary>
        /// <param name="variationID">Variation ID</param>
        /// <returns>Material variation item</returns>
        public MaterialVariationItem GetMaterialVariationItem(UInt32 variationID)
        {
            OpenConnection();
            MaterialVariationItem material = null;
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // Variation.Description is aliased ItemDescription because the material column
                // list also contains Material.Description. The comma after the alias joins the two
                // lists. Only the material variation type matches, so a geometry variation ID
                // returns null.
                command.CommandText = " SELECT " +
                    " Variation.VariationID, " +
                    " Variation.Description as ItemDescription, " +
                    this.DBMaterialSelectClause() +

                    " FROM " +
                    "  Variation, " +
                    "  Material " +
                    " WHERE Variation.VariationID = " + variationID + " AND Variation.MaterialID = Material.MaterialID AND VariationTypeID = " +
                    (int)SanitaryVariationTypes.Material;

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    // If more than one row matched, the last one wins. With no rows the result
                    // stays null.
                    while (myReader.Read())
                    {
                        string variationName = Convert.ToString(myReader["ItemDescription"]);

                        // CreateSaniMaterial gets a reader whose row also holds the two Variation
                        // columns in front of the material columns.
                        SaniMaterial variationValue = this.CreateSaniMaterial(myReader);

                        material = new MaterialVariationItem(variationID, variationName, variationValue);
                    }

                    myReader.Close();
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

            return material;
        }

        /// <summary>
        /// Returns list of material variations specified by name.
        /// </summary>
        /// <param name="description">Description of variation</param>
        /// <returns>List of material variation items</returns>
        public List<MaterialVariationItem> GetMaterialVariationItems(string description)
        {
            OpenConnection();
            List<MaterialVariationItem> materialVariations = new List<MaterialVariationItem>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // Matches variations by exact description through a positional parameter. Each
                // matching material variation gives one item, so several variations sharing a
                // description all come back.
                command.CommandText = " SELECT " +
                    " Variation.VariationID, " +
                    " Variation.Description as ItemDescription, " +
                    this.DBMaterialSelectClause() +

                    " FROM " +
                    "  Variation, " +
                    "  Material " +
                    " WHERE Variation.Description = ? " +
                    " AND Variation.MaterialID = Material.MaterialID" +
                    " AND VariationTypeID = " + (int)SanitaryVariationTypes.Material;
                DbParameter descriptionParameter = command.CreateParameter();
                // A null description is sent as an empty string.
                descriptionParameter.Value = description ?? string.Empty;
                command.Parameters.Add(descriptionParameter);

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        uint variationID = Convert.ToUInt32(myReader["VariationID"]);

                        SaniMaterial variationValue = this.CreateSaniMaterial(myReader);

                        // Each item is named with the description argument as passed, not with the
                        // ItemDescription column read from the row.
                        MaterialVariationItem materialVariationItem = new MaterialVariationItem(variationID, description, variationValue);

                        materialVariations.Add(materialVariationItem);
                    }

                    myReader.Close();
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

            return materialVariations;
        }
        #endregion

        #region Geometry variation item methods

        /// <summary>
        /// Returns geometry variation specified by variation ID.
        /// </summary>
        /// <param name="variationID">Variation ID</param>
        /// <returns>Geometry variation item</returns>
        public GeometryVariationItem GetGeometryVariationItem(UInt32 variationID)
        {
            OpenConnection();
            GeometryVariationItem geometryVariation = null;
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // Reads Variation.* so the factory finds VariationID, ObjectID, VariationTypeID,
                // Description and ObjectPartGroupID. The type filter makes a material variation ID
                // return null.
                command.CommandText
                    = " SELECT "
                    + " * "
                    + " FROM "
                    + "  Variation "
                    + " WHERE Variation.VariationID = " + variationID + " "
                    + " AND "
                    + "( VariationTypeID = " + (int)SanitaryVariationTypes.ObjectGeometry
                    + " OR "
                    + " VariationTypeID = " + (int)SanitaryVariationTypes.ObjectPartGroupGeometry + ") ";


                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        // With no matching row the result stays null. With several rows the last
                        // one read is kept.
                        geometryVariation = this.CreateGeometryVariationFromReaderEntry(myReader);
                    }
                    myReader.Close();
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

            return geometryVariation;
        }

        /// <summary>
        /// Turns the current reader row into a geometry item. The row must expose VariationID,
        /// ObjectID, VariationTypeID and Description, plus objectPartGroupID for the part-group
        /// type. ObjectGeometry loads the whole SaniObject by ObjectID through GetSaniObject, a
        /// further call while the caller's reader is open. The part-group type keeps only the
        /// part-group ID, and any other type gives null.
        /// </summary>
        private GeometryVariationItem CreateGeometryVariationFromReaderEntry(IDataReader myReader)
        {
            GeometryVariationItem variation = null;

            UInt32 variationID = Convert.ToUInt32(myReader["VariationID"]);
            UInt32 objectID = Convert.ToUInt32(myReader["ObjectID"]);
            UInt32 variationTypeID = Convert.ToUInt32(myReader["VariationTypeID"]);
            string description = Convert.ToString(myReader["Description"]);

            // The numeric type ID is cast directly to the enum, so an unknown number matches
            // neither branch and leaves the result null.
            SanitaryVariationTypes varType = (SanitaryVariationTypes)variationTypeID;

            if (varType == SanitaryVariationTypes.ObjectGeometry)
            {
                SaniObject sanitaryObject = this.GetSaniObject(objectID);
                variation = new GeometryVariationItem(variationID, description, sanitaryObject);
            }
            else if (varType == SanitaryVariationTypes.ObjectPartGroupGeometry)
            {
                UInt32 objectPartGroupID = Convert.ToUInt32(myReader["objectPartGroupID"]);
                variation = new GeometryObjectPartGroupVariationItem(variationID, description, objectPartGroupID);
            }

            return variation;
        }

        /// <summary>
        /// Returns list of geometry variation items specified by group ID.
        /// </summary>
        /// <param name="variationGroupID">Variation group ID</param>
        /// <returns>List of geometry variation items</returns>
        public List<GeometryVariationItem> GetGeometryVariationItems(uint variationGroupID)
        {
            OpenConnection();
            List<GeometryVariationItem> geometryVariations = new List<GeometryVariationItem>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // Selects only Variation.* and uses VariationToGroup just for the group filter.
                // The type filter already limits rows to the two types the factory handles.
                command.CommandText
                    = " SELECT "
                    + " Variation.*  "
                    + " FROM "
                    + " Variation, "
                    + " VariationToGroup "
                    + " WHERE "
                    + " VariationToGroup.VariationGroupID = " + variationGroupID + " "
                    + " AND "
                    + " VariationToGroup.VariationID = Variation.VariationID "
                    + " AND "
                    + "( VariationTypeID = " + (int)SanitaryVariationTypes.ObjectGeometry
                    + " OR "
                    + " VariationTypeID = " + (int)SanitaryVariationTypes.ObjectPartGroupGeometry + ") ";

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        GeometryVariationItem geometryVariation = this.CreateGeometryVariationFromReaderEntry(myReader);

                        // A null from the factory is skipped, so the list holds only built items.
                        if (geometryVariation != null)
                        {
                            geometryVariations.Add(geometryVariation);
                        }
                    }
                    myReader.Close();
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

            return geometryVariations;
        }

        /// <summary>
        /// Returns list of variation item IDs specified by group ID.
        /// </summary>
        /// <param name="variationGroupID">Variation group ID</param>
        /// <returns>List of variation item IDs</returns>
        public List<uint> GetVariationItemIDs(uint variationGroupID)
        {
            OpenConnection();
            List<uint> variationIDs = new List<uint>();
            try
            {
                DbCommand command = m_saniConnection.CreateCommand();

                // No type filter is applied, so the IDs of both material and geometry variations
                // in the group are returned. MaterialID and Description are selected, but only
                // VariationID is read.
                command.CommandText
                    = " SELECT "
                    + " Variation.VariationID, "
                    + " Variation.MaterialID, "
                    + " Variation.Description "
                    + " FROM "
                    + " Variation, "
                    + " VariationToGroup "
                    + " WHERE "
                    + " VariationToGroup.VariationGroupID = " + variationGroupID
                    + " AND "
                    + " VariationToGroup.VariationID = Variation.VariationID ";

                using (DbDataReader myReader = command.ExecuteReader())
                {
                    while (myReader.Read())
                    {

                        uint variationID = Convert.ToUInt32(myReader["VariationID"]);

                        // IDs are added without deduplication, so a variation linked twice to the
                        // group appears twice.
                        variationIDs.Add(variationID);
                    }

                    myReader.Close();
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

            return variationIDs;
        }

        #endregion
        #endregion
    }
}
