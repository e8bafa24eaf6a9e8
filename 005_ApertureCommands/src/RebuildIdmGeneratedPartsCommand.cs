/*
 * Rebuilds generated parts for IDM carcases taken either from a group object or from a given list
 * of room objects, and collects every change in one UndoCumulativeCommand that is returned as the
 * undo step. For each carcase that exists in the database, it first removes the carcase's front
 * element children. It then places one recess element for each supported recess type whose side
 * touches a surface, but only when recess generation is enabled on the object and in
 * IDMDatabaseBuilder, and the brand has variation type A. Each created element is added to the
 * room and, when a group was given, moved into that group. Afterwards the group recomputes its
 * location, the object that was current at the start is reselected if it belongs to the group, and
 * the first recess element in the group gets its texture mapping rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// creates and updates generated parts of product (front elements, recess elements)
    /// </summary>
    public class RebuildIdmGeneratedPartsCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Group object to rebuild
        /// </summary>
        Priteza.Datamodel.Architect.GroupObjects.GroupObject mTarget;

        /// <summary>
        /// Room objects to rebuild
        /// </summary>
        List<RoomObject> mRoomObjects;

        /// <summary>
        /// creates command for single group object
        /// </summary>
        /// <param name="target"></param>
        public RebuildIdmGeneratedPartsCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject target) : base("RebuildIDMObjectGeneratedPartsCommand")
        {
            // Only the group is stored here, so mRoomObjects stays null and DoCommand derives the
            // carcases from the group on its first run.
            this.mTarget = target;
        }

        /// <summary>
        /// creates command for provided room objects
        /// </summary>
        /// <param name="roomObjects"></param>
        public RebuildIdmGeneratedPartsCommand(List<RoomObject> roomObjects) : base("RebuildIDMObjectGeneratedPartsCommand")
        {
            // With this constructor mTarget stays null, so nothing is moved into a group, no group
            // location is set up and FixDrawersMapping returns at once.
            this.mRoomObjects = roomObjects;
        }

        /// <summary>
        /// Overriding base do command method
        /// </summary>
        /// <returns>Return undo cumulative command if is ok, in other case return DoNothing</returns>
        protected override Command DoCommand()
        {
            if (mRoomObjects == null)
            {
                if (this.mTarget == null)
                {
                    return Command.DoNothing;
                }

                // The derived list is kept in mRoomObjects, so a later DoCommand on the same
                // instance reuses it instead of reading the group again.
                mRoomObjects = GetIDMCarcases(mTarget);
            }

            // A group with no qualifying carcases, or an empty list passed in, yields DoNothing
            // rather than an empty cumulative command.
            if (mRoomObjects == null || mRoomObjects.Count == 0)
            {
                return Command.DoNothing;
            }

            // Captured before any child command runs, so the selection restored at the end is the
            // one that was current when the rebuild started.
            RoomObject currentRoomObject = EffectiveRoom?.CurrentRoomObject;
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            foreach (RoomObject mRoomObject in mRoomObjects)
            {
                IDMObjectData idmObjectData = mRoomObject.SanitaryObject.GetIDMObjectData();

                // An object without data, or one missing from the database, is skipped, keeping
                // any commands already collected for earlier objects in the list.
                if (idmObjectData == null)
                {
                    continue;
                }

                if (!idmObjectData.ExistInDatabase())
                {
                    continue;
                }

                var children = idmObjectData.IDMObject.Children?.Where(child => child.BaseType == IDMTypeKeys.FrontElement).ToList();

                // Each front element child is removed through RemovePlinthCommand before any
                // recess element is placed for this carcase.
                foreach (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject drawer in children)
                {
                    command.Insert(new RemovePlinthCommand(idmObjectData.IDMObject, drawer).InvokeWithUndo(true));
                }

                List<(RoomObject, AbstractConnector)> creationData = new List<(RoomObject, AbstractConnector)>();

                if (idmObjectData.IDMObject.GenerateRecessElements && IDMDatabaseBuilder.Instance.CanGenerateRecessElement)
                {
                    // Because && binds tighter than ||, a base cabinet qualifies with no further
                    // check, while a bridge qualifies only when it has any bottom front element
                    // equipment.
                    if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.BaseCabinet || idmObjectData.IDMObject.BaseType == IDMTypeKeys.Bridge
                        && idmObjectData.IDMObject.HasEquipmentsAny(CabinetPlacementBase.FrontElementEquipmentBottom))
                    {
                        if (SanitaryPlacement.HasBrandVariationTypeA(idmObjectData.BrandID))
                        {
                            foreach (IDMRecessElementObject.RecessElementTypes recessType in IDMGeometryBuilder.Instance.GetSupportedRecessElementTypes(idmObjectData.IDMObject))
                            {
                                // A recess type is placed only when the carcase's connector
                                // touches a surface on the side mapped from that type. The
                                // placement height is the top of the carcase: for example, a
                                // mounting height of 150 plus a height of 720 gives 870.
                                if (IDMGeometryBuilder.Instance.ConnctedToSurface(mRoomObject.Connector, idmObjectData.IDMObject, IDMSideTypesMapper.GetSideType(recessType)))
                                {
                                    creationData.Add(SanitaryPlacement.PlaceRecessElement(mRoomObject.Connector, idmObjectData.IDMObject, recessType, null, mRoomObject.MountingHeight + mRoomObject.Height, null));
                                }
                            }
                        }
                    }
                }

                // Placements are gathered first and added afterwards. Each added object is moved
                // into the group only when the command was built from a group.
                foreach ((RoomObject, AbstractConnector) roomObjectConnector in creationData)
                {
                    command.Insert(new AddRoomObjectCommand(roomObjectConnector.Item1, roomObjectConnector.Item2).InvokeWithUndo(true));

                    if (mTarget != null)
                    {
                        command.Insert(new MoveRoomObjectToGroupCommand(roomObjectConnector.Item1, mTarget).InvokeWithUndo(true));
                    }
                }
            }

            if (mTarget != null)
            {
                // Runs after all additions so that the group location reflects the new children.
                mTarget.SetupLocation(true);
            }

            if (currentRoomObject != null)
            {
                if (mTarget != null)
                {
                    if (mTarget.Children.Contains(currentRoomObject))
                    {
                        // Reselection happens only for a group build, and only if the previously
                        // current object is still among the group's children.
                        command.Insert(new PointerSelectCommand(currentRoomObject).InvokeWithUndo(true));
                    }
                }
            }


            // Called with mTarget, so a build from a room object list skips the texture step.
            FixDrawersMapping(mTarget);
            return command;
        }

        /// <summary>
        /// Get wrapper for room object
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        private RoomObject GetWrapper(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
        {
            // Linear scan of the current room's objects. Returns the first object whose IDM data
            // refers to the same IDM object instance, or null when none does.
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                if (roomObject.SanitaryObject?.GetIDMObjectData() != null)
                {
                    if (roomObject.SanitaryObject?.GetIDMObjectData().IDMObject == idmObject)
                    {
                        return roomObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns list of idm carcases from provided group object
        /// </summary>
        /// <param name="groupObject"></param>
        /// <returns></returns>
        private List<RoomObject> GetIDMCarcases(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            List<RoomObject> results = new List<RoomObject>();

            // Keeps only top-level objects (those with no parent): bridges that have any bottom
            // front element equipment, and base or wall cabinets.
            foreach (RoomObject roomObject in groupObject.RoomObjects)
            {
                IDMObjectData idmObjectData = roomObject?.SanitaryObject?.GetIDMObjectData();

                if (idmObjectData != null)
                {
                    if (idmObjectData.IDMObject.Parent == null)
                    {
                        if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.Bridge
                            && idmObjectData.IDMObject.HasEquipmentsAny(CabinetPlacementBase.FrontElementEquipmentBottom))
                        {
                            results.Add(roomObject);
                        }
                        else
                        {
                            if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.BaseCabinet || idmObjectData.IDMObject.BaseType == IDMTypeKeys.WallCabinet)
                            {
                                results.Add(roomObject);
                            }
                        }
                    }
                }
            }

            return results;
        }

        private void FixDrawersMapping(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            if (groupObject == null)
            {
                return;
            }
            foreach (RoomObject groupChild in groupObject.RoomObjects)
            {
                // Only the first recess element found in the group is processed. The method
                // returns after remapping it, and it also stops searching when no material data
                // comes back.
                if (groupChild.SanitaryObject != null && groupChild.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Priteza)
                {
                    IDMRecessElementObject recessElement = ((IDMObjectData)groupChild.SanitaryObject).IDMObject as IDMRecessElementObject;
                    if (recessElement != null)
                    {
                        IDMMaterialData materialData = IDMGeometryBuilder.Instance.SetRecessElementTextureOffset(recessElement, groupChild.Width);
                        if (materialData == null)
                        {
                            return;
                        }
                        var geometries = groupChild.Object3D.GetGeometries();
                        for (var index = 0; index < geometries.Count; index++)
                        {
                            IndexedFaceSet indexedFaceSet = geometries[index] as IndexedFaceSet;
                            if (indexedFaceSet != null)
                            {
                                // Existing texture coordinates are cleared so that auto mapping
                                // rebuilds them from the material data.
                                indexedFaceSet.SetTexCoords(null);
                                double textureAllignment = materialData.TextureAllignment;
                                double textureHeight = materialData.TextureHeight;
                                double textureWidth = materialData.TextureWidth;
                                // The offset is passed as minus half of the material's
                                // TextureOffset; for example, 300 becomes -150.
                                GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, -materialData.TextureOffset / 2, textureAllignment, textureHeight, textureWidth);
                                // Each remapped face set marks the room object's visualisation as
                                // changed.
                                ChangeManager.Invalidate(groupChild, ChangeAspect.Visualisation);

                            }

                        }
                        return;
                    }
                }
            }
        }

    }
}
