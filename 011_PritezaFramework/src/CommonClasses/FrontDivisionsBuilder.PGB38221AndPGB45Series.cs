/*
 * Builds front layouts from product code strings for the PGB38221 and PGB45 code families. Each
 * method tests the code's suffix, and for PGB45 first the digits after "PGB45". It then picks one
 * of four shared base factories (CreateThreeFlanges, CreateWebTwoFlanges,
 * FrontDivisionsFor2DoorsOneHalf or FrontDivisionsFor2DoorsPlusFixAWithoutDoors) with fixed
 * dimensions and adds cells through the Append and AddFrontCell helpers. Every added cell goes
 * into FRONT_GROUP[0].FRONT_DIVISION[0] of the object the factory just returned, so each branch
 * relies on that first group and division existing. A code that matches no branch yields null, not
 * an exception.
 */
using System;
using System.Collections.Generic;

namespace CommonClasses
{
    using Priteza.Datamodel.Priteza.Datamodel.IDM;
    using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Looks only at the last three characters of the code, so any string ending in a listed
        /// suffix matches. Branches are tested in order and the first match returns. Every suffix
        /// starts with "-" and no two are the same, so at most one branch can match. A null code
        /// throws NullReferenceException at the first EndsWith call.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38221(string code)
        {
            // "-71" is the only branch in this method that uses CreateThreeFlanges, here with 936.
            // It also differs in its cell: 576 with second argument 1 rather than DefaultDoorWidth
            // with 2, and offsets 392 and 122 rather than 391 and 64.
            if (code.EndsWith("-71"))
            {
                IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 122, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("-75") || code.EndsWith("-78"))
            {
                // Only the last character is tested here. The branch is entered only for "-75" or
                // "-78", so "-75" ends in "5" and gives shelvesCount 2, and "-78" ends in "8" and
                // gives 0. The PGB45 groups make the same 2-or-0 split by testing the full suffix.
                int shelvesCount = (code.EndsWith("5") ? 2 : 0);
                // The third argument is DefaultClearance. The "-85"/"-88" branch below calls the
                // same factory with the same 758 and 40 but passes DefaultSmallWidth, and that is
                // the only difference between the two base layouts.
                IDMFrontDivisions divisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                // The "-76" and "-77" branches repeat this call unchanged, with offsets 391 and 64
                // and a DefaultDoorWidth cell with second argument 2. Only the base layout tells
                // these three suffixes apart.
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(DefaultDoorWidth, 2, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("-76"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(DefaultDoorWidth, 2, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("-77"))
            {
                // The second 359 of the "-76" list becomes two sections of 178. Together they give
                // 356, which is 3 less than the 359 they replace.
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(DefaultDoorWidth, 2, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("-85") || code.EndsWith("-88"))
            {
                // This uses the same last-character test as above: "-85" yields 2 and "-88" yields
                // 0.
                int shelvesCount = (code.EndsWith("5") ? 2 : 0);
                IDMFrontDivisions divisions = CreateWebTwoFlanges(758, 40, DefaultSmallWidth, shelvesCount);
                // Here the arguments run 384, 55, 40, while the PGB45 groups call this method with
                // 455, 40, 55, so the 40 and the 55 swap places. When copying a call from one
                // family to the other, check each argument by its position, not just its value.
                AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (code.EndsWith("-86"))
            {
                // This is the "-76" list with DefaultSmallWidth at the end instead of
                // DefaultClearance. It follows the same change of third argument seen in the
                // "-85"/"-88" branch.
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (code.EndsWith("-87"))
            {
                IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            // Any suffix not listed above ends up here, for example "-72" or an empty code.
            // Callers get null and must check for it before use.
            return null;
        }

		/// <summary>
		/// Matches the three digits after "PGB45" at the start of the code first, then the suffix
		/// at the end. The prefix groups form an else-if chain, so only one group is searched. A
		/// known prefix with an unknown suffix leaves its group and reaches the final return null;
		/// it does not try any other group.
		/// </summary>
		private static IDMFrontDivisions FrontDivisionsForPGB45(string code)
        {
            // Each group test joins this prefix to three digits, so prefix + "184" gives
            // "PGB45184", and StartsWith compares against that whole string. A code such as
            // "PGB4518" is too short to match any group.
            string prefix = "PGB45";
            if (code.StartsWith(prefix + "184"))
            {
                // This cell is built once, before the suffix tests, and goes to the "-75"/"-78",
                // "-76" and "-77" branches, which differ only in their base layout. Being a local,
                // it is a new instance on every call. It uses the four-argument constructor with a
                // cell type, not the three-number form used in PGB38221.
                Intermediate cell = new Intermediate(287, IDMFrontCellTypes.Pivot_Open_Haler, 0, 0);
                if (code.EndsWith("-75") || code.EndsWith("-78"))
                {
                    // The full suffix "-75" gives a shelves count of 2, and "-78", the only other
                    // suffix that reaches this line, gives 0.
                    int shelvesCount = (code.EndsWith("-75") ? 2 : 0);
                    IDMFrontDivisions divisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 41, cell, u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 41, cell, u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-77"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 41, cell, u8N3ZZu8N3ZZ);
                    return divisions;
                }
                // "-96" starts from a plain {359, 359} list with no closing DefaultClearance
                // section. Rather than a recess, blind and cell, it adds a recess cell at 464 and
                // then a shelves group through AppendShelvesRecessBlindCells.
                if (code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359 }, 40);
                    // Kept in a local because the next two calls change the same division one
                    // after the other.
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessCell(division, 464);
                    AppendShelvesRecessBlindCells(division, 16, 455, 42, u8N3ZZu8N3ZZ);
                    return divisions;
                }
            }
            else if (code.StartsWith(prefix + "143"))
            {
                // In the "143" group, every offset is a fixed number minus MarginLeft. For
                // example, if MarginLeft were 20, then 469 - MarginLeft would pass 449.
                if (code.EndsWith("-75"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287 }, 40);
                    // "-75" and "-76" share the {359, 287} base and the offset 469 - MarginLeft.
                    // "-75" passes 174 as the second size. "-76" passes DefaultClearance instead
                    // and then adds a Cascade_Opened cell.
                    AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 469 - MarginLeft, 174);
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287 }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessBlindCells(division, 469 - MarginLeft, DefaultClearance);
                    // This is added after AppendRecessBlindCells has run on the same division. The
                    // same Cascade_Opened cell with value 32 also ends the "-85", "-86" and "-87"
                    // branches of this group.
                    AddFrontCell(division, 32, IDMFrontCellTypes.Cascade_Opened);
                    return divisions;
                }
                if (code.EndsWith("-85"))
                {
                    // The "-8x" branches use 50 and the "-9x" branches use 72 in the same argument
                    // slot, both in CreateThreeFlanges and as the second argument of
                    // FrontDivisionsFor2DoorsPlusFixAWithoutDoors. The other values change with
                    // it: the offset is 467 - MarginLeft against 468 - MarginLeft, and the size is
                    // 55 against 64.
                    IDMFrontDivisions divisions = CreateThreeFlanges(686, 40, 50, 2);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessBlindCells(division, 467 - MarginLeft, 55);
                    AddFrontCell(division, 32, IDMFrontCellTypes.Cascade_Opened);
                    return divisions;
                }
                if (code.EndsWith("-86"))
                {
                    // This uses the same {359, 287} list as "-75"/"-76" but builds it with
                    // FrontDivisionsFor2DoorsPlusFixAWithoutDoors. That factory's last four
                    // arguments are 40, 40, 0, 0 in every call in this file, so only the list and
                    // the second argument vary.
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 50, 40, 40, 0, 0);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessBlindCells(division, 467 - MarginLeft, 55);
                    AddFrontCell(division, 32, IDMFrontCellTypes.Cascade_Opened);
                    return divisions;
                }
                if (code.EndsWith("-87"))
                {
                    // The 287 section of "-86" becomes two DefaultClearance sections here. The
                    // "-97" branch repeats this list with 72 in place of 50.
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 50, 40, 40, 0, 0);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessBlindCells(division, 467 - MarginLeft, 55);
                    AddFrontCell(division, 32, IDMFrontCellTypes.Cascade_Opened);
                    return divisions;
                }
                if (code.EndsWith("-95"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(686, 40, 72, 2);
                    AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 468 - MarginLeft, 64);
                    return divisions;
                }
                if (code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 72, 40, 40, 0, 0);
                    AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 468 - MarginLeft, 64);
                    return divisions;
                }
                if (code.EndsWith("-97"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 72, 40, 40, 0, 0);
                    AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 468 - MarginLeft, 64);
                    return divisions;
                }
            }
            else if (code.StartsWith(prefix + "200"))
            {
                if (code.EndsWith("-91"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    // "-91", "-95" and "-92"/"-96" all start the same way: a {359,
                    // DefaultClearance} base, then an Etalon_R cell of 460 added to the division
                    // before the shelves call.
                    AddFrontCell(division, 460, IDMFrontCellTypes.Etalon_R);
                    // "-91" uses the overload that takes the width 359, MarginBottom and a
                    // trailing 0 as separate arguments. "-95" below wraps 359 in a Flap_Doors
                    // Intermediate and passes MarginBottom last. The values 16, 386 and 137 are
                    // the same in both.
                    AppendShelvesRecessBlindAndCell(division, 16, 386, 137, 359, MarginBottom, 0);
                    return divisions;
                }
                if (code.EndsWith("-95"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AddFrontCell(division, 460, IDMFrontCellTypes.Etalon_R);
                    AppendShelvesRecessBlindAndCell(division, 16, 386, 137, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), MarginBottom);
                    return divisions;
                }
                if (code.EndsWith("-71"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                    // This matches the "214" "-71" branch in its 462 offset and its Flap_Doors
                    // cell of 359. Its second size is 53, where "214" passes 197.
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 462, 53, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), MarginBottom);
                    return divisions;
                }
                if (code.EndsWith("-75"))
                {
                    // The shelves count here is a fixed 1. This group has no "-78" branch, so
                    // there is no 2-or-0 split as in the "207" and "221" groups.
                    IDMFrontDivisions divisions = CreateWebTwoFlanges(686, 40, DefaultClearance, 1);
                    // The "-75" to "-77" variants share this placement with offset 456 - MarginBottom. Only
                    // the section lists differ: one section of DefaultClearance, then 359 and 287 before
                    // it, then three of them.
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - MarginBottom, 576, 1);
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - MarginBottom, 576, 1);
                    return divisions;
                }
                if (code.EndsWith("-77"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - MarginBottom, 576, 1);
                    return divisions;
                }
                if (code.EndsWith("-85"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(686, 40, 50, 1);
                    // The "-85" to "-87" branches pass 576, MarginBottom and a trailing 1. The
                    // "-65" to "-67" branches below use the same three base layouts and keep 455,
                    // 40 and 55, but pass a Pivot_Spin Intermediate of 576 in place of the plain
                    // width.
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, MarginBottom, 1);
                    return divisions;
                }
                if (code.EndsWith("-86"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, MarginBottom, 1);
                    return divisions;
                }
                if (code.EndsWith("-87"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, MarginBottom, 1);
                    return divisions;
                }
                if (code.EndsWith("-65"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(686, 40, 50, 1);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, new Intermediate(576, IDMFrontCellTypes.Pivot_Spin, 0, 0), MarginBottom);
                    return divisions;
                }
                if (code.EndsWith("-66"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, new Intermediate(576, IDMFrontCellTypes.Pivot_Spin, 0, 0), MarginBottom);
                    return divisions;
                }
                if (code.EndsWith("-67"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, new Intermediate(576, IDMFrontCellTypes.Pivot_Spin, 0, 0), MarginBottom);
                    return divisions;
                }
                if (code.EndsWith("-92") || code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    // The test leaves out the hyphen, but only "-92" and "-96" reach this line. So
                    // "-96" picks Flap_Doors and "-92" gets Pivot_Open_Haler.
                    var cellType = (code.EndsWith("96") ? IDMFrontCellTypes.Flap_Doors : IDMFrontCellTypes.Pivot_Open_Haler);
                    AddFrontCell(division, 460, IDMFrontCellTypes.Etalon_R);
                    // The third constructor argument follows the cell type: Flap_Doors gives 0 and
                    // Pivot_Open_Haler gives -1. So "-92" builds Intermediate(359,
                    // Pivot_Open_Haler, -1, 0) and "-96" builds Intermediate(359, Flap_Doors, 0,
                    // 0). The values 456 and 67 here replace the 386 and 137 of "-91"/"-95".
                    AppendShelvesRecessBlindAndCell(division, 16, 456, 67, new Intermediate(359, cellType, cellType == IDMFrontCellTypes.Flap_Doors ? 0 : -1, 0), MarginBottom);
                    return divisions;
                }
            }
            else if (code.StartsWith(prefix + "214"))
            {
                if (code.EndsWith("-71"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 462, 197, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-73"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                    // The "214" group uses u8N3ZZu8N3ZZ where the "200" group uses MarginBottom. Its "-73"
                    // suffix appears in no other prefix block.
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 463 - u8N3ZZu8N3ZZ, new Intermediate(556, 1, 0));
                    return divisions;
                }
                if (code.EndsWith("-75"))
                {
                    IDMFrontDivisions divisions = CreateWebTwoFlanges(686, 40, DefaultClearance, 1);
                    // The "214" "-75" to "-77" branches use the same base layouts as the matching
                    // "200" branches. The difference is the cell: DefaultDoorWidth with 2 here,
                    // where "200" passes 576 with 1.
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, DefaultDoorWidth, 2);
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, DefaultDoorWidth, 2);
                    return divisions;
                }
                if (code.EndsWith("-77"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, DefaultDoorWidth, 2);
                    return divisions;
                }
                if (code.EndsWith("-85"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(686, 40, 50, 1);
                    // As with "-75" to "-77", these branches match "200" except for the last three
                    // arguments. Here they are DefaultDoorWidth, u8N3ZZu8N3ZZ and 2; in "200" they
                    // are 576, MarginBottom and 1.
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-86"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-87"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-95"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AddFrontCell(division, 459, IDMFrontCellTypes.Etalon_R);
                    // "-95" and "-96" share the base layout and an Etalon_R cell of 459, where
                    // "200" uses 460. "-95" passes the blind sizes 382 and 69. "-96" instead calls
                    // AppendShelvesRecessAndCell with the offset 452 - u8N3ZZu8N3ZZ and no blind
                    // size.
                    AppendShelvesRecessBlindAndCell(division, 16, 382, 69, 576, u8N3ZZu8N3ZZ, 1);
                    return divisions;
                }
                if (code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AddFrontCell(division, 459, IDMFrontCellTypes.Etalon_R);
                    AppendShelvesRecessAndCell(division, 16, 452 - u8N3ZZu8N3ZZ, 576, 1);
                    return divisions;
                }
            }
            else if (code.StartsWith(prefix + "207"))
            {
                if (code.EndsWith("-71"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                    // Of the "-71" branches, this is the only one with a cell width of 431. The
                    // "221" "-71" branch passes 576 with 1 and a second size of 52.
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 462, 53, new Intermediate(431, 1, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-75") || code.EndsWith("-78"))
                {
                    // Full-suffix test again: "-75" gives 2 and "-78" gives 0. The same pattern is
                    // used by the "-85"/"-88" branch and the "221" group below.
                    int shelvesCount = (code.EndsWith("-75") ? 2 : 0);
                    IDMFrontDivisions divisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                    // The "-75" to "-77" branches here pass one Intermediate(576, 1, 0) object.
                    // The "200" and "214" groups instead pass a width and a number as separate
                    // arguments.
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(576, 1, 0));
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(576, 1, 0));
                    return divisions;
                }
                if (code.EndsWith("-77"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(576, 1, 0));
                    return divisions;
                }
                if (code.EndsWith("-85") || code.EndsWith("-88"))
                {
                    int shelvesCount = (code.EndsWith("-85") ? 2 : 0);
                    // Unlike the "-86" and "-87" branches, this one builds with CreateThreeFlanges. Here "-85"
                    // gives 2 and "-88" gives 0.
                    IDMFrontDivisions divisions = CreateThreeFlanges(758, 40, 50, shelvesCount);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, u8N3ZZu8N3ZZ, 1);
                    return divisions;
                }
                if (code.EndsWith("-86"))
                {
                    // The "-86" and "-87" lists are {359, 359} and {359, 178, 178}, which are the
                    // "-76" and "-77" lists without the closing DefaultClearance. The "221" group
                    // uses the same pair of lists.
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, u8N3ZZu8N3ZZ, 1);
                    return divisions;
                }
                if (code.EndsWith("-87"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, 576, u8N3ZZu8N3ZZ, 1);
                    return divisions;
                }
                if (code.EndsWith("-92"))
                {
                    // Both "-92" and "-96" here use {359, 178}, where the "184" "-96" branch uses
                    // {359, 359}. Their recess cell sits at 462 rather than 464.
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178 }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    // "-92" and "-96" differ only in the cell type passed to AppendShelvesRecessBlindAndCell. The AppendRecessCell call
                    // runs first in both.
                    AppendRecessCell(division, 462);
                    AppendShelvesRecessBlindAndCell(division, 16, 454, 103, new Intermediate(359, IDMFrontCellTypes.Pivot_Open_Haler, 0, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178 }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessCell(division, 462);
                    AppendShelvesRecessBlindAndCell(division, 16, 454, 103, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
            }
            else if (code.StartsWith(prefix + "221"))
            {
                if (code.EndsWith("-71"))
                {
                    IDMFrontDivisions divisions = CreateThreeFlanges(936, 40, 50, 2);
                    // This matches the "207" "-71" call except for 52 in place of 53 and a cell of
                    // 576 in place of 431.
                    AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 462, 52, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
                if (code.EndsWith("-75") || code.EndsWith("-78"))
                {
                    int shelvesCount = (code.EndsWith("-75") ? 2 : 0);
                    IDMFrontDivisions divisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                    // The "221" group matches the "207" group except that it passes a DefaultDoorWidth
                    // cell with second argument 2 instead of 576 with 1.
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(DefaultDoorWidth, 2, 0));
                    return divisions;
                }
                if (code.EndsWith("-76"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(DefaultDoorWidth, 2, 0));
                    return divisions;
                }
                if (code.EndsWith("-77"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                    AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 456 - u8N3ZZu8N3ZZ, new Intermediate(DefaultDoorWidth, 2, 0));
                    return divisions;
                }
                if (code.EndsWith("-85") || code.EndsWith("-88"))
                {
                    int shelvesCount = (code.EndsWith("-85") ? 2 : 0);
                    // These are the "207" "-85"/"-88" layouts and shelf split again. The only
                    // change is the last arguments: DefaultDoorWidth with 2 instead of 576 with 1.
                    IDMFrontDivisions divisions = CreateThreeFlanges(758, 40, 50, shelvesCount);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-86"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-87"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 50, 40, 40, 0, 0);
                    AppendRecessBlindMiscellaneousAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 455, 40, 55, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                    return divisions;
                }
                if (code.EndsWith("-96"))
                {
                    IDMFrontDivisions divisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178 }, 40);
                    IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    AppendRecessCell(division, 462);
                    // "-96" is the only shelves branch in "221". Compared with the "207" "-96"
                    // branch, it passes 30 instead of 103, and a Pivot_Open_Haler cell of 576
                    // instead of a Flap_Doors cell of 359.
                    AppendShelvesRecessBlindAndCell(division, 16, 454, 30, new Intermediate(576, IDMFrontCellTypes.Pivot_Open_Haler, 0, 0), u8N3ZZu8N3ZZ);
                    return divisions;
                }
            }
            // Reached when no prefix group matches, or when a group matched but none of its
            // suffixes did. For example, a "PGB45143" code ending in "-71" returns null here,
            // because the "143" group has no "-71" branch.
            return null;
        }
    }
}
