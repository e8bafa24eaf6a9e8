/*
 * Places generated parts (plinths, recess elements, ceiling fillers) next to sanitary cabinets and
 * picks the catalogue objects and worktops they are based on. Each Place method builds a wrapper
 * part around a cabinet's IDM object and finds an origin object: first from the supplied equipment
 * proxies, then from the default equipment manager. It then fills empty variation properties from
 * a database default layer and positions a copy of the cabinet connector together with the new
 * room object's global connector. The command class at the end runs this for recess elements under
 * a worktop and gathers each placement into one cumulative command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel;

namespace ApertureCommands
{
	public static class SanitaryPlacement
	{
		/// <summary>
		/// Collects room objects in the current room that have IDM data, have no IDM parent, and
		/// sit within CabinetPlacementBase.ClearanceMargin of the given height; e.g. with height
		/// 900 an object at 905 is included when the margin is at least 5.
		/// </summary>
		public static List<RoomObject> GetRoomObjectsAtHeight(double mountingHeight)
		{
			List<RoomObject> list = new List<RoomObject>();
			foreach (RoomObject item in Get.CurLevel.CurrentRoom.RoomObjects)
			{
				IDMObjectData objectData = item.SanitaryObject?.GetIDMObjectData();
				if (objectData != null && Math.Abs(item.GlobalMountingHeight - mountingHeight) <= CabinetPlacementBase.ClearanceMargin && objectData.IDMObject.Parent == null)
				{
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// Sets target.RotationZ in degrees so its X axis matches the source connector's
		/// transformed X axis; an angle of π/2 radians becomes 90.
		/// </summary>
		public static void AlignConnectorRotation(AbstractConnector source, AbstractConnector target)
		{
			Vector3D v = source.Matrix.Transform(Vector3D.OrtX);
			double angle = target.OrtX.GetAngle(v);
			target.RotationZ = angle * 180.0 / System.Math.PI;
		}

		/// <summary>
		/// Creates a floor plinth for the cabinet and returns it with a shifted copy of the
		/// connector; the caller's connector is left unchanged because only the copy is edited.
		/// </summary>
		public static (RoomObject, AbstractConnector) PlacePlinth(RoomObject cabinet, AbstractConnector connector, IDMObject idmObject, IDMPlinthObject.PlinthSideTypes sideType, List<IDMEquipmentProxy> equipments = null)
		{
			var plinth = new IDMPlinthObject(idmObject, sideType);
			var originalIDMObject = SanitaryPlacement.FindPlinthOrigin(cabinet, equipments);
			if (originalIDMObject != null)
				plinth.OriginalIDMObject = originalIDMObject;
			RoomObject roomObject = new RoomObject(new IDMObjectData(plinth), true);
			AbstractConnector abstractConnector = connector.Copy();
			AbstractConnector plinthConnector = IDMGeometryBuilder.Instance.GetPlinthConnector(plinth);
			// Both points are taken from the copy's placement before its Location and RotationZ
			// change; the inverse transform takes the global point back into the copy's frame.
			Point3D location = abstractConnector.Matrix.Transform(plinthConnector.Location);
			Point3D location2 = abstractConnector.Matrix.Inverse.Transform(location);
			// Z is forced to 0 on both the copy and the global connector, so a plinth is always
			// placed at floor level.
			abstractConnector.Location = new Point3D(location2.X, location2.Y, 0.0);
			abstractConnector.RotationZ += plinthConnector.RotationZ;
			roomObject.GlobalConnector.Location = new Point3D(location.X, location.Y, 0.0);
			SanitaryPlacement.AlignConnectorRotation(abstractConnector, roomObject.GlobalConnector);
			return (roomObject, abstractConnector);
		}

		/// <summary>
		/// Places a recess element at worktop level. If a worktop room object is given, its
		/// MountingHeight replaces the mountingHeight argument. Otherwise the database Basic
		/// worktop is used only to read its height.
		/// </summary>
		public static (RoomObject, AbstractConnector) PlaceRecessElement(AbstractConnector connector, IDMObject idmObject, IDMRecessElementObject.RecessElementTypes recessElementType, RoomObject worktop, double mountingHeight = 0.0, List<IDMEquipmentProxy> equipments = null)
        {
            var recessElement = new IDMRecessElementObject(idmObject, recessElementType);
            var originalIDMObject = SanitaryPlacement.GetGeneratedPartOrigin(idmObject, recessElement.BaseType, equipments);
            if (originalIDMObject != null)
                recessElement.OriginalIDMObject = originalIDMObject;
            RoomObject roomObject = new RoomObject(new IDMObjectData(recessElement), true);
            roomObject.RefreshOrederNumber();
            AbstractConnector abstractConnector = connector.Copy();
            IDMWorktopObject idmworktopObject = worktop?.SanitaryObject?.GetIDMObjectData().IDMObject as IDMWorktopObject;
            if (idmworktopObject == null)
                idmworktopObject = IDMDatabaseBuilder.GetWorktop(idmObject, IDMWorktopObject.WorktopTypes.Basic);
            double worktopHeight = IDMCarcaseBasicShape.GetWorktopHeight(idmworktopObject);
            if (worktop != null)
                mountingHeight = worktop.MountingHeight;
            AbstractConnector recessElementConnector = IDMGeometryBuilder.Instance.GetRecessElementConnector(recessElement);
            // Height passed on is mounting height plus worktop height, e.g. 850 + 40 = 890.
            SanitaryPlacement.PositionConnectors(abstractConnector, recessElementConnector, roomObject.GlobalConnector, mountingHeight + worktopHeight);
            return (roomObject, abstractConnector);
        }

		/// <summary>
		/// Returns (null, null) when the cabinet is in a room and lacks clear ground space, so
		/// callers must check before using the result.
		/// </summary>
		public static (RoomObject, AbstractConnector) PlaceCeilingFiller(RoomObject cabinet, AbstractConnector connector, IDMObject idmObject, IDMCeilingFiller.CeilingFillerSideTypes sideType, List<IDMEquipmentProxy> equipments = null)
		{
			if (cabinet != null && cabinet.Room != null && !CabinetPlacementBase.HasClearGroundSpace(cabinet))
				return (null, null);

			var ceilingFiller = new IDMCeilingFiller(idmObject, sideType);
			var originalIDMObject = SanitaryPlacement.GetGeneratedPartOrigin(idmObject, ceilingFiller.BaseType, equipments);
			if (originalIDMObject != null)
				ceilingFiller.OriginalIDMObject = originalIDMObject;
			RoomObject roomObject = new RoomObject(new IDMObjectData(ceilingFiller), true);
			roomObject.RefreshOrederNumber();
			AbstractConnector abstractConnector = connector.Copy();
			AbstractConnector ceilingFillerConnector = IDMGeometryBuilder.Instance.GetCeilingFillerConnector(ceilingFiller);
			// The filler sits on top of the cabinet: object height plus the cabinet's global
			// mounting height, e.g. 700 + 1400 = 2100.
			SanitaryPlacement.PositionConnectors(abstractConnector, ceilingFillerConnector, roomObject.GlobalConnector, idmObject.Height + cabinet.GlobalMountingHeight);
			return (roomObject, abstractConnector);
		}

		/// <summary>
		/// Moves the copied connector by the part connector's offset and sets it to the given
		/// height. It puts the global connector at the matching world X/Y and that height, adds the
		/// part's rotation, and then aligns the global rotation. The steps run in this order
		/// because the world point must come from the copy's placement before the copy is changed.
		/// </summary>
		public static void PositionConnectors(AbstractConnector connector, AbstractConnector partConnector, AbstractConnector globalConnector, double height)
		{
			Point3D location = connector.Matrix.Transform(partConnector.Location);
			Point3D location2 = connector.Matrix.Inverse.Transform(location);
			connector.Location = new Point3D(location2.X, location2.Y, height);
			globalConnector.Location = new Point3D(location.X, location.Y, connector.Location.Z);
			connector.RotationZ += partConnector.RotationZ;
			SanitaryPlacement.AlignConnectorRotation(connector, globalConnector);
		}

		/// <summary>
		/// Uses the first equipment proxy whose origin is a plinth with a height exactly equal
		/// (double equality) to the cabinet's mounting height. If there is none, it asks the
		/// default equipment manager for the cabinet's brand and height.
		/// </summary>
		public static IDMObject FindPlinthOrigin(RoomObject cabinet, List<IDMEquipmentProxy> equipments)
		{
			IDMObject idmobject = null;
			double mountingHeight = cabinet.MountingHeight;
			if (equipments != null)
			{
				foreach (IDMEquipmentProxy idmequipmentProxy in equipments)
				{
					IDMObject originalIDMObject = idmequipmentProxy.OriginalIDMObject;
					if (originalIDMObject != null && originalIDMObject.BaseType == IDMTypeKeys.Plinth && SanitaryPlacement.GetPlinthHeight(originalIDMObject) == mountingHeight)
					{
					    idmobject = originalIDMObject;
					    break;
					}
				}
			}
			if (idmobject == null)
				idmobject = IDMDefaultEquipmentsManager.Instance.GetPlinthObject(cabinet.SanitaryObject?.BrandID, cabinet.MountingHeight);
			// Empty variation properties are filled from the default layer of the cabinet's own
			// database and base type. The call is made on the found origin object itself.
			if (idmobject != null && idmobject.IsVariarionPropertiesEpmty())
			{
				IDMObjectData idmobjectData = cabinet.SanitaryObject?.GetIDMObjectData();
				if (idmobjectData != null)
				{
					IDMVariationPropertiesLayer defaultVariationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new IDMSanitaryDatabase(idmobjectData.IDMObject.DatabaseInfo), idmobjectData.IDMObject.BaseType, IDMTypeKeys.Unknown);
					if (defaultVariationPropertiesLayer != null)
					{
						idmobject.SetVariarionProperties(defaultVariationPropertiesLayer.Variations);
					}
				}
			}
			return idmobject;
		}

		/// <summary>
		/// For plinth wrappers the original object's height wins, so a plinth built on an origin
		/// compares by that origin's height.
		/// </summary>
		private static double GetPlinthHeight(IDMObject idmObject)
		{
			IDMPlinthObject idmplinthObject = idmObject as IDMPlinthObject;
			if (idmplinthObject != null)
			{
			    if (idmplinthObject.OriginalIDMObject == null)
			        return idmplinthObject.Height;
			    return idmplinthObject.OriginalIDMObject.Height;
			}
			return idmObject.Height;
		}

		/// <summary>
		/// Same lookup as FindPlinthOrigin, but it matches only on base type and takes the first
		/// match. Default variations come from the owner object's database and base type, not from
		/// the found object's.
		/// </summary>
		public static IDMObject GetGeneratedPartOrigin(IDMObject idmObject, IDMTypeKeys typeKey, List<IDMEquipmentProxy> equipments)
		{
			IDMObject idmobject = null;
			if (equipments != null)
			{
				foreach (IDMEquipmentProxy idmequipmentProxy in equipments)
				{
					IDMObject originalIDMObject = idmequipmentProxy.OriginalIDMObject;
					if (originalIDMObject != null && originalIDMObject.BaseType == typeKey)
					{
					    idmobject = originalIDMObject;
					    break;
					}
				}
			}
			if (idmobject == null)
				idmobject = IDMDefaultEquipmentsManager.Instance.GetGeneratedPartOriginObject(idmObject, typeKey);
			if (idmobject != null && idmobject.IsVariarionPropertiesEpmty())
			{
				IDMVariationPropertiesLayer defaultVariationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryDatabase(idmObject.DatabaseInfo), idmObject.BaseType, IDMTypeKeys.Unknown);
				if (defaultVariationPropertiesLayer != null)
				{
					idmobject.SetVariarionProperties(defaultVariationPropertiesLayer.Variations);
				}
			}
			return idmobject;
		}

		/// <summary>
		/// True when the brand defines a non-empty PCNR_PLINTH variation value; the recess-element
		/// command requires this.
		/// </summary>
		public static bool HasBrandVariationTypeA(string brandId)
		{
			return !string.IsNullOrEmpty(SanitaryPlacement.GetBrandVariationValue(brandId, IDMVariationTypes.PCNR_PLINTH, IDMTypeKeys.Unknown));
		}

		public static bool HasBrandVariationTypeB(string brandId)
		{
			return !string.IsNullOrEmpty(SanitaryPlacement.GetBrandVariationValue(brandId, IDMVariationTypes.PCNR_CABINET, IDMTypeKeys.Unknown));
		}

		/// <summary>
		/// Returns an empty string when the document has no brand map or no entry for the brand.
		/// Any null along the lookup chain gives null, and the Has methods treat null and empty
		/// alike.
		/// </summary>
		public static string GetBrandVariationValue(string brandId, IDMVariationTypes variationType, IDMTypeKeys typeKey = IDMTypeKeys.Unknown)
		{
			string str = string.Empty;
			if (Get.Document.MapIDMBrandVariationPropertiesLayers != null && Get.Document.MapIDMBrandVariationPropertiesLayers.ContainsKey(brandId))
			{
				str = Get.Document.MapIDMBrandVariationPropertiesLayers[brandId]?.MapVariationPropertiesLayers[typeKey]?.Variations?.GetValue(variationType);
			}
			return str;
		}

		/// <summary>
		/// Returns (origin object, worktop proxy) for a cabinet, and either part may be null.
		/// Worktop-connection proxies are skipped.
		/// </summary>
		public static (IDMObject, IDMWorktopObject) SelectWorktop(IDMObjectData objectData, IDMWorktopObject.WorktopTypes worktopType, List<IDMEquipmentProxy> equipments)
		{
			string text = objectData.IDMObject.CarcaseShapeNumber;
			IDMObject idmobject = null;
			IDMWorktopObject idmworktopObject = null;
			var oldEqipComb = (null as IDMObject, null as IDMWorktopObject);
			if (equipments != null)
			{
				foreach (IDMEquipmentProxy idmequipmentProxy in equipments)
				{
					if (idmequipmentProxy != null && idmequipmentProxy.BaseType == IDMTypeKeys.Worktop)
					{
						IDMWorktopObject idmworktopObject2 = idmequipmentProxy as IDMWorktopObject;
						if (idmworktopObject2 != null)
						{
							IDMObject originalIDMObject = idmequipmentProxy.OriginalIDMObject;
							if (!IDMWorktopObject.IsWorktopConnection(originalIDMObject))
							{
								// A proxy of a different type is kept as a fallback only if it is
								// Basic; later Basic proxies overwrite earlier ones.
								if (idmworktopObject2.WorktopType != worktopType)
								{
									if (idmworktopObject2.WorktopType == IDMWorktopObject.WorktopTypes.Basic)
									{
									    oldEqipComb = (originalIDMObject, idmworktopObject2);
									}
								}
								else
								{
									if (originalIDMObject != null)
									{
										// For carcase shape "18" the origin must have the same
										// shape; e.g. a matching-type worktop whose origin has
										// shape "20" is skipped and the search goes on.
										if (text == "18")
										{
											if (originalIDMObject.CarcaseShapeNumber != text)
												continue;
											idmobject = originalIDMObject;
											idmworktopObject = idmworktopObject2;
											break;
										}
										else
										{
										    idmworktopObject = idmworktopObject2;
										    idmobject = originalIDMObject;
										    break;
										}
									}
									else
									{
									    // A matching proxy with no origin is remembered but the
									    // loop continues, so a later match that has an origin
									    // replaces it.
									    idmworktopObject = idmworktopObject2;
									}
								}
							}
						}
					}
				}
			}
			// The Basic fallback applies only when no proxy of the requested type was found.
			if (idmworktopObject == null && oldEqipComb.Item2 != null)
			{
				idmobject = oldEqipComb.Item1;
				idmworktopObject = oldEqipComb.Item2;
			}
		    if (idmobject == null)
		    {
		        IDMObject worktopSource = idmworktopObject;
		        // The default manager is asked only when neither an origin nor a worktop proxy was
		        // found, and it works from the cabinet's own object.
		        if (worktopSource == null)
		        {
		            worktopSource = objectData.IDMObject;
		            idmobject = IDMDefaultEquipmentsManager.Instance.GetWorktop(worktopSource, "");
		        }
		    }
			if (idmobject != null && idmobject.IsVariarionPropertiesEpmty())
			{
				IDMVariationPropertiesLayer defaultVariationPropertiesLayer = IDMVariationManager.GetDefaultVariationPropertiesLayer(new IDMSanitaryDatabase(objectData.IDMObject.DatabaseInfo), objectData.IDMObject.BaseType, IDMTypeKeys.Unknown);
				if (defaultVariationPropertiesLayer != null)
				{
					idmobject.SetVariarionProperties(defaultVariationPropertiesLayer.Variations);
				}
			}
			return (idmobject, idmworktopObject);
		}
		
	}

	/// <summary>
	/// Command that generates recess elements for a worktop whose IDM object has a parent cabinet.
	/// </summary>
	internal class GenerateRecessElementsCommand : IDMObjectEquipmentCreationCommand
	{
		/// <summary>
		/// The equipment list passed to the base command, used again as the origin source for each
		/// placed recess element.
		/// </summary>
		private readonly List<IDMEquipmentProxy> recessEquipments;

		public GenerateRecessElementsCommand(RoomObject roomObject, List<IDMEquipmentProxy> equipments) : base(roomObject, equipments)
		{
			this.recessEquipments = equipments;
		}

		protected override Command DoCommand()
		{
			IDMObjectData idmobjectData = this.OwnerRoomObject?.SanitaryObject as IDMObjectData;
			if (idmobjectData?.IDMObject.BaseType != IDMTypeKeys.Worktop)
			{
				return Command.DoNothing;
			}
			if (idmobjectData.IDMObject.Parent == null)
			{
				return Command.DoNothing;
			}
			// The parent's room object may be missing; placement then uses the worktop's own
			// connector.
			RoomObject parent = CabinetPlacementBase.FindRoomObjectForIdm(this.EffectiveRoom, idmobjectData.IDMObject.Parent);
			CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
			List<RoomObject> plinths = new List<RoomObject>();
			// Recess elements are generated only when the worktop allows it, the database builder
			// can generate them, and the brand has the PCNR_PLINTH variation.
			if (idmobjectData.IDMObject.GenerateRecessElements && IDMDatabaseBuilder.Instance.CanGenerateRecessElement && SanitaryPlacement.HasBrandVariationTypeA(idmobjectData.BrandID))
			{
				foreach (IDMRecessElementObject.RecessElementTypes recessElementType in IDMGeometryBuilder.Instance.GetSupportedRecessElementTypes(idmobjectData.IDMObject.Parent))
				{
					// One element is placed for each supported type whose side of the worktop
					// touches a surface. The worktop is passed to the placement, so the 0 mounting
					// height is replaced by the worktop's.
					if (IDMGeometryBuilder.Instance.ConnctedToSurface(this.OwnerRoomObject.Connector, idmobjectData.IDMObject, IDMSideTypesMapper.GetSideType(recessElementType)))
					{
						var newRecessElement = SanitaryPlacement.PlaceRecessElement((parent?.Connector ?? this.OwnerRoomObject.Connector), idmobjectData.IDMObject.Parent, recessElementType, this.OwnerRoomObject, 0, this.recessEquipments);
						this.AddRoomObjectToCommand(cumulativeCommand, newRecessElement.Item1, newRecessElement.Item2, idmobjectData.IDMObject.Parent, plinths);
					}
				}
			}
			this.GroupRoomObjects(plinths, this.OwnerRoomObject, idmobjectData.Name, cumulativeCommand);
			// If nothing was added, DoNothing is returned instead of an empty cumulative command.
			if (cumulativeCommand.Commands.Count <= 0)
			{
				return Command.DoNothing;
			}
			return cumulativeCommand;
		}
	}

}
