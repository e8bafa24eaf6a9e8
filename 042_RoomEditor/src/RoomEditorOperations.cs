using System;
using System.Collections.Generic;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Sanitary.Sets;
using ObjectSet = Priteza.Datamodel.Sanitary.Sets.ObjectSet;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Framework.XmlSerializers;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace RoomEditor
{
    /// <summary>
    /// The handlers of the module's operations. Each takes the parameters as the callers pass them and acts on the
    /// current room through the commands of ApertureCommands, so every change is one undo step.
    /// </summary>
    internal static class RoomEditorOperations
    {
        #region Sets, layouts and templates

        /// <summary>
        /// As the set panel's Apply: the set becomes the current one, its objects replace those of the same kind in
        /// the current room; when nothing was replaced, the set's sanitary ware is laid out in the room instead.
        /// </summary>
        public static object ApplySanitarySet(params object[] p)
        {
            SanitarySet set = p[0] as SanitarySet;
            if (set == null || Get.CurRoom == null)
                return null;
            // The layouts are made from the current set: another set makes them stale.
            if (!ReferenceEquals(ObjectSetSelector.Instance.CurrentSanitarySet, set))
            {
                ObjectSetSelector.Instance.SetCurrentSanitarySetSilent(set, true);
                Get.SaniSelector.LayoutManager.SetNeedFullUpdateSilent(true);
            }
            using (new WaitCursor())
            {
                new ReplaceSanitaryObjectsCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, set).Invoke();
            }
            if (ReplaceSanitaryObjectsCommand.NumberOfChangedObjects == 0)
                ApplySaniFastLayout();
            return null;
        }

        public static object ApplySaniFastLayout(params object[] p)
        {
            if (Get.CurRoom == null)
                return null;
            using (new WaitCursor())
            {
                new AutoPlaceSanitaryWareCommand(true).Invoke();
            }
            return null;
        }

        public static object ApplyArmatureSet(params object[] p)
        {
            ArmatureSet set = p[0] as ArmatureSet;
            if (set == null || Get.CurRoom == null)
                return null;
            using (new WaitCursor())
            {
                new ArmatureInsertCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, set).Invoke();
            }
            return null;
        }

        /// <summary>As the kitchen layouts' double-click: the template file is read and applied as one step.</summary>
        public static object ApplyKitchenTemplate(params object[] p)
        {
            string path = p[0] as string;
            if (string.IsNullOrEmpty(path) || Get.CurRoom == null)
                return null;
            using (new WaitCursor())
            {
                KitchenTemplateXMLData data = IDMKitchenLayoutXmlSerializer.Instance.ReadLayout(path);
                new KitchenTemplateApplyCommand(data).Invoke(true);
            }
            return null;
        }

        /// <summary>As the sanitary templates' double-click: the template file is read and applied as one step.</summary>
        public static object ApplySanitaryLayoutTemplate(params object[] p)
        {
            string path = p[0] as string;
            if (string.IsNullOrEmpty(path) || Get.CurRoom == null)
                return null;
            using (new WaitCursor())
            {
                SanitaryTemplateXMLData data = SanitaryLayoutXmlSerializer.Instance.ReadLayout(path);
                new ApplySanitaryTemplateCommand(data).Invoke();
            }
            return null;
        }

        /// <summary>
        /// The layout becomes the layout manager's current one and its sanitary ware is placed. The configurator
        /// passes false as a second parameter: its own apply is undone as a whole, so the step stays out of the
        /// history.
        /// </summary>
        public static object SetCurrentSanitaryLayout(params object[] p)
        {
            LayoutParameters layout = p[0] as LayoutParameters;
            if (layout == null || Get.CurRoom == null)
                return null;
            bool withUndo = p.Length < 2 || !(p[1] is bool) || (bool)p[1];
            using (new WaitCursor())
            {
                new SelectLayoutCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, layout).Invoke(withUndo);
            }
            return null;
        }

        /// <summary>The layouts are made from the current sanitary set: without one, the default set becomes it.</summary>
        public static object SetCurrentSanitarySet(params object[] p)
        {
            if (ObjectSetSelector.Instance.CurrentSanitarySet != null)
                return null;
            SanitarySet set = ObjectSetSelector.Instance.DefaultSanitarySet;
            if (set != null)
                ObjectSetSelector.Instance.SetCurrentSanitarySetSilent(set, true);
            return null;
        }

        /// <summary>The current set of the category (sanitary when none is given), else the category's default set.</summary>
        public static object GetCurrentSet(params object[] p)
        {
            SanitaryCategoryTypes category = p != null && p.Length > 0 && p[0] is SanitaryCategoryTypes ? (SanitaryCategoryTypes)p[0] : SanitaryCategoryTypes.Sanitary;
            ObjectSetSelector selector = ObjectSetSelector.Instance;
            switch (category)
            {
                case SanitaryCategoryTypes.Armature:
                    return (ObjectSet)selector.CurrentArmatureSet ?? selector.DefaultArmatureSet;
                case SanitaryCategoryTypes.Accessory:
                    return (ObjectSet)selector.CurrentAccessorySet ?? selector.DefaultAccessorySet;
                default:
                    return selector.CurrentSanitarySet ?? selector.DefaultSanitarySet;
            }
        }

        #endregion

        #region Objects

        /// <summary>
        /// The current element of the work mode (object, group or mural) is moved along its wall until its middle is
        /// the middle of the wall: the wall face it is fixed to, else the room's wall face nearest to it.
        /// </summary>
        public static object CenterRoomObject(params object[] p)
        {
            RoomElement element = Get.GetCurrentRoomElement();
            if (element == null || element.Connector == null)
                return null;
            Point2D center = element.GetShapeOnGround().GetBounds().Center;
            ConstructionFace face = (element.Connector as FaceConnector)?.Face as WallFace ?? NearestWallFace(Get.CurRoom, center);
            if (face == null)
                return null;
            Point2D start = face.GlobalStartPoint;
            Vector2D along = new Vector2D(start, face.GlobalEndPoint);
            double length = along.Length();
            if (length <= 0)
                return null;
            along = along * (1.0 / length);
            double shift = length / 2.0 - new Vector2D(start, center) * along;
            if (Math.Abs(shift) < 0.01)
                return null;
            new TranslateElementsCommand(FrameworkStrings.ALIGN_TO_CENTER, new List<RoomElement> { element },
                new Vector3D(along * shift, 0.0), Get.UIManager.WorkMode).Invoke();
            return null;
        }

        private static WallFace NearestWallFace(Room room, Point2D point)
        {
            WallFace nearest = null;
            double best = double.MaxValue;
            foreach (WallFace face in room.WallFaces.OfType<WallFace>())
            {
                double distance = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint).DistanceSegSqr(point);
                if (distance < best)
                {
                    best = distance;
                    nearest = face;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The current aperture is set at equal distances from both ends of the current room's face
        /// (else of its own face), as the centring tool sets it: the face's ends are projected into
        /// the aperture's base plane, in which its distance runs from the start of its own face.
        /// </summary>
        public static object CenterAperture(params object[] p)
        {
            Aperture aperture = Get.CurAperture;
            if (aperture == null || aperture.IsHorizontal())
                return null;
            var face = new[] { aperture.BackAperturableFace, aperture.FrontAperturableFace }.FirstOrDefault(f => f?.Room != null && f.Room == Get.CurRoom)
                ?? aperture.BackAperturableFace ?? aperture.FrontAperturableFace;
            if (face == null)
                return null;
            Point2D start = aperture.BasePlane.Project(new Point3D(face.GlobalStartPoint, 0));
            Point2D end = aperture.BasePlane.Project(new Point3D(face.GlobalEndPoint, 0));
            double distance = Point2D.GetMiddlePoint(start, end).X - aperture.Width / 2.0;
            if (Math.Abs(distance - aperture.Distance) < 0.01)
                return null;
            ApertureUtilities.SetApertureDistance(distance);
            return null;
        }

        /// <summary>The first object is exchanged for the second in its place, as a variation of it.</summary>
        public static object ChangeRoomObject(params object[] p)
        {
            RoomObject oldObject = p[0] as RoomObject;
            RoomObject newObject = p[1] as RoomObject;
            if (oldObject == null || newObject == null || Get.CurRoom == null)
                return null;
            new ChangeObjectVariationCommand(FrameworkStrings.CHANGE_OBJECT_VARIATIONS, oldObject, newObject).Invoke();
            return null;
        }

        /// <summary>Groups saved by older versions hold elements without connectors: each gets a default one, as on loading groups from a model.</summary>
        public static object CorrectOldGroupObject(params object[] p)
        {
            GroupObject group = p[0] as GroupObject;
            if (group == null)
                return null;
            foreach (RoomElement element in group.Children)
            {
                if (element.Connector == null)
                    element.Connector = new DefaultConnector();
            }
            return null;
        }

        /// <summary>The countertop takes the tile as its texture, turned by the countertop's texture angle.</summary>
        public static object PlaceTileToCountertop(params object[] p)
        {
            AdvancedCounterTopMural countertop = p[0] as AdvancedCounterTopMural;
            Tile tile = p[1] as Tile;
            if (countertop == null || tile == null)
                return null;
            countertop.TextureTileID = tile.TileID;
            TransformHelperCalculator.RotateMaterial(countertop, countertop.TextureTileAngle * Math.PI / 180.0, tile);
            return null;
        }

        /// <summary>
        /// The kitchen positions of the current room: each equipment object with the equipment plugged into it
        /// (a sink and its accessories), named by the first object's number.
        /// </summary>
        public static object GetKitchenPositions(params object[] p)
        {
            var positions = new List<(string, RoomObjectCollection)>();
            Room room = Get.CurRoom;
            if (room == null)
                return positions;
            List<RoomObject> equipment = room.RoomObjects.Cast<RoomObject>()
                .Where(o => o.SanitaryObject != null && o.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Equipment).ToList();
            foreach (RoomObject main in equipment.Where(o => !equipment.Contains(PluggedInto(o))))
            {
                var position = new RoomObjectCollection();
                position.Add(main);
                foreach (RoomObject plugged in equipment.Where(o => PluggedInto(o) == main))
                    position.Add(plugged);
                positions.Add((main.ID.ToString(), position));
            }
            return positions;
        }

        private static RoomObject PluggedInto(RoomObject roomObject)
        {
            return (roomObject.Connector as SocketConnector)?.Socket?.RoomObject;
        }

        #endregion

        #region Views

        /// <summary>The 2D view that ShowIn3D left, to which ShowIn2D goes back.</summary>
        private static ViewModes last2DView = ViewModes.Floor;

        public static object ShowIn3D(params object[] p)
        {
            if (Get.UIManager.ViewMode != ViewModes.View3D)
            {
                if (Get.UIManager.ViewMode != ViewModes.none)
                    last2DView = Get.UIManager.ViewMode;
                Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.View3D);
            }
            return null;
        }

        /// <summary>The 2D view comes back and is zoomed to the selected element, as the zoom to object does.</summary>
        public static object ShowIn2D(params object[] p)
        {
            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", last2DView);
            PritezaView view2D = Get.UIManager.StandardToolBar3D?.WorkView2D ?? Get.ViewPanelManager.GetCurrentView() as PritezaView;
            if (view2D != null && Get.GetCurrentRoomElement() != null)
                view2D.ZoomToSelectedObject();
            return null;
        }

        #endregion

        #region Variations

        public static object ShowObjectVariations(params object[] p)
        {
            RoomObject roomObject = p[0] as RoomObject;
            if (roomObject == null || Get.CurRoom == null || !Get.CurRoom.RoomObjects.Contains(roomObject))
                return null;
            Get.CurRoom.CurrentRoomObject = roomObject;
            VariationsPanel.ShowItemVariations();
            return null;
        }

        #endregion
    }
}
