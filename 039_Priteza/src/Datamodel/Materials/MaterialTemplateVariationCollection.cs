using System.Collections.ObjectModel;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Samo kolekcija proslijedjuje kontekst materijalu, tako da sam ne mogu postaviti parent material za element iz constructora
    /// </summary>
    public class MaterialTemplateVariationCollection : ObservableCollection<MaterialTemplateVariation>
    {
        private readonly MaterialTemplate m_template;

        public MaterialTemplateVariationCollection(MaterialTemplate template)
        {
            m_template = template;
        }

        protected override void SetItem(int index, MaterialTemplateVariation item)
        {
            base.SetItem(index, item);
            item.ParentTemplate = m_template;
        }

        protected override void InsertItem(int index, MaterialTemplateVariation item)
        {
            base.InsertItem(index, item);
            item.ParentTemplate = m_template;
        }
    }
}
