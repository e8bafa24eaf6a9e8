/*
 * Turns cabinet measurements and order numbers into IDMFrontDivisions front layouts. Every layout
 * assembled here has one group numbered 0 holding one division. The division has two parts that
 * must agree. The FRONT_DIVISION_DEF string lists stacked rows as "Z{height}[n]", and a row split
 * into two side-by-side cells is written "Z{height}(S{width}[a]S{width}[b])". FRONT_CELL then
 * receives one IDMFrontCell per bracketed index, numbered the same way. The two CreateFrontCell
 * overloads and the constant-type helpers make those cells. The order-number parsers
 * (CreateHinges, FrontDivisionsForStav, the string overload of FrontDivisionsForARV and
 * GetFrontDivisionsForMUEShapeTypes) work out heights, widths or shelf counts and then call the
 * layout builders.
 */
namespace CommonClasses {
    using System;
    using System.Collections.Generic;
    using Priteza.Datamodel.Priteza.Datamodel.IDM;
    using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
    using Priteza.Framework.Sanitary.IDM;
    using IDMFrontGroup = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMFrontGroup;
	
	internal partial class FrontDivisionsBuilder
	{
	    /// <summary>
	    /// The first cell keeps its given type with handle position 1; every later cell is a door
	    /// numbered from 2 whose type comes from its height in CreateFrontCell.
	    /// </summary>
	    private static IDMFrontDivisions FrontDivisionsForFirstCellAndDrawers(int firstHeight, List<int> heights, int firstType = 0) {
                    IDMFrontDivisions divisions = new IDMFrontDivisions();
                    IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0};
                    IDMFrontDivision division = new IDMFrontDivision();
                    // The string grows in step with the cell list. For firstHeight 300 and heights
                    // [150, 200], the result is "Z300[1]Z150[2]Z200[3]", and the later cells get
                    // types 101 and 201.
                    string definition = string.Format("Z{0}[1]", firstHeight);
                    // The Intermediate overload copies firstType unchanged, so the default of 0
                    // stays 0 rather than being replaced by a height-based type.
                    IDMFrontCell firstCell = CreateFrontCell(1, new Intermediate(firstHeight, firstType, 1));
                    division.FRONT_CELL.Add(firstCell);
                    for (int i = 0; i < heights.Count; i++) {
                        definition += string.Format("Z{0}[{1}]", heights[i], i + 2);
                        // With no type argument, frontType is 0, so the height decides the type,
                        // and the handle position falls back to its default of 2.
                        IDMFrontCell cell = CreateFrontCell((uint)(i + 2), heights[i]);
                        division.FRONT_CELL.Add(cell);
                    }
                    division.FRONT_DIVISION_DEF = definition;
                    group.FRONT_DIVISION.Add(division);
                    divisions.FRONT_GROUP.Add(group);
                    return divisions;
                }

