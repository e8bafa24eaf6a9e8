using System.Collections.Generic;

using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Команда перемещения элемента помещения
    /// </summary>
    public class ConnectorLocationCommand : ElementCommandBase
    {
        private readonly AbstractConnector moveFromConnector;

        private readonly RoomElement.UserLocationTypes moveFromUserLocationTypes;

        /// <summary>
        /// Координаты в системе координат родительского элемента помещения для перемещения объекта помещения
        /// </summary>
        private readonly Point3D moveToRoomElementLocation;

        /// <summary>
        /// Угол для поворота объекта помещения
        /// </summary>
        private readonly double moveToRotationZ = double.NaN;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="raElement">Элемент помещения над которым проводится операция</param>
        /// <param name="moveTo">Координаты в системе координат родительского элемента помещения для перемещения объекта помещения</param>
        /// <param name="connector">Коннектор, от которого необходимо произвести перемещение</param>
        /// <param name="userLocationType">Тип позиционирования от которого нужно произвести перемещение</param>
        public ConnectorLocationCommand(RoomElement raElement, Point3D moveTo, AbstractConnector connector,
            RoomElement.UserLocationTypes userLocationType)
            : base(FrameworkStrings.SET_DISTANCE, raElement)
        {
            moveFromConnector = connector;
            moveFromUserLocationTypes = userLocationType;
            moveToRoomElementLocation = moveTo;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="roomElement">Элемент помещения над которым проводится операция</param>
        /// <param name="moveTo">Координаты в системе координат родительского элемента помещения для перемещения объекта помещения</param>
        /// <param name="angle">Угол для поворота объекта помещения</param>
        /// <param name="connector">Коннектор, от которого необходимо произвести перемещение</param>
        /// <param name="userLocationType">Тип позиционирования от которого нужно произвести перемещение</param>
        public ConnectorLocationCommand(RoomElement roomElement, Point3D moveTo, double angle, AbstractConnector connector,
            RoomElement.UserLocationTypes userLocationType)
            : this(roomElement, moveTo, connector, userLocationType)
        {
            moveToRotationZ = angle;
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand cc = new UndoCumulativeCommand(this);

            // A corner mural cannot be moved directly. It is first converted into a free mural,
            // and then the move is reissued on the new current mural. Both steps go into one undo.
            if (RoomElement is CornerMural)
            {
                // A connector sitting at the origin (within tolerance 1) gives no offset, so
                // nothing is done.
                if (moveFromConnector.Location.ToPointXY().Equals(Point2D.Zero, 1))
                    return DoNothing;

                // The mural is made visible before conversion, so the free mural that replaces it
                // is shown.
                RoomElement.Visible = true;
                ChangeManager.Invalidate(RoomElement, ChangeAspect.Hidden);

                cc.Insert(new ConvertMuralToFreeCommand(CommandsStrings.CONVERT_INTO_FREE_MURAL,
                    (Mural) RoomElement).InvokeWithUndo(true));
                cc.Insert(
                    new ConnectorLocationCommand(Get.CurMural, moveToRoomElementLocation, moveToRotationZ, moveFromConnector,
                        moveFromUserLocationTypes).InvokeWithUndo(true));

                return cc;
            }

            // The full prior state is captured before the connector changes: connector, location
            // type, global location and angle. Global values depend on the connector.
            AbstractConnector oldConnector = RoomElement.Connector;
            RoomElement.UserLocationTypes oldUserLocationTypes = RoomElement.UserLocationType;
            Point3D oldLocation = RoomElement.GlobalConnector.Location;
            double oldAngle = RoomElement.GlobalConnector.RotationZ;
            RoomElement.Connector = moveFromConnector;
            RoomElement.SetUserLocationType(moveFromUserLocationTypes);

            // A group is moved by a translation delta so all its children follow. A plain element
            // gets the absolute location.
            GroupObject re = RoomElement as GroupObject;
            if (re != null)
            {
                new TranslateElementsCommand(string.Empty, new List<RoomElement> {re},
                    moveToRoomElementLocation - oldLocation, Modes, false).BlankInvoke();
            }
            else
            {
                RoomElement.GlobalConnector.Location = moveToRoomElementLocation;
            }

            // NaN angle means the first constructor was used, so the rotation is left unchanged.
            if (!double.IsNaN(moveToRotationZ))
            {
                RoomElement.GlobalConnector.RotationZ = moveToRotationZ;
            }

            if (Get.UIManager.ViewMode == ViewModes.Surface)
                EffectiveRoom.SetParentFaceAsCurrent(RoomElement);

            ChangeManager.Invalidate(RoomElement, ChangeAspect.Geometry);

            // The inverse command restores the old connector, location type, position and angle in
            // a single step.
            cc.Insert(new ConnectorLocationCommand(RoomElement, oldLocation, oldAngle, oldConnector, oldUserLocationTypes));

            // A moved room object may change mural sizing, so that change is added to the same
            // undo.
            if (RoomElement is RoomObject)
                cc.Insert(MuralSizing.TryInvoke((RoomObject) RoomElement));

            return cc;
        }
    }
}
