/*
 * Builds IDMFrontDivisions layouts and keeps a small lookup of standard widths. Nearly every
 * builder follows the same path. It creates one IDMFrontDivisions holding a single group numbered
 * 0. That group holds a single division. The builder then writes the division's FRONT_DIVISION_DEF
 * as a chain of "Z{size}[{cellNo}]" zones and adds one IDMFrontCell for each numbered zone, using
 * helpers such as CreateFrontCell, NewMiscellaneous2Cell, NewFixedBlindCell, NewFrontCell and
 * GetLightFrontCell. CreateWithExtraCells and CreateStandardWithLip start from
 * FrontDivisionsForDoors and then extend its first division. StandardWidths is a static dictionary
 * built on first read and shared by every later caller.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        #region Instance Methods
        /// <summary>
        /// Adds an equipment entry to the object's type key unless obj.EquipmentTypes already
        /// reports that type, so calling it twice with the same type adds at most one entry.
        /// </summary>
        private static void AddEquipment(IDMObject obj, IDMEquipmentTypes equipmentType)
        {
            // already in the collection
            if (obj.EquipmentTypes.Contains(equipmentType)) { return; }
            // The sequence number is the current list length plus one, so with two entries present
            // the new one gets 3. The stored equipment number is the enum's numeric value.
            uint sequence_no = (uint)obj.TypeKey.TK_EQUIPMENTS.Count + 1;
            obj.TypeKey.TK_EQUIPMENTS.Add(new IDMTkEquipment
            {
                TK_EQUIPMENT_NO = (uint)equipmentType,
                SEQUENCE_NO = sequence_no
            });
        }

        /// <summary>
        /// Keeps only the requested keys that StandardWidths knows and skips unknown ones. For
        /// ["36","40"] the result is {"36": (354, 0)}. A key repeated in the input makes
        /// Dictionary.Add throw ArgumentException. The returned dictionary is new, but its tuples
        /// hold the cached values.
        /// </summary>
        private static Dictionary<string, (int Width, int Color)> GetHeightWidthAndColorForHG(List<string> standardWidthList)
        {
            Dictionary<string, ValueTuple<int, int>> passList = new Dictionary<string, ValueTuple<int, int>>();
            foreach (var standardWidth in standardWidthList) {
                if (StandardWidths.ContainsKey(standardWidth)) {
                    passList.Add(standardWidth, StandardWidths[standardWidth]);
                }
            }
            return passList;
        }

        /// <summary>
        /// Backing field for StandardWidths; it is null until the first read of that property.
        /// </summary>
        private static Dictionary<string, ValueTuple<int, int>> standardWidths;

        private static Dictionary<string, ValueTuple<int, int>> StandardWidths
        {
            get
            {
                // After the first read, the same dictionary instance is returned, so any change
                // made to it is seen by every later caller.
                if (standardWidths != null) { return standardWidths; }
                standardWidths = new Dictionary<string, ValueTuple<int, int>>();

                standardWidths.Add("29", new ValueTuple<int, int>(287, 0));
                standardWidths.Add("36", new ValueTuple<int, int>(354, 0));
                standardWidths.Add("58", new ValueTuple<int, int>(576, 1));
                // This entry takes its first value from the DefaultDoorWidth constant instead of a
                // literal.
                standardWidths.Add("72", new ValueTuple<int, int>(DefaultDoorWidth, 2));
                standardWidths.Add("94", new ValueTuple<int, int>(936, 3));
                return standardWidths;
            }
        }

        /// <summary>
        /// Wraps an already built cell in a one-zone division. The definition always names cell 1,
        /// whatever number the passed cell carries.
        /// </summary>
        private static IDMFrontDivisions NewOneDivisionInstance(int height, IDMFrontCell cell)
        {
            // Minimum for all IDMFrontDivisions
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]", height);
            division.FRONT_CELL.Add(cell);
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Delegates to CreateWithExtraCells with a one-element list, so the given cell lands after
        /// the door cells built from xList.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForL04UBWithRadius(List<int> xList, Intermediate cell)
        {
            return CreateWithExtraCells(xList, new List<Intermediate> { cell });
        }

        /// <summary>
        /// Extra cells go into the first division of group 0, which FrontDivisionsForDoors always
        /// creates.
        /// </summary>
        private static IDMFrontDivisions CreateWithExtraCells(List<int> xList, List<Intermediate> cells)
        {
            IDMFrontDivisions divisions = FrontDivisionsForDoors(xList);
            AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], cells);
            return divisions;
        }

        /// <summary>
        /// Builds one zone and one cell per entry, numbered from 1, and every cell is made with
        /// CreateFrontCell(i, size, 2, 0, 1). For [700, 700] the definition is "Z700[1]Z700[2]". An
        /// empty list still yields the group and the division, but with an empty definition and no
        /// cells, so callers that index FRONT_GROUP[0].FRONT_DIVISION[0] do not fail.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForDoors(List<int> list)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            var fzdef = string.Empty;
            for (var i = 1; i <= list.Count; i++) {
                fzdef += string.Format("Z{0}[{1}]", list[i - 1], i);
                division.FRONT_CELL.Add(CreateFrontCell((uint)i, list[i - 1], 2, 0, 1));
            }
            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Returns null for an empty list. HeightGap is compared with the 1-based cell index, so it
        /// selects a cell rather than giving a size. For [300,400,500] with HeightGap 2 and default
        /// arguments, cell 2 gets angle 1 and orientation 1, while cells 1 and 3 get 0. over stays
        /// 0 unless overSTD_E is positive.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForU(List<int> list, int HeightGap, int lipangle = 1, int lipstraght = 1, int overSTD_E = 0,
                                                                              int overSTD_D = 0)
        {
            if (list.Count == 0) { return null; }
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            var fzdef = string.Empty;
            // When overSTD_D is 0, the over value targets the same cell as the lip: with HeightGap
            // 2, overSTD_E 5 and overSTD_D 0, cell 2 gets over 5.
            int OverSTD_D = overSTD_D == 0 ? HeightGap : overSTD_D;
            for (var i = 1; i <= list.Count; i++) {
                fzdef += string.Format("Z{0}[{1}]", list[i - 1], i);
                int angle;
                int orientation;
                if (i == HeightGap) { angle = lipangle; } else { angle = 0; }
                // Orientation is only taken from lipstraght when the selected cell also has a
                // positive angle; a lipangle of 0 forces orientation 0.
                if (i == HeightGap && angle > 0) { orientation = lipstraght; } else { orientation = 0; }
                int over;
                if (overSTD_E > 0 && OverSTD_D == i) { over = overSTD_E; } else { over = 0; }
                Intermediate cellInfo = new Intermediate(list[i - 1], IDMFrontCellTypes.Doors, angle, over);
                // HandleOrientation is written on every cell, including the value 0 for cells that
                // HeightGap does not select.
                cellInfo.HandleOrientation = orientation;
                IDMFrontCell frontCell = CreateFrontCell((uint)i, cellInfo);
                division.FRONT_CELL.Add(frontCell);
            }
            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Always produces two zones, web then flange. Web is cell 1 with webType, and flange is
        /// cell 2 with flangeType. The third Intermediate value is 12 when lip (cell 1) or overSTD
        /// (cell 2) is true, otherwise 0. ttype is passed only to the flange cell. For web 400 and
        /// flange 300 the definition is "Z400[1]Z300[2]".
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsFor2DoorsH(int web, int flange, int ttype = 0, bool lip = true, bool overSTD = false,
            IDMFrontCellTypes webType = IDMFrontCellTypes.Folding_Door,
            IDMFrontCellTypes flangeType = IDMFrontCellTypes.Folding_Door2)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            var fzdef = string.Empty;
            fzdef += string.Format("Z{0}[1]Z{1}[2]", web, flange);
            IDMFrontCell frontCell = CreateFrontCell(1, new Intermediate(web, webType, lip ? 12 : 0, 0));
            division.FRONT_CELL.Add(frontCell);
            frontCell = CreateFrontCell(2, new Intermediate(flange, flangeType, overSTD ? 12 : 0, ttype));
            division.FRONT_CELL.Add(frontCell);
            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Shortcut for a plain Doors cell: brace is passed on as the shelvesCount argument, and -1
        /// keeps HandleOrientation untouched.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForOneDoor(int web, int kind = 1, int brace = 0)
        {
            return (FrontDivisionsForOneDoor(web, IDMFrontCellTypes.Doors, kind, brace, -1));
        }

        /// <summary>
        /// HandleOrientation is left unset unless handleOrientation is positive, so the default -1 leaves
        /// it alone.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForOneDoor(int web, IDMFrontCellTypes ft,
                                                                               int kind, int shelvesCount = 0, int handleOrientation = -1)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]", web);
            var cellInfo = new Intermediate(web, ft, kind, shelvesCount);
            if (handleOrientation > 0) { cellInfo.HandleOrientation = handleOrientation; }
            IDMFrontCell frontCell = CreateFrontCell(1, cellInfo);
            division.FRONT_CELL.Add(frontCell);
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Parses a size out of code starting at start. It first reads two characters as
        /// FlangeWidth. If those give 10 to 19, it rereads three characters, so "120" yields 120
        /// and moves the height field one place right. The next two characters go through
        /// GetHeightOfDivision. Non-digit text makes Convert.ToInt32 throw FormatException, and a
        /// code that is too short makes Substring throw.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForHG(string code, int start, bool LeftToRight = true)
        {
            int WebSideIndex = 2;
            int LipIndex = 2;
            int FlangeWidth = Convert.ToInt32(code.Substring(start, WebSideIndex));
            // Integer division makes this true only for 10 to 19. For example, "72" gives 7 and
            // "08" gives 0, and both stay two-digit reads.
            if (FlangeWidth / 10 == 1) {
                WebSideIndex = 3;
                FlangeWidth = Convert.ToInt32(code.Substring(start, WebSideIndex));
            }
            int WebHeight = GetHeightOfDivision(code.Substring(start + WebSideIndex, 2));
            // Heights under 600 use lip index 1; 600 and above keep 2.
            if (WebHeight < 600) { LipIndex = 1; }

            IDMFrontCellTypes ty = IDMFrontCellTypes.Glass_Doors;

            // Codes ending in "Q" or "QT34" switch to the horizontal glass type; every other code
            // keeps Glass_Doors.
            if (code.EndsWith("Q") || code.EndsWith("QT34")) {
                ty = IDMFrontCellTypes.Glass_Doors_Horizontal;
            }

            // Widths over 60 become a braced pair split in halves of FlangeWidth * 10 / 2. For
            // example, 72 gives two parts of 360 and 120 gives 600. Widths of 60 or less, such as
            // 58, produce a single door with kind 11 (LeftToRight) or 1.
            if (FlangeWidth > 60) { return CreateBraced(ty, WebHeight, FlangeWidth * 10 / 2, LipIndex, LeftToRight); }

            return FrontDivisionsForOneDoor(WebHeight, ty, LeftToRight ? 11 : 1, LipIndex, -1);
        }

        /// <summary>
        /// Builds one zone of height web split into two equal parts of ttype. For web 720 and ttype
        /// 600 the definition is "Z720(S600[1]S600[2])". Both cells use cType, height web and
        /// lip1Index. Cell 1 gets kind 13 or 3 and cell 2 gets 11 or 1, depending on LtoR.
        /// </summary>
        private static IDMFrontDivisions CreateBraced(IDMFrontCellTypes cType, int web, int ttype,
                                                                                  int lip1Index, bool LtoR = true)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            string zonePart = "Z" + web;
            string splitPart = "(S" + ttype + "[1]S" + ttype + "[2])";
            string definition = zonePart + splitPart;

            division.FRONT_DIVISION_DEF = definition;
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(web, cType, LtoR ? 13 : 3, lip1Index)));
            division.FRONT_CELL.Add(CreateFrontCell(2, new Intermediate(web, cType, LtoR ? 11 : 1, lip1Index)));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Returns null for an empty list. Otherwise each Intermediate supplies its own Height as
        /// the zone size, and its list position (from 1) is both the cell number and the zone
        /// index.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSegments(List<Intermediate> denlist)
        {
            if (denlist.Count == 0) { return null; }
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            string fzdef = string.Empty;

            for (int i = 1; i <= denlist.Count; i++) {
                Intermediate cell = denlist[i - 1];
                fzdef += string.Format("Z{0}[{1}]", cell.Height, i);
                IDMFrontCell frontCell = CreateFrontCell((uint)i, cell);
                division.FRONT_CELL.Add(frontCell);
            }
            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Always builds three zones. flange1 appears only as the size of zone 2, because cell 2 is
        /// a Miscellaneous2 cell whatever its value. Cell 1 comes from the three-argument
        /// Intermediate with shelvesCount, and cell 3 is built from flange2 with the same arguments
        /// the door builder uses.
        /// </summary>
        private static IDMFrontDivisions CreateWebTwoFlanges(int web, int flange1, int flange2, int shelvesCount = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();

            var webCell = new Intermediate(web, shelvesCount, 0);
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]", web, flange1, flange2);
            division.FRONT_CELL.Add(CreateFrontCell(1, webCell));
            division.FRONT_CELL.Add(NewMiscellaneous2Cell(2));
            division.FRONT_CELL.Add(CreateFrontCell(3, flange2, 0, 0, 1));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// fl2 and fl3 only set the sizes of zones 2 and 3. Those cells are a Miscellaneous2 cell
        /// and a fixed blind cell, and only cell 1 carries shelvesCount.
        /// </summary>
        private static IDMFrontDivisions CreateThreeFlanges(int fl1, int fl2, int fl3, int shelvesCount = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]", fl1, fl2, fl3);
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(fl1, shelvesCount, 0)));
            division.FRONT_CELL.Add(NewMiscellaneous2Cell(2));
            division.FRONT_CELL.Add(NewFixedBlindCell(3));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Places the lip zone first and the web zone second. Cell 1 is built from lip with
        /// shelvesCount, and cell 2 is a light cell; web sets only the size of zone 2.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPU(int lip, int web, int shelvesCount = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", lip, web);
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(lip, shelvesCount, 0)));
            division.FRONT_CELL.Add(GetLightFrontCell(2));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Produces three zones sized fl1, web and fl2. The outer cells carry shelvesCount and
        /// lastShelvesCount respectively, and cell 2 is a Miscellaneous2 cell.
        /// </summary>
        private static IDMFrontDivisions CreateFlangeWebFlange(int fl1, int web, int fl2, int shelvesCount = 0, int lastShelvesCount = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]", fl1, web, fl2);
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(fl1, shelvesCount, 0)));
            division.FRONT_CELL.Add(NewMiscellaneous2Cell(2));
            division.FRONT_CELL.Add(CreateFrontCell(3, new Intermediate(fl1, lastShelvesCount, 0)));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Accepts 2 to 4 entries and returns null otherwise. A zone of size trw with a
        /// Miscellaneous2 cell always follows the first entry. With three or more entries another
        /// such zone also comes before the last. For [a,b] this gives a[1] trw[2] b[3]. For [a,b,c]
        /// it gives a[1] trw[2] b[3] trw[4] c[5].
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsFor2DoorsOneHalf(List<int> denlist, int trw)
        {
            if (denlist.Count < 2 || denlist.Count > 4) { return null; }
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            string fzdef = string.Empty;
            uint fccount = 0;
            for (int i = 0; i < denlist.Count; i++) {
                // The count check keeps a two-entry list from getting a second separator next to
                // the one already added after the first entry.
                if (i == denlist.Count - 1 && denlist.Count > 2) {
                    fccount += 1;
                    fzdef += string.Format("Z{0}[{1}]", trw, fccount.ToString());
                    division.FRONT_CELL.Add(NewMiscellaneous2Cell(fccount));
                }

                fccount += 1;
                fzdef += string.Format("Z{0}[{1}]", denlist[i], fccount);
                division.FRONT_CELL.Add(CreateFrontCell(fccount, denlist[i], 0, 0, 1));

                if (i == 0) {
                    fccount += 1;
                    fzdef += string.Format("Z{0}[{1}]", trw, fccount.ToString());
                    division.FRONT_CELL.Add(NewMiscellaneous2Cell(fccount));
                }
            }

            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Accepts 1 to 3 entries and returns null otherwise. siden follows the first entry, and
        /// sesto is added once after all entries when there are two or more. A final zone of size
        /// trw always closes the chain. For [a,b] this gives a[1] siden[2] b[3] sesto[4] trw[5].
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsFor2DoorsPlusFixAWithoutDoors(List<int> xlist, int trw, int siden, int sesto, int hatset, int overSTD = 0)
        {
            if (xlist.Count < 1 || xlist.Count > 3) { return null; }
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();

            string fzdef = string.Empty;
            uint fccount = 0;

            for (int i = 0; i < xlist.Count; i++) {
                fccount += 1;
                fzdef += string.Format("Z{0}[{1}]", xlist[i], fccount);
                division.FRONT_CELL.Add(CreateFrontCell(fccount, xlist[i], 0, 0, 1));
                if (i == 0) {
                    fccount += 1;
                    fzdef += string.Format("Z{0}[{1}]", siden, fccount.ToString());
                    division.FRONT_CELL.Add(NewMiscellaneous2Cell(fccount));
                }
            }
            if (xlist.Count > 1) {
                fccount += 1;
                fzdef += string.Format("Z{0}[{1}]", sesto, fccount.ToString());
                division.FRONT_CELL.Add(NewMiscellaneous2Cell(fccount));
            }

            fccount += 1;
            fzdef += string.Format("Z{0}[{1}]", trw, fccount.ToString());
            // The closing cell is created directly with FRONT_TYPE set to hatset instead of
            // through a helper. PARAMETER_1 is only set when overSTD is positive.
            IDMFrontCell fc = new IDMFrontCell { FRONT_CELL_NO = fccount, FRONT_TYPE = hatset };
            if (overSTD > 0) { fc.PARAMETER_1 = overSTD; }
            division.FRONT_CELL.Add(fc);

            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Each height becomes a door-style cell. A fixed 40-size Miscellaneous2 zone follows the
        /// first height, and a light cell of size lipHeight follows the last. For [300,400] the
        /// definition is "Z300[1]Z40[2]Z400[3]Z38[4]". Unlike several builders here, an empty list
        /// does not return null; it yields an empty definition with no cells.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPU2A(List<int> HeightList, int lipHeight = 38)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            var fzdef = string.Empty;

            int fccount = 0;

            for (var i = 1; i <= HeightList.Count; i++)
            {
                fccount += 1;
                fzdef += string.Format("Z{0}[{1}]", HeightList[i - 1], fccount);
                IDMFrontCell fc = CreateFrontCell((uint)fccount, HeightList[i - 1], 0, 0, 1);
                division.FRONT_CELL.Add(fc);

                // The last-entry test runs first, so a one-entry list gets only the lip zone and
                // no 40 zone.
                if (i == HeightList.Count) {
                    fccount += 1;
                    fzdef += string.Format("Z{0}[{1}]", lipHeight, fccount);
                    division.FRONT_CELL.Add(GetLightFrontCell((uint)fccount));
                }
                else if (i == 1) {
                    fccount += 1;
                    fzdef += string.Format("Z{0}[{1}]", 40, fccount);
                    division.FRONT_CELL.Add(NewMiscellaneous2Cell((uint)fccount));
                }
            }

            division.FRONT_DIVISION_DEF = fzdef;
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Builds two zones, web and lip1Height. Cell 1 is made from Intermediate(web, lip1Web, 1),
        /// and cell 2 is a plain NewFrontCell.
        /// </summary>
        private static IDMFrontDivisions CreateWebTopBottomLip(int web, int lip1Height, int lip1Web = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", web, lip1Height);
            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(web, lip1Web, 1)));
            division.FRONT_CELL.Add(NewFrontCell(2));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Cell 1 uses the same CreateFrontCell arguments as the cells from FrontDivisionsForDoors.
        /// Cell 2 is a plain NewFrontCell whose zone size is fl2.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForUHS(int web, int fl2)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", web, fl2);
            division.FRONT_CELL.Add(CreateFrontCell(1, web, 2, 0, 1));
            division.FRONT_CELL.Add(NewFrontCell(2));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Appends one zone after the door zones, numbered one past the existing cells. For
        /// [700,700] with lipheight 40 this gives "Z700[1]Z700[2]Z40[3]".
        /// </summary>
        private static IDMFrontDivisions CreateStandardWithLip(List<int> hList, int lipheight)
        {
            IDMFrontDivisions oFrontDivisions = FrontDivisionsForDoors(hList);
            IDMFrontDivision division = oFrontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
            uint fcount = (uint)division.FRONT_CELL.Count + 1;
            division.FRONT_DIVISION_DEF = division.FRONT_DIVISION_DEF + string.Format("Z{0}[{1}]", lipheight, fcount);
            division.FRONT_CELL.Add(NewFrontCell(fcount));
            return oFrontDivisions;
        }

        /// <summary>
        /// lip1Height and lip2Height only size zones 2 and 3, which hold a plain cell and a fixed
        /// blind cell. Cell 1 is built from web with shelvesCount.
        /// </summary>
        private static IDMFrontDivisions CreateWebWithLips(int web, int lip1Height, int lip2Height, Intermediate lastCell, int shelvesCount = 0)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            // The fourth Z takes its size from lastCell.Height, and lastCell itself becomes cell 4.
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]Z{2}[3]Z{3}[4]", web, lip1Height, lip2Height, lastCell.Height);

            division.FRONT_CELL.Add(CreateFrontCell(1, new Intermediate(web, shelvesCount, 1)));
            division.FRONT_CELL.Add(NewFrontCell(2));
            division.FRONT_CELL.Add(NewFixedBlindCell(3));
            division.FRONT_CELL.Add(CreateFrontCell(4, lastCell));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Two zones: cell 1 comes from Intermediate(web, ttype, lipindex), and cell 2 is a fixed
        /// blind cell whose size is fl.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForUS(int web, int fl, int ttype = 0, int lipindex = 1)

        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", web, fl);
            IDMFrontCell fc = CreateFrontCell(1, new Intermediate(web, ttype, lipindex));
            division.FRONT_CELL.Add(fc);
            division.FRONT_CELL.Add(NewFixedBlindCell(2));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        /// <summary>
        /// Differs from FrontDivisionsForUS only in cell 2, which here is a door-style cell built
        /// from fl with CreateFrontCell(2, fl, 2, 0, 1).
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForMUH(int web, int fl, int ttype = 0, int lipindex = 1)
        {
            IDMFrontDivisions oFrontDivisions = new IDMFrontDivisions();
            IDMFrontGroup group = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
            IDMFrontDivision division = new IDMFrontDivision();
            division.FRONT_DIVISION_DEF = string.Format("Z{0}[1]Z{1}[2]", web, fl);
            IDMFrontCell fc = CreateFrontCell(1, new Intermediate(web, ttype, lipindex));
            division.FRONT_CELL.Add(fc);
            division.FRONT_CELL.Add(CreateFrontCell(2, fl, 2, 0, 1));
            group.FRONT_DIVISION.Add(division);
            oFrontDivisions.FRONT_GROUP.Add(group);
            return oFrontDivisions;
        }

        #endregion

    }


}
