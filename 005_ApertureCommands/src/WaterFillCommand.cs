/*
 * Fills a free hollow with a flat water surface at a given height and places it as a room object
 * attached to the hollow's construction. DoCommand builds a single-sided mesh from the hollow's
 * ground shape, adds it, sets its height, aligns it over the hollow and maps its texture. It then
 * removes one older free-connected object on the same construction, and all steps are collected in
 * one undo cumulative command.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
	/// <summary>
	/// Fill the specified hollow with water
	/// </summary>
	public class WaterFillCommand : RoomCommandBase3
	{
		readonly FreeHollow m_Hollow;
		readonly double m_Height;
		/// <summary>
		/// Values above 0 are forced as the water object's ID; other values leave the ID as
		/// assigned.
		/// </summary>
		readonly int m_ObjID = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="hollow">Hollow to be filled</param>
		/// <param name="height">Water height</param>
		/// <param name="objID">ID of water object. If less than 1 a new ID will be generated</param>
		public WaterFillCommand(FreeHollow hollow, double height, int objID = -1)
			: base(CommandsStrings.FILL_WITH_WATER)
		{
			if (hollow == null)
				throw new System.ArgumentNullException("hollow");
			if (double.IsNaN(height))
				throw new ArgumentException("m_point");

			m_Hollow = hollow;
			m_Height = height;
			m_ObjID = objID;
		}

		protected override Command DoCommand()
		{
			Area shape = m_Hollow.ShapeOnGround.Clone();
			// The comparison with false catches both a null and an empty shape, either of which
			// gives DoNothing.
			if (shape?.IsEmpty() != false)
			{
				return DoNothing;
			}

			Plane plane = new Plane(new Point3D(Priteza.Geom2D.Point2D.Zero, m_Height), Vector3D.OrtX, Vector3D.OrtY, true);
			IndexedFaceSet waterObj = new IndexedFaceSet();
			waterObj.AddShape(shape, plane, true, 1);
			waterObj.AllowDoubleSide = false;

			// World box of the mesh; its center is the XY target for the move after adding.
			BoundingBox boundBox = waterObj.GetBoundingBox(IdentityTransform.Instance);

			RoomObject waterRO = new RoomObject(new MaterialObejct3D(Priteza.Datamodel.ExternalManagment.ExternalManagers.MaterialManager.GetAssociativeMaterial(Priteza.Datamodel.Materials.MaterialAssociation.Water), waterObj), null);
			if (m_ObjID > 0)
				waterRO.SetID_(m_ObjID);

			UndoCumulativeCommand cr = new UndoCumulativeCommand(this);
			cr.Insert(new ApertureSelectCommand2(m_Hollow).InvokeWithUndo(true));
			FreeObjectConnector cn = new FreeObjectConnector(Vector3D.OrtX, Vector3D.OrtY, Vector3D.OrtZ) { ParentObject = m_Hollow.HollowFace.Construction };
			cr.Insert(new AddRoomObjectCommand(waterRO, cn, false, null).InvokeWithUndo(true));

			// Name is set after the object is added and includes its ID.
			waterRO.Name = string.Concat(FrameworkStrings.MATERIAL_TEMPLATE_WATER, " ", waterRO.ID);
			
			cr.Insert(new SetMountingHeightCommand("!", waterRO, m_Height, true, true).InvokeWithUndo(true));
			// Shifts the object so its footprint center matches the mesh box center, e.g. a
			// footprint centered at (0,0) and a box center of (400,300) give a move of (400,300).
			Vector2D moveXY = new Vector2D(waterRO.GetShapeOnGround().GetBounds().Center, boundBox.CenterPoint.ToPointXY());
			cr.Insert(new TranslateElementsCommand(FrameworkStrings.SET_DISTANCE, new System.Collections.Generic.List<RoomElement> { waterRO }, new Vector3D(moveXY, 0), WorkModes.Move, false).InvokeWithUndo(true));

			cr.Insert(new ApplyUvwBoxMappingCommand(waterRO.Object3D, waterRO.Width, waterRO.Thickness, waterRO.Height,
				waterRO.Connector.RotationX, waterRO.Connector.RotationY, waterRO.Connector.RotationZ, 0, 0, 0).InvokeWithUndo(true));

			foreach (RoomObject obj in EffectiveRoom.RoomObjects)
			{
				// Removes only the first other non-sanitary object with a free connector on the
				// same construction, so at most one such object goes per fill.
				if (obj == waterRO || obj.SanitaryObject != null)
				{
					continue;
				}

				if (!(obj.Connector is FreeObjectConnector connector) || connector.ParentObject != m_Hollow.HollowFace.Construction)
				{
					continue;
				}

				cr.Insert(new RemoveRoomObjectCommand(obj).InvokeWithUndo(true));
				break;
			}

			return cr;
		}
	}
}
