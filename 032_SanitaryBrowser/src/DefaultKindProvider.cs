/*
 * Supplies a view kind fixed to the Alignment value 3.
 */
namespace SanitaryBrowser
{
    internal class DefaultKindProvider : ConnectionView
    {
        public DefaultKindProvider()
        {
        }

        public override Alignment GetViewKind() => (Alignment)3;
    }
}
