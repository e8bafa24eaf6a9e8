namespace Priteza.Framework.UI.Auxiliary {
   using System.Collections.Generic;
   using System.Drawing;
   using System.IO;
   using Datamodel.Additional;
   using Datamodel.Document;
   using Datamodel.DraftElements;
   using DraftElements;
   using UI.Tools;
   using AssociatedMode = Datamodel.DraftElements.AssociatedMode;
   using Document = Datamodel.Document.Document;
   using ModuleCommunications;
   using Priteza.Framework.Util;

   public sealed class UnderlayImageManager 
   {
      // Prevent instantiation.
      private UnderlayImageManager() { }

      private static Document Document {
         get { return Priteza.Framework.Get.Document; }
      }

      /// <summary>
      /// Loads an underlay image from the specified path.
      /// </summary>
      /// <param name="path">The path of the underlay image to be loaded.</param>
      public static UnderlayImage Load(string path) {
         // Image.FromFile throws on a missing or invalid file; the menu builder catches this and
         // shows an error.
         Image image = Image.FromFile(path);
         string imageName = Path.GetFileNameWithoutExtension(path);

         // The image is tied to whatever mode is current at load time, not to the mode the menu
         // was built for.
         var underlayImage = new UnderlayImage(image, imageName, GetAssociatedMode());
         Document.UnderlayImages.Add(underlayImage);

         return underlayImage;
      }

      public static void Delete(AssociatedMode mode) {
         Underlay underlay = GetVisibleUnderlayImage(mode);
         // Nothing is removed when no underlay is visible for the mode.
         if (underlay == null) return;

         Document.UnderlayImages.Remove(underlay);
      }

      public static void DeleteAll(AssociatedMode mode) {
         // Iterates a new list from GetUnderlayImages, so removing from the document inside the
         // loop is allowed.
         foreach (Underlay underlay in GetUnderlayImages(mode))
            Document.UnderlayImages.Remove(underlay);
      }

      /// <summary>
      /// Gets 'currently' associated mode for the underlay images which is pretty much same as
      /// <code>DraftElementManager.GetAssociatedMode();</code>. However, this method also must satisfy the 
      /// right click menu for the viewport. Only the viewport view mode is 'Floor', the current work mode must be kept as 
      /// <see cref="WorkModeCategory.Room"/> and the workspace tool group name must be thought as 'Floor view show tiles'.
      /// <para/>
      /// This method returns the associated mode even if the clicked viewport is level.
      /// </summary>
      public static AssociatedMode GetAssociatedMode() {
         ViewModes viewMode = Get.UIManager.ViewMode;
         WorkModeCategory workModeCategory = Get.UIManager.GetCurrentWorkModeCategory();

         if (workModeCategory == WorkModeCategory.Room && viewMode == ViewModes.Floor) {
            // Returns null when there is no current level or room, and callers then treat loading
            // as unavailable.
            if (Get.CurLevel == null) return null;
            return new AssociatedMode(Get.CurLevel, (int)WorkModeCategory.Room, (int)viewMode);
         } else if (workModeCategory == WorkModeCategory.Tile && viewMode == ViewModes.Wall) {
            if (Get.CurRoom == null) return null;
            return new AssociatedMode(Get.CurRoom, (int)workModeCategory, (int)viewMode);
         }

         // Any other combination of view and work mode is handled the same way as draft elements.
         return DraftElementManager.GetAssociatedMode();
      }

      /// <summary>
      /// Gets the underlay images that correspond to the specified mode.
      /// </summary>
      /// <param name="associatedMode">The mode to be referenced for the query.</param>
      /// <returns>
      /// The list of underlay images that share the same associated mode with the specified one.
      /// The returned list will be an empty list if no matching result was found.
      /// </returns>
      public static List<Underlay> GetUnderlayImages(AssociatedMode associatedMode) {
         var result = new List<Underlay>();
         Document document = Get.Document;

         // No document or no mode yields an empty list, never null.
         if (document == null) return result;
         if (associatedMode == null) return result;

         foreach (Underlay underlayImage in document.UnderlayImages) {
            // Matching relies on AssociatedMode.Equals, so two separately created modes for the
            // same level or room must compare equal.
            if (underlayImage.AssociatedMode != null && underlayImage.AssociatedMode.Equals(associatedMode))
               result.Add(underlayImage);
         }

         return result;
      }

      /// <summary>
      /// Searches underlay image that is set to visible and returns it.
      /// </summary>
      /// <param name="associatedMode">The associated mode of the underlay that should be returned.</param>
      public static Underlay GetVisibleUnderlayImage(AssociatedMode associatedMode) {
         foreach (Underlay image in GetUnderlayImages(associatedMode)) {
            // Returns the first visible one; the menu keeps at most one visible per mode.
            if (image.Visible) 
               return image;
         }

         return null;
      }

      public static Underlay GetVisibleUnderlayImage() {
         // In base mode no underlay counts as visible, whatever the flags say.
         if (Get.UIManager.WorkMode == WorkModes.none)
            return null;

         return GetVisibleUnderlayImage(UnderlayImageManager.GetAssociatedMode());
      }
   }
}
