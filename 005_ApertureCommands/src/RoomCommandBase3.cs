/*
 * Base class for room-object commands, built on PlacementCommand. It offers a static selection
 * event, a search for water connections that belong to a shower armature, and a helper that moves
 * such objects onto a connector. RemoveRoomObjectCommand uses CollectWaterTargets to find objects
 * to remove along with an armature.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Connectors;

namespace ApertureCommands
{
	public abstract class RoomCommandBase3 : PlacementCommand
	{
		public delegate void RoomObjectSelectedHandler(RoomObject newObject);

		/// <summary>
		/// Static, so subscribers hear selections raised by any command instance.
		/// </summary>
		public static event RoomObjectSelectedHandler RoomObjectSelected;

		protected RoomCommandBase3(string descr) : 
			base(descr)
		{    }

		protected void RaiseRoomObjectSelected(RoomObject roomObject)
		{
			if (RoomObjectSelected != null)
			{
				RoomObjectSelected(roomObject);
			}
		}

		/// <summary>
		/// Returns an empty list when the user setting is off, either argument is null, the object
		/// has no sanitary object, or it is not a shower armature.
		/// </summary>
		protected List<RoomObject> CollectWaterTargets(RoomObject roomObject, List<RoomObject> roomObjects)
		{
			List<RoomObject> list = new List<RoomObject>();
			if (!Get.PritezaSettings.CurrentUserSettings.CreateWaterInObjectForShowerArmature)
			{
				return list;
			}
			if (roomObject == null || roomObjects == null)
			{
				return list;
			}
			if (roomObject?.SanitaryObject == null)
			{
				return list;
			}
			if (roomObject.SanitaryObject.GetObjectType().SubCategory.Type == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.ArmatureShower)
			{
				foreach (RoomObject candidate in roomObjects)
				{
					// Only ungrouped sanitary objects other than the armature itself are tested.
					if (candidate != roomObject && candidate.SanitaryObject != null && candidate.Group == null)
					{
						Priteza.Datamodel.Architect.SanitaryObjects.SanitaryObjectType objectType = candidate.SanitaryObject.GetObjectType();
						// The candidate must lie fully inside the armature's vertical span; for
						// example, an armature at 1000 with height 300 accepts a candidate at 1200
						// with height 50, since 1250 <= 1300.
						if (objectType != null && objectType.SubCategory.Type == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.WaterConnections && candidate.GlobalMountingHeight >= roomObject.GlobalMountingHeight && candidate.GlobalMountingHeight + candidate.Height <= roomObject.GlobalMountingHeight + roomObject.Height)
						{
							Point2D waterPoint = candidate.GlobalConnector.Location.ToPointXY();
							Point2D armaturePoint = roomObject.GlobalConnector.Location.ToPointXY();
							// Squared distances are compared, so the candidate must lie within one
							// armature width of it in plan.
							if (waterPoint.DistanceSqr(armaturePoint) <= roomObject.Width * roomObject.Width && roomObject.Connector != null)
							{
								Vector2D armatureAxis = roomObject.GetMatrix2D().Transform(Vector2D.OrtX);
								// A positive dot product with the armature's transformed X axis
								// keeps only candidates on that side of it.
								if (new Vector2D(armaturePoint, waterPoint) * armatureAxis > 0.0)
								{
									list.Add(candidate);
								}
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Each object gets a copy of the shower's connector and its angle, then keeps its plan
		/// offset and height difference from the connector point, measured in the connector's local
		/// frame.
		/// </summary>
		protected void PlaceObjectsAtConnector(RoomObject shower, AbstractConnector connector, List<RoomObject> objects)
		{
			bool supportLocation = connector.SupportLocation;
			bool supportRotation = connector.SupportRotation;
			// Location and rotation support are switched off during the move and restored
			// afterwards from their saved flags.
			connector.SupportLocation = false;
			connector.SupportRotation = false;
			connector.CalculateTransformXY().Transform(connector.Location.ToPointXY());
			Point3D location = connector.Matrix.Transform(connector.Location);
			Point3D location2 = shower.GlobalConnector.Location;
			foreach (RoomObject item in objects)
			{
				Point3D location3 = item.GlobalConnector.Location;
				Vector2D vector = new Vector2D(location.ToPointXY(), location3.ToPointXY());
				Vector3D vector2 = new Vector3D(vector, 0.0);
				item.Connector = shower.Connector.Copy();
				item.Angle = shower.Angle;
				Vector3D vector3D = (location3.Z - location.Z) * Vector3D.OrtZ;
				// The plan offset is turned back into the connector's local coordinates before
				// being added to the shower's location.
				Vector3D vector3D2 = connector.Matrix.Inverse.Transform(vector2);
				item.Location = shower.Location + vector3D2 + vector3D;
				ChangeManager.Invalidate(item, ChangeAspect.Connector);
			}
			connector.SupportLocation = supportLocation;
			connector.SupportRotation = supportRotation;
		}
	}

}
