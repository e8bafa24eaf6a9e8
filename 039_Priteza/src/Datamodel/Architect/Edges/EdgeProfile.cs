/*
 * Builds the 3D body of an edge profile between the edge's two surfaces. The 2D cross-section
 * comes from CornerEdgeBuilder and is cached lazily in m_shape. CreateObject3D places a start
 * plane at the edge start, shifted by overlap size changes, and works out the extrusion range from
 * the edge length, StartDistance and the corner parameters at both ends. Where a corner needs a
 * cut, it replaces the end cut planes, then extrudes and caps the section through
 * ProcessEdgeExtruding and wraps the result with the material. InvalidateObject3D drops the cached
 * section, so the next access to Shape rebuilds it.
 */
namespace Priteza.Datamodel.Architect.Edges
{
  using System;
  using System.Collections.Generic;
  using global::Priteza.Datamodel.Details.Common;
  using global::Priteza.Geom2D;
  using global::Priteza.Geom2D.Shapes;
  using global::Priteza.Geom2D.Shapes.Tools;
  using global::Priteza.Geom3D;
  using global::Priteza.Geom3D.Objects3d;

  /// <summary>
  /// Defines profile of edge between two plates.
  /// </summary>
  [Serializable]
  public class EdgeProfile : BaseEdgeProfile
  {
    /// <summary>
    /// Not serialized; after deserialization the Shape getter rebuilds it from the edge on first
    /// access.
    /// </summary>
    [NonSerialized]
    private Area m_shape;
    /// <summary>
    /// This attribute applies to m_shape2 below, so m_shape2 is also left out of serialization and
    /// filled lazily through Shape2.
    /// </summary>
    [NonSerialized]

    private Area m_shape2;

    /// <summary>
    /// Initializes a new instance of the <see cref="EdgeProfile"/> class.
    /// </summary>
    /// <param name="edgeObject">The edge object.</param>
    /// <exception cref="ArgumentNullException">edgeObject</exception>
    public EdgeProfile(EdgeObject edgeObject)
    {
      if (edgeObject == null)
      {
        throw new ArgumentNullException(nameof(edgeObject));
      }

      this.EdgeObject = edgeObject;
    }

    /// <summary>
    /// Gets the shape.
    /// </summary>
    /// <value>The shape.</value>
    protected Area Shape
    {
      get
      {
        // If CreateShape returns null, nothing is cached and the build is tried again on every
        // access.
        if (this.m_shape is null)
        {
          this.m_shape = this.CreateShape();
        }

        return this.m_shape;
      }
    }

    protected override Area Shape2
    {
      get
      {
        if (this.m_shape2 is null)
        {
          this.m_shape2 = this.GetAreaForShape2Data();
        }
        return this.m_shape2;
      }
    }

    public Area GetShapeClone()
    {
      if (Shape is null)
      {
        return null;
      }

      return Shape.Clone();
    }

    /// <summary>
    /// Only m_shape is cleared here; m_shape2 keeps its cached area.
    /// </summary>
    protected override void InvalidateObject3D()
    {
      base.InvalidateObject3D();
      this.m_shape = null;
    }

    public override bool IsValid()
    {
      // The edge is valid only if its two surfaces are perpendicular and neither side's region is
      // fully connected.
      if (!EdgeTools.AreSurfacesPerpendicular(Edge.Left, Edge.Right))
      {
        return false;
      }
      // The master region is tested when there is one; otherwise the main region is tested.
      if ((this.Edge.Left.MainRegion.MasterRegion ?? this.Edge.Left.MainRegion).IsFullConnected())
      {
        return false;
      }
      if ((this.Edge.Right.MainRegion.MasterRegion ?? this.Edge.Right.MainRegion).IsFullConnected())
      {
        return false;
      }
      return true;
    }

    private Area CreateShape()
    {
      // The type is null when the overlap is not an EdgeObjectOverlap, and CornerEdgeBuilder
      // receives that null.
      EdgeOverlapType? localType = (this.Edge.Overlap as EdgeObjectOverlap)?.Type;
      return CornerEdgeBuilder.GetEdgeArea(this.EdgeObject, localType);
    }

