/*
 * Translates real table and column names into short alias names (tables to "t…" codes,
 * table-qualified columns to "f…" codes) and can be switched off so names pass through unchanged.
 * The constructor fills two lookup tables once through Initialize. Both tables are keyed by
 * upper-cased names, so lookups ignore case, and they are only read afterwards. Table and Field
 * each look up one name, and GetField and TableDotField join the table and field results with a
 * dot. The string overload of TableDotField splits "TABLE.FIELD" before delegating, and
 * GenerateMappingDict flattens both tables into one dictionary.
 */
using Priteza.Datamodel.Tiles;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
	
namespace Priteza.Framework.DB.Tile
{
	/// <summary>
	/// This class will map fields and tables to something more complicated.
	/// This is a security measure bacause the field names will be obfuscated.
	/// </summary>
	public class DatabaseEncoder {				
		/// <summary>
		/// Field initializers run before this body, so both hashtables already exist when
		/// Initialize fills them; a key repeated in Initialize (after upper-casing) would make
		/// Hashtable.Add throw and the constructor fail.
		/// </summary>
		public DatabaseEncoder() {		
			Initialize();
		}

		/// <summary>
		/// Gets and sets if the encoder should use encoding or not.
		/// </summary>
		public bool UseCoding {
			// When false, Table, Field, GetField and TableDotField return the names they were
			// given without checking them against the maps; the backing field starts as true.
			get {
				return useCoding;
			}
			set {
				useCoding = value;
			}
		}

		/// <summary>
		/// Fetches the obfuscated table name.
		/// Hash table search.
		/// </summary>
		/// <param name="originalTable"></param>
		/// <returns></returns>
		public string Table(string originalTable) {
			// With coding off the name comes back exactly as passed, keeping its original case.
			if (!UseCoding) {
				return originalTable;
			}
			// Keys were upper-cased with the invariant culture when added, so the lookup
			// upper-cases the same way and "brand", "Brand" and "BRAND" all yield "t0"; a null
			// name throws NullReferenceException from ToUpper before any lookup.
			String res = (String)mTableToTableName[originalTable.ToUpper(CultureInfo.InvariantCulture)];
			// The Hashtable indexer returns null for a missing key, which is how an unmapped table
			// is detected here.
			if (res == null) {
				throw new ArgumentException("Table " + originalTable + " not mapped");
			} 
			else {
				return res;
			}			
		}	

		/// <summary>
		/// Fetches the obfuscated field name.
		/// Hash table search.
		/// </summary>
		/// <param name="tableName">Real table</param>
		/// <param name="fieldName">Real field</param>
		/// <returns></returns>
		public string Field(string tableName, string fieldName) {
			if (!UseCoding) {
				return fieldName;
			}
			// The key uses the real table name, not its alias: ("Tile", "isActual") becomes
			// "TILE.ISACTUAL" and yields "f124".
			string tablePlusField = tableName + "." + fieldName;
			// Field aliases repeat across tables (Tile and TileImport both map TileID to f104), so
			// a field is only found together with its table.
			String res = (String)mTableDotFieldToField[tablePlusField.ToUpper(CultureInfo.InvariantCulture)];
			if (res == null) {
				throw new ArgumentException("Pair " + tableName + " and " + fieldName + " not found in TableDotFielsToField map");
			} 
			else {
				return res;
			}			
		}

		/// <summary>
		/// Fetches the obfuscated table name + "." + obfuscated fieldname.
		/// Hash table search.
		/// </summary>
		/// <param name="tableName">Real table</param>
		/// <param name="fieldName">Real field</param>
		/// <returns></returns>
		public string GetField(string tableName, string fieldName) {
			if (!UseCoding) {
				// With coding off both names are joined as given, with no case change.
				return tableName + "." + fieldName;
			}
			string tablePlusField = tableName + "." + fieldName;
			String obfuscatedField = (String)mTableDotFieldToField[tablePlusField.ToUpper(CultureInfo.InvariantCulture)];
			// The table alias comes through Table, so an unmapped table throws there; for example
			// ("Brand", "Name") gives "t0.f2".
			return Table(tableName) + "." + obfuscatedField;
		}

