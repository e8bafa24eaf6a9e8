/*
 * Shows the selectable object types. They are read once from an XML file under the data path,
 * flattened into one row per subtype and bound as the control's DataContext. The first
 * FillWithObjects call triggers the load through ObjectTypes, and later calls reuse the cached
 * collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using NineRays.Obfuscator;
using System.Collections.ObjectModel;
using System.Linq;

namespace WPFControls.LanlaNo.TypesView
{
    /// <summary>
    /// Interaction logic for TypeSelectionList.xaml
    /// </summary>
    [NotObfuscate]
    public partial class TypeSelectionList : UserControl
    {
        private ObservableCollection<ObjectTypeSelection> m_objectTypes;


        public TypeSelectionList()
        {
            InitializeComponent();
        }

        private ObservableCollection<ObjectTypeSelection> ObjectTypes
        {
            get
            {
                // A failed load returns null and leaves the field null, so the next access reads
                // the file again.
                return m_objectTypes ?? (m_objectTypes = LoadObjectTypes());
            }
        }     

        private static ObservableCollection<ObjectTypeSelection> LoadObjectTypes()
        {
            var objectTypes = new ObservableCollection<ObjectTypeSelection>();
            try
            {
                var doc = new XmlDocument();
                // With no resolver, external resources referenced from the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(Priteza.Framework.Get.Framework.PritezaSettings.PritezaDataPath + "\\Sanitary\\objectTypes.xml");
                // The walk covers three levels: top-level elements, their children as main types,
                // and those children's children as subtypes. For example, a main type described
                // "Basins" with two subtypes gives two rows, both carrying "Basins". Any
                // non-element node at the lower levels, a missing Description or ID attribute, or
                // a non-numeric ID ends in the catch block.
                foreach (XmlElement child in doc.OfType<XmlElement>())
                {
                    var types = child.GetEnumerator();
                    while (types.MoveNext())
                    {
                        var currentType = (XmlElement)types.Current;
                        var mainTypeName = currentType.Attributes["Description"].InnerText;
                        var subTypes = currentType.GetEnumerator();
                        while (subTypes.MoveNext())
                        {
                            var currentSubtype = (XmlElement)subTypes.Current;
                            var subTypeName = currentSubtype.Attributes["Description"].InnerText;
                            var id = uint.Parse(currentSubtype.Attributes["ID"].InnerText);
                            objectTypes.Add(new ObjectTypeSelection(id, mainTypeName, subTypeName));
                        }
                    }

                }
            }
            catch (Exception ex)
            {

                // The error is reported and null is returned, so rows added before the failure are
                // discarded rather than shown.
                ErrorManager.Report("TypeSelectionList::LoadObjectTypes", "Error loading object types", ex, "", true);
                return null;                

            }
            return objectTypes;
        }

        


        public void FillWithObjects()
        {
            m_listBox.Items.Clear();
            // If loading failed, DataContext becomes null.
            DataContext = ObjectTypes;
        }
        

    }
}
