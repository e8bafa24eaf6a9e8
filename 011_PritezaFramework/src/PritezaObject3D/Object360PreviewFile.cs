namespace Priteza.Framework.PritezaObject3D
{
    /// <summary>
    /// The 360 preview image of an object published to PriteZa 360. Its file name holds this
    /// prefix followed by the object's ID (for example "...Object360Preview_1234.jpg"), so a
    /// dropped preview can be traced back to the object to download.
    /// </summary>
    public static class Object360PreviewFile
    {
        public const string FILE_NAME_PREFIX = "Object360Preview_";
    }
}
