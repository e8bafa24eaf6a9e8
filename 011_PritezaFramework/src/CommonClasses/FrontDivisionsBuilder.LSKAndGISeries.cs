/*
 * Turns a layout code into a front-division structure by matching it against fixed codes and
 * building the result with shared builder helpers. FrontDivisionsForLSK and FrontDivisionsForLGI
 * compare the whole code for equality. FrontDivisionsForGI1 first picks a block by prefix and then
 * tests suffixes in order. Each branch either returns one helper's result directly, or takes that
 * result and adds more cells to FRONT_GROUP[0].FRONT_DIVISION[0] through InsertFrontCell or
 * AppendCells. A code that matches no branch gives null, so callers have to check the result.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        #region Front Divisions

        /// <summary>
        /// Compares the code with == against four fixed codes and builds each match with
        /// FrontDivisionsForSegments from an ordered Intermediate list. Because string == returns
        /// false for a null operand rather than throwing, a null code falls through to the final
        /// null return.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLSK(string pdmSoftLayoutCode)
        {
            // All four LSK layouts start with the same two three-argument entries (359, 0, 0).
            // They differ only in the size of the third, roller-shutter entry (1178 or 1323) and
            // in whether a fourth entry follows.
            if (pdmSoftLayoutCode == "LSK60200-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            // Same list as LSK60200-01, except that the roller-shutter entry is 1323 instead of
            // 1178.
            if (pdmSoftLayoutCode == "LSK60214")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            // The LSK60200-01 list plus a fourth entry, a Motor cell of 287.
            if (pdmSoftLayoutCode == "LSK60229-101")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0),
                });
            }
            // The LSK60200-01 list plus a fourth entry that is a second roller-shutter cell of 354
            // rather than a Motor cell.
            if (pdmSoftLayoutCode == "LSK60236-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            // Reached for any other code, including null, so the caller has to handle a null
            // result.
            return null;
        }

        /// <summary>
        /// Works like FrontDivisionsForLSK, with exact matching and a null fallback. Two codes,
        /// LGI88214-02 and LGI123214-02, are built by other helpers and then extended instead of
        /// going through FrontDivisionsForSegments.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLGI(string pdmSoftLayoutCode)
        {
            // Each LGIK178 layout mirrors the LSK60 layout with the same tail. For example,
            // LGIK178200-01 and LSK60200-01 share every entry except the second, which ends in 1
            // here instead of 0.
            if (pdmSoftLayoutCode == "LGIK178200-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            if (pdmSoftLayoutCode == "LGI88214-02")
            {
                // Starts from FrontDivisionsForDoors with the sizes 359 and 359. AppendCells then
                // adds the 964 entry and the 354 Motor entry to the first division in list order.
                IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, 359 });
                // This indexes group 0 and division 0 directly. It relies on FrontDivisionsForDoors having produced
                // at least one group holding at least one division; otherwise an index exception
                // is thrown here.
                AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                {
                    new Intermediate(964, 0, 11),
                    new Intermediate(354, IDMFrontCellTypes.Motor, -1, 0)
                });
                return frontDivisions;
            }
            if (pdmSoftLayoutCode == "LGI123214-02")
            {
                // The motor cell is appended after FrontDivisionsForRSGA has built the roller cell, so the motor
                // ends up after it in the division.
                IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Motor, -1, 0);
                return frontDivisions;
            }
            // Mirrors LSK60214, using 1323 for the roller-shutter entry. The only difference is
            // the final argument of 1 in the second entry.
            if (pdmSoftLayoutCode == "LGIK178214-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            // Mirrors LSK60229-101, with the 287 Motor entry placed after the 1178 roller-shutter
            // entry.
            if (pdmSoftLayoutCode == "LGIK178229-101")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0),
                });
            }
            // Mirrors LSK60236-01, with a 354 roller-shutter entry as the fourth cell.
            if (pdmSoftLayoutCode == "LGIK178236-01")
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 1),
                    new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                });
            }
            // Reached for any unmatched code, including null.
            return null;
        }

        /// <summary>
        /// Picks a block by the code's prefix and then checks suffixes top to bottom, returning
        /// from the first branch that matches. Unlike the other two methods, it calls StartsWith on
        /// the code, so a null code throws NullReferenceException instead of returning null. The
        /// blocks are joined by else-if. A code whose prefix matches but whose suffix does not
        /// therefore leaves its block and reaches the final return null, without being tried
        /// against later blocks.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForGI1(string pdmSoftLayoutCode)
        {
            // Group 103
            if (pdmSoftLayoutCode.StartsWith("GI103"))
            {
                // Calls FrontDivisionsForOneDoor with 1323, 6 and 0. GI123 143-01 makes the same
                // call.
                if (pdmSoftLayoutCode.EndsWith("143-09"))
                {
                    return FrontDivisionsForOneDoor(1323, 6, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("143-04"))
                {
                    // Passes the X8Wa6ZX8Wa6Z member as the second argument, where the other
                    // FrontDivisionsForRSGA calls in this file pass a literal such as 1323 or
                    // 1178.
                    return FrontDivisionsForRSGA(258, X8Wa6ZX8Wa6Z, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                }
                if (pdmSoftLayoutCode.EndsWith("172-02"))
                {
                    // FrontDivisionsForDoors gets 287 and DefaultClearance. InsertFrontCell then
                    // adds one 1178 roller-shutter cell with arguments 6 and 0 to the first
                    // division. The 179-02 branch below repeats this with 359 as the first size.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 287, DefaultClearance });
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, IDMFrontCellTypes.Roller_shutter_fronts, 6, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("200-09"))
                {
                    // Builds two segments in one step: a 1323 entry followed by a 576 entry. GI123
                    // 200-51 builds the same list.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, 1, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("200-02"))
                {
                    // Uses the same FrontDivisionsForDoors sizes as 172-02. Here, though,
                    // AppendCells adds two cells: a three-argument 1178 entry and a 287 Motor
                    // entry.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 287, DefaultClearance });
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(1178, 0, 6),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0),
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("214-09"))
                {
                    // Keeps the first entry of 200-09 but uses DefaultDoorWidth and a second
                    // argument of 2 in place of 576 and 1. GI123 214-51 builds the same list.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(DefaultDoorWidth, 2, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("214-02"))
                {
                    // Differs from 200-02 only in the size list, where the second size is 287
                    // instead of DefaultClearance.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 287, 287 });
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(1178, 0, 6),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0),
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("229-109"))
                {
                    // The 200-09 list with a 287 Motor entry added as a third segment. GI123
                    // 229-151 uses the same list.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, 1, -1),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("229-102"))
                {
                    // The 200-02 construction, except that the second appended entry is (576, 1,
                    // -1) instead of the Motor cell.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 287, DefaultClearance });
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(1178, 0, 6),
                        new Intermediate(576, 1, -1),
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("236-09"))
                {
                    // The 200-09 list extended by a 354 roller-shutter segment.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, 1, -1),
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("236-109"))
                {
                    // Replaces the 576 entry of 200-09 with a 936 entry whose second argument is
                    // 2. GI123 236-151 builds the same list.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(936, 2, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("236-02"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 287, DefaultClearance });
                    IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    // The cells are collected into a local list before AppendCells is called. They
                    // are added in the order 1178, 287 and 354, with the last two as
                    // roller-shutter cells.
                    List<Intermediate> cells = new List<Intermediate>();
                    cells.Add(new Intermediate(1178, 0, 6));
                    cells.Add(new Intermediate(287, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0));
                    cells.Add(new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0));
                    AppendCells(division, cells);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("179-02"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, DefaultClearance });
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, IDMFrontCellTypes.Roller_shutter_fronts, 6, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-01"))
                {
                    // A DefaultWidthM entry followed by a 1323 entry. GI123 207-08 builds the same
                    // list.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultWidthM, 1, 1),
                        new Intermediate(1323, 0, 11),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("207-10") || pdmSoftLayoutCode.EndsWith("207-14"))
                {
                    // Chooses the second argument of the first entry from the code's ending: a
                    // code ending in "207-10" gives 2, and one ending in "207-14" gives 0. The
                    // shorter EndsWith("10") test is enough because the branch is entered only for
                    // those two suffixes.
                    int shelvesCount = pdmSoftLayoutCode.EndsWith("10") ? 2 : 0;
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultDoorWidthM, shelvesCount, 1),
                        new Intermediate(1178, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("207-02"))
                {
                    // FrontDivisionsForDoors gets 359 and 287, and a 1323 roller-shutter cell with
                    // arguments 11 and 0 is then added. GI123 207-52 repeats these calls.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, 287 });
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Roller_shutter_fronts, 11, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-03") || pdmSoftLayoutCode.EndsWith("221-03"))
                {
                    // Shared by 207-03 and 221-03. FrontDivisionsForMUH builds the base, and then
                    // one roller-shutter cell is added whose size depends on the suffix.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
                    IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    // Traced: a code ending in "221-03" gives 1323, and one ending in "207-03"
                    // gives 1178.
                    int cellSize = pdmSoftLayoutCode.EndsWith("221-03") ? 1323 : 1178;
                    InsertFrontCell(division, cellSize, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-08") || pdmSoftLayoutCode.EndsWith("221-08"))
                {
                    // Uses three sizes: 359, 287 and DefaultClearance. The roller-shutter size is
                    // picked as above, giving 1323 for "221-08" and 1178 for "207-08". GI123
                    // 221-52 builds the 1323 variant.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, 287, DefaultClearance });
                    IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];
                    int cellSize = pdmSoftLayoutCode.EndsWith("221-08") ? 1323 : 1178;
                    InsertFrontCell(division, cellSize, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-05"))
                {
                    // Same as LGI123214-02 in FrontDivisionsForLGI, but the added Motor cell is
                    // 287 instead of 354. GI123 207-53 makes the same calls.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Motor, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("221-10") || pdmSoftLayoutCode.EndsWith("221-14"))
                {
                    // Makes the same choice as the 207-10/207-14 branch: "221-10" gives 2 and
                    // "221-14" gives 0. The roller-shutter segment here is 1323 rather than 1178.
                    int shelvesCount = pdmSoftLayoutCode.EndsWith("10") ? 2 : 0;
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultDoorWidthM, shelvesCount, 1),
                        new Intermediate(1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("221-05"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(359, 1178, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    // Uses the two-argument InsertFrontCell form with 576 and 1, as GI123 229-153
                    // does. Unlike that branch, the base comes from FrontDivisionsForRSGA(359,
                    // 1178, ...).
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
                    return frontDivisions;
                }
            }
            // Group 123
            else if (pdmSoftLayoutCode.StartsWith("GI123"))
            {
                // Makes the same FrontDivisionsForOneDoor call as GI103 143-09.
                if (pdmSoftLayoutCode.EndsWith("143-01"))
                {
                    return FrontDivisionsForOneDoor(1323, 6, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("172-53"))
                {
                    // The 172-53 and 179-53 branches differ only in the first
                    // FrontDivisionsForRSGA argument, 287 or 359.
                    return FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                }
                if (pdmSoftLayoutCode.EndsWith("179-53"))
                {
                    return FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                }
                if (pdmSoftLayoutCode.EndsWith("200-08"))
                {
                    // A 576 entry followed by a 1323 entry. The 229-08 and 236-08 branches below
                    // extend this list with a Motor or a roller-shutter cell.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(576, 1, 1),
                        new Intermediate(1323, 0, 11),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("200-51"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, 1, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("200-53"))
                {
                    // The 172-53 result with a 287 Motor cell added to its first division.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Motor, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("200-25"))
                {
                    // Like 200-51, but the 576 entry is a PulleyGuard cell built with the
                    // four-argument Intermediate form.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, IDMFrontCellTypes.PulleyGuard, -1, 0),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("214-02"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);

                    // InsertFrontCell is called here with two arguments rather than four. It appends a 431
                    // cell to the first division of the FrontDivisionsForRSGA result.
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 431, 1);

                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("214-08"))
                {
                    // A DefaultDoorWidth entry with second argument 2, followed by a 1323
                    // roller-shutter entry.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultDoorWidth, 2, 1),
                        new Intermediate(1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("214-51"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(DefaultDoorWidth, 2, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("229-08"))
                {
                    // The 200-08 list with a 287 Motor segment as the third entry.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(576, 1, 1),
                        new Intermediate(1323, 0, 11),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("229-151"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, 1, -1),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("229-153"))
                {
                    // The 172-53 result, extended with the same two-argument InsertFrontCell call
                    // (576, 1) that GI103 221-05 uses.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("229-25"))
                {
                    // The 200-25 list plus a 287 Motor entry.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, IDMFrontCellTypes.PulleyGuard, -1, 0),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("236-08"))
                {
                    // The 200-08 list plus a 354 roller-shutter entry.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(576, 1, 1),
                        new Intermediate(1323, 0, 11),
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("236-151"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(936, 2, -1),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("236-53"))
                {
                    // The 172-53 result followed by two roller-shutter cells, 287 and 354,
                    // appended in that order.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(287, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(287, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("236-25"))
                {
                    // The 200-25 list plus a 354 roller-shutter entry.
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(1323, 0, 6),
                        new Intermediate(576, IDMFrontCellTypes.PulleyGuard, -1, 0),
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("207-08"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultWidthM, 1, 1),
                        new Intermediate(1323, 0, 11),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("207-52"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, 287 });
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Roller_shutter_fronts, 11, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-53"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Motor, -1, 0);
                    return frontDivisions;
                }
                // Both suffixes get the same list, with the first entry's second argument fixed at
                // 2. This differs from the GI103 221-10/221-14 branch, which picks between 2 and
                // 0.
                if (pdmSoftLayoutCode.EndsWith("221-08") || pdmSoftLayoutCode.EndsWith("221-04"))
                {
                    return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                        new Intermediate(DefaultDoorWidthM, 2, 1),
                        new Intermediate(1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                    });
                }
                if (pdmSoftLayoutCode.EndsWith("221-03"))
                {
                    // Same as GI103 221-03, except that the third FrontDivisionsForMUH argument is
                    // 0 instead of 1.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 0, 1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("221-52"))
                {
                    // Same construction as the 221-08 variant in the GI103 block: the three sizes
                    // 359, 287 and DefaultClearance, then a 1323 roller-shutter cell.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForDoors(new List<int>() { 359, 287, DefaultClearance });
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("221-02"))
                {
                    // The 179-53 result with a 431 roller-shutter cell added through the
                    // four-argument InsertFrontCell form.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForRSGA(359, 1323, IDMFrontCellTypes.Roller_shutter_fronts, 6, -1);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 431, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
            }
            // Group 140
            else if (pdmSoftLayoutCode.StartsWith("GI140"))
            {
                // In this group, FrontDivisionsForU takes the list of sizes followed by fixed arguments. Most
                // branches then append further cells to the first division.
                if (pdmSoftLayoutCode.EndsWith("172-03"))
                {
                    // The 172-03 and 179-05 branches differ only in the first list size, 287 or
                    // 359.
                    return FrontDivisionsForU(new List<int>() { 287, 1323 }, 2, 6, 1, 0, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("172-11"))
                {
                    // Passes 11 where 172-03 passes 6, with the sizes DefaultDoorWidth and 890.
                    return FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 890 }, 2, 11, 1, 0, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("200-11"))
                {
                    // The 200-11 and 214-11 branches differ only in the first list size, 576 or
                    // DefaultDoorWidth. Both then add a 354 Motor cell.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>() { 576, 964 }, 2, 11, 1, 0, 0);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Motor, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("214-11"))
                {
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>() { DefaultDoorWidth, 964 }, 2, 11, 1, 0, 0);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Motor, -1, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("229-111"))
                {
                    // Same base as 200-11, followed by two Motor cells, 354 and 287, appended in
                    // that order.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>() { 576, 964 }, 2, 11, 1, 0, 0);
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(354, IDMFrontCellTypes.Motor, -1, 0),
                        new Intermediate(287, IDMFrontCellTypes.Motor, -1, 0)
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("236-11"))
                {
                    // Same base as 200-11, followed by two 354 roller-shutter cells.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>() { 576, 964 }, 2, 11, 1, 0, 0);
                    AppendCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>()
                    {
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0),
                        new Intermediate(354, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0)
                    });
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("179-05"))
                {
                    return FrontDivisionsForU(new List<int>() { 359, 1323 }, 2, 6, 1, 0, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("179-01"))
                {
                    // FrontDivisionsForOneDoor is called with 1685 for 179-01 and 1974 for 207-01.
                    // The 1974 call matches the GI178 207-02 branch.
                    return FrontDivisionsForOneDoor(1685, 6, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("207-11"))
                {
                    // Uses DefaultWidthM and 1323, with the same trailing arguments as the other
                    // GI140 calls that pass 11.
                    return FrontDivisionsForU(new List<int>() { DefaultWidthM, 1323 }, 2, 11, 1, 0, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("207-05"))
                {
                    // This layout nests two builders. The result of CreateFrontCell is passed into NewOneDivisionInstance, and
                    // AppendFridgeDoorCells then fills the first division with the 287 and 1323 sizes. The order
                    // matters, because AppendFridgeDoorCells needs the division created by NewOneDivisionInstance.
                    IDMFrontDivisions frontDivisions = NewOneDivisionInstance(359, CreateFrontCell(1u, 359, 2, 0, 1));
                    AppendFridgeDoorCells(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<int>() { 287, 1323 }, 2, 11, 1, 0, 0);
                    return frontDivisions;
                }
                if (pdmSoftLayoutCode.EndsWith("207-01"))
                {
                    return FrontDivisionsForOneDoor(1974, 6, 0);
                }
            }
            // Group 145
            else if (pdmSoftLayoutCode.StartsWith("GI145"))
            {
                if (pdmSoftLayoutCode.EndsWith("172-01"))
                {
                    // FrontDivisionsForU receives 1 as its third argument here, where the GI140
                    // calls pass 6 or 11. A 964 roller-shutter cell is added afterwards.
                    IDMFrontDivisions frontDivisions = FrontDivisionsForU(new List<int>() { 287, 354 }, 2, 1, 1, 0, 0);
                    InsertFrontCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 964, IDMFrontCellTypes.Roller_shutter_fronts, -1, 0);
                    return frontDivisions;
                }
            }
            // Group 178
            else if (pdmSoftLayoutCode.StartsWith("GI178"))
            {
                // The two GI178 layouts are single-cell layouts built by FrontDivisionsForOneDoor, and they differ only
                // in size: 1974 or 2118.
                if (pdmSoftLayoutCode.EndsWith("207-02"))
                {
                    return FrontDivisionsForOneDoor(1974, 6, 0);
                }
                if (pdmSoftLayoutCode.EndsWith("221-02"))
                {
                    return FrontDivisionsForOneDoor(2118, 6, 0);
                }
            }
            // Reached when the prefix matches no block, or when a block matched but none of its
            // suffixes did.
            return null;
        }

        #endregion
    }
}
