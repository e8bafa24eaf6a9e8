using System;

namespace Priteza.Framework.Skin
{
    /// <summary>
    /// Marks an enum value with the text shown for it and the id of that text among the values of
    /// its enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MultilanguageStringAttribute : Attribute
    {
        public int Id { get; set; }

        public string Text { get; set; }
    }
}
