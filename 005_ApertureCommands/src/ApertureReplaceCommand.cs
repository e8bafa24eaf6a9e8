/*
 * Replaces the currently selected aperture with a given one. When type and area match, it edits in
 * place. Otherwise it removes the old aperture and creates the new one at the same spot on the
 * same parent. The in-place path returns a new ApertureReplaceCommand holding a clone of the old
 * state. The other path returns a CumulativeCommand made of the remove and create commands. Both
 * paths finish by carrying over DIN door hinge and opening directions and rebuilding the new
 * aperture's geometry.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class ApertureReplaceCommand : ApertureCommand
	{
		private readonly Aperture newAperture;

		public ApertureReplaceCommand(string description, Aperture newAperture)
			: base(description)
		{
			this.newAperture = newAperture;
		}

		protected override Command DoCommand()
		{
			Aperture curAperture = Get.CurAperture;
			if (curAperture == null)
			{
				return Command.DoNothing;
			}
			ConstructionFace constructionFace = curAperture.BackAperturableFace ?? curAperture.FrontAperturableFace;
			// Refuses the replacement when the old aperture sits on an arc face and the new type
			// can't be placed on arcs.
			if (constructionFace != null && constructionFace.Shape is Priteza.Geom2D.Shapes.Arc2D && !ApertureUtilities.CanPlaceOnArc(newAperture.Type))
			{
				return Command.DoNothing;
			}
			ApertureTypes type = curAperture.Type;
			double oldArea = curAperture.Shape.CalculateArea();
			double newArea = newAperture.Shape.CalculateArea();
			// Areas are compared as absolute values with a tolerance of 1.0. For example, 10000
			// against 10000.5 counts as unchanged, and 10000 against 9800 counts as changed.
			bool shapeChanged = System.Math.Abs(System.Math.Abs(oldArea) - System.Math.Abs(newArea)) > 1.0;
			System.ICloneable cloneable = curAperture as System.ICloneable;
			bool replaceInPlace = type == newAperture.Type && !shapeChanged && cloneable != null;
			ConstructiveAperture oldConstructive = curAperture as ConstructiveAperture;
			ConstructiveAperture newConstructive = newAperture as ConstructiveAperture;
			// Two constructive apertures with different names always go through remove and create,
			// even when type and area match.
			if (oldConstructive != null && newConstructive != null && oldConstructive.Name != newConstructive.Name)
			{
				replaceInPlace = false;
			}
			IAperturable owner = curAperture.Owner;
			bool onDormer = curAperture.Parent is Priteza.Datamodel.Architect.RoofDormers.RoofDormer;
			Command result;
			if (replaceInPlace)
			{
				// The clone is taken before curAperture is modified, so it holds the state to
				// restore, including the original corner flags.
				Aperture clone = (Aperture)cloneable.Clone();
				clone.EnabledLeftCorner = curAperture.EnabledLeftCorner;
				clone.EnabledRightCorner = curAperture.EnabledRightCorner;
				// newAperture takes curAperture's base plane, shape, parameters, distance and
				// mounting height. curAperture then takes newAperture's corner flags and opening
				// direction, so the aperture in the model keeps its identity.
				newAperture.SetForcedParams(curAperture.BasePlane, curAperture.Shape);
				newAperture.CopyParameters(curAperture);
				curAperture.EnabledLeftCorner = newAperture.EnabledLeftCorner;
				curAperture.EnabledRightCorner = newAperture.EnabledRightCorner;
				newAperture.Distance = curAperture.Distance;
				newAperture.MountingHeight = curAperture.MountingHeight;
				StandardAperture standardAperture = newAperture as StandardAperture;
				if (standardAperture != null)
				{
					((StandardAperture)(object)curAperture).OpeningDirection = standardAperture.OpeningDirection;
				}
				ConstructiveAperture constructive = newAperture as ConstructiveAperture;
				if (constructive != null)
				{
					((ConstructiveAperture)(object)curAperture).OpeningDirection = constructive.OpeningDirection;
				}
				ChangeManager.Invalidate((object)curAperture, ChangeAspect.All);
				ChangeManager.Invalidate((object)curAperture, ChangeAspect.Geometry);
				ChangeManager.Invalidate((object)curAperture.Owner, ChangeAspect.All);
				// replaceInPlace is always true inside this branch, so the returned command always
				// holds the clone.
				result = new ApertureReplaceCommand(base.Description, replaceInPlace ? clone : curAperture);
			}
			else
			{
				CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
				Priteza.Geom2D.Shapes.Rectangle2D bounds = curAperture.ShapeOnGround.GetBounds();
				// Without a base plane, or on a ceiling or roof bevel, the point is the center of
				// the ground bounds. Otherwise it is the aperture's midpoint along the base plane.
				// Example: base point (0,0), OrtX (1,0), Distance 120, Width 80 give (160,0).
				Priteza.Geom2D.Point2D placementPoint = ((curAperture.BasePlane == null || curAperture.Owner is RoomCeil || curAperture.Owner is RoofBevel) ? bounds.Center : (curAperture.BasePlane.BasePoint + (curAperture.Distance + curAperture.Width / 2.0) * curAperture.BasePlane.OrtX).ToPointXY());
				IAperturable aperturable = curAperture.Parent as IAperturable ?? CreateApertureCommand2.FindAperturableAtPoint(CurrentLevel, placementPoint);
				// The aperturable must be the same object as the old aperture's parent. If not,
				// the bounds center is tried, and the command does nothing if that also fails.
				if (aperturable == null || (object)aperturable != (object)curAperture.Parent)
				{
					placementPoint = bounds.Center;
					aperturable = CreateApertureCommand2.FindAperturableAtPoint(CurrentLevel, placementPoint);
					if (aperturable == null || (object)aperturable != (object)curAperture.Parent)
					{
						return Command.DoNothing;
					}
				}
				// The old aperture is removed first, and its command is inserted ahead of the
				// create command.
				Command removeCommand = new RemoveApertureCommand(curAperture).Execute();
				cumulativeCommand.Insert(removeCommand);
				Priteza.Geom2D.Shapes.Area shape = newAperture.Shape;
				// Clears the base plane and shape forced by any earlier placement, then restores
				// the new aperture's own shape.
				newAperture.SetForcedParams(null, null);
				newAperture.SetShape(shape);
				newAperture._SetDistance(curAperture.Distance);
				if (onDormer)
				{
					newAperture.Width = curAperture.Width;
					newAperture.Height = curAperture.Height;
					newAperture.MountingHeight = curAperture.MountingHeight;
					newAperture.Depth = curAperture.Depth;
					Priteza.Geom2D.Shapes.Rectangle2D newBounds = newAperture.Shape.GetBounds();
					Priteza.Geom2D.Shapes.Rectangle2D oldBounds = curAperture.Shape.GetBounds();
					// Scales the new shape to the old bounding box, then moves it to the old
					// minimum corner. Example: new bounds 100x200 and old bounds 80x150 scale by
					// 0.8 and 0.75. Constructive apertures are also shifted by their Distance.
					newAperture.Shape.Scale(oldBounds.Width / newBounds.Width, oldBounds.Height / newBounds.Height);
					newAperture.Shape.Normalize();
					newAperture.Shape.Translate(oldBounds.MinX, oldBounds.MinY);
					if (newAperture is ConstructiveAperture)
					{
						newAperture.Shape.Translate(newAperture.Distance, 0.0);
					}
					cumulativeCommand.Insert(new CreateRoofDormerApertureCommand(newAperture, new Priteza.Geom2D.Shapes.Area((Priteza.Geom2D.Shapes.Shape)newAperture.Shape)).Execute());
				}
				else
				{
					Command createCommand = new CreateApertureCommand2(newAperture, owner, placementPoint, true, true).Execute();
					cumulativeCommand.Insert(createCommand);
				}
				ChangeManager.Invalidate((object)curAperture, ChangeAspect.Geometry | ChangeAspect.Hierarchy);
				ChangeManager.Invalidate((object)curAperture, ChangeAspect.Geometry);
				ChangeManager.Invalidate((object)newAperture, ChangeAspect.Hierarchy);
				result = cumulativeCommand;
			}
			// Only when both the old and new types are DIN door models do the hinge and opening
			// directions carry over to the new aperture.
			if (AreDinDoorTypes(type, newAperture.Type))
			{
				((StandardAperture)(object)newAperture).HingesDirection = ((StandardAperture)(object)curAperture).HingesDirection;
				((StandardAperture)(object)newAperture).OpeningDirection = ((StandardAperture)(object)curAperture).OpeningDirection;
			}
			newAperture.ConstructGeometry();
			if (newAperture.Owner != null)
			{
				ChangeManager.Invalidate((object)newAperture.Owner, ChangeAspect.All);
			}
			return result;
		}

		/// <summary>
		/// True only when both types are among DIN door models 1, 8, 9, 10, 11 and 12.
		/// </summary>
		private bool AreDinDoorTypes(ApertureTypes oldType, ApertureTypes newType)
		{
			if (oldType == ApertureTypes.DIN_Doors_Model_1 || oldType == ApertureTypes.DIN_Doors_Model_8 || oldType == ApertureTypes.DIN_Doors_Model_9 || oldType == ApertureTypes.DIN_Doors_Model_10 || oldType == ApertureTypes.DIN_Doors_Model_11 || oldType == ApertureTypes.DIN_Doors_Model_12)
			{
				if (newType == ApertureTypes.DIN_Doors_Model_1 || newType == ApertureTypes.DIN_Doors_Model_8 || newType == ApertureTypes.DIN_Doors_Model_9 || newType == ApertureTypes.DIN_Doors_Model_10 || newType == ApertureTypes.DIN_Doors_Model_11 || newType == ApertureTypes.DIN_Doors_Model_12)
				{
					return true;
				}
				return false;
			}
			return false;
		}
	}
}
