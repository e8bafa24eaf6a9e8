/*
 * Gives a combined building material for a group of constructions, built on first access to
 * Material and then cached. Each property that differs across the group is replaced by a neutral
 * value: Undefined, Blank or Empty.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;

namespace Priteza.MiroTo.ConstructionProperties
{
    internal class ConstructionBuildingMaterialWrapper
    {
        private readonly List<Construction> m_constructions;
        private ConstructionBuildingMaterial m_material;
        internal ConstructionBuildingMaterialWrapper( List<Construction> constructions )
        {
            m_constructions = constructions;
        }

        public ConstructionBuildingMaterial Material
        {
            get
            {
                if( m_material == null )
                    Init();
                return m_material;
            }
        }

        /// <summary>
        /// The list must hold at least one construction; an empty list fails at index 0. The first
        /// item is compared with itself, which changes nothing.
        /// </summary>
        private void Init()
        {
            m_material = m_constructions[0].BuildingMaterial.Copy();
            foreach( var construction in m_constructions )
            {
                // Once a property is reset, it stays reset unless a later construction holds that
                // same neutral value. For example, with contour types A, A and B, the third
                // construction resets the type to Undefined.
                if( construction.BuildingMaterial.ContourLineType != m_material.ContourLineType )
                {
                    m_material.ContourLineType = LineThickness.Undefined;
                }
                if( construction.BuildingMaterial.Hatch != m_material.Hatch )
                {
                    m_material.Hatch = Hatches.Blank;
                }
                if( construction.BuildingMaterial.HatchLineParameters.LineBackColor != m_material.HatchLineParameters.LineBackColor )
                {
                    m_material.HatchLineParameters.LineBackColor = System.Drawing.Color.Empty;
                }
                if( construction.BuildingMaterial.HatchLineParameters.LineColor != m_material.HatchLineParameters.LineColor )
                {
                    m_material.HatchLineParameters.LineColor = System.Drawing.Color.Empty;
                }
                if( construction.BuildingMaterial.SolidColor != m_material.SolidColor )
                {
                    m_material.SolidColor = System.Drawing.Color.Empty;
                }
            }
        }
    }
}
