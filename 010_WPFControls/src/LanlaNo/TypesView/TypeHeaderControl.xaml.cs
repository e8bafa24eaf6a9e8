/*
 * Shows a heading for one sanitary subcategory, labelling it with the description the type manager
 * returns for it and falling back to the subcategory's own name.
 */
using System.Windows.Controls;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary;
using NineRays.Obfuscator;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Interaction logic for TypeHeaderControl.xaml
    /// </summary>
    [NotObfuscate]
    public partial class TypeHeaderControl : UserControl
    {
        public TypeHeaderControl()
        {
            InitializeComponent();
        }

        public void SetType(SanitarySubCategoryTypes subcategory)
        {
            var typeDesc = SanitaryObjectTypeManager.Instance.GetTypeDescription(subcategory);
            // A null or empty description falls back to the subcategory's ToString text, so the
            // label still shows something.
            if (string.IsNullOrEmpty(typeDesc))
                typeDesc = subcategory.ToString();
            
            m_label.Content = typeDesc;
        }
    }
}
