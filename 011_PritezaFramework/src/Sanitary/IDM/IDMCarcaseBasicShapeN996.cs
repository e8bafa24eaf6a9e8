/*
 * Builds the 3D body of an appliance carcase (microwave, oven, oven and microwave combination,
 * exhaust or appliance cover) from an IDM object's b, t and h shape parameters. When a parameter
 * is zero, it falls back to sizes looked up by order number, and to a placeholder when no size is
 * found. Build picks the dimensions and may add a 0.1 thick textured slab on top or at the front,
 * using an image found on disk. It shrinks the body by that slab, chooses the carcase material
 * from the object's base type, then builds either a plain box or a plinth-and-frame shape. The
 * equipment-number checks drive both the size lookup and the slab choice, and GetDeviceSizes
 * repeats the same size fallback for the side bounding boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Microsoft.Win32;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Sanitary.IDM
{
    public class IDMCarcaseBasicShapeN996 : IDMCarcaseBasicShape
    {
        /// <summary>
        /// Sets the built geometry on the object as a side effect and returns the carcase body; the
        /// object receives the group that also holds any slab, while the caller gets only the body.
        /// </summary>
        public override Priteza.Geom3D.Objects3d.Object3D Build(IDMObject idmObject)
        {
            double width = idmObject.BasicProfile.ShapeParameters["b"].Value;
            double depth = idmObject.BasicProfile.ShapeParameters["t"].Value;
            double height = idmObject.BasicProfile.ShapeParameters["h"].Value;
            // A zero in any of the three parameters triggers the fallback; nonzero values are used
            // as they are.
            if (width == 0.0 || depth == 0.0 || height == 0.0)
            {
                // Objects of class BAUKASTEN_INFO_NORMAL skip the lookup, so a zero parameter for
                // them always ends in the placeholder below.
                bool oven = this.IsOven(idmObject);
                if (!oven)
                {
                    (double, double, double) device = (0.0, 0.0, 0.0);
                    // Microwave is checked first, so an equipment list holding both 24 and one of
                    // the oven numbers gets the microwave size.
                    if (this.IsMicrowave(idmObject))
                    {
                        device = CommonClasses.FrontDivisionsBuilder.GetMicrowaveSize(idmObject.OrderNumber);
                    }
                    else
                    {
                        if (this.IsOvenInCarcase(idmObject))
                        {
                            device = CommonClasses.FrontDivisionsBuilder.GetOvenSize(idmObject.OrderNumber);
                        }
                        else if (this.IsOvenAndMicrowaveCombination(idmObject))
                        {
                            device = CommonClasses.FrontDivisionsBuilder.GetOvenMicrowaveCombinationSize(idmObject.OrderNumber);
                        }
                    }
                    // All three values are replaced together, including any that were nonzero;
                    // when no device type matches they all become zero.
                    width = device.Item1;
                    depth = device.Item2;
                    height = device.Item3;
                }
                if (width == 0.0 || depth == 0.0 || height == 0.0)
                {
                    // Placeholder when no usable size exists: BuildEmptyObject(50) with the
                    // default carcase color for the class checked above, BuildEmptyObject(500)
                    // otherwise; the object gets it as its geometry and the rest of the build is
                    // skipped.
                    Object3D object3D = oven ? IDMCarcaseBasicShape.BuildEmptyObject(50, IDMMaterialBuilder.Instance.DefaultCarcaseColor) : IDMCarcaseBasicShape.BuildEmptyObject(500);
                    idmObject.SetGeometry(object3D);
                    return object3D;
                }
            }
            // The actual values start equal to the dimensions and are reduced by the slab
            // thickness below, so the body fits beside the slab; the originals stay in use for the
            // SE shape and for the front slab's extrusion.
            double actualWidth = width;
            double actualDepth = depth;
            double actualHeight = height;
            IDMMaterialData carcaseMaterialData = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);
            Object3DGroup geometryGroup = new Object3DGroup();
            IDMFrontAppearanceTypes frontAppearanceType = idmObject.FrontAppearanceType;
            List<IDMTkEquipment> tkEquipments = idmObject.TypeKey?.TK_EQUIPMENTS;
            // Thickness of the top or front slab, subtracted from the body height or depth when a
            // slab is added.
            double slabThickness = 0.1;
            // Front appearance types whose underlying values are 42 to 46 get a textured slab on
            // top.
            if ((int)frontAppearanceType >= 42 && (int)frontAppearanceType <= 46)
            {
                Material carcaseMaterialForLargeDevice = this.GetCarcaseMaterialForLargeDevice(idmObject);
                if (carcaseMaterialForLargeDevice == null)
                {
                    // Without an image for the order number, the fixed-size fallback is tried,
                    // with width and depth passed as its width and height.
                    carcaseMaterialForLargeDevice = this.GetSpecialCarcaseMaterial(idmObject.ProductGroup.Series.DatabaseInfo, width, depth);
                }
                if (carcaseMaterialForLargeDevice != (Material)null)
                {
                    // Scales are the larger and smaller footprint sides: for 600 × 560, X is 600
                    // and Y is 600 · 560 / 600 = 560.
                    double textureScaleX = Math.Max(actualWidth, actualDepth);
                    double textureScaleY = actualWidth * actualDepth / textureScaleX;
                    // OVEN_COVER_BOTTOM turns the texture by π/2; the other types in the range
                    // keep 0.
                    double textureAllignment = frontAppearanceType != IDMFrontAppearanceTypes.OVEN_COVER_BOTTOM ? 0.0 : 1.5707963267948966;
                    Object3D geometry = IDMCarcaseBasicShape.GetGeometry(carcaseMaterialForLargeDevice, new Area((Shape)new Rectangle2D(0.0, 0.0, actualWidth, actualDepth)), slabThickness, textureAllignment, textureScaleX, textureScaleY, 0.0, 0.0, 0.0, new Vector3D());
                    // Lifted so the slab occupies the top 0.1 of the height, e.g. z from 719.9 to
                    // 720 for h = 720; the body below is shortened by the same amount.
                    geometry.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, 0.0, actualHeight - slabThickness);
                    geometry.CompileTransform();
                    geometryGroup.Children.Add(geometry);
                    actualHeight -= slabThickness;
                }
            }
            else if (tkEquipments != null)
            {
                // These device types get a slab at the Y = depth face instead: a strip 0.1 deep
                // across the full width, extruded by the full height.
                if (this.IsOvenInCarcase(idmObject) || this.IsMicrowave(idmObject) || this.IsOvenAndMicrowaveCombination(idmObject))
                {
                    Material carcaseMaterialForLargeDevice = this.GetCarcaseMaterialForLargeDevice(idmObject);
                    if (carcaseMaterialForLargeDevice == (Material)null)
                    {
                        // This fallback matches the image by width and height rather than width
                        // and depth.
                        carcaseMaterialForLargeDevice = this.GetSpecialFrontMaterial(idmObject.ProductGroup.Series.DatabaseInfo, width, height);
                    }
                    if (carcaseMaterialForLargeDevice != (Material)null)
                    {
                        // Same larger/smaller split, now over width and height, since the texture
                        // lies on the upright face.
                        double textureScaleX = Math.Max(actualWidth, actualHeight);
                        double textureScaleY = actualWidth * actualHeight / textureScaleX;
                        Object3D geometry = IDMCarcaseBasicShape.GetGeometry(carcaseMaterialForLargeDevice, new Area((Shape)new Rectangle2D(0.0, actualDepth - slabThickness, actualWidth, slabThickness)), height, 0.0, textureScaleX, textureScaleY, 0.0, 0.0, 0.0, new Vector3D());
                        geometryGroup.Children.Add(geometry);
                        // The body loses the strip depth so it ends where the strip begins.
                        actualDepth -= slabThickness;
                    }
                }
            }
            // Base type overrides the material from GetCarcaseMaterialData; other base types keep
            // it.
            if (idmObject.BaseType == IDMTypeKeys.HS)
            {
                carcaseMaterialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.HS_EXHAUST);
            }
            else if (idmObject.BaseType == IDMTypeKeys.HA)
            {
                carcaseMaterialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.HA_EXHAUST);
            }
            else if (idmObject.BaseType == IDMTypeKeys.SE && idmObject.TypeKeyClass == IDMTypeKeyClass.TYP)
            {
                carcaseMaterialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.SE_APPLIANCE_COVER);
                // SE objects of class TYP fall back to the top-panel variation when no
                // appliance-cover variation is found.
                if (carcaseMaterialData == null)
                {
                    carcaseMaterialData = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.OP_TOP_PANEL);
                }
                if (carcaseMaterialData.IDMMaterial != null)
                {
                    // Delivered orientation "H" rotates the texture by π/2; any other value resets
                    // it to 0.
                    if (carcaseMaterialData.IDMMaterial.TEXTURE_DELIVERED_ORIENTATION == "H")
                    {
                        carcaseMaterialData.TextureAllignment = Math.PI / 2.0;
                    }
                    else
                    {
                        carcaseMaterialData.TextureAllignment = 0.0;
                    }
                }
            }
            Object3DGroup basicObject = new Object3DGroup();
            if (idmObject.BaseType == IDMTypeKeys.SE && idmObject.TypeKeyClass == IDMTypeKeyClass.TYP)
            {
                // The SE shape is built from the original dimensions, not the slab-reduced ones.
                basicObject = BuildBasicShapeN1(idmObject, width, depth, height, carcaseMaterialData);
            }
            else
            {
                basicObject = this.BuildBasicShape(actualWidth, actualDepth, actualHeight, carcaseMaterialData);
            }

            geometryGroup.Children.Add((Object3D)basicObject);
            idmObject.SetGeometry((Object3D)geometryGroup);
            return basicObject;
        }

        /// <summary>
        /// Looks up an image for this object's order number in the folder of its series database.
        /// </summary>
        private Material GetCarcaseMaterialForLargeDevice(IDMObject idmObject)
        {
            string id = idmObject.ProductGroup.Series.DatabaseInfo.ID;
            return this.GetCarcaseMaterialForLargeDevice(id, idmObject.OrderNumber);
        }

        private Material GetCarcaseMaterialForLargeDevice(string seriesKey, string articleNumber)
        {
            Material material = null;
            // Path is DrametroDatabasePath / series ID / images / Electrical / article number;
            // .png, then .jpg, then .jpeg are tried, and the first existing file wins.
            string imagePathWithoutExtension = System.IO.Path.Combine(Get.PritezaSettings.DrametroDatabasePath, seriesKey, "images", "Electrical", articleNumber);
            string imagePath = imagePathWithoutExtension + ".png";
            if (!System.IO.File.Exists(imagePath))
            {
                imagePath = imagePathWithoutExtension + ".jpg";
            }

            if (!System.IO.File.Exists(imagePath))
            {
                imagePath = imagePathWithoutExtension + ".jpeg";
            }

            // With no image file, null is returned and callers move on to the fixed-size lookups.
            if (System.IO.File.Exists(imagePath))
            {
                material = new Material();
                material.DiffuseMap = (ITextureSource)new UserImageTextureSource(imagePath);
                material.Glossiness = 0.7f;
            }

            return material;
        }

        private Material GetSpecialCarcaseMaterial(
          IDMDatabaseInfo dbInfo,
          double width,
          double height)
        {
            // Applies only to the one manufacturer database this check accepts and an exact 590 ×
            // 520 footprint; anything else, even 590 × 521, yields null.
            if (dbInfo.Is_BURGER_ManufacturerDB() && width == 590.0 && height == 520.0)
            {
                return this.GetCarcaseMaterialForLargeDevice(dbInfo.ID, "BCA60ZKB");
            }
            else
            {
                return null;
            }
        }

        private Material GetSpecialFrontMaterial(
          IDMDatabaseInfo dbInfo,
          double width,
          double height)
        {
            // Bounds are inclusive and checked in order: 550–560 × 590–600 and 590–600 × 590–600
            // give two fixed article images, and 590–600 × 335–385 gives the "microwave" image.
            // For example, 595 × 595 picks the second and 595 × 360 the third.
            if (dbInfo.Is_BURGER_ManufacturerDB())
            {
                if (width >= 550.0 && width <= 560.0 && height >= 590.0 && height <= 600.0)
                {
                    return this.GetCarcaseMaterialForLargeDevice(dbInfo.ID, "BEB8BL");
                }
                else if (width >= 590.0 && width <= 600.0 && height >= 590.0 && height <= 600.0)
                {
                    return this.GetCarcaseMaterialForLargeDevice(dbInfo.ID, "BEH3.1");
                }
                else
                {
                    if (width >= 590.0 && width <= 600.0 && height >= 335.0 && height <= 385.0)
                    {
                        return this.GetCarcaseMaterialForLargeDevice(dbInfo.ID, "microwave");
                    }
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when the type key lists equipment number 18, 17 or 43; a missing type key or list
        /// counts as false.
        /// </summary>
        private bool IsOvenInCarcase(IDMObject idmObject)
        {
            List<IDMTkEquipment> tkEquipments = idmObject.TypeKey?.TK_EQUIPMENTS;
            if (tkEquipments == null)
            {
                return false;
            }
            foreach (IDMTkEquipment idmTkEquipment in tkEquipments)
            {
                if (idmTkEquipment.TK_EQUIPMENT_NO == 18U)
                {
                    return true;
                }
                if (idmTkEquipment.TK_EQUIPMENT_NO == 17U)
                {
                    return true;
                }
                if (idmTkEquipment.TK_EQUIPMENT_NO == 43U)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the equipment list holds number 42, false without a type key or list.
        /// </summary>
        private bool IsOvenAndMicrowaveCombination(IDMObject idmObject)
        {
            List<IDMTkEquipment> tkEquipments = idmObject.TypeKey?.TK_EQUIPMENTS;
            if (tkEquipments == null)
            {
                return false;
            }
            foreach (IDMTkEquipment idmTkEquipment in tkEquipments)
            {
                if (idmTkEquipment.TK_EQUIPMENT_NO == 42U)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the equipment list holds number 24, false without a type key or list.
        /// </summary>
        private bool IsMicrowave(IDMObject idmObject)
        {
            List<IDMTkEquipment> tkEquipments = idmObject.TypeKey?.TK_EQUIPMENTS;
            if (tkEquipments == null)
            {
                return false;
            }
            foreach (IDMTkEquipment idmTkEquipment in tkEquipments)
            {
                if (idmTkEquipment.TK_EQUIPMENT_NO == 24U)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decided by type key class alone; equipment numbers play no part.
        /// </summary>
        private bool IsOven(IDMObject idmObject)
        {
            return idmObject.TypeKeyClass == IDMTypeKeyClass.BAUKASTEN_INFO_NORMAL;
        }

        /// <summary>
        /// One piece from GetGeometryByParallelLines, between the edge at Y = 0 and the parallel
        /// edge at Y = actualDepth, both actualWidth long, with actualHeight as its extent.
        /// </summary>
        private Object3DGroup BuildBasicShape(
      double actualWidth,
      double actualDepth,
      double actualHeight,
      IDMMaterialData material)
        {
            Object3DGroup object3DGroup1 = new Object3DGroup();
            Segment2D segment1 = new Segment2D(Point2D.Zero, new Point2D(actualWidth, 0.0));
            Segment2D segment2 = new Segment2D(new Point2D(0.0, actualDepth), new Point2D(actualWidth, actualDepth));
            object3DGroup1.Children.Add(IDMCarcaseBasicShape.GetGeometryByParallelLines(segment1, segment2, material, actualHeight));
            return object3DGroup1;
        }

        /// <summary>
        /// Called with the full dimensions, so here actualWidth, actualDepth and actualHeight hold
        /// the object's b, t and h.
        /// </summary>
        private Object3DGroup BuildBasicShapeN1(
     IDMObject geometryShow,
     double actualWidth,
     double actualDepth,
     double actualHeight,
     IDMMaterialData material)
        {
            Object3DGroup object3DGroup1 = new Object3DGroup();
            // Plinth height from the database builder; it lifts the middle piece and the crossbar.
            double hight = Priteza.Framework.DB.IDM.IDMDatabaseBuilder.Instance.GetHeightOfPlinth(geometryShow);
            Segment2D segment1 = new Segment2D(Point2D.Zero, new Point2D(actualWidth, 0.0));
            // Both edges are actualWidth long and actualWidth apart, giving a square footprint of
            // side actualWidth with actualDepth as extent.
            Segment2D segment2 = new Segment2D(new Point2D(0.0, actualWidth), new Point2D(actualWidth, actualWidth));
            Object3D geometryByParallelLines1 = IDMCarcaseBasicShape.GetGeometryByParallelLines(segment1, segment2, material, actualDepth);
            Object3D object3D1 = geometryByParallelLines1.Clone();
            // The copy is shifted along Y to actualHeight − actualWidth, e.g. 560 for h = 600 and
            // b = 40, so the pair sits at both ends of the h span.
            object3D1.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, actualHeight - actualWidth, 0.0);
            object3D1.CompileTransform();
            object3DGroup1.Children.Add(geometryByParallelLines1);
            object3DGroup1.Children.Add(object3D1);
            // Footprint actualWidth × actualHeight with extent actualWidth, moved up by the plinth
            // height.
            Object3DGroup geometryByParallelLines2 = BuildBasicShape(actualWidth, actualHeight, actualWidth, material);
            geometryByParallelLines2.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, 0.0, hight);
            geometryByParallelLines2.CompileTransform();
            object3DGroup1.Children.Add((Object3D)geometryByParallelLines2);
            // The crossbar is added when the description has "with cross", or has both "mit" and
            // "Querriegel", since && binds tighter than ||.
            if (geometryShow.Description.Contains("with cross") || geometryShow.Description.Contains("mit") && geometryShow.Description.Contains("Querriegel"))
            {
                Object3DGroup geometryByParallelLines3 = BuildBasicShape(16, actualHeight, actualDepth - actualWidth - hight, material);
                // A 16 wide bar centred across the width, starting at x = 292 for b = 600; it sits
                // above the plinth-lifted piece and spans t − b − plinth.
                double x = (actualWidth - 16.0) / 2.0;
                geometryByParallelLines3.Transform = (ITransform3D)Matrix4D.BuildTranslation(x, 0.0, hight + actualWidth);
                geometryByParallelLines3.CompileTransform();
                object3DGroup1.Children.Add((Object3D)geometryByParallelLines3);
            }
            return object3DGroup1;
        }

        /// <summary>
        /// Worktops whose parent is an SE object of class TYP use the N1 worktop builder; all
        /// others, including a null parent, use the base one.
        /// </summary>
        public override Object3D BuildWorktop(IDMObject idmWorktopObject)
        {
            IDMObject parent = idmWorktopObject?.Parent;
            if ((object)parent != null && parent.BaseType == IDMTypeKeys.SE && parent.TypeKeyClass == IDMTypeKeyClass.TYP)
            {
                return new IDMCarcaseBasicShapeN1().BuildWorktop(idmWorktopObject);
            }
            return base.BuildWorktop(idmWorktopObject);
        }

        /// <summary>
        /// Depth, width and height of the appliance: the shape parameters "t", "b" and "h", or, when
        /// one of them is zero, the size that the order number gives for a microwave, an oven in a
        /// carcase or an oven and microwave combination (all zero when none matches).
        /// </summary>
        private (double depth, double width, double height) GetDeviceSizes(IDMObject idmObject)
        {
            double width = GetShapeParameter(idmObject, "b", 0.0);
            double depth = GetShapeParameter(idmObject, "t", 0.0);
            double height = GetShapeParameter(idmObject, "h", 0.0);
            // Unlike Build, no placeholder is made here, so all three values may come back zero.
            if ((width == 0.0 || depth == 0.0 || height == 0.0) && !this.IsOven(idmObject))
            {
                (double, double, double) device = (0.0, 0.0, 0.0);
                if (this.IsMicrowave(idmObject))
                    device = CommonClasses.FrontDivisionsBuilder.GetMicrowaveSize(idmObject.OrderNumber);
                else if (this.IsOvenInCarcase(idmObject))
                    device = CommonClasses.FrontDivisionsBuilder.GetOvenSize(idmObject.OrderNumber);
                else if (this.IsOvenAndMicrowaveCombination(idmObject))
                    device = CommonClasses.FrontDivisionsBuilder.GetOvenMicrowaveCombinationSize(idmObject.OrderNumber);
                (width, depth, height) = device;
            }
            // Depth comes first in the tuple; the caller reads Item1 as depth and Item2 as width.
            return (depth, width, height);
        }

        /// <summary>
        /// Builds one side board of the carcase footprint and returns its bounding box under the
        /// given transform, without adding the board to any geometry.
        /// </summary>
        public override BoundingBox GetBoundingBoxOfLeftOrRightSide(
            IDMObject idmObject,
            Matrix4D transform,
            bool right = true)
        {
            (double, double, double) device = this.GetDeviceSizes(idmObject);
            double width = device.Item2;
            double y = device.Item1;
            // Extent comes from the raw h parameter with −1 as default, not from the looked-up
            // device height.
            double shapeParameter = IDMCarcaseBasicShape.GetShapeParameter(idmObject, "h", -1.0);
            double boardThickness = BoardThickness;
            Point2D point2D1 = new Point2D(0.0, 0.0);
            Point2D point2D2 = new Point2D(width, 0.0);
            Point2D point2D3 = new Point2D(width, y);
            Point2D point2D4 = new Point2D(0.0, y);
            // Inner corners are inset by the board thickness; the outer rectangle is width × depth
            // from GetDeviceSizes.
            Point2D point2D5 = new Point2D(boardThickness, boardThickness);
            Point2D point2D6 = new Point2D(width - boardThickness, boardThickness);
            Point2D point2D7 = new Point2D(width - boardThickness, y);
            Point2D point2D8 = new Point2D(boardThickness, y);
            IDMMaterialData leftRightSidesMaterialData = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
            Object3D geometryByParallelLines = (Object3D)null;
            if (right)
            {
                // Right side: between the outer edge x = width and the inner edge x = width −
                // thickness, from y = thickness to y = depth; for width 600 and thickness 19 that
                // is x 581 to 600.
                Segment2D segment1 = new Segment2D(new Point2D(point2D2.X, point2D6.Y), point2D3);
                Segment2D segment2 = new Segment2D(point2D6, point2D7);
                geometryByParallelLines = IDMCarcaseBasicShape.GetGeometryByParallelLines(segment1, segment2, leftRightSidesMaterialData, shapeParameter);
                // Moved 4 outward to the right, or −4 for the left side, before the caller's
                // transform is applied.
                geometryByParallelLines.Transform = (ITransform3D)Matrix4D.BuildTranslation(4.0, 0.0, 0.0);
                geometryByParallelLines.CompileTransform();
            }
            else
            {
                // Left side: the mirror strip from x = 0 to x = thickness, with edges running from
                // y = depth down to y = thickness.
                Segment2D segment1 = new Segment2D(point2D4, new Point2D(point2D1.X, point2D5.Y));
                Segment2D segment2 = new Segment2D(point2D8, point2D5);
                geometryByParallelLines = IDMCarcaseBasicShape.GetGeometryByParallelLines(segment1, segment2, leftRightSidesMaterialData, shapeParameter);
                geometryByParallelLines.Transform = (ITransform3D)Matrix4D.BuildTranslation(-4.0, 0.0, 0.0);
                geometryByParallelLines.CompileTransform();
            }
            // The caller's transform is set and compiled after the ±4 shift has been compiled.
            geometryByParallelLines.Transform = (ITransform3D)transform;
            geometryByParallelLines.CompileTransform();
            return geometryByParallelLines.CalculateBoundingBox();
        }

    }
}
