/*
 * Builds a vertical list of selectable SBDatabaseSelectorButton items in m_buttonsStackPanel and
 * reports the user's choices through events. Init fills the list from IDMCombinationObjectFilter
 * objects under a header whose three tab borders show the current type key by style and font
 * weight. InitSeries fills it from IDBCommonProperties series and collapses the back and tab
 * borders. Both store each source object in the button's Tag and return a DPI-compensated height
 * that the caller can use to size the host. A button click runs SetSelectedButton, which clears
 * IsSelected on the other buttons and raises SelectionChanged or SeriesSelectionChanged depending
 * on the Tag's type. UpdateButtonsHeight stretches the buttons to fill a given height and
 * remembers the smallest height it computed for later Init calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace WPFControls.Basket
{
    /// <summary>
    /// Interaction logic for IDMObjectFilterSelectorListControl.xaml
    /// </summary>
    public partial class IDMObjectFilterSelectorListControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Styles resolved once in the constructor and then assigned to buttons and tab borders by
        /// Init and InitSeries; each is null if the resource found is not a Style.
        /// </summary>
        Style m_buttonStyle = null;
        Style m_emptyButtonStyle = null;
        Style m_smallButtonStyle = null;
        Style m_borderStyle = null;
        Style m_borderSelectedStyle = null;
        /// <summary>
        /// Header row height in unscaled units. Init starts its height total from it, and
        /// UpdateButtonsHeight subtracts it before dividing the space among the buttons.
        /// </summary>
        const int m_headerHeight = 32;
        /// <summary>
        /// Smallest per-button height UpdateButtonsHeight has computed so far, and null until that
        /// method first runs. After that, Init uses it instead of 48, so a rebuilt list keeps the
        /// reduced size; the value can only decrease.
        /// </summary>
        int? m_minButtonHeight = null;
         
        public IDMObjectFilterSelectorListControl()
        {
            InitializeComponent();
            
            // Sets the back icon now, and OnSkinManager_SkinThemeChanged sets it again on every
            // skin theme change.
            InitSkinResouses();

            LayoutUtils.CompensateDpiScaling(this, m_userControl, false);
            LayoutUtils.CompensateDpiScaling(this, m_grid, false);

            // Skin and language changes refresh only the icon and the tab captions; the button
            // list is not rebuilt.
            SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
            UIManager.ChangeLanguageEvent += new Action(InitStringResources);

            // The lookups follow InitializeComponent so that resources declared in the XAML are
            // already loaded.
            m_buttonStyle = FindResource("MyButtonStyle") as Style;
            m_smallButtonStyle = FindResource("SmallButtonStyle") as Style;
            m_emptyButtonStyle = FindResource("EmptyButtonStyle") as Style;
            m_borderStyle = FindResource("TextBorderStyle") as Style;
            m_borderSelectedStyle = FindResource("TextBorderSelectedStyle") as Style;
        }

        void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResouses();
        }

        void InitSkinResouses()
        {
            m_backImage.Source = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Main\\AnimationPrev24.ico", 16));
        }

        /// <summary>
        /// Tab captions are rewritten on every render pass as well as on a language change, which
        /// also covers a language change raised before the handler was attached.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            InitStringResources();
        }
        void InitStringResources()
        {
            m_baseTextBlock.Text = FrameworkStrings.BASE_TAB;
            m_tallTextBlock.Text = FrameworkStrings.TALL_TAB;
            m_wallTextBlock.Text = FrameworkStrings.WALL_TAB;
        }

        /// <summary>
        /// Rebuilds the list from idmObjectFilters, highlights the tab for typeKey and marks
        /// selectedFilter. If selectedFilter is null and there are at least two filters, the
        /// second-to-last filter is preselected instead. Returns the DPI compensation of header
        /// plus buttons plus 10, for example three filters at 48 give 32 + 144 = 176 and
        /// CompensateDpi(186). A null list returns header plus 2.
        /// </summary>
        public int Init(List<IDMCombinationObjectFilter> idmObjectFilters, IDMTypeKeys typeKey, IDMCombinationObjectFilter selectedFilter)
        {
            // Set HideHeader before calling Init. Collapsing the row to 0 does not change the 32
            // that calcheight starts from.
            if (HideHeader)
            {
                m_headerRow.Height = new GridLength(0);
            }
            else
            {
                m_headerRow.Height = new GridLength(m_headerHeight);
            }


            m_buttonsStackPanel.Focusable = true;
            // Removes the buttons left by an earlier Init or InitSeries call.
            m_buttonsStackPanel.Children.Clear();

            // Resets every tab to the unselected look and makes the borders visible again, undoing
            // InitSeries, before the matching tab is highlighted below.
            m_baseTextBlock.FontWeight = FontWeights.Normal;
            m_tallTextBlock.FontWeight = FontWeights.Normal;
            m_wallTextBlock.FontWeight =  FontWeights.Normal;

            m_backBorder.Visibility = Visibility.Visible;
            m_baseBorder.Style = m_borderStyle;
            m_baseBorder.Visibility = Visibility.Visible;
            m_wallBorder.Style = m_borderStyle;
            m_wallBorder.Visibility = Visibility.Visible;
            m_tallBorder.Style = m_borderStyle;
            m_tallBorder.Visibility = Visibility.Visible;

            // Only Base, Tall and Wall have tabs; any other typeKey leaves all three tabs
            // unselected.
            if (typeKey == IDMTypeKeys.Base)
            {
                m_baseTextBlock.FontWeight = FontWeights.SemiBold;
                m_baseBorder.Style = m_borderSelectedStyle;
            }
            if (typeKey == IDMTypeKeys.Tall)
            {
                m_tallTextBlock.FontWeight = FontWeights.SemiBold;
                m_tallBorder.Style = m_borderSelectedStyle;
            }
            if (typeKey == IDMTypeKeys.Wall)
            {
                m_wallTextBlock.FontWeight = FontWeights.SemiBold;
                m_wallBorder.Style = m_borderSelectedStyle;
            }


            int calcheight = m_headerHeight;
            // A null list leaves the panel empty and returns without setting m_gridContent.Height.
            if (idmObjectFilters == null)
            {
                return DpiCompensateHelper.CompensateDpi(calcheight + 2);
            }     

            IDMCombinationObjectFilter selected = selectedFilter;

            // With exactly one filter and no selectedFilter, no button is preselected. The match
            // below uses ==, so the selected filter must compare equal to one of the list's
            // elements.
            if (selected == null && idmObjectFilters.Count > 1)
            {
                selected = idmObjectFilters[idmObjectFilters.Count - 2];
            }

            //определяем высоту ребенка(кнопки)
            int buttonheight = 48;
            if (m_minButtonHeight != null)
            {
                buttonheight = m_minButtonHeight.Value;
            }

            foreach (IDMCombinationObjectFilter cof in idmObjectFilters)
            {
                SBDatabaseSelectorButton sbtn = new SBDatabaseSelectorButton();
                sbtn.Tag = cof;
                sbtn.Content = cof.Name;

                if (cof == selected)
                {
                    sbtn.IsSelected = true;
                }

                sbtn.Click += OnButtonTiles_Click;
                sbtn.Style = m_buttonStyle;

                sbtn.ShortCutBGColor = System.Windows.Media.Brushes.Transparent;

                sbtn.Height = buttonheight;
                // A missing or unreadable icon is swallowed, so the button has no image and the
                // rest of the list still builds.
                try
                {
                    sbtn.Image = WpfImageUtils.ToImageSource(SkinManager.GetImageById("IDMTypes\\" + cof.IconName));
                }
                catch
                {
                }
                m_buttonsStackPanel.Children.Add(sbtn);
                calcheight += buttonheight;
            }
            // The grid gets the raw total, while the return value adds 10 and applies DPI
            // compensation.
            m_gridContent.Height = calcheight;
            // подгоняем размеры
            return DpiCompensateHelper.CompensateDpi(calcheight + 10);
        }


        public bool HideHeader
        {
            get;
            set;
        }

        /// <summary>
        /// Spreads height over the visible buttons after reserving the header and 10 units, then
        /// gives the leftover from integer division to the top buttons, one unit each. With a
        /// compensation factor of 1, height 300 and 5 visible buttons: (300 − 32 − 10) / 5 = 51,
        /// the total is 255 + 42 = 297, the rest is 300 − 297 − 1 = 2, so the first two buttons
        /// become 52.
        /// </summary>
        public void UpdateButtonsHeight(int height)
        {
            int visiblecount = 0;
            foreach (SBDatabaseSelectorButton button in ListUtils.FindVisualChildren<SBDatabaseSelectorButton>(m_buttonsStackPanel))
            {
                if (button.Visibility == Visibility.Visible)
                {
                    visiblecount++;
                }
            }

            // With no visible buttons there is nothing to divide by, so all heights stay
            // unchanged.
            if (visiblecount == 0)
            {
                return;
            }

            double realHeight = height;
            // Divides by the compensated value of 1 to bring height back to the units used before
            // compensation.
            realHeight = realHeight / DpiCompensateHelper.CompensateDpi(1d);

            // Clamped at zero, because a height smaller than header plus margin would otherwise
            // give a negative Height, which WPF rejects.
            int buttonheight = Math.Max(0, (int)((realHeight - m_headerHeight - 10) / visiblecount));
            if (m_minButtonHeight == null || m_minButtonHeight.Value > buttonheight)
            {
                m_minButtonHeight = buttonheight;
            }


            double calcheight = buttonheight * visiblecount + m_headerHeight + 10;


            // Every button found is resized, hidden ones included, even though only visible ones
            // were counted.
            foreach (SBDatabaseSelectorButton button in ListUtils.FindVisualChildren<SBDatabaseSelectorButton>(m_buttonsStackPanel))
            {
                button.Height = buttonheight;
            }

            int resttoupdate = (int)(realHeight - calcheight) - 1;
            foreach (SBDatabaseSelectorButton button in ListUtils.FindVisualChildren<SBDatabaseSelectorButton>(m_buttonsStackPanel))
            {
                if (resttoupdate <= 0)
                {
                    break;
                }
                resttoupdate--;
                button.Height += 1;
            }
            // Recomputes the grid height from the buttons' actual heights. It starts again from
            // the 32-unit header but leaves out the 10-unit margin used above.
            double calcheight2 = 32;
            foreach (SBDatabaseSelectorButton button in ListUtils.FindVisualChildren<SBDatabaseSelectorButton>(m_buttonsStackPanel))
            {
                calcheight2 += button.Height;
            }

            m_gridContent.Height = calcheight2;

        }

        /// <summary>
        /// Init without header for list series
        /// </summary>
        public int InitSeries(List<IDBCommonProperties> series, IDBCommonProperties selectedSeries)
        {
            // Replaces the header with a 10-unit gap and collapses the back and tab borders; Init
            // makes them visible again.
            m_headerRow.Height = new GridLength(10);

            m_buttonsStackPanel.Focusable = true;
            m_buttonsStackPanel.Children.Clear();

            m_backBorder.Visibility = Visibility.Collapsed;
            m_baseBorder.Visibility = Visibility.Collapsed;
            m_wallBorder.Visibility = Visibility.Collapsed;
            m_tallBorder.Visibility = Visibility.Collapsed;

            // The total starts from the 10-unit gap; each named series adds 24 and each
            // empty-named entry adds 20. For example, two named series and one empty one give 10 +
            // 48 + 20 = 78, and CompensateDpi(98) is returned.
            int calcheight = 10;
            if (series == null)
            {
                return DpiCompensateHelper.CompensateDpi(calcheight + 2);
            }

            foreach (IDBCommonProperties idbSeries in series)
            {
                SBDatabaseSelectorButton sbtn = new SBDatabaseSelectorButton();
                sbtn.Tag = idbSeries;
                sbtn.Content = idbSeries.Name;
                sbtn.Click += OnButtonTiles_Click;
                // The double-click handler is attached only here, not in Init.
                sbtn.MouseDoubleClick += OnButton_DoubleClick;

                // Unlike Init, this matches by ID, so a different instance with the same ID is
                // also highlighted. A null selectedSeries selects nothing.
                if (selectedSeries != null && idbSeries.ID == selectedSeries.ID)
                {
                    sbtn.IsSelected = true;
                   
                }

                if (idbSeries.Name == "")
                {
                    sbtn.Style = m_emptyButtonStyle;
                    calcheight += 20;
                }
                else
                {
                    sbtn.Style = m_smallButtonStyle;
                    calcheight += 24;
                }

                sbtn.ShortCutBGColor = System.Windows.Media.Brushes.Transparent;


                KitchenDatabaseSeries sp;
                // The arrow appears only for a KitchenDatabaseSeries whose Series is an
                // IDMSanitaryTypeKeySeries with one of the type keys listed below.
                if ((sp = idbSeries as KitchenDatabaseSeries) != null)
                {
                    Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryTypeKeySeries sanseries;
                    if ((sanseries = sp?.Series as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryTypeKeySeries) != null)
                    {
                        switch ((IDMTypeKeys)sanseries.TypeKey)
                        {
                            case IDMTypeKeys.Base:
                            case IDMTypeKeys.Wall:
                            case IDMTypeKeys.Door:
                            case IDMTypeKeys.Tall:
                            case IDMTypeKeys.BaseInterior:
                            case IDMTypeKeys.WallInterior:
                            case IDMTypeKeys.Chandelier:
                                // If the icon cannot be loaded, the arrow stays hidden, because
                                // the visibility is set only after the image.
                                try
                                {
                                    sbtn.ArrowImage = WpfImageUtils.ToImageSource(SkinManager.GetIconById("Main\\arrow_ri.ico", 16));
                                    sbtn.VisibilityArrowBorder = Visibility.Visible;
                                }
                                catch
                                {
                                }
                                break;
                        }
                    }
                }
                m_buttonsStackPanel.Children.Add(sbtn);
            }
            m_gridContent.Height = calcheight;

            return DpiCompensateHelper.CompensateDpi(calcheight + 20);
        }

        /// <summary>
        /// Raises SeriesDoubleClick with the series held in the button's Tag; Tags of other types
        /// are ignored.
        /// </summary>
        private void OnButton_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            SBDatabaseSelectorButton btnClicked = sender as SBDatabaseSelectorButton;
            if (btnClicked == null)
            {
                return;
            }

            IDBCommonProperties filter;
            if ((filter = btnClicked.Tag as IDBCommonProperties) != null)
            {
                SeriesDoubleClick?.Invoke(filter);
            }

        }

        private void IDMAppearanceSelectorListControl_LostFocus(object sender, RoutedEventArgs e)
        {
        }



        public delegate void SelectionChangedDelegate(IDMCombinationObjectFilter filter);

        /// <summary>
        /// событие вызывается при выборе кнопки
        /// </summary>
        public event SelectionChangedDelegate SelectionChanged;


        
        public delegate void IDBCommonPropertiesDelegate(IDBCommonProperties filter);

        /// <summary>
        /// событие вызывается при выборе кнопки
        /// </summary>
        public event IDBCommonPropertiesDelegate SeriesSelectionChanged;

        /// <summary>
        /// событие вызывается при двойном клике на кнопке
        /// </summary>
        public event IDBCommonPropertiesDelegate SeriesDoubleClick;
        
        /// <summary>
        /// The wait cursor stays up for all of SetSelectedButton, including every subscriber to
        /// SelectionChanged or SeriesSelectionChanged.
        /// </summary>
        private void OnButtonTiles_Click(object sender, RoutedEventArgs e)
        {
            SBDatabaseSelectorButton btnClicked = sender as SBDatabaseSelectorButton;
            if (btnClicked == null)
            {
                return;
            }
            using (new WaitCursor(null))
            {
                SetSelectedButton(btnClicked);
            }
        }
        
        /// <summary>
        /// Keeps a single selection by clearing IsSelected on every button before setting it on the
        /// given one. The Tag's type decides which event fires, and a Tag of both types raises
        /// both.
        /// </summary>
        private void SetSelectedButton(SBDatabaseSelectorButton button)
        {
            foreach (var element in m_buttonsStackPanel.Children)
            {
                SBDatabaseSelectorButton btn = element as SBDatabaseSelectorButton;

                if (btn != null)
                {
                    btn.IsSelected = false;
                }
            }

            button.IsSelected = true;

            IDMCombinationObjectFilter filter;
            if ((filter = button.Tag as IDMCombinationObjectFilter) != null)
            {
                SelectionChanged?.Invoke(filter);
            }
            IDBCommonProperties setFilter;
            if ((setFilter = button.Tag as IDBCommonProperties) != null)
            {
                SeriesSelectionChanged?.Invoke(setFilter);
            }
        }



       public delegate void TabChangedDelegate(IDMTypeKeys typeKey);

        /// <summary>
        /// событие вызывается при переключении таба
        /// </summary>
       public event TabChangedDelegate TabChanged; 
        
        
        /// <summary>
        /// Only raises TabChanged. Init does not run here, so the tab highlight and the buttons
        /// change only when the caller calls Init with the new key.
        /// </summary>
        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Border btn = sender as Border;
            if (btn == null)
            {
                return;
            }
            if(btn == m_baseBorder)
            {
                TabChanged?.Invoke(IDMTypeKeys.Base);
            }
            if(btn == m_tallBorder)
            {
                TabChanged?.Invoke(IDMTypeKeys.Tall);    
            }
            if(btn == m_wallBorder)
            {
                TabChanged?.Invoke(IDMTypeKeys.Wall);
            }
            
        }

        public event EventHandler UndoButtonClick;

        /// <summary>
        /// The event's sender is the element that was clicked, not this control.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UndoButtonClick?.Invoke(sender, new EventArgs());
        }

        /// <summary>
        /// The sender is an element inside a button's template. TemplatedParent leads back to the
        /// SBDatabaseSelectorButton, whose series is raised through SeriesDoubleClick, as a
        /// double-click would do.
        /// </summary>
        private void ArrowBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement button;
            if ((button = sender as FrameworkElement) != null)
            {
                SBDatabaseSelectorButton sbtn;
                if ((sbtn = button.TemplatedParent as SBDatabaseSelectorButton) != null)
                {
                    IDBCommonProperties filter;
                    if ((filter = sbtn.Tag as IDBCommonProperties) != null)
                    {
                        SeriesDoubleClick?.Invoke(filter);
                    }
                }
            }
        }       
    }
}
