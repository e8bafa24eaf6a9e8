/*
 * A WPF control that wraps a combo box listing sanitary categories or subcategories. Each group
 * starts with a disabled, tinted header row, followed by indented rows whose Tag holds the data
 * object. Callers empty the list with ClearItems and refill it with AddCategory or AddSubCategory.
 * They listen to SelectionChanged, which passes on the inner combo box's event, and read
 * SelectedObjectType for the chosen type.
 */
using System.Windows.Controls;
using System.Windows;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Skin;
using Priteza.Framework.Events;
using Priteza.Datamodel.Sani;
using Priteza.Utils.WPF;

namespace SanitaryBrowser
{
    /// <summary>
    /// Interaktionslogik für ObjectTypeComboBox.xaml
    /// </summary>
    public partial class SanitaryObjectTypePicker : System.Windows.Controls.UserControl
    {
        public SanitaryObjectTypePicker()
        {
            this.InitializeComponent();

            // ObjectComboBox exists only after InitializeComponent has run, so the handler is
            // attached here, after that call.
            this.ObjectComboBox.SelectionChanged += this.OnCbTypeNamesSelectionChange;

            LayoutUtils.CompensateDpiScaling(this, ObjectComboBox, false);
        }
			public event SelectionChangedEventHandler SelectionChanged;

			private void OnCbTypeNamesSelectionChange(object _Sender, SelectionChangedEventArgs _Eargs)
			{
				// With no subscribers the event is null and the change is dropped; the sender
				// passed on is the inner combo box, not this control.
				if (this.SelectionChanged != null)
				{
					this.SelectionChanged(_Sender, _Eargs);
				}
			}

        public void ClearItems()
        {
            this.ObjectComboBox.Items.Clear();

        }

        public void AddCategory(SanitaryCategory _SanitaryCategory)
        {
            ComboBoxItem itemCategory = new ComboBoxItem();

            itemCategory.Content = _SanitaryCategory.Description;
            // A disabled row cannot be picked, so only the indented rows below it can become the
            // selection.
            itemCategory.IsEnabled = false;
            itemCategory.Foreground = ColorSchema.ToBrush(ColorSchema.FontColor);
            itemCategory.Background = ColorSchema.ToBrush(ColorSchema.GetActiveControlColorWithOpacity(ColorSchema.FontForBackgroundWithOpacityColor, 0.3f));
            itemCategory.FontSize = 13;

            this.ObjectComboBox.Items.Add(itemCategory);

            foreach (SanitarySubCategory subCategory in _SanitaryCategory.SubCategories)
            {
                itemCategory = new ComboBoxItem();

                itemCategory.Content = "  " + subCategory.Description;
                // The Tag here is a SanitarySubCategory, so SelectedObjectType returns null while
                // one of these rows is selected.
                itemCategory.Tag = subCategory;

                itemCategory.Foreground = ColorSchema.ToBrush(ColorSchema.FontColor);
                itemCategory.Background = ColorSchema.ToBrush(ColorSchema.PanelBackgroundColor);

                this.ObjectComboBox.Items.Add(itemCategory);
            }
        }


		public void AddSubCategory(SanitarySubCategory _SanitarySubCategory, uint _SelectObjectTypeID)
        {
            ComboBoxItem itemCategory = new ComboBoxItem();

			// The escaped backslash gives a single one, e.g. "Washroom \ Basins".
			itemCategory.Content = _SanitarySubCategory.Category.Description + " \\ " + _SanitarySubCategory.Description;
            itemCategory.IsEnabled = false;
            itemCategory.Foreground = ColorSchemaBrushes.FontColorBrush;
			itemCategory.Background = ColorSchema.ToBrush(ColorSchema.GetActiveControlColorWithOpacity(ColorSchema.FontForBackgroundWithOpacityColor, 0.3f));
            itemCategory.FontSize = 13;

			itemCategory.FontWeight = FontWeights.Bold;

            this.ObjectComboBox.Items.Add(itemCategory);

			foreach (SanitaryObjectType sanitaryObjectType in _SanitarySubCategory.ObjectTypes)
            {
                itemCategory = new ComboBoxItem();

				itemCategory.Content = "  " + sanitaryObjectType.Description;
				itemCategory.Tag = sanitaryObjectType;

                itemCategory.Foreground = ColorSchemaBrushes.FontColorBrush;
                itemCategory.Background = ColorSchemaBrushes.ControlBackColorBrush;

                this.ObjectComboBox.Items.Add(itemCategory);

				// This lets the caller preselect the current type while filling the list; an ID
				// that matches no type selects no row here.
				if (sanitaryObjectType.ObjectTypeID == _SelectObjectTypeID)
				{
					itemCategory.IsSelected = true;
				}
			}
		}

			public SanitaryObjectType SelectedObjectType
			{
				get
				{
					ComboBoxItem itemCategory = this.ObjectComboBox.SelectedItem as ComboBoxItem;
			
					if (itemCategory == null)
						return null;

					// The as-cast yields null for rows whose Tag is not a SanitaryObjectType, such
					// as the subcategory rows added by AddCategory.
					return itemCategory.Tag as SanitaryObjectType;
				}
			}
    }
}
