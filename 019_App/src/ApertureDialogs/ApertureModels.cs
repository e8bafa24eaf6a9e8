/*
 * Builds translucent box models that mark one part of an aperture in a 3D preview, either for a
 * datamodel element or for a dialog control. Both public CreateModel overloads choose the geometry
 * for their input and take its bounding box. They return null when that box is empty. Otherwise
 * they enlarge the box by 2 and wrap a box built from it in a material with the same transparency
 * and ambient settings. Element boxes get a colour from the element type, while control boxes are
 * always blue.
 */
using ApertureControls;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;

using Priteza.Datamodel.Materials;

using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureDialogs
{
    public static class ApertureModels
    {
        /// <summary>
        /// Any element type not listed in GetColorByElementType throws NotImplementedException
        /// here, before any geometry is read.
        /// </summary>
        public static Object3D CreateModel(ApertureElement element)
        {
            var material = new Material(GetColorByElementType(element)) { Transparency = 0.57f };
            material.SetParameter("Ambient", 0.3f);

            // For a door handle with a parent these bounds cover all sibling handles, not only the
            // one passed in.
            var objBounds = GetGeometryDependsType(element).CalculateBoundingBox();

            if (objBounds.IsEmpty)
            {
                return null;
            }
            objBounds.Enlarge(2);

            var boxGeometry = GeometryBuilder.BuildBox(objBounds, true);

            return new MaterialObejct3D(material, boxGeometry);
        }

        public static Object3D CreateModel(AperturePartControl control)
        {
            // Null here means there is nothing to show: the aperture is not a WindowAperture, the
            // control is disabled, or its type or frame mode is not one handled below.
            var geom = GetGeometryDependsType(control);
            if (geom == null)
            {
                return null;
            }

            var objBounds = geom.CalculateBoundingBox();
            if (objBounds.IsEmpty)
            {
                return null;
            }
            objBounds.Enlarge(2);

            var boxGeometry = GeometryBuilder.BuildBox(objBounds, true);

            var material = new Material(System.Drawing.Color.Blue) { Transparency = 0.57f };
            material.SetParameter("Ambient", 0.3f);

            return new MaterialObejct3D(material, boxGeometry);
        }

        private static Object3D GetGeometryDependsType(AperturePartControl control)
        {
            var sourceObj = control.Aperture as WindowAperture;
            if (sourceObj == null)
            {
                return null;
            }
            if (!control.Enabled)
            {
                return null;
            }

            // Frame controls are tested first and choose inner or outer frame geometry by Mode;
            // any other Mode yields null.
            var frameControl = control as FrameControl;

            if (frameControl != null)
            {
                if (frameControl.Mode == ApertureControls.Visibility.Inner)
                {
                    return sourceObj.GetInnerFrameGeometry();
                }
                else
                {
                    if (frameControl.Mode == ApertureControls.Visibility.Outer)
                    {
                        return sourceObj.GetOuterFrameGeometry();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                if (control is FillingControl)
                {
                    return sourceObj.GetFillingGeometry();
                }
                else
                {
                    if (control is CrossbeamsControl)
                    {
                        return sourceObj.GetCrossBeamsGeometry();
                    }
                    else
                    {
                        if (control is HandleControl)
                        {
                            return sourceObj.GetHandlesGeometry();
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
        }

        private static Object3D GetGeometryDependsType(ApertureElement element)
        {
            // A handle with a parent is widened to every DoorHandle under that parent, so one box
            // encloses all of them together; a handle without a parent uses only its own geometry.
            if (element is DoorHandle && element.ParentElement != null)
            {
                var siblingExt = element.ParentElement.GetChildElementsOfType<DoorHandle>();

                var groupExt = new Object3DGroup();
                foreach (var item in siblingExt)
                {
                    groupExt.Children.Add(item.GetSingleGeometry());
                }

                return groupExt;
            }

            return element.GetSingleGeometry();
        }

        private static System.Drawing.Color GetColorByElementType(ApertureElement element)
        {
            // Types fall into four colour groups; an ElementType with no case here makes
            // CreateModel(ApertureElement) throw.
            switch (element.ElementType)
            {
                case ElementType.Door:
                case ElementType.Fanlight:
                case ElementType.Doorleaf:
                case ElementType.Lunet:
                    return System.Drawing.Color.Blue;

                case ElementType.Setback:
                case ElementType.Arch:
                case ElementType.FanlightArch:
                    return System.Drawing.Color.Red;

                case ElementType.Crossbeams:
                    return System.Drawing.Color.LightGreen;

                case ElementType.Window:
                case ElementType.DoorWindow:
                case ElementType.SightWindow:
                    return System.Drawing.Color.Yellow;

                default:
                    throw new System.NotImplementedException();
            }
        }
    }
}
