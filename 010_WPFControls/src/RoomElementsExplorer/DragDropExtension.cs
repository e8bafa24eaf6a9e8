using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFControls.RoomElementsExplorer
{
    /// <summary>
    /// Attached property that scrolls a container's inner ScrollViewer while something is dragged
    /// near its top or bottom edge.
    /// </summary>
    public static class DragDropExtension
    {
        /// <summary>
        /// Определяет, доступен ли режим drag-drop с прокруткой.
        /// </summary>
        public static readonly DependencyProperty ScrollOnDragDropProperty = DependencyProperty.RegisterAttached("ScrollOnDragDrop", typeof(bool), typeof(DragDropExtension), new PropertyMetadata(false, HandleScrollOnDragDropChanged));

        /// <summary>
        /// Получает доступности режима drag-drop с прокруткой.
        /// </summary>
        /// <param name="element">Любой элемент контрола.</param>
        /// <returns>Доступен ли режим drag-drop с прокруткой для элемента контрола.</returns>
        public static bool GetScrollOnDragDrop(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return (bool)element.GetValue(ScrollOnDragDropProperty);
        }

        /// <summary>
        /// Устанавливает доступность режима drag-drop с прокруткой.
        /// </summary>
        /// <param name="element">Любой элемент контрола.</param>
        /// <param name="value">true — использовать drag-drop с прокруткой; false — иначе.</param>
        public static void SetScrollOnDragDrop(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            element.SetValue(ScrollOnDragDropProperty, value);
        }

        /// <summary>
        /// Обрабатывает событие изменения доступности режима drag-drop с прокруткой.
        /// </summary>
        /// <param name="d">Любой элемент контрола.</param>
        /// <param name="e">Данные события.</param>
        private static void HandleScrollOnDragDropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a FrameworkElement can be subscribed. On any other object the property value is
            // stored but has no effect.
            var container = d as FrameworkElement;
            if (container == null)
            {
                return;
            }

            // Unsubscribe always runs first, so setting true twice never attaches the handler
            // twice. Removing a handler that was never added is a no-op.
            Unsubscribe(container);

            if (true.Equals(e.NewValue))
            {
                Subscribe(container);
            }
        }

        /// <summary>
        /// Подписывает контейнер элементы на событие PreviewDragOver.
        /// </summary>
        /// <param name="container">Контейнер элемента.</param>
        private static void Subscribe(FrameworkElement container)
        {
            container.PreviewDragOver += OnContainerPreviewDragOver;
        }

        /// <summary>
        /// Обрабатывает событие PreviewDragOver.
        /// </summary>
        /// <param name="sender">Контейнер элемента.</param>
        private static void OnContainerPreviewDragOver(object sender, DragEventArgs e)
        {
            var container = sender as FrameworkElement;
            if (container == null)
            {
                return;
            }

            // Scrolls the first ScrollViewer found depth-first under the container.
            var scrollViewer = GetFirstVisualChild<ScrollViewer>(container);
            if (scrollViewer == null)
            {
                return;
            }

            // The position is taken relative to the container, so the 30 px bands follow the
            // container's edges, not the ScrollViewer's.
            double y = e.GetPosition(container).Y;

            // Прокручиваем контрол вверх
            if (y < 30)
            {
                // Each DragOver event moves the view by 15 px, so scrolling continues while the
                // cursor stays in the band. Example: with ActualHeight 200 the bottom band is y >
                // 170.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - 15);
            }
            // Прокручиваем контрол вниз
            else if (y > container.ActualHeight - 30)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + 15);
            }
        }

        /// <summary>
        /// Отписывает контейнер элементы от событие PreviewDragOver.
        /// </summary>
        /// <param name="container">Контейнер элемента.</param>
        private static void Unsubscribe(FrameworkElement container)
        {
            container.PreviewDragOver -= OnContainerPreviewDragOver;
        }

        /// <summary>
        /// Получает первый объект заданного типа среди дочерних объектов.
        /// </summary>
        /// <typeparam name="T">Тип получаемого объекта.</typeparam>
        /// <param name="depObj">Родительский объект, к котоаому применяется алгоритм.</param>
        /// <returns>Найденный объект, либо null.</returns>
        public static T GetFirstVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            // Depth-first pre-order search that never returns depObj itself. A null input returns
            // null.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T)child;
                    }

                    // Descends into a child's subtree before checking its later siblings.
                    T childItem = GetFirstVisualChild<T>(child);
                    if (childItem != null)
                    {
                        return childItem;
                    }
                }
            }
            return null;
        }
    }
}
