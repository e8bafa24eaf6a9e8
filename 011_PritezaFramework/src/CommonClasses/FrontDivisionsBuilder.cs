/*
 * Chooses a front layout (IDMFrontDivisions) for one cabinet object from its product order number.
 * BuildFrontDivisionsByOrderNumber returns null straight away when the object already has
 * FrontDivisions, when no DatabaseInfo is reachable through ProductGroup and Series, or when that
 * database fails the manufacturer check. Otherwise it upper-cases the order number and tests it
 * against a long chain of exact codes, prefix and suffix patterns and code lists generated in
 * loops. The first branch that returns decides the result. A branch returns a layout from a
 * builder method of this class, and some branches also edit the object first: TypeKey appearance
 * or shape, Hinge, equipment, or the "h" shape parameter. The layout is only returned, never
 * stored in FrontDivisions, and because many later tests share a prefix with earlier ones, the
 * order of the tests is part of the logic.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Sanitary.IDM;
using System.Collections.Generic;
using System;

namespace CommonClasses
{
    // DEFINITION OF FRONT DIVISIONS BY AN ORDER NUMBER

    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Returns the layout chosen by the object's order number, or null when the object is
        /// skipped or no branch returns. idmObject and its OrderNumber must be non-null, because
        /// both are dereferenced before any branch runs. Branches that set an appearance
        /// dereference idmObject.TypeKey, so that must also be present for them. A call can
        /// therefore change TypeKey, Hinge, equipment or shape parameters on the object even though
        /// the layout itself is handed back to the caller.
        /// </summary>
        public static IDMFrontDivisions BuildFrontDivisionsByOrderNumber(IDMObject idmObject)
        {
            // An object that already carries FrontDivisions is left completely untouched: this
            // null return comes before every edit below, so an existing layout is never rebuilt or
            // changed by this method.
            if (idmObject.FrontDivisions != null)
            {
                return null;
            }

            // The null-conditional chain gives null when ProductGroup, Series or DatabaseInfo is
            // missing, so such objects end here with null instead of throwing
            // NullReferenceException.
            var databaseInfo = idmObject.ProductGroup?.Series?.DatabaseInfo ?? null;
            if (databaseInfo == null)
            {
                return null;
            }

            // Only databases that pass this manufacturer check are handled; for any other database
            // the method returns null before the order number is even read.
            if (!databaseInfo.Is_BURGER_ManufacturerDB())
            {
                return null;
            }

            // Globalni promenne
            bool isRightHinged = idmObject.CONSTRUCTION_ID != null && idmObject.CONSTRUCTION_ID.ToUpperInvariant() == "R";
            // The "h" shape parameter is read once and kept as a double. The branches that use it
            // (FVQ, TV/MTV, ARO, HRSC, SRV/SARV) cast it with (int), which truncates toward zero,
            // so 723.9 becomes 723. Later SetShapeParameters calls do not update this local.
            double width = IDMCarcaseBasicShape.GetShapeParameter(idmObject, "h", -1);
            // ToUpperInvariant makes all comparisons below case-insensitive in a
            // culture-independent way, so "hg6058" and "HG6058" take the same path. It throws
            // NullReferenceException when OrderNumber is null.
            string orderNumber = idmObject.OrderNumber.ToUpperInvariant();

            // FVQ is compared as a whole code, so longer codes that begin with FVQ do not enter
            // this branch.
            if (orderNumber == "FVQ") //vzduchotechnicky box
            {
                idmObject.TypeKey.TK_FRONT_APPEARANCE = 0; // zrusi se nastaveni mozne vlastnosti vzhledu dvirek -> pouzit vzhled ze systemoveho zaznamu
                // TK_EQUIPMENTS may be null, hence the guard. The list is emptied in place, and
                // like the appearance reset above this edit stays on the object together with the
                // returned layout.
                if (idmObject.TypeKey.TK_EQUIPMENTS != null)
                {
                    idmObject.TypeKey.TK_EQUIPMENTS.Clear();
                }
                // One division whose single cell, numbered 1, spans the truncated shape width:
                // 724.6 is passed as 724.
                return NewOneDivisionInstance((int)width, NewFrontCell(1));
            }

            // HG directly followed by a digit. The digit test keeps codes such as HGB and HGVS out
            // of this branch so that they reach their own checks further down. StartsWith runs
            // first, so index 2 is read only for codes that begin with HG.
            if (orderNumber.StartsWith("HG") && char.IsDigit(orderNumber[2]))
            {
                // The second argument is the index where the digits start (2 after "HG", 3 after
                // "PHG"). The flag is true for HG and PHG and false for UG.
                return FrontDivisionsForHG(orderNumber, 2, true);
            }

            // PHG with a digit at index 3. PHGB has a letter there and is left for the HGB/PHGB
            // check.
            if (orderNumber.StartsWith("PHG") && char.IsDigit(orderNumber[3]))
            {
                return FrontDivisionsForHG(orderNumber, 3, true);
            }

            // UG codes use the same builder with the flag set to false.
            if (orderNumber.StartsWith("UG") && char.IsDigit(orderNumber[2]))
            {
                return FrontDivisionsForHG(orderNumber, 2, false);
            }

            // Codes with a 2A marker: the widths are listed in order and FrontDivisionsForDoors
            // gets three cells, the last one DefaultClearance wide. MUES2A is taken here, so it
            // never reaches the MUES block below.
            if (orderNumber.StartsWith("US2A") || orderNumber.StartsWith("UES2A") || orderNumber.StartsWith("MUES2A") || orderNumber.StartsWith("MUHS2A"))
            {
                // Of these prefixes only MUES2A and MUHS2A start with M and get 359 for the first
                // width; US2A and UES2A get 287.
                int width1 = orderNumber.StartsWith("M") ? 359 : 287;
                return FrontDivisionsForDoors(new List<int> { width1, 287, DefaultClearance });
            }

            // Same first two widths as above, but the third DefaultClearance cell is added
            // afterwards through AddFrontCell with an explicit IDMFrontCellTypes.Doors type
            // instead of being part of the width list.
            if (orderNumber.StartsWith("UH2A") || orderNumber.StartsWith("SP2A") || orderNumber.StartsWith("MSP2A") || orderNumber.StartsWith("MUH2A") || orderNumber.StartsWith("MUHM2A"))
            {
                int width1 = orderNumber.StartsWith("M") ? 359 : 287;
                IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int> { width1, 287 });
                // FRONT_GROUP[0].FRONT_DIVISION[0] is the first division of the first group that
                // FrontDivisionsForDoors returned; the extra cell is attached there after the two
                // doors.
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance, IDMFrontCellTypes.Doors);
                return frontDivisions;
            }

            // Two equal 359 widths. LUH is a bare prefix here, so any code that begins with LUH
            // takes this branch.
            if (orderNumber.StartsWith("LSP2A") || orderNumber.StartsWith("LU2A") || orderNumber.StartsWith("LUH"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, 359 });
            }

            // Only MUES codes that were not 2A codes get here. Those not ending in 65, 65DH or
            // 65LM leave this block without returning and continue down the chain.
            if (orderNumber.StartsWith("MUES"))
            {
                // MUES65, MUES65DH, MUES65LM
                if (orderNumber.EndsWith("65") || orderNumber.EndsWith("65DH") || orderNumber.EndsWith("65LM"))
                {
                    // isRightHinged is true only when CONSTRUCTION_ID equals "R" ignoring case; a
                    // null or any other value selects LeftInsertCode. Hinge is overwritten before
                    // the layout is built.
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_dle_vyroby_dvirek;
                    // MUES65 passes 1 as the third argument, while MUES65DH and MUES65LM pass 0.
                    // The fourth argument is 1 for a right hinge and 3 otherwise, the same pairing
                    // used by all the E-series branches further down.
                    if (orderNumber.EndsWith("65"))
                    {
                        return FrontDivisionsForUS(DefaultWidthM, DefaultClearance, 1, isRightHinged ? 1 : 3);
                    }

                    return FrontDivisionsForUS(DefaultWidthM, DefaultClearance, 0, isRightHinged ? 1 : 3);
                }
            }

            // LU2SA has to be tested before LU2S below, because every LU2SA code also starts with
            // LU2S and would otherwise get the two-cell layout.
            if (orderNumber.StartsWith("LU2SA"))
            {
                // One 359 width followed by two 178 widths.
                return FrontDivisionsForDoors(new List<int> { 359, 178, 178 });
            }

            // Three cells, each DefaultClearance wide.
            if (orderNumber.StartsWith("SU3"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultClearance, DefaultClearance, DefaultClearance });
            }

            // A 287 width and a DefaultClearance width.
            if (orderNumber.StartsWith("SUSA"))
            {
                return FrontDivisionsForDoors(new List<int> { 287, DefaultClearance });
            }

            // Only LU2S codes that are not LU2SA arrive here; they get two 178 widths.
            if (orderNumber.StartsWith("LU2S"))
            {
                return FrontDivisionsForDoors(new List<int> { 178, 178 });
            }

            // Exact codes with a single DefaultDoorWidthM door built by FrontDivisionsForDoors.
            if (orderNumber == "MUAKFB30")
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            if (orderNumber == "MUDA15" || orderNumber == "MUDA30")
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            // One DefaultDoorWidthM door through FrontDivisionsForOneDoor, passing 3 and 2 as its
            // other arguments.
            if (orderNumber == "MUDDT30")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 3, 2);
            }

            // HAD followed by exactly two characters, which are read as a height key: "HAD72"
            // gives "72". The lookup is asked for just that key and the result is checked with
            // ContainsKey, so an unknown height leaves the branch without returning and the chain
            // continues.
            if (orderNumber.StartsWith("HAD") && orderNumber.Length == 5)
            {
                string height = orderNumber.Substring(3, 2);
                Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });
                if (hightAndWidthsAndColors.ContainsKey(height))
                {
                    // One door whose width and colour both come from the lookup entry, with 13 as
                    // the second argument.
                    return FrontDivisionsForOneDoor(hightAndWidthsAndColors[height].Width, 13, hightAndWidthsAndColors[height].Color);
                }
            }

            // HER60 and HER65 with exactly seven characters; the last two, from index 5, are the
            // height key, so "HER6572" gives "72". Codes of any other length fall through.
            if (orderNumber.StartsWith("HER60") || orderNumber.StartsWith("HER65"))
            {
                if (orderNumber.Length == 7)
                {
                    string height = orderNumber.Substring(5, 2);
                    Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });
                    if (hightAndWidthsAndColors.ContainsKey(height))
                    {
                        // Math.Min caps the looked-up colour at 2, so a colour of 3 becomes 2
                        // while 1 and 2 pass unchanged.
                        int color = Math.Min(hightAndWidthsAndColors[height].Color, 2); // Bicka pouzivaji 1 nebo 2
                        return FrontDivisionsForARV(hightAndWidthsAndColors[height].Width, color);
                    }
                }
            }

            // HER135 with eight characters: "HER13558" gives height "58". Unlike the HER60/65
            // branch, an unknown height returns null here and ends the search.
            if (orderNumber.StartsWith("HER135") && orderNumber.Length == 8)
            {
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });
                if (hightAndWidthsAndColors.ContainsKey(height))
                {
                    // The colour is fixed by the key rather than taken from the lookup: "58" gives
                    // 1 and any other height that was found gives 2.
                    int color = height == "58" ? 1 : 2;
                    return FrontDivisionsForARV(hightAndWidthsAndColors[height].Width, color);
                }
                return null;
            }
            if (orderNumber.StartsWith("HR80") || orderNumber.StartsWith("HR90"))
            {
                // The characters between "HR" and the last two are read as a number and multiplied
                // by 10. For "HR8072", Substring(2, 6 - 4) is "80", so zamerovaneRozmery is 800
                // and the height key is "72". int.Parse throws FormatException when those middle
                // characters are not digits.
                int zamerovaneRozmery = int.Parse(orderNumber.Substring(2, orderNumber.Length - 4)) * 10;
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });
                if (hightAndWidthsAndColors.ContainsKey(height))
                {
                    // The layout is built by hand: one group numbered 0 holding one division with
                    // three cells.
                    IDMFrontDivisions frontDivisions = new IDMFrontDivisions();
                    IDMFrontGroup frontGroup = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
                    IDMFrontDivision frontDivision = new IDMFrontDivision();
                    // One Z segment of the looked-up width, split into three S parts whose
                    // bracketed numbers 1 to 3 match the numbers given to the cells below. With
                    // 800, (800 - 16) / 2 = 392 gives S392[1]S16[2]S392[3], and 392 + 16 + 392 =
                    // 800. zamerovaneRozmery is a multiple of 10, so subtracting 16 leaves an even
                    // number and the halves add back exactly.
                    frontDivision.FRONT_DIVISION_DEF += $"Z{hightAndWidthsAndColors[height].Width}(S{(zamerovaneRozmery - 16) / 2}[1]S{16}[2]S{(zamerovaneRozmery - 16) / 2}[3])";
                    // Cells 1 and 3 come from GetFrontCell; the 16-wide middle cell 2 is created
                    // inline with type be_ft_svetlik.
                    frontDivision.FRONT_CELL.Add(GetFrontCell(1));
                    frontDivision.FRONT_CELL.Add(new IDMFrontCell
                    {
                        FRONT_CELL_NO = 2,
                        FRONT_TYPE = (int)IDMFrontCellTypes.be_ft_svetlik
                    });
                    frontDivision.FRONT_CELL.Add(GetFrontCell(3));
                    // The cells go into the division, the division into the group and the group
                    // into the result. Without these Add calls the returned object would be empty.
                    frontGroup.FRONT_DIVISION.Add(frontDivision);
                    frontDivisions.FRONT_GROUP.Add(frontGroup);

                    return frontDivisions;
                }
            }

            // HR100 reads only the last two characters, as the height key; the horizontal sizes
            // below are fixed.
            if (orderNumber.StartsWith("HR100"))
            {
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });
                if (hightAndWidthsAndColors.ContainsKey(height))
                {
                    // The two LightWidth parts and the two 16-wide separators are taken from 1000:
                    // 1000 - 2 * 328 - 32 = 312. The five parts 328 + 16 + 312 + 16 + 328 add up
                    // to 1000.
                    const int LightWidth = 328;
                    const int SegmtenLength = 1000 - 2 * LightWidth - 32;
                    IDMFrontDivisions frontDivisions = new IDMFrontDivisions();
                    IDMFrontGroup frontGroup = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
                    IDMFrontDivision frontDivision = new IDMFrontDivision();
                    // Five S parts numbered 1 to 5, matching the five cells added below; cells 2
                    // and 4 are the 16-wide be_ft_svetlik separators.
                    frontDivision.FRONT_DIVISION_DEF += $"Z{hightAndWidthsAndColors[height].Width}(S{LightWidth}[1]S{16}[2]S{SegmtenLength}[3]S{16}[4]S{LightWidth}[5])";
                    frontDivision.FRONT_CELL.Add(GetFrontCell(1));
                    frontDivision.FRONT_CELL.Add(new IDMFrontCell
                    {
                        FRONT_CELL_NO = 2,
                        FRONT_TYPE = (int)IDMFrontCellTypes.be_ft_svetlik
                    });
                    frontDivision.FRONT_CELL.Add(GetFrontCell(3));
                    frontDivision.FRONT_CELL.Add(new IDMFrontCell
                    {
                        FRONT_CELL_NO = 4,
                        FRONT_TYPE = (int)IDMFrontCellTypes.be_ft_svetlik
                    });
                    frontDivision.FRONT_CELL.Add(GetFrontCell(5));
                    frontGroup.FRONT_DIVISION.Add(frontDivision);
                    frontDivisions.FRONT_GROUP.Add(frontGroup);

                    return frontDivisions;
                }
            }

            // Builds the accepted U codes in this order: the six base codes; then T34 and TK
            // variants of all but U20, because the loop starts at index 1; then UHT20, UHT30 and
            // U602SR. That is 19 entries in all.
            List<string> uList = new List<string> { "U20", "U30", "U40", "U45", "U50", "U60" };
            // The count is taken before the loop because the loop appends to the same list. If
            // uList.Count were read in the loop condition, each pass would add two entries, so the
            // loop would never end, and the new T34/TK entries would get suffixes of their own.
            int uListCount = uList.Count;
            for (int i = 1; i < uListCount; i++)
            {
                // "U30T34", "U30TK" ....
                string type = uList[i];
                uList.Add(type + "T34");
                uList.Add(type + "TK");
            }
            uList.AddRange(new List<string> { "UHT20", "UHT30", "U602SR" });
            // List.Contains is an exact, case-sensitive comparison against the upper-cased code.
            if (uList.Contains(orderNumber))
            {
                // UHT codes get appearance variant 0; the base U codes, their T34 and TK forms and
                // U602SR get 2.
                int frontAppearanceVariant = orderNumber.StartsWith("UHT") ? 0 : 2;

                // A 576 width and a DefaultClearance width. The remaining integers are passed
                // unchanged to FrontDivisionsForU.
                return
                    FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, frontAppearanceVariant, 0);
            }

            // MUHT20 and MUHT30 differ from the UHT codes only in their DefaultWidthM first width.
            if (new List<string> { "MUHT20", "MUHT30" }.Contains(orderNumber))
            {
                return
                    FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            // Sixteen exact L-prefixed codes, all with two 359 widths: five LU, five LUIS, three
            // LSP and three LSPRD.
            if (new List<string> { "LU30", "LU40", "LU45", "LU50", "LU60", "LUIS30", "LUIS40", "LUIS45", "LUIS50", "LUIS60", "LSP45", "LSP50", "LSP60", "LSPRD45", "LSPRD50", "LSPRD60" }.Contains(orderNumber))
            {
                // The variant stays 0 for LSP45 to LSP60. LU and LUIS codes start with "LU" and
                // get 2, and LSPRD codes get 1. LSPRD does not start with LU, so at most one of
                // the two tests applies.
                int frontAppearanceVariant = 0;
                if (orderNumber.StartsWith("LU"))
                    frontAppearanceVariant = 2;
                if (orderNumber.StartsWith("LSPRD"))
                    frontAppearanceVariant = 1;

                return
                    FrontDivisionsForU(new List<int> { 359, 359 }, 2, 1, 1, frontAppearanceVariant, 0);
            }

            // LUIS90 is matched exactly and passes 450 directly, the same value that the digit
            // arithmetic below gives for 90 (90 / 2 * 10).
            if (orderNumber == "LUIS90")
            {
                return FrontDivisionsForLU(new List<int> { 359, 359 }, 450, idmObject.Hinge, 1, 0, 1);
            }

            if (new List<string> { "LU80", "LU90", "LU100", "LU120" }.Contains(orderNumber))
            {
                // The number after "LU" is halved with integer division and multiplied by 10: LU80
                // gives 400, LU90 450, LU100 500, LU120 600. The result is passed as the straight
                // width.
                int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(2, orderNumber.Length - 2)) / 2 * 10;
                // These codes force the zkoseny appearance on the object before building two 359
                // widths. The last argument to FrontDivisionsForLU is 2 for LU, 0 for LSP and 1
                // for LSPRD.
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                return FrontDivisionsForLU(new List<int> { 359, 359 }, specialWidthStraight, idmObject.Hinge, 1, 0, 2);
            }

            if (new List<string> { "LSP90", "LSP100", "LSP120" }.Contains(orderNumber))
            {
                // The same arithmetic applied to the number after "LSP": LSP90 gives 450 and
                // LSP120 gives 600.
                int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 3)) / 2 * 10;
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                return FrontDivisionsForLU(new List<int> { 359, 359 }, specialWidthStraight, idmObject.Hinge, 1, 0, 0);
            }

            if (new List<string> { "LSPRD90", "LSPRD100", "LSPRD120" }.Contains(orderNumber))
            {
                // The number after "LSPRD": LSPRD100 gives 500.
                int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(5, orderNumber.Length - 5)) / 2 * 10;
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                return FrontDivisionsForLU(new List<int> { 359, 359 }, specialWidthStraight, idmObject.Hinge, 1, 0, 1);
            }

            if (new List<string> { "UDT80-03", "UDT90-03", "UDT100-03", "UDT120-03" }.Contains(orderNumber))
            {
                // speci. uzavreny sklon
                int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 6)) / 2 * 10;
                // The substring length is the code length minus 6, which drops "UDT" and "-03":
                // "UDT90-03" has 8 characters, so Substring(3, 2) is "90" and the result 450;
                // "UDT100-03" yields "100" and 500.
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                // Three widths of 287, 287 and DefaultClearance, with the object's hinge, go to
                // FrontDivisionsForLU with 2 as the second integer argument.
                return FrontDivisionsForLU(new List<int> { 287, 287, DefaultClearance }, specialWidthStraight, idmObject.Hinge, 2, 0, 2);
            }

            // The smaller -03 sizes use the same three widths, but through FrontDivisionsForU with
            // a count of 3 and appearance variant 2.
            if (new List<string> { "UDT30-03", "UDT40-03", "UDT45-03", "UDT50-03", "UDT60-03" }.Contains(orderNumber))
            {
                // "prazdne", neosazene divize
                return
                    FrontDivisionsForU(
                        new List<int>
                        {
                            287,
                            287,
                            DefaultClearance
                        }, 3, 1, 1, 2, 0);
            }

            // Fifteen exact US codes, including the T34 and TK forms, share one layout.
            if (new List<string>
                {
                    "US30", "US40", "US45", "US50", "US60",
                    "US30T34", "US40T34", "US45T34", "US50T34", "US60T34",
                    "US30TK", "US40TK", "US45TK", "US50TK", "US60TK"
                }.Contains(orderNumber))
            {
                return FrontDivisionsForUS(576, DefaultClearance, 1, 1);
            }

            if (new List<string>
                {
                    "US30-03", "US40-03", "US45-03", "US50-03", "US60-03"
                }.Contains(orderNumber))
            {
                // Two 287 widths from FrontDivisionsForU, then a DefaultClearance cell of type
                // be_ft_nahodna_stojka is added to the first division.
                IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>
                {
                    287,
                    287
                }, 2, 1, 1, 1, 0);
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance, IDMFrontCellTypes.be_ft_nahodna_stojka);
                return frontDivisions;
            }

            // US codes ending in 0-03 that are not among the smaller sizes handled above. Only the
            // four codes listed inside return; any other code continues down the chain.
            if (orderNumber.StartsWith("US") && orderNumber.EndsWith("0-03"))
            {
                if (new List<string> { "US80-03", "US90-03", "US100-03", "US120-03" }.Contains(orderNumber))
                {
                    // speci. uzavreny sklon
                    int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(2, orderNumber.Length - 5)) / 2 * 10;
                    // The length minus 5 drops "US" and "-03": "US90-03" gives "90" and so 450,
                    // and "US120-03" gives 600. That value goes to FrontDivisionsForClosedSlope
                    // with two 287 widths and DefaultClearance.
                    return FrontDivisionsForClosedSlope(new List<int> { 287, 287 }, specialWidthStraight, DefaultClearance, idmObject.Hinge, 1, 0, 1, false, false);
                }
            }

            if (orderNumber.StartsWith("PU2A") || orderNumber.StartsWith("PUIS2A") || orderNumber.StartsWith("PUH2A") || orderNumber.StartsWith("PSP2A") || orderNumber.StartsWith("PUHM2A"))
            {
                // P-prefixed 2A codes. FrontDivisionsForPU2A gets the widths 359 and 287 plus 38
                // as its second argument.
                return FrontDivisionsForPU2A(new List<int> { 359, 287 }, 38);
            }

            // The PM forms use two 359 widths. PMU2A does not start with PU2A, so the check above
            // does not take these codes.
            if (orderNumber.StartsWith("PMU2A") || orderNumber.StartsWith("PMUH2A") || orderNumber.StartsWith("PMSP2A") || orderNumber.StartsWith("PMUIS2A") || orderNumber.StartsWith("PMUHM2A"))
            {
                return FrontDivisionsForPU2A(new List<int> { 359, 359 }, 38);
            }

            if (orderNumber.StartsWith("MU2A"))
            {
                // MU2A gets a 359 width followed by a 431 width.
                return FrontDivisionsForDoors(new List<int> { 359, 431 });
            }

            // TG45 and TG60 call AddEquipment and SetShapeParameters with "h" and 724 before a
            // layout is chosen. Every code in this branch gets these edits, including the one-door
            // case.
            if (orderNumber.StartsWith("TG45") || orderNumber.StartsWith("TG60"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                // The local width was read earlier and is not refreshed by this call, so the code
                // after it in this method does not see 724 through that variable.
                idmObject.BasicProfile.SetShapeParameters("h", 724, false);
                // Only the two -03 codes get two 287 widths; every other TG45 or TG60 code gets
                // one 576 door.
                if (orderNumber == "TG60-03" || orderNumber == "TG45-03") // Uzavreny sklon
                {
                    return FrontDivisionsForU(new List<int> { 287, 287 }, 2, 0, 1, 0, 0);
                }
                else
                {
                    return FrontDivisionsForOneDoor(576, 0, 0);
                }
            }

            // MTG codes pass 796 instead of 724. MTG60 and MTG60-03 are matched exactly, and any
            // other MTG code gets the two-segment layout at the end of the block.
            if (orderNumber.StartsWith("MTG"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                idmObject.BasicProfile.SetShapeParameters("h", 796, false);
                if (orderNumber == "MTG60")
                {
                    return FrontDivisionsForOneDoor(DefaultWidthM, 0, 0);
                }

                if (orderNumber == "MTG60-03") // Uzavreny sklon
                {
                    return FrontDivisionsForU(new List<int>
                        {
                            359,
                            287
                        }, 2, 0, 1, 0, 0);
                }

                // Two segments: a DefaultClearance segment of type
                // be_ft_zaoblena_dvirka_dilenska_mala and a 503 segment, with the remaining
                // integers passed to the Intermediate constructors as written.
                return FrontDivisionsForSegments(new List<Intermediate>
                {
                    new Intermediate(DefaultClearance, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 0, 0),
                    new Intermediate(503, 0, 0)
                });
            }

            // TV45 and TV60: suffix 02 gives a 576 plus DefaultClearance pair, suffix 03 gives
            // three cells, and any other ending gives one door 4 narrower than the shape width.
            if (orderNumber.StartsWith("TV45") || orderNumber.StartsWith("TV60"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                if (orderNumber.EndsWith("02"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int> { 576, DefaultClearance }, 2, 2, 1, 0, 0);
                }

                if (orderNumber.EndsWith("03"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int>
                            {
                                287,
                                287,
                                DefaultClearance
                            }, 3, 2, 1, 0, 0);
                }

                // With "h" read as 724, the door is (int)724 - 4 = 720. Unlike the TG branch, "h"
                // is not changed here.
                return FrontDivisionsForOneDoor((int)width - 4, 2, 0);
            }

            // LTV45 and LTV60 are matched exactly and use two 359 widths.
            if (orderNumber == "LTV45" || orderNumber == "LTV60")
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                return
                    FrontDivisionsForU(new List<int> { 359, 359 }, 2, 2, 1, 0, 0);
            }

            // MTV follows the TV rules, with DefaultWidthM and 359 as the first widths.
            if (orderNumber.StartsWith("MTV"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                if (orderNumber.EndsWith("02"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int> { DefaultWidthM, DefaultClearance }, 2, 2, 1, 0, 0);
                }

                if (orderNumber.EndsWith("03"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int>
                            {
                                359,
                                287,
                                DefaultClearance
                            }, 3, 2, 1, 0, 0);
                }

                return FrontDivisionsForOneDoor((int)width - 4, 2, 0);
            }

            // PMTV and PTV both call AddEquipment with the same type and then build one PU layout.
            // PMTV uses 758 and PTV uses 686, and each passes 38 and variant 0.
            if (orderNumber.StartsWith("PMTV"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                return
                    FrontDivisionsForPU(758, 38, 0);
            }

            if (orderNumber.StartsWith("PTV"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                return
                    FrontDivisionsForPU(686, 38, 0);
            }

            // MTUK60 and TUK60 give a two-cell layout, while the DT variants below give one door.
            if (orderNumber == "MTUK60")
            {
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            if (orderNumber == "TUK60")
            {
                return FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            if (orderNumber == "MTUKDT60")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }
            if (orderNumber == "TUKDT60")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }

            // MUHTDT, MUIS2I and MUVADT are matched as prefixes, so any longer code that begins
            // with them lands in these branches.
            if (orderNumber.StartsWith("MUHTDT"))
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }

            if (orderNumber.StartsWith("MUIS2I"))
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }

            if (orderNumber.StartsWith("MUVADT"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            // MUA2K15 must be compared before the MUA2 prefix below, which would otherwise give it
            // the plain FrontDivisionsForDoors layout.
            if (orderNumber == "MUA2K15")
            {
                // One division wrapping a cell made by CreateFrontCell: number 1, width
                // DefaultDoorWidthM, then 2, 201 and 2 as further arguments.
                return NewOneDivisionInstance(DefaultDoorWidthM, CreateFrontCell(1, DefaultDoorWidthM, 2, 201, 2));
            }

            if (orderNumber.StartsWith("MUA2"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            // PMUA2, PMUAAB and PMUAI get a single 758 width through FrontDivisionsForPU2A. They
            // do not start with MUA2, MUAAB or MUAI, so the unprefixed checks do not take them.
            if (orderNumber.StartsWith("PMUA2"))
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            if (orderNumber.StartsWith("MUAAB"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            if (orderNumber.StartsWith("PMUAAB"))
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            if (orderNumber.StartsWith("MUAI"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            if (orderNumber.StartsWith("PMUAI"))
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            // MUDADT15 and MUDADT30 are matched exactly and differ: 15 builds its cell with
            // CreateFrontCell like MUA2K15, while 30 uses FrontDivisionsForDoors.
            if (orderNumber == "MUDADT15")
            {
                return NewOneDivisionInstance(DefaultDoorWidthM, CreateFrontCell(1, DefaultDoorWidthM, 2, 201, 2));
            }
            if (orderNumber == "MUDADT30")
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }
            // PMU2ISI uses the PU builder with width 758 and variant 0.
            if (orderNumber.StartsWith("PMU2ISI"))
            {
                return FrontDivisionsForPU(758, 38, 0);
            }

            if (orderNumber.StartsWith("MUDTAWK"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            // The exact WA and SA codes: the MU60 pair gets two cells with appearance variant 2,
            // and the DT forms below get one door.
            if (orderNumber == "MU60WA" || orderNumber == "MU60SA")
            {
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 2, 0);
            }

            if (orderNumber == "MUDT60WA" || orderNumber == "MUDT60SA")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 2);
            }

            // UDTAWK45 and UDTAWK60 get one DefaultDoorWidth door.
            if (orderNumber == "UDTAWK45" || orderNumber == "UDTAWK60")
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
            }

            if (orderNumber == "UDT60SA" || orderNumber == "UDT60WA")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 2);
            }

            if (orderNumber == "U60SA" || orderNumber == "U60WA")
            {
                return FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, 2, 0);
            }

            // Several MLU 2A prefixes share two DefaultWidthM50 widths. MLUE2A and MLUH2A also
            // call SetShapeParameters with "h", 796 and true, whereas the TG and MTG branches pass
            // false.
            if (orderNumber.StartsWith("MLUIS2A"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            if (orderNumber.StartsWith("MLU2A"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            if (orderNumber.StartsWith("MLUE2A"))
            {
                idmObject.BasicProfile.SetShapeParameters("h", 796, true);
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            if (orderNumber.StartsWith("MLUH2A"))
            {
                idmObject.BasicProfile.SetShapeParameters("h", 796, true);
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            if (orderNumber.StartsWith("MLUHM2A"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            if (orderNumber.StartsWith("MLSP2A"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM50, DefaultWidthM50 });
            }

            // PUP has two layouts: codes ending in "-2" get a four-cell division, and all other
            // PUP codes get a 686 door plus a 38 light cell.
            if (orderNumber.StartsWith("PUP"))
            {
                // POZOR! Existuji dve moznosti, jejichz kody se lisi kodem SW dvirek.
                if (orderNumber.EndsWith("-2"))
                { // Dolni pant lepi, horni skoba
                    // The cells in order are a 359 door from NewFrontCell(1), a 40 cell of type
                    // be_ft_nahodna_stojka_s_vyrezem, a 287 cell appended with AppendFrontCell,
                    // and a 38 cell of the same stojka type.
                    IDMFrontDivisions divisions = NewOneDivisionInstance(359, NewFrontCell(1));
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AddFrontCell(division, 40, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    AppendFrontCell(division, 287);
                    AddFrontCell(division, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);

                    return divisions;
                }

                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(686, NewFrontCell(1));
                // Here the light cell is passed as a ready IDMFrontCell from GetLightFrontCell(2)
                // instead of as a cell type.
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, GetLightFrontCell(2));

                return frontDivisions;
            }

            // TRV layouts come from FrontDivisionsForTRV. A null result is not returned, so the
            // chain moves on to the next checks.
            if (orderNumber.StartsWith("TRV"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsForTRV(orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            // PMTRV and PTRV work the same way through FrontDivisionsForPTRV.
            if (orderNumber.StartsWith("PMTRV") || orderNumber.StartsWith("PTRV"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsForPTRV(orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            // These two codes set the be_vzhled_dvirek_specialni_malovany appearance on the
            // object, then build one DefaultDoorWidthM door.
            if (orderNumber == "MUDT45A2K" || orderNumber == "MUDT60A4K")
            {
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForDoors(new List<int>{DefaultDoorWidthM});
            }
            if (orderNumber == "MUDT602WK" || orderNumber == "MUDT602SR")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }

            if (orderNumber == "MU602WK" || orderNumber == "MU602SR")
            {
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            // MUD30 passes 21 as the second integer to FrontDivisionsForU, where the other MU
            // two-cell codes pass 1 or 2.
            if (orderNumber == "MUD30")
            {
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 21, 1, 2, 0);
            }

            if (orderNumber.StartsWith("MUDT"))
            {
                // Builds MUDT20 to MUDT120 in steps of 10 with their T34 forms, plus MUDT45 and
                // MUDT45T34: 24 codes. The MUDT codes handled earlier (the A2K/A4K pair,
                // 602WK/602SR and 60WA/60SA) never get here.
                List<string> mudtList = new List<string>();
                for (int h = 2; h <= 12; h++)
                {
                    mudtList.Add("MUDT" + h + "0");
                    mudtList.Add("MUDT" + h + "0T34");
                }
                mudtList.Add("MUDT45");
                mudtList.Add("MUDT45T34");
                if (mudtList.Contains(orderNumber))
                {
                    // trimCountEnd removes "MUDT" and, for T34 codes, the suffix as well: "MUDT90"
                    // gives Substring(4, 2) = "90", and "MUDT120T34" gives Substring(4, 3) =
                    // "120".
                    int trimCountEnd = 4;
                    if (orderNumber.EndsWith("T34"))
                        trimCountEnd = 7;
                    int height = Convert.ToInt32(orderNumber.Substring(4, orderNumber.Length - trimCountEnd));
                    // Heights over 60 get FrontDivisionsForMUD with height / 2 * 10 (90 gives 450,
                    // 120 gives 600). Heights of 60 and below, including 45, get one door.
                    if (height > 60)
                        return FrontDivisionsForMUD(DefaultDoorWidthM, height / 2 * 10, idmObject.Hinge, 0, 2);
                    return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 2);
                }
            }

            if (orderNumber.StartsWith("PMUBT"))
            {
                // Everything after "PMUBT" must be digits, otherwise Convert.ToInt32 throws
                // FormatException. PMUBT90 gives 90 and therefore 450, while codes up to 60 use
                // the plain PU layout.
                int height = Convert.ToInt32(orderNumber.Substring(5, orderNumber.Length - 5));
                if (height > 60)
                {
                    // -1 is passed where the non-P codes pass 0, and afterwards a 38
                    // be_ft_nahodna_stojka_s_vyrezem cell is added after the builder's cells.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(758, height / 2 * 10, idmObject.Hinge, -1, 2);
                    AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    return frontDivisions;
                }
                else
                    return FrontDivisionsForPU(758, 38, 2);
            }

            // MUHB60 is matched exactly and uses FrontDivisionsForMUH.
            if (orderNumber == "MUHB60")
            {
                return
                    FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
            }

            if (orderNumber.StartsWith("PMU2SA") || orderNumber.StartsWith("PMUH2SA"))
            {
                // PMU2SA and PMUH2SA get three widths: 359, 178 and 178.
                return FrontDivisionsForPU2A(new List<int> { 359, 178, 178 }, 38);
            }

            // PMU codes are checked against two generated lists. A PMU code in neither list
            // continues down the chain, where PMUE, PMUIS, PMUHT and similar codes are handled.
            if (orderNumber.StartsWith("PMU"))
            {
                // PMU20 to PMU60, their T34 forms, PMU45 and PMU45T34 make 12 codes, all given the
                // same 758 PU layout.
                List<string> puList = new List<string>();
                for (int h = 2; h <= 6; h++)
                {
                    puList.Add("PMU" + h + "0");
                    puList.Add("PMU" + h + "0T34");
                }
                puList.Add("PMU45");
                puList.Add("PMU45T34");
                if (puList.Contains(orderNumber))
                {
                    return FrontDivisionsForPU(758, 38, 2);
                }

                puList = new List<string> { "PMU80", "PMU90", "PMU100", "PMU120" };
                if (puList.Contains(orderNumber))
                {
                    // For PMU80 to PMU120 the number after "PMU" is halved and scaled: PMU100
                    // gives 500.
                    int height = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 3)) / 2 * 10;
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(758, height, idmObject.Hinge, -1, 2);
                    AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("PU2SA") || orderNumber.StartsWith("PUH2SA"))
            {
                // PU2SA and PUH2SA get 359 followed by two DefaultClearance widths.
                return FrontDivisionsForPU2A(new List<int> { 359, DefaultClearance, DefaultClearance }, 38);
            }

            // 21 exact PU-family codes: six PU, five PUIS, three PSP, five PU T34 forms and two
            // PUHT.
            if (new List<string>
                {
                    "PU20", "PU30", "PU40", "PU45", "PU50", "PU60",
                    "PUIS30", "PUIS40", "PUIS45", "PUIS50", "PUIS60",
                    "PSP45", "PSP50", "PSP60",
                    "PU30T34", "PU40T34", "PU45T34", "PU50T34", "PU60T34",
                    "PUHT20", "PUHT30"
                }.Contains(orderNumber))
            {
                // The variant starts at 2; PUIS codes get 1, and PSP and PUHT codes get 0. No code
                // matches both prefix tests.
                int frontAppearanceVariant = 2;
                if (orderNumber.StartsWith("PUIS"))
                {
                    frontAppearanceVariant = 1;
                }

                if (orderNumber.StartsWith("PSP") || orderNumber.StartsWith("PUHT"))
                {
                    frontAppearanceVariant = 0;
                }

                return FrontDivisionsForPU(686, 38, frontAppearanceVariant);
            }

            // USAI and MUSAI are separate prefixes, because MUSAI does not start with USAI.
            if (orderNumber.StartsWith("USAI"))
            {
                return FrontDivisionsForDoors(new List<int> { 576, DefaultClearance });
            }

            if (orderNumber.StartsWith("MUSAI"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultWidthM, DefaultClearance });
            }

            // MUIS with exactly six characters, such as MUIS30. Longer MUIS codes fall through.
            if (orderNumber.StartsWith("MUIS") && orderNumber.Length == 6)
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 1);
            }

            if (orderNumber.StartsWith("UBAI"))
            {
                // UBAI uses FrontDivisionsForUBA with a 576 first width and DefaultClearance.
                return FrontDivisionsForUBA(576, DefaultClearance);
            }

            if (orderNumber.StartsWith("UHM2A"))
            {
                // UHM2A gets two 287 widths, then a DefaultClearance cell appended to the first
                // division.
                IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("LUHM2A"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, 359 });
            }

            if (orderNumber.StartsWith("UHS2A"))
            {
                return FrontDivisionsForDoors(new List<int> { 287, 287, DefaultClearance });
            }

            // SPAA followed by a digit: suffix 01 gives one door and any other suffix gives the
            // UBA layout. SPAADT has a letter at index 4 and is left for its own check further
            // down.
            if (orderNumber.StartsWith("SPAA") && char.IsDigit(orderNumber[4]))
            {
                if (orderNumber.EndsWith("01"))
                {
                    return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
                }

                return FrontDivisionsForUBA(576, DefaultClearance);
            }

            // MSPAA followed by a digit, except codes ending in 04. Those skip this branch and are
            // taken later by the general MSPA check, which also calls AddEquipment twice.
            if (orderNumber.StartsWith("MSPAA") && char.IsDigit(orderNumber[5]) && !orderNumber.EndsWith("04"))
            {
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForUBA(DefaultWidthM, DefaultClearance);
            }

            if (orderNumber.StartsWith("PSPAA"))
            {
                // PSPAA and the two exact PU codes below get a single 686 width.
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            if (orderNumber == "PUHAI60" || orderNumber == "PUISAK30")
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            // PMSPAA calls AddEquipment twice and sets the be_vzhled_dvirek_specialni_malovany
            // appearance before building one 758 width.
            if (orderNumber.StartsWith("PMSPAA"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                AddEquipment(idmObject, IDMEquipmentTypes.be_oboustranny_tech_kanal);

                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            if (new List<string> { "MUS30", "MUS40", "MUS45", "MUS50", "MUS60", "MUS30T34", "MUS40T34", "MUS45T34", "MUS50T34", "MUS60T34" }.Contains(orderNumber))
            {
                // Ten exact MUS codes share the US layout with a DefaultWidthM width.
                return FrontDivisionsForUS(DefaultWidthM, DefaultClearance, 1, 1);
            }

            if (new List<string> { "MU20", "MU30", "MU40", "MU45", "MU50", "MU60" }.Contains(orderNumber))
            {
                // Six exact MU codes get two cells through FrontDivisionsForU with appearance
                // variant 1.
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 1, 0);
            }

            if (new List<string> { "MU80", "MU90", "MU100", "MU120" }.Contains(orderNumber))
            {
                // speci. uzavreny sklon
                int specialWidthStraight = Convert.ToInt32(orderNumber.Substring(2, orderNumber.Length - 2)) / 2 * 10;
                // MU80 to MU120 use the number after "MU", halved and scaled: MU90 gives 450, and
                // the value goes to FrontDivisionsForLU with the object's hinge.
                return
                    FrontDivisionsForLU(
                        new List<int> { DefaultWidthM, DefaultClearance }, specialWidthStraight, idmObject.Hinge, 1, 0, 2);
            }

            // MU codes of seven characters ending in 0T34 (MU30T34 to MU60T34), plus MU45T34,
            // which ends in 5T34 and is listed separately.
            if ((orderNumber.StartsWith("MU") &&
                 orderNumber.EndsWith("0T34") &&
                 orderNumber.Length == 7) ||
                orderNumber == "MU45T34")
            {
                return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, 1, 1, 2, 0);
            }

            if (new List<string> {
                    "US80", "US90", "US100", "US120", "US80TK", "US90TK", "US100TK", "US120TK" }.Contains(orderNumber))
            {
                // ... TK - konstrukce s toletkou - volne posuvna posta + vyserovani pod toaletkou => posunuti kridel o 50mm....
                string newOrderNumber = orderNumber.Replace("TK", string.Empty);
                // TK is removed before parsing, so US90 and US90TK both read 90 and give 450.
                int inv = Convert.ToInt32(newOrderNumber.Substring(2, newOrderNumber.Length - 2)) / 2 * 10;

                // FrontDivisionsForSPS gets 576, DefaultClearance, the scaled height, 1, the
                // literal hinge "N", 0 and two false flags; the object's hinge is not used.
                return FrontDivisionsForSPS(576, DefaultClearance, inv, 1, "N", 0, false, false);
            }

            if (new List<string> {
                    "MUS80", "MUS90", "MUS100", "MUS120" }.Contains(orderNumber))
            {
                // MUS80 to MUS120 use the number after "MUS": MUS120 gives 600.
                int inv = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 3)) / 2 * 10;

                return FrontDivisionsForSPS(DefaultWidthM, DefaultClearance, inv, 1, "N", 0, false, false);
            }

            if (orderNumber.StartsWith("SPS") || orderNumber.StartsWith("MSPS"))
            {
                // The offset skips the prefix, so "SPS90" reads 90 and "MSPS100" reads 100, giving
                // 450 and 500. The width is 576 for SPS and DefaultWidthM for MSPS. MSPS does not
                // start with SPS, so the two tests tell the prefixes apart.
                int offset = orderNumber.StartsWith("SPS") ? 3 : 4;
                int spsWidth = orderNumber.StartsWith("SPS") ? 576 : DefaultWidthM;
                int height = Convert.ToInt32(orderNumber.Substring(offset, orderNumber.Length - offset)) / 2 * 10;
                // The hinge and both flags come from the object: the flags are isRightHinged and
                // its negation.
                return FrontDivisionsForSPS(spsWidth, DefaultClearance, height, 0, idmObject.Hinge, 0, isRightHinged, !isRightHinged);
            }

            if (orderNumber == "UH60")
            {
                // UH60 gets a DefaultSmallWidth door, followed by a recess cell of 600 appended
                // through AppendRecessCell.
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(DefaultSmallWidth, NewFrontCell(1));
                AppendRecessCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 600);
                return frontDivisions;
            }

            if (orderNumber == "PUH60" || orderNumber == "PMUH60")
            {
                IDMFrontDivisions frontDivisions = new IDMFrontDivisions();
                IDMFrontGroup frontGroup = new IDMFrontGroup { FRONT_GROUP_NO = 0 };
                IDMFrontDivision frontDivision = new IDMFrontDivision();
                // PUH60 and PMUH60 get three stacked Z segments. The middle one is 96 for PUH60
                // and 168 for PMUH60, and the bracketed numbers match cells 1 to 3.
                string widthOnSide = orderNumber == "PUH60" ? "96" : "168";
                // The definition is assigned here, not appended with += as in the HR branches.
                frontDivision.FRONT_DIVISION_DEF = $"Z{DefaultUpDownWidth}[1]Z{widthOnSide}[2]Z{38}[3]";
                frontDivision.FRONT_CELL.Add(GetFrontCell(1));
                frontDivision.FRONT_CELL.Add(NewFrontCell(2));
                frontDivision.FRONT_CELL.Add(GetLightFrontCell(3));
                frontGroup.FRONT_DIVISION.Add(frontDivision);
                frontDivisions.FRONT_GROUP.Add(frontGroup);

                return frontDivisions;
            }

            if (orderNumber == "MUH60-01")
            {
                // MUH60-01 and UH60-01 get one GetFrontCell(1) cell of DefaultDoorWidthM or
                // DefaultDoorWidth.
                return NewOneDivisionInstance(DefaultDoorWidthM, GetFrontCell(1));
            }
            if (orderNumber == "UH60-01")
            {
                return NewOneDivisionInstance(DefaultDoorWidth, GetFrontCell(1));
            }
            if (orderNumber == "UH60-02" || orderNumber == "PUH60-02") //UH60 s madlem
            {
                // UH60-02 and PUH60-02: madloPodshrabim is 22 for the P code and 60 otherwise. The
                // builder gets 62, 597 and that value.
                bool isPUH = orderNumber.StartsWith("P");
                int madloPodshrabim = isPUH ? 22 : 60;
                IDMFrontDivisions frontDivisions = FrontDivisionsForUH60WithMadlo(62, 597, madloPodshrabim);
                // The P code then gets a fourth 38 Z segment and a light cell, appended to the
                // definition and to the cell list together; both use the number 4.
                if (isPUH)
                {
                    IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    division.FRONT_DIVISION_DEF += $"Z{38}[{4}]";
                    division.FRONT_CELL.Add(GetLightFrontCell(4));
                }
                return frontDivisions;
            }

            if (orderNumber == "UHS60")
            {
                // UHS60 and UHA60450-01 use the UHS builder, with (DefaultSmallWidth, 600) and
                // (258, 459).
                return FrontDivisionsForUHS(DefaultSmallWidth, 600);
            }

            if (orderNumber == "UHA60450-01")
            {
                return FrontDivisionsForUHS(258, 459);
            }
            if (orderNumber == "MUH60-04")
            {
                // MUH60-04 uses the handle builder with DefaultClearance, 600 and 47.
                return FrontDivisionsForUH60WithMadlo(DefaultClearance, 600, 47);
            }
            if (orderNumber == "MUH60-02" || orderNumber == "PMUH60-02") //UH60 s madlem
            {
                // MUH60-02 and PMUH60-02 follow the UH60-02 pattern with 100 and 591;
                // madloPodshrabim is 62 for P and 100 otherwise.
                bool isPUH = orderNumber.StartsWith("P");
                int madloPodshrabim = isPUH ? 62 : 100;
                IDMFrontDivisions frontDivisions = FrontDivisionsForUH60WithMadlo(100, 591, madloPodshrabim);
                if (isPUH)
                {
                    IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    division.FRONT_DIVISION_DEF += $"Z{38}[{4}]";
                    division.FRONT_CELL.Add(GetLightFrontCell(4));
                }
                return frontDivisions;
            }

            if (orderNumber == "UHS90")
            {
                // Corner-shelf codes: each exact code passes its own three integers to
                // FrontDivisionsForCornerShelf.
                return FrontDivisionsForCornerShelf(DefaultClearance, 485, 92);
            }

            if (orderNumber == "UHA60380")
            {
                return FrontDivisionsForCornerShelf(287, 389, 43);
            }

            if (orderNumber == "MUHS60-04")
            {
                return FrontDivisionsForCornerShelf(DefaultClearance, 604, 45);
            }

            if (orderNumber == "MUHA60380")
            {
                return FrontDivisionsForCornerShelf(359, 389, 43);
            }
            if (orderNumber == "MUHA60450")
            {
                return FrontDivisionsForCornerShelf(287, 459, 45);
            }
            if (orderNumber == "PUHS60380")
            {
                // PUHS codes pass DefaultClearance and the listed values; PMUHS60450 passes 178
                // and DefaultSmallWidth.
                return FrontDivisionsForPUHS(DefaultClearance, 389, 154);
            }
            if (orderNumber == "PUHS60450")
            {
                return FrontDivisionsForPUHS(DefaultClearance, 459, 84);
            }

            if (orderNumber == "PUHS90")
            {
                return FrontDivisionsForPUHS(DefaultClearance, 489, 54);
            }
            if (orderNumber == "PMUHS60450")
            {
                return FrontDivisionsForPUHS(178, 459, DefaultSmallWidth);
            }

            if (orderNumber.StartsWith("UHAI"))
            {
                // UHAIDT is also a UHAI prefix, so it is tested first inside the block; all other
                // UHAI codes get the UBA layout.
                if (orderNumber.StartsWith("UHAIDT"))
                {
                    return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
                }

                return FrontDivisionsForUBA(576, DefaultClearance);
            }

            // UHB60 uses FrontDivisionsForMUH with a 576 width.
            if (orderNumber == "UHB60")
            {
                return FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
            }

            if (orderNumber.StartsWith("UHTDT"))
            {
                // UHTDT codes get one DefaultDoorWidth door.
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }

            // hinge is read once here, and the CreateHinges calls and many later branches pass
            // this local value. The only branch above that sets idmObject.Hinge returns before
            // this point.
            string hinge = idmObject.Hinge;
            // CreateHinges is tried with the keys "58", "72" and "94" in that order. The first
            // non-null result is returned, and if all three are null the chain continues.
            IDMFrontDivisions hingeDivisions = CreateHinges("58", orderNumber, hinge);
            if (hingeDivisions != null)
            {
                return hingeDivisions;
            }

            hingeDivisions = CreateHinges("72", orderNumber, hinge);
            if (hingeDivisions != null)
            {
                return hingeDivisions;
            }

            hingeDivisions = CreateHinges("94", orderNumber, hinge);
            if (hingeDivisions != null)
            {
                return hingeDivisions;
            }

            if (new List<string> { "HFLH6058", "HFLH6072", "HFLH6094" }.Contains(orderNumber))
            {
                // HFLH60 with three heights: AddEquipment is called with be_podnozkovy_lem, the
                // last two characters become the height key, and one door is built with its
                // looked-up width, 11 and colour 0.
                AddEquipment(idmObject, IDMEquipmentTypes.be_podnozkovy_lem);
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                Dictionary<string, (int Width, int Color)> hightAndWidthsAndColors = GetHeightWidthAndColorForHG(new List<string> { height });

                return FrontDivisionsForOneDoor(hightAndWidthsAndColors[height].Width, 11, 0);
            }

            // FrontDivisionsForStav gets the code and the hinge; a null result lets the chain
            // continue.
            hingeDivisions = FrontDivisionsForStav(orderNumber, hinge);
            if (hingeDivisions != null)
            {
                return hingeDivisions;
            }
            // H2TB9072 uses MUD with 450 and 10, while H2TB6072 gets one door.
            if (orderNumber == "H2TB9072")
            {
                return FrontDivisionsForMUD(DefaultDoorWidth, 450, hinge, 10, 2);
            }
            if (orderNumber == "H2TB6072")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 11, 2);
            }
            if (orderNumber.StartsWith("UBT"))
            {
                // The number after "UBT" is halved and scaled: 80 gives 400, which meets the >=
                // 400 test and selects MUD. 75 gives 370 and 60 gives 300, and both of those get
                // one door.
                int height = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 3)) / 2 * 10;
                if (height >= 400)
                {
                    return FrontDivisionsForMUD(DefaultDoorWidth, height, hinge, 0, 2);
                }
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 2);
            }

            if (orderNumber.StartsWith("MUBT"))
            {
                // MUBT uses the same threshold with DefaultDoorWidthM: MUBT90 gives 450 and MUD.
                int height = Convert.ToInt32(orderNumber.Substring(4, orderNumber.Length - 4)) / 2 * 10;
                if (height >= 400)
                {
                    return FrontDivisionsForMUD(DefaultDoorWidthM, height, hinge, 0, 2);
                }
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 2);
            }

            if (new List<string>
            {
                "H2T6058", "HFLH2T6058",
                "H2T6072", "HFLH2T6072",
                "H2T6094", "HFLH2T6094"
            }.Contains(orderNumber))
            {
                // Six exact H2T and HFLH2T codes; the last two characters are kept as a string for
                // GetHeightOfDivision.
                string gdHeightDivision = orderNumber.Substring(orderNumber.Length - 2, 2);
                // dm65 is 0 for HFLH2T codes. H2T codes get 1 for 58, 2 for 72 and 3 for 94.
                int dm65 = orderNumber.StartsWith("H2T") ? 1 : 0;
                if (dm65 > 0)
                {
                    if (orderNumber.EndsWith("72"))
                    {
                        dm65 = 2;
                    }
                    else if (orderNumber.EndsWith("94"))
                    {
                        dm65 = 3;
                    }
                }

                // The height-derived width, a fixed 300 and 10 go to FrontDivisionsForMUD, with
                // dm65 as the last argument.
                return FrontDivisionsForMUD(GetHeightOfDivision(gdHeightDivision), 300, hinge, 10, dm65);
            }

            if (new List<string> { "PU80", "PU90", "PU100", "PU120", "PSP80", "PSP90", "PSP100" }.Contains(orderNumber))
            {
                // PSP codes skip three characters and PU codes two, so PSP90 and PU90 both read 90
                // and give 450. The appearance is 2 for PU and 0 for PSP.
                int offset = orderNumber.StartsWith("PSP") ? 3 : 2;
                int heightOfCarcase = Convert.ToInt32(orderNumber.Substring(offset, orderNumber.Length - offset)) / 2 * 10;
                int appearance = orderNumber.StartsWith("PU") ? 2 : 0;
                // -1 is passed as in the other P layouts. Afterwards a 38 Z segment and a light
                // cell numbered 3 are appended to the first division.
                IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(686, heightOfCarcase, hinge, -1, appearance);
                IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                frontDivision.FRONT_DIVISION_DEF += $"Z{38}[{3}]";
                frontDivision.FRONT_CELL.Add(GetLightFrontCell(3));

                return frontDivisions;
            }

            if (orderNumber.StartsWith("ARV") || orderNumber.StartsWith("AARV"))
            {
                // ARV and AARV: a SortedList maps 114 to 2 and 128 to 3 and is passed with the
                // code to the FrontDivisionsForARV overload that takes a dictionary.
                SortedList<int, int> formulaDictionary = new SortedList<int, int>();
                formulaDictionary.Add(114, 2);
                formulaDictionary.Add(128, 3);
                return FrontDivisionsForARV(orderNumber, formulaDictionary);
            }

            // Contains rather than StartsWith, so any code holding UARV lands here. Codes with a
            // leading M get 796, and all others get 724.
            if (orderNumber.Contains("UARV"))
            {
                return FrontDivisionsForARV(orderNumber.StartsWith("M") ? 796 : 724, 2);
            }

            // Contains("ARO") matches ARO anywhere in the code. The variant is 2 by default and 3
            // for codes ending in 150 or 143, with or without T46. A T46 ending also selects
            // be_ft_otevrene_ARO instead of be_ft_plne_ARO.
            if (orderNumber.Contains("ARO"))
            {
                int variant = 2;
                if (orderNumber.EndsWith("150") || orderNumber.EndsWith("150T46"))
                {
                    variant = 3;
                }
                else if (orderNumber.EndsWith("143") || orderNumber.EndsWith("143T46"))
                {
                    variant = 3;
                }
                IDMFrontCellTypes frontCellType = orderNumber.EndsWith("T46") ? IDMFrontCellTypes.be_ft_otevrene_ARO : IDMFrontCellTypes.be_ft_plne_ARO;
                // A single cell numbered 1 carries the type and the variant in PARAMETER_1 and
                // spans the truncated shape width.
                IDMFrontCell frontCell = new IDMFrontCell
                {
                    FRONT_CELL_NO = 1,
                    FRONT_TYPE = (int)frontCellType,
                    PARAMETER_1 = variant
                };

                return NewOneDivisionInstance((int)width, frontCell);
            }

            // HGVS and HVS are also matched with Contains. HGVS has V at index 2, so the HG-digit
            // check at the top does not take it. The appearance set here depends on whether the
            // code starts with HG.
            if (orderNumber.Contains("HGVS") || orderNumber.Contains("HVS"))
            {
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)(orderNumber.StartsWith("HG") ? IDMFrontAppearanceTypes.be_vzhled_dvirek_jednoduchy_zkoseny : IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_dle_vyroby_dvirek);
                return GetFrontDivisionsForGGandGW(orderNumber);
            }

            if (orderNumber.StartsWith("GWM"))
            {
                // GWM layouts come from FrontDivisionsForGWM, which also receives the object; its
                // result is returned even when it is null.
                return FrontDivisionsForGWM(idmObject, orderNumber);
            }

            // UFR anywhere in the code: codes starting with M get 796 and 4, others 724 and 3.
            if (orderNumber.Contains("UFR"))
            {
                bool isMirroredCarcase = orderNumber.StartsWith("M");
                return FrontDivisionsForARV(isMirroredCarcase ? 796 : 724, isMirroredCarcase ? 4 : 3);
            }

            if (orderNumber.StartsWith("HFR"))
            {
                // HFR maps heights 58, 72 and 94 to 2, 3 and 4 for the dictionary overload of
                // FrontDivisionsForARV.
                SortedList<int, int> hfrDictionary = new SortedList<int, int>();
                hfrDictionary.Add(58, 2);
                hfrDictionary.Add(72, 3);
                hfrDictionary.Add(94, 4);
                return FrontDivisionsForARV(orderNumber, hfrDictionary);
            }

            // && binds tighter than ||, so the test reads as (HK with a digit at 2) or (LHK with a
            // digit at 3) or (PHK with a digit at 3). Each index is read only after its prefix has
            // matched. PHK is tested here, before the general PH check further down.
            if (orderNumber.StartsWith("HK") && char.IsDigit(orderNumber[2]) || orderNumber.StartsWith("LHK") && char.IsDigit(orderNumber[3]) || orderNumber.StartsWith("PHK") && char.IsDigit(orderNumber[3]))
            {
                string HK = "HK";
                if (orderNumber.StartsWith("LHK"))
                {
                    HK = "LHK";
                }
                else if (orderNumber.StartsWith("PHK"))
                {
                    HK = "PHK"; // P = Providencni
                }
                // Only heights 29 and 36 are requested. The foreach runs over whatever the lookup
                // returns, so a height it leaves out produces no codes.
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "29", "36" });
                List<string> HKList = new List<string>();
                foreach (var item in heightAccordingToHHK)
                {
                    // For each height key, the numbers 30 to 100 in steps of 10 and 45 are
                    // combined with and without T56, giving for example "HK6029", "HK6029T56" and
                    // "HK4536": 18 codes per height.
                    for (int i = 3; i <= 10; i++)
                    {
                        HKList.Add(HK + i + "0" + item.Key);
                        HKList.Add(HK + i + "0" + item.Key + "T56");
                    }
                    HKList.Add(HK + 45 + item.Key);
                    HKList.Add(HK + 45 + item.Key + "T56");
                }

                if (HKList.Contains(orderNumber))
                {
                    // The height comes before T56 when that suffix is present: "HK6029T56" gives
                    // Substring(9 - 5, 2) = "29", and "HK6029" gives Substring(6 - 2, 2) = "29".
                    int trimCountEnd = orderNumber.EndsWith("T56") ? 5 : 2;
                    string height = orderNumber.Substring(orderNumber.Length - trimCountEnd, 2);
                    return FrontDivisionsForOneDoor(heightAccordingToHHK[height].Width, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 12, heightAccordingToHHK[height].Color, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
                }
            }

            // HKG codes ending in FR use only height 29 and the numbers 60 to 100. The height sits
            // four characters before the end, so "HKG8029FR" gives "29". HKG has G at index 2, so
            // the HK-digit check above did not take it.
            if (orderNumber.StartsWith("HKG") && orderNumber.EndsWith("FR"))
            {
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "29" });
                List<string> HKGList = new List<string>();
                foreach (var item in heightAccordingToHHK)
                {
                    for (int i = 6; i <= 10; i++)
                    {
                        HKGList.Add("HKG" + i + "0" + item.Key + "FR");
                    }
                }
                if (HKGList.Contains(orderNumber))
                {
                    string height = orderNumber.Substring(orderNumber.Length - 4, 2);
                    return FrontDivisionsForOneDoor(heightAccordingToHHK[height].Width, IDMFrontCellTypes.be_ft_zaoblena_dvirka_nadpolicova_malovana, 12, heightAccordingToHHK[height].Color, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
                }
            }

            if (orderNumber.StartsWith("HLFG") && orderNumber.EndsWith("02FR"))
            {
                // HLFG codes ending in -02FR with height 58. The height sits seven characters
                // before the end, so "HLFG6058-02FR" gives "58".
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "58" });
                List<string> HLFGList = new List<string>();
                foreach (var item in heightAccordingToHHK)
                {
                    for (int i = 6; i <= 10; i++)
                    {
                        HLFGList.Add("HLFG" + i + "0" + item.Key + "-02FR");
                    }
                }
                if (HLFGList.Contains(orderNumber))
                {
                    string height = orderNumber.Substring(orderNumber.Length - 7, 2);
                    // The two equal fixed doors share the looked-up width minus 2: a width of 576
                    // gives (576 - 2) / 2 = 287 each. Integer division drops a half when the width
                    // minus 2 is odd.
                    int fixDoorWith = (heightAccordingToHHK[height].Width - 2) / 2;
                    return FrontDivisionsFor2DoorsH(fixDoorWith, fixDoorWith, heightAccordingToHHK[height].Color, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla_hodnotovka_malovana, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
                }
            }

            if (orderNumber.StartsWith("LHLFG") && orderNumber.EndsWith("02FR"))
            {
                // LHLFG follows the same rule with height 72.
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "72" });
                List<string> HLFGList = new List<string>();
                foreach (var item in heightAccordingToHHK)
                {
                    for (int i = 6; i <= 10; i++)
                    {
                        HLFGList.Add("LHLFG" + i + "0" + item.Key + "-02FR");
                    }
                }
                if (HLFGList.Contains(orderNumber))
                {
                    string height = orderNumber.Substring(orderNumber.Length - 7, 2);
                    int fixDoorWith = (heightAccordingToHHK[height].Width - 2) / 2;
                    return FrontDivisionsFor2DoorsH(fixDoorWith, fixDoorWith, heightAccordingToHHK[height].Color, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla_hodnotovka_malovana, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
                }
            }

            if (orderNumber.StartsWith("PHLFG"))
            {
                // PHLFG accepts heights 58 and 72 with -02GR, -02FR and -01GR. The outer suffix
                // test sends other PHLFG codes down the chain without building the list.
                if (orderNumber.EndsWith("02GR") || orderNumber.EndsWith("01GR") || orderNumber.EndsWith("02FR"))
                {
                    Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "58", "72" });
                    List<string> PHLFGList = new List<string>();
                    foreach (var item in heightAccordingToHHK)
                    {
                        for (int i = 6; i <= 10; i++)
                        {
                            PHLFGList.Add("PHLFG" + i + "0" + item.Key + "-02GR");
                            PHLFGList.Add("PHLFG" + i + "0" + item.Key + "-02FR");
                            PHLFGList.Add("PHLFG" + i + "0" + item.Key + "-01GR");
                        }
                    }
                    if (PHLFGList.Contains(orderNumber))
                    {
                        string height = orderNumber.Substring(orderNumber.Length - 7, 2);
                        int fixDoorWith = (heightAccordingToHHK[height].Width - 2) / 2;
                        // A -01GR ending selects be_ft_svetlik_zrcadlove_vypln as the extra cell;
                        // both -02 endings use be_ft_svetlik_vitriny.
                        IDMFrontCellTypes additionalCell = orderNumber.EndsWith("01GR") ? IDMFrontCellTypes.be_ft_svetlik_zrcadlove_vypln : IDMFrontCellTypes.be_ft_svetlik_vitriny;
                        return FrontDivisionsFor2DoorsH(fixDoorWith, fixDoorWith, heightAccordingToHHK[height].Color, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla_hodnotovka_malovana, additionalCell); // jde o fixni dvirka
                    }
                }
            }

            // HGB and PHGB have a letter where the HG and PHG checks at the top need a digit, so
            // they arrive here. The first argument, named height, and the colour start at 576 and
            // 1 and change for 72 and 94 endings; any other ending keeps the defaults.
            if (orderNumber.StartsWith("HGB") || orderNumber.StartsWith("PHGB"))
            {
                int color = 1;
                int height = 576;
                if (orderNumber.EndsWith("72"))
                {
                    color = 2;
                    height = DefaultDoorWidth;
                }
                else if (orderNumber.EndsWith("94"))
                {
                    color = 3;
                    height = 936;
                }
                return FrontDivisionsForOneDoor(height, 11, color);
            }

            // ARV v imperialu
            if (orderNumber == "HRV3029" || orderNumber == "HRV3036" || orderNumber == "HRV6029" || orderNumber == "HRV6036")
            {
                // The last two digits are multiplied by 10 and 2 is added: "HRV3029" gives 292 and
                // "HRV6036" gives 362, passed with variant 0. These four exact codes must be
                // checked before the HRV prefix below, which would also take them.
                int valDoorCount = int.Parse(orderNumber.Substring(orderNumber.Length - 2, 2)) * 10 + 2;
                return FrontDivisionsForARV(valDoorCount, 0);
            }

            if (orderNumber.StartsWith("HRV") || orderNumber.StartsWith("HARV"))
            {
                // All other HRV and HARV codes use the dictionary overload, with 58 mapped to 1
                // and 72 to 2.
                SortedList<int, int> hrvDictionary = new SortedList<int, int>();
                hrvDictionary.Add(58, 1);
                hrvDictionary.Add(72, 2);
                return FrontDivisionsForARV(orderNumber, hrvDictionary);
            }

            if (orderNumber.StartsWith("SRV") || orderNumber.StartsWith("SARV"))
            {
                // The last three characters are parsed as n2, and the truncated shape width is
                // used. Values below DefaultSmallWidth give variant 2, 151 to 174 give 4 and
                // values over 175 give 5. Exactly 175, or a value that is at least
                // DefaultSmallWidth but at most 150, keeps 3.
                int n2 = Convert.ToInt32(orderNumber.Substring(orderNumber.Length - 3, 3));
                int arvShortcutWidth = (int)width;
                int frontAppearanceVariant = 3;
                if (n2 < DefaultSmallWidth)
                {
                    frontAppearanceVariant = 2;
                }
                else if (n2 > 150 && n2 < 175)
                {
                    frontAppearanceVariant = 4;
                }
                else if (n2 > 175)
                {
                    frontAppearanceVariant = 5;
                }
                return FrontDivisionsForARV((int)arvShortcutWidth, frontAppearanceVariant);
            }

            // UEList holds five number strings that the blocks below combine with various prefixes
            // and suffixes. None of those blocks changes the list itself.
            List<string> UEList = new List<string> { "9565", "10565", "11065", "11565", "12565" };
            // Every UE layout in this block sets Hinge to RightInsertCode or LeftInsertCode from
            // isRightHinged and passes 1 or 3 accordingly. UE codes in none of the five lists,
            // such as UE90 or UE80DH, continue down the chain to their exact checks.
            if (orderNumber.StartsWith("UE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("UE" + item);
                }
                // Plain UE codes such as "UE9565" use the US layout with 1 as the third argument.
                if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    return FrontDivisionsForUS(576, DefaultClearance, 1, isRightHinged ? 1 : 3);
                }

                List<string> UEList2 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList2.Add("UE" + item + "-03");
                }
                // UE codes ending in -03 force the appearance and get two 287 widths. A
                // DefaultClearance cell is then appended with an extra argument of 2.
                if (UEList2.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_dle_vyroby_dvirek;
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int> { 287, 287 }, 2, isRightHinged ? 1 : 3, 1, 1, 0);
                    AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance, 2);
                    return frontDivisions;
                }

                List<string> UEList3 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList3.Add("UEDT" + item);
                    UEList3.Add("UEDT" + item + "LM");
                }
                // UEDT codes also start with UE and are handled here; LM codes get colour 0 and
                // the rest get 2.
                if (UEList3.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    int color = orderNumber.EndsWith("LM") ? 0 : 2;
                    return FrontDivisionsForOneDoor(DefaultDoorWidth, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, isRightHinged ? 1 : 3, color, -1);
                }

                List<string> UEList4 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList4.Add("UE" + item + "DH");
                    UEList4.Add("UE" + item + "LM");
                }
                // DH and LM endings use the US layout with 0 where the plain UE codes pass 1.
                if (UEList4.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    return FrontDivisionsForUS(576, DefaultClearance, 0, isRightHinged ? 1 : 3);
                }

                List<string> UEList5 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList5.Add("UE" + item + "DH-03");
                    UEList5.Add("UE" + item + "LM-03");
                }
                // DH-03 and LM-03 repeat the -03 layout with appearance variant 0 instead of 1.
                if (UEList5.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_dle_vyroby_dvirek;
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int> { 287, 287 }, 2, isRightHinged ? 1 : 3, 1, 0, 0);
                    AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance, 2);
                    return frontDivisions;
                }
            }

            // LUE with the five numbers, with or without LM. An LM ending gives colour 0 and all
            // others give 2, passed as the appearance variant of two 359 widths.
            if (orderNumber.StartsWith("LUE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("LUE" + item);
                }
                foreach (var item in UEList)
                {
                    UEList1.Add("LUE" + item + "LM");
                }
                if (UEList1.Contains(orderNumber))
                {
                    int color = orderNumber.EndsWith("LM") ? 0 : 2;
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return FrontDivisionsForU(new List<int> { 359, 359 }, 2, isRightHinged ? 1 : 3, 1, color, 0);
                }
            }

            // MSPEDT with the five numbers gets one DefaultDoorWidthM door, and the hinge and
            // appearance are set as for the UE codes.
            if (orderNumber.StartsWith("MSPEDT"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("MSPEDT" + item);
                }
                if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return FrontDivisionsForOneDoor(DefaultDoorWidthM, isRightHinged ? 1 : 3, 0);
                }
            }

            // MSPE with the five numbers gets a DefaultWidthM plus DefaultClearance pair with the
            // same hinge and appearance edits.
            if (orderNumber.StartsWith("MSPE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("MSPE" + item);
                }
                if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return FrontDivisionsForU(new List<int> { DefaultWidthM, DefaultClearance }, 2, isRightHinged ? 1 : 3, 1, 0, 0);
                }
            }

            // PMUE2A and PMUE2SA are matched before the PMUE list, which does not contain them.
            if (orderNumber.StartsWith("PMUE2A"))
            {
                return FrontDivisionsForPU2A(new List<int> { 359, 359 }, 38);
            }

            if (orderNumber.StartsWith("PMUE2SA"))
            {
                return FrontDivisionsForPU2A(new List<int> { 359, 178, 178 }, 38);
            }

            // PMUE with the five numbers, bare or with DH or LM. A code ending in a digit, so with
            // no suffix, gets variant 2, while DH and LM codes get 0.
            if (orderNumber.StartsWith("PMUE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("PMUE" + item);
                    UEList1.Add("PMUE" + item + "DH");
                    UEList1.Add("PMUE" + item + "LM");
                }
                if (UEList1.Contains(orderNumber))
                {
                    int variant = char.IsDigit(orderNumber[orderNumber.Length - 1]) ? 2 : 0;
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    return FrontDivisionsForPU(758, 38, variant);
                }
            }

            if (orderNumber.StartsWith("PMUHSA"))
            {
                // PMUHSA: the builder makes 359 and 178 with 40, then another 178 cell is appended
                // and a 38 be_ft_nahodna_stojka_s_vyrezem cell is added.
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178 }, 40);
                IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendFrontCell(frontDivision, 178);
                AddFrontCell(frontDivision, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("PSPAB"))
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            if (orderNumber.StartsWith("PSPE"))
            {
                // PSPE sets Hinge to the letters "R" or "L" rather than the insert codes used by
                // the other E branches, and accepts any PSPE code without a list check.
                idmObject.Hinge = isRightHinged ? "R" : "L";
                return FrontDivisionsForPU(686, 38, 0);
            }

            // These exact codes must come before the PMUIS prefix check, which PMUISAK30 would
            // otherwise match.
            if (orderNumber == "PMUISAK30" || orderNumber == "PMUHAI60")
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            // Other PMUIS codes use the 758 PU layout with variant 1, and PMUHT codes below use
            // variant 0.
            if (orderNumber.StartsWith("PMUIS"))
            {
                return FrontDivisionsForPU(758, 38, 1);
            }

            if (orderNumber.StartsWith("PMUHT"))
            {
                return FrontDivisionsForPU(758, 38, 0);
            }

            if (orderNumber.StartsWith("PMUVA"))
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            if (orderNumber.StartsWith("PSPRD"))
            {
                // PSPRD reads the number after the prefix: PSPRD90 gives 450 through MUD with a 38
                // stojka cell added, while 60 and below use the PU layout with variant 1.
                int height = Convert.ToInt32(orderNumber.Substring(5, orderNumber.Length - 5));
                if (height > 60)
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(686, height / 2 * 10, idmObject.Hinge, -1, 1);
                    AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    return frontDivisions;
                }
                else
                    return FrontDivisionsForPU(686, 38, 1);
            }

            // PU2ISI uses the 686 PU layout with variant 0.
            if (orderNumber.StartsWith("PU2ISI"))
            {
                return FrontDivisionsForPU(686, 38, 0);
            }

            // PUA2IS, PUAAB, PUAI, PUVA and PUA2K15 each get a single 686 width through
            // FrontDivisionsForPU2A.
            if (orderNumber.StartsWith("PUA2IS"))
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            if (orderNumber.StartsWith("PUAAB"))
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            if (orderNumber.StartsWith("PUAI"))
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            if (orderNumber.StartsWith("PUVA") || orderNumber == "PUA2K15")
            {
                return FrontDivisionsForPU2A(new List<int> { 686 }, 38);
            }

            // PUA30 to PUA120 and PUA45. The PUA codes with letters after the prefix were taken
            // above, and a PUA code outside this list falls through.
            if (orderNumber.StartsWith("PUA"))
            {
                List<string> pusList = new List<string>();
                for (int h = 3; h <= 12; h++)
                {
                    pusList.Add("PUA" + h + "0");
                }
                pusList.Add("PUA45");
                if (pusList.Contains(orderNumber))
                {
                    return FrontDivisionsForPU2A(new List<int> { 359 }, 38);
                }
            }

            // PMUST with the same number set sets the FORMICA appearance and builds a single 178
            // width.
            if (orderNumber.StartsWith("PMUST"))
            {
                List<string> pmusList = new List<string>();
                for (int h = 3; h <= 12; h++)
                {
                    pmusList.Add("PMUST" + h + "0");
                }
                pmusList.Add("PMUST45");
                if (pmusList.Contains(orderNumber))
                {
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_FORMICA;
                    return FrontDivisionsForPU2A(new List<int> { 178 }, 38);
                }
            }

            // The AP codes build one 1137 cell and then add a second cell: 354 for the 150 endings
            // and 287 for the 143 endings.
            if (orderNumber == "AP20150" || orderNumber == "AP10150")
            {
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(1137, NewFrontCell(1));
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, NewFrontCell(2));
                return frontDivisions;
            }

            if (orderNumber == "AP20143" || orderNumber == "AP10143")
            {
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(1137, NewFrontCell(1));
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, NewFrontCell(2));
                return frontDivisions;
            }

            // Exact SP codes with longer numbers: 1900 plus 354 or 287, or 287 plus 1323.
            if (orderNumber == "SP10236" || orderNumber == "SP20236" || orderNumber == "SPEV236" || orderNumber == "SPEVS236")
            {
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(1900, NewFrontCell(1));
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, NewFrontCell(2));
                return frontDivisions;
            }
            if (orderNumber == "SP10229" || orderNumber == "SP20229" || orderNumber == "SPEV229" || orderNumber == "SPEVS229")
            {
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(1900, NewFrontCell(1));
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, NewFrontCell(2));
                return frontDivisions;
            }
            if (orderNumber == "SP10172" || orderNumber == "SP20172" || orderNumber == "SPEV172" || orderNumber == "SPEVS172")
            {
                IDMFrontDivisions frontDivisions = NewOneDivisionInstance(287, NewFrontCell(1));
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, NewFrontCell(2));
                return frontDivisions;
            }

            // SP50 to SP120 and SP45, then their -03 forms. Other SP codes match neither list and
            // continue down the chain.
            if (orderNumber.StartsWith("SP"))
            {
                List<string> spList = new List<string>();
                for (int h = 5; h <= 12; h++)
                {
                    spList.Add("SP" + h + "0");
                }
                spList.Add("SP45");
                if (spList.Contains(orderNumber))
                {
                    int height = Convert.ToInt32(orderNumber.Substring(2, orderNumber.Length - 2));
                    // Over 60 uses SPS with the halved height (SP90 gives 450) and both flags
                    // true; 60 and below, including 45, use MUH.
                    if (height > 60)
                    {
                        return FrontDivisionsForSPS(576, DefaultClearance, height / 2 * 10, 0, hinge, 0, true, true);
                    }
                    else
                        return FrontDivisionsForMUH(576, DefaultClearance, 0, 1);
                }

                // The list is rebuilt with -03 suffixes. The length minus 5 drops "SP" and "-03",
                // so "SP90-03" reads 90.
                spList = new List<string>();
                for (int h = 5; h <= 12; h++)
                {
                    spList.Add("SP" + h + "0-03");
                }
                spList.Add("SP45-03");
                if (spList.Contains(orderNumber))
                {
                    int height = Convert.ToInt32(orderNumber.Substring(2, orderNumber.Length - 5));
                    if (height > 60)
                    {
                        // Over 60 gives the closed-slope layout with two 287 widths and
                        // DefaultClearance; otherwise two 287 widths get a DefaultClearance cell
                        // appended.
                        return FrontDivisionsForClosedSlope(new List<int> { 287, 287 }, height / 2 * 10, DefaultClearance, hinge, 1, 0, 0, true, true);
                    }
                    else
                    {
                        // Sprcha bez providencnich bloku
                        IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int> { 287, 287 }, 2, 1, 1, 0, 0);
                        AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance);
                        return frontDivisions;
                    }
                }
            }

            if (orderNumber == "SP90-01")
            {
                // SP90-01 goes to MUD with 576, 450 and the hinge.
                return FrontDivisionsForMUD(576, 450, hinge, 0, 0);
            }

            // UST30 to UST120 and UST45 get one DefaultClearance cell.
            if (orderNumber.StartsWith("UST"))
            {
                List<string> ustList = new List<string>();
                for (int h = 3; h <= 12; h++)
                {
                    ustList.Add("UST" + h + "0");
                }
                ustList.Add("UST45");
                if (ustList.Contains(orderNumber))
                {
                    return FrontDivisionsForDoors(new List<int> { DefaultClearance });
                }
            }

            // UDT20 to UDT120, their T34 forms, UDT45 and UDT45T34. The UDT -03 codes, UDTAWK and
            // UDT60SA/WA were handled earlier.
            if (orderNumber.StartsWith("UDT"))
            {
                List<string> udtList = new List<string>();
                for (int h = 2; h <= 12; h++)
                {
                    udtList.Add("UDT" + h + "0");
                    udtList.Add("UDT" + h + "0T34");
                }

                udtList.Add("UDT45");
                udtList.Add("UDT45T34");
                if (udtList.Contains(orderNumber))
                {
                    // trimCountEnd drops "UDT" and, for T34 codes, the suffix as well: "UDT90T34"
                    // gives Substring(3, 2) = "90". Over 60 selects MUD (90 gives 450), otherwise
                    // one door.
                    int trimCountEnd = 3;
                    if (orderNumber.EndsWith("T34"))
                        trimCountEnd += 3;
                    int height = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - trimCountEnd));
                    if (height > 60)
                        return FrontDivisionsForMUD(DefaultDoorWidth, height / 2 * 10, hinge, 0, 2);
                    return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 2);
                }
            }

            // HLTG and PHLTG with heights 58 and 72, the numbers 50 to 100, and FR or GR make 24
            // codes per prefix. The height sits four characters before the end, so "HLTG6072GR"
            // gives "72".
            if (orderNumber.StartsWith("HLTG") || orderNumber.StartsWith("PHLTG"))
            {
                string HK = "HLTG";
                if (orderNumber.StartsWith("PHLTG"))
                {
                    HK = "PHLTG"; // P = Providencni
                }
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "58", "72" });
                List<string> HKList = new List<string>();
                foreach (var item in heightAccordingToHHK)
                {
                    for (int i = 5; i <= 10; i++)
                    {
                        HKList.Add(HK + i + "0" + item.Key + "FR");
                        HKList.Add(HK + i + "0" + item.Key + "GR");
                    }
                }

                if (HKList.Contains(orderNumber))
                {
                    string gdHeightDivision = orderNumber.Substring(orderNumber.Length - 4, 2);
                    return FrontDivisionsForOneDoor(heightAccordingToHHK[gdHeightDivision].Width, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_horni_lista, 12, heightAccordingToHHK[gdHeightDivision].Color, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
                }
            }

            // HE followed by a digit. HEBT and HED have letters at index 2 and reach their own
            // checks. A null from any of these three builders lets the chain continue.
            if (orderNumber.StartsWith("HE") && char.IsDigit(orderNumber[2]))
            {
                IDMFrontDivisions divisions = FrontDivisionsForHE(idmObject, orderNumber);
                if (divisions != null)
                {
                    return divisions;
                }
            }

            if (orderNumber.StartsWith("HEBT"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsForHEBT(idmObject, isRightHinged, orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("HED"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsForHED(orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("HMFG") || orderNumber.StartsWith("PHMFG"))
            {
                // HMFG and PHMFG both go to FrontDivisionsForHMFG; a null result continues the
                // chain.
                IDMFrontDivisions frontDivisions = FrontDivisionsForHMFG(idmObject, orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("PHSCH"))
            {
                // PHSCH reads the last two characters. The colour is 1 for 58 and 2 otherwise, and
                // the width comes from GetHeightOfDivision.
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                int color2 = height == "58" ? 1 : 2;
                return FrontDivisionsForOneDoor(GetHeightOfDivision(height), 11, color2);
            }

            if (orderNumber.StartsWith("HRSC"))
            {
                // HRSC gets a single GetFrontCell(1) cell spanning the truncated shape width.
                return NewOneDivisionInstance((int)width, GetFrontCell(1));
            }

            if (orderNumber.StartsWith("HTB") && orderNumber.Length == 7)
            {
                // HTB codes of seven characters: characters 3 to 4 decide the layout, with 60
                // giving one door and anything else MUD with 450. The last two characters are the
                // height key for width and colour.
                Dictionary<string, (int Width, int Color)> heightAccordingToHHK = GetHeightWidthAndColorForHG(new List<string> { "58", "72" });
                string height = orderNumber.Substring(orderNumber.Length - 2, 2);
                if (orderNumber.Substring(3, 2) == "60")
                {
                    return FrontDivisionsForOneDoor(heightAccordingToHHK[height].Width, 11, heightAccordingToHHK[height].Color);
                }
                return FrontDivisionsForMUD(heightAccordingToHHK[height].Width, 450, idmObject.Hinge, 10, heightAccordingToHHK[height].Color);
            }

            // LH codes ending in 36 or 36T56 are checked against LH3036 to LH6036, LH4536 and
            // their T56 forms. A match sets the zkoseny appearance and builds one 359 door.
            if (orderNumber.StartsWith("LH"))
            {
                if (orderNumber.EndsWith("36") || orderNumber.EndsWith("36T56"))
                {
                    List<string> LHList = new List<string>();
                    for (int i = 3; i <= 6; i++)
                    {
                        LHList.Add("LH" + i + "036");
                        LHList.Add("LH" + i + "036T56");
                    }
                    LHList.Add("LH" + 45 + "36");
                    LHList.Add("LH" + 45 + "36T56");
                    if (LHList.Contains(orderNumber))
                    {
                        idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                        return FrontDivisionsForOneDoor(359, 11, 0);
                    }
                }
            }

            if (orderNumber.StartsWith("LHB"))
            {
                // LHB gets one 359 door, and LHKG gets one 359
                // be_ft_zaoblena_dvirka_nadpolicova_malovana door.
                return FrontDivisionsForOneDoor(359, 2, 0);
            }

            if (orderNumber.StartsWith("LHKG"))
            {
                return FrontDivisionsForOneDoor(359, IDMFrontCellTypes.be_ft_zaoblena_dvirka_nadpolicova_malovana, 12, 0, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
            }

            // The later checks for codes starting with PH (PHEBT, PHFLHLF, PHFLHLT, PHKG, PHFLH,
            // PHE, PHLF, PHLT) are reached only when FrontDivisionsForPH returns null.
            if (orderNumber.StartsWith("PH"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsForPH(idmObject, orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("PHEBT"))
            {
                // PHEBT also passes the hinge flag to its builder.
                IDMFrontDivisions frontDivisions = FrontDivisionsForPHEBT(idmObject, isRightHinged, orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            // PHFLHLF: 58 gives two fixed 287 doors and 72 gives two 359 doors, both with colour
            // 0. Other endings fall through.
            if (orderNumber.StartsWith("PHFLHLF"))
            {
                if (orderNumber.EndsWith("58"))
                {
                    return FrontDivisionsFor2DoorsH(287, 287, 0, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
                }

                if (orderNumber.EndsWith("72"))
                {
                    return FrontDivisionsFor2DoorsH(359, 359, 0, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
                }
            }

            if (orderNumber.StartsWith("PHFLHLT") && orderNumber.EndsWith("58"))
            {
                // PHFLHLT ending in 58 gets one 576 be_ft_zaoblena_dvirka_fixni_mala door.
                return FrontDivisionsForOneDoor(576, IDMFrontCellTypes.be_ft_zaoblena_dvirka_fixni_mala, 12, 0, -1);
            }

            // PHKG with GR or FR endings: 29 gives a 287 door and 36 gives a 359 door.
            if (orderNumber.StartsWith("PHKG"))
            {
                if (orderNumber.EndsWith("29GR") || orderNumber.EndsWith("29FR"))
                {
                    return FrontDivisionsForOneDoor(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_nadpolicova_malovana, 12, 0, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
                }

                if (orderNumber.EndsWith("36GR") || orderNumber.EndsWith("36FR"))
                {
                    return FrontDivisionsForOneDoor(359, IDMFrontCellTypes.be_ft_zaoblena_dvirka_nadpolicova_malovana, 12, 0, -1); // K nejakemu nahodnymu cislu (nemelo by tam byt vyplneno)
                }
            }

            if (orderNumber.StartsWith("PHFLH"))
            {
                // Only PHFLH codes that none of the PHFLHLF or PHFLHLT branches returned for reach
                // this builder.
                IDMFrontDivisions frontDivisions = FrontDivisionsForPHFLH(idmObject, orderNumber);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            // Every code starting with H that gets this far goes through
            // GetFrontDivisionsForHGandHK. The later checks for H-prefixed codes (HFLHK6036,
            // HFLHLF, HLF, HFLHLT, HLT) run only if it returns null.
            if (orderNumber.StartsWith("H"))
            {
                IDMFrontDivisions frontDivisions = GetFrontDivisionsForHGandHK(orderNumber, hinge);
                if (frontDivisions != null)
                {
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("PUBT"))
            {
                // PUBT follows the PMUBT rules with 686: PUBT90 gives 450 through MUD plus a 38
                // stojka cell.
                int height = Convert.ToInt32(orderNumber.Substring(4, orderNumber.Length - 4));
                if (height > 60)
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(686, height / 2 * 10, hinge, -1, 2);
                    AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                    return frontDivisions;
                }
                else
                    return FrontDivisionsForPU(686, 38, 2);
            }

            // SPAADT calls AddEquipment twice and sets the be_vzhled_dvirek_specialni_malovany
            // appearance before one DefaultDoorWidth door. SPADT below gets the same door without
            // those edits.
            if (orderNumber.StartsWith("SPAADT"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                AddEquipment(idmObject, IDMEquipmentTypes.be_oboustranny_tech_kanal);

                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
            }

            if (orderNumber.StartsWith("SPADT"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
            }

            // SPED90 and SPEDDT90 are exact codes; SPE codes with list numbers are handled much
            // further down.
            if (orderNumber == "SPED90")
            {
                return FrontDivisionsForMUH(576, DefaultClearance, 0, 1);
            }

            if (orderNumber == "SPEDDT90")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }

            if (orderNumber == "SPRD60-01")
            {
                // SPRD60-01 gets one 576 door, and SPRD90-01 gets MUD with 450, both with
                // appearance 1.
                return FrontDivisionsForOneDoor(576, 1, 1);
            }

            if (orderNumber == "SPRD90-01")
            {
                return FrontDivisionsForMUD(576, 450, hinge, 0, 1);
            }

            if (orderNumber.StartsWith("SUA"))
            {
                // SUA codes get a single 287 width.
                return FrontDivisionsForDoors(new List<int> { 287 });
            }

            // U3SA with 30 to 120, 45, their T71 forms, and T1 and T2. All of them get one 287
            // cell and three DefaultClearance cells.
            if (orderNumber.StartsWith("U3SA"))
            {
                string uText = "U3SA";
                List<string> u3List = new List<string>();
                for (int h = 3; h <= 12; h++)
                {
                    u3List.Add(uText + h + "0");
                    u3List.Add(uText + h + "0T71");
                }
                u3List.Add(uText + "45");
                u3List.Add(uText + "45T71");
                u3List.Add(uText + "T1");
                u3List.Add(uText + "T2");
                if (u3List.Contains(orderNumber))
                {
                    return FrontDivisionsForDoors(new List<int> { 287, DefaultClearance, DefaultClearance, DefaultClearance });
                }
            }

            if (orderNumber.StartsWith("U2SAB"))
            {
                // U2SAB gets 431 plus two DefaultClearance cells; U2AAB and U2A60PB get 287 plus
                // 431.
                return FrontDivisionsForDoors(new List<int> { 431, DefaultClearance, DefaultClearance });
            }

            if (orderNumber.StartsWith("U2AAB") || orderNumber == "U2A60PB")
            {
                return FrontDivisionsForDoors(new List<int> { 287, 431 });
            }

            // U30 to U60 and U45 followed by 58T34 get one 576 door. The 94T34 forms below get one
            // 936 door with 3 as the last argument.
            if (orderNumber.StartsWith("U") && orderNumber.EndsWith("58T34"))
            {
                string heights = "58T34";

                List<string> huList = new List<string>();
                for (int i = 3; i <= 6; i++)
                {
                    huList.Add("U" + i + "0" + heights);
                }
                huList.Add("U45" + heights);
                if (huList.Contains(orderNumber))
                {
                    return FrontDivisionsForOneDoor(576, 1, 1);
                }
            }

            if (orderNumber.StartsWith("U") && orderNumber.EndsWith("94T34"))
            {
                string heights = "94T34";

                List<string> huList = new List<string>();
                for (int i = 3; i <= 6; i++)
                {
                    huList.Add("U" + i + "0" + heights);
                }
                huList.Add("U45" + heights);
                if (huList.Contains(orderNumber))
                {
                    return FrontDivisionsForOneDoor(936, 1, 3);
                }
            }

            if (orderNumber.StartsWith("UA2I"))
            {
                // UA2I, UAAB and UAI get one DefaultDoorWidth door.
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
            }

            if (orderNumber.StartsWith("UAAB") || orderNumber.StartsWith("UAI"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
            }

            if (orderNumber == "U602WK")
            {
                // U602WK and UD30 differ only in appearance variant, 0 and 2.
                return FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            if (orderNumber == "UD30")
            {
                return FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, 2, 0);
            }

            if (orderNumber.StartsWith("UDDT"))
            {
                // UDDT codes get one DefaultDoorWidth door with colour 2.
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 2);
            }

            // PUE with the five numbers, bare or with DH or LM. Codes ending in a digit get
            // variant 2 and suffixed codes get 0, with width 686.
            if (orderNumber.StartsWith("PUE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("PUE" + item);
                    UEList1.Add("PUE" + item + "DH");
                    UEList1.Add("PUE" + item + "LM");
                }
                if (UEList1.Contains(orderNumber))
                {
                    int variant = char.IsDigit(orderNumber[orderNumber.Length - 1]) ? 2 : 0;
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    return FrontDivisionsForPU(686, 38, variant);
                }
            }


            if (orderNumber.StartsWith("PUHMSA") || orderNumber.StartsWith("PUHSA"))
            {
                // PUHMSA and PUHSA: the builder gets 359, DefaultClearance and 40, then a
                // DefaultClearance cell is appended and a 38 stojka cell added. PUSA below gets
                // the builder's result alone.
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendFrontCell(frontDivision, DefaultClearance);
                AddFrontCell(frontDivision, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("PUSA"))
            {
                return FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
            }

            // PUST with the number set sets the FORMICA appearance and builds a single
            // DefaultClearance width.
            if (orderNumber.StartsWith("PUST"))
            {
                List<string> pustList = new List<string>();
                for (int h = 3; h <= 12; h++)
                {
                    pustList.Add("PUST" + h + "0");
                }
                pustList.Add("PUST45");
                if (pustList.Contains(orderNumber))
                {
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_FORMICA; // Formica
                    return FrontDivisionsForPU2A(new List<int> { DefaultClearance }, 38);
                }
            }

            if (orderNumber.StartsWith("SG3A"))
            {
                // SG3A gets three 287 doors and an appended 69 cell.
                IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int> { 287, 287, 287 });
                AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 69);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("SIS2I"))
            {
                // SIS2I gets one 936 door.
                return FrontDivisionsForOneDoor(936, 1, 0);
            }

            // MSPED90 and MSPEDDT90 start with MSPE but are in neither the MSPE nor the MSPEDT
            // list, so they reach these exact checks.
            if (orderNumber == "MSPED90")
            {
                return FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 0, 1);
            }

            if (orderNumber == "MSPEDDT90")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }

            // MSP followed by a digit: 45 to 60 give MUH, while 80 to 120 give SPS with the halved
            // height (MSP90 gives 450) and both flags true. Other MSP-digit codes continue.
            if (orderNumber.StartsWith("MSP") && char.IsDigit(orderNumber[3]))
            {
                List<string> MSPList1 = new List<string> { "MSP45", "MSP50", "MSP60" };
                if (MSPList1.Contains(orderNumber))
                {
                    return FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 0, 1);
                }

                List<string> MSPList2 = new List<string> { "MSP80", "MSP90", "MSP100", "MSP120" };
                if (MSPList2.Contains(orderNumber))
                {
                    int height = Convert.ToInt32(orderNumber.Substring(3, orderNumber.Length - 3)) / 2 * 10;
                    return FrontDivisionsForSPS(DefaultWidthM, DefaultClearance, height, 0, idmObject.Hinge, 0, true, true);
                }
            }

            // The exact MSPA -02 codes call AddEquipment twice and set the
            // be_vzhled_dvirek_specialni_malovany appearance before the UBA layout.
            if (orderNumber.StartsWith("MSPA") && orderNumber.EndsWith("-02"))
            {
                List<string> SPList = new List<string> { "MSPA45-02", "MSPA50-02", "MSPA60-02" };
                if (SPList.Contains(orderNumber))
                {
                    AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                    AddEquipment(idmObject, IDMEquipmentTypes.be_oboustranny_tech_kanal);

                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                    return FrontDivisionsForUBA(DefaultWidthM, DefaultClearance);
                }
            }

            // The exact SPA -02 codes get the UBA layout with 576 and no object edits.
            if (orderNumber.StartsWith("SPA") && orderNumber.EndsWith("-02"))
            {
                List<string> SPList = new List<string> { "SPA45-02", "SPA50-02", "SPA60-02" };
                if (SPList.Contains(orderNumber))
                {
                    return FrontDivisionsForUBA(576, DefaultClearance);
                }
            }

            // LSPE with the five numbers gets two 359 widths, with the insert-code hinge and the
            // zkoseny appearance.
            if (orderNumber.StartsWith("LSPE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("LSPE" + item);
                }
                if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return FrontDivisionsForU(new List<int> { 359, 359 }, 2, isRightHinged ? 1 : 3, 1, 0, 0);
                }
            }

            // SPEDT with the five numbers gets one DefaultDoorWidth door, with the same hinge and
            // appearance edits.
            if (orderNumber.StartsWith("SPEDT"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("SPEDT" + item);
                }
                if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return FrontDivisionsForOneDoor(DefaultDoorWidth, isRightHinged ? 1 : 3, 0);
                }
            }

            if (orderNumber.StartsWith("SPE"))
            {
                List<string> UEList1 = new List<string>();
                foreach (var item in UEList)
                {
                    UEList1.Add("SPE" + item);
                }
                // With -03 the list entries are rewritten and compared; without it the bare
                // entries are compared. The -03 layout is two 287 widths plus an appended
                // DefaultClearance cell.
                if (orderNumber.EndsWith("-03"))
                {
                    // The loop rewrites each entry in place, so afterwards UEList1 holds only the
                    // -03 forms.
                    for (int i = 0; i < UEList1.Count; i++)
                    {
                        UEList1[i] = UEList1[i] + "-03";
                    }
                    if (UEList1.Contains(orderNumber))
                    {
                        idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                        idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                        IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int> { 287, 287 }, 2, isRightHinged ? 1 : 3, 1, 0, 0);
                        AppendFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultClearance);
                        return frontDivisions;
                    }
                }
                else if (UEList1.Contains(orderNumber))
                {
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    // Bare SPE codes get MUH with 576, and 1 or 3 from the hinge side as the last
                    // argument.
                    return FrontDivisionsForMUH(576, DefaultClearance, 0, isRightHinged ? 1 : 3);
                }
            }

            // LU4S gets four 178 widths, and U5S gets five DefaultClearance widths.
            if (orderNumber.StartsWith("LU4S"))
            {
                return FrontDivisionsForDoors(new List<int> { 178, 178, 178, 178 });
            }

            if (orderNumber.StartsWith("U5S"))
            {
                return FrontDivisionsForDoors(new List<int> { DefaultClearance, DefaultClearance, DefaultClearance, DefaultClearance, DefaultClearance });
            }

            // LUE2A and LUE2SA start with LUE but are not in the LUE list, so they reach these
            // checks.
            if (orderNumber.StartsWith("LUE2A"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, 359 });
            }

            if (orderNumber.StartsWith("LUE2SA"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, 178 , 178 });
            }

            // LUIS2A, LUA, LUISA and LUST are prefix checks with fixed widths.
            if (orderNumber.StartsWith("LUIS2A"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, 359 });
            }

            if (orderNumber.StartsWith("LUA"))
            {
                return FrontDivisionsForDoors(new List<int> { 359 });
            }

            if (orderNumber.StartsWith("LUISA"))
            {
                return FrontDivisionsForDoors(new List<int> { 359 });
            }
            if (orderNumber.StartsWith("LUST"))
            {
                return FrontDivisionsForDoors(new List<int> { 178 });
            }

            // UE80 and UE90 with DH or DK are exact codes. They are not built from UEList, so the
            // UE block let them through.
            if (orderNumber == "UE80DH" || orderNumber == "UE80DK" || orderNumber == "UE90DH" || orderNumber == "UE90DK")
            {
                return FrontDivisionsForU(new List<int> { 576, DefaultClearance }, 2, 1, 1, 0, 0);
            }

            if (orderNumber == "UE90")
            {
                (int Width, int Height) specialSize = GetHeightWidthForUETypes(idmObject);
                // UE90 reads a width and height pair from GetHeightWidthForUETypes and passes
                // both, with the hinge and true, to FrontDivisionsForUE.
                return FrontDivisionsForUE(new List<int> { 576, DefaultClearance }, specialSize.Width, specialSize.Height, 2, true, hinge, 2);
            }

            if (orderNumber == "UED90")
            {
                // UED90 and UEDDT90 are exact: UED90 gets MUH and UEDDT90 gets one door.
                return FrontDivisionsForMUH(576, DefaultClearance, 0, 1);
            }

            if (orderNumber == "UEDDT90")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 2);
            }

            if (orderNumber == "UEDT80DH" || orderNumber == "UEDT80DK" || orderNumber == "UEDT90DH" || orderNumber == "UEDT90DK")
            {
                // The DH and DK door forms get one DefaultDoorWidth door with colour 0.
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }

            if (orderNumber == "UEDT90")
            {
                (int Width, int Height) specialSize = GetHeightWidthForUETypes(idmObject);
                // UEDT90 passes the same pair to FrontDivisionsForSpecialSize with two true flags.
                return FrontDivisionsForSpecialSize(DefaultDoorWidth, specialSize.Width, specialSize.Height, hinge, true, true, 2);
            }

            if (orderNumber.StartsWith("MUE"))
            {
                // The builder gets the object, not the code. The zkoseny appearance is set only
                // when it returns a layout. MUEDT, MUED90 and MUEDDT90 below are reached only if
                // it returns null.
                IDMFrontDivisions frontDivisions = GetFrontDivisionsForMUEShapeTypes(idmObject);
                if (frontDivisions != null)
                {
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    return frontDivisions;
                }
            }

            if (orderNumber.StartsWith("PHE"))
            {
                // && binds tighter than ||, so this accepts a length of 7, or a length of 10 with
                // an ending of "-01". "PHE6072" gives height "72" and type part "60", and
                // "PHE9058-01" gives "58" from five characters before the end.
                if (orderNumber.Length == 7 || orderNumber.Length == 10 && orderNumber.EndsWith("-01"))
                {
                    List<string> heightHHK = new List<string> { "60", "65", "80", "90" };
                    // A local table for PHE maps 58, 72 and 94 to widths 576, DefaultDoorWidth and
                    // 936 and colours 1 to 3. A code must match a key here and have 60, 65, 80 or
                    // 90 at index 3.
                    Dictionary<string, (int Width, int Color)> phHKHeights = new Dictionary<string, (int Width, int Color)>
                    {
                        { "58", (576, 1) },
                        { "72", (DefaultDoorWidth, 2) },
                        { "94", (936, 3) }
                    };
                    int trimCountEnd = orderNumber.EndsWith("-01") ? 5 : 2;
                    string valPHHeight = orderNumber.Substring(orderNumber.Length - trimCountEnd, 2);

                    if (phHKHeights.ContainsKey(valPHHeight) && heightHHK.Contains(orderNumber.Substring(3, 2)))
                    {
                        (int Width, int Height) specialSize = GetHeightWidthForUETypes(idmObject);
                        return FrontDivisionsForSpecialSize(phHKHeights[valPHHeight].Width, specialSize.Width, specialSize.Height, hinge, true, false, phHKHeights[valPHHeight].Color);
                    }
                }
            }
            // MUEDT ending in 65 gives colour 2, and endings 65DH or 65LM give colour 0. Any other
            // ending leaves frontDivisions null, and the chain continues without changing the
            // hinge or the appearance.
            if (orderNumber.StartsWith("MUEDT"))
            {
                IDMFrontDivisions frontDivisions = null;
                if (orderNumber.EndsWith("65"))
                {
                    frontDivisions = FrontDivisionsForOneDoor(DefaultDoorWidthM, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, isRightHinged ? 1 : 3, 2, -1);
                }
                else if (orderNumber.EndsWith("65DH") || orderNumber.EndsWith("65LM"))
                {
                    frontDivisions = FrontDivisionsForOneDoor(DefaultDoorWidthM, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, isRightHinged ? 1 : 3, 0, -1);
                }

                if (frontDivisions != null)
                {
                    idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                    idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                    return frontDivisions;
                }
            }

            // MUED90 gets MUH with DefaultWidthM, and MUEDDT90 gets one door with colour 2.
            if (orderNumber == "MUED90")
            {
                return FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
            }

            if (orderNumber == "MUEDDT90")
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 2);
            }

            // PMSPE ending in 65 sets the zkoseny appearance and the insert-code hinge and builds
            // a 758 PU layout.
            if (orderNumber.StartsWith("PMSPE") && orderNumber.EndsWith("65"))
            {
                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_plny_jednoduchy_zkoseny;
                idmObject.Hinge = isRightHinged ? RightInsertCode : LeftInsertCode;
                return FrontDivisionsForPU(758, 38, 0);
            }

            // (GG with a digit at 2) or (GGX with a digit at 3). GGL and GGXL have a letter in
            // those positions and reach the next check, as do GGB and GGXB further down.
            if (orderNumber.StartsWith("GG") && char.IsDigit(orderNumber[2]) || orderNumber.StartsWith("GGX") && char.IsDigit(orderNumber[3]))
            {
                return FrontDivisionsForGGX(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("GGL") && char.IsDigit(orderNumber[3]) || orderNumber.StartsWith("GGXL") && char.IsDigit(orderNumber[4]))
            {
                return FrontDivisionsForGGL(idmObject, orderNumber);
            }

            if (orderNumber == "GGA143" || orderNumber == "GGAX143")
            {
                // GGA143 and GGAX143 call AddEquipment first, then the GGA builder, and then add a
                // 310 be_ft_nahodna_stojka cell.
                AddEquipment(idmObject, IDMEquipmentTypes.be_vysuvna_tga_nebo_tridilka_uchyt_pro_tridilku);
                IDMFrontDivisions frontDivisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 5);
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 310, IDMFrontCellTypes.be_ft_nahodna_stojka);
                return frontDivisions;
            }

            // (LHFLHLF) or (LHLF with a digit at 4) or (PHLF with a digit at 4 and ending in 72).
            // The colour is 0 for LHFLHLF and 2 otherwise, and the doors are two fixed 359 cells.
            if (orderNumber.StartsWith("LHFLHLF") || orderNumber.StartsWith("LHLF") && char.IsDigit(orderNumber[4]) || orderNumber.StartsWith("PHLF") && char.IsDigit(orderNumber[4]) && orderNumber.EndsWith("72"))
            {
                int color = orderNumber.StartsWith("LHFLHLF") ? 0 : 2;
                return FrontDivisionsFor2DoorsH(359, 359, color, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
            }

            // HFLHK6036 begins with H, so it is reached only if the H catch-all builder returned
            // null.
            if (orderNumber == "HFLHK6036")
            {
                return FrontDivisionsForOneDoor(354, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 12, 0, -1);
            }

            if (orderNumber == "LHFLHK6036")
            {
                return FrontDivisionsForOneDoor(359, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 12, 0, -1);
            }

            // The 58 counterpart of the rule above: HFLHLF gets colour 0, HLF and PHLF get colour
            // 1, and the doors are two 287 cells.
            if (orderNumber.StartsWith("HFLHLF") || orderNumber.StartsWith("HLF") && char.IsDigit(orderNumber[3]) || orderNumber.StartsWith("PHLF") && char.IsDigit(orderNumber[4]) && orderNumber.EndsWith("58"))
            {
                int color = orderNumber.StartsWith("HFLHLF") ? 0 : 1;
                return FrontDivisionsFor2DoorsH(287, 287, color, true, false, IDMFrontCellTypes.be_ft_zaoblena_dvirka_vitrina_svetla, IDMFrontCellTypes.be_ft_svetlik_vitriny); // jde o fixni dvirka
            }

            // HFLHLT, HLT with a digit, or PHLT with a digit: 58 gives a 576 door and 72 a
            // DefaultDoorWidth door. The colour is 0 for HFLHLT and otherwise 1 or 2 by height.
            // Any other ending returns null and ends the search.
            if (orderNumber.StartsWith("HFLHLT") || orderNumber.StartsWith("HLT") && char.IsDigit(orderNumber[3]) || orderNumber.StartsWith("PHLT") && char.IsDigit(orderNumber[4]))
            {
                bool isHFLH = orderNumber.StartsWith("HFLHLT");
                if (orderNumber.EndsWith("58"))
                {
                    return FrontDivisionsForOneDoor(576, IDMFrontCellTypes.be_ft_zaoblena_dvirka_fixni_mala, 12, isHFLH ? 0 : 1, -1);
                }

                if (orderNumber.EndsWith("72"))
                {
                    return FrontDivisionsForOneDoor(DefaultDoorWidth, IDMFrontCellTypes.be_ft_zaoblena_dvirka_fixni_mala, 12, isHFLH ? 0 : 2, -1);
                }

                return null;
            }

            if (orderNumber.StartsWith("PMSPRD"))
            {
                // PMSPRD reads the number after the six-letter prefix, so PMSPRD90 gives 450. Over
                // 60 uses MUD with appearance 1 and an appended 38 light cell numbered 3.
                int height = Convert.ToInt32(orderNumber.Substring(6, orderNumber.Length - 6));
                if (height > 60)
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(758, height / 2 * 10, hinge, -1, 1);
                    IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    frontDivision.FRONT_DIVISION_DEF += $"Z{38}[{3}]";
                    frontDivision.FRONT_CELL.Add(GetLightFrontCell(3));
                    return frontDivisions;
                }
                else
                    return FrontDivisionsForPU(758, 38, 1);
            }
            if (orderNumber.StartsWith("PMSP") && char.IsDigit(orderNumber[4]))
            {
                // PMSP followed by a digit works the same way with appearance 0: PMSP100 gives
                // 500.
                int height = Convert.ToInt32(orderNumber.Substring(4, orderNumber.Length - 4));
                if (height > 60)
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUD(758, height / 2 * 10, hinge, -1, 0);
                    IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    frontDivision.FRONT_DIVISION_DEF += $"Z{38}[{3}]";
                    frontDivision.FRONT_CELL.Add(GetLightFrontCell(3));
                    return frontDivisions;
                }
                else
                    return FrontDivisionsForPU(758, 38, 0);
            }
            // PMSPA codes other than PMSPAB get a single 758 width.
            if (orderNumber.StartsWith("PMSPA") && !orderNumber.StartsWith("PMSPAB"))
            {
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            if (orderNumber.StartsWith("MUS2A") || orderNumber.StartsWith("MUSIS2A"))
            {
                // MUS2A and MUSIS2A get 359, 287 and DefaultClearance; MU3SA gets 359 and three
                // DefaultClearance widths.
                return FrontDivisionsForDoors(new List<int> { 359, 287, DefaultClearance });
            }

            if (orderNumber.StartsWith("MU3SA"))
            {
                return FrontDivisionsForDoors(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultClearance });
            }

            if (orderNumber.StartsWith("PMUHMSA"))
            {
                // PMUHMSA: FrontDivisionsFor2DoorsPlusFixAWithoutDoors gets 359, 178, 40, 40, 101
                // and 0, then a 178 cell is appended and a 38 stojka cell added.
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359 }, 178, 40, 40, 101, 0);
                IDMFrontDivision frontDivision = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendFrontCell(frontDivision, 178);
                AddFrontCell(frontDivision, 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("PMSPAB") || orderNumber.StartsWith("PMSPAA"))
            {
                // AddEquipment is called once, with be_podmotohova_zastrcka, before the 758
                // layout.
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                return FrontDivisionsForPU2A(new List<int> { 758 }, 38);
            }

            // These three prefixes also start with MSPA, so they must be tested before the general
            // MSPA check below, which would give them the UBA layout instead of one door.
            if (orderNumber.StartsWith("MSPABDT") || orderNumber.StartsWith("MSPADT") || orderNumber.StartsWith("MSPAADT"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                AddEquipment(idmObject, IDMEquipmentTypes.be_oboustranny_tech_kanal);

                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForDoors(new List<int> { DefaultDoorWidthM });
            }

            if (orderNumber.StartsWith("SPAB") && orderNumber.EndsWith("-01"))
            {
                // SPAB codes ending in -01: SPABDT gets one door, and other SPAB codes get the UBA
                // layout.
                if (orderNumber.StartsWith("SPABDT"))
                {
                    return FrontDivisionsForDoors(new List<int> { DefaultDoorWidth });
                }

                return FrontDivisionsForUBA(576, DefaultClearance);
            }

            // The remaining MSPA codes, including MSPAA codes ending in 04, get two AddEquipment
            // calls, the be_vzhled_dvirek_specialni_malovany appearance and the UBA layout.
            if (orderNumber.StartsWith("MSPA"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                AddEquipment(idmObject, IDMEquipmentTypes.be_oboustranny_tech_kanal);

                idmObject.TypeKey.TK_FRONT_APPEARANCE = (uint)IDMFrontAppearanceTypes.be_vzhled_dvirek_specialni_malovany; // malovane dvirka
                return FrontDivisionsForUBA(DefaultWidthM, DefaultClearance);
            }

            if (orderNumber.StartsWith("MSPDT"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                // MSPDT calls AddEquipment once and parses the rest of the code: MSPDT90 gives 450
                // through MUD, and 60 and below get one door.
                int height = Convert.ToInt32(orderNumber.Substring(5, orderNumber.Length - 5));
                if (height > 60)
                    return FrontDivisionsForMUD(DefaultDoorWidthM, height / 2 * 10, idmObject.Hinge, 0, 0);
                return FrontDivisionsForOneDoor(DefaultDoorWidthM, 1, 0);
            }

            if (orderNumber.StartsWith("SPDT"))
            {
                AddEquipment(idmObject, IDMEquipmentTypes.be_podmotohova_zastrcka);
                // SPDT follows the same rule with DefaultDoorWidth.
                int height = Convert.ToInt32(orderNumber.Substring(4, orderNumber.Length - 4));
                if (height > 60)
                    return FrontDivisionsForMUD(DefaultDoorWidth, height / 2 * 10, idmObject.Hinge, 0, 0);
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }

            // UIS2I must come before UIS, because it also starts with UIS. UIS2I passes 0 as the
            // last argument and other UIS codes pass 1.
            if (orderNumber.StartsWith("UIS2I"))
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 0);
            }
            if (orderNumber.StartsWith("UIS"))
            {
                return FrontDivisionsForOneDoor(DefaultDoorWidth, 1, 1);
            }

            // The prefix checks from here down to PSG return their builder's result directly, so a
            // null from one of these builders ends the search instead of letting later checks run.
            if (orderNumber.StartsWith("PGB38143"))
            {
                return FrontDivisionsForPGB38143(orderNumber);
            }

            if (orderNumber.StartsWith("PGB38184"))
            {
                return FrontDivisionsForPGB38184(orderNumber);
            }

            if (orderNumber.StartsWith("PGB38200"))
            {
                return FrontDivisionsForPGB38200(orderNumber);
            }

            if (orderNumber.StartsWith("PGB38207"))
            {
                return FrontDivisionsForPGB38207(orderNumber);
            }

            if (orderNumber.StartsWith("PGB38214"))
            {
                return FrontDivisionsForPGB38214(orderNumber);
            }

            if (orderNumber.StartsWith("PGB38221"))
            {
                return FrontDivisionsForPGB38221(orderNumber);
            }

            if (orderNumber.StartsWith("PGB45"))
            {
                // The 45-degree shape key is set before the builder runs, so it stays on the
                // object even if the builder returns null.
                Add45DegreeAngle(idmObject);
                return FrontDivisionsForPGB45(orderNumber);
            }

            if (orderNumber.StartsWith("PGIB"))
            {
                return FrontDivisionsForPGIB(orderNumber);
            }

            if (orderNumber.StartsWith("PGI88"))
            {
                return FrontDivisionsForPGI88(orderNumber);
            }

            if (orderNumber.StartsWith("PGI1"))
            {
                return FrontDivisionsForPGI1(orderNumber);
            }

            if (orderNumber.StartsWith("GI1"))
            {
                return FrontDivisionsForGI1(orderNumber);
            }

            if (orderNumber.StartsWith("GIB"))
            {
                return FrontDivisionsForGIB(orderNumber);
            }
            if (orderNumber.StartsWith("GIK"))
            {
                return FrontDivisionsForGIK(orderNumber);
            }

            if (orderNumber.StartsWith("LGI"))
            {
                return FrontDivisionsForLGI(orderNumber);
            }

            if (orderNumber.StartsWith("LS4"))
            {
                return FrontDivisionsForLS4(orderNumber);
            }

            if (orderNumber.StartsWith("LSB"))
            {
                return FrontDivisionsForLSB(orderNumber);
            }

            if (orderNumber.StartsWith("LSK"))
            {
                return FrontDivisionsForLSK(orderNumber);
            }

            if (orderNumber.StartsWith("LSG"))
            {
                return FrontDivisionsForLSG(orderNumber);
            }

            if (orderNumber.StartsWith("PS4"))
            {
                return FrontDivisionsForPS4(orderNumber);
            }

            if (orderNumber.StartsWith("PGB59"))
            {
                return FrontDivisionsForPGB59(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("SA") && orderNumber.EndsWith("0143-01"))
            {
                // SA codes ending in 0143-01 get five cells: 287, 287, DefaultClearance, 287 and
                // 312.
                return FrontDivisionsForDoors(new List<int> { 287, 287, DefaultClearance, 287, 312 });
            }

            // These exact codes must come before the SDA30 and SVA checks below, which SDA30143,
            // SVA30143 and SVA40143 would also match.
            if (new List<string> { "SDA30143", "SVA30143" , "SVA40143"}.Contains(orderNumber ))
            {
                // One 1323 cell made with CreateFrontCell, with 7, 0 and 1 as further arguments.
                return NewOneDivisionInstance(1323, CreateFrontCell(1, 1323, 7, 0, 1));
            }

            if (orderNumber.StartsWith("GB38"))
            {
                return FrontDivisionsForGB38(orderNumber);
            }

            if (orderNumber.StartsWith("GB45"))
            {
                Add45DegreeAngle(idmObject);
                // GB45 sets the 45-degree shape before its builder, as PGB45 does.
                return FrontDivisionsForGB45(orderNumber);
            }

            if (orderNumber.StartsWith("GB60"))
            {
                return FrontDivisionsForGB60(orderNumber);
            }

            // GGB and GGXB were not taken by the GG/GGX digit check, because B is not a digit.
            if (orderNumber.StartsWith("GGB") || orderNumber.StartsWith("GGXB"))
            {
                return FrontDivisionsForGGB(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("GB59"))
            {
                return FrontDivisionsForGB59(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("LGB59"))
            {
                return FrontDivisionsForLGB59(orderNumber);
            }

            if (orderNumber.StartsWith("LGB45"))
            {
                return FrontDivisionsForLGB45(orderNumber);
            }

            if (orderNumber.StartsWith("GI88"))
            {
                // GI88 codes receive their builder's result directly, which ends the search here.
                return FrontDivisionsForGI88(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("ARHG"))
            {
                return FrontDivisionsForARHG(orderNumber);
            }

            if (orderNumber.StartsWith("PSB"))
            {
                return FrontDivisionsForPSB(orderNumber);
            }

            // PSG2A and PSG2SA are tested before the bare PSG prefix, which both of them start
            // with.
            if (orderNumber.StartsWith("PSG2A"))
            {
                return FrontDivisionsForPSG2A(orderNumber);
            }

            if (orderNumber.StartsWith("PSG2SA"))
            {
                return FrontDivisionsForPSG2SA(orderNumber);
            }

            if (orderNumber.StartsWith("PSG"))
            {
                return FrontDivisionsForPSG(orderNumber);
            }

            if (orderNumber.StartsWith("PSVA2A"))
            {
                // PSVA2A with a 207 or 221 ending gets two 359 doors and a fixed part of 1178 or
                // 1323, with 38 or 37. Other endings fall through to the PSVA builder below.
                if (orderNumber.EndsWith("207"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1178, 40, 38, 201, 0);
                }
                if (orderNumber.EndsWith("221"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1323, 40, 37, 201, 0);
                }
            }

            if (orderNumber.StartsWith("PSVA2SA"))
            {
                // PSVA2SA gets the same treatment with 359, 178 and 178.
                if (orderNumber.EndsWith("207"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1178, 40, 38, 201, 0);
                }
                if (orderNumber.EndsWith("221"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1323, 40, 37, 201, 0);
                }
            }

            if (orderNumber.StartsWith("PSVA"))
            {
                return FrontDivisionsForPSVA(orderNumber);
            }

            // S4IDT with one of the known endings gets one door of the listed width. Other S4IDT
            // codes fall through to the S4I builder, since they also start with S4I.
            if (orderNumber.StartsWith("S4IDT"))
            {
                if (orderNumber.EndsWith("214"))
                {
                    return FrontDivisionsForOneDoor(2046, 6, 0);
                }

                if (orderNumber.EndsWith("179"))
                {
                    return FrontDivisionsForOneDoor(1685, 6, 0);
                }

                if (orderNumber.EndsWith("207"))
                {
                    return FrontDivisionsForOneDoor(1974, 6, 0);
                }

                if (orderNumber.EndsWith("221"))
                {
                    return FrontDivisionsForOneDoor(2118, 6, 0);
                }
            }

            if (orderNumber.StartsWith("S4I"))
            {
                return FrontDivisionsForS4I(orderNumber);
            }

            // SAS followed by a digit: 29 gives 287 and 36 gives 354. SASK has K at index 3 and is
            // handled next with a different cell type.
            if (orderNumber.StartsWith("SAS") && char.IsDigit(orderNumber[3]))
            {
                if (orderNumber.EndsWith("29"))
                {
                    return FrontDivisionsForOneDoor(287, 6, 0);
                }

                if (orderNumber.EndsWith("36"))
                {
                    return FrontDivisionsForOneDoor(354, 6, 0);
                }
            }

            if (orderNumber.StartsWith("SASK"))
            {
                if (orderNumber.EndsWith("29"))
                {
                    return FrontDivisionsForOneDoor(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 12, 0, -1);
                }

                if (orderNumber.EndsWith("36"))
                {
                    return FrontDivisionsForOneDoor(354, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, 12, 0, -1);
                }
            }

            // SB with a digit at index 2 and '0' at index 3; SBDT has letters there and takes the
            // next check.
            if (orderNumber.StartsWith("SB") && char.IsDigit(orderNumber[2]) && orderNumber[3] == '0')
            {
                return FrontDivisionsForSB(orderNumber);
            }

            if (orderNumber.StartsWith("SBDT"))
            {
                return FrontDivisionsForSBDT(orderNumber);
            }

            if (orderNumber.StartsWith("SD30"))
            {
                return FrontDivisionsForSD30(orderNumber);
            }

            if (orderNumber.StartsWith("SDA30"))
            {
                return FrontDivisionsForSDA30(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("SDADT30"))
            {
                return FrontDivisionsForSDADT30(idmObject, orderNumber);
            }

            if (orderNumber.StartsWith("SDDT30"))
            {
                return FrontDivisionsForSDDT30(orderNumber);
            }

            if (orderNumber.StartsWith("SG2A"))
            {
                return FrontDivisionsForSG2A(orderNumber);
            }

            if (orderNumber.StartsWith("SGAI"))
            {
                return FrontDivisionsForSGAI(orderNumber);
            }

            // SGA followed by a digit and ending in 0172 gets RSGA with 287 and a 1323 segment.
            // SGAI was taken just above.
            if (orderNumber.StartsWith("SGA") && char.IsDigit(orderNumber[3]) && orderNumber.EndsWith("0172"))
            {
                return
                    FrontDivisionsForRSGA(
                        287,
                        new Intermediate(1323, 3, 6));
            }

            // SG followed by a digit and '0' at index 3: the ending picks the layout. Longer
            // endings such as 200-01 do not end in 200, so the EndsWith tests below do not
            // overlap.
            if (orderNumber.StartsWith("SG") && char.IsDigit(orderNumber[2]) && orderNumber[3] == '0')
            {
                if (orderNumber.EndsWith("104"))
                {
                    return FrontDivisionsForOneDoor(936, 6, 3);
                }

                if (orderNumber.EndsWith("143"))
                {
                    return FrontDivisionsForOneDoor(1323, 6, 3);
                }

                if (orderNumber.EndsWith("172"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int> { 287, 1323 },
                            2, 6, 2, 4, 0);
                }

                if (orderNumber.EndsWith("200"))
                {
                    // Ending 200 gives two segments, 576 then 1323.
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(576, 1, 1),
                            new Intermediate(1323, 3, 11)
                        });
                }

                // The -01 endings use DefaultDoorWidth and 1178 for the two segments instead.
                if (orderNumber.EndsWith("200-01"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidth, 1, 1),
                            new Intermediate(1178, 3, 11)
                        });
                }

                // The -06 endings put the 1323 segment first.
                if (orderNumber.EndsWith("200-06"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 3, 6),
                            new Intermediate(576, 1, 11)
                        });
                }

                if (orderNumber.EndsWith("214"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidth, 1, 1),
                            new Intermediate(1323, 3, 11)
                        });
                }

                if (orderNumber.EndsWith("214-06"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 3, 6),
                            new Intermediate(DefaultDoorWidth, 1, 11)
                        });
                }

                // The 229-1xx endings add a third 287 segment of type
                // be_ft_zaoblena_dvirka_dilenska_mala.
                if (orderNumber.EndsWith("229-100"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(576, 1, 1),
                            new Intermediate(1323, 3, 11),
                            new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
                        });
                }

                if (orderNumber.EndsWith("229-101"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidth, 1, 1),
                            new Intermediate(1178, 3, 11),
                            new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
                        });
                }

                if (orderNumber.EndsWith("229-106"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 3, 6),
                            new Intermediate(576, 1, 11),
                            new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
                        });
                }

                // The 236 endings add a third 354 segment of type
                // be_ft_vlozka_plna_zaoblena_specialni_malovana.
                if (orderNumber.EndsWith("236"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(576, 1, 1),
                            new Intermediate(1323, 3, 11),
                            new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
                        });
                }

                if (orderNumber.EndsWith("236-01"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidth, 1, 1),
                            new Intermediate(1178, 3, 11),
                            new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
                        });
                }

                if (orderNumber.EndsWith("236-06"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 3, 6),
                            new Intermediate(576, 1, 11),
                            new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
                        });
                }

                // Ending 179 uses FrontDivisionsForU with 359 and 1323, as ending 172 does with
                // 287.
                if (orderNumber.EndsWith("179"))
                {
                    return
                        FrontDivisionsForU(
                            new List<int> { 359, 1323 },
                            2, 6, 2, 4, 0);
                }

                // Endings 207, 207-01 and 221 use DefaultWidthM-family first segments with 1323 or
                // 1178.
                if (orderNumber.EndsWith("207"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultWidthM, 1, 1),
                            new Intermediate(1323, 3, 11)
                        });
                }

                if (orderNumber.EndsWith("207-01"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidthM, 2, 1),
                            new Intermediate(1178, 3, 11)
                        });
                }

                if (orderNumber.EndsWith("221"))
                {
                    return
                        FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(DefaultDoorWidthM, 2, 1),
                            new Intermediate(1323, 3, 11)
                        });
                }

                // For the -25 endings AddEquipment is called before the exact comparisons, so an
                // SG -25 code other than the four SG60 codes still gets the equipment and then
                // continues down the chain.
                if (orderNumber.EndsWith("-25"))
                {
                    string div1 = "SG60";
                    AddEquipment(idmObject, IDMEquipmentTypes.be_zrcadlo);

                    if (orderNumber == div1 + "200-25")
                    {
                        return FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 4, 6),
                            new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0)
                        });
                    }

                    if (orderNumber == div1 + "214-25")
                    {
                        // SG60214-25 gets RSGA with DefaultClearance and a 1323 segment; a 576
                        // be_ft_zrcadlova_vypln cell is then inserted into the division.
                        IDMFrontDivisions frontDivisions =
                            FrontDivisionsForRSGA(DefaultClearance,
                            new Intermediate(1323, 4, 6));

                        InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
                        return frontDivisions;
                    }

                    if (orderNumber == div1 + "229-25")
                    {
                        return FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 4, 6),
                            new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
                            new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
                        });
                    }

                    if (orderNumber == div1 + "236-25")
                    {
                        return FrontDivisionsForSegments(new List<Intermediate>
                        {
                            new Intermediate(1323, 4, 6),
                            new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
                            new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
                        });
                    }
                }
            }

            if (orderNumber.StartsWith("SGDT"))
            {
                return FrontDivisionsForSGDT(orderNumber);
            }

            if (orderNumber.StartsWith("SVADT"))
            {
                // SVADT takes its width from the last three characters through the lookup; a
                // result of 0 or less falls through.
                int width2 = GetHeightWidthMirroredRecordForSVASeries(orderNumber.Substring(orderNumber.Length - 3, 3));
                if (width2 > 0)
                    return NewOneDivisionInstance(width2, CreateFrontCell(1, width2, 7, 0, 1));
            }

            // SVA with a digit at index 3 and '0' at index 4.
            if (orderNumber.StartsWith("SVA") && char.IsDigit(orderNumber[3]) && orderNumber[4] == '0')
            {
                return FrontDivisionsForSVA(orderNumber);
            }

            // SGS2A, SH60, SHDT60, SK60 and SKDT60 each return their builder's result directly.
            if (orderNumber.StartsWith("SGS2A"))
            {
                return FrontDivisionsForSGS2A(orderNumber);
            }

            if (orderNumber.StartsWith("SH60"))
            {
                return FrontDivisionsForSH60(orderNumber);
            }

            if (orderNumber.StartsWith("SHDT60"))
            {
                return FrontDivisionsForSHDT60(orderNumber);
            }

            if (orderNumber.StartsWith("SK60"))
            {
                return FrontDivisionsForSK60(orderNumber);
            }

            if (orderNumber.StartsWith("SKDT60"))
            {
                return FrontDivisionsForSKDT60(orderNumber);
            }


            if (orderNumber.StartsWith("SGSAI") && orderNumber.EndsWith("214"))
            {
                // SGSAI ending in 214 goes to FrontDivisionsForL04UBWithRadius with 576,
                // DefaultClearance and a 1323 segment.
                return FrontDivisionsForL04UBWithRadius(new List<int> { 576, DefaultClearance }, new Intermediate(1323, 3, -1));
            }

            // U followed by a digit, for codes not matched above. TK is removed together with the
            // U, so "U90TK" gives "90" and 450, and "U80" gives 400. int.TryParse fails for codes
            // with other letters or a dash, such as "U90-03", and the chain continues.
            if (orderNumber.StartsWith("U") && char.IsDigit(orderNumber[1]))
            {
                var hStr = orderNumber;
                if (orderNumber.EndsWith("TK"))
                {
                    hStr = orderNumber.Substring(1, orderNumber.Length - 3);
                }
                else
                {
                    hStr = orderNumber.Substring(1, orderNumber.Length - 1);
                }
                int h = 0;
                if (int.TryParse(hStr, out h))
                {
                    h = h / 2 * 10;
                    return FrontDivisionsForLU(new List<int> { 576, DefaultClearance }, h, hinge, 1, 0, 2);
                }
            }

            // PUE89, PUE90 and PMUE89 get the special-size layout, 758 for PM and 686 otherwise,
            // followed by a 38 stojka cell.
            if (orderNumber == "PUE89" || orderNumber == "PUE90" || orderNumber == "PMUE89")
            {
                (int Width, int Height) specialSize = GetHeightWidthForUETypes(idmObject);
                IDMFrontDivisions frontDivisions = FrontDivisionsForSpecialSize(orderNumber.StartsWith("PM") ? 758 : 686, specialSize.Width, specialSize.Height, hinge, false, true, 2);
                AddFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 38, IDMFrontCellTypes.be_ft_nahodna_stojka_s_vyrezem);
                return frontDivisions;
            }

            if (orderNumber.StartsWith("PUE2A"))
            {
                return FrontDivisionsForPU2A(new List<int> { 359, 287 }, 38);
            }

            if (orderNumber.StartsWith("PUE2SA"))
            {
                return FrontDivisionsForPU2A(new List<int> { 359, DefaultClearance, DefaultClearance }, 38);
            }

            // PMUP, SD2T and SDT return their builder's result directly; SD2T also gets the hinge.
            if (orderNumber.StartsWith("PMUP"))
            {
                return FrontDivisionsForPMUP(orderNumber);
            }

            if (orderNumber.StartsWith("SD2T"))
            {
                return FrontDivisionsForSD2T(orderNumber, hinge);
            }

            if (orderNumber.StartsWith("SDT"))
            {
                return FrontDivisionsForSDT(orderNumber);
            }

            // URV30/60 and MURV30/60 get ARV with 796 for M codes or 724, and variant 2. URV has R
            // at index 1, so the U-digit check above did not take them.
            if (orderNumber == "URV30" || orderNumber == "URV60" || orderNumber == "MURV30" || orderNumber == "MURV60")
            {
                return FrontDivisionsForARV(orderNumber.StartsWith("M") ? 796 : 724, 2);
            }

            // The HT codes get a single GetFrontCell(1) cell of DefaultDoorWidthM or 724.
            if (orderNumber == "MURV20HT")
            {
                return NewOneDivisionInstance(DefaultDoorWidthM, GetFrontCell(1));
            }

            if (orderNumber == "URV20HT")
            {
                return NewOneDivisionInstance(724, GetFrontCell(1));
            }

            // No branch returned a layout. Edits made by branches that matched without returning,
            // such as the SG -25 equipment, stay on the object.
            return null;
        }

        /// <summary>
        /// Marks the cabinet as a 45 degree shape (GB45, PGB45).
        /// </summary>
        private static void Add45DegreeAngle(IDMObject idmObject)
        {
            // Overwrites TK_SHAPE on the object's TypeKey; the previous value is not kept.
            idmObject.TypeKey.TK_SHAPE = (uint)IDMShapeKeys.Degree45;
        }

        /// <summary>
        /// GI88 cabinets: no layout of their fronts is known, so they get none, as a code that
        /// matches no series does.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGI88(IDMObject idmObject, string orderNumber)
        {
            return null;
        }
    }
}
