/*
 * A vertical list whose selected item is scrolled to the middle of a canvas by animating the
 * Canvas.Top of m_border rather than by scrolling the list box. Setting SelectedIndex measures the
 * item's container, works out the Top value that centres it and starts a storyboard that is built
 * once and reused. When the storyboard completes, the final Top is written as a local value and
 * SelectedIndexChanged is raised with the selected item. A size change runs the centring again,
 * and a mouse press on an item raises ObjectClicked with its sanitary object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Priteza.Datamodel.Architect.SanitaryObjects;
using WPFControls.PanoramaViewer;
using WPFControls.Utils;

namespace WPFControls.Sanitary.SanitarySetsVariations;

[NineRays.Obfuscator.NotObfuscateAttribute]
public partial class CenteredListVertical : UserControl
{
    /// <summary>
    /// Target Top saved when an animation starts and written on completion, because
    /// FillBehavior.Stop drops the animated value once the storyboard ends.
    /// </summary>
    private double m_newPositionY;
    /// <summary>
    /// -1 means no selection; the resize handler and all Move/CanMove methods do nothing while it
    /// stays -1.
    /// </summary>
    private int m_selectedIndex = -1;
    private Storyboard m_storyboard;
    private DoubleAnimation m_animation;

    public CenteredListVertical()
    {
        InitializeComponent();
        SizeChanged += OnSizeChanged;
    }

    public ItemCollection Items => m_listBox.Items;

    public int SelectedIndex
    {
        get => m_selectedIndex;
        set
        {
            // Re-setting the current index returns at once, so no animation restarts and no event
            // is raised; an index above the last item throws before anything moves.
            if (value == m_selectedIndex)
            {
                return;
            }

            if (value > Items.Count - 1)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            SetSelectedIndex(value);
        }
    }

    public delegate void SelectedIndexChangedHandler(object selectedObject);

    public event SelectedIndexChangedHandler SelectedIndexChanged;

    /// <summary>
    /// Moves the list so the item container is vertically centred in the canvas. If that item has
    /// no generated container yet (virtualised or not laid out), nothing moves; the index is stored
    /// and applied on the next resize.
    /// </summary>
    private void SetSelectedIndex(int value)
    {
        if (m_listBox.ItemContainerGenerator.ContainerFromItem(m_listBox.Items[value]) is not ListBoxItem itemContainer)
        {
            m_selectedIndex = value;
            return;
        }

        // elPos.Y is the container's top in list box coordinates, so -elPos.Y puts it at the
        // canvas top and half the canvas height minus half the item height centres it; e.g. Y=200,
        // item 40, canvas 300 gives -200 + (150 - 20) = -70.
        Point elPos = GetElementPosition(itemContainer);
        double canvasCenter = -elPos.Y;
        var s = itemContainer as FrameworkElement;
        double containerCenter = (m_canvas.ActualHeight / 2) - (s.ActualHeight / 2);
        double targetCenterToWindowCenter = canvasCenter + containerCenter;
        AnimateTransition(targetCenterToWindowCenter);
        m_selectedIndex = value;
    }

    /// <summary>
    /// Built on first use with a single Completed subscription, so later Begin calls reuse the same
    /// storyboard and animation.
    /// </summary>
    private Storyboard Storyboard
    {
        get
        {
            if (m_storyboard == null)
            {
                Storyboard s = new()
                {
                    Name = "MoveCanvasStoryboard", RepeatBehavior = new RepeatBehavior(1),
                    FillBehavior = FillBehavior.Stop
                };
                s.Completed += StoryboardCompleted;
                s.Children.Add(Animation);
                m_storyboard = s;
            }

            return m_storyboard;
        }
    }

    /// <summary>
    /// A 300 ms Canvas.Top animation on m_border whose BackEase (amplitude 0.6, ease in and out)
    /// overshoots slightly at both ends.
    /// </summary>
    private DoubleAnimation Animation
    {
        get
        {
            if (m_animation == null)
            {
                DoubleAnimation da = new() { Name = "MoveCanvasAnimation" };
                Storyboard.SetTarget(da, m_border);
                Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.TopProperty));
                da.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 300));
                BackEase ease = new() { Amplitude = 0.6, EasingMode = EasingMode.EaseInOut };
                da.EasingFunction = ease;
                Timeline.SetDesiredFrameRate(da, 60);
                m_animation = da;
            }

            return m_animation;
        }
    }

    private void AnimateTransition(double positionY)
    {
        m_newPositionY = positionY;
        double from = Canvas.GetTop(m_border);
        // Canvas.GetTop is NaN while no Top has been set, so the first move starts from 0.
        if (double.IsNaN(from))
        {
            from = 0;
        }

        Animation.From = from;
        Animation.To = positionY;
        Storyboard.Begin();
    }

    private void StoryboardCompleted(object sender, EventArgs e)
    {
        // Keeps the list where the animation stopped; the event fires only after the movement,
        // with the item at the stored index.
        Canvas.SetTop(m_border, m_newPositionY);
        if (SelectedIndexChanged != null)
        {
            SelectedIndexChanged(Items[SelectedIndex]);
        }
    }

    private Point GetElementPosition(UIElement element)
    {
        // Offset of the element's origin inside m_listBox; TransformToAncestor throws if the
        // element is not a descendant of it.
        return element.TransformToAncestor(m_listBox).Transform(new Point(0, 0));
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // A new canvas height changes the centring Top, and an index stored while its container
        // did not yet exist is applied here.
        if (SelectedIndex == -1)
        {
            return;
        }

        SetSelectedIndex(SelectedIndex);
    }

    /// <summary>
    /// Moves towards index 0, with the same guards CanMoveDown reports so buttons can be enabled to
    /// match.
    /// </summary>
    public void MoveDown()
    {
        if (SelectedIndex == -1)
        {
            return;
        }

        if (SelectedIndex == 0)
        {
            return;
        }

        if (Items.Count < 2)
        {
            return;
        }

        SelectedIndex--;
    }

    public bool CanMoveDown()
    {
        if (SelectedIndex == -1)
        {
            return false;
        }

        if (SelectedIndex == 0)
        {
            return false;
        }

        if (Items.Count < 2)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves towards the last index, with the same guards CanMoveUp reports.
    /// </summary>
    public void MoveUp()
    {
        if (SelectedIndex == -1)
        {
            return;
        }

        if (SelectedIndex == Items.Count - 1)
        {
            return;
        }

        if (Items.Count < 2)
        {
            return;
        }

        SelectedIndex++;
    }

    public bool CanMoveUp()
    {
        if (SelectedIndex == -1)
        {
            return false;
        }

        if (SelectedIndex == Items.Count - 1)
        {
            return false;
        }

        if (Items.Count < 2)
        {
            return false;
        }

        return true;
    }

    public delegate void ObjectClickedHandler(ISanitary sanitary);

    public event ObjectClickedHandler ObjectClicked;

    private void OnListBox_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Finds the data item under the mouse point; when nothing is found (null) no event is
        // raised.
        SanitaryObjectWrapper wrapedSani =
            (SanitaryObjectWrapper)ListUtils.GetDataFromListBox(m_listBox, e.GetPosition(m_listBox));
        if (wrapedSani != null && ObjectClicked != null)
        {
            ObjectClicked(wrapedSani.Sanitary);
        }
    }
}
