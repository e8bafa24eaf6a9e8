using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Priteza.Utils.WPF
{
    /// <summary>
    /// Text kept to one line: what does not fit is cut with an ellipsis, and the tooltip shows the
    /// whole text.
    /// </summary>
    public class OneLineTextBlock : ContentControl
    {
        public static readonly DependencyProperty TextBlockTextProperty =
            DependencyProperty.Register(nameof(TextBlockText), typeof(string), typeof(OneLineTextBlock));

        public static readonly DependencyProperty TextBlockForegroundBrushProperty =
            DependencyProperty.Register(nameof(TextBlockForegroundBrush), typeof(Brush), typeof(OneLineTextBlock));

        public OneLineTextBlock()
        {
            TextBlock textBlock = new TextBlock { TextWrapping = TextWrapping.NoWrap, TextTrimming = TextTrimming.CharacterEllipsis };
            textBlock.SetBinding(TextBlock.TextProperty, new Binding(nameof(TextBlockText)) { Source = this });
            textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding(nameof(TextBlockForegroundBrush)) { Source = this });
            textBlock.SetBinding(ToolTipProperty, new Binding(nameof(TextBlockText)) { Source = this });
            Content = textBlock;
        }

        public string TextBlockText
        {
            get { return (string)GetValue(TextBlockTextProperty); }
            set { SetValue(TextBlockTextProperty, value); }
        }

        public Brush TextBlockForegroundBrush
        {
            get { return (Brush)GetValue(TextBlockForegroundBrushProperty); }
            set { SetValue(TextBlockForegroundBrushProperty, value); }
        }
    }
}
