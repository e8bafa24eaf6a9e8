/*
 * Shows a horizontal list on a canvas and slides the list, rather than a highlight, so that the
 * selected item sits in the middle. A new selection stores the index, mirrors it onto the inner
 * ListBox and animates the border's Canvas.Left. SelectedIndexChanged fires only when that
 * animation completes. m_selectedIndex is the single source of truth: the ListBox's own selection
 * changes are forced back to it. Resizing re-centres the current item.
 */
using System.Collections;
using System.Windows;
using System.Windows.Media.Animation;

namespace WPFControls.Controls
{
	using System;
	using System.Windows.Controls;

	[NineRays.Obfuscator.NotObfuscate]
	public partial class CenteredListHorizontal : UserControl
    {
        public CenteredListHorizontal()
        {
            InitializeComponent();
            Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, m_canvas);
            SizeChanged += OnSizeChanged;
        }

        public ItemCollection Items => m_listBox.Items;

        public IEnumerable ItemsSource
        {
            get => m_listBox.ItemsSource;
            set => m_listBox.ItemsSource = value;
        }

        public event SelectedIndexChangedHandler SelectedIndexChanged;
        public delegate void SelectedIndexChangedHandler(object selectedObject);

        public int SelectedIndex
        {
            get => m_selectedIndex;
            set
            {
                if (value == m_selectedIndex) return;
                // A value one past the last item throws, while a value equal to the current index
                // is silently ignored.
                if (value > Items.Count - 1) throw new ArgumentOutOfRangeException(nameof(value));
                SetSelectedIndex(value);
            }
        }

        /// <summary>
        /// If the item's container has not been generated yet, the index is recorded with no
        /// animation and no SelectedIndexChanged event.
        /// </summary>
        private void SetSelectedIndex(int value)
        {
            if (value > m_listBox.Items.Count - 1) return;
            if (!(m_listBox.ItemContainerGenerator.ContainerFromItem(m_listBox.Items[value]) is ListBoxItem selectedItem))
            {
                m_selectedIndex = value;
                m_listBox.SelectedIndex = SelectedIndex;
                return;
            }
            var position = GetElementPosition(selectedItem);
            var newPosition = -position.X;
            // The offset moves the item's left edge to the canvas centre, minus half the item's
            // width. For example, an item at X=400 with width 100 in a 600-wide canvas gives -400
            // + 300 - 50 = -150.
            newPosition += m_canvas.ActualWidth / 2.0 - selectedItem.ActualWidth / 2.0;
            AnimateTransition(newPosition);
            m_selectedIndex = value;
            m_listBox.SelectedIndex = SelectedIndex;
        }

        private double m_newPositionX;
        private Storyboard m_storyboard;
        private DoubleAnimation m_animation;
        private Storyboard Storyboard
        {
            get
            {
                if (m_storyboard == null)
                {
                    m_storyboard = new Storyboard()
                    {
                        Name = @"MoveCanvasStoryboard",
                        RepeatBehavior = new RepeatBehavior(1.0),
                        FillBehavior = FillBehavior.Stop
                    };
                    m_storyboard.Completed += StoryboardCompleted;
                    m_storyboard.Children.Add(Animation);
                }
                return m_storyboard;
            }
        }

        private DoubleAnimation Animation
        {
            get
            {
                if (m_animation == null)
                {
                    m_animation = new DoubleAnimation() { Name = @"MoveCanvasAnimation" };
                    Storyboard.SetTarget(m_animation, m_border);
                    Storyboard.SetTargetProperty(m_animation, new PropertyPath(Canvas.LeftProperty));
                    m_animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 300));
                    // The 300 ms BackEase with amplitude 0.6 briefly overshoots the target before
                    // settling on it.
                    m_animation.EasingFunction = new BackEase { Amplitude = 0.6, EasingMode = EasingMode.EaseInOut };
                    Timeline.SetDesiredFrameRate(m_animation, 60);
                }
                return m_animation;
            }
        }

        private void AnimateTransition(double positionX)
        {
            m_newPositionX = positionX;
            var currentPos = Canvas.GetLeft(m_border);
            // Canvas.Left is NaN until it is set for the first time, so the first animation starts
            // from 0.
            if (double.IsNaN(currentPos)) currentPos = 0;
            Animation.From = currentPos;
            Animation.To = positionX;
            Storyboard.Begin();
        }

        private void StoryboardCompleted(object sender, EventArgs e)
        {
            // m_newPositionX holds the target of the last animation started, so a restarted
            // animation ends at the newest position.
            Canvas.SetLeft(m_border, m_newPositionX);
            RaiseSelectedIndexChanged();
        }

        /// <summary>
        /// Does nothing with no subscriber, no selection (-1), or an index that went past the end
        /// after Items shrank.
        /// </summary>
        private void RaiseSelectedIndexChanged()
        {
            if (SelectedIndex > Items.Count - 1) return;
            if (SelectedIndexChanged != null && SelectedIndex >= 0)
            {
                SelectedIndexChanged(Items[SelectedIndex]);
            }
        }

        private int m_selectedIndex = -1;
       
        private Point GetElementPosition(UIElement element) =>
            element.TransformToAncestor(m_listBox).Transform(new Point(0, 0));

        /// <summary>
        /// Re-centring runs the animation again, so every resize with a selection also raises
        /// SelectedIndexChanged for the same item.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (SelectedIndex == -1) return;
            SetSelectedIndex(SelectedIndex);
        }

        /// <summary>
        /// Moving the content to the right brings the previous item into the centre, so this lowers
        /// the index. At index 0 it stays put.
        /// </summary>
        public void MoveRight()
        {
            if (SelectedIndex == -1) return;
            if (SelectedIndex == 0) return;
            if (Items.Count < 2) return;
            SelectedIndex -= 1;
        }

        public bool CanMoveRight()
        {
            if (SelectedIndex == -1) return false;
            if (SelectedIndex == 0) return false;
            if (Items.Count < 2) return false;
            return true;
        }

        /// <summary>
        /// The counterpart of MoveRight: it raises the index and stops at the last item.
        /// </summary>
        public void MoveLeft()
        {
            if (SelectedIndex == -1) return;
            if (SelectedIndex == Items.Count - 1) return;
            if (Items.Count < 2) return;
            SelectedIndex += 1;
        }

        public bool CanMoveLeft()
        {
            if (SelectedIndex == -1) return false;
            if (SelectedIndex == Items.Count - 1) return false;
            if (Items.Count < 2) return false;
            return true;
        }

        private void OnListBox_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Items not found in the list give IndexOf -1, so clicks on empty space change
            // nothing.
            var item = Utils.ListUtils.GetDataFromListBox(m_listBox, e.GetPosition(m_listBox));
            var index = m_listBox.Items.IndexOf(item);
            if (index < 0) return;
            SelectedIndex = index;
        }

        public object GetSelectedItem()
        {
            if (SelectedIndex < 0 || SelectedIndex > Items.Count - 1) return null;
            return Items[SelectedIndex];
        }

        /// <summary>
        /// Reverts any selection the ListBox makes on its own, so only SelectedIndex decides which
        /// item is selected.
        /// </summary>
        private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_listBox.SelectedIndex != SelectedIndex)
            {
                m_listBox.SelectedIndex = SelectedIndex;
            }
        }

        /// <summary>
        /// Lets callers in the assembly re-announce the current item without moving or animating
        /// anything.
        /// </summary>
        internal void RaiseSelectedIndexChangedExplicitly()
        {
            RaiseSelectedIndexChanged();
        }
}
}
