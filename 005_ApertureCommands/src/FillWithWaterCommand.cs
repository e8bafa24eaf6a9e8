/*
 * Creates a flat water surface inside a room object at a picked point and adds it to the scene as
 * one undoable step. The room object's horizontal cross-section at the point's height becomes a
 * one-sided face set with the water template material. That face set is added as a new object
 * attached to the original. It is then raised to the point's Z, moved into place and given box UV
 * mapping, and finally grouped with the original. Every step goes into a single cumulative undo
 * command.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
	public class FillWithWaterCommand : RoomCommandBase3
	{
		private readonly RoomObject m_roomObject;
		private readonly Point3D m_point;

		public FillWithWaterCommand(RoomObject roomObject, Point3D point) : base(CommandsStrings.FILL_WITH_WATER)
		{
			if (roomObject == null)
			{
				throw new ArgumentNullException("roomObject");
			}
			if (point.IsNaN())
			{
				throw new ArgumentException("m_point");
			}
			m_roomObject = roomObject;
			m_point = point;
		}

		protected override Command DoCommand()
		{
			Plane plane = new Plane(m_point, Vector3D.OrtX, Vector3D.OrtY, true);
			Area area = SanitaryUtils.CalculateHorizontalIntersection(m_roomObject, m_point);
			// If there is no cross-section, the command returns before anything is created or
			// recorded.
			if (area == null || area.IsEmpty())
			{
				return Command.DoNothing;
			}
			IndexedFaceSet indexedFaceSet = new IndexedFaceSet();
			indexedFaceSet.AddShape(area, plane, true, 1.0);
			indexedFaceSet.AllowDoubleSide = false;
			BoundingBox boundingBox = indexedFaceSet.GetBoundingBox(IdentityTransform.Instance);
			RoomObject roomObject = new RoomObject(new MaterialObejct3D(MaterialManager.GetAssociativeMaterial(MaterialAssociation.WaterTemplate), indexedFaceSet), null);
			UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
			undoCumulativeCommand.Insert(new PointerSelectCommand(m_roomObject).InvokeWithUndo(value: true));
			FreeObjectConnector connector = new FreeObjectConnector(Vector3D.OrtX, Vector3D.OrtY, Vector3D.OrtZ)
			{
				ParentObject = m_roomObject
			};
			undoCumulativeCommand.Insert(new AddRoomObjectCommand(roomObject, connector, false, null).InvokeWithUndo(value: true));
			roomObject.Name = FrameworkStrings.MATERIAL_TEMPLATE_WATER + " " + roomObject.ID;
			undoCumulativeCommand.Insert(new SetMountingHeightCommand("!", WorkModes.Object3D, m_point.Z, true).InvokeWithUndo(value: true));
			// This is the offset from the new object's ground outline centre to the
			// cross-section's centre. For example, an outline centred at (0,0) and a box centred
			// at (2,3) give a move of (2,3,0).
			Vector2D vector2D = new Vector2D(roomObject.GetShapeOnGround().GetBounds().Center, boundingBox.CenterPoint.ToPointXY());
			undoCumulativeCommand.Insert(new TranslateElementsCommand(FrameworkStrings.SET_DISTANCE, new System.Collections.Generic.List<RoomElement> { roomObject }, new Vector3D(vector2D, 0.0), WorkModes.Object3D, false).InvokeWithUndo(value: true));
			undoCumulativeCommand.Insert(new ApplyUvwBoxMappingCommand(roomObject.Object3D, roomObject.Width, roomObject.Thickness, roomObject.Height, roomObject.Connector.RotationX, roomObject.Connector.RotationY, roomObject.Connector.RotationZ, 0.0, 0.0, 0.0).InvokeWithUndo(value: true));
			// A release-water command runs only when the original already belongs to a group, and
			// it is recorded only if it returned a real command.
			if (m_roomObject.Group != null)
			{
				Command command = new ReleaseWaterCommand(m_roomObject).InvokeWithUndo(value: true);
				if (command != null && command != Command.DoNothing)
				{
					undoCumulativeCommand.Insert(command);
				}
			}
			// The group is read again after the release step. The new object joins an existing
			// group, or a new group is made from both objects.
			GroupObject group = m_roomObject.Group;
			if (group != null)
			{
				undoCumulativeCommand.Insert(new MoveRoomObjectToGroupCommand(roomObject, group).InvokeWithUndo(value: true));
			}
			else
			{
				System.Collections.Generic.List<RoomElement> objs = new System.Collections.Generic.List<RoomElement> { m_roomObject, roomObject };
				undoCumulativeCommand.Insert(new CreateGroupCommand(objs, null).InvokeWithUndo(value: true));
			}
			// UpdateCutOut runs directly, while the CutOutFillingCommand is added to the
			// cumulative command without being invoked here.
			if (m_roomObject.CutOutFillingInMurals)
			{
				m_roomObject.UpdateCutOut();
				undoCumulativeCommand.Add(new CutOutFillingCommand("!", m_roomObject, true));
			}
			return undoCumulativeCommand;
		}
	}
}
