/*
 * Turns a front shape's parameters, a back and a front plan segment, and a height into 3D
 * geometry. Subclasses implement Build using the protected helpers, which read numbers and
 * materials from the front shape's Parameters map; materials are resolved through the manufacturer
 * database named by databaseID. The static geometry helpers assemble frames, framed panels, plates
 * with sloped opening profiles and mitred frames as children of an Object3DGroup. Horizontal
 * offsets run along the front segment's normalized direction, and depth is the distance from
 * front.P1 to its projection on back. Pieces are raised by setting a Z translation and then
 * calling CompileTransform.
 */
using System;
using System.Collections.Generic;

namespace FrontShapes;

internal abstract class FrontShapeBuilder {
    /// <summary>
    /// Keys into a front shape's Parameters dictionary. The string stored under a key is either
    /// parsed as a number by GetDoubleParameter or resolved as an option key by
    /// GetParameterMaterial, as ParamFF1 is in GetFrontMaterial.
    /// </summary>
    internal static string ParamB1 = "B1";

    internal static string ParamB2 = "B2";

    internal static string ParamH1 = "H1";

    internal static string ParamH2 = "H2";

    internal static string ParamT1 = "t1";

    internal static string ParamT2 = "t2";

    internal static string ParamAK1 = "aK1";

    internal static string ParamAK2 = "aK2";

    internal static string ParamA1 = "a1";

    internal static string ParamAKE1 = "aKE1";

    internal static string ParamAKE2 = "aKE2";

    internal static string ParamAKE3 = "aKE3";

    internal static string ParamRE = "RE";

    internal static string ParamEd1 = "Ed1";

    internal static string ParamEd2 = "Ed2";

    internal static string ParamRK1 = "RK1";

    internal static string ParamRK2 = "RK2";

    internal static string ParamP = "P";

    internal static string ParamPa = "Pa";

    internal static string ParamPb = "Pb";

    internal static string ParamNh = "Nh";

    internal static string ParamNv = "Nv";

    internal static string ParamA1_1 = "a1_1";

    internal static string ParamA2_1 = "a2_1";

    internal static string ParamFF1 = "FF1";

    internal static string ParamFF2 = "FF2";

    internal static string ParamFF3 = "FF3";

    internal static string ParamPF1 = "PF1";

    internal static string ParamPF2 = "PF2";

    internal static string ParamPF3 = "PF3";

    internal static string ParamPF4 = "PF4";

    /// <summary>
    /// Each concrete builder implements this to produce the geometry between the back and front
    /// segments at height h. PlainFrontShapeBuilder, for example, returns a single slab in the
    /// material picked by GetFrontMaterial.
    /// </summary>
    public abstract Priteza.Geom3D.Objects3d.Object3D Build(string databaseID, Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, double h, Priteza.Datamodel.IDM.IDMFrontShape frontShape, Priteza.Framework.Sanitary.IDM.IDMMaterialData mainMaterial);

    /// <summary>
    /// Reads the string stored under key and parses it as a double. When the string is present but
    /// does not parse, defaultValue is returned, so "abc" with defaultValue 18 gives 18 while "12"
    /// gives 12.
    /// </summary>
    protected static double GetDoubleParameter(Priteza.Datamodel.IDM.IDMFrontShape frontShape, string key, double defaultValue = 0.0)
    {
        if (!frontShape.Parameters.ContainsKey(key))
        {
            return 0.0;
        }
        string value = frontShape.Parameters[key];
        double result = defaultValue;
        // No culture or number style is passed, so parsing follows the current culture's
        // separators; a decimal string written for another culture may parse differently or fail.
        if (!double.TryParse(value, out result))
        {
            result = defaultValue;
        }
        return result;
    }

