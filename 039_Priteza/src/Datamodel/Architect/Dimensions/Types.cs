/*
 * Declares a parameterless callback type that returns nothing.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Dimensions
{
  public delegate void ChangeCurrentHandler ();
}
