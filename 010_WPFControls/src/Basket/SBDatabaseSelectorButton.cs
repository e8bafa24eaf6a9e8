/*
 * Extends Button with dependency properties that a style for this type can bind to: an icon, an
 * arrow image with its own visibility, shortcut text and brushes, image visibility and height, a
 * new-item label and an IsSelected flag. The static constructor makes WPF look up a default style
 * keyed by this type instead of Button's. Every property is registered with only a default value
 * and no change callback, so any visual effect comes from template bindings or triggers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFControls.Basket
{
    public class SBDatabaseSelectorButton : Button
    {
        /// <summary>
        /// Makes WPF look up the theme style keyed by this type. A Style set explicitly by a host,
        /// as the list control does, still takes precedence over it.
        /// </summary>
        static SBDatabaseSelectorButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SBDatabaseSelectorButton),
                new FrameworkPropertyMetadata(typeof(SBDatabaseSelectorButton)));
        }


        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        /// <summary>
        /// The default is null, so a button is shown without an icon until Image is set.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(SBDatabaseSelectorButton), new PropertyMetadata(null));



        public ImageSource ArrowImage
        {
            get { return (ImageSource)GetValue(ArrowImageProperty); }
            set { SetValue(ArrowImageProperty, value); }
        }
        public static readonly DependencyProperty ArrowImageProperty =
            DependencyProperty.Register("ArrowImage", typeof(ImageSource), typeof(SBDatabaseSelectorButton), new PropertyMetadata(null));



        public Visibility VisibilityArrowBorder
        {
            get { return (Visibility)GetValue(VisibilityArrowBorderProperty); }
            set { SetValue(VisibilityArrowBorderProperty, value); }
        }
        /// <summary>
        /// Defaults to Hidden, so the arrow area stays out of sight unless a host sets it to
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty VisibilityArrowBorderProperty =
            DependencyProperty.Register("VisibilityArrowBorder", typeof(Visibility), typeof(SBDatabaseSelectorButton), new PropertyMetadata(Visibility.Hidden));



        public string ShortCutText
        {
            get { return (string)GetValue(ShortCutTextProperty); }
            set { SetValue(ShortCutTextProperty, value); }
        }
        public static readonly DependencyProperty ShortCutTextProperty =
            DependencyProperty.Register("ShortCutText", typeof(string), typeof(SBDatabaseSelectorButton), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Only a stored flag. Keeping a single selection across a group is left to whoever sets
        /// it.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SBDatabaseSelectorButton), new PropertyMetadata(false));



        public Brush ShortCutBGColor
        {
            get { return (Brush)GetValue(ShortCutBGColorProperty); }
            set { SetValue(ShortCutBGColorProperty, value); }
        }

        /// <summary>
        /// Both shortcut brushes default to Red. The list control replaces the background with
        /// Transparent on every button it creates.
        /// </summary>
        public static readonly DependencyProperty ShortCutBGColorProperty =
            DependencyProperty.Register("ShortCutBGColor", typeof(Brush), typeof(SBDatabaseSelectorButton), new PropertyMetadata(System.Windows.Media.Brushes.Red));



        public Brush ShortCutForeColor
        {
            get { return (Brush)GetValue(ShortCutForeColorProperty); }
            set { SetValue(ShortCutForeColorProperty, value); }
        }

        public static readonly DependencyProperty ShortCutForeColorProperty =
            DependencyProperty.Register("ShortCutForeColor", typeof(Brush), typeof(SBDatabaseSelectorButton), new PropertyMetadata(System.Windows.Media.Brushes.Red));



        public Visibility VisibilityImage
        {
            get { return (Visibility)GetValue(VisibilityImageProperty); }
            set { SetValue(VisibilityImageProperty, value); }
        }

        public static readonly DependencyProperty VisibilityImageProperty =
            DependencyProperty.Register("VisibilityImage", typeof(Visibility), typeof(SBDatabaseSelectorButton), new PropertyMetadata(Visibility.Visible));



        public double HeightImage
        {
            get { return (double)GetValue(HeightImageProperty); }
            set { SetValue(HeightImageProperty, value); }
        }

        /// <summary>
        /// The default is written as 24d because the metadata default must be a double; an int
        /// would make the registration fail when the type initializes.
        /// </summary>
        public static readonly DependencyProperty HeightImageProperty =
            DependencyProperty.Register("HeightImage", typeof(double), typeof(SBDatabaseSelectorButton), new PropertyMetadata(24d));


        /// <summary>
        /// флаг видимости нового объекта на кнопке
        /// </summary>
        public Visibility VisibilityNewLabel
        {
            get { return (Visibility)GetValue(VisibilityNewLabelProperty); }
            set { SetValue(VisibilityNewLabelProperty, value); }
        }

        public static readonly DependencyProperty VisibilityNewLabelProperty =
            DependencyProperty.Register("VisibilityNewLabel", typeof(Visibility), typeof(SBDatabaseSelectorButton), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// текст на кнопке о новинке
        /// </summary>
        public string NewLabelText
        {
            get { return (string)GetValue(NewLabelTextProperty); }
            set { SetValue(NewLabelTextProperty, value); }
        }

        /// <summary>
        /// Defaults to the literal New and is paired with VisibilityNewLabel, which defaults to
        /// Hidden.
        /// </summary>
        public static readonly DependencyProperty NewLabelTextProperty =
            DependencyProperty.Register("NewLabelText", typeof(string), typeof(SBDatabaseSelectorButton), new PropertyMetadata("New"));
    }
}
