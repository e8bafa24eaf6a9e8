using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Priteza.MiroTo.MediaViewer
{
    /// <summary>
    /// Slides a strip at the bottom of a view out of sight and back by animating its bottom margin:
    /// out is a bottom margin of minus the strip's height, in is no margin.
    /// </summary>
    internal static class AnimationHelper
    {
        public static bool CanAnimateOut(Thickness margin, double height)
        {
            return margin.Bottom > -height;
        }

        public static bool CanAnimateIn(Thickness margin, double height)
        {
            return margin.Bottom < 0;
        }

        public static void AnimateOut(FrameworkElement element, double seconds, double height)
        {
            AnimateMargin(element, seconds, new Thickness(0, 0, 0, -height));
        }

        public static void AnimateIn(FrameworkElement element, double seconds, double height)
        {
            AnimateMargin(element, seconds, new Thickness(0));
        }

        private static void AnimateMargin(FrameworkElement element, double seconds, Thickness to)
        {
            ThicknessAnimation animation = new ThicknessAnimation(element.Margin, to, TimeSpan.FromSeconds(seconds));
            element.BeginAnimation(FrameworkElement.MarginProperty, animation);
        }
    }
}
