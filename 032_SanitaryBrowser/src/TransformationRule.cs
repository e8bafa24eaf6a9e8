namespace SanitaryBrowser
{
    /// <summary>
    /// One entry of the transformation rule list ("Vorschrift") of a geometry variation: the rule's
    /// code as stored in the variation and the text the list shows.
    /// </summary>
    public class TransformationRule
    {
        public TransformationRule(string id, string text)
        {
            ID = id;
            Text = text;
        }

        public string ID { get; }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
