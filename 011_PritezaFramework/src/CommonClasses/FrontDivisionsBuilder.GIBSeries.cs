/*
 * Turns a cabinet code string into a front-division layout for codes that start with GIB88 or
 * GIB103. The prefix is checked first and the suffix second. Each matching branch builds a base
 * layout with CreateWebTopBottomLip, CreateWebWithLips, FrontDivisionsForOneDoor or
 * FrontDivisionsForRSGA. Some branches then change the first division of the first group in place
 * with further Append or Insert calls. Most heights are written as a literal minus one of the
 * margin constants, and a code that matches no branch gives null.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses {
	internal partial class FrontDivisionsBuilder {
		/// <summary>
		/// el must not be null, because StartsWith is called on it directly and a null reference
		/// throws NullReferenceException. The result is either a newly built layout or null.
		/// </summary>
		private static IDMFrontDivisions FrontDivisionsForGIB(string el) {
			// Suffixes are tested in order and the first match returns, so a new suffix must not
			// also be the tail of a code listed earlier. Each series number keeps one subtracted
			// constant: 172 uses MarginTop, 200 uses MarginBottom, 179 uses MarginRight, and the rest use u8N3ZZu8N3ZZ. A
			// new entry should follow that pairing.
			if (el.StartsWith("GIB88")) {
				if (el.EndsWith("143-01")) {
					// GIB88 143-01 is the only branch in the method whose height, 385, is passed
					// with no margin constant subtracted.
					return CreateWebTopBottomLip(936, 385, 0);
				}
				if (el.EndsWith("172-08")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 405 - MarginTop, 0);
					// This step edits the first division of the first group that CreateWebTopBottomLip just built.
					// It therefore has to run after CreateWebTopBottomLip and before the return.
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 152);
					return divisions;
				}
				if (el.EndsWith("172-07")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 475 - MarginTop, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 82);
					return divisions;
				}
				if (el.EndsWith("172-04")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(964, 613 - MarginTop, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 42);
					return divisions;
				}
				if (el.EndsWith("172-15")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(936, 605 - MarginTop, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 78);
					return divisions;
				}
				if (el.EndsWith("200-13")) {
					// Drawers intermediates are built with a fourth argument of 0, while Part and
					// Shelves intermediates in this method take only three arguments.
					return CreateWebWithLips(1062, 390 - MarginBottom, 93, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-10")) {
					// Among the GIB88 200 branches this is the only one whose intermediate cell is
					// a Part and not Drawers.
					return CreateWebWithLips(936, 450 - MarginBottom, 67, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("200-07")) {
					return CreateWebWithLips(1062, 468 - MarginBottom, 82, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-01")) {
					// This branch starts from FrontDivisionsForOneDoor instead of CreateWebWithLips, then adds the height and the
					// drawer cell to the first division with AppendRecessAndCell.
					IDMFrontDivisions divisions = FrontDivisionsForOneDoor(936, 1, 0);
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 610 - MarginBottom, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0));
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					return CreateWebWithLips(936, 598 - MarginBottom, 78, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-06")) {
					IDMFrontDivisions divisions = FrontDivisionsForOneDoor(1062, 1, 0);
					// Like 200-01 this starts from a one-door layout, but AppendRecessBlindCells
					// receives the plain number 242 and no Intermediate, so no typed cell is
					// added.
					AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 597 - MarginBottom, 242);
					return divisions;
				}
				if (el.EndsWith("214-05")) {
					return CreateWebWithLips(964, 396 - u8N3ZZu8N3ZZ, 107, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-10")) {
					return CreateWebWithLips(936, 467 - u8N3ZZu8N3ZZ, 64, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-07")) {
					return CreateWebWithLips(1062, 468 - u8N3ZZu8N3ZZ, 82, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-22")) {
					return CreateWebWithLips(964, 466 - u8N3ZZu8N3ZZ, 37, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-02")) {
					// The base layout comes from FrontDivisionsForRSGA, using an Empty cell of width 936. AppendRecessAndCell then
					// fills its first division with the height and the drawer cell.
					IDMFrontDivisions divisions = FrontDivisionsForRSGA(287, new Intermediate(936, IDMFrontCellTypes.Empty, 6));
					AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465 - u8N3ZZu8N3ZZ, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0));
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return CreateWebWithLips(936, 598 - u8N3ZZu8N3ZZ, 78, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-06")) {
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 30, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				// The suffixes 229-102, 229-10, 229-107 and 229-106 do not overlap. A code ending
				// in 229-102 ends in "02", which "229-10" cannot match, so their order here does
				// not change which branch runs.
				if (el.EndsWith("229-102")) {
					return CreateWebWithLips(964, 466 - u8N3ZZu8N3ZZ, 39, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("229-10")) {
					return CreateWebWithLips(936, 467 - u8N3ZZu8N3ZZ, 66, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("229-107")) {
					return CreateWebWithLips(1062, 468 - u8N3ZZu8N3ZZ, 83, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-15")) {
					return CreateWebWithLips(936, 598 - u8N3ZZu8N3ZZ, 79, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-106")) {
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 99, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-05")) {
					// The first division is kept in a variable so that AppendRecessBlindAndCell and InsertFrontCell both act on
					// the same object. AppendRecessBlindAndCell runs before InsertFrontCell.
					IDMFrontDivisions divisions = FrontDivisionsForRSGA(142, new Intermediate(964, IDMFrontCellTypes.Empty, 6));
					IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
					// The width 354 is passed here and again to InsertFrontCell on the next line.
					// u8N3ZZu8N3ZZ appears both inside the height and as a separate argument, so
					// an edit to one of these values has to be matched at its other place.
					AppendRecessBlindAndCell(division, 399 - u8N3ZZu8N3ZZ, 42, 354, u8N3ZZu8N3ZZ, 0);
					InsertFrontCell(division, 354, IDMFrontCellTypes.Part, -1, 0);
					return divisions;
				}
				if (el.EndsWith("236-10")) {
					return CreateWebWithLips(936, 467 - u8N3ZZu8N3ZZ, 136, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("236-107")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 478 - u8N3ZZu8N3ZZ, 0);
					// InsertFrontCell is called here with only a width and a cell type, the
					// shorter call form, unlike the five-argument calls used for Part and Drawers
					// cells.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-101")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(936, 604 - u8N3ZZu8N3ZZ, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-106")) {
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 24, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 470 - MarginRight, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("179-04")) {
					IDMFrontDivisions divisions = CreateWebTopBottomLip(964, 604 - MarginRight, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 120);
					return divisions;
				}
				// The 207 Drawers cells use a width of 359, where the other Drawers entries use
				// 354, 287 or 258.
				if (el.EndsWith("207-07")) {
					return CreateWebWithLips(1062, 470 - u8N3ZZu8N3ZZ, 80, new Intermediate(359, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("207-06")) {
					return CreateWebWithLips(1062, 598 - u8N3ZZu8N3ZZ, 24, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					IDMFrontDivisions divisions = CreateWebWithLips(1062, 470 - u8N3ZZu8N3ZZ, 36, new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0), 0);
					// A second Drawer cell of 287 is added to the layout built by CreateWebWithLips. This is the
					// only GIB88 branch that combines CreateWebWithLips with an extra cell.
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawers, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-06")) {
					return CreateWebWithLips(1062, 598 - u8N3ZZu8N3ZZ, 24, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
			} else if (el.StartsWith("GIB103")) {
				if (el.EndsWith("172-08") || el.EndsWith("172-07")) {
					// Only the last character separates the two codes. A code ending in "172-08"
					// ends in "8" and gets 152, and one ending in "172-07" gets 82.
					int lowerHeight = el.EndsWith("8") ? 152 : 82;
					// Traced: for 172-08 the height is 558 - 152 - 1 = 405 before MarginTop, which
					// is the same value GIB88 172-08 passes. For 172-07 it is 558 - 82 - 1 = 475,
					// which matches GIB88 172-07. So upper height, blind cell and 1 add up to 558.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 558 - lowerHeight - 1 - MarginTop, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], lowerHeight);
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					// The arguments (1062, 468 - MarginBottom, 82, a 287 Drawers cell) are the
					// same as those of GIB88 200-07.
					return CreateWebWithLips(1062, 468 - MarginBottom, 82, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-13") || el.EndsWith("172-07")) {
					// The values 597 - MarginBottom and a 242 blind cell also appear in GIB88
					// 200-06. There they are reached through FrontDivisionsForOneDoor and
					// AppendRecessBlindCells, but here through CreateWebTopBottomLip and
					// AppendBlindCell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 597 - MarginBottom, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 242);
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return CreateWebWithLips(1062, 468 - u8N3ZZu8N3ZZ, 82, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-13")) {
					// The arguments are the same as GIB88 214-06: width 1062, height 597 -
					// u8N3ZZu8N3ZZ, 30, and a 354 Drawers cell.
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 30, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("214-27")) {
					return CreateWebWithLips(1062, 457 - u8N3ZZu8N3ZZ, 170, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("229-08")) {
					// This has the same two steps as the 236 Shelves branches, a top-bottom-lip
					// base followed by a 720 Shelves cell, but with height 408.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 408 - u8N3ZZu8N3ZZ, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("229-15")) {
					return CreateWebWithLips(1062, 469 - u8N3ZZu8N3ZZ, 82, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-07")) {
					return CreateWebWithLips(1062, 457 - u8N3ZZu8N3ZZ, 94, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-13")) {
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 99, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-15") || el.EndsWith("236-07")) {
					// Both suffixes share the arguments of GIB88 236-107: width 1062, height 478 -
					// u8N3ZZu8N3ZZ and a 720 Shelves cell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 478 - u8N3ZZu8N3ZZ, 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-13")) {
					return CreateWebWithLips(1062, 597 - u8N3ZZu8N3ZZ, 24, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					// This branch is identical to GIB88 179-07. It uses 1062, 470 - MarginRight
					// and a 156 blind cell.
					IDMFrontDivisions divisions = CreateWebTopBottomLip(1062, 470 - MarginRight, 0);
					AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("207-07")) {
					// GIB88 207-07 passes 470 and 80 where this branch passes 468 and 82. The sum
					// is 550 in both, so only the split between the two values differs.
					return CreateWebWithLips(1062, 468 - u8N3ZZu8N3ZZ, 82, new Intermediate(359, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("207-13")) {
					return CreateWebWithLips(1062, 598 - u8N3ZZu8N3ZZ, 24, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					// This repeats GIB88 221-07 exactly, including the second 287 Drawers cell
					// inserted after CreateWebWithLips.
					IDMFrontDivisions divisions = CreateWebWithLips(1062, 470 - u8N3ZZu8N3ZZ, 36, new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0), 0);
					InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawers, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-13")) {
					// The arguments match GIB88 221-06: 1062, 598 - u8N3ZZu8N3ZZ, 24 and a 431
					// Part cell.
					return CreateWebWithLips(1062, 598 - u8N3ZZu8N3ZZ, 24, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
			}
			// This line is reached when el starts with neither GIB88 nor GIB103, or when the
			// prefix matches but no suffix does. For example, a GIB88 code ending in 143-02 falls
			// through every test, so callers have to handle a null result.
			return null;
		}
	}
}
