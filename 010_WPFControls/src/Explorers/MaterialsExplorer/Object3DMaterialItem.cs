using System.Collections.Generic;
using System.Windows.Media;
using Priteza.Framework.Materials.MaterialsInfo;
using Priteza.Geom3D.Objects3d;

namespace WPFControls.Explorers.MaterialsExplorer
{
    /// <summary>
    /// Represents a material item of a 3D object's part
    /// </summary>
    /// <typeparam name="T">type of Object3D's parent</typeparam>
    public class Object3DMaterialItem<T>
        : MaterialItem
    {
        /// <summary>
        /// Creates <see cref="Object3DMaterialItem{T}"/> instance
        /// </summary>
        /// <param name="materialInfo">3D object material's info</param>
        /// <param name="preview">preview image</param>
        /// <param name="association">material association</param>
        public Object3DMaterialItem(Object3DMaterialInfo<T> materialInfo, ImageSource preview, List<MaterialObejct3D> association)
            : base(materialInfo, preview)
        {
            // A fresh group wraps the given parts, so later changes to the item's group children
            // do not add to or remove from the caller's list itself.
            this.ObjectPart = new Object3DGroup();
            this.ObjectPart.Children.AddRange(association);
            this.Parent = materialInfo.Parent;
        }
        /// <summary>
        /// Gets/Sets <see cref="Object3DMaterialInfo{T}" />'s part
        /// </summary>
        public Object3DGroup ObjectPart { get; private set; }
        /// <summary>
        /// Gets/Sets <see cref="Object3DMaterialInfo{T}" />'s parent
        /// </summary>
        public T Parent { get; private set; }
        /// <summary>
        /// Updates <see cref="Object3DMaterialInfo{T}"/>'s ObjectPart
        /// </summary>
        /// <param name="association">material association</param>
        public void UpdateObjectPart(List<MaterialObejct3D> association)
        {
            // Replaces the whole group rather than clearing it, so anyone still holding the
            // previous ObjectPart keeps the old set of parts.
            this.ObjectPart = new Object3DGroup();
            this.ObjectPart.Children.AddRange(association);
        }

        /// <summary>
        /// Drops references to the part group and parent after base cleanup; the item should not be
        /// used afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.ObjectPart = null;
            this.Parent = default(T);
        }
    }
}
