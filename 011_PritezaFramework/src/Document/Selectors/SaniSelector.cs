using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Clipboard;

namespace Priteza.Framework.Document.Selectors
{
    /// <summary>
    /// The Sani selector is responsible of managing all the object which are selected at a time by all the SaniWizards.
    /// It is a singleton shared across all documents.
    /// </summary>
    public class SaniSelector
    {
        /// <summary>
        /// The handler takes no arguments, so subscribers read CurrentRoomObject themselves.
        /// </summary>
        public delegate void ChangeCurrentRoomObjectHandler();

        /// <summary>
        /// Fires when <see cref="CurrentRoomObject"/> changes.
        /// </summary>
        public event ChangeCurrentRoomObjectHandler OnChangeCurrentRoomObjectEvent;

        private RoomObject currentRoomObject;
        /// <summary>
        /// Gets or sets the room object which is currently being managed and displayed in the Sani Browser for editing properties.
        /// </summary>
        public RoomObject CurrentRoomObject
        {
            get
            {
                return currentRoomObject;
            }
            set
            {
                // The event fires only on a change, but the accessory and non-accessory slots
                // below are updated on every assignment, even when the value is the same.
                if (currentRoomObject != value)
                {
                    currentRoomObject = value;
                    if (OnChangeCurrentRoomObjectEvent != null)
                    {
                        OnChangeCurrentRoomObjectEvent.Invoke();
                    }
                }
                // Assigning null clears only CurrentRoomObject; the last accessory and the last
                // non-accessory object are kept.
                if (value != null)
                {
                    // A room object without a SanitaryObject is stored as a non-accessory object.
                    if (value.SanitaryObject != null && value.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Accessory)
                    {
                        currentAccessory = value;
                    }
                    else
                    {
                        currentExcludingAccessory = value;
                    }
                }
            }
        }

        private RoomObject currentExcludingAccessory;
        private RoomObject currentAccessory;

        public RoomObject GetRoomObject(SanitaryDatabaseTypes databaseType)
        {
            // Accessory requests get the last accessory; every other type shares the last
            // non-accessory object.
            if (databaseType == SanitaryDatabaseTypes.Accessory) return this.currentAccessory;

            return this.currentExcludingAccessory;
        }

        public LayoutManager LayoutManager { get; private set; }

        private readonly SanitaryCollection sanitaryObjectSelection = new SanitaryCollection();
        /// <summary>
        /// Ottiene la collezione degli elementi sanitari attualmente selezionati tramite <see cref="ViewerSanitaryBrowserForm"/>.
        /// </summary>
        public SanitaryCollection SanitaryBrowserSelectedObjects
        {
            get { return this.sanitaryObjectSelection; }
        }

        private SaniFavoritesManager favoritesManager = new SaniFavoritesManager();
        /// <summary>
        /// Gets the manager for the user's favorites: a centralized list of all the favorites.
        /// </summary>
        public SaniFavoritesManager Favorites
        {
            get { return this.favoritesManager; }
        }


        /// <summary>
        /// Gets the collection of favorite sets.
        /// </summary>
        public SaniFavoriteSetManager FavoriteSets
        {
            get { return SaniFavoriteSetManager.Factory; }
        }

        public SaniSelector()
        {
            this.LayoutManager = new LayoutManager();
        }

        /// <summary>
        /// Gets a new room object, either using the currently selected one on the Sani
        /// browser or creating it from the clipboard.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public RoomObject GetNewRoomObject(CreateRoomObjectType type)
        {
            if (type == CreateRoomObjectType.FromSelector)
            {
                // Returns a deep copy, so edits do not affect the current object;
                // CurrentRoomObject must not be null here.
                return (RoomObject)this.CurrentRoomObject.DeepClone();
            }
            if (type == CreateRoomObjectType.FromClipboard)
            {
                return GetRoomObjectFromClipboard();
            }
            // Any other creation type returns null.
            return null;
        }

        /// <summary>
        /// Ottiene un riferimento all'ultimo room object selezionato senza creare copie di nessun tipo.
        /// </summary>
        /// <param name="type">Origine dell'oggetto di cui ottenere un riferimento.</param>
        public RoomObject GetNewRoomObjectReference(CreateRoomObjectType type)
        {
            switch (type)
            {
                case CreateRoomObjectType.FromSelector:
                    // Returns the same instance, so callers that change it change the current
                    // selection too.
                    return this.CurrentRoomObject;
                case CreateRoomObjectType.FromClipboard:
                    return GetRoomObjectReferenceFromClipboard();
                default:
                    return null;
            }
        }

        private static RoomObject GetRoomObjectFromClipboard()
        {
            IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetData();
            if (data == null)
            {
                return null;
            }

            // Null when the clipboard holds no data or its object is not a RoomObject.
            return data.Object as RoomObject;
        }

        private static RoomObject GetRoomObjectReferenceFromClipboard()
        {
            // Uses GetDataReference rather than GetData, to match the reference semantics of
            // GetNewRoomObjectReference.
            IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetDataReference();
            if (data == null)
            {
                return null;
            }

            return data.Object as RoomObject;
        }
    }
}
