using System;

namespace Priteza.MiroTo
{
    /// <summary>
    /// A list or combo box entry whose text is read from the string resources each time it is
    /// shown, so it follows a change of language. Tag holds the value the entry stands for.
    /// </summary>
    public class TranslatedStringObject
    {
        private readonly Func<string> m_getText;

        public TranslatedStringObject(Func<string> getText)
        {
            m_getText = getText;
        }

        public object Tag { get; set; }

        public override string ToString()
        {
            return m_getText();
        }

        /// <summary>
        /// Equal to another entry or to a string with the same current text, so that
        /// Items.IndexOf(someString) finds the entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TranslatedStringObject other)
                return ToString() == other.ToString();
            return obj is string text && ToString() == text;
        }

        public override int GetHashCode()
        {
            return ToString()?.GetHashCode() ?? 0;
        }
    }
}
