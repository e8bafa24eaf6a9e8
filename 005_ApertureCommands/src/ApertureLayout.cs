/*
 * Places a new aperture on a wall, roof bevel or mural. It turns a picked plan point into a
 * distance along the host face and, on roof bevels, into a mounting height. It then clamps the
 * aperture's size and position to the host's bounds. AdjustAperturePosition passes PlacementPoint
 * to PlaceOnAperturable. That method finds the face start, the length limit and the height limit,
 * sets Distance, registers the aperture if it has a level, and hands both limits to ClampToBounds
 * last. A window's handle position is set to NEW first, and on roof bevels it is switched to OLD
 * for every shape except the rounded, semicircle and triangular ones.
 */
using System;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
	public class ApertureLayout : CreateApertureCommand2
	{
		public ApertureLayout(Aperture aperture, IAperturable aperturable, Point2D point) :
			base(aperture, aperturable, point, false, true, true) { }

		protected override void AdjustAperturePosition(Aperture aperture, IAperturable aperturable)
		{
			PlaceOnAperturable(aperturable, aperture, PlacementPoint, null);
		}

		static void PlaceOnAperturable(IAperturable aperturable, Aperture aperture, Point2D point, ConstructionFace face = null)
		{
			XYTransformable xYTransformable = new XYTransformable((IConnectable)aperturable, (Area)null);
			// The host's transformed origin is the start point that Distance is measured from,
			// unless the wall or mural branch replaces it.
			Point2D point2D = xYTransformable.Matrix.Transform(Point2D.Zero);
			// Both limits start at double.MaxValue, so a host that is not a wall, bevel or mural
			// never triggers a clamp in ClampToBounds.
			double maxValue = double.MaxValue;
			double maxValue2 = double.MaxValue;
			Point2D point2D2 = point;
			ConstructionFace constructionFace = aperture.BackAperturableFace;
			WindowAperture windowAperture = aperture as WindowAperture;
			if (windowAperture != null)
			{
				windowAperture.HandlePosition = WindowHandlePositions.NEW;
			}
			Wall wall = aperturable as Wall;
			if (wall != null)
			{
				maxValue2 = wall.Height;
			}

			RoofBevel roofBevel = aperturable as RoofBevel;
			if (roofBevel != null)
			{
				// A roof bevel measures along its wall's face, but its height limit is the
				// bounding height of the bevel's bottom face.
				wall = roofBevel.Wall;
				maxValue2 = roofBevel.BottomFace.Surface.MainRegion.Area.GetBounds().Height;

				if (windowAperture != null)
				{
					bool keepsNewHandlePosition = windowAperture is TopRoundedWindow || windowAperture is TopRoundedDoubleWindow || windowAperture is TopRoundedWindowEx || windowAperture is SemicircleWindow || windowAperture is TriangularWindow;
					if (!keepsNewHandlePosition)
					{
						windowAperture.HandlePosition = WindowHandlePositions.OLD;
					}
				}
			}

			Mural mural = aperturable as Mural;
			ConstructionFace constructionFace2 = null;
			if (wall != null)
			{
				// The second out face replaces the BackAperturableFace default that was read
				// earlier.
				wall.GetApertureFaces(out constructionFace2, out constructionFace);
				// A roof bevel always uses the wall's face, while a wall uses the caller's face if
				// one is given; AdjustAperturePosition passes null.
				ConstructionFace aperturableFace = ((roofBevel != null) ? constructionFace : (face ?? constructionFace));
				maxValue = aperturableFace.Length;
				point2D = aperturableFace.StartPoint;
				StreightLine2D streightLine2D = new StreightLine2D(point2D, aperturableFace.EndPoint);
				point2D2 = streightLine2D.Project(point);
				if (roofBevel != null)
				{
					double planDistance = streightLine2D.Distance(point);
					// The plan distance from the face line is turned into a distance along the
					// slope, and the aperture is then centred on it. For example, a plan distance
					// of 100 with an angle of π/6 (sin 0.5) gives 200, and a height of 60 gives a
					// MountingHeight of 170.
					aperture.MountingHeight = planDistance / Math.Sin(roofBevel.Angle) - aperture.Height / 2.0;
				}
			}
			if (mural != null)
			{
				maxValue = constructionFace.Length;
				// The mural's face points are run through its matrix, while the wall branch uses
				// the face points as they are.
				point2D = xYTransformable.Matrix.Transform(constructionFace.StartPoint);
				StreightLine2D streightLine2D2 = new StreightLine2D(point2D, xYTransformable.Matrix.Transform(constructionFace.EndPoint));
				point2D2 = streightLine2D2.Project(point);
				maxValue2 = mural.Height;
			}
			// A NaN radius marks a straight wall, and any other radius takes the arc-length path.
			if (wall != null && !double.IsNaN(wall.Radius))
			{
				Point2D arcCenterPoint = wall.GetArcCenterPoint();
				Vector2D other = new Vector2D(arcCenterPoint, point);
				double num2 = other.Length();
				// This is half the angle that the opening spans at the arc centre. With a width of
				// 100, a radius of 450 and a depth of 50, it is atan(0.1) ≈ 0.0997 rad, and
				// rotating back by it moves from the picked point to the opening's edge.
				double halfAngle = Math.Atan(aperture.Width / (2.0 * (wall.Radius + aperture.Depth)));
				Vector2D a2 = other.Rotate(0.0 - halfAngle);
				Vector2D o = new Vector2D(arcCenterPoint, point2D);
				double angle = a2.GetAngle(o);
				// The arc length from the face start is the radius times the angle between the two
				// vectors.
				num2 = wall.Radius * (double)angle;
				aperture.Distance = num2;
			}
			else
			{
				// The picked point becomes the opening's centre. A projection 300 from the face
				// start with a width of 80 gives a Distance of 260.
				aperture.Distance = point2D2.Distance(point2D) - aperture.Width / 2.0;
			}
			if (aperture.Level != null)
			{
				ApertureCommand.RegisterAperture(aperture);
			}
			// Clamping runs last so that it bounds the Distance and MountingHeight computed above.
			ClampToBounds(aperture, maxValue, maxValue2);
		}

		static void ClampToBounds(Aperture aperture, double maxWidth, double maxHeight)
		{
			int margin = 0;
			// With margin 0, a width of 600 on a 500 face shrinks to 500 at Distance 0. A width of
			// 100 at Distance 450 moves back to 400.
			if (aperture.Width > maxWidth - (double)(margin * 2))
			{
				aperture.Width = maxWidth - (double)(margin * 2);
				aperture.Distance = margin;
			}
			else
			{
				if (aperture.Distance < (double)margin)
				{
					aperture.Distance = margin;
				}
				if (aperture.Distance + aperture.Width > maxWidth - (double)margin)
				{
					aperture.Distance = maxWidth - aperture.Width - (double)margin;
				}
			}
			if (aperture is IDoor)
			{
				// A door that is too tall is cut to the limit and stands at height 0. Otherwise
				// its MountingHeight is kept between 0 and the limit minus its height.
				if (aperture.Height > maxHeight - (double)margin)
				{
					aperture.Height = maxHeight - (double)margin;
					aperture.MountingHeight = 0.0;
					return;
				}
				if (aperture.MountingHeight < 0.0)
				{
					aperture.MountingHeight = 0.0;
				}
				if (aperture.MountingHeight + aperture.Height > maxHeight - (double)margin)
				{
					aperture.MountingHeight = maxHeight - (double)margin - aperture.Height;
				}
				return;
			}
			if (aperture.Height > maxHeight - (double)(2 * margin))
			{
				aperture.Height = maxHeight - (double)(2 * margin);
				aperture.MountingHeight = margin;
			}
			if (aperture.MountingHeight < (double)margin)
			{
				aperture.MountingHeight = margin;
			}
			if (aperture is Hollow)
			{
				// Hollows keep 50 units clear below the top edge; a hollow too tall for that is
				// cut down so it still fits below the margin.
				margin = 50;
				if (aperture.Height > maxHeight - (double)margin)
				{
					aperture.Height = maxHeight - (double)margin;
				}
			}
			// Here margin is 50 for hollows and 0 for everything else.
			if (aperture.MountingHeight + aperture.Height > maxHeight - (double)margin)
			{
				aperture.MountingHeight = maxHeight - (double)margin - aperture.Height;
			}
		}
	}
}
