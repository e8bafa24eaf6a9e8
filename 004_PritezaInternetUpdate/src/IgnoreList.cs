/*
 * Keeps a lasting list of update names the user chose to ignore. A single, lazily created instance
 * loads the list from a text file in the user data folder, one name per line. Every Add that
 * changes the list rewrites the whole file. Read and write errors are swallowed, so an unreadable
 * file behaves like an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.CommonInternet;
using Priteza.Datamodel.Document;
using Priteza.ItemProcessor;
using System.Windows.Forms;

namespace Priteza.InternetUpdate
{
    public class IgnoreList
    {
        private string m_fileName;
        private List<string> m_list = new List<string>();
        private static IgnoreList s_instance;

        private IgnoreList()
        {
            // Fixed at creation from UserDataPath. Because the instance lives for the whole
            // process, later changes to that setting are not picked up.
            m_fileName = Priteza.Framework.Get.PritezaSettings.UserDataPath + "\\IgnoreList-updates.dat";

            m_list = LoadList(this.FileName);
        }

        private List<string> LoadList(string fileName)
        {		
            FileStream fs = null;
            try
            {
                // OpenOrCreate creates an empty file on first use, which gives an empty list.
                fs = File.Open(this.FileName, FileMode.OpenOrCreate);
                if (fs.Length == 0)
                {
                    return new List<string>();
                }
                else
                {
                    List<string> list = new List<string>();
                    StreamReader reader = new StreamReader(fs);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Blank lines are skipped, so empty names never enter the list.
                        if (line.Length > 0)
                            list.Add(line);
                    }
                    return list;
                }
            }
            catch (Exception)
            {
                return new List<string>();
            }
            finally 
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        private void SaveList()
        {
            this.SaveList(FileName, List);
        }
        private void SaveList(string fileName, List<string> list)
        {
            try
            {
                // FileMode.Create truncates an existing file, so after a successful write the file
                // matches the in-memory list.
                FileStream fs = File.Open(this.FileName, FileMode.Create);
                StreamWriter writer = new StreamWriter(fs);

                foreach (string name in list)
                    writer.WriteLine(name);

                writer.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        private string FileName
        {
            get { return m_fileName; }
        }
        private List<string> List
        {
            get
            {
                return m_list;
            }
        }

        #region Instance
        /// <summary>
        /// Instance
        /// </summary>
        public static IgnoreList Instance
        {
            get
            {
                // Created on first access, and the file is loaded at that moment.
                if (s_instance == null)
                    s_instance = new IgnoreList();

                return s_instance;
            }
        }
        #endregion

        #region Contains
        public void Add(LocalUpdateItem item)
        {
            // A null item is ignored.
            if (item != null)
            {
                this.Add(item.Name);
            }
        }
        public void Add(string name)
        {
            // Duplicates cause no change and no write. Matching is exact and case-sensitive.
            if (!this.Contains(name))
            {
                this.List.Add(name);
                this.SaveList();
            }
        }
        public bool Contains(string name)
        {
            return this.List.Contains(name);
        }
        public bool Contains(LocalUpdateItem item)
        {
            if (item == null)
            {
                // A null item is never reported as ignored.
                return false;
            }
            return this.Contains(item.Name);
        }
        #endregion
    }
}
