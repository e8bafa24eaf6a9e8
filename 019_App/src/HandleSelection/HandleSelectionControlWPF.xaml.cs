/*
 * A WPF list that shows handle thumbnails from the manufacturer database and lets callers read or
 * set the selection by database ID. The entry list is built once, on Loaded or on the first
 * SelectDatabaseId call, whichever comes first. The same list is then reused as the list box's
 * items source. A double click on the list box is re-raised as HandleDoubleClicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using MessageBox = System.Windows.MessageBox;

using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Diagnostics;

namespace HandleSelection
{
    /// <summary>
    /// Interaction logic for HandleSelectionControlWPF.xaml
    /// </summary>
    public partial class HandleSelectionControlWpf : UserControl
    {
		/// <summary>
		/// Null until first built. Once built, even as an empty list when the database is missing,
		/// it is never rebuilt.
		/// </summary>
		List<HandleEntry> thumbnail_descriptors;

        public HandleSelectionControlWpf()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(HandleSelectionControlWPF_Loaded);
			handleListBox.MouseDoubleClick += HandleListBox_MouseDoubleClick;
        }

		public event EventHandler HandleDoubleClicked;

		/// <summary>
		/// Raises the event without checking which item was hit; listeners read the choice through
		/// GetSelectedDatabaseId.
		/// </summary>
		public void OnHandleDoubleClicked(EventArgs ea)
		{
			if(HandleDoubleClicked != null)
				HandleDoubleClicked(this, ea);
		}
		void HandleListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			OnHandleDoubleClicked(EventArgs.Empty);
		}

        void HandleSelectionControlWPF_Loaded(object sender, RoutedEventArgs e)
        {
            if (thumbnail_descriptors == null)
                thumbnail_descriptors = GetInitialData(Path.Combine(PritezaSettings.PritezaDataPath, "Apertures", "Handles"));
			handleListBox.ItemsSource = thumbnail_descriptors;
        }

		public const uint PrimarySeriesId = 3;
		public const uint SecondarySeriesId = 2;
        /// <summary>
        /// Keeps only objects from series 3 and 2, in the order the manager returns series and
        /// objects. Every object yields an entry, even when its thumbnail can't be loaded.
        /// </summary>
        static List<HandleEntry> GetInitialData(string path)
        {
			SaniManufacturerDBManager dbm = SaniDBManager.Instance.GetManufacturerDBManager("Priteza apertures");
			if (dbm == null)
			{
				ErrorManager.Report("HandleSelectionControlWPF", "The Database \"PriteZa Apertures\" is not installed", true, true, "");
				return new List<HandleEntry>();
			}
			List<SaniObject> series = new List<SaniObject>();
			foreach (SaniSeries ss in dbm.GetSeries())
			{
				if (ss.SeriesID == PrimarySeriesId || ss.SeriesID == SecondarySeriesId)
				{
					series.AddRange(dbm.GetSaniObjects(ss));
				}
			}
			
			List<HandleEntry> lst = new List<HandleEntry>();
			foreach (SaniObject so in series)
			{
				BitmapImage bi = LoadSimpleImage(so.ThumbnailFileName);
				lst.Add( new HandleEntry( bi, so.ObjectID));
			}
			return lst;
        }
        /// <summary>
        /// Returns null when the file is missing or decoding throws. OnLoad reads the whole image
        /// during EndInit, so the file isn't held open afterwards.
        /// </summary>
        static BitmapImage LoadSimpleImage(string path)
        {
            if (File.Exists(path))
            {
                BitmapImage image = new BitmapImage();
                try
                {
					image.BeginInit();
                    image.UriSource = new Uri(path);
                    image.CacheOption = BitmapCacheOption.OnLoad;
					image.EndInit();
                }
                catch (Exception)
                {
                    return null;
                }
                return image;
            }
            return null;
        }

		/// <summary>
		/// Returns selected handle DB ID
		/// id = 0 means no item is selected
		/// </summary>
		public uint GetSelectedDatabaseId()
		{
			HandleEntry td = handleListBox.SelectedItem as HandleEntry;
			return td == null ? 0 : td.DatabaseID;
		}

		/// <summary>
		/// Selects handle with DB id as a current selected item
		/// </summary>
		/// <param name="id"></param>
		public void SelectDatabaseId(uint id)
		{
			DatabaseIdFilter desired = new DatabaseIdFilter();
			desired.DatabaseId = id;
			// Loads here as well, so a selection can be set before the control has raised Loaded.
			if (thumbnail_descriptors == null)
				thumbnail_descriptors = GetInitialData(Path.Combine(PritezaSettings.PritezaDataPath, "Apertures", "Handles"));
			handleListBox.ItemsSource = thumbnail_descriptors;
			// Find returns the first entry with that ID, or null; with no match the current
			// selection is left as it is.
			HandleEntry td = thumbnail_descriptors.Find(desired.MatchesDatabaseId);
			if (td != null)
			{
				handleListBox.SelectedItem = td;
			}
		}

		/// <summary>
		/// Carries the target ID into a predicate for List.Find.
		/// </summary>
		private sealed class DatabaseIdFilter 
		{
			public uint DatabaseId;
			internal bool MatchesDatabaseId(HandleEntry td)
			{
				return td.DatabaseID == DatabaseId;
			}
		}
    }
}
