using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.IDM;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Geom2D;


namespace Priteza.Framework.Sanitary.IDM
{
  public abstract partial class IDMCarcaseBasicShape
  {
    #region Abstract methods

    /// <summary>
    /// Area to mini-area
    /// Mini-area = area - handle - adjust features, modify the logic of generating mini-areas as needed.
    /// </summary>
    /// <param name="area">Area to work with</param>
    /// <param name="idmCabinetHandle">Cabinet handle featuures affecting the cabinet area.</param>
    /// <param name="idmObject">Cabinet or accessory</param>  
    /// <returns></returns>
    protected Area RemoveHandleAdjustFeature(Area area, Area idmCabinetHandle, IDMWorktopObject idmObject)
    {
      if (area == null)
      {
        return null;
      }
      var checkArea = area;
      // A null handle leaves the area as it is. Note that GetWorktopConnector may reset the
      // worktop Location to zero.
      if (idmCabinetHandle != null)
      {
        var con = GetWorktopConnector(idmObject);
        // The area is rotated and moved into connector space so the handle area can be subtracted
        // in the same frame. The inverse moves below must run in the reverse order, translate
        // first and then rotate, to bring it back.
        checkArea = AffineTransform.GetRotateInstance((con.RotationZ / 180.0) * Math.PI).CreateTransformedArea(checkArea);
        checkArea = AffineTransform.GetTranslateInstance(con.Location.X, con.Location.Y).CreateTransformedArea(checkArea);
        checkArea.Subtract(new Area(idmCabinetHandle));
        checkArea = AffineTransform.GetTranslateInstance(-con.Location.X, -con.Location.Y).CreateTransformedArea(checkArea);
        checkArea = AffineTransform.GetRotateInstance((con.RotationZ / -180.0) * Math.PI).CreateTransformedArea(checkArea);
      }
      return checkArea;
    }


    /// <summary>
    /// 根据台面连接类型获取偏移
    /// </summary>
    /// <param name="idmWorktopConnectionType"></param>
    /// <param name="isRight"></param>
    /// <param name="allowance"></param>
    /// <returns></returns>
    protected (double x, double y) GetVariationCabinetHandleOffset(IDMWorktopConnectionTypes idmWorktopConnectionType, bool isRight,double allowance)
    {
      // Only a V connection on the right side is shifted, by -allowance along X. F connections,
      // and V on the left, get no offset.
      if (idmWorktopConnectionType == IDMWorktopConnectionTypes.F)
      {
        return (0, 0);
      }
      else if (idmWorktopConnectionType == IDMWorktopConnectionTypes.V)
      {
        if (isRight)
        {
          return (-allowance, 0);
        }
      }
      return (0, 0);
    }

    /// <summary>
    /// Retrieves the worktop height based on the specified object.
    /// </summary>
    /// <param name="idmWorktop">The object used to retrieve the worktop height.</param>
    /// <returns>The height of the worktop.</returns>
    public static double GetWorktopHeight(IDMWorktopObject idmWorktop)
    {
      // Without an original worktop object, the height comes from the style variation "750". Only
      // the thicknesses 16, 25 and 90 are accepted, and any other value falls back to 39.
      if (idmWorktop?.OriginalIDMObject == null)
      {
        //风格变体
        if (idmWorktop?.Parent?.SelectedVariationIDs != null &&
          idmWorktop?.Parent.DatabaseInfo != null)
        {
          var variationId = IDMVariationManager.GetBrandVariationPropertiesLayers(idmWorktop.Parent.DatabaseInfo.ID);
          if (variationId != null &&
              variationId.ContainsKey(IDMTypeKeys.Worktop) &&
              variationId[IDMTypeKeys.Worktop].Variations != null &&
              variationId[IDMTypeKeys.Worktop].Variations.ContainsKey("750"))
          {
            string wsTypeId = "39";
            string typeId = "750";
            if (idmWorktop.Parent.SelectedVariationIDs.ContainsKey(typeId))
            {
              wsTypeId = idmWorktop.Parent.SelectedVariationIDs[typeId];
            }
            // The last two characters of the selected variation ID are parsed as the thickness.
            // For example, "xx25" gives 25. An ID shorter than 2 characters would throw here.
            wsTypeId = wsTypeId.Substring(wsTypeId.Length - 2, 2);
            if (int.TryParse(wsTypeId, out var orderId))
            {
              var wsThickness = new List<int>() { 16, 25, 90 };

              if (wsThickness.Contains(orderId))
              {
                return orderId;
              }
            }
          }
        }

        return 39;
      }
      var height = GetShapeParameter(idmWorktop.OriginalIDMObject, "h", 39);
      // Values above 300 are not treated as thicknesses, so 39 is used instead.
      if (height > 300) return 39;
      return height;
    }

