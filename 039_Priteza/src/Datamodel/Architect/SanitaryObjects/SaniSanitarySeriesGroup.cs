/*
 * Adapts a Sani series group to the series-group interface, reading its texts directly from the
 * group. A SaniDatabase is built over the group's DBInfo.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects {
    public class SaniSanitarySeriesGroup : ISanitarySeriesGroup {
        private ISanitaryDatabase m_database;
        /// <summary>
        /// There is no null check, so a null group throws as soon as DBInfo is read.
        /// </summary>
        public SaniSanitarySeriesGroup(global::Priteza.Datamodel.Priteza.Datamodel.Sani.SaniSeriesGroup seriesGroup) {
            this.SeriesGroup = seriesGroup;
            m_database = new SaniDatabase(seriesGroup.DBInfo);
        }

        public global::Priteza.Datamodel.Priteza.Datamodel.Sani.SaniSeriesGroup SeriesGroup {
            get;
            private set;
        }

        #region ISanitarySeriesGroup Members

        public ISanitaryDatabase Database {
            get { return m_database; }
        }

        public string Name {
            get { return this.SeriesGroup.Name; }
        }

        public string SeriesGroupID {
            get { return SeriesGroup.SeriesGroupID.ToString(); }
        }

        public string Description {
            get { return this.SeriesGroup.Description; }
        }

        /// <summary>
        /// Returns Name, not Description, and ToString gives this same text.
        /// </summary>
        public string DescriptionExtended {
            get { return this.SeriesGroup.Name; }
        }

        /// <summary>
        /// Groups match by the string form of SeriesGroupID, so two instances with equal IDs count
        /// as equal.
        /// </summary>
        public bool IsEqualTo(ISanitarySeriesGroup seriesGroup) {
            var saniSeriesGroup = seriesGroup as SaniSanitarySeriesGroup;
            return saniSeriesGroup != null && this.SeriesGroupID == saniSeriesGroup.SeriesGroupID;
        }

        #endregion
        public override string ToString() {
            return this.DescriptionExtended;
        }
    }
}
