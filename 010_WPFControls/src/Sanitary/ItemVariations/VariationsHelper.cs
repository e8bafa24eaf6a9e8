/*
 * Spreads a variation or series choice made on the current room object to the other sanitary
 * objects in the current room. Both methods do nothing unless the current object has initialized
 * sanitary data, and they skip the current object itself and any object whose sanitary data is
 * missing or not initialized. Each object that actually changes has its variations recalculated
 * and is invalidated for redrawing and change notification. Variation changes are limited to the
 * current object's brand when that brand is set; series changes are not.
 */
namespace WPFControls.Sanitary.ItemVariations
{
    using Priteza.Framework;
    using Priteza.Framework.Sanitary.Variation;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Datamodel.Architect;
    using Priteza.Framework.ModuleCommunications;
    using NineRays.Obfuscator;


    public sealed class VariationsHelper
    {
        #region Singleton
        private static VariationsHelper m_instance;
        /// <summary>
        /// Created on first access, without locking.
        /// </summary>
        public static VariationsHelper Instance { get { return m_instance ?? (m_instance = new VariationsHelper()); } }
        #endregion
        #region Private methods
        /// <summary>
        /// Returns null when there is no current object, it has no sanitary data, or that data is
        /// not initialized.
        /// </summary>
        private static RoomObject CurRoomObject
        {
            get
            {
                var ro = Get.CurRoomObject;
                if (ro == null || ro.SanitaryObject == null || !ro.SanitaryObject.IsInitialized())
                    return null;
                return ro;
            }
        }
        #endregion
        #region Public methods
        public void ApplyVariationChangeToTheRoom(ISanitaryVariationItem changedPropertyItem)
        {
            var currentRoomObject = CurRoomObject;
            if (currentRoomObject == null) return;
            var curRoom = Get.CurRoom;
            foreach (RoomObject roomObject in curRoom.RoomObjects)
            {
                if (roomObject != currentRoomObject
                    && roomObject.SanitaryObject != null
                    && roomObject.SanitaryObject.IsInitialized())
                {
                    // If the current brand is "X", an object of brand "Y" is skipped; if the
                    // current brand is null or empty, objects of every brand are considered.
                    if (!string.IsNullOrEmpty(currentRoomObject.Brand)
                        && currentRoomObject.Brand != roomObject.Brand) continue;
                    bool changed = false;
                    var changedPropertyGroup = changedPropertyItem.VariationGroup;
                    var variationManager = new SanitaryVariationManager(roomObject.SanitaryObject);
                    foreach (var group in variationManager.VariationGroups)
                    {
                        // Each group that IsEqualTo matches the changed item's group gets the same
                        // item instance. Objects with no matching group are left untouched and are
                        // not invalidated.
                        if (changedPropertyGroup.IsEqualTo(group))
                        {
                            variationManager.SetSelectedVariationItem(group, changedPropertyItem);
                            changed = true;
                        }
                    }
                    if (changed)
                        UpdateObject(roomObject);
                }
            }
        }
        public void ApplySeriesChangeToTheRoom(ISanitarySeries series)
        {
            var currentRoomObject = CurRoomObject;
            if (currentRoomObject == null)
                return;
            var curRoom = Get.CurRoom;
            foreach (RoomObject roomObject in curRoom.RoomObjects)
            {
                if (roomObject != currentRoomObject
                    && roomObject.SanitaryObject != null
                    && roomObject.SanitaryObject.IsInitialized())
                {
                    var variationManager = new SanitaryVariationManager(roomObject.SanitaryObject);
                    // If has more than one series then change the current.
                    if (variationManager.Series.Count > 1)
                    {
                        bool changed = false;
                        // The loop stops at the first matching series, and the passed series
                        // itself is set as the selection, not the matched entry.
                        foreach (var seriesItem in variationManager.Series)
                        {
                            if (seriesItem.IsEqualTo(series))
                            {
                                variationManager.SetSelectedSeries(series);
                                changed = true;
                                break;
                            }
                        }
                        if (changed)
                            UpdateObject(roomObject);
                    }
                }
            }
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Recalculates the variations before running the same invalidation steps as
        /// ItemVariationsControl.UpdateCurrentRoomObjectIn3D: order number refresh, bitmap and 3D
        /// invalidation, HasUniqueMaterial reset and a change notification for the Object aspect.
        /// </summary>
        private static void UpdateObject(RoomObject ro)
        {
            if (ro.SanitaryObject != null)
                ro.SanitaryObject.CalculateVariations();
            ro.RefreshOrederNumber();
            ro.InvalidateBitmap();
            ro.InvalidateObject3D();
            ro.HasUniqueMaterial = false;
            ChangeManager.Invalidate(ro, ChangeAspect.Object);
        }
        #endregion
    }
}
