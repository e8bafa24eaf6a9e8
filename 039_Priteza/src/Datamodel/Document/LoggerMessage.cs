/*
 * Holds one logged error as a type and an ordered list of strings, and IsEqual gives the value
 * comparison that Logger uses to skip duplicates.
 */
using System.Collections.Specialized;

namespace Priteza.Datamodel.Document;

/// <summary>
/// Because this is a struct, a copy still points to the same StringCollection, so adding strings
/// through a copy also changes the original's list.
/// </summary>
public struct LoggerMessage
{
    public LoggerMessage(Logger.ErrorTypes type)
    {
        m_strings = new StringCollection();
        m_type = type;
    }

    public StringCollection Strings
    {
        get { return m_strings; }
    }

    public Logger.ErrorTypes MessageType
    {
        get { return m_type; }
        set { m_type = value; }
    }

    /// <summary>
    /// Two messages are equal only when the type, the count and every string at the same index all
    /// match. String != is ordinal and case-sensitive, so ["a","b"] and ["b","a"] differ, and so do
    /// "A" and "a".
    /// </summary>
    public bool IsEqual(LoggerMessage msg)
    {
        if (this.MessageType != msg.MessageType)
            return false;

        if (this.Strings.Count != msg.Strings.Count)
            return false;

        for (int ind = 0; ind < this.Strings.Count; ind++)
        {
            if (this.Strings[ind] != msg.Strings[ind])
                return false;
        }
        return true;
    }

    private StringCollection m_strings;
    private Logger.ErrorTypes m_type;
}
