/*
 * Column header that shows a title and the loading progress of the list below it. The title comes
 * either from a subcategory's type description or from a plain name. The progress bar and loaded
 * count appear on the first progress update and are hidden again when loading completes.
 */
using System.Windows;
using System.Windows.Controls;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary;

namespace WPFControls.ObjectTypesViewer
{
    /// <summary>
    /// Interaction logic for TypeHeader.xaml
    /// </summary>
    public partial class TypeHeader : UserControl
    {
        private SanitarySubCategoryTypes Subcategory { get; set; }

        public TypeHeader()
        {
            InitializeComponent();
        }

        public void SetSubcategory(SanitarySubCategoryTypes subcategory)
        {
            Subcategory = subcategory;

            string typename = SanitaryObjectTypeManager.Instance.GetTypeDescription(subcategory);

            // A subcategory with no description shows its enum name instead.
            if (string.IsNullOrEmpty(typename))
            {
                typename = subcategory.ToString();
            }

            m_textBlockTypeName.Text = typename;
        }

        public void SetName(string name)
        {
            m_textBlockTypeName.Text = name;
        }

        public void SetProgress(int percents, int objectsLoaded)
        {
            m_progressBar.Value = percents;
            m_textBlockLoadedObjects.Text = objectsLoaded.ToString();

            // Visibility is switched on only the first time, when the elements are still hidden.
            if (m_progressBar.Visibility == Visibility.Hidden)
            {
                m_progressBar.Visibility = Visibility.Visible;
                m_textBlockLoadedObjects.Visibility = Visibility.Visible;
            }
        }

        public void SetObjectsLoaded()
        {
            m_progressBar.Visibility = Visibility.Hidden;
            m_textBlockLoadedObjects.Visibility = Visibility.Hidden;
        }
    }
}
