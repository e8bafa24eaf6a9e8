/*
 * Wraps an aperture together with its library name, its description and the path of the file it
 * was saved to or loaded from. Serialization is custom: GetObjectData writes four named entries,
 * and the deserializing constructor reads them back by the same names. The path is read through
 * SerializationInfoEx with an empty-string fallback, unlike the other three entries. The aperture,
 * name and description are fixed at construction, and only FullPath changes afterwards.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    [Serializable]
    public sealed class ApertureWrapper : ISerializable
    {
        #region Data members

        /// <summary>
        ///   The wrapped aperture for this ApertureWrapper instance
        /// </summary>
        private readonly Aperture m_aperture;

        /// <summary>
        ///   The name of the aperture assotioated with the ApertureWrapper instance
        /// </summary>
        private readonly string m_name;

        /// <summary>
        ///   The description of the aperture assosiated with the ApertureWrapper instance
        /// </summary>
        private readonly string m_description;

        /// <summary>
        /// FullPath is assigned by ApertureSerializer on both save and load.
        /// </summary>
        private string m_fullPath;

        #endregion

        #region Constructors/Destructor

        /// <summary>
        ///   Initializes a new instance of ApertureWrapper class with the specified parameters.
        /// </summary>
        /// <param name="aperture">The aperture to wrap</param>
        /// <param name="name">The name of the aperture</param>
        /// <param name="description">The aperture description</param>
        public ApertureWrapper(Aperture aperture, string name, string description)
        {
            // References are stored as given, without checks. A null aperture is rejected only
            // later, when SaveCustomAperture is called.
            m_aperture = aperture;
            m_name = name;
            m_description = description;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the wrapped aperture
        /// </summary>
        public Aperture Aperture
        {
            get { return m_aperture; }
        }

        /// <summary>
        ///   Gets the name of the aperture assotioated with the ApertureWrapper instance
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        ///   Gets the description of the aperture assosiated with the ApertureWrapper instance
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// The full path to the file with serialized aperture
        /// </summary>
        public string FullPath
        {
            get { return m_fullPath; }
            set { m_fullPath = value; }
        }

        #endregion

        #region ISerializable members

        /// <summary>
        ///   Constructor to use when deserializing <see cref="ApertureWrapper" /> instances
        /// </summary>
        /// <param name="info">
        ///   Serialization information object
        /// </param>
        /// <param name="context">
        ///   Serialization context object
        /// </param>
        public ApertureWrapper(SerializationInfo info, StreamingContext context)
        {
            // These entry names must match those written in GetObjectData. Renaming either side
            // breaks reading files that already exist.
            m_aperture = (Aperture)info.GetValue("m_aperture", typeof(Aperture));
            m_name = info.GetString("m_name");
            m_description = info.GetString("m_description");
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            // string.Empty is passed as the fallback for the path entry, while the other entries
            // use SerializationInfo directly.
            m_fullPath = infoEx.GetValue("m_fullPath", string.Empty);
        }

        /// <summary>
        /// Writes the same four entry names that the deserializing constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_aperture", m_aperture);
            info.AddValue("m_name", m_name);
            info.AddValue("m_description", m_description);
            info.AddValue("m_fullPath", m_fullPath);
        }

        #endregion
    }
}
