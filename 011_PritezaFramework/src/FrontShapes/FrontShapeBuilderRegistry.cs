using System.Collections.Generic;
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace FrontShapes
{
    /// <summary>
    /// Builds the geometry of a front part from its basic front shape: the shape id picks the
    /// builder, and a shape id without one of its own is built as the plain A1 slab.
    /// </summary>
    class FrontShapeBuilderRegistry
    {
        private static FrontShapeBuilderRegistry instance;

        private readonly FrontShapes.FrontShapeBuilder defaultBuilder = new FrontShapes.PlainFrontShapeBuilder();

        // Ids as the front variations describe them: A3 a glass panel in an even frame, A5 a frame
        // with a cutout and optional glass, A15 a framed panel with a cell border, A16 a panel with
        // profiled frame and fill panel, A27 a glass panel between bottom and top strips.
        private readonly Dictionary<string, FrontShapes.FrontShapeBuilder> builders = new Dictionary<string, FrontShapes.FrontShapeBuilder>
        {
            { "A3", new FrameGlassFront() },
            { "A5", new FrameGlassFront() },
            { "A15", new GridCellsFront() },
            { "A16", new BevelledPanelDoorFront() },
            { "A27", new BottomTopGlassFront() },
        };

        private FrontShapeBuilderRegistry()
        {
        }

        public static FrontShapeBuilderRegistry Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FrontShapeBuilderRegistry();
                }
                return instance;
            }
        }

        public Object3D BuildFrontPartShape(string databaseID, Segment2D back, Segment2D front, double height, IDMFrontShape frontShape, IDMMaterialData material)
        {
            FrontShapes.FrontShapeBuilder builder;
            if (frontShape.BASIC_FRONT_SHAPE_ID == null || !builders.TryGetValue(frontShape.BASIC_FRONT_SHAPE_ID, out builder))
            {
                builder = defaultBuilder;
            }
            return builder.Build(databaseID, back, front, height, frontShape, material);
        }
    }
}
