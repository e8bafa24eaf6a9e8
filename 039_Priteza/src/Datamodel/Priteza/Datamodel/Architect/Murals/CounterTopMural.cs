/*
 * Models a counter top built from 2D shapes and a height. It can take the region connections,
 * connector, mounting height and height from an existing mural, and it carries a material and
 * texture-mapping values that are serialized, cloned and compared along with the base state.
 * Bevels and profiles are assigned by wall contact: a face counts as touching a wall when every
 * segment of its outline has both ends and its midpoint on that wall's transformed path.
 * RefreshAllFaceToBevelAssignments uses this test to give the outer top bevel to faces away from
 * walls and the splash and front profiles to faces against walls, and it clears both profiles when
 * no face touches any wall.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Murals
{
  [Serializable]
  public class CounterTopMural : FreeMural
  {
    /// <summary>
    /// User-facing height measured at the top surface. The getter takes the connector location's Z
    /// in local connector space and adds Height. The setter stores MountingHeight as that value
    /// minus Height, so setting 900 with Height 40 gives MountingHeight 860.
    /// </summary>
    public override double UserMountingHeight
    {
      get
      {
        return LocalConnectorMatrix.Inverse.Transform(GlobalConnector.Location).Z + (Height);
      }
      set
      {
        MountingHeight = value - (Height);
      }
    }
    protected CounterTopMural(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("Null info Object");
      }
      // Each key read here must match the key written in GetObjectData. A derived class whose Map
      // properties ignore assignment drops these values.
      MapTranslationX = (double)info.GetValue("MapTranslationX", typeof(double));
      MapTranslationY = (double)info.GetValue("MapTranslationY", typeof(double));
      MapWidth = (double)info.GetValue("MapWidth", typeof(double));
      MapHeight = (double)info.GetValue("MapHeight", typeof(double));
      Material = (Material)info.GetValue("Material", typeof(Material));
      IsSplashProfileEnabled = (bool)info.GetValue("IsSplashProfileEnabled", typeof(bool));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Base state is written first. The keys below are the same six that the deserialization
      // constructor reads back.
      base.GetObjectData(info, context);
      info.AddValue("MapTranslationX", MapTranslationX);
      info.AddValue("MapTranslationY", MapTranslationY);
      info.AddValue("MapWidth", MapWidth);
      info.AddValue("MapHeight", MapHeight);
      info.AddValue("Material", Material);
      info.AddValue("IsSplashProfileEnabled", IsSplashProfileEnabled);
    }
    /// <summary>
    /// Builds a counter top from new shapes while taking over the source mural's top and bottom
    /// region connections, its connector state and its height. The shape list is not inverted here
    /// only if isInverted is false.
    /// </summary>
    public CounterTopMural(List<Shape> shapeList, bool isInverted, Mural baseFreeMural) : base(shapeList, isInverted)
    {
      // Top-face regions go only to this mural's top face and bottom-face regions only to its
      // bottom face, each as a detached deep clone.
      foreach (Region region in baseFreeMural.TopFace.Surface.MainRegion.Connections)
      {
        CloneRegionAndAddToThisMural(region, true);
      }
      foreach (Region region in baseFreeMural.BottomFace.Surface.MainRegion.Connections)
      {
        CloneRegionAndAddToThisMural(region, false);
      }

      // Links the two global connectors before the local connector is copied.
      baseFreeMural.GlobalConnector.SetTo(GlobalConnector);
      // MountingHeight is copied only together with a connector, so a source without a connector
      // leaves the mounting height at its default.
      if (baseFreeMural.Connector != null)
      {
        Connector = baseFreeMural.Connector.Copy();
        MountingHeight = baseFreeMural.MountingHeight;
      }
      Height = baseFreeMural.Height;
    }
    /// <summary>
    /// Used by subclasses that set up their own placement; the shapes are never inverted and only
    /// the height is given.
    /// </summary>
    protected CounterTopMural(List<Shape> shapeList, double height) : base(shapeList, false)
    {
      Height = height;
    }
    private void CloneRegionAndAddToThisMural(Region inputRegion, bool isTopFaceUsed)
    {
      Region clonedRegion = (Region)inputRegion.DeepClone();
      // The clone is cut loose from the source's region hierarchy before it is added, so it
      // belongs only to this mural's face.
      clonedRegion.RemoveParentRegion();
      if (isTopFaceUsed)
      {
        TopFace.Surface.MainRegion.Connections.Add(clonedRegion);
      }
      else
      {
        BottomFace.Surface.MainRegion.Connections.Add(clonedRegion);
      }
    }

    /// <summary>
    /// Texture placement and size on the counter top. ApplyNewTextureMappingSize resets the offsets
    /// and sets the size.
    /// </summary>
    public double MapTranslationX { get; set; }
    public double MapTranslationY { get; set; }
    public virtual double MapWidth { get; set; }
    public virtual double MapHeight { get; set; }
    public Material Material { get; set; }
    public bool IsSplashProfileEnabled { get; set; }

    /// <summary>
    /// A counter top cannot be connected to. It also turns off the covering layer and auto tiling,
    /// as the members below show.
    /// </summary>
    public override bool IsConnectable()
    {
      return false;
    }
    public override bool EnabledCoveringlayer
    {
      get
      {
        return false;
      }
    }
    /// <summary>
    /// Changes the top bevel height on each beveled face. Faces that share one bevel instance pass
    /// it to ChangeHeight more than once.
    /// </summary>
    public void ChangeHeightOfTopSideFaceBevel(double value)
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsTopSideBeveled)
        {
          face.TopFaceBevel.ChangeHeight(value);
        }
      }
    }
    public void ChangeHeightOfBuiltOnProfile(double value)
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsBuiltOnProfileApplied)
        {
          face.BuiltOnProfile.ChangeHeight(value);
        }
      }
    }
    public void ChangeHeightOfBuiltOnProfile(double height, double width)
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsBuiltOnProfileApplied)
        {
          face.BuiltOnProfile.ChangeHeight(height, width);
        }
      }
    }
    public void ChangeHeightOfBuiltOnFrontProfile(double value)
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsBuiltOnFrontProfileApplied)
        {
          // The front profile keeps its current width; only the height changes.
          face.BuiltOnFrontProfile.ChangeHeight(value, face.BuiltOnFrontProfile.Width);
        }
      }
    }
    public bool IsSideTopBevelSpecified()
    {
      if (GetSideTopFaceBevel() != null)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Returns the first beveled face's bevel, or null when none is beveled. The other Get methods
    /// follow the same first-match rule, and the Is...Specified methods only test their result for
    /// null.
    /// </summary>
    public FaceBevel GetSideTopFaceBevel()
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsTopSideBeveled)
        {
          return face.TopFaceBevel;
        }
      }
      return null;
    }
    public FaceBevel GetSplashProfileFaceBevel()
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsBuiltOnProfileApplied)
        {
          return face.BuiltOnProfile;
        }
      }
      return null;
    }
    public FaceBevel GetFrontProfileFaceBevel()
    {
      foreach (ConstructionFace face in Faces)
      {
        if (face.IsBuiltOnFrontProfileApplied)
        {
          return face.BuiltOnFrontProfile;
        }
      }
      return null;
    }
    public bool IsSplashFrontProfileSpecified()
    {
      if (GetFrontProfileFaceBevel() != null)
      {
        return true;
      }
      return false;
    }
    public bool IsSplashProfileSpecified()
    {
      if (GetSplashProfileFaceBevel() != null)
      {
        return true;
      }
      return false;
    }
    public bool IsConnectedToWalls(WallCollection wallCollection)
    {
      foreach (ConstructionFace face in Faces)
      {
        if (IsFaceConnectedToWalls(face, wallCollection))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Add is called once for each matching face and wall pair, so a wall touching several faces is
    /// added that many times.
    /// </summary>
    public WallCollection GetConnectedWalls(WallCollection wallCollection)
    {
      WallCollection connectedWalls = new WallCollection();
      foreach (ConstructionFace face in Faces)
      {
        foreach (Wall wall in wallCollection)
        {
          if (IsFaceConnectedToWall(face, wall))
          {
            connectedWalls.Add(wall);
          }
        }
      }
      return connectedWalls;
    }

    public bool IsFaceConnectedToWalls(ConstructionFace inputFace, WallCollection wallCollection)
    {
      foreach (Wall wall in wallCollection)
      {
        if (IsFaceConnectedToWall(inputFace, wall))
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// A face counts as touching a wall only if every segment of its outline, in world coordinates,
    /// has both endpoints and its midpoint on the wall's outline. A face whose shape yields no
    /// segments returns true.
    /// </summary>
    private bool IsFaceConnectedToWall(ConstructionFace face, Wall wall)
    {
      // The face shape is taken into world space with its construction's 2D matrix, so it can be
      // compared with the wall path transformed below.
      List<Segment2D> faceSegments = global::Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateSegmentsFromShape(face.Shape, face.Construction.GetMatrix2D(), 1);

      foreach (Segment2D facesegment in faceSegments)
      {
        AffineTransform wallAffineTransform = wall.GetMatrix2D();
        GeneralPath wallPath = new GeneralPath(wall.Shape);
        // The wall outline is moved into the same world space as the face segments.
        wallPath.Transform(wallAffineTransform);

        Point2D midPointOfFaceSegment = global::Priteza.Datamodel.Priteza.Geom3D.CountertopGeometryHelper.CalculateMiddlePointBetweenTwo2DPoints(facesegment.P1,facesegment.P2);
        // One segment that misses the wall at either end or at its midpoint makes the whole face
        // count as not connected.
        if (!global::Priteza.Datamodel.Priteza.Geom3D.CountertopGeometryHelper.IsPathHasPoints(wallPath, facesegment.P1, facesegment.P2, midPointOfFaceSegment))
        {
          return false;
        }
      }
      return true;
    }

    public override bool ForbidAutoTiling
    {
      get { return true; }
    }
    /// <summary>
    /// The existing bevel and profiles are read from the faces first and then reapplied, so a
    /// change in wall layout moves them to the right faces.
    /// </summary>
    public virtual void RefreshAllFaceToBevelAssignments(WallCollection levelWalls)
    {
      // The outer top bevel is applied whether or not any wall touches, and it goes only to faces
      // away from walls.
      ApplyOuterTopFaceBevelToThisCounterTopMural(GetSideTopFaceBevel(), levelWalls);
      if (IsConnectedToWalls(levelWalls))
      {
        FaceBevel splashProfile = GetSplashProfileFaceBevel();
        if (splashProfile != null)
        {
          ApplySplashProfileToThisCountertopMural(splashProfile, levelWalls);
        }
        FaceBevel frontProfile = GetFrontProfileFaceBevel();
        if (frontProfile != null)
        {
          ApplySplashFrontProfileToThisCountertopMural(frontProfile, levelWalls);
        }
      }
      else
      {
        // With no wall contact, the splash flag is turned off and both profiles are removed from
        // every face.
        IsSplashProfileEnabled = false;
        RemoveSplashFrontProfileFromThisCountertopMural();
        RemoveSplashProfileFromThisCountertopMural();
      }
    }
    private void RemoveSplashProfileFromThisCountertopMural()
    {
      foreach (ConstructionFace face in Faces)
      {
        face.BuiltOnProfile = null;
      }
    }
    private void RemoveSplashFrontProfileFromThisCountertopMural()
    {
      foreach (ConstructionFace face in Faces)
      {
        face.BuiltOnFrontProfile = null;
      }
    }
    /// <summary>
    /// Every face against a wall gets the same single clone, so a later ChangeHeight on one of them
    /// affects all. A null profile clears the profile on every face.
    /// </summary>
    public virtual void ApplySplashProfileToThisCountertopMural(FaceBevel splashProfileToApply, WallCollection levelWalls)
    {
      FaceBevel cloned = null;
      if (splashProfileToApply != null)
      {
        cloned = (FaceBevel)splashProfileToApply.DeepClone();
      }
      foreach (ConstructionFace face in Faces)
      {
        if (IsFaceConnectedToWalls(face, levelWalls))
        {
          face.BuiltOnProfile = cloned;
        }
        else
        {
          face.BuiltOnProfile = null;
        }
      }
    }

    /// <summary>
    /// Same assignment rule as the splash profile, applied to the front profile slot.
    /// </summary>
    public void ApplySplashFrontProfileToThisCountertopMural(FaceBevel splashProfileToApply, WallCollection levelWalls)
    {
      FaceBevel cloned = null;
      if (splashProfileToApply != null)
      {
        cloned = (FaceBevel)splashProfileToApply.DeepClone();
      }
      foreach (ConstructionFace face in Faces)
      {
        if (IsFaceConnectedToWalls(face, levelWalls))
        {
          face.BuiltOnFrontProfile = cloned;
        }
        else
        {
          face.BuiltOnFrontProfile = null;
        }
      }
    }

    /// <summary>
    /// Complement of the profile rule: faces away from walls share one clone and faces against
    /// walls lose their top bevel. A null bevel leaves every face unchanged.
    /// </summary>
    public virtual void ApplyOuterTopFaceBevelToThisCounterTopMural(FaceBevel topFaceBevelToApply, WallCollection levelWalls)
    {
      if (topFaceBevelToApply != null)
      {
        FaceBevel cloned = (FaceBevel)topFaceBevelToApply.DeepClone();
        foreach (ConstructionFace face in Faces)
        {
          if (!IsFaceConnectedToWalls(face, levelWalls))
          {
            face.TopFaceBevel = cloned;
          }
          else
          {
            face.TopFaceBevel = null;
          }
        }
      }
    }
    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      return (obj is CounterTopMural) && Equals((CounterTopMural)obj);
    }
    protected virtual bool CheckSameTexture
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Two counter tops are equal only when both identifiers, the material and all texture-mapping
    /// values match. Equals gives the same result whatever CheckSameTexture returns.
    /// </summary>
    private bool Equals(CounterTopMural mural)
    {
      return (InternalID == mural.InternalID &&
          object.Equals(Material, mural.Material) &&
          MapTranslationX.Equals(mural.MapTranslationX) &&
          MapTranslationY.Equals(mural.MapTranslationY) &&
          MapWidth.Equals(mural.MapWidth) &&
          MapHeight.Equals(mural.MapHeight) &&
          IsSplashProfileEnabled == mural.IsSplashProfileEnabled &&
          ID == mural.ID);
    }
    public override int GetHashCode()
    {
      // Subclasses that return false here fall back to the base hash instead of hashing the
      // texture fields.
      if (CheckSameTexture == false)
      {
        return base.GetHashCode();
      }
      // unchecked lets the multiply-and-xor chain wrap on overflow instead of throwing.
      unchecked
      {
        var hashCode = (Material != null ? Material.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ MapTranslationX.GetHashCode();
        hashCode = (hashCode * 397) ^ MapTranslationY.GetHashCode();
        hashCode = (hashCode * 397) ^ MapWidth.GetHashCode();
        hashCode = (hashCode * 397) ^ MapHeight.GetHashCode();
        hashCode = (hashCode * 397) ^ IsSplashProfileEnabled.GetHashCode();
        hashCode = (hashCode * 397) ^ ID.GetHashCode();
        hashCode = (hashCode * 397) ^ InternalID.GetHashCode();
        return hashCode;
      }
    }
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      // The source's connections are removed before the copy is made, so the cloned base state
      // does not carry them. The copy constructor then restores them on the source.
      DisconnectMural();
      return new CounterTopMural(this, mapDict);
    }

    protected CounterTopMural(CounterTopMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        : base(srcObj, mapDict)
    {
      // This runs after the base copy, once the disconnected state has been captured.
      srcObj.RestoreMuralConnections();
      // The clone gets its own copy of the material instead of sharing the source's instance.
      Material = srcObj.Material != null ? (Material)srcObj.Material.Clone() : null;
      IsSplashProfileEnabled = srcObj.IsSplashProfileEnabled;
      MapHeight = srcObj.MapHeight;
      MapWidth = srcObj.MapWidth;
      MapTranslationX = srcObj.MapTranslationX;
      MapTranslationY = srcObj.MapTranslationY;
    }
    /// <summary>
    /// Sets the mapping to one texture tile placed at the origin, for example a 600 by 400 texture
    /// gives MapWidth 600, MapHeight 400 and offsets 0.
    /// </summary>
    public void ApplyNewTextureMappingSize(SizeF textureSize)
    {
      MapTranslationX = 0;
      MapTranslationY = 0;

      MapWidth = (double)textureSize.Width;
      MapHeight = (double)textureSize.Height;
    }
  }
}
