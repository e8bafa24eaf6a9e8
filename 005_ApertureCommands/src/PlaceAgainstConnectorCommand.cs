/*
 * Builds an undoable command that adds a new room object placed against an existing room object's
 * connector. DoCommand copies the existing connector and classifies the new object by base type,
 * type key class and order number. It then shifts the copy: panels and Shelf-class objects move
 * back by their thickness, while Basic base cabinets and corner cabinets move to the right or left
 * of the existing object. Panels also take their height and width from the existing object, and
 * corners get their "t" shape parameter clamped. The adjusted copy becomes the connector of a new
 * RoomObject added through AddRoomObjectCommand.
 */
using System;
using Priteza.Framework.Command;
using Command = Priteza.Framework.Command.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    public class PlaceAgainstConnectorCommand : Priteza.Framework.Command.Command
    {
        RoomObject _roomObject;
        Priteza.Datamodel.Architect.SanitaryObjects.ISanitary _newSanitaryObject;
        /// <summary>
        /// Its matrix places the new object's side bounding boxes for the overlap test.
        /// </summary>
        AbstractConnector _newConnector;
        /// <summary>
        /// Pokud true, tak se dava doprava
        /// </summary>
        bool? _rightClickAdd;

        public PlaceAgainstConnectorCommand(string desc, RoomObject ro, Priteza.Datamodel.Architect.SanitaryObjects.ISanitary newSanitaryObject, AbstractConnector cc, bool? rightClickAdd = null) : base(desc)
        {
            _roomObject = ro;
            _newSanitaryObject = newSanitaryObject;
            _newConnector = cc;
            _rightClickAdd = rightClickAdd;
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            var cmd = new UndoCumulativeCommand(this);
            IDMObjectData idmo = _roomObject?.SanitaryObject?.GetIDMObjectData();
            if (idmo == null)
                return Command.DoNothing;

            IDMObjectData idmoNew = _newSanitaryObject?.GetIDMObjectData();
            if (idmoNew == null)
                return Command.DoNothing;

            // _roomObject is non-null here because idmo was obtained through it; every branch
            // below edits only this copy.
            AbstractConnector cc = _roomObject?.Connector.Copy();
            // The order number is lowered before comparing, so any casing of "fvq" matches; a null
            // order number gives false.
            bool isPanel = idmoNew?.IDMObject?.BaseType == IDMTypeKeys.KeyEquipment && idmoNew.OrderNumber?.ToLower() == "fvq";
            bool isBaseCorner = idmoNew?.IDMObject?.BaseType == IDMTypeKeys.KeyBaseCabinet && idmoNew.IDMObject.TypeKeyClass == IDMTypeKeyClass.BaseCorner;
            // Wall and column corners are also identified by the BaseCorner type key class; only
            // their base type differs.
            bool isWallCorner = idmoNew?.IDMObject?.BaseType == IDMTypeKeys.KeyWallCabinet && idmoNew.IDMObject.TypeKeyClass == IDMTypeKeyClass.BaseCorner;
            bool isColumnCorner = idmoNew?.IDMObject?.BaseType == IDMTypeKeys.KeyColumnCabinet && idmoNew.IDMObject.TypeKeyClass == IDMTypeKeyClass.BaseCorner;
            bool isSinkCabinet = idmoNew?.IDMObject?.BaseType == IDMTypeKeys.KeyBaseCabinet && idmoNew?.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Basic;
            bool isSidePanel = idmoNew?.IDMObject?.TypeKeyClass == IDMTypeKeyClass.Shelf;

            // In the else-if chain the first true flag wins, so a panel whose class is also Shelf
            // takes the panel branch.
            if (isPanel)
            {
                // Panel height is the existing height plus its default mounting height. For
                // example, 720 with mounting 150 gives h = 870, and the width copies the existing
                // object's width.
                idmoNew.IDMObject.BasicProfile.SetShapeParameters("h", idmo.Height + idmo.GetDefaultMountingHeight(idmo.Height));
                idmoNew.IDMObject.BasicProfile.SetShapeParameters("b", idmo.Width);
                // Y is pulled back by the new object's thickness and Z is reset to 0.
                cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X, cc.Location.Y - idmoNew.Thickness, 0);
            }
            else if (isSidePanel)
            {
                cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X, cc.Location.Y - idmoNew.Thickness, 0);
            }
            else if (isSinkCabinet)
            {
                IDMObject roomObjectIDM = idmo.IDMObject;
                BoundingBox bbPrev = roomObjectIDM.GetBoundingBoxOfRightSide(_roomObject.GlobalMatrix);
                BoundingBox bbNew = idmoNew.IDMObject.GetBoundingBoxOfLeftSide(_newConnector.Matrix);
                bbNew.Add(idmoNew.IDMObject.GetBoundingBoxOfRightSide(_newConnector.Matrix));

                var zNew = cc.Location.Z;
                // bbPrev is the existing object's right side in global coordinates and bbNew spans
                // both sides of the new object at _newConnector. Overlap, or an explicit true
                // flag, puts the new object to the right, otherwise to the left; null and false
                // act the same. For example, X 1000, existing width 600 and new width 400 give
                // 1600 or 600.
                if (bbPrev.Intersects(bbNew) || (_rightClickAdd.HasValue && _rightClickAdd.Value == true))
                {
                    cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X + roomObjectIDM.Width, cc.Location.Y, zNew);
                }
                else
                {
                    cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X - idmoNew.Width, cc.Location.Y, zNew);
                }

            }
            else if (isBaseCorner || isWallCorner || isColumnCorner)
            {
                IDMObject roomObjectIDM = idmo.IDMObject;
                BoundingBox bbPrev = roomObjectIDM.GetBoundingBoxOfRightSide(_roomObject.GlobalMatrix);
                BoundingBox bbNew = idmoNew.IDMObject.GetBoundingBoxOfLeftSide(_newConnector.Matrix);
                bbNew.Add(idmoNew.IDMObject.GetBoundingBoxOfRightSide(_newConnector.Matrix));

                // To is the upper bound and From the lower bound of "t"; a null To falls back to
                // the existing object's thickness.
                var thickness = idmoNew.IDMObject.BasicProfile.ShapeParameters["t"].To;
                var thickness2 = idmoNew.IDMObject.BasicProfile.ShapeParameters["t"].From;
                if (thickness == null)
                    thickness = idmo.Thickness;
                // The offset is the existing thickness plus 16, clamped to To first and then to
                // From. For example, thickness 18 with To 30 gives 34, then 30. If To is null, it
                // becomes 18, so the result is 18. A null From skips the lower clamp because the
                // lifted comparison is false.
                var posun = idmo.Thickness + 16d;
                if (posun > thickness)
                    posun = (double)thickness;
                if (posun < thickness2)
                    posun = (double)thickness2;
                double zNew = cc.Location.Z;
                // Side panels tied to plinth height go to Z = 0; others keep the connector's Z.
                if (idmoNew.IDMObject.IsSidePanelWithConnectedPlinthHeight())
                    zNew = 0;

                // Same right-or-left rule as the sink cabinet branch; the clamped "t" is set on
                // both sides before the move.
                if (bbPrev.Intersects(bbNew) || (_rightClickAdd.HasValue && _rightClickAdd.Value == true))
                {
                    idmoNew.IDMObject.BasicProfile.SetShapeParameters("t", posun);
                    cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X + roomObjectIDM.Width, cc.Location.Y, zNew);
                }
                else
                {
                    idmoNew.IDMObject.BasicProfile.SetShapeParameters("t", posun);
                    cc.Location = new Priteza.Geom3D.Point3D(cc.Location.X - idmoNew.Width, cc.Location.Y, zNew);
                }
            }

            // An object matching no branch is added at an unmodified copy of the existing
            // connector.
            cmd.Insert(new AddRoomObjectCommand(new RoomObject(idmoNew, true), cc).InvokeWithUndo(true));

            return cmd;
        }



    }
}
