using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Auxiliary
{
    public class LightOnFace : Transformed2DObject
    {
        #region Fields

        private Plane planeFace = null;

        private Point2D projectedConnectorLocation;

        private Light light;

        private Area shapeOnFace = null;

        #endregion

        #region Constructor

        public LightOnFace(Light light, ConstructionFace face)
            : base(new Area())
        {
            this.light = light;

            // The face plane is cloned so transforming it to global coordinates does not move the
            // face's own plane.
            Plane planeFace = ((PlaneSurface)face.Surface).Plane.Clone();

            double heightOffset = 0;
            PortalLight portalLight = light as PortalLight;
            // A portal light on a roof bevel is projected on the light's base plane and shifted up
            // by the bevel mounting height.
            if (portalLight != null && portalLight.Aperture.Owner is RoofBevel)
            {
                // Trick per luce inclinata portalata
                // Altezza del Bevel su cui e' incollata la luce portalata
                heightOffset = ((RoofBevel)portalLight.Aperture.Owner).MountingHeight;
                // Piano della luce 
                planeFace = portalLight.BasePlane;
            }

            // Porto nel piano globale
            planeFace.Transform(face.Surface.Construction.GlobalMatrix);

            // Mantengo il piano originale per poter calcolare la direzione in qualsiasi momento
            this.planeFace = planeFace;

            // Porto nel piano proiettato
            Point2D projLocation = planeFace.Project(light.Connector.Location) + new Vector2D(0, heightOffset);
            projectedConnectorLocation = projLocation;

            double pX = projLocation.X;
            double pY = projLocation.Y;

            Area shape = light.ShapeOnFace;
            AffineTransform trans = AffineTransform.GetTranslateInstance(pX, pY);
            // The light's shape is translated in place onto the projected connector location and
            // kept as shapeOnFace.
            shape.Transform(trans);
            shapeOnFace = shape;

            // Definizione della shapeOnPlane
            double r = Light.Radius;
            if (light is SpotLight)
                lightingShapeOnFace = ComputeLightingShape(planeFace, (SpotLight)light);
            else if (light is PortalLight)
                lightingShapeOnFace = shape;
            else
                lightingShapeOnFace = new Area(new Ellipse2D(projLocation.X - r, projLocation.Y - r, r * 2, r * 2));

            // The base shape is set from ShapeOnFace, while Location is taken from the bounds of
            // shapeOnFace plus half the light size.
            base.Shape.Set(light.ShapeOnFace);

            Rectangle2D rect = shapeOnFace.GetBounds();
            this.Location = new Point2D(rect.MinX + Light.Width / 2, rect.MinY + Light.Height / 2);
        }
        #endregion

        #region Properties

        public Point2D CenterPoint
        {
            get
            {
                return projectedConnectorLocation;
            }
        }

        public Light Light
        {
            get
            {
                return light;
            }
        }

        public Area ShapeOnFace
        {
            get
            {
                return shapeOnFace;
            }
        }


        public Area LightingShapeOnFace
        {
            get
            {
                return lightingShapeOnFace;
            }
        }

        private Area lightingShapeOnFace = null;

        public void UpdateLightingShapeOnFace(Plane plane)
        {
            SpotLight spotLight = this.Light as SpotLight;
            if (spotLight == null)
                return;

            this.lightingShapeOnFace = ComputeLightingShape(plane, spotLight);
        }

        private Area ComputeLightingShape(Plane plane, SpotLight spotLight)
        {
            // Retrieve the direction of the light in the plane system
            Vector2D dir = CreateDirectionVector(spotLight, plane);

            // Project the light location in the plane
            Point2D p = plane.Project(spotLight.Connector.Location);

            Vector2D scaledDir = dir * spotLight.Radius;

            // Retrieve the light angles
            double radCutoffAngle = spotLight.Cutoff * Math.PI / 180.0;
            Vector2D lowerBoundary = scaledDir.Rotate(-radCutoffAngle);
            // The boundaries use opposite rotations, so the angle between them spans the full
            // cutoff cone used by the tangent term below.
            Vector2D upperBoundary = scaledDir.Rotate(radCutoffAngle);

            // The lighting shape is obtained intersecting the floor layout and an area
            // composed by a circle clipped by two lines (the light angle boundaries)
            // Intersect the whole area with the circle

            double r = dir.Length() + spotLight.Radius * Math.Tan(upperBoundary.GetAngle(lowerBoundary) / 2.0);
            Area lightingShape = new Area(new Ellipse2D(p.X - r, p.Y - r, r * 2, r * 2));

            // Create the clipped "circle" area
            Point2D lowerPoint = p + lowerBoundary;
            Point2D upperPoint = p + scaledDir.Rotate(radCutoffAngle);

            // Closed fan from the light point through the lower, middle and upper boundary points,
            // intersected with the circle.
            GeneralPath ga = new GeneralPath();
            ga.MoveTo(p);
            ga.LineTo(lowerPoint);
            ga.LineTo(p + scaledDir);
            ga.LineTo(upperPoint);
            ga.LineTo(p);

            lightingShape.Intersect(new Area(ga));
            return lightingShape;
        }

        private Vector2D CreateDirectionVector(SpotLight spotLight, Plane plane)
        {
            Point3D p = spotLight.Connector.Location + spotLight.Direction * spotLight.Radius;
            Point2D p2 = plane.Project(p);
            Point3D connLoc = spotLight.Connector.Location;
            // Built from two projected points, so the 2D length shrinks as the 3D direction leaves
            // the plane.
            return new Vector2D(plane.Project(connLoc), p2);
        }

        private Vector2D CreateVersor(SpotLight spotLight, Plane plane)
        {
            // Get the direction vector in the plane system
            Vector2D dir = CreateDirectionVector(spotLight, plane);
            dir.Normalize();
            return dir;
        }

        public override double Angle
        {
            get
            {
                Light light = this.Light;
                var spotLight = light as SpotLight;
                if (spotLight != null)
                {
                    // Effettua il calcolo della direzione in base
                    // al piano corrente
                    return CreateVersor(spotLight, planeFace).GetAngle(-Vector2D.OrtY) * 180 / Math.PI;
                }

                return base.Angle;
            }
            set
            {
                var spotLight = Light as SpotLight;
                if (spotLight != null)
                {
                    // Changes below 0.01 degrees are ignored to avoid rotating by noise.
                    double curAngle = Angle;
                    if (Math.Abs(value - curAngle) < 0.01)
                    {
                        return;
                    }

                    // The delta is relative to the spot's current angle, and the spot direction
                    // is rotated about the plane normal.
                    double angleToSet = (value - curAngle) * Math.PI / 180;
                    Matrix4D rot = Matrix4D.BuildRotation(planeFace.Normal, angleToSet);
                    Vector3D d = rot.Transform(spotLight.Direction);
                    d.Normalize();

                    // Components below 1e-6 are snapped to zero to keep rotated directions exact
                    // on the axes.
                    if (Math.Abs(d.X) < 0.000001)
                    {
                        d.X = 0;
                    }

                    if (Math.Abs(d.Y) < 0.000001)
                    {
                        d.Y = 0;
                    }

                    if (Math.Abs(d.Z) < 0.000001)
                    {
                        d.Z = 0;
                    }

                    spotLight.Direction = d;
                }
                else
                {
                    base.Angle = value;
                }
            }
        }

        #endregion

        #region DeepClone

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new LightOnFace(this, mapDict);
        }

        protected LightOnFace(LightOnFace source, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(source, mapDict)
        {
            this.projectedConnectorLocation = source.projectedConnectorLocation;
            this.light = CopyIfNotNull(source.light, mapDict);
            this.lightingShapeOnFace = CopyIfNotNull(source.lightingShapeOnFace, mapDict);
            // The plane is cloned rather than mapped, so the copy has its own plane independent of
            // the source.
            this.planeFace = source.planeFace != null ? source.planeFace.Clone() : null;
            this.shapeOnFace = CopyIfNotNull(source.shapeOnFace, mapDict);
        }
        #endregion
    }
}
