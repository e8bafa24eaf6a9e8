/*
 * Shows a collection of series items either as a text list or as an image grid, and fills in each
 * item's thumbnail and brand logo in the background. Item sizes are worked out from the control's
 * width and column count and written into the control's resource dictionary under fixed keys.
 * SetSource binds a collection, scrolls to the item matching a tag and starts image work. Loading
 * and scrolling start image work again for the rows on screen. Two worker tasks pop items from two
 * stacks, share one cancellation token source that each restart replaces, and hand results to the
 * UI thread through the Dispatcher.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfImage = System.Windows.Controls.Image;
using DrawingImage = System.Drawing.Image;
using System.Windows.Input;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;

namespace WPFControls.LandingControl
{
	public partial class SeriesLandingControl : UserControl
	{
		/// <summary>
		/// The handler receives an item's Tag and returns a System.Drawing image, which
		/// LoadPreviews converts to a frozen WPF source and sets as the item's BrandLogo; a null
		/// return leaves the logo unset.
		/// </summary>
		public delegate DrawingImage GenerateLogoeHandler(object tag);
		public delegate void ItemClickEventHandler(object tag);

		/// <summary>
		/// Top and Bottom are added to ItemHeight to get the row pitch that GetVisibleItems divides
		/// the scroll offset by.
		/// </summary>
		private Thickness m_itemMargin = new Thickness(0, 10, 30, 10);
		/// <summary>
		/// Pixel height of the text row, added to the image height to get ItemHeight; it is 50 by
		/// default and 30 after SetOneImageColumnStyle.
		/// </summary>
		private int m_textHeight = 50;
		/// <summary>
		/// Subtracted from each column's width and from the full width for text items: 45 by
		/// default, 28 in one-image style, 23 in text style.
		/// </summary>
		private int m_margin = 45;
		private int m_columnCount = 3;
		/// <summary>
		/// Image height as a fraction of image width; at 0.6 a 200-pixel-wide image is 120 pixels
		/// high.
		/// </summary>
		private double m_sizeCoef = 0.6;
		
		private Style m_textBoxStyle;
		private Style m_imageStyle;
		
		/// <summary>
		/// Set only by SetOneImageColumnStyle; it turns on click selection and double-click
		/// forwarding and is passed to GenerateImage.
		/// </summary>
		private bool m_smallStyle = false;

		/// <summary>
		/// A null value means the skin's default brush is used, and InitSkinResources reapplies
		/// that brush on each skin change.
		/// </summary>
		private SolidColorBrush m_itemBackground;
		private ObservableCollection<SeriesLandingListItem> m_lendingItems;
		private CancellationTokenSource m_cancellationTokenSource;
		
		private bool m_showLogo = false;
		/// <summary>
		/// Items still needing a preview or logo, consumed by LoadPreviews. Visible items are
		/// pushed in reverse order, so the first visible item is popped first.
		/// </summary>
		private ConcurrentStack<SeriesLandingListItem> m_queue;
		/// <summary>
		/// Items whose RenderThumbnail is still null, consumed by GenerateCollage.
		/// </summary>
		private ConcurrentStack<SeriesLandingListItem> m_queueCollage;

		/// <summary>
		/// Kept so that an unforced GenerateImages call does not start a second collage task while
		/// one is still running.
		/// </summary>
		private Task m_collageTask;

		public double m_textItemWidth { get; private set; } = 300;
		public double ImageSize { get; private set; } = 300;
		public double ImageHeight { get; private set; } = 300;
		public double ItemHeight { get; private set; } = 350;

		/// <summary>
		/// Publishes the default sizes as resources and looks up the two list styles. The Unloaded
		/// handler unsubscribes from the global skin manager, and Loaded subscribes again, so skin
		/// changes reach the control only while it is loaded.
		/// </summary>
		public SeriesLandingControl()
		{
			InitializeComponent();

			// Each key is removed before it is added because ResourceDictionary.Add throws when
			// the key already exists.
			Resources.Remove("m_imageWidth");
			Resources.Add("m_imageWidth", ImageSize);
			Resources.Remove("m_imageHeight");
			Resources.Add("m_imageHeight", ImageHeight);
			Resources.Remove("m_itemHeight");
			Resources.Add("m_itemHeight", ItemHeight);
			Resources.Remove("m_gridHeight");
			Resources.Add("m_gridHeight", new GridLength(ImageHeight));
			Resources.Remove("m_textHeight");
			Resources.Add("m_textHeight", new GridLength(m_textHeight));
			Resources.Remove("m_textFontSize");
			Resources.Add("m_textFontSize", 20.0);
			Resources.Remove("m_itemBackground");
			Resources.Add("m_itemBackground", ColorSchemaBrushes.UpdateManagerButtonColorBrush);
			Resources.Remove("m_columnCount");
			Resources.Add("m_columnCount", m_columnCount);
			Resources.Remove("m_itemMargin");
			Resources.Add("m_itemMargin", m_itemMargin);
			Resources.Remove("m_textItemWidth");
			Resources.Add("m_textItemWidth", m_textItemWidth);

			m_listViewMain.Loaded += OnListViewMain_Loaded;
			m_listViewMain.Unloaded += (s, e) => Priteza.Framework.Get.SkinManager.SkinThemeChanged -= OnSkinManager_SkinThemeChanged;

			// Both styles are looked up once; later style checks compare against these references.
			m_textBoxStyle = FindResource("ListViewStyleText") as Style;
			m_imageStyle = FindResource("ListViewOneColumn") as Style;
		}

		/// <summary>
		/// The new sizes take effect on the next CalculateSizeResources, which runs on a render
		/// size change or through UpdateSizeResources. The column count is left unchanged.
		/// </summary>
		public void SetOneImageColumnStyle()
		{
			m_smallStyle = true;
			m_margin = 28;
			m_sizeCoef = 0.5;
			if(m_listViewMain.Margin != new Thickness(0, 2, 2, 14))
				m_listViewMain.Margin = new Thickness(0, 2, 2, 14);
			
			// Because of this check, the text and margin resources change only on the first call;
			// later calls only check the list margin and style again.
			if(m_textHeight != 30)
			{
				m_textHeight = 30;
				Resources.Remove("m_textHeight");
				Resources.Add("m_textHeight", new GridLength(m_textHeight));

				Resources.Remove("m_textFontSize");
				Resources.Add("m_textFontSize", 14.0);

				m_itemMargin = new Thickness(12, 0, 2, 10);
				Resources.Remove("m_itemMargin");
				Resources.Add("m_itemMargin", m_itemMargin);
			}

			if(m_listViewMain.Style != m_imageStyle)
				m_listViewMain.Style = m_imageStyle;
		}

		/// <summary>
		/// In this style GenerateImages returns at once, so no thumbnails or logos are loaded.
		/// </summary>
		public void SetTextStyle()
		{
			m_margin = 23;
			if(m_listViewMain.Margin != new Thickness(0, 2, 2, 14))
				m_listViewMain.Margin = new Thickness(0, 2, 2, 14);
			
			if(m_listViewMain.Style != m_textBoxStyle)
				m_listViewMain.Style = m_textBoxStyle;
		}

		/// <summary>
		/// Passing null brings back the skin's default brush.
		/// </summary>
		public void OverrideItemBackground(SolidColorBrush itemBackground)
		{
			m_itemBackground = itemBackground;
			Resources.Remove("m_itemBackground");
			if(m_itemBackground == null)
				Resources.Add("m_itemBackground", ColorSchemaBrushes.UpdateManagerButtonColorBrush);
			else
				Resources.Add("m_itemBackground", m_itemBackground);
		}

		/// <summary>
		/// Image sizes are not recalculated here; they follow on the next CalculateSizeResources.
		/// </summary>
		public void SetColumnCount(int columnCount)
		{
			m_columnCount = columnCount;
			Resources.Remove("m_columnCount");
			Resources.Add("m_columnCount", m_columnCount);
		}

		/// <summary>
		/// SetSource only queues image work while the list is loaded, so a source set earlier gets
		/// its images here.
		/// </summary>
		private void OnListViewMain_Loaded(object sender, RoutedEventArgs e)
		{
			if(m_listViewMain.ItemsSource != null)
				GenerateImages(false);

			InitSkinResources();

			// The handler is subscribed every time the list's Loaded event fires. Any earlier
			// subscription is removed first, so there is never more than one.
			Priteza.Framework.Get.SkinManager.SkinThemeChanged -= OnSkinManager_SkinThemeChanged;
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
		}

		private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			InitSkinResources();
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			CalculateSizeResources();
		}
		
		/// <summary>
		/// Example: at width 1000 with 3 columns and margin 45, size is (int)(333.3 - 45) = 288,
		/// height is (int)(288 * 0.6) = 172, and item height is 172 + 50 = 222, or 282 with the
		/// logo.
		/// </summary>
		private void CalculateSizeResources()
		{
			int size = (int)(ActualWidth / m_columnCount - m_margin);
			// Negative when the control is narrower than the column margins together (under 135
			// pixels with 3 columns and margin 45); the previous sizes are kept.
			if(size < 0)
				return;

			// When the vertical scrollbar is visible, 10 more pixels are taken off to leave room
			// for it.
			double textItemWidth = IsVisibleScrollViewer() ? ActualWidth - m_margin - 10 : ActualWidth - m_margin;
			if(m_textItemWidth != textItemWidth)
			{
				m_textItemWidth = textItemWidth;
				Resources.Remove("m_textItemWidth");
				Resources.Add("m_textItemWidth", m_textItemWidth);
			}

			int height = (int)(size * m_sizeCoef);
			int itemHeight = height + m_textHeight;

			if(m_showLogo)
				itemHeight += 60;

			// When nothing changed, the resources are not replaced.
			if(ImageSize == size && ImageHeight == height && ItemHeight == itemHeight)
				return;

			ImageSize = size;
			ImageHeight = height;
			ItemHeight = itemHeight;

			Resources.Remove("m_imageWidth");
			Resources.Add("m_imageWidth", ImageSize);
			Resources.Remove("m_imageHeight");
			Resources.Add("m_imageHeight", ImageHeight);
			Resources.Remove("m_itemHeight");
			Resources.Add("m_itemHeight", ItemHeight);
			Resources.Remove("m_gridHeight");
			Resources.Add("m_gridHeight", new GridLength(ImageHeight));
		}

		public ObservableCollection<SeriesLandingListItem> LendingItems { get => m_lendingItems; }

		/// <summary>
		/// Returns false when no collection is stored or the counts differ. Otherwise items are
		/// compared by position: wherever both names are non-null, the names and IsSelected must
		/// match, and a pair with a null name on either side is skipped.
		/// </summary>
		public bool IsSameSource(ObservableCollection<SeriesLandingListItem> lendingItems)
		{
			if(m_lendingItems == null)
				return false;

			if(lendingItems.Count != m_lendingItems.Count)
				return false;

			List<SeriesLandingListItem> currentItems = new List<SeriesLandingListItem>(m_lendingItems);
			List<SeriesLandingListItem> newItems = new List<SeriesLandingListItem>(lendingItems);

			for(int i = 0; i < currentItems.Count; i++)
			{
				if(currentItems[i].Name != null && newItems[i].Name != null)
				{
					if(currentItems[i].Name.Equals(newItems[i].Name))
					{
						if(currentItems[i].IsSelected.Equals(newItems[i].IsSelected))
							continue;
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An equal source returns early, so the current items and their images stay. The item to
		/// scroll to is the first one whose ContainsItem accepts the tag, or else the first item.
		/// </summary>
		public void SetSource(ObservableCollection<SeriesLandingListItem> lendingItems, object selectedTag)
		{
			if(IsSameSource(lendingItems))
				return;

			m_lendingItems = lendingItems;
			m_listViewMain.ItemsSource = m_lendingItems;

			if(m_listViewMain.Items.Count > 0)
			{
				object selectedItem = m_listViewMain.Items[0];
				foreach(object item in m_listViewMain.Items)
				{
					if(item is SeriesLandingListItem lendingItem && lendingItem.ContainsItem(selectedTag))
					{
						selectedItem = item;
						break;
					}
				}
				
				// m_skipScroll stays true during the call, so a ScrollChanged raised inside it
				// does not start image work; GenerateImages is called at the end in any case.
				m_skipScroll = true;
				m_listViewMain.ScrollIntoView(selectedItem);
				m_skipScroll = false;
			}

			double textItemWidth = IsVisibleScrollViewer() ? ActualWidth - m_margin - 10 : ActualWidth - m_margin;
			if(m_textItemWidth != textItemWidth)
			{
				m_textItemWidth = textItemWidth;
				Resources.Remove("m_textItemWidth");
				Resources.Add("m_textItemWidth", m_textItemWidth);
			}

			GenerateImages();
		}

		/// <summary>
		/// Cancels running workers and gives them fresh empty stacks. Clearing RenderThumbnail
		/// makes each item eligible for the collage stack again on the next GenerateImages.
		/// </summary>
		public void ClearImages()
		{		
			m_queue = new ConcurrentStack<SeriesLandingListItem>();
			m_queueCollage = new ConcurrentStack<SeriesLandingListItem>();

			m_cancellationTokenSource?.Cancel();
			m_cancellationTokenSource = new CancellationTokenSource();

			if(m_listViewMain.IsLoaded && m_lendingItems != null)
			{
				foreach(SeriesLandingListItem itm in m_lendingItems)
				{
					itm.RenderThumbnail = null;
				}
			}
		}

		/// <summary>
		/// Forces a new collage task because the previous one was cancelled through the old token,
		/// even if its status still reads Running.
		/// </summary>
		public void GenerateImages()
		{
			m_queue = new ConcurrentStack<SeriesLandingListItem>();
			m_queueCollage = new ConcurrentStack<SeriesLandingListItem>();

			m_cancellationTokenSource?.Cancel();
			m_cancellationTokenSource = new CancellationTokenSource();
			
			if(m_listViewMain.IsLoaded)
				GenerateImages(true);
		}


		/// <summary>
		/// Expects the list template's first visual child to be a Decorator whose Child is the
		/// ScrollViewer; any other shape returns false.
		/// </summary>
		private bool IsVisibleScrollViewer()
		{
			int childCount = VisualTreeHelper.GetChildrenCount(m_listViewMain);
			Decorator childNode = null;
			if(childCount > 0)
				childNode = VisualTreeHelper.GetChild(m_listViewMain, 0) as Decorator;
			
			ScrollViewer scrollViewer = (childNode as Decorator)?.Child as ScrollViewer;
			if(scrollViewer != null && scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
				return true;

			return false;
		}
		
		/// <summary>
		/// Example: item height 222 with margins 10 and 10 gives a pitch of 242. At an offset of
		/// 500 the start row is 2; at a height of 700 the row count is 2 + 2 = 4. With 3 columns
		/// startN is 6 and n is 12, which a 15-item list cuts to 9. The two extra rows cover partly
		/// visible rows.
		/// </summary>
		private List<SeriesLandingListItem> GetVisibleItems()
		{
			if(m_lendingItems == null)
				return new List<SeriesLandingListItem>();
			
			int childCount = VisualTreeHelper.GetChildrenCount(m_listViewMain);
			Decorator childNode = null;
			if(childCount > 0)
				childNode = VisualTreeHelper.GetChild(m_listViewMain, 0) as Decorator;
			
			ScrollViewer scrollViewer = (childNode as Decorator)?.Child as ScrollViewer;
			if(scrollViewer != null)
			{
				int startRowNumber = (int)(scrollViewer.VerticalOffset / (ItemHeight + m_itemMargin.Bottom + m_itemMargin.Top));
				int rowCount = (int)(ActualHeight / (ItemHeight + m_itemMargin.Bottom + m_itemMargin.Top)) + 2;

				List<SeriesLandingListItem> itms = new List<SeriesLandingListItem>(m_lendingItems);
				int startN = startRowNumber * m_columnCount;
				// When startN equals the count, GetRange returns an empty list.
				if(itms.Count < startN)
					return new List<SeriesLandingListItem>();
				
				int n = rowCount * m_columnCount;
				if(itms.Count < startN + n)
					n = itms.Count - startN;

				return itms.GetRange(startN, n);
			}

			return new List<SeriesLandingListItem>();
		}

		public bool PreviewMode { get; set; }

		public bool HighlightSelectedItem { get; set; }

		/// <summary>
		/// Runs on a worker thread until the token is cancelled or the stack is empty after an
		/// item. Each GenerateImages call starts one of these, and m_setImageLockObject makes
		/// concurrent runs load and assign one item at a time.
		/// </summary>
		public void LoadPreviews(CancellationToken token)
		{
			do
			{
				if(token.IsCancellationRequested)
					return;

				// Inside a do-while, continue jumps to the while condition, so an empty stack ends
				// the loop.
				if(!m_queue.TryPop(out SeriesLandingListItem itm))
					continue;

				if(itm.IsImageGenerated)
					continue;

				try
				{
					// The flag is set before loading, so an item that fails is not queued again;
					// exceptions are swallowed.
					itm.IsImageGenerated = true;

					if(itm.Tag != null)
					{
						string imgPath = string.Empty;
						if(!PreviewMode)
							imgPath = itm.GetImagePath();
						DrawingImage logo = GenerateLogo?.Invoke(itm.Tag);

						lock (m_setImageLockObject)
						{
							if(!string.IsNullOrEmpty(imgPath))
							{
								// Decoded at the DPI-compensated image width.
								ImageSource imageSource = LoadImageSource(imgPath, (int)DpiCompensateHelper.CompensateDpi(ImageSize));
								Dispatcher.Invoke(() =>
								{
									itm.RenderThumbnail = imageSource;
								});
							}
							if(logo != null)
							{
								ImageSource logoSource = WpfImageUtils.ToImageSource(logo);
								// Freezing lets a source built on the worker thread be used on the
								// UI thread.
								logoSource.Freeze();
								Dispatcher.Invoke(() => { itm.BrandLogo = logoSource; });
							}
						}
					}
				}
				catch(Exception)
				{
				}
			} while (m_queue.Count != 0);
		}

		/// <summary>
		/// OnLoad reads the whole file in EndInit, so the file is not held open. Only the width is
		/// set, so WPF scales the height to keep the aspect ratio. The source is frozen so other
		/// threads can use it.
		/// </summary>
		private ImageSource LoadImageSource(string path, int decodeSize)
		{
			BitmapImage bitmapImage = new BitmapImage();
			bitmapImage.BeginInit();
			bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
			bitmapImage.DecodePixelWidth = decodeSize;
			bitmapImage.UriSource = new Uri(path);
			bitmapImage.EndInit();
			bitmapImage.Freeze();
			return bitmapImage;
		}

		/// <summary>
		/// Scrolls to the first selected item; if none is selected, the list does not scroll.
		/// </summary>
		public void ScrollToSelectedItem()
		{
			SeriesLandingListItem selectedItm = null;
			foreach(SeriesLandingListItem itm in m_lendingItems)
			{
				if(itm.IsSelected)
				{
					selectedItm = itm;
					break;
				}
			}

			m_skipScroll = true;
			if(selectedItm != null)
				m_listViewMain.ScrollIntoView(selectedItm);
			m_skipScroll = false;
		}

		private object m_lock = new object();
		/// <summary>
		/// Makes concurrent LoadPreviews runs load and assign one item at a time.
		/// </summary>
		private object m_setImageLockObject = new object();
		/// <summary>
		/// Held for each collage item, so concurrent GenerateCollage tasks build one thumbnail at a
		/// time.
		/// </summary>
		private object m_lockCollage = new object();

		/// <summary>
		/// The stored image is tried first unless in PreviewMode, then one generated at the
		/// DPI-compensated size. A 1x1 blank bitmap is the fallback, so RenderThumbnail becomes
		/// non-null and the item is not queued again.
		/// </summary>
		public void GenerateCollage(CancellationToken token)
		{
			do
			{
				lock (m_lockCollage)
				{
					if (token.IsCancellationRequested)
						return;

					if (!m_queueCollage.TryPop(out SeriesLandingListItem itm))
						continue;

					if (itm.RenderThumbnail != null)
						continue;

					DrawingImage img = null;
					try
					{
						if (!PreviewMode)
							img = itm.LoadImage();
						if (img == null && itm.Tag != null)
						{
							img = itm.GenerateImage((int)DpiCompensateHelper.CompensateDpi(ImageSize),
								(int)DpiCompensateHelper.CompensateDpi(ImageHeight),
								m_smallStyle);
						}

						if (img == null)
							img = new System.Drawing.Bitmap(1, 1);

						// Checked again because LoadPreviews may set the thumbnail from its own
						// thread while this image is being built.
						if (itm.RenderThumbnail == null)
						{
							ImageSource imageSource = WpfImageUtils.ToImageSource(img);
							imageSource.Freeze();
							Dispatcher.Invoke(() => { itm.RenderThumbnail = imageSource; });
						}
					}
					catch (Exception)
					{
					}
					finally
					{
						// The System.Drawing image is disposed whether or not the conversion
						// succeeded.
						img?.Dispose();
					}
				}
			} while (m_queueCollage.Count != 0);
		}

		public event GenerateLogoeHandler GenerateLogo;
		public event ItemClickEventHandler ItemClick;
		/// <summary>
		/// In one-image style, or with HighlightSelectedItem on, the clicked item becomes the only
		/// selected one. A double click raises ItemClick on both presses, and in one-image style
		/// the second press also raises ForwardButtonClick.
		/// </summary>
		private void OnSourceBorder_PreviewMouseDown(object sender,
													 System.Windows.Input.MouseButtonEventArgs e)
		{
			if(sender is FrameworkElement fe)
			{
				if(fe.DataContext is SeriesLandingListItem item)
				{
					if(m_smallStyle || HighlightSelectedItem)
					{
						foreach(SeriesLandingListItem itm in m_lendingItems)
						{
							itm.IsSelected = false;
						}
						item.IsSelected = true;
					}
					
					ItemClick?.Invoke(item.Tag);

					if(m_smallStyle && e.ClickCount == 2)
						ForwardButtonClick?.Invoke(item.Tag);
				}
			}
		}

		/// <summary>
		/// Running workers see the cancelled token and stop; the stacks are left as they are.
		/// </summary>
		public void ClearItems()
		{
			m_cancellationTokenSource?.Cancel();
			m_listViewMain.ItemsSource = null;
			m_lendingItems = null;
		}

		/// <summary>
		/// Showing logos adds 60 pixels to each item's height.
		/// </summary>
		public void UpdateSizeResources(bool showLogo)
		{
			m_showLogo = showLogo;
			CalculateSizeResources();
		}

		/// <summary>
		/// A preview task is started on every call, but a collage task only when forced or when
		/// none is running. Each lambda reads m_cancellationTokenSource when it runs, so it gets
		/// whichever source is current at that moment.
		/// </summary>
		private void GenerateImages(bool forceGenerateCollage)
		{
			if(m_listViewMain.Style == m_textBoxStyle)
				return;

			List<SeriesLandingListItem> items = GetVisibleItems();
			items.Reverse();

			foreach(SeriesLandingListItem item in items)
			{
				if (!item.IsImageGenerated)
					m_queue.Push(item);
				if (item.RenderThumbnail == null)
					m_queueCollage.Push(item);
			}

			Task loadPreviewTask = new Task(() => { LoadPreviews(m_cancellationTokenSource.Token); });
			loadPreviewTask.Start();

			if(forceGenerateCollage || m_collageTask == null || m_collageTask.Status != TaskStatus.Running)
			{
				m_collageTask = new Task(() => { GenerateCollage(m_cancellationTokenSource.Token); });
				m_collageTask.Start();
			}
		}

		/// <summary>
		/// The default brush is reapplied only when no override is set. The list background depends
		/// on whether the current skin URL is "Gray".
		/// </summary>
		public void InitSkinResources()
		{
			if(m_itemBackground == null)
			{
				Resources.Remove("m_itemBackground");
				Resources.Add("m_itemBackground", ColorSchemaBrushes.UpdateManagerButtonColorBrush);
			}

			if(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == "Gray")
			{
				m_listViewMain.Background = ColorSchemaBrushes.PanelBackgroundColorBrush;
			} else
			{
				m_listViewMain.Background = ColorSchemaBrushes.WelcomeScreenBackColorBrush;
			}
		}

		/// <summary>
		/// Sets the item's IsMouseOver flag, which Border_MouseLeave clears.
		/// </summary>
		private void Border_MouseEnter(object sender,
									   System.Windows.Input.MouseEventArgs e)
		{
			if(!(sender is FrameworkElement fe)) return;
			if(!(fe.DataContext is SeriesLandingListItem item)) return;

			item.IsMouseOver = true;
		}

		private void Border_MouseLeave(object sender,
									   System.Windows.Input.MouseEventArgs e)
		{
			if(!(sender is FrameworkElement fe)) return;
			if(!(fe.DataContext is SeriesLandingListItem item)) return;

			item.IsMouseOver = false;
		}

		public event ItemClickEventHandler InfoMouseOver;

		public event EventHandler InfoMouseLeave;
		/// <summary>
		/// Raises InfoMouseOver with the item's Tag; the matching leave handler passes on the raw
		/// sender and arguments.
		/// </summary>
		private void OnInfoItem_MouseEnter(object sender,
										   System.Windows.Input.MouseEventArgs e)
		{
			if(sender is FrameworkElement fe)
			{
				if(fe.DataContext is SeriesLandingListItem seriesItem)
					InfoMouseOver?.Invoke(seriesItem.Tag);
			}
		}

		private void OnInfoItem_MouseLeave(object sender,
										   System.Windows.Input.MouseEventArgs e)
		{
			InfoMouseLeave?.Invoke(sender, e);
		}

		/// <summary>
		/// Walks up the logical Parent chain to the first ScrollViewer, and returns null if the
		/// chain ends without one.
		/// </summary>
		private FrameworkElement GetParentScrollViewer(FrameworkElement element)
		{
			if(element == null)
				return null;

			if(element.Parent is ScrollViewer)
				return element.Parent as FrameworkElement;

			return GetParentScrollViewer(element.Parent as FrameworkElement);
		}

		/// <summary>
		/// Scrolls the enclosing ScrollViewer instead of the list. A wheel delta of +120 moves the
		/// offset 120 up, and marking the event handled keeps the list from scrolling too.
		/// </summary>
		private void OnListViewMain_PreviewMouseWheel(object sender,
													  System.Windows.Input.MouseWheelEventArgs e)
		{
			FrameworkElement scrollViewer = GetParentScrollViewer(sender as FrameworkElement);
			if(scrollViewer == null)
				return;

			if(scrollViewer is ScrollViewer sv)
			{
				sv.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta);
				e.Handled = true;
			}
		}

		bool m_skipScroll = false;
		
		/// <summary>
		/// Starts image work for newly visible rows; items that already have a preview or thumbnail
		/// are skipped by the checks in GenerateImages.
		/// </summary>
		private void OnScrollViever_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
		{
			if(m_skipScroll)
				return;

			if(m_listViewMain.IsLoaded)
				GenerateImages(false);
		}

		public event ItemClickEventHandler ForwardButtonClick;
		/// <summary>
		/// Raises ForwardButtonClick on every press; in one-image style the pressed item first
		/// becomes the only selected one.
		/// </summary>
		private void Border_PreviewMouseDown(object sender,
											 System.Windows.Input.MouseButtonEventArgs e)
		{
			if(sender is FrameworkElement fe)
			{
				if(fe.DataContext is SeriesLandingListItem item)
				{
					if(m_smallStyle)
					{
						foreach(SeriesLandingListItem itm in m_lendingItems)
						{
							itm.IsSelected = false;
						}
						item.IsSelected = true;
					}

					ForwardButtonClick?.Invoke(item.Tag);
				}
			}
		}
	}
}
