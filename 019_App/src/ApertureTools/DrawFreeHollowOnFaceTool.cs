using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
    /// <summary>
    /// Draw hollow on a face
    /// </summary>
    public class DrawFreeHollowOnFaceTool : DrawConstructionTool
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawFreeHollowOnFaceTool"/> class
        /// </summary>
        public DrawFreeHollowOnFaceTool(PritezaToolManager manager)
            : base(manager)
        {
        }
        #endregion

        /// <summary>
        /// Gets the internal description of the tool.
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Draw Free Hollow On Face Tool";
            }
        }

        /// <summary>
        /// Returns the face view
        /// </summary>
        public BaseFaceView FaceView
        {
            get
            {
                return View as BaseFaceView;
            }
        }

        /// <summary>
        /// Returns the face on the active region
        /// </summary>
        public ConstructionFace Face
        {
            get
            {
                return FaceView.Face;
            }
        }

        #region Property CanActivate

        /// <summary>
        /// Returns true if the face is not an arc and its construction allows holes.
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                ConstructionFace f = FaceView.Face;
                if (f == null)
                {
                    return false;
                }

                // Arc faces are rejected because a free hole is drawn as straight segments on a
                // flat face.
                if (f.Shape is Arc2D)
                {
                    return false;
                }                

                // Only constructions that permit vertical hole openings enable the tool.
                IAperturable aper = f.Construction as IAperturable;
                if (aper != null)
                {
                    if (aper.IsEnabledVerticalAperture(OpeningType.Hole))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion


        /// <summary>
        /// Called when Accept
        /// </summary>
        protected override void OnAccept()
        {
            base.OnAccept();
            // Accepting with no segments drawn creates nothing.
            if (DrawingObject.Count == 0)
            {
                return;
            }
            Point2D p1 = DrawingObject[0].StartPoint;
            Point2D p2 = DrawingObject[DrawingObject.Count - 1].EndPoint;
            // Closes the outline when the end point is more than 1.0 from the start (squared
            // distance above 1.0); closer ends are taken as already closed.
            if (p1.DistanceSqr(p2) > 1.0)
            {
                DrawingObject.Faces.Add(new LightFace(p2, p1));
            }
            // The centre of the outline's bounds is passed as the hole placement.
            ArrangeFaces(DrawingObject.Faces, DrawingObject.GetShapeFromFaces().GetBounds().Center);
        }      

        /// <summary>
        /// Creates the aperture
        /// </summary>
        protected virtual void ArrangeFaces(LightFaceCollection firstface, Point2D holeplacement)
        {            
            HoleFactory.CreateHole(firstface, holeplacement);
        }

        /// <summary>
        /// Returns zone above the selected area.
        /// </summary>
        /// <returns></returns>
        protected override Area GetCollisionMap()
        {
            Area colMap = Face.Surface.MainRegion.Area.Clone();
            RegionCollection connections = Face.Surface.MainRegion.Connections;
            // Connection regions are cut out, so holes can only be drawn on the free part of the
            // face.
            foreach (Region connection in connections)
            {
                if (connection is ConnectionRegion)
                {
                    colMap.Subtract(connection.Area);
                }
            }
            return colMap;
        }

        /// <summary>
        /// It draws on the screen.
        /// </summary>
        /// <param name="g">The graphic environment</param>
        public override void Draw(Graphic2D g)
        {
            base.Draw(g);
            DrawDistances(g, Face.Length);
        }

        /// <summary>
        /// Draws the distances of the drawn outline from the ends and the bottom of the face.
        /// </summary>
        private void DrawDistances(Graphic2D g, double faceLength)
        {
            if (DrawingObject.Faces.Count > 0)
            {
                (g as FaceGraphic2D)?.DrawDistances(DrawingObject.GetShapeFromFaces().GetBounds(), faceLength, Vector2D.Zero);
            }
        }
    }
}
