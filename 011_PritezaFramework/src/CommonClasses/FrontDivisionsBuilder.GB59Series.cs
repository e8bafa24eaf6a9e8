/*
 * Maps a GB59 article number to a front-division layout. The first seven characters pick one of
 * ten series, and the suffix after the dash picks a variant. The matching branch builds a base
 * layout with one of the shared builders (CreateWebTopBottomLip, CreateStandardWithLip,
 * FrontDivisionsForMUH, FrontDivisionsForDoors or CreateWebWithLips), then usually adds cells to
 * the first division of the first group. Heights and widths come from literals and from class
 * members that this method only reads. Only the GB59179 series uses idmObject, and it resets that
 * object's equipment before any variant is matched; numbers that match no branch yield null.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
	internal partial class FrontDivisionsBuilder
	{
		/// <summary>
		/// A null articleNumber throws at the first StartsWith call, and callers must handle a null
		/// result. The ten series prefixes all have seven characters and all differ, so at most one
		/// StartsWith test can match and their order has no effect. Inside a series the EndsWith
		/// tests run in source order and the first match returns. "-01" does not match "-101",
		/// because the dash must come right before the last two digits, so the two- and three-digit
		/// suffixes never overlap.
		/// </summary>
		private static IDMFrontDivisions FrontDivisionsForGB59(IDMObject idmObject, string articleNumber)
		{
			// GB59104 handles only -01 and -02; any other suffix leaves the else-if chain and
			// reaches the final null.
			if (articleNumber.StartsWith("GB59104"))
			{
				// Heights are written as a nominal value minus a series-specific field
				// (dT54SdT54S, MarginLeft, MarginTop, MarginBottom, MarginRight, u8N3ZZu8N3ZZ), e.g. 601 - dT54SdT54S here; some
				// branches pass a literal such as 604 or 611 without the subtraction.
				if (articleNumber.EndsWith("-01"))
				{
					// Web layout of width 287 and final argument 0, then one YELLOW cell with
					// value 51 added to the first division of the first group. Every branch that
					// edits the result assumes the builder returned at least one group holding at
					// least one division.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(287, 601 - dT54SdT54S, 0);
					AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 51, IDMFrontCellTypes.YELLOW);
					return divisions;
				}
				// Same height and same YELLOW 51 cell as -01, but built on a lip layout from a
				// single 287 width, so the two variants differ only in the base builder.
				if (articleNumber.EndsWith("-02"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287
					}, 601 - dT54SdT54S);
					AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 51, IDMFrontCellTypes.YELLOW);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59143"))
			{
				// -22 is tested before the shared height is computed and uses 610 - MarginLeft,
				// one more than the 609 - MarginLeft used by every other variant of this series.
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287
					}, 610 - MarginLeft);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
					return divisions;
				}
				// Shared by -01, -02, -03, -09 and -31. For example, if MarginLeft held 9, the
				// height would be 600.
				int height = 609 - MarginLeft;
				if (articleNumber.EndsWith("-01"))
				{
					// The builder result is returned as is, with no cell added, using
					// DefaultDoorWidth as width and 2 as the last argument.
					return CreateWebTopBottomLip(DefaultDoorWidth, height, 2);
				}
				if (articleNumber.EndsWith("-02"))
				{
					// FrontDivisionsForMUH receives only 576 and DefaultClearance, so in this
					// branch the height reaches the layout solely as the value of the LB_BROWN
					// cell added next.
					IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
					AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, IDMFrontCellTypes.LB_BROWN);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					// Three lip widths (287, 287, DefaultClearance) and no extra cell.
					return CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, height);
				}
				// Same width and height as -01; only the last CreateWebTopBottomLip argument differs (0 instead of
				// 2).
				if (articleNumber.EndsWith("-09"))
				{
					return CreateWebTopBottomLip(DefaultDoorWidth, height, 0);
				}
				if (articleNumber.EndsWith("-31"))
				{
					// Pairs 287 with DefaultSmallWidth and then inserts a 310 cell of the same
					// type that GB59172 -01 and -09 insert with 287.
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultSmallWidth
					}, height);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 310, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59172"))
			{
				// GB59172 has no shared height: -01 and -09 pass the literal 611, -07 and -08 pass
				// Es8tYEs8tY, and the rest subtract MarginTop from 609, 611 or 613.
				if (articleNumber.EndsWith("-01"))
				{
					// -01 and -09 are identical except for the last CreateWebTopBottomLip argument
					// (2 here, 0 in -09); both insert the same 287 cell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 611, 2);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-08"))
				{
					// -08 and -07 end with the same AppendShelvesRecessBlindCells call (16, 393,
					// 40, MarginTop). The base differs: a 576 web with final argument 1 here, and
					// two 287 lip widths in -07.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(576, Es8tYEs8tY, 1);
					AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 393, 40, MarginTop);
					return divisions;
				}
				if (articleNumber.EndsWith("-07"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, Es8tYEs8tY);
					AppendShelvesRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 16, 393, 40, MarginTop);
					return divisions;
				}
				if (articleNumber.EndsWith("-09"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 611, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-31"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultSmallWidth
					}, 609 - MarginTop);
					// This branch uses the InsertFrontCell overload with two plain numbers (600,
					// 1) instead of a cell type followed by -1 and 0.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 600, 1);
					return divisions;
				}
				// -22 and -25 share the height 611 - MarginTop and the be_ft_zrcadlova_vypln type.
				// -22 has two 287 widths and a 431 cell; -25 has 287 plus DefaultClearance and a
				// 576 cell.
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, 611 - MarginTop);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultClearance
					}, 611 - MarginTop);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-11"))
				{
					// Same shape as GB59104 -01 with different numbers: width 964, height 613 -
					// MarginTop, last argument 2, and a YELLOW cell with value 42.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(964, 613 - MarginTop, 2);
					AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 42, IDMFrontCellTypes.YELLOW);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59200"))
			{
				// Used by most variants of this series; -09 passes a literal 604 and -31 uses 602
				// - MarginBottom instead.
				int height = 604 - MarginBottom;
				if (articleNumber.EndsWith("-01"))
				{
					// -01, -03 and -09 all finish with InsertFrontCell(576, 1) and differ only in
					// the base layout and its arguments.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, height, 2);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-02"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
					// FrontDivisionsForMUH only lays out the widths, so the height is applied afterwards through
					// AppendRecessAndCell together with the cell.
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, height);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-09"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 604, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-31"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultSmallWidth
					}, 602 - MarginBottom);
					// Worked through: the height is 602 - MarginBottom, the widths are 287 and
					// DefaultSmallWidth, and a cell with values 889 and 2 is inserted.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 889, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, height);
					// Two typed cells are appended: 431 of be_ft_zrcadlova_vypln, then 287 of
					// be_ft_zaoblena_dvirka_dilenska_mala. -26 below uses the same two types with
					// 576 in place of 431.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-21"))
				{
					// -21 and -25 each insert one 576 cell of be_ft_zrcadlova_vypln. -21 starts
					// from the web layout and -25 from three lip widths.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, height, 2);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, height);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-26"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultClearance
					}, height);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59214"))
			{
				// Used by every variant of this series except -09 (literal 604), -26 (603 -
				// u8N3ZZu8N3ZZ) and -31 (602 - u8N3ZZu8N3ZZ).
				int height = 604 - u8N3ZZu8N3ZZ;
				if (articleNumber.EndsWith("-01"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, height, 2);
					// DefaultDoorWidth goes both to the builder and to InsertFrontCell, with 2 as
					// the last value. -09 repeats this with the literal 604 and final builder
					// argument 0.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-02"))
				{
					// -02 and -03 both finish with AppendRecessAndCell(height, DefaultDoorWidth,
					// 2). Here the base comes from FrontDivisionsForMUH with 576 and
					// DefaultClearance.
					IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					// FrontDivisionsForDoors takes no height, so unlike the CreateStandardWithLip branches the height is supplied later
					// through AppendRecessAndCell.
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						287,
						287,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-09"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 604, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-21"))
				{
					// Unlike other MUH branches, this one passes DefaultDoorWidth and 2 instead of
					// 576 and 1. It then uses the typed AppendRecessAndCell overload with 576 and
					// be_ft_zrcadlova_vypln, the same call that -25 makes after four door widths.
					IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultDoorWidth, DefaultClearance, 2, 1);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, height);
					// AppendCells fills cells in list order; the list holds a typed green-stripe cell
					// followed by one built from a numeric argument.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(431, 1, -1)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						287,
						287,
						DefaultClearance,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-26"))
				{
					// Differs from -22 in its height, 603 - u8N3ZZu8N3ZZ, and in its second cell,
					// which is a typed 287 cell rather than one built from numbers; the first cell
					// grows from 431 to 576.
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, 603 - u8N3ZZu8N3ZZ);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-28"))
				{
					// Keeps the typed 431 first cell of -22 but adds a typed 287 second cell, on
					// top of three lip widths (287, 287, DefaultClearance).
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, height);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-31"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						287,
						DefaultSmallWidth
					});
					// The value after the height is the member tvcuhtvcuh, which no other branch
					// of this method uses. The height is 602 - u8N3ZZu8N3ZZ rather than the shared
					// local.
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 602 - u8N3ZZu8N3ZZ, tvcuhtvcuh, 2);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59229"))
			{
				// GB59229 has no shared height local. Each variant uses its own value: the
				// literals 599 and 605, or u8N3ZZu8N3ZZ subtracted from 597, 603, 605, 606 or 607.
				if (articleNumber.EndsWith("-07"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 599, 0);
					// A 599-high web layout with final argument 0 and one inserted cell with
					// values 871 and 2.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 871, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-09"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 605, 0);
					// Appends a numeric 576 cell first, then a typed 287 cell, onto a web layout
					// 605 high.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, 1, -1),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-101"))
				{
					// CreateWebWithLips builds and returns the full layout in one call, so no cell is added
					// afterwards.
					return CreateWebWithLips(DefaultDoorWidth, 607 - u8N3ZZu8N3ZZ, DefaultClearance, new Intermediate(DefaultDoorWidth, 2, -1), 2);
				}
				if (articleNumber.EndsWith("-102"))
				{
					// -102 and -103 end with the same AppendRecessBlindAndCell call and differ
					// only in the base layout: FrontDivisionsForMUH(576, DefaultClearance, 1, 1)
					// here, three door widths in -103.
					IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
					// AppendRecessBlindAndCell receives the nominal 607 and u8N3ZZu8N3ZZ as separate arguments rather
					// than their difference.
					AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 607, DefaultClearance, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-103"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						287,
						287,
						DefaultClearance
					});
					AppendRecessBlindAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 607, DefaultClearance, DefaultDoorWidth, u8N3ZZu8N3ZZ, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-109"))
				{
					// Same shape as -101 but with a 597-based height, 152 in place of DefaultClearance
					// and last argument 0.
					return CreateWebWithLips(DefaultDoorWidth, 597 - u8N3ZZu8N3ZZ, 152, new Intermediate(DefaultDoorWidth, 2, -1), 0);
				}
				if (articleNumber.EndsWith("-31"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultSmallWidth
					}, 603 - u8N3ZZu8N3ZZ);
					// Inserts a cell with values 1178 and 3. GB59236 -31 is the only other branch
					// with a third value, using 1249 and 3.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1178, 3);
					return divisions;
				}
				if (articleNumber.EndsWith("-28"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, 606 - u8N3ZZu8N3ZZ);
					// -28 and -22 both append the typed 431 cell first. The numeric second cell is
					// 431 for -28 and 576 for -22, and the heights are 606 and 605 minus
					// u8N3ZZu8N3ZZ.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(431, 1, -1)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, 605 - u8N3ZZu8N3ZZ);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(576, 1, -1)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-21"))
				{
					// -21 and -25 append the identical 576/287 pair at 605 - u8N3ZZu8N3ZZ. -21
					// starts from a web layout and -25 from three lip widths.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 605 - u8N3ZZu8N3ZZ, 2);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, 605 - u8N3ZZu8N3ZZ);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59236"))
			{
				// Only -101, -102, -103 and -109 read this local. The others pass the literal 608,
				// or u8N3ZZu8N3ZZ subtracted from 602 or 608.
				int height = 604 - u8N3ZZu8N3ZZ;
				if (articleNumber.EndsWith("-09"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 608, 0);
					// Appends a numeric 576 cell and a typed 354 cell. The same typed 354 cell
					// closes -22, -21 and -25 of this series.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, 1, -1),
						new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-101"))
				{
					// -101, -103 and -109 insert the same (936, 2) cell. -102 passes 936 and 2
					// through AppendRecessAndCell after FrontDivisionsForMUH.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, height, 2);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 936, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-102"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForMUH(576, DefaultClearance, 1, 1);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 936, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-103"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, height);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 936, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-109"))
				{
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, height, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 936, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-31"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						DefaultSmallWidth
					}, 602 - u8N3ZZu8N3ZZ);
					// Height 602 - u8N3ZZu8N3ZZ, widths 287 and DefaultSmallWidth, then a cell
					// with values 1249 and 3.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 1249, 3);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287
					}, 608 - u8N3ZZu8N3ZZ);
					// The cell list is built step by step here but goes to the same AppendCells call as
					// the list initialisers in other branches; three cells are added in this
					// order.
					IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
					List<Intermediate> cells = new List<Intermediate>();
					cells.Add(new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0));
					cells.Add(new Intermediate(287, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0));
					cells.Add(new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0));
					AppendCells(division, cells);
					return divisions;
				}
				if (articleNumber.EndsWith("-21"))
				{
					// -21 and -25 append the same 576 and 354 cells at 608 - u8N3ZZu8N3ZZ, from a
					// web layout and from three lip widths respectively.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidth, 608 - u8N3ZZu8N3ZZ, 2);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						287,
						287,
						DefaultClearance
					}, 608 - u8N3ZZu8N3ZZ);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(354, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0)
					});
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59179"))
			{
				// Read by every variant except -11, which uses 604 - MarginRight.
				int height = 608 - MarginRight;
				// The null-conditional check skips Clear when TypeKey or its equipment list is
				// missing; AddEquipment is still called in that case.
				if (idmObject.TypeKey?.TK_EQUIPMENTS != null)
				{
					idmObject.TypeKey.TK_EQUIPMENTS.Clear();
				}
				// Runs for every GB59179 number, even one whose suffix matches no variant below.
				// In that case the equipment list is already changed when the method returns null.
				// A null idmObject throws at the check above, since only TypeKey is null-checked.
				AddEquipment(idmObject, IDMEquipmentTypes.TrainingWheels);
				// -01 and -04 share one layout and differ only in the variant argument passed to
				// CreateWebTopBottomLip (2 for -01, 0 for -04).
				if (articleNumber.EndsWith("-01") || articleNumber.EndsWith("-04"))
				{
					int variant = 0;
					if (articleNumber.EndsWith("-01"))
					{
						variant = 2;
					}
					// This series and the two that follow use DefaultDoorWidthM and DefaultWidthM as widths
					// instead of DefaultDoorWidth and 576.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidthM, height, variant);
					// -01 and -04 both insert the same typed 287 cell once the layout is built.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.be_ft_vlozka_plna_zaoblena_specialni_malovana, -1, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-02"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
					// -02 and -03 both finish with AppendRecessAndCell(height, 287, 0). The door
					// widths of -03 start with 359 instead of the 287 used by most other series.
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 287, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						359,
						287,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 287, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						359,
						287
					});
					// -22 and -25 use the typed AppendRecessAndCell overload with
					// be_ft_zrcadlova_vypln. -22 passes 431 with last value 0 after widths 359 and
					// 287; -25 passes 576 with last value 1 after 359 and DefaultClearance.
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, 0);
					return divisions;
				}
				if (articleNumber.EndsWith("-25"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						359,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-11"))
				{
					// Same shape as GB59172 -11, with 604 - MarginRight as the height and
					// DefaultSmallWidth as the value of the YELLOW cell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(964, 604 - MarginRight, 2);
					AddFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultSmallWidth, IDMFrontCellTypes.YELLOW);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59207"))
			{
				// The same formula as the shared height of GB59214, GB59221 and GB59236. Among
				// this series' variants, only -05 uses something else: 623 - u8N3ZZu8N3ZZ.
				int height = 604 - u8N3ZZu8N3ZZ;
				if (articleNumber.EndsWith("-01") || articleNumber.EndsWith("-04"))
				{
					int variant = 0;
					if (articleNumber.EndsWith("-01"))
					{
						variant = 2;
					}
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidthM, height, variant);
					// -01 and -04 insert (576, 1). -02 and -03 pass the same pair to
					// AppendRecessAndCell along with the height.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-02"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						359,
						287,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, 576, 1);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					// -22 and -26 append the same typed pairs as GB59200 -22 and -26, but their
					// first lip width is 359 instead of 287.
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						359,
						287
					}, height);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-26"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						359,
						DefaultClearance
					}, height);
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-05"))
				{
					// Takes its width from X8Wa6ZX8Wa6Z, as GB59221 -05 does, and inserts one
					// typed 287 cell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(X8Wa6ZX8Wa6Z, 623 - u8N3ZZu8N3ZZ, 2);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.be_ft_zaoblena_dvirka_dilenska_mala, -1, 0);
					return divisions;
				}
			}
			else if (articleNumber.StartsWith("GB59221"))
			{
				int height = 604 - u8N3ZZu8N3ZZ;
				if (articleNumber.EndsWith("-01") || articleNumber.EndsWith("-04"))
				{
					int variant = 0;
					if (articleNumber.EndsWith("-01"))
					{
						variant = 2;
					}
					IDMFrontDivisions divisions = CreateWebTopBottomLip(DefaultDoorWidthM, height, variant);
					// The inserted cell (DefaultDoorWidth, 2) matches GB59214 -01, here on a
					// DefaultDoorWidthM layout.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-02"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForMUH(DefaultWidthM, DefaultClearance, 1, 1);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-03"))
				{
					IDMFrontDivisions divisions = FrontDivisionsForDoors(new List<int>
					{
						359,
						287,
						DefaultClearance
					});
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], height, DefaultDoorWidth, 2);
					return divisions;
				}
				if (articleNumber.EndsWith("-22"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						359,
						287
					}, height);
					// Appends a typed 431 cell followed by a numeric 431 cell, the same list as
					// GB59214 -22 with 359 as the first lip width.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(431, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 0),
						new Intermediate(431, 1, -1)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-27"))
				{
					IDMFrontDivisions divisions = CreateStandardWithLip(new List<int>
					{
						359,
						DefaultClearance
					}, height);
					// The first Intermediate here is the only typed one in the method whose last
					// argument is 1 rather than 0.
					AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>
					{
						new Intermediate(576, IDMFrontCellTypes.be_ft_zrcadlova_vypln, -1, 1),
						new Intermediate(431, 1, -1)
					});
					return divisions;
				}
				if (articleNumber.EndsWith("-05"))
				{
					// Returns the CreateWebWithLips result directly: width X8Wa6ZX8Wa6Z, height
					// 600 - u8N3ZZu8N3ZZ, 23 in the slot where GB59229 passes DefaultClearance or
					// 152, a numeric 431 cell, and last argument 2.
					return CreateWebWithLips(X8Wa6ZX8Wa6Z, 600 - u8N3ZZu8N3ZZ, 23, new Intermediate(431, 1, -1), 2);
				}
			}
			// Reached when no prefix matches, or when the matched series has no branch for the
			// suffix. For example, GB59104-03 and GB59221-09 both end here.
			return null;
		}
	}
}
