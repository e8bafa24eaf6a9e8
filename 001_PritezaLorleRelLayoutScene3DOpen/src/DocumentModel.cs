using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    /// <summary>
    /// State of one export into a document: the scene graph being filled, what was already
    /// written (geometry, lights, materials, images) and the counters that name the resources.
    /// Lives for one Exporter.Export call; it is shared by all variations written in that call.
    /// </summary>
    public class DocumentModel
    {
        public DocumentModel(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }

        /// <summary>
        /// Scene of the variation being written; every added group, light, viewpoint and probe
        /// goes here.
        /// </summary>
        public SceneGraph CurrentSceneGraph { get; set; }

        public HashSet<AbstractChild> ProcessedGeometry { get; } = new HashSet<AbstractChild>();

        public HashSet<ICommonLightPropertiesProvider> ProcessedLights { get; } = new HashSet<ICommonLightPropertiesProvider>();

        /// <summary>
        /// Next number for the I_, V_, N_ and T_ geometry resources.
        /// </summary>
        public int GeometryUniqueIndex { get; set; }

        public Dictionary<Material, int> MaterialsToUniqueIndexMap { get; } = new Dictionary<Material, int>();

        /// <summary>
        /// Full path (or name) of a written image to the name of its resource in the document.
        /// </summary>
        public Dictionary<string, string> FullImageNameToResourceNameMap { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Floor area of the room whose reflection probes are placed automatically; null when no
        /// room floor was written.
        /// </summary>
        public Area AreaToProcessForAutomaticReflectionProbes { get; set; }

        public double AutomaticReflectionProbesAreaHeight { get; set; }
    }
}
