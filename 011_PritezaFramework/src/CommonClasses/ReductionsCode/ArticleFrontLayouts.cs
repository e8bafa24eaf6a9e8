/*
 * Picks a fixed front layout for an article code. The code's leading text selects a product
 * branch, and its trailing text selects one layout within that branch. The matching branch returns
 * what FrontDivisionsForSegments, FrontDivisionsForRSGA or FrontDivisionsForU builds. Some
 * branches first add more cells to the first division of that result's first group, through
 * InsertFrontCell, AppendCells or AppendBlindCell. Heights are whole numbers written inline or
 * taken from the constants below, many branches in different families pass identical lists, and a
 * code that fits no branch gets null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
namespace CommonClasses {
	internal partial class FrontDivisionsBuilder {
    // Front heights of the article layouts. Each follows from the layouts of the same carcase
    // height whose fronts are all given, with 3 between fronts: the 200 codes total 1902 (936 + 3 +
    // 964 + ...), so TopFrontHeight + 3 + 1178 = 1902; the 207 codes total 1974, so 793 + 3 + 1178
    // and 648 + 3 + 1323; the 214 codes total 2047 and the 179 codes 1683.
    private const int TopFrontHeight = 721;
    /// <summary>
    /// Passed as the first height to FrontDivisionsForRSGA and to AppendBlindCell. In GIK145 214-08
    /// it sits with 1062, 576 and 258, and with 3 between each of the four fronts that gives 142 +
    /// 1062 + 576 + 258 + 9 = 2047, the 214 total.
    /// </summary>
    private const int SmallFrontHeight = 142;
    /// <summary>
    /// Used by GIK103 214-03 and by the GIK145 200-08, 214-08, 229-08 and 236-08 layouts. Traced
    /// for 200-08: 1062 + 3 + 576 + 3 + 258 = 1902, the 200 total, and 229-08 adds 3 + 287 to reach
    /// 2192.
    /// </summary>
    private const int MediumFrontHeight = 1062;
    /// <summary>
    /// Used by GIK123 207-51, GIK145 179-05 and 207-05, and GIK178 207-02.
    /// </summary>
    private const int FlapFrontHeight = 648;
    /// <summary>
    /// Used only in the 207 and 221 codes. For 221 it gives 793 + 3 + 1323 = 2119.
    /// </summary>
    private const int LargeFlapFrontHeight = 793;
    /// <summary>
    /// Used only by GIK145 179-05, below FlapFrontHeight: 648 + 3 + 1032 = 1683, the 179 total.
    /// </summary>
    private const int LowerFlapFrontHeight = 1032;

		/// <summary>
		/// Ημιαυτόματο, χειροκίνητο σχήμα για το συγκεκριμένο είδος προϊόντος.
		/// </summary>
    private static IDMFrontDivisions FrontDivisionsForGIK(string articleCode) {
      // Assigned only in branches that change the built layout before returning it. Branches that
      // return a helper's result directly leave it unassigned.
      IDMFrontDivisions divisions;
      // No prefix here begins another, so at most one branch can match any code and the order of
      // these tests does not change the result. Once a prefix matches, a code whose suffix fits
      // none of that branch's tests drops to the final null return. A null articleCode throws
      // NullReferenceException here. StartsWith and EndsWith with a single string argument compare
      // using the current culture.
      if (articleCode.StartsWith("GIK88")) {
        // Every GIK88 layout starts from the same 936 and 964 pair. The 936 uses the
        // three-argument Intermediate form with 0, 1, and the 964 is a door with -1, 0. Within
        // this and every other branch no suffix ends another, so the order of the suffix tests
        // does not change which layout a code gets.
        if (articleCode.EndsWith("200-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-01")) {
          // Builds the same two segments as 200-01 and then extends them, which is why the result
          // is held in divisions instead of returned.
          divisions = FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0)});
          // Indexes the first group's first division, so FrontDivisionsForSegments must yield at
          // least one group holding at least one division or this indexing fails. The height
          // handed to AppendBlindCell is SmallFrontHeight, 142.
          AppendBlindCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], SmallFrontHeight);
          return divisions;
        }
        else if (articleCode.EndsWith("229-101")) {
          // The 200-01 pair plus a 287 drawer segment.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          // The 200-01 pair plus a 354 door segment. A 354 door is also the last front of most 236
          // layouts in the other families.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK103")) {
        // GIK103 replaces the 936 top with TopFrontHeight (721) and the 964 door with 1178.
        if (articleCode.EndsWith("200-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-03")) {
          // The lower front is split into a 1062 door and a 258 drawer: 721 + 3 + 1062 + 3 + 258 =
          // 2047, the 214 total.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(MediumFrontHeight, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          // 721 + 1178 + 354 plus two gaps of 3 give 2259. The same three heights appear for the
          // 236 suffixes of GIK178, GIK159, GIK179 and GIK158.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK123")) {
        // Both suffixes give the same two segments, 964 above a 354 door. Every segment-built
        // GIK123 layout except 214-53 opens with this pair and adds fronts after it.
        if (articleCode.EndsWith("143-01") || articleCode.EndsWith("143-02")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("172-02") || articleCode.EndsWith("172-52")) {
          // Every RSGA-built GIK123 layout passes 964, Doors, 6 and -1 here. They differ only in
          // the first height (287, 142 or 359) and in what is added afterwards.
          divisions = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.Doors, 6, -1);
          // The 354 door goes in through InsertFrontCell with -1, 0, the same trailing pair the
          // door segments use. 179-52 repeats this step with 359 as the first RSGA height.
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("200-51")) {
          // The third segment uses the three-argument form with 1 in the middle slot, the same
          // shape as (576, 1, -1) in 214-52 and 229-151. 214-51 and 236-151 use 2 in that slot.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(576, 1, -1)});
        }
        else if (articleCode.EndsWith("200-52")) {
          // Same split start as 172-02. AppendCells appends the list in order: door, then
          // drawer.
          divisions = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
          return divisions;
        }
        else if (articleCode.EndsWith("214-51")) {
          // TopFrontHeight fills the third segment here, with 2 in the middle slot instead of the
          // 1 used by 200-51.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(TopFrontHeight, 2, -1)});
        }
        else if (articleCode.EndsWith("214-52")) {
          // Starts the RSGA split from SmallFrontHeight rather than 287. It then appends the 354
          // door and the (576, 1, -1) segment that also end 200-51.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, 964, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(576, 1, -1)});
          return divisions;
        }
        else if (articleCode.EndsWith("214-53")) {
          // The only segment-built GIK123 layout without the 964 and 354 pair: 721 + 3 + 1323 =
          // 2047, the 214 total.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-151")) {
          // The three 200-51 segments with a 287 drawer added as a fourth.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(576, 1, -1),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("229-152")) {
          // Identical to 214-52 except for the first RSGA height, which is 287 in place of 142.
          divisions = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(576, 1, -1)});
          return divisions;
        }
        else if (articleCode.EndsWith("236-151")) {
          // Ends with 936 in the three-argument form with 2 in the middle slot, as 214-51 does
          // with 721.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(936, 2, -1)});
        }
        else if (articleCode.EndsWith("236-52")) {
          // All three appended cells are doors, so the 287 here is a door, while 200-52 appends
          // its 287 as a drawer.
          divisions = FrontDivisionsForRSGA(287, 964, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
          return divisions;
        }
        else if (articleCode.EndsWith("179-52")) {
          // Same steps as 172-02, but with 359 as the first RSGA height.
          divisions = FrontDivisionsForRSGA(359, 964, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 354, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("207-51")) {
          // FlapFrontHeight fills the third segment, with 1 in the middle slot.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(FlapFrontHeight, 1, -1)});
        }
        else if (articleCode.EndsWith("221-51")) {
          // LargeFlapFrontHeight fills the third segment, with 2 in the middle slot.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(964, 0, 1),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(LargeFlapFrontHeight, 2, -1)});
        }
      }
      else if (articleCode.StartsWith("GIK145")) {
        if (articleCode.EndsWith("172-05")) {
          // FrontDivisionsForU gets a list of heights, 287 and 354, plus the integers 2, 1, 1, 0,
          // 0. The 964 door then goes in through InsertFrontCell with 11 as its third argument,
          // where GIK159 172-04 passes -1.
          divisions = FrontDivisionsForU(new List<int>() { 287, 354 }, 2, 1, 1, 0, 0);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 964, IDMFrontCellTypes.Doors, 11, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("172-14")) {
          // Opens with (1178, 0, 6), so the last slot holds 6 rather than the 1 that the 721 and
          // 936 top segments carry.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1178, 0, 6),
            new Intermediate(431, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-17")) {
          // 1323 + 3 + 576 = 1902, the 200 total. GIK159 200-10 and GIK165 200-01 pass the same
          // list.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-03")) {
          // Same list as GIK88 200-01 and GIK178 200-04.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-04")) {
          // Same 721 and 1178 pair as GIK103 200-01, GIK178 200-06, GIK159 200-01 and GIK179
          // 200-01.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-07")) {
          // 606 + 3 + 936 + 3 + 354 = 1902, with the 354 at the bottom as a drawer.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(606, 0, 1),
            new Intermediate(936, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("200-08")) {
          // 1062 + 3 + 576 + 3 + 258 = 1902. 229-08 and 236-08 start from these same three
          // segments.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(MediumFrontHeight, 0, 1),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("214-02")) {
          // 287 + 1178 + 576 plus two gaps of 3 give 2047. 214-09 makes identical calls.
          divisions = FrontDivisionsForRSGA(287, 1178, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("214-03")) {
          // Same heights as GIK159 214-04 and GIK158 214-03, with the 354 as a drawer.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("214-05")) {
          // The only RSGA call with 1 instead of 6 as its fourth argument. The appended list
          // starts with a three-argument (964, 0, 6) entry before the 354 drawer.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, 576, IDMFrontCellTypes.Doors, 1, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(964, 0, 6),
            new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0)});
          return divisions;
        }
        else if (articleCode.EndsWith("214-08")) {
          // Pairs the RSGA split of 142 and 1062 with the 576 door and 258 drawer that also close
          // 200-08.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, MediumFrontHeight, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0)});
          return divisions;
        }
        else if (articleCode.EndsWith("214-09")) {
          // Same calls as 214-02.
          divisions = FrontDivisionsForRSGA(287, 1178, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("214-17")) {
          // 1323 + 3 + 721 = 2047. GIK159 214-10 and GIK165 214-01 use the same list.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(TopFrontHeight, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-103")) {
          // Same list as GIK88 229-101.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("229-117")) {
          // 1323 + 3 + 576 + 3 + 287 = 2192: the 200-17 segments with a 287 drawer added.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("229-08")) {
          // 1062 + 576 + 258 + 287 plus three gaps of 3 give 2192: the 200-08 segments with a
          // second drawer of 287.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(MediumFrontHeight, 0, 1),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01") || articleCode.EndsWith("236-02")) {
          // Both suffixes take this path. The local b holds the 576 and 354 doors that 236-09
          // passes inline, so the two branches hand AppendCells lists with the same entries.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, 1178, IDMFrontCellTypes.Doors, 6, -1);
          IDMFrontDivision division = divisions.FRONT_GROUP[0].FRONT_DIVISION[0];
          List<Intermediate> b = new List<Intermediate>();
          b.Add(new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0));
          b.Add(new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0));
          AppendCells(division, b);
          return divisions;
        }
        else if (articleCode.EndsWith("236-03")) {
          // Same list as GIK88 236-01 and GIK178 236-04.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-05")) {
          // Two three-argument segments lead, (576, 0, 1) then (964, 0, 11), followed by two 354
          // doors. The 11 is the same value GIK145 172-05 passes to InsertFrontCell.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(576, 0, 1),
            new Intermediate(964, 0, 11),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-08")) {
          // 1062 + 576 + 258 + 354 plus three gaps of 3 give 2259: the 200-08 segments with a 354
          // door added.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(MediumFrontHeight, 0, 1),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(258, IDMFrontCellTypes.Drawers, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-09")) {
          // Same heights as 236-01 and 236-02: the RSGA split of 142 and 1178, then the 576 and
          // 354 doors.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, 1178, IDMFrontCellTypes.Doors, 6, -1);
          AppendCells(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], new List<Intermediate>() {
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
          return divisions;
        }
        else if (articleCode.EndsWith("236-17")) {
          // 1323 + 3 + 576 + 3 + 354 = 2259. GIK159 236-10 and GIK165 236-01 pass the same list.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("179-05")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(FlapFrontHeight, 0, 1),
            new Intermediate(LowerFlapFrontHeight, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("179-14")) {
          // RSGA split of 142 and 1178, then a 359 door added through InsertFrontCell.
          divisions = FrontDivisionsForRSGA(SmallFrontHeight, 1178, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 359, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("207-05")) {
          // Same list as GIK178 207-02.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(FlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-16")) {
          // Same 793 and 1178 pair as GIK178 207-01, GIK159 207-04 and GIK158 207-03.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-11")) {
          // 359 + 1178 + 431 plus two gaps of 3 give 1974, the 207 total.
          divisions = FrontDivisionsForRSGA(359, 1178, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 431, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("207-14")) {
          // The same three heights as 207-11, built as segments: 1178 as a (0, 6) top, a 359 door,
          // then 431 in the three-argument form with 1 in the middle slot.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1178, 0, 6),
            new Intermediate(359, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(431, 1, -1)});
        }
        else if (articleCode.EndsWith("221-05")) {
          // Same list as GIK178 221-01 and the 221 codes of GIK159, GIK158, GIK189, GIK194,
          // GIK7189 and GIK7194.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-11")) {
          // 359 + 1178 + 576 plus two gaps of 3 give 2119, the same total as 793 + 3 + 1323 in
          // 221-05.
          divisions = FrontDivisionsForRSGA(359, 1178, IDMFrontCellTypes.Doors, 6, -1);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 576, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("221-14")) {
          // The 221-11 heights built as segments, ending in (576, 1, -1) just as 207-14 ends in
          // (431, 1, -1).
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1178, 0, 6),
            new Intermediate(359, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(576, 1, -1)});
        }
      }
      else if (articleCode.StartsWith("GIK178")) {
        // These three suffixes share one layout, and the 214, 229 and 236 tests below group their
        // suffixes the same way.
        if (articleCode.EndsWith("200-06") || articleCode.EndsWith("200-01") || articleCode.EndsWith("200-07")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-02")) {
          // 576 + 3 + 1323 = 1902. 229-102 and 236-02 extend these two segments.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(576, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-04")) {
          // Same list as GIK88 200-01.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-06") || articleCode.EndsWith("214-01") || articleCode.EndsWith("214-07")) {
          // Same list as GIK179 214-01 and the 214-01 codes of GIK189, GIK194, GIK7189 and
          // GIK7194.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-06") || articleCode.EndsWith("229-07")) {
          // Here the 287 is a door, while 229-101 uses the same heights with the 287 as a drawer.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-102")) {
          // 576 + 1323 + 287 plus two gaps of 3 give 2192.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(576, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("229-04")) {
          // The 200-04 segments plus a 287 door.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-101")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("236-06") || articleCode.EndsWith("236-01") || articleCode.EndsWith("236-07")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-02")) {
          // 576 + 1323 + 354 plus two gaps of 3 give 2259.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(576, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-04")) {
          // Same list as GIK145 236-03.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(936, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-02")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(FlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-01") || articleCode.EndsWith("221-02")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK159")) {
        if (articleCode.EndsWith("172-04")) {
          // Identical FrontDivisionsForU call to GIK145 172-05. The only difference is the -1
          // passed to InsertFrontCell next.
          divisions = FrontDivisionsForU(new List<int>() { 287, 354 }, 2, 1, 1, 0, 0);
          InsertFrontCell(divisions.FRONT_GROUP[0].FRONT_DIVISION[0], 964, IDMFrontCellTypes.Doors, -1, 0);
          return divisions;
        }
        else if (articleCode.EndsWith("172-05")) {
          // 721 over an 890 door; 890 appears nowhere else.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(890, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("172-07")) {
          // 643 over the 964 door; 643 appears nowhere else.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(643, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-01") || articleCode.EndsWith("200-04")) {
          // Both suffixes share the 721 and 1178 pair.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("200-10")) {
          // Same list as GIK145 200-17.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-04")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("214-10")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(TopFrontHeight, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-01") || articleCode.EndsWith("229-04")) {
          // Both suffixes give 721, 1178 and a 287 door, the same as GIK178 229-06, GIK179 229-01
          // and GIK158 229-03.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01") || articleCode.EndsWith("236-04")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-10")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-04")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-04")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK179")) {
        // Each of the four GIK179 layouts opens with TopFrontHeight over 1178 or 1323, and the 229
        // and 236 codes add a 287 or 354 door.
        if (articleCode.EndsWith("200-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK165")) {
        // Every GIK165 layout opens with (1323, 0, 6), the top segment also used by GIK145 200-17,
        // 214-17, 229-117 and 236-17 and by GIK159 200-10, 214-10 and 236-10.
        if (articleCode.EndsWith("200-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(TopFrontHeight, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(1323, 0, 6),
            new Intermediate(576, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK158")) {
        // GIK158 repeats GIK159 lists under its -03 suffixes: 200-03, 214-03, 229-03 and 236-03
        // match GIK159 200-01, 214-04, 229-01 and 236-01, and 207-03 and 221-03 match 207-04 and
        // 221-04.
        if (articleCode.EndsWith("200-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("214-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(964, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Drawers, -1, 0)});
        }
        else if (articleCode.EndsWith("229-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(287, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0),
            new Intermediate(354, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("207-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1178, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-03")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK189")) {
        // Here the 229 and 236 layouts are two segments, TopFrontHeight over one 1468 or 1538
        // door, rather than three.
        if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-05")) {
          // 721 + 3 + 1468 = 2192, the 229 total.
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1468, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-05")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1538, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK194")) {
        // GIK194 passes the same four lists as GIK189 under the same suffixes.
        if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-05")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1468, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-05")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1538, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK7189")) {
        // GIK7189 uses the same four lists as GIK189, keyed by 214-01, 221-01, 229-01 and 236-01.
        if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1468, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1538, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      else if (articleCode.StartsWith("GIK7194")) {
        // GIK7194 repeats the GIK7189 lists under the same suffixes.
        if (articleCode.EndsWith("214-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("221-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(LargeFlapFrontHeight, 0, 1),
            new Intermediate(1323, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("229-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1468, IDMFrontCellTypes.Doors, -1, 0)});
        }
        else if (articleCode.EndsWith("236-01")) {
          return FrontDivisionsForSegments(new List<Intermediate>() {
            new Intermediate(TopFrontHeight, 0, 1),
            new Intermediate(1538, IDMFrontCellTypes.Doors, -1, 0)});
        }
      }
      // Reached when no prefix matches, or when a prefix matches and none of its suffixes do. The
      // caller gets null rather than an empty layout, so any caller that uses the result needs a
      // null check.
      return null;
    }
  }
}
