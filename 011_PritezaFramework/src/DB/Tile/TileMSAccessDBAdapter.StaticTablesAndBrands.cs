/*
 * Loads the tile catalogue's lookup tables from an OLE DB (Access) database into collection
 * fields, which the read-only properties here hand out directly. ReadStaticTables runs one command
 * through a fixed sequence of SELECTs, clearing each collection before it refills it. The order
 * matters because later tables resolve references against collections filled earlier: brand groups
 * look up Infos, and series look up Brands, Infos and SeriesGroups. Every brand query apart from
 * ReadBrands goes through QueryBrands, which also rebuilds BrandGroups. Each method that opens the
 * connection calls DecreaseLoadingCounter in a finally block, and all but GetSimilarColors rethrow
 * OleDbException as TileDBException.
 */
namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        /// <summary>
        /// The properties below return the live backing fields, so callers share the same instances
        /// that ReadStaticTables clears and refills in place. RefreshStaticTables instead assigns
        /// new instances to brands and tileShapes, so a reference to Brands or TileShapes taken
        /// before a refresh no longer matches the property afterwards.
        /// </summary>
        public Priteza.Datamodel.Tiles.MaterialCollection Materials
        {
            get { return materials; }
        }

        public Priteza.Datamodel.Tiles.FormatCollection Formats
        {
            get { return formats; }
        }

        public Priteza.Datamodel.Tiles.TileTypeCollection TileTypes
        {
            get { return tileTypes; }
        }

        public Priteza.Datamodel.Tiles.TileStyleCollection TileStyles
        {
            get { return tileStyles; }
        }

        public Priteza.Datamodel.Tiles.TileShapeCollection TileShapes
        {
            get { return tileShapes; }
        }

        public Priteza.Datamodel.Tiles.TileColorCollection TileColors
        {
            get { return tileColors; }
        }

        public Priteza.Datamodel.Tiles.PriceUnitCollection PriceUnits
        {
            get { return priceUnits; }
        }

        public Priteza.Datamodel.Tiles.PriceGroupCollection PriceGroups
        {
            get { return priceGroups; }
        }

        public Priteza.Datamodel.Tiles.PackingCollection Packings
        {
            get { return packings; }
        }

        public Priteza.Datamodel.Tiles.BrandCollection Brands
        {
            get { return brands; }
        }

        public Priteza.Datamodel.Tiles.SeriesCollection Series
        {
            get { return series; }
        }

        public Priteza.Datamodel.Tiles.SeriesGroupCollection SeriesGroups
        {
            get { return seriesGroups; }
        }

        public Priteza.Datamodel.Tiles.Palette PritezaPalette
        {
            get { return pritezaPalette; }
        }

        public Priteza.Datamodel.Tiles.UsageAreaCollection UsageAreas
        {
            get { return usageAreas; }
        }

        public Priteza.Datamodel.Tiles.Profile3DCollection Profiles3D
        {
            get { return profiles; }
        }

        public Priteza.Datamodel.Tiles.LanguageCollection Languages
        {
            get { return languages; }
        }

        public Priteza.Datamodel.Tiles.InfoCollection Infos
        {
            get { return infos; }
        }

        /// <summary>
        /// ReadStaticTables compares this value with 1.0 and 2.0 to decide whether the TileStyle
        /// and PritezaPalette tables exist and are read. The setter is protected, so only this
        /// class and derived classes assign it.
        /// </summary>
        public System.Version VersionStructure
        {
            get { return version; }
            protected set { version = value; }
        }

        /// <summary>
        /// Reads only the Languages table, picks a language by its Name and hands it to
        /// TranslateDB. The other static tables are not read on this path. A null or empty
        /// setLanguage, or a Languages table with no rows, runs the full parameterless load
        /// instead.
        /// </summary>
        public void ReadStaticTables(string setLanguage)
        {
            // languageApplied is set only when a language list was read and a language was applied. In every
            // other case the call falls back to the parameterless overload.
            bool languageApplied = false;
            if (!string.IsNullOrEmpty(setLanguage))
            {
                Priteza.Datamodel.Tiles.Language language;
                try
                {
                    // The boolean result of TryOpenConnection is not checked here, so the command
                    // is created on whatever state connection is left in.
                    TryOpenConnection(true);
                    System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                    // Clearing first keeps rows from an earlier call from piling up alongside the
                    // fresh ones.
                    Languages.Clear();
                    dbCommand.CommandText = "SELECT * FROM " + Table("Languages");
                    System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                    try
                    {
                        while (dbDataReader.Read())
                        {
                            // LanguageID and CodePage go through Convert.ToUInt32, which throws
                            // InvalidCastException on a DBNull cell. That exception is not an
                            // OleDbException, so it passes the catch below unwrapped.
                            Priteza.Datamodel.Tiles.Language language2 = new Priteza.Datamodel.Tiles.Language(System.Convert.ToUInt32(dbDataReader[Field("Languages", "LanguageID")]));
                            language2.Name = System.Convert.ToString(dbDataReader[Field("Languages", "Name")]);
                            language2.NativeName = System.Convert.ToString(dbDataReader[Field("Languages", "NativeName")]);
                            language2.CodePage = System.Convert.ToUInt32(dbDataReader[Field("Languages", "CodePage")]);
                            Languages.Add(language2);
                        }
                    }
                    finally
                    {
                        dbDataReader.Close();
                    }
                }
                catch (System.Data.OleDb.OleDbException inner)
                {
                    throw new TileDBException(inner);
                }
                finally
                {
                    // This runs on success and on failure alike, and it runs before the language
                    // is chosen, so TranslateDB is called after the loading counter has already
                    // been decreased.
                    DecreaseLoadingCounter();
                }
                language = null;
                if (Languages != null && Languages.Count > 0)
                {
                    foreach (Priteza.Datamodel.Tiles.Language item in Languages)
                    {
                        // The == comparison is ordinal and case-sensitive, so "english" does not
                        // match a row named "English".
                        if (item.Name == setLanguage)
                        {
                            language = item;
                            break;
                        }
                    }
                    if (language == null)
                    {
                        // If no Name matches, the language with ID 1 is used. For example,
                        // setLanguage "Klingon" with rows 1 and 2 named otherwise selects row 1.
                        language = Languages.GetByID(1u);
                    }
                    TranslateDB(language);
                    languageApplied = true;
                }
            }
            if (!languageApplied)
            {
                ReadStaticTables();
            }
        }

        /// <summary>
        /// Full load of every static table through one reused command. Each reader is closed in its
        /// own finally block before the command text changes and ExecuteReader runs again, so only
        /// one reader is open at a time. Infos is read before Brands, and Brands and SeriesGroups
        /// are read before Series, because the later rows look up the earlier collections by ID.
        /// </summary>
        public void ReadStaticTables()
        {
            try
            {
                TryOpenConnection(true);
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                Languages.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Languages");
                System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        // Convert.ToString turns a DBNull text cell into an empty string.
                        // Convert.ToUInt32 on a DBNull ID throws InvalidCastException, which
                        // escapes the OleDbException handler at the end of this method.
                        Priteza.Datamodel.Tiles.Language language = new Priteza.Datamodel.Tiles.Language(System.Convert.ToUInt32(dbDataReader[Field("Languages", "LanguageID")]));
                        language.Name = System.Convert.ToString(dbDataReader[Field("Languages", "Name")]);
                        language.NativeName = System.Convert.ToString(dbDataReader[Field("Languages", "NativeName")]);
                        language.CodePage = System.Convert.ToUInt32(dbDataReader[Field("Languages", "CodePage")]);
                        Languages.Add(language);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                Materials.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Material");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Material material = new Priteza.Datamodel.Tiles.Material(System.Convert.ToUInt32(dbDataReader[Field("Material", "MaterialID")]));
                        material.Name = System.Convert.ToString(dbDataReader[Field("Material", "Name")]);
                        material.Description = System.Convert.ToString(dbDataReader[Field("Material", "Description")]);
                        material.ImageFileName = System.Convert.ToString(dbDataReader[Field("Material", "Image")]);
                        material.WordID = System.Convert.ToUInt32(dbDataReader[Field("Material", "WordID")]);
                        Materials.Add(material);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                TileTypes.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("TileType");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.TileType tileType = new Priteza.Datamodel.Tiles.TileType(System.Convert.ToUInt32(dbDataReader[Field("TileType", "TileTypeID")]));
                        tileType.Name = System.Convert.ToString(dbDataReader[Field("TileType", "Name")]);
                        tileType.Description = System.Convert.ToString(dbDataReader[Field("TileType", "Description")]);
                        tileType.ShortName = System.Convert.ToString(dbDataReader[Field("TileType", "ShortName")]);
                        TileTypes.Add(tileType);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                // TileStyles is cleared whatever the version, so on a structure version of 1.0 or
                // lower it ends up empty rather than stale.
                TileStyles.Clear();
                // System.Version treats an unset Build as -1. That makes a stored 1.0.0 compare
                // greater than new Version(1, 0), and the table is read. Only exactly 1.0, or
                // anything lower, skips it.
                if (VersionStructure > new System.Version(1, 0))
                {
                    dbCommand.CommandText = "SELECT * FROM " + Table("TileStyle");
                    dbDataReader = dbCommand.ExecuteReader();
                    try
                    {
                        while (dbDataReader.Read())
                        {
                            Priteza.Datamodel.Tiles.TileStyle tileStyle = new Priteza.Datamodel.Tiles.TileStyle(System.Convert.ToUInt32(dbDataReader[Field("TileStyle", "TileStyleID")]));
                            // A style row whose Name is DBNull is dropped entirely, and its
                            // Description is never read.
                            if (dbDataReader[Field("TileStyle", "Name")] != System.DBNull.Value)
                            {
                                tileStyle.Name = System.Convert.ToString(dbDataReader[Field("TileStyle", "Name")]);
                                tileStyle.Description = System.Convert.ToString(dbDataReader[Field("TileStyle", "Description")]);
                                TileStyles.Add(tileStyle);
                            }
                        }
                    }
                    finally
                    {
                        dbDataReader.Close();
                    }
                }
                Destinations.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Destination");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Destination destination = new Priteza.Datamodel.Tiles.Destination(System.Convert.ToUInt32(dbDataReader[Field("Destination", "DestinationID")]));
                        destination.Name = System.Convert.ToString(dbDataReader[Field("Destination", "Name")]);
                        destination.Description = System.Convert.ToString(dbDataReader[Field("Destination", "Description")]);
                        Destinations.Add(destination);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                // Infos has to be filled before the brand and series queries below, since
                // QueryBrands and the series loop resolve InfoID through Infos.GetByID.
                Infos.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Info");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Info info = new Priteza.Datamodel.Tiles.Info(System.Convert.ToUInt32(dbDataReader[Field("Info", "InfoID")]));
                        info.Name = System.Convert.ToString(dbDataReader[Field("Info", "Name")]);
                        info.Description = System.Convert.ToString(dbDataReader[Field("Info", "Description")]);
                        info.Link = System.Convert.ToString(dbDataReader[Field("Info", "Link")]);
                        Infos.Add(info);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                // The palette table is read only when the structure version is above 2.0. On older
                // files PritezaPalette is not cleared, so it keeps whatever it held before.
                if (VersionStructure > new System.Version(2, 0))
                {
                    PritezaPalette.Clear();
                    dbCommand.CommandText = "SELECT * FROM " + Table("PritezaPalette");
                    dbDataReader = dbCommand.ExecuteReader();
                    try
                    {
                        while (dbDataReader.Read())
                        {
                            // Each palette entry pairs its ID with the stored ColorRgb integer.
                            // The integer is passed on unchanged, without being split into
                            // channels.
                            uint paletteID = System.Convert.ToUInt32(dbDataReader[Field("PritezaPalette", "PaletteID")]);
                            int rgb = System.Convert.ToInt32(dbDataReader[Field("PritezaPalette", "ColorRgb")]);
                            PritezaPalette.Add(new Priteza.Datamodel.Tiles.PaletteColor(paletteID, rgb));
                        }
                    }
                    finally
                    {
                        if (dbDataReader != null)
                        {
                            dbDataReader.Close();
                        }
                    }
                }
                // GetBrands(false) goes through QueryBrands with no filter, ordered by Priority
                // then ShortName. As a side effect it replaces BrandGroups with freshly read
                // groups.
                Brands.Clear();
                Brands.AddRange(GetBrands(false));
                SeriesGroups.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("SeriesGroup");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    // LoadSeriesGroups consumes this reader's rows. The reader is closed here
                    // afterwards, not inside the helper.
                    LoadSeriesGroups(dbDataReader, SeriesGroups);
                }
                finally
                {
                    dbDataReader.Close();
                }
                this.series.Clear();
                // The inner join drops any series whose BrandID has no matching Brand row, so
                // every loaded series has a brand row behind it.
                dbCommand.CommandText = "SELECT " + Table("Series") + ".* FROM " + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    // Column ordinals are resolved once before the loop, and the typed getters use
                    // them per row. GetOrdinal throws IndexOutOfRangeException if one of these
                    // columns is absent.
                    int ordinal = dbDataReader.GetOrdinal(Field("Series", "isActual"));
                    int ordinal2 = dbDataReader.GetOrdinal(Field("Series", "IsNew"));
                    int ordinal3 = dbDataReader.GetOrdinal(Field("Series", "FolderName"));
                    int ordinal4 = dbDataReader.GetOrdinal(Field("Series", "BrandID"));
                    int ordinal5 = dbDataReader.GetOrdinal(Field("Series", "Description"));
                    int ordinal6 = dbDataReader.GetOrdinal(Field("Series", "Name"));
                    int ordinal7 = dbDataReader.GetOrdinal(Field("Series", "SeriesID"));
                    int ordinal8 = dbDataReader.GetOrdinal(Field("Series", "InfoID"));
                    int ordinal9 = dbDataReader.GetOrdinal(Field("Series", "NewDate"));
                    int ordinal10 = dbDataReader.GetOrdinal(Field("Series", "DeleteDate"));
                    int ordinal11 = dbDataReader.GetOrdinal(Field("Series", "SeriesGroupID"));
                    while (dbDataReader.Read())
                    {
                        // The typed getters GetInt32, GetString, GetBoolean and GetDateTime throw
                        // on DBNull. Only InfoID, NewDate, DeleteDate and SeriesGroupID are
                        // checked with IsDBNull first, so the other columns must hold values.
                        Priteza.Datamodel.Tiles.Series series = new Priteza.Datamodel.Tiles.Series((uint)dbDataReader.GetInt32(ordinal7));
                        series.Name = dbDataReader.GetString(ordinal6);
                        series.Description = System.Convert.ToString(dbDataReader.GetValue(ordinal5));
                        // This lookup depends on Brands having been refilled earlier in this
                        // method.
                        series.Brand = Brands.GetByID((uint)dbDataReader.GetInt32(ordinal4));
                        series.Actual = dbDataReader.GetBoolean(ordinal);
                        series.IsNew = dbDataReader.GetBoolean(ordinal2);
                        // TrimEnd with an empty char array trims trailing white space, so a padded
                        // "Marble   " becomes "Marble".
                        series.FolderName = dbDataReader.GetString(ordinal3)?.TrimEnd(System.Array.Empty<char>());
                        // If InfoID is null, series.Info is left as the Series constructor set it.
                        // The same holds for the three optional columns that follow.
                        if (!dbDataReader.IsDBNull(ordinal8))
                        {
                            series.Info = Infos.GetByID((uint)dbDataReader.GetInt32(ordinal8));
                        }
                        if (!dbDataReader.IsDBNull(ordinal9))
                        {
                            series.NewDate = dbDataReader.GetDateTime(ordinal9);
                        }
                        if (!dbDataReader.IsDBNull(ordinal10))
                        {
                            series.DeleteDate = dbDataReader.GetDateTime(ordinal10);
                        }
                        if (!dbDataReader.IsDBNull(ordinal11))
                        {
                            series.SeriesGroup = SeriesGroups.GetByID((uint)dbDataReader.GetInt32(ordinal11));
                        }
                        Series.Add(series);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                // Width and Height are converted to float. Convert.ToSingle on a DBNull cell
                // throws InvalidCastException.
                formats.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Format");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Format format = new Priteza.Datamodel.Tiles.Format(System.Convert.ToUInt32(dbDataReader[Field("Format", "FormatID")]));
                        format.Name = System.Convert.ToString(dbDataReader[Field("Format", "Name")]);
                        format.Width = System.Convert.ToSingle(dbDataReader[Field("Format", "Width")]);
                        format.Height = System.Convert.ToSingle(dbDataReader[Field("Format", "Height")]);
                        Formats.Add(format);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                tileColors.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("TileColor");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.TileColor tileColor = new Priteza.Datamodel.Tiles.TileColor(System.Convert.ToUInt32(dbDataReader[Field("TileColor", "TileColorID")]));
                        tileColor.Name = System.Convert.ToString(dbDataReader[Field("TileColor", "Name")]);
                        tileColor.WordID = System.Convert.ToUInt32(dbDataReader[Field("TileColor", "WordID")]);
                        // Colors with an empty Name are skipped. Because Convert.ToString maps
                        // DBNull to an empty string, a NULL Name is skipped too.
                        if (tileColor.Name != "")
                        {
                            TileColors.Add(tileColor);
                        }
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                ((System.Collections.CollectionBase)PriceUnits).Clear();
                // The cast above reaches CollectionBase.Clear. It only works while
                // PriceUnitCollection derives from CollectionBase; otherwise it throws
                // InvalidCastException.
                dbCommand.CommandText = "SELECT * FROM " + Table("PriceUnit");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.PriceUnit priceUnit = new Priteza.Datamodel.Tiles.PriceUnit(System.Convert.ToUInt32(dbDataReader[Field("PriceUnit", "PriceUnitID")]));
                        priceUnit.Name = System.Convert.ToString(dbDataReader[Field("PriceUnit", "Name")]);
                        priceUnit.Description = System.Convert.ToString(dbDataReader[Field("PriceUnit", "Description")]);
                        PriceUnits.Add(priceUnit);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                PriceGroups.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("PriceGroup");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    // LoadPriceGroups fills PriceGroups from this reader, and the finally block
                    // closes the reader even if the helper throws.
                    LoadPriceGroups(dbDataReader, PriceGroups);
                }
                finally
                {
                    dbDataReader.Close();
                }
                Packings.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("Packing");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    // LoadPackings reads the rows in the same way as LoadPriceGroups above, and
                    // the reader is closed here afterwards.
                    LoadPackings(dbDataReader, Packings);
                }
                finally
                {
                    dbDataReader.Close();
                }
                UsageAreas.Clear();
                dbCommand.CommandText = "SELECT * FROM " + Table("UsageArea");
                dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.UsageArea usageArea = new Priteza.Datamodel.Tiles.UsageArea(System.Convert.ToUInt32(dbDataReader[Field("UsageArea", "UsageAreaID")]));
                        usageArea.Name = System.Convert.ToString(dbDataReader[Field("UsageArea", "Name")]);
                        usageArea.ShortName = System.Convert.ToString(dbDataReader[Field("UsageArea", "ShortName")]);
                        usageArea.Description = System.Convert.ToString(dbDataReader[Field("UsageArea", "Description")]);
                        UsageAreas.Add(usageArea);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                Profiles3D.Clear();
                // Profiles come from GetTileProfile3D rather than from a reader on this command.
                foreach (Priteza.Datamodel.Tiles.Profile3D profile in GetTileProfile3D())
                {
                    Profiles3D.Add(profile);
                }
                // Shapes are fetched before TileShapes is cleared, so if GetTileShapes throws, the
                // previous shapes remain.
                System.Collections.Generic.List<Priteza.Datamodel.Tiles.TileShape> tileShapes = GetTileShapes();
                TileShapes.Clear();
                foreach (Priteza.Datamodel.Tiles.TileShape shape in tileShapes)
                {
                    TileShapes.Add(shape);
                }
            }
            catch (System.Data.OleDb.OleDbException inner)
            {
                // Only OleDbException is wrapped. Conversion errors such as InvalidCastException
                // propagate unchanged, and DecreaseLoadingCounter still runs for both.
                throw new TileDBException(inner);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Reloads brands, series groups, all series, formats, packings, price groups, tile colors,
        /// shapes and 3D profiles through the separate loaders. Languages, materials, tile types,
        /// styles, destinations, infos, palette, price units and usage areas keep their current
        /// contents.
        /// </summary>
        public void RefreshStaticTables()
        {
            // brands gets a new collection instead of being refilled, and QueryBrands also swaps
            // in new BrandGroups.
            brands = GetBrands(false);
            LoadSeriesGroups();
            ReadAllSeries();
            ReadAllFormats();
            LoadPackings();
            LoadPriceGroups();
            ReadAllTileColors();
            System.Collections.Generic.List<Priteza.Datamodel.Tiles.TileShape> tileShapes = GetTileShapes();
            // The new shape collection is filled completely before it is assigned, so TileShapes
            // never returns a partly filled collection.
            Priteza.Datamodel.Tiles.TileShapeCollection tileShapeCollection = new Priteza.Datamodel.Tiles.TileShapeCollection();
            foreach (Priteza.Datamodel.Tiles.TileShape shape in tileShapes)
            {
                tileShapeCollection.Add(shape);
            }
            this.tileShapes = tileShapeCollection;
            Profiles3D.Clear();
            foreach (Priteza.Datamodel.Tiles.Profile3D profile in GetTileProfile3D())
            {
                Profiles3D.Add(profile);
            }
        }

        /// <summary>
        /// Reads brands whose Single column equals singleSetup. Groups are resolved against the
        /// existing BrandGroups and infos against the existing Infos, neither of which is reloaded
        /// here. If TryOpenConnection returns false the method returns null, and the finally block
        /// still calls DecreaseLoadingCounter.
        /// </summary>
        public Priteza.Datamodel.Tiles.BrandCollection ReadBrands(bool singleSetup)
        {
            Priteza.Datamodel.Tiles.BrandCollection brandCollection = new Priteza.Datamodel.Tiles.BrandCollection();
            try
            {
                if (!TryOpenConnection(true))
                {
                    return null;
                }
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                // A bool concatenates as "True" or "False", so singleSetup true produces "...
                // WHERE <Single column>=True".
                dbCommand.CommandText = "SELECT * FROM " + Table("Brand") + " WHERE " + Field("Brand", "Single") + "=" + singleSetup;
                System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Brand brand = new Priteza.Datamodel.Tiles.Brand(System.Convert.ToUInt32(dbDataReader[Field("Brand", "BrandID")]));
                        brand.BrandGroup = BrandGroups.GetByID(System.Convert.ToUInt32(dbDataReader[Field("Brand", "BrandGroupID")]));
                        brand.Name = System.Convert.ToString(dbDataReader[Field("Brand", "Name")]);
                        brand.ShortName = System.Convert.ToString(dbDataReader[Field("Brand", "ShortName")]);
                        brand.Description = System.Convert.ToString(dbDataReader[Field("Brand", "Description")]);
                        brand.Country = System.Convert.ToString(dbDataReader[Field("Brand", "Country")]);
                        brand.HomePage = System.Convert.ToString(dbDataReader[Field("Brand", "HomePage")]);
                        brand.Logo = System.Convert.ToString(dbDataReader[Field("Brand", "Logo")]);
                        if (dbDataReader[Field("Brand", "LastUpdate")] != System.DBNull.Value)
                        {
                            brand.LastUpdate = System.Convert.ToDateTime(dbDataReader[Field("Brand", "LastUpdate")]);
                        }
                        brand.FolderName = System.Convert.ToString(dbDataReader[Field("Brand", "FolderName")]);
                        brand.IsNew = System.Convert.ToBoolean(dbDataReader[Field("Brand", "IsNew")]);
                        brand.IsActual = System.Convert.ToBoolean(dbDataReader[Field("Brand", "IsActual")]);
                        brand.ReadOnly = System.Convert.ToBoolean(dbDataReader[Field("Brand", "ReadOnly")]);
                        // If reading HasImages throws for any reason, for example a missing column
                        // or a DBNull value that Convert.ToBoolean rejects, the brand counts as
                        // having images. QueryBrands checks the column list instead.
                        try
                        {
                            brand.HasImages = System.Convert.ToBoolean(dbDataReader[Field("Brand", "HasImages")]);
                        }
                        catch
                        {
                            brand.HasImages = true;
                        }
                        object obj = dbDataReader[Field("Brand", "InfoID")];
                        if (obj != System.DBNull.Value)
                        {
                            brand.Info = Infos.GetByID(System.Convert.ToUInt32(obj));
                        }
                        // A NULL Priority becomes 3. QueryBrands applies the same default.
                        if (dbDataReader[Field("Brand", "Priority")] != System.DBNull.Value)
                        {
                            brand.Priority = System.Convert.ToInt32(dbDataReader[Field("Brand", "Priority")]);
                        }
                        else
                        {
                            brand.Priority = 3;
                        }
                        brandCollection.Add(brand);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
            }
            catch (System.Data.OleDb.OleDbException inner)
            {
                brandCollection = null;
                throw new TileDBException(inner);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return brandCollection;
        }

        /// <summary>
        /// LoadSeries receives a query with no brand join or filter, so series without a matching
        /// brand are included as well.
        /// </summary>
        public void ReadAllSeries()
        {
            string qry = "SELECT * FROM " + Table("Series");
            LoadSeries(qry);
        }

        /// <summary>
        /// Brands come back ordered by Priority, then ShortName. For example, priorities 1, 3 and 3
        /// with short names B, A and C come out as B, A, C.
        /// </summary>
        public Priteza.Datamodel.Tiles.BrandCollection GetBrands(bool actualOnly)
        {
            string query = "SELECT * FROM " + Table("Brand");
            if (actualOnly)
            {
                // isTrue is concatenated as the value for a true boolean column. The same token is
                // used for Tile.Modified below.
                query = query + " WHERE " + TableDotField("Brand.IsActual") + "=" + isTrue;
            }
            return QueryBrands(query + " ORDER BY " + Field("Brand", "Priority") + "," + Field("Brand", "ShortName"));
        }

        public Priteza.Datamodel.Tiles.BrandCollection GetBrands(string folderName)
        {
            // Single quotes are doubled so that the name stays inside the literal: O'Neil becomes
            // 'O''Neil'. A null folderName concatenates as empty and matches FolderName = ''.
            string qry = "SELECT * FROM " + Table("Brand") + " WHERE " + TableDotField("Brand.FolderName") + " = '" + folderName?.Replace("'", "''") + "'";
            return QueryBrands(qry);
        }

        public Priteza.Datamodel.Tiles.Brand GetBrand(uint brandID)
        {
            string qry = "SELECT * FROM " + Table("Brand") + " WHERE " + TableDotField("Brand.BrandID") + " = " + brandID;
            // QueryBrands also refreshes BrandGroups, so even a single-brand lookup rereads the
            // whole BrandGroup table.
            Priteza.Datamodel.Tiles.BrandCollection brands = QueryBrands(qry);
            if (brands == null || brands.Count == 0)
            {
                return null;
            }
            // The indexer looks the brand up by its ID. An empty result has already returned null
            // above.
            return brands[brandID];
        }

        /// <summary>
        /// Starts from GetBrands(actualOnly) and keeps only brands whose HasImages is true, in a
        /// new collection.
        /// </summary>
        public Priteza.Datamodel.Tiles.BrandCollection GetBrandsWithImages(bool actualOnly)
        {
            Priteza.Datamodel.Tiles.BrandCollection brands = GetBrands(actualOnly);
            Priteza.Datamodel.Tiles.BrandCollection brandsWithImages = new Priteza.Datamodel.Tiles.BrandCollection();
            // The collection is enumerated as DictionaryEntry pairs, and each Value is cast to
            // Brand. Entries that are not Brand become null and are skipped.
            foreach (System.Collections.DictionaryEntry item in (System.Collections.IEnumerable)brands)
            {
                Priteza.Datamodel.Tiles.Brand brand = item.Value as Priteza.Datamodel.Tiles.Brand;
                if (brand != null && brand.HasImages)
                {
                    brandsWithImages.Add(brand);
                }
            }
            return brandsWithImages;
        }

        /// <summary>
        /// With modified set, returns each brand once (DISTINCT) that owns at least one tile
        /// flagged Modified through its series. actual adds an IsActual filter. With modified
        /// false, actual is passed to ReadBrands, where it is compared with the Single column.
        /// </summary>
        public Priteza.Datamodel.Tiles.BrandCollection GetBrands(bool actual, bool modified)
        {
            if (modified)
            {
                // Access SQL needs the first join wrapped in parentheses when a second INNER JOIN
                // follows it.
                string query = "SELECT DISTINCT " + Table("Brand") + ".* FROM (" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + " WHERE (" + TableDotField("Tile.Modified") + "=" + isTrue + ")";
                if (actual)
                {
                    query = query + " AND (" + TableDotField("Brand.IsActual") + "=" + isTrue + ")";
                }
                return QueryBrands(query);
            }
            return ReadBrands(actual);
        }

        public Priteza.Datamodel.Tiles.PriceGroupCollection GetPriceGroups(uint brandID)
        {
            return new Priteza.Datamodel.Tiles.PriceGroupCollection();
        }

        /// <summary>
        /// Loads the palette entries whose IDs are in colorIds and returns them as
        /// TileSelectedColor values. On an OleDbException the error is reported and null is
        /// returned, so callers must treat null as distinct from an empty list.
        /// </summary>
        public System.Collections.Generic.List<Priteza.Datamodel.Tiles.TileSelectedColor> GetSimilarColors(System.Collections.Generic.List<int> colorIds)
        {
            System.Collections.Generic.List<Priteza.Datamodel.Tiles.TileSelectedColor> similarColors = new System.Collections.Generic.List<Priteza.Datamodel.Tiles.TileSelectedColor>();
            string colorIdList = string.Empty;
            int joinedCount = 0;
            // Builds the IN list by appending a separator after every item except the last: [4, 9,
            // 12] gives "4, 9, 12".
            foreach (int colorId in colorIds)
            {
                colorIdList += colorId;
                joinedCount++;
                if (joinedCount < colorIds.Count)
                {
                    colorIdList += ", ";
                }
            }
            try
            {
                TryOpenConnection(true);
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = "SELECT " + Field("PritezaPalette", "PaletteID") + ", " + Field("PritezaPalette", "ColorRgb") + " FROM " + Table("PritezaPalette") + " WHERE " + Field("PritezaPalette", "PaletteID") + " IN (" + colorIdList + ")";
                System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.TileSelectedColor item = new Priteza.Datamodel.Tiles.TileSelectedColor
                        {
                            PaletteID = System.Convert.ToUInt32(dbDataReader[Field("PritezaPalette", "PaletteID")]),
                            Color = System.Drawing.Color.FromArgb(System.Convert.ToInt32(dbDataReader[Field("PritezaPalette", "ColorRgb")]))
                        };
                        similarColors.Add(item);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
            }
            catch (System.Data.OleDb.OleDbException exc)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TileMSAccessDBAdapter::GetPritezaPalette", "", exc, "", true);
                return null;
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return similarColors;
        }

        /// <summary>
        /// Shared brand loader. It rereads the whole BrandGroup table, runs qry, links each brand
        /// to its group in both directions and, on success, replaces BrandGroups. Group infos are
        /// resolved against Infos as they stand at the time of the call.
        /// </summary>
        private Priteza.Datamodel.Tiles.BrandCollection QueryBrands(string qry)
        {
            Priteza.Datamodel.Tiles.BrandCollection brandCollection = new Priteza.Datamodel.Tiles.BrandCollection();
            Priteza.Datamodel.Tiles.BrandGroupCollection brandGroupCollection = new Priteza.Datamodel.Tiles.BrandGroupCollection();
            try
            {
                TryOpenConnection(true);
                System.Data.Common.DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = "SELECT * FROM " + Table("BrandGroup");
                System.Data.Common.DbDataReader dbDataReader = dbCommand.ExecuteReader();
                System.Collections.Generic.List<string> tableColumns;
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.BrandGroup brandGroup = new Priteza.Datamodel.Tiles.BrandGroup(System.Convert.ToUInt32(dbDataReader[Field("BrandGroup", "BrandGroupID")]));
                        brandGroup.Name = System.Convert.ToString(dbDataReader[Field("BrandGroup", "Name")]);
                        brandGroup.Description = System.Convert.ToString(dbDataReader[Field("BrandGroup", "Description")]);
                        brandGroup.HomePage = System.Convert.ToString(dbDataReader[Field("BrandGroup", "HomePage")]);
                        brandGroup.Logo = System.Convert.ToString(dbDataReader[Field("BrandGroup", "Logo")]);
                        object obj = dbDataReader[Field("BrandGroup", "InfoID")];
                        if (obj != System.DBNull.Value)
                        {
                            brandGroup.Info = Infos.GetByID(System.Convert.ToUInt32(obj));
                        }
                        brandGroupCollection.Add(brandGroup);
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                dbCommand.CommandText = qry;
                dbDataReader = dbCommand.ExecuteReader();
                // The column list is read once per call and used to decide, row by row, whether
                // HasImages can be read.
                tableColumns = GetTableColumns("Brand", connection);
                try
                {
                    while (dbDataReader.Read())
                    {
                        Priteza.Datamodel.Tiles.Brand brand = new Priteza.Datamodel.Tiles.Brand(System.Convert.ToUInt32(dbDataReader[Field("Brand", "BrandID")]));
                        brand.BrandGroup = brandGroupCollection.GetByID(System.Convert.ToUInt32(dbDataReader[Field("Brand", "BrandGroupID")]));
                        brand.Name = System.Convert.ToString(dbDataReader[Field("Brand", "Name")]);
                        brand.ShortName = System.Convert.ToString(dbDataReader[Field("Brand", "ShortName")]);
                        brand.Description = System.Convert.ToString(dbDataReader[Field("Brand", "Description")]);
                        brand.Country = System.Convert.ToString(dbDataReader[Field("Brand", "Country")]);
                        brand.HomePage = System.Convert.ToString(dbDataReader[Field("Brand", "HomePage")]);
                        brand.Logo = System.Convert.ToString(dbDataReader[Field("Brand", "Logo")]);
                        if (dbDataReader[Field("Brand", "LastUpdate")] != System.DBNull.Value)
                        {
                            brand.LastUpdate = System.Convert.ToDateTime(dbDataReader[Field("Brand", "LastUpdate")]);
                        }
                        brand.FolderName = System.Convert.ToString(dbDataReader[Field("Brand", "FolderName")]);
                        brand.IsNew = System.Convert.ToBoolean(dbDataReader[Field("Brand", "IsNew")]);
                        brand.IsActual = System.Convert.ToBoolean(dbDataReader[Field("Brand", "IsActual")]);
                        brand.ReadOnly = System.Convert.ToBoolean(dbDataReader[Field("Brand", "ReadOnly")]);
                        if (dbDataReader[Field("Brand", "Priority")] != System.DBNull.Value)
                        {
                            brand.Priority = System.Convert.ToInt32(dbDataReader[Field("Brand", "Priority")]);
                        }
                        else
                        {
                            brand.Priority = 3;
                        }
                        // If the table has no HasImages column, the brand counts as having images,
                        // the same default ReadBrands falls back to.
                        if (tableColumns.Contains(GetField("Brand", "HasImages")))
                        {
                            brand.HasImages = System.Convert.ToBoolean(dbDataReader[Field("Brand", "HasImages")]);
                        }
                        else
                        {
                            brand.HasImages = true;
                        }
                        brandCollection.Add(brand);
                        // The brand is added to its group's Brands only when BrandGroupID matched
                        // a loaded group, which keeps the link from group to brands in step with
                        // brand.BrandGroup.
                        if (brand.BrandGroup != null)
                        {
                            brand.BrandGroup.Brands.Add(brand);
                        }
                    }
                }
                finally
                {
                    dbDataReader.Close();
                }
                // BrandGroups is assigned only after both readers have finished, so a failure
                // part-way through leaves the previous groups in place.
                BrandGroups = brandGroupCollection;
            }
            catch (System.Data.OleDb.OleDbException inner)
            {
                throw new TileDBException(inner);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return brandCollection;
        }

        public void ReadSeries()
        {
            // Only series whose brand has IsActual set to isTrue are loaded. ReadAllSeries takes
            // every row in Series.
            string qry = "SELECT " + Table("Series") + ".* FROM " + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + " WHERE (((" + TableDotField("Brand.IsActual") + ")=" + isTrue + "))";
            LoadSeries(qry);
        }
    }
}