		/// <summary>
		/// Wraps Table and Field. First fetches the obfuscated table name and then 
		/// the obfuscated field name.
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public string TableDotField(string tableName, string fieldName) {
			// Table runs first, so an unknown table is reported before the field is checked; with
			// coding off each call passes its name through and the result is simply "table.field".
			return Table(tableName) +"."+ Field(tableName, fieldName);
		}

		/// <summary>
		/// Wraps Table and Field. First fetches the obfuscated table name and then 
		/// the obfuscated field name. The argument is string "TABLENAME.FIELD"
		/// </summary>
		/// <param name="tableDotField"></param>
		/// <returns></returns>
		public string TableDotField(string tableDotField) {
			// Splits on every dot: "Brand.Name" gives two pieces, while "Brand", "a.b.c", ".Name"
			// and "Brand." give one piece, three pieces or an empty piece and are rejected below.
			string [] pieces = tableDotField.Split('.');
			if (pieces.Length != 2 || "".Equals(pieces[0])|| "".Equals(pieces[1])){			
				throw new ArgumentException("Invalid argument format, use TABLE.FIELD",  tableDotField);		
			} 
			else {
				// The pieces are passed on as written; case is handled by the lookups in Table and
				// Field.
				return TableDotField(pieces[0], pieces[1]);
			}
		}



		/// <summary>
		/// Read and written only through UseCoding; starting at true means a new encoder maps names
		/// until switched off.
		/// </summary>
		bool useCoding = true;		

		/// <summary>
		/// Keys are real table names upper-cased with the invariant culture, values the aliases
		/// given to AddTable; read through mTableToTableName.
		/// </summary>
		private Hashtable tableToTableName = new Hashtable(); 
		/// <summary>
		/// This hashtable contains the real table names as keys 
		/// and the obfuscated table names  as values.
		/// </summary>
		private Hashtable mTableToTableName {
			get {
				return tableToTableName;
			}
		}
	
		/// <summary>
		/// Keys are "TABLE.FIELD" strings upper-cased the same way, values the field aliases; the
		/// table prefix keeps repeated field aliases apart.
		/// </summary>
		private Hashtable tableDotFieldToField = new Hashtable();

		/// <summary>
		/// This hashtable contains the real fieldnames as keys
		/// and the obfuscated fieldnames as values.
		/// </summary>
		private Hashtable mTableDotFieldToField {
			get {
				return tableDotFieldToField;
			}
		}

