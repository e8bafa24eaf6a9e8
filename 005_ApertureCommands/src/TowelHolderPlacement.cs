/*
 * Places a towel ring or holder beside a washbasin, and adds a hanging towel as a companion when
 * the accessory is large enough. DoCommand picks one candidate from the accessory set and routes
 * it by type description to the ring routine or the holder routine. That routine sets a height and
 * the space kept below the accessory, then calls PlaceNextToWashbasin. When that succeeds and the
 * room's current object sits on a SideFaceConnector, the companion is added and both commands are
 * returned in one cumulative undo command.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class TowelHolderPlacement : WashbasinAccessory
	{
		/// <summary>
		/// Space kept below the accessory when no hanging towel goes with it.
		/// </summary>
		private readonly double defaultLowerSpace = 300.0;

		public TowelHolderPlacement(AccessorySet accessorySet, RoomObject washbasin, ConstructionFace washbasinFace)
			: base(accessorySet, washbasin, washbasinFace, "Place washbasin towel holder")
		{
		}

		public TowelHolderPlacement(AccessorySet accessorySet, RoomObject washbasin, ConstructionFace washbasinFace, AccessorySide side)
			: base(accessorySet, washbasin, washbasinFace, side, "Place washbasin towel holder")
		{
		}

		protected override double LowerBoundHeight => 850.0;

		protected override double UpperBoundHeight => 950.0;

		protected double PreferredHeight => 900.0;

		protected double MaximumHeight => 1000.0;

		protected override Command DoCommand()
		{
			if (Washbasin == null || WashbasinFace == null)
			{
				return Command.DoNothing;
			}
			ISanitary holder = FindTowelHolder(1300.0);
			if (holder == null)
			{
				return Command.DoNothing;
			}
			// A default mounting height below 1 counts as no usable height, so nothing is placed.
			if (holder.GetDefaultMountingHeight(holder.Height) < 1.0)
			{
				return Command.DoNothing;
			}
			string description = holder.GetObjectType().Description;
			// This is passed as skipSideFace for holders, so a holder deeper than it is wide stays
			// on the washbasin face.
			bool deepHolder = holder.Thickness > holder.Width;
			if (description == FrameworkStrings.TOWEL_RING || description == FrameworkStrings.SQUARE_TOWEL_RING)
			{
				return PlaceTowelRing(holder);
			}
			if (description == FrameworkStrings.TOWEL_HOLDER_WALL)
			{
				return PlaceTowelHolder(holder, deepHolder, true);
			}
			if (description == FrameworkStrings.EXPANDING_DOUBLE_TOWEL_HOOK || description == FrameworkStrings.EXPANDING_SIMPLE_TOWEL_HOOK)
			{
				// Expanding hooks always skip the side face and get no companion, which keeps the
				// default 300 below them.
				return PlaceNextToWashbasin(holder, true, GetHolderHeight(holder), defaultLowerSpace);
			}
			if (description == FrameworkStrings.DOUBLE_TOWEL_HOOK || description == FrameworkStrings.DOUBLE_TOWEL_HOLDER)
			{
				return PlaceTowelHolder(holder, deepHolder, false);
			}
			if (description == FrameworkStrings.SIMPLE_TOWEL_HOOK || description == FrameworkStrings.TOWEL_HOLDER)
			{
				return PlaceTowelHolder(holder, deepHolder, true);
			}
			return Command.DoNothing;
		}

		/// <summary>
		/// For a washbasin under 490 wide, the first ring wins at once and the first usable hook or
		/// holder is kept as the fallback. Otherwise the first usable hook or holder wins and the
		/// first ring is the fallback. Example: candidates ring then hook at height 1200 give the
		/// hook for a 600 wide basin and the ring for a 450 wide one.
		/// </summary>
		private ISanitary FindTowelHolder(double maxHeight)
		{
			List<ISanitary> candidates = AccessorySet.GetObjectsOfType(SanitarySubCategoryTypes.TowelHolders);
			ISanitary firstRing = null;
			ISanitary firstHolder = null;
			bool narrowWashbasin = Washbasin.Width < 490.0;
			foreach (ISanitary candidate in candidates)
			{
				string description = candidate.GetObjectType().Description;
				if (description == FrameworkStrings.TOWEL_RING || description == FrameworkStrings.SQUARE_TOWEL_RING)
				{
					if (narrowWashbasin)
					{
						return candidate;
					}
					if (firstRing == null)
					{
						firstRing = candidate;
					}
				}
				else if (description != FrameworkStrings.TOWEL_HOLDER_BATH && description != FrameworkStrings.GUEST_TOWEL_HOLDER)
				{
					bool isHolder = description == FrameworkStrings.EXPANDING_DOUBLE_TOWEL_HOOK
						|| description == FrameworkStrings.EXPANDING_SIMPLE_TOWEL_HOOK
						|| description == FrameworkStrings.DOUBLE_TOWEL_HOOK
						|| description == FrameworkStrings.SIMPLE_TOWEL_HOOK
						|| description == FrameworkStrings.TOWEL_HOLDER
						|| description == FrameworkStrings.TOWEL_HOLDER_WALL
						|| description == FrameworkStrings.DOUBLE_TOWEL_HOLDER;
					if (isHolder)
					{
						double height = candidate.GetDefaultMountingHeight(candidate.Height);
						// Usable means a default mounting height strictly between 1 and maxHeight,
						// which DoCommand passes as 1300.
						if (height < maxHeight && height > 1.0)
						{
							if (!narrowWashbasin)
							{
								return candidate;
							}
							if (firstHolder == null)
							{
								firstHolder = candidate;
							}
						}
					}
				}
			}
			return narrowWashbasin ? firstHolder : firstRing;
		}

		private Command PlaceTowelRing(ISanitary ring)
		{
			bool square = ring.GetObjectType().Description == FrameworkStrings.SQUARE_TOWEL_RING;
			// A hanging towel is requested only when the width or the thickness reaches 100.
			ISanitary companion = (ring.Width < 100.0 && ring.Thickness < 100.0) ? null : GetHangingTowel();
			double overlap = square ? 30.0 : 65.0;
			// Example: a 600 high towel overlaps a round ring by 65, leaving 535 below the ring; a
			// square ring overlaps by 30, leaving 570.
			double lowerSpace = (companion != null) ? (companion.Height - overlap) : defaultLowerSpace;
			// The ring top sits 50 below the washbasin top. A basin at 700 with height 150 and a
			// 120 high ring give 680, before ExtraHeight is added.
			double height = Washbasin.GlobalMountingHeight + Washbasin.Height - ring.Height - 50.0;
			Command ringCommand = PlaceNextToWashbasin(ring, false, height, lowerSpace);
			if (companion == null || ringCommand == Command.DoNothing)
			{
				return ringCommand;
			}
			// The companion is placed against the side-face connector of the room's current
			// object. Any other connector type leaves the ring command on its own.
			SideFaceConnector connector = EffectiveRoom.CurrentRoomObject.Connector as SideFaceConnector;
			if (connector == null)
			{
				return ringCommand;
			}
			UndoCumulativeCommand cumulative = new UndoCumulativeCommand(this);
			cumulative.Insert(ringCommand);
			cumulative.Insert(PlaceBesideFixture(companion, ring, connector, lowerSpace));
			return cumulative;
		}

		private Command PlaceTowelHolder(ISanitary holder, bool skipSideFace, bool singleHolder)
		{
			ISanitary companion = (holder.Width < 100.0 && holder.Thickness < 100.0) ? null : GetHangingTowel();
			// Without a companion, the null-conditional makes the difference null and 300 applies.
			// A 600 towel under an 80 high holder gives 510.
			double lowerSpace = (companion?.Height - holder.Height - 10.0) ?? defaultLowerSpace;
			double height = GetHolderHeight(holder);
			Command holderCommand = PlaceNextToWashbasin(holder, skipSideFace, height, lowerSpace);
			if (companion == null || holderCommand == Command.DoNothing)
			{
				return holderCommand;
			}
			SideFaceConnector connector = EffectiveRoom.CurrentRoomObject.Connector as SideFaceConnector;
			if (connector == null)
			{
				return holderCommand;
			}
			Command companionCommand = PlaceBehindFixture(holder, companion, connector, lowerSpace, singleHolder);
			if (companionCommand == Command.DoNothing)
			{
				return holderCommand;
			}
			UndoCumulativeCommand cumulative = new UndoCumulativeCommand(this);
			cumulative.Insert(holderCommand);
			cumulative.Insert(companionCommand);
			return cumulative;
		}

		/// <summary>
		/// Holders more than four times deeper than wide hang 20 below the washbasin top. For
		/// example, width 20, thickness 100 and height 60 under a top at 850 give 770. Other
		/// holders use the base mounting height.
		/// </summary>
		private double GetHolderHeight(ISanitary holder)
		{
			if (holder.Thickness / holder.Width > 4.0)
			{
				return Washbasin.GlobalMountingHeight + Washbasin.Height - holder.Height - 20.0;
			}
			return GetBaseMountingHeight(holder);
		}

		private Command PlaceNextToWashbasin(ISanitary accessory, bool skipSideFace, double height, double lowerSpace)
		{
			if (accessory == null)
			{
				return Command.DoNothing;
			}
			height += ExtraHeight();
			Point2D start = Washbasin.GlobalConnector.Location.ToPointXY();
			Vector2D direction = Vector2D.OrtX;
			direction = direction.Rotate(Washbasin.GlobalConnector.RotationZ * Math.PI / 180.0);
			Point2D end = start + direction * Washbasin.Width;
			// The cap keeps the accessory top at or below the top of the washbasin face's
			// construction.
			double mountingHeight = Math.Min(height, WashbasinFace.Construction.GlobalMountingHeight + WashbasinFace.Construction.Height - accessory.Height);
			ConstructionFace leftFace = null;
			ConstructionFace rightFace = null;
			double leftDistance;
			double rightDistance;
			// Side faces are searched only for Position Both. For Front or Back they stay null,
			// and only the washbasin face is tried.
			if (Position == AccessorySide.Both)
			{
				FindAdjacentFaces(Washbasin, WashbasinFace, mountingHeight, mountingHeight + accessory.Height, out leftFace, out leftDistance, out rightFace, out rightDistance);
			}
			Command command = TryBothSides(accessory, leftFace, rightFace, start, end, mountingHeight, height, lowerSpace, skipSideFace);
			if (command != Command.DoNothing)
			{
				return command;
			}
			double washbasinTop = Washbasin.GlobalMountingHeight + Washbasin.Height;
			// After a failed first try, an accessory bottom that lies above 50 under the washbasin
			// top is lowered to that level. The faces are then searched again for any Position.
			// Example: with a top at 850, a bottom at 900 is lowered to 800.
			if (mountingHeight > washbasinTop - 50.0)
			{
				mountingHeight = washbasinTop - 50.0;
				FindAdjacentFaces(Washbasin, WashbasinFace, mountingHeight, mountingHeight + accessory.Height, out leftFace, out leftDistance, out rightFace, out rightDistance);
				command = TryBothSides(accessory, leftFace, rightFace, start, end, mountingHeight, height, lowerSpace, skipSideFace);
				if (command != Command.DoNothing)
				{
					return command;
				}
			}
			return Command.DoNothing;
		}

		private Command TryBothSides(ISanitary accessory, ConstructionFace leftFace, ConstructionFace rightFace, Point2D start, Point2D end, double mountingHeight, double height, double lowerSpace, bool skipSideFace)
		{
			// The side distance is 100 plus half the accessory width, for example 130 for a 60
			// wide holder.
			double sideDistance = 100.0 + accessory.Width / 2.0;
			// The right end is tried before the left. Back allows only the right end and Front
			// only the left.
			if (Position == AccessorySide.Both || Position == AccessorySide.Back)
			{
				Command rightCommand = PlaceOnFace(accessory, rightFace, end, false, 0.0, sideDistance, 100.0, mountingHeight, height, lowerSpace, 200.0, skipSideFace);
				if (rightCommand != Command.DoNothing)
				{
					return rightCommand;
				}
			}
			if (Position == AccessorySide.Both || Position == AccessorySide.Front)
			{
				Command leftCommand = PlaceOnFace(accessory, leftFace, start, true, 0.0, sideDistance, 100.0, mountingHeight, height, lowerSpace, 200.0, skipSideFace);
				if (leftCommand != Command.DoNothing)
				{
					return leftCommand;
				}
			}
			return Command.DoNothing;
		}
	}
}
