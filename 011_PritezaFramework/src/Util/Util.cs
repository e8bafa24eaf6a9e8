/*
 * Collects unrelated static helpers: string comparison and joining, aspect-ratio sizing,
 * flattening of 3D object groups, and checks on what the current room and UI manager have
 * selected. The RoomElement helpers read global state through Get, so their results depend on the
 * work mode and selection at the moment of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Util
{
    public static class Util
    {
        #region Static Methods

        public static bool IsNan(this double value)
        {
            return double.IsNaN(value);
        }


        /// <summary>
        /// Count the num of the same chars in the same place in both strings
        /// </summary>
        /// <param name="str1">str1</param>
        /// <param name="str2">str2</param>
        /// <returns>Returns number of the same chars in the same place in both
        /// passed strings.</returns>
        public static uint GetNumberOfEqualChars(string str1, string str2)
        {
            // Null or empty input gives 0. Otherwise characters are compared position by position
            // up to the shorter length, so abcd and abxd give 3.
            if (str1 == null || str2 == null || str1 == "" || str2 == "")
                return 0;

            uint count = 0;

            for (int i = 0; i < str1.Length; i++)
            {
                if (str2.Length - 1 < i)
                    break;

                if (str1[i] == str2[i])
                    ++count;
            }

            return count;
        }

        /// <summary>
        /// Compute the number of equal chars starting with the first char in given strings.
        /// </summary>
        /// <param name="str1">First string</param>
        /// <param name="str2">Second string</param>
        public static uint GetNumberOfEqualCharsBeginning(string str1, string str2)
        {
            if (str1 == null || str2 == null || str1 == "" || str2 == "")
                return 0;

            uint prefixLength = 1;
            // Each pass tests whether the first prefixLength characters of str2 start str1, and
            // stops at the first miss, giving the shared prefix length. For example, abcd and abx
            // give 2. ab and abc also give 2, once the loop runs past the end of str1.
            for (; prefixLength <= (uint)str1.Length; ++prefixLength)
            {
                if (str2.Length < prefixLength)
                {
                    return prefixLength - 1;
                }

                if (!str1.StartsWith(str2.Substring(0, (int)prefixLength)))
                {
                    return prefixLength - 1;
                }
            }
            return prefixLength - 1;
        }

        public static System.Drawing.SizeF ScaleBySize(System.Drawing.SizeF proportion, System.Drawing.SizeF originRect)
        {
            float oldWidth = originRect.Width;
            float oldHeight = originRect.Height;

            // Returns the smallest size with proportion's aspect ratio that covers originRect. For
            // proportion 4×3 and origin 100×100, constHeight is 75 and constWidth about 133.3,
            // giving 133.3×100.
            float constHeight = oldWidth * proportion.Height / proportion.Width;
            float constWidth = oldHeight * proportion.Width/ proportion.Height;

            return new System.Drawing.SizeF(constWidth > oldWidth ? constWidth : oldWidth, constHeight > oldHeight ? constHeight : oldHeight);
        }

        //This recursively goes through the objectgroup and adds all leaf nodes to the return value list
        public static List<MaterialObejct3D> GetMaterialObjects(Object3D object3D)
        {
            List<MaterialObejct3D> ret = new List<MaterialObejct3D>();

            // A material object is returned as itself without looking at any children. An object
            // that is neither a material object nor a group yields an empty list.
            MaterialObejct3D obj = object3D as MaterialObejct3D;
            if (obj != null)
            {
                ret.Add(obj);
                return ret;
            }

            Object3DGroup objgroup = object3D as Object3DGroup;
            if (objgroup != null)
                foreach (Object3D o in objgroup.Children)
                    ret.AddRange(GetMaterialObjects(o));

            return ret;
        }

        #region RoomElement

        public static bool IsRoomElementSingleSelection(RoomElement roomElement)
        {
            bool result = false;

            // True only in explorer single-element mode, when the element is the room's current
            // mural or room object, the work mode fits its type and nothing is selected. Any other
            // element type gives false.
            if (Priteza.Framework.Get.UIManager.ExplorerActivated() && Priteza.Framework.Get.UIManager.SingleElementMode)
            {
                if (roomElement is Mural)
                {
                    result = Priteza.Framework.Get.CurRoom.CurrentMural == roomElement && Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Mural && !Priteza.Framework.Get.CurRoom.GetSelectedElements().Any();
                }
                else if (roomElement is RoomObject)
                {
                    result = Priteza.Framework.Get.CurRoom.CurrentRoomObject == roomElement && (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.RoomObject || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Kitchen) && !Priteza.Framework.Get.CurRoom.GetSelectedElements().Any();
                }
            }

            return result;
        }

        public static bool TryGetSingleSelectionSubgroup(out GroupObject selectedGroup)
        {
            // selectedGroup keeps the current element cast to GroupObject even when false is
            // returned because its Group is null.
            selectedGroup = Priteza.Framework.Get.GetCurrentRoomElement(Priteza.Framework.Get.UIManager.WorkMode) as GroupObject;

            return selectedGroup != null && selectedGroup.Group != null;
        }
        #endregion RoomElement

        public static string BuildStringOfList(List<string> list, char splitter)
        {
            var sb = new System.Text.StringBuilder();
            // The splitter goes only between items, so an empty list gives an empty string and a
            // single item comes back as is.
            for (int i = 0; i < list.Count; ++i)
            {
                sb.Append(list[i]);
                if (i < list.Count - 1)
                {
                    sb.Append(splitter);
                }
            }

            return sb.ToString();
        }

        #endregion Static Methods
    }
}
