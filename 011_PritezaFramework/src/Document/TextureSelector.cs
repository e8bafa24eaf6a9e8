/*
 * Holds the current region texture and ties it to the user settings. The getter lazily builds it
 * from the material database and object ids stored in the current user settings. The setter stores
 * a texture, writes its ids back and notifies subscribers.
 */
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel;
using Priteza.Framework.DB.MaterialLibrary;

namespace Priteza.Framework.Document
{
    public class TextureSelector
    {
        #region Fields

        private RegionMaterial currentTexture; 

        #endregion

        #region Manufactory & Constructors
        internal TextureSelector()
            : base()
        {
        }

        #endregion

        #region Properties

        public RegionMaterial CurrentTexture
        {
            get
            {
                // If the stored ids match no material object, the field stays null and the lookup
                // runs again on the next read.
                if (currentTexture == null)
                {
                    MaterialObject materialObject = MaterialLibraryDBManager.Instance.GetMaterialObject(Get.PritezaSettings.CurrentUserSettings.SelectedMaterialDatabaseID, Get.PritezaSettings.CurrentUserSettings.SelectedMaterialObjectID);
                    if(materialObject!=null)
                    {
                        currentTexture = MaterialsHelper.CreateRegionMaterial(materialObject);
                    }
                }

                return currentTexture;
            }
            set
            {
                currentTexture = value;
                // Only textures that have details are written back to the user settings. Setting
                // null clears the selection without touching the user settings.
                if (value != null && value.Details != null)
                {
                    Get.PritezaSettings.CurrentUserSettings.SelectedMaterialDatabaseID = value.Details.BrandID;
                    Get.PritezaSettings.CurrentUserSettings.SelectedMaterialObjectID = value.Details.MaterialObjectID.ToString();
                }

                // Subscribers are notified on every assignment, including null, but not when the
                // getter loads the texture.
                if (ChangeCurrentTextureEvent != null)
                {
                    ChangeCurrentTextureEvent();
                }

            }
        } 

        #endregion

        #region Events

        /// <summary>
        /// Raised only by the CurrentTexture setter.
        /// </summary>
        public event ChangeCurrentTextureHandler ChangeCurrentTextureEvent;
        #endregion
    }
}
