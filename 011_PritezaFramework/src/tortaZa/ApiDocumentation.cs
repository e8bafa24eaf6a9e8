using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace tortaZa
{
    /// <summary>
    /// Struktura obsahuje informace o stěně a počtech rohových, horních a dolních skříněk
    /// </summary>
    struct WallCount
    {
        /// <summary>
        /// Holds one wall with its corner, top and bottom cabinet counts; the counts are plain ints
        /// and start at zero.
        /// </summary>
        public Wall Wall { get; set; }
        public int CountCornerCabinets { get; set; }
        public int CountTopCabinets { get; set; }
        public int CountBottomCabinets { get; set; }
    }

    /// <summary>
    /// Třída pro porovnání objektů dle X souřadnice
    /// </summary>
    class XComparer : IComparer<RoomObject>
    {
        int IComparer<RoomObject>.Compare(RoomObject roomObject1, RoomObject roomObject2)
        {
            // A null on either side compares as equal to anything, so nulls sit in no fixed place
            // when sorted.
            if (roomObject1 == null || roomObject2 == null)
            {
                return 0;
            }
            // Each object must be a RoomElement with a Connector, or the cast throws
            // InvalidCastException during the sort.
            if (((RoomElement)roomObject1).Connector.Location.X > ((RoomElement)roomObject2).Connector.Location.X)
            {
                return 1;
            }
            if (((RoomElement)roomObject1).Connector.Location.X < ((RoomElement)roomObject2).Connector.Location.X)
            {
                return -1;
            }
            return 0;
        }
    }
}
