using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Xml;
using System.Xml.Serialization;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Sanitary
{
    public static class SanitaryRecentObjectManager
    {
        #region Util.

        /// <summary>
        /// Load recent sanitary items.
        /// </summary>
        public static void LoadRecentSanitaryList()
        {
            // Both lists are cleared before loading, so a missing or unreadable file leaves that
            // list empty rather than keeping stale entries.
            RecentlySelectedSanitaryObjects.Clear();
            RecentlySelectedKitchenObjects.Clear();

            List<RecentlySelectedSanitaryObject> sanitaryObjs = Load(true);
            if (sanitaryObjs != null)
            {
                RecentlySelectedSanitaryObjects.AddRange(sanitaryObjs);
            }
            // The kitchen file is loaded independently; a failure on the sanitary file does not
            // stop it.
            sanitaryObjs = Load(false);
            if (sanitaryObjs != null)
            {
                RecentlySelectedKitchenObjects.AddRange(sanitaryObjs);
            }

        }

        /// <summary>
        /// Get recently selected sanitary or kitchen object data file name.
        /// </summary>
        /// <param name="sanitary">If true returns sanitary filename, else returns kitchen filename.</param>
        /// <returns></returns>
        private static string GetFileName(bool sanitary)
        {
            string name = WindowsIdentity.GetCurrent().Name;
            string fileName = "";
            if (sanitary)
            {
                fileName = "RecentObject_" + name.Replace("\\", ".") + ".dat";
            }
            else
            {
                fileName = "RecentKitchenObject_" + name.Replace("\\", ".") + ".dat";
            }
            return Path.Combine(Get.PritezaSettings.UserDataPath, "Sanitary", fileName);
        }

        /// <summary>
        /// Saves recently selected sanitary object container to its file.
        /// </summary>
        /// <param name="list"></param>
        private static void Save(List<RecentlySelectedSanitaryObject> list, bool sanitary)
        {
            string filePath = GetFileName(sanitary);
            try
            {
                if (File.Exists(filePath))
                {
                    // The read-only flag is cleared first, because File.Delete throws on a
                    // read-only file.
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                    File.Delete(filePath);
                }
                else
                {
                    // The folder only needs creating when the file does not exist yet; an existing
                    // file implies its folder is already there.
                    string directoryPath = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                }

                XmlSerializer serializer = new XmlSerializer(typeof(List<RecentlySelectedSanitaryObject>));
                using (Stream stream = new FileStream(filePath, FileMode.Create))
                {
                    serializer.Serialize(stream, list);
                    stream.Close();
                }
            }
            catch (Exception excp)
            {
                // Errors are reported rather than rethrown, so a failed save never interrupts the
                // caller and the list in memory is kept.
                ErrorManager.Report("SanitaryStackOperations::Save()", "Error saving ",
                    excp, "", true);
            }
        }

        /// <summary>
        /// Loads recently selected sanitary object container from its file.
        /// </summary>
        /// <returns></returns>
        public static List<RecentlySelectedSanitaryObject> Load(bool sanitary)
        {
            List<RecentlySelectedSanitaryObject> list = null;
            string fileName = GetFileName(sanitary);
            // A missing file yields null, not an empty list; callers check for null before using
            // the result.
            if (!System.IO.File.Exists(fileName))
            {
                return null;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(List<RecentlySelectedSanitaryObject>));
            // DTDs are prohibited and no resolver is set, so the user data file cannot pull in
            // external entities while it is being read.
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    list = (List<RecentlySelectedSanitaryObject>)serializer.Deserialize(reader);
                }
            }
            catch (Exception excp)
            {
                // Any read or parse failure is reported and null is returned, so a corrupt file
                // acts like a missing one.
                ErrorManager.Report("SanitaryStackOperations::Load()", "File not found: " + fileName, excp, "", true);
            }
            return list;
        }

        /// <summary>
        /// Save recently list
        /// </summary>
        public static void SaveRecentSanitaryObjects()
        {
            Save(RecentlySelectedSanitaryObjects, true);
            Save(RecentlySelectedKitchenObjects, false);
        }

        /// <summary>
        /// Recently selected sanitary objects a.k.a stask.
        /// </summary>
        public static List<RecentlySelectedSanitaryObject> RecentlySelectedSanitaryObjects
        {
            get
            {
                // Created lazily, so both properties never return null; the null check in
                // GetTopDRAMETROBrandIds therefore never takes effect.
                if (_recentlySelectedSanitaryObjects == null)
                {
                    _recentlySelectedSanitaryObjects = new List<RecentlySelectedSanitaryObject>();
                    return _recentlySelectedSanitaryObjects;
                }
                else
                {
                    return _recentlySelectedSanitaryObjects;
                }
            }
        }
        /// <summary>
        /// Recently selected kitchen objects.
        /// </summary>
        public static List<RecentlySelectedSanitaryObject> RecentlySelectedKitchenObjects
        {
            get
            {
                if (_recentlySelectedKitchenObjects == null)
                {
                    _recentlySelectedKitchenObjects = new List<RecentlySelectedSanitaryObject>();
                    return _recentlySelectedKitchenObjects;
                }
                else
                {
                    return _recentlySelectedKitchenObjects;
                }
            }
        }

        #endregion
        /// <summary>
        /// Adds selected sanitary object to stask list.
        /// </summary>
        /// <param name="sanitaryObject"></param>
        public static void AddToRecentSanitary(ISanitary sanitaryObject)
        {

            RecentlySelectedSanitaryObject recentSeletedSanitaryObject = new RecentlySelectedSanitaryObject
            {
                DatabaseType = sanitaryObject.DatabaseType,
                DatabaseID = sanitaryObject.BrandID,
                BrandName = sanitaryObject.BrandName,
                ObjectID = sanitaryObject.ObjectID,
                OrderNumber = sanitaryObject.OrderNumber,
                Decription = sanitaryObject.Description,
                ThumbnailFileName = sanitaryObject.ThumbnailFileName,
            };

            //Set Series Name
            string seriesName = sanitaryObject.SeriesName;
            // For DrametroObjectData the series name comes from the series' extended description
            // instead of SeriesName, but only when a series is present; otherwise SeriesName is
            // kept.
            if (sanitaryObject.Series != null && sanitaryObject is DrametroObjectData)
            {
                seriesName = sanitaryObject.Series != null ? sanitaryObject.Series.DescriptionExtended : string.Empty;
            }
            recentSeletedSanitaryObject.SeriesName = seriesName;
            AddToRecentSanitary(recentSeletedSanitaryObject);
        }

        /// <summary>
        /// Adds selected sanitary object to stask list.
        /// </summary>
        /// <param name="recentSeletedSanitaryObject">Reference to RecentlySelectedSanitaryObject datatype.</param>
        public static void AddToRecentSanitary(RecentlySelectedSanitaryObject recentSeletedSanitaryObject)
        {
            //Create empty list
            List<RecentlySelectedSanitaryObject> oldList = new List<RecentlySelectedSanitaryObject>();
            List<RecentlySelectedSanitaryObject> currentList = RecentlySelectedSanitaryObjects;
            //Re-define if it is kitchen stack
            if (recentSeletedSanitaryObject.DatabaseType == SanitaryDatabaseTypes.IDM)
            {
                currentList = RecentlySelectedKitchenObjects;
            }
            ///Check if any objects match with the given <seealso cref="RecentlySelectedSanitaryObject"/> object
            foreach (RecentlySelectedSanitaryObject recentObj in currentList)
            {
                //Each in the stask list
                if (recentObj.Equals(recentSeletedSanitaryObject))
                {
                    //Selected one
                    if (recentObj.Equals(recentSeletedSanitaryObject))
                    {
                        //Add found
                        oldList.Add(recentObj);
                    }
                }
            }

            // Duplicates are collected first and removed in a second pass, because removing from
            // currentList while enumerating it throws InvalidOperationException.
            foreach (RecentlySelectedSanitaryObject recentObj in oldList)
            {
                currentList.Remove(recentObj);
            }
            //Insert selected one
            currentList.Insert(0, recentSeletedSanitaryObject);
            //Stack max item limit
            while (currentList.Count > STACK_MAX_ITEM_LIMIT)
            {
                currentList.RemoveAt(currentList.Count - 1);
            }
        }

        /// <summary>
        /// Get reference to sanitary object from its <seealso cref="RecentlySelectedSanitaryObject"/> object.
        /// </summary>
        /// <param name="recentSanitaryObj">Reference to RecentlySelectedSanitaryObject datatype.</param>
        /// <returns></returns>
        public static ISanitary GetSanitaryObject(RecentlySelectedSanitaryObject recentSanitaryObj)
        {
            ISanitary sanitaryObject = null;
            try
            {
                // Any exception from the database lookup is swallowed, and null is returned both
                // for a failed lookup and for an entry that could not be resolved.
                sanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(recentSanitaryObj);
            }
            catch
            {

            }
            return sanitaryObject;
        }

        /// <summary>
        /// Most selected brand ids from the stack list, for DRAMETRO only.
        /// </summary>
        /// <param name="topCount"></param>
        /// <returns></returns>
        public static List<string> GetTopDRAMETROBrandIds(int topCount)
        {
            List<string> list = new List<string>();
            if (RecentlySelectedSanitaryObjects == null)
            {
                return list;
            }
            foreach (RecentlySelectedSanitaryObject recentObj in RecentlySelectedSanitaryObjects)
            {
                ///Check the data type is DRAMETRO
                if (recentObj.DatabaseType == SanitaryDatabaseTypes.Drametro)
                {
                    //Check if brand id is already in the list
                    if (!list.Contains(recentObj.DatabaseID))
                    {
                        //Add if missing
                        list.Add(recentObj.DatabaseID);
                    }
                }
                ///Return the most used brands, at most count of them
                if (list.Count >= topCount)
                {
                    break;
                }
            }
            return list;
        }

        #region Fields.

        /// <summary>
        /// Recently created sanitary objects are inserted to the list.
        /// </summary>
        private static List<RecentlySelectedSanitaryObject> _recentlySelectedSanitaryObjects;
        /// <summary>
        /// Recently created kitchen objects are inserted to the list.
        /// </summary>
        private static List<RecentlySelectedSanitaryObject> _recentlySelectedKitchenObjects;


        /// <summary>
        /// Sanitary stask list max item count
        /// </summary>
        private static int STACK_MAX_ITEM_LIMIT = 50;

        #endregion
    }
}
