/*
 * Maps an article code to a front-division layout for several cabinet series. It matches the code
 * by suffix, exact text or membership in a generated candidate list, and returns null when nothing
 * matches. Most branches forward fixed heights and numbers to shared builders such as
 * FrontDivisionsForU, FrontDivisionsForOneDoor, FrontDivisionsForSegments or FrontDivisionsForMUD.
 * Some branches then add one extra cell to the first division of the first group. The methods for
 * the H-prefixed codes build candidates from the keys returned by GetHeightWidthAndColorForHG and
 * read the size key and height from fixed positions in the code. Some methods also change the
 * passed item by setting its Hinge or adding equipment.
 */
namespace CommonClasses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Priteza.Datamodel.Priteza.Datamodel.IDM;
    using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Only the last three characters are matched, so any prefix or finish ending in 214, 179,
        /// 207 or 221 takes these layouts. The list always ends with DefaultClearance. The first
        /// entry is 287 for 214 and 359 for the others. The Intermediate's first value tells 179
        /// (889), 207 (1178) and 221 (1323) apart.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSGS2A(string articleCode)
        {
            if (articleCode.EndsWith("214")) return FrontDivisionsForL04UBWithRadius(new List<int> { 287, 287, DefaultClearance }, new Intermediate(1323, 3, -1));
            if (articleCode.EndsWith("179")) return FrontDivisionsForL04UBWithRadius(new List<int> { 359, 287, DefaultClearance }, new Intermediate(889, 2, -1));
            if (articleCode.EndsWith("207")) return FrontDivisionsForL04UBWithRadius(new List<int> { 359, 287, DefaultClearance }, new Intermediate(1178, 3, -1));
            if (articleCode.EndsWith("221")) return FrontDivisionsForL04UBWithRadius(new List<int> { 359, 287, DefaultClearance }, new Intermediate(1323, 3, -1));
            return null;
        }

        /// <summary>
        /// Suffixes with "-01" need their own checks: "200FH-01" does not end with "200FH", so a
        /// plain check never catches a "-01" code. The plain codes start the list with 576 or
        /// DefaultDoorWidth before 1323; the "-01" codes use DefaultDoorWidth before 1178.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSH60(string articleCode)
        {
            // Checks run top to bottom and the first match returns. For example "…200FH" gives
            // {576, 1323} with numbers 2, 11, 2, 0, 0, while "…200SA" differs only in the third
            // number, 1.
            if (articleCode.EndsWith("200FH") || articleCode.EndsWith("200OS"))
                return FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
            if (articleCode.EndsWith("200FH-01") || articleCode.EndsWith("200OS-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);

            if (articleCode.EndsWith("200SA"))
                return FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("200SA-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);

            // GA and WA pass 6 as the fourth number, where the other finishes in this height pass
            // 0.
            if (articleCode.EndsWith("200GA") || articleCode.EndsWith("200WA"))
                return FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 1, 6, 0);
            if (articleCode.EndsWith("200GA-01") || articleCode.EndsWith("200WA-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 6, 0);

            if (articleCode.EndsWith("200WK") || articleCode.EndsWith("200AT") || articleCode.EndsWith("200SR"))
                return FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
            if (articleCode.EndsWith("200WK-01") || articleCode.EndsWith("200AT-01") || articleCode.EndsWith("200SR-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);

            // The 214 codes have no "-01" forms here, so a code such as "…214FH-01" passes every
            // 214 check and ends up returning null unless a later check matches it.
            if (articleCode.EndsWith("214FH") || articleCode.EndsWith("214OS") || articleCode.EndsWith("214SA"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1323 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("214WK") || articleCode.EndsWith("214OS") || articleCode.EndsWith("214SR"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1323 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("214AT") || articleCode.EndsWith("214GA") || articleCode.EndsWith("214WA"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1323 }, 2, 11, 1, 6, 0);

            // The 229 codes build the same two-entry layout as 200, then add a 287 inner-drawer
            // cell to the first division. "-100" pairs with the 576/1323 list and "-101" with the
            // DefaultDoorWidth/1178 list.
            if (articleCode.EndsWith("229FH-100") || articleCode.EndsWith("229OS-100") || articleCode.EndsWith("229WK-100") || articleCode.EndsWith("229SR-100"))
            {
                // The return value of InsertFrontCell is not used, so whatever it adds must land
                // on the division object, which is part of the divisions returned below.
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
                // This indexes FRONT_GROUP[0].FRONT_DIVISION[0], so FrontDivisionsForU must have built at least
                // one group holding one division, or the lookup throws.
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("229FH-101") || articleCode.EndsWith("229OS-101") || articleCode.EndsWith("229WK-101") || articleCode.EndsWith("229SR-101"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // AT differs from the FH group only in the fourth number, 5.
            if (articleCode.EndsWith("229AT-100"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 5, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // WA and GA pass 6 as the fourth number on top of the shared 229 layout.
            if (articleCode.EndsWith("229WA-100") || articleCode.EndsWith("229GA-100"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 6, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // This builds the same arguments as the FH group, but it is tested on its own line.
            if (articleCode.EndsWith("229SA-100"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // The "-101" AT form keeps the fourth number 5 but uses 1 as the third, like all
            // "-101" codes.
            if (articleCode.EndsWith("229AT-101"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 5, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("229WA-101") || articleCode.EndsWith("229GA-101"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 6, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("229SA-101"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // The 236 codes insert a 354 Drawers cell instead of a 287 INNER_DRAWER cell. They use
            // a plain suffix and a "-01" suffix rather than "-100" and "-101".
            if (articleCode.EndsWith("236FH") || articleCode.EndsWith("236OS") || articleCode.EndsWith("236WK") || articleCode.EndsWith("236SR") || articleCode.EndsWith("236SA"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236FH-01") || articleCode.EndsWith("236OS-01") || articleCode.EndsWith("236WK-01") || articleCode.EndsWith("236SR-01") || articleCode.EndsWith("236SA-01"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            // The finish picks the fourth number the same way as for 229: AT gives 5, GA and WA
            // give 6, and the rest give 0.
            if (articleCode.EndsWith("236AT"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 5, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236AT-01"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 5, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236GA") || articleCode.EndsWith("236WA"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 6, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236GA-01") || articleCode.EndsWith("236WA-01"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 6, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            // The 207 codes use DefaultWidthM in place of 576. Their "-01" forms use
            // DefaultDoorWidthM with 1178.
            if (articleCode.EndsWith("207FH") || articleCode.EndsWith("207OS") || articleCode.EndsWith("207WK") || articleCode.EndsWith("207AT") || articleCode.EndsWith("207SR") || articleCode.EndsWith("207SA"))
                return FrontDivisionsForU(new List<int> { DefaultWidthM, 1323 }, 2, 11, 1, 0, 0);
            // Only WK and SR also accept the shorter "-1" suffix, so "…207FH-1" is not matched
            // here.
            if (articleCode.EndsWith("207FH-01") || articleCode.EndsWith("207OS-01") || articleCode.EndsWith("207WK-01") || articleCode.EndsWith("207WK-1") || articleCode.EndsWith("207AT-01") || articleCode.EndsWith("207SR-01") || articleCode.EndsWith("207SR-1") || articleCode.EndsWith("207SA-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1178 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("207WA") || articleCode.EndsWith("207GA"))
                return FrontDivisionsForU(new List<int> { DefaultWidthM, 1323 }, 2, 11, 1, 6, 0);
            if (articleCode.EndsWith("207WA-01") || articleCode.EndsWith("207GA-01"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1178 }, 2, 11, 1, 6, 0);
            // The 221 codes have no "-01" forms. Every 221 finish starts its list with
            // DefaultDoorWidthM followed by 1323.
            if (articleCode.EndsWith("221FH") || articleCode.EndsWith("221OS") || articleCode.EndsWith("221WK") || articleCode.EndsWith("221AT") || articleCode.EndsWith("221SR") || articleCode.EndsWith("221SA"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1323 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("221WA") || articleCode.EndsWith("221GA"))
                return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1323 }, 2, 11, 1, 6, 0);
            // Reached, for example, by "…229FH" without "-100" or "-101", or by an unknown finish.
            return null;
        }

        /// <summary>
        /// The first FrontDivisionsForOneDoor argument comes from GetHeightWidthMirroredRecordForSVASeries of the three height digits. The second is always
        /// 6. The third is 0 for most finishes, 4 or 5 for AT, and 6 for WA and GA.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSHDT60(string articleCode)
        {
            // The height key is passed as a literal that equals the matched suffix. For example,
            // "…200WA" calls
            // FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("200"), 6, 6).
            if (articleCode.EndsWith("200FH") || articleCode.EndsWith("200OS") || articleCode.EndsWith("200WK") || articleCode.EndsWith("200SR") || articleCode.EndsWith("200SA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("200"), 6, 0);
            if (articleCode.EndsWith("200AT"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("200"), 6, 4);
            if (articleCode.EndsWith("200WA") || articleCode.EndsWith("200GA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("200"), 6, 6);
            if (articleCode.EndsWith("214FH") || articleCode.EndsWith("214OS") || articleCode.EndsWith("214WK") || articleCode.EndsWith("214SR") || articleCode.EndsWith("214SA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("214"), 6, 0);
            // Only 214 passes 5 for AT. The 200, 207 and 221 AT codes pass 4.
            if (articleCode.EndsWith("214AT"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("214"), 6, 5);
            if (articleCode.EndsWith("214WA") || articleCode.EndsWith("214GA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("214"), 6, 6);

            if (articleCode.EndsWith("207FH") || articleCode.EndsWith("207OS") || articleCode.EndsWith("207WK") || articleCode.EndsWith("207SR") || articleCode.EndsWith("207SA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("207"), 6, 0);
            if (articleCode.EndsWith("207AT"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("207"), 6, 4);
            if (articleCode.EndsWith("207WA") || articleCode.EndsWith("207GA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("207"), 6, 6);

            if (articleCode.EndsWith("221FH") || articleCode.EndsWith("221OS") || articleCode.EndsWith("221WK") || articleCode.EndsWith("221SR") || articleCode.EndsWith("221SA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("221"), 6, 0);
            if (articleCode.EndsWith("221AT"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("221"), 6, 4);
            if (articleCode.EndsWith("221WA") || articleCode.EndsWith("221GA"))
                return FrontDivisionsForOneDoor(GetHeightWidthMirroredRecordForSVASeries("221"), 6, 6);

            // No "-01" codes are matched in this method, so they all return null.
            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForSK60(string articleCode)
        {
            // fullHeight is the second list entry for every plain code. firstHeight stays 0 when
            // no plain suffix matches, and that value sends the code on to the later blocks.
            var fullHeight = 1323;
            var firstHeight = 0;
            // This is an else-if chain, so the first matching suffix wins. A code such as
            // "…200-01" ends with neither "200" nor any other suffix here, so it falls through
            // with 0.
            if (articleCode.EndsWith("172"))
                firstHeight = 287;
            else if (articleCode.EndsWith("200"))
                firstHeight = 576;
            else if (articleCode.EndsWith("214"))
                firstHeight = DefaultDoorWidth;
            else if (articleCode.EndsWith("179"))
                firstHeight = 359;
            else if (articleCode.EndsWith("207"))
                firstHeight = DefaultWidthM;
            else if (articleCode.EndsWith("221"))
                firstHeight = DefaultDoorWidthM;

            // The numbers depend on firstHeight. "…172" gives {287, 1323} with 287 < 576, so it
            // passes (2, 6, 2, 0, 0). "…200" gives 576, which is not below 576, so it passes (2,
            // 11, 1, 0, 0).
            if (firstHeight > 0)
                return FrontDivisionsForU(new List<int> { firstHeight, fullHeight }, 2, firstHeight < 576 ? 6 : 11, firstHeight < 576 ? 2 : 1, 0, 0);

            // Only the "200-01" and "207-01" codes use the shorter second entry, 1178.
            var shortHeight = 1178;
            var shortFirstHeight = 0;
            if (articleCode.EndsWith("200-01"))
                shortFirstHeight = DefaultDoorWidth;
            else if (articleCode.EndsWith("207-01"))
                shortFirstHeight = DefaultDoorWidthM;

            if (shortFirstHeight > 0)
                return FrontDivisionsForU(new List<int> { shortFirstHeight, shortHeight }, 2, 11, 1, 0, 0);

            // The "229-100" code and the plain "236" code share one build. The suffix check below
            // picks the inserted cell.
            if (articleCode.EndsWith("229-100") || articleCode.EndsWith("236"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 1, 0, 0);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                var cellHeight = 354;
                var cellType = IDMFrontCellTypes.Drawers;
                // "…236" does not end in "100", so it keeps the 354 Drawers cell. "…229-100"
                // switches to a 287 INNER_DRAWER cell.
                if (articleCode.EndsWith("100"))
                {
                    cellHeight = 287;
                    cellType = IDMFrontCellTypes.INNER_DRAWER;
                }

                InsertFrontCell(division, cellHeight, cellType, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("229-101") || articleCode.EndsWith("236-01"))
            {
                var divisions = FrontDivisionsForU(new List<int> { DefaultDoorWidth, 1178 }, 2, 11, 1, 0, 0);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                var cellHeight = 354;
                var cellType = IDMFrontCellTypes.Drawers;
                // "…236-01" ends in "01" but not in "101", so it keeps Drawers. Only "…229-101"
                // gets the 287 INNER_DRAWER cell.
                if (articleCode.EndsWith("101"))
                {
                    cellHeight = 287;
                    cellType = IDMFrontCellTypes.INNER_DRAWER;
                }

                InsertFrontCell(division, cellHeight, cellType, -1, 0);

                return divisions;
            }

            // Codes such as a plain "…229" or "…214-01" match none of the blocks above.
            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForSKDT60(string articleCode)
        {
            // The last three characters become the lookup key. "…221" gives "221", while "…200-01"
            // gives "-01". String.Substring throws ArgumentOutOfRangeException when the code is
            // shorter than three characters.
            var height = GetHeightWidthMirroredRecordForSVASeries(articleCode.Substring(articleCode.Length - 3, 3));
            // Only a positive result from GetHeightWidthMirroredRecordForSVASeries yields a layout; anything else returns null.
            if (height > 0) return FrontDivisionsForOneDoor(height, 6, 0);

            return null;
        }

        /// <summary>
        /// "143" gets a single-division layout. The other heights list their divisions in order,
        /// each with three values passed to Intermediate.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSD30(string articleCode)
        {
            // "143" is the only height here that uses FrontDivisionsForOneDoor, with 1323, 22 and
            // 2.
            if (articleCode.EndsWith("143")) return FrontDivisionsForOneDoor(1323, 22, 2);

            // In every list the first Intermediate has 20 as its third value. The last one has 22
            // for 172 and 179 and 24 for the other heights.
            if (articleCode.EndsWith("172")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(287, 0, 20), new Intermediate(1323, 3, 22) });
            if (articleCode.EndsWith("200")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 20), new Intermediate(1323, 4, 24) });
            if (articleCode.EndsWith("214")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(720, 1, 20), new Intermediate(1323, 3, 24) });
            // 229 and 236 append a third segment after 1323: 287 for 229 and 354 for 236.
            if (articleCode.EndsWith("229")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 20), new Intermediate(1323, 4, 24), new Intermediate(287, 0, 24) });
            if (articleCode.EndsWith("236")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 20), new Intermediate(1323, 4, 24), new Intermediate(354, 0, 24) });

            if (articleCode.EndsWith("179")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(359, 0, 20), new Intermediate(1323, 3, 22) });
            if (articleCode.EndsWith("207")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(DefaultWidthM, 1, 20), new Intermediate(1323, 3, 24) });
            // "…207-01" does not end in "207", so the plain 207 check above cannot catch it. Both
            // "-01" and "-1" reach this layout.
            if (articleCode.EndsWith("207-01") || articleCode.EndsWith("207-1")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(DefaultDoorWidthM, 1, 20), new Intermediate(1178, 4, 24) });
            if (articleCode.EndsWith("221")) return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(DefaultDoorWidthM, 1, 20), new Intermediate(1323, 4, 24) });

            return null;
        }

        /// <summary>
        /// The "-06" variants reverse the list, putting 1323 first, and pass 1 instead of 2 as the
        /// second FrontDivisionsForU argument.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForS4I(string articleCode)
        {
            // 172, 179 and the "-06" variants pass 6 as the second number, where the other heights
            // pass 11.
            if (articleCode.EndsWith("172")) return FrontDivisionsForU(new List<int> { 287, 1323 }, 2, 6, 2, 0, 0);

            if (articleCode.EndsWith("200")) return FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
            // The "-01" forms here use the literal 720 with 1178 and 1 as the third number.
            if (articleCode.EndsWith("200-01")) return FrontDivisionsForU(new List<int> { 720, 1178 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("200-06")) return FrontDivisionsForU(new List<int> { 1323, 576 }, 1, 6, 2, 0, 0);

            if (articleCode.EndsWith("214")) return FrontDivisionsForU(new List<int> { 720, 1323 }, 2, 11, 1, 0, 0);
            if (articleCode.EndsWith("214-06")) return FrontDivisionsForU(new List<int> { 1323, 720 }, 1, 6, 2, 0, 0);

            // The extra cell goes into FRONT_DIVISION[0] of FRONT_GROUP[0], as it does for every
            // 229 and 236 branch in this method.
            if (articleCode.EndsWith("229-100"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("229-101"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 720, 1178 }, 2, 11, 1, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            // The list is reversed here, so the cell goes into the first division of whatever
            // FrontDivisionsForU builds from {1323, 576}, with 1 as the first number.
            if (articleCode.EndsWith("229-106"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 1323, 576 }, 1, 6, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.INNER_DRAWER, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 576, 1323 }, 2, 11, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236-01"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 720, 1178 }, 2, 11, 1, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("236-06"))
            {
                var divisions = FrontDivisionsForU(new List<int> { 1323, 576 }, 1, 6, 2, 0, 0);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Drawers, -1, 0);

                return divisions;
            }

            if (articleCode.EndsWith("179")) return FrontDivisionsForU(new List<int> { 359, 1323 }, 2, 6, 2, 0, 0);

            if (articleCode.EndsWith("207")) return FrontDivisionsForU(new List<int> { DefaultWidthM, 1323 }, 2, 11, 1, 0, 0);
            // Both "-1" and "-01" are accepted for 207. Neither suffix ends in "207", so the plain
            // check above never matches them.
            if (articleCode.EndsWith("207-1") || articleCode.EndsWith("207-01")) return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1178 }, 2, 11, 1, 0, 0);

            if (articleCode.EndsWith("221")) return FrontDivisionsForU(new List<int> { DefaultDoorWidthM, 1323 }, 2, 11, 1, 0, 0);

            // Codes such as "…221-01" or "…229" without a suffix return null here.
            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForPHEBT(IDMObject item, bool useAlternateHinge, string articleCode)
        {
            // The hinge is assigned before any code is matched, so the item's Hinge changes even
            // when this method returns null.
            item.Hinge = useAlternateHinge ? RightInsertCode : LeftInsertCode;

            // Matching uses exact equality, so the whole code must be equal. Each "80xx-40" code
            // is paired with a "90xx" code: 94 gives 936 with 3, 58 gives 576 with 1, and 72 gives
            // 720 with 2.
            if (articleCode == "PHEBT8094-40" || articleCode == "PHEBT9094") return FrontDivisionsForOneDoor(936, 0, 3);

            if (articleCode == "PHEBT8058-40" || articleCode == "PHEBT9058") return FrontDivisionsForOneDoor(576, 0, 1);

            if (articleCode == "PHEBT8072-40" || articleCode == "PHEBT9072") return FrontDivisionsForOneDoor(720, 0, 2);

            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForPHFLH(IDMObject item, string articleCode)
        {
            // The size lookup is keyed by the two-character strings "58", "72" and "94". This
            // method uses only Item1 of each entry.
            var sizes = GetHeightWidthAndColorForHG(new List<string> { "58", "72", "94" });

            // Codes starting with "PHFLH2T60" read the size from their last two characters. They
            // use the hinge already on the item and do not call AddEquipment.
            if (articleCode.StartsWith("PHFLH2T60"))
            {
                // For example, "PHFLH2T6072" gives the key "72".
                var sizeKey = articleCode.Substring(articleCode.Length - 2, 2);
                return FrontDivisionsForMUD(sizes[sizeKey].Item1, 300, item.Hinge, -1, 0);
            }

            // The candidates "PHFLH60" plus a key are built from sizes.Keys, so the list follows
            // whatever keys the size lookup returns.
            var codes = new List<string>();
            foreach (var key in sizes.Keys) codes.Add("PHFLH60" + key);

            if (codes.Contains(articleCode))
            {
                AddEquipment(item, IDMEquipmentTypes.DOOR_SINGLE_3D);

                var sizeKey = articleCode.Substring(articleCode.Length - 2, 2);
                return FrontDivisionsForOneDoor(sizes[sizeKey].Item1, 0, 0);
            }

            // The same list is cleared and refilled with levels 8 to 10, giving codes from
            // "PHFLH8058" up to "PHFLH10094-01".
            codes.Clear();
            foreach (var key in sizes.Keys)
                for (var level = 8; level <= 10; level++)
                {
                    codes.Add("PHFLH" + level + "0" + key + "-01");
                    codes.Add("PHFLH" + level + "0" + key);
                }

            if (codes.Contains(articleCode))
            {
                // For example, "PHFLH8058-01" has length 12 and suffix length 5, so the key is
                // Substring(7, 2) = "58". "PHFLH10072" has suffix length 2, so the key is
                // Substring(8, 2) = "72".
                var suffixLength = articleCode.EndsWith("01") ? 5 : 2;
                AddEquipment(item, IDMEquipmentTypes.DOOR_SINGLE_3D);

                var sizeKey = articleCode.Substring(articleCode.Length - suffixLength, 2);
                // The height text lies between the fixed five-character prefix and the suffix.
                // "PHFLH8058-01" gives Substring(5, 12 - 5 - 5) = "80", and "PHFLH10072" gives
                // Substring(5, 3) = "100".
                var height = int.Parse(articleCode.Substring(5, articleCode.Length - 5 - suffixLength));
                // A "-01" code passes 10 to FrontDivisionsForMUD and a plain code passes -1.
                var offset = articleCode.EndsWith("-01") ? 10 : -1;

                // The value passed is height * 10 / 2. A height of 80 gives 400, 90 gives 450 and
                // 100 gives 500.
                return FrontDivisionsForMUD(sizes[sizeKey].Item1, height * 10 / 2, item.Hinge, offset, 0);
            }

            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForHE(IDMObject item, string articleCode)
        {
            var sizes = GetHeightWidthAndColorForHG(new List<string> { "58", "72", "94" });

            var codes = new List<string>();

            // Each size key gives levels 6 to 9 in plain and "-01" forms, plus "HE65" with the
            // key. There is no "HE65…-01", so such a code returns null.
            foreach (var entry in sizes)
            {
                for (var level = 6; level <= 9; level++)
                {
                    codes.Add("HE" + level + "0" + entry.Key);
                    codes.Add("HE" + level + "0" + entry.Key + "-01");
                }

                codes.Add("HE65" + entry.Key);
            }

            if (codes.Contains(articleCode))
            {
                // "HE8072-01" has length 9 and suffix length 5, so the key is Substring(4, 2) =
                // "72". "HE8072" uses Substring(4, 2) as well.
                var suffixLength = articleCode.EndsWith("-01") ? 5 : 2;

                var sizeKey = articleCode.Substring(articleCode.Length - suffixLength, 2);

                // The two values passed to FrontDivisionsForSpecialSize come from GetHeightWidthForUETypes(item), not from the article code.
                var dimensions = GetHeightWidthForUETypes(item);

                // The level digits in the code do not affect the result. Only the size key's Item1
                // and Item2, the item's dimensions and its Hinge are passed on.
                return FrontDivisionsForSpecialSize(sizes[sizeKey].Item1, dimensions.Item1, dimensions.Item2, item.Hinge, true, false, sizes[sizeKey].Item2);
            }

            return null;
        }

        /// <summary>
        /// This accepts only "HEBT80xx-40" and "HEBT90xx". Unlike FrontDivisionsForPHEBT, the hinge
        /// is set only when the code matches.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForHEBT(IDMObject item, bool useAlternateHinge, string articleCode)
        {
            var prefix = "HEBT";
            var sizes = GetHeightWidthAndColorForHG(new List<string> { "58", "72", "94" });

            var codes = new List<string>();

            foreach (var entry in sizes)
            {
                codes.Add(prefix + "80" + entry.Key + "-40");
                codes.Add(prefix + "90" + entry.Key);
            }

            if (codes.Contains(articleCode))
            {
                // "HEBT8058-40" has length 11 and suffix length 5, so the key is Substring(6, 2) =
                // "58". "HEBT9058" with suffix length 2 gives the same key.
                var suffixLength = articleCode.EndsWith("-40") ? 5 : 2;

                var sizeKey = articleCode.Substring(articleCode.Length - suffixLength, 2);

                item.Hinge = useAlternateHinge ? RightInsertCode : LeftInsertCode;

                // The second argument follows the same flag as the hinge: 11 with the alternate
                // hinge and 13 without it.
                return FrontDivisionsForOneDoor(sizes[sizeKey].Item1, useAlternateHinge ? 11 : 13, sizes[sizeKey].Item2);
            }

            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForHED(string articleCode)
        {
            var prefix = "HED";
            var sizes = GetHeightWidthAndColorForHG(new List<string> { "58", "72", "94" });

            var codes = new List<string>();

            foreach (var entry in sizes)
            {
                codes.Add(prefix + "60" + entry.Key);
                codes.Add(prefix + "65" + entry.Key);
            }

            // "HED60…" and "HED65…" codes with the same size key get the same layout, since only
            // the last two characters are read.
            if (codes.Contains(articleCode))
            {
                var sizeKey = articleCode.Substring(articleCode.Length - 2, 2);
                return FrontDivisionsForOneDoor(sizes[sizeKey].Item1, 11, sizes[sizeKey].Item2);
            }

            return null;
        }

        private static IDMFrontDivisions GetFrontDivisionsForHGandHK(string articleCode, string hinge)
        {
            // These five size keys cover the H-prefixed codes. Each key's Item1 and Item2 go
            // straight into the layout builders below.
            var sizes = GetHeightWidthAndColorForHG(new List<string> { "29", "36", "58", "72", "94" });

            var codes = new List<string>();

            foreach (var entry in sizes)
            {
                // Levels 2 to 10 give heights from "20" to "100", each in a plain, a "-01" and a
                // "T56" form. "H45" adds only the plain and "T56" forms.
                for (var level = 2; level <= 10; level++)
                {
                    var baseCode = "H" + level + "0" + entry.Key;
                    codes.Add(baseCode);
                    codes.Add(baseCode + "-01");
                    codes.Add(baseCode + "T56");
                }

                codes.Add("H45" + entry.Key);
                codes.Add("H45" + entry.Key + "T56");
            }

            // Parsing runs only after the code matches a candidate, so the fixed offsets below
            // always fall on the shapes built above.
            if (codes.Contains(articleCode))
            {
                var suffixLength = 3;
                // "-01" ends in "1", and none of the size keys ends in 1, so only "-01" and "T56"
                // codes lengthen the suffix to 6.
                if (articleCode.EndsWith("1") || articleCode.EndsWith("T56")) suffixLength += 3;

                // "H8058" has length 5, so the height text is Substring(1, 2) = "80". "H10058T56"
                // has length 9, so it is Substring(1, 3) = "100".
                var heightText = articleCode.Substring(1, articleCode.Length - suffixLength);

                // The size key starts right after the height text. For "H10058T56" that is
                // Substring(4, 2) = "58".
                var sizeKey = articleCode.Substring(1 + heightText.Length, 2);

                if (sizes.ContainsKey(sizeKey))
                {
                    var height = System.Convert.ToInt32(heightText);

                    // Heights above 60 use the front-split path with height / 2 * 10. Integer
                    // division applies, so 80 gives 400 and 90 gives 450. Heights of 60 and below,
                    // including 45, take the FrontDivisionsForOneDoor path.
                    if (height > 60) return FrontDivisionsForMUD(sizes[sizeKey].Item1, height / 2 * 10, hinge, 10, sizes[sizeKey].Item2);

                    // Here 11 and the key's Item2 are passed. The level in the code affects only
                    // whether this path or the FrontDivisionsForMUD path is taken.
                    return FrontDivisionsForOneDoor(sizes[sizeKey].Item1, 11, sizes[sizeKey].Item2);
                }
            }

            return null;
        }
    }
}
