/*
 * Places washbasin accessories for one or two washbasins on a single construction face and gathers
 * every placement into one undoable cumulative command. DoCommand clears the base result lists and
 * runs the main routine. That routine applies the accessory set through the base class, adds towel
 * holders, then computes mounting heights for a soap holder or dispenser and a soap dish that are
 * still missing. It tries to place each of those as a mirrored pair on the free wall beside the
 * outer basin edges. Free spans on both sides are mirrored about their basin point and intersected
 * so the two copies get matching room; when that fails, items go into a strip between the basins.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Sanitary.Sets;

namespace ApertureCommands
{
	/// <summary>
	/// Passes the first washbasin to the base class, so base members such as Washbasin,
	/// WashbasinFace and EffectiveRoom refer to that basin and face.
	/// </summary>
	internal class DoubleWashbasinAccessoryCommand : WashbasinAccessory
	{
		
		/// <summary>
		/// Added to the top of the vertical search band in GetSideSegments; the other search bands
		/// add the same 200 as a literal.
		/// </summary>
		private readonly double upperClearance = 200.0;

		/// <summary>
		/// The list must hold at least one washbasin because index 0 is read here; only the first
		/// two are used for geometry.
		/// </summary>
		public DoubleWashbasinAccessoryCommand(AccessorySet accessorySet, List<RoomObject> washbasins, ConstructionFace washbasinFace)
			: base(accessorySet, washbasins[0], washbasinFace, "Apply accessories for double washbasin")
		{
			Washbasins = washbasins;
		}

		private List<RoomObject> Washbasins { get; }

		protected override Command DoCommand()
		{
			// Empties the base-class lists so they report only what this run changes and places.
			this.ChangedObjects.Clear();
			this.PlacedObjects.Clear();
			return PlaceAccessoriesForWashbasins();
		}

		
		private CumulativeCommand PlaceAccessoriesForWashbasins()
		{
			// Every sub-placement is inserted here so that a single undo reverts the whole
			// operation.
			CumulativeCommand commands = new UndoCumulativeCommand(this);
			RoomObject firstWashbasin = Washbasin;
			// With one basin, first and last are the same object, so the span runs from its
			// connector to its own far edge.
			RoomObject lastWashbasin = ((Washbasins.Count == 1) ? firstWashbasin : Washbasins[1]);
			List<SanitarySubCategoryTypes> placedTypes;
			// placedTypes lists the subcategories the set placement already covered; the later
			// steps skip those.
			Command command = base.PlaceAccessories(Washbasins, out placedTypes, null);
			if (command != null && command != Command.DoNothing)
			{
				commands.Insert(command);
			}
			// Half the width for a single basin and the first basin's full width for two. A
			// 600-wide basin gives 300 alone and 600 as part of a pair.
			double edgeReach = ((firstWashbasin == lastWashbasin) ? (firstWashbasin.Width / 2.0) : firstWashbasin.Width);
			// A towel ring that carries a dispenser and a shelf already covers the towel position,
			// so separate holders are skipped.
			if (!placedTypes.Contains(SanitarySubCategoryTypes.TowelRingWithDispenserAndShelf))
			{
				PlaceTowelHolders(firstWashbasin, lastWashbasin, commands);
			}
			// From here on, needSoapHolder and needSoapDish mean "still missing" after the
			// accessory-set placement. If both are already placed, there is nothing left to do.
			bool needSoapHolder = !placedTypes.Contains(SanitarySubCategoryTypes.SoapDispenser) && !placedTypes.Contains(SanitarySubCategoryTypes.SoapHolder);
			bool needSoapDish = !placedTypes.Contains(SanitarySubCategoryTypes.SoapDish);
			if (!needSoapDish && !needSoapHolder)
			{
				return commands;
			}
			double globalMountingHeight = this.WashbasinFace.Construction.GlobalMountingHeight;
			double constructionTop = globalMountingHeight + this.WashbasinFace.Construction.Height;
			double washbasinBottom = this.Washbasin.GlobalMountingHeight;
			double height = washbasinBottom + this.Washbasin.Height;
			// The face extent is taken over a band from the basin bottom to 400 above its top,
			// capped at the construction top, giving the usable wall line p–q.
			this.GetFaceExtent(this.WashbasinFace, washbasinBottom, Math.Min(height + 400.0, constructionTop), out Point2D p, out Point2D q);
			Segment2D faceSegment = new Segment2D(p, q);
			Point2D washbasinStart = firstWashbasin.GlobalConnector.Location.ToPointXY();
			Vector2D lastDirection = AccessoryPlacementBase.GetRotationDirection(lastWashbasin);
			// The end point is the last basin's connector moved one basin width along its rotation
			// direction, which is its far edge; both ends are then projected onto the face line.
			Point2D washbasinEnd = lastWashbasin.GlobalConnector.Location.ToPointXY() + lastWashbasin.Width * lastDirection;
			Point2D startOnFace = faceSegment.Project(washbasinStart);
			Point2D endOnFace = faceSegment.Project(washbasinEnd);
			ISanitary soapHolder = needSoapHolder ? FindSoapHolder() : null;
			ISanitary soapDish = (needSoapDish ? AccessorySet.GetObjectOfType(SanitarySubCategoryTypes.SoapDish) : null);
			
			if (soapHolder == null && soapDish == null)
			{
				return commands;
			}
			// From here on the flags mean "missing and available in the set"; an item the set does
			// not supply is dropped.
			needSoapHolder = soapHolder != null;
			needSoapDish = soapDish != null;
			double yFull = 0.0;
			if (needSoapHolder)
			{
				// Starts from the basin top minus the item height, passed through the base
				// ClampMountingHeight with 1050, plus ExtraHeight. The check below lets at most a
				// quarter of the item rise above the construction. With a top of 1200 and a
				// 100-high holder at 1150, 1150+75 > 1200, so it drops to 1125.
				yFull = this.ClampMountingHeight(soapHolder, height - soapHolder.Height, 1050.0) + (double)ExtraHeight();
				if (yFull + soapHolder.Height * 0.75 > constructionTop)
				{
					yFull = constructionTop - soapHolder.Height * 0.75;
				}
			}
			double yFull2 = 0.0;
			if (needSoapDish)
			{
				yFull2 = this.ClampMountingHeight(soapDish, height - soapDish.Height, 1250.0) + (double)ExtraHeight();
				if (yFull2 + soapDish.Height * 0.75 > constructionTop)
				{
					yFull2 = constructionTop - soapDish.Height * 0.75;
				}
			}
			Vector2D globalDirection = this.WashbasinFace.GlobalDirection;
			// Signed distance along the face from its start to the projected basin start; it is
			// negative when the basin starts before the face start. The next line does the same
			// for the end.
			double startFreeDistance = Math.Sign(new Vector2D(faceSegment.P1, startOnFace) * globalDirection) * faceSegment.P1.Distance(startOnFace);
			double endFreeDistance = Math.Sign(new Vector2D(endOnFace, faceSegment.P2) * globalDirection) * faceSegment.P2.Distance(endOnFace);
			// The smaller free distance is used, so both sides of a mirrored pair get the same
			// outward room.
			double outwardReach = Math.Min(startFreeDistance, endFreeDistance);
			// How far a side segment may reach back over the basin. Two 600 basins give 600/2−150
			// = 150; a single 600 basin gives 300/2−150 = 0.
			double inwardReach = Math.Max(edgeReach / 2.0 - 150.0, 0.0);
			if (needSoapDish)
			{
				// Caps the outward reach by the item size. With edgeReach 600 and a 100-wide dish,
				// the cap is 500 − 350 = 150.
				outwardReach = Math.Min(outwardReach, 500.0 - (edgeReach + soapDish.Width) / 2.0);
				bool dishFailed = false;
				// The side window, inward plus outward reach, must be wider than the dish;
				// otherwise placement goes straight to the strip between the basins.
				if (inwardReach + outwardReach > soapDish.Width)
				{
					GetSideSegments(startOnFace, endOnFace, outwardReach, inwardReach, yFull2, soapDish.Height, soapDish.Width, out List<Segment2D> leftSegments, out List<Segment2D> rightSegments);
					if (leftSegments.Count > 0 && rightSegments.Count > 0)
					{
						// After this call, leftSegments[i] and rightSegments[i] are mirror images
						// about the basin start and end, holding only spans that are free on both
						// sides.
						IntersectMirroredSegments(leftSegments, startOnFace, rightSegments, endOnFace, soapDish.Width);
						Point2D dishPosition = PlaceSymmetricPair(soapDish, leftSegments, rightSegments, yFull2, commands);
						if (dishPosition.IsNaN())
						{
							// If the pair does not fit at the computed height, it is retried 150
							// above the basin top, but only when that is lower.
							double fallbackHeight = this.Washbasin.GlobalMountingHeight + this.Washbasin.Height + 150.0;
							if (yFull2 > fallbackHeight)
							{
								dishPosition = PlaceSymmetricPair(soapDish, leftSegments, rightSegments, fallbackHeight, commands);
							}
							if (dishPosition.IsNaN())
							{
								dishFailed = true;
							}
						}
						if (!dishFailed && !needSoapHolder)
						{
							return commands;
						}
						if (needSoapHolder && !dishFailed)
						{
							// When the gap between the holder's top and the dish's bottom exceeds
							// 200, the holder pair can share the same side spans underneath the
							// dish.
							if (yFull2 - yFull - soapHolder.Height > 200.0)
							{
								PlaceSymmetricPair(soapHolder, leftSegments, rightSegments, yFull, commands);
								return commands;
							}
							// Otherwise the side spans are moved past the placed dish by its width
							// plus 20, so the holder sits beside it.
							Vector2D dishOffset = globalDirection * (soapDish.Width + 20.0);
							dishPosition = faceSegment.Project(dishPosition);
							ShiftSegmentsPast(leftSegments, rightSegments, dishPosition, dishOffset, soapHolder.Width);
							if (PlaceSymmetricPair(soapHolder, leftSegments, rightSegments, yFull, commands).IsNaN())
							{
								PlaceBetweenWashbasins(soapHolder, startOnFace, endOnFace, yFull, commands);
							}
							return commands;
						}
					}
					// Reached when one side has no free span or the dish pair failed. Both items
					// then share one strip between the basins at their average height.
					if (needSoapHolder)
					{
						double middleOffset = edgeReach / 2.0 + 150.0;
						Segment2D sg = new Segment2D(startOnFace + globalDirection * middleOffset, endOnFace - globalDirection * middleOffset);
						double averageHeight = (yFull + yFull2) / 2.0;
						PlacePairAroundMiddle(soapDish, soapHolder, sg, averageHeight, commands);
						return commands;
					}
				}
				// Dish only, or the side window was too narrow: a single dish is centred between
				// the basins.
				PlaceBetweenWashbasins(soapDish, startOnFace, endOnFace, yFull2, commands);
			}
			else if (needSoapHolder)
			{
				outwardReach = Math.Min(outwardReach, 500.0 - (edgeReach + soapHolder.Width) / 2.0);
				// A holder with no side window wider than itself is not placed at all; there is no
				// fallback between the basins here.
				if (inwardReach + outwardReach <= soapHolder.Width)
				{
					return commands;
				}
				PlaceBesideWashbasins(soapHolder, startOnFace, endOnFace, outwardReach, inwardReach, yFull, commands);
			}
			return commands;
		}
		
		/// <summary>
		/// dTol is the outward reach and dExtTol the inward reach. It re-applies the outward cap,
		/// tries a mirrored pair beside the basins, and falls back to the strip between them.
		/// </summary>
		private void PlaceBesideWashbasins(ISanitary oObject, Point2D p1, Point2D p2, double dTol, double dExtTol, double yFull, CumulativeCommand commands)
		{
			double edgeReach = Washbasin.Width;
			if (Washbasins.Count == 1)
			{
				edgeReach /= 2.0;
			}
			dTol = Math.Min(dTol, 500.0 - (edgeReach + oObject.Width) / 2.0);
			if (dExtTol + dTol <= oObject.Width)
			{
				return;
			}
			GetSideSegments(p1, p2, dTol, dExtTol, yFull, oObject.Height, oObject.Width, out List<Segment2D> leftSegments, out List<Segment2D> rightSegments);
			if (leftSegments.Count > 0 && rightSegments.Count > 0)
			{
				IntersectMirroredSegments(leftSegments, p1, rightSegments, p2, oObject.Width);
				if (!PlaceSymmetricPair(oObject, leftSegments, rightSegments, yFull, commands).IsNaN())
				{
					return;
				}
			}
			PlaceBetweenWashbasins(oObject, p1, p2, yFull, commands);
		}
		
		/// <summary>
		/// The left search line runs from dTol before p1 to dExtTol after it, and the right line
		/// from dExtTol before p2 to dTol after it, both along the face direction. The vertical
		/// band reaches from 50 below yFull on the left, or from yFull on the right, up to the item
		/// top plus upperClearance.
		/// </summary>
		private void GetSideSegments(Point2D p1, Point2D p2, double dTol, double dExtTol, double yFull, double height, double width, out List<Segment2D> leftSegments, out List<Segment2D> rightSegments)
		{
			// Assigned first so the out parameter holds an empty list when the left search finds
			// nothing and the method returns early.
			rightSegments = new List<Segment2D>();
			Vector2D globalDirection = WashbasinFace.GlobalDirection;
			Vector2D v = -globalDirection.Normal();
			double upperZ = yFull + height - 1.0;
			upperZ += upperClearance;
			double leftLowerZ = yFull - 50.0;
			Segment2D line = new Segment2D(p1 - globalDirection * dTol, p1 + globalDirection * dExtTol);
			// A strip one basin thickness deep beside the search line, passed to GetFreeSegments
			// as the overlap area.
			Area overlapArea = CreateStripArea(line, v * Washbasin.Thickness);
			leftSegments = GetFreeSegments(line, WashbasinFace, width, leftLowerZ, upperZ, overlapArea);
			
			if (leftSegments.Count == 0)
			{
				return;
			}
			line = new Segment2D(p2 - globalDirection * dExtTol, p2 + globalDirection * dTol);
			overlapArea = CreateStripArea(line, v * Washbasin.Thickness);
			rightSegments = GetFreeSegments(line, WashbasinFace, width, yFull, upperZ, overlapArea);
		}
		
		/// <summary>
		/// Builds the strip between the projected basin ends, inset by half the basin span plus 150
		/// at each end. Two 600 basins give an inset of 450.
		/// </summary>
		private void PlaceBetweenWashbasins(ISanitary co, Point2D p1, Point2D p2, double yFull, CumulativeCommand cmds)
		{
			Vector2D globalDirection = WashbasinFace.GlobalDirection;
			Vector2D v = -globalDirection.Normal();
			double basinWidth = Washbasin.Width;
			if (Washbasins.Count == 1)
			{
				basinWidth /= 2.0;
			}
			double inset = basinWidth / 2.0 + 150.0;
			Segment2D segment2D = new Segment2D(p1 + globalDirection * inset, p2 - globalDirection * inset);
			PlaceInSegment(co, segment2D, CreateStripArea(segment2D, v * Washbasin.Thickness), yFull, cmds);
		}

		/// <summary>
		/// Finds free spans in the strip and splits them at its middle. It puts first right-aligned
		/// on the left half and second left-aligned on the right half. If first cannot go on the
		/// left, it tries a span that crosses the middle, then the right half.
		/// </summary>
		private void PlacePairAroundMiddle(ISanitary first, ISanitary second, Segment2D segment, double yFull, CumulativeCommand commands)
		{
			if (segment.Length < first.Width)
			{
				return;
			}
			double top = yFull + first.Height - 1.0;
			top += 200.0;
			double bottom = yFull - 50.0;
			Vector2D direction = new Vector2D(segment.P1, segment.P2);
			direction.Normalize();
			Vector2D normal = -direction.Normal();
			List<Segment2D> freeSegments = GetFreeSegments(segment, WashbasinFace, first.Width, bottom, top, CreateStripArea(segment, normal));
			if (freeSegments.Count == 0)
			{
				return;
			}
			Point2D middlePoint = Point2D.GetMiddlePoint(segment.P1, segment.P2);
			List<Segment2D> leftSegments = new List<Segment2D>();
			List<Segment2D> rightSegments = new List<Segment2D>();
			SplitSegmentsAt(freeSegments, middlePoint, leftSegments, rightSegments);
			Segment2D lastLeft = leftSegments.Count > 0 ? leftSegments[leftSegments.Count - 1] : null;
			Segment2D firstRight = rightSegments.Count > 0 ? rightSegments[0] : null;
			Segment2D joined = null;
			// A left and right piece that meet within 1 at the middle were one free span, so they
			// are rejoined for the centred fallback.
			if (lastLeft != null && firstRight != null && lastLeft.P2.Distance(firstRight.P1) < 1.0)
			{
				joined = new Segment2D(lastLeft.P1, firstRight.P2);
			}
			if (lastLeft != null && lastLeft.P2.Distance(middlePoint) < 1.0)
			{
				// Ends the left half 10 before the middle; the right half later starts 10 after
				// it, leaving a 20 gap between the two items.
				lastLeft.P2 -= direction * 10.0;
			}
			if (leftSegments.Count > 0)
			{
				Command command = base.PlaceOnFaceSegments(first, WashbasinFace, leftSegments, null, HorizontalAlignment.Right, yFull);
				if (command != Command.DoNothing)
				{
					commands.Insert(command);
					if (firstRight != null && firstRight.P1.Distance(middlePoint) < 1.0)
					{
						firstRight.P1 += direction * 10.0;
					}
					if (rightSegments.Count <= 0)
					{
						return;
					}
					command = base.PlaceOnFaceSegments(second, WashbasinFace, rightSegments, null, HorizontalAlignment.Left, yFull);
					if (command != Command.DoNothing)
					{
						commands.Insert(command);
					}
					return;
				}
			}
			// Picks an alignment for the joined span. With width 100 and distances 30 and 200 from
			// the middle to its ends, the start is within half a width, so first is left-aligned
			// there. If neither end is that close, a span exactly one width long is centred on the
			// middle.
			if (joined != null && joined.Length > first.Width)
			{
				double distanceToStart = middlePoint.Distance(joined.P1);
				double distanceToEnd = middlePoint.Distance(joined.P2);
				if (distanceToStart + distanceToEnd > first.Width)
				{
					HorizontalAlignment alignment = HorizontalAlignment.Center;
					if (distanceToStart < first.Width / 2.0)
					{
						alignment = HorizontalAlignment.Left;
					}
					else if (distanceToEnd < first.Width / 2.0)
					{
						alignment = HorizontalAlignment.Right;
					}
					else
					{
						joined = new Segment2D(middlePoint - direction * (first.Width / 2.0), middlePoint + direction * (first.Width / 2.0));
					}
					Command command = base.PlaceOnFaceSegments(first, WashbasinFace, new List<Segment2D> { joined }, null, alignment, yFull);
					if (command != null)
					{
						commands.Insert(command);
						return;
					}
				}
			}
			if (rightSegments.Count == 0)
			{
				return;
			}
			// Extends the first right piece back to the joined start so the whole free span is
			// offered.
			if (joined != null)
			{
				firstRight.P1 = joined.P1;
			}
			Command rightCommand = base.PlaceOnFaceSegments(first, WashbasinFace, rightSegments, null, HorizontalAlignment.Left, yFull);
			if (rightCommand != null)
			{
				commands.Insert(rightCommand);
			}
		}

		/// <summary>
		/// Expects index-aligned mirrored lists. It scans from the last left segment for one that
		/// starts at point or contains it, and moves that segment's start past point by offset. The
		/// paired right segment's end moves by the same amount the other way. The pair is removed
		/// if the left becomes shorter than minLength; only the first match is changed.
		/// </summary>
		private void ShiftSegmentsPast(List<Segment2D> leftSegments, List<Segment2D> rightSegments, Point2D point, Vector2D offset, double minLength)
		{
			for (int i = leftSegments.Count - 1; i >= 0; i--)
			{
				if (leftSegments[i].P1.Distance(point) < 1.0 || new Vector2D(leftSegments[i].P1, point) * new Vector2D(leftSegments[i].P2, point) <= 0.001)
				{
					// The shift is the vector from the segment start to point plus offset, so the
					// new start lands at point + offset.
					Vector2D shift = new Vector2D(leftSegments[i].P1, point) + offset;
					leftSegments[i].P1 += shift;
					rightSegments[i].P2 -= shift;
					if (leftSegments[i].P1.Distance(leftSegments[i].P2) < minLength)
					{
						leftSegments.RemoveAt(i);
						rightSegments.RemoveAt(i);
					}
					return;
				}
			}
		}
		
		/// <summary>
		/// First looks for a free span containing the middle with at least half a width on each
		/// side, and centres the item on the largest span symmetric about the middle.
		/// </summary>
		private void PlaceInSegment(ISanitary oObject, Segment2D segment, Area area, double yFull, CumulativeCommand commands)
		{
			if (area == null)
			{
				return;
			}
			double width = oObject.Width;
			if (segment.P1.Distance(segment.P2) < width)
			{
				return;
			}
			Point2D middlePoint = Point2D.GetMiddlePoint(segment.P1, segment.P2);
			double maxHeight = yFull + oObject.Height - 1.0;
			maxHeight += 200.0;
			double minHeight = yFull - 50.0;
			List<Segment2D> freeSegments = GetFreeSegments(segment, WashbasinFace, width, minHeight, maxHeight, area);
			Vector2D direction = new Vector2D(segment.P1, segment.P2);
			direction.Normalize();
			
			List<Segment2D> leftSegments;
			List<Segment2D> rightSegments;
			for (int i = 0; i < freeSegments.Count; i++)
			{
				Segment2D freeSegment = freeSegments[i];
				// A dot product of zero or less means the middle lies between the span's endpoints
				// or on one of them.
				if (new Vector2D(freeSegment.P1, middlePoint) * new Vector2D(freeSegment.P2, middlePoint) <= 0.0)
				{
					double halfSpan = Math.Min(freeSegment.P1.Distance(middlePoint), freeSegment.P2.Distance(middlePoint));
					if (halfSpan >= width / 2.0)
					{
						commands.Insert(base.PlaceOnFaceSegments(oObject, WashbasinFace, new List<Segment2D>
						{
							new Segment2D(middlePoint - direction * halfSpan, middlePoint + direction * halfSpan)
						}, null, HorizontalAlignment.Center, yFull));
						return;
					}
				}
			}
			// No centred fit: the halves are mirrored about the middle itself. The right half is
			// passed first, so both copies are aligned toward the middle.
			leftSegments = new List<Segment2D>();
			rightSegments = new List<Segment2D>();
			SplitSegmentsAt(freeSegments, middlePoint, leftSegments, rightSegments);
			if (leftSegments.Count > 0 && rightSegments.Count > 0)
			{
				IntersectMirroredSegments(leftSegments, middlePoint, rightSegments, middlePoint, width);
				PlaceSymmetricPair(oObject, rightSegments, leftSegments, yFull, commands);
			}
		}

		
		/// <summary>
		/// Assumes the segments are ordered along the first segment's direction. The first segment
		/// that ends beyond splitPoint is cut there, or goes whole to the right if it starts beyond
		/// it. If no segment ends beyond splitPoint, both lists stay empty.
		/// </summary>
		private void SplitSegmentsAt(List<Segment2D> segments, Point2D splitPoint, List<Segment2D> leftSegments, List<Segment2D> rightSegments)
		{
			if (segments.Count == 0)
			{
				return;
			}
			Vector2D vector2D = new Vector2D(segments[0].P1, segments[0].P2);
			for (int i = 0; i < segments.Count; i++)
			{
				Segment2D segment2D = segments[i];
				if (new Vector2D(segment2D.P2, splitPoint) * vector2D < 0.0)
				{
					for (int j = 0; j < i; j++)
					{
						leftSegments.Add(segments[j]);
					}
					if (new Vector2D(segment2D.P1, splitPoint) * vector2D > 0.0)
					{
						leftSegments.Add(new Segment2D(segment2D.P1, splitPoint));
						rightSegments.Add(new Segment2D(splitPoint, segment2D.P2));
					}
					else
					{
						rightSegments.Add(segment2D);
					}
					for (int k = i + 1; k < segments.Count; k++)
					{
						rightSegments.Add(segments[k]);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Places a front-side holder for the first basin and a back-side holder for the second;
		/// with one basin both refer to the same object.
		/// </summary>
		private void PlaceTowelHolders(RoomObject firstWashbasin, RoomObject secondWashbasin, CumulativeCommand commands)
		{
			Command placement = new TowelHolderPlacement(AccessorySet, firstWashbasin, WashbasinFace, AccessorySide.Front).PerformInRoom(EffectiveRoom);
			if (placement != Command.DoNothing)
			{
				commands.Insert(placement);
			}
			placement = new TowelHolderPlacement(AccessorySet, secondWashbasin, WashbasinFace, AccessorySide.Back).PerformInRoom(EffectiveRoom);
			if (placement != Command.DoNothing)
			{
				commands.Insert(placement);
			}
		}
		
		/// <summary>
		/// Places the item left-aligned on the left spans and right-aligned on the right spans. It
		/// returns the left copy's location, read from EffectiveRoom.CurrentRoomObject between the
		/// two placements, or NaN if the left placement did nothing.
		/// </summary>
		private Point2D PlaceSymmetricPair(ISanitary oObject, List<Segment2D> leftSegments, List<Segment2D> rightSegments, double yFull, CumulativeCommand commands)
		{
			if (leftSegments.Count == 0)
			{
				return Point2D.NaN;
			}
			Command leftPlacement = base.PlaceOnFaceSegments(oObject, WashbasinFace, leftSegments, null, HorizontalAlignment.Left, yFull);
			if (leftPlacement == Command.DoNothing)
			{
				return Point2D.NaN;
			}
			commands.Insert(leftPlacement);
			Point2D point2D = EffectiveRoom.CurrentRoomObject.GlobalConnector.Location.ToPointXY();
			commands.Insert(base.PlaceOnFaceSegments(oObject, WashbasinFace, rightSegments, null, HorizontalAlignment.Right, yFull));
			return point2D;
		}
		
		/// <summary>
		/// Quadrilateral from the segment and the segment shifted by offset; null when the path is
		/// empty, which PlaceInSegment treats as nothing to place.
		/// </summary>
		private Area CreateStripArea(Segment2D segment, Vector2D offset)
		{
			GeneralPath generalPath = new GeneralPath();
			generalPath.MoveTo(segment.P2);
			generalPath.LineTo(segment.P1);
			generalPath.LineTo(segment.P1 + offset);
			generalPath.LineTo(segment.P2 + offset);
			generalPath.ClosePath();
			if (!generalPath.IsEmpty())
			{
				return new Area(generalPath);
			}
			return null;
		}
		
		/// <summary>
		/// Moves the left spans so leftOrigin becomes the origin. It reflects the right spans
		/// through rightOrigin and swaps their ends so both lists run the same way. Example: left
		/// [p1−200, p1+50] and right [p2−50, p2+150] become [−200, 50] and [−150, 50]; their
		/// intersection [−150, 50] maps back to p1−150..p1+50 and p2−50..p2+150.
		/// </summary>
		private void IntersectMirroredSegments(List<Segment2D> leftSegments, Point2D leftOrigin, List<Segment2D> rightSegments, Point2D rightOrigin, double dMinLength)
		{
			if (leftSegments.Count == 0 || rightSegments.Count == 0)
			{
				leftSegments.Clear();
				rightSegments.Clear();
				return;
			}
			// Single spans that already mirror each other within 1 are left untouched.
			if (leftSegments.Count == 1 && rightSegments.Count == 1 && Math.Abs(leftSegments[0].Length - rightSegments[0].Length) < 1.0 && Math.Abs(leftOrigin.Distance(leftSegments[0].P1) - rightOrigin.Distance(rightSegments[0].P2)) < 1.0)
			{
				return;
			}
			Vector2D vector2D = new Vector2D(leftOrigin.X, leftOrigin.Y);
			Vector2D globalDirection = new Vector2D(leftSegments[0].P1, leftSegments[0].P2);
			foreach (Segment2D item in leftSegments)
			{
				item.P1 -= vector2D;
				item.P2 -= vector2D;
			}
			foreach (Segment2D segment in rightSegments)
			{
				Point2D p = rightOrigin - new Vector2D(segment.P1.X, segment.P1.Y);
				segment.P1 = rightOrigin - new Vector2D(segment.P2.X, segment.P2.Y);
				segment.P2 = p;
			}
			if (leftSegments.Count == 1 && rightSegments.Count == 1)
			{
				IntersectSingleSegments(leftSegments, rightSegments);
			}
			else
			{
				// Walks both lists from the far end. Right spans lying wholly past the current
				// left span are dropped, and the scan stops at one that ends before it starts.
				// Overlapping spans are trimmed against each other, sometimes inserting a
				// split-off piece into the left list; a left span with no overlap is removed.
				for (int leftIndex = leftSegments.Count - 1; leftIndex >= 0; leftIndex--)
				{
					Segment2D leftSegment = leftSegments[leftIndex];
					bool overlaps = false;
					
					for (int rightIndex = rightSegments.Count - 1; rightIndex >= 0; rightIndex--)
					{
						Segment2D seg = rightSegments[rightIndex];
						if (new Vector2D(leftSegment.P2, seg.P1) * globalDirection >= 0.0)
						{
							rightSegments.RemoveAt(rightIndex);
							continue;
						}
						if (new Vector2D(leftSegment.P1, seg.P2) * globalDirection < 0.0)
						{
							break;
						}
						if (new Vector2D(leftSegment.P2, seg.P2) * globalDirection >= 0.0)
						{
							if (new Vector2D(leftSegment.P1, seg.P1) * globalDirection > 0.0)
							{
								if (seg.P1.Distance(leftSegment.P2) > 1.0)
								{
									leftSegments.Insert(leftIndex + 1, new Segment2D(seg.P1, leftSegment.P2));
									leftIndex++;
								}
								leftSegment.P2 = seg.P1;
							}
							else
							{
								seg.P2 = leftSegment.P1;
							}
							overlaps = true;
							break;
						}
						if (new Vector2D(leftSegment.P2, seg.P2) * globalDirection < 0.0)
						{
							leftSegment.P2 = seg.P2;
							if (new Vector2D(leftSegment.P1, seg.P1) * globalDirection > 0.0)
							{
								if (leftSegment.P1.Distance(seg.P1) > 1.0)
								{
									leftSegments.Insert(leftIndex + 1, new Segment2D(leftSegment.P1, seg.P1));
									leftIndex++;
								}
								leftSegment.P1 = seg.P1;
							}
							else
							{
								seg.P2 = leftSegment.P1;
							}
							overlaps = true;
							break;
						}
					}
					if (!overlaps)
					{
						leftSegments.RemoveAt(leftIndex);
					}
				}
			}
			// The right list is rebuilt by mirroring each surviving left span, so the two lists
			// end up index-aligned. Spans shorter than dMinLength are dropped from both.
			rightSegments.Clear();
			for (int index = leftSegments.Count - 1; index >= 0; index--)
			{
				if (leftSegments[index].P1.Distance(leftSegments[index].P2) < dMinLength)
				{
					leftSegments.RemoveAt(index);
				}
				else
				{
					rightSegments.Insert(0, new Segment2D(rightOrigin - new Vector2D(leftSegments[index].P2.X, leftSegments[index].P2.Y), rightOrigin - new Vector2D(leftSegments[index].P1.X, leftSegments[index].P1.Y)));
					leftSegments[index].P1 += vector2D;
					leftSegments[index].P2 += vector2D;
				}
			}
		}
		
		/// <summary>
		/// Both lists must hold one span each. Disjoint spans empty the left list, which leaves
		/// both lists empty after the caller's rebuild; otherwise the left span is clipped to the
		/// right span's extent.
		/// </summary>
		private void IntersectSingleSegments(List<Segment2D> leftSegments, List<Segment2D> rightSegments)
		{
			Vector2D globalDirection = new Vector2D(leftSegments[0].P1, leftSegments[0].P2);
			if (leftSegments.Count != 1 || rightSegments.Count != 1)
			{
				return;
			}
			if (new Vector2D(leftSegments[0].P1, rightSegments[0].P2) * globalDirection < 0.0)
			{
				leftSegments.Clear();
				return;
			}
			if (new Vector2D(leftSegments[0].P2, rightSegments[0].P1) * globalDirection > 0.0)
			{
				leftSegments.Clear();
				return;
			}
			if (new Vector2D(leftSegments[0].P1, rightSegments[0].P1) * globalDirection > 0.0)
			{
				leftSegments[0].P1 = rightSegments[0].P1;
			}
			if (new Vector2D(leftSegments[0].P2, rightSegments[0].P2) * globalDirection < 0.0)
			{
				leftSegments[0].P2 = rightSegments[0].P2;
			}
		}
		
		/// <summary>
		/// Checks dispensers first, then holders, and skips items whose default mounting height is
		/// below 1. It returns the first item whose type description matches one of the three
		/// framework strings, or null.
		/// </summary>
		private ISanitary FindSoapHolder()
		{
			List<ISanitary> objectsOfType = AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.SoapDispenser);
			objectsOfType.AddRange(AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.SoapHolder));
			foreach (ISanitary item in objectsOfType)
			{
				if (item.GetDefaultMountingHeight(item.Height) < 1.0)
				{
					continue;
				}
				string description = item.GetObjectType().Description;
				if (description == FrameworkStrings.SOAP_HOLDER || description == FrameworkStrings.SOAP_DISPENCER)
				{
					return item;
				}
				if (description == FrameworkStrings.SOAP_DISH_FOR_SOFT_SOAP)
				{
					return item;
				}
			}
			return null;
		}
	}
}
