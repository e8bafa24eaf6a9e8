/*
 * Models a tube as a construction built with a negated height, paired with an outer construction
 * that is created on first use from a copy of the tube's shape and given the tube's global
 * connector. Connector changes, updates, face listing, serialization and deep cloning all carry
 * the outer part along, so the two solids stay placed and refreshed together. The inner faces
 * (sides, caps and advanced faces) can be listed and cut by a plane on their own, leaving the
 * outer part's faces untouched.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
namespace Priteza.Datamodel.Architect.Extensions
{
    [Serializable]
    public class Tube:Construction
    {
        #region Fields
        /// <summary>
        /// Set by the OuterPart getter on first access, or directly by deserialization and deep
        /// cloning, so it can exist before the getter ever runs.
        /// </summary>
        private Construction m_outerPart = null;
        /// <summary>
        /// Passed to the shape scaler by GetOuterShape; it stays at 150.0 unless set or restored.
        /// </summary>
        private double m_wallThickness=150.0;

        #endregion

        /// <summary>
        /// The height reaches the base construction negated, so a tube of height 3000 hands -3000
        /// to Construction.
        /// </summary>
        public Tube(Area shape,double height):base(-height,shape,true)
        {

        }

        public double WallThickness
        { 
            get
            {
                return m_wallThickness;
            }
            set
            {
                m_wallThickness = value;
            }
        }

        /// <summary>
        /// The shape is cloned so the outer part gets its own area object; its height is a fixed
        /// 2000.0, independent of the tube's height.
        /// </summary>
        private void CreateOuterPart()
        {
            var shape = Shape.Clone();
            m_outerPart = new Construction(2000.0, shape);
            m_outerPart.SetGlobalConnector(GlobalConnector);
        }

        public Construction OuterPart
        {
            get
            {
                if (m_outerPart == null) 
                {
                    CreateOuterPart();
                }
                return m_outerPart;
            }
        }

        /// <summary>
        /// With no connector, the global placement is reset to the origin with all three rotations
        /// at 0. In both cases the connector is then handed to the outer part, and reading
        /// OuterPart here creates it if needed.
        /// </summary>
        protected override void OnSetConnector()
        {
            if (this.Connector != null) 
            {
                this.SetGlobalProperties(Connector);
            }
            else 
            {
                GlobalConnector.Location = Point3D.Zero;
                GlobalConnector.RotationZ = GlobalConnector.RotationY = GlobalConnector.RotationX = 0.0;
            }
            this.OuterPart.Connector = this.Connector;
        }

        /// <summary>
        /// The order is the base update, then this tube's caps and sides, then the same three steps
        /// on the outer part.
        /// </summary>
        public override void Update()
        {
            base.Update();

            UpdateCapSurfaces(true);
            UpdateSideSurfaces(true);

            OuterPart.Update();
            OuterPart.UpdateCapSurfaces(true);
            OuterPart.UpdateSideSurfaces(true);
        }

        protected Area GetOuterShape()
        {
            return ShapeScaler.ScaleShapeProtected(BasePlaneArea, WallThickness);
        }

        public override FaceCollection AllFaces
        {
            get
            {
                // The base list is extended in place, so the result holds the tube's own faces
                // followed by the outer part's.
                var result = base.AllFaces;
                result.AddRange(OuterPart.AllFaces);
                return result;
            }
        }

        /// <summary>
        /// Lists only this tube's faces. A missing top or bottom face is skipped rather than added
        /// as null.
        /// </summary>
        public FaceCollection GetAllInnerFaces()
        {
            var result = new FaceCollection();
            result.AddRange(this.Sides);
            if (this.TopFace != null) 
            {
                result.Add(this.TopFace);
            }
            if (this.BottomFace != null) 
            {
                result.Add(this.BottomFace);
            }
            result.AddRange(this.AdvancedFaces);
            return result;
        }

        /// <summary>
        /// Cuts the surface of every inner face against the plane. The outer part is not cut.
        /// </summary>
        public void CutInnerFaces(LightPlane cutPlane, bool cutPlaneReversed, Directions cutDirection)
        {
            foreach (ConstructionFace face in GetAllInnerFaces()) 
            {
                face.Surface.Cut(cutPlane, cutPlaneReversed, cutDirection);
            }
        }

        /// <summary>
        /// The override has an empty body, so the base filtering step does nothing for a tube.
        /// </summary>
        protected override void FilterLostObjects()
        {
            
        }

        #region serializing

         /// <summary>
         /// Reads the same two keys that GetObjectData writes, after the base data is restored.
         /// </summary>
         protected Tube(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.m_outerPart = (Construction)info.GetValue("m_outerPart", typeof(Construction));
            this.m_wallThickness = info.GetDouble("m_wallThickness");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_outerPart", this.m_outerPart);
            info.AddValue("m_wallThickness", this.m_wallThickness);
        }
        #endregion
        #region Clone
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            var result = new Tube(this,mapDict);
            return result;
        }

        /// <summary>
        /// Passing the outer part through mapDict makes an outer part that is reached from several
        /// objects map to a single copy.
        /// </summary>
        protected Tube(Tube s, IDictionary<DeepCloneable,DeepCloneable> mapDict):base(s,mapDict)
        {
            this.m_outerPart = DeepCloneable.CopyIfNotNull(s.m_outerPart, mapDict);
            this.m_wallThickness = s.m_wallThickness;
        }

	    #endregion
    }
}
