/*
 * An aperture element that builds a window handle's 3D model from a supplied source object. It
 * clones the source and turns it for the handle position and hinge side. It then tilts the clone
 * to the base plane's normal, turns it about Z to the plane's X axis, moves it to the plane's base
 * point and gives it an environment texture. The handle contributes nothing to wall or floor
 * schematics. Copy and the deep-clone constructor duplicate its plane, source object and settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    public class WindowHandle : ApertureElement
    {
        /// <summary>
        /// Used by ApertureElementConstructor. It passes null for both the parent aperture and the
        /// parent element.
        /// </summary>
        public WindowHandle()
            : base((StandardAperture)null, null)
        {
        }

        #region Data members

        #region helper members

        #endregion

        #region serializable members

        public Plane BasePlane { get; private set; }

        private WindowHandlePositions HandlePosition { get; set; }

        private HingesDirections HingDirection { get; set; }

        public Object3D SourceHandle { get; private set; }

        public OpeningDirections WinOpeningDirection { get; set; }

        #endregion

        #endregion

        #region Constructors/Destructor
        /// <summary>
        /// TextureName is inherited from ApertureElement. No argument is checked. A null basePlane
        /// makes GetTransformedObject throw once a source handle is present.
        /// </summary>
        public WindowHandle(Plane basePlane, string textureName, OpeningDirections opDir, WindowHandlePositions position, HingesDirections hingDirection, Object3D sourceHandle)
        {
            BasePlane = basePlane;
            TextureName = textureName;
            WinOpeningDirection = opDir;
            HandlePosition = position;
            HingDirection = hingDirection;
            SourceHandle = sourceHandle;
        }
        #endregion

        #region IAperturableProperties

        /// <summary>
        /// Both schematic lists are always empty, so the handle has no wall or floor plan symbol.
        /// </summary>
        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        #endregion

        #region ApertureElement methods

        public override ElementType ElementType
        {
            get { return ElementType.WindowHandle; }
        }

        protected override Object3D Construct()
        {
            return GetTransformedObject(true);
        }

        /// <summary>
        /// Returns an empty group when there is no source handle. With the Bottom position, hinges
        /// on the Left turn the clone +90° about Y and hinges on the Right turn it −90°. Other
        /// combinations are not pre-rotated.
        /// </summary>
        private Object3D GetTransformedObject(bool translation)
        {
            if (SourceHandle == null)
                return new Object3DGroup();
            Object3D ret = SourceHandle.Clone();
            if (HandlePosition == WindowHandlePositions.Bottom)
            {
                if (HingDirection == HingesDirections.Left)
                    ret.CompileTransform(Matrix4D.BuildRotationY(Math.PI / 2.0));
                else if (HingDirection == HingesDirections.Right)
                    ret.CompileTransform(Matrix4D.BuildRotationY(-Math.PI / 2.0));
            }

            // The tilt compares world X with (horizontal length of the normal, normal.Z). For a
            // normal of (0,1,0) that vector is (1,0), the angle is 0 and no tilt is applied.
            Vector3D normal = BasePlane.Normal;
            Vector2D x1 = Vector2D.OrtX;
            Vector2D x2 = new Vector2D(Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y), normal.Z);
            double angle = x1.GetAngle(x2);
            ret.CompileTransform(Matrix4D.BuildRotationX(angle));

            // The plane's X axis is projected onto the XY plane and compared with world X. An axis
            // of (1,0,0) gives no Z rotation.
            Vector2D ortX = new Vector2D(BasePlane.OrtX.X, BasePlane.OrtX.Y);
            ret.CompileTransform(Matrix4D.BuildRotationZ(-ortX.GetAngle(Vector2D.OrtX)));
            // The rotations are compiled before the translation, so they turn the clone about its
            // own origin. Passing false leaves the result at the origin.
            if (translation)
            {
                Point3D basePoint = BasePlane.BasePoint;
                ret.CompileTransform(Matrix4D.BuildTranslation(basePoint.X, basePoint.Y, basePoint.Z));
            }
            // Transparent is the excluded colour, so parts of the source whose diffuse colour is
            // transparent keep their own material.
            FaceSetUtils.SetEnviromentMaterial(ret, this.TextureName, Color.Transparent);
            return ret;
        }

        public override Plane GetChildBasePlane(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public override global::Priteza.Geom2D.Shapes.RectangularShape GetChildBBox(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Relies on base.Copy returning a WindowHandle. The plane and the source handle are
        /// cloned, so the copy shares neither with this instance.
        /// </summary>
        public override ApertureElement Copy()
        {
            WindowHandle window = (WindowHandle)base.Copy();
            window.BasePlane = BasePlane != null ? BasePlane.Clone() : null;
            window.HandlePosition = HandlePosition;
            window.HingDirection = HingDirection;
            window.SourceHandle = SourceHandle != null ? SourceHandle.Clone() : null;
            window.WinOpeningDirection = WinOpeningDirection;
            return window;
        }

        #endregion

        #region Implicit overrides

        /// <summary>
        ///   Actually returns the materials being applied for the element
        /// </summary>
        /// <returns>An array of <see cref="Material" /> objects</returns>
        protected override Material[] GetElementMaterials()
        {
            // A new material is built from TextureName on every call.
            Material material = new Material(TextureSourceFactory.Application(TextureName));
            if (material != null)
                return new Material[] { material };
            else
                return new Material[0];
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new WindowHandle(this, mapDict);
        }

        /// <summary>
        /// Unlike Copy, SourceHandle is copied through CopyIfNotNull with mapDict, while BasePlane
        /// is still cloned directly.
        /// </summary>
        private WindowHandle(WindowHandle s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.BasePlane = s.BasePlane != null ? s.BasePlane.Clone() : null;
            this.HandlePosition = s.HandlePosition;
            this.HingDirection = s.HingDirection;
            this.SourceHandle = DeepCloneable.CopyIfNotNull(s.SourceHandle, mapDict);
            this.WinOpeningDirection = s.WinOpeningDirection;
        }

        #endregion
    }
}
