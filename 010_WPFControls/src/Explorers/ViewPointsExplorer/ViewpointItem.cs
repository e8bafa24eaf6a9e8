using System;
using System.Windows.Media;
using Priteza.Datamodel.Viewpoints;
using WPFControls.Utils;

namespace WPFControls.Explorers.ViewPointsExplorer
{
	/// <summary>
	/// One tile of the viewpoint explorer: the viewpoint of the document, its rendered preview,
	/// its name and favourite mark, and whether the list shows it (IsEmpty collapses it).
	/// </summary>
	public class ViewpointItem : INPCItem, IDisposable
	{
		private ImageSource m_thumbnail;
		private string m_name;
		private bool m_isFavorite;
		private bool m_isEmpty;
		private bool m_isSelected;

		public ViewpointItem(Viewpoint sourceType, ImageSource thumbnail)
		{
			SourceType = sourceType;
			Thumbnail = thumbnail;
			IsEmpty = sourceType is EmptyViewpoint;

			InitializeMembers();
		}

		/// <summary>
		/// Reads the name and the favourite mark again from the viewpoint, after a rename or a
		/// favourite change made on the viewpoint itself.
		/// </summary>
		public void InitializeMembers()
		{
			if (SourceType == null)
				return;

			Name = SourceType.Description;
			IsFavorite = SourceType.Favorite;
		}

		public Viewpoint SourceType { get; set; }

		public string Name
		{
			get { return m_name; }
			set { SetValue(ref m_name, value); }
		}

		public bool IsFavorite
		{
			get { return m_isFavorite; }
			set { SetValue(ref m_isFavorite, value); }
		}

		public bool IsEmpty
		{
			get { return m_isEmpty; }
			set { SetValue(ref m_isEmpty, value); }
		}

		public bool IsSelectedItem
		{
			get { return m_isSelected; }
			set { SetValue(ref m_isSelected, value); }
		}

		public ImageSource Thumbnail
		{
			get { return m_thumbnail; }
			set { SetValue(ref m_thumbnail, value); }
		}

		/// <summary>
		/// Drops the references to the viewpoint and the preview so that a cleared list does not
		/// keep them alive.
		/// </summary>
		public void Dispose()
		{
			SourceType = null;
			Thumbnail = null;
		}
	}
}
