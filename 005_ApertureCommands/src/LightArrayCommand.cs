/*
 * Places copies of a template light room object at a list of 2D points. When more than one copy is
 * placed, or in chain mode, the new lights are grouped in a light container and selected. In chain
 * mode, built from the current light, the first point stands for the existing light and the other
 * copies are placed relative to it. The clones and their connectors are built on the first run and
 * cached, so later runs add the same objects.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal class LightArrayCommand : RoomCommandBase3
	{
		private List<Point2D> m_Positions;
		private RoomObject m_RoomObj;
		private bool m_RoundFinalShape;
		private IesLightMap m_IesMap;
		private bool m_DiffLightShapes;
		/// <summary>
		/// Passed unchanged to each AddRoomObjectCommand; it stays NaN unless the full constructor
		/// sets it.
		/// </summary>
		private double m_NewMountingHeight = double.NaN;
		private bool m_CreateNewLightContainer;
		bool m_InsertAsChain;
		private LightContainer m_LightContainer;
		/// <summary>
		/// Clones paired with their detached connectors, filled on the first run and reused
		/// afterwards.
		/// </summary>
		private List<Tuple<RoomObject, AbstractConnector>> m_AddingObjs;
		private double m_MountingHeight;

		public LightArrayCommand(string name, RoomObject roomObj, List<Point2D> positions, double mountingHeight = double.NaN)
			: base(name)
		{
			m_Positions = positions;
			m_RoomObj = roomObj;
			m_MountingHeight = mountingHeight;
		}

		public LightArrayCommand(string name, List<Point2D> positions)
			: base(name)
		{
			// Chain mode needs at least one point and a current light backed by a room object, and
			// that object becomes the template.
			if (positions.Count == 0 || !(Get.CurLight is RoomObjectLight))
			{
				throw new ArgumentException();
			}
			m_Positions = positions;
			m_InsertAsChain = true;
			m_RoomObj = ((RoomObjectLight)Get.CurLight).RoomObject;
		}

		public LightArrayCommand(string name, RoomObject roomObject, List<Point2D> shape, double height, double newMountingHeight, bool roundFinalShape, IesLightMap iesMap, bool differentLightShapes, bool createNewLightContainer = false)
			: this(name, roomObject, shape, height)
		{
			m_RoundFinalShape = roundFinalShape;
			m_IesMap = iesMap;
			m_NewMountingHeight = newMountingHeight;
			m_DiffLightShapes = differentLightShapes;
			m_CreateNewLightContainer = createNewLightContainer;
		}

		protected override Command DoCommand()
		{
			if (m_Positions == null || m_Positions.Count == 0)
			{
				return Command.DoNothing;
			}

			// Face to reselect at the end, taken only in ceiling view when the template sits on a
			// ceiling connector.
			ConstructionFace f = Get.UIManager.ViewMode == ViewModes.CEILING && m_RoomObj?.Connector is CeilingConnector ? Get.CurrentVisibleFace : null;

			UndoCumulativeCommand roomObjects = new UndoCumulativeCommand(this);
			List<Light> added = new List<Light>();
			List<Light> prevSelected = new List<Light>(Get.Document.Lights.Selected);
			Light prevCurrent = Get.CurLight;
			if (m_InsertAsChain && m_RoomObj != null)
			{
				m_MountingHeight = m_RoomObj.GlobalConnector.Location.Z;
			}

			if (double.IsNaN(m_MountingHeight))
			{
				// Without a given height, it comes from the middle point (index 2 of 5) minus the
				// template height.
				m_MountingHeight = CreateLightBase.GetMountingHeight(m_Positions[m_Positions.Count / 2], true) - m_RoomObj.Height;
			}

			// Added lights are read back from the document list, starting at its count before
			// adding.
			int startIndex = Get.Document.Lights.Count;
			Point2D prevLightPos = m_Positions[0];
			List<Point2D> doPositions = new List<Point2D>();
			doPositions.AddRange(m_Positions);
			if (m_InsertAsChain)
			{
				// Chain mode drops the first point, which belongs to the existing light.
				doPositions.RemoveAt(0);
			}

			if (m_AddingObjs is null)
			{
				m_AddingObjs = new List<Tuple<RoomObject, AbstractConnector>>();
				foreach (Point2D p in doPositions)
				{
					Point2D placingPoint = p;
					if (m_InsertAsChain)
					{
						// Chain points keep their offset from the first point, measured from the
						// template's connector, e.g. first (0,0), p (500,0) and connector
						// (2000,1000) give (2500,1000).
						placingPoint = (m_RoomObj.GlobalConnector.Location.ToPointXY() + new Vector2D(prevLightPos, p));
					}
					else
					{
						// Other points shift by half the width along −X and half the thickness
						// along −Y, e.g. width 200 and thickness 100 at (1000,500) give (900,450).
						placingPoint = placingPoint - m_RoomObj.Width / 2 * Vector2D.OrtX - m_RoomObj.Thickness / 2 * Vector2D.OrtY;
					}

					RoomObject newRoomObject = (RoomObject)m_RoomObj.DeepClone();

					newRoomObject.GlobalConnector.Location = new Point3D(placingPoint, m_MountingHeight);
					// A copy of the template connector is attached briefly so its location can be
					// set from the clone's location, then detached and passed separately to
					// AddRoomObjectCommand.
					AbstractConnector ac = m_RoomObj.Connector.Copy();
					newRoomObject.Connector = ac;
					ac.Location = newRoomObject.Location;
					newRoomObject.Connector = null;
					m_AddingObjs.Add(new Tuple<RoomObject, AbstractConnector>(newRoomObject, ac));
				}
			}

			bool visibleOnCeiling = Get.CurRoom.Ceil.Visible;

			foreach (Tuple<RoomObject, AbstractConnector> tuple in m_AddingObjs)
			{
				// Clones are hidden while the room's ceiling is not visible.
				if (!visibleOnCeiling)
				{
					tuple.Item1.Visible = false;
				}
				roomObjects.Insert(new AddRoomObjectCommand(tuple.Item1, tuple.Item2, m_NewMountingHeight, m_RoundFinalShape, m_IesMap, m_DiffLightShapes, m_CreateNewLightContainer).InvokeWithUndo(true));
			}
			if (m_Positions.Count > 1 || m_InsertAsChain)
			{
				if (m_InsertAsChain)
				{
					// In chain mode the existing light joins the group, and is first taken out of
					// its previous container.
					added.Add(m_RoomObj.GetRoomObjectLight());
					roomObjects.Add(new AssignLightContainerCommand(prevCurrent, null));
				}
				for (int i = 0; i < doPositions.Count; ++i)
				{
					added.Add(Get.Document.Lights[startIndex + i]);
				}
				// The container is created once and refilled with the new light list on later
				// runs.
				if (m_LightContainer is null)
				{
					m_LightContainer = new SimpleChainLightContainer(added);
				}
				else
				{
					m_LightContainer.SetLights(added);
				}
				Get.Document.LightContainers.Add(m_LightContainer);
				roomObjects.Insert(new SelectLightsCommand(added).InvokeWithUndo(true));
			}

			roomObjects.Add(new SelectLightsCommand(prevSelected));
			if (f != null)
			{
				roomObjects.Add(new SelectFaceCommand2(f).InvokeWithUndo(true));
				roomObjects.Add(new SelectFaceCommand2(f));
			}

			return roomObjects;
		}
	}
}
