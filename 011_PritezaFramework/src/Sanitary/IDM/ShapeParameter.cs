namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Names of the basic shape parameters of a carcase (IDM BASIC_SHAPE_PARAMETER names), as read
    /// by IDMCarcaseBasicShape.GetShapeParameter: b width, h height, t depth, and the b1..b3, t1,
    /// be, te, t_v part sizes of the angled and corner shapes.
    /// </summary>
    public static class ShapeParameter
    {
        public const string b = "b";
        public const string b1 = "b1";
        public const string b2 = "b2";
        public const string b3 = "b3";
        public const string be = "be";
        public const string h = "h";
        public const string t = "t";
        public const string t1 = "t1";
        public const string te = "te";
        public const string t_v = "t_v";
    }
}
