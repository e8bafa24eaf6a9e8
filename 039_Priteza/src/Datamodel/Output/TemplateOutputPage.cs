using System;
using Priteza.Datamodel.Output.CustomPageElements;

namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// A custom output page saved as a template: copies of its elements, the scale new plan
	/// elements take and the paper settings it is printed with.
	/// </summary>
	[Serializable]
	public class TemplateOutputPage
	{
		private readonly OutputablePageElementCollection m_elements;
		private readonly double m_defaultElementsScale;
		private readonly PaperPrintSettings m_paperPrintSettings;

		public TemplateOutputPage(OutputablePageElementCollection elements, double defaultElementsScale, PaperPrintSettings paperPrintSettings)
		{
			m_elements = elements;
			m_defaultElementsScale = defaultElementsScale;
			m_paperPrintSettings = paperPrintSettings;
		}

		public OutputablePageElementCollection Elements
		{
			get { return m_elements; }
		}

		public double DefaultElementsScale
		{
			get { return m_defaultElementsScale; }
		}

		public PaperPrintSettings PaperPrintSettings
		{
			get { return m_paperPrintSettings; }
		}
	}
}
