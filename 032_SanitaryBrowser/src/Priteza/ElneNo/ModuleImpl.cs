/*
 * Registers with the framework's operation manager a set of named operations, each a lambda that
 * reads its untyped argument array p by position, casts it and forwards to the selector's
 * favourites, the recent-object manager, the forms held by ServiceHub, the picture generator or
 * the product-link manager. Initialize registers them, then installs the property viewer and the
 * module's property page. The browser operations all go through the form the hub holds, so a
 * selection, set mode or filter set by one call is still on that form at the next showing.
 * Exchange and catalogue storing run through the private helpers at the end: ExchangeObject hands
 * the swap to the room editor's operation, and AddToSeries builds geometry, renders a picture and
 * saves a new catalogue object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using GroupObject = Priteza.Datamodel.Architect.GroupObjects.GroupObject;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util.CALMEFENLink;
using Priteza.Geom3D.Objects3d;
using SanitaryBrowser;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.ElneNo.ModuleImpl))]

namespace Priteza.ElneNo
{
    /// <summary>
    /// The sanitary and kitchen browser module ("ElneNo"): its settings and the operations that the
    /// other parts call under "ElneNo::" (favourite objects and sets, recently used objects, the
    /// browser and its selection, price lists, pictures, objects added to the user's catalogue) and
    /// under "CALMEFENLink::" (the product link that the browser's filter reads).
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// The base receives a fixed GUID, version 1.0 and the assembly's location lower-cased with
        /// the invariant culture, so the path string does not depend on the machine's current
        /// culture.
        /// </summary>
        public ModuleImpl()
            : base(new Guid("{9f58a2d8-3164-4514-9f26-7d011a8d3d6c}"),
                   new Version(1, 0),
                   typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "ElneNo";
        }

        /// <summary>
        /// Only the lambdas touch ServiceHub and the selector, and they run when an operation is
        /// executed, so registering here creates none of the browser forms.
        /// </summary>
        protected override void Initialize(IFramework framework)
        {
            RegisterAvailableOperations();
            // The property dialogs that the commands and basket open for a sanitary object.
            Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer = new global::SanitaryBrowser.SanitaryPropertiesViewer2();
            // This is the same ModuleProperties.Instance that the thumbnail, picture and catalogue
            // operations read at each call, so changes made on this page apply to their next run.
            PropertiesResources.Add(ModuleProperties.Instance, false, this, 1, "ElneNo properties", "");
        }

        private void RegisterAvailableOperations()
        {
            // All registrations share one try block: if one throws, the registrations after it are
            // skipped, the ones before it stay registered, and the error is reported once below.
            try
            {
                // Favourite object sets; the set overload's second parameter asks for the list to be saved at once.
                Get.OperationManager.Register(new Operation("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)",
                    p => Get.SaniSelector.FavoriteSets.GetFavorites((SanitaryCategoryTypes)p[0]), "favourite sets of a category"));
                // The save flag is optional: with p = { set } it is false. If p[1] is present but
                // is not a bool, the cast throws.
                Get.OperationManager.Register(new Operation("void ElneNo::AddSetToFavorites(ObjectSet, bool)",
                    p => { Get.SaniSelector.FavoriteSets.AddToFavorites((ObjectSet)p[0], p.Length > 1 && (bool)p[1]); return null; }, "adds a set to the favourites"));
                // Same argument rule as adding: a missing p[1] means false, and a non-bool p[1]
                // throws on the cast.
                Get.OperationManager.Register(new Operation("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)",
                    p => { Get.SaniSelector.FavoriteSets.RemoveFromFavorites((ObjectSet)p[0], p.Length > 1 && (bool)p[1]); return null; }, "removes a set from the favourites"));
                // IsFavorite's result is boxed and becomes the operation's return value.
                Get.OperationManager.Register(new Operation("void ElneNo::IsSetFavorite(ObjectSet)",
                    p => Get.SaniSelector.FavoriteSets.IsFavorite((ObjectSet)p[0]), "whether a set is a favourite"));
                // Save takes no path. The two file operations below take the path as p[0], and a
                // non-string p[0] makes the cast throw.
                Get.OperationManager.Register(new Operation("void ElneNo::SaveFavoritesSets()",
                    p => { Get.SaniSelector.FavoriteSets.Save(); return null; }, "saves the favourite sets"));
                Get.OperationManager.Register(new Operation("void ElneNo::SaveFavoritesSetsToFile(string)",
                    p => { Get.SaniSelector.FavoriteSets.SaveXml((string)p[0]); return null; }, "writes the favourite sets to a file"));
                Get.OperationManager.Register(new Operation("void ElneNo::LoadFavoritesSetsFromFile(string)",
                    p => { Get.SaniSelector.FavoriteSets.LoadXml((string)p[0]); return null; }, "reads the favourite sets from a file"));

                // Favourite sanitary objects.
                Get.OperationManager.Register(new Operation("void ElneNo::AddObjectToFavorites(ISanitary)",
                    p => { Get.SaniSelector.Favorites.AddToFavorites((ISanitary)p[0]); return null; }, "adds an object to the favourites"));
                // Like every operation here, p[0] is indexed and cast directly: calling with no
                // arguments throws IndexOutOfRangeException, and an argument of another type
                // throws InvalidCastException.
                Get.OperationManager.Register(new Operation("void ElneNo::RemoveObjectFromFavorites(ISanitary)",
                    p => { Get.SaniSelector.Favorites.Remove((ISanitary)p[0]); return null; }, "removes an object from the favourites"));
                Get.OperationManager.Register(new Operation("void ElneNo::IsObjectFavorite(ISanitary)",
                    p => Get.SaniSelector.Favorites.IsFavorite((ISanitary)p[0]), "whether an object is a favourite"));
                Get.OperationManager.Register(new Operation("void ElneNo::UpdateFavoriteSanitaryObject(ISanitary)",
                    p => { Get.SaniSelector.Favorites.UpdateFavoriteSanitaryObject((ISanitary)p[0]); return null; }, "refreshes a favourite object"));
                Get.OperationManager.Register(new Operation("void ElneNo::SaveFavorites()",
                    p => { Get.SaniSelector.Favorites.Save(); return null; }, "saves the favourite objects"));
                Get.OperationManager.Register(new Operation("void ElneNo::SaveSaniFavorites(string)",
                    p => { Get.SaniSelector.Favorites.Save((string)p[0]); return null; }, "writes the favourite objects to a file"));
                Get.OperationManager.Register(new Operation("void ElneNo::LoadFavoritesFromFile(string)",
                    p => { Get.SaniSelector.Favorites.Load((string)p[0]); return null; }, "reads the favourite objects from a file"));
                // The series listed here are the ones the next operation takes to list their
                // favourite objects.
                Get.OperationManager.Register(new Operation("List<FavoriteSanitarySeries> ElneNo::GetFavoriteSeries()",
                    p => Get.SaniSelector.Favorites.GetSaniSeries(), "series of the favourite objects"));
                // The cast picks which GetFavoriteSanitaryObject overload runs, so passing a brand
                // to the series operation, or the other way round, throws InvalidCastException.
                Get.OperationManager.Register(new Operation("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForSeries(FavoriteSanitarySeries)",
                    p => Get.SaniSelector.Favorites.GetFavoriteSanitaryObject((FavoriteSanitarySeries)p[0]), "favourite objects of a series"));
                Get.OperationManager.Register(new Operation("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForBrand(FavoriteSanitaryBrand)",
                    p => Get.SaniSelector.Favorites.GetFavoriteSanitaryObject((FavoriteSanitaryBrand)p[0]), "favourite objects of a brand"));
                Get.OperationManager.Register(new Operation("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSaniObjects()",
                    p => Get.SaniSelector.Favorites.GetSanitaryObjects(), "all favourite objects"));

                // Recently used objects.
                Get.OperationManager.Register(new Operation("void ElneNo::AddToRecentSanitary(ISanitary)",
                    p => { SanitaryRecentObjectManager.AddToRecentSanitary((ISanitary)p[0]); return null; }, "adds an object to the recently used"));
                // The manager's list is returned as the property gives it; no copy is made here.
                Get.OperationManager.Register(new Operation("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentObjects()",
                    p => SanitaryRecentObjectManager.RecentlySelectedSanitaryObjects, "recently used sanitary objects"));
                Get.OperationManager.Register(new Operation("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentKitchenObjects()",
                    p => SanitaryRecentObjectManager.RecentlySelectedKitchenObjects, "recently used kitchen objects"));

                // The browser on a database and its set (both optional); the handler runs once it closes.
                Get.OperationManager.Register(new Operation("void ElneNo::ShowObjectsetBrowser(EventHandler)", p =>
                {
                    // The form the hub holds, shared with the other browser operations; the
                    // database and set mode chosen below stay on it after this call.
                    global::SanitaryBrowser.SanitaryBrowserForm browser = global::SanitaryBrowser.ServiceHub.Instance.SanitaryBrowserForm;
                    // The database is optional: a p[1] that is null or not an ISanitaryDatabase
                    // fails the pattern match and leaves the browser's database unchanged.
                    if (p.Length > 1 && p[1] is ISanitaryDatabase database) browser.ShowDatabaseSeries(database);
                    // SwitchSetMode runs whenever a third argument is given, even a wrong one:
                    // `as` turns p = { handler, db, "x" } into a call with null.
                    if (p.Length > 2) browser.SwitchSetMode(p[2] as ObjectSet);
                    // ShowDialog blocks until the browser closes, so the handler in p[0] runs only
                    // afterwards, with the browser as sender and whatever the dialog result was; a
                    // null or non-EventHandler p[0] throws only after the dialog.
                    browser.ShowDialog();
                    ((EventHandler)p[0])(browser, EventArgs.Empty);
                    return null;
                }, "shows the sanitary browser on a database and object set"));

                // The size is read from the properties at each call, so a change on the property
                // page shows in the next answer.
                Get.OperationManager.Register(new Operation("Size ElneNo::GetThumbnailsSize(void)",
                    p => ModuleProperties.Instance.CurrentThumbSize, "size of the browser's thumbnails"));

                // The browser (the hub's one form) and its selection.
                Get.OperationManager.Register(new Operation("void ElneNo::ShowSanitaryBrowser(void)", p => { ShowBrowser(); return null; }, "shows the sanitary browser"));
                // p[0] must be an ISanitary even though the signature lists none; an operation
                // called with no arguments throws before anything is shown.
                Get.OperationManager.Register(new Operation("void ElneNo::ShowIDMSanitaryBrowser()", p =>
                {
                    // The object is selected and put in view in the list before ShowBrowser makes
                    // the form visible, so the browser opens on it.
                    ServiceHub.Instance.SanitaryBrowserForm.SelectSanitaryObject((ISanitary)p[0]);
                    ServiceHub.Instance.SanitaryBrowserForm.ShowObjectInList((ISanitary)p[0]);
                    // ShowBrowser shows the form modelessly, so this operation returns at once and
                    // does not wait for the browser.
                    ShowBrowser();
                    return null;
                }, "shows the browser on a kitchen object with its sizes"));
                // Only selects the object; the browser's visibility is left as it is.
                Get.OperationManager.Register(new Operation("void ElneNo::SetSelectedSanitaryObject(ISanitary)",
                    p => { ServiceHub.Instance.SanitaryBrowserForm.SelectSanitaryObject((ISanitary)p[0]); return null; }, "the object that the browser selects"));
                // ToList copies the selection into a new list, so later selection changes in the
                // browser do not alter what the caller holds.
                Get.OperationManager.Register(new Operation("List<ISanitary> ElneNo::GetSelectedSanitaryObjects(void)",
                    p => ServiceHub.Instance.SanitaryBrowserForm.SelectedObjects.ToList(), "objects selected in the browser"));
                Get.OperationManager.Register(new Operation("List<ISanitary> ElneNo::GetCopyObjects(void)",
                    p => ServiceHub.Instance.SanitaryBrowserForm.CopyObjects, "objects copied in the browser"));
                // Series and catalogue are read from the browser's databaseNavigator as they are
                // at the moment of the call.
                Get.OperationManager.Register(new Operation("ISanitarySeries ElneNo::GetCurrentSeriesObject(void)",
                    p => ServiceHub.Instance.SanitaryBrowserForm.databaseNavigator.CurrentSeries, "series shown in the browser"));
                Get.OperationManager.Register(new Operation("ISanitaryDatabase ElneNo::GetCurrentDatabaseObject(void)",
                    p => ServiceHub.Instance.SanitaryBrowserForm.databaseNavigator.CurrentDatabase, "catalogue shown in the browser"));
                Get.OperationManager.Register(new Operation("object ElneNo::GetSelectedSet(void)",
                    p => ServiceHub.Instance.SanitaryBrowserForm.GetSelectedSet(), "object set selected in the browser"));
                // Always answers null, whatever the reload does.
                Get.OperationManager.Register(new Operation("ISanitary ElneNo::FillSaniBrowserDatabases()",
                    p => { ServiceHub.Instance.SanitaryBrowserForm.ReloadDatabasesIfVisible(); return null; }, "the browser lists the loaded catalogues again"));
                // The browser on the favourite sets of a category (the current set preselected); true when one was chosen.
                Get.OperationManager.Register(new Operation("bool ElneNo::ShowSaniBrowserConfiguratorMode(SanitaryCategoryTypes)", p =>
                {
                    SanitaryBrowserForm browser = ServiceHub.Instance.SanitaryBrowserForm;
                    // The preselected set is optional: with no p[1], or a p[1] that is not an
                    // ObjectSet, null is passed and no set is preselected.
                    browser.ShowFavoriteSetOfCategory((SanitaryCategoryTypes)p[0], p.Length > 1 ? p[1] as ObjectSet : null);
                    // True only for DialogResult.OK; Cancel, or closing the window another way,
                    // gives false.
                    bool chosen = browser.ShowDialog() == DialogResult.OK;
                    // The set filter is reset whatever the result, so the next showing of the
                    // shared form does not start restricted to this category's favourite sets.
                    browser.ResetSetFilter();
                    return chosen;
                }, "shows the browser to choose a set of a category"));
                Get.OperationManager.Register(new Operation("bool ElneNo::IsObjectSideBrowserFormVisible()",
                    p => ServiceHub.Instance.ObjectSideBrowserForm.Visible, "whether the object side browser is shown"));
                // Answers null while the side browser is hidden, so its selection is read only
                // while it is shown.
                Get.OperationManager.Register(new Operation("bool ElneNo::GetObjectSideBrowserFormSelectedItems()",
                    p => ServiceHub.Instance.ObjectSideBrowserForm.Visible ? ServiceHub.Instance.ObjectSideBrowserForm.GetSelectedSanitaryCollection() : null, "objects selected in the object side browser"));
                Get.OperationManager.Register(new Operation("string ElneNo::GetSizeInfoImagePath(ISanitary)",
                    p => SanitaryInfoHtmlBuilder.Instance.GetSizePath((ISanitary)p[0]), "the object's size drawing"));

                // A room object exchanged for a catalogue object, in its place.
                Get.OperationManager.Register(new Operation("RoomObject ElneNo::ExchangeSanitaryObject(RoomObject, ISanitary)",
                    p => ExchangeObject((RoomObject)p[0], (ISanitary)p[1]), "exchanges a room object for a catalogue object"));
                // The browser is shown modally, and the room object in p[0] is exchanged only
                // after it closes.
                Get.OperationManager.Register(new Operation("void ElneNo::ExchangeObjectWithObjectFromBrowser(RoomObject)", p =>
                {
                    SanitaryBrowserForm browser = ServiceHub.Instance.SanitaryBrowserForm;
                    // Only the first selected object is used, and only on OK: Cancel, or OK with
                    // an empty selection, leaves chosen null.
                    ISanitary chosen = browser.ShowDialog() == DialogResult.OK ? browser.SelectedObjects.FirstOrDefault() : null;
                    // With nothing chosen the room object is left as it is and no exchange runs.
                    if (chosen != null)
                        ExchangeObject((RoomObject)p[0], chosen);
                    return null;
                }, "exchanges a room object for one chosen in the browser"));

                // Price lists: the brand dialog exports, the file dialog imports (owner form first).
                Get.OperationManager.Register(new Operation("void ElneNo::ExportPrices(void)",
                    p => { ServiceHub.Instance.PriceBrandSelectForm.ShowDialog(p.Length > 0 ? p[0] as IWin32Window : null); return null; }, "exports a brand's prices"));
                // The owner is optional for both price operations: a missing p[0], or one of the
                // wrong type, becomes null through `as`.
                Get.OperationManager.Register(new Operation("void ElneNo::ImportPrices(void)",
                    p => { SanitaryPriceHelper.ImportPrices(p.Length > 0 ? p[0] as Form : null); return null; }, "imports prices from a file"));

                // A picture of an object (or catalogue object, or group), at the given size or the generator's.
                Get.OperationManager.Register(new Operation("Image ElneNo::GenerateThumbnail(Object3D)", p =>
                {
                    PictureGeneratorForm generator = ServiceHub.Instance.PictureGeneratorForm;
                    // The checks run in this order: a catalogue object and a group get their own
                    // renderers and ignore any size given; only other objects reach the sized call
                    // below.
                    if (p[0] is ISanitary sanitary)
                        return generator.RenderSanitaryImage(sanitary);
                    if (p[0] is GroupObject group)
                        return generator.RenderGroupImage(group);
                    // p = { obj, new Size(200, 150) } renders at 200 × 150. With no p[1], or a
                    // p[1] that is not a Size, the property size is used. A p[0] that is not an
                    // Object3D throws on the cast.
                    return generator.RenderImage((Object3D)p[0], p.Length > 1 && p[1] is Size size ? size : ModuleProperties.Instance.CurrentPictureGenerationSize);
                }, "renders a picture of an object"));

                // Room elements added to the user's catalogue: to a given series, its default one or (for SketchUp models) its SketchUp one.
                Get.OperationManager.Register(new Operation("bool ElneNo::AddObjectToDatabase(List<RoomElement> roomElements)",
                    p => AddToSeries((List<RoomElement>)p[0], SanitaryObjectOperations.GetOrCreateDefaultSeries(CustomDatabase)), "adds room elements to the user's catalogue"));
                // Like AddObjectToDatabase, answers true only when every element of the list was
                // stored.
                Get.OperationManager.Register(new Operation("bool ElneNo::AddRoomElementToSeries(List<RoomElement> roomElements, ISanitarySeries series)",
                    p => AddToSeries((List<RoomElement>)p[0], (ISanitarySeries)p[1]), "adds room elements to a series of the user's catalogue"));
                Get.OperationManager.Register(new Operation("void ElneNo::AddRoomObjectToDatabase(RoomObject)", p =>
                {
                    // The series is chosen by an exact, case-sensitive match on "SketchUp". A
                    // missing or null p[1], or any other string, gives the default series; a
                    // non-string p[1] throws on the cast.
                    ISanitarySeries series = p.Length > 1 && (string)p[1] == "SketchUp"
                        ? SanitaryObjectOperations.GetOrCreateSketchUpSeries(CustomDatabase, out _)
                        : SanitaryObjectOperations.GetOrCreateDefaultSeries(CustomDatabase);
                    // Answers the stored catalogue object, or null when storing failed.
                    return AddToSeries((RoomObject)p[0], series);
                }, "adds a room object to the user's catalogue"));

                // The product link that the browser's filter asks which brands, series and objects it offers.
                Get.OperationManager.Register(new Operation("List<string> CALMEFENLink::GetBrandIDs()", p => CALMEFENManager.Instance.GetBrandIDs(), "brands of the product link"));
                // p[0] is the brand ID.
                Get.OperationManager.Register(new Operation("List<string> CALMEFENLink::GetSeriesIDs()", p => CALMEFENManager.Instance.GetSeriesIDs((string)p[0]), "series of a brand of the product link"));
                // p[0] is the series ID.
                Get.OperationManager.Register(new Operation("List<string> CALMEFENLink::GetObjectIDs()", p => CALMEFENManager.Instance.GetObjectIDs((string)p[0]), "objects of a series of the product link"));
                // Takes the brand ID first, then the object ID, both as strings.
                Get.OperationManager.Register(new Operation("void CALMEFENLink::GetCALMEFENInfo(BrandID, ObjectID)", p => CALMEFENManager.Instance.FindCALMEFENInfo((string)p[0], (string)p[1]), "order and price record of an object"));
            }
            catch (Exception e)
            {
                // Reported under this name; the module still loads with the operations registered
                // before the failure.
                Priteza.Framework.Diagnostics.ErrorManager.Report("ElneNo::RegisterAvailableOperations", e);
            }
        }

        /// <summary>
        /// Shows the browser as the object panel's browse button does.
        /// </summary>
        private static void ShowBrowser()
        {
            SanitaryBrowserForm browser = ServiceHub.Instance.SanitaryBrowserForm;
            // Opacity is set back to fully opaque before Show, so the form appears whatever
            // opacity it was left at.
            browser.Opacity = 1;
            // Show is modeless and returns at once, unlike the ShowDialog calls of the other
            // browser operations.
            browser.Show();
        }

        /// <summary>
        /// The catalogue object placed where the room object stands, as a drop of it on the room object does.
        /// </summary>
        private static RoomObject ExchangeObject(RoomObject roomObject, ISanitary sanitary)
        {
            // As the change refuses an object that is not in the current room (or none), nothing
            // is exchanged and no object is answered.
            if (Get.CurRoom == null || !Get.CurRoom.RoomObjects.Contains(roomObject))
                return null;
            // A new room object is made from the catalogue object; the room object being replaced
            // is not touched here.
            RoomObject exchanged = new RoomObject(sanitary, true);
            // The new object is set as the selector's current room object before the room editor's
            // change runs, so it is already current while the change executes.
            Get.SaniSelector.CurrentRoomObject = exchanged;
            // The room editor's operation is called by its signature string, with the old object
            // first and the new one second.
            Get.OperationManager.Execute("void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)", roomObject, exchanged);
            // The change makes the object it put in the room the current one: for an object with
            // kitchen (IDM) data that is a copy of the one made here.
            return Get.CurRoomObject;
        }

        /// <summary>
        /// The user's own catalogue ("CustomObjects"), which the series menus list.
        /// </summary>
        private static ISanitaryDatabase CustomDatabase =>
            new SaniDatabase(SaniDBManager.Instance.GetManufacturerDBManager(SaniDBInfo.CUSTOM_DATABASE_ID.ToUpper()).DBInfo);

        /// <summary>
        /// Stores each room element of the list into the series.
        /// </summary>
        private static bool AddToSeries(List<RoomElement> roomElements, ISanitarySeries series)
        {
            // All stops at the first element that cannot be stored: for [a, b, c] with b failing,
            // a stays stored, c is never tried and the answer is false. An empty list answers
            // true.
            return roomElements.All(element => AddToSeries(element, series) != null);
        }

        /// <summary>
        /// Stores a room element as a new object of a series of the user's catalogue: its geometry as the 3D view
        /// builds it, its sizes, its name (as order number too, if it has none) and its picture. Null when it
        /// could not be stored.
        /// </summary>
        private static ISanitary AddToSeries(RoomElement element, ISanitarySeries series)
        {
            // Any exception while building, rendering or saving is reported, and the element
            // yields null.
            try
            {
                Object3D object3D = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build(element);
                // An element without a name uses its ToString text, so the stored object always
                // gets some name.
                string name = string.IsNullOrEmpty(element.Name) ? element.ToString() : element.Name;
                // Only a room object carries an order number; for other elements it is null and
                // the name is used in its place.
                string orderNumber = (element as RoomObject)?.OrderNumber;
                // The series must be a SaniSanitarySeries. Any other series throws on the cast,
                // which is caught below, so the element is reported and yields null.
                SaniObject saniObject = new SaniObject(0u, string.Empty, ((SaniSanitarySeries)series).Series,
                    string.IsNullOrEmpty(orderNumber) ? name : orderNumber, name, name, SanitaryObjectTypeManager.Instance.UnknownType.ObjectTypeID)
                {
                    // The sizes are copied from the room element, not measured from the built
                    // geometry.
                    Width = element.Width,
                    Thickness = element.Thickness,
                    Height = element.Height,
                };
                // The picture is rendered from a clone, so the geometry passed to SaveSaniObject
                // next is not the object given to the renderer.
                Image picture = ServiceHub.Instance.PictureGeneratorForm.RenderImage(object3D.Clone(), ModuleProperties.Instance.CurrentPictureGenerationSize);
                SanitaryObjectPersister.SaveSaniObject(saniObject, object3D, picture, true);
                // The saved object is answered wrapped as SaniObjectData, which AddToSeries on a
                // list counts as a success.
                return new SaniObjectData(saniObject);
            }
            catch (Exception e)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("ElneNo::AddToSeries", e);
                // Null marks the failure: the list overload stops at it, and
                // AddRoomObjectToDatabase answers it as it is.
                return null;
            }
        }
    }
}
