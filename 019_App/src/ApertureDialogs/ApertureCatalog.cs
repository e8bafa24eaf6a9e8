/*
 * Builds the menu entries for the door and window aperture pickers, and starts placement of a
 * chosen aperture. Each Get…ApertureItems method returns a fresh list of (type, label, image path)
 * tuples in a fixed order, with every image file name joined onto the folder the caller passes in.
 * PlaceAperture records the aperture on the shared ApertureCommand, stores the user's last door or
 * window choice in the current user settings, and then switches the UI to the matching add-door or
 * add-window tool so that the tool can read the stored aperture.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Framework;
using Priteza.LevelEditor;


namespace ApertureDialogs
{
    /// <summary>
    /// Helper class for the actions connected to the Aperture Menu
    /// </summary>
    public static class ApertureCatalog
    {
        /// <summary>
        /// Returns list aof doors menu options
        /// </summary>
        public static List<Tuple<ApertureTypes, string, string>> GetDoorApertureItems(string imagePath)
        {
            // Each tuple holds the aperture type in Item1, the display label from LevelStrings in
            // Item2 and the full image path in Item3; the list order is the menu order.
            List<Tuple<ApertureTypes, string, string>> ret = new List<Tuple<ApertureTypes, string, string>>();

            // Path.Combine only joins the folder and the file name, so with imagePath "Images"
            // this gives "Images\Single door.png"; the file is not checked for existence here.
            string img = Path.Combine(imagePath, "Single door.png");
            Tuple<ApertureTypes, string, string> apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.STANDARD_DOOR, LevelStrings.STANDARD_DOOR, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "Hidden door.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.FRAMELESS_DOOR, LevelStrings.FRAMELESS_DOOR, img);
            ret.Add(apertNew);


            img = Path.Combine(imagePath, "Double door.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOUBLE_DOOR, LevelStrings.DOUBLE_DOOR, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "DINN 610.png");
            // The DIN entries have no label of their own, so the label is built as the DOOR
            // string, one space, and the matching DIN string.
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOOR610MM, LevelStrings.DOOR + " " + LevelStrings.DIN_610, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "DINN 735.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOOR735MM, LevelStrings.DOOR + " " + LevelStrings.DIN_735, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "DINN 860.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOOR860MM, LevelStrings.DOOR + " " + LevelStrings.DIN_860, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "DINN 985.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOOR985MM, LevelStrings.DOOR + " " + LevelStrings.DIN_985, img);
            ret.Add(apertNew);

            // Seven door entries, from standard door through the four DIN sizes.
            return ret;
        }
        /// <summary>
        /// Returns list of windws menu options
        /// </summary>
        public static List<Tuple<ApertureTypes, string, string>> GetWindowApertureItems(string imagePath)
        {
            // Built the same way as the door list, so both lists share the tuple layout that the
            // menu code reads.
            List<Tuple<ApertureTypes, string, string>> ret = new List<Tuple<ApertureTypes, string, string>>();

            string img = Path.Combine(imagePath, "Single window.png");
            Tuple<ApertureTypes, string, string> apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.STANDARD_WINDOW, LevelStrings.STANDARD_WINDOW, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "Double window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.DOUBLE_WINDOW, LevelStrings.DOUBLE_WINDOW, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "Round window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.ROUND_WINDOW, LevelStrings.ROUND_WINDOW, img);
            ret.Add(apertNew);

            
            img = Path.Combine(imagePath, "Top-rounded window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TOP_ROUNDED_WINDOW, LevelStrings.TOP_ROUNDED_WINDOW, img);
            ret.Add(apertNew);
            

            
            img = Path.Combine(imagePath, "Top-rounded window ex.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TOP_ROUNDED_WINDOW_EX, LevelStrings.TOP_ROUNDED_WINDOW_EX, img);
            ret.Add(apertNew);

            
            img = Path.Combine(imagePath, "Top-rounded double window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TOP_ROUNDED_DOUBLE_WINDOW, LevelStrings.TOP_ROUNDED_DOUBLE_WINDOW, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "Triangular window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TRIANGULAR_WINDOW, LevelStrings.TRIANGULAR_WINDOW, img);
            ret.Add(apertNew);

            img = Path.Combine(imagePath, "Triangular window right.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TRIANGULAR_WINDOW_LEFT, LevelStrings.TRIANGULAR_WINDOW_LEFT, img);
            ret.Add(apertNew);
            
            img = Path.Combine(imagePath, "Triangular window left.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.TRIANGULAR_WINDOW_RIGHT, LevelStrings.TRIANGULAR_WINDOW_RIGHT, img);
            ret.Add(apertNew);
            
            img = Path.Combine(imagePath, "Semicircle window.png");
            apertNew = new Tuple<ApertureTypes, string, string>(ApertureTypes.SEMICIRCLE_WINDOW, LevelStrings.SEMICIRCLE_WINDOW, img);
            ret.Add(apertNew);

            // Ten window entries, from single window through semicircle window.
            return ret;
        }

        /// <summary>
        /// Prepares placement for an aperture picked from a menu or catalog; the aperture itself is
        /// handed to the add tool rather than inserted into the model here.
        /// </summary>
        public static void PlaceAperture(Aperture aperture)
        {
            // Cleared first so that a file name from an earlier constructive aperture does not
            // remain when a non-constructive one is placed.
            ApertureCommands.ApertureCommand.ApertureToPlaceFileName = string.Empty;

            // The type checks run in this order and only the first match applies; a sanitary
            // aperture leaves the settings unchanged but still reaches the tool selection below.
            if (aperture as ConstructiveAperture != null)
            {
                //For Windows and Doors without catalogs
                ApertureCommands.ApertureCommand.ApertureToPlaceFileName = (aperture as ConstructiveAperture).OriginalFileName;
                // Both the type and the source file are remembered per opening kind, so windows
                // and doors each keep their own last choice.
                if (aperture.OpeningType == OpeningType.XBIM_OPENINGTYPE_WINDOW)
                {
                    Get.PritezaSettings.CurrentUserSettings.WindowType = aperture.Type;
                    Get.PritezaSettings.CurrentUserSettings.ConstructiveWindowPath = (aperture as ConstructiveAperture).OriginalFileName;
                }
                else if (aperture.OpeningType == OpeningType.XBIM_OPENINGTYPE_DOOR)
                {
                    Get.PritezaSettings.CurrentUserSettings.DoorType = aperture.Type;
                    Get.PritezaSettings.CurrentUserSettings.ConstructiveDoorPath = (aperture as ConstructiveAperture).OriginalFileName;
                }
            }
            else if (aperture as SaniAperture != null)
            {
                //Sanitary and Furniture
            }
            else if (aperture as DoorAperture != null)
            {
                //For 3D doors just storing
                Get.PritezaSettings.CurrentUserSettings.DoorType = aperture.Type;
            }
            else if (aperture as WindowAperture != null)
            {
                //For 3D windows just storing
                Get.PritezaSettings.CurrentUserSettings.WindowType = aperture.Type;
            }

            // Must be set before the tool changes, since the add tools take the aperture from this
            // shared field.
            ApertureCommands.ApertureCommand.ApertureToPlace = aperture;
            // Only window and door opening types pick a tool; any other opening type stores the
            // aperture but leaves the current tool as it is.
            if (aperture.OpeningType == OpeningType.XBIM_OPENINGTYPE_WINDOW)
            {
                Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.EDIT_ADD_WINDOW);
            }
            else if (aperture.OpeningType == OpeningType.XBIM_OPENINGTYPE_DOOR)
            {
                Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.EDIT_ADD_DOOR);
            }
        }
    }
}
