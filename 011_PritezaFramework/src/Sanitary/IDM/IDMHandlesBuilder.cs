/*
 * Builds positioned 3D handle geometry for cabinet fronts and front cells. LoadHandleGeometry
 * reads a handle mesh from a file named by the object's selected geometry variation and caches it
 * per path, so callers always work on a clone or an empty group. GetHandleGeometry and the
 * BuildHandleGeometry/UpdateHandleGeometry chain then rotate that mesh for vertical handles, turn
 * it along the opening or joining segment and translate it to a computed spot. Static helpers
 * translate numeric handle position IDs into sides, opposite IDs and middle IDs. Two lazily filled
 * static tables turn front categories or appearance IDs into the letter keys used by an
 * orientation's FRONT_TYPES.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.DB.IDM;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom2D;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.Sanitary.IDM
{
  /// <summary>
  /// One shared instance, reached through Instance, owns the geometry cache; the two lookup tables
  /// are static and are filled on the first lookup call.
  /// </summary>
  public class IDMHandlesBuilder
  {
    /// <summary>
    /// Key into SelectedVariationIDs, compared as a string; its value is the handle file name
    /// without the .VeltaZa extension.
    /// </summary>
    private const uint HandleGeometryVariationId = 303;

    /// <summary>
    /// Key into SelectedVariationIDs whose value must parse as a uint that exists in the
    /// manufacturer manager's MapHandleOrientations.
    /// </summary>
    private const uint HandleOrientationVariationId = 304;

    /// <summary>
    /// TK_TYPE codes checked in UpdateHandleGeometry: door and drawer are placed relative to
    /// cornerZOffset, the drawing and blind types relative to the bottom.
    /// </summary>
    private const uint DoorType = 1;

    private const uint DrawerType = 2;

    private const uint DrawingDoorType = 3;

    private const uint DrawingDrawerType = 4;

    private const uint BlindDrawerType = 9;

    private static IDMHandlesBuilder instance;

    /// <summary>
    /// Keyed by full file path. A null value is stored when a file loads but yields no geometry.
    /// </summary>
    private Dictionary<string, Object3D> handleGeometryCache = new Dictionary<string, Object3D>();

    private static Dictionary<IDMFrontCellTypes, string> frontCellTypeMap;

    private static Dictionary<uint, string> frontTypeMap;

    private IDMHandlesBuilder()
    {

    }

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static IDMHandlesBuilder Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new IDMHandlesBuilder();
        }
        return instance;
      }
    }

    /// <summary>
    /// Returns null when handlePositionId is 0. Otherwise a selected orientation can override the
    /// passed orientation and position IDs: ORIENTATION "H" gives 1 and "V" gives 2, and POSITION
    /// "M" maps the position through GetHandleMiddlePositionID. The mesh is then laid out relative
    /// to openingLine and lifted by cellMountingHeight.
    /// </summary>
    public Object3D GetHandleGeometry(IDMObject idmObject, IDMFrontCell cell, int handlePositionId, int handleOrientationId, Line2D openingLine, double cellHeight, double cellMountingHeight)
    {
      Object3D result = null;

      if (handlePositionId != 0)
      {
        // Without a geometry variation this is an empty group, and the transforms below are still
        // applied to it.
        Object3D tmp = LoadHandleGeometry(idmObject);
        IDMHandleOrientation orientation = null;

        if (idmObject.SelectedVariationIDs.ContainsKey(HandleOrientationVariationId.ToString()))
        {
          var manager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);

          string tmpOrientationId = idmObject.SelectedVariationIDs[HandleOrientationVariationId.ToString()];
          uint uintTmpOrientationId;

          // A missing, unparsable or unknown orientation leaves orientation null, so the caller's
          // IDs are used unchanged.
          if (tmpOrientationId != null && uint.TryParse(tmpOrientationId.ToString(), out uintTmpOrientationId) && manager.MapHandleOrientations.ContainsKey(uintTmpOrientationId))
          {
            orientation = manager.MapHandleOrientations[uintTmpOrientationId];
          }
        }

        if (orientation != null)
        {
          // The cell category becomes a letter code such as "T" or "S", which is the key into
          // FRONT_TYPES.
          string frontType = GetHandleFrontCellType(cell);
          if (orientation.FRONT_TYPES.ContainsKey(frontType))
          {
            IDMFrontType frontAppearance = orientation.FRONT_TYPES[frontType];

            if (frontAppearance != null && frontAppearance.ORIENTATION == "H")
            {
              handleOrientationId = 1;
            }
            else if (frontAppearance != null && frontAppearance.ORIENTATION == "V")
            {
              handleOrientationId = 2;
            }

            if (frontAppearance?.POSITION == "M")
            {
              handlePositionId = GetHandleMiddlePositionID(handlePositionId);
            }
          }
        }

        // The vertical quarter turn about Y is applied before the bounding box is measured, so
        // SizeX, SizeY and SizeZ below describe the rotated handle.
        if (handleOrientationId == 2)
        {
          tmp.Transform = Matrix4D.BuildRotationY(Math.PI / 2);
          tmp.CompileTransform();
        }

        BoundingBox boundingBox = tmp.CalculateBoundingBox();
        // Moves the box's minimum corner to the origin, so later rotation and translation act from
        // that corner.
        tmp.Transform = Matrix4D.BuildTranslation(-boundingBox.MinX, -boundingBox.MinY, -boundingBox.MinZ);
        tmp.CompileTransform();

        Vector2D joinSegment = openingLine.GetVector(true);

        Vector2D vector = Vector2D.OrtX;
        // The angle from the X axis to the opening line direction; angles of 0.01 rad or less are
        // treated as aligned and skip the Z rotation.
        double angle = vector.GetAngle(joinSegment);

        if (Math.Abs(angle) > 0.01)
        {
          tmp.Transform = Matrix4D.BuildRotationZ(angle);
          tmp.CompileTransform();
        }

        // The box sizes passed here were taken after the Y rotation and before the Z rotation.
        Point3D position = CommonClasses.Geometry.GeometryHelper.GetHandlePosition(openingLine, cellHeight, handlePositionId, boundingBox.SizeX, boundingBox.SizeY, boundingBox.SizeZ);

        tmp.Transform = Matrix4D.BuildTranslation(position.X, position.Y, position.Z + cellMountingHeight);
        tmp.CompileTransform();

        result = tmp;
      }

      return result;
    }

    /// <summary>
    /// Gets the handle file path, loads the mesh once per path and returns a clone. Every failure
    /// path returns an empty Object3DGroup instead of null. The default Handle.VeltaZa path is
    /// reached only when idmObject is null.
    /// </summary>
    public Object3D LoadHandleGeometry(IDMObject idmObject)
    {
      string path = Get.PritezaSettings.PritezaDataPath + @"\3dengine\Handle.VeltaZa";
      string keyPath = path;

      if (idmObject != null)
      {
        if (idmObject.SelectedVariationIDs.ContainsKey(HandleGeometryVariationId.ToString()))
        {
          // For example, a variation value "H1" becomes H1.VeltaZa under
          // SaniDatabasePath\<database ID>\Objects\Handles.
          keyPath = idmObject.SelectedVariationIDs[HandleGeometryVariationId.ToString()] + ".VeltaZa";

          keyPath = Path.Combine(Get.PritezaSettings.SaniDatabasePath, idmObject.ProductGroup.Series.DatabaseInfo.ID, "Objects", "Handles", keyPath);

          if (!File.Exists(keyPath))
          {
            keyPath = path;
            return new Object3DGroup();
          }

        }
        else
        {
          // An object with no geometry variation gets no handle mesh at all, not the default file.
          return new Object3DGroup();
        }

      }

      if (handleGeometryCache.ContainsKey(keyPath))
      {
        // A cached null entry yields a fresh empty group rather than null.
        return handleGeometryCache[keyPath]?.Clone() ?? new Object3DGroup();
      }

      try
      {
        GroupObject createObject = GroupObjectUtil.LoadVeltaZaFile(keyPath);
        // Takes the cached static geometry of the first room object's sanitary object; a null
        // anywhere along this chain gives null.
        Object3D geometry = createObject?.RoomObjects?.FirstOrDefault()?.SanitaryObject?.GetCachedSataticGeometry();

        if (!handleGeometryCache.ContainsKey(keyPath))
          handleGeometryCache.Add(keyPath, null);
        // The result is cached even when null. On this first load a null makes Clone below throw,
        // which the catch turns into an empty group; later calls go through the cache branch
        // above.
        handleGeometryCache[keyPath] = geometry;

        return handleGeometryCache[keyPath].Clone();
      }
      catch (System.Exception ex)
      {
        // Failures are not cached, so the next call for the same path tries to load the file
        // again.
        return new Object3DGroup();
      }
    }

    /// <summary>
    /// Classifies position IDs: 2 is Top, 12 is Bottom, eight IDs are Left and eight are Right. Any
    /// other ID, including 0 and 7, is None.
    /// </summary>
    public static IDMHandlePositionTypes GetHandlePositionType(int handlePositionId)
    {
      if (handlePositionId == 2)
      {
        return IDMHandlePositionTypes.Top;
      }
      else if (handlePositionId == 12)
      {
        return IDMHandlePositionTypes.Bottom;
      }

      switch (handlePositionId)
      {
        case 1:
        case 20:
        case 4:
        case 6:
        case 22:
        case 9:
        case 11:
        case 24:
          return IDMHandlePositionTypes.Left;

      }

      switch (handlePositionId)
      {
        case 3:
        case 21:
        case 5:
        case 23:
        case 8:
        case 10:
        case 25:
        case 13:
          return IDMHandlePositionTypes.Right;
      }

      return IDMHandlePositionTypes.None;
    }

    /// <summary>
    /// Maps each handle side to the hinge side of the same name, via GetHandlePositionType.
    /// </summary>
    public static IDMHingesPositionTypes GetHingesPositionType(int handlePositionId)
    {
      var handlePositionType = GetHandlePositionType(handlePositionId);

      if (handlePositionType == IDMHandlePositionTypes.Left)
      {
        return IDMHingesPositionTypes.Left;
      }
      else if (handlePositionType == IDMHandlePositionTypes.Right)
      {
        return IDMHingesPositionTypes.Right;
      }
      else if (handlePositionType == IDMHandlePositionTypes.Top)
      {
        return IDMHingesPositionTypes.Top;
      }
      else if (handlePositionType == IDMHandlePositionTypes.Bottom)
      {
        return IDMHingesPositionTypes.Bottom;
      }
      else
      {
        return IDMHingesPositionTypes.None;
      }
    }

    /// <summary>
    /// Swaps Left with Right and Top with Bottom; None stays None.
    /// </summary>
    public static IDMHingesPositionTypes GetHingesOpositePositionType(IDMHingesPositionTypes hingesPositionType)
    {
      if (hingesPositionType == IDMHingesPositionTypes.Right)
      {
        return IDMHingesPositionTypes.Left;
      }
      else if (hingesPositionType == IDMHingesPositionTypes.Left)
      {
        return IDMHingesPositionTypes.Right;
      }
      else if (hingesPositionType == IDMHingesPositionTypes.Bottom)
      {
        return IDMHingesPositionTypes.Top;
      }
      else if (hingesPositionType == IDMHingesPositionTypes.Top)
      {
        return IDMHingesPositionTypes.Bottom;
      }
      else
      {
        return IDMHingesPositionTypes.None;
      }
    }

    /// <summary>
    /// Swaps each Left ID with its Right partner (1↔3, 20↔21, 4↔5, 6↔8, 22↔23, 9↔10, 11↔13, 24↔25)
    /// and 2 with 12. Any other ID is returned unchanged, for example 7.
    /// </summary>
    public static int GetHandleOpositePositionID(int handlePositionId)
    {
      if (handlePositionId == 2)
      {
        return 12;
      }
      else if (handlePositionId == 12)
      {
        return 2;
      }
      else if (handlePositionId == 1)
      {
        return 3;
      }
      else if (handlePositionId == 20)
      {
        return 21;
      }
      else if (handlePositionId == 4)
      {
        return 5;
      }
      else if (handlePositionId == 6)
      {
        return 8;
      }
      else if (handlePositionId == 22)
      {
        return 23;
      }
      else if (handlePositionId == 9)
      {
        return 10;
      }
      else if (handlePositionId == 11)
      {
        return 13;
      }
      else if (handlePositionId == 24)
      {
        return 25;
      }
      else if (handlePositionId == 3)
      {
        return 1;
      }
      else if (handlePositionId == 21)
      {
        return 20;
      }
      else if (handlePositionId == 5)
      {
        return 4;
      }
      else if (handlePositionId == 8)
      {
        return 6;
      }
      else if (handlePositionId == 23)
      {
        return 22;
      }
      else if (handlePositionId == 10)
      {
        return 9;
      }
      else if (handlePositionId == 13)
      {
        return 11;
      }
      else if (handlePositionId == 25)
      {
        return 24;
      }
      
      return handlePositionId;
    }

    /// <summary>
    /// Pulls side positions toward the middle of their row: 1, 20, 3 and 21 go to 2; 6, 22, 8 and
    /// 23 go to 7; 11, 24, 13 and 25 go to 12. The IDs 2, 12, 4, 5, 9 and 10 stay as they are.
    /// GetHandlePositionType classifies the resulting 7 as None.
    /// </summary>
    public static int GetHandleMiddlePositionID(int handlePositionId)
    {
      if (handlePositionId == 2)
      {
        return 2;
      }
      else if (handlePositionId == 12)
      {
        return 12;
      }
      else if (handlePositionId == 1)
      {
        return 2;
      }
      else if (handlePositionId == 20)
      {
        return 2;
      }
      else if (handlePositionId == 4)
      {
        return 4;
      }
      else if (handlePositionId == 6)
      {
        return 7;
      }
      else if (handlePositionId == 22)
      {
        return 7;
      }
      else if (handlePositionId == 9)
      {
        return 9;
      }
      else if (handlePositionId == 11)
      {
        return 12;
      }
      else if (handlePositionId == 24)
      {
        return 12;
      }
      else if (handlePositionId == 3)
      {
        return 2;
      }
      else if (handlePositionId == 21)
      {
        return 2;
      }
      else if (handlePositionId == 5)
      {
        return 5;
      }
      else if (handlePositionId == 8)
      {
        return 7;
      }
      else if (handlePositionId == 23)
      {
        return 7;
      }
      else if (handlePositionId == 10)
      {
        return 10;
      }
      else if (handlePositionId == 13)
      {
        return 12;
      }
      else if (handlePositionId == 25)
      {
        return 12;
      }

      return handlePositionId;
    }

    /// <summary>
    /// Uses the selected orientation if it parses and exists, otherwise the first entry of
    /// MapHandleOrientations. Returns null when there is no orientation or the front type has no
    /// entry; otherwise it raises the placed handle by mountingHeight.
    /// </summary>
    protected Object3D BuildHandleGeometry(IDMObject idmObject, Segment2D joinSegment, double cornerZOffset, double mountingHeight = 0)
    {
      var manager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);

      // Must run before MapHandleOrientations is read, so that the map is filled.
      manager.ReadVariationsDataIfNecessary();


      IDMHandleOrientation variation = manager.MapHandleOrientations.Values.FirstOrDefault();

      if (idmObject.SelectedVariationIDs.ContainsKey(HandleOrientationVariationId.ToString()))
      {
        string tmpOrientationId = idmObject.SelectedVariationIDs[HandleOrientationVariationId.ToString()];
        uint uintTmpOrientationId;

        if (tmpOrientationId != null && uint.TryParse(tmpOrientationId.ToString(), out uintTmpOrientationId) && manager.MapHandleOrientations.ContainsKey(uintTmpOrientationId))
        {
          variation = manager.MapHandleOrientations[uintTmpOrientationId];
        }
      }

      if (variation != null)
      {
        var tmp = BuildHandleGeometry(idmObject, variation, joinSegment, cornerZOffset);

        if (tmp != null)
        {
          tmp.Transform = Matrix4D.BuildTranslation(0, 0, mountingHeight);
          tmp.CompileTransform();
          return tmp;
        }

      }

      return null;
    }

    /// <summary>
    /// Returns null when the appearance ID maps to no front type or the orientation has no entry
    /// for it. The loaded mesh is then discarded.
    /// </summary>
    protected Object3D BuildHandleGeometry(IDMObject idmObject, IDMHandleOrientation orientation, Segment2D joinSegment, double cornerZOffset)
    {
      Object3D tmp = Instance.LoadHandleGeometry(idmObject);

      string frontType = GetHandleFrontType(idmObject.TypeKey.TK_FRONT_APPEARANCE);

      if (!string.IsNullOrEmpty(frontType) && orientation.FRONT_TYPES.ContainsKey(frontType))
      {
        IDMFrontType frontAppearance = orientation.FRONT_TYPES[frontType];

        UpdateHandleGeometry(idmObject, tmp, frontAppearance, joinSegment, cornerZOffset);

        return tmp;
      }

      return null;
    }

    /// <summary>
    /// Rotates the handle for "V", turns it along joinSegment and measures it. It then computes the
    /// edge and height offsets and translates it by POSITION and TK_TYPE. If no branch matches, the
    /// only translation assigned is the Z rotation.
    /// </summary>
    protected void UpdateHandleGeometry(IDMObject idmObject, Object3D tmp, IDMFrontType frontAppearance, Segment2D joinSegment, double cornerZOffset)
    {
      //rotate vertical handles
      if (frontAppearance.ORIENTATION == "V")
      {
        tmp.Transform = Matrix4D.BuildRotationY(Math.PI / 2);
        tmp.CompileTransform();
      }

      //position along the joinning cross-section
      Vector2D normalizedVector = joinSegment.GetNormalizedVector();

      double length = joinSegment.Length;
      double alpHoriz;
      BoundingBox boundingBox;

      Vector2D horizontal = Vector2D.OrtX;
      alpHoriz = horizontal.GetAngle(normalizedVector);

      tmp.Transform = Matrix4D.BuildRotationZ(alpHoriz);
      tmp.CompileTransform();
      // Measured after the Z rotation, so SizeX is the extent along world X and not along the
      // segment.
      boundingBox = tmp.CalculateBoundingBox();

      // Appearance ID 4 is treated as a locking drawer and squeezes the offsets into a 60 mm band.
      bool lockingDrawer = idmObject.TypeKey.TK_FRONT_APPEARANCE == 4;

      //calculate offsets
      double drawerCornerHeight = 60;
      double cornerXOffset = boundingBox.SizeX;
      double cornerZheight = boundingBox.SizeZ;

      // Example: cornerZOffset 700 and a handle 20 high give (700-20)/2 = 340, capped to 50. For
      // xOffsetFromEdge, a length of 600 and SizeX 128 give (600-128)/2 = 236, capped to 50.
      uint zOffsetFromBottom = (uint)Math.Min(50, (uint)((cornerZOffset - cornerZheight) / 2.0d)); //center the handle independent on what is the configuration from the API 
      uint xOffsetFromEdge = (uint)Math.Min(50, (uint)((length - cornerXOffset) / 2.0d)); //distance from the edge of the door width - normally 50 mm
      // The condition picks between zOffsetFromBottom and Min(100, cornerZOffset -
      // zOffsetFromBottom) + cornerZheight. With 700, 50 and 20 this is 100+20 = 120, so an
      // upper-aligned handle sits at 700-120 = 580. With cornerZOffset 100 and height 20,
      // zOffsetFromBottom is 40, so widthReferenceOffset is 40 and the handle sits at 60.
      uint widthReferenceOffset = (uint)(zOffsetFromBottom < 50 ? zOffsetFromBottom : Math.Min(100, (cornerZOffset - zOffsetFromBottom)) + cornerZheight); //reference height for lower aligned handles 50-100 mm

      if (lockingDrawer)
      {
        // Example with handle height 20: zOffsetFromBottom becomes Min(50, 20) = 20 and
        // widthReferenceOffset becomes Min(120, 40) = 40.
        widthReferenceOffset = (uint)Math.Min(widthReferenceOffset, (drawerCornerHeight - cornerZheight) / 2.0d + cornerZheight);
        zOffsetFromBottom = (uint)Math.Min(zOffsetFromBottom, (drawerCornerHeight - cornerZheight) / 2.0d);
      }

      // "A" puts the handle xOffsetFromEdge from P1. With hinge "L" it mirrors to the far end:
      // 600-128-50 = 422 for the example sizes.
      if (frontAppearance.POSITION == "A")
      {
        //calculate proper placement
        Point2D offsetPosCenter = joinSegment.P1 + xOffsetFromEdge * normalizedVector;


        if (idmObject.Hinge.ToUpperInvariant() == "L")
        {
          offsetPosCenter = joinSegment.P1 + (length - cornerXOffset - xOffsetFromEdge) * normalizedVector;
        }


        if (idmObject.TypeKey.TK_TYPE == DoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset); //upper aligned
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawingDoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom); //lower aligned
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset); //upper aligned
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawingDrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom); //lower aligned
        }
        else if (idmObject.TypeKey.TK_TYPE == BlindDrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom); //lower aligned
        }
      }
      else if (frontAppearance.POSITION == "M")
      {
        //calculate proper placement
        Point2D offsetPosCenter = joinSegment.P1 + (length / 2.0d - boundingBox.SizeX / 2.0d) * normalizedVector;

        if (idmObject.TypeKey.TK_TYPE == DoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset);
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawingDoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom);
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset);
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawingDrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom);
        }
        else if (idmObject.TypeKey.TK_TYPE == BlindDrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom);
        }
      }
      else if (frontAppearance.POSITION == "G")
      {
        //calculate proper placement
        Point2D offsetPosCenter = joinSegment.P1 + (50) * normalizedVector;

        if (idmObject.TypeKey.TK_TYPE == DoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset);
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawingDoorType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, zOffsetFromBottom);
        }
        else if (idmObject.TypeKey.TK_TYPE == DrawerType)
        {
          tmp.Transform = Matrix4D.BuildTranslation(offsetPosCenter.X, offsetPosCenter.Y, cornerZOffset - widthReferenceOffset);
        }

      }

      tmp.CompileTransform();
    }



    /// <summary>
    /// The first check returns from the already filled table. Unknown categories give an empty
    /// string, which matches no FRONT_TYPES key in GetHandleGeometry.
    /// </summary>
    public string GetHandleFrontCellType(IDMFrontCell cell)
    {
      if (frontCellTypeMap != null && frontCellTypeMap.ContainsKey(cell.FrontCellCategoryType))
        return frontCellTypeMap[cell.FrontCellCategoryType];

      if (frontCellTypeMap == null)
      {
        frontCellTypeMap = new Dictionary<IDMFrontCellTypes, string>();
        frontCellTypeMap.Add(IDMFrontCellTypes.Drawers, "S");
        frontCellTypeMap.Add(IDMFrontCellTypes.Pull_Outs, "A");
        frontCellTypeMap.Add(IDMFrontCellTypes.Flap_Doors, "K");
        frontCellTypeMap.Add(IDMFrontCellTypes.Shutters, "J");
        frontCellTypeMap.Add(IDMFrontCellTypes.Doors, "T");
        frontCellTypeMap.Add(IDMFrontCellTypes.Glass_Doors, "GT");
        frontCellTypeMap.Add(IDMFrontCellTypes.Roller_shutter_fronts, "R");
      }

      if (frontCellTypeMap.ContainsKey(cell.FrontCellCategoryType))
        return frontCellTypeMap[cell.FrontCellCategoryType];

      return string.Empty;
    }

    /// <summary>
    /// Several appearance IDs share a code, for example 1, 9, 11 and 16 all give "T". An unknown ID
    /// gives an empty string, which makes BuildHandleGeometry return null.
    /// </summary>
    public string GetHandleFrontType(uint apperanceTypeID)
    {
      if (frontTypeMap != null && frontTypeMap.ContainsKey(apperanceTypeID))
        return frontTypeMap[apperanceTypeID];

      if (frontTypeMap == null)
      {
        frontTypeMap = new Dictionary<uint, string>();
        frontTypeMap.Add(1, "T");
        frontTypeMap.Add(2, "S");
        frontTypeMap.Add(5, "K");
        frontTypeMap.Add(4, "GT");
        frontTypeMap.Add(3, "A");
        frontTypeMap.Add(9, "T");
        frontTypeMap.Add(11, "T");
        frontTypeMap.Add(16, "T");
        frontTypeMap.Add(13, "S");
        frontTypeMap.Add(18, "S");
        frontTypeMap.Add(12, "A");
        frontTypeMap.Add(14, "A");
        frontTypeMap.Add(15, "A");
      }

      if (frontTypeMap.ContainsKey(apperanceTypeID))
        return frontTypeMap[apperanceTypeID];

      return string.Empty;
    }
  }
}
