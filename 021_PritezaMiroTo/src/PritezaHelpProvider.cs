/*
 * Chooses context help for the application. ShowHelp opens help through the PriteZaHelp manager
 * singleton and reports any exception instead of letting it escape. The private helpers map UI
 * state to topic IDs from HelpIDResurce: a form is matched by its Name and, failing that, through
 * its Owner chain, while the current work mode, view tab, material editor mode and selected
 * aperture decide the topic for the main workspace. GetHelpFilePath picks a .chm file from the
 * user's language, looking in the shared data Help folder before the install Help folder. Every
 * method is static and reads global state through Framework.Get, so each result depends on what is
 * current at the moment of the call.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Priteza.MiroTo.PriteZaHelp;

namespace Priteza.MiroTo
{
    /// <summary>
    /// Stateless holder for static help routines; it has no fields, so nothing carries over between
    /// calls.
    /// </summary>
    public class PritezaHelpProvider
    {
        #region Methods

        /// <summary>
        /// Entry point for showing help; the help manager decides what to display.
        /// </summary>
        public static void ShowHelp(Control parentControl)
        {
            // Any exception from the help manager is caught here, so a failure to show help never
            // reaches the caller's event handler.
            try
            {
                PriteZaHelpManager.Instance.ShowHelp();
            }
            catch (Exception ex)
            {
                // Reports under a fixed context string; the exception ends here and ShowHelp
                // returns normally.
                Priteza.Framework.Diagnostics.ErrorManager.Report("PritezaHelpProvider::ShowHelp", "", ex, "", true);
            }
        }

        /// <summary>
        /// Resolves a topic for a form, walking up owners when the form itself has no mapping; a
        /// null form fails on reading Name.
        /// </summary>
        static private string GetHelpIdFromForm(Form form)
        {
            string formName = form.Name;
            // String IDs are compared by value below, so the None check works on content, not
            // reference.
            string helpId = GetHelpIdFromName(formName);

            // The main form is excluded from the owner walk, so it keeps whatever its name maps
            // to; it has no case in GetHelpIdFromName, so that is None and work-mode logic must
            // supply its topic.
            if (formName != "MainPritezaForm" && helpId == HelpIDResurce.None)
            {
                Form owner = form.Owner;

                // Recursion stops at the first owner whose name maps to a topic, at the main form,
                // or at a form with no owner. Example: an unmapped dialog owned by TileStackForm
                // returns Tile_Stack.
                if (owner != null)
                {
                    helpId = GetHelpIdFromForm(owner);
                }
                else
                {
                    // An unmapped form with no owner gets Remarks rather than None, so a top-level
                    // form never comes back empty from this path.
                    helpId = HelpIDResurce.Remarks;
                }
            }

            return helpId;
        }

        /// <summary>
        /// Exact, case-sensitive match on the form's Name property, so renaming a form class or its
        /// Name silently drops it to None; a null name also lands in default.
        /// </summary>
        static private string GetHelpIdFromName(string formName)
        {
            string helpId = HelpIDResurce.None;
            switch (formName)
            {
                case "ActivationCodeForm":
                    helpId = HelpIDResurce.Activation;
                    break;

                case "SanitaryBrowserForm":
                    helpId = HelpIDResurce.Sanitary_Browser;
                    break;

                case "ApertureConstructorForm":
                    helpId = HelpIDResurce.Door_Window_Constructor;
                    break;

                case "CustomerInfoDialog":
                    helpId = HelpIDResurce.Customer_Information;
                    break;

                case "FindArtikleForm":
                    helpId = HelpIDResurce.Sanitary_Search;
                    break;

                case "GroupingObjectsDialog":
                    helpId = HelpIDResurce.Grouping_of_Objects;
                    break;

                // JointSettingsForm and JointsForm share the Joint_settings topic.
                case "JointSettingsForm":
                    helpId = HelpIDResurce.Joint_settings;
                    break;

                case "JointsForm":
                    helpId = HelpIDResurce.Joint_settings;
                    break;


                case "LivingWallForm":
                    helpId = HelpIDResurce.Living_Wall;
                    break;

                case "MuralCreatorDialog":
                    helpId = HelpIDResurce.Auto_Sani_Murals;
                    break;

                case "MuralPropertiesDialog":
                    helpId = HelpIDResurce.Advanced_Mural_Properties;
                    break;

                case "CountertopDialog":
                    helpId = HelpIDResurce.Natural_Plate_Assistant;
                    break;

                case "NaturalStoneAssistantForm":
                    helpId = HelpIDResurce.Natural_Stone_Assistant;
                    break;

                // ObjectSetPropertiesForm and SelectSaniSetObjTypeForm below both map to
                // ObjectSets.
                case "ObjectSetPropertiesForm":
                    helpId = HelpIDResurce.ObjectSets;
                    break;

                case "OutputTypeSelectionForm":
                    helpId = HelpIDResurce.Printer_Output;
                    break;

                case "ProjectBrowserForm":
                    helpId = HelpIDResurce.Project_Browser;
                    break;

                case "PatternAssistantForm":
                    helpId = HelpIDResurce.Patterns;
                    break;

                case "PageTemplatesForm":
                    helpId = HelpIDResurce.Page_Templates;
                    break;

                case "PanoramaRenderingForm":
                    helpId = HelpIDResurce.Panorama;
                    break;

                case "PreferencesForm":
                    helpId = HelpIDResurce.General_Settings;
                    break;

                case "PrintSettingsDialog":
                    helpId = HelpIDResurce.Print_Settings;
                    break;

                case "ProjectVariationsDialog":
                    helpId = HelpIDResurce.Project_Variations;
                    break;

                case "PhotoOutSetupForm":
                    helpId = HelpIDResurce.Picture_Printout;
                    break;

                case "QuickRoomDialog":
                    helpId = HelpIDResurce.Room_Fast;
                    break;

                case "RecoverForm":
                    helpId = HelpIDResurce.Auto_Recovery;
                    break;

                case "RenderingStyleForm":
                    helpId = HelpIDResurce.Rendering_Styles;
                    break;

                case "RenderingSettingsForm":
                    helpId = HelpIDResurce.Photo_Tuning;
                    break;

                case "NeurayBrowser":
                    helpId = HelpIDResurce.Turbo_Tuning;
                    break;

                case "SanitaryStackForm":
                    helpId = HelpIDResurce.Sanitary_Stack;
                    break;

                case "ObjectPropertiesForm":
                    helpId = HelpIDResurce.Drametro_Object_Properties;
                    break;

                case "SaniObjectPropertiesForm":
                    helpId = HelpIDResurce.Sanitary_Object_Properties;
                    break;

                case "SelectImpactDialog":
                    helpId = HelpIDResurce.Impacts;
                    break;

                case "SelectCustomMuralDialog":
                    helpId = HelpIDResurce.Mural_Library;
                    break;

                case "MaterialLibraryBrowserForm":
                    helpId = HelpIDResurce.Texture_Library;
                    break;

                case "SaveGroupObjectDialog":
                    helpId = HelpIDResurce.Save_custom_groups;
                    break;

                case "StartupScreen":
                    helpId = HelpIDResurce.Welcome_Screen;
                    break;

                case "SettingsForm":
                    helpId = HelpIDResurce.Program_Settings;
                    break;

                case "SelectSaniSetObjTypeForm":
                    helpId = HelpIDResurce.ObjectSets;
                    break;

                case "SelectOutputSymbolDialog":
                    helpId = HelpIDResurce.Output_Symbol_Library;
                    break;

                // The tile browser has several modes, so its topic comes from the global tile view
                // mode rather than from the form name.
                case "TileDbBrowserForm":
                    helpId = GetTileHelpIdFromForm();
                    break;

                case "TileStackForm":
                    helpId = HelpIDResurce.Tile_Stack;
                    break;

                case "TileStylesForm":
                    helpId = HelpIDResurce.Tile_Styles;
                    break;

                case "TilePropertiesForm":
                    helpId = HelpIDResurce.Tile;
                    break;

                case "TileOptiConfigForm":
                    helpId = HelpIDResurce.Optimize_tiling;
                    break;

                case "TechOutSetupForm":
                    helpId = HelpIDResurce.Technical;
                    break;

                case "PritezaPrintPreviewDialog":
                    helpId = HelpIDResurce.Print_Preview;
                    break;

                // Both online portal forms fall through to the same topic.
                case "OnlineLoginDialog":
                case "PortalWebBrowserForm":
                    helpId = HelpIDResurce.PriteZa_360;
                    break;

                case "SceneViewerForm":
                    helpId = HelpIDResurce.LorleRel;
                    break;

                case "EdgesBrowserForm":
                    helpId = HelpIDResurce.Profile_Browser;
                    break;

                case "UpdatesManagerForm":
                    helpId = HelpIDResurce.Updates_Manager;
                    break;

                case "WallPropertiesDialog":
                    helpId = HelpIDResurce.Wall_Properties;
                    break;

                // Restates the initial value; None is what triggers the owner walk in
                // GetHelpIdFromForm.
                default:
                    helpId = HelpIDResurce.None;
                    break;
            }

            return helpId;
        }

        /// <summary>
        /// Ignores any form and reads the tile database manager's current ViewMode, so it reflects
        /// whichever mode is active when help is requested.
        /// </summary>
        private static string GetTileHelpIdFromForm()
        {
            switch (Framework.Get.TileDBManager.ViewMode)
            {
                case Framework.DB.Tile.TBViewModes.WTBoardAssistant:
                    {
                        return HelpIDResurce.Wallboard_Assistant;
                    }
                case Framework.DB.Tile.TBViewModes.FTBoardAssistant:
                    {
                        return HelpIDResurce.Floorboard_Assistant;
                    }
                case Framework.DB.Tile.TBViewModes.ModuleAssistant:
                    {
                        return HelpIDResurce.Module_Assistant;
                    }
                // Any mode other than the three assistants, including modes added later, gets the
                // general Tile_Browser topic.
                default:
                    {
                        return HelpIDResurce.Tile_Browser;
                    }
            }
        }

        /// <summary>
        /// Maps the main workspace's current work mode to a topic. There is no default case, so any
        /// mode not listed keeps None.
        /// </summary>
        private static string GetHelpIdFromWorkMode()
        {
            string helpId = HelpIDResurce.None;

            switch (Framework.Get.UIManager.WorkMode)
            {
                // Apertures, material editor and view modes need a second lookup into current
                // state, so they delegate instead of using a fixed topic.
                case Framework.UI.WorkModes.ADD_CHANGE_APERTURE:
                    helpId = GetHelpIdForApertures();
                    break;

                case Framework.UI.WorkModes.BORDER:
                    helpId = HelpIDResurce.Border;
                    break;

                case Framework.UI.WorkModes.CHANGE_TILING_TOOL_MODE:
                    helpId = HelpIDResurce.Tile_fast;
                    break;

                case Framework.UI.WorkModes.DECOR:
                    helpId = HelpIDResurce.Decor;
                    break;

                case Framework.UI.WorkModes.EDGES:
                    helpId = HelpIDResurce.Edges;
                    break;

                case Framework.UI.WorkModes.EMOTION:
                    helpId = HelpIDResurce.PriteZa_Emotion;
                    break;

                case Framework.UI.WorkModes.LIGHTS:
                    helpId = HelpIDResurce.Light;
                    break;

                case Framework.UI.WorkModes.MATERIAL_EDITOR:
                    helpId = GetHelpIdForMaterialEditor();
                    break;

                // The model editor is listed but deliberately yields None, the same as an unlisted
                // mode.
                case Framework.UI.WorkModes.MODEL_EDITOR:
                    helpId = HelpIDResurce.None;
                    break;

                case Framework.UI.WorkModes.MURAL:
                    helpId = HelpIDResurce.Mural;
                    break;

                case Framework.UI.WorkModes.PARTLIST:
                    helpId = HelpIDResurce.PartList;
                    break;

                case Framework.UI.WorkModes.PHOTO_OUTPUT:
                    helpId = HelpIDResurce.PicturePrint;
                    break;

                case Framework.UI.WorkModes.PLAN:
                    helpId = HelpIDResurce.Plan;
                    break;

                case Framework.UI.WorkModes.PARQUET:
                    helpId = HelpIDResurce.Parquet;
                    break;

                case Framework.UI.WorkModes.PLACE_OBJECTS:
                    helpId = HelpIDResurce.Place;
                    break;

                case Framework.UI.WorkModes.TEXTURING:
                    helpId = HelpIDResurce.Texture;
                    break;

                case Framework.UI.WorkModes.REGION_EDIT:
                    helpId = HelpIDResurce.Region;
                    break;

                case Framework.UI.WorkModes.ROOF_EDIT:
                    helpId = HelpIDResurce.Roof;
                    break;

                case Framework.UI.WorkModes.ROOF_TOPOGRAPHIE:
                    helpId = HelpIDResurce.Dormer;
                    break;

                case Framework.UI.WorkModes.SANITARY:
                    helpId = HelpIDResurce.Sanitary;
                    break;

                case Framework.UI.WorkModes.SANITARY_FAST:
                    helpId = HelpIDResurce.Sanitary_Fast;
                    break;

                case Framework.UI.WorkModes.SUN_SKY:
                    helpId = HelpIDResurce.Sun_Sky;
                    break;

                case Framework.UI.WorkModes.VIEW:
                    helpId = GetHelpIdForViewMode();
                    break;

                case Framework.UI.WorkModes.WALL_EDIT:
                    helpId = HelpIDResurce.Wall;
                    break;
            }

            return helpId;
        }

        /// <summary>
        /// Only the view mode splits by tab: the advanced tab gets its own topic, every other tab
        /// shares View.
        /// </summary>
        private static string GetHelpIdForViewMode()
        {
            Framework.UI.PritezaTabPage tabPage = Framework.Get.ViewPanelManager.GetCurrentTabPage();

            // No current tab page (nothing open yet) still yields View, so callers always get a
            // non-None topic from this method.
            if (tabPage == null)
            {
                return HelpIDResurce.View;
            }
            else if (tabPage.Name == "AdvancedTabPage")
            {
                return HelpIDResurce.Advanced;
            }

            return HelpIDResurce.View;
        }

        /// <summary>
        /// Any material editor mode other than Advanced, including ones added later, falls back to
        /// the basic Material topic.
        /// </summary>
        private static string GetHelpIdForMaterialEditor()
        {
            if (Framework.Get.UIManager.MaterialEditorMode == Framework.UI.MaterialEditorMode.Advanced)
            {
                return HelpIDResurce.Material_Advanced;
            }
            else
            {
                return HelpIDResurce.Material;
            }
        }

        /// <summary>
        /// Picks a door, window, hollow or hole topic from the aperture currently being edited,
        /// with the generic Apertures topic as fallback.
        /// </summary>
        private static string GetHelpIdForApertures()
        {
            // Checked before reading CurAperture, so with no open document the generic topic is
            // returned without touching aperture state.
            if (Framework.Get.Document == null)
            {
                return HelpIDResurce.Apertures;
            }
            Priteza.Datamodel.Architect.Apertures.Aperture aperture = Framework.Get.CurAperture;

            if (aperture == null)
            {
                return HelpIDResurce.Apertures;
            }

            // Tests run in order, so an aperture matching more than one of these types gets the
            // earlier topic; for example one that is both IDoor and IWindow yields Door.
            if (aperture is Priteza.Datamodel.Architect.Apertures.IDoor)
            {
                return HelpIDResurce.Door;
            }
            else if (aperture is Priteza.Datamodel.Architect.Apertures.IWindow)
            {
                return HelpIDResurce.Window;
            }
            else if (aperture is Priteza.Datamodel.Architect.Apertures.Hollow)
            {
                return HelpIDResurce.Hollow;
            }
            else if (aperture is Priteza.Datamodel.Architect.Apertures.Hole)
            {
                return HelpIDResurce.Hole;
            }

            // An aperture of any type not tested above also gets the generic topic.
            return HelpIDResurce.Apertures;
        }

        /// <summary>
        /// Returns the first file that exists, in this order: the locale file in the shared data
        /// Help folder, the fallback file there, then the same two files in the install Help
        /// folder. For Dutch, that is AllUsersDataPath\Help\PriteZaHelp_nl.chm, then
        /// ...\PriteZaHelp_de.chm, then PritezaPath\Help\PriteZaHelp_nl.chm, then
        /// PritezaPath\Help\PriteZaHelp_de.chm. If none exists, the result is an empty string,
        /// and callers must treat that as "no help available".
        /// </summary>
        private static string GetHelpFilePath()
        {
            // Both names start empty and every case, default included, sets them, so neither
            // reaches Path.Combine empty.
            string localeHelpFile = "";
            string fallbackHelpFile = "";

            switch (Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage)
            {
                // German uses one file for both, so the fallback check just repeats the locale
                // check on the same path.
                case "German":
                    localeHelpFile = "PriteZaHelp_de.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;

                case "Russian":
                    localeHelpFile = "PriteZaHelp_ru.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Slovenian":
                    localeHelpFile = "PriteZaHelp_sl.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Croatian":
                    localeHelpFile = "PriteZaHelp_cr.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                // Serbian shares the Croatian file, and Catalan below shares the Spanish one.
                case "Serbian":
                    localeHelpFile = "PriteZaHelp_cr.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "French":
                    localeHelpFile = "PriteZaHelp_fr.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Dutch":
                    localeHelpFile = "PriteZaHelp_nl.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;

                case "English":
                    localeHelpFile = "PriteZaHelp_en.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;

                case "Spanish":
                case "Catalan":
                    localeHelpFile = "PriteZaHelp_es.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Czech":
                    localeHelpFile = "PriteZaHelp_cz.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;

                case "Hungarian":
                    localeHelpFile = "PriteZaHelp_hu.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;

                case "Italian":
                    localeHelpFile = "PriteZaHelp_it.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Romanian":
                    localeHelpFile = "PriteZaHelp_ro.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Polish":
                    localeHelpFile = "PriteZaHelp_pl.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                case "Greek":
                    localeHelpFile = "PriteZaHelp_gr.chm";
                    fallbackHelpFile = "PriteZaHelp_en.chm";
                    break;

                // An unlisted or missing language setting is treated like English, with German as
                // fallback.
                default:
                    localeHelpFile = "PriteZaHelp_en.chm";
                    fallbackHelpFile = "PriteZaHelp_de.chm";
                    break;
            }

            // The shared data folder is searched first, so a help file placed there overrides the
            // one in the install folder.
            string docPath = System.IO.Path.Combine(Framework.Get.PritezaSettings.AllUsersDataPath, "Help");
            string localeHelpFilePath = System.IO.Path.Combine(docPath, localeHelpFile);
            string fallbackHelpFilePath = System.IO.Path.Combine(docPath, fallbackHelpFile);

            // File.Exists returns false on missing files, bad paths or denied access rather than
            // throwing, so each failure just moves to the next candidate.
            if (System.IO.File.Exists(localeHelpFilePath))
            {
                return localeHelpFilePath;
            }
            else if (System.IO.File.Exists(fallbackHelpFilePath))
            {
                return fallbackHelpFilePath;
            }
            else
            {
                // Try to find the locale release help file
                string pritezaReleaseDocPath = System.IO.Path.Combine(Framework.Get.PritezaSettings.PritezaPath, "Help");
                // The same file names are rebuilt against the install folder, reusing the two path
                // variables.
                localeHelpFilePath = System.IO.Path.Combine(pritezaReleaseDocPath, localeHelpFile);
                fallbackHelpFilePath = System.IO.Path.Combine(pritezaReleaseDocPath, fallbackHelpFile);

                if (System.IO.File.Exists(localeHelpFilePath))
                {
                    return localeHelpFilePath;
                }
                else if (System.IO.File.Exists(fallbackHelpFilePath))
                {
                    return fallbackHelpFilePath;
                }
                else
                {
                    // Reached only when none of the candidate files exists.
                    return string.Empty;
                }
            }
        }

        #endregion Methods
    }
}
