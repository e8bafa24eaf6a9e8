using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace aj {
	internal partial class cvOWd {
		/// <summary>
		/// Takes a catalog article code and returns its front layout, or null when the prefix or
		/// suffix is not listed. A null code throws, because StartsWith is called on it directly.
		/// Both StartsWith and EndsWith use the string-only overloads, so they compare with the
		/// current culture.
		/// </summary>
		private static IDMFrontDivisions gkn(string el) {
			// Suffixes are tested in order and the first match returns, so a new suffix must not
			// also be the tail of a code listed earlier. Each series number keeps one subtracted
			// constant: 172 uses gik, 200 uses gil, 179 uses gij, and the rest use u8N3ZZu8N3ZZ. A
			// new entry should follow that pairing.
			if (el.StartsWith("GIB88")) {
				if (el.EndsWith("143-01")) {
					return cvOWd.gjf(936, 385, 0);
				}
				if (el.EndsWith("172-08")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 405 - cvOWd.gik, 0);
					// This step edits the first division of the first group that gjf just built.
					// It therefore has to run after gjf and before the return.
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 152);
					return divisions;
				}
				if (el.EndsWith("172-07")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 475 - cvOWd.gik, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 82);
					return divisions;
				}
				if (el.EndsWith("172-04")) {
					IDMFrontDivisions divisions = cvOWd.gjf(964, 613 - cvOWd.gik, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 42);
					return divisions;
				}
				if (el.EndsWith("172-15")) {
					IDMFrontDivisions divisions = cvOWd.gjf(936, 605 - cvOWd.gik, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 78);
					return divisions;
				}
				if (el.EndsWith("200-13")) {
					return cvOWd.gjh(1062, 390 - cvOWd.gil, 93, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("200-10")) {
					return cvOWd.gjh(936, 450 - cvOWd.gil, 67, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("200-07")) {
					return cvOWd.gjh(1062, 468 - cvOWd.gil, 82, new UtjcAZ(287, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("200-01")) {
					// This branch starts from giy instead of gjh, then adds the height and the
					// drawer cell to the first division with gmd.
					IDMFrontDivisions divisions = cvOWd.giy(936, 1, 0);
					cvOWd.gmd(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 610 - cvOWd.gil, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0));
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					return cvOWd.gjh(936, 598 - cvOWd.gil, 78, new UtjcAZ(287, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("200-06")) {
					IDMFrontDivisions divisions = cvOWd.giy(1062, 1, 0);
					cvOWd.gme(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 597 - cvOWd.gil, 242);
					return divisions;
				}
				if (el.EndsWith("214-05")) {
					return cvOWd.gjh(964, 396 - cvOWd.u8N3ZZu8N3ZZ, 107, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-10")) {
					return cvOWd.gjh(936, 467 - cvOWd.u8N3ZZu8N3ZZ, 64, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-07")) {
					return cvOWd.gjh(1062, 468 - cvOWd.u8N3ZZu8N3ZZ, 82, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-22")) {
					return cvOWd.gjh(964, 466 - cvOWd.u8N3ZZu8N3ZZ, 37, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-02")) {
					// The base layout comes from gjk, using an Empty cell of width 936. gmd then
					// fills its first division with the height and the drawer cell.
					IDMFrontDivisions divisions = cvOWd.gjk(287, new UtjcAZ(936, IDMFrontCellTypes.Empty, 6));
					cvOWd.gmd(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 465 - cvOWd.u8N3ZZu8N3ZZ, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0));
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return cvOWd.gjh(936, 598 - cvOWd.u8N3ZZu8N3ZZ, 78, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-06")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 30, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				// The "229-102" suffix cannot match "229-10", because the last three characters
				// differ. That means the order of these two checks does not matter.
				if (el.EndsWith("229-102")) {
					return cvOWd.gjh(964, 466 - cvOWd.u8N3ZZu8N3ZZ, 39, new UtjcAZ(720, IDMFrontCellTypes.Shelve, -1), 0);
				}
				if (el.EndsWith("229-10")) {
					return cvOWd.gjh(936, 467 - cvOWd.u8N3ZZu8N3ZZ, 66, new UtjcAZ(720, IDMFrontCellTypes.Shelve, -1), 0);
				}
				if (el.EndsWith("229-107")) {
					return cvOWd.gjh(1062, 468 - cvOWd.u8N3ZZu8N3ZZ, 83, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-15")) {
					return cvOWd.gjh(936, 598 - cvOWd.u8N3ZZu8N3ZZ, 79, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-106")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 99, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-05")) {
					// The first division is kept in a variable so that tQQaq and gmi both act on
					// the same object. tQQaq runs before gmi.
					IDMFrontDivisions divisions = cvOWd.gjk(142, new UtjcAZ(964, IDMFrontCellTypes.Empty, 6));
					IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
					cvOWd.tQQaq(division, 399 - cvOWd.u8N3ZZu8N3ZZ, 42, 354, cvOWd.u8N3ZZu8N3ZZ, 0);
					cvOWd.gmi(division, 354, IDMFrontCellTypes.Part, -1, 0);
					return divisions;
				}
				if (el.EndsWith("236-10")) {
					return cvOWd.gjh(936, 467 - cvOWd.u8N3ZZu8N3ZZ, 136, new UtjcAZ(720, IDMFrontCellTypes.Shelve, -1), 0);
				}
				if (el.EndsWith("236-107")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 478 - cvOWd.u8N3ZZu8N3ZZ, 0);
					// A Shelve cell is added to the first division after the layout is built, with
					// no other arguments.
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelve);
					return divisions;
				}
				if (el.EndsWith("236-101")) {
					IDMFrontDivisions divisions = cvOWd.gjf(936, 604 - cvOWd.u8N3ZZu8N3ZZ, 0);
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelve);
					return divisions;
				}
				if (el.EndsWith("236-106")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 470 - cvOWd.gij, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("179-04")) {
					IDMFrontDivisions divisions = cvOWd.gjf(964, 604 - cvOWd.gij, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 120);
					return divisions;
				}
				if (el.EndsWith("207-07")) {
					return cvOWd.gjh(1062, 470 - cvOWd.u8N3ZZu8N3ZZ, 80, new UtjcAZ(359, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("207-06")) {
					return cvOWd.gjh(1062, 598 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(287, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					IDMFrontDivisions divisions = cvOWd.gjh(1062, 470 - cvOWd.u8N3ZZu8N3ZZ, 36, new UtjcAZ(258, IDMFrontCellTypes.Drawer, -1, 0), 0);
					// A second Drawer cell of 287 is added to the layout built by gjh. This is the
					// only GIB88 branch that combines gjh with an extra cell.
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawer, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-06")) {
					return cvOWd.gjh(1062, 598 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
			} else if (el.StartsWith("GIB103")) {
				if (el.EndsWith("172-08") || el.EndsWith("172-07")) {
					// Only the last character separates the two sizes accepted above. Example:
					// 172-08 gives 152 and 172-07 gives 82.
					int lowerHeight = el.EndsWith("8") ? 152 : 82;
					// The top height is 558 minus the lower height minus 1. Example: 558 - 152 - 1
					// = 405 for 172-08 and 558 - 82 - 1 = 475 for 172-07. These are the same base
					// heights the GIB88 branch uses for the same suffixes.
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 558 - lowerHeight - 1 - cvOWd.gik, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], lowerHeight);
					return divisions;
				}
				if (el.EndsWith("200-15")) {
					return cvOWd.gjh(1062, 468 - cvOWd.gil, 82, new UtjcAZ(287, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("200-13") || el.EndsWith("172-07")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 597 - cvOWd.gil, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 242);
					return divisions;
				}
				if (el.EndsWith("214-15")) {
					return cvOWd.gjh(1062, 468 - cvOWd.u8N3ZZu8N3ZZ, 82, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("214-13")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 30, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("214-27")) {
					return cvOWd.gjh(1062, 457 - cvOWd.u8N3ZZu8N3ZZ, 170, new UtjcAZ(354, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("229-08")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 408 - cvOWd.u8N3ZZu8N3ZZ, 0);
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelve);
					return divisions;
				}
				if (el.EndsWith("229-15")) {
					return cvOWd.gjh(1062, 469 - cvOWd.u8N3ZZu8N3ZZ, 82, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-07")) {
					return cvOWd.gjh(1062, 457 - cvOWd.u8N3ZZu8N3ZZ, 94, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("229-13")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 99, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("236-15") || el.EndsWith("236-07")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 478 - cvOWd.u8N3ZZu8N3ZZ, 0);
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 720, IDMFrontCellTypes.Shelve);
					return divisions;
				}
				if (el.EndsWith("236-13")) {
					return cvOWd.gjh(1062, 597 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(576, IDMFrontCellTypes.Part, -1), 0);
				}
				if (el.EndsWith("179-07")) {
					IDMFrontDivisions divisions = cvOWd.gjf(1062, 470 - cvOWd.gij, 0);
					cvOWd.lsodVZ(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 156);
					return divisions;
				}
				if (el.EndsWith("207-07")) {
					return cvOWd.gjh(1062, 468 - cvOWd.u8N3ZZu8N3ZZ, 82, new UtjcAZ(359, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("207-13")) {
					return cvOWd.gjh(1062, 598 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(287, IDMFrontCellTypes.Drawer, -1, 0), 0);
				}
				if (el.EndsWith("221-07")) {
					IDMFrontDivisions divisions = cvOWd.gjh(1062, 470 - cvOWd.u8N3ZZu8N3ZZ, 36, new UtjcAZ(258, IDMFrontCellTypes.Drawer, -1, 0), 0);
					cvOWd.gmi(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 287, IDMFrontCellTypes.Drawer, -1, 0);
					return divisions;
				}
				if (el.EndsWith("221-13")) {
					return cvOWd.gjh(1062, 598 - cvOWd.u8N3ZZu8N3ZZ, 24, new UtjcAZ(431, IDMFrontCellTypes.Part, -1), 0);
				}
			}
			// A code that starts with neither prefix, or a listed prefix with an unknown suffix,
			// ends here. The caller therefore has to handle a null layout.
			return null;
		}
	}
}
