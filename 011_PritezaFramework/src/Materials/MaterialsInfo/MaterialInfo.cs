/*
 * Holds one Material with its MaterialOwner, both fixed at construction, plus a display Name that
 * can be set afterwards.
 */
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials.MaterialsInfo {
    /// <summary>
    /// Represents one material in RoomObject.
    /// </summary>
    public class MaterialInfo {

        public MaterialInfo(Material material, MaterialOwner materialOwner) {
            Material = material;
            MaterialOwner = materialOwner;
        }

        public Material Material { get; private set; }
        public MaterialOwner MaterialOwner { get; private set; }
        public string Name { get; set; }


    }
}
