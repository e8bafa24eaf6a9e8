/*
 * Shows one type group of a set as a vertical, centred list of thumbnails and keeps the group's
 * current index in step with the list selection. SetTypeGroup stores the group and calls Fill.
 * Fill loads each item, skips those that stay uninitialized, and records in m_groupIndices which
 * group position each list row came from. When the list selection changes, the row is translated
 * back through that map into TypeGroup.SetCurrentIndex before SelectedIndexChanged is raised, so
 * listeners see the group already updated. IsFilling and m_ignoreUpdateAfterFill keep the
 * selection set during a fill from being reported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using WPFControls.PanoramaViewer;
using WPFControls.Utils;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Architect.SanitaryObjects;
using NineRays.Obfuscator;

namespace WPFControls.Sanitary.SanitarySetsVariations
{
	/// <summary>
	/// Interaction logic for ObjectInSetSelector.xaml
	/// </summary>
	[NotObfuscateAttribute]
	public partial class ObjectInSetSelector : UserControl
	{
		#region Delegates

		public delegate void HoveredHandler( SanitaryObjectWrapper objectWrapper );
		public delegate void UnhoveredHandler();
		public delegate void SelectedIndexChangedHandler( SanitaryObjectWrapper selectedObject );

		#endregion

		#region Constructor

		public ObjectInSetSelector()
		{
			this.InitializeComponent();

			// The list's selection and click events are routed through this control so that
			// selection can be mapped to group positions and clicks re-raised as ObjectClicked.
			this.m_centeredList.SelectedIndexChanged += new CenteredListVertical.SelectedIndexChangedHandler( OnSelectedIndexChanged );
			this.m_centeredList.ObjectClicked += new CenteredListVertical.ObjectClickedHandler(OnObjectClicked);
		}

		#endregion

		#region Events

		public event HoveredHandler SelectorHovered;
		public event UnhoveredHandler SelectorUnhovered;
		public event SelectedIndexChangedHandler SelectedIndexChanged;

		#endregion

		#region Event functions and fields

		/// <summary>
		/// Does nothing while Fill runs, and consumes the first change after each Fill, since
		/// m_ignoreUpdateAfterFill is set there and cleared only here. Otherwise the list row is
		/// mapped to its group position; for example, with m_groupIndices [0, 2], row 1 sets group
		/// index 2. A row outside the map, such as -1, is passed through unchanged.
		/// </summary>
		private void OnSelectedIndexChanged( object sender )
		{
			if ( this.IsFilling )
			{
				return;
			}

			if ( this.m_ignoreUpdateAfterFill )
			{
				this.m_ignoreUpdateAfterFill = false;
				return;
			}

			int listIndex = this.m_centeredList.SelectedIndex;
			this.TypeGroup.SetCurrentIndex( ( listIndex >= 0 && listIndex < this.m_groupIndices.Count ) ? this.m_groupIndices[ listIndex ] : listIndex );

			if( this.SelectedIndexChanged != null )
			{
				// The cast assumes the list raises the event with the selected wrapper as sender;
				// any other non-null sender throws InvalidCastException.
				this.SelectedIndexChanged( (SanitaryObjectWrapper)sender );
			}
		}

		public event CenteredListVertical.ObjectClickedHandler ObjectClicked;
		private void OnObjectClicked(ISanitary sanitary)
		{
			if (this.ObjectClicked != null)
			{
				this.ObjectClicked(sanitary);
			}
		}
		#endregion

		#region SetTypeGroup function

		public TypeGroup TypeGroup
		{
			get;
			private set;
		}
		/// <summary>
		/// Starts true and is set to true again by every Fill; see OnSelectedIndexChanged for how
		/// it is consumed.
		/// </summary>
		bool m_ignoreUpdateAfterFill = true;
		/// <summary>
		/// Maps each list row to the position of its item in TypeGroup; rows and group positions
		/// differ once any item fails to initialize.
		/// </summary>
		private readonly List<int> m_groupIndices = new List<int>();

		/// <summary>
		/// Throws for a null or empty group; the group must be stored before Fill, which iterates
		/// it.
		/// </summary>
		public void SetTypeGroup( TypeGroup typeGroup, string name )
		{
			if( typeGroup == null )
			{
				throw (new ArgumentNullException( "typeGroup" ));
			}
			if( typeGroup.Count == 0 )
			{
				throw (new ArgumentException( "No objects inside TypeGroup" ));
			}

			this.m_textBlockName.Text = name;
			this.TypeGroup = typeGroup;
			this.Fill();
		}
		#endregion

		#region Fill implementation

		/// <summary>
		/// True only while Fill runs, and reset in finally, so an exception during filling cannot
		/// leave the selector ignoring selection and button input.
		/// </summary>
		private bool IsFilling
		{
			get;
			set;
		}

		private static readonly Action EmptyDelegate = delegate { };

		private void Fill()
		{
			IsFilling = true;
			m_ignoreUpdateAfterFill = true;

			try
			{
				// 1. Clear up
				this.m_centeredList.Items.Clear();
				this.m_groupIndices.Clear();
				bool isImageSmall = true;
				int groupIndex = -1;

				// 2. Create List<SanitaryObjectWrapper> of all sanitary object items and add it to the ListBox
				foreach( ISanitary sanitary in this.TypeGroup )
				{
					// Advances for every item, including skipped ones, so it stays equal to the
					// item's position in TypeGroup.
					groupIndex++;
					if( !sanitary.IsInitialized() )
					{
						sanitary.LoadRequiredData();
					}

					// Items that still report not initialized after LoadRequiredData get neither a
					// row nor a map entry.
					if( sanitary.IsInitialized() )
					{
						// load image
						BitmapFrame decFrame = ImageUtils.GetDecodedImage( sanitary.ThumbnailFileName );
						if ( isImageSmall && decFrame.Width >= 256 )
						{
							isImageSmall = false;
						}

						SanitaryObjectWrapper obj = new SanitaryObjectWrapper( sanitary, sanitary.Description, decFrame );
						this.m_centeredList.Items.Add( obj );
						this.m_groupIndices.Add( groupIndex );
					}
				}
				// The centre band gets alpha 100 when every loaded thumbnail is narrower than 256
				// pixels, or when none loaded. It gets alpha 13 as soon as any thumbnail is 256 or
				// wider.
				m_centerBorder.Background = isImageSmall ? new SolidColorBrush(Color.FromArgb(100, 235, 235, 235)) : new SolidColorBrush(Color.FromArgb(13, 235, 235, 235));

				// 3. Update layout, to ensure that we have CurrentIndex, IsVisible and other properties set properly.
				this.m_centeredList.UpdateLayout();
				this.m_centeredList.Dispatcher.Invoke( DispatcherPriority.Send, EmptyDelegate );

				// 4. Focus on current index
				int currentListIndex = this.m_groupIndices.IndexOf( this.TypeGroup.CurrentIndex );
				if ( ( this.m_centeredList.Items.Count > 0 ) && 
					( currentListIndex >= 0 ) )
				{
					this.m_centeredList.SelectedIndex = currentListIndex;
				}

				// 5. At the end
				this.UpdateUpDownButtonsVisibility();
			}
			finally
			{
				IsFilling = false;
			}
		}

		#endregion

		#region Mouse Enter/Leave events

		/// <summary>
		/// Plays the list storyboard and both button storyboards from resources, then raises
		/// SelectorHovered only when a row is selected.
		/// </summary>
		private void OnGridMouseEnter( object sender, MouseEventArgs e )
		{
			Storyboard listMouseEnterStoryboard = (Storyboard)this.m_centeredList.Resources[ "ListMouseEnter" ];

			ControlTemplate upTemplate = (ControlTemplate)this.Resources[ "UpButtonTemplate" ];
			ControlTemplate downTemplate = (ControlTemplate)this.Resources[ "DownButtonTemplate" ];
			Storyboard upStoryboard = (Storyboard)upTemplate.Resources[ "OnMouseEnter" ];
			Storyboard downStoryboard = (Storyboard)downTemplate.Resources[ "OnMouseEnter" ];

			upStoryboard.Begin( upButton, upButton.Template );
			downStoryboard.Begin( downButton, downButton.Template );

			listMouseEnterStoryboard.Begin();

			if( this.SelectorHovered != null )
			{
				if( this.m_centeredList.SelectedIndex >= 0 )
				{
					SanitaryObjectWrapper sow = (SanitaryObjectWrapper)this.m_centeredList.Items[ this.m_centeredList.SelectedIndex ];
					this.SelectorHovered( sow );
				}
			}
		}

		/// <summary>
		/// Mirrors OnGridMouseEnter with the leave storyboards, but SelectorUnhovered is raised
		/// whether or not a row is selected.
		/// </summary>
		private void OnGridMouseLeave( object sender, MouseEventArgs e )
		{
			Storyboard listMouseEnterStoryboard = (Storyboard)this.m_centeredList.Resources[ "ListMouseLeave" ];

			ControlTemplate upTemplate = (ControlTemplate)this.Resources[ "UpButtonTemplate" ];
			ControlTemplate downTemplate = (ControlTemplate)this.Resources[ "DownButtonTemplate" ];
			Storyboard upStoryboard = (Storyboard)upTemplate.Resources[ "OnMouseLeave" ];
			Storyboard downStoryboard = (Storyboard)downTemplate.Resources[ "OnMouseLeave" ];

			upStoryboard.Begin( upButton, upButton.Template );
			downStoryboard.Begin( downButton, downButton.Template );

			listMouseEnterStoryboard.Begin();

			if( this.SelectorUnhovered != null )
			{
				this.SelectorUnhovered();
			}
		}
		#endregion

		#region Up and Down buttons

		/// <summary>
		/// The up button scrolls through MoveDown and its visibility follows CanMoveDown, so these
		/// handlers and UpdateUpDownButtonsVisibility have to be changed together.
		/// </summary>
		private void OnButtonUpClick( object sender, RoutedEventArgs e )
		{
			if( this.IsFilling )
			{
				return;
			}

			this.m_centeredList.MoveDown();
			this.UpdateUpDownButtonsVisibility();
		}

		private void OnButtonDownClick( object sender, RoutedEventArgs e )
		{
			if( this.IsFilling )
			{
				return;
			}

			this.m_centeredList.MoveUp();
			this.UpdateUpDownButtonsVisibility();
		}

		/// <summary>
		/// Hidden rather than Collapsed keeps each button's layout space when it cannot be used.
		/// </summary>
		private void UpdateUpDownButtonsVisibility()
		{
			this.upButton.Visibility = this.m_centeredList.CanMoveDown() ? Visibility.Visible : Visibility.Hidden;
			this.downButton.Visibility = this.m_centeredList.CanMoveUp() ? Visibility.Visible : Visibility.Hidden;
		}

		/// <summary>
		/// A negative delta goes to the down-button handler and a positive one to the up-button
		/// handler; zero does nothing. Both handlers are ignored while filling.
		/// </summary>
		private void OnPreviewMouseWheelHandler( object sender, MouseWheelEventArgs e )
		{
			if( e.Delta < 0 )
			{
				this.OnButtonDownClick( null, e );
			}
			else
			{
				if( e.Delta > 0 )
				{
					this.OnButtonUpClick( null, e );
				}
			}
		}
		#endregion
	}
}
