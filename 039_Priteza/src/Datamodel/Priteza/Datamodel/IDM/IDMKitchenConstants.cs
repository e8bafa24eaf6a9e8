/*
 * Fixed kitchen layout measurements for worktop, plinth, wall and base cabinets, plates, glass
 * shelves, roller shutters and built-in handles, mixing double and int types; as const fields,
 * their values are compiled into every caller.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    public class IDMKitchenConstants
    {
        public const double WorktopHeight = 39;
        public const double WorktopMarginBack = 0;
        public const double WorktopMarginFront = 45;

        public const double PlinthBlinMarginFront = 48;
        public const double DefaultPlinthBlinHeight = 100;
 
        public const double MarginFromWallCabinetToBaseCabinet = 559;
        public const double DefaultMountingHeightOfWallCabinet = 1494;
        public const double BaseCabinetWallDistance = 0;

        public const int PlateThickness = 16;
        public const int GlassShelfThickness = 6;

        public const int RollerShutterThickness = 5;

        public const double BaseCabinetMaxHeightForWorktop = 1200;

        public const int BuiltInHandleDepth = 23;
    }
}