    /// <summary>
    /// Retrieves the height of a recess element based on the specified IDM object.
    /// </summary>
    /// <param name="baseCabinet">The IDM object representing the base cabinet.</param>
    /// <returns>The height of the recess element.</returns>
    public static double GetRecessElementHeight(IDMObject baseCabinet)
    {
      if (baseCabinet == null)
      {
        return 559;
      }
      var wsHeight = GetWorktopHeight(GetWorktop(baseCabinet));//获取工作台面的高度
      // Panel height and worktop thickness add up to 598: 16+582, 25+573, 39+559. Any other
      // thickness follows the same sum, for example 30 gives 559+9 = 568.
      if (Math.Abs(wsHeight - 16) < 1)
      {
        return 582;
      }
      if (Math.Abs(wsHeight - 25) < 1)
      {
        return 573;
      }
      if (Math.Abs(wsHeight - 39) < 1)
      {
        return 559;
      }
      return 559 + (39 - wsHeight);
    }

    /// <summary>
    /// Retrieves the value of a shape parameter from an IDMObject.
    /// </summary>
    /// <param name="idmObject">The IDMObject from which to retrieve the shape parameter value.</param>
    /// <param name="name">The name of the shape parameter.</param>
    /// <param name="defaultValue">The default value to use if the shape parameter is missing or zero. Default is -1.</param>
    /// <returns>The value of the shape parameter if found; otherwise, the default value.</returns>
    public static double GetShapeParameter(IDMObject idmObject, string name, double defaultValue = -1)
    {
      if (idmObject == null || idmObject.BasicProfile == null)
      {
        // Missing data returns the default, clamped to at least 0, so the sentinel -1 becomes 0.
        return Math.Max(0, defaultValue);
      }
      if (!idmObject.BasicProfile.ShapeParameters.ContainsKey(name))
      {
        return Math.Max(0, defaultValue);
      }
      var value = idmObject.BasicProfile.ShapeParameters[name].Value;
      // A zero value falls back first to the range start, From, and then to the default. When the
      // default is negative, b, t and h use 400 and every other name uses 0.
      if (value == 0)
      {
        if (idmObject.BasicProfile.ShapeParameters[name].From != null)
          value = idmObject.BasicProfile.ShapeParameters[name].From.Value;
      }
      if (value == 0)
      {
        value = defaultValue;
        if (defaultValue < 0)
        {
          if (name == "b" || name == "t" || name == "h")
          {
            value = 400;
          }
          else
          {
            value = 0;
          }
        }
      }
      return value;
    }

    /// <summary>
    /// Retrieves the shape parameter range with the specified name from the given IDMObject.
    /// </summary>
    /// <param name="idmObject">The IDMObject to retrieve the shape parameter range from.</param>
    /// <param name="name">The name of the shape parameter.</param>
    /// <returns>The IDMProfileShapeParameter with the specified name, or null if not found.</returns>
    public static IDMProfileShapeParameter GetShapeRangeParameter(IDMObject idmObject, string name)
    {
      // Throws if the object or its profile is null, unlike GetShapeParameter.
      if (!idmObject.BasicProfile.ShapeParameters.ContainsKey(name))
      {
        return null;
      }
      return idmObject.BasicProfile.ShapeParameters[name];
    }

    #endregion
    #region Virtual methods

