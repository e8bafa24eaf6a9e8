using System;
using System.Windows.Forms;
using System.Data.SqlClient;

using Priteza.Framework;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Archive;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Edition
{
	/// <summary>
	/// Priteza framework edition.
	/// </summary>
	public class EditionManager
	{
		/// <summary>
		/// Current edition.
		/// </summary>
		private Edition currentEdtion;

		/// <summary>
		/// All edition's languages.
		/// </summary>
		public static ArchiveNode LanguagesNode;

		/// <summary>
		/// Current archive.
		/// </summary>
		private XMLArchive archive;

		/// <summary>
		/// Initialize a new instance of the EditionManager.
		/// </summary>
		internal EditionManager()
		{
		}

		/// <summary>
		/// Current edition.
		/// </summary>
		public Edition CurrentEdtion
		{
			get{ return this.currentEdtion; }
		}

        /// <summary>
        /// The state value shows whether or not an edition was successfully loaded
        /// </summary>
        public bool EditionLoaded { get; set; }

		/// <summary>
		/// Load and initialize the edition.
		/// </summary>
		/// <param name="fileName">Name of the archive to load.</param>
		/// <param name="language">Language for the edition to work.</param>
		public void LoadEdition(string fileName, string language, bool initModules)
		{
			XMLArchive xml = new XMLArchive();

		    // Reset first, so the flag stays false if any step below throws.
		    this.EditionLoaded = false;

			try
			{
				TimeProfiler.Start("Loading " + fileName);
				xml.FilePath = fileName;			
				xml.Load();
				TimeProfiler.End();
			}
			catch(Exception ex)
			{
				// Any read or parse failure reaches the caller as EditionLoadException.
				throw new EditionLoadException("Unable to load edition file", ex);
			}

			this.currentEdtion = new Edition();
			this.archive = xml;
			// Static and shared: each load overwrites it for all users of the class.
			LanguagesNode = xml.RootNode.SubNodes["languages"];

            TimeProfiler.Start("InitEdition(language)");
			this.InitEdition(language, initModules);
            TimeProfiler.End();

		    this.EditionLoaded = true;
		}

		/// <summary>
		/// Initialize the loaded edition to work with the selected language.
		/// </summary>
		/// <param name="language">Name of the language to work with.</param>
		public void InitEdition(string language, bool initModules)
		{
			// Requires a prior LoadEdition, since archive is set only there.
			ArchiveNode rootNode = this.archive.RootNode.SubNodes["languageState"];
			ArchiveNode node;
			
			// An empty language selects the simple-edition copy instead of a language filter.
			if(language == "")
			{
                #region [ vse по умолчанию ]
                node = rootNode.GetSimpleEditionFilteredCopy();
                #endregion

			}
            else
            {
                node = rootNode.GetFilteredCopy(language);
            }
			
			// The test language replaces every non-empty value with a running number, so on-screen
			// text can be traced back to its node.
			if (language == "-TEST-")
			{
				enumerate(node, 0);
			}

            this.currentEdtion.Init(node, initModules);
		}
		
		void enumerate(ArchiveNode node, int startFrom)
		{
			foreach (ArchiveNode child in node.SubNodes)
			{
				if (!string.IsNullOrEmpty(child.Value))
				{
					// startFrom is passed by value, so numbers used inside a subtree are not seen
					// by later siblings. For example, first child 0, its child 1, next sibling 1
					// again.
					child.Value = startFrom.ToString();

					startFrom ++;
				}
				enumerate(child, startFrom);
			}
		}

		/// <summary>
		/// Init empty edition.
		/// </summary>
		public void InitEmptyEdition()
		{
			// Leaves archive and LanguagesNode as they were.
			this.currentEdtion = new Edition();
		}

        public event EditionLoadedDelegate EditionLoadedEvent;
        /// <summary>
        /// LoadEdition does not raise this; the caller raises it once it is ready.
        /// </summary>
        public void FireEditionLoadedEvent()
        {
            if(EditionLoadedEvent != null)
                EditionLoadedEvent();
        }
    }
}
