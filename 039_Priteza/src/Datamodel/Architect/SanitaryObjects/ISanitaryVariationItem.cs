/*
 * One choice inside a variation group, carrying a diffuse color and able to produce 3D geometry
 * for a given sanitary product.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitaryVariationItem
    {
        string Description { get; }

        ISanitaryVariationGroup VariationGroup { get; }

        Color DiffuseColor { get; }

        /// <summary>
        /// Next and Previous link neighbouring items, letting callers step through them.
        /// </summary>
        ISanitaryVariationItem Next { get; }

        ISanitaryVariationItem Previous { get; }

        List<ISanitaryVariationItem> GetAllVariations();

        SanitaryVariationTypes VariationType { get; }

        bool IsSimilarMaterial(ISanitaryVariationItem sanitaryVariationItem);

        bool IsEqualTo(ISanitaryVariationItem item);

        Object3D GetObject3D(ISanitary sanitaryObject);
    }
}