        /// <summary>
        /// The orientation is copied only when positive, and CreateFrontCell writes it only when above 1, so -1
        /// and 1 both leave it unset.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForRSGA(int topHeight, int bottomHeight, IDMFrontCellTypes bottomType = IDMFrontCellTypes.Doors, int handlePos = 1, int handleOrientation = -1) {
            // The bottom cell goes through the Intermediate overload, so bottomType is written
            // exactly as given and is not derived from bottomHeight.
            Intermediate bottomCell = new Intermediate(bottomHeight, bottomType, handlePos, 0);
            if(handleOrientation > 0) {
                bottomCell.HandleOrientation = handleOrientation;
            }
            return FrontDivisionsForRSGA(topHeight, bottomCell);
        }

        private static IDMFrontDivisions FrontDivisionsForRSGA(int topHeight, Intermediate bottomCell) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0};
            IDMFrontDivision division = new IDMFrontDivision();
            // This layout has two stacked rows, top as cell 1 and bottom as cell 2, with no
            // side-by-side split.
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", topHeight, bottomCell.Height);
            // The top cell passes 7 or 2 as the handle position, depending on whether its height
            // exceeds 1364, and front type 0, so CreateFrontCell picks the type from the height.
            division.FRONT_CELL.Add(CreateFrontCell(1, topHeight, topHeight > 1364 ? 7 : 2, 0, 1));
            // The bottom cell keeps its stored type and handle values, subject to the positive and
            // above-1 checks in CreateFrontCell.
            division.FRONT_CELL.Add(CreateFrontCell(2, bottomCell));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForBlindDrawersAndCells(int openHeight, List<int> heights, List<Intermediate> cells) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0};
            IDMFrontDivision division = new IDMFrontDivision();
            // Row 1 is always a fixed blind cell of type 601, whatever openHeight is.
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]", openHeight);
            division.FRONT_CELL.Add(NewFixedBlindCell(1));
            for (int i = 0; i < heights.Count; i++) {
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", heights[i], i + 2);
                // Height-based cells take numbers 2 to heights.Count + 1, each with the default
                // handle position 2.
                division.FRONT_CELL.Add(CreateFrontCell((uint)(i + 2), heights[i]));
            }

            // The explicit cells continue right after the height-based ones. With two heights the
            // numbers run 1, 2, 3, so the first entry of cells becomes number 4.
            int offset = heights.Count + 2;
            for (int i = 0; i < cells.Count; i++) {
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", cells[i].Height, offset + i);
                division.FRONT_CELL.Add(CreateFrontCell((uint)(offset + i), cells[i]));
            }
            
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        /// <summary>
        /// Copies the type unchanged and writes each optional field only when it passes its check.
        /// Handle position must be above 0, orientation above 1 and shelf count above 0; a field
        /// that fails keeps the IDMFrontCell default.
        /// </summary>
        private static IDMFrontCell CreateFrontCell(uint cellNo, Intermediate cellInfo) {
            IDMFrontCell cell = new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = cellInfo.Type};
            if(cellInfo.HandlePos > 0) {
                cell.HANDLE_POSITION_1 = cellInfo.HandlePos;
            }
            if(cellInfo.HandleOrientation > 1) {
                cell.HANDLE_ORIENTATION_1 = cellInfo.HandleOrientation;
            }
            if(cellInfo.ShelvesCount > 0) {
                cell.PARAMETER_1 = cellInfo.ShelvesCount;
            }
            return cell;
        }

        /// <summary>
        /// Any frontType below 101 (including the default 0) is replaced by a type chosen from the
        /// height, while 101 and above is kept. A height of 150 gives 101 and 151 gives 201.
        /// </summary>
        private static IDMFrontCell CreateFrontCell(uint cellNo, int height, int handlePos = 2, int frontType = 0, int handleOrientation = 1) {
            if(frontType < 101) {
                frontType = height > 150 ? 201 : 101;
            }
            IDMFrontCell cell = new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = frontType};
            if(handlePos > 0) {
                cell.HANDLE_POSITION_1 = handlePos;
            }
            // An orientation of 1, which is the default, is never written, so only values of 2 or
            // more reach HANDLE_ORIENTATION_1.
            if(handleOrientation > 1) {
                cell.HANDLE_ORIENTATION_1 = handleOrientation;
            }
            return cell;
        }

        /// <summary>
        /// This helper and the four below it set only the cell number and a fixed FRONT_TYPE (451,
        /// 601, 802, 801 or 551), with no handle data.
        /// </summary>
        private static IDMFrontCell NewFrontCell(uint cellNo) {
            return new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = 451};
        }

        private static IDMFrontCell NewFixedBlindCell(uint cellNo) {
            return new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = 601};
        }

        private static IDMFrontCell NewMiscellaneous2Cell(uint cellNo) {
            return new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = 802};
        }

        private static IDMFrontCell GetLightFrontCell(uint cellNo) {
            return new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = 801};
        }

        private static IDMFrontCell GetFrontCell(uint cellNo) {
            return new IDMFrontCell {FRONT_CELL_NO = cellNo, FRONT_TYPE = 551};
        }

        private static IDMFrontDivisions FrontDivisionsForUBA(int doorHeight, int openHeight) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0};
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", doorHeight, openHeight);
            // The door row takes its type from doorHeight, and the second row is a fixed blind
            // cell.
            division.FRONT_CELL.Add(CreateFrontCell(1, doorHeight));
            division.FRONT_CELL.Add(NewFixedBlindCell(2));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForSPS(int topHeight, int bottomHeight, int width, int frontType = 0, string hinge = "N", int handleBase = 0, bool firstOpen = false, bool secondOpen = false) {
                    IDMFrontDivisions divisions = new IDMFrontDivisions();
                    IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0};
                    IDMFrontDivision division = new IDMFrontDivision();
                    // Defaults are base + 3 for the first door and base + 1 for the second. Hinge
                    // "J" or "L" puts both at base + 3, "R" puts both at base + 1, and any other
                    // value such as "N" keeps the defaults.
                    int firstHandlePos = handleBase + 3;
                    int secondHandlePos = handleBase + 1;
                    if(hinge == "J" || hinge == "L") {
                        secondHandlePos = handleBase + 3;
                    } else
                    if(hinge == "R") {
                        firstHandlePos = handleBase + 1;
                    }
                    // A negative base zeroes both positions, and CreateFrontCell then leaves
                    // HANDLE_POSITION_1 unset on the top doors.
                    if(handleBase < 0) {
                        firstHandlePos = 0;
                        secondHandlePos = 0;
                    }
                    string top = ("Z" + topHeight);
                    string bottom = ("Z" + bottomHeight);
                    string topSplit = ("(S" + width + "[1]S" + width + "[2])");
                    string bottomSplit = ("S" + width + "[3]S" + width + "[4]");
                    // For top 700, bottom 300 and width 300, this gives
                    // "Z700(S300[1]S300[2])Z300(S300[3]S300[4])", a two-by-two grid with cells
                    // numbered left to right and top to bottom.
                    string definition = top + topSplit + bottom + ("(" + bottomSplit + ")");
                    division.FRONT_DIVISION_DEF = definition;
                    // Both top doors use the Intermediate overload, so frontType is written
                    // exactly as given, even when it is 0.
                    division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(topHeight, frontType, firstHandlePos)));
                    division.FRONT_CELL.Add(CreateFrontCell(2, new Intermediate(topHeight, frontType, secondHandlePos)));
                    // An open bottom position becomes a fixed blind cell (601); otherwise its type
                    // comes from bottomHeight and its handle position is 2.
                    division.FRONT_CELL.Add(firstOpen ? NewFixedBlindCell(3) : CreateFrontCell(3, bottomHeight));
                    division.FRONT_CELL.Add(secondOpen ? NewFixedBlindCell(4) : CreateFrontCell(4, bottomHeight));
                    group.FRONT_DIVISION.Add(division);
                    divisions.FRONT_GROUP.Add(group);
                    return divisions;
                }

        private static IDMFrontDivisions CreateHinges(string sizeCode, string orderNumber, string hinge) {
            // The accepted order numbers are, for each prefix, prefix+size, prefix+size+"-01" and
            // "HFL"+prefix+size+"-01", plus "HFLH90"+size. Only an exact match goes on; anything
            // else returns null.
            List<string> prefixes = new List<string> { "H80", "H90", "H100" };
            List<string> codes = new List<string>();
            foreach(string prefix in prefixes) {
                codes.Add(prefix + sizeCode);
                codes.Add(prefix + sizeCode + "-01");
                codes.Add("HFL" + prefix + sizeCode + "-01");
            }
            codes.Add("HFLH90" + sizeCode);
            if(codes.Contains(orderNumber)) {
                // The position where sizeCode starts marks the end of the width digits. For
                // "H9072" with size "72", it is 3.
                int length = orderNumber.IndexOf(sizeCode);
                // Skips the leading "H" or the four-character "HFLH", so the substring starts at
                // the width digits.
                int startIndex = orderNumber.StartsWith("HFL") ? 4 : 1;
                // Size codes missing from StandardWidths fall back to front type 2; any "HFL" order overrides
                // this with 0 just below.
                int frontType = StandardWidths.ContainsKey(sizeCode) ? StandardWidths[sizeCode].Item2 : 2;
                if(orderNumber.StartsWith("HFL")) {
                    frontType = 0;
                }
                // Integer halving of the cabinet width gives each of the two doors. "H9072" yields
                // Substring(1, 2) = "90", then 90 / 2 * 10 = 450; "HFLH9072-01" yields
                // Substring(4, 2) = "90" as well.
                int width = Convert.ToInt32(orderNumber.Substring(startIndex, length - startIndex)) / 2 * 10;
                // A handle base of 10 makes FrontDivisionsForMUD use handle positions 13 and 11.
                return FrontDivisionsForMUD(GetHeightOfDivision(sizeCode), width, hinge, 10, frontType);
            }
            return null;
        }

        private static IDMFrontDivisions FrontDivisionsForStav(string orderNumber, string hinge) {
            List<string> list = new List<string> {
                "HG90",
                "HG100",
                "PHG90",
                "PHG100"
            };
            string prefix = string.Empty;
            // Prefixes are tried in list order and the first match wins; with no match the method
            // returns null.
            foreach(string candidate in list) {
                if(orderNumber.StartsWith(candidate)) {
                    prefix = candidate;
                    break;
                }
            }
            if(string.IsNullOrEmpty(prefix)) {
                return null;
            }
            // The width digits start after "HG" or "PHG" and run to the end of the prefix, so
            // "HG90" gives "90" and "PHG100" gives "100".
            int startIndex = prefix.StartsWith("HG") ? 2 : 3;
            // Halves and scales the width as CreateHinges does: "HG100" gives 100 / 2 * 10 = 500
            // per door.
            int width = Convert.ToInt32(orderNumber.Substring(startIndex, prefix.Length - startIndex)) / 2 * 10;
            startIndex = prefix.Length;
            // The two characters right after the prefix are the height code. "HG9072..." gives
            // "72", which GetHeightOfDivision turns into 720. An order number with fewer than two
            // characters after the prefix makes Substring throw ArgumentOutOfRangeException.
            return FrontDivisionsForMUD(GetHeightOfDivision(orderNumber.Substring(startIndex, 2)), width, hinge, 10, 0);
        }

        private static int GetHeightOfDivision(string code) {
            // Three codes have fixed heights ("58" gives 576, not 580). Every other code is
            // multiplied by 10, so "60" gives 600, and a non-numeric code makes Convert.ToInt32
            // throw FormatException.
            if(code == "58") {
                return 576;
            }
            if(code == "72") {
                return 720;
            }
            if(code == "94") {
                return 936;
            }
            return Convert.ToInt32(code) * 10;
        }

        /// <summary>
        /// Full front height of a tall carcase from its three height digits, the same heights
        /// that the SD2TDT layouts use; an unlisted code gives 0.
        /// </summary>
        private static int GetHeightWidthMirroredRecordForSVASeries(string code) {
            if(code == "200") {
                return 1902;
            }
            if(code == "207") {
                return 1974;
            }
            if(code == "214") {
                return 2046;
            }
            if(code == "221") {
                return 2118;
            }
            return 0;
        }

        private static IDMFrontDivisions FrontDivisionsForMUD(int height, int width, string hinge, int handleBase = 0xa, int frontType = 0) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            // This uses the same hinge rules as FrontDivisionsForSPS. With the default base 10 and
            // hinge "N", the doors get 13 and 11, and a negative base clears both.
            int firstHandlePos = handleBase + 3;
            int secondHandlePos = handleBase + 1;
            if(hinge == "J" || hinge == "L") {
                secondHandlePos = handleBase + 3;
            } else
            if(hinge == "R") {
                firstHandlePos = handleBase + 1;
            }
            if(handleBase < 0) {
                firstHandlePos = 0;
                secondHandlePos = 0;
            }
            string row = ("Z" + height);
            string split = ("(S" + width + "[1]S" + width + "[2])");
            // One row holds two equal-width side-by-side doors, for example
            // "Z720(S450[1]S450[2])".
            string definition = row + split;
            division.FRONT_DIVISION_DEF = definition;
            // Both cells get the same frontType through the Intermediate overload, so a frontType
            // of 0 is written as 0 and not derived from the height.
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(height, frontType, firstHandlePos)));
            division.FRONT_CELL.Add(CreateFrontCell(2, new Intermediate(height, frontType, secondHandlePos)));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForLU(List<int> heights, int width, string hinge, uint handleRow, int handleBase = 10, int frontType = 0) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            int firstHandlePos = handleBase + 3;
            int secondHandlePos = handleBase + 1;
            if(hinge == "J" || hinge == "L") {
                secondHandlePos = handleBase + 3;
            } else
            if(hinge == "R") {
                firstHandlePos = handleBase + 1;
            }
            if(handleBase < 0) {
                firstHandlePos = 0;
                secondHandlePos = 0;
            }
            for (int i = 0; i < heights.Count; i++) {
                string row = "Z" + heights[i];
                // Row i owns cells 2i+1 and 2i+2, so heights [700, 300] give
                // "Z700(S{w}[1]S{w}[2])Z300(S{w}[3]S{w}[4])".
                string firstIndex = "[" + ((2 * i) + 1) + "]S";
                string secondIndex = "[" + (2 * (i + 1)) + "])";
                string split = ("(S" + width + firstIndex + width + secondIndex);
                string part = row + split;
                division.FRONT_DIVISION_DEF += part;
                // handleRow is a zero-based row index. Only that row gets frontType and handle
                // positions, and the other rows get type 0 and no handle. If handleRow is not
                // below heights.Count, no row gets handles.
                int cellType = i == handleRow ? frontType : 0;
                int firstPos = i == handleRow ? firstHandlePos : 0;
                int secondPos = i == handleRow ? secondHandlePos : 0;
                division.FRONT_CELL.Add(CreateFrontCell((uint)((2 * i) + 1), new Intermediate(heights[i], cellType, firstPos)));
                division.FRONT_CELL.Add(CreateFrontCell((uint)(2 * (i + 1)), new Intermediate(heights[i], cellType, secondPos)));
            }
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForSpecialSize(int height, int leftWidth, int rightWidth, string hinge, bool withHandles, bool upper, int frontType = 0) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            int firstHandlePos = 0;
            int secondHandlePos = 0;
            if(withHandles) {
                // Upper cabinets start from 21 and lower ones from 25. The second door's position
                // comes from IDMHandlesBuilder.GetHandleOpositePositionID.
                firstHandlePos = upper ? 21 : 25;
                secondHandlePos = IDMHandlesBuilder.GetHandleOpositePositionID(firstHandlePos);
                // A right hinge moves both positions down by one. Without handles both stay 0, so
                // no handle position is written.
                if(hinge == "R") {
                    firstHandlePos--;
                    secondHandlePos--;
                }
            }
            string row = ("Z" + height);
            // Unlike FrontDivisionsForMUD, the two doors can have different widths.
            string definition = row + ("(S" + leftWidth + "[1]S" + rightWidth + "[2])");
            division.FRONT_DIVISION_DEF = definition;
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(height, frontType, firstHandlePos)));
            division.FRONT_CELL.Add(CreateFrontCell(2, new Intermediate(height, frontType, secondHandlePos)));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        /// <summary>
        /// Unlike FrontDivisionsForLU, handleRow is one-based here; 0 means no handles and gives frontType to
        /// the last row instead.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForUE(List<int> heights, int leftWidth, int rightWidth, uint handleRow, bool upper, string hinge, int frontType = 0) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            int firstHandlePos = 0;
            int secondHandlePos = 0;
            // Handle positions are worked out the same way as in FrontDivisionsForSpecialSize, but
            // only when some row is chosen.
            if(handleRow > 0) {
                firstHandlePos = upper ? 21 : 25;
                secondHandlePos = IDMHandlesBuilder.GetHandleOpositePositionID(firstHandlePos);
                if(hinge == "R") {
                    firstHandlePos--;
                    secondHandlePos--;
                }
            }
            for (int i = 0; i < heights.Count; i++) {
                string row = "Z" + heights[i];
                string firstIndex = "[" + ((2 * i) + 1) + "]S";
                string secondIndex = "[" + (2 * (i + 1)) + "])";
                // Each row uses the left and right widths for cells 2i+1 and 2i+2.
                string split = ("(S" + leftWidth + firstIndex + rightWidth + secondIndex);
                string part = row + split;
                division.FRONT_DIVISION_DEF += part;
                int cellType = 0;
                // Because handleRow is unsigned, "<= 0" only catches 0. In that case the last row
                // gets frontType. With heights [648, 142] and handleRow 2, the 142 row is the one
                // that gets it.
                if(handleRow > 0 && i == (handleRow - 1)) {
                    cellType = frontType;
                } else 
                if(handleRow <= 0 && i == (heights.Count - 1)) {
                    cellType = frontType;
                }
                // When handleRow is 0, handleRow - 1 wraps to uint.MaxValue. The comparison with
                // int i is done as long, so it never matches and no row gets handle positions.
                int firstPos = i == (handleRow - 1) ? firstHandlePos : 0;
                int secondPos = i == (handleRow - 1) ? secondHandlePos : 0;
                division.FRONT_CELL.Add(CreateFrontCell((uint)((2 * i) + 1), new Intermediate(heights[i], cellType, firstPos)));
                division.FRONT_CELL.Add(CreateFrontCell((uint)(2 * (i + 1)), new Intermediate(heights[i], cellType, secondPos)));
            }
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        /// <summary>
        /// Same zero-based handle rows as FrontDivisionsForLU, plus one extra bottom row appended after all of
        /// them.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForClosedSlope(List<int> heights, int width, int bottomHeight, string hinge, uint handleRow, int handleBase = 10, int frontType = 0, bool firstOpen = false, bool secondOpen = false) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            // These are the same hinge rules as FrontDivisionsForLU, applied only to row
            // handleRow.
            int firstHandlePos = handleBase + 3;
            int secondHandlePos = handleBase + 1;
            if(hinge == "J" || hinge == "L") {
                secondHandlePos = handleBase + 3;
            } else
            if(hinge == "R") {
                firstHandlePos = handleBase + 1;
            }
            if(handleBase < 0) {
                firstHandlePos = 0;
                secondHandlePos = 0;
            }
            for (int i = 0; i < heights.Count; i++) {
                string row = "Z" + heights[i];
                string firstIndex = "[" + ((2 * i) + 1) + "]S";
                string secondIndex = "[" + (2 * (i + 1)) + "])";
                string split = ("(S" + width + firstIndex + width + secondIndex);
                string part = row + split;
                division.FRONT_DIVISION_DEF += part;
                int cellType = i == handleRow ? frontType : 0;
                int firstPos = i == handleRow ? firstHandlePos : 0;
                int secondPos = i == handleRow ? secondHandlePos : 0;
                division.FRONT_CELL.Add(CreateFrontCell((uint)((2 * i) + 1), new Intermediate(heights[i], cellType, firstPos)));
                division.FRONT_CELL.Add(CreateFrontCell((uint)(2 * (i + 1)), new Intermediate(heights[i], cellType, secondPos)));
            }
            string bottomRow = "Z" + bottomHeight;
            // The bottom cells are numbered straight after the rows. One row in heights makes the
            // bottom cells 3 and 4.
            string bottomSplit = ("(S" + width + "[" + ((2 * heights.Count) + 1) + "]S" + width + "[" + ((2 * heights.Count) + 2) + "])");
            division.FRONT_DIVISION_DEF = division.FRONT_DIVISION_DEF + bottomRow + bottomSplit;
            // An open position becomes a fixed blind cell; otherwise the type comes from
            // bottomHeight with handle position 2.
            division.FRONT_CELL.Add(firstOpen ? NewFixedBlindCell((uint)((2 * heights.Count) + 1)) : CreateFrontCell((uint)((2 * heights.Count) + 1), bottomHeight));
            division.FRONT_CELL.Add(secondOpen ? NewFixedBlindCell((uint)((2 * heights.Count) + 2)) : CreateFrontCell((uint)((2 * heights.Count) + 2), bottomHeight));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForARV(string orderNumber, SortedList<int, int> shelvesByHeight) {
            // A null or empty shelf table yields null before the order number is read at all.
            if(shelvesByHeight == null || shelvesByHeight.Count == 0) {
                return null;
            }
            // The size comes from the last three characters. Leading zeros are trimmed and one
            // leading non-digit is dropped, so "072" gives 72 and "X60" gives 60.
            string sizeText = orderNumber.Substring(orderNumber.Length - 3, 3);
            sizeText = sizeText.TrimStart(new char[] { '0' });
            if(!char.IsDigit(sizeText[0])) {
                sizeText = sizeText.Remove(0, 1);
            }
            int size = Convert.ToInt32(sizeText);
            int smallestSize = shelvesByHeight.Keys[0];
            // A size below the smallest key in the table gives null.
            if(size < smallestSize) {
                return null;
            }
            int shelvesCount = 0;
            // The keys are ascending height thresholds, and the shelf count comes from the largest
            // key not above size. With {50:2, 70:3, 90:4}, size 72 stops at key 90 and takes key
            // 70's count, 3; size 95 takes 4.
            if(size >= shelvesByHeight.Keys[shelvesByHeight.Count - 1]) {
                shelvesCount = shelvesByHeight[shelvesByHeight.Keys[shelvesByHeight.Count - 1]];
            } else {
                for(int i = 1; i < shelvesByHeight.Count; i++) {
                    if(size < shelvesByHeight.Keys[i]) {
                        shelvesCount = shelvesByHeight[shelvesByHeight.Keys[i - 1]];
                        break;
                    }
                }
            }
            // A count of 0 from the table also gives null, so the int overload only receives
            // positive counts from here.
            if(shelvesCount == 0) {
                return null;
            }
            // The size is scaled by 10 to a height, so 72 becomes 720.
            return FrontDivisionsForARV(size * 10, shelvesCount);
        }

        private static IDMFrontDivisions FrontDivisionsForARV(int height, int shelvesCount) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]", height);
            // The shelf count goes straight into PARAMETER_1 on a single cell of type 551.
            IDMFrontCell cell = new IDMFrontCell {
                FRONT_CELL_NO = 1,
                FRONT_TYPE = 551,
                PARAMETER_1 = shelvesCount
            };
            division.FRONT_CELL.Add(cell);
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForCornerShelf(int doorHeight, int middleHeight, int openHeight) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            // Three stacked rows: a height-typed door, a 451 cell and a fixed blind cell.
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]", doorHeight, middleHeight, openHeight);
            division.FRONT_CELL.Add(CreateFrontCell(1, doorHeight));
            division.FRONT_CELL.Add(NewFrontCell(2));
            division.FRONT_CELL.Add(NewFixedBlindCell(3));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForPUHS(int doorHeight, int middleHeight, int openHeight) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            // This is the corner-shelf layout plus a fourth row whose height is always 0x26 (38),
            // no matter what the arguments are.
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]Z{3}[4]", new object[] { doorHeight, middleHeight, openHeight, 0x26 });
            division.FRONT_CELL.Add(CreateFrontCell(1, doorHeight));
            division.FRONT_CELL.Add(NewFrontCell(2));
            division.FRONT_CELL.Add(NewFixedBlindCell(3));
            // The added fourth cell is of type 801.
            division.FRONT_CELL.Add(GetLightFrontCell(4));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForUH60WithMadlo(int topHeight, int middleHeight, int bottomHeight) {
            IDMFrontDivisions divisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup {FRONT_GROUP_NO = 0u};
            IDMFrontDivision division = new IDMFrontDivision();
            // The middle row (451) sits between two fixed blind rows (601).
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]", topHeight, middleHeight, bottomHeight);
            division.FRONT_CELL.Add(NewFixedBlindCell(1));
            division.FRONT_CELL.Add(NewFrontCell(2));
            division.FRONT_CELL.Add(NewFixedBlindCell(3));
            group.FRONT_DIVISION.Add(division);
            divisions.FRONT_GROUP.Add(group);
            return divisions;
        }

        private static IDMFrontDivisions FrontDivisionsForTopAndDoor(int topHeight, int bottomHeight) {
            // The door gets type 0 and handle position 2 through the Intermediate overload, so its
            // type is not derived from bottomHeight. The top row is typed by height inside
            // FrontDivisionsForRSGA.
            Intermediate bottomCell = new Intermediate(bottomHeight, 0, 2);
            return FrontDivisionsForRSGA(topHeight, bottomCell);
        }

        /// <summary>
        /// Appends to the one group and division that FrontDivisionsForTopAndDoor builds, so this depends on it keeping
        /// exactly that structure.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGGA(int topHeight, int middleHeight, int bottomHeight) {
            // middleHeight becomes the door row, cell 2. The result reads
            // "Z{top}[1]Z{middle}[2]Z{bottom}[3]" once the third row is appended.
            IDMFrontDivisions divisions = FrontDivisionsForTopAndDoor(topHeight, middleHeight);
            IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
            division.FRONT_DIVISION_DEF += string.Format("Z{0}[3]", bottomHeight);
            // The appended bottom cell has the fixed type 551.
            division.FRONT_CELL.Add(GetFrontCell(3));
            return divisions;
        }

        private static IDMFrontDivisions GetFrontDivisionsForMUEShapeTypes(IDMObject item) {
            // Only carcase shape "20" is handled; any other shape, or an order number not listed
            // below, gives null.
            if(item.CarcaseShapeNumber != "20") {
                return null;
            }

            ValueTuple<int, int> size = GetHeightWidthForUETypes(item);
            int width = size.Item1;
            int height = size.Item2;
            // Upper-casing makes the order-number comparisons case-insensitive.
            string orderNumber = item.OrderNumber.ToUpperInvariant();
            if(orderNumber == "MUEDT90") {
                // Both results from GetHeightWidthForUETypes are passed as the left and right
                // widths of a single 792-high row. Handles are set for an upper cabinet and
                // frontType is 2.
                return FrontDivisionsForSpecialSize(792, width, height, item.Hinge, true, true, 2);
            }
            if(orderNumber == "MUE90") {
                List<int> list = new List<int> { 648, 142 };
                // For two rows, handleRow 2 is one-based here, so handles and frontType 2 go on
                // the 142 row.
                return FrontDivisionsForUE(list, width, height, 2, true, item.Hinge, 2);
            }
            if(orderNumber == "MUE80DH" || orderNumber == "MUE90DH") {
                List<int> heights = new List<int> { 648, 142 };
                return FrontDivisionsForU(heights, 2, 1, 1, 0, 0);
            }
            if(orderNumber == "MUEDT80DH" || orderNumber == "MUEDT90DH") {
                return FrontDivisionsForOneDoor(792, 1, 0);
            }
            return null;
        }

        private static ValueTuple<int, int> GetHeightWidthForUETypes(IDMObject item) {
            // A null CONSTRUCTION_ID counts as not "R", so it takes the non-right branch.
            bool rightHanded = item.CONSTRUCTION_ID != null && item.CONSTRUCTION_ID.ToUpperInvariant() == "R";
            double width = IDMCarcaseBasicShape.GetShapeParameter(item, "b", -1);
            double depth = IDMCarcaseBasicShape.GetShapeParameter(item, "t", -1);
            double innerWidth = IDMCarcaseBasicShape.GetShapeParameter(item, "b1", -1);
            double innerDepth = IDMCarcaseBasicShape.GetShapeParameter(item, "t1", -1);
            // The right-handed branch returns (b - b1, t - t1), and the other branch swaps to (t -
            // t1, b - b1). Casting to int truncates, so b 900 and b1 600.5 give 299.
            int first = (int)((rightHanded ? width : depth) - (rightHanded ? innerWidth : innerDepth));
            int second = (int)(rightHanded ? depth - innerDepth : width - innerWidth);
            return new ValueTuple<int, int>(first, second);
        }
    }
}
