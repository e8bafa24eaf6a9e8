/*
 * Callback given the changed objects as an untyped ArrayList, so items need casting.
 */
using System.Collections;

namespace Priteza.Datamodel.Document
{
    public delegate void UpdatorHandler(ArrayList changedObjects);
}
