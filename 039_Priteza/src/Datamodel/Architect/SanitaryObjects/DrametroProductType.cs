/*
 * Exposes a Drametro VarObject as a product type, reading its names from the object and building a
 * database adapter over the object's own database. Equality compares the wrapped VarObject.
 */
using System;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    /// <summary>
    /// Wraps one Drametro catalog object as a product type, with a database adapter built over the
    /// object's own database.
    /// </summary>
    public class DrametroProductType : ISanitaryProductType {
        private ISanitaryDatabase m_database;
        public DrametroProductType(Drametro.Var.VarObject varObject) {
            if (varObject == null) {
                throw new ArgumentNullException("varObject");
            }
            VarObject = varObject;
            m_database = new DrametroDatabase(varObject.Database);
        }
        public ISanitaryDatabase Database {
            get { return m_database; }
        }

        public Drametro.Var.VarObject VarObject {
            get;
            private set;
        }

        #region ISanitaryProductType Members

        public string Name {
            get { return VarObject.ObjektID; }
        }

        public string Description {
            get { return VarObject.Description; }
        }

        /// <summary>
        /// An empty or null Description falls back to the original object ID.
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
        /// Any argument that is not a DrametroProductType gives false. Otherwise the two VarObjects
        /// are compared with ==.
        /// </summary>
        public bool IsEqualTo(ISanitaryProductType productType) {
            var drametroProductGroup = productType as DrametroProductType;
            return drametroProductGroup != null && drametroProductGroup.VarObject == this.VarObject;
        }

        #endregion
    }
}
