/*
 * Builds the undoable follow-up work after an IDM object is placed in a room. Based on the
 * object's base type, it connects the object's sides to its neighbours and then generates
 * dependent room objects: plinths, worktops, recess elements, ceiling fillers, sinks with
 * armatures, hobs, ovens, microwaves, fridges, dishwashers and hoods. DoCommand chooses the steps
 * for each type and gathers every non-empty step in one UndoCumulativeCommand. Each Create*
 * builder fills its own CumulativeCommand, records each added object in a createdObjects list and
 * ends by grouping those objects with the owner. Equipment variants come from the optional proxy
 * list, with defaults from IDMDefaultEquipmentsManager where FindEquipment finds no match.
 * AlignConnector positions each new object against a copy of the owner's connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands;

/// <summary>
/// Placement command for one owner room object. It takes FrontElementEquipmentBottom and the
/// Description given to every CumulativeCommand from CabinetPlacementBase.
/// </summary>
internal class IDMObjectEquipmentCreationCommand : CabinetPlacementBase
{
	/// <summary>
	/// The placed object whose IDM data drives every builder. It is the owner that generated
	/// objects are grouped with.
	/// </summary>
	private RoomObject _roomObject;

	/// <summary>
	/// Connector that generated objects are aligned against. Builders copy it rather than moving
	/// it, and the copies are what get modified.
	/// </summary>
	private AbstractConnector _connector;

	/// <summary>
	/// Proxies that select equipment variants and worktop or plinth choices. This is null when the
	/// first constructor is used, so FindEquipment only returns defaults and SelectWorktop,
	/// PlacePlinth and PlaceRecessElement receive null.
	/// </summary>
	private List<IDMEquipmentProxy> _equipmentProxies;

	/// <summary>
	/// Exposes the owner to derived classes; it reads the same field the builders use.
	/// </summary>
	protected RoomObject OwnerRoomObject => _roomObject;

	/// <summary>
	/// Uses the caller's connector as it is and leaves _equipmentProxies null.
	/// </summary>
	public IDMObjectEquipmentCreationCommand(RoomObject roomObject, AbstractConnector connector)
		: base("IDMObjectEquipmentCreationCommand")
	{
		_roomObject = roomObject;
		_connector = connector;
	}

	/// <summary>
	/// Takes the connector from roomObject.Connector and writes the room object's Location and
	/// Angle onto it before storing it. Later alignment therefore starts from the object's current
	/// placement, and the proxy list is kept for equipment lookups.
	/// </summary>
	public IDMObjectEquipmentCreationCommand(RoomObject roomObject, List<IDMEquipmentProxy> equipmentProxies)
		: base("IDMObjectEquipmentCreationCommand")
	{
		_roomObject = roomObject;
		_connector = roomObject.Connector;
		_connector.Location = roomObject.Location;
		_connector.RotationZ = roomObject.Angle;
		_equipmentProxies = equipmentProxies;
	}

	/// <summary>
	/// Returns Command.DoNothing when the owner holds no IDMObjectData, when it has no
	/// BasicProfile, or when its base type is not one of the cases below. Otherwise each step is
	/// run or built, and only results that are not Command.DoNothing are collected, so the result
	/// can still contain no steps.
	/// </summary>
	protected override Command DoCommand()
	{
		IDMObjectData iDMObjectData = _roomObject?.SanitaryObject as IDMObjectData;
		if (iDMObjectData == null)
		{
			return Command.DoNothing;
		}
		if (iDMObjectData.IDMObject.BasicProfile == null)
		{
			return Command.DoNothing;
		}
		// Collects every step of this placement so that they are undone together.
		UndoCumulativeCommand result = new UndoCumulativeCommand(this);
		switch (iDMObjectData.IDMObject.BaseType)
		{
		// Cabinets connect their sides first. The equipment command is then put into the result
		// with Insert, while the side connection uses Add; the Cooktop case follows the same
		// pattern.
		case IDMTypeKeys.Cabinet:
		{
			Command stepCommand = new ConnectSidesCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateCabinetEquipment(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Insert(stepCommand);
			}
			break;
		}
		// Worktops connect to sides within a range and then only get hood containers and ceiling
		// fillers from CreateHoodEquipment.
		case IDMTypeKeys.Worktop:
		{
			Command stepCommand = new ConnectSidesInRangeCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateHoodEquipment(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			break;
		}
		// Wall cabinets generate no equipment, only ceiling fillers, after connecting within
		// range.
		case IDMTypeKeys.WallCabinet:
		{
			Command stepCommand = new ConnectSidesInRangeCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateCeilingFillers(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			break;
		}
		// Tall cabinets run both side-connection commands in this order before their equipment is
		// created.
		case IDMTypeKeys.TallCabinet:
		{
			Command stepCommand = new ConnectSidesCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = new ConnectSidesInRangeCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateTallCabinetEquipment(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			break;
		}
		// Worktop recess elements reuse the tall-cabinet builder after a plain side connection.
		case IDMTypeKeys.WorktopRecessElement:
		{
			Command stepCommand = new ConnectSidesCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateTallCabinetEquipment(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			break;
		}
		case IDMTypeKeys.Cooktop:
		{
			// Without FrontElementEquipmentBottom, the switch breaks and the still-empty result is
			// returned instead of Command.DoNothing.
			if (!iDMObjectData.IDMObject.HasEquipmentsAny(CabinetPlacementBase.FrontElementEquipmentBottom))
			{
				break;
			}
			Command stepCommand = new ConnectSidesCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			stepCommand = CreateCooktopEquipment(_roomObject, _connector);
			if (stepCommand != Command.DoNothing)
			{
				result.Insert(stepCommand);
			}
			break;
		}
		case IDMTypeKeys.ElectricalEquipment:
		{
			// Electrical equipment is handled only when it carries a hood container. Even then it
			// only connects sides and creates no dependent objects.
			if (!iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
			{
				IDMEquipmentTypes.Hood_Container_Corp,
				IDMEquipmentTypes.Hood_Container_Wall
			}))
			{
				return Command.DoNothing;
			}
			Command stepCommand = new ConnectSidesCommand(_roomObject).InvokeWithUndo(true);
			if (stepCommand != Command.DoNothing)
			{
				result.Add(stepCommand);
			}
			break;
		}
		// Any other base type leaves the freshly created result unused.
		default:
			return Command.DoNothing;
		}
		return result;
	}

	/// <summary>
	/// Builds plinths, ovens, microwaves, fridges, fridge-freezers, dishwashers and ceiling fillers
	/// for a tall cabinet or recess element, then groups them with the owner. The caller has
	/// already checked that the owner holds IDMObjectData, so the null-conditional here cannot
	/// yield null.
	/// </summary>
	private Command CreateTallCabinetEquipment(RoomObject owner, AbstractConnector ownerConnector)
	{
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
		List<RoomObject> createdObjects = new List<RoomObject>();
		// Plinths are created before any equipment, so they are the first entries in
		// createdObjects and in the command.
		if (iDMObjectData.IDMObject.GeneratePlinth)
		{
			CreatePlinths(cumulativeCommand, owner, ownerConnector, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
		{
			IDMEquipmentTypes.Oven,
			IDMEquipmentTypes.Oven_Corp
		}))
		{
			// Looks for an Oven or Oven_Steam variant first, even though the guard above tests
			// Oven and Oven_Corp.
			var (proxy5, iDMObject5) = FindEquipment(new List<IDMEquipmentTypes>
			{
				IDMEquipmentTypes.Oven,
				IDMEquipmentTypes.Oven_Steam
			});
			// The retry runs only when both values are null. Because FindEquipment falls back to a
			// default object, that happens only when no proxy matched and the default manager had
			// no Oven object.
			if (iDMObject5 == null && proxy5 == null)
			{
				(proxy5, iDMObject5) = FindEquipment(IDMEquipmentTypes.Oven_Corp);
			}
			IDMOvenObject iDMObject6 = new IDMOvenObject(iDMObjectData.IDMObject, iDMObject5, proxy5 as IDMOvenObject);
			RoomObject insertedObj5 = new RoomObject(new IDMObjectData(iDMObject6), true);
			insertedObj5.RefreshOrederNumber();
			// Each equipment object aligns a copy of the owner connector. The requested height is
			// the owner connector's Z plus the equipment's own Z; for example, 100 plus 500 places
			// it at 600.
			AbstractConnector connector5 = ownerConnector.Copy();
			AlignConnector(connector5, new DefaultConnector
			{
				Location = iDMObject6.Location
			}, insertedObj5.GlobalConnector, connector5.Location.Z + iDMObject6.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj5, connector5, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Microwave }))
		{
			var (proxy10, iDMObject11) = FindEquipment(IDMEquipmentTypes.Microwave);
			IDMMicrowaveObject iDMObject12 = new IDMMicrowaveObject(iDMObjectData.IDMObject, iDMObject11, proxy10 as IDMMicrowaveObject);
			RoomObject insertedObj10 = new RoomObject(new IDMObjectData(iDMObject12), true);
			insertedObj10.RefreshOrederNumber();
			AbstractConnector connector10 = ownerConnector.Copy();
			AlignConnector(connector10, new DefaultConnector
			{
				Location = iDMObject12.Location
			}, insertedObj10.GlobalConnector, connector10.Location.Z + iDMObject12.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj10, connector10, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Refrigerator }))
		{
			// Fridges, fridge-freezers and dishwashers take no proxy. Only the matched or default
			// object is attached as OriginalIDMObject, after the room object has been created
			// around the equipment.
			IDMFridgeObject iDMFridgeObject = new IDMFridgeObject(iDMObjectData.IDMObject);
			RoomObject insertedObj12 = new RoomObject(new IDMObjectData(iDMFridgeObject), true);
			iDMFridgeObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Refrigerator).Item2;
			insertedObj12.RefreshOrederNumber();
			AbstractConnector connector12 = ownerConnector.Copy();
			AlignConnector(connector12, new DefaultConnector
			{
				Location = iDMFridgeObject.Location
			}, insertedObj12.GlobalConnector, connector12.Location.Z + iDMFridgeObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj12, connector12, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.FridgeFreezer }))
		{
			IDMFridgeObject iDMFridgeObject2 = new IDMFridgeObject(iDMObjectData.IDMObject);
			RoomObject insertedObj13 = new RoomObject(new IDMObjectData(iDMFridgeObject2), true);
			iDMFridgeObject2.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.FridgeFreezer).Item2;
			insertedObj13.RefreshOrederNumber();
			AbstractConnector connector13 = ownerConnector.Copy();
			AlignConnector(connector13, new DefaultConnector
			{
				Location = iDMFridgeObject2.Location
			}, insertedObj13.GlobalConnector, connector13.Location.Z + iDMFridgeObject2.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj13, connector13, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Dishwasher }))
		{
			IDMDishwasherObject iDMDishwasherObject = new IDMDishwasherObject(iDMObjectData.IDMObject);
			RoomObject insertedObj11 = new RoomObject(new IDMObjectData(iDMDishwasherObject), true);
			iDMDishwasherObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Dishwasher).Item2;
			insertedObj11.RefreshOrederNumber();
			AbstractConnector connector11 = ownerConnector.Copy();
			AlignConnector(connector11, new DefaultConnector
			{
				Location = iDMDishwasherObject.Location
			}, insertedObj11.GlobalConnector, connector11.Location.Z + iDMDishwasherObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj11, connector11, iDMObjectData.IDMObject, createdObjects);
		}
		// Ceiling fillers need three conditions: the object asks for them, the database allows
		// them, and the brand has variation type B.
		if (iDMObjectData.IDMObject.GenerateCeilingFiller && IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller && SanitaryPlacement.HasBrandVariationTypeB(iDMObjectData.BrandID))
		{
			IDMCeilingFiller.CeilingFillerSideTypes[] supportedCeilingFillerTypes = IDMGeometryBuilder.Instance.GetSupportedCeilingFillerTypes(iDMObjectData.IDMObject).ToArray();
			foreach (IDMCeilingFiller.CeilingFillerSideTypes ceilingFillerSideTypes in supportedCeilingFillerTypes)
			{
				// Records the current room object so that an object created by the command can be
				// recognised by the change.
				RoomObject currentRoomObject4 = EffectiveRoom.CurrentRoomObject;
				// Left and right fillers are built by running CreateCeilingFillerCommand. The new
				// current object is added to createdObjects only if it changed and does not
				// already belong to a group.
				if (ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.RightSide || ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.LeftSide)
				{
					cumulativeCommand.Insert(new CreateCeilingFillerCommand(owner, ceilingFillerSideTypes).InvokeWithUndo(true));
					RoomObject currentRoomObject5 = EffectiveRoom.CurrentRoomObject;
					if (currentRoomObject4 != currentRoomObject5 && currentRoomObject5.Group == null)
					{
						createdObjects.Add(currentRoomObject5);
					}
				}
				else
				{
					// Other filler sides are placed directly, with no proxies, and go through the
					// normal add-and-record helper.
					var (insObj15, insCmd4) = SanitaryPlacement.PlaceCeilingFiller(owner, ownerConnector, iDMObjectData.IDMObject, ceilingFillerSideTypes, (List<IDMEquipmentProxy>)null);
					AddRoomObjectToCommand(cumulativeCommand, insObj15, insCmd4, iDMObjectData.IDMObject, createdObjects);
				}
			}
		}
		// Groups everything collected above with the owner before deciding whether anything was
		// produced.
		GroupRoomObjects(createdObjects, owner, iDMObjectData.Name, cumulativeCommand);
		// An empty command means no plinth, equipment or filler was generated, so the caller skips
		// this step.
		if (cumulativeCommand.Commands.Count <= 0)
		{
			return Command.DoNothing;
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Creates an extractor hood object when the owner has a wall or corp hood container, then adds
	/// any ceiling fillers and groups the results with the owner.
	/// </summary>
	private Command CreateHoodEquipment(RoomObject owner, AbstractConnector ownerConnector)
	{
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
		List<RoomObject> createdObjects = new List<RoomObject>();
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
		{
			IDMEquipmentTypes.Hood_Container_Corp,
			IDMEquipmentTypes.Hood_Container_Wall
		}))
		{
			IDMExtractorHoodObject iDMExtractorHoodObject = new IDMExtractorHoodObject(iDMObjectData.IDMObject);
			RoomObject insertedObj = new RoomObject(new IDMObjectData(iDMExtractorHoodObject), true);
			// Only the Hood_Container_Wall default or proxy is looked up, even when the guard
			// matched Hood_Container_Corp.
			iDMExtractorHoodObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Hood_Container_Wall).Item2;
			insertedObj.RefreshOrederNumber();
			AbstractConnector connector = ownerConnector.Copy();
			AlignConnector(connector, new DefaultConnector
			{
				Location = iDMExtractorHoodObject.Location
			}, insertedObj.GlobalConnector, connector.Location.Z + iDMExtractorHoodObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj, connector, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.GenerateCeilingFiller && IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller && SanitaryPlacement.HasBrandVariationTypeB(iDMObjectData.BrandID))
		{
			IDMCeilingFiller.CeilingFillerSideTypes[] supportedCeilingFillerTypes = IDMGeometryBuilder.Instance.GetSupportedCeilingFillerTypes(iDMObjectData.IDMObject).ToArray();
			foreach (IDMCeilingFiller.CeilingFillerSideTypes ceilingFillerSideTypes in supportedCeilingFillerTypes)
			{
				RoomObject currentRoomObject = EffectiveRoom.CurrentRoomObject;
				if (ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.RightSide || ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.LeftSide)
				{
					cumulativeCommand.Insert(new CreateCeilingFillerCommand(owner, ceilingFillerSideTypes).InvokeWithUndo(true));
					RoomObject currentRoomObject2 = EffectiveRoom.CurrentRoomObject;
					if (currentRoomObject != currentRoomObject2 && currentRoomObject2.Group == null)
					{
						createdObjects.Add(currentRoomObject2);
					}
				}
				else
				{
					var (insObj, insCmd) = SanitaryPlacement.PlaceCeilingFiller(owner, ownerConnector, iDMObjectData.IDMObject, ceilingFillerSideTypes, (List<IDMEquipmentProxy>)null);
					AddRoomObjectToCommand(cumulativeCommand, insObj, insCmd, iDMObjectData.IDMObject, createdObjects);
				}
			}
		}
		GroupRoomObjects(createdObjects, owner, iDMObjectData.Name, cumulativeCommand);
		if (cumulativeCommand.Commands.Count <= 0)
		{
			return Command.DoNothing;
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Builds only ceiling fillers for the owner, using the same side split as the other builders,
	/// then groups them.
	/// </summary>
	private Command CreateCeilingFillers(RoomObject owner, AbstractConnector ownerConnector)
	{
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
		List<RoomObject> createdObjects = new List<RoomObject>();
		if (iDMObjectData.IDMObject.GenerateCeilingFiller && IDMDatabaseBuilder.Instance.CanGenerateCeilingFiller && SanitaryPlacement.HasBrandVariationTypeB(iDMObjectData.BrandID))
		{
			IDMCeilingFiller.CeilingFillerSideTypes[] supportedCeilingFillerTypes = IDMGeometryBuilder.Instance.GetSupportedCeilingFillerTypes(iDMObjectData.IDMObject).ToArray();
			foreach (IDMCeilingFiller.CeilingFillerSideTypes ceilingFillerSideTypes in supportedCeilingFillerTypes)
			{
				RoomObject currentRoomObject = EffectiveRoom.CurrentRoomObject;
				if (ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.RightSide || ceilingFillerSideTypes == IDMCeilingFiller.CeilingFillerSideTypes.LeftSide)
				{
					cumulativeCommand.Insert(new CreateCeilingFillerCommand(owner, ceilingFillerSideTypes).InvokeWithUndo(true));
					RoomObject currentRoomObject2 = EffectiveRoom.CurrentRoomObject;
					if (currentRoomObject != currentRoomObject2 && currentRoomObject2.Group == null)
					{
						createdObjects.Add(currentRoomObject2);
					}
				}
				else
				{
					var (insObj, insCmd) = SanitaryPlacement.PlaceCeilingFiller(owner, ownerConnector, iDMObjectData.IDMObject, ceilingFillerSideTypes, (List<IDMEquipmentProxy>)null);
					AddRoomObjectToCommand(cumulativeCommand, insObj, insCmd, iDMObjectData.IDMObject, createdObjects);
				}
			}
		}
		GroupRoomObjects(createdObjects, owner, iDMObjectData.Name, cumulativeCommand);
		if (cumulativeCommand.Commands.Count <= 0)
		{
			return Command.DoNothing;
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Builds everything that hangs off a base cabinet, in this order: plinths, sink and armature,
	/// worktops with connection object and recess elements, hob, worktop accessory, oven, microwave
	/// and dishwasher. It returns Command.DoNothing for owners that are not cabinets.
	/// </summary>
	private Command CreateCabinetEquipment(RoomObject owner, AbstractConnector ownerConnector)
	{
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		if (iDMObjectData == null || iDMObjectData.IDMObject.BaseType != IDMTypeKeys.Cabinet)
		{
			return Command.DoNothing;
		}
		// The XY shift is applied to the hob, oven and microwave positions below, but not to the
		// sink or dishwasher.
		Vector2D cabinetShift = IDMGeometryBuilder.Instance.GetCabinetShift(iDMObjectData.IDMObject);
		CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
		List<RoomObject> createdObjects = new List<RoomObject>();
		if (iDMObjectData.IDMObject.GeneratePlinth)
		{
			CreatePlinths(cumulativeCommand, owner, ownerConnector, createdObjects);
		}
		// Stays null without a sink. When set, it is attached to every worktop and allows the
		// sink-driven accessory decision further down.
		IDMSinkObject iDMSinkObject = null;
		if (iDMObjectData.IDMObject.HasEquipment(IDMEquipmentTypes.Sink))
		{
			// Unlike FindEquipment, this lookup has no default fallback, so the original object
			// passed to IDMSinkObject may be null.
			var (proxy, iDMObject) = FindEquipmentByType(IDMTypeKeys.Sink);
			iDMSinkObject = new IDMSinkObject(iDMObjectData.IDMObject, iDMObject, proxy as IDMSinkObject);
			RoomObject insertedObj = new RoomObject(new IDMObjectData(iDMSinkObject), true);
			insertedObj.RefreshOrederNumber();
			AbstractConnector connector = ownerConnector.Copy();
			AbstractConnector sinkConnector = IDMGeometryBuilder.Instance.GetSinkConnector(iDMSinkObject);
			// The top worktop selection is used here only to read its carcase height for the sink
			// offset.
			var (nearestCabinet, _) = SanitaryPlacement.SelectWorktop(iDMObjectData, IDMWorktopObject.WorktopTypes.TopWorktop, _equipmentProxies);
			if (nearestCabinet != null)
			{
				double carcaseHeight = nearestCabinet.GetCarcaseHeight();
				// Shifts the sink connector by the difference from 39.0 along Z. A carcase height
				// of 45 moves it up by 6, 39 leaves it unchanged, and 0 or a negative height is
				// ignored.
				if (carcaseHeight > 0.0 && Math.Abs(39.0 - carcaseHeight) > 0.0)
				{
					sinkConnector.Location += Vector3D.OrtZ * (carcaseHeight - 39.0);
				}
			}
			// The sink's height adds three parts: the owner connector Z, the sink object's Z and
			// the possibly shifted sink connector Z.
			AlignConnector(connector, sinkConnector, insertedObj.GlobalConnector, connector.Location.Z + iDMSinkObject.Location.Z + sinkConnector.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj, connector, iDMObjectData.IDMObject, createdObjects);
			// Every sink gets an armature, using the matching proxy when one exists.
			var (proxy2, iDMObject2) = FindEquipmentByType(IDMTypeKeys.Armature);
			IDMArmatureObject armatureObject = new IDMArmatureObject(iDMObjectData.IDMObject, iDMObject2, proxy2 as IDMArmatureObject);
			RoomObject insertedObject = new RoomObject(new IDMObjectData(armatureObject), true);
			insertedObject.RefreshOrederNumber();
			// The armature attaches to a clone of the sink's first socket. When there is none, a
			// socket at (10, 10, 10) with X and Z axes is built.
			global::Priteza.Datamodel.Drametro.Geo.Socket socket = (insertedObj.Sockets?.FirstOrDefault())?.Clone();
			socket = socket ?? new global::Priteza.Datamodel.Drametro.Geo.Socket(new global::Priteza.Datamodel.Drametro.Geo.SocketTyp(0u), new global::Priteza.Geom3D.Point3D(10.0, 10.0, 10.0), global::Priteza.Geom3D.Vector3D.OrtX, global::Priteza.Geom3D.Vector3D.OrtZ);
			SocketConnector sourceConnector = new SocketConnector(socket);
			// Resets the armature's global connector so that only the socket connector positions
			// it.
			insertedObject.GlobalConnector.Location = Point3D.Zero;
			AddRoomObjectToCommand(cumulativeCommand, insertedObject, sourceConnector, iDMObjectData.IDMObject, createdObjects);
		}
		// flag decides whether a worktop accessory is made. i carries a carcase height out of the
		// worktop loop and stays 0 when no worktop is generated, which also blocks the accessory.
		bool flag = false;
		double i = 0.0;
		// Worktops require the object to ask for them, a height below 1200.0 and
		// CanGenerateWorktop. For example, an owner 900 high qualifies, but one 1200 high does
		// not.
		if (iDMObjectData.IDMObject.GenerateWorktop && owner.Height < 1200.0 && CanGenerateWorktop(iDMObjectData))
		{
			RoomObject roomObject = null;
			IDMWorktopObject.WorktopTypes[] supportedWorktopTypes = IDMGeometryBuilder.Instance.GetSupportedWorktopTypes(iDMObjectData.IDMObject).ToArray();
			for (int j = 0; j < supportedWorktopTypes.Length; j++)
			{
				// Each worktop type gets its own selection. The first value is a carcase and the
				// second the proxy passed to the worktop.
				var (nearestCabinet2, proxy3) = SanitaryPlacement.SelectWorktop(iDMObjectData, supportedWorktopTypes[j], _equipmentProxies);
				IDMObject carcase = null;
				// The selected carcase is used only when its shape suits this cabinet's shape;
				// otherwise the worktop is built without one.
				if (nearestCabinet2 != null && IDMCarcaseBasicShape.IsApplicableWorktop(nearestCabinet2.CarcaseShapeNumber, iDMObjectData.IDMObject.CarcaseShapeNumber))
				{
					carcase = nearestCabinet2;
				}
				IDMWorktopObject iDMWorktopObject = new IDMWorktopObject(iDMObjectData.IDMObject, carcase, proxy3, supportedWorktopTypes[j]);
				// When the worktop supports connections and its Parent has none set, the Parent
				// takes the database-wide connection type.
				if (iDMWorktopObject.EnabledWorktopConnection() && ((IDMObject)iDMWorktopObject).Parent.WorktopConnectionType == IDMWorktopConnectionTypes.None)
				{
					((IDMObject)iDMWorktopObject).Parent.WorktopConnectionType = IDMDatabaseBuilder.Instance.WorktopConnectionType;
				}
				iDMWorktopObject.SinkObject = iDMSinkObject;
				RoomObject roomObject2 = new RoomObject(new IDMObjectData(iDMWorktopObject), true);
				// Keeps the first worktop, replaced by a TopWorktop whenever one appears. Recess
				// elements are placed relative to this worktop.
				if (roomObject == null || supportedWorktopTypes[j] == IDMWorktopObject.WorktopTypes.TopWorktop)
				{
					roomObject = roomObject2;
				}
				roomObject2.RefreshOrederNumber();
				AbstractConnector connector2 = ownerConnector.Copy();
				AbstractConnector worktopConnector = IDMGeometryBuilder.Instance.GetWorktopConnector(iDMWorktopObject);
				// Worktops sit at the owner data's height plus its mounting height; for example,
				// 800 plus 100 gives 900.
				AlignConnector(connector2, worktopConnector, roomObject2.GlobalConnector, iDMObjectData.Height + owner.MountingHeight);
				AddRoomObjectToCommand(cumulativeCommand, roomObject2, connector2, iDMObjectData.IDMObject, createdObjects);
				// Takes the original carcase height when the worktop has an original object and
				// its own height otherwise. Each iteration overwrites it, so the last worktop's
				// value is used.
				i = ((iDMWorktopObject.OriginalIDMObject == null) ? roomObject2.Height : iDMWorktopObject.OriginalIDMObject.GetCarcaseHeight());
				// Only a top worktop triggers the hidden connection object, placed at the owner's
				// top (connector Z plus owner height). Both parts must be non-null before it is
				// recorded.
				if (iDMWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.TopWorktop)
				{
					var (insObj, insCmd) = CreateWorktopConnectionObject(iDMObjectData.IDMObject, i, ownerConnector, ownerConnector.Location.Z + owner.Height);
					if (insObj != null && insCmd != null)
					{
						cumulativeCommand.Insert(insCmd);
						createdObjects.Add(insObj);
					}
				}
				// With a sink, flag reflects whether the most recent worktop was a TopWorktop,
				// since each iteration overwrites it.
				if (iDMSinkObject != null)
				{
					flag = iDMWorktopObject.WorktopType == IDMWorktopObject.WorktopTypes.TopWorktop;
				}
			}
			// Recess elements need all three switches, including brand variation type A, and are
			// only considered inside the worktop branch.
			if (iDMObjectData.IDMObject.GenerateRecessElements && IDMDatabaseBuilder.Instance.CanGenerateRecessElement && SanitaryPlacement.HasBrandVariationTypeA(iDMObjectData.BrandID))
			{
				IDMRecessElementObject.RecessElementTypes[] supportedRecessElementTypes = IDMGeometryBuilder.Instance.GetSupportedRecessElementTypes(iDMObjectData.IDMObject).ToArray();
				foreach (IDMRecessElementObject.RecessElementTypes recessElementTypes in supportedRecessElementTypes)
				{
					// Places a recess element only on sides where the owner connector touches a
					// surface.
					if (IDMGeometryBuilder.Instance.ConnctedToSurface(ownerConnector, iDMObjectData.IDMObject, IDMSideTypesMapper.GetSideType(recessElementTypes)))
					{
						// roomObject is null here when the object supports no worktop types.
						var (insObj2, insCmd2) = SanitaryPlacement.PlaceRecessElement(ownerConnector, iDMObjectData.IDMObject, recessElementTypes, roomObject, 0.0, _equipmentProxies);
						AddRoomObjectToCommand(cumulativeCommand, insObj2, insCmd2, iDMObjectData.IDMObject, createdObjects);
					}
				}
			}
		}
		// Oven_Corp also triggers hob creation, but the lookup searches only Hob and Hob_Corp, so
		// an Oven_Corp-only cabinet gets the Hob default unless a proxy matches.
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
		{
			IDMEquipmentTypes.Hob,
			IDMEquipmentTypes.Hob_Corp,
			IDMEquipmentTypes.Oven_Corp
		}))
		{
			var (proxy4, iDMObject3) = FindEquipment(new List<IDMEquipmentTypes>
			{
				IDMEquipmentTypes.Hob,
				IDMEquipmentTypes.Hob_Corp
			});
			IDMHobObject iDMHobObject = new IDMHobObject(iDMObjectData.IDMObject, iDMObject3, proxy4 as IDMHobObject);
			RoomObject roomObject3 = new RoomObject(new IDMObjectData(iDMHobObject), true);
			roomObject3.RefreshOrederNumber();
			AbstractConnector connector3 = ownerConnector.Copy();
			// Moves the hob by the cabinet shift in X and Y. The height still uses the unshifted Z
			// of the hob.
			Point3D location = iDMHobObject.Location + cabinetShift.X * Vector3D.OrtX + cabinetShift.Y * Vector3D.OrtY;
			AlignConnector(connector3, new DefaultConnector
			{
				Location = location
			}, roomObject3.GlobalConnector, connector3.Location.Z + iDMHobObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, roomObject3, connector3, iDMObjectData.IDMObject, createdObjects);
			// Any hob forces the accessory check, whether or not there is a sink.
			flag = true;
		}
		// The accessory needs flag plus a positive carcase height from the worktop loop. It is
		// sized by that height and placed at the owner's top.
		if (flag && i > 0.0)
		{
			var (insObj, insCmd) = CreateWorktopAccessoryObject(i, iDMObjectData.IDMObject.DatabaseInfo, ownerConnector, ownerConnector.Location.Z + owner.Height);
			if (insObj != null && insCmd != null)
			{
				cumulativeCommand.Insert(insCmd);
				createdObjects.Add(insObj);
			}
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes>
		{
			IDMEquipmentTypes.Oven,
			IDMEquipmentTypes.Oven_Corp
		}))
		{
			// Same oven lookup and Oven_Corp retry as in the tall-cabinet builder, with the
			// cabinet shift added to the position.
			var (proxy6, iDMObject6) = FindEquipment(new List<IDMEquipmentTypes>
			{
				IDMEquipmentTypes.Oven,
				IDMEquipmentTypes.Oven_Steam
			});
			if (iDMObject6 == null && proxy6 == null)
			{
				(proxy6, iDMObject6) = FindEquipment(IDMEquipmentTypes.Oven_Corp);
			}
			IDMOvenObject iDMObject7 = new IDMOvenObject(iDMObjectData.IDMObject, iDMObject6, proxy6 as IDMOvenObject);
			RoomObject insertedObj7 = new RoomObject(new IDMObjectData(iDMObject7), true);
			insertedObj7.RefreshOrederNumber();
			AbstractConnector connector5 = ownerConnector.Copy();
			Point3D location3 = iDMObject7.Location + cabinetShift.X * Vector3D.OrtX + cabinetShift.Y * Vector3D.OrtY;
			AlignConnector(connector5, new DefaultConnector
			{
				Location = location3
			}, insertedObj7.GlobalConnector, connector5.Location.Z + iDMObject7.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj7, connector5, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Microwave }))
		{
			var (proxy7, iDMObject8) = FindEquipment(IDMEquipmentTypes.Microwave);
			IDMMicrowaveObject iDMObject9 = new IDMMicrowaveObject(iDMObjectData.IDMObject, iDMObject8, proxy7 as IDMMicrowaveObject);
			RoomObject insertedObj9 = new RoomObject(new IDMObjectData(iDMObject9), true);
			insertedObj9.RefreshOrederNumber();
			AbstractConnector connector6 = ownerConnector.Copy();
			AlignConnector(connector6, new DefaultConnector
			{
				Location = iDMObject9.Location + cabinetShift.X * Vector3D.OrtX + cabinetShift.Y * Vector3D.OrtY
			}, insertedObj9.GlobalConnector, connector6.Location.Z + iDMObject9.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj9, connector6, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Dishwasher }))
		{
			// The dishwasher keeps its own location without the cabinet shift.
			IDMDishwasherObject iDMDishwasherObject = new IDMDishwasherObject(iDMObjectData.IDMObject);
			RoomObject insertedObj10 = new RoomObject(new IDMObjectData(iDMDishwasherObject), true);
			iDMDishwasherObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Dishwasher).Item2;
			insertedObj10.RefreshOrederNumber();
			AbstractConnector connector7 = ownerConnector.Copy();
			AlignConnector(connector7, new DefaultConnector
			{
				Location = iDMDishwasherObject.Location
			}, insertedObj10.GlobalConnector, connector7.Location.Z + iDMDishwasherObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj10, connector7, iDMObjectData.IDMObject, createdObjects);
		}
		GroupRoomObjects(createdObjects, owner, iDMObjectData.Name, cumulativeCommand);
		if (cumulativeCommand.Commands.Count <= 0)
		{
			return Command.DoNothing;
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Builds plinths, worktops, recess elements, dishwasher and fridge for a cooktop owner and
	/// groups them. It returns Command.DoNothing for other base types.
	/// </summary>
	private Command CreateCooktopEquipment(RoomObject owner, AbstractConnector ownerConnector)
	{
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		if (iDMObjectData == null || iDMObjectData.IDMObject.BaseType != IDMTypeKeys.Cooktop)
		{
			return Command.DoNothing;
		}
		CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
		List<RoomObject> createdObjects = new List<RoomObject>();
		if (iDMObjectData.IDMObject.GeneratePlinth)
		{
			CreatePlinths(cumulativeCommand, owner, ownerConnector, createdObjects);
		}
		if (iDMObjectData.IDMObject.GenerateWorktop && owner.Height < 1200.0 && CanGenerateWorktop(iDMObjectData))
		{
			// Selects once, for the top worktop type. The same carcase and proxy (named carcase
			// here) are then reused for every supported worktop type, unlike the cabinet builder,
			// which selects per type.
			var (nearestCabinet, carcase) = SanitaryPlacement.SelectWorktop(iDMObjectData, IDMWorktopObject.WorktopTypes.TopWorktop, _equipmentProxies);
			IDMObject carcase2 = null;
			if (nearestCabinet != null && IDMCarcaseBasicShape.IsApplicableWorktop(nearestCabinet.CarcaseShapeNumber, iDMObjectData.IDMObject.CarcaseShapeNumber))
			{
				carcase2 = nearestCabinet;
			}
			RoomObject roomObject = null;
			IDMWorktopObject.WorktopTypes[] supportedWorktopTypes = IDMGeometryBuilder.Instance.GetSupportedWorktopTypes(iDMObjectData.IDMObject).ToArray();
			for (int i = 0; i < supportedWorktopTypes.Length; i++)
			{
				IDMWorktopObject iDMWorktopObject = new IDMWorktopObject(iDMObjectData.IDMObject, carcase2, carcase, supportedWorktopTypes[i]);
				RoomObject roomObject2 = new RoomObject(new IDMObjectData(iDMWorktopObject), true);
				roomObject2.RefreshOrederNumber();
				// Tracks the worktop that recess elements are placed against; a TopWorktop
				// replaces the first one.
				if (roomObject == null || supportedWorktopTypes[i] == IDMWorktopObject.WorktopTypes.TopWorktop)
				{
					roomObject = roomObject2;
				}
				AbstractConnector connector = ownerConnector.Copy();
				AbstractConnector worktopConnector = IDMGeometryBuilder.Instance.GetWorktopConnector(iDMWorktopObject);
				AlignConnector(connector, worktopConnector, roomObject2.GlobalConnector, iDMObjectData.Height + owner.MountingHeight);
				AddRoomObjectToCommand(cumulativeCommand, roomObject2, connector, iDMObjectData.IDMObject, createdObjects);
			}
			if (iDMObjectData.IDMObject.GenerateRecessElements && IDMDatabaseBuilder.Instance.CanGenerateRecessElement && SanitaryPlacement.HasBrandVariationTypeA(iDMObjectData.BrandID))
			{
				IDMRecessElementObject.RecessElementTypes[] supportedRecessElementTypes = IDMGeometryBuilder.Instance.GetSupportedRecessElementTypes(iDMObjectData.IDMObject).ToArray();
				foreach (IDMRecessElementObject.RecessElementTypes recessElementTypes in supportedRecessElementTypes)
				{
					if (IDMGeometryBuilder.Instance.ConnctedToSurface(ownerConnector, iDMObjectData.IDMObject, IDMSideTypesMapper.GetSideType(recessElementTypes)))
					{
						var (insObj, insCmd) = SanitaryPlacement.PlaceRecessElement(ownerConnector, iDMObjectData.IDMObject, recessElementTypes, roomObject, 0.0, _equipmentProxies);
						AddRoomObjectToCommand(cumulativeCommand, insObj, insCmd, iDMObjectData.IDMObject, createdObjects);
					}
				}
			}
		}
		// A cooktop's dishwasher and fridge are added after the worktops and recess elements.
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Dishwasher }))
		{
			IDMDishwasherObject iDMDishwasherObject = new IDMDishwasherObject(iDMObjectData.IDMObject);
			RoomObject insertedObj4 = new RoomObject(new IDMObjectData(iDMDishwasherObject), true);
			iDMDishwasherObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Dishwasher).Item2;
			insertedObj4.RefreshOrederNumber();
			AbstractConnector connector3 = ownerConnector.Copy();
			AlignConnector(connector3, new DefaultConnector
			{
				Location = iDMDishwasherObject.Location
			}, insertedObj4.GlobalConnector, connector3.Location.Z + iDMDishwasherObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj4, connector3, iDMObjectData.IDMObject, createdObjects);
		}
		if (iDMObjectData.IDMObject.HasEquipmentsAny(new List<IDMEquipmentTypes> { IDMEquipmentTypes.Refrigerator }))
		{
			IDMFridgeObject iDMFridgeObject = new IDMFridgeObject(iDMObjectData.IDMObject);
			RoomObject insertedObj5 = new RoomObject(new IDMObjectData(iDMFridgeObject), true);
			iDMFridgeObject.OriginalIDMObject = FindEquipment(IDMEquipmentTypes.Refrigerator).Item2;
			insertedObj5.RefreshOrederNumber();
			AbstractConnector connector4 = ownerConnector.Copy();
			AlignConnector(connector4, new DefaultConnector
			{
				Location = iDMFridgeObject.Location
			}, insertedObj5.GlobalConnector, connector4.Location.Z + iDMFridgeObject.Location.Z);
			AddRoomObjectToCommand(cumulativeCommand, insertedObj5, connector4, iDMObjectData.IDMObject, createdObjects);
		}
		GroupRoomObjects(createdObjects, owner, iDMObjectData.Name, cumulativeCommand);
		if (cumulativeCommand.Commands.Count <= 0)
		{
			return Command.DoNothing;
		}
		return cumulativeCommand;
	}

	/// <summary>
	/// Adds one generated object to the given command and to the list used for grouping. A null
	/// object, as returned when a placement produces nothing, is skipped.
	/// </summary>
	protected void AddRoomObjectToCommand(CumulativeCommand commands, RoomObject roomObject, AbstractConnector connector, IDMObject parent, List<RoomObject> createdObjects)
	{
		if (roomObject == null)
		{
			return;
		}
		// Queues removal of the child object from the parent IDM object with Add. This command is
		// not invoked here.
		commands.Add(new RemoveIdmChildCommand(parent, ((IDMObjectData)roomObject.SanitaryObject).IDMObject));
		// The add command is executed immediately through InvokeWithUndo and then stored with
		// Insert, so the object exists in the room before grouping.
		commands.Insert(new AddRoomObjectCommand(roomObject, connector).InvokeWithUndo(true));
		createdObjects.Add(roomObject);
	}

	/// <summary>
	/// Puts the generated objects into the owner's group. It does nothing when the list is empty
	/// and always finishes by selecting the owner.
	/// </summary>
	protected void GroupRoomObjects(List<RoomObject> createdObjects, RoomObject owner, string groupName, CumulativeCommand commands)
	{
		if (createdObjects.Count <= 0)
		{
			return;
		}
		// An existing group is reused. Objects that are already its children are skipped, so
		// duplicates are not moved twice.
		if (owner.Group != null)
		{
			foreach (RoomObject item in createdObjects)
			{
				if (!owner.Group.Children.Contains(item))
				{
					commands.Insert(new MoveRoomObjectToGroupCommand(item, owner.Group).InvokeWithUndo(true));
				}
			}
		}
		else
		{
			// Without a group, a new one named groupName is created, with the owner first and then
			// the objects in creation order.
			List<RoomElement> list = new List<RoomElement> { owner };
			list.AddRange(createdObjects);
			commands.Insert(new CreateGroupCommand(list, groupName).InvokeWithUndo(true));
		}
		// Selection is invoked directly and not recorded in commands.
		new PointerSelectCommand(owner).Invoke(true);
	}

	/// <summary>
	/// Decides worktop generation with early returns, so the order of checks matters. Shape "0"
	/// always blocks. Class 5 blocks, while classes 14, 8, 26 and 4 allow. A cooktop or class 7
	/// with a dishwasher or refrigerator allows, and any other class 7 blocks. Remaining objects
	/// need both the "t" and "b" shape parameters to reach MinCabinetSize.
	/// </summary>
	private bool CanGenerateWorktop(IDMObjectData objectData)
	{
		if (objectData.IDMObject.CarcaseShapeNumber == "0")
		{
			return false;
		}
		if (objectData.IDM_TypeClassID == 5)
		{
			return false;
		}
		if (objectData.IDM_TypeClassID == 14)
		{
			return true;
		}
		if (objectData.IDM_TypeClassID == 8)
		{
			return true;
		}
		if (objectData.IDM_TypeClassID == 26)
		{
			return true;
		}
		if (objectData.IDM_TypeClassID == 4)
		{
			return true;
		}
		// This check comes before the plain class-7 rejection, so class-7 objects with a
		// dishwasher or fridge still get worktops.
		if ((objectData.IDMObject.BaseType == IDMTypeKeys.Cooktop || objectData.IDM_TypeClassID == 7) && (objectData.IDMObject.HasEquipment(IDMEquipmentTypes.Dishwasher) || objectData.IDMObject.HasEquipment(IDMEquipmentTypes.Refrigerator)))
		{
			return true;
		}
		if (objectData.IDM_TypeClassID == 7)
		{
			return false;
		}
		// A missing parameter reads as -1.0, which fails whenever MinCabinetSize is above that
		// value.
		if (IDMCarcaseBasicShape.GetShapeParameter(objectData.IDMObject, "t", -1.0) < IDMCarcaseBasicShape.MinCabinetSize)
		{
			return false;
		}
		if (IDMCarcaseBasicShape.GetShapeParameter(objectData.IDMObject, "b", -1.0) < IDMCarcaseBasicShape.MinCabinetSize)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds the plinths that the geometry builder supports for the owner. It does nothing without a
	/// connector, above the height limit, or without IDM data.
	/// </summary>
	private void CreatePlinths(CumulativeCommand commands, RoomObject owner, AbstractConnector ownerConnector, List<RoomObject> createdObjects)
	{
		if (ownerConnector == null)
		{
			return;
		}
		// Only owners whose connector Z is at most 201.0 get plinths. For example, Z 150 proceeds
		// and Z 250 returns without changes.
		double maxPlinthHeight = 201.0;
		if (ownerConnector.Location.Z > maxPlinthHeight)
		{
			return;
		}
		IDMObjectData iDMObjectData = owner?.SanitaryObject as IDMObjectData;
		if (iDMObjectData == null)
		{
			return;
		}
		IDMObject iDMObject = iDMObjectData.IDMObject;
		List<IDMPlinthObject.PlinthSideTypes> supportedSides = IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(iDMObject);
		// Front, left and right plinths are placed in this fixed order, whatever order the
		// supported list has.
		List<IDMPlinthObject.PlinthSideTypes> sideOrder = new List<IDMPlinthObject.PlinthSideTypes>();
		sideOrder.Add(IDMPlinthObject.PlinthSideTypes.FrontSide);
		sideOrder.Add(IDMPlinthObject.PlinthSideTypes.LeftSide);
		sideOrder.Add(IDMPlinthObject.PlinthSideTypes.RightSide);
		foreach (IDMPlinthObject.PlinthSideTypes item in sideOrder)
		{
			if (supportedSides.Contains(item))
			{
				var (insObj3, insCmd3) = SanitaryPlacement.PlacePlinth(owner, ownerConnector, iDMObject, item, _equipmentProxies);
				AddRoomObjectToCommand(commands, insObj3, insCmd3, iDMObjectData.IDMObject, createdObjects);
			}
		}
		// End-side plinths are made by running CreatePlinthCommand2. The created object is
		// detected through a change of the current room object and recorded only if it has no
		// group.
		if (supportedSides.Contains(IDMPlinthObject.PlinthSideTypes.RightEndSide))
		{
			RoomObject previousCurrentRight = EffectiveRoom.CurrentRoomObject;
			commands.Insert(new CreatePlinthCommand2(owner, IDMPlinthObject.PlinthSideTypes.RightEndSide).InvokeWithUndo(true));
			RoomObject newCurrentRight = EffectiveRoom.CurrentRoomObject;
			if (previousCurrentRight != newCurrentRight && newCurrentRight.Group == null)
			{
				createdObjects.Add(newCurrentRight);
			}
		}
		if (supportedSides.Contains(IDMPlinthObject.PlinthSideTypes.LeftEndSide))
		{
			RoomObject previousCurrentLeft = EffectiveRoom.CurrentRoomObject;
			commands.Insert(new CreatePlinthCommand2(owner, IDMPlinthObject.PlinthSideTypes.LeftEndSide).InvokeWithUndo(true));
			RoomObject newCurrentLeft = EffectiveRoom.CurrentRoomObject;
			if (previousCurrentLeft != newCurrentLeft && newCurrentLeft.Group == null)
			{
				createdObjects.Add(newCurrentLeft);
			}
		}
	}

	/// <summary>
	/// Single-type form of the lookup below.
	/// </summary>
	private (IDMEquipmentProxy, IDMObject) FindEquipment(IDMEquipmentTypes equipmentType)
	{
		return FindEquipment(new List<IDMEquipmentTypes> { equipmentType });
	}

	/// <summary>
	/// Returns the first proxy whose original object is electrical equipment with one of the types,
	/// together with that original. The list must hold at least one type, because index 0 is read
	/// for the default.
	/// </summary>
	private (IDMEquipmentProxy, IDMObject) FindEquipment(List<IDMEquipmentTypes> equipmentTypes)
	{
		IDMTypeKeys typeKey = IDMTypeKeys.ElectricalEquipment;
		IDMObject iDMObject = null;
		IDMEquipmentProxy iDMEquipmentProxy = null;
		if (_equipmentProxies != null)
		{
			foreach (IDMEquipmentProxy item in _equipmentProxies)
			{
				IDMObject originalIDMObject = item?.OriginalIDMObject;
				// A matching original object ends the search at once and fixes both results.
				if (originalIDMObject != null && originalIDMObject.BaseType == typeKey && originalIDMObject.HasEquipmentsAny(equipmentTypes))
				{
					iDMObject = originalIDMObject;
					iDMEquipmentProxy = item;
					break;
				}
				// A proxy that itself matches is remembered but the search goes on, so the last
				// such proxy is kept unless a later item matches by its original object.
				if (item != null && item.BaseType == typeKey && item.HasEquipmentsAny(equipmentTypes))
				{
					iDMEquipmentProxy = item;
				}
			}
		}
		// Without a matching original, the object becomes the default for the first listed type,
		// while any remembered proxy is still returned.
		if (iDMObject == null)
		{
			iDMObject = IDMDefaultEquipmentsManager.Instance.GetElectricalEquipmentObject(equipmentTypes[0]);
		}
		return (iDMEquipmentProxy, iDMObject);
	}

	/// <summary>
	/// Same search as FindEquipment but by base type only. There is no default fallback, so both
	/// values can be null.
	/// </summary>
	private (IDMEquipmentProxy, IDMObject) FindEquipmentByType(IDMTypeKeys typeKey)
	{
		IDMObject iDMObject = null;
		IDMEquipmentProxy iDMEquipmentProxy = null;
		if (_equipmentProxies != null)
		{
			foreach (IDMEquipmentProxy item in _equipmentProxies)
			{
				IDMObject originalIDMObject = item?.OriginalIDMObject;
				if (originalIDMObject != null && originalIDMObject.BaseType == typeKey)
				{
					iDMObject = originalIDMObject;
					iDMEquipmentProxy = item;
					break;
				}
				if (item != null && item.BaseType == typeKey)
				{
					iDMEquipmentProxy = item;
				}
			}
		}
		return (iDMEquipmentProxy, iDMObject);
	}

	/// <summary>
	/// Positions a copy of the owner connector for one generated object. p is the offset location
	/// transformed by target's matrix, and p2 is p sent back through that matrix's inverse. Both
	/// are computed before target moves.
	/// </summary>
	private static void AlignConnector(AbstractConnector target, AbstractConnector offset, AbstractConnector globalConnector, double height)
	{
		// Both points use target's original matrix, because target.Location is only reassigned
		// afterwards.
		Point3D p = target.Matrix.Transform(offset.Location);
		Point3D p2 = target.Matrix.Inverse.Transform(p);
		// target takes p2's X and Y at the requested height, and the object's global connector
		// takes p's X and Y at that same height.
		target.Location = new Point3D(p2.X, p2.Y, height);
		globalConnector.Location = new Point3D(p.X, p.Y, target.Location.Z);
		// Rotation accumulates the offset's Z rotation before the global connector's rotation is
		// aligned to target.
		target.RotationZ += offset.RotationZ;
		SanitaryPlacement.AlignConnectorRotation(target, globalConnector);
	}

	/// <summary>
	/// Returns (null, null) when no connection object exists for this object and carcase height;
	/// callers check both values.
	/// </summary>
	internal static (RoomObject, Command) CreateWorktopConnectionObject(IDMObject idmObject, double carcaseHeight, AbstractConnector connector, double topHeight)
	{
		IDMObjectData iDMObjectData = IDMDefaultEquipmentsManager.Instance.GetWorktopConnectionObject(idmObject, carcaseHeight);
		if (iDMObjectData == null)
		{
			return (null, null);
		}
		return CreateHiddenRoomObject(iDMObjectData, connector, topHeight);
	}

	/// <summary>
	/// Same pattern for the accessory chosen by carcase height and database info.
	/// </summary>
	internal static (RoomObject, Command) CreateWorktopAccessoryObject(double carcaseHeight, IDMDatabaseInfo databaseInfo, AbstractConnector connector, double topHeight)
	{
		IDMObjectData iDMObjectData = IDMDefaultEquipmentsManager.Instance.GetWorktopAccessoryForHole(carcaseHeight, databaseInfo);
		if (iDMObjectData == null)
		{
			return (null, null);
		}
		return CreateHiddenRoomObject(iDMObjectData, connector, topHeight);
	}

	/// <summary>
	/// Creates an object whose top sits at topHeight, runs its add command and then marks it
	/// hidden.
	/// </summary>
	private static (RoomObject, Command) CreateHiddenRoomObject(IDMObjectData objectData, AbstractConnector connector, double topHeight)
	{
		RoomObject roomObject = new RoomObject(objectData, true);
		roomObject.Connector = connector.Copy();
		// The Z is topHeight minus the object's height; for example, a top of 900 and a height of
		// 40 give 860.
		roomObject.Location = new Point3D(roomObject.Connector.Location.X, roomObject.Connector.Location.Y, topHeight - roomObject.Height);
		roomObject.Angle = roomObject.Connector.RotationZ;
		// The add command runs before Hidden is set, so the object is added first and hidden
		// afterwards.
		Command command = new AddRoomObjectCommand(roomObject, roomObject.Connector).InvokeWithUndo(true);
		roomObject.Hidden = true;
		return (roomObject, command);
	}
}
