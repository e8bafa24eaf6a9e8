/*
 * Reads tile records from the tile database and turns each row into a Tile, and also provides
 * price, packing, style and tile-style lookups. Every query follows the same pattern. It calls
 * TryOpenConnection and runs one SQL string. It reads the rows inside a try/finally that closes
 * the reader. It reports any exception to ErrorManager and closes the connection in an outer
 * finally. CreateTile is the central row mapper. It resolves foreign keys through lookup
 * collections such as Series, Destinations and PriceUnits, and reads newer columns only when
 * VersionStructure has reached the schema version that added them. Materials are rebuilt from
 * stored binary data or taken from tile material templates, and their texture maps are resolved
 * under the brand and series folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Document;
using System.Data.OleDb;
using System.IO;
using Priteza.Framework.Diagnostics;
using System.Data.Common;



namespace Priteza.Framework.DB.Tile
{
    using Tile = Priteza.Datamodel.Tiles.Tile;
    using Material = Priteza.Datamodel.Materials.Material;

    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter
    {
        
        #region TILES
       
        /// <summary>
        /// The query is expected to join Tile with TileDominantColors, so one tile can appear on
        /// several rows, one per colour. Rows are merged by TileID in dict: the first row for an id
        /// builds the Tile, and every row adds one colour. For example, rows (7, red), (7, blue),
        /// (9, green) give two tiles, and tile 7 has two colours. Tiles are copied into the result
        /// only after reading ends, so an exception while reading returns an empty collection.
        /// </summary>
        protected TileCollection GetTilesWithDominantColors(string SQLquery)
        {
            TileCollection tiles = new TileCollection();
			Dictionary<uint, Tile> dict = new Dictionary<uint, Tile>();
            try
            {
                
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                command.CommandText = SQLquery;
                // The Tile column names are fetched once and passed to CreateTile, which reads
                // OuterJoint and UpdateMapsNeeded only when they appear in this list.
                var tableColoumns =  GetTableColumns("Tile",connection);
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    // Reading also stops as soon as LoadingIsRunning is zero or below, and the
                    // tiles built so far are still returned.
                    while (reader.Read() && LoadingIsRunning>0 )
                    {

                        UInt32 tileID = Convert.ToUInt32(reader[Field("Tile", "TileID")]);

						Tile tile = null;

						if (!dict.ContainsKey(tileID))
						{
							// colorDataAvailable is left false, so the tile's single DominantColor
							// is not filled; colours go to the DominantColors list instead.
							tile = CreateTile(reader, tableColoumns);

 
							dict.Add(tileID, tile);

						}else
						{
							tile = dict[tileID];
						}
						// A colour is read from every row, including the row that created the
						// tile.
						TileDominantColor tileColor = CreateColor(reader);

	
						if (tile.DominantColors == null)
						{
							tile.DominantColors = new List<TileDominantColor>();
						}

						tile.DominantColors.Add(tileColor);
					
                    }
                }
                finally
                {
                    reader.Close();
                }

				// Dictionary enumeration order is not specified, so the result is not guaranteed
				// to follow the row order of the query.
				foreach (KeyValuePair<uint, Tile> teile in dict)
				{
					tiles.Add(teile.Value);

				}

                return tiles;
            }
            catch (Exception e)
            {
                // The query text is attached to the report so that the failing SQL can be seen.
                ErrorManager.Report("TileMSAccessDBAdapter", "GetTilesWithDominantColors", e, "Query =  " + SQLquery);
                return tiles; 
            }
            finally
            {
                // Runs on every path, including an early stop and an error, so the connection is
                // always released.
                CloseConnection();
            }

        }

        /// <summary>
        /// Builds one TileDominantColor from the current row's TileDominantColors columns. A NULL
        /// column leaves that property at its default value.
        /// </summary>
        private TileDominantColor CreateColor(DbDataReader reader)
        {
			TileDominantColor tileColor = new TileDominantColor();



			object tempColor = reader[Field("TileDominantColors", "ColorRgb")];
			if (tempColor != System.DBNull.Value)
			{
				tileColor.ColorRgb = Convert.ToInt32(tempColor);
			}



			tempColor = reader[Field("TileDominantColors", "ColorWeight")];
			if (tempColor != System.DBNull.Value)
			{
				tileColor.ColorWeight = Convert.ToUInt32(tempColor);
			}


			tempColor = reader[Field("TileDominantColors", "PritezaPaletteID")];
			if (tempColor != System.DBNull.Value)
			{
				tileColor.PritezaPaletteID = Convert.ToUInt32(tempColor);
			}

			return tileColor;
        }

        /// <summary>
        /// Maps the reader's current row to a new Tile. The reader must already be positioned on a
        /// row. The query must select every Tile column read here for the current VersionStructure,
        /// because only OuterJoint and UpdateMapsNeeded are checked against tableColoumns first.
        /// When colorDataAvailable is true, the row must also carry TileDominantColors columns.
        /// </summary>
        private Tile CreateTile(DbDataReader reader, List<string> tableColoumns,bool colorDataAvailable = false){

			Tile tile = new Tile(Convert.ToUInt32(reader[Field("Tile", "TileID")]));

			// Series (with its brand), image file, type, thickness and joint as GetTilesSimplisticByIDs reads them.
			object temp = reader[Field("Tile", "SeriesID")];
			if (temp != System.DBNull.Value)
			{
				// The brand is taken from the series, not from a column. If the series lookup
				// returns null, Brand becomes null through the ?. operator.
				tile.Series = Series.GetByID(Convert.ToUInt32(temp));
				tile.Brand = tile.Series?.Brand;
			}

			temp = reader[Field("Tile", "FileName")];
			if (temp != System.DBNull.Value)
			{
				tile.ImageFileName = Convert.ToString(temp);
			}

			temp = reader[Field("Tile", "TileTypeID")];
			if (temp != System.DBNull.Value)
			{
				tile.TileType = TileTypes.GetByID(Convert.ToUInt32(temp));
			}

			temp = reader[Field("Tile", "Thickness")];
			if (temp != System.DBNull.Value)
			{
				tile.Thickness = Convert.ToSingle(temp);
			}

			temp = reader[Field("Tile", "JointSize")];
			// A NULL joint size is stored as -1 rather than left at the property default.
			tile.JointSize = temp == System.DBNull.Value ? -1 : Convert.ToSingle(temp);

			temp = reader[Field("Tile", "OrderNumber")];
			if (temp != System.DBNull.Value)
			{
				tile.OrderNumber = Convert.ToString(temp);
			}

			temp = reader[Field("Tile", "Width")];
			if (temp != System.DBNull.Value)
			{
                tile.Width = Convert.ToSingle(temp);
			}

			temp = reader[Field("Tile", "Height")];
			if (temp != System.DBNull.Value)
			{
                tile.Height = Convert.ToSingle(temp);
			}

			temp = reader[Field("Tile", "Antislip")];
			if (temp != System.DBNull.Value)
			{
				tile.Antislip = Convert.ToUInt32(temp);
			}

			temp = reader[Field("Tile", "PEI")];
			if (temp != System.DBNull.Value)
			{
				tile.PEI = Convert.ToUInt32(temp);
			}

			object tempUpdated = reader[Field("Tile", "Updated")];
			if (tempUpdated != System.DBNull.Value)
			{
				tile.Updated = Convert.ToDateTime(tempUpdated);
			}

			temp = reader[Field("Tile", "Description")];
			if (temp != System.DBNull.Value)
			{
				tile.Description = Convert.ToString(temp);
			}

			tempUpdated = reader[Field("Tile", "NewDate")];
			if (tempUpdated != System.DBNull.Value)
			{
				tile.NewDate = Convert.ToDateTime(tempUpdated);
			}

            object tempActual = reader[Field("Tile", "isActual")];
			if (tempActual != System.DBNull.Value)
			{
                tile.Actual = Convert.ToBoolean(tempActual);
			}
            
            tempUpdated = reader[Field("Tile", "DeletedDate")];
			if (tempUpdated != System.DBNull.Value)
			{
				tile.DeletedDate = Convert.ToDateTime(tempUpdated);
			}

            // no need to check for NULL here because it´s default to false if NULL
            tile.SpecialRequest = Convert.ToBoolean(reader[Field("Tile", "SpecialRequest")]);
            tile.HandMade = Convert.ToBoolean(reader[Field("Tile", "HandMade")]);
            tile.Unusable = Convert.ToBoolean(reader[Field("Tile", "Unusable")]);

			// Destination#

		    temp = reader[Field("Tile", "DestinationID")];
			if (temp != System.DBNull.Value)
			{
                tile.Destination = Destinations.GetByID(Convert.ToUInt32(temp));
			}

            // A new placeholder Destination with the Undefined id is created for each tile, both
            // when the column is NULL and when GetByID finds nothing, so Destination is never null
            // afterwards.
            if (tile.Destination == null)
            {
                Destination undefined = new Destination(Convert.ToUInt32(Priteza.Datamodel.Tiles.Destinations.Undefined));
                undefined.Name = FrameworkStrings.UNDEFINED;
                undefined.Description = FrameworkStrings.UNDEFINED;
                tile.Destination = undefined;
            }
			// Format 

		    temp = reader[Field("Tile", "FormatID")];
			if (temp != System.DBNull.Value)
			{
				tile.Format = Formats.GetByID(Convert.ToUInt32(temp));
			}

			// Material
            
		    temp = reader[Field("Tile", "MaterialID")];
			if (temp != System.DBNull.Value)
			{
				tile.Material = Materials.GetByID(Convert.ToUInt32(temp));
			}

			// TileColor
			object tileColorId = reader[Field("Tile", "TileColorID")];
			if (tileColorId != System.DBNull.Value)
			{
                tile.TileColor = TileColors.GetByID(Convert.ToUInt32(tileColorId));
			}

			// Price unit 
		    temp = reader[Field("Tile", "PriceUnitID")];

			if (temp != System.DBNull.Value)
			{
				tile.PriceUnit = PriceUnits.GetByID(Convert.ToUInt32(temp));
			}

            // The same placeholder rule as for Destination applies here, so PriceUnit is never
            // null on a tile built here.
            if (tile.PriceUnit == null)
            {
                PriceUnit undefined = new PriceUnit(Convert.ToUInt32(Priteza.Datamodel.Tiles.PriceUnits.Undefined));
                undefined.Name = FrameworkStrings.UNDEFINED;
                undefined.Description = FrameworkStrings.UNDEFINED;
                tile.PriceUnit = undefined;

            }
			// Price Value

		    temp = reader[Field("Tile", "Price")];
			if (temp != System.DBNull.Value)
			{
                tile.Price = Convert.ToSingle(temp);
			}

			// Price Group 
		    temp = reader[Field("Tile", "PriceGroupID")];
			if (temp != System.DBNull.Value)
			{
				tile.PriceGroup = PriceGroups.GetByID(Convert.ToUInt32(temp));
			}

			// Profile3D 
		    temp = reader[Field("Tile", "Profile3DID")];
			if (temp != System.DBNull.Value)
			{
                tile.Profile3D = Profiles3D.GetByID(Convert.ToUInt32(temp));
			}

			// Shape
		    temp = reader[Field("Tile", "TileShapeID")];
			if (temp != System.DBNull.Value)
			{
                tile.TileShape = TileShapes.GetByID(Convert.ToUInt32(temp));
			}

			// Usage Area
		    temp = reader[Field("Tile", "UsageAreaID")];
			if (temp != System.DBNull.Value)
			{
                tile.UsageArea = UsageAreas.GetByID(Convert.ToUInt32(temp));
			}

            // The same placeholder rule as for Destination applies, so UsageArea is never null on
            // a tile built here.
            if (tile.UsageArea == null)
            {
                UsageArea undefined = new UsageArea(Convert.ToUInt32(Priteza.Datamodel.Tiles.UsageAreas.Undefined));
                undefined.Name = FrameworkStrings.UNDEFINED;
                undefined.Description = FrameworkStrings.UNDEFINED;
                tile.UsageArea = undefined;

            }
			// Packing
		    temp = reader[Field("Tile", "PackingID")];
			if (temp != System.DBNull.Value)
			{
                tile.Packing = Packings.GetByID(Convert.ToUInt32(temp));
			}

		    temp = reader[Field("Tile", "Reflection")];
			if (temp != System.DBNull.Value)
			{
                // This byte is later divided by 100 to give a material's reflectivity; for
                // example, 35 becomes 0.35.
                tile.Reflection = Convert.ToByte(temp);
			}
			
		    temp = reader[Field("Tile", "InfoID")];
			if (temp != System.DBNull.Value)
			{
                tile.Info = Infos.GetByID(Convert.ToUInt32(temp));
			}

		    temp = reader[Field("Tile", "Modified")];
			if (temp != System.DBNull.Value)
			{
                tile.Modified = Convert.ToBoolean(temp);
			}

			#region loading colors

			// Only one colour can be held in DominantColor, which is created the first time any of
			// the three columns is non-NULL.
			if (colorDataAvailable)
			{
		
				temp = reader[Field("TileDominantColors", "ColorRgb")];
				if (temp != System.DBNull.Value)
				{
					if (tile.DominantColor == null)
					{
						tile.DominantColor = new TileDominantColor();
					}
					tile.DominantColor.ColorRgb = Convert.ToInt32(temp);
				}


			
				temp = reader[Field("TileDominantColors", "ColorWeight")];
				if (temp != System.DBNull.Value)
				{

					if (tile.DominantColor == null)
					{
						tile.DominantColor = new TileDominantColor();
					}
					tile.DominantColor.ColorWeight = Convert.ToUInt32(temp);
				}

				temp = reader[Field("TileDominantColors", "PritezaPaletteID")];
				if (temp != System.DBNull.Value)
				{
					if (tile.DominantColor == null)
					{
						tile.DominantColor = new TileDominantColor();
					}
					tile.DominantColor.PritezaPaletteID = Convert.ToUInt32(temp);
				}
			}
			#endregion

			// Outer Joint
			if (tableColoumns.Contains(GetField("Tile", "OuterJoint")))
			{
                temp = reader[Field("Tile", "OuterJoint")];
				if (temp == System.DBNull.Value)
				{
                    // As with JointSize, a NULL value is stored as -1.
                    tile.OuterJoint = -1;
				}
				else
				{
					tile.OuterJoint = Convert.ToSingle(temp);
                }
			}
	

            // BNR

            if (tile.Brand != null)
            {
                // Runs after both OrderNumber and Description are read, so for such a brand the
                // description replaces the stored order number.
                if (tile.Brand.Logo == "noBNR")
                {
                    tile.OrderNumber = tile.Description;
                }
            }

			// mttype stays null when the schema is older than 2.3, when the column is NULL, or
			// when it holds 0. All later template handling depends on it being non-null.
			uint? mttype = null;
			// Version compares each component as a number, so for example 2.10 counts as newer
			// than 2.3.
			if (VersionStructure >= new Version("2.3"))
			{
				// Material template type

				temp = reader[Field("Tile", "MaterialTemplateID")];
				if (temp != System.DBNull.Value)
				{
					mttype = Convert.ToUInt32(temp);
					if (mttype == 0)
					{
						mttype = null; 
					}
					else
					{
						tile.MaterialTemplateType = (Tile.MaterialTemplateTypes)(int)mttype.Value;
					}
				}
			}

			if (VersionStructure >= new Version("2.4"))
			{
				// Variations number
				temp = reader[Field("Tile", "NumberOfVariations")];
				if (temp != System.DBNull.Value)
				{
					tile.NumberOfVariations = Convert.ToInt32(temp);
				}

				if (tableColoumns.Contains(GetField("Tile", "UpdateMapsNeeded")))
				{
					temp = reader[Field("Tile", "UpdateMapsNeeded")];
					if (temp != System.DBNull.Value)
					{
						tile.UpdateMapsNeeded = Convert.ToBoolean(temp);
					}
				}
			
			}

			// Advanced material 
			if (VersionStructure >= new Version("2.0"))
			{
				// An empty path means that map is absent. version starts at 1.0 and is only raised
				// when the stored material data is decoded.
				Material advmat = null;
				Version version = new Version("1.0");
				string diffPath = string.Empty;
				string reflPath = string.Empty;
				string glossPath = string.Empty;
				string bumpPath = string.Empty;
				string dispPath = string.Empty;
				string normPath = string.Empty;
				string ambOcPath = string.Empty;
				bool templateMaterial = false;

				temp = reader[Field("Tile", "DiffuseMap")];
				if (temp != System.DBNull.Value)
				{
					diffPath = Convert.ToString(temp);
				}

				temp = reader[Field("Tile", "ReflectionMap")];
				if (temp != System.DBNull.Value)
				{
					reflPath = Convert.ToString(temp);
				}

				temp = reader[Field("Tile", "GlossinessMap")];
				if (temp != System.DBNull.Value)
				{
					glossPath = Convert.ToString(temp);
				}

				temp = reader[Field("Tile", "BumpMap")];
				if (temp != System.DBNull.Value)
				{
					bumpPath = Convert.ToString(temp);
				}

				if (VersionStructure >= new Version("2.4"))
				{
					temp = reader[Field("Tile", "DisplacementMap")];
					if (temp != System.DBNull.Value)
					{
						dispPath = Convert.ToString(temp);
					}

					// The tile keeps the bare file name. The material map further down gets the
					// path combined with the brand and series folders.
					tile.DisplacementFileName = dispPath;
				}

				if (VersionStructure >= new Version("2.6"))
				{
					temp = reader[Field("Tile", "NormalMap")];
					if (temp != System.DBNull.Value)
					{
						normPath = Convert.ToString(temp);
					}

					tile.NormalMapFileName = normPath;
				}

				if (VersionStructure >= new Version("3.9"))
				{
					temp = reader[Field("Tile", "AmbientOcclusionMap")];
					if (temp != System.DBNull.Value)
					{
						ambOcPath = Convert.ToString(temp);
					}

					tile.AmbientOcclusionMapFileName = ambOcPath;
				}

				// These are assigned before the local paths are combined with the folders below,
				// so the tile stores the bare names.
				tile.DiffuseFileName = diffPath;
				tile.ReflectionFileName = reflPath;
				tile.GlossinessFileName = glossPath;
				tile.BumpFileName = bumpPath;

				// Templates are applied only when the materials manager reports that the tile
				// material templates are loaded.
				bool mtpLoaded = Get.MaterialsManager.IsLoadedTileMaterialTemplate();
				
				// Read data
				temp = reader[Field("Tile", "MaterialData")];
				// There are three outcomes. Stored material data is decoded and possibly rebuilt
				// from a template. With no data but a template type, a diffuse map and loaded
				// templates, the template itself is used. Otherwise advmat stays null and the tile
				// gets no advanced material.
				if (temp != System.DBNull.Value)
				{
					// A blank material with the tile's reflectivity is prepared first. If
					// FromShortBinaryForm throws, this blank material is kept and version stays
					// 1.0.
					advmat = new Material();
					advmat.Reflectivity = tile.Reflection / 100f;

					try
					{
						advmat = Material.FromShortBinaryForm((byte[])temp, out version);
					}
					catch (Exception)
					{
                      
					}

					if (mttype != null && mtpLoaded)
					{
					    // Template type 10 keeps the decoded material as it is. Any other type
					    // copies the decoded parameters into a fresh template instance.
					    if (mttype.Value != 10)
					    {

					        // REPLACE ALL VALUES FROM TEMPLATE

					        advmat = GetNewMaterialFromTemplate((uint) mttype, advmat);
					    }
					}
				} else if (mttype != null && !string.IsNullOrEmpty(diffPath) && mtpLoaded)
				{
					// Get it from the templates
					advmat = Get.MaterialsManager.GetTileMaterialTemplate((Tile.MaterialTemplateTypes)(int)mttype, tile.Reflection); 
					// This flag makes the material get default parameters from the finished tile
					// at the end of this block.
					templateMaterial = true;
				}

				if (advmat != null)
				{
					// Requires tile.Series and its Brand to be set; a tile with no series throws
					// here. Map names become relative to the brand folder and then the series
					// folder; for example, Path.Combine("BrandA", "Series1") with "r.jpg" gives
					// BrandA\Series1\r.jpg on Windows.
					string relPath = Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName);

					if (!string.IsNullOrEmpty(reflPath))
					{
						reflPath = Path.Combine(relPath, reflPath);
						advmat.ReflectionMap = new TileImageTextureSource(reflPath);
					}
					if (!string.IsNullOrEmpty(glossPath))
					{
						glossPath = Path.Combine(relPath, glossPath);
						advmat.GlossinessMap = new TileImageTextureSource(glossPath);
					}
					if (!string.IsNullOrEmpty(bumpPath))
					{
						bumpPath = Path.Combine(relPath, bumpPath);
						advmat.BumpMap = new TileImageTextureSource(bumpPath);
					}
					if (!string.IsNullOrEmpty(dispPath))
					{
						dispPath = Path.Combine(relPath, dispPath);
						advmat.DisplacementMap = new TileImageTextureSource(dispPath);
					}

					if (!string.IsNullOrEmpty(normPath))
					{
						normPath = Path.Combine(relPath, normPath);
						advmat.NormalMap = new TileImageTextureSource(normPath);
					}

					if (!string.IsNullOrEmpty(ambOcPath))
					{
						ambOcPath = Path.Combine(relPath, ambOcPath);
						advmat.AmbientOcclusionMap = new TileImageTextureSource(ambOcPath);
					}

					// This applies to decoded data that reports a version below 2.3. It also
					// applies to template materials and failed decodes, where version is still
					// 1.0.
					if (version < new Version("2.3"))
					{
						Material.AddSupportPlanarReflectionAndCubeMapReflection(advmat.Description, advmat);
					}
				}
				tile.AdvancedMaterial = advmat;

				// Load matvars only if needed
				if (VersionStructure >= new Version("2.1"))
				{
					// The variation blob is a BinaryFormatter-serialized List<byte[]>, and each
					// item is decoded with FromShortBinaryForm. Texture sources in each variation
					// are built relative to this brand and series folder.
					string folder = Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName);


					temp = reader[Field("Tile", "VariationMaterials")];
					if (temp != System.DBNull.Value)
					{
						List<Material> variations = new List<Material>();
						try
						{
							using (MemoryStream memStr = new MemoryStream((byte[])temp))
							{
								var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
								// Type names in the serialized stream are resolved through
								// DocumentSerializationBinder during deserialization.
								bf.Binder = new DocumentSerializationBinder();
								List<byte[]> matdatas = (List<byte[]>)bf.Deserialize(memStr);
								foreach (byte[] matdata in matdatas)
								{
									Version ver = new Version("1.0");
									Material matvar = Material.FromShortBinaryForm(matdata, out ver,
										new TextureSourceBuilder<TileImageTextureSource>(folder));

									// Unlike the main material, every variation is rebuilt from
									// the template when templates apply, including template type
									// 10.
									if (mttype != null && mtpLoaded)
									{
										matvar = GetNewMaterialFromTemplate((uint) mttype, matvar);
									}

									variations.Add(matvar);
								}

								// Assigned only after every item decodes. Because the catch below
								// swallows exceptions, one bad item leaves VariationMaterials
								// untouched.
								tile.VariationMaterials = variations;
							}
						}
						catch (Exception)
						{

						}
					}
				}

				// Style (Shape)
				if (VersionStructure >= new Version("2.0"))
				{
					temp = reader[Field("Tile", "TileStyleID")];
					if (temp != System.DBNull.Value)
					{
						tile.TileStyle = TileStyles.GetByID(Convert.ToUInt32(temp));
					}

					// Chamfer#

					// ChamferEdgeSegments
					temp = reader[Field("Tile", "ChamferEdgeSegments")];
					if (temp != System.DBNull.Value)
					{
						tile.ChamferEdgeSegments = Convert.ToInt32(temp);
					}

					// ChamferAmount
					temp = reader[Field("Tile", "ChamferAmount")];
					if (temp != System.DBNull.Value)
					{
						tile.ChamferAmount = Convert.ToDouble(temp);
					}

					// Thickness2
					temp = reader[Field("Tile", "Thickness2")];
					if (temp != System.DBNull.Value)
					{
						tile.Thickness2 = Convert.ToDouble(temp);
					}

					// HasGeometry
					temp = reader[Field("Tile", "HasGeometry")];
					if (temp != System.DBNull.Value)
					{
						tile.HasGeometry = Convert.ToBoolean(temp);
					}
				}

				if (VersionStructure >= new Version("2.5"))
				{
					temp = reader[Field("Tile", "ChamferHeight")];
					if (temp != System.DBNull.Value)
					{
						tile.ChamferHeight = Convert.ToSingle(temp);
					}


                    if (tableColoumns.Contains(GetField("Tile", "UpdateMapsNeeded")))
					{
						temp = reader[Field("Tile", "ChamferTypeID")];
						if (temp != System.DBNull.Value)
						{
							tile.ChamferTypeID = Convert.ToInt32(temp);
						}
					}
				}

				if (VersionStructure >= new Version("2.8"))
				{
					temp = reader[Field("Tile", "EAN")];
					if (temp != System.DBNull.Value)
					{
						// The invariant culture is used for these conversions, so string values
						// are converted the same way on every machine.
						tile.EANCode = Convert.ToString(temp,System.Globalization.CultureInfo.InvariantCulture);
					}


					temp = reader[Field("Tile", "BumpFactor")];
					if (temp != System.DBNull.Value)
					{
						tile.BumpFactor = Convert.ToSingle(temp, System.Globalization.CultureInfo.InvariantCulture);
					}

					temp = reader[Field("Tile", "Glossiness")];
					if (temp != System.DBNull.Value)
					{
						tile.Glossiness = Convert.ToSingle(temp, System.Globalization.CultureInfo.InvariantCulture);
					}



					temp = reader[Field("Tile", "DisplacementFactor")];
					if (temp != System.DBNull.Value)
					{
						tile.DisplacementFactor = Convert.ToSingle(temp, System.Globalization.CultureInfo.InvariantCulture);
					}

					temp = reader[Field("Tile", "PricePerBox")];
					if (temp != System.DBNull.Value)
					{
						tile.PricePerBox = Convert.ToSingle(temp, System.Globalization.CultureInfo.InvariantCulture);
					}
				}


				if (VersionStructure >= new Version("3.3"))
				{
					temp = reader[Field("Tile", "QualityTypeID")];
					if (temp != System.DBNull.Value)
					{
						// The stored number is cast directly to the enum, and no range check is
						// made.
						tile.QualityType = (Tile.TileQualityTypes)(int)Convert.ToUInt32(temp,null);
					}

					temp = reader[Field("Tile", "ApplicationAreaID")];
					if (temp != System.DBNull.Value)
					{
						tile.TileApplicationAreaID = Convert.ToUInt32(temp, null);
					}

				}


				if (VersionStructure >= new Version("3.4"))
				{
					temp = reader[Field("Tile", "DeepLink")];
					if (temp != System.DBNull.Value)
					{
						tile.DeepLink = Convert.ToString(temp,null);
					}
				}

				if (VersionStructure >= new Version("3.5"))
				{
					temp = reader[Field("Tile", "TileOrientation")];
					if (temp != System.DBNull.Value)
					{
						tile.TileOrientation = (Tile.TileOrientations)(int)Convert.ToUInt32(temp, null);
					}
				}
				if (VersionStructure >= new Version("3.6"))
				{
					temp = reader[Field("Tile", "OriginalTileID")];
					if (temp != System.DBNull.Value)
					{
						tile.OriginalTileID = Convert.ToString(temp, null);
					}

					temp = reader[Field("Tile", "OriginalTileBrandName")];
					if (temp != System.DBNull.Value)
					{
						tile.OriginalTileBrandName = Convert.ToString(temp, null);
					}
				}

				// Runs last in the block so that the defaults are computed from a tile whose
				// fields are all filled in.
				if (templateMaterial && advmat != null)
				{
					advmat = MaterialsManager.SetDefaultTileMaterialParameters(advmat, tile);
				}

			}
            
			// Every tile built here is passed to the price manager last, after Price, PriceUnit
			// and PriceGroup have been read from the row.
			Priteza.Framework.DB.Price.DatabasePriceManager.Instance.SetPriceInfoIfContainsInPriceDB(tile);

            return tile;
        }

        /// <summary>
        /// Fetches a fresh template for the type, passing null for the reflection argument, and
        /// copies every parameter of mat into it by name. The result therefore takes its values
        /// from the stored material. Template parameters that mat lacks keep their template values.
        /// </summary>
        private Material GetNewMaterialFromTemplate(uint mttype, Material mat)
        {
            Material templat = Get.MaterialsManager.GetTileMaterialTemplate((Tile.MaterialTemplateTypes)(int)mttype, null);
            foreach (MaterialParameter param in mat.Parameters)
            {
                templat.SetParameter(param.Name, param.Value);
            }

            return templat;
        }

        private Material DropMaps(Tile tile, Material material)
        {
            return material;
        }


		/// <summary>
		/// A NULL price or a missing tile gives 0. If GetTileProperty fails it returns the int 0,
		/// which also converts to 0.
		/// </summary>
		public float GetTilePrice(UInt32 tileID)
		{
			object temp = GetTileProperty(tileID, "Price");
			if (temp != System.DBNull.Value)
			{
				return Convert.ToSingle(temp);
			}
			return 0;

		}

		/// <summary>
		/// Ids read as 0, from NULL columns or a missing tile, are still passed to GetByID.
		/// </summary>
		public Tuple<PriceUnit, Packing> GetTilePriceUnitData(uint tileID)
		{
			var t = GetTilePriceUnitAndPackingData(tileID);
			return new Tuple<PriceUnit, Packing>(
				PriceUnits.GetByID(t.Item1),
				Packings.GetByID(t.Item2)
				);
		}

        /// <summary>
        /// Returns the price unit and packing ids of the tile, with 0 for a NULL column. When no
        /// row matches, the result is (0, 0). When several rows match, the last row wins.
        /// </summary>
        private Tuple<UInt32,UInt32> GetTilePriceUnitAndPackingData(UInt32 tileID)
        {   
            string SQLquery = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileID") + "=" + tileID;
			UInt32 priceunit = 0;
            UInt32 packing = 0;
            try
            {
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                command.CommandText = SQLquery;

                DbDataReader reader = command.ExecuteReader();

                try
                {
                    // Reading also stops as soon as counter is zero or below.
                    while (reader.Read() && counter > 0)
                    {

                        UInt32 tileID_ = Convert.ToUInt32(reader[Field("Tile", "TileID")]);

						var obj = reader[Field("Tile", "PriceUnitID")];
						priceunit = obj == System.DBNull.Value ? 0 : Convert.ToUInt32(obj);
						obj = reader[Field("Tile", "PackingID")];
						packing = obj == System.DBNull.Value ? 0 : Convert.ToUInt32(obj);
					
                    }
                }
                finally
                {
                    reader.Close();
                }
    
                return new Tuple<uint, uint>(priceunit, packing);
            }
            catch (Exception e)
            {
                ErrorManager.Report("TileMSAccessDBAdapter", "GetTilePriceUnitAndPackingData(uint tileID)", e, "Query =  " + SQLquery);
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }

		/// <summary>
		/// Returns the named Tile column of the last matching row, or DBNull when no row matches.
		/// property must be a logical Tile field name that Field can map.
		/// </summary>
		private object GetTileProperty(UInt32 tileID, string property)
		{
			string SQLquery = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileID") + "=" + tileID;
			object obj = System.DBNull.Value;
			try
			{
				TryOpenConnection(true);
				DbCommand command = connection.CreateCommand();
				command.CommandText = SQLquery;

				DbDataReader reader = command.ExecuteReader();

				try
				{
					while (reader.Read() && counter > 0)
					{

						UInt32 tileID_ = Convert.ToUInt32(reader[Field("Tile", "TileID")]);

						 obj = reader[Field("Tile", property)];
					

					}
				}
				finally
				{
					reader.Close();
				}

				return obj;
			}
			catch (Exception e)
			{
				ErrorManager.Report("TileMSAccessDBAdapter", "GetTileProperty", e, "Query =  " + SQLquery);
				return 0;
			}
			finally
			{
				CloseConnection();
			}
		}


        /// <summary>
        /// Builds lightweight tiles for one brand by joining Brand, Series and Tile. Only the id,
        /// order number, price unit, price and price group are set. Unlike CreateTile, no
        /// placeholder is set here, so PriceUnit stays null when the column is NULL.
        /// </summary>
        public TileCollection GetTilePrices(UInt32 brandID)
        {
           
            TileCollection Tiles = new TileCollection();

            // WARNING: THIS IS HARDCODED in the Query
            string SQLquery = "SELECT " + TableDotField("Tile.TileID") + ", " +TableDotField("Tile.OrderNumber") + ", " + TableDotField("Tile.PriceUnitID") + ", " + TableDotField("Tile.Price") + ", " + TableDotField("Tile.PriceGroupID") + " FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Brand.BrandID") + "=" + brandID;
            try
            {
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                command.CommandText = SQLquery;

                DbDataReader reader = command.ExecuteReader();

                try
                {
                    while (reader.Read() && counter > 0)
                    {

                        UInt32 tileID = Convert.ToUInt32(reader[Field("Tile", "TileID")]);

                        Tile tile = new Tile(tileID);
                   
						object temp = reader[Field("Tile", "OrderNumber")];
						if (temp != System.DBNull.Value)
						{
                            tile.OrderNumber =  Convert.ToString(temp);
						}

                        temp = reader[Field("Tile", "PriceUnitID")];
						if (temp != System.DBNull.Value)
						{
                            tile.PriceUnit = PriceUnits.GetByID(Convert.ToUInt32(temp));
						}
                   
                        // Price Value

                        temp = reader[Field("Tile", "Price")];
						if (temp != System.DBNull.Value)
						{
                            tile.Price = Convert.ToSingle(temp);
						}

						// Price Group 
						temp = reader[Field("Tile", "PriceGroupID")];
						if (temp != System.DBNull.Value)
						{
                            tile.PriceGroup = PriceGroups.GetByID(Convert.ToUInt32(temp));
						}

                        // Each row adds a new Tile, so the collection has one entry per tile row
                        // of the brand.
                        Tiles.Add(tile);

                    }
                }
                finally
                {
                    reader.Close();
                }
 
                return Tiles;
                
            }
            catch (Exception e)
            {
                ErrorManager.Report("TileMSAccessDBAdapter", "GetTilesPrices(BrandID)", e, "Query =  " + SQLquery);
                return Tiles;
            }
            finally
            {
                CloseConnection();
            }
        }


        /// <summary>
        /// Gets all Styles
        /// </summary>
        /// <returns>StyleCollection or Empty StyleCollection</returns>
        public StyleCollection GetStyles()
        {
            StyleCollection StyleCollection = new StyleCollection();

            try
            {
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + Table("Style");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    // These columns are converted without NULL checks. Convert.ToString turns
                    // DBNull into an empty string, while a NULL StyleID makes the UInt32
                    // conversion throw.
                    while (reader.Read())
                    {

                        Style style = new Style(Convert.ToUInt32(reader[Field("Style", "StyleID")]));
                        style.Name = Convert.ToString(reader[Field("Style", "Name")]);
                        style.Description = Convert.ToString(reader[Field("Style", "Description")]);
                        style.ImageFileName = Convert.ToString(reader[Field("Style", "Image")]);

                        StyleCollection.Add(style);

                    }
                }
                finally
                {
                    reader.Close();
                }
                return StyleCollection;

            }
            catch (OleDbException e)
            {
               // Only OleDbException is caught here. Other exceptions reach the caller after the
               // finally has closed the connection.
               ErrorManager.Report("TileMSAccessDBAdapter::GetStyles()", "", e);
                return StyleCollection;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Gets all TileStyles
        /// </summary>
        /// <returns>StyleCollection or Empty StyleCollection</returns>
        public TileStyleCollection GetTileStyles()
        {
            TileStyleCollection TileStyleCollection = new TileStyleCollection();

            // Databases at schema 1.0 or older return an empty collection without opening a
            // connection.
            if (VersionStructure <= new Version("1.0"))
                return TileStyleCollection;

            try
            {
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + Table("TileStyle");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {

                        TileStyle tileStyle = new TileStyle(Convert.ToUInt32(reader[Field("TileStyle", "TileStyleID")]));

                        // Rows with a NULL Name are skipped entirely, even though their id was
                        // already read.
                        if (reader[Field("TileStyle", "Name")] != System.DBNull.Value)
                        {
                            tileStyle.Name = Convert.ToString(reader[Field("TileStyle", "Name")]);
                            tileStyle.Description = Convert.ToString(reader[Field("TileStyle", "Description")]);

                            TileStyleCollection.Add(tileStyle);
                        }
                    

                    }
                }
                finally
                {
                    reader.Close();
                }
                return TileStyleCollection;

            }
            catch (OleDbException e)
            {
                ErrorManager.Report("TileMSAccessDBAdapter::GetTileStyles()", "", e);
                return TileStyleCollection;
            }
            finally
            {
                CloseConnection();
            }

        }
        #endregion


        #region props
        
        /// <summary>
        /// Inside this class the simple name Destinations means this property, so CreateTile looks
        /// up destinations through it. The Undefined constant there must be reached through the
        /// full type name.
        /// </summary>
        public DestinationCollection Destinations
        {
            get
            {
                return destinations;
            }

        }

		#endregion
    }
}
