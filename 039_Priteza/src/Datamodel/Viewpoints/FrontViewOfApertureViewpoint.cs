/*
 * Places the camera in front of the level's current aperture: Recreate centres it on the aperture,
 * backs it off along the horizontal part of the aperture normal and turns it to face the aperture.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    public class FrontViewOfApertureViewpoint: AutoViewpointEx
    {
        public static string DEFAULT_NAME = string.Empty;

        public FrontViewOfApertureViewpoint() :
            base(DEFAULT_NAME)
        {
        }

        public override void Recreate(Room room)
        {            
            var aperture = room.Level.Apertures.Current;
            var rect = aperture.ShapeOnGround.GetBounds();
            var height = aperture.MountingHeight;           
            // For an aperture owned by a RoofDormer or RoofBevel the base height comes from
            // Location.Z instead of MountingHeight.
            if(aperture.Owner is RoofDormer || aperture.Owner is RoofBevel)
            {
                height = aperture.Location.Z;                
            }
           
            var location = new Point3D(rect.CenterX < 0 ? 0 : rect.CenterX, rect.CenterY < 0 ? 0 : rect.CenterY, height + aperture.Height / 2);
            
            var longerSide = Math.Max(aperture.Width, aperture.Height);
            var normal = aperture.BasePlane.Normal;
            normal.Normalize();

            // The offset is 1.2 times the longer side: an aperture 100 wide and 200 high puts the
            // camera 240 units out when the normal is horizontal.
            Location = location + 1.2 * longerSide * new Vector3D(normal.X, normal.Y, 0);
                  
            double verticality = normal * Vector3D.OrtY;
            double angle = normal.GetAngle(Vector3D.OrtY);

            // Pan is the angle to the Y axis, negated unless the normal points exactly along −Y.
            if (!verticality.Equals(-1.0))
            {
                angle *= -1;
            }
            
            Pan = angle;  
        }

        public FrontViewOfApertureViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public override bool IsEnabled(Room room)
        {
            return true;
        }
    }
}
