/*
 * Error codes: UnhandledError is 0, the enum's default value, and BasketNotFound is 1.
 */
using System.Windows;

using QRCoder;

using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

using Priteza.MiroTo.SelectionBasket;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.MiroTo.QrBasket
{
    public enum ViConnectErrorCode {
        UnhandledError,
        BasketNotFound
    }
    
}
