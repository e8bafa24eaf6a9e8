/*
 * Holds the numeric parameters of a hair effect as plain settable properties and carries them
 * through three paths: binary serialization by key name, a memberwise clone, and a field-by-field
 * value comparison. GetObjectData and the protected constructor use the same nineteen key strings,
 * so a key renamed in one must be renamed in the other or the value is lost on reload. No property
 * is validated or range-checked here, so any int, float or bool a caller sets is stored and
 * written as is.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects {
  /// <summary>
  /// Serializable together with ISerializable means the formatter calls GetObjectData on write and
  /// the protected constructor on read, rather than copying fields itself.
  /// </summary>
  [Serializable]
  public class GeomHairEffect : IGeomEffect, ISerializable {
    #region Properties

    public int Distribution { get; set; }
    public int PerFace { get; set; }
    public float PerArea { get; set; }
    public float LengthBase { get; set; }
    public float ThicknessBase { get; set; }
    public float GravityBase { get; set; }
    public float Bend { get; set; }
    public float Taper { get; set; }
    public float Scale { get; set; }
    public float DirVar { get; set; }
    public float ThicknessVar { get; set; }
    public float GravityVar { get; set; }
    public float CurlRadiusVar { get; set; }
    public bool CurlEnabled { get; set; }
    public float CurlRadius { get; set; }
    public float CurlAngle { get; set; }
    public int HairSides { get; set; }
    public int HairKnots { get; set; }
    public float LengthVar { get; set; }

    #endregion

    #region IGeomEffect Members

    /// <summary>
    /// Returns a fixed type tag that does not depend on any property value.
    /// </summary>
    public string GetEffectType() {
      return "GeomHairEffect";
    }

    /// <summary>
    /// Every property is an int, float or bool, so the memberwise copy shares no mutable state with
    /// the source, and changing the clone leaves the original untouched.
    /// </summary>
    public IGeomEffect Clone() {
      return (GeomHairEffect) MemberwiseClone();
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Writes all nineteen properties under their own names; these key strings are the contract
    /// that the protected constructor reads back.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context) {
      info.AddValue("Distribution", Distribution);
      info.AddValue("PerFace", PerFace);
      info.AddValue("PerArea", PerArea);
      info.AddValue("LengthBase", LengthBase);
      info.AddValue("ThicknessBase", ThicknessBase);
      info.AddValue("GravityBase", GravityBase);
      info.AddValue("Bend", Bend);
      info.AddValue("Taper", Taper);
      info.AddValue("Scale", Scale);
      info.AddValue("DirVar", DirVar);
      info.AddValue("ThicknessVar", ThicknessVar);
      info.AddValue("GravityVar", GravityVar);
      info.AddValue("CurlRadiusVar", CurlRadiusVar);
      info.AddValue("CurlEnabled", CurlEnabled);
      info.AddValue("CurlRadius", CurlRadius);
      info.AddValue("CurlAngle", CurlAngle);
      info.AddValue("HairSides", HairSides);
      info.AddValue("HairKnots", HairKnots);
      info.AddValue("LengthVar", LengthVar);
    }

    #endregion

    #region Object Members
    /// <summary>
    /// Two effects are equal only when the other object is a GeomHairEffect and all nineteen
    /// properties match exactly. Floats are compared with ==, so values that differ only in the
    /// last bit are not equal. The checks stop at the first mismatch.
    /// </summary>
    public override bool Equals(object obj) {
      if (!(obj is GeomHairEffect eff))
        return false;
      if (Distribution != eff.Distribution)
        return false;
      if (PerFace != eff.PerFace)
        return false;
      if (PerArea != eff.PerArea)
        return false;
      if (LengthBase != eff.LengthBase)
        return false;
      if (ThicknessBase != eff.ThicknessBase)
        return false;
      if (GravityBase != eff.GravityBase)
        return false;
      if (Bend != eff.Bend)
        return false;
      if (Taper != eff.Taper)
        return false;
      if (Scale != eff.Scale)
        return false;
      if (DirVar != eff.DirVar)
        return false;
      if (ThicknessVar != eff.ThicknessVar)
        return false;
      if (GravityVar != eff.GravityVar)
        return false;
      if (CurlRadiusVar != eff.CurlRadiusVar)
        return false;
      if (CurlEnabled != eff.CurlEnabled)
        return false;
      if (CurlRadius != eff.CurlRadius)
        return false;
      if (CurlAngle != eff.CurlAngle)
        return false;
      if (HairSides != eff.HairSides)
        return false;
      if (HairKnots != eff.HairKnots)
        return false;
      return LengthVar == eff.LengthVar;
    }
    #endregion


    #region Constructors and destructors

    public GeomHairEffect() {
    }

    /// <summary>
    /// Reads each key that GetObjectData writes and passes zero or false as the default argument
    /// for every value, so the type parameter here must match the type that was stored.
    /// </summary>
    protected GeomHairEffect(SerializationInfo info, StreamingContext context) {
      SerializationInfoEx infoEx = new SerializationInfoEx(info);
      Distribution = infoEx.GetValue<int>("Distribution", 0);
      PerFace = infoEx.GetValue<int>("PerFace", 0);
      PerArea = infoEx.GetValue<float>("PerArea", 0f);
      LengthBase = infoEx.GetValue<float>("LengthBase", 0f);
      ThicknessBase = infoEx.GetValue<float>("ThicknessBase", 0f);
      GravityBase = infoEx.GetValue<float>("GravityBase", 0f);
      Bend = infoEx.GetValue<float>("Bend", 0f);
      Taper = infoEx.GetValue<float>("Taper", 0f);
      Scale = infoEx.GetValue<float>("Scale", 0f);
      DirVar = infoEx.GetValue<float>("DirVar", 0f);
      ThicknessVar = infoEx.GetValue<float>("ThicknessVar", 0f);
      GravityVar = infoEx.GetValue<float>("GravityVar", 0f);
      CurlRadiusVar = infoEx.GetValue<float>("CurlRadiusVar", 0f);
      CurlEnabled = infoEx.GetValue<bool>("CurlEnabled", false);
      CurlRadius = infoEx.GetValue<float>("CurlRadius", 0f);
      CurlAngle = infoEx.GetValue<float>("CurlAngle", 0f);
      HairSides = infoEx.GetValue<int>("HairSides", 0);
      HairKnots = infoEx.GetValue<int>("HairKnots", 0);
      LengthVar = infoEx.GetValue<float>("LengthVar", 0f);
    }

    #endregion
  }
}
