namespace Priteza.Datamodel.Priteza.Datamodel.IDM.Enums
{
    /// <summary>
    /// Numbers of the IDM carcase basic shapes used for the basic profile of an object.
    /// </summary>
    public enum IDMShapeTypes
    {
        /// <summary>
        /// Basic shape 1: a plain box of width b, depth t and height h.
        /// </summary>
        Cube = 1
    }
}
