/*
 * Creates a sanitary mural from a contour at the current room object and groups the mural with
 * that object. The mural copies the object's connector, location and angle, shifted by the
 * contour's lower bound plus margin. It is then added to the room and made current. Undo steps for
 * removal, grouping, renaming and cutting out fillings go into one cumulative command, and the
 * mural's own parameters and parent link are set last.
 */
using DralaVan;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Connectors;
using System;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class CreateSanitaryMuralCommand : Command
	{
		private readonly Area contour;
		private readonly double height;
		private readonly double margin;
		private readonly double thickness;
		private readonly bool option;

		public CreateSanitaryMuralCommand(Area contour, double margin, double height, double thickness, bool option)
			: base("Create sani mural direct command")
		{
			this.contour = contour;
			this.height = height;
			this.margin = margin;
			this.thickness = thickness;
			this.option = option;
		}

		protected override Command DoCommand()
		{
			CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
			// An empty contour creates nothing, and the cumulative command built above is dropped.
			if (contour.IsEmpty())
			{
				return DoNothing;
			}
			Area area = contour.Clone();
			Mural curMural = Get.CurMural;
			FreeMural freeMural = new SanitaryMural(area);
			RectangularShape rectangularShape = (RectangularShape)area.GetBounds();
			// The offsets are the bounding-box minimum plus margin; bounds starting at (100, 50)
			// with margin 10 give 110 and 60.
			double offsetX = rectangularShape.MinX + margin;
			double offsetY = rectangularShape.MinY + margin;
			freeMural.Connector = Get.CurRoomObject.Connector.Copy();
			freeMural.Location = Get.CurRoomObject.Location;
			freeMural.Angle = Get.CurRoomObject.Angle;
			double shiftY = -offsetY;
			double shiftX = -offsetX;
			// The angle is in degrees. Both unit axes are turned by pi and then multiplied by the
			// negated offsets, so the two signs cancel and shift is (offsetX, offsetY) rotated by
			// the object's angle. At angle 0 and with the example above, DistanceX drops by 110
			// and DistanceY drops by 60.
			double angle = Get.CurRoomObject.Angle * Math.PI / 180.0;
			Vector2D shiftVectorY = Vector2D.OrtY.Rotate(Math.PI);
			shiftVectorY.Normalize();
			shiftVectorY = shiftVectorY.Rotate(angle) * shiftY;
			Vector2D shiftVectorX = Vector2D.OrtX.Rotate(Math.PI);
			shiftVectorX.Normalize();
			shiftVectorX = shiftVectorX.Rotate(angle) * shiftX;
			Vector2D shift = shiftVectorX + shiftVectorY;
			freeMural.DistanceX -= shift.X;
			freeMural.DistanceY -= shift.Y;
			// The object's mounting height is folded into the mural's height, and the mural's own
			// mounting height is set to zero.
			freeMural.Height = height + Get.CurRoomObject.GlobalMountingHeight;
			freeMural.GlobalMountingHeight = 0.0;
			MaterialsHelper.SetMuralDefaultSurfaceMaterial(freeMural);
			Get.CurRoom.Murals.Add(freeMural);
			Get.CurRoom.Murals.Current = freeMural;
			Enumerator.RegisterNewInstance(freeMural);
			ChangeManager.Invalidate(freeMural, ChangeAspect.AllSANI);
			Get.CurRoom.SetParentFaceAsCurrent(freeMural);
			cumulativeCommand.Insert(new MuralRemoveCommand(this, freeMural, curMural));
			// Get.CurMural is expected to be the sanitary mural added above at this point.
			SanitaryMural sanitaryMural = (SanitaryMural)Get.CurMural;
			sanitaryMural.CorrectMuralSize = true;
			sanitaryMural.MaxAdjoiningDistance = 300.0;
			RoomElementCollection roomElementCollection = new RoomElementCollection { sanitaryMural, Get.CurRoomObject };
			if (Get.CurRoomObject.Group != null)
			{
				// The child count is read before the mural is added. A group with exactly one
				// child gets no AddGroupToRoomCommand, and any other count gets one.
				bool addGroup = Get.CurRoomObject.Group.Children.Count != 1;
				Get.CurRoomObject.Group.Add(sanitaryMural);
				if (addGroup)
				{
					cumulativeCommand.Insert(new AddGroupToRoomCommand(roomElementCollection).Perform());
				}
			}
			else
			{
				cumulativeCommand.Insert(new CreateGroupCommand(roomElementCollection, null).Perform());
			}
			// Element 0 is the sanitary mural, so its group, existing or newly created, is named
			// with the label followed by the group ID.
			cumulativeCommand.Insert(new RenameCommand(roomElementCollection[0].Group, $"{CommandsStrings.SANI_MURAL_GROUP} {roomElementCollection[0].Group.ID}").Perform());
			cumulativeCommand.Insert(new CutOutFillingCommand("!", true).Run());
			sanitaryMural.SetParameters(margin, height, thickness, option);
			sanitaryMural.SanitaryImmurementParent = Get.CurRoomObject;
			return cumulativeCommand;
		}
	}
}