    /// <summary>
    /// Creates sweep for edge.
    /// </summary>
    /// <returns></returns>
    protected override Object3D CreateObject3D()
    {
      Edge edge = this.Edge;
      Vector3D edgeVector = edge.End.Location - edge.Start.Location;
      // A missing or empty section yields an empty group instead of a body.
      if (Shape is null || Shape.IsEmpty())
      {
        return new Object3DGroup();
      }

      bool hasOverlap = edge.Overlap is EdgeObjectOverlap;
      EdgeObjectOverlap overlap = edge.Overlap as EdgeObjectOverlap;
      // A 45-degree overlap with a negative global angle between the surfaces is treated as having
      // no size change.
      var reversedOverlap = hasOverlap &&
          overlap.Type == EdgeOverlapType.Angle45 &&
          edge.Left.GetGlobalAngle(edge.Right) < 0;
      // For a Left overlap this is the left tile thickness minus the visible width; otherwise the
      // right thickness is used. For example, a thickness of 10 and an EVisibleWidth of 8 give 2.
      double leftSizeChange = !hasOverlap || reversedOverlap ? 0 :
          overlap.Type == EdgeOverlapType.Left ?
          (edge.Left.FillRegionTilesThickness) - this.EdgeObject.EVisibleWidth :
          (edge.Right.FillRegionTilesThickness) - this.EdgeObject.EVisibleWidth;
      double rightSizeChange = !hasOverlap || reversedOverlap ? 0 :
          overlap.Type == EdgeOverlapType.Left ?
          (edge.Right.FillRegionTilesThickness) - this.EdgeObject.EVisibleHeight :
          (edge.Left.FillRegionTilesThickness) - this.EdgeObject.EVisibleHeight;

      // A side with no tile thickness never shifts the profile.
      if (edge.Left.FillRegionTilesThickness == 0)
      {
        leftSizeChange = 0;
      }

      if (edge.Right.FillRegionTilesThickness == 0)
      {
        rightSizeChange = 0;
      }

      // calculate plane
      Plane startPlane = new Plane(edge.Start.Location, edge.Right.GlobalPlane.Normal,
          edge.Left.GlobalPlane.Normal);
      if (hasOverlap)
      {
        // The base point moves along each surface normal. Which size change goes to which normal
        // depends on the overlap type.
        startPlane.BasePoint += (edge.Left.GlobalPlane.Normal)
                * (overlap.Type == EdgeOverlapType.Left
                    ? leftSizeChange
                    : rightSizeChange);
        startPlane.BasePoint += (edge.Right.GlobalPlane.Normal)
                * (overlap.Type == EdgeOverlapType.Left
                    ? rightSizeChange
                    : leftSizeChange);
      }

      // calculate extrude params
      double length = startPlane.Normal * edgeVector;
      // The signed projection of the edge onto the plane normal gives its direction: a negative
      // value means the extrusion runs backwards.
      double absLength = Math.Abs(length);

      double distance;
      double point;

      
      var edgeLength = edge.Length;
      // A zero edge length means the profile runs along the whole projected length.
      if (edgeLength == 0)
      {
        edgeLength = absLength;
      }

      // Example: absLength 100, StartDistance 20 and edgeLength 90 are clamped to 80, so the
      // extrusion ends at 100.
      if (edgeLength + edge.StartDistance > absLength)
      {
        // it's NOT okay, extrude go beyond beam for extra change
        edgeLength = absLength - edge.StartDistance;
      }

      // This is negative when StartDistance alone exceeds the projected length; no body is built
      // then.
      if (edgeLength < 0)
      {
        return new Object3DGroup();
      }

      // look into args for placement related to beam width and height
      ProfileCornerParams start = ProfileCornerCalculator.CalculateParams(edge, edge.Start);
      ProfileCornerParams end = ProfileCornerCalculator.CalculateParams(edge, edge.End);

      // Example: StartDistance 20, edgeLength 80, start change 5 and end change 3 give distance 15
      // and point 103. When reversed, they give -103 and -15.
      if (length >= 0)
      {
        distance = edge.StartDistance - start.LengthChange;
        point = edge.StartDistance + edgeLength + end.LengthChange;
      }
      else
      {
        distance = -edge.StartDistance - edgeLength - end.LengthChange;
        point = -edge.StartDistance + start.LengthChange;
      }

      // The global flatness is set to 0.5 for this extrusion and restored once extruding is done.
      double flatness = BaseTool3D.DefaultFlatness;
      BaseTool3D.DefaultFlatness = 0.5;

      var extrudeMaker = new ExtrudeMaker(startPlane, distance, point);
      bool reversed = length < 0;
      Vector3D dir = edgeVector;
      dir.Normalize();
      // When reversed, the maker's end plane lies at the edge start, so the start and end planes
      // swap.
      var cutPlaneStart = reversed ? extrudeMaker.EndCutPlane : extrudeMaker.StartCutPlane;
      if (start.NeedCut)
      {
        // No custom cut is made when the common surface is parallel to the edge direction.
        // Otherwise the cut plane passes through the origin point, along the common surface normal
        // and along the sum of the three corner normals.
        if (!(start.CommonSurface.GlobalPlane.Normal == dir || start.CommonSurface.GlobalPlane.Normal == -dir))
        {
          Vector3D distanceVector = Vector3D.Zero;
          double distance2 = leftSizeChange;
          // Example: with an overlap and a leftSizeChange of -2, the start cut point moves 2 units
          // along dir.
          if (hasOverlap && distance2 < 0)
          {
            distanceVector = -dir * distance2;
          }
          Point3D ori = cutPlaneStart.BasePoint + distanceVector;
          Point3D pt1 = ori + start.CommonSurface.GlobalPlane.Normal;
          Vector3D imaginaryNormal = edge.Start.Surface1.GlobalPlane.Normal + edge.Start.Surface2.GlobalPlane.Normal + edge.Start.Surface3.GlobalPlane.Normal;
          Point3D pt2 = ori + imaginaryNormal;
          cutPlaneStart = new Plane(ori, pt1, pt2);
        }

      }
      var cutPlaneEnd = reversed ? extrudeMaker.StartCutPlane : extrudeMaker.EndCutPlane;
      if (end.NeedCut)
      {
        if (!(end.CommonSurface.GlobalPlane.Normal == dir || end.CommonSurface.GlobalPlane.Normal == -dir))
        {
          Vector3D distanceVector = Vector3D.Zero;
          // The end cut uses leftSizeChange as well; a value of -2 moves the end point 2 units
          // against dir.
          double distance2 = leftSizeChange;
          if (hasOverlap && distance2 < 0)
          {
            distanceVector = dir * distance2;
          }
          Point3D ori = cutPlaneEnd.BasePoint + distanceVector;
          Point3D pt1 = ori + end.CommonSurface.GlobalPlane.Normal;
          Vector3D imaginaryNormal = edge.End.Surface1.GlobalPlane.Normal + edge.End.Surface2.GlobalPlane.Normal + edge.End.Surface3.GlobalPlane.Normal;
          Point3D pt2 = ori + imaginaryNormal;
          cutPlaneEnd = new Plane(ori, pt1, pt2);
        }
      }


      // cutPlaneEnd is passed as endPlane and cutPlaneStart as startPlane; ProcessEdgeExtruding
      // swaps them again when reversed.
      IndexedFaceSet fig3d = this.ProcessEdgeExtruding(reversed, startPlane, cutPlaneEnd,
          cutPlaneStart);

      BaseTool3D.DefaultFlatness = flatness;
      var factory = new MaterialObejct3D(this.Material, fig3d);

      // The light effect is optional; when it exists, the result is a group of both objects.
      Object3D lightEffect = this.GetLightObject3D(reversed, startPlane, cutPlaneEnd,
          cutPlaneStart);
      if (lightEffect != null)
      {
        return new Object3DGroup() { Children = { factory, lightEffect } };
      }
      return factory;
    }

