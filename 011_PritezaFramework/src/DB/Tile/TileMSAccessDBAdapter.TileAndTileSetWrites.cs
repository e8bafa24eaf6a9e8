/*
 * Writes tile catalogue data into an OleDb database: tiles and their dominant colours, tile-set
 * rows and tile-set-to-tile references, packings and materials. It also clears lookup and import
 * tables and hands out raw readers. Fourteen methods share one shape: open with
 * TryOpenConnection(needIncreaseCounter: true), build SQL by joining Table/Field names with
 * literal values, execute, and call DecreaseLoadingCounter in a finally block. In all of these
 * except GetPackingID, an OleDbException that escapes the outer try is rethrown as
 * TileDBException. Many of them also catch failures of the command itself and report them only
 * through the return value, or not at all. AppendTile checks VersionStructure to choose its
 * columns, so the same call can write to both older and newer schema layouts.
 */
using System;

namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        /// <summary>
        /// Inserts one Tile row and returns the affected-row count, or 0 if the connection cannot
        /// be opened or anything inside the inner block fails. The column list and the VALUES list
        /// are built in two separate passes over the same VersionStructure checks. A column added
        /// to one pass without its matching value in the other, at the same position, shifts every
        /// later value into the wrong column.
        /// </summary>
        public int AppendTile(Datamodel.Tiles.Tile tile)
        {
            int result = 1;
            try
            {
                // Returning here still passes through the finally block below, so
                // DecreaseLoadingCounter is paired with this call even when opening fails.
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                // Advanced material data is written only when the schema is at least 2.0 and the
                // tile carries one. The same flag later decides whether the MaterialData column
                // and parameter are emitted, and whether the per-map file names come from the
                // material instead of the tile.
                bool hasAdvancedMaterial = VersionStructure >= new Version(2, 0) && tile.AdvancedMaterial != null;
                try
                {
                    System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                    System.Data.OleDb.OleDbParameter materialDataParameter = null;
                    // OleDb binds parameters by position, not by name. The order in which
                    // parameters are added to dbCommand must therefore match the order in which
                    // their names appear in the SQL text: @Updated, @Newdate, @DeletedDate, then
                    // @MaterialData and @VariationMaterials when present.
                    System.Data.OleDb.OleDbParameter updatedParameter = new System.Data.OleDb.OleDbParameter("@Updated", System.Data.OleDb.OleDbType.Date);
                    updatedParameter.Value = tile.Updated;
                    dbCommand.Parameters.Add(updatedParameter);
                    System.Data.OleDb.OleDbParameter newDateParameter = new System.Data.OleDb.OleDbParameter("@Newdate", System.Data.OleDb.OleDbType.Date);
                    newDateParameter.Value = tile.NewDate;
                    dbCommand.Parameters.Add(newDateParameter);
                    System.Data.OleDb.OleDbParameter deletedDateParameter = new System.Data.OleDb.OleDbParameter("@DeletedDate", System.Data.OleDb.OleDbType.Date);
                    deletedDateParameter.Value = tile.DeletedDate;
                    dbCommand.Parameters.Add(deletedDateParameter);
                    if (hasAdvancedMaterial)
                    {
                        // The serialized material is passed as a VarBinary parameter sized to the
                        // exact byte count, rather than as text in the statement.
                        byte[] materialData = DropMaps(tile, tile.AdvancedMaterial).ToShortBinaryForm(false);
                        materialDataParameter = new System.Data.OleDb.OleDbParameter("@MaterialData", System.Data.OleDb.OleDbType.VarBinary, materialData.Length);
                        materialDataParameter.Value = materialData;
                        dbCommand.Parameters.Add(materialDataParameter);
                    }
                    // These thirty base columns are always inserted, in this order. The VALUES
                    // section below writes them from TileID through UsageAreaID in the same
                    // sequence.
                    string commandText = "INSERT INTO " + Table("Tile") + "(" + Field("Tile", "TileID") + "," + Field("Tile", "OrderNumber") + "," + Field("Tile", "FileName") + "," + Field("Tile", "SeriesID") + "," + Field("Tile", "TileTypeID") + "," + Field("Tile", "TileColorID") + "," + Field("Tile", "MaterialID") + "," + Field("Tile", "FormatID") + "," + Field("Tile", "Width") + "," + Field("Tile", "Height") + "," + Field("Tile", "Thickness") + "," + Field("Tile", "JointSize") + "," + Field("Tile", "Antislip") + "," + Field("Tile", "Reflection") + "," + Field("Tile", "PEI") + "," + Field("Tile", "DestinationID") + "," + Field("Tile", "Updated") + "," + Field("Tile", "PriceUnitID") + "," + Field("Tile", "PriceGroupID") + "," + Field("Tile", "Price") + "," + Field("Tile", "NewDate") + "," + Field("Tile", "DeletedDate") + "," + Field("Tile", "SpecialRequest") + "," + Field("Tile", "isActual") + "," + Field("Tile", "HandMade") + "," + Field("Tile", "Profile3DID") + "," + Field("Tile", "TileShapeID") + "," + Field("Tile", "Description") + "," + Field("Tile", "PackingID") + "," + Field("Tile", "UsageAreaID");
                    // Each later schema version appends its own columns after the base list. For
                    // example, at VersionStructure 2.4 with no advanced material, eight columns
                    // follow UsageAreaID: TileStyleID, MaterialTemplateID, DiffuseMap,
                    // ReflectionMap, GlossinessMap, BumpMap, DisplacementMap and
                    // NumberOfVariations.
                    if (VersionStructure >= new Version(2, 0))
                    {
                        commandText = commandText + ", " + Field("Tile", "TileStyleID");
                    }
                    if (VersionStructure >= new Version(2, 3))
                    {
                        commandText = commandText + ", " + Field("Tile", "MaterialTemplateID");
                    }
                    // MaterialData sits between MaterialTemplateID and DiffuseMap. The value pass
                    // puts materialDataParameter in the same slot, after the MaterialTemplateType
                    // value and before the diffuse file name.
                    if (VersionStructure >= new Version(2, 0))
                    {
                        if (hasAdvancedMaterial)
                        {
                            commandText = commandText + ", " + Field("Tile", "MaterialData");
                        }
                        commandText = commandText + ", " + Field("Tile", "DiffuseMap") + ", " + Field("Tile", "ReflectionMap") + ", " + Field("Tile", "GlossinessMap") + ", " + Field("Tile", "BumpMap");
                    }
                    if (VersionStructure >= new Version(2, 4))
                    {
                        commandText = commandText + ", " + Field("Tile", "DisplacementMap");
                        commandText = commandText + ", " + Field("Tile", "NumberOfVariations");
                    }
                    if (VersionStructure >= new Version(2, 5))
                    {
                        commandText = commandText + ", " + Field("Tile", "ChamferHeight");
                        commandText = commandText + ", " + Field("Tile", "ChamferTypeID");
                        commandText = commandText + ", " + Field("Tile", "ChamferAmount");
                    }
                    if (VersionStructure >= new Version(2, 6))
                    {
                        commandText = commandText + ", " + Field("Tile", "NormalMap");
                    }
                    if (VersionStructure >= new Version(2, 8))
                    {
                        commandText = commandText + ", " + Field("Tile", "EAN");
                        commandText = commandText + ", " + Field("Tile", "Thickness2");
                        commandText = commandText + ", " + Field("Tile", "BumpFactor");
                        commandText = commandText + ", " + Field("Tile", "Glossiness");
                        commandText = commandText + ", " + Field("Tile", "DisplacementFactor");
                        commandText = commandText + ", " + Field("Tile", "PricePerBox");
                    }
                    // This three-part condition is repeated exactly where the value is written
                    // further down. Both copies must stay identical, or the column count and the
                    // value count will differ.
                    if (hasAdvancedMaterial && VersionStructure >= new Version(2, 1) && tile.VariationMaterials != null)
                    {
                        commandText = commandText + ", " + Field("Tile", "VariationMaterials");
                    }
                    if (VersionStructure >= new Version(3, 3))
                    {
                        commandText = commandText + ", " + Field("Tile", "QualityTypeID");
                        commandText = commandText + ", " + Field("Tile", "ApplicationAreaID");
                    }
                    if (VersionStructure >= new Version(3, 4))
                    {
                        commandText = commandText + ", " + Field("Tile", "DeepLink");
                    }
                    if (VersionStructure >= new Version(3, 5))
                    {
                        commandText = commandText + ", " + Field("Tile", "TileOrientation");
                    }
                    if (VersionStructure >= new Version(3, 6))
                    {
                        commandText = commandText + ", " + Field("Tile", "OriginalTileID");
                        commandText = commandText + ", " + Field("Tile", "OriginalTileBrandName");
                    }
                    if (VersionStructure >= new Version(3, 9))
                    {
                        commandText = commandText + ", " + Field("Tile", "AmbientOcclusionMap");
                    }
                    // TileID is written unquoted. OrderNumber, ImageFileName and Description are
                    // quoted, with each single quote doubled, so a name such as O'Neil is stored
                    // as the text O''Neil inside the literal.
                    commandText = commandText + " ) VALUES ( " + tile.TileID + ",";
                    commandText = commandText + "'" + tile.OrderNumber.Replace("'", "''") + "',";
                    commandText = commandText + "'" + tile.ImageFileName.Replace("'", "''") + "',";
                    // Series, TileType, OrderNumber, ImageFileName and Description are
                    // dereferenced without null checks. A null in any of them throws inside the
                    // inner try, and the method then returns 0.
                    commandText = commandText + tile.Series.SeriesID + "," + tile.TileType.TyleTypeID + ",";
                    // Each optional reference (colour, material, format, destination, price unit,
                    // price group, profile, shape, packing, usage area, style) is written as ID 0
                    // when it is null.
                    if (tile.TileColor == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.TileColor.TileColorID + ",";
                    }
                    if (tile.Material == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.Material.MaterialID + ",";
                    }
                    if (tile.Format == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.Format.FormatID + ",";
                    }
                    // These values are written as quoted literals using their default ToString, so
                    // their text form follows the current culture's formatting.
                    commandText = commandText + "'" + tile.Width + "','" + tile.Height + "','" + tile.Thickness + "','" + tile.JointSize + "','" + tile.Antislip + "','" + tile.Reflection + "','" + tile.PEI + "',";
                    if (tile.Destination == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.Destination.DestinationID + ",";
                    }
                    // Concatenating an OleDbParameter inserts its ParameterName, here @Updated.
                    // This places a parameter marker at the Updated column's position instead of a
                    // literal date.
                    commandText = commandText + " " + updatedParameter + " ,";
                    if (tile.PriceUnit == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.PriceUnit.PriceUnitID + ",";
                    }
                    if (tile.PriceGroup == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.PriceGroup.PriceGroupID + ",";
                    }
                    // Price is quoted. NewDate and DeletedDate go in as parameter markers, and
                    // SpecialRequest, Actual and HandMade are appended as their unquoted ToString
                    // text.
                    commandText = commandText + "'" + tile.Price + "', " + newDateParameter + " , " + deletedDateParameter + " ," + tile.SpecialRequest + "," + tile.Actual + "," + tile.HandMade + ",";
                    if (tile.Profile3D == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.Profile3D.Profile3DID + ",";
                    }
                    if (tile.TileShape == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.TileShape.TileShapeID + ",";
                    }
                    commandText = commandText + "'" + tile.Description.Replace("'", "''") + "',";
                    if (tile.Packing == null)
                    {
                        commandText += "0,";
                    }
                    else
                    {
                        commandText = commandText + tile.Packing.PackingID + ",";
                    }
                    // UsageArea is the last base value and carries no trailing comma. Every
                    // version-gated value after it therefore starts with its own leading comma.
                    commandText = ((tile.UsageArea != null) ? (commandText + tile.UsageArea.UsageAreaID) : (commandText + "0"));
                    if (VersionStructure >= new Version(2, 0))
                    {
                        commandText = ((tile.TileStyle == null) ? (commandText + ",0") : (commandText + "," + tile.TileStyle.StyleID));
                    }
                    if (VersionStructure >= new Version(2, 3))
                    {
                        commandText = commandText + ", " + (int)tile.MaterialTemplateType;
                    }
                    // By default, the texture file names come from the tile's own properties. The
                    // advanced-material branch below may replace some of them.
                    string diffuseFileName = tile.DiffuseFileName;
                    string reflectionFileName = tile.ReflectionFileName;
                    string glossinessFileName = tile.GlossinessFileName;
                    string bumpFileName = tile.BumpFileName;
                    string displacementFileName = tile.DisplacementFileName;
                    string normalMapFileName = tile.NormalMapFileName;
                    string ambientOcclusionFileName = tile.AmbientOcclusionMapFileName;
                    // With an advanced material, reflection, glossiness, bump and displacement
                    // names start empty, while diffuse, normal and ambient occlusion keep the
                    // tile's own names. Any of the seven maps that is a FileTextureSource then
                    // overrides its name. Maps of any other source type leave the value unchanged.
                    if (hasAdvancedMaterial)
                    {
                        reflectionFileName = string.Empty;
                        glossinessFileName = string.Empty;
                        bumpFileName = string.Empty;
                        displacementFileName = string.Empty;
                        Datamodel.Materials.Textures.FileTextureSource diffuseSource = tile.AdvancedMaterial.DiffuseMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource reflectionSource = tile.AdvancedMaterial.ReflectionMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource glossinessSource = tile.AdvancedMaterial.GlossinessMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource bumpSource = tile.AdvancedMaterial.BumpMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource displacementSource = tile.AdvancedMaterial.DisplacementMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource normalMapSource = tile.AdvancedMaterial.NormalMap as Datamodel.Materials.Textures.FileTextureSource;
                        Datamodel.Materials.Textures.FileTextureSource ambientOcclusionSource = tile.AdvancedMaterial.AmbientOcclusionMap as Datamodel.Materials.Textures.FileTextureSource;
                        // Only the file name part is kept. For example, a RelativeFilename of
                        // maps/a.png is stored as a.png.
                        if (diffuseSource != null)
                        {
                            diffuseFileName = System.IO.Path.GetFileName(diffuseSource.RelativeFilename);
                        }
                        if (reflectionSource != null)
                        {
                            reflectionFileName = System.IO.Path.GetFileName(reflectionSource.RelativeFilename);
                        }
                        if (glossinessSource != null)
                        {
                            glossinessFileName = System.IO.Path.GetFileName(glossinessSource.RelativeFilename);
                        }
                        if (bumpSource != null)
                        {
                            bumpFileName = System.IO.Path.GetFileName(bumpSource.RelativeFilename);
                        }
                        if (displacementSource != null)
                        {
                            displacementFileName = System.IO.Path.GetFileName(displacementSource.RelativeFilename);
                        }
                        if (normalMapSource != null)
                        {
                            normalMapFileName = System.IO.Path.GetFileName(normalMapSource.RelativeFilename);
                        }
                        if (ambientOcclusionSource != null)
                        {
                            ambientOcclusionFileName = System.IO.Path.GetFileName(ambientOcclusionSource.RelativeFilename);
                        }
                        // hasAdvancedMaterial is only true at 2.0 and above, so this marker always
                        // lands right after the MaterialTemplateType value written under the 2.3
                        // check, or after TileStyleID when the schema is 2.0 to 2.2.
                        commandText = commandText + ", " + materialDataParameter;
                    }
                    if (VersionStructure >= new Version(2, 0))
                    {
                        // The null-conditional Replace gives null for a missing name, and string
                        // concatenation turns null into nothing. A tile without a diffuse file
                        // therefore stores an empty string.
                        commandText = commandText + ", '" + diffuseFileName?.Replace("'", "''") + "' ";
                        commandText = commandText + ", '" + reflectionFileName?.Replace("'", "''") + "' ";
                        commandText = commandText + ", '" + glossinessFileName?.Replace("'", "''") + "' ";
                        commandText = commandText + ", '" + bumpFileName?.Replace("'", "''") + "' ";
                    }
                    if (VersionStructure >= new Version(2, 4))
                    {
                        commandText = commandText + ", '" + displacementFileName?.Replace("'", "''") + "' ";
                        commandText = commandText + ", " + tile.NumberOfVariations + " ";
                    }
                    if (VersionStructure >= new Version(2, 5))
                    {
                        commandText = commandText + ", " + tile.ChamferHeight + " ";
                        commandText = commandText + ", " + tile.ChamferTypeID + " ";
                        commandText = commandText + ", " + tile.ChamferAmount + " ";
                    }
                    if (VersionStructure >= new Version(2, 6))
                    {
                        commandText = commandText + ", '" + normalMapFileName?.Replace("'", "''") + "' ";
                    }
                    if (VersionStructure >= new Version(2, 8))
                    {
                        commandText = commandText + ", '" + tile.EANCode?.Replace("'", "''") + "' ";
                        commandText = commandText + ", '" + tile.Thickness2 + "' ";
                        commandText = commandText + ", '" + tile.BumpFactor + "' ";
                        commandText = commandText + ", '" + tile.Glossiness + "' ";
                        commandText = commandText + ", '" + tile.DisplacementFactor + "' ";
                        commandText = commandText + ", '" + tile.PricePerBox + "' ";
                    }
                    // The variation data is built and added only here, after the other three or
                    // four parameters. This keeps its position in dbCommand.Parameters aligned
                    // with the @VariationMaterials marker, which comes after the 2.8 values in the
                    // text.
                    if (hasAdvancedMaterial && VersionStructure >= new Version(2, 1) && tile.VariationMaterials != null)
                    {
                        System.Data.OleDb.OleDbParameter variationMaterialsParameter = null;
                        byte[] variationMaterialData = GetVariationMaterialDataForTile(tile.VariationMaterials, tile);
                        variationMaterialsParameter = new System.Data.OleDb.OleDbParameter("@VariationMaterials", System.Data.OleDb.OleDbType.VarBinary, variationMaterialData.Length);
                        variationMaterialsParameter.Value = variationMaterialData;
                        dbCommand.Parameters.Add(variationMaterialsParameter);
                        commandText = commandText + ", " + variationMaterialsParameter;
                    }
                    if (VersionStructure >= new Version(3, 3))
                    {
                        // The enum values are cast to int and then written inside quotes, as are
                        // the numeric application area and original tile ID.
                        commandText = commandText + ", '" + (int)tile.QualityType + "' ";
                        commandText = commandText + ", '" + tile.TileApplicationAreaID + "' ";
                    }
                    if (VersionStructure >= new Version(3, 4))
                    {
                        commandText = commandText + ", '" + tile.DeepLink?.Replace("'", "''") + "' ";
                    }
                    if (VersionStructure >= new Version(3, 5))
                    {
                        commandText = commandText + ", '" + (int)tile.TileOrientation + "' ";
                    }
                    if (VersionStructure >= new Version(3, 6))
                    {
                        commandText = commandText + ", '" + tile.OriginalTileID + "' ";
                        commandText = commandText + ", '" + tile.OriginalTileBrandName?.Replace("'", "''") + "' ";
                    }
                    if (VersionStructure >= new Version(3, 9))
                    {
                        commandText = commandText + ", '" + ambientOcclusionFileName?.Replace("'", "''") + "' ";
                    }
                    // The statement is complete only here. Nothing is executed until every
                    // conditional column and value has been appended.
                    commandText += ") ";
                    dbCommand.CommandText = commandText;
                    result = dbCommand.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // Any exception from building or running the command ends up here, including
                    // OleDbException from ExecuteNonQuery. The outer handler below therefore only
                    // sees exceptions raised before this inner try.
                    result = 0;
                }
                return result;
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                // This assignment is never observed because the throw follows immediately. The
                // caller gets a TileDBException wrapping the OleDb error instead of a return
                // value.
                result = 0;
                throw new TileDBException(innerException);
            }
            finally
            {
                // DecreaseLoadingCounter runs on every path, including the early return when opening fails.
                DecreaseLoadingCounter();
            }

        }

        /// <summary>
        /// Inserts one dominant-colour row for a tile. It returns the affected-row count, 0 when
        /// the connection cannot be opened, or -1 when building or executing the insert fails.
        /// </summary>
        public int AppendTileDominantColors(Datamodel.Tiles.TileDominantColor color)
        {
            int rowsAffected = 0;
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    // All four values are written unquoted using their default ToString.
                    dbCommand.CommandText = "INSERT INTO " + Table("TileDominantColors") + "(" + Field("TileDominantColors", "TileID") + ", " + Field("TileDominantColors", "ColorRgb") + ", " + Field("TileDominantColors", "ColorWeight") + ", " + Field("TileDominantColors", "PritezaPaletteID") + ") VALUES ( " + color.TileId + ", " + color.ColorRgb + ", " + color.ColorWeight + ", " + color.PritezaPaletteID + ")";
                    rowsAffected = dbCommand.ExecuteNonQuery();
                }
                catch
                {
                    // Any error in the insert, including an OleDbException, is reported as -1
                    // rather than rethrown.
                    rowsAffected = -1;
                }
                return rowsAffected;
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Sets NumberOfVariations on the tile whose ID matches tileId. It returns the number of
        /// rows updated (0 when no tile has that ID), 0 when the connection cannot be opened, or -1
        /// when the update fails.
        /// </summary>
        public int UpdateNumberOfVariations(uint tileId, int variationsCount)
        {
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                int result;
                try
                {
                    // Both numbers are written as literals. A negative variationsCount is passed
                    // through unchanged.
                    dbCommand.CommandText = "Update " + Table("Tile") + " SET   " + Field("Tile", "NumberOfVariations") + " = " + variationsCount + " WHERE " + Field("Tile", "TileID") + " = " + tileId;
                    result = dbCommand.ExecuteNonQuery();
                }
                catch
                {
                    result = -1;
                }
                return result;
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Rewrites the name, base size, style, description, main series and destination of one
        /// TileSet row, selected by TileSetID. Nothing is returned, so a failure inside the inner
        /// try cannot be seen by the caller.
        /// </summary>
        public void UpdateTileSet(Datamodel.Tiles.TileSet tileset)
        {
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    // Name and Description have their single quotes doubled. A null Name,
                    // Description or MainSeries throws before ExecuteNonQuery runs, and the empty
                    // catch below absorbs it, so the row is left unchanged.
                    string commandText = "UPDATE " + Table("TileSet") + " SET " + Field("TileSet", "Name") + "='" + tileset.Name.Replace("'", "''") + "', " + Field("TileSet", "BaseSize") + "=" + tileset.Size + ", " + Field("TileSet", "StyleID") + "=" + tileset.Style + ", " + Field("TileSet", "Description") + "='" + tileset.Description.Replace("'", "''") + "', " + Field("TileSet", "SeriesID") + "=" + tileset.MainSeries.SeriesID;
                    // A missing destination is stored as DestinationID 0, the same convention
                    // AppendTile uses.
                    commandText = ((tileset.Destination != null) ? (commandText + ", " + Field("TileSet", "DestinationID") + "=" + tileset.Destination.DestinationID) : (commandText + ", " + Field("TileSet", "DestinationID") + "= 0"));
                    commandText = commandText + " WHERE " + Field("TileSet", "TilesetID") + "=" + tileset.TileSetID;
                    dbCommand.CommandText = commandText;
                    dbCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }
        /// <summary>
        /// Deletes the single TileSet row with this tileset's ID.
        /// </summary>
        public void DeleteTileSet(Datamodel.Tiles.TileSet tileset)
        {
            // The null check sits outside the try, so this early return skips both
            // TryOpenConnection and DecreaseLoadingCounter and keeps the two balanced.
            if (tileset == null)
            {
                return;
            }
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    string commandText = "DELETE FROM " + Table("TileSet") + " WHERE " + Field("TileSet", "TileSetID") + "=" + tileset.TileSetID;
                    dbCommand.CommandText = commandText;
                    dbCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Deletes every TileSet row whose SeriesID matches the given series. A null series returns
        /// before any connection work.
        /// </summary>
        public void DeleteTileSets(Datamodel.Tiles.Series series)
        {
            if (series == null)
            {
                return;
            }
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    string commandText = "DELETE FROM " + Table("TileSet") + " WHERE " + Field("TileSet", "SeriesID") + "=" + series.SeriesID;
                    dbCommand.CommandText = commandText;
                    dbCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Inserts one TileSetToTileRef row per container in tileset.Tiles, linking the set to each
        /// tile. The container's position becomes the tile's priority.
        /// </summary>
        public void AppendTileSetTiles(Datamodel.Tiles.TileSet tileset)
        {
            // tileset itself must be non-null. These checks run outside the try, so a null tileset
            // throws NullReferenceException straight to the caller, while a null or empty Tiles
            // list returns without opening the connection.
            if (tileset.Tiles == null)
            {
                return;
            }
            if (tileset.Tiles.Count == 0)
            {
                return;
            }
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                // One command object is reused for every row, with its CommandText replaced on
                // each pass. Each insert has its own try, so one failing row does not stop the
                // rows after it.
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                foreach (Datamodel.Tiles.TSetTileContainer tile in tileset.Tiles)
                {
                    try
                    {
                        // TilePriority is the value IndexOf returns for the container. For three
                        // containers in order, that gives priorities 0, 1 and 2.
                        string commandText = "INSERT INTO " + Table("TileSetToTileRef") + " (" + Field("TileSetToTileRef", "TileSetID") + "," + Field("TileSetToTileRef", "TileID") + "," + Field("TileSetToTileRef", "TilePriority") + ") VALUES (" + tileset.TileSetID + "," + tile.Tile.TileID + "," + tileset.Tiles.IndexOf(tile) + ")";
                        dbCommand.CommandText = commandText;
                        dbCommand.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Same insert as the TileSet overload, but with the set ID and the containers supplied
        /// separately. This overload has no empty-collection guard, so the connection is opened
        /// even when there is nothing to insert.
        /// </summary>
        public void AppendTileSetTiles(uint TileSetID, Datamodel.Tiles.TSetTileContainerCollection tsTiles)
        {
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                // A null tsTiles makes the foreach throw NullReferenceException. That is not an
                // OleDbException, so it reaches the caller unwrapped after the finally block runs.
                foreach (Datamodel.Tiles.TSetTileContainer tsTile in tsTiles)
                {
                    try
                    {
                        string commandText = "INSERT INTO " + Table("TileSetToTileRef") + " (" + Field("TileSetToTileRef", "TileSetID") + "," + Field("TileSetToTileRef", "TileID") + "," + Field("TileSetToTileRef", "TilePriority") + ") VALUES (" + TileSetID + "," + tsTile.Tile.TileID + "," + tsTiles.IndexOf(tsTile) + ")";
                        dbCommand.CommandText = commandText;
                        dbCommand.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        public void UpdateTileSetTiles(Datamodel.Tiles.TileSet tileset)
        {
        }

        public void UpdateTileSetTiles(uint tilesetID, Datamodel.Tiles.TSetTileContainerCollection tsTiles)
        {
        }

        /// <summary>
        /// Removes every TileSetToTileRef row for this set, clearing all of its tile links at once.
        /// A null tileset throws inside the inner try and is absorbed, so nothing is deleted.
        /// </summary>
        public void DeleteTileSetTiles(Datamodel.Tiles.TileSet tileset)
        {
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    string commandText = "DELETE FROM " + Table("TileSetToTileRef") + " WHERE " + Field("TileSetToTileRef", "TileSetID") + "=" + tileset.TileSetID;
                    dbCommand.CommandText = commandText;
                    dbCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        public void DeleteTileSetTiles(uint tilesetID, Datamodel.Tiles.TSetTileContainerCollection tsTiles)
        {
        }

        /// <summary>
        /// Looks up a Packing row whose four quantities all match the given packing, and returns
        /// its ID. It returns 0 for a null packing, for no match, or when the connection cannot be
        /// opened.
        /// </summary>
        public uint GetPackingID(Datamodel.Tiles.Packing packing)
        {
            if (packing == null)
            {
                return 0u;
            }
            // KgPerBox and M2PerBox are formatted with ToString, and any comma is replaced by a
            // dot. Under a comma-decimal culture, 12,5 is therefore written as 12.5 in the
            // comparison.
            string commandText = "SELECT " + Field("Packing", "PackingID") + " FROM " + Table("Packing") + " WHERE (" + Field("Packing", "PiecesPerBox") + "=" + packing.PiecesPerBox + ") AND (" + Field("Packing", "BoxPerPalette") + "=" + packing.BoxPerPalette + ") AND (" + Field("Packing", "KgPerBox") + "=" + packing.KgPerBox.ToString().Replace(",", ".") + ") AND (" + Field("Packing", "M2PerBox") + "=" + packing.M2PerBox.ToString().Replace(",", ".") + ")";
            uint result = 0u;
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0u;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = commandText;
                // This method has no catch, so an OleDbException from opening or executing reaches
                // the caller as-is, not as TileDBException.
                System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    // The loop body returns on the first row, so when several packings share the
                    // same quantities, only the first ID the reader yields is used.
                    while (dbDataReader.Read())
                    {
                        result = Convert.ToUInt32(dbDataReader[Field("Packing", "PackingID")]);
                        return result;
                    }
                    return result;
                }
                finally
                {
                    // The reader is closed in the inner finally, which runs before the outer
                    // finally calls DecreaseLoadingCounter.
                    dbDataReader.Close();
                }
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Inserts a Packing row with its caller-supplied ID and, on success, adds the packing to
        /// the Packings collection. It returns the affected-row count.
        /// </summary>
        public int AppendPacking(Datamodel.Tiles.Packing packing)
        {
            if (packing == null)
            {
                return 0;
            }
            // Packings with ID 0 are refused before any connection work, matching the 0 that
            // GetPackingID and AppendTile use for "none".
            if (packing.PackingID == 0)
            {
                return 0;
            }
            int rowsAffected = 0;
            // KgPerBox and M2PerBox are written quoted using their default ToString, with no
            // comma-to-dot conversion as in GetPackingID.
            string commandText = "INSERT INTO " + Table("Packing") + " (" + Field("Packing", "PackingID") + "," + Field("Packing", "BoxPerPalette") + "," + Field("Packing", "PiecesPerBox") + "," + Field("Packing", "KgPerBox") + "," + Field("Packing", "M2PerBox") + ") VALUES (" + packing.PackingID + "," + packing.BoxPerPalette + "," + packing.PiecesPerBox + ",'" + packing.KgPerBox + "','" + packing.M2PerBox + "')";
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = commandText;
                rowsAffected = dbCommand.ExecuteNonQuery();
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            // The cache is updated only after the finally has run and only if a row was written. A
            // failed open (which returns 0 inside the try) or a thrown TileDBException leaves
            // Packings untouched.
            if (rowsAffected > 0)
            {
                Packings.Add(packing);
            }
            return rowsAffected;
        }

        /// <summary>
        /// Deletes packings according to whether tiles of the given brand use them. The subquery
        /// collects every PackingID referenced by a tile in any series of that brand.
        /// </summary>
        public void DeletePackings(uint brandId, bool exceptBrand)
        {
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                // With exceptBrand false, only the brand's own packings are deleted. With
                // exceptBrand true, every other packing is deleted, including packings that no
                // tile references at all, because they are also NOT IN the subquery.
                string inOperator = (exceptBrand ? " NOT IN " : " IN ");
                // The nested INNER JOINs are parenthesised one level per join, the form
                // Access-style SQL requires for more than two tables.
                string commandText = "DELETE  FROM " + Table("Packing") + " WHERE " + TableDotField("Packing.PackingID") + inOperator + "(SELECT DISTINCT " + TableDotField("Packing.PackingID") + " FROM " + Table("Brand") + " INNER JOIN (" + Table("Series") + " INNER JOIN (" + Table("Packing") + " INNER JOIN " + Table("Tile") + " ON " + TableDotField("Packing.PackingID") + " = " + TableDotField("Tile.PackingID") + ") ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID") + ") ON " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") + " WHERE " + TableDotField("Brand.BrandID") + " = " + brandId + ")";
                dbCommand.CommandText = commandText;
                dbCommand.ExecuteNonQuery();
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Rewrites the quantities of the Packing row with this ID and returns the affected-row
        /// count. It returns 0 for a null packing, ID 0, no matching row, a failed open, or a
        /// failing update.
        /// </summary>
        public int UpdatePacking(Datamodel.Tiles.Packing packing)
        {
            if (packing == null)
            {
                return 0;
            }
            if (packing.PackingID == 0)
            {
                return 0;
            }
            int rowsAffected = 0;
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    string commandText = "UPDATE " + Table("Packing") + " SET " + Field("Packing", "PiecesPerBox") + "=" + packing.PiecesPerBox + ", " + Field("Packing", "BoxPerPalette") + "=" + packing.BoxPerPalette + ", " + Field("Packing", "KgPerBox") + "='" + packing.KgPerBox + "', " + Field("Packing", "M2PerBox") + "='" + packing.M2PerBox + "' WHERE " + Field("Packing", "PackingID") + "=" + packing.PackingID;
                    dbCommand.CommandText = commandText;
                    // If ExecuteNonQuery throws, the empty catch leaves rowsAffected at 0. This
                    // method therefore reports a failed update as 0, whereas AppendPacking throws
                    // TileDBException.
                    rowsAffected = dbCommand.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return rowsAffected;
        }

        /// <summary>
        /// Inserts one Material row with its caller-supplied ID and returns the affected-row count.
        /// Null input and ID 0 are refused with 0 before any connection work.
        /// </summary>
        public int AppendMaterial(Datamodel.Tiles.Material material)
        {
            if (material == null)
            {
                return 0;
            }
            if (material.MaterialID == 0)
            {
                return 0;
            }
            int result = 0;
            // The passed material is modified: a null or empty ImageFileName is set to a single
            // space, and that space stays on the object after the call.
            if (string.IsNullOrEmpty(material.ImageFileName))
            {
                material.ImageFileName = " ";
            }
            // Name and Description use null-conditional Replace, so a null becomes an empty quoted
            // string. The ImageFileName is guaranteed non-empty by the step above.
            string commandText = "INSERT INTO " + Table("Material") + " (" + Field("Material", "MaterialID") + ", [" + Field("Material", "Name") + "], [" + Field("Material", "Description") + "], [" + Field("Material", "Image") + "], [" + Field("Material", "WordID") + "]) VALUES ( " + material.MaterialID + " ,'" + material.Name?.Replace("'", "''") + "' ,'" + material.Description?.Replace("'", "''") + "','" + material.ImageFileName.Replace("'", "''") + "', " + material.WordID + " );";
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return 0;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = commandText;
                result = dbCommand.ExecuteNonQuery();
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return result;
        }

        /// <summary>
        /// Removes every Material row through the ExecuteNonQuery helper and returns what the
        /// helper returns. DeleteTileShapes and DeleteTileColors below do the same for their own
        /// tables.
        /// </summary>
        public int DeleteMaterials()
        {
            string sQLCommandString = "DELETE FROM " + Table("Material");
            return ExecuteNonQuery(sQLCommandString);
        }

        public int DeleteTileShapes()
        {
            string sQLCommandString = "DELETE FROM " + Table("TileShape");
            return ExecuteNonQuery(sQLCommandString);
        }

        public int DeleteTileColors()
        {
            string sQLCommandString = "DELETE FROM " + Table("TileColor");
            return ExecuteNonQuery(sQLCommandString);
        }

        /// <summary>
        /// Returns an open reader, or null when the query is blank, the database cannot be opened,
        /// or the command fails. DecreaseLoadingCounter is not called here, because that would close the connection
        /// the reader depends on.
        /// </summary>
        public System.Data.Common.DbDataReader ExecuteReader(string query)
        {
            System.Data.Common.DbDataReader result = null;
            if (query == null)
            {
                return result;
            }
            // The query is checked before opening anything, so a null or whitespace-only query
            // never touches the connection.
            if (query.Trim().Length == 0)
            {
                return result;
            }
            try
            {
                if (!TryOpenConnection(needIncreaseCounter: true))
                {
                    return null;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                try
                {
                    dbCommand.CommandText = query;
                    // If the command throws, the empty catch leaves result null.
                    // DecreaseLoadingCounter is not called on this failure path either.
                    result = dbCommand.ExecuteReader();
                }
                catch
                {
                }
            }
            catch (System.Data.OleDb.OleDbException innerException)
            {
                throw new TileDBException(innerException);
            }
            return result;
        }

        /// <summary>
        /// Same guards as ExecuteReader, but with no try/catch. Any exception from opening or
        /// executing reaches the caller unwrapped, and the caller receives the open reader and must
        /// close it.
        /// </summary>
        public System.Data.Common.DbDataReader ExecuteTestReader(string query)
        {
            System.Data.Common.DbDataReader result = null;
            if (query == null)
            {
                return result;
            }
            if (query.Trim().Length == 0)
            {
                return result;
            }
            // As in ExecuteReader, the counter-raising open is not followed by
            // DecreaseLoadingCounter anywhere in this method.
            if (!TryOpenConnection(needIncreaseCounter: true))
            {
                return null;
            }
            System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
            dbCommand.CommandText = query;
            result = dbCommand.ExecuteReader();
            return result;
        }

        /// <summary>
        /// Empties the TileImport table through the ExecuteNonQuery helper. Rows appended by
        /// SaveModifiedTilesToTileImport stay there until this runs.
        /// </summary>
        public int ClearTileImportTable()
        {
            return ExecuteNonQuery("DELETE * FROM " + Table("TileImport"));
        }

        /// <summary>
        /// Appends to TileImport every modified tile belonging to any series of the given brand. A
        /// null brand throws NullReferenceException while the SQL text is being built, before any
        /// database call.
        /// </summary>
        public int SaveModifiedTilesToTileImport(Datamodel.Tiles.Brand brand)
        {
            // Copies whole tile rows with SELECT Tile.*, so TileImport must have the same columns
            // in the same order as Tile. Only rows whose Modified field equals isTrue are copied.
            string sQLCommandString = "INSERT INTO " + Table("TileImport") + " SELECT " + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Tile.Modified") + "=" + isTrue + " AND " + TableDotField("Brand.BrandID") + "=" + brand.BrandID;
            // The result is whatever the ExecuteNonQuery helper returns for the INSERT ... SELECT
            // statement.
            return ExecuteNonQuery(sQLCommandString);
        }

        /// <summary>
        /// Forwards to the two-argument overload with deleteBrandInfo set to true and returns its
        /// result unchanged.
        /// </summary>
        public bool DeleteAllDataOfBrand(Datamodel.Tiles.Brand brand)
        {
            return DeleteAllDataOfBrand(brand, deleteBrandInfo: true);
        }
    }
}
