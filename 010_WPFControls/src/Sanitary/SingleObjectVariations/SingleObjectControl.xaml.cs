/*
 * Lets the user swap the sanitary piece of the current room object for another one from the same
 * series, database or subcategory. FillInternal loads a room object into the selector and the
 * brand/series panel, then replays the current selection. Picking an item builds a temporary
 * RoomObject for the info panel and calls ReplaceSanitaryObject on the current room object when
 * the object IDs differ. When the current room object changes, the list is refilled only if the
 * control is visible and the object is not already listed; otherwise the matching entry is
 * selected. StartRoomObject is what Reset restores, and OnActivated re-captures it together with
 * the entry flagged for reset.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Priteza.Framework;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using NineRays.Obfuscator;
using Framework = Priteza.Framework;

namespace WPFControls.Sanitary.SingleObjectVariations
{
    [NotObfuscate]
    public partial class SingleObjectControl : UserControl
    {
        /// <summary>
        /// Cleared whenever an edition loads, so the next fill translates the reset button and the
        /// brand/series panel again.
        /// </summary>
        private bool m_isTranslated;

		public SingleObjectControl()
		{
			this.InitializeComponent();

            m_selector.SelectedIndexChanged += OnSelectionChanged;
            Updator.CurRoomObject.Change += OnCurrentRoomObjectChanged;
            Framework.Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
		}

        private void OnEditionManager_EditionLoadedEvent()
        {
            m_isTranslated = false;
        }

        /// <summary>
        /// Last current room object handled by OnCurrentRoomObjectChanged; compared by reference so
        /// the same instance is never processed twice in a row.
        /// </summary>
        RoomObject LastFillRoomObject { get; set; }

        string LastSceneObjectID { get; set; }

        /// <summary>
        /// Room object that the reset button refills from; set on every fill and on activation.
        /// </summary>
        RoomObject StartRoomObject { get; set; }

        public void Fill()
        {
            FillInternal(Framework.Get.CurRoomObject);
        }

        private void FillInternal(RoomObject roomObject)
        {
            // Stored before the selector is configured, so Reset still returns here after later
            // replacements.
            StartRoomObject = roomObject;
            m_selector.SetSelectedRoomObject(roomObject);
            m_brandSeriesSelectorControl.SetSelectedBransSeries(roomObject);

            TranslateIfNecessary();
            m_selector.Fill();
            // Replays the selection the fill produced; because the selector preselects the room
            // object's own piece, the IDs usually match and nothing is replaced.
            OnSelectionChanged(m_selector.GetSelectedItem());
        }

        void OnWindowMouseEnter(object sender, MouseEventArgs e)
        {
            m_selector.AnimateMouseEnter();
        }

        void OnWindowMouseLeave(object sender, MouseEventArgs e)
        {
            m_selector.AnimateMouseLeave();
        }

        void OnSelectionChanged(object item)
        {
            // Without a current room object, both the selector and the info panel are emptied
            // whatever item was chosen.
            if (Framework.Get.CurRoomObject == null)
            {
                m_brandSeriesSelectorControl.ClearFields();
                m_selector.ClearItems();

                return;
            }
            SingleObjectItem singleObjectItem = item as SingleObjectItem;
            // A selection that is not a SingleObjectItem, such as no selection at all, only shows
            // info for the current room object.
            if (singleObjectItem == null)
            {
                RoomObject currRoomObject = Framework.Get.CurRoomObject;
                if (currRoomObject != null)
                {
                    m_brandSeriesSelectorControl.ShowObjectInfo(currRoomObject);
                }
                return;
            }
            RoomObject roomObjectByID = new RoomObject(singleObjectItem.SaniObject, true);
            m_brandSeriesSelectorControl.ShowObjectInfo(roomObjectByID);

            ISanitary curSanitaryObject = Framework.Get.CurRoomObject.SanitaryObject;
            // A replacement happens only when the current room object already has a sanitary
            // object with a different ID; a room object without one is never given one here.
            var isSameObject = curSanitaryObject != null && curSanitaryObject.EqualsObjectID(singleObjectItem.SaniObject);
            if (curSanitaryObject != null && !isSameObject)
            {
                Framework.Get.CurRoomObject.ReplaceSanitaryObject(roomObjectByID.SanitaryObject);
                // If the replacement's ID is not among the listed items, the change handler runs
                // at once so the list is rebuilt around it.
                if (!ObjectInTheList(roomObjectByID))
                    OnCurrentRoomObjectChanged();
            }
        }

        void OnButtonReset_Click(object sender, RoutedEventArgs e)
        {
            FillInternal(StartRoomObject);
        }

        void OnCurrentRoomObjectChanged()
        {
            // Changes made while hidden are ignored; OnActivated and Fill resynchronise later.
            if (!IsVisible)
                return;

            // Standby or completed processor state is treated as idle, meaning no command is
            // running.
            var isStandabyMode =  Framework.Command.Command.Processor.State == Framework.Command.ProcessorState.StandbyMode        ||
                                  Framework.Command.Command.Processor.State == Framework.Command.ProcessorState.CompletedMode;
            var curRO = Framework.Get.CurRoomObject;
            if (curRO == null)
            {
                // A missing room object clears the list only while a command runs; when idle, the
                // last list stays on screen.
                if (!isStandabyMode)
                {
                    LastFillRoomObject = null;
                    this.ClearList();
                }
                return;
            }

            var objectInTheList = ObjectInTheList(curRO);
            var emptyList = m_selector.GetItemsCount() == 0;
            // While idle, an unrelated object that is not in a non-empty list leaves the list
            // unchanged.
            if (isStandabyMode && !objectInTheList && !emptyList)
                return;

            if (curRO == LastFillRoomObject)
                return;

            LastFillRoomObject = curRO;
            // An unlisted object triggers a full refill from the global current room object and
            // moves the reset flag to the new selection; a listed one is only selected by its ID
            // string.
            if (!ObjectInTheList(curRO))
            {
                Fill();
                StoreLastSceneObjectID();
            }
            else 
                m_selector.SelectObjectWithID(curRO.SanitaryObject.ObjectID.ToString());
        }

        void ClearList()
        {
            m_selector.ClearItems();
            m_brandSeriesSelectorControl.ClearFields();
        }

        bool ObjectInTheList(RoomObject ro)
        {
            if (ro == null || ro.SanitaryObject == null)
                return false;
            var id = ro.SanitaryObject.ObjectID.ToString();
            // IDs are compared as strings; Cast throws if the selector ever holds entries of
            // another type.
            return m_selector.GetItems().Cast<SingleObjectItem>().Any(item => item.SaniObject.ObjectID.ToString() == id);
        }

        void StoreLastSceneObjectID()
        {
            SingleObjectItem selectedItem = m_selector.GetSelectedItem() as SingleObjectItem;
            // With a selection, exactly that entry gets IsItemToReset and all others lose it; with
            // none, the ID becomes null and the flags are left as they are.
            LastSceneObjectID = selectedItem == null ? null : selectedItem.SaniObject.ObjectID.ToString();

            if(selectedItem != null)
                foreach (SingleObjectItem item in m_selector.GetItems())
                    item.IsItemToReset = item == selectedItem;
        }

        public void OnActivated()
        {
            StartRoomObject = Framework.Get.CurRoomObject;
            StoreLastSceneObjectID();
        }

        public void ClearData()
        {
            // After this, the next room object change is not skipped as a repeat of the last one.
            StartRoomObject   = null;
            LastFillRoomObject = null;
        }

        public void TranslateIfNecessary()
        {
            if (m_isTranslated)
                return;

            m_buttonReset.Content = FrameworkStrings.ITEM_VARIATIONS_RESET;
            m_brandSeriesSelectorControl.TranslateIfNecessary();
            m_isTranslated = true;
        }

        void OnBrandSeriesSelecttorInfoControl_SelectedValueChanged(ISanitaryDatabase database, ISanitarySeries series, SanitarySubCategoryTypes subCategorType, SanitaryObjectType objectType)
        {
            // An explicit choice in the brand/series panel replaces the room-object-driven filter
            // and refills the selector.
            m_selector.ChangeData(database, series, subCategorType, objectType);
        }
    }
}