    /// <summary>
    /// Returns a list of supported plinth types for the specified IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    public virtual List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
    {
      return new List<IDMPlinthObject.PlinthSideTypes>();
    }

    /// <summary>
    /// Builds and returns the basic worktop for the specified IDM object.
    /// </summary>
    /// <param name="idmObjectPlind">The IDM object representing the cuaridmObject.</param>
    /// <returns>The built worktop as an Object3D.</returns>
    public virtual Object3D BuildWorktop(IDMObject idmObjectPlind)
    {
      return new Object3DGroup();
    }

    /// <summary>
    /// Retrieves the basic profile for the worktop based on the provided IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object used to retrieve the worktop profile.</param>
    /// <returns>The basic profile for the worktop.</returns>
    public virtual IDMBasicProfile GetWorktopBasicProfile(IDMObject idmObject)
    {
      var newBasicProfile = new IDMBasicProfile(1u);
      // Only b, t and h are copied into the worktop profile, and the others are dropped.
      foreach (var item in idmObject.BasicProfile.ShapeParameters)
      {
        if (item.Key == "b" || item.Key == "t" || item.Key == "h")
        {
          double value = item.Value.Value;
          if (item.Key == "t")
          {
            // The worktop depth adds a 45 overhang. For base, oven and vertical base cabinets, 16
            // is taken off, so 600 becomes 629 and not 645. Any t_v is then added on top.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.Base || idmObject.TypeKeyClass == IDMTypeKeyClass.Oven || idmObject.TypeKeyClass == IDMTypeKeyClass.VerticalBase)
            {
              value += 45 - 16;
            }
            else
            {
              value += 45;
            }
            idmObject.BasicProfile.ShapeParameters.TryGetValue("t_v", out var tParameter);
            if (tParameter != null)
            {
              value += tParameter.Value;
            }
            // Shelves that have t_v, and all stand units, ignore the base depth and use t_v + 45
            // instead.
            if (idmObject.BaseType == IDMTypeKeys.Shelf && tParameter != null)
            {
              value = tParameter.Value + 45;
            }
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.WallStandUnit || idmObject.TypeKeyClass == IDMTypeKeyClass.BaseStandUnit)
            {
              if (tParameter != null)
              {
                value = tParameter.Value + 45;
              }
            }
          }
          if (item.Key == "h")
          {
            // The height is never copied. It always comes from the database worktop height.
            value = IDMDbBuilder.GetHeightOfWorktop(idmObject);
          }
          var newShapeParameter = new IDMProfileShapeParameter(item.Key, value);
          if (item.Key == "t")
          {
            newShapeParameter.From = 10;
            newShapeParameter.To = 50000;
            newShapeParameter.StepSize = 1;
          }
          if (item.Key == "b")
          {
            newShapeParameter.From = 10;
            newShapeParameter.To = 50000;
            newShapeParameter.StepSize = 1;
          }

          newBasicProfile.ShapeParameters.Add(item.Key, newShapeParameter);
        }
      }
      return newBasicProfile;
    }

    /// <summary>
    /// Builds a recess element object based on the provided IDMObject.
    /// Creates optimized geometry based on each recess element's actual width.
    /// </summary>
    /// <param name="idmObjectRecessElement">The IDMObject representing the recess element.</param>
    /// <returns>An Object3D representing the built recess element.</returns>
    public virtual Object3D BuildRecessElement(IDMObject idmObjectRecessElement)
    {
      return new Object3DGroup();
    }