    private IndexedFaceSet ProcessEdgeExtruding(bool reversed, Plane plane, Plane endPlane,
        Plane startPlane, Area shape = null)
    {

      // When reversed, the bounding planes are swapped so the sweep goes between the same two cut
      // planes in the other direction.
      ExtrudeMaker extrudeMaker2 = reversed
          ? new ExtrudeMaker(plane, endPlane, startPlane)
          : new ExtrudeMaker(plane, startPlane, endPlane);
      // An explicit shape replaces the cached section for the sweep only.
      if (shape == null)
      {
        shape = this.Shape;
      }
      IndexedFaceSet fig3d = extrudeMaker2.Extrude(shape);
      // The caps are always built from this.Shape: the first at the start-side plane with true,
      // the second at the other plane with false.
      CapMaker capTempMaker = new CapMaker(plane, reversed ? endPlane : startPlane);
      fig3d.Add(capTempMaker.Cap(this.Shape, true));
      capTempMaker = new CapMaker(plane, reversed ? startPlane : endPlane);
      fig3d.Add(capTempMaker.Cap(this.Shape, false));
      return fig3d;
    }

    #region Construction

    /// <summary>
    /// Only the base state is read; the cached areas are rebuilt when first needed.
    /// </summary>
    protected EdgeProfile(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) :
        base(info, context)
    {
    }

    /// <summary>
    /// Saves object to given serialization info.
    /// </summary>
    /// <param name="info">a Serialization Information object</param>
    /// <param name="context">a Streaming Context object</param>
    public override void GetObjectData(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
      // This class adds nothing of its own to the stream.
      base.GetObjectData(info, context);
    }

    #endregion

    #region DeepClone

    /// <summary>
    /// Helper method for deep clonning. It clones underlaing data.
    /// </summary>
    /// <param name="mapDict">A map of references already cloned.</param>
    /// <returns></returns>
    protected override DeepCloneable
        DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      // The copy constructor copies only the base state, so the clone builds its own cached
      // sections.
      return new EdgeProfile(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EdgeProfile"/>
    /// class, which is a copy of given one.
    /// </summary>
    /// <param name="s">The object to be copied.</param>
    /// <param name="mapDict">A map dictionary of references already
    /// cloned.</param>
    private EdgeProfile(EdgeProfile s, IDictionary<DeepCloneable,
        DeepCloneable> mapDict) :
        base(s, mapDict)
    {
    }

    #endregion
  }
}
