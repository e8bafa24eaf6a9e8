/*
 * Swaps sanitary objects in the effective room for counterparts taken from an AccessorySet and
 * keeps each replacement where the old one stood. DoCommand gathers the targets: either the single
 * object given to the constructor, or every room object that has a sanitary object whose
 * subcategory the set supports. It then asks GetAccessory for a counterpart, chosen by rules that
 * differ per subcategory. Each swap runs as a ChangeObjectVariationCommand, optionally with a
 * drainer shift before it and a translation after it, and all of them go into one undo cumulative
 * command. ChangedObjects and PlacedObjects hold the old and new objects of the last run in
 * matching order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	/// <summary>
	/// Represents a command that radicaly change sanitary object that are compatible with a given SanitarySetObject.
	/// </summary>
	internal class AccessoryChangeCommand : RoomCommandBase3
	{
		/// <summary>
		/// Source of replacement candidates, queried by subcategory in GetAccessory.
		/// </summary>
		private readonly AccessorySet m_SetObject;
		/// <summary>
		/// When non-null, only this object is considered for replacement; otherwise DoCommand scans
		/// every room object.
		/// </summary>
		private RoomObject m_RoomObject;

		/// <summary>
		/// Initializes the command with a sanitary set object.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="setObject"></param>
		public AccessoryChangeCommand(string name, AccessorySet setObject)
			: base(name)
		{
			m_SetObject = setObject;
			ChangedObjects = new List<RoomObject>();
			PlacedObjects = new List<RoomObject>();
		}

		/// <summary>
		/// Initializes the command with a sanitary set object and optionaly the RoomObject that should be replaced.
		/// </summary>
		/// <param name="setObject"></param>
		/// <param name="roomObject"></param>
		public AccessoryChangeCommand(AccessorySet setObject, RoomObject roomObject)
			: this("Change accessory", setObject)
		{
			m_RoomObject = roomObject;
		}

		/// <summary>
		/// Objects replaced in the last run; entry i pairs with entry i of PlacedObjects.
		/// </summary>
		public List<RoomObject> ChangedObjects { get; }

		public List<RoomObject> PlacedObjects { get; }

		protected override Command DoCommand()
		{
			// Cleared first so that a repeated run reports only its own swaps.
			ChangedObjects.Clear();
			PlacedObjects.Clear();

			List<SanitarySubCategoryTypes> supportedTypes = AccessorySet.GetSupportedTypes();
			List<RoomObject> roomObjects = new List<RoomObject>();
			UndoCumulativeCommand undoCmd = new UndoCumulativeCommand(this);
			if (m_RoomObject != null)
			{
				roomObjects.Add(m_RoomObject);
			}
			else
			{
				foreach (RoomObject roomObject in EffectiveRoom.RoomObjects)
				{
					if (roomObject.SanitaryObject != null)
					{
						SanitarySubCategoryTypes type = SanitaryCategoryResolver.GetSubCategory(roomObject);
						if (supportedTypes.Contains(type))
						{
							roomObjects.Add(roomObject);
						}
					}
				}
			}

			foreach (RoomObject curRoomObj in roomObjects)
			{
				ISanitary accessory = this.GetAccessory(curRoomObj);
				// Skips objects with no counterpart and those whose counterpart has the same
				// object ID, so nothing is replaced by itself.
				if (accessory != null && !curRoomObj.SanitaryObject.EqualsObjectID(accessory))
				{
					// Anchor point is the connector location shifted by half the width along the
					// connector's local X axis, e.g. width 600 gives 300 along that axis; the same
					// point of the new object is compared with it below.
					Point3D pointCenterConnectorRoomObj = curRoomObj.GlobalConnector.Location + curRoomObj.Connector.Matrix.Transform(new Vector3D(curRoomObj.Width / 2, 0, 0));
					RoomObject newRoomObject = new RoomObject(accessory, true);

					// A sink whose replacement is not more than three times as thick as wide takes
					// an overlapping drainer with it: the drainer's Y distance grows by the
					// thickness change (e.g. 450 to 500 adds 50), and the default wall-depth
					// correction below is then skipped.
					bool defaultWallDist = true;
					if ( SanitaryCategoryResolver.GetSubCategory(curRoomObj) == SanitarySubCategoryTypes.Sink &&
						 !(newRoomObject.Thickness / newRoomObject.Width > 3)
					   ) 
					{
						RoomObject sink = SetAccessoryToPossoir(curRoomObj);
						if (sink != null)
						{
							double thicknessDelta = newRoomObject.Thickness - curRoomObj.Thickness;
							undoCmd.Insert(new SetUserDistanceYCommand("!", sink, sink.DistanceY + thicknessDelta, false).PerformInRoom(EffectiveRoom));
							defaultWallDist = false;
						}
					}

					// The new object's connector position is read only after this swap has run.
					undoCmd.Insert(new ChangeObjectVariationCommand("!", curRoomObj, newRoomObject).PerformInRoom(EffectiveRoom));

					Point3D newPointCenterConnectorRoomObj = newRoomObject.GlobalConnector.Location + newRoomObject.Connector.Matrix.Transform(new Vector3D(newRoomObject.Width / 2, 0, 0));
					// z is the difference of the two default wall distances; differences of 1 or
					// less are ignored, and larger ones are applied along the new connector's Y
					// axis.
					double z = defaultWallDist ? newRoomObject.GetDefaultWallDistance() - curRoomObj.GetDefaultWallDistance() : 0;
					Vector3D defaultWallDepth = Math.Abs(z) > 1 ? newRoomObject.Connector.Matrix.Transform(new Vector3D(0, z, 0)) : Vector3D.Zero;
					// Movement runs from the new anchor back to the old one, so the replacement
					// ends at the old position plus any depth correction.
					Vector3D movement = new Vector3D(newPointCenterConnectorRoomObj, pointCenterConnectorRoomObj) + defaultWallDepth;

					double height = newRoomObject.Height;
					// When the heights differ by more than the smaller height (e.g. 300 and 1000:
					// a difference of 700 exceeds 300) and the old object is in the Accessories
					// subcategories, the vertical part of the movement is cancelled.
					if (
						Math.Abs(height - curRoomObj.Height) > Math.Min(height, curRoomObj.Height) &&
						AccessorySetCommand.GetSubCategoriesFor(SanitarySubCategoryTypes.Accessories).Contains(SanitaryCategoryResolver.GetSubCategory(curRoomObj))
						)
					{
						movement += new Vector3D(0, 0, -movement.Z); // Translate to floor
					}

					// Movements of length 1 or less are not applied.
					if (movement.Length() > 1)
					{
						undoCmd.Insert(new TranslateElementsCommand("!", new List<RoomElement> { newRoomObject }, movement, WorkModes.Move, false).PerformInRoom(EffectiveRoom));
					}

					ChangedObjects.Add(curRoomObj);
					PlacedObjects.Add(newRoomObject);
				}
			}

			// No swap means no inserted command, so DoNothing is returned.
			return undoCmd.Commands.Count != 0 ? undoCmd : Command.DoNothing;
		}

		/// <summary>
		/// Finds a drainer that overlaps the given possoir.
		/// </summary>
		/// <param name="possoir"></param>
		/// <returns></returns>
		private RoomObject SetAccessoryToPossoir(RoomObject possoir)
		{
			// Returns the first SinkDrainer, other than the given object, whose vertical span
			// overlaps the possoir's and whose ground footprint intersects it; spans that only
			// touch still count, because both comparisons are strict; returns null when none
			// matches.
			Area possoirShape = possoir.GetShapeOnGround();
			double minZ = possoir.GlobalMountingHeight;
			double maxZ = minZ + possoir.Height;
			foreach (RoomObject accessory in EffectiveRoom.RoomObjects)
			{
				if (accessory == possoir)
				{
					continue;
				}

				ISanitary sanitaryAccessory = accessory.SanitaryObject;
				if (sanitaryAccessory is null || sanitaryAccessory.GetObjectSubcategory() != SanitarySubCategoryTypes.SinkDrainer)
				{
					continue;
				}

				double accessoryMinZ = accessory.GlobalMountingHeight;
				if (accessoryMinZ > maxZ || accessoryMinZ + accessory.Height < minZ)
				{
					continue;
				}

				Area accessoryShape = accessory.GetShapeOnGround();
				if (possoirShape.IntersectsArea(accessoryShape))
				{
					return accessory;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets an accessory related with a given room object from the SanitarySetObject.
		/// </summary>
		/// <param name="roomObject"></param>
		/// <returns></returns>
		private ISanitary GetAccessory(RoomObject roomObject)
		{
			if (roomObject.SanitaryObject == null)
			{
				return null;
			}

			SanitarySubCategoryTypes subCategory = SanitaryCategoryResolver.GetSubCategory(roomObject);

			// Candidates share the object's subcategory; a null or empty list means there is no
			// replacement.
			List<ISanitary> validObjs = m_SetObject.GetObjectsOfType(subCategory);
			if (validObjs == null || validObjs.Count == 0)
			{
				return null;
			}

			string desc = roomObject.SanitaryObject.GetObjectType().Description;
			switch (subCategory)
			{
				case SanitarySubCategoryTypes.HolderFormat:
					{
						// A holder counts as low when its default mounting height is below 1 or it
						// is the standing soap holder; a low holder is replaced by the first other
						// candidate that is standing or low.
						double currRoomObjHeight = roomObject.SanitaryObject.GetDefaultMountingHeight(roomObject.Height);
						if (desc == FrameworkStrings.SOAP_HOLDER_STANDING ||
							currRoomObjHeight < 1)
						{
							foreach (ISanitary accessory in validObjs)
							{
								if (roomObject.SanitaryObject.EqualsObjectID(accessory))
								{
									continue;
								}

								if (accessory.GetObjectType().Description == FrameworkStrings.SOAP_HOLDER_STANDING)
								{
									return accessory;
								}

								double accessoryHeight = accessory.GetDefaultMountingHeight(accessory.Height);
								if (accessoryHeight < 1)
								{
									return accessory;
								}
							}
						}

						// Also reached when the low search found nothing; a plain soap holder is
						// replaced by another plain soap holder mounted above 1.
						if (desc == FrameworkStrings.SOAP_HOLDER)
						{
							foreach (ISanitary accessory in validObjs)
							{
								if (roomObject.SanitaryObject.EqualsObjectID(accessory))
								{
									continue;
								}

								string accessoryDesc = accessory.GetObjectType().Description;
								double accessoryHeight = accessory.GetDefaultMountingHeight(accessory.Height);
								if (accessoryDesc == desc && accessoryHeight > 1)
								{
									return accessory;
								}
							}
						}

						return null;
					}

				case SanitarySubCategoryTypes.Hanguer:
					{
						// The width-to-thickness ratio classes a hanger as wide (above 1) or deep
						// (below 1); a ratio of exactly 1 matches no candidate.
						double objectAspectRatio = roomObject.Width / roomObject.Thickness;
						bool isGenericHanguer = desc == FrameworkStrings.TOWEL_RING || desc == FrameworkStrings.SQUARE_TOWEL_RING;

						foreach (ISanitary accessory in validObjs)
						{
							if (roomObject.SanitaryObject.EqualsObjectID(accessory))
							{
								continue;
							}

							string accessoryDesc = accessory.GetObjectType().Description;
							bool isGenericHanguerAccessory = accessoryDesc == FrameworkStrings.TOWEL_RING || accessoryDesc == FrameworkStrings.SQUARE_TOWEL_RING;

							// Generic towel rings are swapped only with generic rings, and other
							// hangers only with other hangers.
							if (isGenericHanguer && !isGenericHanguerAccessory)
							{
								continue;
							}

							if (!isGenericHanguer && isGenericHanguerAccessory)
							{
								continue;
							}

							double accessoryAspectRatio = accessory.Width / accessory.Thickness;

							// Wide hangers also need widths within 200 of each other, e.g. 600 and
							// 750 match, while 600 and 850 do not.
							if (objectAspectRatio > 1 &&
								accessoryAspectRatio > 1 &&
								System.Math.Abs(roomObject.Width - accessory.Width) < 200)
							{
								return accessory;
							}

							if (objectAspectRatio < 1 && accessoryAspectRatio < 1)
							{
								return accessory;
							}
						}

						return null;
					}
				case SanitarySubCategoryTypes.SinkDrainer:
					{
						// Drainers are swapped only for a different object with the same type
						// description.
						return validObjs.FirstOrDefault(sanitary => !roomObject.SanitaryObject.EqualsObjectID(sanitary) && sanitary.GetObjectType().Description == desc);
					}

				default:
					{
						// Any other subcategory takes the first candidate with a different object
						// ID.
						return validObjs.FirstOrDefault(sanitary => !roomObject.SanitaryObject.EqualsObjectID(sanitary));
					}
			}
		}
	}
}
