/*
 * Loads tile records from a Microsoft Access database through OLE DB by building SQL text and
 * turning result rows into datamodel objects. Most lookups only build a SELECT on the Tile table,
 * often joined to Series and Brand to keep actual items, and pass it to the GetTiles(string, bool,
 * int) overload. GetTilesSimplisticByIDs and GetPaletteColors instead run their own command and
 * reader on the shared connection. Each of those two calls TryOpenConnection first and
 * DecreaseLoadingCounter in a finally block, and returns null after reporting an OleDbException.
 * Text values go into the SQL through EscapeSqlText, while numeric IDs and flags are appended as
 * they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;

using Priteza.Datamodel.Tiles;
using Priteza.Framework.DB.Tile;

namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// Provides support for access data from a Microsoft Access database.
	/// </summary>
	public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter
	{
		/// <summary>
		/// Doubles each single quote so that the value can sit inside a quoted SQL literal, for
		/// example O'Neil becomes O''Neil. A null value is returned as null, and the caller then
		/// concatenates an empty string.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Reads the Tile rows whose IDs are listed and maps each column onto a Tile by hand,
		/// looking up related objects through this adapter's Series, TileTypes, Destinations and
		/// other collections. Returns null after an OleDbException is reported, and otherwise the
		/// filled collection, which may hold fewer tiles than there are IDs.
		/// </summary>
		public TileCollection GetTilesSimplisticByIDs(uint[] ids)
		{
			TileCollection col = new TileCollection();
			this.GetTableColumns("Tile", connection);
			// The IDs form the IN list, so { 4, 8 } gives IN (4,8).
			string strIDs = String.Join(",", ids);
			try
			{
				TryOpenConnection(true);
				DbCommand dbCmd = connection.CreateCommand();
				dbCmd.CommandText = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileID") + " IN (" + strIDs + ")";
				DbDataReader reader = dbCmd.ExecuteReader();
				try
				{
					while (reader.Read())
					{
						// get the stuff
						Priteza.Datamodel.Tiles.Tile t = new Priteza.Datamodel.Tiles.Tile(Convert.ToUInt32(reader[Field("Tile", "TileID")]));
						object field = reader[Field("Tile", "SeriesID")];
						// A row with a null SeriesID is skipped entirely, because every remaining
						// column is read inside this block.
						if (field != DBNull.Value)
						{
							t.Series = this.Series.GetByID(Convert.ToUInt32(field));
							// A series ID that the Series lookup cannot resolve also drops the
							// row, so each returned tile has a Series and a Brand.
							if (t.Series == null) continue;
							t.Brand = t.Series.Brand;

							field = reader[Field("Tile", "FileName")];
							if (field != DBNull.Value) t.ImageFileName = Convert.ToString(field);

							field = reader[Field("Tile", "OrderNumber")];
							if (field != DBNull.Value) t.OrderNumber = Convert.ToString(field);

							field = reader[Field("Tile", "Width")];
							if (field != DBNull.Value) t.Width = Convert.ToSingle(field);

							field = reader[Field("Tile", "Height")];
							if (field != DBNull.Value) t.Height = Convert.ToSingle(field);

							field = reader[Field("Tile", "TileTypeID")];
							if (field != DBNull.Value) t.TileType = this.TileTypes.GetByID(Convert.ToUInt32(field));

							// The TileType fallback runs whether the column was null or the lookup
							// found nothing. It assigns a placeholder with the Undefined ID and
							// UNDEFINED texts, so callers can read TileType without a null check.
							if (t.TileType == null)
							{
								TileType tileType = new TileType((uint)Priteza.Datamodel.Tiles.TileTypes.Undefined);
								tileType.Name = FrameworkStrings.UNDEFINED;
								tileType.Description = FrameworkStrings.UNDEFINED;
								tileType.ShortName = FrameworkStrings.UNDEFINED;
								t.TileType = tileType;
							}

							field = reader[Field("Tile", "Thickness")];
							if (field != DBNull.Value) t.Thickness = Convert.ToSingle(field);

							field = reader[Field("Tile", "JointSize")];
							// A null joint size is stored as -1, which lets callers tell a missing
							// value apart from a real joint of 0.
							if (field == DBNull.Value)
								t.JointSize = -1;
							else
								t.JointSize = Convert.ToSingle(reader[Field("Tile", "JointSize")]);

							field = reader[Field("Tile", "Antislip")];
							if (field != DBNull.Value) t.Antislip = Convert.ToUInt32(field);

							field = reader[Field("Tile", "PEI")];
							if (field != DBNull.Value) t.PEI = Convert.ToUInt32(field);

							object updatedField = reader[Field("Tile", "Updated")];
							if (updatedField != DBNull.Value) t.Updated = Convert.ToDateTime(updatedField);

							field = reader[Field("Tile", "Description")];
							if (field != DBNull.Value) t.Description = Convert.ToString(field);

							object newDateField = reader[Field("Tile", "NewDate")];
							if (newDateField != DBNull.Value) t.NewDate = Convert.ToDateTime(newDateField);

							object actualField = reader[Field("Tile", "isActual")];
							if (actualField != DBNull.Value) t.Actual = Convert.ToBoolean(actualField);

							object deletedDate = reader[Field("Tile", "DeletedDate")];
							if (deletedDate != DBNull.Value) t.DeletedDate = Convert.ToDateTime(deletedDate);

							t.SpecialRequest = Convert.ToBoolean(reader[Field("Tile", "SpecialRequest")]);
							t.HandMade = Convert.ToBoolean(reader[Field("Tile", "HandMade")]);
							t.Unusable = Convert.ToBoolean(reader[Field("Tile", "Unusable")]);

							field = reader[Field("Tile", "DestinationID")];
							if (field != DBNull.Value) t.Destination = this.Destinations.GetByID(Convert.ToUInt32(field));

							// Destination receives the same Undefined placeholder treatment as
							// TileType, and later PriceUnit and UsageArea do as well.
							if (t.Destination == null)
							{
								Destination destination = new Destination((uint)Priteza.Datamodel.Tiles.Destinations.Undefined);
								destination.Name = FrameworkStrings.UNDEFINED;
								destination.Description = FrameworkStrings.UNDEFINED;
								t.Destination = destination;
							}

							field = reader[Field("Tile", "FormatID")];
							if (field != DBNull.Value) t.Format = this.Formats.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "MaterialID")];
							if (field != DBNull.Value) t.Material = this.Materials.GetByID(Convert.ToUInt32(field));

							object colorField = reader[Field("Tile", "TileColorID")];
							if (colorField != DBNull.Value) t.TileColor = this.TileColors.GetByID(Convert.ToUInt32(colorField));

							field = reader[Field("Tile", "PriceUnitID")];
							if (field != DBNull.Value) t.PriceUnit = this.PriceUnits.GetByID(Convert.ToUInt32(field));

							if (t.PriceUnit == null)
							{
								PriceUnit priceUnit = new PriceUnit((uint)Priteza.Datamodel.Tiles.PriceUnits.Undefined);
								priceUnit.Name = FrameworkStrings.UNDEFINED;
								priceUnit.Description = FrameworkStrings.UNDEFINED;
								t.PriceUnit = priceUnit;
							}

							field = reader[Field("Tile", "Price")];
							if (field != DBNull.Value) t.Price = Convert.ToSingle(field);

							field = reader[Field("Tile", "PriceGroupID")];
							if (field != DBNull.Value) t.PriceGroup = this.PriceGroups.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "Profile3DID")];
							if (field != DBNull.Value) t.Profile3D = this.Profiles3D.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "TileShapeID")];
							if (field != DBNull.Value) t.TileShape = this.TileShapes.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "UsageAreaID")];
							if (field != DBNull.Value) t.UsageArea = this.UsageAreas.GetByID(Convert.ToUInt32(field));

							if (t.UsageArea == null)
							{
								UsageArea usageArea = new UsageArea((uint)Priteza.Datamodel.Tiles.UsageAreas.Undefined);
								usageArea.Name = FrameworkStrings.UNDEFINED;
								usageArea.Description = FrameworkStrings.UNDEFINED;
								t.UsageArea = usageArea;
							}

							field = reader[Field("Tile", "PackingID")];
							if (field != DBNull.Value) t.Packing = this.Packings.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "Reflection")];
							if (field != DBNull.Value) t.Reflection = Convert.ToByte(field);

							field = reader[Field("Tile", "InfoID")];
							if (field != DBNull.Value) t.Info = this.Infos.GetByID(Convert.ToUInt32(field));

							field = reader[Field("Tile", "Modified")];
							if (field != DBNull.Value) t.Modified = Convert.ToBoolean(field);

							// These columns are read only when the structure version is at least
							// 3.3. Asking the reader for a column name the query did not return
							// throws, so each version gate has to match the schema level that
							// added those columns.
							if (VersionStructure >= new Version(3, 3))
							{
								field = reader[Field("Tile", "QualityTypeID")];
								if (field != DBNull.Value) t.QualityType = (Priteza.Datamodel.Tiles.Tile.TileQualityTypes)Convert.ToUInt32(field);

								field = reader[Field("Tile", "ApplicationAreaID")];
								if (field != DBNull.Value) t.TileApplicationAreaID = Convert.ToUInt32(field);
							}

							if (VersionStructure >= new Version(3, 4))
							{
								field = reader[Field("Tile", "DeepLink")];
								if (field != DBNull.Value) t.DeepLink = Convert.ToString(field);
							}

							if (VersionStructure >= new Version(3, 5))
							{
								field = reader[Field("Tile", "TileOrientation")];
								if (field != DBNull.Value) t.TileOrientation = (Priteza.Datamodel.Tiles.Tile.TileOrientations)Convert.ToUInt32(field);
							}

							if (VersionStructure >= new Version(3, 6))
							{
								field = reader[Field("Tile", "OriginalTileID")];
								if (field != DBNull.Value) t.OriginalTileID = Convert.ToString(field);

								field = reader[Field("Tile", "OriginalTileBrandName")];
								if (field != DBNull.Value) t.OriginalTileBrandName = Convert.ToString(field);
							}

							if (t != null)
								col.Add(t);
						}
					}
				}
				finally
				{
					// Closing the reader in finally frees the connection for the next command even
					// when mapping a row throws.
					reader.Close();
				}
			}
			catch (OleDbException ex)
			{
				// Any OleDbException, from opening the connection or running the query, is
				// reported and turned into a null result rather than rethrown.
				Priteza.Framework.Diagnostics.ErrorManager.Report("TileMSAccessDBAdapter::GetTilesByIDs", "", ex, "", true);
				return null;
			}
			finally
			{
				// DecreaseLoadingCounter runs on every exit path, including the early null return.
				DecreaseLoadingCounter();
			}

			return col;
		}

		/// <summary>
		/// Returns the first tile whose FileName equals the given text exactly. It returns null for
		/// empty input, for a null collection and for no match. If several rows share the name,
		/// which one is returned depends on the order the rows arrive in.
		/// </summary>
		public Priteza.Datamodel.Tiles.Tile GetTileByFileName(string fileName)
		{
			if (string.IsNullOrEmpty(fileName)) return null;

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "FileName") + " = '" + EscapeSqlText(fileName) + "'";
			TileCollection col = GetTiles(query, false, 0);

			if (col == null)
				return null;

			if (col.Count == 0)
				return null;

			return col[0];
		}

		/// <summary>
		/// Works the same way as GetTileByFileName but matches on the Description column.
		/// </summary>
		public Priteza.Datamodel.Tiles.Tile GetTileByDescription(string description)
		{
			if (string.IsNullOrEmpty(description)) return null;

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile","Description") + " = '" + EscapeSqlText(description) + "'";
			TileCollection col = GetTiles(query, false, 0);

			if (col == null)
				return null;

			if (col.Count == 0)
				return null;

			return col[0];
		}

		/// <summary>
		/// Finds tiles from an image path laid out as brand folder, series folder, then file. For a
		/// path A\B\C.png the file name is C, the series folder name is B and the brand folder name
		/// is A.
		/// </summary>
		public Priteza.Datamodel.Tiles.TileCollection GetTilesByPath(string tilePath)
		{
			string fileName = Path.GetFileNameWithoutExtension(tilePath);
			
			string folder = "";
			folder = Path.GetDirectoryName(tilePath);
			// A bare file name has no directory part, so no series or brand folder can be matched
			// and an empty collection is returned.
			if (folder == "")
				return new TileCollection();
			
			string colorFolder = Path.GetFileName(folder);
			if (folder == "")
				return new TileCollection();
			
			// Moves up one level so that the next name taken from the path is the brand folder.
			folder = Path.GetDirectoryName(folder);
			
			string seriesFolder = Path.GetFileName(folder);
			
			// The variable named colorFolder is compared with Series.FolderName, and seriesFolder
			// is compared with Brand.FolderName. The file name is compared without its extension,
			// so C.png and C.jpg look up the same row.
			string sql = "SELECT " + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON (" + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") WHERE (((" + TableDotField("Series.FolderName") + ")='" + EscapeSqlText(colorFolder) + "') AND ((" + TableDotField("Brand.FolderName") + ")='" + EscapeSqlText(seriesFolder) + "') AND ((" + TableDotField("Tile.FileName") + ")='" + EscapeSqlText(fileName) + "'))";
			return this.GetTiles(sql, false, 0);
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.TileColor color)
		{
			// A null filter object gives an empty collection, not null, in this overload and in
			// the other single-filter overloads that follow.
			if (color == null)
				return new TileCollection();

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileColorID") + "=" + color.TileColorID;
			return GetTiles(query, false, 0);
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.TileType tiletype)
		{
			if (tiletype == null)
				return new TileCollection();

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "TileTypeID") + "=" + tiletype.TyleTypeID;
			return GetTiles(query, false, 0);
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.Series series)
		{
			if (series == null)
				return new TileCollection();

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "SeriesID") + "=" + series.SeriesID;
			return GetTiles(query, false, 0);
		}

		/// <summary>
		/// With usableOnly set, rows flagged as Unusable are excluded by comparing the flag with
		/// the isFalse literal.
		/// </summary>
		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.Series series, bool usableOnly)
		{
			if (series == null)
				return new TileCollection();
			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "SeriesID") + "=" + series.SeriesID;


			if (usableOnly)
			{
				query += " AND (" + Field("Tile", "Unusable") + "=" + isFalse + ")";
			}

			return GetTiles(query, false, 0);
		}

		/// <summary>
		/// With actual set, the plain table query is replaced by a join that keeps only actual
		/// tiles of actual brands. The usable filter is then appended to either form.
		/// </summary>
		public Priteza.Datamodel.Tiles.TileCollection GetTiles(bool actual = false, bool usableOnly = false)
		{
			string query = "SELECT * FROM " + Table("Tile");
			if (actual)
			{
				query = "SELECT " + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
				query += " AND (" + Field("Tile", "IsActual") + "=" + isTrue + ")";
			}

			if (usableOnly)
			{
				// The connector depends on whether a WHERE already exists. For example,
				// actual=false and usableOnly=true give SELECT * FROM Tile WHERE (Unusable=false
				// literal).
				query += (actual ? " AND (" : " WHERE (") + Field("Tile", "Unusable") + "=" + isFalse + ")";
			}

			return GetTiles(query, false, 0);
		}

		/// <summary>
		/// Searches order numbers by substring, optionally limited to actual and usable tiles. Each
		/// filter is added with WHERE or AND, depending on whether an earlier filter already opened
		/// the WHERE clause.
		/// </summary>
		public Priteza.Datamodel.Tiles.TileCollection GetTiles(string searchText, bool actual, bool usableOnly)
		{
			// The TOP 5000 cap belongs to this initial string only, because the actual branch
			// replaces the whole query with the join form.
			string query = "SELECT TOP 5000 * FROM " + Table("Tile");
			if (actual)
			{
				query = "SELECT " + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
				query += " AND (" + TableDotField("Tile.isActual") + "=" + isTrue + ")";
			}

			if (usableOnly)
			{
				query += (actual ? " AND ( " : " WHERE ( ") + TableDotField("Tile.Unusable") + "=" + isFalse + ")";
			}

			if (!string.IsNullOrEmpty(searchText))
			{
				// The search text is wrapped in % wildcards, so 12-A gives LIKE '%12-A%' and
				// matches any order number containing it.
				query += ((actual || usableOnly) ? " AND (" : " WHERE (") + TableDotField("Tile.OrderNumber") + " LIKE '%" + EscapeSqlText(searchText) + "%' )";
			}

			return GetTiles(query, false, 0);
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTilesWithPrice()
		{
			// In SQL, a NULL price compared with <> 0 is not true, so tiles without a price are
			// left out as well as those priced at zero.
			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + TableDotField("Tile.Price") + " <> 0";
			return this.GetTiles(query, false, 0);
		}

		/// <summary>
		/// Returns the palette color IDs used by tiles that match the given filters. It returns
		/// every palette entry when no filter object is given, and null after an OleDbException is
		/// reported. The m_tileRange, usableOnly and favoriteTiles arguments do not count toward
		/// the no-filter check.
		/// </summary>
		public List<int> GetPaletteColors(Brand brand, Series series, TileType type,
			TileColor color, Format format, Destination destination, Material material, UsageArea usageArea, TileStyle tileStyle, bool usableOnly, Settings.TileRange m_tileRange, List<uint> favoriteTiles = null)
		{
			string query = "";
			List<int> colorList = new List<int>();
			try
			{
				TryOpenConnection(true);
				DbCommand dbCmd = connection.CreateCommand();
				// With all nine filter objects null, the whole PritezaPalette table is read and
				// m_tileRange, usableOnly and favoriteTiles are ignored.
				if ((brand == null) && (series == null) && (type == null) && (color == null) && (format == null) && (destination == null) && (material == null) && (usageArea == null) && (tileStyle == null))
				{
					query = "SELECT " + TableDotField("PritezaPalette.PaletteID") + " FROM " + Table("PritezaPalette");
					dbCmd.CommandText = query;
					DbDataReader reader = dbCmd.ExecuteReader();
					try
					{
						while (reader.Read())
						{
							int paletteID = Convert.ToInt32(reader[Field("PritezaPalette", "PaletteID")]);
							colorList.Add(paletteID);
						}
					}
					finally
					{
						reader.Close();
					}
					return colorList;
				}
				else
				{
					// Without a brand, the starting condition limits results to actual brands.
					// With a brand, only its ID is matched, whether or not that brand is actual.
					// Either way a WHERE clause exists, so every later filter can start with AND.
					if (brand == null)
					{
						// DISTINCT keeps each palette ID once, even when many matching tiles share
						// that dominant color.
						query = "SELECT DISTINCT " + TableDotField("TileDominantColors.PritezaPaletteID");
						query += " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") INNER JOIN " + Table("TileDominantColors") + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
						query += " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
					}
					else
					{
						query = "SELECT DISTINCT " + TableDotField("TileDominantColors.PritezaPaletteID");
						query += " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") INNER JOIN " + Table("TileDominantColors") + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
						query += " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID;
					}

					if (series != null)
					{
						query += " AND (" + TableDotField("Tile.SeriesID") + "=" + series.SeriesID + ")";
					}

					if (type != null)
					{
						query += " AND (" + Field("Tile","TileTypeID") + "=" + type.TyleTypeID + ")";
					}

					if (format != null)
					{
						query += " AND (" + Field("Tile","FormatID") + "=" + format.FormatID + ")";
					}

					if (color != null)
					{
						query += " AND (" + Field("Tile","TileColorID") + "=" + color.TileColorID + ")";
					}

					if (destination != null)
					{
						query += " AND (" + Field("Tile","DestinationID") + "=" + destination.DestinationID + ")";
					}

					if (usageArea != null)
					{
						query += " AND (" + Field("Tile", "UsageAreaID") + "=" + usageArea.UsageAreaID + ")";
					}

					if (material != null)
					{
						query += " AND (" + Field("Tile", "MaterialID") + "=" + material.MaterialID + ")";
					}
					if (tileStyle != null)
					{
						query += " AND (" + Field("Tile", "TileStyleID") + "=" + tileStyle.StyleID + ")";
					}
					// Only the Actual tile range narrows the results further, to actual series and
					// actual tiles. Any other range value adds no condition here.
					if (m_tileRange == Priteza.Framework.Settings.TileRange.Actual)
					{
						query += " AND " + TableDotField("Series.IsActual") + "=" + isTrue;
						query += " AND " + TableDotField("Tile.isActual") + " = " + isTrue;
					}
					if (usableOnly)
					{
						query += " AND (" + Field("Tile","Unusable") + "=" + isFalse + ")";
					}


					if (favoriteTiles != null)
					{
						string tilesStringIDs = string.Empty;
						// The favorite IDs are joined with ", ", so [3, 7, 9] gives IN (3, 7, 9).
						for (int i = 0; i < favoriteTiles.Count; i++)
						{
							tilesStringIDs = tilesStringIDs + favoriteTiles[i];
							if (i + 1 != favoriteTiles.Count)
							{
								tilesStringIDs += ", ";
							}
						}
						query += " AND " + TableDotField("Tile.TileID") + " IN (" + tilesStringIDs + ")";
					}
					dbCmd.CommandText = query;
					DbDataReader reader = dbCmd.ExecuteReader();
					try
					{
						while (reader.Read())
						{
							int paletteID = Convert.ToInt32(reader[Field("TileDominantColors", "PritezaPaletteID")]);
							colorList.Add(paletteID);
						}
					}
					finally
					{
						reader.Close();
					}
				}
			}
			catch (OleDbException ex)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("TileMSAccessDBAdapter::GetTilesDominantColors", "", ex, "", true);
				return null;
			}
			finally
			{
				DecreaseLoadingCounter();
			}

			return colorList;
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.Format format)
		{
			if (format == null)
				return new TileCollection();

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "FormatID") + "=" + format.FormatID;
			return GetTiles(query, false, 0);
		}

		public Priteza.Datamodel.Tiles.TileCollection GetTiles(Priteza.Datamodel.Tiles.Material material)
		{
			if (material == null)
				return new TileCollection();

			string query = "SELECT * FROM " + Table("Tile") + " WHERE " + Field("Tile", "MaterialID") + "=" + material.MaterialID;
			return GetTiles(query, false, 0);
		}

		/// <summary>
		/// Returns up to count tiles whose brand and tile are both marked actual. The count is
		/// written straight into the TOP clause.
		/// </summary>
		public Priteza.Datamodel.Tiles.TileCollection GetTopTiles(int count)
		{

			string query = "SELECT TOP " + count + " " + Table("Tile") + ".*";
			query += " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ")";
			query += " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
			query += " AND (" + TableDotField("Tile", "IsActual") + "=" + isTrue + ")";

			return GetTiles(query, false, 0);
		}
	}
}
