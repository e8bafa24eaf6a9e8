/*
 * Places a toilet brush on the wall behind a toilet. It tries an optional left placement, then the
 * right end, then the left end, and returns the first command from PlaceOnWall that is not
 * Command.DoNothing. One PlacementSettings object is reused for every try: each try rewrites the
 * alignment, offset, reference points and side, while the height, distance, upper space and margin
 * stay shared.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class ToiletBrushPlacement : ToiletAccessoryCommand2
	{
		public ToiletBrushPlacement(AccessorySet accessorySet, RoomObject toilet, ConstructionFace connectorFace) : base(accessorySet, toilet, connectorFace, "Place toilet brush")
		{
		}

		protected override Command DoCommand()
		{
			ISanitary sanitary = AccessorySet.GetObjectOfType(SanitarySubCategoryTypes.ToiletBrush);
			if (sanitary == null)
			{
				return Command.DoNothing;
			}
			// A negative default becomes 0, and any default above half the toilet height becomes
			// 100; e.g. toilet height 400 and default 250 gives 100.
			double defaultMountingHeight = sanitary.GetDefaultMountingHeight(sanitary.Height);
			if (defaultMountingHeight < 0)
			{
				defaultMountingHeight = 0;
			}
			else if (defaultMountingHeight > Toilet.Height / 2.0)
			{
				defaultMountingHeight = 100;
			}
			double bandTop = defaultMountingHeight + sanitary.Height;
			Vector2D d = AccessoryPlacementBase.GetRotationDirection(Toilet);
			Vector2D n = -d.Normal();
			// Left attempts start at the connector point p and right attempts at p2, one toilet
			// width along d; each is paired with a point one toilet thickness along n.
			Point2D p = Toilet.GlobalConnector.Location.ToPointXY();
			Point2D p2 = p + d * Toilet.Width;
			ConstructionFace x;
			double zw1;
			ConstructionFace y;
			double zw2;
			FindAdjacentFaces(Toilet, ConnectorFace, defaultMountingHeight, bandTop, out x, out zw1, out y, out zw2);
			double maxDistance = 150;
			PlacementSettings findSpaceCriterium = new PlacementSettings
			{
				Face = ConnectorFace,
				Hmin = defaultMountingHeight,
				MaxDist = maxDistance,
				UpperSpace = Math.Max(sanitary.Height * 3.0 / 4.0, 400)
			};
			findSpaceCriterium.Margin = 20;
			// A missing face gets a NaN distance, so every comparison with that distance below is
			// false.
			if (x == null)
			{
				zw1 = double.NaN;
			}
			if (y == null)
			{
				zw2 = double.NaN;
			}
			// Example: zw1 300, zw2 800 and brush width 120 pass every test, so the left end is
			// tried first with offset 300.
			if (y != null && x != null && zw1 < zw2 && zw1 <= 500 && zw1 > sanitary.Width)
			{
				findSpaceCriterium.Alignment = HorizontalAlignment.Left;
				findSpaceCriterium.Offset = zw1;
				findSpaceCriterium.P1 = p;
				findSpaceCriterium.P2 = p + Toilet.Thickness * n;
				findSpaceCriterium.PlaceLeft = true;
				Command command = PlaceOnWall(sanitary, 0, findSpaceCriterium);
				if (command != Command.DoNothing)
				{
					return command;
				}
			}
			findSpaceCriterium.Alignment = HorizontalAlignment.Right;
			findSpaceCriterium.Offset = zw2;
			findSpaceCriterium.P1 = p2;
			findSpaceCriterium.P2 = p2 + Toilet.Thickness * n;
			findSpaceCriterium.PlaceLeft = false;
			Command command2 = PlaceOnWall(sanitary, 0, findSpaceCriterium);
			if (command2 != Command.DoNothing)
			{
				return command2;
			}
			findSpaceCriterium.Alignment = HorizontalAlignment.Left;
			findSpaceCriterium.Offset = zw1;
			findSpaceCriterium.P1 = p;
			findSpaceCriterium.P2 = p + Toilet.Thickness * n;
			findSpaceCriterium.PlaceLeft = true;
			command2 = PlaceOnWall(sanitary, 0, findSpaceCriterium);
			if (command2 != Command.DoNothing)
			{
				return command2;
			}
			return Command.DoNothing;
		}
	}
}
