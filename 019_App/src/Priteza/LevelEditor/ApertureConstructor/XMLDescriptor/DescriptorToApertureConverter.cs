/*
 * Builds a ConstructiveAperture model from an ApertureDescriptor read from XML. The constructor
 * does all the work. FillStructure creates the aperture and copies its size and settings, then
 * walks the element tree with AddElement. For each node, ConvertElement builds the element for its
 * ElementType and looks up materials and profile shapes. AddElement then applies the layout and
 * transformations and recurses into the children. Translate runs last, so a translation for the
 * current user language replaces the name. It can also set the description.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Material = Priteza.Datamodel.Materials.Material;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using static Priteza.Framework.Get;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System;
using System.Globalization;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures.Sanitary;

using TransformOrientation = Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.TransformOrientation;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    public sealed class DescriptorToApertureConverter
    {
        /// <summary>
        /// Conversion happens eagerly, so Aperture is complete once the constructor returns.
        /// Descriptor must be assigned before FillStructure, because every later step reads from
        /// it.
        /// </summary>
        public DescriptorToApertureConverter(ApertureDescriptor descriptor)
        {
            Descriptor = descriptor;
            FillStructure();
        }

        public ConstructiveAperture Aperture { get; private set; }
        private ApertureDescriptor Descriptor { get; set; }

        /// <summary>
        /// One parser is shared by every ConvertShape call. It is created on the first call, so an
        /// aperture with no profile shapes never allocates it.
        /// </summary>
        private readonly Lazy<IndexedShape> IndexedShape = new Lazy<IndexedShape>(() => new IndexedShape());

        /// <summary>
        /// The aperture is built fully in a local and only then published through Aperture. That
        /// property stays null until the elements and translations are in place.
        /// </summary>
        private void FillStructure()
        {
            // Windows get a null depth. Every other opening type passes the descriptor's Depth
            // through unchanged.
            double? depth = Descriptor.OpeningType != OpeningType.Window ? (Descriptor.SizeDescriptor.Depth) : (double?)null;
            var visitor = new ConstructiveAperture(Descriptor.OpeningType, Descriptor.SizeDescriptor.FixedWidth, Descriptor.SizeDescriptor.FixedHeight, depth)
            {
                Name = Descriptor.Name,
                CanChangeHinges = Descriptor.CanChangeHinges,
                Destination = Descriptor.Destination,
                DepthCalculation = Descriptor.SizeDescriptor.DepthCalculatedFrom
            };
            // A negative MountingHeight leaves the aperture's own default in place. A value of 0
            // is still applied.
            if (Descriptor.SizeDescriptor.MountingHeight >= 0)
                visitor.MountingHeight = Descriptor.SizeDescriptor.MountingHeight;
            // Top-level elements pass a null parent element, so AddElement attaches them directly
            // to the aperture's Elements.
            foreach (var elementDescriptor in Descriptor.Elements)
                AddElement(elementDescriptor, visitor, null);
            // Translation must come after the object initializer has copied Descriptor.Name, or
            // the untranslated name would overwrite it.
            Translate(visitor);
            Aperture = visitor;
        }

        /// <summary>
        /// Converts one descriptor node and then recurses into its ChildElements. Children are
        /// attached to this element before the element itself is attached to its own parent. The
        /// whole subtree shares the same parentAperture.
        /// </summary>
        private void AddElement(ElementDescriptor d, ConstructiveAperture parentAperture, ConstructiveElement parentElement)
        {
            ConstructiveElement element = ConvertElement(d, parentAperture, parentElement);
            element.SetIsTransformable(d.IsTransformable);
            element.SetDestinationOrientation(d.DestinationOrientation);
            element.MaterialDestination = d.MaterialDestination;
            // When both the relative and the absolute size are within 1e-5 of zero, the element
            // fills its parent at 100 percent. Width 0/0 becomes widthRel 100. Width 0/40 keeps
            // widthRel 0, so the absolute 40 governs.
            double widthRel = Math.Abs(d.WidthRel) < 1e-5 && Math.Abs(d.WidthAbs) < 1e-5 ? 100 : d.WidthRel;
            double heightRel = Math.Abs(d.HeightRel) < 1e-5 && Math.Abs(d.HeightAbs) < 1e-5 ? 100 : d.HeightRel;
            element.SetLayout(new ElementLayout(d.EdgeShiftAll, d.ShiftXRel, d.ShiftXAbs, d.ShiftYRel, d.ShiftYAbs, widthRel, d.WidthAbs, heightRel, d.HeightAbs, d.ShiftNormalRel, d.ShiftNormalAbs));
            // Transformations is null when the XML has no Transformation elements, so the loop is
            // guarded.
            if (d.Transformations != null)
            {
                foreach (TransformationDescriptor t in d.Transformations)
                {
                    TransformOrientation orientation = GetOrientation(t.Orientation);
                    // The two type checks are independent. A descriptor that is neither rotate nor
                    // translate adds nothing.
                    if (t is RotateTransformDescriptor rot)
                    {
                        var range = new Vector3D(rot.RotationVector.GetPoint3D());
                        // A missing relative or absolute pivot point falls back to a default
                        // Point3D. The rotation axis is taken from RotationVector and is not
                        // checked for null.
                        var rotateTransformation = new RotateTransformation(element, orientation, rot.LocationPointRel?.GetPoint3D() ?? new Point3D(),
                            rot.LocationPointAbs?.GetPoint3D() ?? new Point3D(), range, rot.MinAngle, rot.MaxAngle, rot.MovablePartLengthAbs, rot.MovablePartLengthRel
                            );
                        element.AddTransformation(rotateTransformation);
                    }

                    if (t is TranslateTransformDescriptor tr)
                    {
                        var shiftVector = new Vector3D(tr.ShiftVector.GetPoint3D());
                        var translateTransformation = new TranslateTransformation(element, orientation,
                            shiftVector, tr.MaxShiftRel, tr.MaxShiftAbs);
                        element.AddTransformation(translateTransformation);
                    }
                }
            }
            // Recursion depth follows the XML nesting. Each child receives this element as its
            // parent element.
            foreach (var r in d.ChildElements)
                AddElement(r, parentAperture, element);
            if (parentElement != null)
                parentElement.ChildElements.Add(element);
            else
                parentAperture.Elements.Add(element);
        }
        /// <summary>
        /// Maps "left" and "right" in any letter case to orientations. Null, blank or any other
        /// text gives Undefined.
        /// </summary>
        private TransformOrientation GetOrientation(string orientation)
        {
            if (string.IsNullOrWhiteSpace(orientation))
                return TransformOrientation.Undefined;
            switch (orientation.ToLower(CultureInfo.CurrentCulture))
            {
                case "left":
                    return TransformOrientation.Left;
                case "right":
                    return TransformOrientation.Right;
                default:
                    return TransformOrientation.Undefined;
            }
        }

        /// <summary>
        /// Chooses the element class from ElementType and casts the descriptor to the matching
        /// subclass. If the runtime type does not match ElementType, the cast throws
        /// InvalidCastException. A material ID with no entry leaves that material at its default
        /// value.
        /// </summary>
        private ConstructiveElement ConvertElement(ElementDescriptor descriptor, ConstructiveAperture parentAperture, ConstructiveElement parentElement)
        {
            switch (descriptor.ElementType)
            {
                case ConstructiveElementType.DoubleSidedFrame:
                    var df = (DoubleSideFrameDescriptor)descriptor;
                    var frameShape = ConvertShape(df.ProfileShape);
                    Material materialInner = GetMaterial(df.InnerMaterialID);
                    Material materialOuter = GetMaterial(df.OuterMaterialID);
                    bool bottomFrame = df.BottomFrame;
                    return new DoubleSideFrameElement(parentAperture, parentElement, frameShape, materialInner, materialOuter,
                        df.FrameWidthAbs, df.FrameWidthRel, df.FrameThicknessAbs, df.FrameThicknessRel, bottomFrame);
                case ConstructiveElementType.SingleProfile:
                    var p = (SingleProfileDescriptor)descriptor;
                    var sprofile = ConvertShape(p.Profile);
                    Material smaterial = GetMaterial(p.MaterialID);
                    double profileWidth = p.ProfileWidth, profileThickness = p.ProfileThickness;
                    double shiftZ = p.ShiftZ;
                    double shiftZRel = p.ShiftZRel;
                    Vector3D rotation = new Vector3D(p.Rotation.GetPoint3D());
                    double spWidth = p.Length.WidthRelative, spHeight = p.Length.HeightRelative;
                    double spLength = p.Length.LengthAbsolute;
                    return new SingleProfileElement(parentAperture, parentElement, rotation, shiftZ, shiftZRel,
                        spWidth, spHeight, spLength, sprofile, smaterial, profileWidth, profileThickness);
                case ConstructiveElementType.ProfileFrame:
                    var frameElementDescriptor = (FrameElementDescriptor)descriptor;
                    var frame1Element = new FrameElement(parentAperture, parentElement);
                    var material = GetMaterial(frameElementDescriptor.MaterialID);
                    var shape = ConvertShape(frameElementDescriptor.ProfileShape);
                    frame1Element.SetParams(shape, material);
                    return frame1Element;
                case ConstructiveElementType.Glass:
                    var glassElementDescriptor = (GlassElementDescriptor)descriptor;
                    var glassElement = new GlassElement(parentAperture, parentElement);
                    var glassMaterial = GetMaterial(glassElementDescriptor.MaterialID);
                    glassElement.Material = glassMaterial;
                    glassElement.SetParams(glassElementDescriptor.Thickness, glassElementDescriptor.GlassThickness, glassElementDescriptor.GlassNumber);
                    return glassElement;
                case ConstructiveElementType.Handle:
                    var handleElementDescriptor = (HandleElementDescriptor)descriptor;
                    return new HandleElement(parentAperture, parentElement, handleElementDescriptor.HandleID);
                case ConstructiveElementType.HorizontalProfile:
                    var hprofile = (HorizontalProfileDescriptor)descriptor;
                    var horizontalProfile = new HorizontalProfileElement(parentAperture, parentElement)
                    {
                        Material = GetMaterial(hprofile.MaterialID),
                        Profile = ConvertShape(hprofile.ProfileShape)
                    };
                    horizontalProfile.SetParams(hprofile.Length, hprofile.TransformY, hprofile.TransformZ);
                    return horizontalProfile;
                case ConstructiveElementType.RubberSealant:
                    var rd = (RubberElementDescriptor)descriptor;
                    var rubberMaterial = GetMaterial(rd.MaterialID);
                    var rubberShape = ConvertShape(rd.ProfileShape);
                    return new RubberSealantElement(parentAperture, parentElement, rubberMaterial, rubberShape,
                        rd.ProfileWidth, rd.ProfileThickness);
                case ConstructiveElementType.Sanitary:
                    var sanitaryDescriptor = (SanitaryElementDescriptor)descriptor;
                    // Both sanitary cases cast parentAperture to SaniAperture. The cast throws
                    // InvalidCastException when the aperture passed in is not one.
                    var sanitaryElement = new SanitaryObjectElement((SaniAperture)parentAperture, parentElement);
                    sanitaryElement.SetObjectID(sanitaryDescriptor.ObjectID);
                    return sanitaryElement;
                case ConstructiveElementType.SanitaryAnimated:
                    var sanitaryAnimatedDescriptor = (SanitaryAnimatedElementDescriptor)descriptor;
                    var sanitaryAnimatedElement = new SaniObjectAnimatedElement((SaniAperture)parentAperture, parentElement);
                    sanitaryAnimatedElement.SetObjectID(
                        sanitaryAnimatedDescriptor.ObjectID,
                        new Point3D(sanitaryAnimatedDescriptor.BasePoint.X, sanitaryAnimatedDescriptor.BasePoint.Y, sanitaryAnimatedDescriptor.BasePoint.Z));
                    return sanitaryAnimatedElement;
            }

            // Reached only for an ElementType that has no case above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Linear search of Descriptor.Materials. When IDs repeat, the first entry wins. When
        /// nothing matches, FirstOrDefault returns the default value.
        /// </summary>
        private Material GetMaterial(int materialID)
        {
            return Descriptor.Materials.Where(materialDescription => materialDescription.MaterialID == materialID)
                .Select(materialDescription => materialDescription.Material).FirstOrDefault();
        }

        /// <summary>
        /// Clearing first keeps points from the previous shape out of this one, since the parser
        /// instance is reused.
        /// </summary>
        private Shape ConvertShape(string shape)
        {
            IndexedShape.Value.Clear();
            IndexedShape.Value.FromStringEx(shape);
            return IndexedShape.Value.GetArea();
        }

        /// <summary>
        /// Leaves the name and description unchanged when no current language is set.
        /// </summary>
        private void Translate(ConstructiveAperture aperture)
        {
            string language = PritezaSettings.CurrentUserSettings.CurrentLanguage;
            if (string.IsNullOrWhiteSpace(language)) return;
            foreach (TranslationDescriptor translation in Descriptor.Translations)
            {
                // The language must match exactly, including case. The key is matched ignoring
                // case, so "Name" and "NAME" both count. A later matching entry overwrites an
                // earlier one.
                if (string.CompareOrdinal(translation.Language, language) == 0)
                {
                    if (string.Compare(translation.Key, "name", true) == 0)
                        aperture.Name = translation.Translation;
                    else if (string.Compare(translation.Key, "description", true) == 0)
                        aperture.Description = translation.Translation;
                }
            }
        }
    }
}
