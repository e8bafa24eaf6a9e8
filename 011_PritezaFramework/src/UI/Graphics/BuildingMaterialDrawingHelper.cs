/*
 * Holds the catalogue of construction building materials and draws their hatches, solid fills and
 * preview pictures. A single lazily created instance fills the catalogue once with ten entries,
 * IDs 1 to 9 plus the no-material ID, each tied to a hatch kind. The default wall and mural
 * getters fetch an entry by the ID in the current user settings, then overwrite its colours,
 * contour line type and covering layer from the same settings. The construction DrawHatch sends
 * stud-wall hatches either to picture-based drawing or to a solid fill, and hands every other
 * hatch to the shape-based DrawHatch, which picks one pattern class per hatch kind.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI.Graphics
{
    public class BuildingMaterialDrawingHelper
    {
        /// <summary>
        /// Catalogue ID of the no-material entry. It is also the fallback for unknown stored IDs
        /// and the ID that maps to the blank preview bitmap.
        /// </summary>
        public const int MATERIAL_NONE_ID = 100;

        private static BuildingMaterialDrawingHelper _instance;

        private readonly BuildingMaterialCollection _buildingMaterials;

        /// <summary>
        /// Blank 100x100 bitmap used as the preview for the no-material entry and for unknown IDs;
        /// nothing in this class draws into it.
        /// </summary>
        private Bitmap _noneMaterialImage = new Bitmap(100, 100);

        /// <summary>
        /// The catalogue is filled here, so it is complete before Instance returns for the first
        /// time.
        /// </summary>
        private BuildingMaterialDrawingHelper()
        {
            _buildingMaterials = new BuildingMaterialCollection();
            InitBuildingMaterials();
        }

        public static BuildingMaterialDrawingHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BuildingMaterialDrawingHelper();
                }

                return _instance;
            }
        }

        /// <summary>
        /// These IDs must match the cases in GetBuildingMaterialPreviewImage, which picks the
        /// picture by ID rather than by hatch.
        /// </summary>
        private void InitBuildingMaterials()
        {
            _buildingMaterials.Add(new ConstructionBuildingMaterial(1, FrameworkStrings.BETON, Hatches.Hatch1));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(2, FrameworkStrings.BETON_REINFORCED, Hatches.Hatch2));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(3, FrameworkStrings.BRICK, Hatches.Hatch3));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(4, FrameworkStrings.GYPSUM_BLOCKS, Hatches.Hatch4));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(5, FrameworkStrings.SANDSTONE, Hatches.Hatch5));
            // The object initializers set only the hatch line angle on the entry's existing
            // parameters: 45 for cellular concrete and 120 for the wood skeleton. The other
            // entries keep whatever angle their parameters start with.
            _buildingMaterials.Add(new ConstructionBuildingMaterial(6, FrameworkStrings.CONCRETE_CELLULAR, Hatches.Hatch6)
            {
                HatchLineParameters = { Angle = 45 }
            });
            _buildingMaterials.Add(new ConstructionBuildingMaterial(7, FrameworkStrings.WOOD_SKELETON, Hatches.Hatch7)
            {
                HatchLineParameters = { Angle = 120 }
            });
            _buildingMaterials.Add(new ConstructionBuildingMaterial(8, FrameworkStrings.SINGLE_STUD_WALL, Hatches.SingleStud));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(9, FrameworkStrings.DOUBLE_LAYERED_WALL, Hatches.DoubleStud));
            _buildingMaterials.Add(new ConstructionBuildingMaterial(MATERIAL_NONE_ID, FrameworkStrings.NONE, Hatches.NoneHatch));
        }

        public BuildingMaterialCollection BuildingMaterials
        {
            get
            {
                return _buildingMaterials;
            }
        }

        public ConstructionBuildingMaterial GetDefaultMuralBuildingMaterial()
        {
            // A stored ID that is not in the list makes GetBuildingMaterialById return the
            // no-material entry.
            uint materialId = Get.PritezaSettings.CurrentUserSettings.MuralBuildingMaterialId;
            ConstructionBuildingMaterial material = GetBuildingMaterialById(materialId);

            // The hatch line colours, contour line type, solid colour and covering layer all come
            // from the mural settings and overwrite the catalogue values on the returned object.
            material.HatchLineParameters.LineColor = Get.PritezaSettings.CurrentUserSettings.MuralBuildingMaterialHatchedLineColor;
            material.HatchLineParameters.LineBackColor = Get.PritezaSettings.CurrentUserSettings.MuralBuildingMaterialHatchedLineBackColor;
            material.ContourLineType = LineDrawingHelper.Instance.GetDefaultMuralLineType();
            material.SolidColor = Get.PritezaSettings.CurrentUserSettings.MuralBuildingMaterialSolidColor;
            material.CoveringLayerProperties = GetDefaultMuralCoveringLayerProperties();
            return material;
        }

        /// <summary>
        /// Builds a new properties object on each call from the mural covering layer settings;
        /// Enabled follows the user's switch for murals.
        /// </summary>
        public CoveringLayerProperties GetDefaultMuralCoveringLayerProperties()
        {
            return new CoveringLayerProperties
            {
                LineColor = Get.PritezaSettings.CurrentUserSettings.MuralCoveringLayerLineColor,
                LineStyle = Get.PritezaSettings.CurrentUserSettings.MuralCoveringLayerLineStyle,
                Thickness = Get.PritezaSettings.CurrentUserSettings.MuralCoveringLayerThickness,
                Enabled = Get.PritezaSettings.CurrentUserSettings.EnabledCoveringLayerForMurals
            };
        }

        /// <summary>
        /// Same steps as the mural default, but reading the wall settings and the wall line type.
        /// </summary>
        public ConstructionBuildingMaterial GetDefaultWallBuildingMaterial()
        {
            uint materialId = Get.PritezaSettings.CurrentUserSettings.WallBuildingMaterialId;
            ConstructionBuildingMaterial material = GetBuildingMaterialById(materialId);

            material.HatchLineParameters.LineColor = Get.PritezaSettings.CurrentUserSettings.WallBuildingMaterialHatchedLineColor;
            material.HatchLineParameters.LineBackColor = Get.PritezaSettings.CurrentUserSettings.WallBuildingMaterialHatchedLineBackColor;
            material.ContourLineType = LineDrawingHelper.Instance.GetDefaultWallLineType();
            material.SolidColor = Get.PritezaSettings.CurrentUserSettings.WallBuildingMaterialSolidColor;
            material.CoveringLayerProperties = GetDefaultWallCoveringLayerProperties();
            return material;
        }

        public CoveringLayerProperties GetDefaultWallCoveringLayerProperties()
        {
            return new CoveringLayerProperties
            {
                LineColor = Get.PritezaSettings.CurrentUserSettings.WallCoveringLayerLineColor,
                LineStyle = Get.PritezaSettings.CurrentUserSettings.WallCoveringLayerLineStyle,
                Thickness = Get.PritezaSettings.CurrentUserSettings.WallCoveringLayerThickness,
                Enabled = Get.PritezaSettings.CurrentUserSettings.EnabledCoveringLayerForWalls
            };
        }

        /// <summary>
        /// Looks the ID up in the catalogue and returns the result of Copy() on the entry found;
        /// the default getters then restyle that result.
        /// </summary>
        private ConstructionBuildingMaterial GetBuildingMaterialById(uint materialId)
        {
            // Find returns null for an unknown ID, so the no-material entry is used instead.
            ConstructionBuildingMaterial material = BuildingMaterials.Find(m => m.Id == materialId)
                ?? BuildingMaterials.Find(m => m.Id == MATERIAL_NONE_ID);

            return material.Copy();
        }

        /// <summary>
        /// Picks a skin image by material ID. The default size is empty, which returns the image at
        /// its own size; any other size goes through ImageUtil.ResizeImage with its third argument
        /// set to true.
        /// </summary>
        public Image GetBuildingMaterialPreviewImage(ConstructionBuildingMaterial material, Size size = new Size())
        {
            Image wallImage;
            switch (material.Id)
            {
                case 1: // beton
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\Beton.png");
                    break;
                case 2: // beton
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\BetonReinforced.png");
                    break;
                case 3: // Klinker
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\Brick.png");
                    break;
                case 4:
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\Gypsum.png");
                    break;
                case 5: // Sandstein
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\Sandstone.png");
                    break;
                case 6: // Porenbeton
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\ConcreteCellular.png");
                    break;
                case 7: // Holzwand
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\WoodSkeleton.png");
                    break;
                case 8: // Trockenbau (einfach)
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\SingleStud.png");
                    break;
                case 9:// Trockenbau (doppelt)
                    wallImage = Get.SkinManager.GetImageById(@"ConstructionMaterial\DoubleStud.png");
                    break;
                case 100:
                    wallImage = _noneMaterialImage;
                    break;
                // An ID outside the catalogue returns the blank bitmap at once, unresized even
                // when a size is given. ID 100 returns the same bitmap but is resized when a size
                // is set.
                default:
                    return _noneMaterialImage;
            }
            
            return size.IsEmpty ? wallImage : ImageUtil.ResizeImage(wallImage, size, true);
        }

         /// <summary>
        /// Draw hatch for all building materials and trockenbau types
        /// </summary>
        /// <param name="graphic">drawing graphic</param>
        /// <param name="transform">transform to shape</param>
        /// <param name="construction">construction to draw hatch fon, use him building material and trockenbau type</param>
        /// <param name="shape">shape to draw hatch fon, please use combined shape of all faces</param>
        public void DrawHatch(Graphic2D graphic, AffineTransform transform, Construction construction, Shape shape, float hatchLineStep = -1)
        {
            // Only the two stud-wall hatches get special handling here. Every other hatch,
            // including NoneHatch, goes on to the shape overload.
            switch (construction.BuildingMaterial.Hatch)
            {
                case Hatches.DoubleStud:
                case Hatches.SingleStud:
                    // Picture-based stud drawing needs a level graphic and a construction outside
                    // the five excluded mural types. Example: a single-stud wall in a level view
                    // is drawn with the stud picture, while the same material on a column mural is
                    // filled with its solid colour.
                    if (graphic is LevelGraphic2D && IsTrockenbau(construction))
                    {
                        DrawTrockenbau(graphic, transform, construction, shape);
                        return;
                    }
                    // In print preview, DrawSolid flattens the fill colour's alpha over white.
                    DrawSolid(graphic, shape, construction.BuildingMaterial, graphic.PrintPreviewMode);
                    return;                                       
            }
            DrawHatch(graphic, transform, shape, construction.BuildingMaterial, hatchLineStep);
        }

        /// <summary>
        /// Returns false for geometry, column, roof corner, counter top and concept board murals,
        /// and true for every other construction, walls included.
        /// </summary>
        private bool IsTrockenbau(Construction construction)
        {
            if (construction is GeometryMural || construction is ColumnMural || construction is RoofCornerMural
                || construction is CounterTopMural || construction is ConceptBoardMural)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws the stud picture inside the shape through SketchHatch, passing a local frame and a
        /// local shape for the owner along with the view transform.
        /// </summary>
        private void DrawTrockenbau(Graphic2D graphic, AffineTransform transform, Construction owner, Shape shape)
        {
            string path;
            string imageName;

            // Any hatch other than the two stud kinds returns without drawing.
            switch (owner.BuildingMaterial.Hatch)
            {
                case Hatches.SingleStud:
                    path = FrameworkStrings.SINGLE_STUD_WALL;
                    imageName = @"ConstructionMaterial\SingleStud.png";
                    break;

                case Hatches.DoubleStud:
                    path = FrameworkStrings.DOUBLE_LAYERED_WALL;
                    imageName = @"ConstructionMaterial\DoubleStud.png";
                    break;

                default:
                    return;
            }

            if(String.IsNullOrEmpty(imageName))
            {
                return;
            }

            // The outline is converted to a GraphicsPath with the view transform applied, as in
            // the shape overload.
            GraphicsPath hatchedPath = Converter.Shape2GraphicsPath(shape, transform);

            AffineTransform shapeTransform = null;
            Shape localShape = null;

            var levelGraphic = graphic as LevelGraphic2D;
            if (levelGraphic != null)
            {
                // A wall's frame is built from its axis: a rotation by minus its global angle,
                // converted from degrees to radians, combined with a translation to the start knot
                // point. Example: a wall at 90 degrees gives a rotation of -π/2.
                if (owner is Wall)
                {
                    var wall = (Wall) owner;
                    Rectangle2D shpBounds = owner.Shape.GetBounds();
                    shapeTransform = AffineTransform.GetRotateInstance(-wall.GlobalAngle * System.Math.PI / 180.0);
                    shapeTransform.PreConcatenate(AffineTransform.GetTranslateInstance(wall.StartKnot.Point.X, wall.StartKnot.Point.Y));
                    // The local rectangle starts at the origin. Its length is the longer of the
                    // wall length and the front face length, and its height is the wall thickness.
                    localShape = new Rectangle2D(0, 0, System.Math.Max(wall.Length, wall.FrontFace.Length), wall.Thickness);
                }
                else
                {
                    // Other constructions supply their own 2D matrix and keep their shape as the
                    // local shape.
                    shapeTransform = owner.GetMatrix2D();
                    localShape = owner.Shape;
                }
            }
            else
            {
                // Non-level graphics draw nothing here; the construction DrawHatch only calls this
                // method for level graphics.
                return;
            }

            new SketchHatch(path, transform, hatchedPath, graphic, imageName, shapeTransform, localShape).DrawHatchedShape();
        }

        /// <summary>
        /// Draws the pattern that belongs to the material's hatch kind inside the shape.
        /// hatchLineStep, default -1, reaches only the dashed and dashed-solid patterns.
        /// </summary>
        public void DrawHatch(Graphic2D graphic, AffineTransform transform, Shape shape, ConstructionBuildingMaterial material, float hatchLineStep = -1)
        {
            GraphicsPath hatchedPath = Converter.Shape2GraphicsPath(shape, transform);

            Hatch hatchShape;
            switch (material.Hatch)
            {
                case Hatches.Hatch1:
                    // Patterns 1 to 7 take the material's hatch line parameters, so colours and
                    // angles set in the catalogue or by the default getters take effect here.
                    hatchShape = new HatchPatterns.DashedHatch(transform, hatchedPath, graphic, material.HatchLineParameters, hatchLineStep);
                    break;
                
                case Hatches.Hatch2:
                    hatchShape = new HatchPatterns.DashedSolidHatch(transform, hatchedPath, graphic, material.HatchLineParameters, hatchLineStep);
                    break;
                
                case Hatches.Hatch3:
                    hatchShape = new HatchPatterns.SolidHatch(transform, hatchedPath, graphic, material.HatchLineParameters);
                    break;
                
                case Hatches.Hatch4:
                    hatchShape = new HatchPatterns.CrossHatch(FrameworkStrings.GYPSUM_BLOCKS, transform, hatchedPath, graphic, material.HatchLineParameters);
                    break;
                
                case Hatches.Hatch5:
                    hatchShape = new HatchPatterns.SolidHatch(FrameworkStrings.SANDSTONE, transform, hatchedPath, graphic, material.HatchLineParameters, 4);
                    break;
                
                case Hatches.Hatch6:
                    hatchShape = new HatchPatterns.CrossHatch(FrameworkStrings.CONCRETE_CELLULAR, transform, hatchedPath, graphic, material.HatchLineParameters);
                    break;
                
                case Hatches.Hatch7:
                    hatchShape = new HatchPatterns.AlternatingHatch(FrameworkStrings.WOOD_SKELETON, transform, hatchedPath, graphic, material.HatchLineParameters);
                    break;

                case Hatches.SingleStud:
                    // Stud hatches reached through this overload get no local frame or local
                    // shape, unlike in DrawTrockenbau.
                    hatchShape = new SketchHatch(FrameworkStrings.SINGLE_STUD_WALL,
                        transform, hatchedPath, graphic, @"ConstructionMaterial\SingleStud.png", null, null);
                    break;
                case Hatches.DoubleStud:
                    hatchShape = new SketchHatch(FrameworkStrings.DOUBLE_LAYERED_WALL,
                        transform, hatchedPath, graphic, @"ConstructionMaterial\DoubleStud.png", null, null);
                    break;
                case Hatches.NoneHatch: //doesn't draw any hatches
                    return;
                
                // Hatch kinds without a case fall back to the same dashed pattern as Hatch1.
                default:
                    hatchShape = new HatchPatterns.DashedHatch(transform, hatchedPath, graphic, material.HatchLineParameters, hatchLineStep);
                    break;
            }

            hatchShape.DrawHatchedShape();
        }

        /// <summary>
        /// Fills the shape with the material's solid colour; the brush is disposed once the fill
        /// returns.
        /// </summary>
        public void DrawSolid(Graphic2D graphic, Shape shape, ConstructionBuildingMaterial material, bool printPreviewMode)
        {
            var color = material.SolidColor;
            if (printPreviewMode)
            {
                color = RemoveAlpha(material.SolidColor, Color.White);
            }

            using (Brush brush = new SolidBrush(color))
            {
                graphic.DrawShape(shape, brush);
            } 
        }

        /// <summary>
        /// Blends a translucent colour over a background and returns the opaque result; a fully
        /// opaque colour comes back unchanged.
        /// </summary>
        public Color RemoveAlpha(Color foreground, Color background)
        {
            if (foreground.A == 255)
            {
                return foreground;
            }

            double alp_x = (double)foreground.A / 255;
            double alp_y = 1 - alp_x;

            // Each channel is foreground × alpha + background × (1 − alpha), truncated by the byte
            // cast. Example: red 200 at alpha 128 over white gives 200 × 0.502 + 255 × 0.498 ≈
            // 227.4, which becomes 227.
            return Color.FromArgb(255,
                                  (int)(byte)(foreground.R * alp_x + background.R * alp_y),
                                  (int)(byte)(foreground.G * alp_x + background.G * alp_y),
                                  (int)(byte)(foreground.B * alp_x + background.B * alp_y));
        }
    }
}
