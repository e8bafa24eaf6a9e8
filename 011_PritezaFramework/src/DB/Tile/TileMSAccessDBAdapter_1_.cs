/*
 * Writes a tile's fields, texture-map file names and serialized material data back into the Tile
 * table with UPDATE statements. The SQL text is built from Table and Field lookups. Numbers and
 * text are written straight into the text, while dates, the deep link, map names and binary
 * material blobs go in as command parameters. Columns beyond the base set are added only when
 * VersionStructure reaches the version that has them, so each statement names only columns the
 * opened database has. UpdateString only fills the caller's command and returns text, while the
 * other three update methods open the connection themselves and call DecreaseLoadingCounter in a
 * finally block.
 */
using System;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using Priteza.Framework.Diagnostics;


namespace Priteza.Framework.DB.Tile
{
    /// <summary>
    /// BL adapter to manage Database information for Tiles
	/// </summary>
	public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter
	{
		#region Update

        /// <summary>
        /// A parameter of the command's own provider (an OleDb command keeps its OleDb type), so the
        /// update also runs on another adapter's connection, such as TileSQLDBAdapter's.
        /// </summary>
        private static System.Data.Common.DbParameter NewParameter(System.Data.Common.DbCommand command, string name, OleDbType oleDbType, System.Data.DbType dbType)
        {
            // An OleDb command gets an OleDbParameter typed with oleDbType, and dbType is not
            // used. Any other command gets its own provider's parameter typed with dbType, and
            // oleDbType is not used. Either way the parameter is only created here: the caller
            // must set its Value and add it to the command's Parameters.
            if (command is OleDbCommand)
                return new OleDbParameter(name, oleDbType);
            // CreateParameter returns a parameter of the command's own provider type, so it
            // matches the connection the command came from.
            System.Data.Common.DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            return parameter;
        }

        /// <summary>
        /// "Update" sql query for the the tile
        /// </summary>
        /// <param name="obj">Tile</param>
        /// <returns>Sql query string</returns>
        string UpdateString(Priteza.Datamodel.Tiles.Tile obj, System.Data.Common.DbCommand pCommand)
        {
            // A null tile yields an empty string and adds no parameters to pCommand. The catch
            // below also returns an empty string, so callers treat "" as nothing to run.
            if (obj == null) return "";            
	
		// This changes the caller's tile object, not just the SQL. When the brand's Logo is
		// exactly "noBNR", OrderNumber is set to "" before it is written, so the stored order
		// number becomes empty.
		if(obj.Brand!=null && obj.Brand.Logo=="noBNR")
			obj.OrderNumber="";

            // The result starts empty so that an exception anywhere in the try block leaves "" as
            // the return value.
            string theResult = "";
            try {

                // These four parameters are added to the caller's command, and the returned text
                // names them through ParameterName, so the text must run on that same command.
                // OleDb binds parameters by position, not by name. The order of the Add calls
                // (Updated, NewDate, DeletedDate, DeepLink) therefore matches the order in which
                // they appear in the text. Any new parameter must keep that order.
                System.Data.Common.DbParameter updatedDateParameter = NewParameter(pCommand, "@Updated", System.Data.OleDb.OleDbType.Date, System.Data.DbType.DateTime);
                updatedDateParameter.Value = obj.Updated;
                pCommand.Parameters.Add(updatedDateParameter);

                System.Data.Common.DbParameter newDateParameter = NewParameter(pCommand, "@Newdate", System.Data.OleDb.OleDbType.Date, System.Data.DbType.DateTime);
                newDateParameter.Value = obj.NewDate;
                pCommand.Parameters.Add(newDateParameter);

                System.Data.Common.DbParameter deletedDateParameter = NewParameter(pCommand, "@DeletedDate", System.Data.OleDb.OleDbType.Date, System.Data.DbType.DateTime);
                deletedDateParameter.Value = obj.DeletedDate;
                pCommand.Parameters.Add(deletedDateParameter);

                // The deep-link parameter is always added, but the text refers to it only when
                // VersionStructure is 3.4 or higher.
                System.Data.Common.DbParameter deepLinkParameter = NewParameter(pCommand, "@DeepLink", System.Data.OleDb.OleDbType.VarChar, System.Data.DbType.String);
                deepLinkParameter.Value = obj.DeepLink;
                // A null DeepLink is replaced by DBNull.Value, which is the value ADO.NET sends as
                // SQL NULL, so the column is cleared rather than the value being left unset.
                if (obj.DeepLink == null) {
                    deepLinkParameter.Value = DBNull.Value;
                }
                pCommand.Parameters.Add(deepLinkParameter);

                // Numbers are formatted with the current culture and a decimal comma is swapped
                // for a point, so 12,5 is written as 12.5. Text values have single quotes doubled,
                // so O'Neil becomes O''Neil. The parameters are named in the text by their names.
                theResult = "UPDATE " + Table("Tile") + " SET " +

                    Field("Tile", "OrderNumber") + "='" + obj.OrderNumber.Replace("'", "''") + "', " +
                    Field("Tile", "FileName") + "='" + obj.ImageFileName.Replace("'", "''") + "', " +
                    Field("Tile", "Width") + "=" + obj.Width.ToString().Replace(",", ".") + ", " +
                    Field("Tile", "Height") + "=" + obj.Height.ToString().Replace(",", ".") + ", " +
                    Field("Tile", "Thickness") + "=" + obj.Thickness.ToString().Replace(",", ".") + ", " +
                    Field("Tile", "JointSize") + "=" + obj.JointSize.ToString().Replace(",", ".") + ", " +
                    Field("Tile", "Antislip") + "=" + obj.Antislip + ", " +
                    Field("Tile", "Reflection") + "=" + obj.Reflection + ", " +
                    Field("Tile", "PEI") + "=" + obj.PEI + ", " +
                    Field("Tile", "Price") + "='" + obj.Price + "', " +
                    Field("Tile", "Description") + "='" + obj.Description.Replace("'", "''") + "', " +
                    Field("Tile", "IsActual") + "=" + obj.Actual.ToString() + ", " +
                    Field("Tile", "HandMade") + "=" + obj.HandMade.ToString() + ", " +
                    Field("Tile", "Unusable") + "=" + obj.Unusable.ToString() + ", " +
                    Field("Tile", "Modified") + "=" + isTrue + ", " +
                    Field("Tile", "SpecialRequest") + "=" + obj.SpecialRequest.ToString() + ", " +
                    Field("Tile", "Updated") + "= " + updatedDateParameter.ParameterName + " , " +
                    Field("Tile", "NewDate") + "= " + newDateParameter.ParameterName + " , " +
                    Field("Tile", "DeletedDate") + "= " + deletedDateParameter.ParameterName + " ";

                // Each optional reference column is written only when its related object is set.
                // When the object is null, the column is left out of the SET list and keeps its
                // stored value.
                if (obj.Series != null)
                    theResult = theResult + ", " + Field("Tile", "SeriesID") + "=" + obj.Series.SeriesID;

                if (obj.Destination != null)
                    theResult = theResult + ", " + Field("Tile", "DestinationID") + "=" + obj.Destination.DestinationID;

                if (obj.TileType != null)
                    theResult = theResult + ", " + Field("Tile", "TileTypeID") + "=" + obj.TileType.TyleTypeID;

                if (obj.Format != null)
                    theResult = theResult + ", " + Field("Tile", "FormatID") + "=" + obj.Format.FormatID;

                if (obj.TileColor != null)
                    theResult = theResult + ", " + Field("Tile", "TileColorID") + "=" + obj.TileColor.TileColorID;

                if (obj.Material != null)
                    theResult = theResult + ", " + Field("Tile", "MaterialID") + "=" + obj.Material.MaterialID;

                if (obj.PriceUnit != null)
                    theResult = theResult + ", " + Field("Tile", "PriceUnitID") + "=" + obj.PriceUnit.PriceUnitID;

                if (obj.PriceGroup != null)
                    theResult = theResult + ", " + Field("Tile", "PriceGroupID") + "=" + obj.PriceGroup.PriceGroupID;

                if (obj.Packing != null)
                    theResult = theResult + ", " + Field("Tile", "PackingID") + "=" + obj.Packing.PackingID;
                // Unlike the references above, a missing Profile3D or TileShape is written as 0
                // instead of leaving the column unchanged. For example, a tile with no shape
                // produces TileShapeID=0.
                if (obj.Profile3D != null)
                    theResult = theResult + ", " + Field("Tile", "Profile3DID") + "=" + obj.Profile3D.Profile3DID;
                else
                    theResult = theResult + ", " + Field("Tile", "Profile3DID") + "=0";

                if (obj.TileShape != null)
                    theResult = theResult + ", " + Field("Tile", "TileShapeID") + "=" + obj.TileShape.TileShapeID;
                else
                    theResult = theResult + ", " + Field("Tile", "TileShapeID") + "=0";

                if (obj.UsageArea != null)
                    theResult = theResult + ", " + Field("Tile", "UsageAreaID") + "=" + obj.UsageArea.UsageAreaID;

                // From structure 2.0 the four map file names are written as quoted text. A null
                // name becomes an empty string, not NULL, so a null DiffuseFileName produces
                // DiffuseMap = ''.
                if (this.VersionStructure >= new Version(2, 0)) {
                    theResult = theResult + ", " + Field("Tile", "DiffuseMap") + " = '" + (obj.DiffuseFileName ?? "").Replace("'", "''") + "' ";
                    theResult = theResult +", " + Field("Tile", "ReflectionMap") + " = '" + (obj.ReflectionFileName ?? "").Replace("'", "''") + "' ";
                    theResult = theResult +", " + Field("Tile", "GlossinessMap") + " = '" + (obj.GlossinessFileName ?? "").Replace("'", "''") + "' ";
                    theResult = theResult +", " + Field("Tile", "BumpMap") + " = '" + (obj.BumpFileName ?? "").Replace("'", "''") + "' ";
                }

                // TileStyleID is written only from structure 2.0 and only when a style is set.
                // Otherwise the stored style stays as it is.
                if (this.VersionStructure >= new Version(2, 0) && obj.TileStyle != null)
                    if (obj.TileStyle != null)
                    theResult = theResult + ", " + Field("Tile", "TileStyleID") + "=" + obj.TileStyle.StyleID;

                // MaterialTemplateID is written as the enum's integer value, and only when that
                // value is non-zero. A tile whose MaterialTemplateType is 0 leaves the stored
                // template unchanged.
                if (this.VersionStructure >= new Version(2, 3) && obj.MaterialTemplateType != 0) {
                    theResult = theResult + ", " + Field("Tile", "MaterialTemplateID") + " = " + ((int)obj.MaterialTemplateType) ;
                }

                // Structure 2.4 adds the displacement map name, the number of variations and the
                // UpdateMapsNeeded flag.
                if (this.VersionStructure >= new Version(2, 4)) {
                    theResult = theResult + ", " + Field("Tile", "DisplacementMap") + " = '" + (obj.DisplacementFileName ?? "").Replace("'", "''") + "' ";
                    theResult = theResult +", " + Field("Tile", "NumberOfVariations") + " = '" + obj.NumberOfVariations + "' ";
                    theResult = theResult +", " + Field("Tile", "UpdateMapsNeeded") + " = " + obj.UpdateMapsNeeded.ToString() + " ";
                }

                // Structure 2.5 adds the chamfer amount, chamfer height and chamfer type.
                if (this.VersionStructure >= new Version(2, 5)) {
                    theResult = theResult +", " + Field("Tile", "ChamferAmount") + " = " + obj.ChamferAmount + " ";
                    theResult = theResult + ", " + Field("Tile", "ChamferHeight") + " = '" + obj.ChamferHeight + "' ";
                    theResult = theResult + ", " + Field("Tile", "ChamferTypeID") + " = '" + obj.ChamferTypeID + "' ";
                }
                // Structure 2.6 adds the normal map file name, with null written as an empty
                // string.
                if (this.VersionStructure >= new Version(2, 6)) {
                    theResult = theResult + ", " + Field("Tile", "NormalMap") + " = '" + (obj.NormalMapFileName ?? "").Replace("'", "''") + "' ";
                }

                // Structure 2.8 adds the EAN code, a second thickness, the bump, glossiness and
                // displacement factors, and the price per box.
                if (this.VersionStructure >= new Version(2,8)) {
                    theResult = theResult + ", " + Field("Tile", "EAN") + " = '" + (obj.EANCode ?? "").Replace("'", "''") + "' ";
                    theResult = theResult + ", " + Field("Tile", "Thickness2") + " = '" + obj.Thickness2 + "' ";
                    theResult = theResult + ", " + Field("Tile", "BumpFactor") + " = '" + obj.BumpFactor + "' ";
                    theResult = theResult + ", " + Field("Tile", "Glossiness") + " = '" + obj.Glossiness + "' ";
                    theResult = theResult + ", " + Field("Tile", "DisplacementFactor") + " = '" + obj.DisplacementFactor + "' ";
                    theResult = theResult + ", " + Field("Tile", "PricePerBox") + " = '" + obj.PricePerBox + "' ";
                }

                // Structure 3.3 writes QualityType as its enum integer and writes
                // TileApplicationAreaID directly as an unquoted number.
                if (this.VersionStructure >= new Version(3, 3)) {
                    theResult = theResult + ", " + Field("Tile", "QualityTypeID") + " = '" + (int)obj.QualityType + "' ";
                    theResult = theResult + ", " + Field("Tile", "ApplicationAreaID") + "=" + obj.TileApplicationAreaID;
                }

                // From structure 3.4 the text refers to the deep-link parameter that was added
                // earlier. It comes last among the parameters in the text, just as it was added
                // last, so positional binding still lines up.
                if (this.VersionStructure >= new Version(3, 4)) {
                    theResult = theResult + ", " + Field("Tile", "DeepLink") + "= " + deepLinkParameter.ParameterName;
                }

                // Structure 3.5 writes TileOrientation as its enum integer.
                if (this.VersionStructure >= new Version(3, 5)) {
                    theResult = theResult + ", " + Field("Tile", "TileOrientation") + " = '" + (int)obj.TileOrientation + "' ";
                }

                // Structure 3.6 writes the original tile id and brand name as text, with null
                // written as an empty string and quotes doubled.
                if (this.VersionStructure >= new Version(3, 6)) {
                    theResult = theResult + ", " + Field("Tile", "OriginalTileID") + " = '" + (obj.OriginalTileID ?? "").Replace("'", "''") + "' ";
                    theResult = theResult + ", " + Field("Tile", "OriginalTileBrandName") + " = '" + (obj.OriginalTileBrandName ?? "").Replace("'", "''") + "' ";
                }

                // The WHERE clause on TileID is appended last, after all version-dependent
                // columns, so the statement updates only that tile's row.
                theResult = theResult + " WHERE  " + Field("Tile", "TileID") + "=" + obj.TileID;
            }
            catch (Exception e) {
                // Any exception while building the text gives "". For example, a null OrderNumber,
                // ImageFileName or Description throws NullReferenceException on Replace. The
                // parameters added before the failure stay on pCommand.
                theResult = "";
            }

            return theResult;
        }

        /// <summary>
        /// Update Tile MaterialTemplate and Maps
        /// </summary>
        /// <param name="tile">TIle</param>
        /// <returns>[int] always 0</returns>
        public int UpdateTileMaterialTemplateAndMaps(Priteza.Datamodel.Tiles.Tile tile) {

            // On a structure older than 2.0 nothing is written and 0 is returned. Otherwise 0 is
            // also returned after the update. There is no catch here, so database errors reach the
            // caller once the finally block has run.
            if (this.VersionStructure < new Version(2, 0)) {
                return 0;
            }

            // The material may be null. In that case every file name comes from the tile's own
            // file-name properties set up below.
            Priteza.Datamodel.Materials.Material material = tile.AdvancedMaterial;
            try {
                TryOpenConnection(true);
                System.Data.Common.DbCommand theCommand = connection.CreateCommand();

                // Each name defaults to the tile's own file name, with null turned into "". This
                // default is kept whenever the material is missing or the matching map is not a
                // TileImageTextureSource.
                string diffuseFileName = tile.DiffuseFileName ?? "";
                string reflectivityFileName = tile.ReflectionFileName ?? "";
                string glossinessFileName = tile.GlossinessFileName ?? "";
                string bumpFileName = tile.BumpFileName ?? "";
                string displacementFileName = tile.DisplacementFileName ?? "";
                string normalMapFileName = tile.NormalMapFileName ?? "";
                string ambientOcclusionMapFileName = tile.AmbientOcclusionMapFileName ?? "";
                // For each map that is a TileImageTextureSource, the default is replaced by only
                // the file-name part of its RelativeFilename. For example, a RelativeFilename of
                // Textures\a_diffuse.jpg gives a_diffuse.jpg.
                if (material != null) {
                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource diffuseImageMap = (material.DiffuseMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);

                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource reflectivityImageMap = (material.ReflectionMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                    
                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource glossinessImageMap = (material.GlossinessMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                        
                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource bumpImageMap = (material.BumpMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                   
                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource displacementImageMap = null;
                    Priteza.Datamodel.Materials.Textures.TileImageTextureSource normalImageMap = null;
                    Priteza.Datamodel.Materials.Textures.FileTextureSource ambientOcclusionImageMap = null;

                    // Displacement, normal and ambient-occlusion maps are read only from
                    // structures 2.4, 2.6 and 3.9. Below those versions the names taken from the
                    // tile are kept, and they are not written at all.
                    if (this.VersionStructure >= new Version(2, 4)) {
                        displacementImageMap = (material.DisplacementMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                        
                    }

                    if (this.VersionStructure >= new Version(2, 6)) {
                        normalImageMap = (material.NormalMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                    }

                    if(this.VersionStructure >= new Version(3,9)) {
                        ambientOcclusionImageMap = (material.AmbientOcclusionMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                    }

                    if (diffuseImageMap != null) {
                        diffuseFileName = Path.GetFileName((diffuseImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (reflectivityImageMap != null) {
                        reflectivityFileName = Path.GetFileName((reflectivityImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (glossinessImageMap != null) {
                        glossinessFileName = Path.GetFileName((glossinessImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (bumpImageMap != null) {
                        bumpFileName = Path.GetFileName((bumpImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (displacementImageMap != null) {
                        displacementFileName = Path.GetFileName((displacementImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (normalImageMap != null) {
                        normalMapFileName = Path.GetFileName((normalImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                    }
                    if (ambientOcclusionImageMap != null) {
                        ambientOcclusionMapFileName = Path.GetFileName(ambientOcclusionImageMap.RelativeFilename);
                    }
                }

                // Parameters are added in the order DiffuseMap, ReflectionMap, GlossinessMap,
                // BumpMap, MaterialData, then the optional DisplacementMap, NormalMap and
                // AmbientOcclusionMap. The command text below names them in the same order, which
                // OleDb's positional binding needs.
                System.Data.OleDb.OleDbParameter diffuseMapParameter = new System.Data.OleDb.OleDbParameter("@DiffuseMap", System.Data.OleDb.OleDbType.VarChar);
                diffuseMapParameter.Value = diffuseFileName;
                theCommand.Parameters.Add(diffuseMapParameter);

                System.Data.OleDb.OleDbParameter reflectionMapParameter = new System.Data.OleDb.OleDbParameter("@ReflectionMap", System.Data.OleDb.OleDbType.VarChar);
                reflectionMapParameter.Value = reflectivityFileName;
                theCommand.Parameters.Add(reflectionMapParameter);

                System.Data.OleDb.OleDbParameter glossinessMapParameter = new System.Data.OleDb.OleDbParameter("@GlossinessMap", System.Data.OleDb.OleDbType.VarChar);
                glossinessMapParameter.Value = glossinessFileName;
                theCommand.Parameters.Add(glossinessMapParameter);

                System.Data.OleDb.OleDbParameter bumpMapParameter = new System.Data.OleDb.OleDbParameter("@BumpMap", System.Data.OleDb.OleDbType.VarChar);
                bumpMapParameter.Value = bumpFileName;
                theCommand.Parameters.Add(bumpMapParameter);


                // MaterialData is set to DBNull.Value, so this update clears any serialized
                // material stored for the tile. The size is 0 because no bytes are sent.
                System.Data.OleDb.OleDbParameter materialDataParameter = new System.Data.OleDb.OleDbParameter("@MaterialData", System.Data.OleDb.OleDbType.VarBinary, 0);
                materialDataParameter.Value = System.DBNull.Value;
                theCommand.Parameters.Add(materialDataParameter);


                // When the tile has no template, one is derived from its Reflection value and
                // stored on the tile object itself. That derived value is what gets written to
                // MaterialTemplateID below.
                if (tile.MaterialTemplateType == Priteza.Datamodel.Tiles.Tile.MaterialTemplateTypes.None) {
                    tile.MaterialTemplateType = Priteza.Datamodel.Tiles.Tile.GetMaterilaTemplateTypeByReflection((float)tile.Reflection);
                }
                
                // Each optional parameter stays null below its structure version. It is then
                // neither added to the command nor named in the text.
                System.Data.OleDb.OleDbParameter displacementMapParameter = null;
                if (this.VersionStructure >= new Version(2, 4)) {
                    displacementMapParameter = new System.Data.OleDb.OleDbParameter("@DisplacementMap", System.Data.OleDb.OleDbType.VarChar);
                    displacementMapParameter.Value = displacementFileName;
                    theCommand.Parameters.Add(displacementMapParameter);
                }

                System.Data.OleDb.OleDbParameter normalMapParameter = null; 
                if(this.VersionStructure >= new Version(2,6)) {
                    normalMapParameter = new System.Data.OleDb.OleDbParameter("@NormalMap", System.Data.OleDb.OleDbType.VarChar);
                    normalMapParameter.Value = normalMapFileName;
                    theCommand.Parameters.Add(normalMapParameter); 
                }

                System.Data.OleDb.OleDbParameter ambientOcclusionMapParameter = null;
                if(this.VersionStructure >= new Version(3,9)) {
                    ambientOcclusionMapParameter = new System.Data.OleDb.OleDbParameter("@AmbientOcclusionMap", System.Data.OleDb.OleDbType.VarChar);
                    ambientOcclusionMapParameter.Value = ambientOcclusionMapFileName;
                    theCommand.Parameters.Add(ambientOcclusionMapParameter);
                }

                // Concatenating an OleDbParameter inserts its ParameterName, because
                // OleDbParameter.ToString returns that name, so the text reads DiffuseMap =
                // @DiffuseMap. Reflection and the template id are written straight into the text
                // as values.
                theCommand.CommandText = "Update " + Table("Tile") + " SET   " +
                                            Field("Tile", "DiffuseMap") + " = " + diffuseMapParameter + ", " +
                                            Field("Tile", "ReflectionMap") + " = " + reflectionMapParameter + ", " + 
                                            Field("Tile", "GlossinessMap") + " = " + glossinessMapParameter + ", " +
                                            Field("Tile", "BumpMap") + " = " + bumpMapParameter + ", " +
                                            Field("Tile", "MaterialData") + "  = " + materialDataParameter + ", " +
                                            Field("Tile", "Reflection") + " = " + tile.Reflection + ", "  +
                                            Field("Tile","MaterialTemplateID") + "  = " + ((int)tile.MaterialTemplateType);


                if (this.VersionStructure >= new Version(2, 4)) {
                    theCommand.CommandText +=   ", " + Field("Tile", "DisplacementMap") + " = " + displacementMapParameter;
                }
                
                if (this.VersionStructure >= new Version(2,6)) {
                    theCommand.CommandText += ", " + Field("Tile", "NormalMap") + " = " + normalMapParameter;
                }

                if(this.VersionStructure >= new Version(3,9)) {
                    theCommand.CommandText += ", " + Field("Tile", "AmbientOcclusionMap") + " = " + ambientOcclusionMapParameter;
                }

                // The row is picked by TileID. ExecuteNonQuery's row count is not used, and the
                // method's result stays 0.
                theCommand.CommandText += "  WHERE " + Field("Tile", "TileID") + " = " + tile.TileID;
                theCommand.ExecuteNonQuery();
            }
            finally {
                // Runs whether or not the update throws, so the loading counter is lowered even
                // when the exception goes on to the caller.
                DecreaseLoadingCounter();
            }
            
            return 0;
        }

		/// <summary>
		/// Update Material of Tile
		/// </summary>
        /// <param name="tile">Tile to update Material settings</param>
        /// <returns>[int] 0 if no update was attempted, otherwise 1</returns>
        public int UpdateTileAdvancedMaterial(Priteza.Datamodel.Tiles.Tile tile) {

            // Returns 0 without touching the database on a structure older than 2.0, or when the
            // tile has no AdvancedMaterial. Otherwise the method returns 1.
            if(this.VersionStructure < new Version(2,0)) {
                return 0;
            }

            Priteza.Datamodel.Materials.Material material = tile.AdvancedMaterial;
            if (material == null) {
                return 0;
            }

            // Unlike UpdateTileMaterialTemplateAndMaps, the names start empty instead of falling
            // back to the tile's own file names. Any map that is missing or not a
            // TileImageTextureSource is therefore written as ''.
            string diffuseFileName = "";
            string reflectivityFileName = "";
            string glossinessFileName = "";
            string bumpFileName = "";
            string displacementFileName = "";
            string normalFileName = "";
            string aoFileName = "";

            Priteza.Datamodel.Materials.Textures.TileImageTextureSource diffuseImageMap = (material.DiffuseMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);

            Priteza.Datamodel.Materials.Textures.TileImageTextureSource reflectivityImageMap = (material.ReflectionMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);

            Priteza.Datamodel.Materials.Textures.TileImageTextureSource glossinessImageMap = (material.GlossinessMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);

            Priteza.Datamodel.Materials.Textures.TileImageTextureSource bumpImageMap = (material.BumpMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
            
            Priteza.Datamodel.Materials.Textures.TileImageTextureSource displacementImageMap = null;
            Priteza.Datamodel.Materials.Textures.TileImageTextureSource normalImageMap = null;
            Priteza.Datamodel.Materials.Textures.TileImageTextureSource aoImageMap = null;

            // The displacement, normal and ambient-occlusion names are taken only at structures
            // 2.4, 2.6 and 3.9. These are the same thresholds that later decide whether their
            // parameters and columns are used.
            if(this.VersionStructure>=new Version(2,4)) {
                displacementImageMap = (material.DisplacementMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                if (displacementImageMap != null) {
                    displacementFileName = Path.GetFileName((displacementImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                }
            }

            if(this.VersionStructure >= new Version(2,6)) {
                normalImageMap = (material.NormalMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                if (normalImageMap != null) {
                    normalFileName = Path.GetFileName((normalImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                }
            }

            if(this.VersionStructure >= new Version(3,9)) {
                aoImageMap = (material.AmbientOcclusionMap as Priteza.Datamodel.Materials.Textures.TileImageTextureSource);
                if(aoImageMap != null) {
                    aoFileName = Path.GetFileName((aoImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
                }

            }

            if (diffuseImageMap != null) {
                diffuseFileName = Path.GetFileName((diffuseImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
            }
            if (reflectivityImageMap != null) {
                reflectivityFileName = Path.GetFileName((reflectivityImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
            }
            if (glossinessImageMap != null) {
                glossinessFileName = Path.GetFileName((glossinessImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
            }
            if (bumpImageMap != null) {
                bumpFileName = Path.GetFileName((bumpImageMap as Priteza.Datamodel.Materials.Textures.FileTextureSource).RelativeFilename);
            }

            // Variation materials are written only from structure 2.1. A null list, whether from
            // an older structure or from the tile, leaves the VariationMaterials column out of the
            // statement.
            List<Priteza.Datamodel.Materials.Material> variationMaterials = null;
            if (this.VersionStructure >= new Version(2, 1)) {
                variationMaterials = tile.VariationMaterials;
            }


            try {
                TryOpenConnection(true);
                System.Data.Common.DbCommand theCommand = connection.CreateCommand();
                
                // The main material is passed through DropMaps for this tile and serialized with
                // ToShortBinaryForm(false). The resulting bytes become the MaterialData value,
                // sized by their length.
                byte[] materialData =this.DropMaps(tile, material).ToShortBinaryForm(false);

                System.Data.OleDb.OleDbParameter diffuseMapParameter = new System.Data.OleDb.OleDbParameter("@DiffuseMap", System.Data.OleDb.OleDbType.VarChar);
                diffuseMapParameter.Value = diffuseFileName;
                theCommand.Parameters.Add(diffuseMapParameter);

                System.Data.OleDb.OleDbParameter reflectionMapParameter = new System.Data.OleDb.OleDbParameter("@ReflectionMap", System.Data.OleDb.OleDbType.VarChar);
                reflectionMapParameter.Value = reflectivityFileName;
                theCommand.Parameters.Add(reflectionMapParameter);

                System.Data.OleDb.OleDbParameter glossinessMapParameter = new System.Data.OleDb.OleDbParameter("@GlossinessMap", System.Data.OleDb.OleDbType.VarChar);
                glossinessMapParameter.Value = glossinessFileName;
                theCommand.Parameters.Add(glossinessMapParameter);

                System.Data.OleDb.OleDbParameter bumpMapParameter = new System.Data.OleDb.OleDbParameter("@BumpMap", System.Data.OleDb.OleDbType.VarChar);
                bumpMapParameter.Value = bumpFileName;
                theCommand.Parameters.Add(bumpMapParameter);


                System.Data.OleDb.OleDbParameter materialDataParameter = new System.Data.OleDb.OleDbParameter("@MaterialData", System.Data.OleDb.OleDbType.VarBinary, materialData.Length);
                materialDataParameter.Value = materialData;
                theCommand.Parameters.Add(materialDataParameter);

                // The optional map parameters are always created but only added at their structure
                // version. This keeps the parameters on the command exactly in step with the
                // columns named in the text.
                System.Data.OleDb.OleDbParameter displacementMapParameter = new System.Data.OleDb.OleDbParameter("@DisplacementMap", System.Data.OleDb.OleDbType.VarChar);
                if(this.VersionStructure>=new Version(2,4)) {
                    displacementMapParameter.Value = displacementFileName;
                    theCommand.Parameters.Add(displacementMapParameter);
                }

                System.Data.OleDb.OleDbParameter normalMapParameter = new System.Data.OleDb.OleDbParameter("@NormalMap", System.Data.OleDb.OleDbType.VarChar);
                if(this.VersionStructure >= new Version(2,6)) {
                    normalMapParameter.Value = normalFileName;
                    theCommand.Parameters.Add(normalMapParameter);
                }

                System.Data.OleDb.OleDbParameter aoMapParameter = new System.Data.OleDb.OleDbParameter("@AmbientOcclusionMap", System.Data.OleDb.OleDbType.VarChar);
                if(this.VersionStructure >= new Version(3,9)) {
                    aoMapParameter.Value = aoFileName;
                    theCommand.Parameters.Add(aoMapParameter);
                }

                System.Data.OleDb.OleDbParameter variationMaterialsParameter = null;
                if(variationMaterials != null) {
                    // The materialData local is reused for the variation blob. The MaterialData
                    // parameter keeps its reference to the earlier array, so its value does not
                    // change.
                    materialData = this.GetVariationMaterialDataForTile(variationMaterials, tile);
                    variationMaterialsParameter = new System.Data.OleDb.OleDbParameter("@VariationMaterials", System.Data.OleDb.OleDbType.VarBinary, materialData.Length);
                    variationMaterialsParameter.Value = materialData;
                    theCommand.Parameters.Add(variationMaterialsParameter);
                }



                // The text names the parameters in the order they were added: the four maps,
                // MaterialData, then DisplacementMap, NormalMap, AmbientOcclusionMap and
                // VariationMaterials when present. NumberOfVariations is written straight into the
                // text at structure 2.4 and above.
                theCommand.CommandText = "Update " + Table("Tile") + " SET   " +
                                            Field("Tile", "DiffuseMap") + " = " + diffuseMapParameter + ", " +
                                            Field("Tile", "ReflectionMap") + " = " + reflectionMapParameter + ", " +
                                            Field("Tile", "GlossinessMap") + " = " + glossinessMapParameter + ", " +
                                            Field("Tile", "BumpMap") + " = " + bumpMapParameter + ", " +
                                            Field("Tile", "MaterialData") + "  = " + materialDataParameter;

                if (this.VersionStructure >= new Version(2, 4)) {
                    theCommand.CommandText += ", " + Field("Tile","DisplacementMap") + " = " + displacementMapParameter;
                    theCommand.CommandText += ", " + Field("Tile", "NumberOfVariations") + " = " + tile.NumberOfVariations;
                }
                if (this.VersionStructure >= new Version(2,6)) {
                    theCommand.CommandText += ", " + Field("Tile", "NormalMap") + " = " + normalMapParameter;
                }

                if(this.VersionStructure >= new Version(3,9)) {
                    theCommand.CommandText += ", " + Field("Tile", "AmbientOcclusionMap") + " = " + aoMapParameter;
                }

                if(variationMaterials != null) {
                    theCommand.CommandText += ", " + Field("Tile", "VariationMaterials") + " = " + variationMaterialsParameter;
                }

                theCommand.CommandText += "  WHERE " + Field("Tile", "TileID") + " = " + tile.TileID;
                theCommand.ExecuteNonQuery();
            }
            catch (Exception e) {
                // Any failure, including one from opening the connection or serializing, is
                // reported to ErrorManager under this method's name and not rethrown. The method
                // still returns 1.
                Priteza.Framework.Diagnostics.ErrorManager.Report("UpdateTileAdvancedMaterial", e);
            }
            finally {
                DecreaseLoadingCounter();
            }


            // 1 means an update was attempted, not that it succeeded.
            return 1;
        }

        /// <summary>
        /// Gets the variaton materials as byte array
        /// </summary>
        /// <param name="variationMaterials">Variation materials</param>
        /// <param name="tile">Tile</param>
        /// <returns>Variation materials as byte array</returns>
        byte[] GetVariationMaterialDataForTile(List<Priteza.Datamodel.Materials.Material> variationMaterials, Priteza.Datamodel.Tiles.Tile tile) {
            // Each variation material is passed through DropMaps for the tile and serialized with
            // ToShortBinaryForm(true), unlike the main material, which uses false. The resulting
            // byte arrays are kept in list order and the whole list is serialized with
            // BinaryFormatter. An empty input list still produces a serialized empty list.
            byte[] returnValue = null;
            List<byte[]> variationData = new List<byte[]>();
            foreach(Priteza.Datamodel.Materials.Material mat in variationMaterials) {
                byte[] data = this.DropMaps(tile, mat).ToShortBinaryForm(true);
                variationData.Add(data);
            }
            using(MemoryStream mStream = new MemoryStream()) {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // BinaryFormatter writes the List<byte[]> as one object graph, so the column holds
                // a single blob from which the list and its item order can be read back as a
                // whole.
                formatter.Serialize(mStream, variationData);
                returnValue = mStream.GetBuffer();
            }

            return returnValue;
        }

		/// <summary>
		/// Update price of the Tile
		/// </summary>
        /// <param name="tile">Tile</param>
        /// <returns>[int] execution code: 1 = success  0 = failure </returns>
        public int UpdateTilePrice(Priteza.Datamodel.Tiles.Tile tile) {
            // returnValue starts at 1 and the affected-row count is added to it. An update
            // matching one row returns 2, an update matching no row returns 1, and any failure
            // gives 0.
            int returnValue = 1;
            try {
                // If the connection cannot be opened, 0 is returned right away. The finally block
                // still calls DecreaseLoadingCounter.
                if(false == this.TryOpenConnection(true)) {
                    return 0;
                }
                System.Data.Common.DbCommand theCommand = connection.CreateCommand();
                try {
                    // Only OrderNumber and Price are always written. PriceUnitID and PriceGroupID
                    // are added only when those objects are set, and all other columns keep their
                    // stored values.
                    string tempString =
                        "UPDATE " + Table("Tile") + " SET " +
                        Field("Tile", "OrderNumber") + "='" + tile.OrderNumber.Replace("'","''") + "', " +
                        Field("Tile", "Price") + "='" + tile.Price + "' ";
                    if(tile.PriceUnit != null) {
                        tempString = tempString + ", " + Field("Tile", "PriceUnitID") + "=" + tile.PriceUnit.PriceUnitID;
                    }
                    if(tile.PriceGroup != null) {
                        tempString = tempString + ", " + Field("Tile", "PriceGroupID") + "=" + tile.PriceGroup.PriceGroupID;
                    }

                    tempString = tempString +
                        " WHERE  " + Field("Tile", "TileID") + "=" + tile.TileID;

                    if(tempString.Length > 0) {
                        theCommand.CommandText = tempString;
                        returnValue = returnValue + theCommand.ExecuteNonQuery();
                    }
                }
                catch {
                    returnValue = 0;
                }
            }
            catch(OleDbException e) {
                returnValue = 0;
                // An OleDbException that reaches this handler is wrapped in TileDBException and
                // rethrown. The finally block still lowers the loading counter first.
                throw new TileDBException(e);
            }
            finally {
                this.DecreaseLoadingCounter();
            }
            return returnValue;
        }

		#endregion


		#region Other


		#endregion
	}
}
