/*
 * Presents sanitary sets as a brand, series and object tree for the database browser. A favorites
 * brand comes first, built from a lazily cached SaniDatabase whose localized name is reset on a
 * language change. The real brands come from the sanitary database IDs listed by
 * ObjectsetsManager. Each query method accepts only the SanitarySet wrapper types it creates and
 * returns the sets again wrapped as SanitarySetDatabaseObject, and the filter overload sends each
 * request to the series or brand overload.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel.Sani;



namespace Priteza.Framework.DB.Managers
{
    public class SanitarySetsDatabaseManager : BaseDBManager
    {
        /// <summary>
        /// Used as the ID of the favorites SaniDBInfo, and matched in GetDatabaseObjects to choose
        /// the favorites path.
        /// </summary>
        public const string FAVORITES_BRAND_ID = "favoritesSanitarySet_id";
        /// <summary>
        /// Cached favorites database; null until FavoritesDatabase first builds it, and set back to
        /// null by ChangeLanguage.
        /// </summary>
        private SaniDatabase favoritesDatabase = null;



        public SanitarySetsDatabaseManager()
        {
            DatabaseInfo = new DatabaseInfo( DatabaseTypes.SanitarySets, FrameworkStrings.SANITARY_SETS, false, true );
        }



        protected override void ChangeLanguage()
        {
            DatabaseInfo.SetName( FrameworkStrings.SANITARY_SETS );
            // Clearing the cache makes the next FavoritesDatabase access rebuild the entry with
            // the newly localized favorites name.
            favoritesDatabase = null;
        }


        /// <summary>
        /// Builds the database once from FAVORITES_BRAND_ID and the localized favorites text, used
        /// as both name fields, with today's date for both dates.
        /// </summary>
        private SaniDatabase FavoritesDatabase
        {
            get
            {
                if ( favoritesDatabase == null )
                {
                    String locName = FrameworkStrings.FAVORITES;
                    SaniDBInfo info = new SaniDBInfo( FAVORITES_BRAND_ID,
                                                      locName, locName,
                                                      false, new Version(),
                                                      DateTime.Today, DateTime.Today,
                                                      String.Empty, String.Empty, String.Empty );
                    favoritesDatabase = new SaniDatabase( info );
                }
                return favoritesDatabase;
            }
        }

        /// <summary>
        /// Favorites are always first in the list. Database IDs that SanitaryDatabaseManager cannot
        /// resolve are dropped, and hidden manufacturers are then removed by SanitaryFilterHelper.
        /// </summary>
        public override List<IDatabaseBrand> GetBrands()
        {
            List<IDatabaseBrand> dbBrands = new List<IDatabaseBrand>()
            {
                new SanitarySetDatabaseBrand( FavoritesDatabase )
            };
            List<ISanitaryDatabase> databases = ObjectsetsManager.Instance.LoadDatabasesList("sanitary").Select(id => SanitaryDatabaseManager.Instance.GetDatabase(id)).Where(db => db != null).ToList();
            databases = SanitaryFilterHelper.FilterHidenManufacturers( databases );
            dbBrands.AddRange( databases.Select( db => new SanitarySetDatabaseBrand( db ) ).Cast<IDatabaseBrand>().ToList() );
            return dbBrands;
        }


        /// <summary>
        /// Looks the ID up only through SanitaryDatabaseManager and returns null when no database
        /// is found.
        /// </summary>
        public override IDatabaseBrand GetBrand( string brandID )
        {
            ISanitaryDatabase result = SanitaryDatabaseManager.Instance.GetDatabase( brandID );
            if ( result != null )
            {
                return new SanitarySetDatabaseBrand( result );
            }
            return null;
        }


        public override List<IDatabaseSeries> GetSeries( IDatabaseBrand dbBrand )
        {
            // The null-conditional chain gives null for a null brand or one of another type, so
            // the caller gets null rather than an empty list.
            List<ISanitarySeries> series = ( dbBrand as SanitarySetDatabaseBrand )?.Database.GetSeries( true );
            if ( series == null )
            {
                return null;
            }
            return series.Select( s => new SanitarySetDatabaseSeries( s ) ).Cast<IDatabaseSeries>().ToList();
        }


        public override IDatabaseSeries GetSeries( IDatabaseBrand dbBrand, string seriesID )
        {
            // Returns null when the brand is null or of another type, or when no series has a
            // matching SeriesID.
            ISanitarySeries series = ( dbBrand as SanitarySetDatabaseBrand )?.Database.GetSeries( true ).Find( s => s.SeriesID == seriesID );
            if ( series != null )
            {
                return new SanitarySetDatabaseSeries( series );
            }
            return null;
        }


        /// <summary>
        /// Throws ArgumentException when the brand is null or is not a SanitarySetDatabaseBrand.
        /// </summary>
        public override List<IDatabaseObject> GetDatabaseObjects( IDatabaseBrand databaseBrand )
        {
            if ( databaseBrand == null )
            {
                throw new ArgumentException( "databaseBrand == null" );
            }
            SanitarySetDatabaseBrand sbrand = databaseBrand as SanitarySetDatabaseBrand;
            if ( sbrand == null )
            {
                throw new ArgumentException();
            }
            if ( sbrand.ID == FAVORITES_BRAND_ID )
            {
                List<IDatabaseObject> dbObjects = new List<IDatabaseObject>();
                // Favorite sets come from an operation run through Get.OperationManager. Its
                // result is cast to List<ObjectSet>, and only the SanitarySet entries are kept.
                List<ObjectSet> sets = ( List<ObjectSet> )Get.OperationManager.Execute( "List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", new object[] { SanitaryCategoryTypes.Sanitary } );
                foreach ( ObjectSet objectSet in sets )
                {
                    SanitarySet set = objectSet as SanitarySet;
                    if ( ( set ) != null )
                    {
                        SanitarySetDatabaseObject sanitaryObject = new SanitarySetDatabaseObject( set, null, true );
                        dbObjects.Add( sanitaryObject );
                    }
                }
                return dbObjects;
            }
            List<SanitarySet> sets2 = new List<SanitarySet>();
            // Other brands load their Sanitary-category sets from ObjectsetsManager by the brand's
            // ID.
            sets2.AddRange( ObjectsetsManager.Instance.GetSetsForDatabase<SanitarySet>( sbrand.ID, SanitaryCategoryTypes.Sanitary, false ) );
            return sets2.Select( s => new SanitarySetDatabaseObject( s ) ).Cast<IDatabaseObject>().ToList();
        }


        public override List<IDatabaseObject> GetDatabaseObjects( IDatabaseSeries databaseSeries )
        {
            if ( databaseSeries == null )
            {
                throw new ArgumentException( "databaseSeries == null" );
            }
            SanitarySetDatabaseSeries series = databaseSeries as SanitarySetDatabaseSeries;
            if ( series == null )
            {
                throw new ArgumentException();
            }
            List<SanitarySet> sets = new List<SanitarySet>();
            // Sets are loaded by the ID of the series' brand, and the series wrapper is passed to
            // each object along with false.
            sets.AddRange( ObjectsetsManager.Instance.GetSetsForDatabase<SanitarySet>( series.Brand.ID, SanitaryCategoryTypes.Sanitary, false ) );
            return sets.Select( s => new SanitarySetDatabaseObject( s, series, false ) ).Cast<IDatabaseObject>().ToList();
        }



        public override List<IDatabaseObject> GetDatabaseObjects( IDatabaseFilters databaseFilters )
        {
            if ( databaseFilters == null )
            {
                throw new ArgumentException( "databaseFilters == null" );
            }
            SanitarySetsDatabaseFilters filters = databaseFilters as SanitarySetsDatabaseFilters;
            if ( filters == null )
            {
                throw new ArgumentException();
            }
            // When Series is set, the request goes to the series overload using DatabaseSeries.
            // Otherwise it goes to the brand overload, and both overloads throw on a null or
            // wrongly typed argument.
            if ( filters.Series != null )
            {
                return GetDatabaseObjects( filters.DatabaseSeries );
            }
            return GetDatabaseObjects( filters.DatabaseBrand );
        }
    }
}