		/// <summary>
		/// Each key may be added only once, because Hashtable.Add throws ArgumentException on a
		/// repeated key even when the alias differs. Aliases themselves may repeat: TileImport
		/// mirrors the Tile field aliases, TileTypeCopy mirrors TileType, and TileTranslation and
		/// SeriesTranslation reuse aliases also given to Translation, UsageArea and TileBarcode
		/// fields.
		/// </summary>
		private void Initialize() {
			AddTable("Brand", "t0");
			AddTableDotField("Brand.BrandID","f1");
			AddTableDotField("Brand.Name","f2");
			AddTableDotField("Brand.ShortName","f3");
			AddTableDotField("Brand.FolderName","f4");
			AddTableDotField("Brand.Description","f5");
			AddTableDotField("Brand.HomePage","f6");
			AddTableDotField("Brand.LastUpdate","f7");
			AddTableDotField("Brand.Country","f8");
			AddTableDotField("Brand.Logo","f9");
			AddTableDotField("Brand.BrandGroupID","f10");
			AddTableDotField("Brand.Group","f11");
			AddTableDotField("Brand.GroupPage","f12");
			AddTableDotField("Brand.Single","f13");
			AddTableDotField("Brand.IsActual","f14");
			AddTableDotField("Brand.IsNew","f15");
			AddTableDotField("Brand.Note","f16");
			AddTableDotField("Brand.ReadOnly","f17");
			AddTableDotField("Brand.Priority","f18");
			AddTableDotField("Brand.InfoID","f19");
			// Aliases are plain strings, so a suffixed value such as this is stored and returned
			// like any other.
			AddTableDotField("Brand.HasImages", "f19a");

			AddTable("BrandGroup", "t1");
			AddTableDotField("BrandGroup.BrandGroupID","f20");
			AddTableDotField("BrandGroup.Name","f21");
			AddTableDotField("BrandGroup.Description","f22");
			AddTableDotField("BrandGroup.HomePage","f23");
			AddTableDotField("BrandGroup.Logo","f24");
			AddTableDotField("BrandGroup.InfoID","f25");
			AddTable("Destination", "t2");
			AddTableDotField("Destination.DestinationID","f26");
			AddTableDotField("Destination.Name","f27");
			AddTableDotField("Destination.Description","f28");
			AddTableDotField("Destination.WordID","f29");
			AddTable("Fair","t3");
			AddTableDotField("Fair.FairID","f30");
			AddTableDotField("Fair.Name","f31");
			AddTableDotField("Fair.Date","f32");
			AddTableDotField("Fair.Description","f33");
			AddTableDotField("Fair.Logo","f34");
			AddTableDotField("Fair.InfoID","f35");
			AddTable("Format","t4");
			AddTableDotField("Format.FormatID","f36");
			AddTableDotField("Format.Name","f37");
			AddTableDotField("Format.Width","f38");
			AddTableDotField("Format.Height","f39");
			AddTable("Info","t5");
			AddTableDotField("Info.InfoID","f40");
			AddTableDotField("Info.Name","f41");
			AddTableDotField("Info.Description","f42");
			AddTableDotField("Info.Link","f43");
			AddTable("Languages","t6");
			AddTableDotField("Languages.LanguageID","f44");
			AddTableDotField("Languages.Name","f45");
			AddTableDotField("Languages.NativeName","f46");
			AddTableDotField("Languages.Codepage","f47");
			AddTable("Material","t7");
			AddTableDotField("Material.MaterialID","f48");
			AddTableDotField("Material.Name","f49");
			AddTableDotField("Material.Description","f50");
			AddTableDotField("Material.Image","f51");
			AddTableDotField("Material.WordID","f52");
			AddTable("Packing","t8");
			AddTableDotField("Packing.PackingID","f53");
			AddTableDotField("Packing.PiecesPerBox","f54");
			AddTableDotField("Packing.KgPerBox","f55");
			AddTableDotField("Packing.M2PerBox","f56");
			AddTableDotField("Packing.BoxPerPalette","f57");
			AddTable("Portfolio","t9");
			AddTableDotField("Portfolio.SeriesID","f58");
			AddTableDotField("Portfolio.TileSetID","f59");
			AddTableDotField("Portfolio.FileName","f60");
			AddTable("PriceGroup","t10");
			AddTableDotField("PriceGroup.PriceGroupID","f61");
			AddTableDotField("PriceGroup.PriceGroupCode","f62");
			AddTableDotField("PriceGroup.Price","f63");
			AddTableDotField("PriceGroup.Name","f64");
			AddTableDotField("PriceGroup.BrandID","f65");
			AddTableDotField("PriceGroup.CurrencyName","f66");
			AddTable("PriceUnit","t11");
			AddTableDotField("PriceUnit.PriceUnitID","f67");
			AddTableDotField("PriceUnit.Name","f68");
			AddTableDotField("PriceUnit.Description","f69");
			AddTableDotField("PriceUnit.WordID","f70");
			AddTable("Profile3D","t12");
			AddTableDotField("Profile3D.Profile3DID","f71");
			AddTableDotField("Profile3D.Name","f72");
			AddTableDotField("Profile3D.Data","f73");
			AddTableDotField("Profile3D.Description","f74");
			AddTableDotField("Profile3D.Image","f75");
			AddTable("Series","t13");
			AddTableDotField("Series.SeriesID","f76");
			AddTableDotField("Series.Name","f77");
			AddTableDotField("Series.BrandID","f78");
			AddTableDotField("Series.Description","f79");
			AddTableDotField("Series.NewDate","f80");
			AddTableDotField("Series.DeleteDate","f81");
			AddTableDotField("Series.IsActual","f82");
			AddTableDotField("Series.IsNew","f83");
			AddTableDotField("Series.FolderName","f84");
			AddTableDotField("Series.SeriesGroupID","f85");
			AddTableDotField("Series.InfoID","f86");
			AddTable("SeriesGroup","t14");
			AddTableDotField("SeriesGroup.SeriesGroupID","f87");
			AddTableDotField("SeriesGroup.Name","f88");
			AddTableDotField("SeriesGroup.BrandID","f89");
			AddTableDotField("SeriesGroup.Description","f90");
			AddTableDotField("SeriesGroup.NewDate","f91");
			AddTableDotField("SeriesGroup.DeleteDate","f92");
			AddTableDotField("SeriesGroup.IsActual","f93");
			AddTableDotField("SeriesGroup.InfoID","f94");
			AddTable("Standard","t15");
			AddTableDotField("Standard.StandardID","f95");
			AddTableDotField("Standard.Name","f96");
			AddTableDotField("Standard.StandardType","f97");
			AddTableDotField("Standard.WordID","f98");
			AddTable("Style","t16");
			AddTableDotField("Style.StyleID","f99");
			AddTableDotField("Style.Name","f100");
			AddTableDotField("Style.Description","f101");
			AddTableDotField("Style.Image","f102");
			AddTableDotField("Style.WordID","f103");
			AddTable("Tile","t17");
			AddTableDotField("Tile.TileID","f104");
			AddTableDotField("Tile.OrderNumber","f105");
			AddTableDotField("Tile.FileName","f106");
			AddTableDotField("Tile.SeriesID","f107");
			AddTableDotField("Tile.TileTypeID","f108");
			AddTableDotField("Tile.TileColorID","f109");
			AddTableDotField("Tile.MaterialID","f110");
			AddTableDotField("Tile.FormatID","f111");
			AddTableDotField("Tile.Width","f112");
			AddTableDotField("Tile.Height","f113");
			AddTableDotField("Tile.Thickness","f114");
			AddTableDotField("Tile.JointSize","f115");
			AddTableDotField("Tile.DestinationID","f116");
			AddTableDotField("Tile.Updated","f117");
			AddTableDotField("Tile.PriceUnitID","f118");
			AddTableDotField("Tile.PriceGroupID","f119");
			AddTableDotField("Tile.Price","f120");
			AddTableDotField("Tile.NewDate","f121");
			AddTableDotField("Tile.DeletedDate","f122");
			AddTableDotField("Tile.SpecialRequest","f123");
			// The lower-case spelling is harmless: the key is stored as "TILE.ISACTUAL", so a
			// lookup with "IsActual" still matches.
			AddTableDotField("Tile.isActual","f124");
			AddTableDotField("Tile.Profile3DID","f125");
			AddTableDotField("Tile.TileShapeID","f126");
			AddTableDotField("Tile.UsageAreaID","f127");
			AddTableDotField("Tile.Antislip","f128");
			AddTableDotField("Tile.PEI","f129");
			AddTableDotField("Tile.HandMade","f130");
			AddTableDotField("Tile.PackingID","f131");
			AddTableDotField("Tile.Description","f132");
			AddTableDotField("Tile.TileID2","f133");
			AddTableDotField("Tile.Reflection","f134");
			AddTableDotField("Tile.Unusable","f135");
			AddTableDotField("Tile.Modified","f136");
			AddTableDotField("Tile.InfoID","f137");
			AddTableDotField("Tile.OuterJoint","f137a");
			AddTableDotField("Tile.TileStyleID","f137b");
			AddTableDotField("Tile.DiffuseMap","f137c");
			AddTableDotField("Tile.ReflectionMap","f137d");
			AddTableDotField("Tile.GlossinessMap","f137e");
			AddTableDotField("Tile.TransparencyMap","f137f");
			AddTableDotField("Tile.BumpMap","f137g");
			AddTableDotField("Tile.MaterialData","f137h");
			AddTableDotField("Tile.ChamferEdgeSegments","f137i");
			AddTableDotField("Tile.ChamferAmount","f137j");
			AddTableDotField("Tile.Thickness2","f137k");
			AddTableDotField("Tile.HasGeometry","f137l");
			AddTableDotField("Tile.VariationMaterials","f137m");
			AddTableDotField("Tile.MaterialTemplateID","f137n");
			AddTableDotField("Tile.DisplacementMap","f137o");
			AddTableDotField("Tile.NumberOfVariations","f137p");
			AddTableDotField("Tile.UpdateMapsNeeded","f137q");
			AddTableDotField("Tile.ChamferHeight","f137r");
			AddTableDotField("Tile.ChamferTypeID","f137s");
			AddTableDotField("Tile.NormalMap","f137t");
			AddTableDotField("Tile.EAN", "f137u");
			AddTableDotField("Tile.BumpFactor", "f137v");
			AddTableDotField("Tile.Glossiness", "f137w");
			AddTableDotField("Tile.DisplacementFactor", "f137x");
			AddTableDotField("Tile.PricePerBox","f137y");
			AddTableDotField("Tile.Currency", "f137z");
			AddTableDotField("Tile.Supplier","f137a1");
			AddTableDotField("Tile.SupplierOrderNumder","f137a2");
			AddTableDotField("Tile.TileShapeType","f137a3");
			AddTableDotField("Tile.QualityTypeID","f137a4");
			AddTableDotField("Tile.ApplicationAreaID","f137a5");
			AddTableDotField("Tile.DeepLink","f137a6");
			AddTableDotField("Tile.TileOrientation","f137a7");
			AddTableDotField("Tile.OriginalTileID","f137a8");
			AddTableDotField("Tile.OriginalTileBrandName", "f137a9");
			AddTableDotField("Tile.AmbientOcclusionMap", "f137a10");
			AddTable("TileColor","t18");
			AddTableDotField("TileColor.TileColorID","f138");
			AddTableDotField("TileColor.Name","f139");
			AddTableDotField("TileColor.PrimaryRGBColor","f140");
			AddTableDotField("TileColor.SecondaryRGBColor","f141");
			AddTableDotField("TileColor.Texture","f142");
			AddTableDotField("TileColor.TextureDescription","f143");
			AddTableDotField("TileColor.WordID","f144");
			AddTable("TileGroup","t19");
			AddTableDotField("TileGroup.TileGroupID","f145");
			AddTableDotField("TileGroup.PriceGroupCode","f146");
			AddTableDotField("TileGroup.TileGroupBNR","f147");
			AddTableDotField("TileGroup.Image","f148");
			AddTableDotField("TileGroup.InfoID","f149");
			AddTable("TileImport","t20");
			// Same field aliases as Tile, one for one; lookups still need the TileImport prefix,
			// and Table("TileImport") gives t20, not t17.
			AddTableDotField("TileImport.TileID","f104");
			AddTableDotField("TileImport.OrderNumber","f105");
			AddTableDotField("TileImport.FileName","f106");
			AddTableDotField("TileImport.SeriesID","f107");
			AddTableDotField("TileImport.TileTypeID","f108");
			AddTableDotField("TileImport.TileColorID","f109");
			AddTableDotField("TileImport.MaterialID","f110");
			AddTableDotField("TileImport.FormatID","f111");
			AddTableDotField("TileImport.Width","f112");
			AddTableDotField("TileImport.Height","f113");
			AddTableDotField("TileImport.Thickness","f114");
			AddTableDotField("TileImport.JointSize","f115");
			AddTableDotField("TileImport.DestinationID","f116");
			AddTableDotField("TileImport.Updated","f117");
			AddTableDotField("TileImport.PriceUnitID","f118");
			AddTableDotField("TileImport.PriceGroupID","f119");
			AddTableDotField("TileImport.Price","f120");
			AddTableDotField("TileImport.NewDate","f121");
			AddTableDotField("TileImport.DeletedDate","f122");
			AddTableDotField("TileImport.SpecialRequest","f123");
			AddTableDotField("TileImport.isActual","f124");
			AddTableDotField("TileImport.Profile3DID","f125");
			AddTableDotField("TileImport.TileShapeID","f126");
			AddTableDotField("TileImport.UsageAreaID","f127");
			AddTableDotField("TileImport.Antislip","f128");
			AddTableDotField("TileImport.PEI","f129");
			AddTableDotField("TileImport.HandMade","f130");
			AddTableDotField("TileImport.PackingID","f131");
			AddTableDotField("TileImport.Description","f132");
			AddTableDotField("TileImport.TileID2","f133");
			AddTableDotField("TileImport.Reflection","f134");
			AddTableDotField("TileImport.Unusable","f135");
			AddTableDotField("TileImport.Modified","f136");
			AddTableDotField("TileImport.InfoID","f137");
			AddTableDotField("TileImport.OuterJoint","f137a");
			AddTableDotField("TileImport.TileStyleID","f137b");
			AddTableDotField("TileImport.DiffuseMap","f137c");
			AddTableDotField("TileImport.ReflectionMap","f137d");
			AddTableDotField("TileImport.GlossinessMap","f137e");
			AddTableDotField("TileImport.TransparencyMap","f137f");
			AddTableDotField("TileImport.BumpMap","f137g");
			AddTableDotField("TileImport.MaterialData","f137h");
			AddTableDotField("TileImport.ChamferEdgeSegments","f137i");
			AddTableDotField("TileImport.ChamferAmount","f137j");
			AddTableDotField("TileImport.Thickness2","f137k");
			AddTableDotField("TileImport.HasGeometry","f137l");
			AddTableDotField("TileImport.VariationMaterials","f137m");
			AddTableDotField("TileImport.MaterialTemplateID","f137n");
			AddTableDotField("TileImport.DisplacementMap","f137o");
			AddTableDotField("TileImport.NumberOfVariations","f137p");
			AddTableDotField("TileImport.UpdateMapsNeeded","f137q");
			AddTableDotField("TileImport.ChamferHeight","f137r");
			AddTableDotField("TileImport.ChamferTypeID","f137s");
			AddTableDotField("TileImport.NormalMap","f137t");
			AddTableDotField("TileImport.EAN", "f137u");
			AddTableDotField("TileImport.BumpFactor", "f137v");
			AddTableDotField("TileImport.Glossiness", "f137w");
			AddTableDotField("TileImport.DisplacementFactor", "f137x");
			AddTableDotField("TileImport.PricePerBox", "f137y");
			AddTableDotField("TileImport.Currency", "f137z");
			AddTableDotField("TileImport.Supplier","f137a1");
			AddTableDotField("TileImport.SupplierOrderNumder","f137a2");
			AddTableDotField("TileImport.TileShapeType","f137a3");
			AddTableDotField("TileImport.QualityTypeID","f137a4");
			AddTableDotField("TileImport.ApplicationAreaID","f137a5");
			AddTableDotField("TileImport.DeepLink","f137a6");
			AddTableDotField("TileImport.TileOrientation","f137a7");
			AddTableDotField("TileImport.OriginalTileID", "f137a8");
			AddTableDotField("TileImport.OriginalTileBrandName", "f137a9");
			AddTableDotField("TileImport.AmbientOcclusionMap", "f137a10");
			AddTable("TileSet","t21");
			AddTableDotField("TileSet.TileSetID","f184");
			AddTableDotField("TileSet.Name","f185");
			AddTableDotField("TileSet.BaseSize","f186");
			AddTableDotField("TileSet.StyleID","f187");
			AddTableDotField("TileSet.Description","f188");
			AddTableDotField("TileSet.SeriesID","f189");
			AddTableDotField("TileSet.DestinationID","f190");
			AddTableDotField("TileSet.InfoID","f191");
			AddTable("TileSetToTileRef","t22");
			AddTableDotField("TileSetToTileRef.TileSetID","f192");
			AddTableDotField("TileSetToTileRef.TileID","f193");
			AddTableDotField("TileSetToTileRef.TilePriority","f194");
			AddTable("TileShape","t23");
			AddTableDotField("TileShape.TileShapeID","f195");
			AddTableDotField("TileShape.Data","f196");
			AddTable("TileToFairRef","t24");
			AddTableDotField("TileToFairRef.TileId","f197");
			AddTableDotField("TileToFairRef.FairID","f198");
			AddTable("TileToStandardRef","t25");
			AddTableDotField("TileToStandardRef.TileID","f199");
			AddTableDotField("TileToStandardRef.StandardID","f200");
			AddTable("TileToTileColorRef","t26");
			AddTableDotField("TileToTileColorRef.TileColorID","f201");
			AddTableDotField("TileToTileColorRef.TileID","f202");
			AddTable("TileToTileGroupRef","t27");
			AddTableDotField("TileToTileGroupRef.TileGtroupID","f203");
			AddTableDotField("TileToTileGroupRef.TileID","f204");
			AddTable("TileToTileRef","t28");
			AddTableDotField("TileToTileRef.TileID","f205");
			AddTableDotField("TileToTileRef.TileRefID","f206");
			AddTable("TileType","t29");
			AddTableDotField("TileType.TileTypeID","f207");
			AddTableDotField("TileType.Name","f208");
			AddTableDotField("TileType.ShortName","f209");
			AddTableDotField("TileType.Description","f210");
			AddTableDotField("TileType.WordID","f211");
			AddTable("Translation","t30");
			AddTableDotField("Translation.WordID","f212");
			AddTableDotField("Translation.Translated","f213");
			AddTableDotField("Translation.LanguageID","f214");
			AddTable("UsageArea","t31");
			AddTableDotField("UsageArea.UsageAreaID","f215");
			AddTableDotField("UsageArea.Name","f216");
			AddTableDotField("UsageArea.ShortName","f217");
			AddTableDotField("UsageArea.Description","f218");
			AddTableDotField("UsageArea.WordID","f219");
			AddTable("TileBarcode","t32");
			AddTableDotField("TileBarcode.TileBarcodeID","f220");
			AddTableDotField("TileBarcode.TileID","f221");
			AddTableDotField("TileBarcode.TypeBarcode","f222");
			AddTableDotField("TileBarcode.Barcode","f223");
			AddTable("TileStyle","t33");
			AddTableDotField("TileStyle.TileStyleID","f250");
			AddTableDotField("TileStyle.Name","f251");
			AddTableDotField("TileStyle.Description","f252");
			AddTableDotField("TileStyle.WordID","f253");
			AddTable("DBInfo","t34");
			AddTableDotField("DBInfo.DBInfoID","f260");
			AddTableDotField("DBInfo.VersionStructure","f261");
			AddTableDotField("DBInfo.SystemData","f262");
			AddTable("TileDominantColors", "t35");
			AddTableDotField("TileDominantColors.ID", "f270");
			AddTableDotField("TileDominantColors.TileID", "f271");
			AddTableDotField("TileDominantColors.ColorRgb", "f272");
			AddTableDotField("TileDominantColors.ColorWeight", "f273");
			AddTableDotField("TileDominantColors.PritezaPaletteID", "f274");
			AddTable("PritezaPalette", "t36");
			AddTableDotField("PritezaPalette.PaletteID", "f280");
			AddTableDotField("PritezaPalette.ColorRgb", "f281");
			AddTable("TileTypeCopy","t37");
			// Repeats the TileType field aliases under a separate table key, so both tables
			// resolve the same column names to f207 through f211.
			AddTableDotField("TileTypeCopy.TileTypeID","f207");
			AddTableDotField("TileTypeCopy.Name","f208");
			AddTableDotField("TileTypeCopy.ShortName","f209");
			AddTableDotField("TileTypeCopy.Description","f210");
			AddTableDotField("TileTypeCopy.WordID","f211");
			AddTable("TileTranslation", "t38");
			// These aliases coincide with ones registered for Translation and UsageArea fields;
			// this causes no clash because only the keys must be unique.
			AddTableDotField("TileTranslation.ID", "f212");
			AddTableDotField("TileTranslation.BrandID", "f213");
			AddTableDotField("TileTranslation.TileID", "f214");
			AddTableDotField("TileTranslation.DescriptionTranslated", "f215");
			AddTableDotField("TileTranslation.LanguageID", "f216");
			AddTable("SeriesTranslation", "t39");
			// These aliases coincide with ones registered for UsageArea and TileBarcode fields; as
			// above, only the keys must be unique.
			AddTableDotField("SeriesTranslation.ID", "f217");
			AddTableDotField("SeriesTranslation.BrandID", "f218");
			AddTableDotField("SeriesTranslation.SeriesID", "f219");
			AddTableDotField("SeriesTranslation.NameTranslated", "f220");
			AddTableDotField("SeriesTranslation.LanguageID", "f221");
		}		
		/// <summary>
		/// Generates a dictionary containing all mapls
		/// </summary>
		/// <returns></returns>
		public Dictionary<String, String> GenerateMappingDict()
		{
			// Keys come from the stored upper-cased names, so the result holds, for example,
			// "BRAND" → "t0" and "BRAND.NAME" → "f2"; nothing is kept under the original casing.
			Dictionary<String, String> dict = new Dictionary<String, String>();

			// Hashtable enumeration order is unspecified, so the order in which entries enter the
			// result is too; for every table the whole field map is scanned, so the work grows
			// with tables times fields.
			foreach (DictionaryEntry de in tableToTableName)
			{
				// Table keys hold no dot and field keys do, so the two kinds never share a key.
				if(!dict.ContainsKey(de.Key.ToString()))
					dict.Add(de.Key.ToString(), de.Value.ToString());

				foreach (DictionaryEntry df in tableDotFieldToField)
				{
					// Compares the whole text before the first dot, so "BRANDGROUP.NAME" is
					// grouped with BRANDGROUP and not with BRAND; a field whose table was never
					// registered would be left out.
					if (df.Key.ToString().Split('.')[0].Equals(de.Key.ToString()) && !dict.ContainsKey(df.Key.ToString()))
						dict.Add(df.Key.ToString(), df.Value.ToString());
				}
			}

			return dict;
		}

		/// <summary>
		/// Upper-cases with the invariant culture so the key matches the lookup in Table regardless
		/// of the current culture; a repeated table name throws ArgumentException from
		/// Hashtable.Add.
		/// </summary>
		private void AddTable(String table, String alias) {
			mTableToTableName.Add(table.ToUpper(CultureInfo.InvariantCulture), alias);
		}

		private void AddTableDotField(String table_dot_field, String alias)
		{
			// Applies the same upper-casing as AddTable to the whole "Table.Field" string,
			// matching how Field and GetField build their lookup keys.
			mTableDotFieldToField.Add(table_dot_field.ToUpper(CultureInfo.InvariantCulture), alias);
		}
	}
}
