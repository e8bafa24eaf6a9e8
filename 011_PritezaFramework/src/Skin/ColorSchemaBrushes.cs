/*
 * Holds the colour-scheme brushes as static WPF SolidColorBrush properties. Each one is seeded
 * once from the matching ColorSchema colour when the class is first used. Every setter stores the
 * new brush and then raises StaticPropertyChanged with its own property name, so XAML bindings to
 * these static properties see a skin change even though there is no instance to observe. Later
 * changes to ColorSchema do not reach these brushes unless a caller assigns each property. Only
 * ActiveControlLightBrush reshapes the brush it is given; the others store the assigned brush as
 * it is.
 */
using System;
using System.Windows.Media;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin
{
    public static class ColorSchemaBrushes
    {
        #region Brush

        /// <summary>
        /// Static field initializers run in declaration order the first time the class is touched,
        /// so each brush reflects the ColorSchema value at that moment and is not re-read
        /// afterwards.
        /// </summary>
        static SolidColorBrush _activeControlBrush = ColorSchema.ActiveControlColor.ToBrush();
        public static SolidColorBrush ActiveControlBrush {
            get => _activeControlBrush;
            // The setters have no equality or null check: assigning the same brush again, or null,
            // still stores it and raises the change event.
            set 
            {
                // The assigned brush object itself is stored, so every element bound to this
                // property shares that one instance.
                _activeControlBrush = value;
                OnStaticPropertyChanged();
            }
        }


        /// <summary>
        /// Starts with the full-strength active colour; the reduced opacity below applies only
        /// after the setter has run at least once.
        /// </summary>
        static SolidColorBrush _activeControlLightBrush = ColorSchema.ActiveControlColor.ToBrush();
        public static SolidColorBrush ActiveControlLightBrush
        {
            get
            {
                return _activeControlLightBrush;
            }
            set
            {
                // The skin lookup uses null-conditional access, so missing settings, user settings
                // or skin fall through to the 0.5 branch instead of throwing; only a skin whose
                // URL equals "Dark" exactly (case-sensitive) gets 0.8.
                if (Get.PritezaSettings?.CurrentUserSettings?.CurrentSkin != null && Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == "Dark")
                {
                    // A new brush is built from value.Color alone, so value must be non-null, and
                    // any opacity, transform or other setting on the assigned brush is dropped;
                    // the getter then returns this new instance, not the one assigned.
                    _activeControlLightBrush = new SolidColorBrush(value.Color) { Opacity = 0.8};
                }
                else
                {
                    _activeControlLightBrush = new SolidColorBrush(value.Color) { Opacity = 0.5 };
                }

                // The event is raised after the field update, so handlers that re-read the
                // property get the new brush.
                OnStaticPropertyChanged();
            }
        }

        static SolidColorBrush _buttonCheckedColorBrush = ColorSchema.ButtonCheckedColor.ToBrush();
        public static SolidColorBrush ButtonCheckedColorBrush
        {
            get => _buttonCheckedColorBrush;
            set 
            {
                _buttonCheckedColorBrush = value;
                OnStaticPropertyChanged();
            }
        }

        static SolidColorBrush _buttonHoverColorBrush = ColorSchema.ButtonHoverColor.ToBrush();
        public static SolidColorBrush ButtonHoverColorBrush
        {
            get => _buttonHoverColorBrush;
            set { _buttonHoverColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _contextMenuBackgroundBrush = ColorSchema.ContextMenuBackground.ToBrush();
        public static SolidColorBrush ContextMenuBackgroundBrush
        {
            get => _contextMenuBackgroundBrush;
            set {
            _contextMenuBackgroundBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _contextMenuBorderBrush = ColorSchema.ContextMenuBorder.ToBrush();
        public static SolidColorBrush ContextMenuBorderBrush
        {
            get => _contextMenuBorderBrush;
            set {
            _contextMenuBorderBrush = value;
            OnStaticPropertyChanged();
            }
        }
        static SolidColorBrush _controlBackColor = ColorSchema.ControlBackColor.ToBrush();
        public static SolidColorBrush ControlBackColorBrush
        {
            get => _controlBackColor;
            set {
            _controlBackColor = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _fontColorBrush = ColorSchema.FontColor.ToBrush();
        public static SolidColorBrush FontColorBrush
        {
            get => _fontColorBrush;
            set {
            _fontColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _fontSecondaryColorBrush = ColorSchema.FontSecondaryColor.ToBrush();
        public static SolidColorBrush FontSecondaryColorBrush
        {
            get => _fontSecondaryColorBrush;
            set {
            _fontSecondaryColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _fontForBackgroundWithOpacityColorBrush = ColorSchema.FontForBackgroundWithOpacityColor.ToBrush();
        public static SolidColorBrush FontForBackgroundWithOpacityColorBrush {
            get => _fontForBackgroundWithOpacityColorBrush;
            set { 
            _fontForBackgroundWithOpacityColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _welcomeScreenBackColorBrush = ColorSchema.WelcomeScreenBackColor.ToBrush();
        public static SolidColorBrush WelcomeScreenBackColorBrush
        {
            get => _welcomeScreenBackColorBrush; 
            set { _welcomeScreenBackColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _scrollBarThumbDownColorBrush = ColorSchema.ScrollBarThumbDownColor.ToBrush();   
        public static SolidColorBrush ScrollBarThumbDownColorBrush
        {
            get => _scrollBarThumbDownColorBrush;
            set { _scrollBarThumbDownColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _scrollBarThumbColorBrush = ColorSchema.ScrollBarThumbColor.ToBrush();
        public static SolidColorBrush ScrollBarThumbColorBrush
        {
            get => _scrollBarThumbColorBrush;
            set { _scrollBarThumbColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _splitterBackColorBrush = ColorSchema.SplitterBackColor.ToBrush();   
        public static SolidColorBrush SplitterBackColorBrush
        {
            get => _splitterBackColorBrush;
            set { _splitterBackColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _listViewHoverColorBrush = ColorSchema.ListViewHoverColor.ToBrush();
        public static SolidColorBrush ListViewHoverColorBrush {
            get => _listViewHoverColorBrush;
            set { _listViewHoverColorBrush = value;
            OnStaticPropertyChanged();}
        }

        static SolidColorBrush _tabButtonBackColorBrush = ColorSchema.TabButtonBackColor.ToBrush();
        public static SolidColorBrush TabButtonBackColorBrush {
            get => _tabButtonBackColorBrush;
            set { _tabButtonBackColorBrush = value;
            OnStaticPropertyChanged();}
           }

        static SolidColorBrush _tabButtonSelectedBackColorBrush = ColorSchema.TabButtonSelectedBackColor.ToBrush();
        public static SolidColorBrush TabButtonSelectedBackColorBrush {
            get => _tabButtonSelectedBackColorBrush;
            set { _tabButtonSelectedBackColorBrush = value;
            OnStaticPropertyChanged();}
         }

        static SolidColorBrush _tabButtonHoverUpColorBrush = ColorSchema.TabHoverUp.ToBrush();
        public static SolidColorBrush TabButtonHoverUpColorBrush {
            get => _tabButtonHoverUpColorBrush;
            set { _tabButtonHoverUpColorBrush = value;
            OnStaticPropertyChanged();}
         }

        static SolidColorBrush _tabButtonHoverDownColorBrush = ColorSchema.TabHoverDown.ToBrush();
        public static SolidColorBrush TabButtonHoverDownColorBrush {
            get => _tabButtonHoverDownColorBrush;
            set { _tabButtonHoverDownColorBrush = value;
            OnStaticPropertyChanged();}
         }

        /// <summary>
        /// The property below has no Brush suffix; because the event carries the caller's member
        /// name, subscribers receive "HeaderSeparatorColor" for it.
        /// </summary>
        static SolidColorBrush _headerSeparatorColor = ColorSchema.HeaderSeparatorColor.ToBrush();
        public static SolidColorBrush HeaderSeparatorColor {
            get => _headerSeparatorColor;
            set { _headerSeparatorColor = value;
            OnStaticPropertyChanged();}
           }

        static SolidColorBrush _updateManagerListBackColor = ColorSchema.UpdateManagerListBackColor.ToBrush();
        public static SolidColorBrush UpdateManagerListBackColorBrush {
            get => _updateManagerListBackColor;
            set { _updateManagerListBackColor = value;
            OnStaticPropertyChanged();}
          }


        static SolidColorBrush _updateManagerFilterColor = ColorSchema.UpdateManagerFilterBackColor.ToBrush();
        public static SolidColorBrush UpdateManagerFilterColorBrush {
            get => _updateManagerFilterColor;
            set { _updateManagerFilterColor = value;
            OnStaticPropertyChanged();}
            }


        static SolidColorBrush _updateManagerButtonColor = ColorSchema.UpdateManagerButtonBackColor.ToBrush();
        public static SolidColorBrush UpdateManagerButtonColorBrush {
            get => _updateManagerButtonColor;
            set { _updateManagerButtonColor = value;
            OnStaticPropertyChanged();}
         }

        static SolidColorBrush _updateManagerBorderColor = ColorSchema.UpdateManagerBorderBackColor.ToBrush();
        public static SolidColorBrush UpdateManagerBorderColorBrush {
            get => _updateManagerBorderColor; 
            set { _updateManagerBorderColor = value;
            OnStaticPropertyChanged();}
        }


        static SolidColorBrush _updateManagerCountIndicatorColor = ColorSchema.UpdateManagerCountIndicatorBackColor.ToBrush();
        public static SolidColorBrush UpdateManagerCountIndicatorColorBrush {
            get => _updateManagerCountIndicatorColor;
            set { _updateManagerCountIndicatorColor = value;
            OnStaticPropertyChanged();}
            }

        /// <summary>
        /// Seeded from the same ControlBackColor as ControlBackColorBrush but as a separate brush
        /// object, so assigning either property leaves the other unchanged.
        /// </summary>
        static SolidColorBrush _panelBackgroundColor = ColorSchema.ControlBackColor.ToBrush();
        public static SolidColorBrush PanelBackgroundColorBrush
        {
            get => _panelBackgroundColor; 
            set { _panelBackgroundColor = value;
            OnStaticPropertyChanged();}
        }

        #endregion

        /// <summary>
        /// Uses the StaticPropertyChanged name and the EventHandler&lt;PropertyChangedEventArgs&gt;
        /// signature that WPF binding looks for on classes with static properties. Starting with an
        /// empty handler keeps the event non-null before anyone subscribes, and outside code cannot
        /// remove that handler.
        /// </summary>
        public static event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> StaticPropertyChanged = (sender, e) => { };
        /// <summary>
        /// CallerMemberName makes the compiler pass the calling setter's property name, so each
        /// setter calls this method with no argument; a call from anywhere else would report that
        /// caller's name instead.
        /// </summary>
        static void OnStaticPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The sender is null because the properties are static, so handlers can tell which
            // property changed only from PropertyName.
            StaticPropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
