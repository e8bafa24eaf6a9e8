/*
 * Picks a front-division layout for a product code by testing the end of the code against a fixed
 * run of suffixes, with one static method per series. Each branch first gets an IDMFrontDivisions
 * from one builder helper: FrontDivisionsForDoors, FrontDivisionsForOneDoor, FrontDivisionsForMUH,
 * FrontDivisionsForFirstCellAndDrawers, CreateWebTopBottomLip, CreateStandardWithLip or
 * CreateWebWithLips. Most branches then edit FRONT_GROUP[0].FRONT_DIVISION[0] with one or two
 * append or insert helpers and return the object they started from. Tests run top to bottom and
 * the first matching suffix wins. A code that matches no suffix gets null. The branches share the
 * partial class's constants, such as DefaultClearance, MarginTop, Es8tYEs8tY and u8N3ZZu8N3ZZ.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using System;
using System.Collections.Generic;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Returns null for a code with no matching suffix, so callers must check the result. A
        /// null code throws NullReferenceException at the first EndsWith. Because only the end of
        /// the code is tested, a new suffix placed below an existing one that it ends with can
        /// never match. Every branch that edits a division indexes FRONT_GROUP[0] and
        /// FRONT_DIVISION[0], so it relies on its builder returning at least one group that holds
        /// at least one division.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGB45(string code)
		{
			// The door list is {287, DefaultClearance}. The second step's height is worked out at
			// the call as 466 minus dT54SdT54S, so changing that constant moves this layout while
			// the trailing 42 stays fixed.
			if (code.EndsWith("104-02"))
			{
				IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
				{
					287,
					DefaultClearance
				});
				AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 466 - dT54SdT54S, 42);
				return divisions;
			}
            // This branch and the "200-01", "214-01", "229-101", "229-105", "179-01", "207-01" and
            // "221-01" branches all start from FrontDivisionsForMUH with the same last two arguments (1, 1). The
            // step that follows is what tells those layouts apart.
            if (code.EndsWith("143-01"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 467 - MarginLeft, DefaultClearance);
                return divisions;
            }
            // The "143-51" and "143-53" layouts end with the same AppendRecessCell(…, 450) step.
            // They differ only in the base: this one uses FrontDivisionsForFirstCellAndDrawers
            // with two DefaultClearance entries and a count of 1, and "143-53" uses
            // FrontDivisionsForMUH.
            if (code.EndsWith("143-51"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForFirstCellAndDrawers(576, new List<int>
				{
					DefaultClearance,
					DefaultClearance
				}, 1);
                AppendRecessCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 450);
                return divisions;
            }
            if (code.EndsWith("143-53"))
            {
                // This is the same FrontDivisionsForMUH call as "143-01" except for the first argument and the
                // third argument (2 instead of 1). The "200-17" and "214-17" branches repeat this
                // exact call.
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultDoorWidth, DefaultClearance, 2, 1);
                AppendRecessCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 450);
                return divisions;
            }
            if (code.EndsWith("172-06"))
            {
                // The "172-06" and "172-07" pairs use the same second step and differ only in the
                // first call. One builds with CreateWebTopBottomLip and a single count, the other with CreateStandardWithLip and an
                // explicit list of two 287 widths. The same pattern repeats for 200-06/07,
                // 214-19/20, 229-06/07, 236-06/07, 236-19/20, 179-06/07, 207-06/07 and 221-19/20.
                // Keep each pair's second-step arguments in step when editing one of them.
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 466, 1);
                // This call and the one in "172-07" both end with MarginTop, while the later shelf
                // calls in this method pass u8N3ZZu8N3ZZ in that place.
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 105, MarginTop);
                return divisions;
            }
            if (code.EndsWith("172-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					287
				}, 466);
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 105, MarginTop);
                return divisions;
            }
            // This is the only FrontDivisionsForOneDoor call in the file. The height 475 -
            // MarginTop is computed at the call, and 82 is passed as the last argument.
            if (code.EndsWith("172-13"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForOneDoor(X8Wa6ZX8Wa6Z, 1, 3);
                AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 475 - MarginTop, 82);
                return divisions;
            }
            if (code.EndsWith("172-25"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
				{
					287, 
					287
				});
                // Intermediate is built here with a size, a cell type and two trailing ints (-1, 0).
                // Elsewhere it is built with three ints, such as (576, 1, -1). Both constructor
                // forms are in use, so check which overload a new call binds to.
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 466 - MarginTop, new Intermediate(576, IDMFrontCellTypes.TrimL, -1, 0));
                return divisions;
            }
            // This step uses the same helper as "172-06" and "172-07" but with 463 and 115 instead
            // of 456 and 105. Its base is a 287 width plus DefaultClearance, built with Es8tYEs8tY
            // where those two branches use 466.
            if (code.EndsWith("172-51"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					DefaultClearance
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 463, 115, MarginTop);
                return divisions;
            }
            if (code.EndsWith("200-06"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 462, 1);
                // This uses the four-argument Intermediate form (354, TrimR, -1, 0). The same
                // value is passed in "200-07", "200-51", "214-08", "214-52", "229-105", "207-06"
                // and "207-07", so a change to this cell has to be repeated in each of them.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 452, 38, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("200-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 452, 38, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("200-11"))
            {
                // This branch returns the CreateWebWithLips result directly, with no further edits to a
                // division. Any extra step added here means storing the result first, as the other
                // branches do.
                return CreateWebWithLips(964, 461 - MarginBottom, DefaultSmallWidth, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), 2);
            }
            // This has the same Intermediate and trailing 2 as "200-11", but a different first
            // argument (X8Wa6ZX8Wa6Z), height (457 rather than 461, minus MarginBottom) and third
            // value (26 rather than DefaultSmallWidth).
            if (code.EndsWith("200-13"))
            {
                return CreateWebWithLips(X8Wa6ZX8Wa6Z, 457 - MarginBottom, 26, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), 2);
            }
            if (code.EndsWith("200-01"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                // Arguments follow the order used at every AppendRecessBlindAndCell call: division, a height, a size,
                // a width, a shared constant, then a trailing small int (0, 1 or 2).
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 461, DefaultClearance, 576, MarginBottom, 1);
                return divisions;
            }
            // Both this branch and "214-17" follow the shared FrontDivisionsForMUH call with
            // AppendRecessAndCell. Here the step gets 460 - MarginBottom, 576 and 1. "214-17" gets
            // 460 - u8N3ZZu8N3ZZ, DefaultDoorWidth and 2.
            if (code.EndsWith("200-17"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultDoorWidth, DefaultClearance, 2, 1);
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 460 - MarginBottom, 576, 1);
                return divisions;
            }
            // The base is one 287 width plus DefaultClearance at height Es8tYEs8tY, as in
            // "172-51". The second step then passes 456 and 48 with the 354 TrimR cell and
            // MarginBottom.
            if (code.EndsWith("200-51"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					DefaultClearance
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 48, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), MarginBottom);
                return divisions;
            }
            // This branch uses the three-int Intermediate form (576, 1, -1) and ends
            // CreateWebWithLips with 3, where "200-11" passes 2.
            if (code.EndsWith("214-11"))
            {
                return CreateWebWithLips(964, 462 - u8N3ZZu8N3ZZ, 41, new Intermediate(576, 1, -1), 3);
            }
            // AppendCells takes its cells as a list, here two identical 258 TrimR Intermediates.
            // The list order is the order they are handed over, and a third cell would be one more
            // list entry.
            if (code.EndsWith("214-13"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(X8Wa6ZX8Wa6Z, 464 - u8N3ZZu8N3ZZ, 3);
                AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
				{
					new Intermediate(258, IDMFrontCellTypes.TrimR, -1, 0), 
					new Intermediate(258, IDMFrontCellTypes.TrimR, -1, 0)
				});
                return divisions;
            }
            // This has the same base as "200-01". The second step changes three values: width
            // DefaultDoorWidth instead of 576, u8N3ZZu8N3ZZ instead of MarginBottom, and a
            // trailing 2 instead of 1. The 461 height and DefaultClearance are kept.
            if (code.EndsWith("214-01"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 461, DefaultClearance, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (code.EndsWith("214-17"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultDoorWidth, DefaultClearance, 2, 1);
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 460 - u8N3ZZu8N3ZZ, DefaultDoorWidth, 2);
                return divisions;
            }
            // The base height here is the constant Es8tYEs8tY rather than a literal. "214-52"
            // repeats this second step except for its third number, 47 where this branch passes
            // 42.
            if (code.EndsWith("214-08"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, Es8tYEs8tY, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 461, 42, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("214-19"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 462, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 105, new Intermediate(431, 1, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("214-20"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287, 
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 105, new Intermediate(431, 1, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("214-52"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					287
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 461, 47, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            // This branch passes 106 as the third number of its second step, where "229-07" passes
            // 105. The other arguments of the two calls are the same.
            if (code.EndsWith("229-06"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 462, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 106, new Intermediate(576, 1, -1),
                    u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("229-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287, 
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 105, new Intermediate(576, 1, -1), 
                    u8N3ZZu8N3ZZ);
                return divisions;
            }
            // This passes the three-int Intermediate (DefaultDoorWidth, 2, -1) with a trailing 2.
            // "236-11" passes the same Intermediate with 113 and a trailing 3.
            if (code.EndsWith("229-11"))
            {
                return CreateWebWithLips(964, 462 - u8N3ZZu8N3ZZ, 43, new Intermediate(DefaultDoorWidth, 2, -1), 2);
            }
            if (code.EndsWith("229-13"))
            {
                return CreateWebWithLips(X8Wa6ZX8Wa6Z, 462 - u8N3ZZu8N3ZZ, 89, new Intermediate(576, 1, -1), 3);
            }
            // The second step has the argument order noted at "200-01". Here the size is 71 and
            // the width 936 rather than DefaultClearance and 576, and the height is 462 rather
            // than 461.
            if (code.EndsWith("229-101"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 462, 71, 936, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (code.EndsWith("229-117"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 2, 1);
                // The first division is kept in a local because two steps edit it in turn. AppendRecessAndCell
                // runs before InsertFrontCell, and the second call works on the division as the first one left
                // it.
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // The height 605 - u8N3ZZu8N3ZZ uses a larger literal than the 460-range heights
                // in the other AppendRecessAndCell calls in this method.
                AppendRecessAndCell(division, 605 - u8N3ZZu8N3ZZ, 576, 1); 
                // This is the only InsertFrontCell call in the file with 12 as its fourth
                // argument. The other five-argument calls pass -1 there.
                InsertFrontCell(division, 287,
                    IDMFrontCellTypes.TrimR, 12, 0);
                return divisions;
            }
            // This branch uses the three-int Intermediate with 936 and 3. By contrast, "229-101"
            // and "236-101" pass 936 with a trailing 2 to their own helpers.
            if (code.EndsWith("229-15"))
            {
                return CreateWebWithLips(DefaultDoorWidth, 460 - u8N3ZZu8N3ZZ, 73, new Intermediate(936, 3, -1), 2);
            }
            // Two helpers edit the same division in order: AppendRecessCell with Es8tYEs8tY first,
            // then the shelf step. The second call works on the division as the first left it, so
            // swapping them changes the result.
            if (code.EndsWith("229-105"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendRecessCell(division, Es8tYEs8tY);
                AppendShelvesRecessBlindAndCell(division, 16, 456, 49, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            // This is the only CreateWebTopBottomLip call with DefaultDoorWidth and a count of 2.
            // Its second step uses the four-argument Intermediate with 287 and 116.
            if (code.EndsWith("229-112"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, Es8tYEs8tY, 2);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 116, new Intermediate(287, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("236-06"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 464, 1);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // This AppendShelvesRecessBlindAndCell overload takes a size and a cell type directly instead of a Intermediate. It
                // is followed by a InsertFrontCell call with the same 354 FrontModule pair, so the two calls
                // must change together.
                AppendShelvesRecessBlindAndCell(division, 16, 455, 38, 354, IDMFrontCellTypes.FrontModule, u8N3ZZu8N3ZZ);
                InsertFrontCell(division, 354, IDMFrontCellTypes.FrontModule, -1, 0);
                return divisions;
            }
            if (code.EndsWith("236-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287,
					287
				}, 464);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                AppendShelvesRecessBlindAndCell(division, 16, 455, 38, 354, IDMFrontCellTypes.FrontModule, u8N3ZZu8N3ZZ);
                InsertFrontCell(division, 354, IDMFrontCellTypes.FrontModule, -1, 0);
                return divisions;
            }
            // This has the same Intermediate as "229-11", but 113 instead of 43 and a trailing 3
            // instead of 2.
            if (code.EndsWith("236-11"))
            {
                return CreateWebWithLips(964, 462 - u8N3ZZu8N3ZZ, 113, new Intermediate(DefaultDoorWidth, 2, -1), 3);
            }
            if (code.EndsWith("236-13"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(X8Wa6ZX8Wa6Z, 478 - u8N3ZZu8N3ZZ, 3);
                // This InsertFrontCell overload takes a size and a count, unlike the five-argument form used
                // elsewhere.
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
                return divisions;
            }
            // "236-19" and "236-20" share this second step, with 453 and 32 and the three-int
            // Intermediate (DefaultDoorWidth, 2, -1). Only their bases differ.
            if (code.EndsWith("236-19"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, 462, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 32, new Intermediate(DefaultDoorWidth, 2, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("236-20"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287, 
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 32, new Intermediate(DefaultDoorWidth, 2, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            // The base is the same FrontDivisionsForFirstCellAndDrawers call as "143-51". The
            // second step is AppendRecessAndCell with 460 - u8N3ZZu8N3ZZ, a width of 936 and 2.
            if (code.EndsWith("236-101"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForFirstCellAndDrawers(576, new List<int>
				{
					DefaultClearance,
					DefaultClearance
				}, 1);
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 460 - u8N3ZZu8N3ZZ, 936, 2);
                return divisions;
            }
            if (code.EndsWith("236-105"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(576, Es8tYEs8tY, 1);
                // This AppendShelvesRecessBlindAndCell overload ends with a width, a shared constant and a small int rather
                // than a Intermediate.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 41, 576, u8N3ZZu8N3ZZ, 1);
                return divisions;
            }
            // This is the only CreateStandardWithLip call in this method with a single width
            // (354). The shelf step uses the overload that ends with DefaultDoorWidth,
            // u8N3ZZu8N3ZZ and 2.
            if (code.EndsWith("236-152"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					354
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 119, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            // Both suffixes lead to one layout, so a change here affects both codes. To split
            // them, add a separate branch above this one.
            if (code.EndsWith("179-14") || code.EndsWith("179-04"))
            {
                return CreateWebWithLips(DefaultDoorWidthM, 465 - u8N3ZZu8N3ZZ, 70,
                    new Intermediate(359, IDMFrontCellTypes.FrontModule, -1, 0), 2);
            }
            if (code.EndsWith("179-01"))
            {
                // This uses DefaultWidthM instead of 576. The second step's size and width (70 and
                // 359) are repeated exactly in "179-02".
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 70, 359, u8N3ZZu8N3ZZ, 0);
                return divisions;
            }
            // The base is three door widths (359, 287, DefaultClearance), and the second step is
            // the same as in "179-01". "221-02" follows the same pattern with 138 and
            // DefaultDoorWidth.
            if (code.EndsWith("179-02"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
				{
					359,
					287,
					DefaultClearance
				});
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 70, 359, u8N3ZZu8N3ZZ, 0);
                return divisions;
            }
            // Unlike the 172 pair, both 179 shelf calls pass 458 and end with u8N3ZZu8N3ZZ. The
            // lipped counterpart in "179-07" takes widths {359, 287}, not two 287s.
            if (code.EndsWith("179-06"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultWidthM, 461, 1);
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 458, 105, u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("179-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359,
					287
				}, 461);
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 458, 105, u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("179-13"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(X8Wa6ZX8Wa6Z, 465 - u8N3ZZu8N3ZZ, 2);
                IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                // string.Format("Z{0}[{1}]", "161", 3) produces "Z161[3]", which is added to the
                // end of the existing definition. A null FRONT_DIVISION_DEF is treated as empty by
                // the + operator. The 3 in the brackets and the 3u given to NewFixedBlindCell on
                // the next line have to change together.
                division.FRONT_DIVISION_DEF = division.FRONT_DIVISION_DEF + string.Format("Z{0}[{1}]", (object)"161", (object)3);
                division.FRONT_CELL.Add(NewFixedBlindCell(3u));
                return divisions;
            }
            if (code.EndsWith("179-51"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359,
					DefaultClearance
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 465, 110, u8N3ZZu8N3ZZ);
                return divisions;
            }
            // Both suffixes share this layout. The InsertFrontCell size-and-count overload is used
            // as in "236-13", here with DefaultDoorWidth and 2.
            if (code.EndsWith("207-15") || code.EndsWith("207-04"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidthM, 460 - u8N3ZZu8N3ZZ, 2);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
                return divisions;
            }
            if (code.EndsWith("207-01"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 460 - u8N3ZZu8N3ZZ, DefaultDoorWidth, 2);
                return divisions;
            }
            // The height is passed already reduced (460 - u8N3ZZu8N3ZZ) for a three-width base.
            // The insert step that follows is identical to the one in "207-15" and "207-04".
            if (code.EndsWith("207-02"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359,
					287,
					DefaultClearance
				}, 460 - u8N3ZZu8N3ZZ);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
                return divisions;
            }
            // This uses the four-argument Intermediate with 359 TrimR. The same 359 appears as a
            // width in "207-02", "207-07" and "207-09".
            if (code.EndsWith("207-13"))
            {
                return CreateWebWithLips(X8Wa6ZX8Wa6Z, 465 - u8N3ZZu8N3ZZ, 85, new Intermediate(359,
                    IDMFrontCellTypes.TrimR, -1, 0), 2);
            }
            if (code.EndsWith("207-05"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultWidthM, Es8tYEs8tY, 1);
                // This AppendShelvesRecessAndCell call subtracts the shared constant from 456 in place. The "207-09"
                // branch uses the same expression, so the two stay equal only while both are
                // written the same way.
                AppendShelvesRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456 - u8N3ZZu8N3ZZ, 258, 
                    IDMFrontCellTypes.TrimR);
                return divisions;
            }
            // This branch passes 453 where "207-07" passes 452. Their 38 and Intermediate
            // arguments are the same.
            if (code.EndsWith("207-06"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultWidthM, 462, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 38, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("207-07"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359, 
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 452, 38, new Intermediate(354, IDMFrontCellTypes.TrimR, -1, 0), u8N3ZZu8N3ZZ);
                return divisions;
            }
            // The base matches "207-07" except that its height is Es8tYEs8tY. The second step is
            // the same AppendShelvesRecessAndCell call as in "207-05".
            if (code.EndsWith("207-09"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359,
					287
				}, Es8tYEs8tY);
                AppendShelvesRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456 - u8N3ZZu8N3ZZ, 258, IDMFrontCellTypes.TrimR);
                return divisions;
            }
            // The 138 here matches the size used in "221-01" and "221-02", and the Intermediate is
            // the three-int DefaultDoorWidth form with 2.
            if (code.EndsWith("221-14") || code.EndsWith("221-04"))
            {
                return CreateWebWithLips(DefaultDoorWidthM, 465 - u8N3ZZu8N3ZZ, 138, new Intermediate(DefaultDoorWidth, 2, -1), 2); 
            }
            if (code.EndsWith("221-01"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 138, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            // This has the same second step as "221-01". Only the base differs, being three door
            // widths instead of FrontDivisionsForMUH.
            if (code.EndsWith("221-02"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
				{
					359,
					287,
					DefaultClearance
				});
                AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465, 138, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
                return divisions;
            }
            if (code.EndsWith("221-13"))
            {
                // The CreateWebWithLips result is stored here because a InsertFrontCell call follows. The InsertFrontCell call then adds
                // a 287 TrimR on top of the 258 TrimR passed to CreateWebWithLips.
                IDMFrontDivisions divisions = CreateWebWithLips(X8Wa6ZX8Wa6Z, 464 - u8N3ZZu8N3ZZ, 42,
                    new Intermediate(258, IDMFrontCellTypes.TrimR, -1, 0), 2);
                InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.TrimR, -1, 0);
                return divisions;
            }
            if (code.EndsWith("221-08"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultWidthM, Es8tYEs8tY, 1);
                // This AppendShelvesRecessBlindAndCell overload takes the size and cell type directly. The "221-52" branch
                // repeats these exact arguments.
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 42, 359, IDMFrontCellTypes.TrimR, u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("221-52"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359, 
					287
				}, Es8tYEs8tY);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 456, 42, 359, IDMFrontCellTypes.TrimR, u8N3ZZu8N3ZZ);
                return divisions;
            }
            // This branch is "214-19" with DefaultWidthM in place of 576. "221-20" likewise
            // differs from "214-20" only in its first width, 359 instead of 287.
            if (code.EndsWith("221-19"))
            {
                IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultWidthM, 462, 1);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 105, new Intermediate(431, 1, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            if (code.EndsWith("221-20"))
            {
                IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					359, 
					287
				}, 462);
                AppendShelvesRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 453, 105, new Intermediate(431, 1, -1), u8N3ZZu8N3ZZ);
                return divisions;
            }
            // Reached only when none of the suffixes above matched.
            return null;
        }
        
		/// <summary>
		/// Uses the same suffix-matching scheme as the GB45 method. It returns null for a null
		/// result path too, so a code must be routed to the matching series method to get a layout.
		/// </summary>
		private static IDMFrontDivisions FrontDivisionsForGB60(string code)
		{
			// The base is one 287 width at height Es8tYEs8tY. The shelf step passes 393 and 39 and
			// ends with MarginLeft.
			if (code.EndsWith("143-02"))
			{
				IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					287
				}, Es8tYEs8tY);
				AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 393, 39, MarginLeft);
				return divisions;
			}
			// The base is a single 258 width. The definition string and the front cell are then
			// extended by hand, not through an append helper.
			if (code.EndsWith("143-03"))
			{
				IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
				{
					258
				}, Es8tYEs8tY);
				IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
				// The definition gains "Z16[3]" here, since {0} is filled with 16 and the [3] is
				// literal. As with the "179-13" branch, the GetFrontCell(3u) cell added next must stay
				// paired with this segment.
				division.FRONT_DIVISION_DEF = division.FRONT_DIVISION_DEF + string.Format("Z{0}[3]", (object)16);
				// This branch adds its cell with GetFrontCell(3u), whereas "179-13" uses
				// NewFixedBlindCell(3u) for its matching segment.
				division.FRONT_CELL.Add(GetFrontCell(3u));
				return divisions;
			}
            // The door list {287, 287, DefaultClearance} has the same shape as the three-width
            // bases in the GB45 179 and 221 branches, but with 287 in place of 359.
            if (code.EndsWith("172-02"))
            {
                IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
				{
					287,
					287,
					DefaultClearance
				});
                // The height is a literal minus the shared constant, and the size 287 matches the
                // first two widths passed to FrontDivisionsForDoors.
                AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 611 - u8N3ZZu8N3ZZ, 287, 0);
                return divisions;
            }
            // Reached when none of the three suffixes above matched.
            return null; 
        }
	}
}
