/*
 * Specializes the counter top as a window sill sized around an aperture: UpdatePosition widens it
 * by up to CutIntoWidth on each side as far as the connector face allows, and EditFacesForDepth
 * sets its side faces to the aperture depth. The top bevel goes only to faces after the first and
 * before the last two, and vertical end faces at x 0 and x Width stay bare unless a positive
 * cut-in with AllFacesBeveled set lets the sill extend on that side. Texture size follows
 * Thickness and Width rather than stored values. The cut-in width and beveling flag are serialized
 * and cloned in addition to the counter top state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Murals
{
  [Serializable]
  public class WindowSillMural : CounterTopMural
  {
    private double m_cutIntoWidth;
    public bool m_allFacesBeveled;
    public WindowSillMural(List<Shape> shapeList, double height)
 : base(shapeList, height)
    {
    }
    /// <summary>
    /// Mapping size follows the sill's own dimensions. Assignments, including those from
    /// ApplyNewTextureMappingSize and deserialization, are discarded.
    /// </summary>
    public override double MapWidth
    {
      get
      {
        return (double)Thickness;
      }
      set
      {

      }
    }
    public override double MapHeight
    {
      get
      {
        return (double)Width;
      }
      set
      {

      }
    }
    public double CutIntoWidth
    {
      get
      {
        return m_cutIntoWidth;
      }
      set
      {
        m_cutIntoWidth = value;
      }
    }
    public bool AllFacesBeveled
    {
      get
      {
        return m_allFacesBeveled;
      }
      set
      {
        m_allFacesBeveled = value;
      }

    }
    /// <summary>
    /// Makes GetHashCode use the base hash instead of the texture fields.
    /// </summary>
    protected override bool CheckSameTexture
    {
      get
      {
        return false;
      }
    }
    /// <summary>
    /// Indices 1 to Count minus 3 are visited, so the first face and the last two never get a bevel
    /// here. Every bevelled face receives the same faceBevel instance.
    /// </summary>
    public void SetFacesBevel(FaceBevel faceBevel)
    {
      if (m_cutIntoWidth > 0 && AllFacesBeveled)
      {
        ConstructionFace connectorFace = (Connector as SideFaceConnector)?.Face;
        // The left end is treated as a side face when the sill starts less than CutIntoWidth from
        // the connector face's start, meaning the full cut-in did not fit. With CutIntoWidth 50,
        // an aperture at 30 gives DistanceX 0, so this is true.
        bool isSideFaceLeft = connectorFace != null && (DistanceX < CutIntoWidth);
        // The right end is treated as a side face when the sill reaches within 0.1 of the
        // connector face's end. For example, length 2000, DistanceX 1000 and Width 1000 give 0.
        bool isSideFaceRight = connectorFace != null && (((connectorFace.Length) - (DistanceX + Width)) < 0.1d);
        for (int i = 1; i < Faces.Count - 2; i++)
        {
          ConstructionFace face = Faces[i];
          if (isSideFaceLeft)
          {
            // A vertical face at x about 0 loses its bevel only on a side that counts as a side
            // face; otherwise it falls through and is bevelled.
            if (Math.Abs(face.StartPoint.X) < 0.1)
            {
              if ((Math.Abs(face.StartPoint.X - face.EndPoint.X) < 0.1))
              {
                face.TopFaceBevel = null;
                continue;
              }
            }
          }
          if (isSideFaceRight)
          {
            if (Math.Abs(face.StartPoint.X - Width) < 0.1)
            {
              if ((Math.Abs(face.StartPoint.X - face.EndPoint.X) < 0.1))
              {
                face.TopFaceBevel = null;
                continue;
              }
            }
          }
          face.TopFaceBevel = faceBevel;
        }
      }
      else
      {
        for (int i = 1; i < Faces.Count - 2; i++)
        {
          // Without a cut-in or AllFacesBeveled, both vertical end faces stay bare and the rest
          // get the bevel.
          Faces[i].TopFaceBevel = IsSideFace(Faces[i]) == true ? null : faceBevel;
        }
      }
    }

    public void SetFacesBevelHeight(double height)
    {
      for (int i = 1; i < Faces.Count - 2; i++)
      {
        if (Faces[i].TopFaceBevel != null &&
          !IsSideFace(Faces[i]))
        {
          Faces[i].TopFaceBevel.ChangeHeight(height);
        }
      }
    }
    public void EditFacesForDepth(double apertureDepth)
    {
      const double tolerance = 0.01d;
      // Side faces end 0.1 short of the aperture depth, for example 249.9 for a depth of 250.
      double allowanceAmount = apertureDepth - 0.1d;
      foreach (var face in Faces)
      {
        if (IsSideFace(face))
        {
          // Only side faces with an end at y 0 or below, within 0.01, are moved. The end at y 0
          // stays fixed and the other end is set along Direction.
          if (face.StartPoint.Y < (0 + tolerance) || face.EndPoint.Y < (0 + tolerance))
          {
            if (face.StartPoint.Y < (0 + tolerance))
            {
              face.EndPoint = face.StartPoint + (allowanceAmount * face.Direction);
              // The neighbouring face is moved with it so the outline stays closed before Update
              // rebuilds the shape.
              face.NextFace.StartPoint = face.EndPoint;
            }
            else
            {
              face.StartPoint = face.EndPoint - (allowanceAmount * face.Direction);
              face.PrevFace.EndPoint = face.StartPoint;
            }
          }
        }
      }
      Update();
    }
    public void UpdatePosition(Aperture aperture)
    {
      SideFaceConnector faceConnector = Connector as SideFaceConnector;
      // Without a SideFaceConnector the face is null, and the overload below leaves the sill
      // unchanged.
      UpdatePosition(aperture, faceConnector?.Face);
    }

    public void UpdatePosition(Aperture aperture, ConstructionFace connectorFace)
    {
      if (aperture == null || connectorFace == null)
      {
        return;
      }
      // The left extension is the full CutIntoWidth unless the aperture starts closer than that to
      // the face start, in which case the sill starts at 0.
      double allowanceLeft = (aperture.Distance - CutIntoWidth) < 0 ? aperture.Distance : CutIntoWidth;
      double allowanceRight = (aperture.Distance + aperture.Width + CutIntoWidth);
      double connectorFaceLength = connectorFace.Length;
      // The right extension is CutIntoWidth when it fits within the face length, otherwise
      // whatever space is left, never negative. With CutIntoWidth 50, Distance 30, Width 800 and
      // length 1000, this gives Width 880 and DistanceX 0.
      double allowanceWidth = ((connectorFaceLength) - (allowanceRight)) < 0 ? Math.Max(0, (connectorFaceLength) - aperture.Distance - aperture.Width) : CutIntoWidth;
      Width = aperture.Width + allowanceLeft + allowanceWidth;
      DistanceX = aperture.Distance - allowanceLeft;
    }
    public override void RefreshAllFaceToBevelAssignments(WallCollection levelWalls)
    {
      // Unlike the counter top, no wall test runs and the splash profiles and flag are left as
      // they are.
      ApplyOuterTopFaceBevelToThisCounterTopMural(GetSideTopFaceBevel(), levelWalls);
    }
    public override void ApplyOuterTopFaceBevelToThisCounterTopMural(FaceBevel topFaceBevelToApply, WallCollection levelWalls)
    {
      if (topFaceBevelToApply == null)
      {
        return;
      }
      // A single clone is passed to SetFacesBevel, so the sill's faces share it rather than the
      // caller's instance.
      FaceBevel faceBevel = (FaceBevel)topFaceBevelToApply.DeepClone();
      for (int i = 1; i < Faces.Count - 2; i++)
      {
        SetFacesBevel(faceBevel);
      }
    }
    public bool IsSideFace(ConstructionFace face)
    {
      if (IsLeftSideFace(face))
      {
        return true;
      }
      if (IsRightSideFace(face))
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// A left side face starts at x about 0 and is vertical within 0.01. The right test does the
    /// same at x about Width.
    /// </summary>
    private bool IsLeftSideFace(ConstructionFace face)
    {
      double tolerance = 0.01;
      if (Math.Abs(face.StartPoint.X) < tolerance)
      {
        return (Math.Abs(face.StartPoint.X - face.EndPoint.X) < tolerance) ? true : false;
      }
      return false;
    }
    private bool IsRightSideFace(ConstructionFace face)
    {
      double tolerance = 0.01;
      if (Math.Abs(face.StartPoint.X - Width) < tolerance)
      {
        return (Math.Abs(face.StartPoint.X - face.EndPoint.X) < tolerance) ? true : false;
      }
      return false;
    }
    /// <summary>
    /// A sill can be connected to, unlike a plain counter top.
    /// </summary>
    public override bool IsConnectable()
    {
      return true;
    }
    private WindowSillMural(SerializationInfo info, StreamingContext context)
 : base(info, context)
    {
      // Read in addition to the counter top fields. The keys match those written in GetObjectData.
      m_cutIntoWidth = info.GetDouble("m_cutIntoWidth");
      m_allFacesBeveled = info.GetBoolean("m_allFacesBeveled");
    }
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("m_cutIntoWidth", m_cutIntoWidth);
      info.AddValue("m_allFacesBeveled", m_allFacesBeveled);
    }
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      DisconnectMural();
      return new WindowSillMural(this, mapDict);
    }

    private WindowSillMural(WindowSillMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
    : base(srcObj, mapDict)
    {
      // Runs after the base copy constructor, which also restores the source's connections.
      srcObj.RestoreMuralConnections();
      m_cutIntoWidth = srcObj.CutIntoWidth;
      AllFacesBeveled = srcObj.AllFacesBeveled;
    }
  }
}
