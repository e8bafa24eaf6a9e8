/*
 * Maps a GB38 model code to its front divisions by testing the code's ending against a fixed
 * series of suffixes and building the layout for the first one that matches. Each branch first
 * gets a base IDMFrontDivisions from a shared builder such as FrontDivisionsForDoors,
 * FrontDivisionsForMUH, CreateWebTopBottomLip or CreateStandardWithLip. It then takes the first
 * division of the first front group and changes that object in place by appending recess, blind,
 * shelf or plain cells. The appends rely on the builder having made at least one group that holds
 * at least one division. A code with no matching suffix yields null.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Suffixes are tested in source order and the method returns on the first match. A new
        /// suffix that is also the tail of an existing one, such as "03" against "200-03", would
        /// take over that branch if placed above it. EndsWith with no comparison argument uses the
        /// current culture's comparison, and a null modelCode throws instead of returning null.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGB38(string modelCode)
        {
            // Builds two door cells of 287 and 142. This is the only branch that uses dT54SdT54S:
            // the recess height is 396 less that value, and 112 goes with it.
            if (modelCode.EndsWith("104-02"))
            {
                var divisions = FrontDivisionsForDoors(new List<int>
                {
                    287,
                    142
                });
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 396 - dT54SdT54S, 112);
                return divisions;
            }
            // The three 143 branches below that call AppendRecessBlindCells pair 397 with 68, 399
            // with 66 and 408 with 57. Each pair sums to 465 before MarginLeft is subtracted, so
            // changing one value of a pair means checking the other.
            if (modelCode.EndsWith("143-01"))
            {
                var divisions = FrontDivisionsForOneDoor(720, 1, 2);
                // Both appends must reach the same division object, so it is read once into a
                // local. The recess cells are appended before the 142 blind cell.
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessBlindCells(division, 397 - MarginLeft, 68);
                AppendBlindCell(division, 142);
                return divisions;
            }
            if (modelCode.EndsWith("143-02"))
            {
                // A first cell of 576 followed by two drawers of 142 each, 860 in total, before
                // the recess cells are added.
                var divisions = FrontDivisionsForFirstCellAndDrawers(576, new List<int>
                {
                    142,
                    142
                }, 1);
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 399 - MarginLeft, 66);
                return divisions;
            }
            if (modelCode.EndsWith("143-06"))
            {
                // This is the same FrontDivisionsForMUH(720, 142, 2, 1) base that 200-01, 214-01
                // and 236-01 use; only the appended cells differ.
                var divisions = FrontDivisionsForMUH(720, 142, 2, 1);
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 408 - MarginLeft, 57);
                return divisions;
            }
            // 200-01 and 200-02 make the same append call with a 392 and 67 recess. They differ
            // only in the base: the MUH builder here, four doors in the next branch.
            if (modelCode.EndsWith("200-01"))
            {
                var divisions = FrontDivisionsForMUH(720, 142, 2, 1);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 67, 576, MarginBottom, 1);
                return divisions;
            }
            if (modelCode.EndsWith("200-02"))
            {
                // The four door heights sum to 287 + 287 + 142 + 142 = 858. 214-02 and 236-02 use
                // the same list.
                var divisions = FrontDivisionsForDoors(new List<int>
                {
                    287,
                    287,
                    142,
                    142
                });
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 67, 576, MarginBottom, 1);
                return divisions;
            }
            if (modelCode.EndsWith("200-03"))
            {
                var divisions = CreateWebTopBottomLip(576, 594, 1);
                // 200-03 and 200-04 share this AppendShelvesRecessBlindAndCell call and differ only in the builder, CreateWebTopBottomLip with
                // 576 or CreateStandardWithLip with 287 and 287. Keep the two calls alike.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 385, 41, new Intermediate(287, IDMFrontCellTypes.Flap_Doors, -1, 0), MarginBottom);
                return divisions;
            }
            if (modelCode.EndsWith("200-04"))
            {
                var divisions = CreateStandardWithLip(new List<int>
                {
                    287,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 385, 41, new Intermediate(287, IDMFrontCellTypes.Flap_Doors, -1, 0), MarginBottom);
                return divisions;
            }
            if (modelCode.EndsWith("214-01"))
            {
                var divisions = FrontDivisionsForMUH(720, 142, 2, 1);
                // Unlike the 200 branches, this call passes 720, u8N3ZZu8N3ZZ and 2 instead of
                // 576, MarginBottom and 1.
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 67, 720, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            // Paired with 214-01 in the same way that 200-02 is paired with 200-01: the same
            // four-door base and the same append as its sibling.
            if (modelCode.EndsWith("214-02"))
            {
                var divisions = FrontDivisionsForDoors(new List<int>
                {
                    287,
                    287,
                    142,
                    142
                });
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 67, 720, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (modelCode.EndsWith("214-03"))
            {
                // Against 200-03 and 200-04, the 214-03 and 214-04 pair passes 386 and 117 instead
                // of 385 and 41, a 354 flap-door cell instead of 287, and u8N3ZZu8N3ZZ instead of
                // MarginBottom.
                var divisions = CreateWebTopBottomLip(576, 594, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 117, new Intermediate(354, IDMFrontCellTypes.Flap_Doors, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (modelCode.EndsWith("214-04"))
            {
                var divisions = CreateStandardWithLip(new List<int>
                {
                    287,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 117, new Intermediate(354, IDMFrontCellTypes.Flap_Doors, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (modelCode.EndsWith("229-103"))
            {
                // The 229-103/104 pair and the 236-103/104 pair make identical calls except for
                // the third numeric argument, which is 41 for 229 and 111 for 236.
                var divisions = CreateWebTopBottomLip(576, 594, 1);
                // This overload takes a width and a count instead of a prebuilt Intermediate cell.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 41, 576, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            if (modelCode.EndsWith("229-104"))
            {
                var divisions = CreateStandardWithLip(new List<int>
                {
                    287,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 41, 576, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            if (modelCode.EndsWith("236-01"))
            {
                var divisions = FrontDivisionsForMUH(720, 142, 2, 1);
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // The 236-01 and 236-02 branches share these two steps. AppendRecessBlindCells sets the heights
                // first, then AppendCells gives the cells in order: 576 of type 1, then 354 of type 1.
                AppendRecessBlindCells(division, 396 - u8N3ZZu8N3ZZ, 67);
                AppendCells(division, new List<Intermediate>
                {
                    new Intermediate(576, 1, -1),
                    new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)
                });
                return divisions;
            }
            if (modelCode.EndsWith("236-02"))
            {
                var divisions = FrontDivisionsForDoors(new List<int>
                {
                    287,
                    287,
                    142,
                    142
                });
                var division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessBlindCells(division, 396 - u8N3ZZu8N3ZZ, 67);
                AppendCells(division, new List<Intermediate>
                {
                    new Intermediate(576, 1, -1),
                    new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)
                });
                return divisions;
            }
            if (modelCode.EndsWith("236-103"))
            {
                var divisions = CreateWebTopBottomLip(576, 594, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 111, 576, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            if (modelCode.EndsWith("236-104"))
            {
                var divisions = CreateStandardWithLip(new List<int>
                {
                    287,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 111, 576, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            if (modelCode.EndsWith("179-03"))
            {
                // Only 179-03, 207-03 and 221-13 build the web top/bottom lip base with 648; every
                // other CreateWebTopBottomLip call here passes 576.
                var divisions = CreateWebTopBottomLip(648, 594, 1);
                // This is the only branch that calls AppendShelvesRecessBlindCells, and it subtracts u8N3ZZu8N3ZZ from 44
                // inside the call.
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 44 - u8N3ZZu8N3ZZ, 0);
                return divisions;
            }
            if (modelCode.EndsWith("207-03"))
            {
                var divisions = CreateWebTopBottomLip(648, 594, 1);
                // The 207 and 221 pairs share 16, 386 and 40. The 207 pair appends a prebuilt 287
                // flap-door cell, and the 221 pair uses the width-and-count form with 431 and 1.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 40, new Intermediate(287, IDMFrontCellTypes.Flap_Doors, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (modelCode.EndsWith("207-04"))
            {
                // Divisions 359 and 287 sum to 646. This is the only CreateStandardWithLip list with unequal
                // entries.
                var divisions = CreateStandardWithLip(new List<int>
                {
                    359,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 40, new Intermediate(287, IDMFrontCellTypes.Flap_Doors, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (modelCode.EndsWith("221-13"))
            {
                var divisions = CreateWebTopBottomLip(648, 594, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 40, 431, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            if (modelCode.EndsWith("221-14"))
            {
                // Uses the same 359 and 287 list as 207-04, so the two stay in step if either
                // changes.
                var divisions = CreateStandardWithLip(new List<int>
                {
                    359,
                    287
                }, 594);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 386, 40, 431, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            // No default layout exists. Callers get null for an unknown code and must check for it
            // before reading FRONT_GROUP.
            return null;
        }
    }
}
