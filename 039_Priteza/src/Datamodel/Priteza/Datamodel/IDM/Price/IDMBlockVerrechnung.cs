/*
 * Holds a block object together with its identifier, association, four amount components and a
 * taxable amount. The validity date is not stored; it is read from the block object.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Price
{
    public class IDMBlockVerrechnung
    {
        /// <summary>
        /// Leaves BlockID and Association null and every amount at 0; only the block object is
        /// required.
        /// </summary>
        public IDMBlockVerrechnung(IDMObject blockObject)
        {
            this.BlockObject = blockObject ?? throw new ArgumentNullException(nameof(blockObject));
        }

        public IDMBlockVerrechnung(
            IDMObject blockObject, string blockID, string association,
            double tBlock, double tWood, double tElectric, double tAccessories,
            double amount)
        {
            // Rejects a null block object, ID or association with ArgumentNullException; the
            // numeric amounts are stored as given.
            this.BlockObject = blockObject ?? throw new ArgumentNullException(nameof(blockObject));
            this.BlockID = blockID ?? throw new ArgumentNullException(nameof(blockID));
            this.Association = association ?? throw new ArgumentNullException(nameof(association));
            this.TBlock = tBlock;
            this.TWood = tWood;
            this.TElectric = tElectric;
            this.TAccessories = tAccessories;
            this.TaxableAmount = amount;
        }

        /// <summary>
        /// The null check happens only in the constructors: this setter accepts any value, and
        /// VALID_UNTIL reads through it on every call.
        /// </summary>
        public IDMObject BlockObject { get; set; }

        public string BlockID { get; set; }

        public DateTime VALID_UNTIL => this.BlockObject.VALID_UNTIL;

        public string Association { get; set; }

        public double TBlock { get; set; }

        public double TWood { get; set; }

        public double TElectric { get; set; }

        public double TAccessories { get; set; }

        public double TaxableAmount { get; set; }
    }
}
