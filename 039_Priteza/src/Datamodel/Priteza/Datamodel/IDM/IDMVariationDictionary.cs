using System;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    /// <summary>
    /// Lookup table of the variation codes, keyed by the numeric value of each IDMVariationTypes
    /// member. Each entry holds a label, an option kind and optionally a material-processing hint.
    /// The table is built on first use by either lookup method or by GetTypesSTR, and is never
    /// rebuilt after that.
    /// </summary>
    public static class IDMVariationDictionary
    {
        /// <summary>
        /// This is a public field, so any dictionary assigned here from outside is used as it is.
        /// The lazy checks below only fill it while it is still null.
        /// </summary>
        public static Dictionary<uint, IDMVariationInfoType> s_MapVariationTypes;

        /// <summary>
        /// Returns the entry for a numeric code, or null when the code has no entry. Callers must
        /// handle null for any value the table does not list.
        /// </summary>
        public static IDMVariationInfoType GetVariationInfoType(uint id)
        {
            // The table is built on first use. The same null check is repeated in GetTypesSTR, so
            // either entry point can be called first.
            if(s_MapVariationTypes == null)
            {
                s_MapVariationTypes = CreateVariationInfoTypes();
            }
            // This key check lets an unknown code return null instead of the indexer throwing
            // KeyNotFoundException.
            if (s_MapVariationTypes.ContainsKey(id) == false)
            {
                return null;
            }
            return s_MapVariationTypes[id];
        }
        /// <summary>
        /// String form of the lookup, for codes read as text. For example, "101" is looked up as
        /// 101.
        /// </summary>
        public static IDMVariationInfoType GetVariationInfoType(string id)
        {
            // ID starts at 0, and TryParse also sets it to 0 whenever parsing fails. Text that is
            // not a plain unsigned decimal number is therefore looked up as code 0.
            UInt32 ID = 0;
            // The result of TryParse is ignored. A failed parse cannot be told apart from a real
            // code 0, and the caller gets whatever code 0 maps to, or null if there is no such
            // entry.
            UInt32.TryParse(id, out ID);
            return GetVariationInfoType(ID);
        }
        /// <summary>
        /// Builds C# source text with one switch case per table entry. Each case returns the
        /// FrameworkStrings resource for that entry's label, and the text is meant to be pasted
        /// into a label-lookup switch. Nothing is cached: the string is rebuilt on every call.
        /// </summary>
        public static String GetTypesSTR()
        {
            if (s_MapVariationTypes == null)
            {
                s_MapVariationTypes = CreateVariationInfoTypes();
            }
            // The text is built by repeated concatenation, so each entry copies the text gathered
            // so far.
            String str = "";

            // Cases are emitted in the order the dictionary enumerates its entries.
            foreach (var kVP in s_MapVariationTypes)
            {
                // The key is cast back to IDMVariationTypes so that the case label uses the enum
                // member name. A key with no matching member would print as a bare number and
                // would not compile as a case label. The resource name is "IDM_" plus the label
                // with spaces turned into underscores, commas dropped and everything upper-cased.
                // For example, "Edge colour front, contrast colour 1" becomes
                // IDM_EDGE_COLOUR_FRONT_CONTRAST_COLOUR_1, and "Front colour 1" becomes
                // IDM_FRONT_COLOUR_1. Any other punctuation in a label passes through unchanged
                // into the identifier. Two labels that differ only in case, commas or spaces
                // versus underscores produce the same resource name. For instance, each
                // "additional, graphical relevant information about type N." label is used for
                // both the type and the colour entry, so both cases return the same string.
                str +=
                    "case IDMVariationTypes." + (IDMVariationTypes)kVP.Key + ":\n" +
                    "    return FrameworkStrings.IDM_" + kVP.Value.VariationText.Replace(" ", "_").Replace(",", "").ToUpper() + ";\n";
            }

            // Each case ends with "\n", so the result ends with a newline whenever the table is
            // not empty.
            return str;
        }


        /// <summary>
        /// Creates the full code table. The collection initializer calls Add for each entry, so two
        /// entries whose enum members share a numeric value make this method throw
        /// ArgumentException. Because the method runs lazily, that would surface on the first
        /// lookup rather than at startup. Entries built without a description or processing hint
        /// rely on the IDMVariationInfoType constructor's defaults for those values. Only the
        /// front, carcase, container, plinth colour and worktop colour entries carry an
        /// IDMVariationProcessingTypes hint; the rest omit it. The option kinds follow a pattern: A
        /// is used for type entries, F for colour entries, K for combination entries, S for shape
        /// entries, and NULL only for handle positions. Descriptions that mention other code
        /// numbers, such as "variations 111 - 114", refer to codes in the exchange standard; this
        /// table does not check them.
        /// </summary>
        private static Dictionary<uint, IDMVariationInfoType> CreateVariationInfoTypes()
        {
            // Keys are stored as UInt32 casts of the enum. Because of this, the uint lookups above
            // and the enum cast in GetTypesSTR both depend on the enum values matching the
            // standard's code numbers.
            return new Dictionary<UInt32, IDMVariationInfoType>()
            {
                { (UInt32)IDMVariationTypes.typeList, new IDMVariationInfoType("programm/ style",IDMVarOptionTypes.A,"programm asvariation type") },
                { (UInt32)IDMVariationTypes.serial_number, new IDMVariationInfoType("serial number",IDMVarOptionTypes.A,"assignment of a five-digit serial number") },
                { (UInt32)IDMVariationTypes.frontFinish, new IDMVariationInfoType("Front finish",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour1, new IDMVariationInfoType("Front colour 1",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour2, new IDMVariationInfoType("Front colour 2",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour3, new IDMVariationInfoType("Front colour 3",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontEdgeColour, new IDMVariationInfoType("Edge colour front",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontEdgeMaterial) },
                { (UInt32)IDMVariationTypes.frontCombination, new IDMVariationInfoType("Front combination",IDMVarOptionTypes.K,"If only one key is given for several front information. If variant type 105 is filled, it overrides variant types 100 - 104 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants (\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.frontGroup, new IDMVariationInfoType("Front group",IDMVarOptionTypes.A,"Overrides the FRONT_GROUP_NO in element FEATURE_DEFINITION/OPTION_DEFINITION/STYLE",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.frontFinish1, new IDMVariationInfoType("Front finish contrast colour 1",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.frontColour1_1, new IDMVariationInfoType("Front colour 1 contrast colour 1",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour2_1, new IDMVariationInfoType("Front colour 2 contrast colour 1",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour3_1, new IDMVariationInfoType("Front colour 3 contrast colour 1",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontEdgeColour1, new IDMVariationInfoType("Edge colour front, contrast colour 1",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontEdgeMaterial) },
                { (UInt32)IDMVariationTypes.frontCombination1, new IDMVariationInfoType("Front combination, contrast colour 1",IDMVarOptionTypes.K,"The variations 111 - 114 are permitted.",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.frontFinish2, new IDMVariationInfoType("Front finish contrast colour 2",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.FrontMaterial)},
                { (UInt32)IDMVariationTypes.frontColour1_2, new IDMVariationInfoType("Front colour 1 contrast colour 2",IDMVarOptionTypes.F,"Front filling smooth = complete surface",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour2_2, new IDMVariationInfoType("Front colour 2 contrast colour 2",IDMVarOptionTypes.F,"Frame",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontColour3_2, new IDMVariationInfoType("Front colour 3 contrast colour 2",IDMVarOptionTypes.F,"Pilaster strips",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontEdgeColour2, new IDMVariationInfoType("Edge colour front, contrast colour 2",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.FrontMaterial) },
                { (UInt32)IDMVariationTypes.frontCombination2, new IDMVariationInfoType("Front combination, contrast colour 2",IDMVarOptionTypes.K,"The variations 121 - 124 are permitted.",IDMVariationProcessingTypes.FrontMaterial)},

                { (UInt32)IDMVariationTypes.glassType, new IDMVariationInfoType("Glass finish",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.glassColour, new IDMVariationInfoType("Glass colour",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.mulionType, new IDMVariationInfoType("Mullion type",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.mulionColour, new IDMVariationInfoType("Mullion colour",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.glassDoorFrameType, new IDMVariationInfoType("Type glass door frame",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.glassDoorFrameColour, new IDMVariationInfoType("Colour glass door frame",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.rollerShutterType, new IDMVariationInfoType("Type roller shutter",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.rollerShutterColour, new IDMVariationInfoType("Colour roller shutter",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.containerType, new IDMVariationInfoType("Type container",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.containerColour, new IDMVariationInfoType("Colour container",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyType, new IDMVariationInfoType("Type carcase",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyCombination, new IDMVariationInfoType("Carcase combination",IDMVarOptionTypes.K,"If there is only one key for several carcase colours - inside/outside. If variant type 201 is filled, it overrides variant types 200, 202 - 205 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants(\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.",IDMVariationProcessingTypes.KorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyOuterColour, new IDMVariationInfoType("Exterior carcase colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.ExteriorKorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyInnderColour, new IDMVariationInfoType("Interior carcase colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.InteriorKorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyEdgeType, new IDMVariationInfoType("Edge carcase",IDMVarOptionTypes.A,"",IDMVariationProcessingTypes.EdgeKorpusMaterial)},
                { (UInt32)IDMVariationTypes.bodyEdgeColour, new IDMVariationInfoType("Edge colour carcase",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.EdgeKorpusMaterial)},
                { (UInt32)IDMVariationTypes.visibleSideType, new IDMVariationInfoType("Type visible side",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.visibleSideColour, new IDMVariationInfoType("Colour visible side",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.bodyForGlassDoorCabinetsColour, new IDMVariationInfoType("Interior carcase colour for glass door cabinets",IDMVarOptionTypes.F,"Glass door cabinets and open cabinets,  which are not a shelf .")},
                { (UInt32)IDMVariationTypes.bodyForGlassDoorCabinetsType, new IDMVariationInfoType("Interior carcase for glass door cabinets",IDMVarOptionTypes.A,"Glass door cabinets and open cabinets,  which are not a shelf .")},

                { (UInt32)IDMVariationTypes.handleType, new IDMVariationInfoType("Type handle",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.handleColour1, new IDMVariationInfoType("Handle colour 1",IDMVarOptionTypes.F,"Colour handle, knob or main colour")},
                { (UInt32)IDMVariationTypes.handleColour2, new IDMVariationInfoType("Handle colour 2",IDMVarOptionTypes.F,"Colour bow, railing, or knob handles")},
                { (UInt32)IDMVariationTypes.handleCombination, new IDMVariationInfoType("Combination of handles",IDMVarOptionTypes.K,"If only one key is given for several handle conditions.If variant type 303 is filled, it overrides variant types 300 - 302 to the extent that they are only for internal use by the software companies(e.g. internal colour control). These are then set as invisible header variants(\"U\") in the element HEADER_POS_VARIATION_TYPE.For external use as a selection for the user(e.g.query as header and order information), only the elements under EDI_INFO are used.")},
                { (UInt32)IDMVariationTypes.handlePos, new IDMVariationInfoType("Handle positions",IDMVarOptionTypes.NULL,"cf. handle positions p. 5-23")},
    
            
                { (UInt32)IDMVariationTypes.plinthType, new IDMVariationInfoType("Type plinth",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.plinthColour, new IDMVariationInfoType("Plinth colour",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.PlinthBind)},
                { (UInt32)IDMVariationTypes.plinthHeight, new IDMVariationInfoType("Plinth height",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.plinthBottomType, new IDMVariationInfoType("Type plinth bottom",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.plinthBottomColour, new IDMVariationInfoType("Colour plinth bottom",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.shelfType, new IDMVariationInfoType("Type shelves",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.shelfColour, new IDMVariationInfoType("Colour shelves",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.CornicheType, new IDMVariationInfoType("Type cornice",IDMVarOptionTypes.A,"Includes shape and material")},
                { (UInt32)IDMVariationTypes.CornicheColour, new IDMVariationInfoType("Colour cornice",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.LightPelmentType, new IDMVariationInfoType("Type light pelment",IDMVarOptionTypes.A,"Includes shape and material")},
                { (UInt32)IDMVariationTypes.LightPelmentColour, new IDMVariationInfoType("Colour light pelmet",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.FillerType, new IDMVariationInfoType("Type ceiling filler",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.FillerColour, new IDMVariationInfoType("Colour ceiling filler",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.FillerType2, new IDMVariationInfoType("Type filler",IDMVarOptionTypes.A,"Bottom ledge")},
                { (UInt32)IDMVariationTypes.FillerColour2, new IDMVariationInfoType("Colour bottopm ledge",IDMVarOptionTypes.F,"Bottom ledge")},
                { (UInt32)IDMVariationTypes.GalleryShelfType, new IDMVariationInfoType("Type gallery shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.GalleryShelfColour, new IDMVariationInfoType("Colour gallery shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.GalleryShelfEdgeType, new IDMVariationInfoType("Type gallery shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.GalleryShelfEdgeColour, new IDMVariationInfoType("Colour gallery shelf edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BoardType, new IDMVariationInfoType("Type board",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BoardColour, new IDMVariationInfoType("Colour board",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BoardEdgeType, new IDMVariationInfoType("Type board edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BoardEdgeColour, new IDMVariationInfoType("Colour board edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BarSidePanelsType, new IDMVariationInfoType("Type side panels/ bars",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BarSidePanelsColour, new IDMVariationInfoType("Colour side panels/ bars",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BarPanelEdgeType, new IDMVariationInfoType("Type bar panel edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BarPanelEdgeColour, new IDMVariationInfoType("Colour bar panel edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BottomShelfType, new IDMVariationInfoType("Type bottom shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BottomShelfColour, new IDMVariationInfoType("Colour bottom shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.BottomShelfEdgeType, new IDMVariationInfoType("Type bottom shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.BottomShelfEdgeColour, new IDMVariationInfoType("Colour bottom shelf edge",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.RecessType, new IDMVariationInfoType("Type recess",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.RecessColour, new IDMVariationInfoType("Colour recess",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.RecessAttachmentsType, new IDMVariationInfoType("Type recess accessories",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.RecessAttachmentsColour, new IDMVariationInfoType("Colour recess accessories",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.PilasterType, new IDMVariationInfoType("Type pilaster",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.PilasterColour, new IDMVariationInfoType("Colour pilaster",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.PilasterEdgeType, new IDMVariationInfoType("Type pilaster edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.PilasterEdgeColour, new IDMVariationInfoType("Colour pilaster edge",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.WorktopType, new IDMVariationInfoType("Type worktop",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.WorktopColour, new IDMVariationInfoType("Colour worktop",IDMVarOptionTypes.F,"",IDMVariationProcessingTypes.WorktopMaterial)},
                { (UInt32)IDMVariationTypes.WorktopEdgeType, new IDMVariationInfoType("Type worktop edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.WorktopEdgeColour, new IDMVariationInfoType("Colour worktop edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.CountertopType, new IDMVariationInfoType("Type countertop",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.CountertopColour, new IDMVariationInfoType("Colour countertop",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.CountertopEdgeType, new IDMVariationInfoType("Type countertop edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.CountertopEdgeColour, new IDMVariationInfoType("Colour countertop edge",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.CoverShelfType, new IDMVariationInfoType("Type cover shelf",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.CoverShelfColour, new IDMVariationInfoType("Colour cover shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.CoverShelfEdgeType, new IDMVariationInfoType("Type cover shelf edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.CoverShelfEdgeColour, new IDMVariationInfoType("Colour cover shelf",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.AttachmentTableType, new IDMVariationInfoType("Type attachment table",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.AttachmentTableColour, new IDMVariationInfoType("Colour attachment table",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.AttachmentTableEdgeType, new IDMVariationInfoType("Type attachment table edge",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.AttachmentTableEdgeColour, new IDMVariationInfoType("Colour attachment table edge",IDMVarOptionTypes.F)},

               { (UInt32)IDMVariationTypes.WorktopUpstandType, new IDMVariationInfoType("Type worktop upstand",IDMVarOptionTypes.A,"Worktop upstand profile")},
                { (UInt32)IDMVariationTypes.WorktopUpstandColour, new IDMVariationInfoType("Colour worktop upstand",IDMVarOptionTypes.F,"Worktop upstand profile")},


                { (UInt32)IDMVariationTypes.internalEquipmentType, new IDMVariationInfoType("Type drawer",IDMVarOptionTypes.A,"Interior equipment")},
                { (UInt32)IDMVariationTypes.internalEquipmentColour, new IDMVariationInfoType("Colour drawer",IDMVarOptionTypes.F,"Interior equipment")},
                { (UInt32)IDMVariationTypes.internalEquipmentType2, new IDMVariationInfoType("Type pull-out",IDMVarOptionTypes.A,"Interior equipment")},
                { (UInt32)IDMVariationTypes.internalEquipmentColour2, new IDMVariationInfoType("Colour pull-out",IDMVarOptionTypes.F,"Interior equipment")},
                
                
                { (UInt32)IDMVariationTypes.worktopShape, new IDMVariationInfoType("Shape worktop",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.cornicheShape, new IDMVariationInfoType("Shape cornice",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.lightPelmentShape, new IDMVariationInfoType("Shape light pelmet",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.plintShape, new IDMVariationInfoType("Shape plinth",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.worktopcUpstandShape, new IDMVariationInfoType("Shape worktop upstand",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.coverShelfShape, new IDMVariationInfoType("Shape cover shelf",IDMVarOptionTypes.S)},
                { (UInt32)IDMVariationTypes.countertopShape, new IDMVariationInfoType("Shape countertop",IDMVarOptionTypes.S)},

                { (UInt32)IDMVariationTypes.appliancesType, new IDMVariationInfoType("Type electrical appliance",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.appliancesColour, new IDMVariationInfoType("Colour electrical appliance",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.appliancesAccessoriesColour, new IDMVariationInfoType("Colour electr. appliances accessories",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.sinkType, new IDMVariationInfoType("Type sink",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.sinkColour, new IDMVariationInfoType("Colour sink",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.sinkAccessoriesColour, new IDMVariationInfoType("Colour sink accessories",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.mixerTapsColour, new IDMVariationInfoType("Colour mixer taps",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.mixerTapsType, new IDMVariationInfoType("Type mixer taps",IDMVarOptionTypes.A)},

                { (UInt32)IDMVariationTypes.otherEquipmentType1, new IDMVariationInfoType("Type general accessories",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.otherEquipmentColour1, new IDMVariationInfoType("Colour general accessories",IDMVarOptionTypes.F)},

                { (UInt32)IDMVariationTypes.variationType1, new IDMVariationInfoType("additional, graphical relevant information about type 1.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationColour1, new IDMVariationInfoType("additional, graphical relevant information about type 1.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationType2, new IDMVariationInfoType("additional, graphical relevant information about type 2.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationColour2, new IDMVariationInfoType("additional, graphical relevant information about type 2.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationType3, new IDMVariationInfoType("additional, graphical relevant information about type 3.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationColour3, new IDMVariationInfoType("additional, graphical relevant information about type 3.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationType4, new IDMVariationInfoType("additional, graphical relevant information about type 4.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationColour4, new IDMVariationInfoType("additional, graphical relevant information about type 4.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationType5, new IDMVariationInfoType("additional, graphical relevant information about type 5.",IDMVarOptionTypes.A,"The software suppliers have to be informed separately about the meaning.")},
                { (UInt32)IDMVariationTypes.variationColour5, new IDMVariationInfoType("additional, graphical relevant information about type 5.",IDMVarOptionTypes.F,"The software suppliers have to be informed separately about the meaning.")},

                { (UInt32)IDMVariationTypes.variationType6, new IDMVariationInfoType("Type miscellaneous 1",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour6, new IDMVariationInfoType("Colour miscellaneous 1",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType7, new IDMVariationInfoType("Type miscellaneous 2",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour7, new IDMVariationInfoType("Colour miscellaneous 2",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType8, new IDMVariationInfoType("Type miscellaneous 3",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour8, new IDMVariationInfoType("Colour miscellaneous 3",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType9, new IDMVariationInfoType("Type miscellaneous 4",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour9, new IDMVariationInfoType("Colour miscellaneous 4",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType10, new IDMVariationInfoType("Type miscellaneous 5",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour10, new IDMVariationInfoType("Colour miscellaneous 5",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType11, new IDMVariationInfoType("Type miscellaneous 6",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour11, new IDMVariationInfoType("Colour miscellaneous 6",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType12, new IDMVariationInfoType("Type miscellaneous 7",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour12, new IDMVariationInfoType("Colour miscellaneous 7",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType13, new IDMVariationInfoType("Type miscellaneous 8",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour13, new IDMVariationInfoType("Colour miscellaneous 8",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType14, new IDMVariationInfoType("Type miscellaneous 9",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour14, new IDMVariationInfoType("Colour miscellaneous 9",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType15, new IDMVariationInfoType("Type miscellaneous 10",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour15, new IDMVariationInfoType("Colour miscellaneous 10",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType16, new IDMVariationInfoType("Type miscellaneous 11",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour16, new IDMVariationInfoType("Colour miscellaneous 11",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType17, new IDMVariationInfoType("Type miscellaneous 12",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour17, new IDMVariationInfoType("Colour miscellaneous 12",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType18, new IDMVariationInfoType("Type miscellaneous 13",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour18, new IDMVariationInfoType("Colour miscellaneous 13",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType19, new IDMVariationInfoType("Type miscellaneous 14",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour19, new IDMVariationInfoType("Colour miscellaneous 14",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType20, new IDMVariationInfoType("Type miscellaneous 15",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour20, new IDMVariationInfoType("Colour miscellaneous 15",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType21, new IDMVariationInfoType("Type miscellaneous 16",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour21, new IDMVariationInfoType("Colour miscellaneous 16",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType22, new IDMVariationInfoType("Type miscellaneous 17",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour22, new IDMVariationInfoType("Colour miscellaneous 17",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType23, new IDMVariationInfoType("Type miscellaneous 18",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour23, new IDMVariationInfoType("Colour miscellaneous 18",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType24, new IDMVariationInfoType("Type miscellaneous 19",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour24, new IDMVariationInfoType("Colour miscellaneous 19",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.variationType25, new IDMVariationInfoType("Type miscellaneous 20",IDMVarOptionTypes.A)},
                { (UInt32)IDMVariationTypes.variationColour25, new IDMVariationInfoType("Colour miscellaneous 20",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.customer_specific_motifs, new IDMVariationInfoType("customer-specific motifs",IDMVarOptionTypes.F)},
                { (UInt32)IDMVariationTypes.fixed_material_assignment, new IDMVariationInfoType("Fixed material assignment",IDMVarOptionTypes.F,"This variant type is defined globally, but may only be used in the material properties.")}
            };
        }
    }
}
