/*
 * Mirrors room elements across a line. The elements are taken from the constructor, the current
 * selection, or the current object or mural (replaced by its group), and groups are flattened to
 * leaf elements. Each leaf is flipped in place and its connector is reflected across a line
 * through the old bounds center. Then the whole set is shifted so that its bounds center returns
 * to the old one. The undo is a MirrorCommand with the same elements and the resolved direction,
 * so undo mirrors once more.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Команда зеркального отражения выделенных объектов
    /// </summary>
    class MirrorCommand : PlacementCommand
    {
        /// <summary>
        /// Ось симметрии
        /// </summary>
        private Vector2D _axis = Vector2D.OrtY;

        /// <summary>
        /// Целевая координата в мировой системе координат.
        /// Если Nan, то вычисляется по центру выбранных элементов.
        /// </summary>
        private Vector2D _targetOrigin = Vector2D.NaN;

        /// <summary>
        /// Empty by default; DoCommand fills it from the selection and keeps the list it ends up
        /// with, which the undo command reuses.
        /// </summary>
        private List<RoomElement> _elements = new List<RoomElement>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public MirrorCommand() : base(CommandsStrings.MIRROR)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="axis">Ось симметрии</param>
        public MirrorCommand(Vector2D axis) : base(CommandsStrings.MIRROR)
        {
            _axis = axis;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="re">Объект элемента помещения</param>
        /// <param name="axis">Ось симметрии</param>
        public MirrorCommand(RoomElement re, Vector2D axis) : this(axis)
        {
            _elements = new List<RoomElement> {re};
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="elements">Объект элемента помещения</param>
        /// <param name="targetOrigin">Целевая координата в мировой системе координат.
        /// Если Nan, то вычисляется по центру выбранных элементов.</param>
        internal MirrorCommand(List<RoomElement> elements, Vector2D targetOrigin) : this()
        {
            _elements = elements;
            _targetOrigin = targetOrigin;
        }

        /// <summary>
        /// Performs the command
        /// </summary>
        /// <returns>Returns a command that performs the inverse operation in contrast with DoCommand</returns>
        protected override Command DoCommand()
        {
            // Fallback order: explicit elements, then the room selection, then the current mural
            // in Muralist mode or the current room object otherwise.
            if (_elements.Count == 0)
                _elements = Get.CurRoom.GetSelectedElements();
            if (_elements.Count == 0)
            {
                RoomElement obj = Get.UIManager.WorkMode != WorkModes.Muralist ? (RoomElement) Get.CurRoomObject : Get.CurMural;
                if (obj == null) return DoNothing;
                // An element that belongs to a group is replaced by the group, so the whole group
                // is mirrored.
                _elements.Add(obj.Group ?? obj);
            }

            // Only leaf elements are flipped and reflected; groups are recomputed afterwards from
            // their moved children.
            List<RoomElement> elements = GetSimpleElements(_elements);
            // The union of ground shapes before mirroring; its bounds give the line's center and
            // the center to return to.
            GeneralPath generalPath = new GeneralPath();
            foreach (RoomElement element in elements)
            {
                Area shape = element.GetShapeOnGround();
                if (generalPath.IsEmpty())
                    generalPath = new GeneralPath(shape);
                else
                    generalPath.Append(shape, false);

                Mural mural = element as Mural;
                if (mural != null)
                {
                    // Flipping changes only each element's own geometry; its position is reflected
                    // later in MirrorElements.
                    new FlipMuralCommand(mural).BlankInvoke();
                }
                else
                {
                    RoomObject roomObject = element as RoomObject;
                    if (roomObject != null)
                        new RotateFlipCommand2(roomObject, new RotateFlipStep(RotateFlipStepType.FlipX, Vector3D.OrtX, 0)).BlankInvoke();
                }
            }

            // The direction is resolved once and stored, and the undo command receives it, so undo
            // reflects across the same direction.
            if (_targetOrigin.IsNaN())
                _targetOrigin = GetUserOrigin(_elements.Count == 1 ? _elements[0] : null);

            Rectangle2D oldBounds = generalPath.GetBounds();
            IEnumerable<GroupObject> groupsToInvalidate = MirrorElements(elements, oldBounds, _targetOrigin);
            generalPath = RecalculateGeneralPath(elements, groupsToInvalidate);
            Rectangle2D newBounds = generalPath.GetBounds();
            // Vector from the new bounds center to the old one. For example, an old center of
            // (5,0) and a new center of (3,0) shift the top-level elements by (2,0).
            Vector2D center = new Vector2D(newBounds.Center, oldBounds.Center);
            if (!center.IsZero())
                new TranslateElementsCommand("!", _elements, new Vector3D(center, 0),
                    Get.UIManager.WorkMode, false).BlankInvoke();

            foreach (RoomElement element in _elements)
            {
                ChangeManager.Invalidate(element, ChangeAspect.Geometry);
            }

            return new MirrorCommand(_elements, _targetOrigin);
        }

        /// <summary>
        /// Воссоздает список элементов, раскручивая его на группы
        /// </summary>
        /// <param name="elements">Список элементов</param>
        /// <returns>Список простых элементов</returns>
        private List<RoomElement> GetSimpleElements(IEnumerable<RoomElement> elements)
        {
            var result = new List<RoomElement>();
            foreach (RoomElement re in elements)
            {
                GroupObject group = re as GroupObject;
                if (group != null)
                {
                    GetSimpleElements(group, result);
                }
                else
                {
                    result.Add(re);
                }
            }
            return result;
        }

        /// <summary>
        /// Recursive helper: nested groups are descended into, and only non-group children are
        /// collected.
        /// </summary>
        private void GetSimpleElements(GroupObject group, List<RoomElement> result)
        {
            foreach (RoomElement re in group.Children)
            {
                GroupObject simpleGroup = re as GroupObject;
                if (simpleGroup != null)
                {
                    GetSimpleElements(simpleGroup, result);
                }
                else
                {
                    result.Add(re);
                }
            }
        }

        /// <summary>
        /// Возвращает ось симметрии согласно заданным настройкам
        /// </summary>
        /// <param name="re">Объект, относительно которого производится операция</param>
        /// <returns>Ось симметрии</returns>
        private Vector2D GetUserOrigin(RoomElement re)
        {
            // With several elements, or none singled out, the configured axis is used as is.
            if (re == null)
                return _axis;
            // An axis other than the two unit axes is returned unchanged.
            if (_axis != Vector2D.OrtY && _axis != Vector2D.OrtX)
                return _axis;

            // For one element, the connector's own axis is carried through the parent's global
            // matrix. It is then projected to XY and normalized, and its negated normal is
            // returned, a direction at right angles to that axis.
            Matrix4D parentMatrix = re.Connector.Parent == null ? new Matrix4D() : re.Connector.Parent.GlobalMatrix;
            Vector3D globalOrigin = _axis == Vector2D.OrtY ? re.Connector.OrtY : re.Connector.OrtX;
            Vector3D parentOrigin = parentMatrix.Transform(globalOrigin);
            Vector2D orig = new Vector2D(parentOrigin.X, parentOrigin.Y);
            orig.Normalize();
            return -orig.Normal();
        }

        private IEnumerable<GroupObject> MirrorElements(IEnumerable<RoomElement> elements, Rectangle2D bounds, Vector2D targetOrigin)
        {
            List<GroupObject> result = new List<GroupObject>();
            // The line passes through the old bounds center; globalAngle is the angle in degrees
            // from the Y axis to the direction.
            Line2D line2D = new Line2D(bounds.Center, targetOrigin);//Ось симметрии
            double globalAngle = Vector2D.OrtY.GetAngle(targetOrigin) * 180/Math.PI;
            foreach (RoomElement element in elements)
            {
                // The reference point is the connector location moved by the element's width along
                // its rotated X axis.
                Point2D srcPoint = element.GlobalConnector.Location.ToPointXY();
                Vector2D vector = Vector2D.OrtX.Rotate(element.GlobalConnector.RotationZ * Math.PI / 180);
                srcPoint += vector * element.Width;

                // Reflection: the point is doubled across its projection on the line. For a line
                // along X, the point (0,2) projects to (0,0) and lands at (0,-2).
                Point2D projection = line2D.GetProjection(srcPoint);
                Vector2D p2p = new Vector2D(srcPoint, projection);
                Point2D targetProjection = projection + p2p;
                // The angle is mirrored as well: with globalAngle 0, a rotation of 30 becomes -30.
                element.GlobalConnector.RotationZ = -element.GlobalConnector.RotationZ - 2 * globalAngle;
                element.GlobalConnector.Location = new Point3D(targetProjection.X, targetProjection.Y, element.GlobalConnector.Location.Z);
                // The local connector is synced with the new location, and with the angle only
                // when the element allows angle changes.
                element.Connector.Location = element.Location; //Выравниваем GlobalConnector и Connector
                if (element.CanModifyAngle)
                    element.Connector.RotationZ = element.Angle;
                element.InvalidateLocation();
                // Each parent group is collected once, so RecalculateGeneralPath rebuilds its
                // location only once.
                if (element.Group != null && !result.Contains(element.Group))
                    result.Add(element.Group);
            }
            return result;
        }

        private GeneralPath RecalculateGeneralPath(IEnumerable<RoomElement> elements, IEnumerable<GroupObject> groupsToInvalidate)
        {
            // The shapes are read after each leaf's location is invalidated. Groups are set up
            // only after all leaves have been processed.
            GeneralPath bounds = null;
            foreach (RoomElement element in elements)
            {
                element.InvalidateLocation();
                Area shape = element.GetShapeOnGround();
                if (bounds == null)
                {
                    bounds = new GeneralPath(shape);
                }
                else
                {
                    bounds.Append(shape, false);
                }
            }

            foreach (GroupObject group in groupsToInvalidate)
            {
                group.SetupLocation(true);
            }

            return bounds;
        }
    }
}
