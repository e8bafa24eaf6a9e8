/*
 * Bundles an associated object with its material, its object light, a texture-coordinate flag and
 * a last index. Outside code can only read these values; the constructor sets them once.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Materials;

namespace VeltaZa.Exporter.EvdaNor
{
    internal struct AssociatedObjectInfo
    {
        /// <summary>
        /// Chains to this() so that every auto-property is definitely assigned before the property
        /// setters run inside the struct constructor.
        /// </summary>
        public AssociatedObjectInfo(object associatedObject, uint lastIndex, Material material,
            ObjectLight objectLight, bool hasTexCoords)
            : this()
        {
            LastIndex = lastIndex;
            ObjectLight = objectLight;
            Material = material;
            AssociatedObject = associatedObject;
            HasTexCoords = hasTexCoords;
        }

        public uint LastIndex { get; private set; }
        public object AssociatedObject { get; private set; }
        public Material Material { get; private set; }
        public ObjectLight ObjectLight { get; private set; }

        public bool HasTexCoords { get; private set; }
    }
}
