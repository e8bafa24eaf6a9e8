/*
 * Places a run of sanitary object combinations along one room wall, and ranks room walls for a
 * single combination. SearchObjectsConnector adds up the widths and clearances of the items in its
 * data, gets candidate free segments from GetBestSegments, and trims each segment near short
 * neighbouring pieces. It then builds placement cases (start point, direction, centred flag). For
 * each case it places the items one after another on copies of the segment properties and areas,
 * and keeps the items that pass CheckCombination. The SeparateSegments overload writes one
 * finished placement into a property set in place. GetBestSegmentsIndex orders wall indices by
 * preferred point, impacts, doors, windows or WC position, depending on the object type.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.GroupObjects;


namespace Priteza.Datamodel.Architect.Layouts
{
    public sealed partial class LayoutCalculator
    {

        /// <summary>
        /// Вычислить первое подходящее размещение набора в данном помещении.
        /// </summary>
        /// <param name="layoutData"></param>
        /// <param name="room"></param>
        /// <param name="data"></param>
        /// <param name="applyConnector"></param>
        /// <param name="maxCount"></param>
        /// <returns> Tuple:
        ///<list>ObjectCombination</list>, - размещаемый набор
        ///<list>RoomSegmentProperties</list>, - свойства сегментов помещения, заполненные после размещения
        /// Area - пространство после вычитания
        ///</returns>
        private List<Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area>> SearchObjectsConnector(LayoutData layoutData, Room room,
            List<Tuple<ObjectCombination, Rectangle2D, Rectangle2D, Rectangle2D, double, double>> data, bool applyConnector, int maxCount = -1)
        {
            // Each entry is one successful placement case: placed clones, the property copies they
            // were recorded into, the floor area with their footprints removed, and the
            // walking-area copy.
            List<Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area>> result = new List<Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area>>();
            // Returning here also keeps the later data[0] reads valid.
            if (data.Count == 0) return result;

            // These are the originals from layoutData; each placement case works on copies made
            // from them, so one case never sees what another recorded.
            List<RoomSegmentProperties> properties = layoutData.SegmentsData;
            Area area = layoutData.FloorArea;
            Area walk_area = layoutData.WalkingArea;

            // вычисляем общую длину для размещения, максимальную высоту и максимальное отступы
            double min_length = 0;
            // min_length adds, per item, the wider of source (Item2) and extended source (Item3).
            // Example: widths 400/500 and 360/360 give 860. max_height and max_depht are the
            // largest source height and destination height.
            double max_height = 0;
            double spaceBetween = 0;
            double max_depht = 0;
            foreach (var item in data)
            {
                min_length += Math.Max(item.Item2.Width, item.Item3.Width);
                max_height = Math.Max(max_height, Math.Max(item.Item2.Height, item.Item3.Height));
                // spaceBetween adds the destination (Item4) widths, which include the clearance
                // around each object.
                spaceBetween += item.Item4.Width;
                max_depht = Math.Max(max_depht, item.Item4.Height);
            }
            // distCalc is the clearance the destination rectangles add over the objects' own
            // widths, e.g. 1700 - 860 = 840.
            double distCalc = spaceBetween - min_length;

            // dist is the gap between neighbouring items and is set only when there are exactly
            // two of them; for any other count it stays 0.
            double dist = 0;
            if (data.Count == 2)
            {
                // A WC first uses the configured WC–bidet distance. If that is not positive, or
                // the first item is not a WC, a quarter of distCalc is used, e.g. 840 / 4 = 210.
                if (data[0].Item1.SaniType == SaniObjectType.WC)
                    dist = AutoLayoutParams.Instance.DistanceWCBidet;
                if (dist <= 0)
                    dist = distCalc / 4;
            }
            // The first destination's |MinX| is used as a margin at both ends of the run.
            double width_pre = Math.Abs(data[0].Item4.MinX);

            // data is non-empty here, so length = min_length + dist per gap + width_pre at each
            // end, e.g. 860 + 210 + 2·150 = 1370.
            double length = data.Count == 0 ? min_length : min_length + dist * (data.Count - 1) + 2 * width_pre;

            // GetBestSegments returns two candidate lists. index tells which one is in use: 0 for
            // the primary Item1, 1 for the fallback Item2, and 2 ends the outer loop.
            var tuple = GetBestSegments(properties, length, max_height, max_depht, true);
            List<Tuple<int, Segment2D>> surfaces = tuple.Item1;
            int index = 0;
            if (surfaces.Count == 0)
            {
                surfaces = tuple.Item2;
                index = 1;
            }
            int surfaces_count = surfaces.Count;

            // The loop always works on the head of surfaces. After the head is handled it is
            // removed and i is decremented, so i stays at 0 while surfaces_count counts down.
            for (int i = 0; i < surfaces_count && index < 2; i++)
            {
                // property_index identifies the wall that owns the free segment.
                // current_segment_index is the segment's position in that wall's FreeSegments and
                // is later used to find the same piece in the cloned properties.
                int property_index = surfaces[0].Item1;

                RoomSegmentProperties current_propertie = properties[property_index];
                Segment2D current_main_segment = current_propertie.MainSegment;
                Segment2D current_segment = surfaces[0].Item2;
                int current_segment_index = current_propertie.FreeSegments.IndexOf(current_segment);

                // A segment shorter than the whole run is dropped. When the primary list empties
                // the fallback list takes over, and when that also empties index reaches 2 and the
                // loop stops.
                if (current_segment.Length < length)
                {
                    surfaces.RemoveAt(0);
                    surfaces_count--;
                    i--;
                    if (surfaces.Count == 0)
                    {
                        index++;
                        if (index == 1)
                        {
                            surfaces = tuple.Item2;
                            surfaces_count = surfaces.Count;
                        }
                    }
                    continue;
                }

                // видимая поверхность может оказаться меньше длины плинтуса
                // в этом случае длина укорачивается обоих стен
                RoomSegmentProperties props_prev = current_propertie.Prev;
                // prev is the previous wall's last free piece and next is the next wall's first.
                // They are kept as prevTemp and nextTemp only if they meet this segment's ends
                // within tolerance 1.
                RoomSegmentProperties props_next = current_propertie.Next;
                Segment2D prev = (props_prev != null && props_prev.FreeSegments.Count > 0) ? props_prev.FreeSegments[props_prev.FreeSegments.Count - 1] : null;
                Segment2D next = (props_next != null && props_next.FreeSegments.Count > 0) ? props_next.FreeSegments[0] : null;
                Segment2D nextTemp = (next != null && next.P1.Equals(current_segment.P2, 1)) ? next : null;
                Segment2D prevTemp = (prev != null && prev.P2.Equals(current_segment.P1, 1)) ? prev : null;
                // dir is the unit vector from P1 to P2 and fixes the objects' orientation. dirt is
                // the direction the run advances, and it may be flipped below. segmentTemp is a
                // copy so trimming leaves current_segment intact.
                Vector2D dirt = current_segment.Vector;
                dirt.Normalize();
                Vector2D dir = dirt;
                Point2D placeTemp = current_segment.P1;
                bool centered = false;
                Segment2D segmentTemp = new Segment2D(current_segment.P1, current_segment.P2);
                // The adjoining previous piece is shallower than the deepest clearance, so the
                // corner cannot take the run. The start of this segment is pulled back by the
                // depth of whatever sits nearest the end of the previous wall.
                if (prevTemp != null
                    && prevTemp.Length < max_depht)
                {
                    double widthBindingPrevPrev = props_prev.MainSegment.Length;
                    // widthBindingPrevPrev holds the nearest distance found so far, starting at
                    // the wall length. widthPrevPrev is the trim, 200 when nothing on that wall is
                    // nearer.
                    double widthPrevPrev = 200;
                    foreach (Tuple<Segment2D, SaniObjectType, double> tup in props_prev.PlacedObjects)
                    {
                        // For placed objects the distance is measured from the object's end to the
                        // wall's end. The nearest object supplies its stored depth (Item3) as the
                        // trim.
                        double d = tup.Item1.P2.Distance(props_prev.MainSegment.P2);
                        if (d < widthBindingPrevPrev)
                        {
                            widthPrevPrev = tup.Item3;
                            widthBindingPrevPrev = d;
                        }
                    }
                    foreach (var ap in props_prev.Apertures)
                    {
                        // Doors compete with the objects on the same distance. An inward-opening
                        // door trims its full aperture length, any other door half of it.
                        if (ap.Item1.OpeningType == OpeningType.Door)
                        {
                            double d = ap.Item2.P2.Distance(props_prev.MainSegment.P2);
                            if (d < widthBindingPrevPrev)
                            {
                                widthPrevPrev = ap.Item1.OpeningDirection == OpeningDirections.Inside ? ap.Item2.Length : ap.Item2.Length / 2;
                                widthBindingPrevPrev = d;
                            }
                        }
                    }
                    // режем предыдущую плоскость
                    segmentTemp.P1 = current_segment.P1 + dir * widthPrevPrev;
                    // The move is undone by skipping the segment if the trim reversed its
                    // direction or left less than the run length. Example: 2000 - 600 = 1400 still
                    // holds 1370.
                    if ((new Vector2D(segmentTemp.P1, segmentTemp.P2) * dir) < 0
                        || segmentTemp.Length < length)
                        continue;
                    // The run now starts at the trimmed start. Clearing prevTemp marks that corner
                    // as resolved rather than usable.
                    placeTemp = segmentTemp.P1;
                    prevTemp = null;
                }
                // Mirror of the previous-corner trim at the P2 end. It measures from the start
                // (P1) of the next wall and of its objects and doors.
                if (nextTemp != null && nextTemp.Length < max_depht)
                {
                    double widthBindingNextNext = props_next.MainSegment.Length;
                    double widthNextNext = 200;
                    foreach (Tuple<Segment2D, SaniObjectType, double> tup in props_next.PlacedObjects)
                    {
                        double d = tup.Item1.P1.Distance(props_next.MainSegment.P1);
                        if (d < widthBindingNextNext)
                        {
                            widthNextNext = tup.Item3;
                            widthBindingNextNext = d;
                        }
                    }
                    foreach (var ap in props_next.Apertures)
                    {
                        if (ap.Item1.OpeningType == OpeningType.Door)
                        {
                            double d = ap.Item2.P1.Distance(props_next.MainSegment.P1);
                            if (d < widthBindingNextNext)
                            {
                                widthNextNext = ap.Item1.OpeningDirection == OpeningDirections.Inside ? ap.Item2.Length : ap.Item2.Length / 2;
                                widthBindingNextNext = d;
                            }
                        }
                    }

                    // режем следующую плоскость
                    segmentTemp.P2 = current_segment.P2 - dir * widthNextNext;
                    if ((new Vector2D(segmentTemp.P1, segmentTemp.P2) * dir) < 0
                        || segmentTemp.Length < length)
                        continue;
                    nextTemp = null;
                }
                // Only the next corner is still a usable neighbour, so the run starts at P2 and
                // advances back toward P1.
                if (prevTemp == null && nextTemp != null)
                {
                    placeTemp = segmentTemp.P2;
                    dirt = -dirt;
                }
                // With no usable corner, a WC or bidet as the class's first combination starts at
                // the end away from the wall that holds a door.
                if (prevTemp == null && nextTemp == null)
                {
                    //УКАЗАНИЕ двери
                    if (Combinations[0].SaniType == SaniObjectType.WC || Combinations[0].SaniType == SaniObjectType.Bidet)
                    {
                        if (props_prev != null && props_prev.HasDoor)
                        {
                            placeTemp = segmentTemp.P2;
                            dirt = -dirt;
                        }
                        else
                        if (props_next != null && props_next.HasDoor)
                        {
                            placeTemp = segmentTemp.P1;
                            dirt = dir;
                        }
                    }
                }

                // lengthTemp is the length after trimming. Example: 1800 - 1370 = 430 spare is
                // under 500, so the run is centred.
                double lengthTemp = segmentTemp.Length;
                // When the spare length is under 500, or a single basin is being placed, the run
                // is centred.
                if (lengthTemp - length < 500
                        || (data.Count == 1
                            && data[0].Item1.SaniType == SaniObjectType.WashBasin))
                {
                    centered = true;
                }
                //---------------
                // составляем список вариантов размещений: центровка и по окнам и по дверям
                //---------------
                List<Tuple<Point2D, Vector2D, bool>> cases = new List<Tuple<Point2D, Vector2D, bool>>();
                // A centred run gets one case. On the primary list, a segment with both corners
                // usable is tried from each end toward the other; otherwise one case uses the
                // chosen start.
                if (centered)
                {
                    cases.Add(new Tuple<Point2D, Vector2D, bool>(placeTemp, dirt, true));
                }
                else
                {
                    if (index == 0)
                    {
                        if (prevTemp != null && nextTemp != null)
                        {
                            cases.Add(new Tuple<Point2D, Vector2D, bool>(segmentTemp.P1, dir, false));
                            cases.Add(new Tuple<Point2D, Vector2D, bool>(segmentTemp.P2, -dir, false));
                        }
                        else
                        {
                            cases.Add(new Tuple<Point2D, Vector2D, bool>(placeTemp, dirt, false));
                        }
                    }
                    else
                    {
                        // On the fallback list three cases are tried: the chosen start, the same
                        // start centred, and the opposite end running backwards.
                        cases.Add(new Tuple<Point2D, Vector2D, bool>(placeTemp, dirt, false));
                        cases.Add(new Tuple<Point2D, Vector2D, bool>(placeTemp, dirt, true));
                        // The far end is P2 when dirt points along dir, otherwise P1.
                        Point2D pointTemp = (dirt * dir > 0) ? segmentTemp.P2 : segmentTemp.P1;
                        cases.Add(new Tuple<Point2D, Vector2D, bool>(pointTemp, -dirt, false));
                    }
                }
                foreach (Tuple<Point2D, Vector2D, bool> c in cases)
                {
                    centered = c.Item3;
                    placeTemp = c.Item1;
                    dirt = c.Item2;
                    // reverse is true when the run advances against dir, which is the direction
                    // the objects are always oriented along.
                    bool reverse = dirt * dir < 0;
                    // список свойств помещения для данного размещения
                    List<RoomSegmentProperties> properties_cloned = CopyPropertySegments(properties);
                    Area pathArea = area.Clone();
                    Area walkingArea = walk_area.Clone();
                    // точка старта для размещения объектов (цикл идет с нескольким точек)
                    Point2D start_point = Point2D.GetMiddlePoint(segmentTemp.P1, segmentTemp.P2);
                    // A centred run is shifted by half the spare length along dirt, e.g. 430 · 0.5
                    // = 215.
                    Vector2D center_distance = centered ? ((lengthTemp - length) * 0.5) * dirt : Vector2D.Zero;
                    List<ObjectCombination> order = new List<ObjectCombination>();
                    // move_pointTemp tracks the running edge after the last item. placeTemp is
                    // moved to it after each item, so the next item starts there.
                    Point2D move_pointTemp = placeTemp;

                    for (int i1 = 0; i1 < data.Count; i1++)
                    {
                        var t = data[i1];
                        ObjectCombination combo = t.Item1;
                        // centered is only read again for the first item of a one-item run, so in
                        // effect a lone basin is always placed at the segment midpoint.
                        if (combo.SaniType == SaniObjectType.WashBasin)
                        {
                            centered = true;
                        }
                        Point2D move_point = placeTemp;
                        Rectangle2D destination = t.Item4;
                        Rectangle2D ext_source = t.Item3;
                        Rectangle2D source = t.Item2;

                        if (i1 == 0)
                        {
                            if (centered && data.Count == 1)
                            {
                                // The lone item's origin is put half its source width before the
                                // midpoint along dir, which centres its footprint.
                                move_point = start_point - dir * (source.Width * 0.5);
                                move_pointTemp = move_pointTemp + Math.Max(ext_source.Width, source.Width) * dirt;
                            }
                            else
                            {
                                // Non-mural items are offset by their destination's leading
                                // clearance; mural items sit at the start point.
                                double width = combo.MuralType == SaniMuralTypes.No ? Math.Abs(destination.MinX) : 0;
                                move_point = move_point + width * dirt + center_distance;
                                // Going backwards, the origin is moved a full item width along
                                // dirt, so it lands on the item's lower side along dir. That same
                                // point becomes the new running edge.
                                if (reverse)
                                {
                                    move_point = move_point + Math.Max(ext_source.Width, source.Width) * dirt;
                                    move_pointTemp = move_point;
                                }
                                else
                                {
                                    move_pointTemp = move_point + Math.Max(ext_source.Width, source.Width) * dirt;
                                }
                            }

                        }
                        else
                        {
                            // Later items are offset by the gap dist unless they are mural.
                            double width = combo.MuralType == SaniMuralTypes.No ? dist : 0;
                            move_point = move_point + width * dirt;
                            if (reverse)
                            {
                                move_point = move_point + Math.Max(ext_source.Width, source.Width) * dirt;
                                move_pointTemp = move_point;
                            }
                            else
                            {
                                move_pointTemp = move_point + Math.Max(ext_source.Width, source.Width) * dirt;
                            }
                        }

                        // The entry in data is shared by every case and segment. It is copied for
                        // placement and then reset, so the next attempt starts from the same
                        // state.
                        combo.CornerAngle = 0;
                        ObjectCombination cloned = combo.Copy(combo.SaniSet);
                        cloned.SetPlacePoint(move_point);
                        // The clone keeps the centre of the untrimmed segment as its search point.
                        cloned.SetSearchPoint(current_segment.Center);
                        placeTemp = move_pointTemp;
                        ResetCombinationPoints(combo);
                        Vector2D direct = dir;
                        // Footprint (Item2) and clearance (Item4) rectangles are rotated by the
                        // negated angle between OrtX and dir, then moved to move_point. Reversed
                        // runs therefore keep the same orientation.
                        double angleToOrtX = -(Vector2D.OrtX.GetAngle(direct));
                        Area moving_source = new Area(t.Item2);
                        moving_source.Transform(AffineTransform.GetRotateInstance(angleToOrtX));
                        moving_source.Transform(AffineTransform.GetTranslateInstance(move_point.X, move_point.Y));

                        Area moving_destination = new Area(t.Item4);
                        moving_destination.Transform(AffineTransform.GetRotateInstance(angleToOrtX));
                        moving_destination.Transform(AffineTransform.GetTranslateInstance(move_point.X, move_point.Y));

                        // применяем блок (сайддвор) и вычисляем
                        if (applyConnector)
                        {
                            // With applyConnector the clone is bound to the wall's main face. Its
                            // location is the place point taken into that connector's local frame.
                            cloned.Connector = new SideFaceConnector(current_propertie.MainFace);
                            cloned.Connector.Location = cloned.Connector.Matrix.Inverse.Transform(new Point3D(move_point, 0));
                        }
                        else cloned.Connector = new DefaultConnector();

                        // A NaN in Item5 means the height is taken from the clone's objects.
                        double height = t.Item5;
                        if (Double.IsNaN(t.Item5))
                        {
                            height = Util.GetObjectsMaxHeight(cloned);
                        }

                        //Check Combination
                        if (CheckCombination(cloned, moving_source, moving_destination, height, t.Item6, pathArea, walkingArea, true) &&
                            Util.CheckPrefferedPoint(cloned, segmentTemp))
                        {
                            order.Add(cloned);
                            // разделяем поверхность
                            if (properties_cloned[property_index].FreeSegments.Count <= current_segment_index)
                                current_segment_index = properties_cloned[property_index].FreeSegments.Count - 1;
                            SeparateSegments(properties_cloned[property_index].FreeSegments[current_segment_index], moving_source, properties_cloned[property_index].FreeSegments);

                            // After a split, the next item should continue on the piece nearest
                            // the running edge. The code compares the two pieces' starts (forward)
                            // or ends (reverse) and steps to the second piece when it is closer.
                            if (data.Count > 1 && properties_cloned[property_index].FreeSegments.Count > current_segment_index + 1)
                            {
                                Segment2D freeTemp1 = properties_cloned[property_index].FreeSegments[current_segment_index];
                                Segment2D freeTemp2 = properties_cloned[property_index].FreeSegments[current_segment_index + 1];
                                if (reverse)
                                {
                                    if (freeTemp1.P2.Distance(move_pointTemp) > freeTemp2.P2.Distance(move_pointTemp))
                                        current_segment_index++;
                                }
                                else
                                {
                                    if (freeTemp1.P1.Distance(move_pointTemp) > freeTemp2.P1.Distance(move_pointTemp))
                                        current_segment_index++;
                                }
                                if (properties_cloned[property_index].FreeSegments.Count <= current_segment_index)
                                    current_segment_index = properties_cloned[property_index].FreeSegments.Count - 1;
                            }

                            // The record holds a segment from the place point along dir of the
                            // item's full width, its type, and its source height. Later trims read
                            // that height as Item3.
                            Vector2D width_vet = direct * Math.Max(source.Width, ext_source.Width);
                            properties_cloned[property_index].PlacedObjects.Add(
                                new Tuple<Segment2D, SaniObjectType, double>(new Segment2D(cloned.PlacePoint, width_vet), cloned.SaniType, source.Height));

                            // When the item comes near a wall end, the neighbouring wall gets a
                            // corner segment tagged with the item's type; a NaN point means none
                            // is added.
                            Point2D point = CutPrevCornerSegment(cloned.PlacePoint, properties_cloned[property_index], max_height, 300);
                            if (!point.IsNaN())
                                properties_cloned[property_index].Prev.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(point, properties_cloned[property_index].MainSegment.P1), cloned.SaniType));
                            point = CutNextCornerSegment(cloned.PlacePoint + width_vet, properties_cloned[property_index], max_height, 300);
                            if (!point.IsNaN())
                                properties_cloned[property_index].Next.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(properties_cloned[property_index].Next.MainSegment.P1, point), cloned.SaniType));

                            //_----------------------
                            // вычитает из плоскостей размещения для пола и для путей хождения
                            //-----------------------
                            if (moving_source != null)
                                pathArea.Subtract(moving_source);
                        }
                    }
                    if (order.Count > 0)
                    {
                        // In a multi-item run that begins with a WC, the case is discarded if the
                        // WC itself was not placed first.
                        if (data.Count > 1
                            && data[0].Item1.SaniType == SaniObjectType.WC
                            && order[0].SaniType != SaniObjectType.WC)
                            continue;
                        result.Add(new Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area,
                            Area>(order, properties_cloned, pathArea, walkingArea));
                    }
                    // A positive maxCount stops the search once that many cases are collected; the
                    // default -1 means no limit.
                    if (maxCount > 0 && result.Count >= maxCount)
                        return result;
                }
                // Moves to the next candidate, switching to the fallback list when the current one
                // is used up.
                surfaces.RemoveAt(0);
                surfaces_count--;
                i--;
                if (surfaces.Count == 0)
                {
                    index++;
                    if (index == 1)
                    {
                        surfaces = tuple.Item2;
                        surfaces_count = surfaces.Count;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes one finished placement into prop in place: it splits the free segments by
        /// walkArea, copies the combination, and records it over place.AbsoluteWidth along the face
        /// direction with maxThickness as depth. It also adds corner segments on the neighbouring
        /// walls, then resets the source and returns the copy, which keeps the place point it had
        /// before the reset.
        /// </summary>
        private ObjectCombination SeparateSegments(
            RoomSegmentProperties prop, ObjectCombination combination, Segment2D segment, Area walkArea, CombinationPlace place, double maxThickness)
        {
            SeparateSegments(segment, walkArea, prop.FreeSegments);
            ObjectCombination cloned = combination.Copy(combination.SaniSet);

            Vector2D width_vet = prop.MainFace.Direction * place.AbsoluteWidth;

            prop.PlacedObjects.Add(new Tuple<Segment2D, SaniObjectType, double>(new Segment2D(cloned.PlacePoint, width_vet), cloned.SaniType, maxThickness));

            Point2D point = CutPrevCornerSegment(cloned.PlacePoint, prop, maxThickness, 300);
            if (!point.IsNaN())
                prop.Prev.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(point, prop.MainSegment.P1), cloned.SaniType));
            point = CutNextCornerSegment(cloned.PlacePoint + width_vet, prop, maxThickness, 300);
            if (!point.IsNaN())
                prop.Next.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(prop.Next.MainSegment.P1, point), cloned.SaniType));

            ResetCombinationPoints(combination);
            return cloned;

        }

        /// <summary>
        /// Returns wall indices in order of preference, possibly with repeats. Types outside the
        /// handled branches get an empty list.
        /// </summary>
        private List<int> GetBestSegmentsIndex(ObjectCombination combination, List<RoomSegmentProperties> properties)
        {
            List<int> sides = new List<int>();
            // With a preferred point set, the impacts of the object's type decide the order. WC
            // and shower impacts are used only when that list is non-empty; otherwise water in/out
            // impacts are used, and failing those, the walls near the point.
            if (!combination.PrefferedPoint.IsNaN())
            {
                if (combination.SaniType == SaniObjectType.WC && ImpactsData[ImpactTypes.WC].Count > 0)
                {
                    // The wall whose impact point equals the preferred point goes to the front;
                    // all others keep their order behind it.
                    foreach (Tuple<int, Point2D> t in ImpactsData[ImpactTypes.WC])
                        if (t.Item2 == combination.PrefferedPoint)
                            sides.Insert(0, t.Item1);
                        else
                            sides.Add(t.Item1);
                    return sides;
                }
                if (combination.SaniType == SaniObjectType.Shower && ImpactsData[ImpactTypes.Shower].Count > 0)
                {
                    foreach (Tuple<int, Point2D> t in ImpactsData[ImpactTypes.Shower])
                        if (t.Item2 == combination.PrefferedPoint)
                            sides.Insert(0, t.Item1);
                        else
                            sides.Add(t.Item1);
                    return sides;
                }
                if (ImpactsData[ImpactTypes.WaterInOut].Count > 0)
                {
                    // From the matching impact on, entries are inserted at the front in sequence,
                    // which rotates the list. Example: walls 3,5,1,2 with the match on 5 give
                    // 5,1,2,3.
                    int counter = -1;
                    for (int i = 0; i < ImpactsData[ImpactTypes.WaterInOut].Count; i++)
                    {
                        Tuple<int, Point2D> t = ImpactsData[ImpactTypes.WaterInOut][i];
                        if (counter >= 0 || t.Item2 == combination.PrefferedPoint)
                        {
                            counter++;
                            sides.Insert(counter, t.Item1);
                        }
                        else
                            sides.Add(t.Item1);
                    }
                    return sides;
                }
                for (int i = 0; i < properties.Count; i++)
                {
                    RoomSegmentProperties prop = properties[i];
                    // Without impacts, each wall whose main segment lies within 50 of the
                    // preferred point qualifies.
                    if (prop.MainSegment.Distance(combination.PrefferedPoint) < 50)
                        sides.Add(i);
                }
                return sides;
            }
            else if (combination.SaniType == SaniObjectType.BathTub)
            {
                double width, height;
                // Only the width is used below; free segments narrower than the bath are skipped.
                combination.GetMaxObjectsSize(out width, out height, false);
                List<Tuple<int, double>> connector = new List<Tuple<int, double>>();
                List<Tuple<int, double>> windows = new List<Tuple<int, double>>();

                for (int i = 0; i < properties.Count; i++)
                {
                    RoomSegmentProperties prop = properties[i];
                    foreach (Segment2D surface in prop.FreeSegments)
                    {
                        double length = surface.Length;
                        if (length < width) continue;

                        // connectorSide is true when the free segment spans the whole main segment
                        // within tolerance 1.
                        bool connectorSide = surface.P1.Equals(prop.MainSegment.P1, 1) &&
                                      surface.P2.Equals(prop.MainSegment.P2, 1);

                        // A near-fit segment is filed under windows, full-wall connector, or
                        // straight to the front of sides. The scan then goes on to the wall's
                        // other segments.
                        if (length - width < AutoLayoutParams.Instance.BathMuralLengthDifference)
                        {
                            if (prop.HasWindow)
                            {
                                windows.Add(new Tuple<int, double>(i, length));
                            }
                            else if (connectorSide)
                            {
                                connector.Add(new Tuple<int, double>(i, length));
                            }
                            else
                                sides.Insert(0, i);

                            continue;
                        }

                        // The first loose-fit segment ends the scan of that wall, going to windows
                        // or to the back of sides.
                        if (prop.HasWindow)
                        {
                            windows.Add(new Tuple<int, double>(i, length));
                            break;
                        }
                        sides.Add(i);
                        break;
                    }
                }

                #region removing
                // Both lists are sorted by length ascending and inserted at the front from the
                // end, so the shortest comes first. Windows are inserted last and lead the result;
                // walls already present are not repeated.
                connector.Sort((x, y) => x.Item2.CompareTo(y.Item2));
                windows.Sort((x, y) => x.Item2.CompareTo(y.Item2));

                for (int i = connector.Count - 1; i >= 0; i--)
                    if (!sides.Contains(connector[i].Item1))
                        sides.Insert(0, connector[i].Item1);

                for (int i = windows.Count - 1; i >= 0; i--)
                    if (!sides.Contains(windows[i].Item1))
                        sides.Insert(0, windows[i].Item1);

                #endregion
            }
            else if (combination.SaniType == SaniObjectType.WashBasin)
            {
                // The first wall with a door yields its opposite walls, then the following wall
                // (wrapping to 0) when Next exists, then the door wall itself. Without a door the
                // list is empty.
                double width = combination.MainObjects[0].Width;
                for (int i = 0; i < properties.Count; i++)
                    if (properties[i].HasDoor)
                    {
                        sides.AddRange(GetOppositeSegments(i, properties));
                        if (properties[i].Next != null)
                            sides.Add((i + 1) >= properties.Count ? 0 : (i + 1));
                        sides.Add(i);
                        return sides;
                    }
            }
            else if (combination.SaniType == SaniObjectType.WC)
            {
                // For a WC the first door wall yields its previous wall (wrapping to the last)
                // when Prev exists, then the door wall itself.
                for (int i = 0; i < properties.Count; i++)
                    if (properties[i].HasDoor)
                    {
                        if (properties[i].Prev != null)
                            sides.Add((i - 1) < 0 ? properties.Count - 1 : (i - 1));
                        sides.Add(i);
                        return sides;
                    }
            }
            else if (combination.SaniType == SaniObjectType.Bidet)
            {
                // Walls holding a WC, either as a placed object or as a corner segment, are
                // listed. A wall with both appears twice.
                for (int i = 0; i < properties.Count; i++)
                {
                    foreach (Tuple<Segment2D, SaniObjectType, double> t in properties[i].PlacedObjects)
                        if (t.Item2 == SaniObjectType.WC)
                        {
                            sides.Add(i);
                            break;
                        }

                    foreach (Tuple<Segment2D, SaniObjectType> t in properties[i].CornerSegments)
                        if (t.Item2 == SaniObjectType.WC)
                        {
                            sides.Add(i);
                            break;
                        }
                }
                return sides;
            }
            else if (combination.SaniType == SaniObjectType.Shower)
            {
                // For a shower the first door wall yields its opposite walls, followed by each
                // opposite wall's next wall (wrapping) that is not already listed.
                for (int i = 0; i < properties.Count; i++)
                {
                    if (properties[i].HasDoor)
                    {
                        List<int> opposites = GetOppositeSegments(i, properties);
                        sides.AddRange(opposites);
                        foreach (int index in opposites)
                        {
                            int next = (index + 1) >= properties.Count ? 0 : (index + 1);
                            if (!sides.Contains(next))
                                sides.Add(next);
                        }
                        return sides;
                    }
                }
            }
            return sides;
        }

    }
}
