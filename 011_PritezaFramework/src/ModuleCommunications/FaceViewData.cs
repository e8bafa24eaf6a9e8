/*
 * Keeps the drawing data for the visible side face, as maps from room objects, murals, nearby
 * murals, apertures and roof dormers to their face representations. UpdateAll disposes each map's
 * entries and rebuilds it. The connected-mural map is built before the nearest-mural map, because
 * the nearest-mural map leaves out murals that are already connected. Update receives single
 * change notifications and, by object type and change aspect, removes, creates or rebuilds only
 * the affected entry. All of this goes through the Face property, which yields null unless a side
 * face is visible, and a null face leaves the rebuilt maps empty.
 */
namespace Priteza.Framework.ModuleCommunications
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Architect.RoofDormers;
    using Priteza.Framework.Settings;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.Util;
    using Priteza.Geom2D;
    using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
    using Priteza.Datamodel.Output;

    /// <summary>
    /// Датаконтэйнер для лицевого фасада.
    /// Вся работа со слоями, связанными с лицевым фасадом, реализована здесь.
    /// </summary>
    public class FaceViewData : DataRepresentation
    {
        /// <summary>
        /// One entry per room object placed on the face, filled by the full rebuild and by
        /// selection. Removals dispose the value except when RecreateRoomObjectOnFace reuses its
        /// bitmap.
        /// </summary>
        private readonly Dictionary<RoomObject, RoomObjectOnFace> _roomObjectsOnFaces = new Dictionary<RoomObject, RoomObjectOnFace>();
        /// <summary>
        /// Room objects that got a face entry only because they are current, selected or in the
        /// current object's group, not because FaceShell shows them. RecreateSelection compares
        /// this list with the current selection.
        /// </summary>
        private List<RoomObject> _selectedRoomObjects = new List<RoomObject>();
        private readonly Dictionary<Mural, MuralOnFace> _muralsOnFaces = new Dictionary<Mural, MuralOnFace>();
        /// <summary>
        /// Murals near the face that the full rebuild found absent from MuralsOnFace.
        /// </summary>
        private readonly Dictionary<Mural, MuralOnFaceEx> _nearestMurals = new Dictionary<Mural, MuralOnFaceEx>();
        private readonly Dictionary<Aperture, ApertureOnFace> _aperturesOnFaces = new Dictionary<Aperture, ApertureOnFace>();
        private readonly Dictionary<RoofDormer, RoofDormerOnFace> _roofDormersOnFaces = new Dictionary<RoofDormer, RoofDormerOnFace>();

        /// <summary>
        /// Очищает всю информацию, хранимую в контейнере.
        /// </summary>
        public void ClearData()
        {
            // Empties each collection in place, so the internal properties keep returning the same
            // instances.
            _roomObjectsOnFaces.Clear();
            _roofDormersOnFaces.Clear();
            _nearestMurals.Clear();
            _muralsOnFaces.Clear();
            _aperturesOnFaces.Clear();
            _selectedRoomObjects.Clear();
        }

        public override void Update(object sender, object obj, ChangeAspect aspect)
        {
            // Dispatches by the runtime type of obj, and objects of any other type are ignored.
            // Each handler acts on a single entry rather than rebuilding its whole map.
            if (obj is RoomObject roomObject)
            {
                UpdateRoomObjects(roomObject, aspect);
            }
            else if (obj is Mural mural)
            {
                UpdateMural(mural, aspect);
            }
            else if (obj is Aperture aperture)
            {
                UpdateAperture(aperture, aspect);
            }
            else if (obj is RoofDormer roofDormer)
            {
                UpdateRoofDormer(roofDormer, aspect);
            }
        }

        public override void UpdateAll()
        {
            // The rebuild runs inside a WaitCursor scope that the using block disposes on exit,
            // even if a rebuild throws.
            using (new WaitCursor())
            {
                UpdateRoomObjectsOnFace();

                UpdateMuralsOnFace();

                // Must follow UpdateMuralsOnFace, because the nearest-mural rebuild checks
                // MuralsOnFace to skip murals already connected to the face.
                UpdateNearestMurals();

                UpdateAperturesOnFace();

                UpdateRoofDormers();
            }
        }

        /// <summary>
        /// Возвращает текущий видимый фасад, если в данный момент активен лицевой фасад, или NULL.
        /// </summary>
        public virtual ConstructionFace Face
        {
            get
            {
                // Read fresh on every access, so each use of Face in this class sees the face that
                // is visible at that moment.
                var face = Get.CurrentVisibleFace;
                if (face == null)
                    return null;

                // The face must carry the Side flag and lack the ApertureSide flag. With Type =
                // Side the face is returned; with Side | ApertureSide, or with no Side flag, the
                // result is null.
                var isNotFrontFace = (face.Type & ConstructionFaceType.Side) != ConstructionFaceType.Side;
                if (isNotFrontFace)
                    return null;

                var isNotVisible = (face.Type & ConstructionFaceType.ApertureSide) == ConstructionFaceType.ApertureSide;
                return isNotVisible ? null : face;
            }
        }




        #region [RoomObjects]


        // Созданные объекты на лицевом вертикальном фасаде под установку и монтаж
        internal Dictionary<RoomObject, RoomObjectOnFace> RoomObjectsOnFace => _roomObjectsOnFaces;

        internal List<RoomObject> SelectedRoomObjects => _selectedRoomObjects;

        // The selected objects under the name the face views pass on to the drawing.
        internal List<RoomObject> RoomObjectsOnFaceMap => _selectedRoomObjects;

        #region [Update from observable]

        /// <summary>
        /// Обновляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="ro"></param>
        /// <param name="aspect"></param>
        private void UpdateRoomObjects(RoomObject ro, ChangeAspect aspect)
        {
            // Translate and Resize rebuild the entry and keep its bitmap. Rotate disposes the
            // entry and builds a fresh one. Visible and Refresh change nothing.
            switch (aspect)
            {
                case ChangeAspect.Remove:
                    // On removal the entry is disposed and dropped and the object leaves the
                    // selection list. RecreateSelection then brings the face entries in line with
                    // what is still selected.
                    RemoveRoomObjectOnFace(ro);
                    if (_selectedRoomObjects.Contains(ro))
                    {
                        _selectedRoomObjects.Remove(ro);
                    }

                    RecreateSelection();
                    break;

                case ChangeAspect.Create:
                    CreateRoomObjectOnFace(ro);
                    break;

                case ChangeAspect.Translate:
                    RecreateRoomObjectOnFace(ro);
                    break;

                case ChangeAspect.Rotate:
                    RemoveRoomObjectOnFace(ro);
                    CreateRoomObjectOnFace(ro);
                    break;

                case ChangeAspect.Resize:
                    RecreateRoomObjectOnFace(ro);
                    break;

                case ChangeAspect.Select:
                    RecreateSelection();
                    break;

                case ChangeAspect.Visible:
                case ChangeAspect.Refresh:
                    break;
            }
        }

        private bool IsCorrectWorkingMode
        {
            get
            {
                // Entries that come from selection are only maintained in the level and room work
                // mode categories.
                var category = Get.UIManager.GetWorkModeCategory(Get.UIManager.WorkMode);
                return category == WorkModeCategory.Level
                    || category == WorkModeCategory.Room;
            }
        }

        private void RecreateSelection()
        {
            // oldItems is the same list as _selectedRoomObjects, not a copy, so the removals below
            // change the list being scanned; running the loop backwards keeps the index valid.
            var oldItems = _selectedRoomObjects;

            // Without a current room, a current room object or a suitable work mode, the selection
            // list is emptied and no face entries are touched.
            if (Get.CurRoom == null
                || Get.CurRoomObject == null
                || !IsCorrectWorkingMode)
            {
                _selectedRoomObjects.Clear();
                return;
            }

            // Если выделенных нет, берем выделенные по умолчанию
            var currentItems = new List<RoomObject>();
            // Falls back in steps: the room's selected objects first. If none are selected, the
            // current object alone is used, or, when it belongs to a group, the group's
            // RoomObjects list itself, used directly rather than copied.
            currentItems.AddRange(Get.CurRoom.RoomObjects.Selected);
            if (currentItems.Count == 0)
            {
                // Если и по умолчанию нет, значит текущий удален
                var item = Get.CurRoomObject;
                if (item.Group == null)
                    currentItems.Add(item); // берем его
                else
                    currentItems = item.Group.RoomObjects; // берем всех в группе
            }

            #region [Find items to remove]

            // Выделяем те, что удаляем:
            for (var i = oldItems.Count - 1; i >= 0; i--)
            {
                var oldItem = oldItems[i];
                // An old item that is no longer selected loses both its face entry, which is
                // disposed, and its place in the selection list.
                if (!currentItems.Contains(oldItem))
                {
                    // Удаляем старый
                    RemoveRoomObjectOnFace(oldItem);
                    _selectedRoomObjects.Remove(oldItem);
                }
            }
            #endregion

            #region [Find items to add]

            foreach (var item in currentItems)
            {
                // Newly selected objects get an entry only if none exists yet.
                // CreateRoomObjectOnFace also appends them to the selection list when FaceShell
                // does not show them anyway.
                if (!RoomObjectsOnFace.ContainsKey(item))
                {
                    CreateRoomObjectOnFace(item);
                }
            }
            #endregion
        }

        /// <summary>
        /// Обновляет информацию об объектах, расставленных на фасаде.
        /// </summary>
        private void UpdateRoomObjectsOnFace()
        {
            // Every old entry is disposed before the map is cleared. With no active face the map
            // then stays empty.
            foreach (RoomObjectOnFace roomObjOnFace in RoomObjectsOnFace.Values)
            {
                roomObjOnFace.Dispose();
            }

            RoomObjectsOnFace.Clear();

            if (Face is null)
                return;

            foreach (RoomObjectOnFace roomObjOnFace in FaceShell.GetRoomObjectsOnFace(Face, double.NaN))
            {
                // Entries are keyed by their RoomObject, and Dictionary.Add throws if two entries
                // share one.
                RoomObjectsOnFace.Add(roomObjOnFace.RoomObject, roomObjOnFace);
            }

            // Sorting happens only when the room-objects layer is enabled in the level face
            // drawing layers; otherwise the map is left as filled.
            if (ViewDrawingConfiguration.LevelFaceDrawingLayers.IsEnabled(DrawingLayersTypes.RoomObjects))
            {
                var pairs = new List<(RoomObject key, double dist)>(); //замена KeyValuePair.

                // создаем для сортировки
                var line = new StreightLine2D(Face.GlobalEndPoint, Face.GlobalStartPoint);
                foreach (var pair in RoomObjectsOnFace)
                {
                    pairs.Add((pair.Key, SideElevationShell.GetRoomObjectDistanceToLine(pair.Key, line, false)));
                }

                SortPairsByLayerNumber(pairs);

                // The map is cleared and refilled from a temporary copy in sorted order, keeping
                // the same dictionary instance that RoomObjectsOnFace exposes.
                var sortedItems = new Dictionary<RoomObject, RoomObjectOnFace>();
                foreach (var item in pairs)
                {
                    sortedItems.Add(item.key, RoomObjectsOnFace[item.key]);
                }

                RoomObjectsOnFace.Clear();
                foreach (var pair in sortedItems)
                {
                    RoomObjectsOnFace.Add(pair.Key, pair.Value);
                }
            }

            // The selection list is rebuilt from scratch. It is cleared here, and in level or room
            // mode RecreateSelection re-adds the selected objects that have no entry in the map
            // yet.
            _selectedRoomObjects.Clear();
            if (IsCorrectWorkingMode)
            {
                RecreateSelection();
            }
        }

        /// <summary>
        /// Сортировка по типу объекта(отдельность из компоновки), раковины и ванны перед инженерными объектами.
        /// </summary>
        private void SortPairsByLayerNumber(List<(RoomObject key, double dist)> pairs)
        {
            // List.Sort is not stable, so pairs that PairsComparer reports as equal may come out
            // in any relative order.
            pairs.Sort(new PairsComparer());
        }

        /// <summary>
        /// Orders by ascending distance, and only exactly equal distances fall through to the type
        /// rules. Within a tie the order is: entries with no sanitary object or no IDM data first,
        /// then other base types, then bath, furniture, basin and shower, and engineering objects
        /// last. Example: distances 1.5 and 2.0 put 1.5 first whatever the types; a basin and an
        /// engineering object both at 2.0 put the basin first.
        /// </summary>
        private class PairsComparer : IComparer<(RoomObject key, double dist)>
        {
            public int Compare((RoomObject key, double dist) x, (RoomObject key, double dist) y)
            {
                // Exact double equality, so distances that differ by any amount are ordered by
                // CompareTo alone.
                if (x.dist == y.dist)
                {
                    // If y has no sanitary object or no IDM data, x sorts after y. When both lack
                    // data they compare as equal.
                    if (y.key.SanitaryObject == null || y.key.SanitaryObject.GetIDMObjectData() == null)
                    {
                        return x.key.SanitaryObject == null || x.key.SanitaryObject.GetIDMObjectData() == null ? 0 : 1;
                    }

                    if (x.key.SanitaryObject == null || x.key.SanitaryObject.GetIDMObjectData() == null)
                    {
                        return -1;
                    }

                    // Both keys have IDM data here, since the two checks above return for every
                    // missing case.
                    var xBaseType = x.key.SanitaryObject.GetIDMObjectData().IDMObject.BaseType;
                    var yBaseType = y.key.SanitaryObject.GetIDMObjectData().IDMObject.BaseType;
                    // An engineering object on x sorts x after y, and two engineering objects
                    // compare as equal.
                    if (xBaseType == IDMTypeKeys.EngineeringObject)
                    {
                        return yBaseType == IDMTypeKeys.EngineeringObject ? 0 : 1;
                    }

                    if (yBaseType == IDMTypeKeys.EngineeringObject)
                    {
                        return -1;
                    }

                    // Neither side is an engineering object here. A bath-group type on x sorts
                    // after any non-bath-group y and ties with another bath-group type.
                    switch (xBaseType)
                    {
                        case IDMTypeKeys.Bath:
                        case IDMTypeKeys.Furniture:
                        case IDMTypeKeys.Basin:
                        case IDMTypeKeys.Shower:
                            return yBaseType == IDMTypeKeys.Bath || yBaseType == IDMTypeKeys.Furniture || yBaseType == IDMTypeKeys.Basin || yBaseType == IDMTypeKeys.Shower ? 0 : 1;
                    }

                    switch (yBaseType)
                    {
                        case IDMTypeKeys.Bath:
                        case IDMTypeKeys.Furniture:
                        case IDMTypeKeys.Basin:
                        case IDMTypeKeys.Shower:
                            return -1;
                    }

                    // Two types outside both groups compare as equal.
                    return 0;
                }

                return x.dist.CompareTo(y.dist);
            }
        }


        /// <summary>
        /// Удаляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="roomObject"></param>
        /// <param name="fromDispose"></param>
        /// <returns>
        /// Возвращает удаленный объект.
        /// </returns>
        private RoomObjectOnFace RemoveRoomObjectOnFace(RoomObject roomObject, bool fromDispose = true)
        {
            // Returns null when the object has no entry. Otherwise it removes the entry and
            // returns it, disposed unless fromDispose is false, in which case the caller receives
            // the still-live object.
            if (!RoomObjectsOnFace.TryGetValue(roomObject, out RoomObjectOnFace roomObjectResult))
            {
                return null;
            }

            if (fromDispose)
            {
                roomObjectResult.Dispose();
            }

            RoomObjectsOnFace.Remove(roomObject);

            return roomObjectResult;
        }

        /// <summary>
        /// Пересоздает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="roomObject"></param>
        private void RecreateRoomObjectOnFace(RoomObject roomObject)
        {
            // The old entry is removed without disposal so that its Bitmap can be handed to the
            // replacement. When there was no old entry, buffer stays null and the new entry's
            // Bitmap is set to null.
            var oldROOnFace = RemoveRoomObjectOnFace(roomObject, false);
            Bitmap buffer = null;
            if (oldROOnFace != null)
            {
                buffer = (Bitmap)oldROOnFace.Bitmap;
            }

            var newROOnFace = CreateRoomObjectOnFace(roomObject);
            // If the object no longer qualifies for the face, no entry is created and the buffer
            // is not assigned anywhere.
            if (newROOnFace is null)
            {
                return;
            }

            newROOnFace.Bitmap = buffer;
        }

        /// <summary>
        /// Создает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="roomObject"></param>
        /// <returns></returns>
        private RoomObjectOnFace CreateRoomObjectOnFace(RoomObject roomObject)
        {
            var needCreate = false;

            // No entry is made without an active face or when the face's surface is not a
            // PlaneSurface.
            if (Face is null)
                return null;

            if (!(Face.Surface is PlaneSurface))
                return null;

            // needCreate marks objects that FaceShell reports as shown on the face. created
            // additionally covers objects that are current, selected in the current room, or in
            // the current object's group.
            needCreate = FaceShell.GetShowedObject(Face, double.NaN).Any(a => a == roomObject);

            var created = needCreate;

            if (!created)
            {
                // The selection of the current room is consulted only when a current room exists.
                created = Get.CurRoomObject == roomObject || (Get.CurRoom != null && Get.CurRoom.RoomObjects.IsSelected(roomObject));

                if (!created &&
                    Get.CurRoomObject != null &&
                    Get.CurRoomObject.Group != null)
                {
                    var group = Get.CurRoomObject.Group;
                    created = group.RoomObjects.Contains(roomObject);
                }
            }

            // created starts as needCreate, so this test equals created. An existing entry for the
            // same object is disposed and replaced by the new one.
            if (created || needCreate)
            {
                RoomObjectOnFace result = new RoomObjectOnFace(roomObject, Face);
                if (!RoomObjectsOnFace.ContainsKey(result.RoomObject))
                {
                    RoomObjectsOnFace.Add(result.RoomObject, result);
                }
                else
                {
                    RoomObjectOnFace rObj = null;
                    if (RoomObjectsOnFace.TryGetValue(result.RoomObject, out rObj))
                    {
                        rObj.Dispose();
                        RoomObjectsOnFace.Remove(result.RoomObject);
                        RoomObjectsOnFace.Add(result.RoomObject, result);
                    }
                }

                // Only objects that appear through selection alone go into the selection list, so
                // RecreateSelection can later remove exactly these.
                if (created && !needCreate)
                {
                    _selectedRoomObjects.Add(roomObject);
                }

                return result;
            }

            return null;
        }

        #endregion

        #endregion


        #region [Murals]

        internal Dictionary<Mural, MuralOnFace> MuralsOnFace => _muralsOnFaces;

        #region [Update from observable]

        private void UpdateMural(Mural mural, ChangeAspect aspect)
        {
            // A non-null result means the connected-mural map handled the change. A null result
            // hands the same change to the nearest-mural map. Example: Translate of a mural that
            // moved off the face removes its MuralsOnFace entry, CreateMuralOnFace returns null,
            // and the mural is re-added as a nearest mural if RoomShell lists it.
            if (RemoveCreateMuralOnFace(mural, aspect) is null)
            {
                UpdateNearestMurals(mural, aspect);
            }
        }

        private MuralOnFace RemoveCreateMuralOnFace(Mural mural, ChangeAspect aspect)
        {
            switch (aspect)
            {
                case ChangeAspect.Remove:
                    return RemoveMuralOnFace(mural);

                case ChangeAspect.Create:
                    return CreateMuralOnFace(mural);

                case ChangeAspect.Translate:
                case ChangeAspect.Rotate:
                case ChangeAspect.Resize:
                    // A moved mural may sit in either map, so its face entry is removed first; if
                    // there was none, the nearest-mural entry is removed instead. The face entry
                    // is then built again.
                    var muralOnFace = RemoveMuralOnFace(mural);
                    if (muralOnFace is null)
                    {
                        RemoveCreateMuralOnFaceEx(mural, true);
                    }

                    return CreateMuralOnFace(mural);

                case ChangeAspect.Select:
                case ChangeAspect.Refresh:
                    return null;
            }

            // Aspects not listed, such as Visible, also yield null and so reach
            // UpdateNearestMurals.
            return null;
        }

        /// <summary>
        /// Обновляет информацию об объектах, расставленных на фасаде.
        /// </summary>
        private void UpdateMuralsOnFace()
        {
            // Disposes and clears the map, then refills it from FaceShell.GetMuralsOnFace; when
            // several entries share a mural, only the first is kept.
            foreach (MuralOnFace mOnFace in MuralsOnFace.Values)
            {
                mOnFace.Dispose();
            }

            MuralsOnFace.Clear();
            if (Face is null)
                return;

            foreach (MuralOnFace mOnFace in FaceShell.GetMuralsOnFace(Face))
            {
                if (!MuralsOnFace.ContainsKey(mOnFace.Mural))
                {
                    MuralsOnFace.Add(mOnFace.Mural, mOnFace);
                }
            }
        }

        /// <summary>
        /// Удаляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="mural"></param>
        /// <param name="fromDispose"></param>
        /// <returns>
        /// Возвращает удаленный объект.
        /// </returns>
        private MuralOnFace RemoveMuralOnFace(Mural mural, bool fromDispose = true)
        {
            if (!MuralsOnFace.TryGetValue(mural, out MuralOnFace muralResult))
            {
                return null;
            }

            // A key mapped to a null value is treated like a missing key and stays in the map.
            if (muralResult is null)
            {
                return null;
            }

            if (fromDispose)
            {
                muralResult.Dispose();
            }

            MuralsOnFace.Remove(mural);

            return muralResult;
        }

        /// <summary>
        /// Создает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="mural"></param>
        /// <returns></returns>
        private MuralOnFace CreateMuralOnFace(Mural mural)
        {
            // Membership is tested against the murals connected to the current face. For an
            // unconnected mural the null return makes UpdateMural try the nearest-mural map.
            var isVisible = FaceShell.GetConnectedMurals(Face).Any(a => a == mural);

            if (!isVisible)
            {
                return null;
            }

            MuralOnFace result = MuralOnFace.CreateMuralOnFace(mural, Face);
            // If the mural already has an entry, that entry stays in the map and the new one is
            // only returned.
            if (!MuralsOnFace.ContainsKey(result.Mural))
            {
                MuralsOnFace.Add(result.Mural, result);
            }

            return result;
        }

        private bool ContainsMuralOnFace(Mural mural)
        {
            // Linear scan over the values comparing each entry's Mural; the nearest-mural rebuild
            // uses it to skip connected murals.
            return MuralsOnFace.Values.Any(a => a.Mural == mural);
        }

        #endregion

        #endregion


        #region [Outside murals]

        // Созданные объекты на лицевом вертикальном фасаде под установку и монтаж
        internal Dictionary<Mural, MuralOnFaceEx> NearestMurals => _nearestMurals;

        // The nearest murals under the name the face views read.
        internal Dictionary<Mural, MuralOnFaceEx> MuralsOnFaceEx => _nearestMurals;

        #region [Update from observable]

        private void UpdateNearestMurals(Mural mural, ChangeAspect aspect)
        {
            // Only reached when the connected-mural map did not handle the change. Translate,
            // Rotate and Resize dispose the old nearest entry and create a new one if the mural is
            // still near.
            switch (aspect)
            {
                case ChangeAspect.Remove:
                    RemoveCreateMuralOnFaceEx(mural, true);
                    break;

                case ChangeAspect.Create:
                    CreateMuralOnFaceEx(mural);
                    break;

                case ChangeAspect.Translate:
                case ChangeAspect.Rotate:
                case ChangeAspect.Resize:
                    RemoveCreateMuralOnFaceEx(mural, true);
                    CreateMuralOnFaceEx(mural);
                    break;

                case ChangeAspect.Select:
                case ChangeAspect.Refresh:
                    break;

                case ChangeAspect.Visible:
                    break;
            }
        }

        /// <summary>
        /// Обновляет информацию об объектах, расставленных на фасаде.
        /// </summary>
        private void UpdateNearestMurals()
        {
            foreach (MuralOnFaceEx mOnFace in NearestMurals.Values)
            {
                mOnFace.Dispose();
            }

            NearestMurals.Clear();
            if (Face is null)
                return;

            // RoomShell's result is copied into a MuralCollection before any entries are built.
            var visibleMurals = new MuralCollection();
            foreach (Mural mural in RoomShell.GetNearestMurals(Face))
            {
                visibleMurals.Add(mural);
            }

            foreach (Mural mural in visibleMurals)
            {
                // Murals already in MuralsOnFace are skipped, which is why UpdateAll rebuilds that
                // map first. A face whose surface is not a PlaneSurface gets no nearest murals at
                // all.
                if (!ContainsMuralOnFace(mural) && Face.Surface is PlaneSurface)
                {
                    MuralOnFaceEx mOnFace = new MuralOnFaceEx(mural, Face);
                    NearestMurals.Add(mural, mOnFace);
                }
            }
        }

        /// <summary>
        /// Удаляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="mural"></param>
        /// <param name="fromDispose"></param>
        private void RemoveCreateMuralOnFaceEx(Mural mural, bool fromDispose)
        {
            // Only removes. A missing mural is a no-op; otherwise the entry is dropped, after
            // disposal when fromDispose is true.
            if (!NearestMurals.TryGetValue(mural, out MuralOnFaceEx muralResult))
            {
                return;
            }

            if (fromDispose)
            {
                muralResult.Dispose();
            }

            NearestMurals.Remove(mural);
        }

        /// <summary>
        /// Создает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="mural"></param>
        private void CreateMuralOnFaceEx(Mural mural)
        {
            if (Face is null)
                return;

            if (!(Face.Surface is PlaneSurface))
                return;

            // Unlike the full rebuild, this does not consult MuralsOnFace. From UpdateMural it
            // runs only after CreateMuralOnFace returned null, which happens when the mural is not
            // among the face's connected murals.
            var isVisible = RoomShell.GetNearestMurals(Face).Any(a => a == mural);

            if (isVisible)
            {
                MuralOnFaceEx result = new MuralOnFaceEx(mural, Face);
                if (!NearestMurals.ContainsKey(result.Mural))
                {
                    NearestMurals.Add(result.Mural, result);
                }
            }
        }

        #endregion

        #endregion


        #region [Apertures]

        // Созданные объекты на лицевом вертикальном фасаде под установку и монтаж
        internal Dictionary<Aperture, ApertureOnFace> AperturesOnFace => _aperturesOnFaces;

        #region [Update from observable]

        private void UpdateAperture(Aperture aperture, ChangeAspect aspect)
        {
            // Animation, Select, Visible and Refresh leave the map alone. Geometric changes
            // dispose the entry and search again, starting from the current face.
            switch (aspect)
            {
                case ChangeAspect.Remove:
                    RemoveApertureOnFace(aperture, true);
                    break;

                case ChangeAspect.Create:
                    CreateApertureOnFace(aperture, Face);
                    break;

                case ChangeAspect.Translate:
                case ChangeAspect.Rotate:
                case ChangeAspect.Resize:
                    RemoveApertureOnFace(aperture, true);
                    CreateApertureOnFace(aperture, Face);
                    break;

                case ChangeAspect.Animation:
                    break;

                case ChangeAspect.Select:
                case ChangeAspect.Visible:
                case ChangeAspect.Refresh:
                    break;
            }
        }

        /// <summary>
        /// Обновляет информацию об объектах, расставленных на фасаде.
        /// </summary>
        private void UpdateAperturesOnFace()
        {
            foreach (ApertureOnFace aOnFace in AperturesOnFace.Values)
            {
                aOnFace.Dispose();
            }

            AperturesOnFace.Clear();
            if (Face is null)
                return;

            // The third argument is null for the full rebuild; CreateApertureOnFace passes the
            // current Face while it searches faces that may differ from it.
            foreach (ApertureOnFace aperOnFace in ApertureOnFace.GetAperturesOnFace(Face, true, null))
            {
                AperturesOnFace.Add(aperOnFace.Aperture, aperOnFace);
            }
        }

        /// <summary>
        /// Удаляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="aperture"></param>
        /// <param name="fromDispose"></param>
        private void RemoveApertureOnFace(Aperture aperture, bool fromDispose)
        {
            // A missing aperture is a no-op; otherwise the entry is dropped, after disposal when
            // fromDispose is true.
            if (!AperturesOnFace.TryGetValue(aperture, out ApertureOnFace apertureResult))
            {
                return;
            }

            if (fromDispose)
            {
                apertureResult.Dispose();
            }

            AperturesOnFace.Remove(aperture);
        }

        /// <summary>
        /// Создает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="aperture"></param>
        private void CreateApertureOnFace(Aperture aperture, ConstructionFace constrFace)
        {
            if (constrFace is null)
                return;

            // First looks for the aperture on constrFace itself. A match is stored if it is not
            // already present, and the search ends.
            foreach (ApertureOnFace aOnFace in ApertureOnFace.GetAperturesOnFace(constrFace, true, Face))
            {
                if (aperture == aOnFace.Aperture)
                {
                    if (!AperturesOnFace.ContainsKey(aOnFace.Aperture))
                    {
                        AperturesOnFace.Add(aOnFace.Aperture, aOnFace);
                    }

                    return;
                }
            }

            // Otherwise the search moves on through murals. It takes the connected murals that
            // accept the aperture's opening type and, for each that contains one of constrFace's
            // connection surfaces, searches the opposite face recursively.
            var surfaces = constrFace.GetAllConnectionSurfaces();
            var murals = FaceShell.GetConnectedMurals(constrFace);
            foreach (Mural mural in FaceShell.GetAperturableMurals(murals, aperture.OpeningType))
            {
                foreach (Surface surface in surfaces)
                {
                    if (((RoomElement)mural).ContainsSurface(surface))
                    {
                        IAperturable muralX = mural as IAperturable;
                        if (muralX is not null)
                        {
                            // GetOppositeFace returns -1 when there is no opposite face; otherwise
                            // the index selects a face of the surface's construction.
                            int oppositeFace = muralX.GetOppositeFace(surface.Face.Index);
                            if (oppositeFace != -1)
                            {
                                var fc = surface.Construction.Faces[oppositeFace];
                                CreateApertureOnFace(aperture, fc);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region [DORMEERS]

        // Созданные объекты на лицевом вертикальном фасаде под установку и монтаж
        internal Dictionary<RoofDormer, RoofDormerOnFace> RoofDormersOnFaces => _roofDormersOnFaces;

        // The roof dormers under the name the face views read.
        internal Dictionary<RoofDormer, RoofDormerOnFace> RoofDormersOnFace => _roofDormersOnFaces;


        #region [Update from observable] -----------

        private void UpdateRoofDormer(RoofDormer roofDormer, ChangeAspect aspect)
        {
            // Geometric changes dispose the old entry and regenerate it; Select, Visible and
            // Refresh are ignored.
            switch (aspect)
            {
                case ChangeAspect.Remove:
                    RemoveRoofDormerOnFace(roofDormer, true);
                    break;

                case ChangeAspect.Create:
                    CreateRoofDormerOnFace(roofDormer);
                    break;

                case ChangeAspect.Translate:
                case ChangeAspect.Rotate:
                case ChangeAspect.Resize:
                    RemoveRoofDormerOnFace(roofDormer, true);
                    CreateRoofDormerOnFace(roofDormer);
                    break;

                case ChangeAspect.Select:
                case ChangeAspect.Visible:
                case ChangeAspect.Refresh:
                    break;
            }
        }


        // Обновление:
        /// <summary>
        /// Обновляет информацию об объектах, расставленных на фасаде.
        /// </summary>
        private void UpdateRoofDormers()
        {
            foreach (RoofDormerOnFace aOnFace in RoofDormersOnFaces.Values)
            {
                aOnFace.Dispose();
            }

            RoofDormersOnFaces.Clear();
            if (Face == null)
                return;

            // Dormers are collected only for wall faces whose wall has an available roof bevel;
            // any other face leaves the map empty.
            var faceByWall = Face as WallFace;
            if (faceByWall != null && faceByWall.Wall.RoofBevel.IsAvailable)
            {
                foreach (RoofDormerOnFace rdOnFace in RoofDormerOnFace.GetRoofDormersOnFace(faceByWall))
                {
                    RoofDormersOnFaces.Add(rdOnFace.RoofDormer, rdOnFace);
                }
            }
        }

        /// <summary>
        /// Удаляет информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="mural"></param>
        /// <param name="fromDispose"></param>
        private void RemoveRoofDormerOnFace(RoofDormer mural, bool fromDispose)
        {
            // A missing dormer is a no-op; otherwise the entry is dropped, after disposal when
            // fromDispose is true.
            if (!RoofDormersOnFaces.TryGetValue(mural, out RoofDormerOnFace roofDormerOnFaceResult))
            {
                return;
            }

            if (fromDispose)
            {
                roofDormerOnFaceResult.Dispose();
            }

            RoofDormersOnFaces.Remove(mural);
        }

        /// <summary>
        /// Создает информацию об объекте, регистрируемом на фасаде.
        /// </summary>
        /// <param name="roofDormer"></param>
        private void CreateRoofDormerOnFace(RoofDormer roofDormer)
        {
            // Needs a wall face with an available roof bevel, the same condition as the full
            // rebuild.
            var faceByWall = Face as WallFace;
            if (faceByWall == null)
                return;

            // Полная перегенерация путем добавления фигуры мансарды врисованной в грань

            if (faceByWall.Wall.RoofBevel.IsAvailable)
            {
                // All dormers on the face are regenerated and only the entry for this dormer is
                // kept. Add throws if the dormer already has an entry, which the Translate, Rotate
                // and Resize paths avoid by removing it first.
                foreach (RoofDormerOnFace rdOnFace in RoofDormerOnFace.GetRoofDormersOnFace(faceByWall))
                {
                    if (roofDormer == rdOnFace.RoofDormer)
                    {
                        RoofDormersOnFaces.Add(rdOnFace.RoofDormer, rdOnFace);
                        break;
                    }
                }
            }
        }

        #endregion
        #endregion

    }
}
