/*
 * Abstract base whose MaterialOwner only derived classes can set.
 */
namespace Priteza.Framework.Materials.MaterialsInfo {
    internal abstract class ModelMaterialObejctInfo {
        public MaterialOwner MaterialOwner { get; protected set; }
    }
}
