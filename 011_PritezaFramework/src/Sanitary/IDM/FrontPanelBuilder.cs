/*
 * Builds the 3D front panel for a cabinet cell by filling an IDMFrontShape with a basic shape id
 * and string parameters and passing it to FrontShapeBuilderRegistry, and computes the rotation
 * that animates a door opening. BuildFrontPanel turns a corner point, width and thickness into
 * back and front segments, then picks the shape from the cell type. Cell types it does not match
 * go to a lookup of the object's selected program variation in the manufacturer database, and a
 * plain A1 shape is the last fallback. The public GetFrontVariation methods build the framed
 * shapes that lookup uses.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Sani;


namespace Priteza.Framework.Sanitary.IDM
{
    internal class FrontPanelBuilder
    {
        /// <summary>
        /// Default border width for the A15 and A3 panels.
        /// </summary>
        private const int FRONT_9_PANEL = 70;
        private const int FRONT_20_PANEL = 178;

        /// <summary>
        /// Top widths for the tapered A27 panel in BuildFrontNKCPanel; FRONT_20_PANEL is its bottom
        /// width.
        /// </summary>
        private const int FRONT_46_21_FRIDGE_PANEL = 142;
        private const int FRONT_46_21_FREEZER_PANEL = 287;

        private const int FRONT_46_39_FRIDGE_PANEL = 287;

        private const int NKC_HEIGHT_MEDIUM = 700;
        private const int NKC_HEIGHT_TALL = 900;

        /// <summary>
        /// Frame width and panel depth used by the variation lookup for most program styles; S13
        /// uses a 60 frame instead, and N15 and L24 pass depths of 2 and 7.
        /// </summary>
        private const int DEFAULT_FRAME_WIDTH = 80;
        private const int DEFAULT_PANEL_DEPTH = 5;



        /// <summary>
        /// Back runs from pZero along +X for width, and front is the same segment moved
        /// plateThickness along +Y. For example, pZero (0, 0), width 600 and thickness 19 give back
        /// (0, 0)-(600, 0) and front (0, 19)-(600, 19).
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D BuildFrontPanel(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject, IDMFrontCellTypes cellType, Priteza.Geom2D.Point2D pZero, double width,
            double cellHeight, double plateThickness, IDMMaterialData frontMat, double panelSize = FRONT_9_PANEL)
        {
            var back = new Priteza.Geom2D.Segment2D(pZero, pZero + width * Vector2D.OrtX);
            var front = new Priteza.Geom2D.Segment2D(back.P1 + plateThickness * Vector2D.OrtY, back.P2 + plateThickness * Vector2D.OrtY);

            return BuildFrontPanel(idmObject, cellType, back, front, cellHeight, frontMat, panelSize);
        }

        public static Priteza.Geom3D.Objects3d.Object3D BuildFrontPanel(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject, IDMFrontCellTypes cellType, Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, double cellHeight, IDMMaterialData frontMat, double panelSize = FRONT_9_PANEL)
        {

            // Order matters here. Doors, the raw types 2 and 3, and Glass_Doors2 get the bordered
            // A15 panel; Glass_Doors3 and None get the A3 panel; Glass_Doors_Horizontal gets the
            // tapered panel chosen from the object's BaseType. These all return before the
            // variation lookup, so a selected program style never changes them.
            if (cellType == IDMFrontCellTypes.Doors ||
                cellType == (IDMFrontCellTypes)2 ||
                cellType == (IDMFrontCellTypes)3 ||
                cellType == IDMFrontCellTypes.Glass_Doors2)
                return BuildCellPanel(back, front, frontMat, cellHeight, panelSize);
            else if (cellType == IDMFrontCellTypes.Glass_Doors3)
                return BuildFront46_21FridgePanel(back, front, frontMat, cellHeight, panelSize);
            else if (cellType == IDMFrontCellTypes.Glass_Doors_Horizontal)
                return BuildFrontNKCPanel(idmObject.BaseType, back, front, frontMat, cellHeight);
            else if (cellType == IDMFrontCellTypes.None)
                return BuildFront46_21FridgePanel(back, front, frontMat, cellHeight, panelSize);


            // Null means no style applied, and the plain A1 shape is built instead.
            Priteza.Geom3D.Objects3d.Object3D stylePanel = BuildFront46_39Panel(idmObject, cellType, back, front, cellHeight, frontMat);
            if (stylePanel != null)
                return stylePanel;


            return BuildDefaultFrontPartShape(back, front, cellHeight, frontMat);
        }

        internal static Priteza.Geom3D.Objects3d.Object3D BuildDefaultFrontPartShape(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front,
            double height, IDMMaterialData frontMat)
        {
            // A1 with glass off and no parameters added.
            Priteza.Datamodel.IDM.IDMFrontShape idmFrontShape = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A1",
                GLASS = 0,
            };
            return FrontShapes.FrontShapeBuilderRegistry.Instance.BuildFrontPartShape("", back, front, height, idmFrontShape, frontMat);
        }

        /// <summary>
        /// Returns null at each missing prerequisite so the caller can fall back: no selection
        /// under feature key 1, a cell type outside the basic shape categories, or no database info
        /// on the product group's series.
        /// </summary>
        private static Priteza.Geom3D.Objects3d.Object3D BuildFront46_39Panel(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject, IDMFrontCellTypes cellType, Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front,
            double height, IDMMaterialData frontMat)
        {
            var v = new
            {
                programOptionKey = ""
            };

            uint feature_Type_Key = 1;

            if (!idmObject.SelectedVariationIDs.ContainsKey(feature_Type_Key.ToString()))
                return null;

            if (!IsFrontTypeOfBasicShape(cellType))
                return null;

            var manufacturerDb = idmObject.ProductGroup?.Series?.DatabaseInfo;
            if (manufacturerDb == null)
                return null;

            var db = IDMDbManager.Instance.GetManufacturerDBManager(manufacturerDb);
            // MapFeatures is read only after this call, so the variation data is loaded before the
            // feature lookup.
            db.ReadVariationsDataIfNecessary();


            v = new
            {
                programOptionKey = idmObject.SelectedVariationIDs[feature_Type_Key.ToString()]
            };

            string onwerProgramShapeId = "";
            if (db.MapFeatures.ContainsKey(feature_Type_Key))
            {
                IDMFeature feature = db.MapFeatures[feature_Type_Key];
                // Takes the first option of feature 1 whose key equals the selected option and
                // reads its style's shape id; any null link along the way yields null rather than
                // throwing.
                onwerProgramShapeId = feature?.Options?.Where(o => o.OptionKey == v.programOptionKey).FirstOrDefault()?.Style?.BASIC_FRONT_SHAPE_ID;
            }

            // When the database yields no shape id and the manufacturer check passes, the selected
            // option key itself is taken as the shape id.
            if (string.IsNullOrEmpty(onwerProgramShapeId))
                if (manufacturerDb.Is_BURGER_ManufacturerDB())
                    onwerProgramShapeId = v.programOptionKey;


            Priteza.Datamodel.IDM.IDMFrontShape front_variation = null;


            // Maps program style ids to shapes: S13 to A5 with a 60 frame; N15 and A16 to A16 with
            // depth 2; M14 and A15 to A15; M19 to A16; L24 and A5 to A5 with depth 7 and a cutout.
            // Any other id, the empty string included, leaves the variation null, and the method
            // returns null.
            if (onwerProgramShapeId == "S13")
            {
                front_variation = GetFrontVariationS13(60, DEFAULT_PANEL_DEPTH);
            }
            else if (onwerProgramShapeId == "N15" || onwerProgramShapeId == "A16")
            {
                front_variation = GetFrontVariationN15(DEFAULT_FRAME_WIDTH, 2);
            }
            else if (onwerProgramShapeId == "M14" || onwerProgramShapeId == "A15")
            {
                front_variation = GetFrontVariationM14(DEFAULT_FRAME_WIDTH, DEFAULT_PANEL_DEPTH);
            }
            else if (onwerProgramShapeId == "M19")
            {
                front_variation = GetFrontVariationM19(DEFAULT_FRAME_WIDTH, DEFAULT_PANEL_DEPTH);
            }
            else if (onwerProgramShapeId == "L24" || onwerProgramShapeId == "A5")
            {
                front_variation = GetFrontVariationL24(DEFAULT_FRAME_WIDTH, 7);
            }

            if (front_variation != null)
                return FrontShapes.FrontShapeBuilderRegistry.Instance.BuildFrontPartShape("", back, front, height, front_variation, frontMat);
          
               

            return null;
        }

        /// <summary>
        /// Accepts a cell type whose category from GetFrontCellCategoryType is Doors, Drawers,
        /// Pull_Outs or Flap_Doors, and also the exact types None and Fixed_Blinds, whose category
        /// is not checked.
        /// </summary>
        private static bool IsFrontTypeOfBasicShape(Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMFrontCellTypes cellType)
        {
            IDMFrontCellTypes categoryType = IDMFrontCell.GetFrontCellCategoryType((int)cellType);

            if (categoryType == IDMFrontCellTypes.Doors)
                return true;

            if (categoryType == IDMFrontCellTypes.Drawers)
                return true;

            if (categoryType == IDMFrontCellTypes.Pull_Outs)
                return true;

            if (categoryType == IDMFrontCellTypes.Flap_Doors)
                return true;

            if (cellType == IDMFrontCellTypes.None || cellType == IDMFrontCellTypes.Fixed_Blinds)
                return true;

            return false;
        }


        /// <summary>
        /// Builds the glass A27 panel with different bottom and top widths. Bottom is 178, and top
        /// depends on height: below 700 gives 142, while 700 up to 900 and anything from 900 up
        /// both give 287. Height 800 gives top 287 and bottom 178; for a base cabinet the two swap
        /// to top 178 and bottom 287.
        /// </summary>
        private static Priteza.Geom3D.Objects3d.Object3D BuildFrontNKCPanel(IDMTypeKeys idmTypeKey, Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front,
           IDMMaterialData frontMat, double height)
        {
            int topWidth = FRONT_46_21_FRIDGE_PANEL;
            int bottomWidth = FRONT_20_PANEL;
            

            if (height >= 700 && height < 900)
            {
                topWidth = FRONT_46_21_FREEZER_PANEL;
            }
            else if (height >= 900)
            {
                topWidth = FRONT_46_39_FRIDGE_PANEL;
            }

            if (idmTypeKey == IDMTypeKeys.BaseCabinet)
            {
                var swappedWidth = topWidth;
                topWidth = bottomWidth;
                bottomWidth = swappedWidth;
            }

            Priteza.Datamodel.IDM.IDMFrontShape idmFrontShape = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A27",
                GLASS = 1,
            };

            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), bottomWidth.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_TOP.ToString(), topWidth.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.PANEL_DEPTH.ToString(), "1");
            idmFrontShape.Parameters.Add(FrontShapeParameters.SHAPE_SYMMETRICAL.ToString(), "0");

            return FrontShapes.FrontShapeBuilderRegistry.Instance.BuildFrontPartShape("", back, front, height, idmFrontShape, frontMat);
        }


        /// <summary>
        /// Glass A15 panel with the same border panelSize on all four sides, a panel depth of 1 and
        /// a cell border depth of 0.05; with the default panelSize every border is 70.
        /// </summary>
        private static Priteza.Geom3D.Objects3d.Object3D BuildCellPanel(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, IDMMaterialData frontMat, double height,
            double panelSize = FRONT_9_PANEL)
        {
            Priteza.Datamodel.IDM.IDMFrontShape idmFrontShape = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A15",
                GLASS = 1,
            };

            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_LEFT.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_TOP.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.PANEL_DEPTH.ToString(), "1");
            idmFrontShape.Parameters.Add(FrontShapeParameters.CELL_BORDER_DEPTH.ToString(), "0.05");

            return FrontShapes.FrontShapeBuilderRegistry.Instance.BuildFrontPartShape("", back, front, height, idmFrontShape, frontMat);
        }

        /// <summary>
        /// Glass A3 panel with four equal borders of panelSize and no depth parameters, used for
        /// Glass_Doors3 and None cells.
        /// </summary>
        private static Priteza.Geom3D.Objects3d.Object3D BuildFront46_21FridgePanel(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, IDMMaterialData frontMat, double height,
           double panelSize = FRONT_9_PANEL)
        {
            Priteza.Datamodel.IDM.IDMFrontShape idmFrontShape = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A3",
                GLASS = 1,
            };

            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_LEFT.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), panelSize.ToString());
            idmFrontShape.Parameters.Add(FrontShapeParameters.WIDTH_AT_TOP.ToString(), panelSize.ToString());

            return FrontShapes.FrontShapeBuilderRegistry.Instance.BuildFrontPartShape("", back, front, height, idmFrontShape, frontMat);
        }

     

        #region Animations
        /// <summary>
        /// Pivot and axis come from the handle side; angle is in radians, π/2 by default. Any
        /// position other than Right, Bottom or Top pivots at the far end, cellLocation +
        /// (cellWidth - plateThickness) * direction, about +Z. Right pivots plateThickness along
        /// direction about -Z; Bottom pivots at the cell's top about -direction; Top pivots
        /// plateThickness above cellLocation about direction. With origin, width 600, thickness 19
        /// and direction +X, the default gives pivot (581, 0, 0) and Right gives (19, 0, 0).
        /// </summary>
        public static AnimationProperties GetDoorAnimation(uint id, Point3D cellLocation, double cellWidth, double cellHeight,
            int handlePosition, double plateThickness, Vector3D direction, double angle = Math.PI / 2.0)
        {
            IDMHandlePositionTypes handlePos = IDMHandlesBuilder.GetHandlePositionType(handlePosition);

            Point3D loc = cellLocation + (cellWidth - plateThickness) * direction;
            Vector3D dir = Vector3D.OrtZ;


            if (handlePos == IDMHandlePositionTypes.Right)
            {
                dir = -Vector3D.OrtZ;
                loc = cellLocation + plateThickness * direction;
            }
            else if (handlePos == IDMHandlePositionTypes.Bottom)
            {
                loc = cellLocation + cellHeight * Vector3D.OrtZ;
                dir = -direction;
            }
            else if (handlePos == IDMHandlePositionTypes.Top)
            {
                loc = cellLocation + plateThickness * Vector3D.OrtZ;
                dir = direction;
            }

            AnimationProperties doorAnimation = new AnimationProperties(id,
                loc.X, loc.Y, loc.Z,
                dir.X, dir.Y, dir.Z,
               AnimationTypes.Rotation, angle, 0);

            return doorAnimation;
        }

        /// <summary>
        /// Same pivots and axes as the handle overload, but chosen by the hinge side, so Right,
        /// Bottom and Top name where the hinges sit.
        /// </summary>
        public static AnimationProperties GetDoorAnimation(uint id, Point3D cellLocation, double cellWidth, double cellHeight,
            IDMHingesPositionTypes hingesPositionType, double plateThickness, Priteza.Geom3D.Vector3D direction, double angle = Math.PI / 2.0)
        {

            Point3D loc = cellLocation + (cellWidth - plateThickness) * direction;
            Vector3D dir = Vector3D.OrtZ;


            if (hingesPositionType == IDMHingesPositionTypes.Right)
            {
                dir = -Vector3D.OrtZ;
                loc = cellLocation + plateThickness * direction;
            }
            else if (hingesPositionType == IDMHingesPositionTypes.Bottom)
            {
                loc = cellLocation + cellHeight * Vector3D.OrtZ;
                dir = -direction;
                // A bottom hinge always opens 135 degrees, 135 / (180 / π) ≈ 2.356 radians,
                // replacing the angle the caller passed.
                angle = 135 / (180 / Math.PI);
            }
            else if (hingesPositionType == IDMHingesPositionTypes.Top)
            {
                loc = cellLocation + plateThickness * Vector3D.OrtZ;
                dir = direction;
            }

            AnimationProperties doorAnimation = new AnimationProperties(id,
                loc.X, loc.Y, loc.Z,
                dir.X, dir.Y, dir.Z,
               AnimationTypes.Rotation, angle, 0);

            return doorAnimation;
        }

        #endregion

        #region Inox End Panels Section
        
        /// <summary>
        /// S13 style: A5 without glass, four equal frame widths, the given panel depth, and every
        /// cutout parameter and the glass option set to 0.
        /// </summary>
        public static Priteza.Datamodel.IDM.IDMFrontShape GetFrontVariationS13(double frameWidth, double depth)
        {
            Priteza.Datamodel.IDM.IDMFrontShape front_variation = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A5",
                GLASS = 0,

                Parameters =
                {
                    {FrontShapeParameters.WIDTH_AT_LEFT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_TOP.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.PANEL_DEPTH.ToString(), depth.ToString() },
                    { FrontShapeParameters.CUTOUT_WIDTH.ToString(),  "0" },
                    { FrontShapeParameters.CUTOUT_DEPTH.ToString(),  "0" },
                    { FrontShapeParameters.CUTOUT_INDENT.ToString(), "0" },
                    { FrontShapeParameters.CUTOUT_ROUND_RADIUS.ToString(), "0" },
                    { FrontShapeParameters.CUTOUT_LOCATION.ToString(), "0" },
                    { FrontShapeParameters.GLASS_OPTION.ToString(), "0" },
                    { FrontShapeParameters.SHAPE_SYMMETRICAL.ToString(), "0" }
                },
            };

            return front_variation;
        }

        /// <summary>
        /// M19 style: A16 with four equal frame widths and the panel, frame profile, round, hinge
        /// and fill depths all set to depth; the variation lookup passes 80 and 5.
        /// </summary>
        public static Priteza.Datamodel.IDM.IDMFrontShape GetFrontVariationM19(double frameWidth, double depth)
        {
            Priteza.Datamodel.IDM.IDMFrontShape front_variation = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A16",
                GLASS = 0,

                Parameters =
                {
                    {FrontShapeParameters.WIDTH_AT_LEFT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_TOP.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.PANEL_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_PROFILE_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_PROFILE_ROUND_DEPEPT.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_HINGE_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FILL_PANEL_DEPTH.ToString(), depth.ToString()}

                },
            };

            return front_variation;
        }

        /// <summary>
        /// L24 style: A5 like S13 but with a cutout of depth 2 indented 50 and glass option 1; the
        /// cutout width stays 0.
        /// </summary>
        public static Priteza.Datamodel.IDM.IDMFrontShape GetFrontVariationL24(double frameWidth, double depth)
        {
            Priteza.Datamodel.IDM.IDMFrontShape front_variation = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A5",
                GLASS = 0,
            };
            double cutoutDepth = 2;
            double cutoutIndent = 50;

            front_variation.Parameters.Add(FrontShapeParameters.WIDTH_AT_LEFT.ToString(), frameWidth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), frameWidth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), frameWidth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.WIDTH_AT_TOP.ToString(), frameWidth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.PANEL_DEPTH.ToString(), depth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.CUTOUT_WIDTH.ToString(),  "0");
            front_variation.Parameters.Add(FrontShapeParameters.CUTOUT_DEPTH.ToString(),  cutoutDepth.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.CUTOUT_INDENT.ToString(), cutoutIndent.ToString());
            front_variation.Parameters.Add(FrontShapeParameters.CUTOUT_ROUND_RADIUS.ToString(), "0");
            front_variation.Parameters.Add(FrontShapeParameters.CUTOUT_LOCATION.ToString(), "0");
            front_variation.Parameters.Add(FrontShapeParameters.GLASS_OPTION.ToString(), "1");
            front_variation.Parameters.Add(FrontShapeParameters.SHAPE_SYMMETRICAL.ToString(), "0");

           
            return front_variation;
        }

     

        /// <summary>
        /// N15 style: the same A16 layout as M19, except that the fill panel depth is always 1
        /// whatever depth is; the lookup passes 80 and 2.
        /// </summary>
        public static Priteza.Datamodel.IDM.IDMFrontShape GetFrontVariationN15(double frameWidth, double depth)
        {
            Priteza.Datamodel.IDM.IDMFrontShape front_variation = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A16",
                GLASS = 0,

                Parameters =
                {
                    {FrontShapeParameters.WIDTH_AT_LEFT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_TOP.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.PANEL_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_PROFILE_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_PROFILE_ROUND_DEPEPT.ToString(), depth.ToString() },
                    {FrontShapeParameters.FRAME_HINGE_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.FILL_PANEL_DEPTH.ToString(), 1.ToString()}

                },
            };

            return front_variation;
        }

        /// <summary>
        /// M14 style: A15 with four equal frame widths, the given panel depth and a cell border
        /// depth of 0.1, twice the 0.05 that BuildCellPanel uses.
        /// </summary>
        public static Priteza.Datamodel.IDM.IDMFrontShape GetFrontVariationM14(double frameWidth, double depth)
        {
            Priteza.Datamodel.IDM.IDMFrontShape front_variation = new Priteza.Datamodel.IDM.IDMFrontShape
            {
                BASIC_FRONT_SHAPE_ID = "A15",
                GLASS = 0,

                Parameters =
                {
                    {FrontShapeParameters.WIDTH_AT_LEFT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_RIGHT.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_BOTTOM.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.WIDTH_AT_TOP.ToString(), frameWidth.ToString() },
                    {FrontShapeParameters.PANEL_DEPTH.ToString(), depth.ToString() },
                    {FrontShapeParameters.CELL_BORDER_DEPTH.ToString(), "0.1" },

                },
            };

            return front_variation;
        }

      
        #endregion
    }
}
