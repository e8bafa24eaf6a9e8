/*
 * Turns the front layout of a carcase into 3D solids and supplies shared shape and extrusion
 * helpers. GetFrontCellHeightOffsets reads the first front division's definition string into a
 * list of (bottom offset, height, cell type, cell index) tuples plus the index of the variable
 * cell. BuildFront takes that list, subtracts each cell's handle cut-out from a rectangle and
 * extrudes the result with caps and texture mapping. Most other builders here turn a 2D area into
 * a textured solid through GetGeometry and set its placement with a translation matrix. Small
 * predicates, placeholder cubes, drawer carcases, shelves and side panels complete the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Util;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Sanitary.IDM
{
    public abstract partial class IDMCarcaseBasicShape
    {
        /// <summary>
        /// Returns one tuple per front cell, as (distance from the bottom, cell height, front type,
        /// cell index), in the order the definition lists them; a null division or definition gives
        /// an empty list and 0.
        /// </summary>
        protected (List<(double, double, IDMFrontCellTypes, int)>, int) GetFrontCellHeightOffsets(IDMFrontDivisions frontDivisions, double height)
        {
            List<(double, double, IDMFrontCellTypes, int)> heightOffsets = new List<(double, double, IDMFrontCellTypes, int)>();

            // Only the first division of the first front group is read; any further groups or
            // divisions are ignored.
            IDMFrontDivision fd = frontDivisions?.FRONT_GROUP.FirstOrDefault()?.FRONT_DIVISION.FirstOrDefault();
            if (fd == null)
                return (heightOffsets, 0);

            if (fd.FRONT_DIVISION_DEF == null)
                return (heightOffsets, 0);

            // Parts are separated by 'Z'; a leading, trailing or doubled 'Z' leaves empty parts,
            // which the loop below removes.
            List<string> strDivParts = fd.FRONT_DIVISION_DEF.Split('Z').ToList();

            double heightOffset = 0;
            int variableCell = 0;

            //Clean Array whit empty strings
            for (int i = strDivParts.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(strDivParts[i]))
                    strDivParts.RemoveAt(i);
            }

            for (int idx = 0; idx < strDivParts.Count; idx++)
            {
                string tempDivPart = strDivParts[idx];
                // The height is the run of leading digits; a part that starts with any other
                // character is skipped and does not advance heightOffset.
                string cutHeightString = new string(tempDivPart.TakeWhile(char.IsDigit).ToArray());

                if (!string.IsNullOrEmpty(cutHeightString))
                {
                    double cutHeight = 0;
                    Double.TryParse(cutHeightString, out cutHeight);

                    // A part whose position has no matching entry in FRONT_CELL is skipped and
                    // adds nothing to heightOffset.
                    if (fd.FRONT_CELL.Count > idx)
                    {
                        int idxTemp = idx;

                        // The cell reference starts right after the number's digits; a '[' there
                        // means the part names its cell explicitly as "height[n]".
                        int cellOffset = cutHeight.ToString().Length;
                        if (cellOffset < tempDivPart.Length && tempDivPart[cellOffset] == '[')
                        {
                            // Takes the text between '[' and the part's last character and turns
                            // that 1-based cell number into a 0-based index; variableCell keeps
                            // the index from the last bracketed part that reaches this line.
                            idxTemp = Convert.ToInt32(tempDivPart.Substring(cellOffset + 1, tempDivPart.Length - cellOffset - 2)) - 1;
                            variableCell = idxTemp;
                        }

                        if (idxTemp < fd.FRONT_CELL.Count && IsFront(fd.FRONT_CELL[idxTemp].FRONT_TYPE))
                        {
                            // The last part is anchored to the top edge, height - cutHeight,
                            // rather than stacked on the running sum, so rounding in the earlier
                            // heights cannot shift it.
                            if (idx == strDivParts.Count - 1)
                            {
                                heightOffset = height - cutHeight;
                            }
                            IDMFrontCellTypes FrontType = (IDMFrontCellTypes)fd.FRONT_CELL[idxTemp].FRONT_TYPE;
                            heightOffsets.Add((heightOffset, cutHeight, FrontType, idxTemp));
                        }
                        // The offset advances for non-front cells too, so the front cells after
                        // them keep their real positions.
                        heightOffset += cutHeight;

                    }
                }

            }
            // Example with height 720, definition "200Z300[2]Z150" and three front cells: it
            // yields (0,200,…,0), (200,300,…,1) and (570,150,…,2), and the variable cell is 1.
            return (heightOffsets, variableCell);
        }

        /// <summary>
        /// True for cells that close the carcase at the front (doors, drawers, pull-outs, flaps,
        /// blinds, shutters, recess and inside handle cells); open compartments, shelves and
        /// unknown numbers are no fronts.
        /// </summary>
        protected bool IsFront(int frontType)
        {
            IDMFrontCellTypes category = IDMFrontCell.GetFrontCellCategoryType(frontType);
            return category != IDMFrontCellTypes.None &&
                   category != IDMFrontCellTypes.Open_Compartment__Compartment_recess &&
                   category != IDMFrontCellTypes.Shelves;
        }

        /// <summary>
        /// Gets the cut-out that a front cell leaves in the side image: the solid ribbed handle
        /// profile of an inside handle cell (its rib as high as the cell), with the profile depth
        /// and the flange size by which it reaches below the cell. Other cells give no geometry.
        /// </summary>
        protected (Shape geometry, double dimension, double offset) GetTemplateShape(IDMFrontCellTypes cellType, double cellHeight, bool attachToTopEdge)
        {
            var template = BuilderRibbedHandlePath(cellType, cellHeight, attachToTopEdge);
            // The handle path's height becomes the horizontal inset from the right edge, and its
            // middle height becomes the vertical shift that BuildFront subtracts from the cell
            // offset.
            return (template.Path, template.height, template.middleHeight);
        }
        /// <summary>
        /// Same as the overload below, with the panel plane's first axis along Vector3D.OrtY.
        /// </summary>
        protected Object3D BuildFront(Point3D p0, double thickness, double imagelength, double imageheight,
                                    IDMMaterialData material, List<(double, double, IDMFrontCellTypes, int)> heightOffsets, int variableCell)
        {
            return BuildFront(p0, thickness, imagelength, imageheight, material, heightOffsets, Vector3D.OrtY, variableCell);
        }
        /// <summary>
        /// Starts from an imagelength × imageheight rectangle, cuts each cell's handle template out
        /// of it, then extrudes the remaining area by thickness in the plane spanned by dbldir and
        /// OrtZ and caps both ends.
        /// </summary>
        protected Object3D BuildFront(Point3D p0, double thickness, double imagelength, double imageheight,
                                    IDMMaterialData material, List<(double, double, IDMFrontCellTypes, int)> heightOffsets, Vector3D dbldir, int variableCell)
        {
            Priteza.Geom2D.Shapes.Area shapeArea = new Priteza.Geom2D.Shapes.Area(new Rectangle2D(0, 0, imagelength, imageheight));

            foreach (var cellHeightInfo in heightOffsets)
            {
                // The template for the variable cell is attached at the top edge. variableCell is
                // 0 when the definition has no bracket, so the cell with index 0 is treated as
                // variable.
                var templates = GetTemplateShape(cellHeightInfo.Item3, cellHeightInfo.Item2, (variableCell == cellHeightInfo.Item4));
                if (templates.geometry != null)
                {
                    // Shifts the template so it ends at the right edge, imagelength - dimension,
                    // and sits at the cell's bottom offset minus the template offset.
                    Shape transform = AffineTransform.GetTranslateInstance(imagelength - templates.dimension, cellHeightInfo.Item1 - templates.offset).CreateTransformedShape(templates.geometry);
                    shapeArea.Subtract(new Priteza.Geom2D.Shapes.Area(transform));
                }
            }

            // A new Area copy of the cut rectangle goes to the extruder and to each cap maker, so
            // no call gets a shape another call has already used.
            ExtrudeMaker exMaker = new ExtrudeMaker(new Plane(p0, dbldir, Vector3D.OrtZ, false), 0, thickness);
            IndexedFaceSet ifs = exMaker.Extrude(new Priteza.Geom2D.Shapes.Area(shapeArea));
            CapMaker capMaker = new CapMaker(new Plane(p0, dbldir, Vector3D.OrtZ, false), exMaker.StartCutPlane);
            ifs.Add(capMaker.Cap(new Priteza.Geom2D.Shapes.Area(shapeArea), true));

            CapMaker capMaker2 = new CapMaker(new Plane(p0, dbldir, Vector3D.OrtZ, false), exMaker.EndCutPlane);
            ifs.Add(capMaker2.Cap(new Priteza.Geom2D.Shapes.Area(shapeArea), false));

            // Texture placement follows the material's offset, alignment and tile size.
            GeometryBuilder.ApplyAutoMappingIfNeeded(ifs, material.TextureOffset, material.TextureAllignment,
                                                        material.TextureHeight, material.TextureWidth);

            return new MaterialObejct3D(material.Material, ifs);
        }

        /// <summary>
        /// Compares cell numbers as text and returns null when no cell matches.
        /// </summary>
        protected IDMFrontCell GetFrontCell(IDMFrontDivision frontDivision, string cellNumber)
        {
            return frontDivision.FRONT_CELL.FirstOrDefault(f => f.FRONT_CELL_NO.ToString() == cellNumber);
        }


        /// <summary>
        /// Traces an axis-aligned rectangle counter-clockwise, length along X and thickness along
        /// Y, with its lower-left corner at startPoint.
        /// </summary>
        public static Priteza.Geom2D.Shapes.Area BuildRectangleShape(Priteza.Geom2D.Point2D startPoint, double length, double thickness)
        {
            Priteza.Geom2D.Shapes.GeneralPath path = new GeneralPath();

            path.MoveTo(startPoint);
            var pt1 = startPoint + Vector2D.OrtX * length;
            path.LineTo(pt1);
            double ang = Math.PI / 2;
            var vect = Vector2D.OrtX.Rotate(ang);
            var pt2 = pt1 + vect * thickness;
            path.LineTo(pt2);
            ang = Math.PI;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt3 = pt2 + vect * length;
            path.LineTo(pt3);
            path.LineTo(startPoint);

            return new Priteza.Geom2D.Shapes.Area(path);
        }
        /// <summary>
        /// Traces the outer rectangle and a rectangular hole as one outline. Both use the edge at x
        /// = length - rightMargin, and the hole runs the opposite way so that it is left empty.
        /// With length 1000, thickness 500 and the default margins, the hole spans x 430..850 and y
        /// 10..480, measured from startPoint. It only has positive size when thickness &gt;
        /// backMargin + frontMargin and length &gt; rightMargin + holeSize.
        /// </summary>
        public static Priteza.Geom2D.Shapes.Area BuildRectangleWithHole(Priteza.Geom2D.Point2D startPoint, double length, double thickness, double backMargin = 10, double frontMargin = 20, double rightMargin = 150, double holeSize = 420)
        {
            Priteza.Geom2D.Shapes.GeneralPath path = new Priteza.Geom2D.Shapes.GeneralPath();

            path.MoveTo(startPoint);
            var pt1 = startPoint + Vector2D.OrtX * length;
            path.LineTo(pt1);
            double ang = Math.PI / 2;
            var vect = Vector2D.OrtX.Rotate(ang);
            var pt2 = pt1 + vect * thickness;
            path.LineTo(pt2);
            ang = Math.PI;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt3 = pt2 + vect * rightMargin;
            path.LineTo(pt3);
            ang = -Math.PI / 2;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt4 = pt3 + vect * (thickness - backMargin);
            path.LineTo(pt4);

            ang = Math.PI;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt5 = pt4 + vect * holeSize;
            path.LineTo(pt5);
            ang = Math.PI / 2;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt6 = pt5 + vect * (thickness - (backMargin + frontMargin));
            path.LineTo(pt6);
            // A rotation by -2π gives OrtX again, so this edge runs in +X back to x = length -
            // rightMargin.
            ang = -Math.PI * 2;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt7 = pt6 + vect * holeSize;
            path.LineTo(pt7);
            ang = Math.PI / 2;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt8 = pt7 + vect * frontMargin;
            path.LineTo(pt8);
            ang = Math.PI;
            vect = Vector2D.OrtX.Rotate(ang);
            var pt9 = pt8 + vect * (length - rightMargin);
            path.LineTo(pt9);

            path.LineTo(startPoint);
            return new Priteza.Geom2D.Shapes.Area(path);
        }

        /// <summary>
        /// Widths up to and including MinCabinetSize count as small, and a corner cabinet counts
        /// whatever its width.
        /// </summary>
        protected bool IsSmallOrCornerCabinet(IDMObject o, double width)
        {
            if (width <= MinCabinetSize)
                return true;
            if (o.BaseType == IDMTypeKeys.CORNER_CAB)
                return true;
            return false;
        }

        /// <summary>
        /// Rejects front types 14 and 5 and accepts every other value.
        /// </summary>
        protected bool IsSupportedFrontType(uint frontType)
        {
            if (frontType == 14)
                return false;
            if (frontType == 5)
                return false;
            return true;
        }

        #region static
        /// <summary>
        /// The inclusive width limit used by IsSmallOrCornerCabinet.
        /// </summary>
        public static double MinCabinetSize => 64;
        #endregion


        /// <summary>
        /// Matches "R" in either case; null gives false.
        /// </summary>
        public static bool IsRightShape(string id)
        {
            return id != null && id.ToUpper() == "R";
        }
        protected static bool IsCarcaseObject(IDMObject obj)
        {
            if (obj == null)
                return false;
            return obj.BaseType == IDMTypeKeys.CARCASE;
        }

        protected bool UseDoubleFront(IDMObject obj, bool locDBL, double pos)
        {
            // These checks come before the fridge test, so a non-carcase object or locDBL set to
            // false never gets a double front, even with a fridge.
            if (!(IsCarcaseObject(obj)))
                return false;
            if (!locDBL)
                return false;

            if (obj.HasEquipment(IDMEquipmentTypes.Fridge))
                return true;

            // Without a fridge, a double front is used only for positions in the half-open range
            // from DefaultHeight up to, but excluding, 1200.
            return (pos >= DefaultHeight) && (pos < 1200);
        }

        #region Empty Shape


        /// <summary>
        /// Builds an empy cube
        /// </summary>
        /// <returns></returns>
        public static Object3D BuildEmptyObject(int size = 500)
        {
            return BuildEmptyObject(size, Color.Yellow);
        }


        /// <summary>
        /// Builds an empty cube of the specified color
        /// </summary>
        /// <param name="size"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Object3D BuildEmptyObject(int size, Color color)
        {
            Object3DGroup group = new Object3DGroup();
            // A size × size square extruded by size, so all three edges are equal.
            IndexedFaceSet ifs = BaseTool3D.ExtrudeWithCaps(BuildRectangleShape(Priteza.Geom2D.Point2D.Zero, size, size), size);
            MaterialObejct3D mat = new MaterialObejct3D(new Priteza.Datamodel.Materials.Material(color), ifs);
            group.Children.Add(mat);

            return group;
        }


        /// <summary>
        /// Builds an empty cube with the specified texture
        /// </summary>
        /// <param name="texturePath"></param>
        /// <returns></returns>
        /// 
        public static Object3D BuildEmptyObject(int width, int depth, int height, string texturePath)
        {
            Object3DGroup group = new Object3DGroup();

            // The footprint is width × depth and the extrusion height gives the third edge.
            IndexedFaceSet ifs = BaseTool3D.ExtrudeWithCaps(BuildRectangleShape(Priteza.Geom2D.Point2D.Zero, width, depth), height);
            Material mat = new Material(Color.Yellow);
            Image img = ImageUtil.ReadImageFromFile(texturePath, true);
            MemoryStream stream = new MemoryStream();
            // The image is scaled to 256×256 and written as a bitmap into memory before it becomes
            // the diffuse map.
            ImageUtil.ScaleImage(img, new Size(256, 256), true).Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            // Save leaves the stream position at its end, so it is moved back to the start before
            // the texture source reads it.
            stream.Seek(0, SeekOrigin.Begin);

            mat.DiffuseMap = new MemoryTextureSource(stream);
            stream.Close();
            // Maps the texture in 250 × 250 tiles with no offset.
            GeometryBuilder.ApplyAutoMappingIfNeeded(ifs, 0, 0, 250, 250);
            MaterialObejct3D mat2 = new MaterialObejct3D(mat, ifs);
            group.Children.Add(mat2);

            return group;
        }
        #endregion


        protected Object3D BuildPathGeometry(IDMMaterialData material, Priteza.Geom2D.Shapes.GeneralPath area, double h)
        {
            return GetGeometry(material, new Priteza.Geom2D.Shapes.Area(area), h);
        }

        protected Object3D BuildPathGeometry(Material material, GeneralPath area, double h, double textureAlligment, double textureHeight, double textureWidth)
        {
            return GetGeometry(material, new Priteza.Geom2D.Shapes.Area(area), h, textureAlligment, textureHeight, textureWidth);
        }


        public static Object3D GetGeometry(IDMMaterialData mat, Priteza.Geom2D.Shapes.Area area, double h)
        {
            // Takes the remainder of the height plus the material offset over the tile height and
            // passes half of it, negated, as the Z offset. For example, h 720, offset 0 and tile
            // height 500 give 220 and then -110. A zero TextureHeight makes the double remainder
            // NaN.
            var textureOffsetZ = (h + mat.TextureOffset) % mat.TextureHeight;
            return GetGeometry(mat.Material, area, h, mat.TextureAllignment, mat.TextureHeight, mat.TextureWidth, -textureOffsetZ / 2);
        }

        public static Object3D GetGeometry(Material mat, Priteza.Geom2D.Shapes.Area area, double h, double textureAlligment,
            double textureHeight, double textureWidth, double textureOffsetZ = 0, double textureOffsetX = 0, double textureOffsetY = 0, Vector3D textureAllignmentOrt = default(Vector3D))
        {
            // Extrudes the area by h with both caps before the texture is mapped onto all of its
            // faces.
            IndexedFaceSet ifs = BaseTool3D.ExtrudeWithCaps(area, h);
            GeometryBuilder.ApplyAutoMappingIfNeeded(ifs, textureOffsetZ, textureAlligment, textureHeight, textureWidth, textureOffsetX, textureOffsetY, textureAllignmentOrt);
            return new MaterialObejct3D(mat, ifs);
        }

        public static Object3D GetGeometryByParallelLines(Segment2D s1, Segment2D s2, IDMMaterialData material, double h)
        {
            // Builds the quadrilateral s1.P1, s1.P2, s2.P2, s2.P1. The segments must point the
            // same way, or the outline crosses itself.
            GeneralPath path = new Priteza.Geom2D.Shapes.GeneralPath();

            path.MoveTo(s1.P1);
            path.LineTo(s1.P2);
            path.LineTo(s2.P2);
            path.LineTo(s2.P1);

            path.ClosePath();

            return GetGeometry(material, new Priteza.Geom2D.Shapes.Area(path), h);
        }

        #region Coasters
        /// <summary>
        /// Builds a drawer carcase inside every ScapeDoor or DrawerGroup cell and stores it on that
        /// cell. Its front-piece depth is limited only when setHeight is set and the cell is in one
        /// of the last two division parts, other than the first.
        /// </summary>
        protected void AssignCarcase(List<IDMFrontDivisionPart> divParts, double thickness, double postamentHeight, bool setHeight)
        {
            var material = IDMMaterialBuilder.Instance.GetInnerMaterialData();
            for (int i = 0, iEnd = divParts.Count; i < iEnd; i++)
            {
                foreach (var cell in divParts[i].GetFrontCellItems())
                {
                    if (cell.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.ScapeDoor || cell.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.DrawerGroup)
                    {
                        var cellPosition = cell.CellLocation;
                        double height = -1;
                        // In the last part the limit is CellHeight - 2·thickness - 200. For
                        // example, 500 - 32 - 200 = 268 with thickness 16. In the part before it,
                        // the height of the last part's first cell is added, but only when that
                        // cell is a front. Negative results are raised to 0, and -1 means no
                        // limit.
                        if (setHeight && i > 0)
                        {
                            if (i == iEnd - 1)
                                height = Math.Max(0, cell.CellHeight - 2 * thickness - 200);
                            else if (i == iEnd - 2)
                            {
                                var divPart = divParts[iEnd - 1].GetFrontCellItems();
                                if (divPart.Count > 0 && IsFront(divPart[0].FrontCell.FRONT_TYPE))
                                    height = Math.Max(0, cell.CellHeight - 2 * thickness - 200 + divPart[0].Height);

                            }
                        }

                        // The cell's division length becomes the carcase width, postamentHeight
                        // its height and CellHeight its depth.
                        var drawerCarcase = CreateDrawerCarcase(thickness, cell.DivisionLength, postamentHeight, cell.CellHeight, material, height);
                        // The translation lowers the carcase by postamentHeight and moves it along
                        // Z to the cell's current position.
                        drawerCarcase.Transform = Matrix4D.BuildTranslation(cellPosition.X, cellPosition.Y - postamentHeight, cell.CurrentCellPosition);
                        drawerCarcase.CompileTransform();
                        cell.DrawerCarcase = drawerCarcase;
                    }
                }
            }

        }
        /// <summary>
        /// Builds four plates of the given thickness: a bottom set back by one thickness, a front
        /// strip and two sides. Sides are inset by thickness + 5 and start 45 above the origin.
        /// Depth under 250 selects a 68-deep body, otherwise 190. Example with thickness 16, width
        /// 600, height 200 and depth 500: the sides sit at x 21 and 563, are 155 high and 222 deep,
        /// and the bottom is 526 wide.
        /// </summary>
        protected Object3D CreateDrawerCarcase(double thickness, double width, double height, double depth, IDMMaterialData material, double maxFrontDepth = -1)
        {
            var group = new Object3DGroup();
            double bottomOffset = 45;
            double sideOffset = thickness + 5;
            double frontOffset = thickness;
            double carcaseDepth = depth < 250 ? 68 : 190;
            double h = height - bottomOffset;

            // A height that leaves less than 21 above the 45 offset falls back to 150.
            if (h < 21)
                h = 150;

            Point2D origin = new Point2D(sideOffset, bottomOffset);
            double innerWidth = width - sideOffset * 2;
            Priteza.Geom2D.Shapes.Rectangle2D bottomRect = new Priteza.Geom2D.Shapes.Rectangle2D(origin.X + thickness, origin.Y + thickness, innerWidth - thickness * 2, h - thickness);
            var bottom = GetGeometry(material, new Priteza.Geom2D.Shapes.Area(bottomRect), thickness);
            bottom.Transform = Matrix4D.BuildTranslation(0, 0, frontOffset + thickness);
            bottom.CompileTransform();
            group.Children.Add(bottom);
            Priteza.Geom2D.Shapes.Rectangle2D frontRect = new Priteza.Geom2D.Shapes.Rectangle2D(origin.X + thickness, origin.Y, innerWidth - thickness * 2, thickness);
            double frontDepth = carcaseDepth + 2 * thickness;
            // A negative maxFrontDepth keeps the full depth; otherwise the front strip is no
            // deeper than that limit.
            Object3D front = GetGeometry(material, new Priteza.Geom2D.Shapes.Area(frontRect), maxFrontDepth < 0 ? frontDepth : Math.Min(frontDepth, maxFrontDepth));
            front.Transform = Matrix4D.BuildTranslation(0, 0, frontOffset);
            front.CompileTransform();
            group.Children.Add(front);
            Priteza.Geom2D.Shapes.Rectangle2D leftRect = new Priteza.Geom2D.Shapes.Rectangle2D(origin.X, origin.Y, thickness, h);
            Object3D left = GetGeometry(material, new Priteza.Geom2D.Shapes.Area(leftRect), carcaseDepth + 2 * thickness);
            left.Transform = Matrix4D.BuildTranslation(0, 0, frontOffset);
            left.CompileTransform();
            group.Children.Add(left);
            Priteza.Geom2D.Shapes.Rectangle2D rightRect = new Priteza.Geom2D.Shapes.Rectangle2D(origin.X + innerWidth - thickness, origin.Y, thickness, h);
            Object3D right = GetGeometry(material, new Priteza.Geom2D.Shapes.Area(rightRect), carcaseDepth + 2 * thickness);
            right.Transform = Matrix4D.BuildTranslation(0, 0, frontOffset);
            right.CompileTransform();
            group.Children.Add(right);
            return group;
        }
        /// <summary>
        /// Adds the shelves only when BuildShelfGroup returned any; a negative cellQuantity gives
        /// none.
        /// </summary>
        protected void AssignShelf(int cellQuantity, double divLength, Shape shelfShape, Object3DGroup group, IDMMaterialData material, double moveY, double thickness = 16)
        {

            Object3DGroup shelfGroup = BuildShelfGroup(cellQuantity, divLength, shelfShape, material, moveY, thickness);
            if (shelfGroup.Children.Count > 0)
                group.Children.Add(shelfGroup);
        }
        protected Object3DGroup BuildShelfGroup(int cellQuantity, double divLenght, Shape shape, IDMMaterialData material, double moveY, double thickness = 16)
        {
            Object3DGroup group = new Object3DGroup();

            int spacing = 0;
            // Spacing is computed before the zero count is raised to 1 and truncated to an int.
            // 736 and 3 shelves give 180, with shelves at moveY + 180, 360 and 540. A count of 0
            // gives one shelf at moveY + 720. The 16 subtracted here stays fixed whatever
            // thickness is passed.
            spacing = (int)((divLenght - 16) / (cellQuantity + 1));
            if (cellQuantity == 0)
                cellQuantity = 1;
            for (int i = 1; i <= cellQuantity; i++)
            {

                Object3D tempShelf = GetGeometry(material, new Priteza.Geom2D.Shapes.Area(shape), thickness);
                tempShelf.Transform = Matrix4D.BuildTranslation(0, 0, moveY + spacing * i);
                tempShelf.CompileTransform();
                group.Children.Add(tempShelf);
            }

            return group;
        }
        /// <summary>
        /// Builds two 20-thick slanted strips that rise from the origin to x = 100 at half the
        /// height. They stand 100 in front of depth and are placed shiftX in from each end of
        /// length, using the same plane axes as BuildFront.
        /// </summary>
        protected List<Object3D> BuildPreAbsorventePanels(double shiftX, double length, double depth, double height, double elementZPos)
        {
            List<Object3D> entity = new List<Object3D>();
            double total = 20;
            Priteza.Geom2D.Shapes.GeneralPath path = new Priteza.Geom2D.Shapes.GeneralPath();
            path.MoveTo(new Point2D(Point2D.Zero));
            path.LineTo(new Point2D(0, total));
            path.LineTo(new Point2D(100, height / 2));
            path.LineTo(100, height / 2 - total);
            path.ClosePath();
            Plane plane = new Plane(new Point3D(shiftX, depth - 100, elementZPos), Vector3D.OrtY, Vector3D.OrtZ, false);
            ExtrudeMaker exMaker = new ExtrudeMaker(plane, 0, total);
            IndexedFaceSet ifs = exMaker.Extrude(new Priteza.Geom2D.Shapes.Area(path));
            CapMaker capMaker = new CapMaker(plane, exMaker.StartCutPlane);
            ifs.Add(capMaker.Cap(new Priteza.Geom2D.Shapes.Area(path), true));
            CapMaker capMaker2 = new CapMaker(plane, exMaker.EndCutPlane);
            ifs.Add(capMaker2.Cap(new Priteza.Geom2D.Shapes.Area(path), false));

            GeometryBuilder.ApplyAutoMappingIfNeeded(ifs, 0, 0, 100, 100);

            MaterialObejct3D mato = new MaterialObejct3D(MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plinthboard), ifs);
            entity.Add(mato);

            // The second strip starts at length - shiftX - 20, so its far face is shiftX from the
            // end.
            Plane plane2 = new Plane(new Point3D(length - shiftX - total, depth - 100, elementZPos), Vector3D.OrtY, Vector3D.OrtZ, false);

            exMaker = new ExtrudeMaker(plane2, 0, total);
            ifs = exMaker.Extrude(new Priteza.Geom2D.Shapes.Area(path));
            capMaker = new CapMaker(plane2, exMaker.StartCutPlane);
            ifs.Add(capMaker.Cap(new Priteza.Geom2D.Shapes.Area(path), true));
            capMaker2 = new CapMaker(plane2, exMaker.EndCutPlane);
            ifs.Add(capMaker2.Cap(new Priteza.Geom2D.Shapes.Area(path), false));

            GeometryBuilder.ApplyAutoMappingIfNeeded(ifs, 0, 0, 100, 100);
            mato = new MaterialObejct3D(MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plinthboard), ifs);
            entity.Add(mato);

            return entity;
        }
        /// <summary>
        /// Places two 20 × height bars, extruded 20 deep, at shiftX and at length - shiftX - 20, so
        /// both lie shiftX in from the ends.
        /// </summary>
        protected List<Object3D> BuildAbsorventePanels(double shiftX, double length, double height, double thickness, double elementZPos)
        {
            List<Object3D> entity = new List<Object3D>();
            double total = 20;
            Rectangle2D rect = new Rectangle2D(0, 0, total, height);
            var mat = new IDMMaterialData(MaterialManager.GetAssociativeMaterial(MaterialAssociation.Plinthboard), 0, 100, 100, 0);
            Object3D obj = GetGeometry(mat, new Priteza.Geom2D.Shapes.Area(rect), total);
            // Both bars sit a quarter of thickness beyond elementZPos along Z.
            obj.Transform = Matrix4D.BuildTranslation(shiftX, 0, elementZPos + thickness / 4);
            obj.CompileTransform();
            entity.Add(obj);
            obj = GetGeometry(mat, new Priteza.Geom2D.Shapes.Area(rect), total);
            obj.Transform = Matrix4D.BuildTranslation(length - shiftX - total, 0, elementZPos + thickness / 4);
            obj.CompileTransform();
            entity.Add(obj);
            return entity;
        }
        #endregion
    }
}
