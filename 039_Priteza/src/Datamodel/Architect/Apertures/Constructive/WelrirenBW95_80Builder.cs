/*
 * Builds the constructive parts of a BW95_80 aperture: a frame, a window frame, several rubber
 * seals, a glass pane and a handle. InitializeElements is the entry point, and it stores a working
 * plane taken from the aperture's base plane through SetPlane before any part is made. The window
 * frame and rubber methods read that plane back through Plane. Each rubber is one CreateRubber
 * call with fixed values, a Welriren profile and a black or gray plastic material. Subclasses can
 * override the virtual Create methods and return null to leave a part out. Serialization adds no
 * state and defers to ApertureBuilder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Architect.Apertures.Constructive;

/// <summary>
/// Defines components for openings.
/// </summary>
[Serializable]
public abstract partial class WelrirenBW95_80Builder : ApertureBuilder
{
    #region Constructors and Finalizers
    /// <summary>
    /// Regular constructor.
    /// </summary>
    protected WelrirenBW95_80Builder() : base()
    {
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected WelrirenBW95_80Builder(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    #endregion

    #region Public members
    /// <summary>
    /// Creates initial process elements that handle both single and double WelrirenBW95_80 entities.
    /// </summary>
    /// <returns>Enumeration of initialized consituting elements.</returns>
    public override IEnumerable<ConstructiveElement> InitializeElements()
    {
        var elements = new List<ConstructiveElement>();
        // The aperture's 2D bounds are read once and passed to every frame and rubber part, so all
        // of them are sized from the same rectangle.
        var bbox = Aperture.Shape.GetBounds();

        var workingPlane = CalculateWorkingPlane();
        // Plane is set before the null check, so on a null base plane it holds null when the empty
        // list is returned; the Create calls below rely on it already being set.
        SetPlane(workingPlane);
        if (workingPlane == null)
            return elements;

        var frame = CreateFrame(bbox);
        // Any Create call may return null, which skips only that part while the rest are still
        // built; the list keeps the order of these calls.
        if (frame != null)
            elements.AddRange(frame);

        var frameOuterRubber = CreateFrameRubberOuter(bbox);
        if (frameOuterRubber != null)
            elements.AddRange(frameOuterRubber);

        var windowFrame = CreateWindowFrame(bbox);
        if (windowFrame != null)
            elements.AddRange(windowFrame);

        var windowMiddleRubber = CreateWindowRubberMiddle(bbox);
        if (windowMiddleRubber != null)
            elements.AddRange(windowMiddleRubber);

        var windowInsideRubber = CreateWindowRubberInside(bbox);
        if (windowInsideRubber != null)
            elements.AddRange(windowInsideRubber);

        var glassInsideRubber = CreateGlassRubberInside(workingPlane, bbox);
        if (glassInsideRubber != null)
            elements.AddRange(glassInsideRubber);

        var glassOutsideRubber = CreateGlassRubberOutside(bbox);
        if (glassOutsideRubber != null)
            elements.AddRange(glassOutsideRubber);

        var internalRubber = CreateInternalRubber(bbox);
        if (internalRubber != null)
            elements.AddRange(internalRubber);

        var secondInternalRubber = CreateSecondInternalRubber(bbox);
        if (secondInternalRubber != null)
            elements.AddRange(secondInternalRubber);

        // glass
        var glass = CreateGlass();
        // Glass and handle come back as single elements, so they are added with Add rather than
        // AddRange.
        if (glass != null)
            elements.Add(glass);

        // handle
        var handle = CreateHandle();
        if (handle != null)
            elements.Add(handle);

        return elements;
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // No fields of this class are written; serialization relies entirely on the base class.
        base.GetObjectData(info, context);
    }
    #endregion

    #region Non-public members
    /// <summary>
    /// Supplies this profile system's materials: BW95_80-specific inner and outer frame materials
    /// and the shared Welriren glass.
    /// </summary>
    protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
    {
        innerFrame = WelrirenMaterials.BW95_80_InnerFrame;
        outerFrame = WelrirenMaterials.BW95_80_OuterFrame;
        glass = WelrirenMaterials.Glass;
    }

    /// <summary>
    /// Creates the glass element.
    /// </summary>
    protected virtual ConstructiveElement CreateGlass()
    {
        var glassPlane = Plane;
        glassPlane = glassPlane.Clone().Shift(5.766d); // moved to the front

        double bboxReduce = 106.647d;
        var bbox = Aperture.Shape.GetBounds().Reduce(bboxReduce);

        // Builds the pane from the aperture, null as the second argument, the Welriren glass
        // material, 40.0, GlassPosition.Right and 3.00, then marks it transformable before
        // returning it.
        var glass = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 40.0d,
                                             GlassPosition.Right, 3.00);
        glass.SetIsTransformable(true);

        return glass;
    }
    /// <summary>
    /// Calculates working plane for the current builder.
    /// No reference and in-Architect entities are required here, only aperture-defined data.
    /// </summary>
    private Plane CalculateWorkingPlane()
    {
        // clone the base plane
        var basePlane = Aperture.BasePlane.Clone();

        // return
        return basePlane;
    }

    /// <summary>
    /// Outer rubber frame
    /// </summary>
    /// <param name="bbox"></param>
    protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
        // This is the only rubber that passes false as the last CreateRubber argument; every other
        // rubber passes true.
        return CreateRubber(Aperture, Plane, bbox, 4.469, -20.12, 69.395, WelrirenProfiles.BW95_80FrameRubberOuter, material, false);
    }

    /// <summary>
    /// Window frame middle rubber
    /// </summary>
    /// <param name="bbox"></param>
    protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

        return CreateRubber(Aperture, Plane, bbox, 4.213, -0.893, 55.616, WelrirenProfiles.BW95_80WindowRubberMiddle, material, true);
    }

    /// <summary>
    /// Window frame inside rubber
    /// </summary>
    /// <param name="bbox"></param>
    protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberInside(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
        // Reuses the BW95_80WindowRubberMiddle profile and the same first value 4.213 as
        // CreateWindowRubberMiddle; only the next two values differ, 39.927 and 35.539 instead of
        // -0.893 and 55.616.
        return CreateRubber(Aperture, Plane, bbox, 4.213, 39.927, 35.539, WelrirenProfiles.BW95_80WindowRubberMiddle, material, true);
    }

    /// <summary>
    /// Glass inside rubber
    /// </summary>
    protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
        return CreateRubber(Aperture, Plane, bbox, 3.731, 25.839, 115.723, WelrirenProfiles.BW95_80GlassRubberInside, material, true);
    }

    protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);

        return CreateRubber(Aperture, Plane, bbox, 0.9, -15.199, 107.751, WelrirenProfiles.BW95_80GlassRubberOutside, material, true);
    }

    /// <summary>
    /// inside rubber 1
    /// </summary>
    protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);

        // Both internal rubbers share profile, gray material, 14.0 and 110.531, and differ only in
        // the second value: -10.079 here and 7.932 in CreateSecondInternalRubber.
        return CreateRubber(Aperture, Plane, bbox, 14.0d, -10.079, 110.531, WelrirenProfiles.BW95_80InternalRubber, material, true);
    }

    /// <summary>
    /// inside rubber2
    /// </summary>
    protected virtual IEnumerable<ConstructiveElement> CreateSecondInternalRubber(Rectangle2D bbox)
    {
        var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);
        return CreateRubber(Aperture, Plane, bbox, 14.0d, 7.932, 110.531, WelrirenProfiles.BW95_80InternalRubber, material, true);
    }

    /// <summary>
    /// Forwards to the base CreateWindowFrame overload with the BW95_80 window frame profile, fixed
    /// values and the InnerMaterial and OuterMaterial properties; it is not virtual, so subclasses
    /// cannot replace it.
    /// </summary>
    protected IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
    {
        return CreateWindowFrame(Aperture, Plane, bbox, 80.0d, 95.249, 36.048, 4.3, WelrirenProfiles.BW95_80WindowFrame, InnerMaterial, OuterMaterial);
    }

    /// <summary>
    /// Empty: elements come only from InitializeElements, and nothing is changed afterwards.
    /// </summary>
    public override void UpdateElements()
    {
    }

    #endregion
}
