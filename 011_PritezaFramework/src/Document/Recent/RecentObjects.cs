/*
 * Keeps a per-user, most-recent-last list of records of type T, persisted with BinaryFormatter in
 * a History folder. Every public call first makes sure the list is in memory. Load prefers the
 * per-user file, then falls back to a shared base file, then to defaults. AddToRecent,
 * RemoveFromRecent and RemoveRecords change the in-memory list and write it back at once.
 * GetRecords drops entries that no longer pass ExistsObject and returns the newest first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;

using System.IO;
using Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Document.Recent
{
    public abstract class RecentObjects<T>{

        protected abstract String FileName { get; }

        /// <summary>
        /// Cap enforced by AddToRecent; when the list is full, one oldest entry is dropped before
        /// each new one is appended.
        /// </summary>
        protected virtual int MaxObjectsCount { get { return 30; } }
        /// <summary>
        /// Ordered oldest at index 0, newest at the end; GetRecords reverses this order for
        /// callers.
        /// </summary>
        List<T> m_records = new List<T>();

        /// <summary>
        /// Set only after a file deserializes successfully or defaults are applied, so a failed or
        /// empty load is retried on the next call that checks it.
        /// </summary>
        protected bool IsLoaded { get; private set; }

        protected RecentObjects() { }

        /// <summary>
        /// Shared, user-independent file; read only as a fallback in Load and never written by
        /// Save.
        /// </summary>
        private string m_FilenameBasePath
        {
            get
            {
                return Path.Combine(FolderPath, FileName);
            }
        }
        
        private string m_Filename
        {
            get
            {
                // add the windows user name to differentiate and keep track of the user who added the recent records
                String streamOwner = WindowsIdentity.GetCurrent().Name.Replace(@"\", "_");
                // With FileName "recent.dat" and owner "DOMAIN_user" this yields
                // "recentDOMAIN_user.dat".
                string fname = Path.GetFileNameWithoutExtension(FileName) + streamOwner + Path.GetExtension(FileName); //this filename takes into account the user
                return Path.Combine(FolderPath, fname);
            }
        }

        protected virtual string FolderPath
        {
            get
            {
                // The folder is created on every access if missing, so Save can open the file
                // without checking the directory.
                string path = Path.Combine(Get.PritezaSettings.UserDataPath, "History");
                DirectoryInfo dInfo = new DirectoryInfo(path);
                if (!dInfo.Exists)
                    dInfo.Create();
                return path;
            }
        }

        /// <summary>
        /// Defines identity for de-duplication and removal, while ExistsObject is what GetRecords
        /// uses to prune stale entries.
        /// </summary>
        protected abstract bool IsTheSameObject(T obj1, T obj2);

        protected abstract bool ExistsObject(T record) ;

        protected abstract String ClassNameForException { get; }

        /// <summary>
        /// Defaults are used only when neither the per-user nor the base file exists.
        /// </summary>
        protected virtual bool HasDefaults { get { return false; } }

        protected virtual List<T> GetDefaults()
        {
            return new List<T>();
        }
        

        public void AddToRecent(T record)
        {
            if (!this.IsLoaded)
                Load();
            // Walks backwards so RemoveAt does not shift indices that are still to be visited, and
            // removes every duplicate rather than only the first.
            for(int i=m_records.Count -1; i>=0; i--)
                if (IsTheSameObject(m_records[i], record))
                    m_records.RemoveAt(i);
            // Example: with 30 entries and a new distinct record, index 0 (the oldest) is removed
            // and the new one is appended, leaving 30.
            if (m_records.Count >= MaxObjectsCount)
                m_records.RemoveAt(0);
            m_records.Add(record);
            Save();
        }
        /// <summary>
        /// Does not load first, so it only affects records already in memory before saving.
        /// </summary>
        public void RemoveFromRecent(T record)
        {
            DoRemoveFromRecent(record);
            Save();
        }

        /// <summary>
        /// Removes all matches first and then saves once, instead of once per record.
        /// </summary>
        public void RemoveRecords(List<T> records)
        {
            foreach (T record in records)
                DoRemoveFromRecent(record);
            Save();
        }

        private void DoRemoveFromRecent(T record)
        {
            for (int i = m_records.Count - 1; i >= 0; i--)
                if (IsTheSameObject(m_records[i], record))
                    m_records.RemoveAt(i);
        }

        public List<T> GetRecords()
        {
            if (!this.IsLoaded)
                Load();
           
            return GetRecords(m_records.Count);
        }

        public List<T> GetRecords(int number)
        {
            // Reloads from disk on every call, even if already loaded, so pruning below works on
            // the stored state.
            Load();
            for(int i = m_records.Count -1; i >= 0;i --)
                if (!ExistsObject(m_records[i]))
                    m_records.RemoveAt(i);
            // A number above the count is clamped; a negative number makes the loop below add
            // nothing and yields an empty list.
            if (number > m_records.Count) 
                number = m_records.Count;
            List<T> results = new List<T>();
            // Example: 5 records and number 3 add indices 4, 3, 2, newest first.
            for (int i = m_records.Count - 1; i >= m_records.Count - number; i--)
                results.Add(m_records[i]);
            return results;
        }

        private void Save()
        {
            try 
            {                    
                    using (Stream stream = File.OpenWrite(m_Filename))
                    {
                        BinaryFormatter serializer = new BinaryFormatter(); 
                        serializer.Serialize(stream, m_records);
                    }
            }
                
            catch (Exception ex)
            { ErrorManager.Report(ClassNameForException + "::Save()", "Cannot Save Recent records!", ex, "", true); }
        }
        /// <summary>
        /// includes loading from the history in User folder
        /// </summary>
        private void Load()
        {
            try
            {
                // Lookup order is the per-user file, then the shared base file, then defaults if
                // HasDefaults.
                if (!File.Exists(m_Filename))
                {
                    if (File.Exists(m_FilenameBasePath))
                        Load(m_FilenameBasePath);
                    else
                        if (this.HasDefaults)
                        {
                            m_records = GetDefaults();
                            IsLoaded = true;
                        }
                    // When nothing is found and there are no defaults, IsLoaded stays false and
                    // the list keeps its current contents.
                    return;
                }
                Load(m_Filename);
            }
            catch (Exception ex)
            { ErrorManager.Report("RecentProjects::Load()", "Cannot load Recent records!", ex, "", true); }

        }
        
        private void Load(string fileLocation)
        {
            List<T> records = new List<T>();

            try
            {
                using (FileStream fileStream = File.OpenRead(fileLocation))
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    serializer.Binder = new DocumentSerializationBinder();
                    Object deserializedObject = serializer.Deserialize(fileStream);
                    // Accepts a List<T> or an ArrayList; any other object leaves the list empty. A
                    // non-T element in an ArrayList throws InvalidCastException, which escapes
                    // this catch and is reported by Load().
                    if (deserializedObject is List<T>)
                        records = deserializedObject as List<T>;
                    else
                        if (deserializedObject is ArrayList)
                    {
                        foreach (T record in (deserializedObject as ArrayList))
                            records.Add(record);
                    }
                }
                
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                // An unreadable file is reported and then deleted, after its read-only flag is
                // cleared, so the next load falls back to the base file or defaults.
                ErrorManager.Report("RecentProjects::Load()", "Cannot load Recent records! Try to delete the file", ex, "", true);
                try
                {
                    FileAttributes attributes = File.GetAttributes(fileLocation);
                    attributes &= ~FileAttributes.ReadOnly;
                    File.SetAttributes(fileLocation, attributes);
                    File.Delete(fileLocation);
                }
                catch (Exception ex2)
                {
                    ErrorManager.Report(ClassNameForException + "::Load()", "Recent records file cannot be deleted", ex2, "", true);
                }
                // Returning here leaves m_records and IsLoaded as they were.
                return;
            }

            m_records = records;
            IsLoaded = true;
        }
    }
}
