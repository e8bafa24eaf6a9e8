/*
 * Builds front-division layouts (IDMFrontDivisions) for several cabinet series by matching the
 * article code against fixed prefixes, middle numbers and endings. For each match it calls shared
 * helpers of the partial class, which create a base layout and then append or insert cells of
 * fixed heights. Every builder returns null when no branch matches, so callers must treat null as
 * an unsupported code. The GG/GGX, GGL/GGXL and GWM builders also change the passed cabinet
 * (equipment, front appearance) before their last checks, so those changes remain even when null
 * comes back. The nine-character GWM branch writes its definition string and cell list directly,
 * pairing each bracketed cell number in FRONT_DIVISION_DEF with a FRONT_CELL of the same
 * FRONT_CELL_NO.
 */
using System; using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Sanitary.IDM;
using GalmeRel;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Picks a layout from the number after the prefix. The 104 and 143 branches need the whole
        /// code to match, while the others test only its start. A "-1" ending appends an extra cell
        /// and shrinks the inserted cell.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGGX(IDMObject cabinet, string articleCode)
        {
            // Equipment is added before any branch is tested, so the cabinet keeps it even when
            // the code matches nothing and null is returned.
            AddEquipment(cabinet, (IDMEquipmentTypes)25);
            // Codes starting with "GGX" use that prefix and all others use "GG", so "GGX172" and
            // "GG172" reach the same branch.
            string prefix = articleCode.StartsWith("GGX") ? "GGX" : "GG";
            if (articleCode == prefix + "104")
            {
                return FrontDivisionsForTopAndDoor(214, DefaultDoorWidth);
            }
            else if (articleCode == prefix + "143")
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 5);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 310, IDMFrontCellTypes.Doors);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "17"))
            {
                // Example: "GG172-1" starts with "GG17" and "GG172", so the first size is 287. Its
                // "-1" ending then appends a 161 cell and inserts a 431 cell with 1. Any other
                // "GG17" code, such as one starting with "GG175", gets 359 instead of 287.
                IDMFrontDivisions divisions = FrontDivisionsForGGA(articleCode.StartsWith(prefix + "172") ? 287 : 359, DefaultDoorWidth, 5);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];

                int size = 600;
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 161);
                    size = 431;
                }
                // Here the cell kind is passed as the plain int 1, whereas the 143 branch passes
                // an IDMFrontCellTypes value.
                InsertFrontCell(division, size, 1);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "20"))
            {
                // 200 codes get a 287 first size and the others get 359, with 3 as the last
                // argument. The "-1" ending changes the inserted size from 889 to
                // DefaultDoorWidth.
                IDMFrontDivisions divisions = FrontDivisionsForGGA(articleCode.StartsWith(prefix + "200") ? 287 : 359, DefaultDoorWidth, 3);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                int size = 889;
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 167);
                    size = DefaultDoorWidth;
                }
                InsertFrontCell(division, size, 2);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "214") || articleCode.StartsWith(prefix + "221"))
            {
                // The 214 and 221 codes share this branch. 221 switches the first size to 359 and
                // the inserted cell's count from 3 to 2, while FrontDivisionsForGGA receives 3 for
                // both.
                int width = 287;
                int count = 3;
                if (articleCode.StartsWith(prefix + "221"))
                {
                    width = 359;
                    count = 2;
                }
                IDMFrontDivisions divisions = FrontDivisionsForGGA(width, DefaultDoorWidth, 3);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                int size;
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 67);
                    size = 964;
                }
                else
                {
                    // Without the "-1" ending, the inserted size is taken from the tvcuhtvcuh
                    // member.
                    size = tvcuhtvcuh;
                }
                InsertFrontCell(division, size, count);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "229"))
            {
                // 229 has no "-1" variant: every code starting with it gets a 1178 cell inserted
                // with 3.
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 4);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, 3);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "236"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 3);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // For 236, the "-1" ending appends a 69 cell and reduces the inserted size from
                // 1249 to 1178.
                int size = 1249;
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 69);
                    size = 1178;
                }
                InsertFrontCell(division, size, 3);
                return divisions;
            }
            // Unmatched codes fall through to null, including 104 or 143 codes with extra
            // characters such as "GG104-1", because those two branches need an exact match.
            return null;
        }
        /// <summary>
        /// Uses the same equipment step and prefix rule as FrontDivisionsForGGX, but with the
        /// "GGXL"/"GGL" prefixes and LiftDoor cells. Apart from 172, each branch appends a list of
        /// Intermediate cells, after an optional lead cell, instead of inserting one cell.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGGL(IDMObject cabinet, string articleCode)
        {
            AddEquipment(cabinet, (IDMEquipmentTypes)25);
            // "GGXL" is tested as a whole, so "GGXL214" and "GGL214" share a branch.
            string prefix = articleCode.StartsWith("GGXL") ? "GGXL" : "GGL";
            if (articleCode.StartsWith(prefix + "172"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 5);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                int size = 600;
                if (articleCode.EndsWith("-1"))
                {
                    // Unlike the GGX 172 branch, which appends 161, this "-1" variant appends 167
                    // and then inserts a 431 lift door.
                    AppendFrontCell(division, 167);
                    size = 431;
                }
                InsertFrontCell(division, size, IDMFrontCellTypes.LiftDoor);
                return divisions;
            }
            else if (articleCode.StartsWith(prefix + "214"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 4);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // The "-1" variant appends a 97 cell, then a 576 lift door and a 354 doors cell.
                // Otherwise a 454 lift door is followed by a 576 cell built with (1, -1).
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 97);
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(576, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(354, IDMFrontCellTypes.Doors)
                    });
                }
                else
                {
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(454, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(576, 1, -1)
                    });
                }
                return divisions;
            }

            else if (articleCode.StartsWith(prefix + "229"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 5);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];

                // For 229, the "-1" form uses a 165 lead cell, a 431 lift door and a 576 cell with
                // (1, -1). The plain form uses a 455 lift door and a DefaultDoorWidth cell with
                // (2, -1).
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 165);
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(431, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(576, 1, -1)
                    });
                }
                else
                {
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(455, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(DefaultDoorWidth, 2, -1)
                    });
                }
                return divisions;
            }

            else if (articleCode.StartsWith(prefix + "236"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 4);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // Both 236 variants end with a DefaultDoorWidth cell built with (2, -1). Only the
                // 92 lead cell and the lift door height (431 or 526) differ.
                if (articleCode.EndsWith("-1"))
                {
                    AppendFrontCell(division, 92);
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(431, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(DefaultDoorWidth, 2, -1)
                    });
                }
                else
                {
                    AppendCells(division, new List<Intermediate>(){
                        new Intermediate(526, IDMFrontCellTypes.LiftDoor),
                        new Intermediate(DefaultDoorWidth, 2, -1)
                    });
                }
                return divisions;
            }
            // Any other number after the prefix returns null, with the equipment already added.
            return null;
        }
        /// <summary>
        /// The last three characters select a (size, count) pair, which is used for the bottom row.
        /// Codes of length 8 and 9 then get different layouts. Any other length returns null after
        /// the cabinet has already been changed.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGWM(IDMObject cabinet, string articleCode)
        {
            Dictionary<string, (int, int)> variants = new Dictionary<string, (int, int)>();
            variants.Add("200", (625, 1));
            variants.Add("214", (769, 2));
            variants.Add("229", (915, 2));
            variants.Add("236", (985, 2));
            variants.Add("207", (697, 1));
            variants.Add("221", (842, 2));
            // Substring throws ArgumentOutOfRangeException for codes shorter than three
            // characters. Example: a code ending in "229" yields (915, 2).
            string suffix = articleCode.Substring(articleCode.Length - 3, 3);
            if (!variants.ContainsKey(suffix))
            {
                return null;
            }
            // Front appearance and equipment are set only after the suffix check, so an unknown
            // suffix leaves the cabinet unchanged.
            cabinet.TypeKey.TK_FRONT_APPEARANCE = 14;
            AddEquipment(cabinet, (IDMEquipmentTypes)28);
            if (articleCode.Length == 8)
            {
                // Starts from a single 359 row and extends FRONT_DIVISION_DEF with Z2[2] and
                // Z25[3], adding each matching cell right after its text. This keeps the cell
                // numbers aligned before the recess and the variant cell are added.
                IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>() { 359 });
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", 2, 2);
                division.FRONT_CELL.Add(GetFrontCell(2));
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[{1}]", 25, 3);
                IDMFrontCell cell = new IDMFrontCell()
                {
                    FRONT_CELL_NO = 3,
                    FRONT_TYPE = 552
                };
                division.FRONT_CELL.Add(cell);
                AppendRecessCell(division, 885);
                InsertFrontCell(division, variants[suffix].Item1, variants[suffix].Item2);
                return divisions;
            }
            if (articleCode.Length == 9)
            {
                // The nine-character form adds one more piece of equipment and builds a two-column
                // layout entirely within this method.
                AddEquipment(cabinet, (IDMEquipmentTypes)16);
                IDMFrontDivisions divisions = new IDMFrontDivisions();
                IDMFrontGroup group = new IDMFrontGroup() { FRONT_GROUP_NO = 0 };
                IDMFrontDivision division = new IDMFrontDivision();
                // The width comes from the cabinet's "b" shape parameter, read with 1275 as the
                // second argument and truncated to int.
                double width = (int)IDMCarcaseBasicShape.GetShapeParameter(cabinet, "b",
                    1275);
                int middle = 25;
                // Example: with a width of 1275, half is 637 because of integer division, so the
                // first row reads Z359(S637[1]S637[2]).
                int half = (int)width / 2;
                string definition = string.Format("Z{0}(S{1}[1]S{1}[2])", 359, half);
                division.FRONT_DIVISION_DEF = definition;
                division.FRONT_CELL.Add(CreateFrontCell(1, 359, 2, 0, 1));
                division.FRONT_CELL.Add(CreateFrontCell(2, 359, 2, 0, 1));
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[3]", 2);
                division.FRONT_CELL.Add(GetFrontCell(3));
                division.FRONT_DIVISION_DEF += string.Format("Z{0}[4]", 25);
                division.FRONT_CELL.Add(new IDMFrontCell() { FRONT_CELL_NO = 4, FRONT_TYPE = 552 });
                // The middle row splits the width around a 25-wide cell. For 1275, (1275 - 25) / 2
                // = 625 gives Z885(S625[5]S25[6]S625[7]).
                division.FRONT_DIVISION_DEF += string.Format("Z{0}(S{1}[5]S{2}[6]S{1}[7])",
                    885, (int)(width - middle) / 2, middle);
                division.FRONT_CELL.Add(NewFrontCell(5));
                division.FRONT_CELL.Add(new IDMFrontCell() { FRONT_CELL_NO = 6, FRONT_TYPE = 552 });
                division.FRONT_CELL.Add(NewFrontCell(7));
                // The last row uses the variant size in two halves. For suffix "214" it becomes
                // Z769(S637[8]S637[9]), and both cells get count 2, differing only in the last
                // Intermediate argument (13 and 11).
                division.FRONT_DIVISION_DEF += string.Format("Z{0}(S{1}[8]S{1}[9])", variants[suffix].Item1, half);
                division.FRONT_CELL.Add(CreateFrontCell(8, new Intermediate(variants[suffix].Item1, variants[suffix].Item2, 13)));
                division.FRONT_CELL.Add(CreateFrontCell(9, new Intermediate(variants[suffix].Item1, variants[suffix].Item2, 11)));
                // The single division goes into group 0. This gives the
                // FRONT_GROUP[0].FRONT_DIVISION[0] shape that the other builders read from their
                // helper results.
                group.FRONT_DIVISION.Add(division);
                divisions.FRONT_GROUP.Add(group);
                return divisions;
            }
            return null;
        }
        /// <summary>
        /// Leaves the cabinet unchanged. The layout depends only on the code's last three digits,
        /// read after any KFR, FR or K ending is removed.
        /// </summary>
        private static IDMFrontDivisions GetFrontDivisionsForGGandGW(string articleCode)
        {
            SortedList<string, (int, Intermediate)> variants = new SortedList<string, (int, Intermediate)>();
            variants.Add("114", (1, null));
            variants.Add("128", (2, null));
            variants.Add("150", (1, new Intermediate(354, IDMFrontCellTypes.Doors)));
            variants.Add("143", (1, new Intermediate(287, IDMFrontCellTypes.Flap_Doors)));
            string baseCode = articleCode;
            // KFR must be tested before FR because a code ending in KFR also ends in FR; in the
            // other order the K would remain and the suffix would be wrong. Example: a code ending
            // "128KFR" loses three characters and leaves "128" as its suffix.
            if (articleCode.EndsWith("KFR"))
            {
                baseCode = articleCode.Substring(0, articleCode.Length - 3);
            }
            else if (articleCode.EndsWith("FR"))
            {
                baseCode = articleCode.Substring(0, articleCode.Length - 2);
            }
            else if (articleCode.EndsWith("K"))
            {
                baseCode = articleCode.Substring(0, articleCode.Length - 1);
            }
            // Only 114, 128, 150 and 143 are listed. Any other suffix makes the variants[suffix]
            // lookup throw KeyNotFoundException instead of returning null.
            string suffix = baseCode.Substring(baseCode.Length - 3, 3);
            // Codes starting with "HG" get glass doors in the 936 main cell; all other codes get
            // plain doors.
            IDMFrontCellTypes cellType = articleCode.StartsWith("HG") ? IDMFrontCellTypes.Glass_Doors : IDMFrontCellTypes.Doors;
            Intermediate mainCell = new Intermediate(936, cellType, 11, 2);
            List<int> widths = new List<int>();
            // Item1 sets how many DefaultClearance widths are passed: two for 128 and one for the
            // other suffixes.
            for (int i = 0; i < variants[suffix].Item1; i++)
            {
                widths.Add(DefaultClearance);
            }
            List<Intermediate> cells = new List<Intermediate>();
            cells.Add(mainCell);
            // 150 and 143 add a second cell after the main cell: 354 doors or 287 flap doors.
            if (variants[suffix].Item2 != null)
            {
                cells.Add(variants[suffix].Item2);
            }
            return FrontDivisionsForBlindDrawersAndCells(55, widths, cells);
        }
        /// <summary>
        /// Endings 75–77 and 85–87 pair up by their last digit. Compared with its 7x partner, each
        /// 8x code replaces the final DefaultClearance with DefaultSmallWidth, uses recess and
        /// blind sizes Es8v5Es8v5/55 instead of 397/64, and adds a 38 Miscellaneous cell. Other
        /// endings return null.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38143(string articleCode)
        {
            if (articleCode.EndsWith("75"))
            {
                IDMFrontDivisions divisions = CreateWebTwoFlanges(686, 40, DefaultClearance, 2);
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 397, 64);
                return divisions;
            }
            if (articleCode.EndsWith("76"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int>() { 359, 287, DefaultClearance }, 40
                    );
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 397, 64);
                return divisions;
            }
            if (articleCode.EndsWith("77"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(
                    new List<int>() { 359, DefaultClearance, DefaultClearance, DefaultClearance }, 40
                    );
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 397, 64);
                return divisions;
            }

            if (articleCode.EndsWith("85"))
            {
                IDMFrontDivisions divisions = CreateWebTwoFlanges(686, 40, DefaultSmallWidth, 2);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessBlindCells(division, Es8v5Es8v5, 55);
                AddFrontCell(division, 38, IDMFrontCellTypes.Miscellaneous);
                return divisions;
            }
            if (articleCode.EndsWith("86"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int>() { 359, 287, DefaultSmallWidth }, 40
                    );
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessBlindCells(division, Es8v5Es8v5, 55);
                AddFrontCell(division, 38, IDMFrontCellTypes.Miscellaneous);
                return divisions;
            }
            if (articleCode.EndsWith("87"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(
                    new List<int>() { 359, DefaultClearance, DefaultClearance, DefaultSmallWidth }, 40
                    );
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessBlindCells(division, Es8v5Es8v5, 55);
                AddFrontCell(division, 38, IDMFrontCellTypes.Miscellaneous);
                return divisions;
            }
            return null;
        }
        /// <summary>
        /// The three-flange base is built before the ending is checked, so an unmatched code
        /// discards it and returns null. Each ending picks the recess and blind sizes and an
        /// optional cell. Where a margin is passed, it is MarginBottom for the 200 codes and
        /// u8N3ZZu8N3ZZ for all others.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGI88(string articleCode)
        {
            IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 0);
            IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
            if (articleCode.EndsWith("200-75"))
            {
                AppendRecessBlindAndCell(division, 392, 123, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), MarginBottom);
            }
            else if (articleCode.EndsWith("200-76"))
            {
                AppendRecessBlindAndCell(division, 462, 53, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), MarginBottom);
            }
            else if (articleCode.EndsWith("214-75"))
            {
                AppendRecessBlindAndCell(division, 392, 50, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("214-79"))
            {
                // 214-79 has no blind part, and its recess size is 463 less u8N3ZZu8N3ZZ.
                AppendRecessAndCell(division, 463 - u8N3ZZu8N3ZZ, new Intermediate(556, 1, 0));
            }
            else if (articleCode.EndsWith("214-76"))
            {
                AppendRecessBlindAndCell(division, 462, 197, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("214-77"))
            {
                AppendRecessBlindAndCell(division, 602, 57, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("184-75"))
            {
                AppendRecessBlindAndCell(division, Es8v2Es8v2, 26, new Intermediate(287, 0, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("184-76"))
            {
                // 184-76 and 184-77 add no door cell, only recess and blind.
                AppendRecessBlindCells(division, 465 - u8N3ZZu8N3ZZ, 245);
            }
            else if (articleCode.EndsWith("184-77"))
            {
                AppendRecessBlindCells(division, 600, 110);
            }
            else if (articleCode.EndsWith("207-75"))
            {
                AppendRecessBlindAndCell(division, 392, 123, new Intermediate(431, 1, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("207-76"))
            {
                AppendRecessBlindAndCell(division, 462, 53, new Intermediate(431, 1, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("207-77"))
            {
                AppendRecessBlindAndCell(division, 597, 62, new Intermediate(287, IDMFrontCellTypes.Flap_Doors, 0, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("221-75"))
            {
                AppendRecessBlindAndCell(division, 392, 122, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("221-76"))
            {
                AppendRecessBlindAndCell(division, 462, 52, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
            }
            else if (articleCode.EndsWith("221-77"))
            {
                AppendRecessBlindAndCell(division, 597, 62, new Intermediate(431, 1, 0), u8N3ZZu8N3ZZ);
            }
            else
            {
                return null;
            }
            return divisions;
        }
        /// <summary>
        /// Each ending maps directly to one helper call. For the 85–88 endings, the middle number
        /// sets the height passed on: 184 gives 936, 200 and 207 give 1178, and 214 and 221 give
        /// 1323. The ending chooses between the flange-web-flange and two-door layouts.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGIB(string articleCode)
        {
            if (articleCode.EndsWith("143-75"))
            {
                return FrontDivisionsForPU(X1SxEX1SxE, 38, 0);
            }
            else if (articleCode.EndsWith("184-85") || articleCode.EndsWith("184-88"))
            {
                // An 85 ending gives variant 2 and an 88 ending gives 0.
                int variant = articleCode.EndsWith("184-85") ? 2 : 0;
                return CreateFlangeWebFlange(758, 42, 936, variant);
            }
            else if (articleCode.EndsWith("184-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 359 }, 936, 40, 42, 1);
            }
            else if (articleCode.EndsWith("184-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 178, 178 }, 936, 40, 42, 1);
            }
            else if (articleCode.EndsWith("200-75"))
            {
                // The -75 layouts pass a fifth argument: 1 with a 576 cell for 200 and 207, and 2
                // with DefaultDoorWidth for 214 and 221.
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, 576, 0, 1);
            }
            else if (articleCode.EndsWith("200-85"))
            {
                return CreateFlangeWebFlange(686, 38, 1178, 1);
            }
            else if (articleCode.EndsWith("200-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 287 }, 1178, 40, 38, 1);
            }
            else if (articleCode.EndsWith("200-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, DefaultClearance, DefaultClearance }, 1178, 40, 38, 1);
            }
            else if (articleCode.EndsWith("214-75"))
            {
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, DefaultDoorWidth, 0, 2);
            }
            else if (articleCode.EndsWith("214-85"))
            {
                return CreateFlangeWebFlange(686, 37, 1323, 1);
            }
            else if (articleCode.EndsWith("214-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 287 }, 1323, 40, 37, 1);
            }
            else if (articleCode.EndsWith("214-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, DefaultClearance, DefaultClearance }, 1323, 40, 37, 1);
            }
            else if (articleCode.EndsWith("207-75"))
            {
                return CreateFlangeWebFlange(1364, 34, 576, 0, 1);
            }
            else if (articleCode.EndsWith("207-85") || articleCode.EndsWith("207-88"))
            {
                // Only "207-85" or "207-88" reach this line, so testing "85" is enough to tell
                // them apart. The 221 branch does the same by testing "5".
                int variant = articleCode.EndsWith("85") ? 2 : 0;
                return CreateFlangeWebFlange(758, 38, 1178, variant);
            }
            else if (articleCode.EndsWith("207-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 359 }, 1178, 40, 38, 1);
            }
            else if (articleCode.EndsWith("207-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 178, 178 }, 1178, 40, 38, 1);
            }
            else if (articleCode.EndsWith("221-75"))
            {
                return CreateFlangeWebFlange(1364, 34, DefaultDoorWidth, 0, 2);
            }
            else if (articleCode.EndsWith("221-85") || articleCode.EndsWith("221-88"))
            {
                int variant = articleCode.EndsWith("5") ? 2 : 0;
                return CreateFlangeWebFlange(758, 37, 1323, variant);
            }
            else if (articleCode.EndsWith("221-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 359 }, 1323, 40, 37, 1);
            }
            else if (articleCode.EndsWith("221-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int>() { 359, 178, 178 }, 1323, 40, 37, 1);
            }
            return null;
        }
        /// <summary>
        /// Three codes must match in full and one by its "214-01" ending. The first two cells of
        /// 359 differ in their last argument, 0 and 1, which sets them apart from the FrontDivisionsForLSB layouts
        /// where both are 0.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLS4(string articleCode)
        {
            // "LS4I60200-02" must match in full and gets two 359 segments followed by a 1178 doors
            // cell.
            if (articleCode == "LS4I60200-02")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Doors)
                });
            }
            // Any code ending in "214-01" matches, whatever its prefix, and gets a 1323 doors cell
            // instead of 1178.
            if (articleCode.EndsWith("214-01"))
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1323,IDMFrontCellTypes.Doors)
                });
            }
            // The 229 and 236 layouts add a fourth cell after the 1178 doors: 287 flap doors here
            // and 354 doors for 236.
            if (articleCode == "LS4I60229-102")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Doors),
                    new Intermediate(287, IDMFrontCellTypes.Flap_Doors)
                });
            }
            if (articleCode == "LS4I60236-02")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Doors),
                    new Intermediate(354,IDMFrontCellTypes.Doors)
                });
            }
            return null;
        }
        /// <summary>
        /// Same cell sizes as FrontDivisionsForLS4, but both 359 cells have 0 as their last argument. The 214 branch
        /// matches any code that ends in "214".
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLSB(string articleCode)
        {
            // As in FrontDivisionsForLS4, 200 gets a 1178 doors cell after the two 359 segments.
            if (articleCode == "LSB60200-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Doors)
                });
            }
            // Because the code must end exactly in "214", a code ending in "214-01" does not match
            // here.
            if (articleCode.EndsWith("214"))
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1323,IDMFrontCellTypes.Doors)
                });
            }
            // As with LS4, 229 adds a 287 flap-door cell and 236 a 354 doors cell after the 1178
            // doors.
            if (articleCode == "LSB60229-101")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Doors),
                    new Intermediate(287, IDMFrontCellTypes.Flap_Doors)
                });
            }
            if (articleCode == "LSB60236-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>(){
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Doors),
                    new Intermediate(354,IDMFrontCellTypes.Doors)
                });
            }
            // Any code outside these four cases returns null.
            return null;
        }
    }
}
