/*
 * Collects error messages, each with an error type, in the order they arrive, and drops any
 * message whose type and strings match one already held.
 */
using System.Collections;

namespace Priteza.Datamodel.Document;

public class Logger
{
    public enum ErrorTypes
    {
		None = 0,
		DRAMETRONoDatabase = 1,
		DRAMETRONoObject = 2,
		DRAMETRONoSeries = 3,
		DRAMETRONoVariation = 4,
        TileNoImagesSeries = 5,
        TextureImageNotFound = 6
	}

    public Logger()
    {
    }

	public void Clear()
	{
		LoggerMessages.Clear();
	}

    /// <summary>
    /// The candidate is built first and then compared with every held message through
    /// LoggerMessage.IsEqual. The same strings logged twice with the same type keep one entry,
    /// while the same strings with another type are kept as a separate entry.
    /// </summary>
    public void Log(string[] messages, ErrorTypes type)
    {
        var msg = new LoggerMessage(type);
        msg.Strings.AddRange(messages);
        foreach (LoggerMessage loggedMsg in LoggerMessages)
        {
            if (msg.IsEqual(loggedMsg))
                return;
        }

        LoggerMessages.Add(msg);
    }

    public bool IsEmpty
    {
        get { return (LoggerMessages.Count == 0); }
    }

    public ArrayList LoggerMessages
    {
        get { return m_loggerMessages; }
    }

    /// <summary>
    /// Holds boxed LoggerMessage values; Clear empties it and IsEmpty reads its count.
    /// </summary>
    private ArrayList m_loggerMessages = new ArrayList();
}
