/*
 * Keeps three per-object rendering flag lists for one folder, m_rootDir combined with m_shortName:
 * which objects may render double-sided, which need normals rebuilt with an optional smoothing
 * value, and which need normals and faces flipped. Each list is read from its text file on the
 * first query or setter call for that list, then kept in memory behind its own loaded flag.
 * Setters change the in-memory list and then append to or rewrite the matching file. A load
 * failure sets one shared corruption flag. After that, the rebuild setter and every removal from
 * the double-side and flip lists are refused with a message box, so a partial list never
 * overwrites its file.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.drametro
{
    using global::Priteza.Datamodel.Drametro;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    internal class DrametroDbHelper
    {
        /// <summary>
        /// Set when any of the three loads throws and never cleared here. Because it is shared, a
        /// failed read of one file also blocks removals from the other lists for the rest of this
        /// instance's life.
        /// </summary>
        private bool m_corruptedData;
        private bool m_isLoadedListOfObjectIDsThatNeedRebuildNormals;
        private bool m_isLoadedListOfDoubleSideObjectIDs;
        private bool m_isLoadedListOfObjectIDsThatNeedToFlipNormalsAndFaces;
        private readonly string m_shortName;
        private readonly string m_rootDir;
        private readonly string NormalsRebuildFileName = "NormalsRebuildObjects.ns";
        private readonly string NormalsRebuildWithSmoothingParamFileName = "NormalsRebuildWithSmoothingParameter.nrs";
        private readonly string DoubleSideFileName = "DoubleSideObjects.ds";
        private readonly string NormalsFlipFileName = "NormalsFlipObjects.nf";
        /// <summary>
        /// Starts true and is set again by LoadListOfDoubleSideObjectIDs. A missing
        /// DoubleSideObjects.ds means every object is allowed; an existing file, even an empty one,
        /// switches to the explicit list.
        /// </summary>
        private bool m_allowDoubleSideForAllObjects = true;
        private readonly List<string> m_doubleSideObjectIDs = new List<string>();
        /// <summary>
        /// Keys are the IDs that need rebuilt normals. The value is the optional smoothing
        /// parameter, null when none was given or it failed to parse.
        /// </summary>
        private readonly Dictionary<string, double?> m_objectIDsThatNeedRebuildNormals = new Dictionary<string, double?>();
        private readonly List<string> m_objectIDsThatNeedToFlipNormalsAndFaces = new List<string>();

        /// <summary>
        /// Supplies the full set of object IDs when double-side mode switches from all-allowed to
        /// an explicit list. It may stay null.
        /// </summary>
        private Func<List<string>> m_getObjectIdsFunction;
        public delegate List<string> GetObjectIds();
        private const string Separator = "|";

        public void SetFunctionGetObjectIds(Func<List<string>> getObjectIdsFunction)
        {
            m_getObjectIdsFunction = getObjectIdsFunction;
        }

        public DrametroDbHelper(string shortName, string rootDir)
        {
            m_shortName = shortName;
            m_rootDir = rootDir;
        }

        /// <summary>
        /// Loads the list on first use. While no file exists every ID returns true; otherwise only
        /// IDs listed in the file do.
        /// </summary>
        public bool AllowDoubleSide(string objectID)
        {
            if (m_isLoadedListOfDoubleSideObjectIDs == false)
            {
                LoadListOfDoubleSideObjectIDs();
            }

            if (m_allowDoubleSideForAllObjects) return true;

            if (m_doubleSideObjectIDs.Contains(objectID)) return true;

            return false;
        }

        public bool NeedFlipNormalsAndFaces(string objectID)
        {
            if (m_isLoadedListOfObjectIDsThatNeedToFlipNormalsAndFaces == false)
            {
                LoadListofObjectIDsThatNeedToFlipNormalsAndFaces();
            }

            if (m_objectIDsThatNeedToFlipNormalsAndFaces.Contains(objectID)) return true;

            return false;
        }

        /// <summary>
        /// Only membership counts here; the smoothing value is read separately through
        /// GetSmoothingParameter.
        /// </summary>
        public bool NeedRebuildNormals(string objectID)
        {
            if (m_isLoadedListOfObjectIDsThatNeedRebuildNormals == false)
            {
                LoadListOfObjectIDsThatNeedRebuildNormals();
            }

            if (m_objectIDsThatNeedRebuildNormals.ContainsKey(objectID)) return true;

            return false;
        }

        /// <summary>
        /// Allowing an ID while everything is already allowed writes nothing, because a missing
        /// file already means allowed. Disallowing first turns the all-allowed state into an
        /// explicit list seeded from m_getObjectIdsFunction, then removes the ID and rewrites the
        /// file with the rest.
        /// </summary>
        public void SetAsAllowDoubleSideObject(string saniObjectId, bool isAllow)
        {
            var path = Path.Combine(m_rootDir, m_shortName, DoubleSideFileName);
            if (m_isLoadedListOfDoubleSideObjectIDs == false)
            {
                LoadListOfDoubleSideObjectIDs();
            }

            if (isAllow)
            {
                // Skips duplicates so the appended file keeps one line per ID.
                if (m_allowDoubleSideForAllObjects || m_doubleSideObjectIDs.Contains(saniObjectId)) return;

                m_doubleSideObjectIDs.Add(saniObjectId);

                try
                {
                    File.AppendAllLines(path, new List<string> { saniObjectId });
                }
                catch (Exception e)
                {
                    DrametroCommon.LogDrametroWarning("DrametroDbHelper::SetAsAllowDoubleSideObject(). Can't write list of Of ObjectIDs that Allow Double Side in file. " + e.Message);
                }
            }
            else
            {
                // Example: with no file and a function returning A, B, C, disallowing B creates
                // the file, fills the list with A, B, C, and the rewrite below leaves A and C. If
                // no function was set, the list stays empty and the Contains check returns. The
                // empty file then means no object is allowed.
                if (m_allowDoubleSideForAllObjects)
                {
                    m_allowDoubleSideForAllObjects = false;
                    CreateFileAndFillContainer(path, saniObjectId);
                }

                if (!m_doubleSideObjectIDs.Contains(saniObjectId)) return;

                // предотвращаем удаление файла в случае коррапции данных.
                if (m_corruptedData)
                {
                    MessageBox.Show("Operation Not Execute");
                    return;
                }

                m_doubleSideObjectIDs.Remove(saniObjectId);
                // Removal rewrites the whole file from memory, so the corruption check above has
                // to run before this point.
                File.WriteAllLines(path, m_doubleSideObjectIDs);
            }
        }

        private void CreateFileAndFillContainer(string pathToFile, string saniObjectId)
        {
            if (!File.Exists(pathToFile))
            {
                // The using block disposes the new stream at once, so later File calls can open
                // the file.
                using (File.Create(pathToFile)) { }
            }

            if (m_getObjectIdsFunction != null)
            {
                m_doubleSideObjectIDs.AddRange(m_getObjectIdsFunction());
            }
        }

        /// <summary>
        /// Reads one ID per line into m_doubleSideObjectIDs; blank lines are kept as empty IDs.
        /// </summary>
        private void LoadListOfDoubleSideObjectIDs()
        {
            string pathToFile;

            pathToFile = Path.Combine(m_rootDir, m_shortName, DoubleSideFileName);
            if (!File.Exists(pathToFile))
            {
                m_allowDoubleSideForAllObjects = true;
                m_isLoadedListOfDoubleSideObjectIDs = true;
                return;
            }

            // Any existing file, even an empty one, switches off the all-allowed mode.
            m_allowDoubleSideForAllObjects = false;

            FileStream fileStream = null;
            StreamReader streamReader = null;

            try
            {
                fileStream = File.Open(pathToFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                streamReader = new StreamReader(fileStream);

                var line = "";

                while (line != null)
                {
                    line = streamReader.ReadLine();
                    if (line != null)
                        m_doubleSideObjectIDs.Add(line);
                }
            }
            catch (Exception e)
            {
                // On a read error, the IDs read so far stay in the list, but all-allowed is
                // restored so queries still return true.
                m_corruptedData = true;
                m_allowDoubleSideForAllObjects = true;
                DrametroCommon.LogDrametroWarning("DrametroDbHelper::LoadListOfDoubleSideObjectIDs(). Can't load list of Of ObjectIDs that need double side. " + e.Message);
            }
            finally
            {
                if (streamReader != null) streamReader.Close();
                if (fileStream != null) fileStream.Close();
                // Marked loaded even after a failure, so a broken file is not re-read on every
                // query.
                m_isLoadedListOfDoubleSideObjectIDs = true;
            }
        }

        /// <summary>
        /// With isNormalRebuild true the ID is added, or its smoothing value is replaced; with
        /// false it is removed. Both files are then rewritten from the whole dictionary: the .ns
        /// file with IDs only and the .nrs file with ID|value lines.
        /// </summary>
        public void SetAsNormalsRebuildObject(string objectId, double? smoothingParameter, bool isNormalRebuild)
        {
            if (m_isLoadedListOfObjectIDsThatNeedRebuildNormals == false)
            {
                LoadListOfObjectIDsThatNeedRebuildNormals();
            }
            var path = Path.Combine(m_rootDir, m_shortName, NormalsRebuildFileName);
            // Both files are created empty even when the corruption check below then cancels the
            // change.
            if (!File.Exists(path))
            {
                using (File.Create(path)) { }
            }
            var path2 = Path.Combine(m_rootDir, m_shortName, NormalsRebuildWithSmoothingParamFileName);
            if (!File.Exists(path2))
            {
                using (File.Create(path2)) { }
            }
            try
            {
                // предотвращаем удаление файла в случае коррапции данных.
                if (m_corruptedData)
                {
                    // Unlike the other setters, this blocks additions too, since every change here
                    // rewrites both files.
                    MessageBox.Show("Operation Not Execute");
                    return;
                }

                // Together these three checks leave the entry present with the new value when
                // isNormalRebuild is true, and absent when it is false.
                if (isNormalRebuild && !m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
                {
                    m_objectIDsThatNeedRebuildNormals.Add(objectId, smoothingParameter);
                }

                if (isNormalRebuild == false && m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
                {
                    m_objectIDsThatNeedRebuildNormals.Remove(objectId);
                }

                if (isNormalRebuild && m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
                {
                    m_objectIDsThatNeedRebuildNormals[objectId] = smoothingParameter;
                }

                // The rebuild list is loaded above, so the rewrite keeps earlier entries.
                File.WriteAllLines(path, m_objectIDsThatNeedRebuildNormals.Keys);

                var linesToWrite = new List<string>();

                foreach (var pair in m_objectIDsThatNeedRebuildNormals)
                {
                    var line = pair.Key;

                    // Example: ID Sink1 with value 3 gives the line "Sink1|3"; with a null value
                    // only "Sink1" is written. The number is formatted in the current culture, the
                    // same culture TryParse uses when loading.
                    if (pair.Value != null)
                    {
                        line += Separator;
                        line += pair.Value;
                    }

                    linesToWrite.Add(line);
                }

                File.WriteAllLines(path2, linesToWrite);
            }
            catch (Exception e)
            {
                DrametroCommon.LogDrametroWarning("DrametroDbHelper::SetAsNormalsRebuildObject(). Can't write list of Of ObjectIDs that need rebuild normals in file. " + e.Message);
            }
        }

        /// <summary>
        /// Prefers the .nrs file when it exists, because only that file carries smoothing values.
        /// Otherwise IDs come from the .ns file with null values.
        /// </summary>
        private void LoadListOfObjectIDsThatNeedRebuildNormals()
        {
            var path = Path.Combine(m_rootDir, m_shortName, NormalsRebuildFileName);
            var path2 = Path.Combine(m_rootDir, m_shortName, NormalsRebuildWithSmoothingParamFileName);
            var useSmoothingParameterFile = File.Exists(path2);
            if (!File.Exists(path) && !useSmoothingParameterFile)
            {
                m_isLoadedListOfObjectIDsThatNeedRebuildNormals = true;
                return;
            }

            try
            {
                var pathToUse = useSmoothingParameterFile ? path2 : path;

                foreach (var line in File.ReadLines(pathToUse))
                {
                    var objectId = line;
                    double? smoothingParameter = null;

                    // A line without the separator, and every line from the .ns file, is taken
                    // whole as the ID.
                    if (useSmoothingParameterFile && line.Contains(Separator))
                    {
                        // Only the first two fields are used: "A|2|x" gives ID A and value 2.
                        var strings = line.Split('|');
                        objectId = strings[0];

                        // A value that fails to parse leaves the smoothing parameter null, while
                        // the ID is still registered.
                        var containsConverted = Double.TryParse(strings[1], out double value);

                        if(containsConverted)
                        {
                            smoothingParameter = value;
                        }
                    }

                    // When an ID appears twice, the first line's value wins.
                    if (!m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
                    {
                        m_objectIDsThatNeedRebuildNormals.Add(objectId, smoothingParameter);
                    }
                }
            }
            catch (Exception e)
            {
                // The IDs read before the error stay in the dictionary.
                m_corruptedData = true;
                DrametroCommon.LogDrametroWarning("DrametroDbHelper::LoadListOfObjectIDsThatNeedRebuildNormals(). Can't load list of Of ObjectIDs that need rebuild normals. " + e.Message);
            }
            finally
            {
                m_isLoadedListOfObjectIDsThatNeedRebuildNormals = true;
            }
        }

        /// <summary>
        /// Adding appends one line. Removing rewrites the file from memory and is refused after a
        /// load error.
        /// </summary>
        public void SetAsNormalsFlipObject(string saniObjectId, bool isNormalFlip)
        {
            if (m_isLoadedListOfObjectIDsThatNeedToFlipNormalsAndFaces == false)
            {
                LoadListofObjectIDsThatNeedToFlipNormalsAndFaces();
            }
            var path = Path.Combine(m_rootDir, m_shortName, NormalsFlipFileName);
            if (!File.Exists(path))
            {
                using (File.Create(path)) { }
            }
            try
            {
                // IDs already in the list are not appended again.
                if (isNormalFlip && !m_objectIDsThatNeedToFlipNormalsAndFaces.Contains(saniObjectId))
                {
                    m_objectIDsThatNeedToFlipNormalsAndFaces.Add(saniObjectId);
                    File.AppendAllLines(path, new List<string> { saniObjectId });
                    return;
                }

                if (!isNormalFlip && m_objectIDsThatNeedToFlipNormalsAndFaces.Contains(saniObjectId))
                {
                    // предотвращаем удаление файла в случае коррапции данных.
                    if (m_corruptedData)
                    {
                        MessageBox.Show("Operation Not Execute");
                        return;
                    }
                    // List.Remove drops only the first occurrence, so an ID that appears twice in
                    // the file stays listed after removal.
                    m_objectIDsThatNeedToFlipNormalsAndFaces.Remove(saniObjectId);
                    File.WriteAllLines(path, m_objectIDsThatNeedToFlipNormalsAndFaces);
                }
            }
            catch (Exception e)
            {
                DrametroCommon.LogDrametroWarning("DrametroDbHelper::SetAsNormalsFlipObject(). Can't write list of Of ObjectIDs that need rebuild normals in file. " + e.Message);
            }
        }

        private void LoadListofObjectIDsThatNeedToFlipNormalsAndFaces()
        {
            var path = Path.Combine(m_rootDir, m_shortName, NormalsFlipFileName);
            if (!File.Exists(path))
            {
                m_isLoadedListOfObjectIDsThatNeedToFlipNormalsAndFaces = true;
                return;
            }

            try
            {
                // Lines are added as they are, duplicates and blank lines included.
                m_objectIDsThatNeedToFlipNormalsAndFaces.AddRange(File.ReadLines(path));
            }
            catch (Exception e)
            {
                m_corruptedData = true;
                DrametroCommon.LogDrametroWarning("DrametroDbHelper::LoadListofObjectIDsThatNeedToFlipNormalsAndFaces(). Can't load list of Of ObjectIDs that need to flip normals. " + e.Message);
            }
            finally
            {
                m_isLoadedListOfObjectIDsThatNeedToFlipNormalsAndFaces = true;
            }
        }

        /// <summary>
        /// Does not trigger a load. If no rebuild query or setter ran first, the dictionary is
        /// empty and null is returned. Null is also returned for a listed ID that has no value.
        /// </summary>
        internal double? GetSmoothingParameter(string objectId)
        {
            if (!m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
            {
                return null;
            }

            return m_objectIDsThatNeedRebuildNormals[objectId];
        }

        /// <summary>
        /// Changes memory only. The value reaches the files on the next SetAsNormalsRebuildObject
        /// call, which rewrites both from the dictionary. Unknown IDs, including every ID before
        /// the list is loaded, get a message box and no change.
        /// </summary>
        public void SetSmoothingParameter(string objectId, double? smoothingParameter)
        {
            if (!m_objectIDsThatNeedRebuildNormals.ContainsKey(objectId))
            {
                MessageBox.Show("Operation Not Execute");
                return;
            }

            m_objectIDsThatNeedRebuildNormals[objectId] = smoothingParameter;
        }
    }
}
