using System;
using System.Collections.Generic;

namespace SanitaryBrowser
{
    /// <summary>
    /// Tree node for a variant, whose shown data comes from an attached VariationProperty when one
    /// is set and otherwise from the name given at construction.
    /// </summary>
    internal class VariantNode
    {
        public VariantNode(String merkmalId, String internalName, String unusedValue, String secondary, String countItems)
        {
            Merkmal_ID = merkmalId;
            InernalName = internalName;
            Secondary = secondary;
            CountItems = countItems;
            // Children starts empty so callers can add nodes without a null check, while Parent is
            // left unset for whoever links the nodes.
            Children = new List<VariantNode>();
        }
        private String InernalName { get; set; }
        public Priteza.Datamodel.Drametro.Var.VariationProperty VariationProperty { get; internal set; }
        public String Merkmal_ID { get; set; }
        public String DisplayName { get
            {
                // Once VariationProperty is assigned, its InternalDescription replaces the
                // construction-time name, even when that description is null.
                if (VariationProperty == null)
                {
                    return InernalName;
                }
                else
                {
                    return VariationProperty?.InternalDescription;
                }
            } }
        public String Version { get
            {
                // Null while no VariationProperty is attached.
                return VariationProperty?.Version;

            }
            }
        public String Secondary { get; private set; }
        public String CountItems { get; private set; }

        public String GeometryGroup { get
            {
                // Like Version, this stays null until a VariationProperty is attached.
                return VariationProperty?.Geometriegruppe;
            }
        }
        public List<VariantNode> Children { get; private set; }
        public VariantNode Parent { set; get; }

    }
}
