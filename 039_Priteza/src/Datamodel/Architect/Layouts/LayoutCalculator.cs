/*
 * Places sanitary objects along the walls of a room and keeps all working state in one shared
 * instance. UpdateRoomParameters loads a room and its object combinations, and InitRoomProperties
 * then builds working copies of the floor and wall segments and splits the object types into
 * static types and dynamic groups. It also records the impact points that lie near each wall.
 * GenerateLayoutNew returns one layout per call, backtracking through cached static and dynamic
 * placement state that the ExludeShower, ExludeBathTub, SkipShowerAndBathTub and SkipBidet methods
 * reset. ApplyLayout, UpdateLayout and GenerateLayouts place the objects in the fixed ObjectsOrder
 * instead.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Diagnostics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Math = System.Math;
namespace Priteza.Datamodel.Architect.Layouts
{
   public sealed partial class LayoutCalculator
   {
      /// <summary>
      /// Created lazily by Instance; the constructor is private, so every caller shares this one
      /// calculator and its state.
      /// </summary>
      private static LayoutCalculator m_instance;

      /// <summary>
      /// Starting layout built by InitRoomProperties from the working wall segments and the free
      /// floor; static placement begins from it when no cached state exists.
      /// </summary>
      private LayoutData BaseProperties;

      /// <summary>
      /// Types placed one after another by CalculateStaticLayout, in list order; the Exlude and
      /// Skip methods edit this list directly.
      /// </summary>
      public List<SaniObjectType> StaticTypes;
      private List<SaniObjectType> WCGroup;
      private List<SaniObjectType> WashBasinGroup;
      /// <summary>
      /// Groups placed after the static types, in the order wash basins, WC group, radiator, with a
      /// group added only when it is non-empty or has a combination.
      /// </summary>
      private List<List<SaniObjectType>> DynamicTypes;
      private Dictionary<string, List<Point2D>> Impacts;
      /// <summary>
      /// For each impact key, pairs of wall index and point, built from Impacts by
      /// InitRoomProperties.
      /// </summary>
      private Dictionary<string, List<Tuple<int, Point2D>>> ImpactsData;
      private List<SaniObjectType> WaterInOutTypes;
      /// <summary>
      /// Stored pairs of static and dynamic placement state, used by GenerateLayoutNew to resume or
      /// discard earlier search branches.
      /// </summary>
      private List<Tuple<Dictionary<SaniObjectType, HelperLayoutData>, Dictionary<SaniObjectType, HelperDynamicLayoutData>>> m_dataList;
      private Dictionary<SaniObjectType, HelperLayoutData> m_staticData;
      private Dictionary<SaniObjectType, HelperDynamicLayoutData> m_dynamicData;
      private Dictionary<SaniObjectType, DynamicTypesSizeData> m_dynamicTypesSizeData;
      /// <summary>
      /// Minus one means no layout has been produced from the current cached state; it is reset
      /// together with the caches.
      /// </summary>
      private int m_layoutIndex = -1;

      public List<ObjectCombination> Combinations { get; } = new List<ObjectCombination>();

      private Segment2DCollection FloorSegments { get; } = new Segment2DCollection();

      private Point2DCollection SnapPoints { get; } = new Point2DCollection();

      public static LayoutCalculator Instance
      {
         // The instance is built on first access and reused afterwards.
         get { return m_instance ?? (m_instance = new LayoutCalculator()); }
      }

      public LayoutParameters LayoutParams { get; private set; }

      private Room Room { get; set; }

      private Area FloorArea { get; set; }
      public Area GetFloorAreaWithoutDoors()
      {
         // Works on a clone, so FloorArea itself keeps the door footprints.
         var result = FloorArea.Clone();
         foreach (var apertureSegment in AperturePositions)
         {
            result.Subtract(apertureSegment.AreaOnFloor);
         }

         return result;
      }

      // Area of all free walking area
      private Area ObjectsWalkingArea { get; set; }

      // Free floor area for checks
      private Area FloorCheckArea { get; set; }

      public Area ObjectOnFloorArea { get; set; }

      // Floor segments
      public Segment2DCollection FloorWorkSegments { get; } = new Segment2DCollection();

      // All segments of the room, divided by doors for layout generation
      private List<RoomSegmentProperties> RoomSegments { get; } = new List<RoomSegmentProperties>();

      // All segments of the room, divided by doors for work layout
      private List<RoomSegmentProperties> WorkRoomSegments { get; } = new List<RoomSegmentProperties>();

      private List<AperturePosition> AperturePositions { get; } = new List<AperturePosition>();

      /// <summary>
      /// Wall segments are copied so that the work copies can be split and trimmed without changing
      /// RoomSegments.
      /// </summary>
      private List<RoomSegmentProperties> CopyRoomSegments()
      {
         return CopyPropertySegments(RoomSegments);
      }

      /// <summary>
      /// Copies each segment and links it to its neighbour when endpoints meet within a tolerance
      /// of 1.0. For example, if A runs from (0,0) to (100,0) and B from (100,0.5) to (100,50),
      /// B.Prev becomes A. Only the later segment in the list gets a link, so the earlier segment's
      /// link fields stay as Copy left them.
      /// </summary>
      private List<RoomSegmentProperties> CopyPropertySegments(List<RoomSegmentProperties> roomSegments)
      {
         var result = new List<RoomSegmentProperties>();
         for (int index = 0; index < roomSegments.Count; index++)
         {
            var roomProp = roomSegments[index].Copy();
            var prevProp = index > 0 ? result[index - 1] : null;
            if (prevProp != null)
            {
               // A shared end and start point means the segments run the same way; a shared start
               // and end point means they run the opposite way, so the previous copy becomes Next
               // instead.
               if (prevProp.MainSegment.P2.Equals(roomProp.MainSegment.P1, 1.0))
                  roomProp.Prev = prevProp;
               else if (prevProp.MainSegment.P1.Equals(roomProp.MainSegment.P2, 1.0))
                  roomProp.Next = prevProp;
            }

            result.Add(roomProp);
         }

         // With more than one segment the loop is closed by linking the first copy to the last; a
         // single segment gets no wrap link.
         var first = result.Count > 1 ? result[0] : null;
         if (first != null)
         {
            if (first.MainSegment.P1.Equals(result[result.Count - 1].MainSegment.P2, 1.0))
               first.Prev = result[result.Count - 1];
            else if (first.MainSegment.P2
               .Equals(result[result.Count - 1].MainSegment.P1, 1.0)
            )
               first.Next = result[result.Count - 1];
         }

         return result;
      }
      /// <summary>
      /// Only stores the room, parameters and combinations unless fullUpdate is set; in that case
      /// it returns the result of UpdateLayout.
      /// </summary>
      public bool ApplyLayout(Room room, LayoutParameters layoutParams, bool fullUpdate, bool applyConnector)
      {
         if (applyConnector)
            DMTimeProfiler.Start("LayoutCalculator::ApplyLayout");

         // The finally block ends the timer on every exit path, including exceptions, so each
         // Start is matched by an End.
         try
         {
            Room = room;
            LayoutParams = layoutParams;

            Combinations.Clear();
            Combinations.AddRange(layoutParams.Combinations);

            return !fullUpdate || UpdateLayout(applyConnector);
         }
         finally
         {
            if (applyConnector)
               DMTimeProfiler.End();
         }

      }

      /// <summary>
      /// Places each type of ObjectsOrder that has a combination, passing on the place found for
      /// the previous object. It returns false at the first object that cannot be placed, and the
      /// objects placed before it keep their state.
      /// </summary>
      public bool UpdateLayout(bool applyConnector)
      {
         var order = LayoutParams.ObjectsOrder;
         if (order.Count == 0)
            return false;

         // Initial values for floor check and for objects walking area
         FloorCheckArea = FloorArea.Clone();
         ObjectsWalkingArea = new Area();

         FloorWorkSegments.Clear();
         FloorWorkSegments.AddRange(FloorSegments.Clone());

         WorkRoomSegments.Clear();
         WorkRoomSegments.AddRange(CopyRoomSegments());

         // The doors must split the copied segments before the floor segments are fixed and before
         // any object is placed on them.
         SeparateSegmentsByDoors();
         FixFloorWorkingSegments();

         CombinationPlace prevPlace = null;
         foreach (var combination in Combinations)
         {
            combination.ResetPlacePoint();
         }

         for (int i = 0; i < order.Count; i++)
         {
            var type = order[i]; ;
            var combination = GetCombination(type);
            if (combination != null)
            {
               // Clearing both points stops a position from an earlier run being reused as the
               // start of this search.
               combination.SetPlacePoint(Point2D.NaN);
               combination.SetSearchPoint(Point2D.NaN);
               Area objWalkArea;
               Area objCheckArea;
               CombinationPlace newPlace;
               if (!SearchObjectConnector(prevPlace, Room, combination, applyConnector, out objWalkArea, out objCheckArea, out newPlace))
               {
                  return false;
               }
               prevPlace = newPlace;

               // Later objects in the order are checked against the floor that is still free.
               FloorCheckArea.Subtract(objCheckArea);

            }
         }

         return true;
      }

      /// <summary>
      /// Does the same preparation as UpdateLayout without placing objects one by one;
      /// SetCombinations produces up to MaxCount layouts from the working segments. An empty order
      /// gives an empty list.
      /// </summary>
      public List<LayoutData> GenerateLayouts(Room room, LayoutParameters layout)
      {
         Room = room;
         LayoutParams = layout;

         Combinations.Clear();
         Combinations.AddRange(layout.Combinations);

         var allProps = new List<LayoutData>();
         var order = LayoutParams.ObjectsOrder;
         if (order.Count == 0)
            return allProps;

         // Initial values for floor check and for objects walking area
         FloorCheckArea = FloorArea.Clone();
         ObjectsWalkingArea = new Area();

         FloorWorkSegments.Clear();
         FloorWorkSegments.AddRange(FloorSegments.Clone());

         WorkRoomSegments.Clear();
         WorkRoomSegments.AddRange(CopyRoomSegments());

         SeparateSegmentsByDoors();
         FixFloorWorkingSegments();

         foreach (var combination in Combinations)
         {
            combination.ResetPlacePoint();
         }

         allProps = SetCombinations(WorkRoomSegments, order, MaxCount);
         return allProps;

      }

      /// <summary>
      /// Recomputes floor, apertures, preferred points and snap points for the new room. It also
      /// clears the type lists and the base layout, so InitRoomProperties has to run again before
      /// GenerateLayoutNew or the Exlude and Skip methods use them.
      /// </summary>
      public void UpdateRoomParameters(Room room, List<ObjectCombination> combinations)
      {
         Room = room;

         Combinations.Clear();
         Combinations.AddRange(combinations);

         UpdateFloorArea();
         UpdateApertures();
         FillPrefferablePoints();
         UpdateSnapPoints();
         this.StaticTypes = null;
         this.WCGroup = null;
         this.WashBasinGroup = null;
         BaseProperties = null;
      }

      private LayoutCalculator()
      {
      }

      /// <summary>
      /// Prepares one layout search and returns false when ObjectsOrder is empty. Unlike
      /// UpdateLayout, it also cuts the pipe shaft walls out of the working segments before the
      /// floor segments are fixed.
      /// </summary>
      public bool InitRoomProperties(Room room, LayoutParameters layout)
      {
         this.Room = room;
         this.LayoutParams = layout;

         var order = LayoutParams.ObjectsOrder;
         if (order.Count == 0)
            return false;


         FloorCheckArea = FloorArea.Clone();
         ObjectsWalkingArea = new Area();

         FloorWorkSegments.Clear();
         FloorWorkSegments.AddRange(FloorSegments.Clone());

         WorkRoomSegments.Clear();
         WorkRoomSegments.AddRange(CopyRoomSegments());

         SeparateSegmentsByDoors();
         CutPipeShaftMurals(room);
         FixFloorWorkingSegments();

         foreach (var combination in Combinations)
         {
            combination.ResetPlacePoint();
         }

         // The base layout is taken after all cuts, so every generated layout starts from the
         // trimmed walls and a copy of the free floor.
         this.BaseProperties = new LayoutData(this.WorkRoomSegments, this.FloorCheckArea.Clone());
         var separatedByTypes = this.GetSanitaryTypes(order);
         this.StaticTypes = separatedByTypes.Item1;
         this.WCGroup = separatedByTypes.Item2;
         this.WashBasinGroup = separatedByTypes.Item3;

         this.DynamicTypes = new List<List<SaniObjectType>>();
         if (this.WashBasinGroup.Count > 0)
         {
            this.DynamicTypes.Add(WashBasinGroup);
         }
         if (this.WCGroup.Count > 0)
         {
            this.DynamicTypes.Add(WCGroup);
         }
         var rad = GetCombination(SaniObjectType.Radiator);
         if (rad != null)
         {
            DynamicTypes.Add(new List<SaniObjectType>() { SaniObjectType.Radiator });
         }
         // Clearing the caches and setting the index to minus one makes the next GenerateLayoutNew
         // start its search from BaseProperties.
         this.m_staticData = null;
         this.m_dynamicData = null;
         this.m_dynamicTypesSizeData = null;
         this.m_dataList = null;
         this.m_layoutIndex = -1;
         // Impacts must already exist here; the three keys are added empty when missing so the
         // lookups below and in ExludeShower find them.
         if (!this.Impacts.ContainsKey(ImpactTypes.WC))
         {
            this.Impacts.Add(ImpactTypes.WC, new List<Point2D>());
         }
         if (!this.Impacts.ContainsKey(ImpactTypes.WaterInOut))
         {
            this.Impacts.Add(ImpactTypes.WaterInOut, new List<Point2D>());
         }
         if (!this.Impacts.ContainsKey(ImpactTypes.Shower))
         {
            this.Impacts.Add(ImpactTypes.Shower, new List<Point2D>());
         }
         this.ImpactsData = new Dictionary<string, List<Tuple<int, Point2D>>>();
         this.ImpactsData.Add(ImpactTypes.WC, new List<Tuple<int, Point2D>>());
         this.ImpactsData.Add(ImpactTypes.WaterInOut, new List<Tuple<int, Point2D>>());
         this.ImpactsData.Add(ImpactTypes.Shower, new List<Tuple<int, Point2D>>());
         // A point within 50.0 of a wall's main segment is recorded with that wall's index. For
         // example, a WaterInOut point 30 away from wall 2 adds (2, point), and a point near two
         // walls is recorded once for each wall.
         for (int j = 0; j < this.BaseProperties.SegmentsData.Count; j++)
         {
            foreach (var kvp in this.Impacts)
            {
               foreach (var pt in kvp.Value)
               {
                  if (this.BaseProperties.SegmentsData[j].MainSegment.Distance(pt) < 50.0)
                  {
                     this.ImpactsData[kvp.Key].Add(new Tuple<int, Point2D>(j, pt));
                  }
               }
            }
         }

         this.FillSizeData();
         return true;
      }

      private void FillSizeData()
      {
         // Iterates over a snapshot, so the loop is not affected if Combinations changes during
         // the calls.
         var list = new List<ObjectCombination>(this.Combinations);
         foreach (var comb in list)
         {
            comb.FillSizeData();
         }
      }
      /// <summary>
      /// Places the bathtub instead of the shower as a static object
      /// </summary>
      public void ExludeShower()
      {
         if (!this.StaticTypes.Contains(SaniObjectType.BathTub))
         {
            this.StaticTypes.Add(SaniObjectType.BathTub);
         }
         if (this.StaticTypes.Contains(SaniObjectType.Shower))
         {
            this.StaticTypes.Remove(SaniObjectType.Shower);
         }
         // With at least two water points, the first bathtub combination is pointed at the second
         // recorded one, index 1.
         if (this.ImpactsData[ImpactTypes.WaterInOut].Count > 1)
         {
            foreach (var comb in this.Combinations)
            {
               if (comb.SaniType == SaniObjectType.BathTub)
               {
                  comb.PrefferedPoint = this.ImpactsData[ImpactTypes.WaterInOut][1].Item2;
                  break;
               }
            }
         }

         // Any cached search state is dropped, because it was built for the previous set of static
         // types.
         this.m_dataList = null;
         this.m_staticData = null;
         this.m_dynamicData = null;
         this.m_dynamicTypesSizeData = null;
         this.m_layoutIndex = -1;
      }

      /// <summary>
      /// Places the shower instead of the bathtub as a static object
      /// </summary>
      public void ExludeBathTub()
      {
         if (!this.StaticTypes.Contains(SaniObjectType.Shower))
         {
            this.StaticTypes.Add(SaniObjectType.Shower);
         }
         if (this.StaticTypes.Contains(SaniObjectType.BathTub))
         {
            this.StaticTypes.Remove(SaniObjectType.BathTub);
         }
         this.m_staticData = null;
         this.m_dynamicData = null;
         this.m_dataList = null;
         this.m_dynamicTypesSizeData = null;
         this.m_layoutIndex = -1;
      }

      /// <summary>
      /// Removes both bathtub and shower from the static types and returns true if either was
      /// present; the caches are reset in every case.
      /// </summary>
      public bool SkipShowerAndBathTub()
      {
         var result = false;
         if (this.StaticTypes.Contains(SaniObjectType.BathTub))
         {
            this.StaticTypes.Remove(SaniObjectType.BathTub);
            result = true;
         }
         if (this.StaticTypes.Contains(SaniObjectType.Shower))
         {
            this.StaticTypes.Remove(SaniObjectType.Shower);
            result = true;
         }
         this.m_staticData = null;
         this.m_dynamicData = null;
         this.m_dynamicTypesSizeData = null;
         this.m_dataList = null;
         this.m_layoutIndex = -1;
         return result;
      }

      /// <summary>
      /// The bidet is removed from the static types if present, otherwise from the first dynamic
      /// group holding it. The result tells whether it was removed anywhere, and the caches are
      /// reset either way.
      /// </summary>
      public bool SkipBidet()
      {
         var result = false;
         if (this.StaticTypes.Contains(SaniObjectType.Bidet))
         {
            this.StaticTypes.Remove(SaniObjectType.Bidet);
            result = true;
         }
         if (!result)
         {
            for (int i = 0; i < this.DynamicTypes.Count; i++)
            {
               var grp = this.DynamicTypes[i];
               if (grp.Contains(SaniObjectType.Bidet))
               {
                  grp.Remove(SaniObjectType.Bidet);
                  result = true;
                  break;
               }
            }
         }
         this.m_staticData = null;
         this.m_dynamicData = null;
         this.m_dataList = null;
         this.m_dynamicTypesSizeData = null;
         this.m_layoutIndex = -1;
         return result;
      }

      public ISanitary Furniture { get; set; }


      /// <summary>
      /// Generates the next layout
      /// </summary>
      public LayoutData GenerateLayoutNew(System.Threading.CancellationTokenSource token)
      {
         // Both cancellation checks run while possibleLayout is still null, so a cancelled call
         // returns null.
         LayoutData possibleLayout = null;
         var previousProperties = this.BaseProperties;
         Tuple<int, LayoutData> currentData = this.StepBackDynamicProperties();
         // The first loop runs while there is no dynamic state to resume and static types remain,
         // or while the step back signals exhaustion with the pair (-1, null). It looks for a
         // valid static placement to continue from.
         while (currentData == null && this.StaticTypes.Count > 0 ||
                   currentData != null && (currentData.Item1 == -1 && currentData.Item2 == null))
         {
            if (token != null && token.IsCancellationRequested)
            {
               return possibleLayout;
            }

            Tuple<int, LayoutData> staticDataPrev = null;
            // With no cached static state the search starts fresh from the base layout, and index
            // minus one makes placement begin with the first static type.
            if (this.m_staticData == null)
            {
               this.m_staticData = new Dictionary<SaniObjectType, HelperLayoutData>();
               staticDataPrev = new Tuple<int, LayoutData>(-1, this.BaseProperties);
            }
            else
            {
               staticDataPrev = this.StepBackStaticProperties();
            }

            previousProperties = this.CalculateStaticLayout(staticDataPrev);// if all fine
            if (previousProperties == null)
            {
               // When the static types cannot be placed, the newest stored branch is dropped and
               // the search resumes from the first remaining one. An empty list ends the search.
               if (this.StaticTypes.Count > 0)
               {
                  this.m_dynamicData = null;
                  if (m_dataList.Count == 0)
                  {
                     return null; // кончились размещаемые объекты
                  }
                  currentData = this.StepBackStaticProperties();
                  if (m_dataList.Count > 0)
                  {
                     m_dataList.RemoveAt(m_dataList.Count - 1);
                  }

                  if (m_dataList.Count == 0)
                  {
                     return null; // кончились размещаемые объекты
                  }

                  this.m_layoutIndex = 0;
                  this.m_staticData = m_dataList[m_layoutIndex].Item1;
                  this.m_dynamicData = m_dataList[m_layoutIndex].Item2;
                  currentData = this.StepBackDynamicProperties();
               }
               // Without static types, or before any layout was produced, dynamic placement starts
               // from the base layout.
               if (this.m_layoutIndex == -1 || this.StaticTypes.Count == 0)
               {
                  previousProperties = this.BaseProperties;
               }
            }

            if (this.StaticTypes.Count == 0)
            {
               if (this.m_layoutIndex == -1)
               {
                  previousProperties = this.BaseProperties;
                  currentData = new Tuple<int, LayoutData>(-1, previousProperties);
               }
            }
            else if (previousProperties != null)
            {
               currentData = new Tuple<int, LayoutData>(-1, previousProperties);
            }
         }

         // Places the dynamic groups on the current static layout; on success the state is stored
         // in m_dataList in the cases below and the layout is returned.
         do
         {
            if (token != null && token.IsCancellationRequested)
            {
               return possibleLayout;
            }

            possibleLayout = this.CalculateDynamicLayout(currentData);
            if (possibleLayout != null)
            {
               this.m_layoutIndex++;
               // The first successful layout with static objects stores its static and dynamic
               // state as the first entry.
               if (m_dataList.Count == 0 && m_layoutIndex == m_dataList.Count && this.m_staticData.Count > 0)
               {
                  var finalData = new Tuple<Dictionary<SaniObjectType, HelperLayoutData>, Dictionary<SaniObjectType, HelperDynamicLayoutData>>(m_staticData, m_dynamicData);
                  this.m_dataList.Add(finalData);
               }
               else if (this.StaticTypes.Count == 0)
               {
                  var finalData = new Tuple<Dictionary<SaniObjectType, HelperLayoutData>, Dictionary<SaniObjectType, HelperDynamicLayoutData>>(m_staticData, m_dynamicData);
                  this.m_dataList.Add(finalData);
                  // Without static types each result is stored, and the dynamic state is continued
                  // from the entry at the new layout index.
                  this.m_dynamicData = (m_dataList.Count == 0) ? new Dictionary<SaniObjectType, HelperDynamicLayoutData>() : m_dataList[m_layoutIndex].Item2;
               }
               PlaceAdditionalObjects(possibleLayout, this.Room);
               return possibleLayout;
            }
            else
            {
               // If the dynamic objects cannot be placed, the static placement is stepped back and
               // recomputed to get another start layout.
               var data = this.StepBackStaticProperties();
               previousProperties = this.CalculateStaticLayout(data);
               currentData = null;
               // While no static start can be found, the oldest stored branch is discarded and the
               // search resumes from the next one, stepping back the static state again whenever
               // the dynamic step back is exhausted.
               while (previousProperties == null && currentData == null && m_dataList.Count > 0)
               {
                  this.m_dynamicData = null;
                  if (m_dataList.Count == 0)
                  {
                     return null; // кончились размещаемые объекты
                  }
                  m_dataList.RemoveAt(0);
                  if (m_dataList.Count == 0)
                  {
                     return null; // кончились размещаемые объекты
                  }
                  this.m_layoutIndex = 0;
                  this.m_staticData = m_dataList[m_layoutIndex].Item1;
                  this.m_dynamicData = m_dataList[m_layoutIndex].Item2;
                  currentData = this.StepBackDynamicProperties();
                  while (currentData == null || (currentData.Item1 == -1 && currentData.Item2 == null))
                  {
                     data = this.StepBackStaticProperties();
                     previousProperties = this.CalculateStaticLayout(data);
                     if (previousProperties == null)
                     {
                        if (this.StaticTypes.Count > 0)
                        {
                           this.m_dynamicData = null;
                           if (m_dataList.Count == 0)
                           {
                              return null; // кончились размещаемые объекты
                           }
                           // The current entry is removed only when it is not the last one or when
                           // it holds the static state now in use.
                           if (m_layoutIndex < m_dataList.Count - 1 || this.m_dataList[m_layoutIndex].Item1 == m_staticData)
                              m_dataList.RemoveAt(m_layoutIndex);

                           if (m_dataList.Count == 0)
                           {
                              return null; // кончились размещаемые объекты
                           }
                           this.m_layoutIndex = 0;
                           this.m_staticData = m_dataList[0].Item1;
                           this.m_dynamicData = m_dataList[0].Item2;
                           currentData = this.StepBackDynamicProperties();
                        }
                        if (this.m_layoutIndex == -1)
                        {
                           previousProperties = this.BaseProperties;
                        }
                     }
                     if (previousProperties != null)
                     {
                        currentData = new Tuple<int, LayoutData>(-1, previousProperties);
                     }
                     // These breaks stop the loops once neither a static layout nor a resume point
                     // remains at the first stored entry.
                     if (previousProperties == null && currentData == null && this.m_layoutIndex == 0)
                        break;
                  }
                  if (previousProperties == null && currentData == null && this.m_layoutIndex == 0)
                     break;
               }
               // A recomputed static layout becomes the new start, at index minus one, for the
               // next dynamic attempt.
               if (previousProperties != null)
               {
                  if (currentData == null)
                  {
                     currentData = new Tuple<int, LayoutData>(-1, previousProperties);
                  }
               }
            }
         } while (possibleLayout == null && currentData != null);
         // Reached when no start points are left; possibleLayout is then null.
         PlaceAdditionalObjects(possibleLayout, this.Room);
         return possibleLayout;
      }

      /// <summary>
      /// Places the static types after index data.Item1 on top of data.Item2 and returns the last
      /// layout. When a type cannot be placed, its cached entry is dropped and the search steps
      /// back. It returns null when stepping back is exhausted or no static entry was recorded.
      /// </summary>
      private LayoutData CalculateStaticLayout(Tuple<int, LayoutData> data)
      {
         if (data == null)
         {
            return null;
         }
         LayoutData possibleLayout = data.Item2;
         // The i >= 0 check ends the loop if a step back yields an index below minus one.
         for (int i = data.Item1 + 1; i < StaticTypes.Count && i >= 0; i++)
         {
            var prevStaticType = StaticTypes[i];
            var combination = this.GetCombination(prevStaticType);
            if (combination != null)
            {
               var objWalkArea = SearchObjectConnectorForStaticObjectsNew(possibleLayout, combination, this.Room);
               this.ResetCombinationPoints(combination);
               if (objWalkArea == null)
               {
                  if (this.m_staticData.ContainsKey(prevStaticType))
                  {
                     this.m_staticData.Remove(prevStaticType);
                  }
                  data = this.StepBackStaticProperties();
                  if (data == null)
                  {
                     return null;
                  }
                  // After the loop's increment, placement resumes with the type that follows the
                  // returned index, using the returned layout.
                  i = data.Item1;
                  possibleLayout = data.Item2;
               }
               else
               {
                  // Each new layout holds the earlier combinations plus this one, so earlier
                  // layouts in the cache are not changed.
                  List<ObjectCombination> combinationsList = new List<ObjectCombination>();
                  combinationsList.AddRange(possibleLayout.Combinations);
                  combinationsList.Add(objWalkArea.Item1);
                  if (this.m_staticData.ContainsKey(prevStaticType))
                  {
                     this.m_staticData[prevStaticType].LayoutData = new LayoutData(combinationsList, objWalkArea.Item2, objWalkArea.Item3, objWalkArea.Item4);
                  }
                  // An entry for this type must already exist in m_staticData; the branch above
                  // only rewrites one that is present.
                  possibleLayout = this.m_staticData[prevStaticType].LayoutData;
               }
               this.ResetCombinationPoints(combination);
            }
         }
         if (this.m_staticData.Count == 0)
         {
            return null;
         }
         return possibleLayout;
      }

      /// <summary>
      /// Removes from each wall's free segments the parts under windows lower than 1200, so objects
      /// are not placed below them.
      /// </summary>
      private void CutWindowSegments(LayoutData prevProperties)
      {
         foreach (var segment in prevProperties.SegmentsData)
         {
            if (segment.Apertures.Count == 0) continue;
            foreach (var windSegment in segment.Apertures)
            {
               if (windSegment.Item1.OpeningType != OpeningType.Window)
                  continue;

               // The negated test also cuts windows whose height is NaN, since every comparison
               // with NaN is false.
               if (!(windSegment.Item1.MountingHeight >= 1200.0))
               {
                  CutSegmentsWithAperture(segment.FreeSegments, windSegment.Item2, segment.MainSegment.Vector);
               }
            }
         }
      }

      /// <summary>
      /// Cuts the aperture's extent, measured along v, out of every free segment; each segment is
      /// assumed to run in the direction of v. Along the x axis, segment 0 to 300 with aperture 100
      /// to 200 is split into 0 to 100 and 100 to 300. The inserted part is trimmed on the next
      /// pass to 200 to 300.
      /// </summary>
      private void CutSegmentsWithAperture(List<Segment2D> freeSegments, Segment2D aSegm, Vector2D v)
      {
         var counter = freeSegments.Count;
         for (int i = 0; i < counter; i++)
         {

            var seg = freeSegments[i];
            // A segment that starts at or after the end of the aperture is left as it is.
            if (seg.P1.Equals(aSegm.P2, 1.0))
               continue;
            var v1 = new Vector2D(seg.P1, aSegm.P2);
            if ((v1 * v) < 0.0)
               continue;

            // A segment that ends at or before the start of the aperture is left as it is.
            if (seg.P2.Equals(aSegm.P1, 1.0))
               continue;
            var v2 = new Vector2D(seg.P2, aSegm.P1);
            if ((v2 * v) > 0.0)
               continue;
            // The segment starts at or inside the aperture.
            if (seg.P1.Equals(aSegm.P1, 1.0) || (new Vector2D(seg.P1, aSegm.P1) * v) < 0)
            {
               if (seg.P2.Equals(aSegm.P2, 1.0) || (new Vector2D(seg.P2, aSegm.P2) * v) > 0)
               {
                  // A segment lying fully inside the aperture is removed; the index and count step
                  // back so the next segment is not skipped.
                  freeSegments.RemoveAt(i);
                  counter--;
                  i--;
                  continue;
               }

               // The segment runs past the aperture's end, so only its start is moved to that end.
               seg.P1 = aSegm.P2;
            }
            else
            {
               // The segment starts before the aperture. It keeps the part before it, and the rest
               // is inserted after it so the next pass can trim or remove it.
               freeSegments.Insert(i + 1, new Segment2D(aSegm.P1, seg.P2));
               counter++;
               seg.P2 = aSegm.P1;
            }
         }
      }
   }
}
