using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;

namespace Priteza.Datamodel.Output
{
	/// <summary>
	/// An output page the user lays out with page elements (plans, pictures, labels, drafts). It is
	/// a child of its document; its elements are children of the page.
	/// </summary>
	[Serializable]
	public class CustomOutputPage : AbstractChild
	{
		private OutputablePageElementCollection m_elements;
		private double m_defaultElementsScale = double.NaN;

		public CustomOutputPage(Document.Document document)
			: base(document)
		{
			m_elements = new OutputablePageElementCollection(this);
		}

		public Document.Document Document
		{
			get { return (Document.Document)this.Parent; }
		}

		public OutputablePageElementCollection Elements
		{
			get { return m_elements; }
		}

		/// <summary>
		/// The element the user works on; the current element of Elements.
		/// </summary>
		public OutputablePageElement CurrentElement
		{
			get { return m_elements.Current; }
			set { m_elements.Current = value; }
		}

		/// <summary>
		/// Scale that new plan elements of the page take; NaN until a plan element sets it.
		/// </summary>
		public double DefaultElementsScale
		{
			get { return m_defaultElementsScale; }
			set { m_defaultElementsScale = value; }
		}

		#region Serialization
		protected CustomOutputPage(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_elements = (OutputablePageElementCollection)info.GetValue("m_elements", typeof(OutputablePageElementCollection));
			m_defaultElementsScale = info.GetDouble("m_defaultElementsScale");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_elements", m_elements);
			info.AddValue("m_defaultElementsScale", m_defaultElementsScale);
		}
		#endregion

		#region Cloning
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new CustomOutputPage(this, mapDict);
		}

		private CustomOutputPage(CustomOutputPage s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_defaultElementsScale = s.m_defaultElementsScale;
			m_elements = new OutputablePageElementCollection(this);
			foreach (OutputablePageElement element in s.m_elements)
				m_elements.Add((OutputablePageElement)element.DeepClone(mapDict));
		}
		#endregion
	}
}
