/*
 * Horizontal list of sanitary objects that can stand in for one another. SetSelectedRoomObject
 * sets the filter state from a room object and filters by that object's type, leaving the fill to
 * the caller. ChangeData takes an explicit database, series, subcategory and type, then fills at
 * once. PerformFill queries SanitaryDatabaseManager by series, or by database and subcategory,
 * narrows the results, and rebuilds the entries. It then selects the entry matching
 * SelectedSanitaryObject, or the middle result when none was given. SelectObjectWithID only moves
 * the selection and never rebuilds the list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

using WPFControls.Controls;
using WPFControls.Utils;

using Priteza.Framework.Util;
using Priteza.Framework.Sanitary;
using System.Windows.Threading;
using Priteza.Framework;

namespace WPFControls.Sanitary.SingleObjectVariations
{
    public sealed class SingleObjectSelector : HorizontalSelector
    {
        protected override Style GetItemContainerStyle()
        {
            // The dictionary is loaded from the component-relative URI on every call; the as-cast
            // yields null if the key holds no Style.
            ResourceDictionary dictionary = new ResourceDictionary 
            { 
                Source = new Uri("WPFControls;component/Sanitary/SingleObjectVariations/SingleObjectResources.xaml", UriKind.Relative)
            };
            return dictionary["SingleObjectStyle"] as Style;
        }

        protected override string GetNoItemsInfoText()
        {
            return FrameworkStrings.NO_VARIATIONS_AVAILABLE;
        }

        private ISanitaryDatabase SelectedDatabase { get; set; }
        private ISanitarySeries SelectedSeries { get; set; }
        private SanitarySubCategoryTypes SubCategorType { get; set; }
        private SanitaryObjectType SelectedObjectType { get; set; }
        private ISanitary SelectedSanitaryObject { get; set; }
        /// <summary>
        /// True only after SetSelectedRoomObject; ChangeData turns it off so explicit filters take
        /// over.
        /// </summary>
        public bool FilterObjectByType { get; set; }

        public void SetSelectedRoomObject(RoomObject ro)
        {
            // A null room object keeps all previous filter state.
            if (ro == null)
                return;

            SelectedSanitaryObject = ro.SanitaryObject;
            if (SelectedSanitaryObject == null)
            {
                // The list is emptied, but the old database, series and subcategory stay;
                // SelectedSanitaryObject is now null, so a later fill would pick the middle item.
                m_centeredList.Items.Clear();
                return;
            }

            // Required data is loaded lazily, and the check is repeated; a piece that still isn't
            // initialized clears the list.
            if(!SelectedSanitaryObject.IsInitialized())
                SelectedSanitaryObject.LoadRequiredData();
            if (!SelectedSanitaryObject.IsInitialized())
            {
                m_centeredList.Items.Clear();
                return;
            }

            SubCategorType = ro.SanitaryObject.GetObjectType().SubCategory.Type;
            // Cleared so that PerformFill filters by the room object's own type ID instead.
            SelectedObjectType = null;
            SelectedSeries = ro.SanitaryObject.Series;
            SelectedDatabase = ro.SanitaryObject.Series.Database;
            FilterObjectByType = true;
        }

        public void ChangeData(ISanitaryDatabase database, ISanitarySeries series, SanitarySubCategoryTypes subCategorType, SanitaryObjectType objectType)
        {
            // The wait cursor lasts until the fill below completes.
            using (new WaitCursor())
            {
                FilterObjectByType = false;
                SelectedDatabase = database;
                SelectedSeries = series;
                SubCategorType = subCategorType;
                SelectedObjectType = objectType;
                // Null makes PerformFill select the middle result of the new query.
                SelectedSanitaryObject = null;
                Fill();
            }
        }

        /// <summary>
        /// Invoking this empty delegate synchronously at Render priority lets queued rendering,
        /// such as the progress indicator, run before the loop continues.
        /// </summary>
        static readonly Action EmptyDelegate = delegate { };
        protected override void PerformFill()
        {
            if (SelectedDatabase == null)
            {
                m_centeredList.Items.Clear();
                return;
            }

            List<ISanitary> objects = null;

            //use series if exist to query else use database and subCategory!!
            if (SelectedSeries != null)
                objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(SelectedSeries);
            else
                objects = SanitaryDatabaseManager.Instance.GetSanitaryObjects(SelectedDatabase, SubCategorType);


            // An explicit object type narrows by type ID; a room-driven query narrows by the room
            // object's type ID; otherwise results are limited to the stored subcategory, since a
            // series query may return other subcategories.
            if (SelectedObjectType != null)
                objects = objects.Where(sani => sani.GetObjectTypeID() == SelectedObjectType.ObjectTypeID).ToList();
            else if (FilterObjectByType && SelectedSanitaryObject != null)
            {
                var roomObjectTypeID = SelectedSanitaryObject.GetObjectTypeID();
                objects = objects.Where(sani => sani.GetObjectTypeID() == roomObjectTypeID).ToList();
            }
            else
                objects = objects.Where(sani => sani.GetObjectSubcategory() == SubCategorType).ToList();

            if (objects.Count == 0)
            {
                m_centeredList.Items.Clear();
                return;
            }
            if (SelectedSanitaryObject == null)
            {
                // Integer halving, for example 7 results give index 3 (the fourth) and 6 results
                // also give index 3.
                var index = objects.Count/2;
                SelectedSanitaryObject = objects[index];
            }
            SingleObjectItem selectedSoi = m_centeredList.GetSelectedItem() as SingleObjectItem;
            // When the selected entry already holds the target object, the list is not rebuilt.
            if (selectedSoi != null && selectedSoi.SaniObject.EqualsObjectID(SelectedSanitaryObject))
                return;

            m_centeredList.Items.Clear();

            double opacityTemp = m_centerBorder.Opacity;
            // The center border is dimmed while the entries are rebuilt; its opacity is restored
            // after the loop.
            m_centerBorder.Opacity = 0.3;
            m_progressBar.Opacity = 1;

            int selectedIndex = 0;
            // The progress indicator is shown only for 10 or more results.
            if (objects.Count >= 10)
            {
                ShowProgressIndicator();
            }
            foreach (var sani in objects)
            {
                m_centeredList.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

                // Each thumbnail must decode to a non-null image, or the SingleObjectItem
                // constructor throws.
                var thumbnail = ImageUtils.GetDecodedImage(sani.ThumbnailFileName);
                
                SingleObjectItem item = new SingleObjectItem(sani, thumbnail, sani.Name, sani.Description);

                int count = m_centeredList.Items.Add(item);

                // If nothing matches, selectedIndex stays 0; with duplicate IDs the last match
                // wins, and each match is flagged for reset.
                if (SelectedSanitaryObject.EqualsObjectID(sani))
                {
                    selectedIndex = count;
                    item.IsItemToReset = true;
                }
            }
            if (objects.Count >= 10)
            {
                HideProgressIndicator();
            }

            m_centerBorder.Opacity = opacityTemp;

            m_centeredList.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);

            // Layout is updated first, so the selection is applied to a laid-out list.
            m_centeredList.UpdateLayout();
            m_centeredList.SelectedIndex = selectedIndex;
        }

        public void SelectObjectWithID(string lastSceneObjectID)
        {
            for(int ii=0; ii<m_centeredList.Items.Count; ++ii)
            {
                // The first entry whose ID string matches is selected; with no match the current
                // selection stays.
                if (((SingleObjectItem)m_centeredList.Items[ii]).SaniObject.ObjectID.ToString() == lastSceneObjectID)
                {
                    m_centeredList.SelectedIndex = ii;                    
                    break;
                }
            }
        }
    }
}
