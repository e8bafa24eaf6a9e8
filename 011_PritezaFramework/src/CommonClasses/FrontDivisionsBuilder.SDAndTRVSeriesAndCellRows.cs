/*
 * Turns product id strings into front-division layouts, each with one group holding one division.
 * A division pairs a FRONT_DIVISION_DEF string, built from rows written as "Z{height}[cellNo]" or
 * split into columns as "(S{width}[cellNo]…)", with a FRONT_CELL list whose cells carry those same
 * numbers. The FrontDivisionsFor methods test an id's prefix and suffix, then either build the
 * layout directly or hand row heights to shared builders, and they return null when no case
 * matches. The Append and Add helpers mutate a division in place and take their first number from
 * the current FRONT_CELL count, so rows must be added in display order. GetCellWidthsForSize
 * supplies the column splits for the TRV and PTRV layouts, and the last methods are small lookups
 * for code lists and appliance sizes.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses {
    internal partial class FrontDivisionsBuilder {
        /// <summary>
        /// Matches only the exact ids listed, in plain and "-2" forms; any other id, including
        /// other PMUP codes, gives null. The plain set stacks a 758 fixed blind row over a 38 row
        /// of type be_ft_nahodna_stojka_s_vyrezem, and the "-2" set stacks 359 blind, 40 cover, 359
        /// blind and 38 cover in that order.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPMUP(string id) {
            if (id == "PMUP10" || id == "PMUP20" || id == "PMUPT10" || id == "PMUPT20" || id == "PMUPE65" ||
                id == "PMUPET65" || id == "PMUPEV" || id == "PMUPEVT") {
                // NewOneDivisionInstance supplies the group, the division and its first row with
                // fixed blind cell 1. The later rows are appended to that same division.
                IDMFrontDivisions divisions = NewOneDivisionInstance(758, NewFixedBlindCell(1U));
                // AddFrontCell takes its number from the cells NewOneDivisionInstance already
                // placed, so it has to run after that call.
                AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return divisions;
            }

            if (id == "PMUP10-2" || id == "PMUP20-2" || id == "PMUPT10-2" || id == "PMUPT20-2" || id == "PMUPE65-2" ||
                id == "PMUPET65-2" || id == "PMUPEV-2" || id == "PMUPEVT-2") {
                // Each call after NewOneDivisionInstance appends one row below the last one with
                // the next cell number. Swapping the calls changes the row order and also which
                // number carries which cell type.
                IDMFrontDivisions divisions = NewOneDivisionInstance(359, NewFixedBlindCell(1U));
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AddFrontCell(division, 40, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                AppendBlindCell(division, 359);
                AddFrontCell(division, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return divisions;
            }

            return null;
        }

        /// <summary>
        /// Ids starting with SD2TDT go to FrontDivisionsForMUD, using a height picked from the last
        /// three digits. Every other id goes to FrontDivisionsForLU with a list of row heights
        /// picked by suffix. In both paths the digits between prefix and suffix are halved and
        /// scaled into a cell width.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSD2T(string id, string filter) {
            if (id.StartsWith("SD2TDT")) {
                int height = 0;
                // Only these four suffixes are known. An SD2TDT id ending in "-01" or in anything
                // else leaves height at 0 and returns null at the check below.
                if (id.EndsWith("200"))
                    height = 1902;
                else if (id.EndsWith("214"))
                    height = 2046;
                else if (id.EndsWith("207"))
                    height = 1974;
                else if (id.EndsWith("221"))
                    height = 2118;

                if (height == 0)
                    return null;

                // The substring drops the six prefix characters and the three suffix digits. For
                // "SD2TDT80200" that is "80", and 80 / 2 * 10 gives 400. Integer division makes an
                // odd value such as 85 give 420, not 425. A middle part that is not numeric makes
                // int.Parse throw FormatException.
                int width = int.Parse(id.Substring(6, id.Length - 9)) / 2 * 10;
                IDMFrontDivisions divisions = FrontDivisionsForMUD(height, width, filter, 10, 0);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // This loop runs after FrontDivisionsForMUD has built the cells and overrides
                // their handle values. Every cell gets orientation 2, the first cell gets position
                // 8 and each later cell gets 6.
                for (int i = 0; i < division.FRONT_CELL.Count; i++) {
                    division.FRONT_CELL[i].HANDLE_ORIENTATION_1 = 2;
                    division.FRONT_CELL[i].HANDLE_POSITION_1 = i == 0 ? 8 : 6;
                }

                return divisions;
            }

            // Here the prefix is four characters and the suffix is three, or six for "-01" codes,
            // so "SD2T80200" and "SD2T80200-01" both yield "80" and a width of 400. The parse runs
            // before any suffix test, so an id with an unknown suffix can still throw instead of
            // returning null.
            int cellWidth = int.Parse(id.Substring(4, id.Length - (id.EndsWith("-01") ? 10 : 7))) / 2 * 10;
            // Each suffix selects a list of row heights. The 576/1323 families pass 1U and 5 to
            // FrontDivisionsForLU, and the rest pass 0U and 0. No id ending in "200" also ends in
            // "200-01", so the order of these tests does not change the result.
            if (id.EndsWith("200"))
                return FrontDivisionsForLU(new List<int>() { 576, 1323 }, cellWidth, filter, 1U, 5, 0);

            if (id.EndsWith("200-01"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidth, 1178 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("214"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidth, 1323 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("229"))
                return FrontDivisionsForLU(new List<int>() { 576, 1323, 287 }, cellWidth, filter, 1U, 5, 0);

            if (id.EndsWith("229-01"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidth, 1178, 287 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("236"))
                return FrontDivisionsForLU(new List<int>() { 576, 1323, 354 }, cellWidth, filter, 1U, 5, 0);

            if (id.EndsWith("236-01"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidth, 1178, 354 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("207"))
                return FrontDivisionsForLU(new List<int>() { DefaultWidthM, 1323 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("207-01"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidthM, 1178 }, cellWidth, filter, 0U, 0, 0);

            if (id.EndsWith("221"))
                return FrontDivisionsForLU(new List<int>() { DefaultDoorWidthM, 1323 }, cellWidth, filter, 0U, 0, 0);

            return null;
        }

        /// <summary>
        /// Unlike FrontDivisionsForSD2T, this method reads no width from the id. Only the prefix
        /// and the suffix pick the layout.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSDT(string id) {
            if (id.StartsWith("SDTDT")) {
                // An SDTDT id whose suffix is not one of these four, such as "200-01", does not
                // return null here. It falls through to the general suffix table below.
                if (id.EndsWith("200"))
                    return FrontDivisionsForOneDoor(1902, 6, 0);
                if (id.EndsWith("214"))
                    return FrontDivisionsForOneDoor(2046, 6, 0);
                if (id.EndsWith("207"))
                    return FrontDivisionsForOneDoor(1974, 6, 0);
                if (id.EndsWith("221"))
                    return FrontDivisionsForOneDoor(2118, 6, 0);
            }

            // These suffix cases and their row heights mirror the table in FrontDivisionsForSD2T. Keep the two in
            // step when a height variant is added.
            if (id.EndsWith("200"))
                return FrontDivisionsForU(new List<int>() { 576, 1323 }, 2, 6, 2, 0, 0);
            // The "-01", "214" and M-height variants pass 1, 1, 1 to FrontDivisionsForU, where the
            // 576/1323 variants pass 2, 6, 2.
            if (id.EndsWith("200-01"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 1178 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("214"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 1323 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("229"))
                return FrontDivisionsForU(new List<int>() { 576, 1323, 287 }, 2, 6, 2, 0, 0);
            if (id.EndsWith("229-01"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 1178, 287 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("236"))
                return FrontDivisionsForU(new List<int>() { 576, 1323, 354 }, 2, 6, 2, 0, 0);
            if (id.EndsWith("236-01"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 1178, 354 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("207"))
                return FrontDivisionsForU(new List<int>() { DefaultWidthM, 1323 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("207-01"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidthM, 1178 }, 1, 1, 1, 0, 0);
            if (id.EndsWith("221"))
                return FrontDivisionsForU(new List<int>() { DefaultDoorWidthM, 1323 }, 1, 1, 1, 0, 0);

            return null;
        }

        /// <summary>
        /// Two families share this method. TRVD and TRVDE codes build one row of side-by-side
        /// cells. TRV and TRVE codes build the same column split twice, with the lower row given
        /// height DefaultClearance. The last two characters choose the row height, and the
        /// characters before them choose the column widths.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForTRV(string id) {
            // A digit must follow either prefix. TRVDE codes pass only through the first test,
            // because for them id[4] is 'E' and the TRVD test fails.
            if ((id.StartsWith("TRVDE") && char.IsDigit(id[5])) || (id.StartsWith("TRVD") && char.IsDigit(id[4]))) {
                int height = 0;
                if (id.EndsWith("72"))
                    height = DefaultDoorWidth;
                else if (id.EndsWith("80"))
                    height = DefaultDoorWidthM;

                // A suffix other than 72 or 80 leaves height at 0. Such an id also fails the TRV
                // test below, because its fourth character is 'D', so the method returns null.
                if (height > 0) {
                    // The last two characters are the height suffix, so they are removed before
                    // GetCellWidthsForSize looks up the width split by the remaining ending.
                    List<int> widths = GetCellWidthsForSize(id.Substring(0, id.Length - 2));
                    if (widths != null) {
                        IDMFrontDivisions idmfrontDivisions = new IDMFrontDivisions();
                        IDMFrontGroup idmfrontGroup = new IDMFrontGroup() { FRONT_GROUP_NO = 0U };
                        IDMFrontDivision idmfrontDivision = new IDMFrontDivision();
                        idmfrontGroup.FRONT_DIVISION.Add(idmfrontDivision);
                        idmfrontDivisions.FRONT_GROUP.Add(idmfrontGroup);

                        // Worked example: "TRVD8072" is stripped to "TRVD80", which gives widths
                        // {400, 400}. The definition becomes "Z" + DefaultDoorWidth +
                        // "(S400[1]S400[2])", and fixed blind cells 1 and 2 are added in the same
                        // order.
                        string frontDivisionDef = "Z" + height;
                        string cellsDef = "(";
                        for (int i = 1; i <= widths.Count; i++) {
                            cellsDef = cellsDef + "S" + widths[i - 1] + "[" + i + "]";
                            idmfrontDivision.FRONT_CELL.Add(NewFixedBlindCell((uint) i));
                        }

                        cellsDef += ")";

                        frontDivisionDef = frontDivisionDef + cellsDef;

                        idmfrontDivision.FRONT_DIVISION_DEF = frontDivisionDef;
                        return idmfrontDivisions;
                    }

                    // Without a column split the whole row becomes one fixed blind cell.
                    return NewOneDivisionInstance(height, NewFixedBlindCell(1U));
                }
            }

            // && binds tighter than ||, so this reads as "TRV followed by a digit" or "TRVE
            // followed by a digit".
            if (id.StartsWith("TRV") && char.IsDigit(id[3]) || (id.StartsWith("TRVE") && char.IsDigit(id[4]))) {
                int height = 0;
                if (id.EndsWith("72"))
                    height = 576;
                else if (id.EndsWith("80"))
                    height = DefaultWidthM;

                // In this family 72 maps to 576 and 80 to DefaultWidthM, not to the
                // DefaultDoorWidth values used by the TRVD branch.
                if (height > 0) {
                    // Unlike the TRVD branch, the shell is built before widths is checked, because
                    // both outcomes below fill the same instance.
                    List<int> widths = GetCellWidthsForSize(id.Substring(0, id.Length - 2));
                    IDMFrontDivisions idmfrontDivisions = new IDMFrontDivisions();
                    IDMFrontGroup idmfrontGroup = new IDMFrontGroup() { FRONT_GROUP_NO = 0U };
                    IDMFrontDivision idmfrontDivision = new IDMFrontDivision();
                    idmfrontGroup.FRONT_DIVISION.Add(idmfrontDivision);
                    idmfrontDivisions.FRONT_GROUP.Add(idmfrontGroup);

                    if (widths != null) {
                        string frontDivisionDef = "Z" + height;
                        string upperCellsDef = "(";
                        string lowerCellsDef = "(";
                        // Lower-row cells are collected apart and appended after the loop.
                        // FRONT_CELL then holds 1..n for the upper row followed by n+1..2n for the
                        // lower row, which matches the order of the definition string.
                        List<IDMFrontCell> lowerCells = new List<IDMFrontCell>();
                        int cellCount = widths.Count;
                        for (int i = 1; i <= widths.Count; i++) {
                            upperCellsDef = upperCellsDef + "S" + widths[i - 1] + "[" + i + "]";
                            idmfrontDivision.FRONT_CELL.Add(NewFixedBlindCell((uint) i));
                            lowerCellsDef = lowerCellsDef + "S" + widths[i - 1] + "[" + (cellCount + i) + "]";
                            lowerCells.Add(NewFixedBlindCell((uint) (cellCount + i)));
                        }

                        upperCellsDef += ")";
                        lowerCellsDef += ")";
                        // Worked example: "TRV9072" is stripped to "TRV90" and gives widths {450,
                        // 450}. The result is "Z576(S450[1]S450[2])Z" + DefaultClearance +
                        // "(S450[3]S450[4])" with four fixed blind cells numbered 1 to 4.
                        idmfrontDivision.FRONT_DIVISION_DEF = frontDivisionDef + upperCellsDef;
                        idmfrontDivision.FRONT_DIVISION_DEF =
                            idmfrontDivision.FRONT_DIVISION_DEF + "Z" + DefaultClearance + lowerCellsDef;
                        idmfrontDivision.FRONT_CELL.AddRange(lowerCells);
                    } else {
                        // Without a column split the upper row is the single cell 1 and the
                        // DefaultClearance row is the single cell 2.
                        idmfrontDivision.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", height, DefaultClearance);
                        idmfrontDivision.FRONT_CELL.Add(NewFixedBlindCell(1U));
                        idmfrontDivision.FRONT_CELL.Add(NewFixedBlindCell(2U));
                    }

                    return idmfrontDivisions;
                }
            }

            return null;
        }

        /// <summary>
        /// PMTRV codes use row heights 758 for the front and 359 for the rear, and other PTRV codes
        /// use 686 and 287. Codes ending "-2" build a 359 row, a 40 cover, a rear row and a 38
        /// cover. Other codes build one front row and a 38 cover. A row is split into columns only
        /// when GetCellWidthsForSize returns widths; otherwise it is a single fixed blind cell.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPTRV(string id) {
            // Inside checked, the uint additions on cell numbers throw OverflowException instead
            // of wrapping.
            checked {
                if (id.StartsWith("PMTRV") || id.StartsWith("PTRV")) {
                    List<int> widths = null;
                    if (id.StartsWith("PMTRVE") ||
                        (id.StartsWith("PMTRV") && !id.EndsWith("-2")) ||
                        (id.StartsWith("PTRVE") ||
                         (id.StartsWith("PTRV") && !id.EndsWith("-2")))) {
                        // GetCellWidthsForSize matches on the code's ending, so "-2" is removed first. "PMTRV…-2"
                        // codes without the E only get widths through the "-2" branch when they
                        // are an E variant. Otherwise widths stays null and the single-cell path
                        // below is taken.
                        widths = GetCellWidthsForSize(id.Replace("-2", string.Empty));
                    }

                    var isPmdf = id.StartsWith("PMTRV");
                    // isPmdf only separates PMTRV from PTRV, so the E variants share these heights
                    // with their plain forms.
                    int frontDivHeightNameId = isPmdf ? 758 : 686;
                    int rearDivHeightNameId = isPmdf ? 359 : 287;
                    // Every path except the "-2" fallback fills this shell. The fallback builds
                    // and returns its own instance through NewOneDivisionInstance.
                    IDMFrontDivisions divisions = new IDMFrontDivisions();
                    IDMFrontGroup fg = new IDMFrontGroup() { FRONT_GROUP_NO = 0U };
                    IDMFrontDivision fd = new IDMFrontDivision();
                    fg.FRONT_DIVISION.Add(fd);
                    divisions.FRONT_GROUP.Add(fg);

                    if (id.EndsWith("-2")) {
                        if (widths != null) {
                            // The first row is 359 for both PMTRV and PTRV "-2" codes, and
                            // frontDivHeightNameId is not used on this path. Worked example with
                            // widths {400, 400}: front cells 1 and 2, cover 3, rear cells 4 and 5
                            // and cover 6 give "Z359(S400[1]S400[2])Z40[3]Z" + rear height +
                            // "(S400[4]S400[5])Z38[6]".
                            string def = "Z" + 359;
                            string compositeFrontDef = "(";
                            for (int i = 1; i <= widths.Count; i++) {
                                compositeFrontDef = compositeFrontDef + "S" + widths[i - 1] + "[" + i + "]";
                                fd.FRONT_CELL.Add(NewFixedBlindCell((uint) i));
                            }

                            compositeFrontDef += ")";
                            def += compositeFrontDef;
                            fd.FRONT_DIVISION_DEF = def;
                            AddFrontCell(fd, 40, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                            // counter is Count + 1 because AddFrontCell above has already taken that
                            // number for the cover. The rear cells therefore start at Count + 2,
                            // which matches the FRONT_CELL count at this point.
                            int counter = widths.Count + 1;
                            def = "Z" + rearDivHeightNameId;
                            compositeFrontDef = "(";
                            for (int i2 = 1; i2 <= widths.Count; i2++) {
                                compositeFrontDef = compositeFrontDef + "S" + widths[i2 - 1] + "[" + (counter + i2) +
                                                    "]";
                                fd.FRONT_CELL.Add(NewFixedBlindCell((uint) (counter + i2)));
                            }

                            compositeFrontDef += ")";
                            def += compositeFrontDef;
                            // += keeps the front row and the cover already written above. A plain
                            // assignment here would drop them while their cells stayed in
                            // FRONT_CELL.
                            fd.FRONT_DIVISION_DEF += def;
                            AddFrontCell(fd, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                        } else {
                            // For PMTRV this yields the same 359/40/359/38 stack as the PMUP "-2"
                            // codes. For PTRV the rear blind row is 287.
                            IDMFrontDivisions fallbackDivisions = NewOneDivisionInstance(359, NewFixedBlindCell(1U));
                            IDMFrontDivision fallbackDivision = fallbackDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                            AddFrontCell(fallbackDivision, 40, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                            AppendBlindCell(fallbackDivision, rearDivHeightNameId);
                            AddFrontCell(fallbackDivision, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                            return fallbackDivisions;
                        }
                    } else {
                        if (widths != null) {
                            // Worked example: "PTRV90" gives widths {450, 450} and, after the
                            // cover below, "Z686(S450[1]S450[2])Z38[3]". A code whose size ending
                            // is not listed gives "Z686[1]Z38[2]" instead.
                            string def = "Z" + frontDivHeightNameId;
                            string compositeFrontDef = "(";
                            for (int i = 1; i <= widths.Count; i++) {
                                compositeFrontDef = compositeFrontDef + "S" + widths[i - 1] + "[" + i + "]";
                                fd.FRONT_CELL.Add(NewFixedBlindCell((uint) i));
                            }

                            compositeFrontDef += ")";
                            def = def + compositeFrontDef;
                            fd.FRONT_DIVISION_DEF = def;
                        } else {
                            fd.FRONT_DIVISION_DEF = string.Format("Z{0}[1]", frontDivHeightNameId);
                            fd.FRONT_CELL.Add(NewFixedBlindCell(1U));
                        }

                        // The 38 cover is appended in both cases and takes the number after
                        // however many front cells came before it.
                        AddFrontCell(fd, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    }

                    return divisions;
                }

                return null;
            }
        }

        /// <summary>
        /// Maps the ending of a code to column widths whose sum is ten times that ending; for
        /// example, "…95" gives 450 + 500 = 950. No listed ending is a suffix of another, so the
        /// order of the tests does not matter. A longer number ending in a listed value, such as
        /// "…180", still matches it. A new list is built on each call, and an unlisted ending gives
        /// null, which the TRV and PTRV builders treat as no column split.
        /// </summary>
        private static List<int> GetCellWidthsForSize(string id) {
            List<int> list = null;
            if (id.EndsWith("80"))
                list = new List<int>() { 400, 400 };
            else if (id.EndsWith("90"))
                list = new List<int>() { 450, 450 };
            else if (id.EndsWith("95"))
                list = new List<int>() { 450, 500 };
            else if (id.EndsWith("100"))
                list = new List<int>() { 500, 500 };
            else if (id.EndsWith("105"))
                list = new List<int>() { 450, 600 };
            else if (id.EndsWith("110"))
                list = new List<int>() { 500, 600 };
            else if (id.EndsWith("115"))
                list = new List<int>() { 400, 300, 450 };
            else if (id.EndsWith("120"))
                list = new List<int>() { 600, 600 };
            else if (id.EndsWith("125"))
                list = new List<int>() { 400, 400, 450 };

            return list;
        }

        /// <summary>
        /// This appends three stacked rows with consecutive cell numbers. The middle cell comes
        /// from NewFrontCell and the outer two from NewFixedBlindCell.
        /// </summary>
        private static void AppendBlindRecessBlindCells(IDMFrontDivision fd, int height, int rearWidth, int frontWidth) {
            checked {
                // Every Append and Add helper numbers its first new cell FRONT_CELL.Count + 1 and
                // adds cells in the same order as their rows, so numbers stay consecutive only if
                // the list already ran 1..Count. The cast is unchecked, but the "+ 1U" additions
                // are checked. Worked example: with 2 cells present, this writes
                // "Z{height}[3]Z{rearWidth}[4]Z{frontWidth}[5]".
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]", height, cellNo, rearWidth,
                    cellNo + 1U, frontWidth, cellNo + 2U);
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo));
                fd.FRONT_CELL.Add(NewFrontCell(cellNo + 1U));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 2U));
            }
        }

        private static void AppendShelvesRecessAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth, int drawerWidth) {
            // Wraps frontWidth and drawerWidth into an Intermediate of type FridgeDoorAddOn with
            // -1 as its third argument, then defers to the Intermediate overload.
            AppendShelvesRecessAndCell(fd, height, rearWidth, new Intermediate(frontWidth,
                IDMFrontCellTypes.FridgeDoorAddOn, -1, drawerWidth));
        }

        private static void AppendShelvesRecessAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth,
            IDMFrontCellTypes type) {
            // Same as the overload above, but it uses the caller's type and passes 0 as the fourth
            // Intermediate argument.
            AppendShelvesRecessAndCell(fd, height, rearWidth, new Intermediate(frontWidth, type, -1, 0));
        }

        /// <summary>
        /// The three rows are height, rearWidth and frontCell.Height. Unlike
        /// AppendBlindRecessBlindCells, the first cell comes from GetFrontCell and the last from
        /// CreateFrontCell, which takes its settings from frontCell.
        /// </summary>
        private static void AppendShelvesRecessAndCell(IDMFrontDivision fd, int height, int rearWidth, Intermediate frontCell) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]", height, cellNo, rearWidth,
                    cellNo + 1U, frontCell.Height, cellNo + 2U);

                fd.FRONT_CELL.Add(GetFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFrontCell(cellNo + 1U));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 2U, frontCell));
            }
        }

        private static void AppendRecessBlindAndCell(IDMFrontDivision fd, int height, int rearCellWidth,
            int frontWidth, int offset, int drawerWidth = 0) {
            // drawerWidth defaults to 0 and becomes the fourth Intermediate argument, while the
            // type is fixed at FridgeDoorAddOn.
            AppendRecessBlindAndCell(fd, height, rearCellWidth, new Intermediate(frontWidth, IDMFrontCellTypes.FridgeDoorAddOn, -1,
                drawerWidth), offset);
        }

        private static void AppendRecessBlindAndCell(IDMFrontDivision fd, int height, int rearCellWidth, Intermediate frontCell,
            int offset) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // Only the first row is shortened by offset, and the unchecked subtraction never
                // throws. For height 700 and offset 20 the row is written as "Z680[n]". The cells
                // follow in the order recess (NewFrontCell), fixed blind, then the cell built from
                // frontCell.
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]",
                    unchecked(height - offset).ToString(), cellNo, rearCellWidth, cellNo + 1U, frontCell.Height,
                    cellNo + 2U);

                fd.FRONT_CELL.Add(NewFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 1U));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 2U, frontCell));
            }
        }

        private static void AppendShelvesRecessBlindCells(IDMFrontDivision fd, int height, int rearWidth, int frontWidth, int offset) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // Here offset reduces the second row instead of the first: a rearWidth of 500 with
                // offset 30 is written as "Z470[n+1]". The first cell comes from GetFrontCell and
                // the last is a fixed blind cell.
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]", height, cellNo,
                    unchecked(rearWidth - offset).ToString(), cellNo + 1U, frontWidth, cellNo + 2U);

                fd.FRONT_CELL.Add(GetFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFrontCell(cellNo + 1U));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 2U));
            }
        }

        private static void AppendShelvesRecessBlindAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth, int drawerWidth,
            int offset, int halfHandleOrientation = 0) {
            // This overload calls the three-argument Intermediate constructor with drawerWidth,
            // halfHandleOrientation and -1. The type overload below uses the four-argument
            // constructor instead.
            AppendShelvesRecessBlindAndCell(fd, height, rearWidth, frontWidth,
                new Intermediate(drawerWidth, halfHandleOrientation, -1), offset);
        }

        private static void AppendShelvesRecessBlindAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth, int drawerWidth,
            IDMFrontCellTypes type, int offset) {
            AppendShelvesRecessBlindAndCell(fd, height, rearWidth, frontWidth, new Intermediate(drawerWidth, type, -1, 0), offset);
        }

        private static void AppendShelvesRecessBlindAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth,
            Intermediate frontCell, int offset) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // This appends four rows. The offset reduces only the second row, and the last
                // cell is built from frontCell by CreateFrontCell.
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]Z{6}[{7}]", height, cellNo,
                    unchecked(rearWidth - offset).ToString(), cellNo + 1U, frontWidth, cellNo + 2U,
                    frontCell.Height, cellNo + 3U);

                // Worked example: with 4 cells present the new cells are 5 to 8, in the order
                // GetFrontCell, NewFrontCell, NewFixedBlindCell and CreateFrontCell.
                fd.FRONT_CELL.Add(GetFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFrontCell(cellNo + 1U));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 2U));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 3U, frontCell));
            }
        }

        private static void AppendRecessAndCell(IDMFrontDivision fd, int height, int frontWidth, int halfHandleOrientation = 0) {
            // halfHandleOrientation defaults to 0 and goes through the three-argument Intermediate
            // constructor, as in AppendShelvesRecessBlindAndCell.
            AppendRecessAndCell(fd, height, new Intermediate(frontWidth, halfHandleOrientation, -1));
        }

        private static void AppendRecessAndCell(IDMFrontDivision fd, int height, int frontWidth, IDMFrontCellTypes type,
            int halfHandleOrientation = 0) {
            AppendRecessAndCell(fd, height, new Intermediate(frontWidth, type, -1, halfHandleOrientation));
        }

        private static void AppendRecessAndCell(IDMFrontDivision fd, int height, Intermediate frontCell) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // Two rows: the recess row of the given height, then the row taken from frontCell.
                // With 1 cell present they become [2] and [3].
                fd.FRONT_DIVISION_DEF +=
                    string.Format("Z{0}[{1}]Z{2}[{3}]", height, cellNo, frontCell.Height, cellNo + 1U);

                fd.FRONT_CELL.Add(NewFrontCell(cellNo));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 1U, frontCell));
            }
        }

        private static void AppendRecessBlindCells(IDMFrontDivision fd, int height, int frontWidth) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // Uses the same two-row pattern as AppendRecessAndCell, but the second cell is a
                // fixed blind cell and frontWidth is written directly as its row height.
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]", height, cellNo, frontWidth, cellNo + 1U);
                fd.FRONT_CELL.Add(NewFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 1U));
            }
        }

        private static void AppendRecessCell(IDMFrontDivision fd, int height) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", height, cellNo);
                fd.FRONT_CELL.Add(NewFrontCell(cellNo));
            }
        }

        private static void AddFrontCell(IDMFrontDivision fd, int height, IDMFrontCellTypes type) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", height, cellNo);
                // QuantityDivider cells are built through CreateFrontCell with the row height. Every other
                // type becomes a bare cell that carries only its number and type.
                if (type == IDMFrontCellTypes.QuantityDivider)
                    fd.FRONT_CELL.Add(CreateFrontCell(cellNo, height, 2, 0, 1));
                else
                    fd.FRONT_CELL.Add(new IDMFrontCell() {
                        FRONT_CELL_NO = cellNo, FRONT_TYPE = (int) type
                    });
            }
        }

        private static void AppendBlindCell(IDMFrontDivision fd, int height) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", height, cellNo);
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo));
            }
        }

        private static void AppendFrontCell(IDMFrontDivision fd, int height, int halfHandleOrientation = 2) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", height, cellNo);
                // The cell is built with CreateFrontCell(cellNo, height, 2, 0, 1), the same call
                // AddFrontCell uses for QuantityDivider.
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo, height, 2, 0, 1));
            }
        }

        private static void AddFrontCell(IDMFrontDivision fd, int height, IDMFrontCell cell) {
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", height, cellNo);
                // Any number the caller set on the cell is replaced by the next free one, so the
                // cell can be prepared before its position is known.
                cell.FRONT_CELL_NO = cellNo;
                fd.FRONT_CELL.Add(cell);
            }
        }

        private static void AppendRecessBlindMiscellaneousAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth, int drawerWidth,
            int offset, int halfHandleOrientation) {
            // Here the third Intermediate argument is 0 rather than the -1 used by the other
            // wrappers, and halfHandleOrientation is passed fourth.
            AppendRecessBlindMiscellaneousAndCell(fd, height, rearWidth, frontWidth,
                new Intermediate(drawerWidth, IDMFrontCellTypes.FridgeDoorAddOn, 0, halfHandleOrientation),
                offset);
        }

        private static void AppendRecessBlindMiscellaneousAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth,
            Intermediate frontCell, int offset) {
            frontCell.HandlePos = 0;
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                // The second and third rows are written front width first, then rear width, the
                // reverse of the AppendShelvesRecessAndCell/AppendShelvesRecessBlindAndCell order. HandlePos is set to 0 above, before the parameters
                // are used.
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]Z{6}[{7}]",
                    unchecked(height - offset).ToString(), cellNo, frontWidth, cellNo + 1U, rearWidth, cellNo + 2U,
                    frontCell.Height, cellNo + 3U);

                // Worked example: height 900, offset 50, frontWidth 300, rearWidth 200 and
                // frontCell.Height 700, with no cells present, give
                // "Z850[1]Z300[2]Z200[3]Z700[4]". Cell 3 comes from NewMiscellaneous2Cell.
                fd.FRONT_CELL.Add(NewFrontCell(cellNo));
                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo + 1U));
                fd.FRONT_CELL.Add(NewMiscellaneous2Cell(cellNo + 2U));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 3U, frontCell));
            }
        }

        private static void AppendBlindRecessAndCell(IDMFrontDivision fd, int height, int rearWidth, int frontWidth,
            IDMFrontCellTypes type = IDMFrontCellTypes.FridgeDoorAddOn, int halfHandleOrientation = 0) {
            // This helper builds its own Intermediate from frontWidth, type and
            // halfHandleOrientation. The cells follow in the order fixed blind, recess, then the
            // built cell.
            Intermediate frontCell = new Intermediate(frontWidth, type, -1, halfHandleOrientation);
            checked {
                uint cellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]Z{2}[{3}]Z{4}[{5}]", height, cellNo, rearWidth,
                    cellNo + 1U, frontCell.Height, cellNo + 2U);

                fd.FRONT_CELL.Add(NewFixedBlindCell(cellNo));
                fd.FRONT_CELL.Add(NewFrontCell(cellNo + 1U));
                fd.FRONT_CELL.Add(CreateFrontCell(cellNo + 2U, frontCell));
            }
        }

        /// <summary>
        /// Nothing is inserted between existing rows. AppendCells adds the single row at the end of
        /// the definition with number Count + 1.
        /// </summary>
        private static void InsertFrontCell(IDMFrontDivision fd, int height, int frontWidth) {
            InsertFrontCell(fd, height, IDMFrontCellTypes.FridgeDoorAddOn, -1, frontWidth);
        }

        private static void InsertFrontCell(IDMFrontDivision fd, int height, IDMFrontCellTypes type = IDMFrontCellTypes.FridgeDoorAddOn,
            int halfHandleOrientation = -1, int frontWidth = 0) {
            // The first overload passes -1 as the third Intermediate argument and frontWidth as
            // the fourth.
            Intermediate value = new Intermediate(height, type, halfHandleOrientation, frontWidth);
            AppendCells(fd, new List<Intermediate>() {
                value
            });
        }

        private static void AppendCells(IDMFrontDivision fd, List<Intermediate> frontCells) {
            checked {
                // Numbers run upward from Count + 1 in list order. With 3 cells present and rows
                // of height 300 and 400, this appends "Z300[4]Z400[5]". An empty list changes
                // nothing.
                uint firstCellNo = unchecked((uint) (fd.FRONT_CELL.Count + 1));
                for (int i = 0; i < frontCells.Count; i++) {
                    fd.FRONT_DIVISION_DEF +=
                        string.Format("Z{0}[{1}]", frontCells[i].Height, firstCellNo + i);

                    // firstCellNo + i is computed as a long. The checked cast back to uint throws
                    // if the result falls outside the uint range.
                    IDMFrontCell idmfrontCell = new IDMFrontCell {
                        FRONT_CELL_NO = (uint) (firstCellNo + i),
                        FRONT_TYPE = frontCells[i].Type
                    };

                    idmfrontCell.HANDLE_POSITION_1 = frontCells[i].HandlePos;
                    idmfrontCell.HANDLE_ORIENTATION_1 = frontCells[i].HandleOrientation;
                    // PARAMETER_1 is set only for a positive ShelvesCount, so a count of zero or
                    // less leaves the cell's default value.
                    if (frontCells[i].ShelvesCount > 0)
                        idmfrontCell.PARAMETER_1 = frontCells[i].ShelvesCount;

                    fd.FRONT_CELL.Add(idmfrontCell);
                }
            }
        }

        /// <summary>
        /// index is 1-based and picks the single cell that gets the handle, so an index of 0 or
        /// beyond widths.Count gives no cell a handle. The shelves go to handleAxisIndex when it is
        /// non-zero and to the handle cell otherwise.
        /// </summary>
        private static void AppendFridgeDoorCells(IDMFrontDivision fd, List<int> widths, int index, int handleType = 11,
            int handleOrientation = 1, int shelvesCount = 0, int handleAxisIndex = 0) {
            if (widths.Count == 0)
                return;

            // As in the other helpers, the new cells are numbered from the current count plus one,
            // so the first one is cellCount + 1.
            uint cellCount = (uint) fd.FRONT_CELL.Count;
            int shelvesIndex = handleAxisIndex == 0 ? index : handleAxisIndex;
            for (int i = 1; i <= widths.Count; i++) {
                fd.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", widths[i - 1], cellCount + i);
                int handlePos = i == index ? handleType : 0;
                // Worked example: widths {700, 1200}, index 2 and the defaults give cell 1
                // position 0 and orientation 0, and cell 2 position 11 and orientation 1. With
                // handleType 0 no cell gets a position, so the orientation also stays 0.
                int orientation = i == index && handlePos > 0 ? handleOrientation : 0;
                // With shelvesCount 4 and handleAxisIndex 1, the shelves move to cell 1 while the
                // handle stays on cell 2.
                int shelves = shelvesCount > 0 && shelvesIndex == i ? shelvesCount : 0;
                Intermediate frontCell = new Intermediate(widths[i - 1],
                    IDMFrontCellTypes.FridgeDoorAddOn, handlePos, shelves) { HandleOrientation = orientation };
                IDMFrontCell cell = CreateFrontCell((uint) (cellCount + i), frontCell);
                fd.FRONT_CELL.Add(cell);
            }
        }

        /// <summary>
        /// Builds nine codes: "SD30143" first, then one SG and one S4I code for each digit from 3
        /// to 6 in turn, such as "SG30143" and "S4I30143" for 3.
        /// </summary>
        private static List<string> GetSD30SGAndS4ICodes() {
            List<string> list = new List<string>();
            list.Add("SD30143");
            for (int i = 3; i <= 6; i++) {
                string item = string.Format("SG{0}0143", i);
                list.Add(item);
                item = string.Format("S4I{0}0143", i);
                list.Add(item);
            }

            return list;
        }

        public static (double, double, double) GetMicrowaveSize(string id) {
            return (0, 0, 0);
        }

        /// <summary>
        /// Returns a fixed triple for the listed ids and (0, 0, 0) for any other id, so a zero
        /// triple marks an unknown code. Ids under the same case labels share one size.
        /// </summary>
        public static (double, double, double) GetOvenSize(string id) {
            switch (id) {
                case "BC6715E02XK":
                case "BC6737E02X":
                    return (557, 550, 595);
                case "BEBPX946605SM":
                case "BEBPX946610S":
                case "BEBSX949610S":
                case "BEBX943600S":
                    return (560, 560, 595);
                default:
                    return (0, 0, 0);
            }
        }
    }
}
