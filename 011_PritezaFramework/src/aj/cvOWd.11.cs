using System;
using System.Collections.Generic;
using System.Linq;

namespace aj
{
    internal partial class cvOWd
    {
        /// <summary>
        /// Returns the fixed outer size of a known oven and microwave combination unit, or (0, 0,
        /// 0) when the id is not one of the listed models.
        /// </summary>
        public static (double Height, double Width, double Depth) GetOvenMicrowaveCombinationSize(string id)
        {
            // The match is exact and case-sensitive; an id with different casing or extra
            // whitespace falls through to the zero size.
            if (id == "BCM4547A10BG" || id == "BCM4547A10X")
                return (557, 550, 450);
            
            return (0, 0, 0);
        }

        /// <summary>
        /// When a fridge appears more than once among the equipment types, every fridge after the
        /// first gets equipment number 0, so only the first keeps its number.
        /// </summary>
        private static void ClearDuplicateFridgeNumbers(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject target)
        {
            // Does nothing when the list is null or has no fridge.
            if (target.EquipmentTypes != null && target.EquipmentTypes.Contains(Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMEquipmentTypes.Fridge))
            {
                List<int> indexes = new List<int>();

                for (int i = 0; i < target.EquipmentTypes.Count; i++)
                {
                    if (target.EquipmentTypes[i] == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMEquipmentTypes.Fridge)
                        indexes.Add(i);
                }

                // A single fridge is left as it is; only the second and later matches are reset.
                if (indexes.Count > 1)
                {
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

        private static string LeftKey = "L";
        private static string RightKey = "R";

        /// <summary>
        /// Height, front cell type, handle position and shelf count of one cell in a front layout.
        /// </summary>
        private class FrontCellLayout
        {
            /// <summary>
            /// Lets a caller give height and shelf count first while the cell type stays P1.
            /// </summary>
            public FrontCellLayout(int height, int shelvesCount, int handlePos = -1) : this(height, Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMFrontCellTypes.P1, handlePos, shelvesCount)
            {
            }

            public int Type { get; } = 1;

            public int HandleOrientation { get; set; } = 1;


            public FrontCellLayout(int height, Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMFrontCellTypes type = Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMFrontCellTypes.P1, int handlePos = -1, int shelvesCount = 0)
            {
                Height = height;
                Type = (int)type;

                // A negative handlePos selects the default: 12 for type codes 301 to 400, 11 for
                // all others.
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

                // Handle positions 6, 8 and 22 take orientation 2; every other position takes 1.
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
