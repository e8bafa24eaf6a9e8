/*
 * Maps the raw integer FRONT_TYPE of a front cell onto IDMFrontCellTypes using a fixed, lazily
 * built table of inclusive ID ranges, one per front category. GetFrontCellCategoryType returns the
 * start value of the range that contains the ID. GetFrontCellType keeps a specific enum member
 * when the ID names one, and otherwise also falls back to the range start. Both instance
 * properties recompute from FRONT_TYPE on every read, and both static lookups return None when no
 * range contains the ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMFrontCell
    {
        /// <summary>
        /// Shared by all instances and filled once by InitFrontCellTypeRangeIfNecessary; the order
        /// of the entries is the order in which the ranges are tried.
        /// </summary>
        private static List<IDMFrontCellTypeRangeID> s_FrontCellTypeRangeIDs = null;

        public uint FRONT_CELL_NO { get; set; }
        public int FRONT_TYPE { get; set; }
        public int HANDLE_POSITION_1 { get; set; }
        public int HANDLE_ORIENTATION_1 { get; set; }
        public int PARAMETER_1 { get; set; }        

        public IDMFrontCellTypes FrontCellType
        {
            get
            {
                return GetFrontCellType(FRONT_TYPE);
            }
        }

        public IDMFrontCellTypes FrontCellCategoryType
        {
            get
            {
                return GetFrontCellCategoryType(FRONT_TYPE);
            }
        }

        /// <summary>
        /// Each entry passes the double-underscore member as the range end and the plain member as
        /// the range start, matching the constructor's (end, start) parameter order.
        /// </summary>
        private static void InitFrontCellTypeRangeIfNecessary()
        {
            if (s_FrontCellTypeRangeIDs == null)
            {
                s_FrontCellTypeRangeIDs = new List<IDMFrontCellTypeRangeID>();
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Doors, IDMFrontCellTypes.Doors));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Drawers, IDMFrontCellTypes.Drawers));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Pull_Outs, IDMFrontCellTypes.Pull_Outs));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Flap_Doors, IDMFrontCellTypes.Flap_Doors));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Recess_With_Blind, IDMFrontCellTypes.Recess_With_Blind));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Recess_Without_Blind, IDMFrontCellTypes.Recess_Without_Blind));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Open_Compartment__Compartment_recess, IDMFrontCellTypes.Open_Compartment__Compartment_recess));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Shelves, IDMFrontCellTypes.Shelves));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Fixed_Blinds, IDMFrontCellTypes.Fixed_Blinds));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Control_panel_blinds, IDMFrontCellTypes.Control_panel_blinds));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Shutters, IDMFrontCellTypes.Shutters));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Roller_shutter_fronts, IDMFrontCellTypes.Roller_shutter_fronts));
                s_FrontCellTypeRangeIDs.Add(new IDMFrontCellTypeRangeID(IDMFrontCellTypes.__Miscellaneous, IDMFrontCellTypes.Miscellaneous));
            }
        }


        /// <summary>
        /// Collects every range end first, so that TryGetFrontCellType can map an ID equal to an
        /// end marker back to its range start instead of returning the marker itself. The first
        /// range that contains the ID decides the result.
        /// </summary>
        public static IDMFrontCellTypes GetFrontCellType(int frontCellTypeId)
        {
            var frontCellType = IDMFrontCellTypes.None;
            InitFrontCellTypeRangeIfNecessary();
            var endRangeList = new List<IDMFrontCellTypes>();
            foreach (var item in s_FrontCellTypeRangeIDs)
            {
                endRangeList.Add(item.EndRangeType);
            }

            foreach (var item in s_FrontCellTypeRangeIDs)
            {
                if (item.TryGetFrontCellType(frontCellTypeId, out frontCellType, endRangeList))
                    break;
            }

            return frontCellType;
        }

        /// <summary>
        /// Ignores specific members: any ID inside a range yields that range's start value, for
        /// example 150 in a range from 100 to 199 yields the member at 100.
        /// </summary>
        public static IDMFrontCellTypes GetFrontCellCategoryType(int frontCellTypeID)
        {
            var frontCellType = IDMFrontCellTypes.None;
            InitFrontCellTypeRangeIfNecessary();
            foreach (var item in s_FrontCellTypeRangeIDs)
            {
                if (item.TryGetFrontCellCategoryType(frontCellTypeID, out frontCellType))
                    break;
            }

            return frontCellType;
        }

        private class IDMFrontCellTypeRangeID
        {
            /// <summary>
            /// Parameters come in (end, start) order; the range is inclusive at both ends.
            /// </summary>
            public IDMFrontCellTypeRangeID(IDMFrontCellTypes end, IDMFrontCellTypes start)
            {
                this.StartRangeID = (uint)start;
                this.EndRangeID = (uint)end;
                this.EndRangeType = end;
            }

            private uint StartRangeID { get; set; }
            private uint EndRangeID { get; set; }
            public IDMFrontCellTypes EndRangeType { get; private set; }


            public bool TryGetFrontCellType(int frontCellNo, out IDMFrontCellTypes frontCellType, List<IDMFrontCellTypes> frontTypeEndRangeList)
            {
                var isOkay = false;
                frontCellType = IDMFrontCellTypes.None;
                // frontCellNo is an int and the bounds are uint, so the comparison widens both to
                // long and a negative ID never falls inside a range.
                if (frontCellNo >= this.StartRangeID && frontCellNo <= this.EndRangeID)
                {
                    isOkay = true;
                    var frontType = (IDMFrontCellTypes)frontCellNo;
                    // For a range from 100 to 199: an ID of 150 that is an enum member is returned
                    // as is, 199 as the end marker returns 100, and 150 that is no member also
                    // returns 100.
                    if (Enum.IsDefined(typeof(IDMFrontCellTypes), frontCellNo))
                    {
                        if (frontTypeEndRangeList.Contains(frontType))
                        {
                            frontCellType = (IDMFrontCellTypes)this.StartRangeID;
                        }
                        else
                        {
                            frontCellType = frontType;
                        }
                    }
                    else
                    {
                        frontCellType = (IDMFrontCellTypes)this.StartRangeID;
                    }
                }

                return isOkay;
            }

            public bool TryGetFrontCellCategoryType(int frontCellNo, out IDMFrontCellTypes frontCellType)
            {
                var isOkay = false;
                frontCellType = IDMFrontCellTypes.None;
                if (frontCellNo >= this.StartRangeID && frontCellNo <= this.EndRangeID)
                {
                    isOkay = true;
                    frontCellType = (IDMFrontCellTypes)this.StartRangeID;
                }

                return isOkay;
            }
        }
    }
}
