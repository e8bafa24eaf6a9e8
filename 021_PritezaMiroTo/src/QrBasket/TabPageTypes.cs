/*
 * Identifies the two QR basket tab pages, Ar and Basket; with no explicit values, they are
 * numbered 0 and 1.
 */
using System.Windows.Forms;
using QRCoder;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.SelectionBasket;

namespace Priteza.MiroTo.QrBasket
{
    public enum TabPageTypes
    {
        Ar,
        Basket,
    }
}
