using System.Collections.Generic;
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;

namespace FrontShapes
{
    /// <summary>
    /// Base of the door fronts built from a basic front shape: reads the shape's attributes by the
    /// names in AttrNameDict and names the material slots a front can fill.
    /// </summary>
    abstract class DoorFrontShapeBuilder : FrontShapes.FrontShapeBuilder
    {
        protected const string default_body_material = "default_body_material";
        protected const string glass_material = "glass_material";
        protected const string frame_material = "frame_material";
        protected const string back_left_material = "back_left_material";
        protected const string back_right_material = "back_right_material";

        /// <summary>
        /// Attribute names of a front shape. The frame widths and the panel depth are the keys
        /// written by the front variations (FrontShapeParameters); the others are read under their
        /// own names.
        /// </summary>
        protected static class AttrNameDict
        {
            public static readonly string LEFT_FRAME = FrontShapeParameters.WIDTH_AT_LEFT.ToString();
            public static readonly string RIGHT_FRAME = FrontShapeParameters.WIDTH_AT_RIGHT.ToString();
            public static readonly string DOWN_FRAME = FrontShapeParameters.WIDTH_AT_BOTTOM.ToString();
            public static readonly string UP_FRAME = FrontShapeParameters.WIDTH_AT_TOP.ToString();
            public static readonly string THICKNESS = FrontShapeParameters.PANEL_DEPTH.ToString();
            public const string ED = "ED";
            public const string H_THICKNESS = "H_THICKNESS";
            public const string V_THICKNESS = "V_THICKNESS";
            public const string DISTANCE_BETWEEN_PLATES = "DISTANCE_BETWEEN_PLATES";
            public const string CLEARANCE_BOTTOM = "CLEARANCE_BOTTOM";
            public const string OFFSET_HEIGHT = "OFFSET_HEIGHT";
            public const string LEFT_OPENING_SIDE = "LEFT_OPENING_SIDE";
            public const string RIGHT_OPENING_SIDE = "RIGHT_OPENING_SIDE";
            public const string CELL_COUNT_X = "CELL_COUNT_X";
            public const string CELL_COUNT_Y = "CELL_COUNT_Y";
            public const string CELL_SPACE_X = "CELL_SPACE_X";
            public const string CELL_SPACE_Y = "CELL_SPACE_Y";
            public const string CELL_WIDTH = "CELL_WIDTH";
            public const string CELL_HEIGHT = "CELL_HEIGHT";
        }

        /// <summary>
        /// The attribute as a number, or defaultValue when the shape does not have it or its text
        /// is not a number.
        /// </summary>
        protected static double getDoorAttributeValue(IDMFrontShape frontShape, string name, double defaultValue)
        {
            string value;
            if (!frontShape.Parameters.TryGetValue(name, out value))
            {
                return defaultValue;
            }
            double result;
            return double.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
