/*
 * Supplies shared pieces for the front-division layouts: a fixed-size lookup for two combination
 * appliance ids, a pass that keeps only the first fridge's equipment number in an object's type
 * key, default margins, insert codes and front sizes, and the Intermediate record. Intermediate
 * holds one front's height, cell type, shelf count and handle position, and derives the handle
 * orientation from that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace CommonClasses
{
    internal partial class FrontDivisionsBuilder
    {
        /// <summary>
        /// Returns the stored (height, width, depth) for the two listed ids and (0, 0, 0) for any
        /// other id, null included, so callers must treat an all-zero result as no known size.
        /// </summary>
        public static (double Height, double Width, double Depth) GetOvenMicrowaveCombinationSize(string id)
        {
            if (id == "BCM4547A10BG" || id == "BCM4547A10X")
                return (557, 550, 450);
            
            return (0, 0, 0);
        }

        /// <summary>
        /// Relies on TypeKey.TK_EQUIPMENTS lining up index for index with EquipmentTypes. With
        /// types [Fridge, Oven, Fridge] the indexes are [0, 2], so entry 0 keeps its number and
        /// entry 2 gets TK_EQUIPMENT_NO = 0. With a null list, one fridge or none, nothing changes.
        /// </summary>
        private static void ClearDuplicateFridgeNumbers(IDMObject target)
        {
            if (target.EquipmentTypes != null && target.EquipmentTypes.Contains(IDMEquipmentTypes.Fridge))
            {
                List<int> indexes = new List<int>();

                for (int i = 0; i < target.EquipmentTypes.Count; i++)
                {
                    if (target.EquipmentTypes[i] == IDMEquipmentTypes.Fridge)
                        indexes.Add(i);
                }

                if (indexes.Count > 1)
                {
                    // Starts at 1 so the first fridge keeps its number.
                    for (int i = 1; i < indexes.Count; i++)
                        target.TypeKey.TK_EQUIPMENTS[indexes[i]].TK_EQUIPMENT_NO = 0;
                }

            }
        }


        private static int DefaultType = 0;
        private static int DefaultOrientation = 1;

        private static int MarginLeft = 0;
        private static int MarginRight = 0;
        private static int MarginTop = 0;
        private static int MarginBottom = 0;

        private static string LeftInsertCode = "L";
        private static string RightInsertCode = "R";

        // Front sizes shared by the layouts. Each value follows from the layouts that sum to the
        // same carcase height, for example 648 + 1323 + 3 = 1974 for the 207 codes.
        private const int DefaultDoorWidth = 720;
        private const int DefaultClearance = 142;
        private const int DefaultWidthM = 648;
        private const int DefaultDoorWidthM = 792;
        // Two equal M fronts: 395 + 395 = 790, as DefaultWidthM + DefaultClearance = 648 + 142.
        private const int DefaultWidthM50 = 395;
        // PUH60 and PMUH60: 585 + 96 + 38 = 719 and 585 + 168 + 38 = 791, as in the UH60 handle layouts.
        private const int DefaultUpDownWidth = 585;
        private const int X1SxEX1SxE = 1292;
        private const int DefaultSmallWidth = 118;
        private const int X8Wa6ZX8Wa6Z = 1062;
        private const int Es8tYEs8tY = 596;
        private const int Es8v5Es8v5 = 392;
        private const int Es8v2Es8v2 = 397;
        private const int tvcuhtvcuh = 1033;
        private const int CROWN_SIZE = 398;
        // Subtracted from the nominal heights, like the margins above.
        private const int u8N3ZZu8N3ZZ = 0;
        private const int dT54SdT54S = 0;

        /// <summary>
        /// Describes one front before geometry is built. Height and type are fixed after
        /// construction, while handle position, orientation and shelf count can still be changed.
        /// </summary>
        private class Intermediate
        {
            /// <summary>
            /// Shortcut for a door front with shelves; the argument order differs from the main
            /// constructor, with shelvesCount second.
            /// </summary>
            public Intermediate(int height, int shelvesCount, int handlePos = -1) : this(height, IDMFrontCellTypes.Doors, handlePos, shelvesCount)
            {
            }

            /// <summary>
            /// The constructor always overwrites this initializer with the cell type value.
            /// </summary>
            public int Type { get; } = 1;

            public int HandleOrientation { get; set; } = 1;


            /// <summary>
            /// A negative handlePos picks a default from the type: a type value of 305 gets 12, and
            /// any value outside 301 to 400 gets 11. Handle positions 6, 8 and 22 give orientation
            /// 2 and every other position gives 1. Because both properties are settable, a later
            /// change to one does not update the other.
            /// </summary>
            public Intermediate(int height, IDMFrontCellTypes type = IDMFrontCellTypes.Doors, int handlePos = -1, int shelvesCount = 0)
            {
                Height = height;
                Type = (int)type;

                if (handlePos < 0)
                {
                    if (Type >= 301 && Type <= 400)
                        HandlePos = 12;
                    else
                        HandlePos = 11;
                }
                else
                {
                    HandlePos = handlePos;
                }

                ShelvesCount = shelvesCount;

                if (HandlePos == 6 ||
                    HandlePos == 8 ||
                    HandlePos == 22)
                    HandleOrientation = 2;
                else
                    HandleOrientation = 1;
            }

            public int Height { get; }
            public int HandlePos { get; set; }
            public int ShelvesCount { get; set; }
        }
    }
}
