/*
 * Wraps a geo variation as a tree node whose string properties expose its fields for display. Each
 * property returns null when no variation is set, and ID and transformation type are turned into
 * text with ToString. Children starts as an empty list and cannot be replaced from outside; Parent
 * is a separate settable link, and adding a node to Children does not set its Parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Geom3D.Objects3d;
using WPFControls;

namespace SanitaryBrowser
{
    class VariationNode
    {
        public VariationNode(Priteza.Datamodel.drametro.Geo.GeoVariation variation)
        {
            GeoVariation = variation;
            Children = new List<VariationNode>();
        }

        public Priteza.Datamodel.drametro.Geo.GeoVariation GeoVariation { get; internal set; }
        public string VariationId
        {
            get
            {
                var variation = GeoVariation;
                return variation?.Variation_ID.ToString();
            }
        }

        public string Description => GeoVariation?.Description;

        public string Type => GeoVariation?.Type;

        public string TransformationType
        {
            get
            {
                var variation = GeoVariation;
                return variation?.TransformationType.ToString();
            }
        }

        public string Version => GeoVariation?.VarVersion;

        public string VarSelection => GeoVariation?.VarAuswahl;

        public List<VariationNode> Children { get; private set; }

        public VariationNode Parent { get; set; }
    }
}
