/*
 * Holds search criteria for sanitary objects and tests single objects against them. Configure
 * stores the criteria, after which Matches can be called for each candidate. Matches applies the
 * order number, description, object type, footprint and height tests in that order and returns
 * false at the first one that fails. Empty text criteria and an empty type list are skipped, and
 * the size and height tests run only when their flags are set.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;

namespace SanitaryBrowser
{
    internal class SanitaryObjectFilter
    {
        /// <summary>
        /// Order number and description are trimmed, so stray spaces neither block a match nor turn
        /// a blank criterion into an active one. The type list is stored by reference, so later
        /// changes to the caller's list affect matching.
        /// </summary>
        public void Configure(string orderNumber, string description, List<SanitaryObjectType> objectTypes, bool checkSize, bool checkHeight, double sizeX, double sizeY, double sizeZ, double sizeConditionValue, int sizeConditionID, double heightConditionValue, int heightConditionID)
        {
            this.OrderNumber = orderNumber.Trim();
            this.Description = description.Trim();
            this.ObjectTypes = objectTypes;
            this.CheckSize = checkSize;
            this.CheckHeight = checkHeight;
            this.SizeX = sizeX;
            this.SizeY = sizeY;
            this.SizeZ = sizeZ;
            this.SizeConditionID = sizeConditionID;
            this.SizeConditionValue = sizeConditionValue;
            this.HeightConditionValue = heightConditionValue;
            this.HeightConditionID = heightConditionID;
        }

        public bool Matches(ISanitary sanitary)
        {
            bool result;
            if (sanitary == null)
            {
                result = false;
            }
            else
            {
                // An order number passes if SanitaryUtil treats it as equal or similar, or if the
                // filter text occurs anywhere in the object's order number ignoring case; the
                // object is rejected only when both fail.
                if (this.OrderNumber.Length > 0)
                {
                    bool orderNumberNotSimilar = !SanitaryUtil.ObjectHasEqualOrSimilarOrderNumber(sanitary, this.OrderNumber);
                    bool orderNumberNotContained = sanitary.OrderNumber.ToLowerInvariant().IndexOf(this.OrderNumber.ToLowerInvariant()) < 0;
                    if (orderNumberNotSimilar && orderNumberNotContained)
                    {
                        return false;
                    }
                }
                // Description matching is a case-insensitive substring search, so a filter of
                // "wash" matches any description containing "WASH" in any casing.
                if (this.Description.Length > 0 && sanitary.Description.ToUpper().IndexOf(this.Description.ToUpper()) == -1)
                {
                    result = false;
                }
                else
                {
                    // An empty type list accepts every type; otherwise the object's type ID must
                    // equal one of the listed IDs.
                    if (this.ObjectTypes.Count > 0)
                    {
                        bool typeMatches = false;
                        foreach (SanitaryObjectType sanitaryObjectType in this.ObjectTypes)
                        {
                            if (sanitary.GetObjectType().ObjectTypeID == sanitaryObjectType.ObjectTypeID)
                            {
                                typeMatches = true;
                                break;
                            }
                        }
                        if (!typeMatches)
                        {
                            return false;
                        }
                    }
                    // The footprint test compares width and thickness with SizeX and SizeY and
                    // accepts the object in either orientation, so a piece turned by ninety
                    // degrees still matches. Condition 0 is a tolerance band, 1 requires both
                    // sides to be at least the given sizes, 2 requires them to be at most the
                    // given sizes, and any other ID performs no size check.
                    if (this.CheckSize)
                    {
                        double width = sanitary.Width;
                        double thickness = sanitary.Thickness;
                        int sizeConditionID = this.SizeConditionID;
                        if (sizeConditionID != 0)
                        {
                            if (sizeConditionID != 1)
                            {
                                if (sizeConditionID == 2)
                                {
                                    bool fitsUnrotated;
                                    if (width > this.SizeX || thickness > this.SizeY)
                                    {
                                        fitsUnrotated = false;
                                    }
                                    else
                                    {
                                        fitsUnrotated = true;
                                    }
                                    bool fitsRotated;
                                    if (thickness > this.SizeX || width > this.SizeY)
                                    {
                                        fitsRotated = false;
                                    }
                                    else
                                    {
                                        fitsRotated = true;
                                    }
                                    if (!fitsUnrotated && !fitsRotated)
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // For example, with SizeX 60 and SizeY 40, an object 45 wide and
                                // 70 thick fails unrotated (45 < 60) but passes rotated (70 >= 60
                                // and 45 >= 40).
                                bool fitsUnrotated;
                                if (width < this.SizeX || thickness < this.SizeY)
                                {
                                    fitsUnrotated = false;
                                }
                                else
                                {
                                    fitsUnrotated = true;
                                }
                                bool fitsRotated;
                                if (thickness < this.SizeX || width < this.SizeY)
                                {
                                    fitsRotated = false;
                                }
                                else
                                {
                                    fitsRotated = true;
                                }
                                if (!fitsUnrotated && !fitsRotated)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // A tolerance of zero is replaced by 1.0, so an exact match is never
                            // required: with SizeX 60, SizeY 40 and tolerance 0, width must lie in
                            // 59..61 and thickness in 39..41, or the reverse.
                            double tolerance = this.SizeConditionValue;
                            if (tolerance == 0.0)
                            {
                                tolerance = 1.0;
                            }
                            double maxX = this.SizeX + tolerance;
                            double minX = this.SizeX - tolerance;
                            double maxY = this.SizeY + tolerance;
                            double minY = this.SizeY - tolerance;
                            bool fitsUnrotated;
                            // Unrotated case: width is checked against SizeX and thickness against
                            // SizeY, each within plus or minus tolerance.
                            if (width > maxX || width < minX || thickness > maxY || thickness < minY)
                            {
                                fitsUnrotated = false;
                            }
                            else
                            {
                                fitsUnrotated = true;
                            }
                            bool fitsRotated;
                            // The rotated case swaps the roles, testing thickness against SizeX
                            // and width against SizeY. An object 40.5 wide and 60.8 thick fails
                            // the band above unrotated but passes here.
                            if (thickness > maxX || thickness < minX || width > maxY || width < minY)
                            {
                                fitsRotated = false;
                            }
                            else
                            {
                                fitsRotated = true;
                            }
                            if (!fitsUnrotated && !fitsRotated)
                            {
                                return false;
                            }
                        }
                    }
                    // Height is compared with SizeZ. Condition 0 allows a band, 1 sets a minimum,
                    // 2 sets a maximum, and any other ID skips the test.
                    if (this.CheckHeight)
                    {
                        double height = sanitary.Height;
                        int heightConditionID = this.HeightConditionID;
                        if (heightConditionID != 0)
                        {
                            if (heightConditionID != 1)
                            {
                                if (heightConditionID == 2)
                                {
                                    if (height > this.SizeZ)
                                    {
                                        return false;
                                    }
                                }
                            }
                            else if (height < this.SizeZ)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // The band adds a fixed 0.2 to the margin on each side, so SizeZ 85
                            // with margin 0 accepts heights from 84.8 to 85.2, and margin 1 widens
                            // that to 83.8..86.2.
                            double maxHeight = this.SizeZ + this.HeightConditionValue + 0.2;
                            double minHeight = this.SizeZ - this.HeightConditionValue - 0.2;
                            if (height > maxHeight || height < minHeight)
                            {
                                return false;
                            }
                        }
                    }
                    result = true;
                }
            }
            return result;
        }

        private string OrderNumber { get; set; }

        private string Description { get; set; }

        private List<SanitaryObjectType> ObjectTypes { get; set; }

        private bool CheckSize { get; set; }

        private bool CheckHeight { get; set; }

        /// <summary>
        /// SizeX and SizeY are the footprint targets used by the size test; SizeZ is the target
        /// height.
        /// </summary>
        private double SizeX { get; set; }

        private double SizeY { get; set; }

        private double SizeZ { get; set; }

        /// <summary>
        /// Selects the size comparison mode in Matches; SizeConditionValue is read only by mode 0,
        /// as the tolerance.
        /// </summary>
        private int SizeConditionID { get; set; }

        private double SizeConditionValue { get; set; }

        /// <summary>
        /// Selects the height comparison mode; HeightConditionValue is read only by mode 0, as the
        /// extra margin. Both can be read from outside, but only Configure sets them.
        /// </summary>
        public int HeightConditionID { get; private set; }

        public double HeightConditionValue { get; private set; }
    }
}
