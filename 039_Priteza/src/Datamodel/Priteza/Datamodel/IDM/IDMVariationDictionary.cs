/*
 * Maps numeric IDM variation type codes to descriptive records and offers lookups and a text
 * generator over that map. Each record holds display text, an option-type member, an optional note
 * and, for some codes, a processing category. The map lives in one static field that is built on
 * first use by either GetVariationInfoType(uint) or GetTypesSTR, so callers need no setup call
 * first. The string lookup parses its argument and forwards to the numeric lookup; both return the
 * record instances stored in the shared map. GetTypesSTR walks the same map and emits C#
 * switch-case text that links each enum member to a FrameworkStrings constant name built from the
 * entry's display text.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    /// <summary>
    /// Every member is static, so the whole program shares one table and there is no per-instance
    /// state to create or pass around.
    /// </summary>
    public static class IDMVariationDictionary
    {
        /// <summary>
        /// Lookup table keyed by the numeric value of an IDMVariationTypes member. It stays null
        /// until the first call to GetVariationInfoType(uint) or GetTypesSTR, which fill it from
        /// CreateVariationInfoTypes. It is public and writable, so other code may assign its own
        /// dictionary. Once the field is non-null, neither method rebuilds it, so an assigned map
        /// fully replaces the built-in table for all later lookups. Setting the field back to null
        /// makes the next call build a fresh table.
        /// </summary>
        public static Dictionary<uint, IDMVariationInfoType> s_MapVariationTypes;

        /// <summary>
        /// Returns the record for a numeric code, or null when the code is not in the table.
        /// Unknown codes never throw, so callers must check for null before reading VariationText
        /// or any other member. The argument is the raw numeric value, so an IDMVariationTypes
        /// member has to be cast to uint first, just as CreateVariationInfoTypes casts each member
        /// when building the keys.
        /// </summary>
        public static IDMVariationInfoType GetVariationInfoType(uint id)
        {
            // Lazy build. The first caller of this method or of GetTypesSTR pays the cost of
            // creating every record, and later calls reuse the same dictionary.
            if(s_MapVariationTypes == null)
            {
                // The field is assigned only after the whole table has been built. If building
                // throws, the field stays null and the next call tries the build again.
                s_MapVariationTypes = CreateVariationInfoTypes();
            }
            // Checking ContainsKey first guards the indexer below, which would throw
            // KeyNotFoundException for a missing key. This turns an unknown code into a null
            // result instead of an exception.
            if (s_MapVariationTypes.ContainsKey(id) == false)
            {
                // Null stands for an unknown code. The string overload also ends here for text
                // that parses to a number the table does not hold.
                return null;
            }
            // The key is known to be present at this point, so the indexer cannot throw.
            return s_MapVariationTypes[id];
        }
        /// <summary>
        /// Accepts the code as decimal text; for example, "101" is parsed to 101 and looked up as
        /// that number. Parsing uses UInt32.TryParse, so negative numbers, fractions, values above
        /// 4294967295, null and empty text all fail to parse rather than throw.
        /// </summary>
        public static IDMVariationInfoType GetVariationInfoType(string id)
        {
            // Starts at 0, and TryParse also writes 0 to its out argument when parsing fails. Any
            // text that cannot be parsed therefore ends up as code 0.
            UInt32 ID = 0;
            // The Boolean result is not checked, so a failed parse is handled exactly like the
            // text "0". Both look up key 0 and return that entry if the table holds one, or null
            // otherwise.
            UInt32.TryParse(id, out ID);
            // Delegates to the numeric overload, which also does the lazy build, so this overload
            // needs no setup of its own.
            return GetVariationInfoType(ID);
        }
        /// <summary>
        /// Produces C# source text made of one "case ...:" line and one "return ...;" line per
        /// table entry, each ending in "\n". The output has the shape of branches in a switch over
        /// IDMVariationTypes that return FrameworkStrings members. It contains no switch header,
        /// braces or default branch. Entries appear in the dictionary's enumeration order.
        /// </summary>
        public static String GetTypesSTR()
        {
            // Same lazy build as in GetVariationInfoType, so this method works even if no lookup
            // has run yet.
            if (s_MapVariationTypes == null)
            {
                // Built the same way, so a failed build here also leaves the field null for the
                // next caller to retry.
                s_MapVariationTypes = CreateVariationInfoTypes();
            }
            // Accumulator for the result. The built-in table is never empty, so the result holds
            // at least one case block unless a caller has assigned an empty dictionary to
            // s_MapVariationTypes, in which case an empty string comes back.
            String str = "";

            // Each key/value pair gives one case block. The key supplies the case label and the
            // value's VariationText supplies the name of the returned constant.
            foreach (var kVP in s_MapVariationTypes)
            {
                // The key is cast back to IDMVariationTypes, and concatenation calls its ToString,
                // which prints the member name for a defined value and the bare number otherwise.
                // The text becomes a constant suffix in three steps: spaces become underscores,
                // commas are removed, and the result is upper-cased. Example: "Edge colour front,
                // contrast colour 1" becomes "Edge_colour_front,_contrast_colour_1", then
                // "Edge_colour_front_contrast_colour_1", then
                // "EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1". Other characters pass through, so
                // "programm/ style" gives "PROGRAMM/_STYLE", and entries with the same text, such
                // as the two "Colour cover shelf" entries, give the same constant.
                str +=
                    "case IDMVariationTypes." + (IDMVariationTypes)kVP.Key + ":\n" +
                    "    return FrameworkStrings.IDM_" + kVP.Value.VariationText.Replace(" ", "_").Replace(",", "").ToUpper() + ";\n";
            }

            // Returns the concatenated text. Nothing in the table is changed by building it.
            return str;
        }


        /// <summary>
        /// Builds a new dictionary with one IDMVariationInfoType per listed IDMVariationTypes
        /// member, keyed by that member cast to UInt32, which is why lookups take uint. Records use
        /// two, three or four constructor arguments: display text and option type in every entry, a
        /// note in many entries, and a processing category only in the front group, container
        /// colour, carcase finish, carcase combination, carcase colours and edges, plinth colour
        /// and worktop colour. Each call returns a separate dictionary with separate records, but
        /// the public methods call it only while the shared field is null.
        /// </summary>
        private static Dictionary<uint, IDMVariationInfoType> CreateVariationInfoTypes()
        {
            // The collection initializer calls Add once per entry. If two listed enum members
            // share a numeric value, Add throws ArgumentException during the build, and the
            // exception surfaces from whichever public method started it. Display texts need not
            // be unique: the five "additional, graphical relevant information" pairs repeat their
            // text and differ only in option type. Handle_positions is the only entry whose option
            // type is the enum member IDMVarOptionTypes.NULL, which is a defined member and not a
            // null reference.
            return new Dictionary<UInt32, IDMVariationInfoType>()
            {
                { (UInt32)IDMVariationTypes.Programm_Style, new IDMVariationInfoType("programm/ style",IDMVarOptionTypes.A,"programm asvariation type") },
                { (UInt32)IDMVariationTypes.SerialNumber, new IDMVariationInfoType("serial number",IDMVarOptionTypes.A,"assignment of a five-digit serial number") },
                { (UInt32)IDMVariationTypes.Front_finish, new IDMVariationInfoType("Front finish",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_Colour1, new IDMVariationInfoType("Front colour 1",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_Colour2, new IDMVariationInfoType("Front colour 2",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_Colour3, new IDMVariationInfoType("Front colour 3",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_edge_color, new IDMVariationInfoType("Edge colour front",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontEdgeMaterial) },
                { (UInt32)IDMVariationTypes.Front_combination, new IDMVariationInfoType("Front combination",IDMVarOptionTypes.K,"If only one key is given for several front information. If variant type 105 is filled, it overrides variant types 100 - 104 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants (\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.Front_group, new IDMVariationInfoType("Front group",IDMVarOptionTypes.A,"Overrides the FRONT_GROUP_NO in element FEATURE_DEFINITION/OPTION_DEFINITION/STYLE",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.Front_finish_contrast_colour_1, new IDMVariationInfoType("Front finish contrast colour 1",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.Front_colour_1_contrast_colour_1, new IDMVariationInfoType("Front colour 1 contrast colour 1",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_colour_2_contrast_colour_1, new IDMVariationInfoType("Front colour 2 contrast colour 1",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_colour_3_contrast_colour_1, new IDMVariationInfoType("Front colour 3 contrast colour 1",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Edge_colour_front_contrast_colour_1, new IDMVariationInfoType("Edge colour front, contrast colour 1",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontEdgeMaterial) },
                { (UInt32)IDMVariationTypes.Front_combination_contrast_colour_1, new IDMVariationInfoType("Front combination, contrast colour 1",IDMVarOptionTypes.K,"The variations 111 - 114 are permitted.",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.Front_finish_contrast_colour_2, new IDMVariationInfoType("Front finish contrast colour 2",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.Front_colour_1_contrast_colour_2, new IDMVariationInfoType("Front colour 1 contrast colour 2",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_colour_2_contrast_colour_2, new IDMVariationInfoType("Front colour 2 contrast colour 2",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_colour_3_contrast_colour_2, new IDMVariationInfoType("Front colour 3 contrast colour 2",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Edge_colour_front_contrast_colour_2, new IDMVariationInfoType("Edge colour front, contrast colour 2",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.Front_combination_contrast_colour_2, new IDMVariationInfoType("Front combination, contrast colour 2",IDMVarOptionTypes.K,"The variations 121 - 124 are permitted.",IDMVariationProcessingTypes.FrontMaterial)},

                { (UInt32)IDMVariationTypes.Glass_finish, new IDMVariationInfoType("Glass finish",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Glass_colour, new IDMVariationInfoType("Glass colour",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Mullion_type, new IDMVariationInfoType("Mullion type",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Mullion_colour, new IDMVariationInfoType("Mullion colour",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Finish_of_framed_glass_doors, new IDMVariationInfoType("Type glass door frame",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_of_framed_glass_doors, new IDMVariationInfoType("Colour glass door frame",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_roller_shutter, new IDMVariationInfoType("Type roller shutter",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_roller_shutter, new IDMVariationInfoType("Colour roller shutter",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_container, new IDMVariationInfoType("Type container",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_container, new IDMVariationInfoType("Colour container",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.Carcase_finish, new IDMVariationInfoType("Type carcase",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.Carcase_combination, new IDMVariationInfoType("Carcase combination",IDMVarOptionTypes.K,"If there is only one key for several carcase colours - inside/outside. If variant type 201 is filled, it overrides variant types 200, 202 - 205 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants(\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.Carcase_colour_outside, new IDMVariationInfoType("Exterior carcase colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.ExteriorKorpusMaterial)},
                { (UInt32)IDMVariationTypes.Carcase_colour_inside, new IDMVariationInfoType("Interior carcase colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.InteriorKorpusMaterial)},
                { (UInt32)IDMVariationTypes.Edge_carcase, new IDMVariationInfoType("Edge carcase",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.EdgeKorpusMaterial)},
                { (UInt32)IDMVariationTypes.Edge_colour_carcase, new IDMVariationInfoType("Edge colour carcase",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.EdgeKorpusMaterial)},
                { (UInt32)IDMVariationTypes.Visible_sides_finish, new IDMVariationInfoType("Type visible side",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Visible_sides_colour, new IDMVariationInfoType("Colour visible side",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Carcase_colour_inside_for_glass_door, new IDMVariationInfoType("Interior carcase colour for glass door cabinets",IDMVarOptionTypes.F,"Glass door cabinets and open cabinets,  which are not a shelf .")},
                { (UInt32)IDMVariationTypes.Carcase_finish_inside_for_glass_door, new IDMVariationInfoType("Interior carcase for glass door cabinets",IDMVarOptionTypes.A,"Glass door cabinets and open cabinets,  which are not a shelf .")},

                { (UInt32)IDMVariationTypes.Type_handle, new IDMVariationInfoType("Type handle",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Handle_colour_1, new IDMVariationInfoType("Handle colour 1",IDMVarOptionTypes.F,"Colour handle, knob or main colour")},
                { (UInt32)IDMVariationTypes.Handle_colour_2, new IDMVariationInfoType("Handle colour 2",IDMVarOptionTypes.F,"Colour bow, railing, or knob handles")},
                { (UInt32)IDMVariationTypes.Handle_combination, new IDMVariationInfoType("Combination of handles",IDMVarOptionTypes.K,"If only one key is given for several handle conditions.If variant type 303 is filled, it overrides variant types 300 - 302 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants(\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.")},
                { (UInt32)IDMVariationTypes.Handle_positions, new IDMVariationInfoType("Handle positions",IDMVarOptionTypes.NULL,"cf. handle positions p. 5-23")},
    
            
                { (UInt32)IDMVariationTypes.Plinth_finish, new IDMVariationInfoType("Type plinth",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Plinth_colour, new IDMVariationInfoType("Plinth colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.PlinthBind)},
                { (UInt32)IDMVariationTypes.Plinth_height, new IDMVariationInfoType("Plinth height",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Type_plinth_bottom, new IDMVariationInfoType("Type plinth bottom",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_plinth_bottom, new IDMVariationInfoType("Colour plinth bottom",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.Open_shelf_finish, new IDMVariationInfoType("Type shelves",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Open_shelf_colour, new IDMVariationInfoType("Colour shelves",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_cornice, new IDMVariationInfoType("Type cornice",IDMVarOptionTypes.A,"Includes shape and material")},
                { (UInt32)IDMVariationTypes.Colour_cornice, new IDMVariationInfoType("Colour cornice",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_light_pelment, new IDMVariationInfoType("Type light pelment",IDMVarOptionTypes.A,"Includes shape and material")},
                { (UInt32)IDMVariationTypes.Colour_light_pelmet, new IDMVariationInfoType("Colour light pelmet",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_ceiling_filler, new IDMVariationInfoType("Type ceiling filler",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_ceiling_filler, new IDMVariationInfoType("Colour ceiling filler",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_filler, new IDMVariationInfoType("Type filler",IDMVarOptionTypes.A,"Bottom ledge")},
                { (UInt32)IDMVariationTypes.Colour_bottopm_ledge, new IDMVariationInfoType("Colour bottopm ledge",IDMVarOptionTypes.F,"Bottom ledge")},
                { (UInt32)IDMVariationTypes.Type_gallery_shelf, new IDMVariationInfoType("Type gallery shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_gallery_shelf, new IDMVariationInfoType("Colour gallery shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_gallery_shelf_edge, new IDMVariationInfoType("Type gallery shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_gallery_shelf_edge, new IDMVariationInfoType("Colour gallery shelf edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_board, new IDMVariationInfoType("Type board",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_board, new IDMVariationInfoType("Colour board",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_board_edge, new IDMVariationInfoType("Type board edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_board_edge, new IDMVariationInfoType("Colour board edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_side_panels_bars, new IDMVariationInfoType("Type side panels/ bars",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_side_panels_bars, new IDMVariationInfoType("Colour side panels/ bars",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_bar_panel_edge, new IDMVariationInfoType("Type bar panel edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_bar_panel_edge, new IDMVariationInfoType("Colour bar panel edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_bottom_shelf, new IDMVariationInfoType("Type bottom shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_bottom_shelf, new IDMVariationInfoType("Colour bottom shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_bottom_shelf_edge, new IDMVariationInfoType("Type bottom shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_bottom_shelf_edge, new IDMVariationInfoType("Colour bottom shelf edge",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.Type_recess, new IDMVariationInfoType("Type recess",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_recess, new IDMVariationInfoType("Colour recess",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_recess_accessories, new IDMVariationInfoType("Type recess accessories",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_recess_accessories, new IDMVariationInfoType("Colour recess accessories",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_pilaster, new IDMVariationInfoType("Type pilaster",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_pilaster, new IDMVariationInfoType("Colour pilaster",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_pilaster_edge, new IDMVariationInfoType("Type pilaster edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_pilaster_edge, new IDMVariationInfoType("Colour pilaster edge",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.Worktop_finish, new IDMVariationInfoType("Type worktop",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Worktop_colour, new IDMVariationInfoType("Colour worktop",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.WorktopMaterial)},
                { (UInt32)IDMVariationTypes.Worktop_edge_finish, new IDMVariationInfoType("Type worktop edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Worktop_edge_color, new IDMVariationInfoType("Colour worktop edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_countertop, new IDMVariationInfoType("Type countertop",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_countertop, new IDMVariationInfoType("Colour countertop",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_countertop_edge, new IDMVariationInfoType("Type countertop edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_countertop_edge, new IDMVariationInfoType("Colour countertop edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_cover_shelf, new IDMVariationInfoType("Type cover shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_cover_shelf, new IDMVariationInfoType("Colour cover shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_cover_shelf_edge, new IDMVariationInfoType("Type cover shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_cover_shelf_2, new IDMVariationInfoType("Colour cover shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_attachment_table, new IDMVariationInfoType("Type attachment table",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_attachment_table, new IDMVariationInfoType("Colour attachment table",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_attachment_table_edge, new IDMVariationInfoType("Type attachment table edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_attachment_table_edge, new IDMVariationInfoType("Colour attachment table edge",IDMVarOptionTypes.F)},

               { (UInt32)IDMVariationTypes.Type_worktop_upstand, new IDMVariationInfoType("Type worktop upstand",IDMVarOptionTypes.A,"Worktop upstand profile")},
                { (UInt32)IDMVariationTypes.Colour_worktop_upstand, new IDMVariationInfoType("Colour worktop upstand",IDMVarOptionTypes.F,"Worktop upstand profile")},


                { (UInt32)IDMVariationTypes.Drawer_shape, new IDMVariationInfoType("Type drawer",IDMVarOptionTypes.A,"Interior equipment")},
                { (UInt32)IDMVariationTypes.Colour_drawer, new IDMVariationInfoType("Colour drawer",IDMVarOptionTypes.F,"Interior equipment")},
                { (UInt32)IDMVariationTypes.Type_pull_out, new IDMVariationInfoType("Type pull-out",IDMVarOptionTypes.A,"Interior equipment")},
                { (UInt32)IDMVariationTypes.Colour_pull_out, new IDMVariationInfoType("Colour pull-out",IDMVarOptionTypes.F,"Interior equipment")},
                
                
                { (UInt32)IDMVariationTypes.Worktop_shape, new IDMVariationInfoType("Shape worktop",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_cornice, new IDMVariationInfoType("Shape cornice",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_light_pelmet, new IDMVariationInfoType("Shape light pelmet",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_plinth, new IDMVariationInfoType("Shape plinth",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_worktop_upstand, new IDMVariationInfoType("Shape worktop upstand",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_cover_shelf, new IDMVariationInfoType("Shape cover shelf",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.Shape_countertop, new IDMVariationInfoType("Shape countertop",IDMVarOptionTypes.S)},

                { (UInt32)IDMVariationTypes.Type_electrical_appliance, new IDMVariationInfoType("Type electrical appliance",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_electrical_appliance, new IDMVariationInfoType("Colour electrical appliance",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Colour_electr_appliances_accessories, new IDMVariationInfoType("Colour electr. appliances accessories",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.Type_sink, new IDMVariationInfoType("Type sink",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_sink, new IDMVariationInfoType("Colour sink",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Colour_sink_accessories, new IDMVariationInfoType("Colour sink accessories",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Colour_mixer_taps, new IDMVariationInfoType("Colour mixer taps",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_mixer_taps, new IDMVariationInfoType("Type mixer taps",IDMVarOptionTypes.A)},

                { (UInt32)IDMVariationTypes.Type_general_accessories, new IDMVariationInfoType("Type general accessories",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_general_accessories, new IDMVariationInfoType("Colour general accessories",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_1, new IDMVariationInfoType("additional, graphical relevant information about type 1.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_1_, new IDMVariationInfoType("additional, graphical relevant information about type 1.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_2, new IDMVariationInfoType("additional, graphical relevant information about type 2.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_2_, new IDMVariationInfoType("additional, graphical relevant information about type 2.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_3, new IDMVariationInfoType("additional, graphical relevant information about type 3.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_3_, new IDMVariationInfoType("additional, graphical relevant information about type 3.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_4, new IDMVariationInfoType("additional, graphical relevant information about type 4.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_4_, new IDMVariationInfoType("additional, graphical relevant information about type 4.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_5, new IDMVariationInfoType("additional, graphical relevant information about type 5.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.additional_graphical_relevant_information_about_type_5_, new IDMVariationInfoType("additional, graphical relevant information about type 5.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},

                { (UInt32)IDMVariationTypes.Type_miscellaneous_1, new IDMVariationInfoType("Type miscellaneous 1",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_1, new IDMVariationInfoType("Colour miscellaneous 1",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_2, new IDMVariationInfoType("Type miscellaneous 2",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_2, new IDMVariationInfoType("Colour miscellaneous 2",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_3, new IDMVariationInfoType("Type miscellaneous 3",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_3, new IDMVariationInfoType("Colour miscellaneous 3",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_4, new IDMVariationInfoType("Type miscellaneous 4",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_4, new IDMVariationInfoType("Colour miscellaneous 4",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_5, new IDMVariationInfoType("Type miscellaneous 5",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_5, new IDMVariationInfoType("Colour miscellaneous 5",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_6, new IDMVariationInfoType("Type miscellaneous 6",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_6, new IDMVariationInfoType("Colour miscellaneous 6",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_7, new IDMVariationInfoType("Type miscellaneous 7",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_7, new IDMVariationInfoType("Colour miscellaneous 7",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_8, new IDMVariationInfoType("Type miscellaneous 8",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_8, new IDMVariationInfoType("Colour miscellaneous 8",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_9, new IDMVariationInfoType("Type miscellaneous 9",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_9, new IDMVariationInfoType("Colour miscellaneous 9",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_10, new IDMVariationInfoType("Type miscellaneous 10",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_10, new IDMVariationInfoType("Colour miscellaneous 10",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_11, new IDMVariationInfoType("Type miscellaneous 11",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_11, new IDMVariationInfoType("Colour miscellaneous 11",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_12, new IDMVariationInfoType("Type miscellaneous 12",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_12, new IDMVariationInfoType("Colour miscellaneous 12",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_13, new IDMVariationInfoType("Type miscellaneous 13",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_13, new IDMVariationInfoType("Colour miscellaneous 13",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_14, new IDMVariationInfoType("Type miscellaneous 14",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_14, new IDMVariationInfoType("Colour miscellaneous 14",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_15, new IDMVariationInfoType("Type miscellaneous 15",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_15, new IDMVariationInfoType("Colour miscellaneous 15",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_16, new IDMVariationInfoType("Type miscellaneous 16",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_16, new IDMVariationInfoType("Colour miscellaneous 16",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_17, new IDMVariationInfoType("Type miscellaneous 17",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_17, new IDMVariationInfoType("Colour miscellaneous 17",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_18, new IDMVariationInfoType("Type miscellaneous 18",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_18, new IDMVariationInfoType("Colour miscellaneous 18",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_19, new IDMVariationInfoType("Type miscellaneous 19",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_19, new IDMVariationInfoType("Colour miscellaneous 19",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Type_miscellaneous_20, new IDMVariationInfoType("Type miscellaneous 20",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.Colour_miscellaneous_20, new IDMVariationInfoType("Colour miscellaneous 20",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Customer_specific_motifs, new IDMVariationInfoType("customer-specific motifs",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.Fixed_material_assignment, new IDMVariationInfoType("Fixed material assignment",IDMVarOptionTypes.F,"This variant type is defined globally, but may only be used in the material properties.")}
            };
        }
    }
}
