namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Util;

    /// <summary>
    /// Class, represents projects indexing cache data
    /// </summary>
    [Serializable]
    public class ProjectIndexCacheData : ISerializable
    {
        /// <summary>
        /// Projects cache data, string is path to project
        /// </summary>
        public ConcurrentDictionary<string, ProjectCacheData> ProjectCacheData = new ConcurrentDictionary<string, ProjectCacheData>();

        /// <summary>
        /// Projects folders cache data
        /// </summary>
        public ConcurrentDictionary<string, DateTime> ScanedDirectory = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProjectIndexCacheData()
        {
        }

        /// <summary>
        /// Path to indexed projects
        /// </summary>
        public string ProjectsPath
        {
            get;
            set;
        }

        /// <summary>
        /// Method, returns projects cache data by specified project path
        /// </summary>
        /// <param name="fullName">Path to project</param>
        /// <returns>Projects cache data</returns>
        public ProjectCacheData GetProjectCacheData(string fullName)
        {
            // Null is returned both for a missing dictionary and for an unknown path, so callers
            // cannot tell the two cases apart.
            if (this.ProjectCacheData == null)
            {
                return null;
            }

            // ContainsKey followed by the indexer is two separate operations on a concurrent
            // dictionary; a removal in between makes the indexer throw KeyNotFoundException. Keys
            // are compared ordinally and case-sensitively, so the path must be spelled exactly as
            // it was stored.
            if (!this.ProjectCacheData.ContainsKey(fullName))
            {
                return null;
            }

            return this.ProjectCacheData[fullName];
        }

        /// <summary>
        /// Deserializing constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        protected ProjectIndexCacheData(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx sInfo = new SerializationInfoEx(info);
            this.ProjectsPath = sInfo.GetValue<string>("ProjectsPath", string.Empty);
            // Missing keys yield new empty dictionaries, so after deserialization both collections
            // are non-null.
            this.ProjectCacheData = sInfo.GetValue("ProjectCacheData", new ConcurrentDictionary<string, ProjectCacheData>());
            this.ScanedDirectory = sInfo.GetValue("ScanedDirectory", new ConcurrentDictionary<string, DateTime>());
        }

        #region ISerializable Implementation

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            
            info.AddValue("ProjectsPath", this.ProjectsPath);
            info.AddValue("ProjectCacheData", this.ProjectCacheData);
            info.AddValue("ScanedDirectory", this.ScanedDirectory);
        }
        #endregion ISerializable Implementation
    }
}
