using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Sanitary;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.ElneNo.ModuleImpl))]

namespace Priteza.ElneNo
{
    /// <summary>
    /// The sanitary and kitchen browser module ("ElneNo"): its settings and the operations that the
    /// other parts call under "ElneNo::" (favourite objects and sets, recently used objects, the
    /// browser's thumbnail size).
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        public ModuleImpl()
            : base(new Guid("{9f58a2d8-3164-4514-9f26-7d011a8d3d6c}"),
                   new Version(1, 0),
                   typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "ElneNo";
        }

        protected override void Initialize(IFramework framework)
        {
            RegisterAvailableOperations();
            // The property dialogs that the commands and basket open for a sanitary object.
            Priteza.Framework.Forms.CommonForms.Instance.SanitaryPropertiesViewer = new global::SanitaryBrowser.SanitaryPropertiesViewer2();
            PropertiesResources.Add(ModuleProperties.Instance, false, this, 1, "ElneNo properties", "");
        }

        private static void Register(string id, OperationHandler handler, string description)
        {
            Get.OperationManager.Register(new Operation(id, handler, description));
        }

        private void RegisterAvailableOperations()
        {
            try
            {
                // Favourite object sets; the set overload's second parameter asks for the list to be saved at once.
                Register("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)",
                    p => Get.SaniSelector.FavoriteSets.GetFavorites((SanitaryCategoryTypes)p[0]), "favourite sets of a category");
                Register("void ElneNo::AddSetToFavorites(ObjectSet, bool)",
                    p => { Get.SaniSelector.FavoriteSets.AddToFavorites((ObjectSet)p[0], p.Length > 1 && (bool)p[1]); return null; }, "adds a set to the favourites");
                Register("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)",
                    p => { Get.SaniSelector.FavoriteSets.RemoveFromFavorites((ObjectSet)p[0], p.Length > 1 && (bool)p[1]); return null; }, "removes a set from the favourites");
                Register("void ElneNo::IsSetFavorite(ObjectSet)",
                    p => Get.SaniSelector.FavoriteSets.IsFavorite((ObjectSet)p[0]), "whether a set is a favourite");
                Register("void ElneNo::SaveFavoritesSets()",
                    p => { Get.SaniSelector.FavoriteSets.Save(); return null; }, "saves the favourite sets");
                Register("void ElneNo::SaveFavoritesSetsToFile(string)",
                    p => { Get.SaniSelector.FavoriteSets.SaveXml((string)p[0]); return null; }, "writes the favourite sets to a file");
                Register("void ElneNo::LoadFavoritesSetsFromFile(string)",
                    p => { Get.SaniSelector.FavoriteSets.LoadXml((string)p[0]); return null; }, "reads the favourite sets from a file");

                // Favourite sanitary objects.
                Register("void ElneNo::AddObjectToFavorites(ISanitary)",
                    p => { Get.SaniSelector.Favorites.AddToFavorites((ISanitary)p[0]); return null; }, "adds an object to the favourites");
                Register("void ElneNo::RemoveObjectFromFavorites(ISanitary)",
                    p => { Get.SaniSelector.Favorites.Remove((ISanitary)p[0]); return null; }, "removes an object from the favourites");
                Register("void ElneNo::IsObjectFavorite(ISanitary)",
                    p => Get.SaniSelector.Favorites.IsFavorite((ISanitary)p[0]), "whether an object is a favourite");
                Register("void ElneNo::UpdateFavoriteSanitaryObject(ISanitary)",
                    p => { Get.SaniSelector.Favorites.UpdateFavoriteSanitaryObject((ISanitary)p[0]); return null; }, "refreshes a favourite object");
                Register("void ElneNo::SaveFavorites()",
                    p => { Get.SaniSelector.Favorites.Save(); return null; }, "saves the favourite objects");
                Register("void ElneNo::SaveSaniFavorites(string)",
                    p => { Get.SaniSelector.Favorites.Save((string)p[0]); return null; }, "writes the favourite objects to a file");
                Register("void ElneNo::LoadFavoritesFromFile(string)",
                    p => { Get.SaniSelector.Favorites.Load((string)p[0]); return null; }, "reads the favourite objects from a file");
                Register("List<FavoriteSanitarySeries> ElneNo::GetFavoriteSeries()",
                    p => Get.SaniSelector.Favorites.GetSaniSeries(), "series of the favourite objects");
                Register("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForSeries(FavoriteSanitarySeries)",
                    p => Get.SaniSelector.Favorites.GetFavoriteSanitaryObject((FavoriteSanitarySeries)p[0]), "favourite objects of a series");
                Register("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSanitaryObjectsForBrand(FavoriteSanitaryBrand)",
                    p => Get.SaniSelector.Favorites.GetFavoriteSanitaryObject((FavoriteSanitaryBrand)p[0]), "favourite objects of a brand");
                Register("List<FavoriteSanitaryObject> ElneNo::GetFavoriteSaniObjects()",
                    p => Get.SaniSelector.Favorites.GetSanitaryObjects(), "all favourite objects");

                // Recently used objects.
                Register("void ElneNo::AddToRecentSanitary(ISanitary)",
                    p => { SanitaryRecentObjectManager.AddToRecentSanitary((ISanitary)p[0]); return null; }, "adds an object to the recently used");
                Register("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentObjects()",
                    p => SanitaryRecentObjectManager.RecentlySelectedSanitaryObjects, "recently used sanitary objects");
                Register("List<RecentlySelectedSanitaryObject> ElneNo::GetRecentKitchenObjects()",
                    p => SanitaryRecentObjectManager.RecentlySelectedKitchenObjects, "recently used kitchen objects");

                // The browser on a database and its set (both optional); the handler runs once it closes.
                Register("void ElneNo::ShowObjectsetBrowser(EventHandler)", p =>
                {
                    global::SanitaryBrowser.SanitaryBrowserForm browser = global::SanitaryBrowser.ServiceHub.Instance.Layouts;
                    if (p.Length > 1 && p[1] is ISanitaryDatabase database) browser.ShowDatabaseSeries(database);
                    if (p.Length > 2) browser.SwitchSetMode(p[2] as ObjectSet);
                    browser.ShowDialog();
                    ((EventHandler)p[0])(browser, EventArgs.Empty);
                    return null;
                }, "shows the sanitary browser on a database and object set");

                Register("Size ElneNo::GetThumbnailsSize(void)",
                    p => ModuleProperties.Instance.CurrentThumbSize, "size of the browser's thumbnails");
            }
            catch (Exception e)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("ElneNo::RegisterAvailableOperations", e);
            }
        }
    }
}
