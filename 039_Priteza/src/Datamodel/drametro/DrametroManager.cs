/*
 * Classifies a room object as a sanitary type and turns that type into front and flank clearance
 * values and a clearance area. GetAccessArea calls GetRoomObjectAccessibility. That method calls
 * GetSaniObjectType and looks the type up in a table. GetAccessValues rebuilds that table on each
 * call from the five static two-element arrays. The static UseSmallRoom flag is shared by all
 * callers and changes the table.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.drametro
{
  public static class DrametroManager
  {
    /// <summary>
    /// Each array holds the front value at index 0 and the flank value at index 1. The public
    /// properties hand out these same array instances, so writing an element changes every later
    /// GetAccessValues result.
    /// </summary>
    private static readonly uint[] m_wcAccessValues = new uint[] {300, 200};
    private static readonly uint[] m_bidetAccessValues = new uint[] {300, 200};
    private static readonly uint[] m_bathAccessValues = new uint[] {350, 120};
    private static readonly uint[] m_showerAccessValues = new uint[] {420, 40};
    private static readonly uint[] m_washBasinAccessValues = new uint[] {550, 50};

    /// <summary>
    /// When true, GetAccessValues sets every flank value to 10 and the wash basin front value to
    /// 450.
    /// </summary>
    public static bool UseSmallRoom { get; set; } = false;

    public static SaniObjectType GetSaniObjectType(RoomObject roomObject)
    {
      if (roomObject == null)
      {
        throw new ArgumentNullException("roomObject");
      }

      // A shower tray is recognised by having no sanitary object while belonging to a
      // ShowerDrainGroup. Any other object without a sanitary object counts as a radiator.
      var isShowerTray = roomObject.SanitaryObject == null && roomObject.Group is ShowerDrainGroup;
      if (roomObject.SanitaryObject == null && !isShowerTray)
      {
        return SaniObjectType.Radiator;
      }

      if (!isShowerTray)
      {
        if (!roomObject.SanitaryObject.IsInitialized())
        {
          // Loads the data on demand so that the subcategory read below is available.
          roomObject.SanitaryObject.LoadRequiredData();
        }
      }

      var subCategory = isShowerTray ? SanitarySubCategoryTypes.ShowerTray : roomObject.SanitaryObject.GetObjectSubcategory();

      var saniType = SaniObjectType.Radiator;

      if (subCategory == SanitarySubCategoryTypes.WC)
      {
        return SaniObjectType.WC;
      }
      if (subCategory == SanitarySubCategoryTypes.Bidet)
      {
        return SaniObjectType.Bidet;
      }
      if (subCategory == SanitarySubCategoryTypes.Bath)
      {
        return SaniObjectType.BathTub;
      }
      if (subCategory == SanitarySubCategoryTypes.ShowerTray)
      {
        return SaniObjectType.Shower;
      }
      if (subCategory == SanitarySubCategoryTypes.WashBasin)
      {
        return SaniObjectType.WashBasin;
      }
      // Only a cupboard with this object type ID maps to a wash basin. Any other cupboard falls
      // through to Radiator, and the combination check below is skipped for cupboards.
      if (subCategory == SanitarySubCategoryTypes.Cupboard)
      {
        if (roomObject.SanitaryObject.GetObjectType().ObjectTypeID == 303002)
        {
          return SaniObjectType.WashBasin;
        }
      }
      else
      {
        // For the remaining subcategories the type comes from an ObjectCombination that is the
        // connector's parent. A combination type outside the five listed throws. An object with no
        // connector or no combination ends as Radiator.
        if (roomObject.Connector != null)
        {
          var comb = roomObject.Connector.Parent as ObjectCombination;
          if (comb != null)
          {
            switch (comb.SaniType)
            {
              case SaniObjectType.WC:
                return SaniObjectType.WC;
              case SaniObjectType.Bidet:
                return SaniObjectType.Bidet;
              case SaniObjectType.BathTub:
                return SaniObjectType.BathTub;
              case SaniObjectType.WashBasin:
                return SaniObjectType.WashBasin;
              case SaniObjectType.Shower:
                return SaniObjectType.Shower;
              default:
                throw new NotImplementedException("unknown type of the sanitary ware combination");
            }
          }
        }
      }
      return saniType;
    }

    public static SaniAccessibilityValue GetRoomObjectAccessibility(RoomObject roomObject)
    {
      if (roomObject == null)
      {
        throw new ArgumentNullException("roomObject");
      }

      var saniType = GetSaniObjectType(roomObject);
      // Radiators, and any type missing from the table, get zero front and flank values, which
      // GetAccessArea turns into an empty area.
      var accessValues = new SaniAccessibilityValue(0, 0);
      Dictionary<SaniObjectType, SaniAccessibilityValue> Acc = GetAccessValues();
      
      if (saniType == SaniObjectType.WC)
      {
        return Acc[SaniObjectType.WC];
      }
      if (saniType == SaniObjectType.Bidet)
      {
        return Acc[SaniObjectType.Bidet];
      }
      if (saniType == SaniObjectType.BathTub)
      {
        return Acc[SaniObjectType.BathTub];
      }
      if (saniType == SaniObjectType.Shower)
      {
        return Acc[SaniObjectType.Shower];
      }
      if (saniType == SaniObjectType.WashBasin)
      {
        return Acc[SaniObjectType.WashBasin];
      }

      return accessValues;
    }

    public static Area GetAccessArea(RoomObject obj)
    {
      // There is no null check here; a null obj throws ArgumentNullException from
      // GetRoomObjectAccessibility.
      SaniAccessibilityValue values = GetRoomObjectAccessibility(obj);
      if (values.FrontAccessibility == 0 && values.FlankAccessibility == 0)
      {
        return Area.Empty;
      }

      // Extends the flank value past both sides of the object's width and the front value beyond
      // its thickness. Example for a WC with UseSmallRoom off (front 300, flank 200) and an object
      // 400 wide and 600 thick: x starts at -200, width 800, height 900. The rectangle is then
      // passed with the object to XYTransformable, whose ShapeOnPlane is returned.
      var areaShape = new Area(new Rectangle2D(-values.FlankAccessibility, 0, obj.Width + 2 * values.FlankAccessibility, obj.Thickness + values.FrontAccessibility));
      XYTransformable transform = new XYTransformable(obj, areaShape);
      return transform.ShapeOnPlane;
    }

    public static Dictionary<SaniObjectType, SaniAccessibilityValue> GetAccessValues()
    {
      Dictionary<SaniObjectType, SaniAccessibilityValue> saniTypeAccessibilityCorrespondency = new Dictionary<SaniObjectType, SaniAccessibilityValue>();
      // The table is built fresh on each call, so the current flag and array contents apply. For
      // example, the bath gives front 350 and flank 120, or 350 and 10 in small-room mode.
      SaniAccessibilityValue valuesBath = new SaniAccessibilityValue(BathAccessValues[0], DrametroManager.UseSmallRoom ? 10 : BathAccessValues[1]);
      saniTypeAccessibilityCorrespondency.Add(SaniObjectType.BathTub, valuesBath);
      SaniAccessibilityValue valuesShower = new SaniAccessibilityValue(ShowerAccessValues[0], DrametroManager.UseSmallRoom ? 10 : ShowerAccessValues[1]);
      saniTypeAccessibilityCorrespondency.Add(SaniObjectType.Shower, valuesShower);
      SaniAccessibilityValue valuesWash = new SaniAccessibilityValue(DrametroManager.UseSmallRoom ? 450 : WashBasinAccessValues[0], DrametroManager.UseSmallRoom ? 10 : WashBasinAccessValues[1]);
      saniTypeAccessibilityCorrespondency.Add(SaniObjectType.WashBasin, valuesWash);
      SaniAccessibilityValue valuesWC = new SaniAccessibilityValue(WCAccessValues[0], DrametroManager.UseSmallRoom ? 10 : WCAccessValues[1]);
      saniTypeAccessibilityCorrespondency.Add(SaniObjectType.WC, valuesWC);
      SaniAccessibilityValue valuesBidet = new SaniAccessibilityValue(BidetAccessValues[0], DrametroManager.UseSmallRoom ? 10 : BidetAccessValues[1]);
      saniTypeAccessibilityCorrespondency.Add(SaniObjectType.Bidet, valuesBidet);
      return saniTypeAccessibilityCorrespondency;
    }

    public static uint[] WCAccessValues
    {
      get
      {
        return m_wcAccessValues;
      }
    }
    public static uint[] BidetAccessValues
    {
      get
      {
        return m_bidetAccessValues;
      }
    }
    public static uint[] BathAccessValues
    {
      get
      {
        return m_bathAccessValues;
      }
    }
    public static uint[] ShowerAccessValues
    {
      get
      {
        return m_showerAccessValues;
      }
    }
    public static uint[] WashBasinAccessValues
    {
      get
      {
        return m_washBasinAccessValues;
      }
    }

    
  }
}
