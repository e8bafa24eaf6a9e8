/*
 * Bindable sub-list entry for one series of a sanitary object. The constructor rejects a null
 * series or object, takes Name from the series name and SeriesName from its description, and keeps
 * both references so the series can later be applied to that object. Both setters route through
 * INPCItem.SetValue.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using WPFControls.Utils;
using System;
using NineRays.Obfuscator;


namespace WPFControls.Sanitary.ItemVariations
{
    public sealed class SeriesItem : INPCItem

    {
        public SeriesItem(ISanitarySeries series, ISanitary sanitaryObject)
        {
            if (series == null)
                throw new ArgumentNullException("series");
            if (sanitaryObject == null)
                throw new ArgumentNullException("sanitaryObject");
            SanitarySeries = series;
            SanitaryObject = sanitaryObject;
            m_name = series.Name;
            m_seriesName = series.Description;
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { SetValue(ref m_name, value); }
        }

        private string m_seriesName;
        public string SeriesName
        {
            get { return m_seriesName; }
            set { SetValue(ref m_seriesName, value); }
        }

        public ISanitarySeries SanitarySeries { get; private set; }
        public ISanitary SanitaryObject { get; private set; }
    }
}
