using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WPFControls.Controls
{
	/// <summary>
	/// A strip of items centred on the selected one, with arrow buttons and the mouse wheel to move
	/// along it. A subclass fills the items in PerformFill and gives their container style and the
	/// text shown when there are none; SelectedIndexChanged is not raised while Fill runs.
	/// </summary>
	public abstract partial class HorizontalSelector : UserControl
	{
		public delegate void SelectedIndexChangedHandler(object item);

		public event SelectedIndexChangedHandler SelectedIndexChanged;

		protected HorizontalSelector()
		{
			InitializeComponent();
			m_centeredList.SelectedIndexChanged += OnSelectedIndexChanged;
		}

		protected abstract void PerformFill();

		protected abstract Style GetItemContainerStyle();

		protected abstract string GetNoItemsInfoText();

		private bool IsFilling { get; set; }

		public void Fill()
		{
			IsFilling = true;
			try
			{
				m_centeredList.m_listBox.ItemContainerStyle = GetItemContainerStyle();
				PerformFill();
			}
			finally
			{
				IsFilling = false;
			}

			UpdateNoItemsInfo();
			UpdateLeftRightButtonsVisibility();
		}

		public object GetSelectedItem()
		{
			return m_centeredList.GetSelectedItem();
		}

		public ItemCollection GetItems()
		{
			return m_centeredList.Items;
		}

		public int GetItemsCount()
		{
			return m_centeredList.Items.Count;
		}

		public void ClearItems()
		{
			m_centeredList.Items.Clear();
			UpdateNoItemsInfo();
			UpdateLeftRightButtonsVisibility();
		}

		protected void ShowProgressIndicator()
		{
			m_progressBar.Visibility = Visibility.Visible;
		}

		protected void HideProgressIndicator()
		{
			m_progressBar.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Plays the hover animations of both arrow buttons; their storyboards live in the button
		/// templates, so they are started with the button and its template.
		/// </summary>
		public void AnimateMouseEnter()
		{
			BeginButtonStoryboard(leftButton, "OnMouseEnter");
			BeginButtonStoryboard(rightButton, "OnMouseEnter");
		}

		public void AnimateMouseLeave()
		{
			BeginButtonStoryboard(leftButton, "OnMouseLeave");
			BeginButtonStoryboard(rightButton, "OnMouseLeave");
		}

		private static void BeginButtonStoryboard(Button button, string key)
		{
			var storyboard = (Storyboard)button.Template.Resources[key];
			storyboard.Begin(button, button.Template);
		}

		private void UpdateNoItemsInfo()
		{
			bool noItems = m_centeredList.Items.Count == 0;
			m_textBlockNoItems.Text = noItems ? GetNoItemsInfoText() : string.Empty;
			m_textBlockNoItems.Visibility = noItems ? Visibility.Visible : Visibility.Collapsed;
		}

		private void UpdateLeftRightButtonsVisibility()
		{
			leftButton.Visibility = m_centeredList.CanMoveLeft() ? Visibility.Visible : Visibility.Hidden;
			rightButton.Visibility = m_centeredList.CanMoveRight() ? Visibility.Visible : Visibility.Hidden;
		}

		private void OnButtonLeftClick(object sender, RoutedEventArgs e)
		{
			m_centeredList.MoveLeft();
		}

		private void OnButtonRightClick(object sender, RoutedEventArgs e)
		{
			m_centeredList.MoveRight();
		}

		/// <summary>
		/// Wheel down moves right and wheel up moves left.
		/// </summary>
		private void OnPreviewMouseWheelHandler(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta < 0)
			{
				m_centeredList.MoveRight();
			}
			else if (e.Delta > 0)
			{
				m_centeredList.MoveLeft();
			}
		}

		private void OnSelectedIndexChanged(object item)
		{
			if (IsFilling)
			{
				return;
			}

			SelectedIndexChanged?.Invoke(item);
			UpdateLeftRightButtonsVisibility();
		}
	}
}
