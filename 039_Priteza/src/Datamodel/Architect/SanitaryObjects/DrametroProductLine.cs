/*
 * Exposes a Drametro VarObject as a product line and collects the series below it, using the same
 * recursive walk as the database adapter. Each series found is linked back to this line. Equality
 * rests on the wrapped VarObject, not on the adapter instance.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Drametro;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    /// <summary>
    /// Wraps one Drametro catalog object as a product line, with a database adapter built over the
    /// object's own database.
    /// </summary>
    public class DrametroProductLine : ISanitaryProductLine {
        /// <summary>
        /// Each product line builds its own DrametroDatabase over the object's database, so two
        /// lines hold separate adapters; DrametroDatabase.IsEqualTo still matches them by short
        /// name.
        /// </summary>
        private ISanitaryDatabase m_database;
        public DrametroProductLine(Drametro.Var.VarObject varObject) {
            if (varObject == null) {
                throw new ArgumentNullException("varObject");
            }
            VarObject = varObject;
            m_database = new DrametroDatabase(varObject.Database);
        }
        public ISanitaryDatabase Database {
            get {
                return m_database;
            }
        }

        /// <summary>
        /// The walk starts at this line's object rather than Root. Unlike
        /// DrametroDatabase.GetSeries, it neither skips empty series nor filters the list.
        /// </summary>
        public List<ISanitarySeries> GetSeries() {
            var varObjects = new List<VarObject>();
            DrametroDatabase.FillSeies(this.VarObject, varObjects);

            var seriesList = new List<ISanitarySeries>();
            foreach (var varObject in varObjects) {
                var series = new DrametroSanitarySeries(this, varObject);
                seriesList.Add(series);
            }
            return seriesList;
        }

        public VarObject VarObject {
            get;
            private set;
        }

        #region ISanitaryProductLine Members

        public string Name {
            get { return VarObject.ObjektID; }
        }

        public string Description {
            get { return VarObject.Description; }
        }

        /// <summary>
        /// When Description is null or empty, the object's original object ID is used instead.
        /// </summary>
        public string DescriptionExtended {
            get {
                var result = VarObject.Description;
                if (string.IsNullOrEmpty(VarObject.Description)) {
                    result = VarObject.GetOriginalObjectID();
                }
                return result;
            }
        }

        /// <summary>
        /// Matches only another DrametroProductLine whose VarObject compares equal with ==.
        /// </summary>
        public bool IsEqualTo(ISanitaryProductLine productLine) {
            var drametroProductLine = productLine as DrametroProductLine;
            return drametroProductLine != null && drametroProductLine.VarObject == this.VarObject;
        }
        #endregion
    }
}
