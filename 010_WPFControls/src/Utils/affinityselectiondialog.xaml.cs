/*
 * A dialog that lets the user pick processor cores for an affinity mask. The constructor adds one
 * check box per logical processor. It binds all their IsChecked values through one two-way
 * MultiBinding into SelectedAffinity, where AffinityConverter turns box i into bit i. Validate
 * runs on every check change and keeps the error label and OK button in step, and OK sets
 * DialogResult only while the label is collapsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Priteza.Framework;
using Priteza.Utils;
using Priteza.Utils.WPF;

namespace WPFControls.Utils
{
    /// <summary>
    /// Interaction logic for AffinitySelectionDialog.xaml
    /// </summary>
    public partial class AffinitySelectionDialog : Window
    {
        public static readonly DependencyProperty SelectedAffinityProperty = 
            DependencyProperty.Register("SelectedAffinity", typeof(IntPtr), typeof(AffinitySelectionDialog),
            new PropertyMetadata(ProcessorAffinityHelper.AllCoresAffinityMask));

        public AffinitySelectionDialog()
        {
            InitializeComponent();

            int core_count = System.Environment.ProcessorCount;

            // The bit mask stored in each box's Tag: core 0 gets 1, core 1 gets 2, core 2 gets 4.
            int mask = 0x1;

            //create check boxes
            MultiBinding multi_binding = new MultiBinding()
            {
                Converter = new AffinityConverter(),
                Mode = BindingMode.TwoWay
            };

            for (int i = 0; i < core_count; ++i)
            {
                CheckBox check_box = new CheckBox();

                var binding = new Binding()
                {
                    Source = check_box,
                    Path = new PropertyPath(CheckBox.IsCheckedProperty),
                    Mode = BindingMode.TwoWay,
                };
                // Bindings are added in core order; AffinityConverter relies on that order to map
                // the i-th value to bit i.
                multi_binding.Bindings.Add(binding);

                check_box.Content = $"Core {i}";
                check_box.Margin = new Thickness(4);
                check_box.Tag = mask;
                check_box.Checked += (s, a) => Validate();
                check_box.Unchecked += (s, a) => Validate();

                mask <<= 1;

                m_containerCheckBoxes.Children.Add(check_box);
            }

            SetBinding(AffinitySelectionDialog.SelectedAffinityProperty, multi_binding);
            // Sets the initial state: new boxes start unchecked, so the error label shows and OK
            // is disabled.
            Validate();
        }

        private void OnAffinitySelectionDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Texts are read from FrameworkStrings when the window loads. The button templates
            // must contain an Image named m_image, because the as-cast result below is
            // dereferenced directly.
            Title = FrameworkStrings.SELECT_AFFINITY_DIALOG_TITLE;
            m_buttonCancel.Content = FrameworkStrings.CANCEL;
            m_buttonOk.Content = FrameworkStrings.OK;
            m_buttonSelectAll.Content = FrameworkStrings.SELECT_ALL;
            m_labelInfo.Content = FrameworkStrings.SELECT_PROCESSOR_CORES_TO_USE;
            m_labelError.Content = FrameworkStrings.SELECT_AT_LEAST_ONE_PROCESSOR_CORE;

            (m_buttonCancel.Template.FindName("m_image", m_buttonCancel) as Image).Source =
                WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById(@"Main\Cancel.ico", new System.Drawing.Size(16, 16)));

            (m_buttonOk.Template.FindName("m_image", m_buttonOk) as Image).Source =
                WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById(@"Main\Ok.ico", new System.Drawing.Size(16, 16)));
        }

        private void Validate()
        {
            // Indeterminate (null) boxes count as unchecked; at least one definitely checked box
            // is required.
            bool valid = m_containerCheckBoxes.Children.Cast<CheckBox>().Any(cb => cb.IsChecked.HasValue && cb.IsChecked.Value);

            if (valid == false)
            {
                m_labelError.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                m_labelError.Visibility = System.Windows.Visibility.Collapsed;
            }

            m_buttonOk.IsEnabled = valid;
        }

        public IntPtr SelectedAffinity
        {
            get { return (IntPtr)GetValue(AffinitySelectionDialog.SelectedAffinityProperty); }
            set { SetValue(AffinitySelectionDialog.SelectedAffinityProperty, value); }
        }

        private void OnButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Guards the click as well, since Validate disables OK whenever the label is visible.
            if(m_labelError.Visibility == Visibility.Collapsed)
            {
                DialogResult = true;
            }
        }

        private void OnButtonSelectAll_Click(object sender, RoutedEventArgs e)
        {
            var check_boxes = m_containerCheckBoxes.Children.Cast<CheckBox>();
            foreach(var cb in check_boxes)
            {
                // Only boxes with a definite value are switched on; an indeterminate box stays as
                // it is.
                if(cb.IsChecked.HasValue)
                {
                    cb.IsChecked = true;
                }
            }

            SelectedAffinity = SelectedAffinity;
        }
    }

    class AffinityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: values [true, null, true] give affinity 1 | 4 = 5; a null or false value
            // leaves its bit clear while the mask still shifts.
            long affinity = 0;
            long mask = 1;
            foreach(var value in values)
            {
                var nullableBool = (bool?)value;
                if(nullableBool.HasValue && nullableBool.Value)
                {
                    affinity |= mask;
                }
                mask <<= 1;
            }

            return new IntPtr(affinity);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // In the reverse direction, affinity 5 with three targets reads bits 0, 1 and 2 as
            // [true, false, true]; bits beyond targetTypes.Length are ignored.
            long affinity = ((IntPtr)value).ToInt64();
            List<object> resultList = new List<object>();
            for (int i = 0; i < targetTypes.Length; ++i)
            {
                resultList.Add((affinity & 0x1) == 0x1);
                affinity >>= 1;
            }

            return resultList.ToArray();
        }
    }
}
