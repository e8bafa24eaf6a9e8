/*
 * Wraps a Sani object type as a product type. Its Description serves for all three name texts, and
 * the given SaniDBInfo is wrapped in a new SaniDatabase.
 */
using System;
using Priteza.Datamodel.Sani;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    public class SaniProductType : ISanitaryProductType {
        /// <summary>
        /// Either null argument throws ArgumentNullException before any state is set.
        /// </summary>
        public SaniProductType(SanitaryObjectType objectType, SaniDBInfo database) {
            if (objectType == null) {
                throw new ArgumentNullException("objectType");
            }
            if (database == null) {
                throw new ArgumentNullException("SaniDBInfo");
            }
            this.ObjectType = objectType;
            this.Database = new SaniDatabase(database);
        }

        public SanitaryObjectType ObjectType {
            get;
            private set;
        }

        public ISanitaryDatabase Database {
            get;
            private set;
        }

        #region ISanitaryProductType Members

        public string Name {
            get { return ObjectType.Description; }
        }

        public string Description {
            get { return ObjectType.Description; }
        }

        public string DescriptionExtended {
            get { return ObjectType.Description; }
        }

        /// <summary>
        /// Matches only another SaniProductType whose ObjectType compares equal with ==.
        /// </summary>
        public bool IsEqualTo(ISanitaryProductType productType) {
            var saniProductGroup = productType as SaniProductType;
            return saniProductGroup != null && saniProductGroup.ObjectType == this.ObjectType;
        }

        #endregion
    }
}
