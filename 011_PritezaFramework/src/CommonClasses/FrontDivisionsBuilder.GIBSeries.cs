using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses {
	internal partial class FrontDivisionsBuilder {
		/// <summary>
		/// Takes a catalog article code and returns its front layout, or null when the prefix or
		/// suffix is not listed. A null code throws, because StartsWith is called on it directly.
		/// Both StartsWith and EndsWith use the string-only overloads, so they compare with the
		/// current culture.
		/// </summary>
		private static IDMFrontDivisions FrontDivisionsForGIB(string el) {
			// Suffixes are tested in order and the first match returns, so a new suffix must not
			// also be the tail of a code listed earlier. Each series number keeps one subtracted
			// constant: 172 uses MarginTop, 200 uses MarginBottom, 179 uses MarginRight, and the rest use u8N3ZZu8N3ZZ. A
			// new entry should follow that pairing.
			if (el.StartsWith("GIB88")) {
				if (el.EndsWith("143-01")) {
					return FrontDivisionsBuilder.CreateWebTopBottomLip(936, 385, 0);
				}
				if (el.EndsWith("172-08")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 405 - FrontDivisionsBuilder.MarginTop, 0);
					// This step edits the first division of the first group that CreateWebTopBottomLip just built.
					// It therefore has to run after CreateWebTopBottomLip and before the return.
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 152);
					return divisions;
				}
				if (el.EndsWith("172-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 475 - FrontDivisionsBuilder.MarginTop, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 82);
					return divisions;
				}
				if (el.EndsWith("172-04")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(964, 613 - FrontDivisionsBuilder.MarginTop, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 42);
					return divisions;
				}
				if (el.EndsWith("172-15")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(936, 605 - FrontDivisionsBuilder.MarginTop, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 78);
					return divisions;
				}
				if (el.EndsWith("200-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 390 - FrontDivisionsBuilder.MarginBottom, 93, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-10")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 450 - FrontDivisionsBuilder.MarginBottom, 67, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("200-07")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.MarginBottom, 82, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-01")) {
					// This branch starts from FrontDivisionsForOneDoor instead of CreateWebWithLips, then adds the height and the
					// drawer cell to the first division with AppendRecessAndCell.
					IDMFrontDivisions divisions = FrontDivisionsBuilder.FrontDivisionsForOneDoor(936, 1, 0);
					FrontDivisionsBuilder.AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 610 - FrontDivisionsBuilder.MarginBottom, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0));
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 598 - FrontDivisionsBuilder.MarginBottom, 78, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-06")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.FrontDivisionsForOneDoor(1062, 1, 0);
					FrontDivisionsBuilder.AppendRecessBlindCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 597 - FrontDivisionsBuilder.MarginBottom, 242);
					return divisions;
				}
				if (el.EndsWith("214-05")) {
					return FrontDivisionsBuilder.CreateWebWithLips(964, 396 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 107, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-10")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 467 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 64, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-07")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 82, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-22")) {
					return FrontDivisionsBuilder.CreateWebWithLips(964, 466 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 37, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-02")) {
					// The base layout comes from FrontDivisionsForRSGA, using an Empty cell of width 936. AppendRecessAndCell then
					// fills its first division with the height and the drawer cell.
					IDMFrontDivisions divisions = FrontDivisionsBuilder.FrontDivisionsForRSGA(287, new Intermediate(936, IDMFrontCellTypes.Empty, 6));
					FrontDivisionsBuilder.AppendRecessAndCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0));
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 78, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-06")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 30, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				// The "229-102" suffix cannot match "229-10", because the last three characters
				// differ. That means the order of these two checks does not matter.
				if (el.EndsWith("229-102")) {
					return FrontDivisionsBuilder.CreateWebWithLips(964, 466 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 39, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("229-10")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 467 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 66, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("229-107")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 83, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 79, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-106")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 99, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-05")) {
					// The first division is kept in a variable so that AppendRecessBlindAndCell and InsertFrontCell both act on
					// the same object. AppendRecessBlindAndCell runs before InsertFrontCell.
					IDMFrontDivisions divisions = FrontDivisionsBuilder.FrontDivisionsForRSGA(142, new Intermediate(964, IDMFrontCellTypes.Empty, 6));
					IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
					FrontDivisionsBuilder.AppendRecessBlindAndCell(division, 399 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 42, 354, FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 0);
					FrontDivisionsBuilder.InsertFrontCell(division, 354, IDMFrontCellTypes.Part, -1, 0);
					return divisions;
				}
				if (el.EndsWith("236-10")) {
					return FrontDivisionsBuilder.CreateWebWithLips(936, 467 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 136, new Intermediate(720, IDMFrontCellTypes.Shelves, -1), 0);
				}
				if (el.EndsWith("236-107")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 478 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 0);
					// A Shelve cell is added to the first division after the layout is built, with
					// no other arguments.
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-101")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(936, 604 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 0);
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-106")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 470 - FrontDivisionsBuilder.MarginRight, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("179-04")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(964, 604 - FrontDivisionsBuilder.MarginRight, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 120);
					return divisions;
				}
				if (el.EndsWith("207-07")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 470 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 80, new Intermediate(359, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("207-06")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebWithLips(1062, 470 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 36, new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0), 0);
					// A second Drawer cell of 287 is added to the layout built by CreateWebWithLips. This is the
					// only GIB88 branch that combines CreateWebWithLips with an extra cell.
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawers, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-06")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
			} else if (el.StartsWith("GIB103")) {
				if (el.EndsWith("172-08") || el.EndsWith("172-07")) {
					// Only the last character separates the two sizes accepted above. Example:
					// 172-08 gives 152 and 172-07 gives 82.
					int lowerHeight = el.EndsWith("8") ? 152 : 82;
					// The top height is 558 minus the lower height minus 1. Example: 558 - 152 - 1
					// = 405 for 172-08 and 558 - 82 - 1 = 475 for 172-07. These are the same base
					// heights the GIB88 branch uses for the same suffixes.
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 558 - lowerHeight - 1 - FrontDivisionsBuilder.MarginTop, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], lowerHeight);
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.MarginBottom, 82, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("200-13") || el.EndsWith("172-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 597 - FrontDivisionsBuilder.MarginBottom, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 242);
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 82, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 30, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("214-27")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 457 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 170, new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("229-08")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 408 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 0);
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("229-15")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 469 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 82, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-07")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 457 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 94, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 99, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-15") || el.EndsWith("236-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 478 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 0);
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelves);
					return divisions;
				}
				if (el.EndsWith("236-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 597 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebTopBottomLip(1062, 470 - FrontDivisionsBuilder.MarginRight, 0);
					FrontDivisionsBuilder.AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("207-07")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 468 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 82, new Intermediate(359, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("207-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					IDMFrontDivisions divisions = FrontDivisionsBuilder.CreateWebWithLips(1062, 470 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 36, new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0), 0);
					FrontDivisionsBuilder.InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawers, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-13")) {
					return FrontDivisionsBuilder.CreateWebWithLips(1062, 598 - FrontDivisionsBuilder.u8N3ZZu8N3ZZ, 24, new Intermediate(431, IDMFrontCellTypes.Part, -1), 0);
				}
			}
			// A code that starts with neither prefix, or a listed prefix with an unknown suffix,
			// ends here. The caller therefore has to handle a null layout.
			return null;
		}
	}
}
