/*
 * Turns a product type code into a front-division layout (IDMFrontDivisions) for one product
 * family per method. Each method tests the code by exact value, by ending, or against a whitelist
 * it builds on the spot, and the first test that matches picks fixed widths and numeric settings
 * for the shared builder helpers. When no test matches, the method returns null. Some methods
 * change the object's equipment list (add an entry or clear it) before any test, so that change
 * happens even when null comes back. The methods don't touch any shared state of their own, and
 * their calls can happen in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Priteza.Datamodel;
using Priteza.Datamodel.IDM;
using GalmeRel;
using Priteza.Utils;
using System.Data.SQLite;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        #region method

        /// <summary>
        /// Matches the code exactly against the HMFG variants. Every matching branch starts from a
        /// fresh single-division instance, 400 wide for base codes and 399 wide for "-01" codes,
        /// and then works on the first division of its first group.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForHMFG(IDMObject idmObject, string type)
        {
            // Runs before any code test, so the database equipment entry is added to idmObject
            // even for codes that match no branch and return null.
            AddEquipment(idmObject, IDMEquipmentTypes.OBTANOR_DATABASE);
            // The 50 and 60 forms of a code share one branch. The layout depends only on the part
            // after those digits.
            if (type == "HMFG5058" || type == "HMFG6058")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(400, NewFrontCell(1));
                IDMFrontDivision FD = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendBlindCell(FD, 34);                
                AppendBlindCell(FD, DefaultClearance);
                return idmFD;
            }

            // The "-01" forms use a width of 399 instead of 400 and get no blind cells. Only an
            // inserted cell of the listed width is added.
            if (type == "HMFG5058-01" || type == "HMFG6058-01")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(399, NewFrontCell(1));
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 178, IDMFrontCellTypes.Drawers, -1, 0);
                return idmFD;
            }

            if (type == "HMFG5072" || type == "HMFG6072" || type == "PHMFG5072" || type == "PHMFG6072")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(400, NewFrontCell(1));
                IDMFrontDivision FD = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendBlindCell(FD, 33);
                // A leading "P" picks a value of 0 for the fourth argument, and any other code
                // gets 12. For example, "PHMFG5072" passes 0 and "HMFG5072" passes 12, with the
                // same 287 drawer width.
                int p = type.StartsWith("P") ? 0 : 12;
                InsertFrontCell(FD, 287, IDMFrontCellTypes.Drawers, p, 0);
                return idmFD;
            }

            if (type == "HMFG5072-01" || type == "HMFG6072-01" || type == "PHMFG5072-01" || type == "PHMFG6072-01")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(399, NewFrontCell(1));
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 322, IDMFrontCellTypes.Drawers, 0, 0);
                return idmFD;
            }

            if (type == "HMFG5094" || type == "HMFG6094")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(400, NewFrontCell(1));
                IDMFrontDivision FD = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendBlindCell(FD, 38);
                AppendBlindCell(FD, DefaultClearance);
                InsertFrontCell(FD, 354, IDMFrontCellTypes.Doors, -1, 0);
                return idmFD;
            }

            if (type == "HMFG5094-01" || type == "HMFG6094-01" || type == "PHMFG5094-01" || type == "PHMFG6094-01")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(399, NewFrontCell(1));
                IDMFrontDivision FD = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                // Same rule as the 5072 branch, but the non-P value is 11. For example,
                // "HMFG6094-01" passes 11 and "PHMFG6094-01" passes 0, both with a 537 door width
                // and a last value of 1.
                int p = type.StartsWith("P") ? 0 : 11;
                InsertFrontCell(FD, 537, IDMFrontCellTypes.Doors, p, 1);
                return idmFD;
            }

            // Only the 60 form exists for "-02", so this is a single exact comparison. It is the
            // only HMFG branch that uses AppendFrontCell after its blind cell.
            if (type == "HMFG6094-02")
            {
                IDMFrontDivisions idmFD = NewOneDivisionInstance(400, NewFrontCell(1));
                IDMFrontDivision FD = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendBlindCell(FD, 105);
                AppendFrontCell(FD, 431, 1);
                return idmFD;
            }

            // Reached by any code not listed above, including codes that differ only in case or
            // spacing, because all comparisons are exact and ordinal.
            return null;
        }

        /// <summary>
        /// Recognises PH codes made of "PH", a depth, and a two-digit series, with an optional
        /// "T56" ending. It reads depth and series back out of the code, and the depth picks
        /// between the one-door and the MUD builders.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPH(IDMObject idmObject, string type)
        {
            string modelStart = "PH";
            List<string> listOfSeries = new List<string>() { "29", "36", "58", "72", "94" };
            Dictionary<string, (int, int)> dictionaryOFSeriesInserts = GetHeightWidthAndColorForHG(listOfSeries);
            List<string> listWithTypeKey = new List<string>();
            // Builds the full whitelist before any parsing. For each of the 5 series, 9 depths (20
            // to 100 in steps of 10) plus depth 45, each with and without "T56", make 100 entries
            // in all. Checking against this list first keeps the Substring and int.Parse calls
            // below away from codes of any other shape.
            foreach (string series in listOfSeries)
            {
                for (int i = 2; i <= 10; i++)
                {
                    listWithTypeKey.Add(modelStart + i + "0" + series);
                    listWithTypeKey.Add(modelStart + i + "0" + series + "T56");
                }
                listWithTypeKey.Add(modelStart + "45" + series);
                listWithTypeKey.Add(modelStart + "45" + series + "T56");
            }

            if (listWithTypeKey.Contains(type))
            {
                // The series sits just before the optional "T56", so the offset from the end is 5
                // with it and 2 without. For example, in "PH4058T56" (length 9) Substring(4, 2)
                // gives "58", and in "PH10094" (length 7) Substring(5, 2) gives "94".
                int lengthOffsetType = type.EndsWith("T56") ? 5 : 2;
                int typeLength = type.Length;
                string stringTypeKey = type.Substring(typeLength - lengthOffsetType, 2);
                // The depth is everything between "PH" and the series. For "PH4058T56" this is
                // Substring(2, 9 - 5 - 2) = "40", which gives 40. For "PH10094" it is Substring(2,
                // 7 - 2 - 2) = "100", which gives 100.
                int depthEnter = int.Parse(type.Substring(2, typeLength - lengthOffsetType - 2));
                if (depthEnter <= 60)
                {
                    // Only depth 20 passes 2 as the last argument, and depths 30 to 60 (45
                    // included) pass 1. The value before it comes from the series entry's second
                    // item, and the "T56" form passes 0 where the plain form passes 11.
                    int pritezaInsert = depthEnter == 20 ? 2 : 1;
                    int p = type.EndsWith("T56") ? 0 : 11;
                    return FrontDivisionsForOneDoor(dictionaryOFSeriesInserts[stringTypeKey].Item1, IDMFrontCellTypes.Doors, p, dictionaryOFSeriesInserts[stringTypeKey].Item2, pritezaInsert);
                }
                // Depths 70 to 100 go to the MUD builder. The second argument is half the depth
                // times ten, so depth 80 gives 400 and depth 100 gives 500. The object's Hinge
                // value is passed through unchanged.
                return FrontDivisionsForMUD(dictionaryOFSeriesInserts[stringTypeKey].Item1, (depthEnter * 10) / 2, idmObject.Hinge, 10, dictionaryOFSeriesInserts[stringTypeKey].Item2);
            }
            return null;
        }

        /// <summary>
        /// Only the last two characters are tested, in the order listed. Any code ending in one of
        /// the six pairs matches whatever its prefix, and each pair maps to a fixed one-door width
        /// with 1 and a last value of 1 or 2.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForARHG(string type)
        {
            if (type.EndsWith("63"))
            {
                return FrontDivisionsForOneDoor(625, 1, 1);
            }

            if (type.EndsWith("77"))
            {
                return FrontDivisionsForOneDoor(769, 1, 2);
            }

            if (type.EndsWith("92"))
            {
                return FrontDivisionsForOneDoor(915, 1, 2);
            }

            if (type.EndsWith("99"))
            {
                return FrontDivisionsForOneDoor(985, 1, 2);
            }

            if (type.EndsWith("70"))
            {
                return FrontDivisionsForOneDoor(697, 1, 1);
            }

            if (type.EndsWith("85"))
            {
                return FrontDivisionsForOneDoor(842, 1, 2);
            }

            return null;
        }

        /// <summary>
        /// Endings with "-01" are tested in full, so a code ending in plain "200" or "214" matches
        /// none of these and returns null. The endings "200-01" and "207-01" pass 576 with last
        /// value 1, and "214-01" and "221-01" pass 720 with last value 2.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPSB(string type)
        {
            if (type.EndsWith("143"))
            {
                return FrontDivisionsForPU(X1SxEX1SxE, 38, 0);
            }

            if (type.EndsWith("200-01"))
            {
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, 576, 0, 1);
            }

            if (type.EndsWith("214-01"))
            {
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, 720, 0, 2);
            }

            if (type.EndsWith("207-01"))
            {
                return CreateFlangeWebFlange(1364, 34, 576, 0, 1);
            }

            if (type.EndsWith("221-01"))
            {
                return CreateFlangeWebFlange(1364, 34, 720, 0, 2);
            }

            return null;
        }

        /// <summary>
        /// Each ending maps to a two-entry width list, a total width, the constant 40, a per-ending
        /// value, 1, and a last value. The "184" code alone uses 936, 42 and a last value of 2. The
        /// other four endings pass 3, with 1178/38 for 200 and 207 and 1323/37 for 214 and 221.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPSG2A(string type)
        {
            if (type.EndsWith("200"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 1178, 40, 38, 1, 3);
            }
            if (type.EndsWith("214"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 1323, 40, 37, 1, 3);
            }
            if (type.EndsWith("184"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 936, 40, 42, 1, 2);
            }
            if (type.EndsWith("207"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1178, 40, 38, 1, 3);
            }
            if (type.EndsWith("221"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1323, 40, 37, 1, 3);
            }

            return null;
        }

        /// <summary>
        /// This is the same ending-to-width table as FrontDivisionsForPSG2A, but with three
        /// openings instead of two.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPSG2SA(string type)
        {
            if (type.EndsWith("200"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 1178, 40, 38, 1, 3);
            }
            if (type.EndsWith("214"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 1323, 40, 37, 1, 3);
            }
            if (type.EndsWith("184"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 936, 40, 42, 1, 2);
            }
            if (type.EndsWith("207"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1178, 40, 38, 1, 3);
            }
            if (type.EndsWith("221"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1323, 40, 37, 1, 3);
            }

            return null;
        }

        /// <summary>
        /// Every branch rebuilds a four-entry whitelist of "PSG" + series + ending, so a code must
        /// have exactly that shape, such as "PSG40214", to match. A code with the right ending but
        /// another prefix drops through to the later tests and ends as null.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPSG(string type)
        {
            string modelStart = "PSG";
            List<string> listOfSeries = new List<string> { "30", "40", "50", "60" };
            // A code like "PSG40200-01" skips this branch and the plain "200" branch, because
            // EndsWith compares the whole ending. It is caught only by the "200-01" branch, so the
            // order of plain and "-01" tests doesn't matter here.
            if (type.EndsWith("143"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "143");
                }
                if (listOnType.Contains(type))
                {
                    return FrontDivisionsForPU(X1SxEX1SxE, 40, 3);
                }
            }
            if (type.EndsWith("200"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "200");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(686, 38, 1178, 1, 3);
                }
            }
            if (type.EndsWith("200-01"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "200-01");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(X1SxEX1SxE, 34, 576, 3, 1);
                }
            }
            if (type.EndsWith("214"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "214");
                }
                if (listOnType.Contains(type))
                {
                    // Example: "PSG50214" passes the 214 test and the whitelist, giving 686, 37,
                    // 1323, 1, 3. The same ending with a "207"-style base width, as in the 221
                    // branch, passes 758 instead.
                    return CreateFlangeWebFlange(686, 37, 1323, 1, 3);
                }
            }
            if (type.EndsWith("214-01"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "214-01");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(X1SxEX1SxE, 34, 720, 3, 2);
                }
            }
            if (type.EndsWith("184"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "184");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(758, 42, 936, 2, 2);
                }
            }
            if (type.EndsWith("207"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "207");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(758, 38, 1178, 2, 3);
                }
            }
            if (type.EndsWith("207-01"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "207-01");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(1364, 34, 576, 3, 1);
                }
            }
            if (type.EndsWith("221"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "221");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(758, 37, 1323, 2, 3);
                }
            }
            if (type.EndsWith("221-01"))
            {
                List<string> listOnType = new List<string>();
                foreach (string series in listOfSeries)
                {
                    listOnType.Add(modelStart + series + "221-01");
                }
                if (listOnType.Contains(type))
                {
                    return CreateFlangeWebFlange(1364, 34, 720, 3, 2);
                }
            }

            // Also reached when an ending matched but the series was not 30, 40, 50 or 60, for
            // example "PSG70200".
            return null;
        }

        /// <summary>
        /// "184" is the only ending here that builds its layout from a width list. The other
        /// endings call the HMT builder with the same widths and last values as FrontDivisionsForPSG.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPSVA(string type)
        {
            if (type.EndsWith("200"))
            {
                return CreateWebTwoFlanges(686, 38, 1178, 1);
            }
            if (type.EndsWith("214"))
            {
                return CreateWebTwoFlanges(686, 37, 1323, 1);
            }
            if (type.EndsWith("184"))
            {
                // Unlike the other endings, "184" passes a two-entry width list of 359 and 1333
                // plus the value 44 to a different builder, with no separate total width.
                return FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 1333 }, 44);
            }
            if (type.EndsWith("207"))
            {
                return CreateWebTwoFlanges(758, 38, 1178, 2);
            }
            if (type.EndsWith("221"))
            {
                return CreateWebTwoFlanges(758, 37, 1323, 2);
            }

            return null;
        }

        /// <summary>
        /// Each ending has its own section list. An Intermediate built with three numbers sets width
        /// and two values. An Intermediate built with a cell type sets width, type, offset and a
        /// fourth value, and is used for the extra part of the 229 and 236 codes.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSB(string type)
        {
            // The codes "229-xxx" and "236-xxx" reuse the two-section lists of the 200 and 214
            // families and add a third section of a given cell type. For example, "229-101" is the
            // "200-01" list followed by a 287 drawer section, and "236-02" is the "200-02" list
            // followed by a 354 door section.
            if (type.EndsWith("143"))
            {
                return FrontDivisionsForOneDoor(1323, 6, 0);
            }
            if (type.EndsWith("172"))
            {
                return FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Doors, 6, -1);
            }
            if (type.EndsWith("200"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(1323, 0, 6), new Intermediate(576, 1, 11) });
            }
            if (type.EndsWith("200-01"))
            {
                // Each "-01" and "-02" list puts the narrower section first with 0 and 1 and then
                // the 1323 or 1178 section with 0 and 11. The plain "200" and "214" lists have the
                // 1323 section first.
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 1), new Intermediate(1323, 0, 11) });
            }
            if (type.EndsWith("200-02"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(720, 0, 1), new Intermediate(1178, 0, 11) });
            }
            if (type.EndsWith("214"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(1323, 0, 6), new Intermediate(720, 2, 11) });
            }
            if (type.EndsWith("214-01"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(720, 0, 1), new Intermediate(1323, 0, 11) });
            }
            if (type.EndsWith("229-100"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(1323, 0, 6), new Intermediate(576, 1, 11), new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0) });
            }
            if (type.EndsWith("229-101"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 1), new Intermediate(1323, 0, 11), new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0) });
            }
            if (type.EndsWith("229-102"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(720, 0, 1), new Intermediate(1178, 0, 11), new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0) });
            }
            if (type.EndsWith("236"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(1323, 0, 6), new Intermediate(576, 1, -1), new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0) });
            }
            if (type.EndsWith("236-01"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(576, 0, 1), new Intermediate(1323, 0, 11), new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0) });
            }
            if (type.EndsWith("236-02"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(720, 0, 1), new Intermediate(1178, 0, 11), new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0) });
            }
            if (type.EndsWith("179"))
            {
                return FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Doors, 6, -1);
            }
            // Only this ending uses the DefaultWidthM constant as its first section width. Every
            // other width in this method is a literal.
            if (type.EndsWith("207-01"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(DefaultWidthM, 0, 1), new Intermediate(1323, 0, 11) });
            }
            if (type.EndsWith("207-02"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(792, 0, 1), new Intermediate(1178, 0, 11) });
            }
            if (type.EndsWith("221-01"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> { new Intermediate(792, 0, 1), new Intermediate(1323, 0, 11) });
            }

            return null;
        }

        /// <summary>
        /// Each of the six endings maps to one door cell whose width matches
        /// GetCabinetsWidthLessHingeType for the same key, always with 6 and 0.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSBDT(string type)
        {
            if (type.EndsWith("172"))
            {
                return FrontDivisionsForOneDoor(1613, 6, 0);
            }
            if (type.EndsWith("200"))
            {
                return FrontDivisionsForOneDoor(1902, 6, 0);
            }
            if (type.EndsWith("214"))
            {
                return FrontDivisionsForOneDoor(2046, 6, 0);
            }
            if (type.EndsWith("179"))
            {
                return FrontDivisionsForOneDoor(1685, 6, 0);
            }
            if (type.EndsWith("207"))
            {
                return FrontDivisionsForOneDoor(1974, 6, 0);
            }
            if (type.EndsWith("221"))
            {
                return FrontDivisionsForOneDoor(2118, 6, 0);
            }

            return null;
        }

        /// <summary>
        /// Starts by emptying the type key's equipment list, so the list is empty afterwards even
        /// if no ending matches. It then builds either a single full-width cell or a narrower first
        /// cell followed by a cabinet cell.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSDA30(IDMObject idmObject, string type)
        {
            idmObject.TypeKey.TK_EQUIPMENTS.Clear();

            if (type.EndsWith("143"))
            {
                return NewOneDivisionInstance(1323, CreateFrontCell(1, 1323, 7, 0, 1));
            }
            if (type.EndsWith("172"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForOneDoor(287, 21, 0);
                AddFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, CreateFrontCell(2, 1323, 7, 0, 1));
                return idmFD;
            }
            // These endings share one builder path. A narrow first cell of widthKpQ with value 2
            // is followed by a cabinet cell of widthCabinets with value 12. Only the two widths
            // change per ending.
            if (type.EndsWith("200") ||
                type.EndsWith("214") ||
                type.EndsWith("229") ||
                type.EndsWith("236") ||
                type.EndsWith("207") ||
                type.EndsWith("207-01") ||
                type.EndsWith("221"))
            {
                // The defaults cover 200, 229 and 236. For example, "…207-01" becomes 792 and
                // 1178, "…221" becomes 792 and 1323, and "…214" becomes 720 and 1323.
                int widthKpQ = 576;
                int widthCabinets = 1323;
                if (type.EndsWith("214"))
                {
                    widthKpQ = 720;
                }
                else if (type.EndsWith("207"))
                {
                    widthKpQ = 648;
                }
                else if (type.EndsWith("207-01") || type.EndsWith("207-1"))
                {
                    widthKpQ = 792;
                    widthCabinets = 1178;
                }
                else if (type.EndsWith("221"))
                {
                    widthKpQ = 792;
                }
                IDMFrontDivisions idmFrontDivisions = NewOneDivisionInstance(widthKpQ, CreateFrontCell(1, widthKpQ, 2, 0, 1));
                IDMFrontDivision frontDivision = idmFrontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AddFrontCell(frontDivision, widthCabinets, CreateFrontCell(2, widthCabinets, 12, 0, 1));
                // "229" and "236" each add a third door cell with the value 25, 287 wide for 229
                // and 354 wide for 236. Both paths return the same instance that was changed in
                // place.
                if (type.EndsWith("229"))
                {
                    InsertFrontCell(frontDivision, 287, IDMFrontCellTypes.Doors, 25, 0);
                    return idmFrontDivisions;
                }
                if (type.EndsWith("236"))
                {
                    InsertFrontCell(frontDivision, 354, IDMFrontCellTypes.Doors, 25, 0);
                }
                return idmFrontDivisions;
            }
            // This mirrors the 172 branch. A one-door front with value 21 is followed by a 1323
            // cabinet cell with value 7, and only the door width goes from 287 to 359.
            if (type.EndsWith("179"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForOneDoor(359, 21, 0);
                AddFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, CreateFrontCell(2, 1323, 7, 0, 1));
                return idmFD;
            }

            return null;
        }

        /// <summary>
        /// The equipment list is cleared first, as in FrontDivisionsForSDA30. A width of 0 marks "no
        /// ending matched" and gives null.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSDADT30(IDMObject idmObject, string type)
        {
            idmObject.TypeKey.TK_EQUIPMENTS.Clear();
            int widthKpQ = 0;
            // Same six ending-to-width pairs as GetCabinetsWidthLessHingeType. Only the first
            // ending that matches sets the width, and each build uses a single cell with value 7.
            if (type.EndsWith("172")) { widthKpQ = 1613; }
            else if (type.EndsWith("200")) { widthKpQ = 1902; }
            else if (type.EndsWith("214")) { widthKpQ = 2046; }
            else if (type.EndsWith("179")) { widthKpQ = 1685; }
            else if (type.EndsWith("207")) { widthKpQ = 1974; }
            else if (type.EndsWith("221")) { widthKpQ = 2118; }

            if (widthKpQ > 0)
            {
                return NewOneDivisionInstance(widthKpQ, CreateFrontCell(1, widthKpQ, 7, 0, 1));
            }

            return null;
        }

        /// <summary>
        /// The width table matches FrontDivisionsForSBDT. Only the fourth value changes: 4 for 172 and
        /// 179, 5 for 200 and 214, and 6 for 207 and 221.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSDDT30(string type)
        {
            if (type.EndsWith("172"))
            {
                // Every ending uses the same cell type, the same value 23 and the same last value
                // 2. Only the width and the fourth argument change.
                return FrontDivisionsForOneDoor(1613, IDMFrontCellTypes.Doors, 23, 4, 2);
            }
            if (type.EndsWith("200"))
            {
                return FrontDivisionsForOneDoor(1902, IDMFrontCellTypes.Doors, 23, 5, 2);
            }
            if (type.EndsWith("214"))
            {
                return FrontDivisionsForOneDoor(2046, IDMFrontCellTypes.Doors, 23, 5, 2);
            }
            if (type.EndsWith("179"))
            {
                return FrontDivisionsForOneDoor(1685, IDMFrontCellTypes.Doors, 23, 4, 2);
            }
            if (type.EndsWith("207"))
            {
                return FrontDivisionsForOneDoor(1974, IDMFrontCellTypes.Doors, 23, 6, 2);
            }
            if (type.EndsWith("221"))
            {
                return FrontDivisionsForOneDoor(2118, IDMFrontCellTypes.Doors, 23, 6, 2);
            }

            return null;
        }

        /// <summary>
        /// Each matching ending starts from a two-door front and then adds a 1323 door section with
        /// 11 and 3 to its first division. The 229-100 and 236 codes use AppendCells to add that
        /// section plus a drawer or door section of their own.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSG2A(string type)
        {
            if (type.EndsWith("200"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { 287, 287 });
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Doors, 11, 3);
                return idmFD;
            }
            if (type.EndsWith("229-100"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendCells(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate> { new Intermediate(1323, 3, 11),
                        new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0) });
                return idmFD;
            }
            if (type.EndsWith("236"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendCells(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate> { new Intermediate(1323, 3, 11),
                        new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0) });
                return idmFD;
            }
            if (type.EndsWith("207"))
            {
                // The "207" code differs from "200" only in its first door width, 359 instead of
                // 287.
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { 359, 287 });
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Doors, 11, 3);
                return idmFD;
            }
            return null;
        }

        /// <summary>
        /// All three endings share the same base of 576 plus a 1323 section with 3 and 6. "229-100"
        /// then adds a 287 drawer cell and "236" a 354 door cell, both with -1 and 0.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSGAI(string type)
        {
            if (type.EndsWith("200"))
            {
                return FrontDivisionsForRSGA(576, new Intermediate(1323, 3, 6));
            }
            if (type.EndsWith("229-100"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForRSGA(576, new Intermediate(1323, 3, 6));
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawers, -1, 0);
                return idmFD;
            }
            if (type.EndsWith("236"))
            {
                IDMFrontDivisions idmFD = FrontDivisionsForRSGA(576, new Intermediate(1323, 3, 6));
                InsertFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Doors, -1, 0);
                return idmFD;
            }
            return null;
        }

        /// <summary>
        /// Widths come from the lookup table by a literal key, so each call's key is the ending it
        /// just tested. The last argument is 4 for 172, 5 for 200, 214 and 179, and 6 for 207 and
        /// 221.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSGDT(string type)
        {
            if (type.EndsWith("172")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("172"), 6, 4); }
            if (type.EndsWith("200")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("200"), 6, 5); }
            if (type.EndsWith("214")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("214"), 6, 5); }
            if (type.EndsWith("207")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("207"), 6, 6); }
            if (type.EndsWith("221")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("221"), 6, 6); }
            if (type.EndsWith("179")) { return FrontDivisionsForOneDoor(GetCabinetsWidthLessHingeType("179"), 6, 5); }
            return null;
        }

        /// <summary>
        /// Needs an exact three-character key. Any other string, including one with a "-01" ending,
        /// gives 0.
        /// </summary>
        private static int GetCabinetsWidthLessHingeType(string type)
        {
            if (type == "172") { return 1613; }
            if (type == "179") { return 1685; }
            if (type == "200") { return 1902; }
            if (type == "214") { return 2046; }
            if (type == "207") { return 1974; }
            if (type == "221") { return 2118; }
            return 0;
        }

        /// <summary>
        /// The code is checked in stages, from a lookup-table width through a fixed 1903/287 pair
        /// to the 1323 default layouts. The first matching stage returns.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForSVA(string type)
        {
            int width;
            if (type.EndsWith("200") ||
                type.EndsWith("200-01") ||
                type.EndsWith("207") ||
                type.EndsWith("207-01") ||
                type.EndsWith("207-1") ||
                type.EndsWith("214") ||
                type.EndsWith("221"))
            {
                // The key is the three characters starting at index 5, so it depends on the code
                // having exactly five characters before its numeric ending. If those three
                // characters are not a table key, the width is 0.
                width = GetCabinetsWidthLessHingeType(type.Substring(5, 3));
                return NewOneDivisionInstance(width, CreateFrontCell(1, width, 7, 0, 1));
            }

            // Both 229 codes give the same result: a 1903 section followed by a 287 drawer cell
            // with 12 and -1.
            if (type.EndsWith("229-100") || type.EndsWith("229-101"))
            {
                return FrontDivisionsForRSGA(1903, 287, IDMFrontCellTypes.Drawers, 12, -1);
            }

            // From here on, 1323 is the cabinet width unless a branch below changes it.
            width = 1323;
            if (type.EndsWith("143"))
            {
                return NewOneDivisionInstance(width, CreateFrontCell(1, width, 7, 0, 1));
            }

            if (type.EndsWith("172") ||
                type.EndsWith("200") ||
                type.EndsWith("214") ||
                type.EndsWith("179") ||
                type.EndsWith("207") ||
                type.EndsWith("221"))
            {
                // kpq is the first door width, 287 by default, with each listed ending setting its
                // own value. The 1323 cabinet cell with value 7 is then added after it.
                int kpq = 287;
                if (type.EndsWith("200")) { kpq = 576; }
                else if (type.EndsWith("214")) { kpq = 720; }
                else if (type.EndsWith("179")) { kpq = 359; }
                else if (type.EndsWith("207")) { kpq = 648; }
                else if (type.EndsWith("221")) { kpq = 792; }
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { kpq });
                AddFrontCell(idmFD.FRONT_GROUP[0].FRONT_DIVISION[0], width, CreateFrontCell(2, width, 7, 0, 1));
                return idmFD;
            }

            // "236" uses 576 and 1323, and "236-01" uses 720 and 1178. Both then get a 354 door
            // cell inserted with -1 and 0.
            if (type.EndsWith("236") || type.EndsWith("236-01"))
            {
                int widthKpQ = 576;
                if (type.EndsWith("236-01"))
                {
                    width = 1178;
                    widthKpQ = 720;
                }
                IDMFrontDivisions idmFD = FrontDivisionsForDoors(new List<int> { widthKpQ });
                IDMFrontDivision frontDivision = idmFD.FRONT_GROUP[0].FRONT_DIVISION[0];
                AddFrontCell(frontDivision, width, CreateFrontCell(2, width, 7, 0, 1));
                InsertFrontCell(frontDivision, 354, IDMFrontCellTypes.Doors, -1, 0);
                return idmFD;
            }
            return null;
        }

        #endregion
    }
}