    /// <summary>
    /// Gets the AbstractConnector for the recess element based on the provided IDMRecessElementObject.
    /// </summary>
    /// <param name="idmObject">The IDMRecessElementObject for which to retrieve the connector.</param>
    /// <returns>The AbstractConnector for the specified IDMRecessElementObject.</returns>
    public virtual AbstractConnector GetRecessElementConnector(IDMRecessElementObject idmObject)
    {
      var worktop = GetWorktop(idmObject.Parent);
      if (worktop != null)
      {
        // A right panel starts at the worktop's right end, turned by 90. A back panel starts at
        // the back edge, turned by -90. Every other type sits at the worktop origin.
        if (idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Right)  // 右侧
        {
          return new DefaultConnector
          {
            Location = new(worktop.Location.X + worktop.Width, worktop.Location.Y, 0),
            RotationZ = 90,
          };
        }
        if (idmObject.LocationType == IDMRecessElementObject.RecessElementTypes.Back)  // 后面
        {
          return new DefaultConnector
          {
            Location = new(worktop.Location.X, worktop.Location.Y + worktop.Thickness, 0),
            RotationZ = -90,
          };
        }
        return new DefaultConnector  // 左侧
        {
          Location = new(worktop.Location.X, worktop.Location.Y, 0),
        };
      }
      // Without a worktop, the connector is placed at the origin.
      return new DefaultConnector  // 默认
      {
        Location = new(0, -0, 0),
      };
    }

    /// <summary>
    /// Build recesselement in slider shape
    /// </summary>
    /// <param name="idmObject"></param>
    /// <returns></returns>
    protected Object3D BuildSliderRecessElement(IDMRecessElementObject idmObject)
    {
      if (idmObject == null)
      {
        return null;
      }
      IDMWorktopObject worktop = GetWorktop(idmObject.Parent);
      double worktopWidth = worktop != null ? GetShapeParameter(worktop, "b") : GetShapeParameter(idmObject, "b");//工作台宽度
      // The slider panel depth is RecessElementHeight divided by 1.5, and the width follows the
      // worktop width when there is one.
      var recessElement = BuildRecessElement(idmObject, worktopWidth, GetRecessElementHeight(idmObject.Parent) / 1.5);
      idmObject.SetGeometry(recessElement);
      return recessElement;
    }


    /// <summary>
    /// Builds the recess element group for the given width and depth.
    /// </summary>
    protected Object3DGroup BuildRecessElement(IDMRecessElementObject idmObject, double width, double recessElementDepth)
    {
      Object3DGroup firstLevel = new Object3DGroup();
      double height = GetRecessElementHeight(idmObject.Parent);
      IDMMaterialData recessElementMaterial = IDMMaterialBuilder.Instance.GetVariationMaterial(idmObject, IDMVariationTypes.RecessElement);
      // The offset is only set when there is a parent cabinet, and it must be set before the
      // geometry is built.
      if (idmObject.Parent != null)
      {
        SetRecessElementOffset(idmObject.Parent, recessElementMaterial, idmObject, width);
      }
      var overallPanel = BuildRecessElement(idmObject, recessElementMaterial, width, recessElementDepth, height);
      if (overallPanel != null)
      {
        firstLevel.Children.Add(overallPanel);
      }


      return firstLevel;
    }

