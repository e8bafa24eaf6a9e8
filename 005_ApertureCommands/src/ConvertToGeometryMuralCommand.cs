/*
 * Turns a room object and its components into GeometryMural walls, keeping components that cannot
 * be converted as standalone room objects. Each converted wall copies the component's connector,
 * location and rotations, is placed, and can be tiled with the given schema. When several elements
 * result, they are grouped and the original's details are copied onto the group, and the result
 * joins the original's group. The original is then removed and a DeleteRoomElementsCommand is
 * recorded in the returned undo command. A command built from stored elements and connectors
 * re-adds them instead of converting.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// converts a room object and its components into geometry walls
    /// </summary>
    public sealed class ConvertToGeometryMuralCommand : PlacementCommand
    {
        /// <summary>
        /// _elements and _connectors are parallel lists, pairing connector i with element i. Both
        /// are null when the command converts an object.
        /// </summary>
        private readonly List<RoomElement> _elements;
        private readonly List<AbstractConnector> _connectors;
        private readonly TilingSchema _tilingSchema;

        /// <summary>
        /// create new command
        /// </summary>
        /// <param name="roomObject"> object to convert </param>
        /// <param name="tilingSchema"> tiling applied to the created walls </param>
        public ConvertToGeometryMuralCommand(RoomObject roomObject, TilingSchema tilingSchema = null)
            : base(CommandsStrings.CONVERT_INTO_GEOMETRY_MURAL)
        {
            // Only the converting constructor rejects a null object.
            if (roomObject == null)
                throw new ArgumentNullException(nameof(roomObject));
            RoomObject = roomObject;
            _tilingSchema = tilingSchema;
        }

        /// <summary>
        /// create command restoring already converted elements
        /// </summary>
        public ConvertToGeometryMuralCommand(List<RoomElement> elements, List<AbstractConnector> connectors, RoomObject roomObject)
            : base(CommandsStrings.CONVERT_INTO_GEOMETRY_MURAL)
        {
            _elements = elements;
            _connectors = connectors;
            RoomObject = roomObject;
        }

        private RoomObject RoomObject { get; }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand undo = new UndoCumulativeCommand(this);
            // Restore mode: the stored elements are re-added and nothing is converted.
            if (_elements != null)
            {
                RestoreElements(undo);
                return undo;
            }

            // The group is read before the original object is removed below.
            GroupObject group = RoomObject.Group;
            MuralCollection murals = new MuralCollection();
            List<AbstractConnector> connectors = new List<AbstractConnector>();
            IEnumerable<RoomObject> components = GroupObjectsCommand.EnumerateComponents(RoomObject);
            List<RoomElement> created = new List<RoomElement>();
            bool hasTileable = ContainsTileable(components);

            foreach (RoomObject component in components)
            {
                // Because && binds tighter than ||, this reads (hasTileable && !tileable) ||
                // !convertible. Example: if any component is tileable, a convertible but
                // non-tileable component stays an object. If none is tileable, only convertibility
                // decides.
                if (hasTileable && !IsTileableObject(component) || !IsConvertible(component))
                {
                    created.Add(component);
                    Get.CurRoom.RoomObjects.Add(component);
                    Enumerator.RegisterNewInstance(component);
                    Get.CurRoom.CurrentRoomObject = component;
                    ChangeManager.Invalidate(component, ChangeAspect.Structure);
                    new PointerSelectCommand(component).Invoke(true);
                }
                else
                {
                    Mural mural = new GeometryMural(component.Object3D);
                    murals.Add(mural);
                    created.Add(mural);
                    mural.Connector = component.Connector.Copy();
                    connectors.Add(mural.Connector);
                    mural.GlobalConnector.Location = component.GlobalConnector.Location;
                    mural.GlobalConnector.RotationX = component.GlobalConnector.RotationX;
                    mural.GlobalConnector.RotationY = component.GlobalConnector.RotationY;
                    mural.GlobalConnector.RotationZ = component.GlobalConnector.RotationZ;
                    Get.CurRoom.Murals.Add(mural);
                    Enumerator.RegisterNewInstance(mural);
                    Get.CurRoom.CurrentMural = mural;
                    ChangeManager.Invalidate(mural, ChangeAspect.Structure);
                    // The wall's parent face is made current before PlaceMuralCommand runs on the
                    // wall.
                    EffectiveRoom.SetParentFaceAsCurrent(mural);
                    new PlaceMuralCommand(mural).Invoke(true);

                    // Because of the filter above, when hasTileable is true every wall reaching
                    // here comes from a tileable component.
                    if (hasTileable && _tilingSchema != null)
                    {
                        // Automatic edge creation is switched off while the faces are tiled and
                        // switched back on afterwards, but only if it was on before.
                        bool autocreateEdges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
                        if (autocreateEdges)
                            Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;

                        foreach (ConstructionFace face in mural.AllFaces)
                        {
                            // Only faces whose main region has a fill region are tiled.
                            if (face.Surface.MainRegion.FillRegion != null)
                            {
                                TileRegionCommand tileCommand = new TileRegionCommand("TileMural", face.Surface.MainRegion.FillRegion, _tilingSchema);
                                tileCommand.BlankInvoke();
                            }
                        }

                        if (autocreateEdges)
                            Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = true;
                    }
                }
            }

            if (created.Count > 1)
            {
                // The new group is recognised by the rise in the group count and is taken to be
                // the last entry in the list.
                int groupCount = Get.CurRoom.GroupObjects.Count;
                undo.Insert(new CreateGroupCommand(created, RoomObject.Connector.Copy(), null).Perform());
                if (Get.CurRoom.GroupObjects.Count > groupCount)
                {
                    GroupObject newGroup = Get.CurRoom.GroupObjects[Get.CurRoom.GroupObjects.Count - 1];
                    if (newGroup?.Details != null)
                    {
                        newGroup.Details.OrderNumber = RoomObject.OrderNumber;
                        newGroup.Details.Description = RoomObject.SanitaryObject?.Description;
                        newGroup.Details.Manufacturer = RoomObject.Brand;
                        newGroup.Details.BrandID = RoomObject.SanitaryObject?.BrandID;
                        newGroup.Details.Name = RoomObject.Name;
                        newGroup.Details.Price = new Price((double)RoomObject.Price);
                        newGroup.Details.Series = RoomObject.Series;
                        newGroup.Details.ObjectID = RoomObject.SanitaryObject?.ObjectID;
                        // The group takes the original's order number, description, brand, name,
                        // price, series and object ID, and is excluded from tiling plans.
                        newGroup.Details.SkipTilingPlans = true;
                    }
                }
            }

            // The result joins the original's group: the new group when several elements were
            // created, the single element when one was, else the current wall.
            if (group != null)
            {
                if (created.Count > 1)
                    group.Add(Get.CurRoom.CurrentGroupObject);
                else if (created.Count == 1)
                    group.Add(created[0]);
                else
                    group.Add(Get.CurRoom.CurrentMural);
            }

            // The delete command is inserted as constructed, while the removal of the original is
            // performed now and its result inserted.
            undo.Insert(new DeleteRoomElementsCommand(null, created, connectors, RoomObject));
            undo.Insert(new RemoveRoomObjectCommand(RoomObject, false).Perform());
            return undo;
        }

        private bool ContainsTileable(IEnumerable<RoomObject> roomObjects)
        {
            foreach (RoomObject roomObject in roomObjects)
            {
                if (HasTileableMaterial(roomObject.Object3D))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// true, if the object uses a tileable material
        /// </summary>
        public static bool IsTileableObject(RoomObject roomObject)
        {
            return HasTileableMaterial(roomObject.Object3D);
        }

        /// <summary>
        /// The check recurses through object groups. A material object counts when its material's
        /// template name or name is one of the two tileable names. A null material, or any other
        /// object type, does not count.
        /// </summary>
        private static bool HasTileableMaterial(Object3D object3D)
        {
            if (object3D is MaterialObejct3D materialObject)
            {
                if (materialObject.Material == null)
                    return false;
                return IsTileableMaterialName(materialObject.Material.TemplateName) || IsTileableMaterialName(materialObject.Material.Name);
            }

            if (object3D is Object3DGroup objectGroup)
            {
                foreach (Object3D child in objectGroup.Children)
                {
                    if (HasTileableMaterial(child))
                        return true;
                }
            }
            return false;
        }

        private static bool IsTileableMaterialName(string name)
        {
            return name == "OBJECT_TILEABLE_MATERIAL" || name == "Object tileable material";
        }

        private bool IsConvertible(RoomObject roomObject)
        {
            // An object is rejected only when all three dimensions are below 100. For example, 50
            // by 50 by 150 passes this check and TilingAction then decides.
            double minSize = 100d;
            if (roomObject.Width < minSize && roomObject.Thickness < minSize && roomObject.Height < minSize)
                return false;
            return TilingAction.IsEligibleForTiling(roomObject);
        }

        /// <summary>
        /// Each element gets the connector at the same index, so _connectors must be at least as
        /// long as _elements. Walls and objects are re-added, registered, made current and added to
        /// the original's group, and the same delete and removal pair is recorded.
        /// </summary>
        private void RestoreElements(CumulativeCommand undo)
        {
            GroupObject group = RoomObject.Group;
            for (int i = 0; i < _elements.Count; i++)
            {
                RoomElement element = _elements[i];
                element.Connector = _connectors[i];
                if (element is Mural mural)
                {
                    Get.CurRoom.Murals.Add(mural);
                    Enumerator.RegisterNewInstance(mural);
                    Get.CurRoom.CurrentMural = mural;
                    group?.Add(mural);
                    ChangeManager.Invalidate(mural, ChangeAspect.Structure);
                    EffectiveRoom.SetParentFaceAsCurrent(mural);
                    new PlaceMuralCommand(mural).Invoke(true);
                }
                else if (element is RoomObject roomObject)
                {
                    Get.CurRoom.RoomObjects.Add(roomObject);
                    Enumerator.RegisterNewInstance(roomObject);
                    Get.CurRoom.CurrentRoomObject = roomObject;
                    group?.Add(roomObject);
                    ChangeManager.Invalidate(roomObject, ChangeAspect.Structure);
                    new PointerSelectCommand(roomObject).Invoke(true);
                }
            }

            undo.Insert(new DeleteRoomElementsCommand(null, _elements, _connectors, RoomObject));
            undo.Insert(new RemoveRoomObjectCommand(RoomObject).Perform());
        }
    }
}
