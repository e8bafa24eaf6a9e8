/*
 * Maps the side of a recess element to the cabinet side that should receive it, and adds a
 * tolerance-based equality test for doubles.
 */
using System;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    public static class IDMSideTypesMapper
    {
        /// <summary>
        /// Front-facing recess types map to the matching back side (FrontLeft to BackLeft,
        /// FrontRight to BackRight), Left and Right keep their side, and every other type, such as
        /// Back, Lateral or DEFAULT, falls through to Back.
        /// </summary>
        public static IDMCabinetSideTypes GetSideType(IDMRecessElementObject.RecessElementTypes recessType)
        {
            switch (recessType)
            {
                case IDMRecessElementObject.RecessElementTypes.Front:
                    return IDMCabinetSideTypes.Back;
                case IDMRecessElementObject.RecessElementTypes.FrontRight:
                    return IDMCabinetSideTypes.BackRight;
                case IDMRecessElementObject.RecessElementTypes.FrontLeft:
                    return IDMCabinetSideTypes.BackLeft;
                case IDMRecessElementObject.RecessElementTypes.Left:
                    return IDMCabinetSideTypes.Left;
                case IDMRecessElementObject.RecessElementTypes.Right:
                    return IDMCabinetSideTypes.Right;

            }
            return IDMCabinetSideTypes.Back;
        }
    }

    public static class DoubleExtension 
    {
        /// <summary>
        /// The test is strict: the absolute difference must be below eps, which is 0.001 by
        /// default. For example, 1.0 and 1.0005 count as equal, while 1.0 and 1.002 do not.
        /// </summary>
        public static Boolean AlmostEqualTo(this double value1, double value2, double eps = 0.001)
        {
            return Math.Abs(value1 - value2) < eps;
        }
    }
}