    /// <summary>
    /// Create recesselement geometry, create recesselement geometry based on actual width
    /// </summary>
    /// <param name="idmObject"></param>
    /// <param name="material"></param>
    /// <param name="width"></param>
    /// <param name="depth"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private Object3D BuildRecessElement(IDMRecessElementObject idmObject, IDMMaterialData material, double width, double depth, double height)
    {
      Object3DGroup object3D = new Object3DGroup();
      bool isSignTexture = IsRotationRequired(material);
      Area recessElementArea = GetRecessElementArea(idmObject, width, height);

      // 出现无宽度、无局部墙条件时
      if (recessElementArea == null)
      {
        recessElementArea = new Area((Shape)new Rectangle2D(0, 0, width, depth));
        idmObject.Length = -1;
        return GetGeometry(material.Material, recessElementArea, height, material.TextureAllignment, material.TextureHeight, material.TextureWidth, isSignTexture ? 0 : -material.TextureOffset / 2.0, isSignTexture ? -material.TextureOffset : 0);
      }
      IDMMaterialData virtualMaterial = IDMMaterialBuilder.Instance.GetVirtualBoxMaterialData();
      // An empty area means an aperture hides the whole panel. Length 0 is set and a 0.01-thick
      // virtual box takes its place.
      if (recessElementArea.IsEmpty())
      {
        idmObject.Length = 0;
        // 全方案隐藏，应替换为薄虚拟模型嵌板
        return GetGeometry(virtualMaterial, new Area((Shape)new Rectangle2D(0, 0, width, 0.01)), 0.01);
      }
      Rectangle2D recessElementBounds = recessElementArea.GetBounds();
      // Length records the visible panel width after apertures are cut out. The virtual strips
      // added next fill the gaps left and right of it.
      idmObject.Length = recessElementBounds.Width;
      // 补充局部墙条件下的虚拟模型嵌板
      if (recessElementBounds.X > 0)
      {
        object3D.Children.Add(GetGeometry(virtualMaterial, new Area((Shape)new Rectangle2D(0, 0, recessElementBounds.X, 0.01)), 0.01));
      }

      // Fills the gap from the right edge of the visible panel up to the full width.
      if (recessElementBounds.X + recessElementBounds.Width < width)
      {
        object3D.Children.Add(GetGeometry(virtualMaterial, new Area((Shape)new Rectangle2D(recessElementBounds.X + recessElementBounds.Width, 0, width - (recessElementBounds.X + recessElementBounds.Width), 0.01)), 0.01));
      }

      Plane startCutPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ);
      ExtrudeMaker extrudeMaker = new ExtrudeMaker(startCutPlane, 0, depth);
      IndexedFaceSet value = extrudeMaker.Extrude(new Area((Shape)recessElementArea));
      CapMaker capMaker = new CapMaker(startCutPlane, extrudeMaker.StartCutPlane);
      value.Add((Geometry3D)capMaker.Cap(new Area((Shape)recessElementArea), reversed: true));
      CapMaker capMaker2 = new CapMaker(startCutPlane, extrudeMaker.EndCutPlane);
      value.Add((Geometry3D)capMaker2.Cap(new Area((Shape)recessElementArea), reversed: false));

      double autoMappingOffsetX = isSignTexture ? 0 : -material.TextureOffset / 2.0;
      double autoMappingOffsetY = isSignTexture ? -material.TextureOffset : 0;

      // 当设置默认对正时，修改墙条件下的底部贴图对正方式为顶部对正
      if (isSignTexture && recessElementBounds.Height < height)
      {
        // The leftover of the top gap modulo the texture height is halved, so the texture lines up
        // at the top edge and not the bottom. For example, a top gap of 100 with a texture height
        // of 60 gives 40 / 2 = 20.
        autoMappingOffsetX = -(recessElementBounds.Height - height) % virtualMaterial.TextureHeight / 2.0;
      }

