using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Priteza.MiroTo.MediaViewer
{
    /// <summary>
    /// Slides a strip at the bottom of a view out of sight and back by animating its bottom margin:
    /// out is a bottom margin of minus the strip's height, in is no margin. The horizontal pair does
    /// the same sideways with a control's left padding.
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

        // The horizontal pair slides a control's content out to the right and back by animating
        // its left padding: out is a left padding of the slide width, in is no padding.
        public static bool CanAnimateOutHorizontal(Thickness padding, double width)
        {
            return padding.Left < width;
        }

        public static bool CanAnimateInHorizontal(Thickness padding, double width)
        {
            return padding.Left > 0;
        }

        public static void AnimateOutHorizontal(Control element, double seconds, double width)
        {
            AnimatePadding(element, seconds, new Thickness(width, 0, 0, 0));
        }

        public static void AnimateInHorizontal(Control element, double seconds, double width)
        {
            AnimatePadding(element, seconds, new Thickness(0));
        }

        private static void AnimatePadding(Control element, double seconds, Thickness to)
        {
            element.BeginAnimation(Control.PaddingProperty, new ThicknessAnimation(element.Padding, to, TimeSpan.FromSeconds(seconds)));
        }

        private static void AnimateMargin(FrameworkElement element, double seconds, Thickness to)
        {
            ThicknessAnimation animation = new ThicknessAnimation(element.Margin, to, TimeSpan.FromSeconds(seconds));
            element.BeginAnimation(FrameworkElement.MarginProperty, animation);
        }
    }
}
