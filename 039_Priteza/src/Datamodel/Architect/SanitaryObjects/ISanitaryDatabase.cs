/*
 * Contract for a brand's sanitary catalogue database, exposing brand and version facts, its
 * series, series groups, product lines and product groups, object counts, and ways to unload or
 * disconnect it.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryDatabase
    {
        SanitaryDatabaseTypes DatabaseType { get; }

        bool IsReadOnly { get; }

        bool IsActivated { get; }

        string BrandName { get; }

        string BrandID { get; }

        string NativeBrandName { get; }

        /// <summary>
        /// filterSeries defaults to true, a value taken from this declaration when called through
        /// the interface.
        /// </summary>
        List<ISanitarySeries> GetSeries(bool filterSeries = true);

        List<ISanitarySeriesGroup> GetSeriesGroups();

        List<ISanitaryProductLine> GetProductLines();
        List<ISanitaryProductType> GetProductGroups();
        bool IsEqualTo(ISanitaryDatabase series);
        string HomePage { get; }

        string CountryName { get; }

        DateTime Updated { get; }

        string Version { get; }

        int GetCountSeries();

        int GetCountObjects();

        string GetLogoFileName();

        void UnloadIfPossible();

        void DisconnectDBConnection();

        string ToString();
    }
}
