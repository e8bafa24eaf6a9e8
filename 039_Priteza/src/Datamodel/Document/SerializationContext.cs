/*
 * Carries the state for one serialization pass: the data version of the stream, the logger that
 * gathers problems, and events raised around each object as it is written or read. The data
 * version starts at the current document version. SetDataVersion replaces it by reducing whatever
 * the stream reports to a comparable Version. The application and supported versions are read
 * once, in the static constructor.
 */
using System;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Document;

public class SerializationContext
{
    public SerializationContext(Logger logger = null)
    {
        m_dataVersion = VersionInfo.DocumentVersion;
        m_logger = logger ?? new Logger();
    }

    public const string PREHISTORIC_VERSION_STRING = "1.2 2006-04-14                                ";

    public void SetDataVersion(string dataVersion)
    {
        if (dataVersion == PREHISTORIC_VERSION_STRING)
        {
            m_dataVersion = new Version(2011, 2, 0, 7);
        }
        else
        {
            // On failure TryParse sets m_dataVersion to null, and both branches then overwrite it.
            if (!Version.TryParse(dataVersion, out m_dataVersion))
            {
                // Old Archlight3.
                m_dataVersion = new Version(2011, 1, 0, 28);
            }
            else
            {
                var version = new Version(dataVersion);
                m_dataVersion = new Version(version.Major, version.Minor, 0, 0);
            }
        }
    }

    public Version DataVersion
    {
        get { return m_dataVersion; }
    }

    public static Version ApplicationVersion
    {
        get { return m_applicationVersion; }
    }

    public static Version SupportedDataVersion
    {
        get { return m_supportedDataVersion; }
    }
        
    public static DateTime BuildTime => VersionInfo.FrameworkBuildTime;

    public event Action<object> Serializing;
    public event Action<object> Serialized;
    public event Action<object> Deserializing;
    public event Action<object> Deserialized;

    /// <summary>
    /// Each raiser uses ?., so a pass with no subscribers raises nothing and does not fail.
    /// </summary>
    internal void OnSerializing(object obj)
    {
        Serializing?.Invoke(obj);
    }

    internal void OnSerialized(object obj)
    {
        Serialized?.Invoke(obj);
    }

    internal void OnDeserializing(object obj)
    {
        Deserializing?.Invoke(obj);
    }

    internal void OnDeserialized(object obj)
    {
        Deserialized?.Invoke(obj);
    }

    public Logger Logger
    {
        get { return m_logger; }
    }

    private Version m_dataVersion;

    private static readonly Version m_applicationVersion;

    private static readonly Version m_supportedDataVersion;

    static SerializationContext()
    {
        m_applicationVersion = VersionInfo.ApplicationVersion;
        m_supportedDataVersion = VersionInfo.DocumentVersion;
    }

    private readonly Logger m_logger;
}
