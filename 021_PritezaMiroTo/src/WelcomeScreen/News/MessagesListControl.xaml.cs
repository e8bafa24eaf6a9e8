/*
 * A WPF control that shows a list of messages and opens one when it is left-clicked. BuildView
 * copies the given items into a collection the control owns and binds the list view to it, and
 * ResetList empties that collection. A left mouse-down hit-tests up to the enclosing list item and
 * passes its MessageID to the framework's operation manager. The mouse wheel is handled by hand
 * and scrolls the outer scroll viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Priteza.Framework;
using Priteza.MiroTo.WelcomeScreen.News;

namespace Priteza.MiroTo.WelcomeScreen.News
{
    /// <summary>
    /// Interaction logic for MessagesListControl.xaml
    /// </summary>
    public partial class MessagesListControl : UserControl
    {
        /// <summary>
        /// The same instance is kept for the control's lifetime, so the list view stays bound to it
        /// across rebuilds and ResetList calls.
        /// </summary>
        private readonly ObservableCollection<MessageListItem> m_messages;

        public MessagesListControl()
        {
            this.InitializeComponent();
            m_messages = new ObservableCollection<MessageListItem>();
        }

        public void ResetList()
        {
            m_messages.Clear();
        }

        public void BuildView(List<MessageListItem> messages)
        {
            m_messages.Clear();
            foreach (MessageListItem message in messages)
            {
                m_messages.Add(message);
            }

            // Reassigning the same collection each time is harmless; before the first BuildView
            // the list view has no source at all.
            m_listViewMessages.ItemsSource = m_messages;
        }

        private void OnListViewItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            var item = this.GetItemUnderCursor(e);
            if (item == null)
            {
                return;
            }

            uint messageID = item.MessageID;
            // The operation is looked up by its signature string, and this control is passed as
            // its form argument.
            Get.OperationManager.Execute("void InternetMessage::ShowPritezaInternetMessage(Form, messageID)", this, messageID);
        }

        private void OnScroll_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true makes OnMouseWheel run even when the list view has already marked the
            // wheel event handled.
            m_listViewMessages.AddHandler(MouseWheelEvent, new RoutedEventHandler(OnMouseWheel), true);
        }

        private void OnMouseWheel(Object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs eArg = (MouseWheelEventArgs)e;
            double val = eArg.Delta;
            double offs = Scroll.VerticalOffset;
            // Delta is positive when the wheel rolls away from the user, so subtracting it scrolls
            // up: offset 300 with delta 120 becomes 180.
            Scroll.ScrollToVerticalOffset(offs - val);
        }

        #region Internal Helpers

        private MessageListItem GetItemUnderCursor(MouseEventArgs e)
        {
            // retrieve the coordinates of the mouse position
            Point point = e.GetPosition(this);

            // perform the hit test against a given portion of the visual object tree
            HitTestResult result = VisualTreeHelper.HitTest(this, point);

            // retrieve the hit visual element
            DependencyObject hitObject = result.VisualHit;

            // Climbs from the hit visual to the ListViewItem holding it; hitObject ends null when
            // the click was on empty space outside any item.
            while (hitObject != null)
            {
                if (hitObject is ListViewItem)
                    break;

                hitObject = VisualTreeHelper.GetParent(hitObject);
            }

            var item = hitObject as ListViewItem;
            if (item == null)
            {
                return null;
            }

            // return the message the hit list item holds
            return item.Content as MessageListItem;
        }

        #endregion
    }
}
