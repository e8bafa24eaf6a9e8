/*
 * Tests whether a custom property equals its type's default value, which is what FirstOrDefault
 * returns when nothing matches.
 */
using System.Collections.Immutable;
using AS.Datamodel;
using AS.Datamodel.Item;

namespace AS.Shared.Extensions
{
    public static class CustomPropertyExtensions
    {
        public static bool IsDefault(this CustomProperty property)
        {
            return property.Equals(default(CustomProperty));
        }
    }
}
