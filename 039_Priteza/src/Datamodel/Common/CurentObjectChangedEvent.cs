/*
 * Callback receiving the previous and the new current object, both untyped.
 */
namespace Priteza.Datamodel.Common
{
    public delegate void CurrentObjectChangeHandler(object oldCurent, object newCurent);
}
