namespace SanitaryBrowser
{
    /// <summary>
    /// One entry of the variation type list of a geometry variation: the type code as stored in the
    /// variation (BR, HO, ...) and the text the list shows.
    /// </summary>
    public class VariationType
    {
        public VariationType(string type, string text)
        {
            Type = type;
            Text = text;
        }

        public string Type { get; }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
