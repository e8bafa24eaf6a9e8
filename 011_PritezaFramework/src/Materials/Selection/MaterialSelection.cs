/*
 * Immutable record of a selected material: the material, the object it was picked on, the kind of
 * selection, whether texture coordinates exist, the owner and an optional parent.
 */
using Priteza.Datamodel.Materials;
using Priteza.Framework.Document;
using Priteza.Framework.Materials.MaterialsInfo;

namespace Priteza.Framework.Materials.Selection {
    public class MaterialSelection {


        public Material Material { get; private set; }
        public object AssociatedObject { get; private set; }
        public MaterialSelectionType SelectionType { get; private set; }
        public MaterialOwner MaterialOwner { get; private set; }
        public object Parent { get; private set; }
        public bool HasTextureCoordinates { get; private set; }

        /// <summary>
        /// Shorthand for selections with no owner information: owner becomes MaterialOwner.None and
        /// parent becomes null.
        /// </summary>
        public MaterialSelection(Material material, object associtedObject, MaterialSelectionType selectionType, bool hasTextureCoordinates) : this(material, associtedObject, selectionType, hasTextureCoordinates, MaterialOwner.None, null) {
        }

        public MaterialSelection(Material material, object associtedObject, MaterialSelectionType selectionType, bool hasTextureCoordinates, MaterialOwner owner, object parent = null) {
            Material = material;
            AssociatedObject = associtedObject;
            SelectionType = selectionType;
            HasTextureCoordinates = hasTextureCoordinates;
            MaterialOwner = owner;
            Parent = parent;
        }
    }
}
