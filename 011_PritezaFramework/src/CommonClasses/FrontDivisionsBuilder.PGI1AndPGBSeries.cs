/*
 * Turns a model string into a front-division layout for the PGI1 and PGB families by testing how
 * the string ends (and, for PGI1, whether it starts with PGI103) in a fixed order. In each method
 * the first matching test wins. Its branch either returns a shared builder's result directly, or
 * builds a base layout and then edits FRONT_GROUP[0].FRONT_DIVISION[0] with AppendCells,
 * InsertFrontCell or an AppendRecess helper before returning that same object. Any model that
 * matches no branch yields null, so every caller must check the result. FrontDivisionsForPGB59 is
 * the only method that also receives an IDMObject, and the methods here assign no fields
 * themselves.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
namespace CommonClasses
{
    using System;
    using System.Collections.Generic;
    using Priteza.Datamodel;
    using Priteza.Datamodel.IDM;
    using Priteza.Utils;

    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Tests run top to bottom and the first hit returns. A null model throws
        /// NullReferenceException at the first EndsWith call, because an instance method is invoked
        /// on it. EndsWith(string) compares with the current culture, which is case-sensitive.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGI1(string model)
        {
            // The 143-75 ending is the only PGI1 case routed through FrontDivisionsForPU rather
            // than a flange or multi-door builder.
            if (model.EndsWith("143-75"))
            {
                return FrontDivisionsForPU(X1SxEX1SxE, 38);
            }
            else if (model.EndsWith("200-75"))
            {
                // 200-75 and 214-75 share X1SxEX1SxE, 34 and a fourth argument of 0. They differ
                // only in the third and fifth arguments: 576 with 1 here, against DefaultDoorWidth
                // with 2 below.
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, 576, 0, 1);
                
            }
            else if (model.EndsWith("214-75"))
            {
                return CreateFlangeWebFlange(X1SxEX1SxE, 34, DefaultDoorWidth, 0, 2);
                
            }
            else if (model.EndsWith("214-85"))
            {
                return CreateFlangeWebFlange(686, 37, 1323, 1, 0);
                
            }
            else if (model.EndsWith("214-86"))
            {
                // Among 214-86, 214-87, 221-86 and 221-87, only the list changes. The trailing
                // 1323, 40, 37, 1, 0 is identical in all four calls.
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 1323, 40, 37, 1, 0);
                
            }
            // Writing this as a plain if rather than else-if changes nothing. Every earlier branch
            // returns, so reaching this line already means none of them matched.
            if (model.EndsWith("214-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 1323, 40, 37, 1, 0);
                
            }
            else if (model.EndsWith("207-75"))
            {
                // 207-75 and 221-75 repeat the 200-75/214-75 pair with 1364 in the first position
                // instead of X1SxEX1SxE.
                return CreateFlangeWebFlange(1364, 34, 576, 0, 1);
                
            }
            else if (model.EndsWith("207-85") || model.EndsWith("207-88"))
            {
                // The outer test already narrowed the ending to 207-85 or 207-88, so checking for
                // 85 alone decides the count. 207-85 gives 2 and 207-88 gives 0.
                int shelvesCount = model.EndsWith("85") ? 2 : 0;
                return CreateFlangeWebFlange(758, 38, 1178, shelvesCount, 0);
                
            }
            else if (model.EndsWith("221-75"))
            {
                return CreateFlangeWebFlange(1364, 34, DefaultDoorWidth, 0, 2);
                
            }
            else if (model.EndsWith("221-85") || model.EndsWith("221-88"))
            {
                // Same two-way split as the 207 pair, with 37 and 1323 in place of 38 and 1178.
                // For example, 221-88 yields CreateFlangeWebFlange(758, 37, 1323, 0, 0).
                int shelvesCount = model.EndsWith("85") ? 2 : 0;
                return CreateFlangeWebFlange(758, 37, 1323, shelvesCount, 0);
                
            }
            else if (model.EndsWith("221-86"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1323, 40, 37, 1, 0);
                
            }
            else if (model.EndsWith("221-87"))
            {
                return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1323, 40, 37, 1, 0);
                
            }
            // The prefix is checked only after every general ending has been tried. A PGI103 model
            // ending in 207-75 therefore still takes the general branch above. The endings in this
            // block appear nowhere in the general chain, so a model with another prefix and one of
            // these endings reaches the final return null.
            if (model.StartsWith("PGI103"))
            {
                if (model.EndsWith("200-85"))
                {
                    return CreateFlangeWebFlange(686, 38, 1178, 1, 0);
                    
                }
                else if (model.EndsWith("200-86"))
                {
                    // All four calls in this block share the 1178, 40, 38, 1, 0 tail. Their lists
                    // repeat the 214-86, 214-87, 221-86 and 221-87 lists in that order: {359,
                    // 287}, {359, DefaultClearance, DefaultClearance}, {359, 359} and {359, 178,
                    // 178}.
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 287 }, 1178, 40, 38, 1, 0);
                    
                }
                else if (model.EndsWith("200-87"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, DefaultClearance, DefaultClearance }, 1178, 40, 38, 1, 0);
                    
                }
                else if (model.EndsWith("207-86"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 359 }, 1178, 40, 38, 1, 0);
                    
                }
                else if (model.EndsWith("207-87"))
                {
                    return FrontDivisionsFor2DoorsPlusFixAWithoutDoors(new List<int> { 359, 178, 178 }, 1178, 40, 38, 1, 0);
                    
                }
            }
            // Reached by every unmatched ending, including a PGI103 model whose ending is in
            // neither list.
            return null;
        }

        /// <summary>
        /// Many branches build a base with FrontDivisionsForDoors, FrontDivisionsForRSGA or
        /// FrontDivisionsForMUH and then edit FRONT_GROUP[0].FRONT_DIVISION[0]. That indexing
        /// requires the base to contain at least one group holding at least one division.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB59(IDMObject idmObject, string model)
        {
            // Every test is a plain EndsWith, and endings range from six characters to seven
            // (229-101). A new ending must not be the tail of a longer ending tested further down,
            // or the longer ending's branch can never be reached.
            if (model.EndsWith("104-01"))
            {
                // Only this branch writes to idmObject. Every other branch leaves the object untouched,
                // so the side effect belongs to the "104-01" layout alone.
                AddEquipment(idmObject, IDMEquipmentTypes.FRONT_1);
                return FrontDivisionsForOneDoor(936, 1);
            }
            else if (model.EndsWith("143-01"))
            {
                // 143-01 and 143-11 use the same 964 and 354 values in opposite order. 143-11 also
                // gives the 354 part the three-number form (354, 0, 1) instead of a cell type.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(964, 0, 1),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT) 
				});
                
            }
            else if (model.EndsWith("143-11"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(354, 0, 1),
					new Intermediate(964, 0, 1)
				});
                
            }
            else if (model.EndsWith("143-02"))
            {
                return FrontDivisionsForRSGA(354, 964, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                
            }
            else if (model.EndsWith("172-02"))
            {
                // 172-02 starts like 143-02 but passes 287 instead of 354 to
                // FrontDivisionsForRSGA. It then inserts a separate 354 compartment into the first
                // division.
                IDMFrontDivisions doors = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                // The return value of InsertFrontCell is not used. The new cell reaches the
                // returned layout only through the division object passed in, so doors must be
                // returned after this call.
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return doors;
                
            }
            else if (model.EndsWith("172-12"))
            {
                // The first part uses the (width, 2, 1) form. 214-22 uses the same form with
                // DefaultDoorWidth, and 207-12, 207-14, 221-12 and 221-14 use it with
                // DefaultDoorWidthM.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(720, 2, 1),
					new Intermediate(889, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)
				});
                
            }
            else if (model.EndsWith("200-01"))
            {
                // This three-part list is the reference layout for the 200 family. 229-101 adds a
                // 287 Flap_Doors part at its end, and 236-01 replaces the 354 flap with two 354
                // compartments.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(576, 1, 1),
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                
            }
            else if (model.EndsWith("200-02"))
            {
                // 200-02 yields the same (964, 0, 11) and 354 flap tail as 200-01. It replaces the
                // leading (576, 1, 1) segment with a two-entry FrontDivisionsForDoors base, so the
                // tail is attached through AppendCells.
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("200-25"))
            {
                // The 25 endings (200-25, 229-25, 236-25) begin with (964, 0, 1) rather than (964,
                // 0, 11), and follow it with a 576 tray part.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(964, 0, 1),
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                
            }
            else if (model.EndsWith("214-01"))
            {
                // 214-01 appends the same tail as 200-01 and 200-02, but its base comes from
                // FrontDivisionsForMUH(576, DefaultClearance, 1, 1).
                IDMFrontDivisions doors = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("214-22"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(DefaultDoorWidth, 2, 1),
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                
            }
            else if (model.EndsWith("214-02"))
            {
                // 214-02 and 214-03 append the 200-02 tail as well. Only the door list differs:
                // {287, 287, DefaultClearance} here and {576, DefaultClearance} below.
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 287, 287, DefaultClearance });
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
                    new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("214-03"))
            {
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 576, DefaultClearance });
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("214-24"))
            {
                // 214-24 starts from the same RSGA base as 172-02. Instead of inserting one 354
                // compartment, it appends a 431 tray and a 354 flap.
                IDMFrontDivisions doors = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(431, IDMFrontCellTypes.FRONT_DIV_TRAY),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("229-101"))
            {
                // Each 229 layout is its 200 counterpart plus one trailing 287 Flap_Doors part:
                // 229-101 extends 200-01, 229-102 extends 200-02 and 229-25 extends 200-25.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(576, 1, 1),
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors),
					new Intermediate(287, IDMFrontCellTypes.Flap_Doors)
				});
                
            }
            else if (model.EndsWith("229-102"))
            {
                var doors = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors),
					new Intermediate(287, IDMFrontCellTypes.Flap_Doors)
				});
                return doors;
                
            }
            else if (model.EndsWith("229-25"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(964, 0, 1),
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors),
					new Intermediate(287, IDMFrontCellTypes.Flap_Doors)
				});
                
            }
            else if (model.EndsWith("236-01"))
            {
                // The 236 endings follow the 229 pattern but end with two 354 parts. In 236-01 and
                // 236-02 both are compartments, while 236-25 keeps a 354 flap and adds one 354
                // compartment.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(576, 1, 1),
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)
				});
                
            }
            else if (model.EndsWith("236-02"))
            {
                var doors = FrontDivisionsForDoors(new List<int> { 287, 287 });
                AppendCells(doors.FRONT_GROUP[0].FRONT_DIVISION[0],
				new List<Intermediate> {
					new Intermediate(964, 0, 11),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)
				});
                return doors;
                
            }
            else if (model.EndsWith("236-25"))
            {
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(964, 0, 1),
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY),
					new Intermediate(354, IDMFrontCellTypes.Flap_Doors),
					new Intermediate(354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)			
				});
                
            }
            else if (model.EndsWith("179-02"))
            {
                // Unlike the three-argument RSGA calls for 143-02, 172-02 and 214-24, this one
                // passes a fourth argument of 6. It then inserts the same 354 compartment that
                // 172-02 does.
                IDMFrontDivisions doors = FrontDivisionsForRSGA(359, 964, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT, 6);
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return doors;
                
            }
            else if (model.EndsWith("179-08"))
            {
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 359, DefaultClearance });
                // This InsertFrontCell call passes a trailing 6, as does the 179-02 base. 207-02
                // passes 11, and the remaining insert calls give no trailing number.
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT, 6);
                return doors;
                
            }
            else if (model.EndsWith("207-01"))
            {
                // 207-01 is the only segment list here that starts with DefaultWidthM. Its second
                // part, 1323, uses the (0, 11) form.
                return FrontDivisionsForSegments(new List<Intermediate> {				
					new Intermediate(DefaultWidthM, 1, 1),
					new Intermediate(1323, 0, 11)
				});
                
            }
            else if (model.EndsWith("207-02"))
            {
                // 207-02 inserts its 1323 compartment with a trailing 11. 207-08 and 221-08 insert
                // 1178 or 1323 without one.
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 359, 287 });
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT, 11);
                return doors;
                
            }
            else if (model.EndsWith("207-12") || model.EndsWith("207-14"))
            {
                // Both endings return the same layout, so 207-12 and 207-14 cannot be told apart
                // by the result.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(DefaultDoorWidthM, 2, 1),
					new Intermediate(1178, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)
				});
                
            }
            else if (model.EndsWith("207-11"))
            {
                // 207-11 and 221-11 build on FrontDivisionsForMUH with DefaultWidthM. They differ
                // in the third argument (1 here, 0 for 221-11) and in the inserted compartment
                // (1178 here, 1323 there).
                IDMFrontDivisions dooors = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
                InsertFrontCell(dooors.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return dooors;
                
            }
            else if (model.EndsWith("207-08"))
            {
                // 207-08 and 221-08 share the {359, 287, DefaultClearance} door list and differ
                // only in the inserted compartment value.
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 359, 287, DefaultClearance });
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return doors;
                
            }
            else if (model.EndsWith("221-12") || model.EndsWith("221-14"))
            {
                // 221-12 and 221-14 repeat the 207-12/207-14 layout with 1323 in place of 1178.
                return FrontDivisionsForSegments(new List<Intermediate> {
					new Intermediate(DefaultDoorWidthM, 2, 1),
					new Intermediate(1323, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT)
				});
                
            }
            else if (model.EndsWith("221-11"))
            {
                IDMFrontDivisions dooors = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 0, 1);
                InsertFrontCell(dooors.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return dooors;
                
            }
            else if (model.EndsWith("221-08"))
            {
                IDMFrontDivisions doors = FrontDivisionsForDoors(new List<int> { 359, 287, DefaultClearance });
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 1323, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT);
                return doors;
                
            }
            else if (model.EndsWith("221-07"))
            {
                // 221-07 builds an RSGA base from 359, 1178 and 6. Its insert call passes the
                // number 1 where the other InsertFrontCell calls pass a cell type or nothing.
                IDMFrontDivisions doors = FrontDivisionsForRSGA(359, 1178, IDMFrontCellTypes.FRONT_DIV_COMPARTMENT, 6);
                InsertFrontCell(doors.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
                return doors;
                
            }            

            // A short form such as 229-01 matches none of the tests above, including the
            // seven-character 229-101, so it returns null here.
            return null;
        }

        /// <summary>
        /// Only the dash and the final two digits are tested, so any model ending in -75 through
        /// -78 matches, whatever precedes that ending. Each matching branch finishes with the same
        /// AppendRecessBlindAndCell call: CROWN_SIZE, 39, the tray part and u8N3ZZu8N3ZZ.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38184(string model)
        {
            // One Intermediate is created per call and handed to whichever branch runs. Separate
            // calls never pass the same instance to two layouts. It is still created when the
            // model matches nothing and null is returned.
            Intermediate tray = new Intermediate(359, 0, 0);
            if (model.EndsWith("-76"))
            {
                // -76 and -77 differ only in the door list, {359, 359, DefaultClearance} against
                // {359, 178, 178, DefaultClearance}. Both pass 40.
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0],
                    CROWN_SIZE, 39, tray, u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if (model.EndsWith("-77"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0],
                    CROWN_SIZE, 39, tray, u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if(model.EndsWith("-75") ||
                    model.EndsWith("-78"))
            {
                // The outer test admits only -75 or -78, so the shorter 75 check decides the
                // count. A model ending in -75 gives 2 shelves and one ending in -78 gives 0.
                int shelvesCount = model.EndsWith("75") ? 2 : 0;
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0],
					CROWN_SIZE, 39, tray, u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            // Any ending other than -75 to -78, including -71 and the -8x set, returns null here.
            return null;
        }

        /// <summary>
        /// Variant that uses MarginBottom in place of u8N3ZZu8N3ZZ. Every branch uses a
        /// door height of 40 and then refits the first division.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38200(string model)
        {
            if (model.EndsWith("-71"))
            {
                // This matches the "-71" branch in FrontDivisionsForPGB38207, except that the 359 leaf
                // here is a safe compartment.
                IDMFrontDivisions frontDivisions = CreateThreeFlanges(936, 40, 50, 2);
                // Among the -7x branches here, only -71 passes an Intermediate to
                // AppendRecessBlindAndCell. -75, -76 and -77 pass 576 and a count of 1 directly.
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0],
					392, 123, new Intermediate(359, IDMFrontCellTypes.Flap_Doors, 0), MarginBottom);
                return frontDivisions;
            }
            else if (model.EndsWith("-75"))
            {
                // -75, -76 and -77 append the identical 391, 64, 576 tail. Only the base differs:
                // a CreateWebTwoFlanges result for -75, and FrontDivisionsFor2DoorsOneHalf with
                // three or four entries for -76 and -77.
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(686, 40, DefaultClearance, 1);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-76"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-77"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-85"))
            {
                // The "-8x" endings pass an extra 40 and use DefaultSmallWidth for the last width. The
                // "-7x" endings use DefaultClearance.
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(686, 40, DefaultSmallWidth, 1);
                // -85, -86 and -87 mirror -75 to -77. They call
                // AppendRecessBlindMiscellaneousAndCell with 384, 55 and 40 where the -7x branches
                // pass 391 and 64.
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-86"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-87"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 576, MarginBottom, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-65"))
            {
                // -65 to -67 reuse the -85 to -87 bases unchanged. They pass the 576 part as a
                // tray Intermediate instead of a bare number with a count of 1.
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(686, 40, DefaultSmallWidth, 1);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY, 0), MarginBottom);
                return frontDivisions;
            }
            else if (model.EndsWith("-66"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY, 0), MarginBottom);
                return frontDivisions;
            }
            else if (model.EndsWith("-67"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 
					new Intermediate(576, IDMFrontCellTypes.FRONT_DIV_TRAY, 0), MarginBottom);
                return frontDivisions;
            }
            // No branch here handles -78 or -88. Models with those endings get null, as does any
            // unmatched ending.
            return null;

        }

        /// <summary>
        /// Every branch uses u8N3ZZu8N3ZZ. The CreateWebTwoFlanges bases use 758 with a computed
        /// shelves count, whereas PGB38200 and PGB38214 pass 686 with 1.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38207(string model)
        {
            if (model.EndsWith("-71"))
            {
                IDMFrontDivisions frontDivisions = CreateThreeFlanges(936, 40, 50, 2);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0],
					392, 123, new Intermediate(431, 1, 0), u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if (model.EndsWith("-75") || model.EndsWith("-78"))
            {
                // The hyphenated check is exact here. It gives the same result as the unhyphenated
                // form used in FrontDivisionsForPGB38184.
                int shelvesCount = model.EndsWith("-75") ? 2 : 0;
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(758, 40, DefaultClearance, shelvesCount);
                // -75/-78, -76 and -77 append the identical tail and differ only in their base.
                // The -76 and -77 door lists match the ones FrontDivisionsForPGB38184 uses for the
                // same endings.
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if (model.EndsWith("-76"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if (model.EndsWith("-77"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, new Intermediate(576, 1, 0), u8N3ZZu8N3ZZ);
                return frontDivisions;
            }
            else if (model.EndsWith("-85") || model.EndsWith("-88"))
            {
                // As in the -75/-78 branch, the outer test admits only two endings. A model ending
                // in -85 gives 2 shelves and one ending in -88 gives 0.
                int shelvesCount = model.EndsWith("-85") ? 2 : 0;
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(758, 40, DefaultSmallWidth, shelvesCount);
                // The -8x group here passes 385 as its first number, one more than the 384 used
                // for the same endings in PGB38200 and PGB38214.
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 385, 55, 40, 576, u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-86"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 359, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 385, 55, 40, 576, u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-87"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 178, 178, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 385, 55, 40, 576, u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            // Endings outside -71 and -75 to -88, such as the -6x set that PGB38200 handles,
            // return null here.
            return null;
        }

        /// <summary>
        /// Same suffix set as FrontDivisionsForPGB38200, but it uses a 720 part with count 2
        /// and u8N3ZZu8N3ZZ. The "-71" layout uses 576 with count 1.
        /// </summary>
        private static IDMFrontDivisions FrontDivisionsForPGB38214(string model)
        {
            if (model.EndsWith("-71"))
            {
                IDMFrontDivisions frontDivisions = CreateThreeFlanges(936, 40, 50, 2);
                // -71 passes 50 where PGB38200 and PGB38207 pass 123. It also hands over 576 with
                // a count of 1 directly instead of an Intermediate.
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 392, 50, 576, u8N3ZZu8N3ZZ, 1);
                return frontDivisions;
            }
            else if (model.EndsWith("-75"))
            {
                // The bases for -75 to -87 are identical to PGB38200's, and the 391, 64 and 384,
                // 55, 40 numbers repeat too. Only the final part, its count and the bottom value
                // change.
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(686, 40, DefaultClearance, 1);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            else if (model.EndsWith("-76"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            else if (model.EndsWith("-77"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultClearance }, 40);
                AppendRecessBlindAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 391, 64, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            else if (model.EndsWith("-85"))
            {
                // The -8x tail likewise differs from PGB38200 only in 720, count 2 and
                // u8N3ZZu8N3ZZ. This method has no -6x branches, so those endings fall through to
                // null.
                IDMFrontDivisions frontDivisions = CreateWebTwoFlanges(686, 40, DefaultSmallWidth, 1);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            else if (model.EndsWith("-86"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, 287, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            else if (model.EndsWith("-87"))
            {
                IDMFrontDivisions frontDivisions = FrontDivisionsFor2DoorsOneHalf(new List<int> { 359, DefaultClearance, DefaultClearance, DefaultSmallWidth }, 40);
                AppendRecessBlindMiscellaneousAndCell(frontDivisions.FRONT_GROUP[0].FRONT_DIVISION[0], 384, 55, 40, 720, u8N3ZZu8N3ZZ, 2);
                return frontDivisions;
            }
            // Reached for every ending not tested above, including -78 and -88.
            return null;
        }
    }
}