      GeometryBuilder.ApplyAutoMappingIfNeeded(value, autoMappingOffsetX, material.TextureAllignment, material.TextureHeight, material.TextureWidth, autoMappingOffsetY);
      MaterialObejct3D geometry = new MaterialObejct3D(material.Material, (Geometry3D)value);
      // The real panel is put first in the group, ahead of the virtual strips. When there are no
      // strips, the bare panel is returned without a group.
      if (object3D.Children.Count > 0)
      {
        object3D.Children.Insert(0, (Object3D)geometry);
        return object3D;
      }
      return geometry;
    }

    private bool IsRotationRequired(IDMMaterialData material)
    {
      // Textures whose file name starts with "N6" swap the mapping offsets: the full offset goes
      // on Y, and half of it is dropped from X.
      return material?.IDMMaterial?.TextureFileName != null && material.IDMMaterial.TextureFileName.StartsWith("N6");
    }

    private Area GetRecessElementArea(IDMRecessElementObject idmObject, double width, double height)
    {
      // A null result means there are no apertures or no placement to test against. The caller
      // then builds a plain full rectangle and sets Length to -1.
      if (Get.CurLevel == null || Get.CurLevel.Apertures.Count == 0)
      {
        return null;
      }

      RoomObject curRoomObject = GetRoomObject(idmObject);

      if (curRoomObject == null || curRoomObject.Connector == null)
      {
        return null;
      }

      AffineTransform matrix2D = curRoomObject.GetMatrix2D();
      Vector2D localX = matrix2D.Transform(Vector2D.OrtX);
      Point3D worldLocation = curRoomObject.GlobalConnector.Location;
      Point3D point3D = new Point3D(matrix2D.Transform(new Point2D(width, 0)), worldLocation.Z);
      Area cooktopArea = new Area(new Rectangle2D(0, 0, width, height));
      foreach (Aperture aperture in Get.CurLevel.Apertures)
      {
        if (aperture.IsHorizontal())
        {
          continue;
        }
        // Only finishing strips, windows and window doors are cut out of the panel. Doors and
        // other openings are ignored.
        if (aperture.Type != ApertureTypes.FinishingStrip && aperture.Type != ApertureTypes.FixedFinishingStrip && aperture.Type != ApertureTypes.Window && aperture.Type != ApertureTypes.WindowDoor && !(aperture is IWindow))
        {
          continue;
        }
        var apertureBounds = aperture.Shape.GetBounds();
        var top = apertureBounds.Y;
        // Skips apertures lying wholly above the panel top, which is the base plus height, or
        // wholly below its base.
        if (top > worldLocation.Z + height || apertureBounds.MaxY < worldLocation.Z)
        {
          continue;
        }
        // Only apertures whose wall axis runs the same way as the room object's local X count. A
        // dot product that is not 1 within 0.001 means another wall or the reverse direction.
        if (Math.Abs(new Vector2D(aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y) * localX - 1) > 0.001)
        {
          continue;
        }
        Point2D apertureRect = new Point2D(apertureBounds.X, apertureBounds.Y);
        ConstructionFace conFace = aperture.BackAperturableFace ?? aperture.FrontAperturableFace;
        var p = conFace.Surface.Project(worldLocation);
        var proLocation = conFace.Surface.Project(point3D);
        var world = conFace.Surface.TransformTo3D(p);
        // Skips apertures whose face lies more than 10 units from the object's connector, which
        // keeps out apertures on other walls along the same axis.
        if (world.Distance(curRoomObject.GlobalConnector.Location) > 10)
        {
          continue;
        }
        double proX = p.X;
        double localX2 = proLocation.X;
        double x = apertureRect.X;
        double x2 = apertureRect.X + aperture.Width;
        if (localX2 < x || proX > x2)
        {
          continue;
        }
        // The aperture starts right of the panel origin, so only its overlap is cut out. The shape
        // is moved into panel-local space by subtracting the projected origin.
        if (proX < x)
        {
          Area area2 = aperture.Shape.CreateTransformedArea(AffineTransform.GetTranslateInstance(0 - proX, 0 - p.Y));
          cooktopArea.Subtract(area2);
        }
        else
        {
          // The aperture covers the whole width and reaches down to the panel base, so nothing is
          // left to show. The empty area returned here makes the caller build only a thin virtual
          // panel.
          if (localX2 <= x2 && top <= worldLocation.Z)
          {
            // 全方案下虚拟模型嵌板
            return new Area();
          }
          Area area = aperture.Shape.CreateTransformedArea(AffineTransform.GetTranslateInstance(0 - proX, 0 - p.Y));
          cooktopArea.Subtract(area);
        }
      }
      return cooktopArea;
    }

    protected RoomObject GetRoomObject(IDMObject idmObject)
    {
      foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
      {
        if (roomObject.SanitaryObject?.GetIDMObjectData() != null && roomObject.SanitaryObject?.GetIDMObjectData().IDMObject == idmObject)
        {
          return roomObject;
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the AbstractConnector for the worktop based on the provided IDM worktop object.
    /// </summary>
    /// <param name="idmWorktopObject">The IDM worktop object.</param>
    /// <returns>The AbstractConnector for the worktop.</returns>
    public virtual AbstractConnector GetWorktopConnector(IDMWorktopObject idmWorktopObject)
    {
      var con = new DefaultConnector();
      // An unmodified worktop has its Location reset to zero, so this getter changes the object. A
      // modified one keeps its Location.
      if (idmWorktopObject.Modified)
      {
        con.Location = idmWorktopObject.Location;
      }
      else
      {
        idmWorktopObject.Location = Point3D.Zero;
      }
      return con;
    }
    #endregion

    #region Static methods

    /// <summary>
    /// Retrieves the worktop object based on the provided IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    /// <returns>The worktop object.</returns>
    protected static IDMWorktopObject GetWorktop(IDMObject idmObject, IDMWorktopObject.WorktopTypes type = IDMWorktopObject.WorktopTypes.Main)
    {
      return IDMDatabaseBuilder.GetWorktop(idmObject, type);
    }

    /// <summary>
    /// Gets the supported worktop types for the specified IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    /// <returns>A list of supported worktop types.</returns>
    public virtual List<IDMWorktopObject.WorktopTypes> GetSupportedWorktopTypes(IDMObject idmObject)
    {
      return new List<IDMWorktopObject.WorktopTypes>() { IDMWorktopObject.WorktopTypes.Main };
    }

    /// <summary>
    /// Retrieves the supported recess element types for the given IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    /// <returns>A list of supported recess element types.</returns>
    public virtual List<IDMRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
    {
      return new List<IDMRecessElementObject.RecessElementTypes>();
    }

    /// <summary>
    /// Builds a 3D object representing the ceiling filler.
    /// </summary>
    /// <param name="idmCeilingFiller">The IDM object representing the ceiling filler.</param>
    /// <returns>An Object3DGroup representing the built ceiling filler.</returns>
    public virtual Object3D BuildCeilingFiller(IDMObject idmCeilingFiller)
    {
      return new Object3DGroup();
    }

    /// <summary>
    /// Calculates the height of the ceiling filler.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    /// <returns>The height of the ceiling filler.</returns>
    protected double GetCeilingFillerHeight(IDMObject idmObject)
    {
      double value = 200;
      // The default is 200 when there is no current wall or no parent. Parent types not listed
      // below also keep 200.
      if (Get.CurWall == null || idmObject.Parent == null)
      {
        return value;
      }

      double parentHeight = idmObject.Parent.Height;

      if (idmObject.Parent.BaseType == IDMTypeKeys.TallCabinet)
      {
        value = Get.CurWall.Height - (idmObject.Parent.GetMountingHeight() + parentHeight);
      }
      else if (idmObject.Parent.BaseType == IDMTypeKeys.WallCabinet)
      {
        var roomObject = GetRoomObject(idmObject.Parent);
        // Wall cabinets use their placed room height. If the cabinet is not placed, the database
        // default mounting height is used.
        double mountingHeight = roomObject == null ? IDMDatabaseBuilder.Instance.DefaultWallCabinetMounting : roomObject.GlobalMountingHeight;
        value = Get.CurWall.Height - (mountingHeight + parentHeight);
      }
      else if (idmObject.Parent.BaseType == IDMTypeKeys.ElectricalAppliance)
      {
        value = Get.CurWall.Height - (idmObject.Parent.GetMountingHeight() + parentHeight);
      }

      // Gaps of 10 or less, including negative ones where the cabinet rises above the wall, give
      // no filler.
      if (value <= 10)
      {
        value = 0;
      }
      return value;
    }

    /// <summary>
    /// Retrieves a list of supported ceiling filler types for a given IDM object.
    /// </summary>
    /// <param name="idmObject">The IDM object.</param>
    /// <returns>A list of supported ceiling filler types.</returns>
    public virtual List<IDMCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
    {
      return new List<IDMCeilingFiller.CeilingFillerSideTypes>();
    }

    /// <summary>
    /// Retrieves the supported sides for an IDMObject.
    /// </summary>
    /// <param name="idmObject">The IDMObject for which to retrieve the supported sides.</param>
    /// <returns>A list of supported sides for the IDMObject.</returns>
    public virtual List<IDMCabinetSideTypes> GetSupportedSides(IDMObject idmObject)
    {
      return new List<IDMCabinetSideTypes>();
    }

    #endregion
  }
}
