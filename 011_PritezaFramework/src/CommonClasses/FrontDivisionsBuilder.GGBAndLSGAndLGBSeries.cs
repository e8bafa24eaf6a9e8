/*
 * Picks a front-division layout for a model by testing its name against fixed endings or exact
 * strings, in order, and returning on the first match. Most branches build a base layout with
 * FrontDivisionsForGGA, CreateStandardWithLip, FrontDivisionsForDoors or
 * FrontDivisionsForSegments. They then edit the first division of the first front group through
 * the Append… helpers or InsertFrontCell. FrontDivisionsForPS4 instead returns
 * CreateFlangeWebFlange or FrontDivisionsForPU results as they are. The methods keep no state of
 * their own: they read class constants such as DefaultDoorWidth, DefaultClearance, the margins and
 * u8N3ZZu8N3ZZ, and each returns null when no test matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using IDMFrontDivisions = Priteza.Datamodel.Priteza.Datamodel.IDM.IDMFrontDivisions;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Creates the front divisions of a rail scraper from the ending of its model name.
        /// </summary>
        /// <param name="idmObject"></param>
        /// <param name="modelname"></param>
        /// <returns>null if the model is not known.</returns>
        private static IDMFrontDivisions FrontDivisionsForGGB(IDMObject idmObject, string modelname)
        {
            // This runs before modelname is read, so a null modelname throws at the first EndsWith
            // after idmObject has already been changed.
            AddEquipment(idmObject, IDMEquipmentTypes.SchienenAbstreifer);

            // This is the base for the 172, 200, 214, 229 and 236 branches: first value 287,
            // DefaultDoorWidth, and 3. The 179, 207 and 221 branches further down ignore it and
            // build their own layout with 359.
            IDMFrontDivisions frontDivisions = FrontDivisionsForGGA(287, DefaultDoorWidth, 3);


            // Every branch edits only the first division of the first group. The other divisions
            // keep whatever FrontDivisionsForGGA produced.
            IDMFrontDivision division = frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0];


            //[LSG38172-01|632172]
            //[LSG45172-01|955172]
            if (modelname.EndsWith("38172"))
            {
                // The two 172 branches differ only in the last two values, 400 with 157 and 470
                // with 87, and both pairs sum to 557 before u8N3ZZu8N3ZZ is subtracted.
                AppendBlindRecessBlindCells(division, 50, 400 - u8N3ZZu8N3ZZ, 157);
                // Each branch returns at once, so at most one helper edits division for a given
                // name.
                return frontDivisions;
            }
            if (modelname.EndsWith("45172"))
            {
                AppendBlindRecessBlindCells(division, 50, 470 - u8N3ZZu8N3ZZ, 87);
                return frontDivisions;
            }

            //[LSG38200-01|632200]
            //[LSG45200-01|955200]
            //[LSG59200-01|1318200]
            if (modelname.EndsWith("38200"))
            {
                // Unlike the other 200 branches, this one passes 385 unreduced and hands
                // u8N3ZZu8N3ZZ to the helper as a separate argument, along with 55, 431 and 1.
                AppendShelvesRecessBlindAndCell(division,
                    16,
                    385, 55, 431,
                    u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            if (modelname.EndsWith("45200"))
            {
                AppendBlindRecessAndCell(division,
                    69,
                    465 - u8N3ZZu8N3ZZ, 354,
                    IDMFrontCellTypes.FRONT_CELL_EMPTY,
                        0);
                return frontDivisions;
            }
            if (modelname.EndsWith("59200"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    597 - u8N3ZZu8N3ZZ,
                    275,
                        IDMFrontCellTypes.FRONT_CELL_EMPTY);
                return frontDivisions;
            }
            // EndsWith is an exact suffix test, so a name ending 59200-1 fails the 59200 check
            // above and reaches only this one. The order of these two checks therefore does not
            // decide between them.
            if (modelname.EndsWith("59200-1"))
            {
                // DefaultClearance takes the place of the literal 50 that the other
                // AppendBlindRecessBlindCells calls pass.
                AppendBlindRecessBlindCells(division, DefaultClearance,
                    598 - u8N3ZZu8N3ZZ, 149);
                return frontDivisions;
            }


            //[LSG38214-01|632214]
            //[LSG45214-01|955214]
            //[LSG59214-0x|1318214]
            if (modelname.EndsWith("38214"))
            {
                AppendShelvesRecessBlindAndCell(division,
                    16,
                    385, 54, 576,
                    u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            // The -1 variant below uses a different helper, AppendBlindRecessAndCell with a
            // FRONT_CELL_DUCT cell, so the suffix selects a different kind of edit and not just
            // different numbers.
            if (modelname.EndsWith("45214"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    457 - u8N3ZZu8N3ZZ,
                        559,
                        1);
                return frontDivisions;
            }
            if (modelname.EndsWith("45214-1"))
            {
                // This value is derived from the constant, so changing DefaultClearance also moves
                // this layout.
                AppendBlindRecessAndCell(division,
                    DefaultClearance - 6,
                        465 - u8N3ZZu8N3ZZ, 431,
                        IDMFrontCellTypes.FRONT_CELL_DUCT,
                        1);
                return frontDivisions;
            }
            if (modelname.EndsWith("59214"))
            {
                // 71 + 7 gives 78, the same first value the 59221 branch passes below with the
                // same 600, 354 and FRONT_CELL_EMPTY arguments. The two results differ only in the
                // base layout, which starts with 287 here and 359 there.
                AppendBlindRecessAndCell(division,
                    71 + 7,
                    600 - u8N3ZZu8N3ZZ, 354,
                        IDMFrontCellTypes.FRONT_CELL_EMPTY,
                        0);
                return frontDivisions;
            }


            //[LSG38229-01|632229]
            //[LSG45229-01|955229]
            //[LSG59229-01|1318229]
            if (modelname.EndsWith("38229"))
            {
                // This branch passes 386 where the 38200 and 38214 branches pass 385, and it pairs
                // DefaultDoorWidth with 2 instead of a literal width with 1.
                AppendShelvesRecessBlindAndCell(division,
                    16,
                    386, 55, DefaultDoorWidth,
                    u8N3ZZu8N3ZZ,
                        2);
                return frontDivisions;
            }
            if (modelname.EndsWith("45229"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    458 - u8N3ZZu8N3ZZ,
                        704,
                        1);
                return frontDivisions;
            }
            // A name ending 45229-1 fails the 45229 test above because its last characters differ,
            // so it lands here.
            if (modelname.EndsWith("45229-1"))
            {
                AppendBlindRecessBlindCells(division, 50, 464 - u8N3ZZu8N3ZZ, 87);
                // These variants need two calls. AppendBlindRecessBlindCells sets the base cells and InsertFrontCell then applies a
                // second setting to the same division, so the order of the two calls is kept as it
                // stands.
                InsertFrontCell(division, 576,
                        1);
                return frontDivisions;
            }
            if (modelname.EndsWith("59229"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    598 - u8N3ZZu8N3ZZ,
                        564,
                        1);
                return frontDivisions;
            }
            if (modelname.EndsWith("59229-1"))
            {
                AppendBlindRecessBlindCells(division, 50, 599 - u8N3ZZu8N3ZZ, 97);
                // This uses the same two-step pattern as the 45229-1 branch: 599 and 97 for the
                // base cells, then 431 with 1.
                InsertFrontCell(division, 431,
                        1);
                return frontDivisions;
            }


            //[LSG38236-01|632236]
            //[LSG45236-01|955236]
            //[LSG59236-01|1318236]
            if (modelname.EndsWith("38236"))
            {
                // Among the 236 branches, 38236 and 45236 pass 2 as the last value and 59236
                // passes 1.
                AppendShelvesRecessAndCell(division,
                    16,
                    387 - u8N3ZZu8N3ZZ,
                        845,
                        2);
                return frontDivisions;
            }
            if (modelname.EndsWith("38236-1"))
            {
                AppendBlindRecessBlindCells(division, 50, 393 - u8N3ZZu8N3ZZ, 84);
                // The inserted cell here is DefaultDoorWidth with 2, whereas 45229-1 inserts 576
                // with 1 and 59229-1 inserts 431 with 1.
                InsertFrontCell(division, DefaultDoorWidth,
                        2);
                return frontDivisions;
            }
            if (modelname.EndsWith("45236"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    457 - u8N3ZZu8N3ZZ,
                        775,
                        2);
                return frontDivisions;
            }
            if (modelname.EndsWith("45236-1"))
            {
                // 62 + 1 gives 63 as the first value. The 59236-1 branch uses 71 + 1, which gives
                // 72.
                AppendBlindRecessAndCell(division,
                    62 + 1,
                    465 - u8N3ZZu8N3ZZ, DefaultDoorWidth,
                        IDMFrontCellTypes.FRONT_CELL_DUCT,
                        2);
                return frontDivisions;
            }
            if (modelname.EndsWith("59236"))
            {
                AppendShelvesRecessAndCell(division,
                    16,
                    597 - u8N3ZZu8N3ZZ,
                        635,
                        1);
                return frontDivisions;
            }
            if (modelname.EndsWith("59236-1"))
            {
                AppendBlindRecessAndCell(division,
                    71 + 1,
                    600 - u8N3ZZu8N3ZZ, 576,
                        IDMFrontCellTypes.FRONT_CELL_DUCT,
                        1);
                return frontDivisions;
            }


            // [LSG38179-01|632179]
            // [LSG45179-01|955179]
            if (modelname.EndsWith("38179"))
            {
                // From here down to 59221, each branch returns a fresh layout whose first value is
                // 359 instead of 287. The frontDivisions built above, and the division taken from
                // it, are not part of the result.
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                // The 179 pair sums to 554 (400 + 154 and 470 + 84), three less than the 172 pair.
                AppendBlindRecessBlindCells(f.FRONT_GROUP[0].FRONT_DIVISION[0], 50,

                     400 - u8N3ZZu8N3ZZ, 154);
                return f;
            }
            if (modelname.EndsWith("45179"))
            {
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendBlindRecessBlindCells(f.FRONT_GROUP[0].FRONT_DIVISION[0], 50,
                     470 - u8N3ZZu8N3ZZ, 84);
                return f;
            }


            // [LSG38207-01|632207]
            // [LSG45207-01|955207]
            // [LSG59207-01|1318207]
            if (modelname.EndsWith("38207"))
            {
                // The arguments match the 38200 branch exactly (16, 385, 55, 431, u8N3ZZu8N3ZZ,
                // 1); only the base differs, 359 here against 287 there.
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendShelvesRecessBlindAndCell(
                    f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    16,
                    385, 55, 431,
                    u8N3ZZu8N3ZZ,
                        1);
                return f;
            }
            if (modelname.EndsWith("45207"))
            {
                // The arguments repeat those of the 45200 branch; only the base layout differs.
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendBlindRecessAndCell(
                    f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    69,
                    465 - u8N3ZZu8N3ZZ, 354,
                    IDMFrontCellTypes.FRONT_CELL_EMPTY,
                        0);
                return f;
            }
            if (modelname.EndsWith("59207"))
            {
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                // Unlike 59200, this variant uses AppendBlindRecessAndCell with 50, 600 and 238
                // instead of a shelves call.
                AppendBlindRecessAndCell(
                    f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    50,
                    600 - u8N3ZZu8N3ZZ, 238,
                    IDMFrontCellTypes.FRONT_CELL_EMPTY,
                        0);
                return f;
            }

            //[LSG38221-01|632221]
            //[LSG45221-01|955221]
            //[LSG59221-01|1318221]
            if (modelname.EndsWith("38221"))
            {
                // The arguments repeat those of the 38214 branch (16, 385, 54, 576, u8N3ZZu8N3ZZ,
                // 1) on the 359 base.
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendShelvesRecessBlindAndCell(f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    16,
                    385, 54, 576,
                    u8N3ZZu8N3ZZ, 1);

                return f;
            }
            if (modelname.EndsWith("45221"))
            {
                // This branch has the same 465, 431, FRONT_CELL_DUCT and 1 as the 45214-1 branch,
                // but the first value is the literal 136 instead of DefaultClearance - 6.
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendBlindRecessAndCell(f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    136,
                    465 - u8N3ZZu8N3ZZ, 431,
                    IDMFrontCellTypes.FRONT_CELL_DUCT,
                        1);
                return f;
            }
            if (modelname.EndsWith("59221"))
            {
                IDMFrontDivisions f = FrontDivisionsForGGA(359, DefaultDoorWidth, 3);
                AppendBlindRecessAndCell(
                    f.FRONT_GROUP[0].FRONT_DIVISION[0],
                    78,
                    600 - u8N3ZZu8N3ZZ, 354,
                    IDMFrontCellTypes.FRONT_CELL_EMPTY,
                        0);
                return (f);
            }

            // An unknown model ends here. Callers must handle null, and by this point AddEquipment has
            // already run.
            return null;
        }

        /// <summary>
        /// Builds a layout from an explicit list of cells, one Intermediate entry per cell, in list
        /// order. Exact names are compared with ==, so only those exact strings match. The "214"
        /// branch takes "LSG60214-01" and also any name ending in "214"; it runs before the
        /// "LSG60229-101" and "LSG60236-01" checks, which no such name matches.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLSG(string modelname)
        {
            //LSG60200-01
            if (modelname == "LSG60200-01")
            {
                // The LSG60200-01 and LSG60214-01 lists are identical except for the first value
                // of the third entry, which is 1178 here and 1323 there.
                return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 1, 1),
                    new Intermediate(1178, 3, -1),
                    });
            }

            //LSG60214-01
            if (modelname == "LSG60214-01" || modelname.EndsWith("214"))
            {
                return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 1, 1),
                    new Intermediate(1323, 3, -1),
                    });
            }

            //LSG60229-101
            if (modelname == "LSG60229-101")
            {
                // This list holds the same three entries as LSG60200-01 plus a fourth, built with
                // the four-argument constructor: 287, FRONT_CELL_EMPTY, -1, 0.
                return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 1, 1),
                    new Intermediate(1178, 3, -1),

                    new Intermediate(287, IDMFrontCellTypes.FRONT_CELL_EMPTY, -1, 0)
                    });
            }

            //LSG60236-01
            if (modelname == "LSG60236-01")
            {
                // Here the second entry repeats (359, 0, 0) instead of (359, 1, 1), the third
                // becomes (1178, 5, 11), and the fourth is a FRONT_CELL_DUCT entry of 354.
                return FrontDivisionsForSegments(new List<Intermediate>()
                    {
                    new Intermediate(359, 0, 0),
                    new Intermediate(359, 0, 0),
                    new Intermediate(1178, 5, 11),
                    new Intermediate(354, IDMFrontCellTypes.FRONT_CELL_DUCT, -1, 0)
                    });
            }


            // Any name that is none of the exact strings and does not end in 214 comes here.
            return null;
        }

        /// <summary>
        /// Endings are tested in order and the first match returns a helper result directly, with
        /// no later edit of a division.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPS4(string modelname)
        {
            // Names ending 143 are checked first and get FrontDivisionsForPU with X1SxEX1SxE, 38
            // and 0.
            if (modelname.EndsWith("143"))
            {
                return FrontDivisionsForPU
                    (X1SxEX1SxE,
                    38,
                    0
                    );
            }

            // In the CreateFlangeWebFlange calls, the third value pairs with the last one: 576
            // with 1, DefaultDoorWidth with 2, and 936, 1178 or 1323 with 0.
            if (modelname.EndsWith("200-01"))
            {
                return CreateFlangeWebFlange
                    (X1SxEX1SxE,
                    34,
                    576,
                    0, 1
                    );
            }

            if (modelname.EndsWith("214-01"))
            {
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, DefaultDoorWidth, 0, 2);
            }


            //LSG65184-01
            if (modelname.EndsWith("184"))
            {
                // The 184, 207 and 221 branches all pass 758 first and 0, 0 last; only the middle
                // pair changes: 42/936, 38/1178 and 37/1323.
                return CreateFlangeWebFlange(758, 42,
                        936,
                        0, 0);
            }


            //LSG65207-01
            if (modelname.EndsWith("207"))
            {
                return CreateFlangeWebFlange(758,
                    38,
                    1178,
                    0, 0);
            }
            // EndsWith("207") cannot match a name ending 207-01, so such names fall through to
            // this check. The 221-01 check below works the same way.
            if (modelname.EndsWith("207-01"))
            {
                // The -01 branches pass 1364 as the first value where the bare-ending branches
                // pass 758.
                return CreateFlangeWebFlange(1364,
                        34,
                        576,
                        0, 1);
            }

            //LSG65221-01
            if (modelname.EndsWith("221"))
            {
                return CreateFlangeWebFlange(758,
                    37,
                    1323,
                    0, 0);
            }
            if (modelname.EndsWith("221-01"))
            {
                return CreateFlangeWebFlange(1364,
                        34,
                        DefaultDoorWidth,
                        0, 2);
            }

            // Null comes back for any name that none of the endings above match.
            return null;
        }

        /// <summary>
        /// Every branch starts from two 359 widths. All except 229-103 use CreateStandardWithLip
        /// with 609 or 604 minus a margin, and some then insert one cell.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLGB59(string modelname)
        {
            //LSG60143-03
            if (modelname.EndsWith("143-03"))
            {
                // This branch subtracts MarginLeft from 609. Other branches subtract MarginBottom or u8N3ZZu8N3ZZ,
                // so the subtrahend differs from branch to branch and must be kept per branch.
                return CreateStandardWithLip(new List<int>() { 359, 359 }, 609 - MarginLeft);
            }

            //LSG60200-03
            if (modelname.EndsWith("200-03"))
            {
                // This uses the same 604 as the 214-03 and 236-103 branches, but subtracts
                // MarginBottom instead of u8N3ZZu8N3ZZ.
                IDMFrontDivisions t = CreateStandardWithLip(new List<int>() { 359, 359 }, 604 - MarginBottom);
                // The inserted cell here is 576 with 1, against DefaultDoorWidth with 2 in 214-03
                // and 936 with 2 in 236-103.
                InsertFrontCell(t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    576,
                        1);
                return t;
            }


            //LSG60214-03
            if (modelname.EndsWith("214-03"))
            {
                IDMFrontDivisions t = CreateStandardWithLip(new List<int>() { 359, 359 }, 604 - u8N3ZZu8N3ZZ);
                InsertFrontCell(t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    DefaultDoorWidth,
                        2);
                return t;
            }

            //LSG60229-103
            if (modelname.EndsWith("229-103"))
            {
                // Unlike the neighbouring branches, this one builds with FrontDivisionsForDoors and sets the division
                // through AppendRecessBlindAndCell instead of CreateStandardWithLip followed by InsertFrontCell.
                IDMFrontDivisions t = FrontDivisionsForDoors(new List<int>() { 359, 359 });
                // This form passes 607 and DefaultClearance, then DefaultDoorWidth, u8N3ZZu8N3ZZ
                // and 2 as separate arguments. The FrontDivisionsForLGB45 branches call a form of
                // this helper that takes an Intermediate instead.
                AppendRecessBlindAndCell(
                    t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    607, DefaultClearance, DefaultDoorWidth, u8N3ZZu8N3ZZ,
                    2);
                return t;
            }


            //LSG60236-103
            if (modelname.EndsWith("236-103"))
            {
                IDMFrontDivisions t = CreateStandardWithLip(new List<int>() { 359, 359 }, 604 - u8N3ZZu8N3ZZ);
                InsertFrontCell(t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    936, 2);
                return t;
            }

            // Null comes back for any name that none of the five endings match.
            return null;
        }

        /// <summary>
        /// Handles the "-51", "-01" and "-102" variants. The first matching suffix returns. Names
        /// ending "200-01" or "214-01" also match in FrontDivisionsForPS4, so which layout such a
        /// name gets depends on which method the caller tries first.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForLGB45(string modelname)
        {
            //LSG60143-51
            if (modelname.EndsWith("143-51"))
            {
                // The third width here is DefaultClearance rather than a literal, so this layout has
                // three entries.
                return CreateStandardWithLip(new List<int>() { 359, 359, DefaultClearance }, 465 - MarginLeft);
            }

            //LSG60172-51
            if (modelname.EndsWith("172-51"))
            {
                // The MarginTop subtracted here is passed again as the last argument of AppendShelvesRecessBlindCells below, so
                // the two uses must stay in step.
                IDMFrontDivisions t = CreateStandardWithLip(new List<int>() { 359 }, 460 - MarginTop);

                AppendShelvesRecessBlindCells(t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    16,
                    598,
                    187,
                        MarginTop);
                return t;
            }

            //LSG60200-01
            if (modelname.EndsWith("200-01"))
            {
                // FrontDivisionsForDoors builds the door layout first. The division is then given
                // 466, DefaultClearance, an Intermediate of 576, 1, -1, and MarginBottom.
                IDMFrontDivisions t = FrontDivisionsForDoors(new List<int>() { 359, 359 });
                AppendRecessBlindAndCell(
                    t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    466, DefaultClearance, new Intermediate(576, 1, -1), MarginBottom
                    );
                return t;
            }


            //LSG60214-01
            if (modelname.EndsWith("214-01"))
            {
                // This matches the 200-01 branch except that the Intermediate carries
                // DefaultDoorWidth and 2, and the last argument is u8N3ZZu8N3ZZ instead of
                // MarginBottom.
                IDMFrontDivisions t = FrontDivisionsForDoors(new List<int>() { 359, 359 });
                AppendRecessBlindAndCell(
                    t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    466, DefaultClearance, new Intermediate(DefaultDoorWidth, 2, -1),
                    u8N3ZZu8N3ZZ
                    );
                return t;
            }

            //LSG60229-102
            if (modelname.EndsWith("229-102"))
            {
                // 467 and 71 replace the 466 and DefaultClearance of the two branches above, and
                // the Intermediate carries 936 and 2.
                IDMFrontDivisions t = FrontDivisionsForDoors(new List<int>() { 359, 359 });
                AppendRecessBlindAndCell(
                    t.FRONT_GROUP[0].FRONT_DIVISION[0],
                    467, 71, new Intermediate(936, 2, -1),
                    u8N3ZZu8N3ZZ
                    );
                return t;
            }


            // A name ending a bare 200 or 214 without the -01 suffix matches none of these tests
            // and gets null.
            return null;
        }
    }
}