    /// <summary>
    /// Maps the value stored under key to a material option in the manufacturer database for
    /// databaseID. Null comes back when the key is absent, when databaseID is null or empty, when
    /// the option is unknown, when its OptionType is not "Material", or when the definition is not
    /// an IDMMaterial.
    /// </summary>
    protected Priteza.Framework.Sanitary.IDM.IDMMaterialData GetParameterMaterial(string databaseID, Priteza.Datamodel.IDM.IDMFrontShape frontShape, string key)
    {
        if (!frontShape.Parameters.ContainsKey(key) || string.IsNullOrEmpty(databaseID))
        {
            return null;
        }
        string optionKey = frontShape.Parameters[key];
        Priteza.Framework.DB.IDM.IDMManufacturerDBManager manufacturerDBManager = Priteza.Framework.DB.IDM.IDMDbManager.Instance.GetManufacturerDBManager(databaseID);
        if (manufacturerDBManager.MapOptionDefinitions.ContainsKey(optionKey))
        {
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMOptionDefinition optionDefinition = manufacturerDBManager.MapOptionDefinitions[optionKey];
            if (optionDefinition.OptionType == "Material")
            {
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMMaterial optionMaterial = optionDefinition as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMMaterial;
                Priteza.Datamodel.Materials.Material material = Priteza.Framework.Sanitary.IDM.IDMMaterialBuilder.Instance.GetMaterial(optionMaterial, databaseID);
                if (optionMaterial != null)
                {
                    // The texture size is taken from the option's REAL_MEASUREMENT_X and
                    // REAL_MEASUREMENT_Y, with alignment and offset both 0. This follows the
                    // material, alignment, width, height, offset order that BuildFramedPanel uses
                    // for railMaterial.
                    return new Priteza.Framework.Sanitary.IDM.IDMMaterialData(material, 0.0, optionMaterial.REAL_MEASUREMENT_X, optionMaterial.REAL_MEASUREMENT_Y, 0.0);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Picks the front's material in priority order. The glass material data wins when GLASS is 1;
    /// otherwise mainMaterial is used. Only when mainMaterial is null is the material named by the
    /// FF1 parameter used, and that can itself be null.
    /// </summary>
    protected Priteza.Framework.Sanitary.IDM.IDMMaterialData GetFrontMaterial(string databaseID, Priteza.Datamodel.IDM.IDMFrontShape frontShape, Priteza.Framework.Sanitary.IDM.IDMMaterialData mainMaterial)
    {
        if (frontShape.GLASS == 1u)
        {
            return Priteza.Framework.Sanitary.IDM.IDMMaterialBuilder.Instance.GetGlassMaterialData();
        }
        return mainMaterial ?? GetParameterMaterial(databaseID, frontShape, ParamFF1);
    }

    protected static double GetValue(string key, Dictionary<string, double> values, double defaultValue = 0.0)
    {
        if (!values.ContainsKey(key))
        {
            return defaultValue;
        }
        return values[key];
    }

    /// <summary>
    /// Works like GetValue, but defaultMaterial is also returned when the key is present with a
    /// null entry, so null only comes back when defaultMaterial is null.
    /// </summary>
    protected static Priteza.Framework.Sanitary.IDM.IDMMaterialData GetMaterial(string key, Dictionary<string, Priteza.Framework.Sanitary.IDM.IDMMaterialData> materials, Priteza.Framework.Sanitary.IDM.IDMMaterialData defaultMaterial = null)
    {
        if (!materials.ContainsKey(key))
        {
            return defaultMaterial;
        }
        return materials[key] ?? defaultMaterial;
    }

    /// <summary>
    /// Builds a frame solid: a rectangle of the front's length and height h with an inner opening
    /// cut out. b1 and b2 are the left and right border widths along the front, and h1 and h2 are
    /// the bottom and top border heights. The outline is extruded by the back-to-front distance
    /// minus depth and returned as the only child of a new group. mat is dereferenced, so it must
    /// not be null.
    /// </summary>
    public static Priteza.Geom3D.Objects3d.Object3DGroup GetFrame(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, Priteza.Framework.Sanitary.IDM.IDMMaterialData mat, double h, double b1, double b2, double h1, double h2, double depth = 0.0)
    {
        Priteza.Geom3D.Objects3d.Object3DGroup object3DGroup = new Priteza.Geom3D.Objects3d.Object3DGroup();
        Priteza.Geom2D.Vector2D normalizedVector = ((Priteza.Geom2D.StreightLine2D)front).GetNormalizedVector();
        double length = front.Length;
        Priteza.Geom2D.Shapes.Area area = new Priteza.Geom2D.Shapes.Area(new Priteza.Geom2D.Shapes.Rectangle2D(0.0, 0.0, length, h));
        // Example: length 600, b1 = b2 = 50, h 700 and h1 = h2 = 60 give innerWidth 500 and an
        // opening at (50, 60) of 500 by 580. When innerWidth is 0 or less, the full rectangle is
        // kept as a solid slab.
        double innerWidth = length - b1 - b2;
        if (innerWidth > 0.0)
        {
            Priteza.Geom2D.Shapes.Rectangle2D shape = new Priteza.Geom2D.Shapes.Rectangle2D(b1, h1, innerWidth, h - h1 - h2);
            area.Subtract(new Priteza.Geom2D.Shapes.Area(shape));
        }
        // The plane sits at front.P1 on the floor, with its 2D x axis along the front and its 2D y
        // axis vertical. Outline x is therefore distance along the front, and outline y is height.
        Priteza.Geom3D.Plane plane = new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P1, 0.0), new Priteza.Geom3D.Vector3D(normalizedVector, 0.0), Priteza.Geom3D.Vector3D.OrtZ, false);
        Priteza.Geom2D.Point2D backPoint = ((Priteza.Geom2D.StreightLine2D)back).Project(((Priteza.Geom2D.StreightLine2D)front).P1);
        // With front.P1 20 from its projection on back and depth 1, the frame is 19 deep.
        // GetPlateWithFrame passes 1 here.
        double endHeight = backPoint.Distance(((Priteza.Geom2D.StreightLine2D)front).P1) - depth;
        Priteza.Geom3D.Objects3d.ExtrudeMaker extrudeMaker = new Priteza.Geom3D.Objects3d.ExtrudeMaker(plane, 0.0, endHeight);
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet = extrudeMaker.Extrude(new Priteza.Geom2D.Shapes.Area(area));
        // Both ends are capped so that the frame is a closed solid; the end cap is not reversed
        // so that its faces point the other way from the start cap.
        Priteza.Geom3D.Objects3d.CapMaker capMaker = new Priteza.Geom3D.Objects3d.CapMaker(plane, extrudeMaker.StartCutPlane);
        indexedFaceSet.Add(capMaker.Cap(new Priteza.Geom2D.Shapes.Area(area), true));
        Priteza.Geom3D.Objects3d.CapMaker cap = new Priteza.Geom3D.Objects3d.CapMaker(plane, extrudeMaker.EndCutPlane);
        indexedFaceSet.Add(cap.Cap(new Priteza.Geom2D.Shapes.Area(area), false));
        // Texture coordinates use the material's own offset, alignment, height and width, unlike
        // CreatePlane and BuildBeveledFrame, which pass an offset of 0.
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, mat.TextureOffset, mat.TextureAllignment, mat.TextureHeight, mat.TextureWidth);
        Priteza.Geom3D.Objects3d.MaterialObejct3D child = new Priteza.Geom3D.Objects3d.MaterialObejct3D(mat.Material, indexedFaceSet);
        object3DGroup.Children.Add(child);
        return object3DGroup;
    }

    /// <summary>
    /// Builds a frame with a plate in its opening. The pieces are the frame from GetFrame, a back
    /// plate along the back segment, an inner plate in the opening and, when profileSize is
    /// positive, four sloped strips lining the opening. b1, b2, h1 and h2 mean the same as in
    /// GetFrame, and profileMat falls back to mat.
    /// </summary>
    public static Priteza.Geom3D.Objects3d.Object3DGroup GetPlateWithFrame(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, Priteza.Framework.Sanitary.IDM.IDMMaterialData mat, double h, double b1, double b2, double h1, double h2, double depth, double profileSize = 0.0, Priteza.Framework.Sanitary.IDM.IDMMaterialData profileMat = null)
    {
        Priteza.Geom2D.Vector2D normalizedVector = ((Priteza.Geom2D.StreightLine2D)front).GetNormalizedVector();
        // inward is the reversed normal of the front direction; the back plate, inner plate and
        // profile offsets are all measured along it.
        Priteza.Geom2D.Vector2D inward = -normalizedVector.Normal();
        double length = front.Length;
        Priteza.Geom3D.Objects3d.Object3DGroup object3DGroup = new Priteza.Geom3D.Objects3d.Object3DGroup();
        // The frame is built with depth 1, so it is 1 shorter than the back-to-front distance. The
        // back plate is the slab between back and back shifted once by inward.
        Priteza.Geom3D.Objects3d.Object3DGroup frame = GetFrame(back, front, mat, h, b1, b2, h1, h2, 1.0);
        object3DGroup.Children.Add(frame);
        Priteza.Geom3D.Objects3d.Object3D backPlate = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)back).P1, ((Priteza.Geom2D.StreightLine2D)back).P2), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)back).P1 + inward, ((Priteza.Geom2D.StreightLine2D)back).P2 + inward), mat, h);
        object3DGroup.Children.Add(backPlate);
        double innerWidth = length - b1 - b2;
        double innerHeight = h - h1 - h2;
        if (innerWidth > 0.0 && innerHeight > 0.0)
        {
            Priteza.Geom2D.Shapes.Rectangle2D rectangle2D = new Priteza.Geom2D.Shapes.Rectangle2D(b1, h1, innerWidth, innerHeight);
            Priteza.Geom2D.Point2D backPoint = ((Priteza.Geom2D.StreightLine2D)back).Project(((Priteza.Geom2D.StreightLine2D)front).P1);
            double distance = backPoint.Distance(((Priteza.Geom2D.StreightLine2D)front).P1);
            // The plate starts at back.P1, moved b1 along the front and depth along inward, and is
            // distance - 2·depth thick. With distance 20 and depth 5 it is 10 thick and starts 5
            // from the back line. Its width equals the opening's width.
            Priteza.Geom2D.Point2D plateStart = ((Priteza.Geom2D.StreightLine2D)back).P1 + b1 * normalizedVector + depth * inward;
            Priteza.Geom2D.Point2D plateEnd = plateStart + rectangle2D.Width * normalizedVector;
            Priteza.Geom2D.Vector2D plateDepth = (distance - depth - depth) * inward;
            Priteza.Geom3D.Objects3d.Object3D plate = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(plateStart, plateEnd), new Priteza.Geom2D.Segment2D(plateStart + plateDepth, plateEnd + plateDepth), mat, rectangle2D.Height);
            // The plate is built from the floor with the opening's height, then raised by h1 so it
            // covers the opening vertically.
            plate.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(0.0, 0.0, h1);
            plate.CompileTransform();
            object3DGroup.Children.Add(plate);
        }
        if (profileSize > 0.0)
        {
            if (profileMat == null)
            {
                profileMat = mat;
            }
            // Each strip is as wide as the hypotenuse of depth and profileSize. With perpendicular
            // unit vectors, depth 3 and profileSize 4 give 5.
            double profileWidth = (depth * inward + profileSize * normalizedVector).Length();
            Priteza.Geom3D.Point3D bottomLeft = new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P1 + b1 * normalizedVector, h1);
            // The left strip starts at the opening's bottom-left corner on the front line. It runs
            // profileSize into the opening along the front while moving depth against inward, and
            // the right strip mirrors it from the bottom-right corner.
            Priteza.Geom2D.Vector2D profileDirection = profileSize * normalizedVector - depth * inward;
            profileDirection.Normalize();
            Priteza.Geom3D.Objects3d.MaterialObejct3D child = CreatePlane(bottomLeft, new Priteza.Geom3D.Vector3D(profileDirection.X, profileDirection.Y, 0.0), Priteza.Geom3D.Vector3D.OrtZ, profileWidth, h - h1 - h2, profileMat, flip: true);
            object3DGroup.Children.Add(child);
            Priteza.Geom3D.Point3D bottomRight = new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P2 - b2 * normalizedVector, h1);
            profileDirection = -(profileSize * normalizedVector + depth * inward);
            profileDirection.Normalize();
            // The flip flags differ within the left/right pair and within the top/bottom pair,
            // because each pair is built along mirrored directions.
            Priteza.Geom3D.Objects3d.MaterialObejct3D child2 = CreatePlane(bottomRight, new Priteza.Geom3D.Vector3D(profileDirection.X, profileDirection.Y, 0.0), Priteza.Geom3D.Vector3D.OrtZ, profileWidth, h - h1 - h2, profileMat, flip: false);
            object3DGroup.Children.Add(child2);
            Priteza.Geom3D.Point3D topLeft = new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P1 + b1 * normalizedVector, h - h2);
            // The top strip spans the whole opening width from the top-left corner, sloping down
            // by profileSize while moving depth against inward. The bottom strip below uses the
            // opposite vertical sign and starts at bottomLeft.
            Priteza.Geom3D.Vector3D slope = new Priteza.Geom3D.Vector3D(-depth * inward, 0.0) - profileSize * Priteza.Geom3D.Vector3D.OrtZ;
            slope.Normalize();
            Priteza.Geom3D.Objects3d.MaterialObejct3D child3 = CreatePlane(topLeft, new Priteza.Geom3D.Vector3D(normalizedVector, 0.0), slope, length - b1 - b2, profileWidth, profileMat, flip: false);
            object3DGroup.Children.Add(child3);
            slope = new Priteza.Geom3D.Vector3D(-depth * inward, 0.0) + profileSize * Priteza.Geom3D.Vector3D.OrtZ;
            slope.Normalize();
            Priteza.Geom3D.Objects3d.MaterialObejct3D child4 = CreatePlane(bottomLeft, new Priteza.Geom3D.Vector3D(normalizedVector, 0.0), slope, length - b1 - b2, profileWidth, profileMat, flip: true);
            object3DGroup.Children.Add(child4);
        }
        return object3DGroup;
    }

    /// <summary>
    /// Makes a single width-by-height rectangle in the plane through origin spanned by xAxis and
    /// yAxis, as a one-sided face set textured by auto-mapping. flip is passed straight to
    /// AddShape.
    /// </summary>
    protected static Priteza.Geom3D.Objects3d.MaterialObejct3D CreatePlane(Priteza.Geom3D.Point3D origin, Priteza.Geom3D.Vector3D xAxis, Priteza.Geom3D.Vector3D yAxis, double width, double height, Priteza.Framework.Sanitary.IDM.IDMMaterialData material, bool flip)
    {
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet = new Priteza.Geom3D.Objects3d.IndexedFaceSet();
        Priteza.Geom3D.Plane plane = new Priteza.Geom3D.Plane(origin, xAxis, yAxis);
        indexedFaceSet.AddShape(new Priteza.Geom2D.Shapes.Rectangle2D(0.0, 0.0, width, height), plane, flip);
        indexedFaceSet.AllowDoubleSide = false;
        // Texture coordinates are emptied before auto-mapping, and the material's offset is
        // replaced by 0.
        indexedFaceSet.TexCoords.Clear();
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, 0.0, material.TextureAllignment, material.TextureHeight, material.TextureWidth);
        return new Priteza.Geom3D.Objects3d.MaterialObejct3D(material.Material, indexedFaceSet);
    }

    /// <summary>
    /// Builds a frame of two stiles and two rails, adding a back panel and a centre panel when
    /// panelOffset is non-zero. leftStile and rightStile are widths along the front, bottomRail and
    /// topRail are heights, and gap is the clearance between stiles and rails.
    /// </summary>
    protected static Priteza.Geom3D.Objects3d.Object3D BuildFramedPanel(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, Priteza.Framework.Sanitary.IDM.IDMMaterialData material, double height, double leftStile, double rightStile, double bottomRail, double topRail, bool fullHeightStiles, double gap = 0.0, double panelOffset = 0.0)
    {
        // When the rails alone would exceed the height, the plain slab is returned instead of
        // the framed panel.
        if (height < bottomRail + topRail)
        {
            return Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(back, front, material, height);
        }
        Priteza.Geom3D.Objects3d.Object3DGroup object3DGroup = new Priteza.Geom3D.Objects3d.Object3DGroup();
        Priteza.Geom2D.Vector2D normal = ((Priteza.Geom2D.StreightLine2D)front).Normal;
        Priteza.Geom2D.Vector2D normalizedVector = ((Priteza.Geom2D.StreightLine2D)front).GetNormalizedVector();
        double length = front.Length;
        Priteza.Geom2D.Point2D backStart = ((Priteza.Geom2D.StreightLine2D)back).P1;
        Priteza.Geom2D.Point2D backEnd = ((Priteza.Geom2D.StreightLine2D)back).P2;
        // A non-zero panelOffset moves the back line of every later piece by one normal. The strip
        // between the original back and that moved line is filled with a full-height back panel;
        // the shift is by normal itself, not scaled by panelOffset.
        if (panelOffset != 0.0)
        {
            backStart -= normal;
            backEnd -= normal;
            Priteza.Geom3D.Objects3d.Object3D backPanel = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(back, new Priteza.Geom2D.Segment2D(backStart, backEnd), material, height);
            object3DGroup.Children.Add(backPanel);
        }
        // Full-height stiles span 0 to height and the rails fit between them; otherwise the rails
        // run the full length and the stiles fit between them. With height 700, rails of 60 and
        // gap 2, short stiles are 576 high. They are raised to 62 and end at 638, 2 below the top
        // rail at 640.
        double stileHeight = (fullHeightStiles ? height : (height - bottomRail - topRail - 2.0 * gap));
        Priteza.Geom3D.Objects3d.Object3D leftStileObject = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(backStart, backStart + leftStile * normalizedVector), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)front).P1, ((Priteza.Geom2D.StreightLine2D)front).P1 + leftStile * normalizedVector), material, stileHeight);
        object3DGroup.Children.Add(leftStileObject);
        Priteza.Geom3D.Objects3d.Object3D rightStileObject = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(backStart + (length - rightStile) * normalizedVector, backStart + length * normalizedVector), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)front).P1 + (length - rightStile) * normalizedVector, ((Priteza.Geom2D.StreightLine2D)front).P2), material, stileHeight);
        object3DGroup.Children.Add(rightStileObject);
        if (!fullHeightStiles)
        {
            leftStileObject.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(0.0, 0.0, bottomRail + gap);
            leftStileObject.CompileTransform();
            rightStileObject.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(0.0, 0.0, bottomRail + gap);
            rightStileObject.CompileTransform();
        }
        // With full-height stiles, each rail end is shortened by the stile width plus gap. For
        // example, length 500, stiles of 70 and gap 2 give rails from 72 to 428.
        double railStart = (fullHeightStiles ? (leftStile + gap) : 0.0);
        double railEnd = (fullHeightStiles ? (rightStile + gap) : 0.0);
        // The rails reuse the material with its texture alignment turned a quarter turn (π/2)
        // relative to the stiles; size and offset are kept.
        Priteza.Framework.Sanitary.IDM.IDMMaterialData railMaterial = new Priteza.Framework.Sanitary.IDM.IDMMaterialData(material.Material, material.TextureAllignment + Math.PI / 2.0, material.TextureWidth, material.TextureHeight, material.TextureOffset);
        Priteza.Geom3D.Objects3d.Object3D topRailObject = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(backStart + railStart * normalizedVector, backStart + (length - railEnd) * normalizedVector), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)front).P1 + railStart * normalizedVector, ((Priteza.Geom2D.StreightLine2D)front).P2 - railEnd * normalizedVector), railMaterial, topRail);
        // The top rail is built from the floor and lifted so its top meets height; the bottom rail
        // stays at 0.
        topRailObject.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(0.0, 0.0, height - topRail);
        topRailObject.CompileTransform();
        object3DGroup.Children.Add(topRailObject);
        Priteza.Geom3D.Objects3d.Object3D bottomRailObject = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(backStart + railStart * normalizedVector, backStart + (length - railEnd) * normalizedVector), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)front).P1 + railStart * normalizedVector, ((Priteza.Geom2D.StreightLine2D)front).P2 - railEnd * normalizedVector), railMaterial, bottomRail);
        object3DGroup.Children.Add(bottomRailObject);
        // The centre panel spans between the stiles and between the rails, and its front edge is
        // moved by panelOffset along normal from the front line. With panelOffset 0, nothing fills
        // the opening.
        if (panelOffset != 0.0)
        {
            Priteza.Geom3D.Objects3d.Object3D panel = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetGeometryByParallelLines(new Priteza.Geom2D.Segment2D(backStart + leftStile * normalizedVector, backEnd - rightStile * normalizedVector), new Priteza.Geom2D.Segment2D(((Priteza.Geom2D.StreightLine2D)front).P1 + leftStile * normalizedVector + panelOffset * normal, ((Priteza.Geom2D.StreightLine2D)front).P2 - rightStile * normalizedVector + panelOffset * normal), material, height - bottomRail - topRail);
            panel.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(0.0, 0.0, bottomRail);
            panel.CompileTransform();
            object3DGroup.Children.Add(panel);
        }
        return object3DGroup;
    }

    /// <summary>
    /// Builds a frame of four mitred pieces. The left and right pieces are extruded upward from
    /// plan outlines, and the bottom and top pieces are extruded sideways from a depth-by-height
    /// profile. leftWidth and rightWidth are widths along the front, and bottomHeight and topHeight
    /// are heights. With straightEdges false, the front-facing edge of each outline is a cubic
    /// curve.
    /// </summary>
    protected static Priteza.Geom3D.Objects3d.Object3D BuildBeveledFrame(Priteza.Geom2D.Segment2D back, Priteza.Geom2D.Segment2D front, Priteza.Framework.Sanitary.IDM.IDMMaterialData material, double height, double leftWidth, double rightWidth, double bottomHeight, double topHeight, bool straightEdges = true)
    {
        Priteza.Geom3D.Objects3d.Object3DGroup object3DGroup = new Priteza.Geom3D.Objects3d.Object3DGroup();
        Priteza.Geom2D.Vector2D normalizedVector = ((Priteza.Geom2D.StreightLine2D)front).GetNormalizedVector();
        Priteza.Geom2D.Point2D innerLeft = ((Priteza.Geom2D.StreightLine2D)front).P1 + leftWidth * normalizedVector;
        Priteza.Geom2D.Point2D innerLeftBack = ((Priteza.Geom2D.StreightLine2D)back).Project(innerLeft);
        // The curves' control points sit 10 units from the curve ends: along world Y for the side
        // pieces, and along the profile's x axis for the bottom and top pieces.
        double curveOffset = 10.0;
        Priteza.Geom2D.Shapes.GeneralPath generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
        generalPath.MoveTo(innerLeftBack);
        generalPath.LineTo(innerLeft);
        if (straightEdges)
        {
            generalPath.LineTo(((Priteza.Geom2D.StreightLine2D)front).P1);
        }
        else
        {
            generalPath.CurveTo(innerLeft + curveOffset * Priteza.Geom2D.Vector2D.OrtY, ((Priteza.Geom2D.StreightLine2D)front).P1 + curveOffset * Priteza.Geom2D.Vector2D.OrtY, ((Priteza.Geom2D.StreightLine2D)front).P1);
        }
        generalPath.LineTo(((Priteza.Geom2D.StreightLine2D)back).P1);
        generalPath.ClosePath();
        // Each side piece is cut by two sloped planes. The start plane contains back.P1 and
        // front.P1 at the floor and rises to bottomHeight at the inner edge, and the end plane
        // falls from height to height - topHeight the same way. With bottomHeight 60, the left
        // piece begins at z 0 on its outer edge and at z 60 on its inner edge, forming the mitre
        // with the bottom piece.
        Priteza.Geom3D.Plane leftStartPlane = new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P1, 0.0), new Priteza.Geom3D.Point3D(innerLeftBack, bottomHeight), new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P1, 0.0));
        Priteza.Geom3D.Plane leftEndPlane = new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P1, height), new Priteza.Geom3D.Point3D(innerLeftBack, height - topHeight), new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P1, height));
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet = new Priteza.Geom3D.Objects3d.ExtrudeMaker(new Priteza.Geom3D.Plane(false), leftStartPlane, leftEndPlane).Extrude(new Priteza.Geom2D.Shapes.Area(generalPath));
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, 0.0, material.TextureAllignment, material.TextureHeight, material.TextureWidth);
        Priteza.Geom3D.Objects3d.MaterialObejct3D child = new Priteza.Geom3D.Objects3d.MaterialObejct3D(material.Material, indexedFaceSet);
        object3DGroup.Children.Add(child);
        // The right piece repeats this at P2 with rightWidth, tracing its outline in mirrored
        // order.
        Priteza.Geom2D.Point2D innerRight = ((Priteza.Geom2D.StreightLine2D)front).P2 - rightWidth * normalizedVector;
        Priteza.Geom2D.Point2D innerRightBack = ((Priteza.Geom2D.StreightLine2D)back).Project(innerRight);
        generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
        generalPath.MoveTo(innerRightBack);
        generalPath.LineTo(((Priteza.Geom2D.StreightLine2D)back).P2);
        generalPath.LineTo(((Priteza.Geom2D.StreightLine2D)front).P2);
        if (straightEdges)
        {
            generalPath.LineTo(innerRight);
        }
        else
        {
            generalPath.CurveTo(((Priteza.Geom2D.StreightLine2D)front).P2 + curveOffset * Priteza.Geom2D.Vector2D.OrtY, innerRight + curveOffset * Priteza.Geom2D.Vector2D.OrtY, innerRight);
        }
        generalPath.ClosePath();
        Priteza.Geom3D.Plane rightStartPlane = new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P2, 0.0), new Priteza.Geom3D.Point3D(innerRightBack, bottomHeight), new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P2, 0.0));
        Priteza.Geom3D.Plane rightEndPlane = new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P2, height), new Priteza.Geom3D.Point3D(innerRightBack, height - topHeight), new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)front).P2, height));
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet2 = new Priteza.Geom3D.Objects3d.ExtrudeMaker(new Priteza.Geom3D.Plane(false), rightStartPlane, rightEndPlane).Extrude(new Priteza.Geom2D.Shapes.Area(generalPath));
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet2, 0.0, material.TextureAllignment, material.TextureHeight, material.TextureWidth);
        child = new Priteza.Geom3D.Objects3d.MaterialObejct3D(material.Material, indexedFaceSet2);
        object3DGroup.Children.Add(child);
        generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
        generalPath.MoveTo(Priteza.Geom2D.Point2D.Zero);
        Priteza.Geom2D.Point2D frontStartOnBack = ((Priteza.Geom2D.StreightLine2D)back).Project(((Priteza.Geom2D.StreightLine2D)front).P1);
        // frameDepth is the back-to-front distance at front.P1 and sets the depth of the bottom
        // and top profiles.
        double frameDepth = ((Priteza.Geom2D.StreightLine2D)front).P1.Distance(frontStartOnBack);
        Priteza.Geom2D.Point2D bottomFront = new Priteza.Geom2D.Point2D(frameDepth, 0.0);
        generalPath.LineTo(bottomFront);
        Priteza.Geom2D.Point2D topFront = new Priteza.Geom2D.Point2D(frameDepth, bottomHeight);
        if (straightEdges)
        {
            generalPath.LineTo(topFront);
        }
        else
        {
            generalPath.CurveTo(bottomFront + curveOffset * Priteza.Geom2D.Vector2D.OrtX, topFront + curveOffset * Priteza.Geom2D.Vector2D.OrtX, topFront);
        }
        generalPath.LineTo(new Priteza.Geom2D.Point2D(0.0, bottomHeight));
        generalPath.ClosePath();
        // The bottom profile lies in a plane at back.P1 on the floor whose axes are world Y and Z.
        // It is extruded between the left and right start planes, so it meets both side pieces
        // along their mitres. Because the axes are fixed to Y and Z, the pieces line up when the
        // front runs along world X.
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet3 = new Priteza.Geom3D.Objects3d.ExtrudeMaker(new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P1, 0.0), Priteza.Geom3D.Vector3D.OrtY, Priteza.Geom3D.Vector3D.OrtZ, false), leftStartPlane, rightStartPlane).Extrude(new Priteza.Geom2D.Shapes.Area(generalPath));
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet3, 0.0, material.TextureAllignment, material.TextureHeight, material.TextureWidth);
        child = new Priteza.Geom3D.Objects3d.MaterialObejct3D(material.Material, indexedFaceSet3);
        object3DGroup.Children.Add(child);
        generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
        generalPath.MoveTo(Priteza.Geom2D.Point2D.Zero);
        generalPath.LineTo(bottomFront);
        topFront = new Priteza.Geom2D.Point2D(frameDepth, topHeight);
        if (straightEdges)
        {
            generalPath.LineTo(topFront);
        }
        else
        {
            generalPath.CurveTo(bottomFront + curveOffset * Priteza.Geom2D.Vector2D.OrtX, topFront + curveOffset * Priteza.Geom2D.Vector2D.OrtX, topFront);
        }
        generalPath.LineTo(new Priteza.Geom2D.Point2D(0.0, topHeight));
        generalPath.ClosePath();
        // The top piece uses the same profile shape with topHeight, raised to height - topHeight
        // and clipped by the end planes.
        Priteza.Geom3D.Objects3d.IndexedFaceSet indexedFaceSet4 = new Priteza.Geom3D.Objects3d.ExtrudeMaker(new Priteza.Geom3D.Plane(new Priteza.Geom3D.Point3D(((Priteza.Geom2D.StreightLine2D)back).P1, height - topHeight), Priteza.Geom3D.Vector3D.OrtY, Priteza.Geom3D.Vector3D.OrtZ, false), leftEndPlane, rightEndPlane).Extrude(new Priteza.Geom2D.Shapes.Area(generalPath));
        Priteza.Geom3D.GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet4, 0.0, material.TextureAllignment, material.TextureHeight, material.TextureWidth);
        child = new Priteza.Geom3D.Objects3d.MaterialObejct3D(material.Material, indexedFaceSet4);
        object3DGroup.Children.Add(child);
        return object3DGroup;
    }
}
