/*
 * Declares MaterialGroupEditor as a public class with no members.
 */
namespace Priteza.Framework.Materials
{
    public class MaterialGroupEditor
    {
    }
}
