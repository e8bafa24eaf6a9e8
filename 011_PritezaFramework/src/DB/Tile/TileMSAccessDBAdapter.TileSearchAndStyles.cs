/*
 * Builds Access SQL text to search the tile catalogue and runs insert, update and delete commands
 * for styles, tile styles, languages and tile-to-tile links. The public search overloads join
 * Brand, Series and Tile, plus TileDominantColors or TileColor when a color is involved. They add
 * one AND condition for each supplied criterion, then pass the finished text to the protected
 * GetTiles reader or to GetTilesWithDominantColors. Most write methods call
 * TryOpenConnection(true), run one command and call DecreaseLoadingCounter in finally. Several of
 * them first return early when VersionStructure is too old for the tables they touch.
 */
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Priteza.Framework.DB.Tile
{
	using Tile = Priteza.Datamodel.Tiles.Tile;

	/// <summary>
	/// Zusammenfassung für TileMSAccessDBAdapter.
	/// </summary>
	public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
	{
		//##################################################################################################################
		#region public methods

		public TileCollection GetTiles(	Brand brand, Series series, TileType type, TileColor color, Format format, double? thickness, 
										Destination destination, Material material, UsageArea usageArea, TileRange tileRange, DateTime dateTimeStartNew, 
										TileStyle tileStyle, bool usableOnly, List<TileSelectedColor> colors, TileFilterQualityTypes tileQuality, Tile.MaterialTemplateTypes surface,
                                        string searchText, int maxCountOfSearchTile = 20000)
		{
			// The text is built up piece by piece; every filter after the WHERE clause starts with
			// " AND ", so the WHERE must be written first.
			string query = "";

			// Nothing selected - return empty collection
			if (brand == null && series == null && type == null && color == null && format == null && destination == null && material == null && usageArea == null &&
                tileStyle == null && colors == null && tileQuality == TileFilterQualityTypes.None && surface == Tile.MaterialTemplateTypes.None && string.IsNullOrEmpty(searchText))
                return new TileCollection();

			// Collects the palette IDs as a comma-separated list for an SQL IN clause, with no
			// trailing comma; e.g. palettes 3, 7 and 12 give "3,7,12".
			StringBuilder colorpalletids = new StringBuilder();
			// Both values go to GetTiles: isSearchWithColor tells CreateTile that dominant-color
			// columns are present. index = 1 makes GetTiles use AddUnique, because the join to
			// TileDominantColors can return one row per matching color for the same tile.
			bool isSearchWithColor = false;
			int index = 0;
			if(colors != null) 
			{
				// Setting index to 1 here, and only for color searches, is what switches GetTiles
				// from Add to AddUnique.
				index = 1;
				isSearchWithColor = true;
				
				int number = 0;
				foreach(TileSelectedColor tileColor in colors)
				{
					number++;
					// Comparing the running count with colors.Count spots the last item, so the
					// comma is left off after it.
					if(number != colors.Count)
						colorpalletids.Append(tileColor.PaletteID.ToString() + ",");
					else
						colorpalletids.Append(tileColor.PaletteID.ToString());
				}
			}

			// Without a brand, the result is capped at maxCountOfSearchTile rows and limited to
			// brands whose IsActual flag is set. With a brand, the query has no TOP cap and
			// filters only by that BrandID.
			if (brand == null)
			{
				//Create SQL Query
				query = "SELECT TOP " + maxCountOfSearchTile+ " " + Table("Tile") + ".*";

				// Adds the three dominant-color columns next to Tile.* so CreateTile can read them
				// when isSearchWithColor is true.
				if(colors != null)
				{
					query = query + ", " + TableDotField("TileDominantColors.ColorRgb");
					query = query + ", " + TableDotField("TileDominantColors.ColorWeight");
					query = query + ", " + TableDotField("TileDominantColors.PritezaPaletteID");
				}

				// Access needs multiple joins nested in parentheses, hence the ((Brand JOIN
				// Series) JOIN Tile) form.
				query = query + " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ")";
				if(colors != null)
				{
					// An inner join keeps only tiles that have at least one dominant-color row.
					query = query + " INNER JOIN " + Table("TileDominantColors") + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
				}
				// isTrue holds the boolean literal for this database, so the comparison works
				// whatever the encoding.
				query = query + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
            }
			else
			{
				//Create SQL Query
				query = "SELECT " + Table("Tile") + ".*";

				// Same extra columns as in the no-brand branch; both branches must stay in step
				// because CreateTile reads the same columns either way.
				if(colors != null)
				{
					query = query + ", " + TableDotField("TileDominantColors.ColorRgb");
					query = query + ", " + TableDotField("TileDominantColors.ColorWeight");
					query = query + ", " + TableDotField("TileDominantColors.PritezaPaletteID");
				}

				// Same nested join as above, with no TOP cap in this branch.
				query = query + " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ")";
				if(colors != null)
				{
					query = query + " INNER JOIN " + Table("TileDominantColors") + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
				}
				// Only this branch skips the Brand.IsActual check, so an explicitly chosen brand
				// is searched even if it is flagged as not actual.
				query = query + " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID ;
			}

			// Each non-null criterion narrows the result by its ID; null means "any".
			if(series != null)	query = query + " AND (" + TableDotField("Tile.SeriesID") + "=" + series.SeriesID + ")";
			if (type != null) query = query + " AND (" + Field("Tile", "TileTypeID") + "=" + type.TyleTypeID + ")";
			if(format != null)	query = query + " AND (" + Field("Tile", "FormatID") + "=" + format.FormatID + ")";
			if (color != null) query = query + " AND (" + Field("Tile", "TileColorID") + "=" + color.TileColorID + ")";
			if(destination != null)	query = query + " AND (" + Field("Tile", "DestinationID") + "=" + destination.DestinationID + ")";
			if(usageArea != null)	query = query + " AND (" + Field("Tile", "UsageAreaID") + "=" + usageArea.UsageAreaID + ")";
			if(material != null)	query = query + " AND (" + Field("Tile", "MaterialID") + "=" + material.MaterialID + ")";
			if(tileStyle != null)	query = query + " AND (" + Field("Tile", "TileStyleID") + "=" + tileStyle.StyleID + ")";
			// The palette list built above restricts the joined dominant-color rows to the chosen
			// palettes.
			if(colors != null)		query = query + " AND " + Field("TileDominantColors", "PritezaPaletteID") + " IN ("+ colorpalletids +")";
			// The number is formatted with the current culture and any comma is turned into a dot;
			// e.g. 8.5 under a German culture prints "8,5" and becomes the SQL literal 8.5.
			if(thickness != null)	query = query + " AND (" + Field("Tile", "Thickness") + "=" + ((double)thickness).ToString().Replace(",", ".") + ")";

			// Actual keeps only tiles flagged IsActual. New keeps tiles whose Updated date is on
			// or after dateTimeStartNew, written as an Access #date# literal. Any other TileRange
			// value adds no condition.
			if (tileRange == TileRange.Actual) query = query + " AND (" + TableDotField("Tile", "IsActual") + "=" + isTrue + ")";
			if (tileRange == TileRange.New) query = query + " AND (" + TableDotField("Tile", "Updated") + " >= #" + FormatDate(dateTimeStartNew) + "#)";

			// usableOnly excludes tiles whose Unusable flag is set.
			if (usableOnly)			query = query + " AND (" + Field("Tile", "Unusable") + "=" + isFalse + ")";
			
            // Property - QualityType
            if (tileQuality != TileFilterQualityTypes.None)
				if(this.VersionStructure >= new Version(3, 3))
				{
					// From structure 3.3 on, "high quality" means QualityTypeID 20, or
					// QualityTypeID 0 together with at least one non-empty bump, reflection,
					// normal, glossiness or displacement map. MultiTiles means a diffuse map or
					// file name containing "_V1." or a non-null VariationMaterials.
					if (tileQuality == TileFilterQualityTypes.Hight)
						query = query + " AND ( " + Field("Tile", "QualityTypeID") + "=" + 20 + " OR ( " + Field("Tile", "QualityTypeID") + 
							"=" + 0 + " AND ( " + Field("Tile", "BumpMap") + " <> '' OR " +
							Field("Tile", "ReflectionMap") + " <> '' OR " +
							Field("Tile", "NormalMap") + " <> '' OR " +
							Field("Tile", "GlossinessMap") + " <> '' OR " +
							Field("Tile", "DisplacementMap") + " <> '' ) ) )";
					else if (tileQuality == TileFilterQualityTypes.MultiTiles)
						query = query + " AND ( " + Field("Tile", "DiffuseMap") + " like '%_V1.%'" +
							" OR " + Field("Tile", "FileName") + " like '%_V1.%' OR " +
							Field("Tile", "VariationMaterials") + " is not null )";
					// The combined option ANDs the two groups above, so a tile has to meet both
					// the quality test and the variation test.
					if (tileQuality == TileFilterQualityTypes.Hight_And_MultiTiles)
					{
						// Same high-quality group as the Hight branch.
						query = query + " AND ( " + Field("Tile", "QualityTypeID")+ "=20 OR ( " + Field("Tile", "QualityTypeID") + 
							"=0 AND ( " + Field("Tile", "BumpMap") + " <> '' OR " +
							Field("Tile", "ReflectionMap") + " <> '' OR " +
							Field("Tile", "NormalMap") + " <> '' OR " +
							Field("Tile", "GlossinessMap") + " <> '' OR " +
							Field("Tile", "DisplacementMap") + " <> '' ) ) )";
						// Same variation group as the MultiTiles branch.
						query = query + " AND ( " + Field("Tile", "DiffuseMap") + " like '%_V1.%'" +
							"  OR " + Field("Tile", "FileName") + " like '%_V1.%'" + 
							" OR " + Field("Tile", "VariationMaterials") + " is not null )";
					}
				} 
				else
				{
					// Below structure 3.3, QualityTypeID is not referenced, and high quality is
					// judged from the map fields alone.
					if (tileQuality == TileFilterQualityTypes.Hight)
						query = query + " AND ( " + Field("Tile", "BumpMap") + " <> '' OR " +
							Field("Tile", "ReflectionMap") + " <> '' OR " +
							Field("Tile", "NormalMap") + " <> '' OR " +
							Field("Tile", "GlossinessMap") + " <> '' OR " +
							Field("Tile", "DisplacementMap") + " <> '' )";
					else if (tileQuality == TileFilterQualityTypes.MultiTiles)
						query = query + " AND ( " + Field("Tile", "DiffuseMap") + " like '%_V1.%'" +
							" OR " + Field("Tile", "FileName") + " like '%_V1.%' OR " +
							Field("Tile", "VariationMaterials") + " is not null )";
					// The combined option ANDs the map test and the variation test, as in the 3.3
					// branch.
					if(tileQuality == TileFilterQualityTypes.Hight_And_MultiTiles)
					{
						// Same map-only group as the Hight branch for older structures.
						query = query + " AND ( " + Field("Tile", "BumpMap") + " <> '' OR " +
							Field("Tile", "ReflectionMap") + " <> '' OR " +
							Field("Tile", "NormalMap") + " <> '' OR " +
							Field("Tile", "GlossinessMap") + " <> '' OR " +
							Field("Tile", "DisplacementMap") + " <> '' )";
						// Same variation group as the MultiTiles branch.
						query = query + " AND ( " + Field("Tile", "DiffuseMap") + " like '%_V1.%'" +
							"  OR " + Field("Tile", "FileName") + 
							" like '%_V1.%'" + " OR " + 
							Field("Tile", "VariationMaterials") + " is not null )";
					}
				}
			
			// Search Text
			if(searchText != null && searchText != "" && !string.IsNullOrWhiteSpace(searchText))
				query = query + " AND ((" + Field("Tile", "OrderNumber") + " like '%" + EscapeSqlText(searchText) + "%' ) OR (" + TableDotField("Tile", "Description") + " like '%" + EscapeSqlText(searchText) + "%' ))";

			// The enum value is compared with MaterialTemplateID by its integer value.
			if (surface != Tile.MaterialTemplateTypes.None)
				query = query + " AND (" + Field("Tile", "MaterialTemplateID") + "=" + (int)surface + @")";

			// Hands the finished text to the reader overload, which also decrements the loading
			// counter.
			return GetTiles(query, isSearchWithColor, index);
		}

		/*Get tiles by color */
		public TileCollection GetTiles(List<TileSelectedColor> colors, TileType tileType, uint brandId)
		{
			// Color-only search: active brand, usable and actual tiles, optional brand and type,
			// and dominant colors in the chosen palettes.
			string query = "";

			// Without colors there is nothing to match on, so an empty collection is returned.
			if(colors is null)
			{
				return new TileCollection();
			}
						
			// Same comma-separated palette list as in the multi-criteria search, e.g. palettes 4
			// and 9 give "4,9".
			StringBuilder colorpalletids = new StringBuilder();
			var index = 0;
			foreach(TileSelectedColor tileColor in colors)
			{
				index++;	
				if(index != colors.Count)
					colorpalletids.Append(tileColor.PaletteID.ToString() + ",");
				else
					colorpalletids.Append(tileColor.PaletteID.ToString());
			}
						
			// Capped at 6000 rows. All TileDominantColors columns are selected as well, for
			// GetTilesWithDominantColors to read.
			query = "SELECT TOP 6000 " + Table("Tile") + ".*";
			query = query + "," + Table("TileDominantColors") + ".*" ;
			query = query + " FROM ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ")";
			query = query + " INNER JOIN " + Table("TileDominantColors") + " ON " + TableDotField("Tile.TileID") + " = " + TableDotField("TileDominantColors.TileID");
			// Only brands flagged IsActual are searched.
			query = query + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue ;
			// A brandId of 0 means any brand.
			if(brandId != 0)
				query = query + " AND (" + Field("Brand", "BrandID") + "=" + brandId + ")";
			if(tileType != null)
					query = query + " AND (" + Field("Tile", "TileTypeID") + "=" + tileType.TyleTypeID + ")";
			// Usable and actual tiles only; these two conditions are always applied here, unlike
			// in the multi-criteria search.
			query = query + " AND (" + Field("Tile", "Unusable") + "=" + isFalse + ")";
			query = query + " AND (" + Field("Tile", "isActual") + "=" + isTrue + ")";
			query = query + " AND " + Field("TileDominantColors", "PritezaPaletteID") + " IN ("+ colorpalletids +")";
			
			// The query text is passed to GetTilesWithDominantColors rather than to the protected
			// GetTiles overload.
			return GetTilesWithDominantColors(query);
		}

		/// <summary>
		/// Text search on order number, description or color name, followed by a price filter and
		/// an optional brand filter.
		/// </summary>
		public TileCollection GetTiles(Brand brand, string orderNumberText, string colorText, string descriptionText, bool contains, decimal price, int compareAction)
		{
			string query = "";

			// Total length of the three texts joined and trimmed; a null text joins as empty. E.g.
			// "AB", "", "" give 2.
			int extendedTextField = 0;
			extendedTextField = (orderNumberText + colorText + descriptionText).Trim().Length;

			// With no text at all, all tiles of actual brands are selected, capped at 25000, and
			// only the price and brand filters below apply.
			if (extendedTextField < 1)
			{
				query = "SELECT TOP 25000 " + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;

			}
			else
			{
				// The row cap grows with the amount of text: 20000 + length × 7500, e.g. length 2
				// gives TOP 35000.
				query = "SELECT TOP " + System.Convert.ToString(20000 + extendedTextField * 7500) + " ";

				// With contains, each text is matched as a LIKE '%text%' substring; otherwise it
				// must match exactly. Both sides are upper-cased first: UCase on the column and
				// invariant ToUpper on the text, so case does not matter.
				if (contains)
				{
					// Only the first non-blank text is used, in the order order number,
					// description, color; the other texts are ignored.
					if (orderNumberText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE (" + TableDotField("Brand.IsActual") + "=" + isTrue + ") AND UCase(" + TableDotField("Tile.OrderNumber") + ") Like '%" + EscapeSqlText(orderNumberText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "%'";

					else if (descriptionText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE (" + TableDotField("Brand.IsActual") + "=" + isTrue + ") AND UCase(" + TableDotField("Tile.Description") + ") Like '%" + EscapeSqlText(descriptionText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "%'";

					else if (colorText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM " + Table("Brand") + " INNER JOIN (" + Table("Series") + " INNER JOIN (" + Table("TileColor") + " INNER JOIN " + Table("Tile") + " ON " + TableDotField("TileColor.TileColorID") + "=" + TableDotField("Tile.TileColorID") + ") ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + " WHERE UCase(" + TableDotField("TileColor.Name") + ") Like '%" + EscapeSqlText(colorText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "%' AND (" + TableDotField("Brand.IsActual") + "=" + isTrue + ")";
				}
				else
				{
					// Exact-match variants of the same three cases, in the same order.
					if (orderNumberText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE (" + TableDotField("Brand.IsActual") + "=" + isTrue + ") AND UCase(" + TableDotField("Tile.OrderNumber") + ") ='" + EscapeSqlText(orderNumberText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "'";

					else if (descriptionText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE (" + TableDotField("Brand.IsActual") + "=" + isTrue + ") AND UCase(" + TableDotField("Tile.Description") + ") ='" + EscapeSqlText(descriptionText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "'";

					else if (colorText.Trim().Length > 0)
						query = query + Table("Tile") + ".* FROM " + Table("Brand") + " INNER JOIN (" + Table("Series") + " INNER JOIN (" + Table("TileColor") + " INNER JOIN " + Table("Tile") + " ON " + TableDotField("TileColor.TileColorID") + "=" + TableDotField("Tile.TileColorID") + ") ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + " WHERE UCase(" + TableDotField("TileColor.Name") + ") = '" + EscapeSqlText(colorText.Trim().ToUpper(CultureInfo.InvariantCulture)) + "' AND (" + TableDotField("Brand.IsActual") + "=" + isTrue + ")";
				}
			}

			// compareAction 0 requires price equality and a positive value requires Price >=
			// price. A negative value requires 0 < Price <= price, so tiles without a price are
			// left out. The price is formatted with the current culture and a comma becomes a dot,
			// e.g. "12,5" becomes 12.5.
			if (compareAction == 0)
				query = query + " AND " + TableDotField("Tile.Price") + "=" + System.Convert.ToString(price).Replace(",", ".");
			else if (compareAction > 0)
				query = query + " AND " + TableDotField("Tile.Price") + ">=" + System.Convert.ToString(price).Replace(",", ".");
			else
				query = query + " AND " + TableDotField("Tile.Price") + "> 0 AND " + TableDotField("Tile.Price") + "<= " + System.Convert.ToString(price).Replace(",", ".");

			// The brand filter comes last and works with every query shape above, because each one
			// already contains a WHERE clause.
			if (brand != null)
				query = query + " AND " + TableDotField("Brand.BrandID") + " = " + brand.BrandID;

			// Executed through the reader overload without color handling, so duplicates are added
			// as they come.
			return GetTiles(query);
		}

		/// <summary>
		/// Records a one-way link from tile to tileRef; GetRelatedTiles(tile) then returns tileRef.
		/// The shown code makes no duplicate check before inserting.
		/// </summary>
		public void AppendTileToTileRef(Tile tile, Tile tileRef)
		{
			// ExecuteNonQuery is called directly, so the open/decrement pattern of the other write
			// methods is not used here.
			ExecuteNonQuery("INSERT INTO " + Table("TileToTileRef") + "(" + Field("TileToTileRef", "TileID") + "," + Field("TileToTileRef", "TileRefID") + ") VALUES ( " + tile.TileID + "," + tileRef.TileID + ")");
		}

		#endregion
		//##################################################################################################################
		#region 스타일 관련 DataModel

		public void AppendStyle(Style style)
		{
			// Runs at any structure version, unlike the TileStyle and Language methods.
			try
			{
				// Now open the database
				if (!TryOpenConnection(true))
					return;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				// Every failure inside this inner block is caught and reported here, including
				// OleDbException. The outer catch therefore only sees errors from opening the
				// connection or creating the command.
				try
				{
					// Create Style
					string stExec = "INSERT INTO " + Table("Style") + " (";
					stExec = stExec + Field("Style", "Name") + ",";
					stExec = stExec + Field("Style", "Description") + ",";

					// When UseCoding is off, the column is written literally as [Image]; when it
					// is on, Field supplies the name.
					if (UseCoding)
						stExec = stExec + Field("Style", "Image") + ",";
					else
						stExec = stExec + "[Image]" + ",";

					// StyleID is not in the column list, and the new key is not read back into
					// style.
					stExec = stExec + Field("Style", "WordID") + ") VALUES ";
					// WordID is always written as 0. Name, Description and ImageFileName are
					// passed through EscapeSqlText before being quoted.
					stExec = stExec + "('" + EscapeSqlText(style.Name) + "','" + EscapeSqlText(style.Description) + "','" + EscapeSqlText(style.ImageFileName) + "',0)";
					oleDbCommand.CommandText = stExec;
					oleDbCommand.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					// The error is reported and the method returns normally, so the caller cannot
					// tell that the insert failed.
					ErrorManager.Report("AppendTileSetStyle(Style style)", "Cannot appent style", ex);
				}
			}
			catch (OleDbException ex)
			{
				// Connection-level OLE DB errors reach the caller as TileDBException.
				throw new TileDBException(ex);
			}
			finally
			{
				// Runs after both success and failure, and also after the early return when the
				// connection cannot be opened.
				DecreaseLoadingCounter();
			}
		}

		/// <summary>
		/// It's important to set the ID of the style returned by this method here in this function.
		/// For TileSet it will be TileSet.SetID(...) In all other cases the ID will be a simple integer value.
		/// </summary>
		public void AppendTileStyle(TileStyle style)
		{
			// This check sits before the try, so DecreaseLoadingCounter is not called when the
			// structure is older than 2.0.
			if (this.VersionStructure < new Version(2, 0))
				return;
			try
			{
				// Now open the database
				if (!TryOpenConnection(true))
					return;

				// A StyleID of 0 marks a new style, and GetNewID supplies the key. A non-zero ID
				// is inserted as it is.
				uint styleId = style.StyleID;
				if (styleId == 0)
					styleId = GetNewID(style);

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{
					// Create Style
					string stExec = "INSERT INTO " + Table("TileStyle") + " (";
					stExec = stExec + Field("TileStyle", "TileStyleID") + ",";
					stExec = stExec + Field("TileStyle", "Name") + ",";
					stExec = stExec + Field("TileStyle", "Description") + ",";
					stExec = stExec + Field("TileStyle", "WordID") + ") VALUES (";
					// The ID is written explicitly, unlike in AppendStyle, so the row and the
					// object share the same key.
					stExec = stExec + styleId + ",";
					stExec = stExec + "'" + EscapeSqlText(style.Name) + "','" + EscapeSqlText(style.Description) + "', 0)";

					oleDbCommand.CommandText = stExec;
					oleDbCommand.ExecuteNonQuery();
					// The ID is set and the style cached in TileStyles only after the insert
					// succeeded. On failure the error is reported and neither happens.
					style.SetID(styleId);
					TileStyles.Add(style);
				}
				catch(Exception ex)
				{
					ErrorManager.Report("AppendTileStyle(TileStyle style)", "Cannot appent style", ex);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}

		/// <summary>
		/// It's important to set the ID of the language returned by this method here in this function.
		/// </summary>
		public void AppendLanguage(Language language)
		{
			// Like AppendTileStyle, the version check comes before the try and skips the counter
			// decrement.
			if (this.VersionStructure < new Version(2, 0))
				return;

			try
			{
				// Now open the database
				if (!TryOpenConnection(true))
					return;

				// A LanguageID of 0 marks a new language, and GetNewID supplies the key.
				uint languageId = language.LanguageID;
				if (languageId == 0)
					languageId = GetNewID(language);

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{
					// Create Language
					string stExec = "INSERT INTO " + Table("Languages") + " (";
					stExec = stExec + Field("Languages", "LanguageID") + ",";
					stExec = stExec + Field("Languages", "Name") + ",";
					stExec = stExec + Field("Languages", "NativeName") + ",";
					stExec = stExec + Field("Languages", "Codepage") + ") VALUES (";
					stExec = stExec + languageId + ",";
					// CodePage is written as a bare number; the two names are escaped and quoted.
					stExec = stExec + "'" + EscapeSqlText(language.Name) + "','" + EscapeSqlText(language.NativeName) + "', " + language.CodePage + ")";

					oleDbCommand.CommandText = stExec;
					oleDbCommand.ExecuteNonQuery();
					// The ID is assigned and the language added to Languages only after a
					// successful insert.
					language.SetID(languageId);
					Languages.Add(language);
				}
				catch(Exception ex)
				{
					ErrorManager.Report("AppendLanguage(Language language)", "Cannot append language", ex);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}

		public void DeleteStyle(Style style)
		{
			// A null style returns before the try, so no connection is opened and the counter is
			// not decremented.
			if (style == null)
				return;

			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{
					// Deletes by StyleID alone. Errors from this command are swallowed by the
					// empty catch below and are not reported.
					oleDbCommand.CommandText = "DELETE FROM " + Table("Style") + " WHERE " + Field("Style", "StyleID") + "=" + style.StyleID;
					oleDbCommand.ExecuteNonQuery();
				}
				catch { }
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}

		public void DeleteTileStyle(TileStyle style)
		{
			// There is no inner try here: an OleDbException from either command becomes
			// TileDBException, and other exceptions reach the caller unchanged.
			if (this.VersionStructure < new Version(2, 0))
				return;

			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				// The style row is deleted first; the tiles that used it are reset afterwards.
				string stExec = "DELETE FROM " + Table("TileStyle") + " WHERE " +
					Field("TileStyle", "TileStyleID") + "=" + style.StyleID;

				oleDbCommand.CommandText = stExec;
				oleDbCommand.ExecuteNonQuery();
				// Reset the style of all tiles using it
				stExec = " UPDATE " + Table("Tile") +
					" SET " + Field("Tile", "TileStyleID") + " = 0 " +
					" WHERE " + Field("Tile", "TileStyleID") + " = " + style.StyleID;
				oleDbCommand.CommandText = stExec;
				oleDbCommand.ExecuteNonQuery();
				// remove what we need
				TileStyle objStyle = TileStyles.GetByID(style.StyleID);
				TileStyles.Remove(objStyle);		
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}


		/// <summary>
		/// Returns the number of TileStyle rows deleted, or 0 when the structure is older than 2.0
		/// or the connection cannot be opened.
		/// </summary>
		public int DeleteTileStyles()
		{
			int ret = 0;
			if (this.VersionStructure < new Version(2, 0))
				return ret;
			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return ret;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				// Clears the whole table. Unlike DeleteTileStyle, this leaves Tile.TileStyleID
				// values and the TileStyles cache unchanged.
				string stExec = "DELETE FROM " + Table("TileStyle");

				oleDbCommand.CommandText = stExec;
				ret = oleDbCommand.ExecuteNonQuery();
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
			return ret;
		}


		public void UpdateStyle(Style style)
		{
			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{
					// Quotes are doubled inline instead of through EscapeSqlText. A null Name,
					// ImageFileName or Description throws here, and the inner catch reports it.
					string stExec = "UPDATE " + Table("Style") + " SET " + Field("Style", "Name") + "='" + style.Name.Replace("'", "''") + "', ";

					// The same UseCoding choice of column name as in AppendStyle.
					if (UseCoding)
						stExec = stExec + Field("Style", "Image") + "='" + style.ImageFileName.Replace("'", "''") + "', ";
					else
						stExec = stExec + "[Image]" + "='" + style.ImageFileName.Replace("'", "''") + "', ";

					stExec = stExec + Field("Style", "Description") + "='" + style.Description.Replace("'", "''") + "'";

					// Only the row with this StyleID is changed.
					stExec = stExec + " WHERE " + Field("Style", "StyleID") + "=" + style.StyleID;
					oleDbCommand.CommandText = stExec;
					oleDbCommand.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					ErrorManager.Report("UpdateStyle(Style style)", "Error updating the style", ex);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}


		public void UpdateTileStyle(TileStyle style)
		{
			if (this.VersionStructure < new Version(2, 0))
				return;

			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return;

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{
					// Updates the database row only; the object in TileStyles is not touched here.
					string stExec = "UPDATE " + Table("TileStyle") + " SET " + Field("TileStyle", "Name") + "='" + style.Name.Replace("'", "''") + "', ";
					stExec = stExec + Field("TileStyle", "Description") + "='" + style.Description.Replace("'", "''") + "'";

					stExec = stExec + " WHERE " + Field("TileStyle", "TileStyleID") + "=" + style.StyleID;
					oleDbCommand.CommandText = stExec;
					oleDbCommand.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					ErrorManager.Report("UpdateTileStyle(TileStyle style)", "Error updating the style", ex);
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}


		public void SetUpdateTileMapsNeeded(List<Tile> tiles)
		{
			// Needs structure 2.4 or newer; older versions return before the try without
			// decrementing the counter.
			if (this.VersionStructure < new Version(2, 4))
				return;

			try
			{
				// Open the connection
				if (!TryOpenConnection(true))
					return;

				// Splits the tile IDs into comma-separated chunks so each UPDATE has a bounded IN
				// list. The check runs after the append and before the increment: the first chunk
				// is flushed at the 2001st ID, and each later chunk holds 2000 IDs.
				List<string> numbersLists = new List<string>();
				int dataCount = 0;
				string dataToAppend = string.Empty;
				foreach (Tile tile in tiles)
				{
					if (!string.IsNullOrEmpty(dataToAppend))
						dataToAppend += "," + tile.TileID;
					else
						dataToAppend = tile.TileID.ToString();

					if (dataCount >= 2000)
					{
						numbersLists.Add(dataToAppend);
						dataToAppend = string.Empty;
						dataCount = 0;
					}

					dataCount++;
				}
				// Adds the last, partly filled chunk. An empty tile list produces no chunks and no
				// UPDATE.
				if(!string.IsNullOrEmpty(dataToAppend))
					numbersLists.Add(dataToAppend);

				// Create Comand
				System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
				try
				{

					// One UPDATE per chunk, all through the same command object.
					foreach (string numbers in numbersLists)
					{
						string stExec = "UPDATE " + Table("Tile") + " SET " +
							Field("Tile", "UpdateMapsNeeded") + "=" + isTrue;
						
						stExec = stExec + " WHERE " + Field("Tile", "TileID") + " in (" + numbers +")";
						oleDbCommand.CommandText = stExec;
						oleDbCommand.ExecuteNonQuery();
					}
				}
				catch(Exception ex)
				{
					// The error is reported and rethrown. An OleDbException then reaches the outer
					// catch and is wrapped in TileDBException; any other exception reaches the
					// caller.
					ErrorManager.Report("SetUpdateTileMapsNeeded(Tiles)", ex);
					throw ex;
				}
			}
			catch (OleDbException ex)
			{
				throw new TileDBException(ex);
			}
			finally
			{
				DecreaseLoadingCounter();
			}
		}

		#endregion
		//##################################################################################################################
		#region related tile distinguishes 関連の表タイルを得る

		public TileCollection GetRelatedTiles(Tile tile)
		{
			// A null tile gives an empty collection without querying.
			if(tile == null)
				return new TileCollection();

			// Query
			string query;
			query = "SELECT " + Table("Tile") + ".* FROM ";
			// Joins on TileRefID and filters on TileID, so it returns the tiles this tile points
			// to. A tile that only appears as TileRefID does not see the tile that links to it.
			query = query + Table("Tile") + " INNER JOIN " + Table("TileToTileRef") + " ON " + TableDotField("Tile.TileID") + "=" + TableDotField("TileToTileRef.TileRefID");
			query = query + " WHERE (((" + TableDotField("TileToTileRef.TileID") + ")=" + tile.TileID + "))";

			return GetTiles(query);
		}

		/// <summary>
		/// Removes only the one directed pair (tile → tileRef); the reverse link, if stored, is
		/// kept.
		/// </summary>
		public void DeleteTileToTileRef(Tile tile, Tile tileRef)
		{
			ExecuteNonQuery("DELETE FROM " + Table("TileToTileRef") + " WHERE ((" + Field("TileToTileRef", "TileID") + "=" + tile.TileID + ") AND (" + Field("TileToTileRef", "TileRefID") + "=" + tileRef.TileID + "))");
		}

		/// <summary>
		/// Exposes counter. The read loop in GetTiles checks it before each row, so a value of 0 or
		/// less ends reading and returns the rows collected so far.
		/// </summary>
		public virtual int LoadingIsRunning
		{
			get { return counter; }
			set { counter = value; }
		}

		/// <summary>
		/// Returns a collection of Tiles based on the query given
		/// </summary>
		protected TileCollection GetTiles(string query, bool isSearchWithColor = false, int listType = 0)
		{
			// The collection is created before the try so that a partly filled result can be
			// returned on error.
			TileCollection tiles = new TileCollection();
			try
			{
				// Open the connection
				TryOpenConnection(true);
                // Create Comand
                System.Data.Common.DbCommand oleDbCommand = connection.CreateCommand();
                // The return value of TryOpenConnection is not checked before the command is built
                // and run.
                oleDbCommand.CommandText = query;

                // column list
                List<string> columns = GetTableColumns("Tile", connection);

                // Execute query
                DbDataReader reader = oleDbCommand.ExecuteReader();

                try
				{
					// Read() runs first, so a row is consumed even when the counter check then
					// ends the loop.
					while(reader.Read() && LoadingIsRunning > 0)
					{
						// CreateTile receives the Tile column list and the color flag; a null
						// result is skipped.
						Tile tile = CreateTile(reader, columns, isSearchWithColor);
						if(tile != null)
                        {
							// listType 1, passed by the color search, removes the repeated rows
							// produced by the dominant-color join.
							if (listType == 1)
								tiles.AddUnique(tile);
							else
								tiles.Add(tile);
						}
					}
				}
				finally
				{
					// The reader is closed even if CreateTile throws.
					reader.Close();
				}
				return tiles;
			}
			catch (Exception ex)
			{
				// Any error is reported together with the query text, and the tiles read so far
				// are returned. Callers cannot tell a failure from a short or empty result.
				ErrorManager.Report("TileMSAccessDBAdapter", "GetTiles(string query)", ex, "Query =  " + query, true);
				return tiles;
            }
            finally
            {
				// Called exactly once per call, on success or failure. The public search overloads
				// that end here do not decrement the counter themselves.
				DecreaseLoadingCounter();
			}
        }
		#endregion
		//##################################################################################################################
	}
}
