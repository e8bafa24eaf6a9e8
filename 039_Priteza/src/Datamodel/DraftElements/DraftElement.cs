using Priteza.Datamodel.Document;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System;
using Priteza.Datamodel.Output;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.DraftElements
{
	/// <summary>
	/// Zeichnungselement
	/// </summary>
	[Serializable]
	public abstract class DraftElement : AbstractChild, IOutputableElement, IDisposable
	{
		private AssociatedMode m_associatedMode;
		private bool m_autoCreated;

		/// <summary>
		/// Indicates whether the element is editable.
		/// </summary>
		public virtual bool IsEditable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Indicates, whether the element was created during the automatic redesign
		/// </summary>
		public bool AutoCreated
		{
			get { return m_autoCreated; }
			set { m_autoCreated = value; }
		}

		public abstract bool ReadOnly { get; }

		/// <summary>
		/// Konstruktor.
		/// </summary>
		protected DraftElement(AssociatedMode associatedMode)
		{
			if (associatedMode == null)
			{
				throw new System.ArgumentNullException("associatedMode");
			}
			m_associatedMode = associatedMode;
		}

		/// <summary>
		/// The copy shares the AssociatedMode instance instead of cloning it; Visible is not copied
		/// here.
		/// </summary>
		protected DraftElement(DraftElement element)
		{
			m_autoCreated = element.m_autoCreated;
			m_associatedMode = element.m_associatedMode;
		}

		public AssociatedMode AssociatedMode
		{
			get
			{
				return m_associatedMode;
			}
			private set
			{
				m_associatedMode = value;
			}
		}

		public abstract DraftElement Copy();

		/// <summary>
		/// A deep clone is the element's own copy, with the same mode and visibility; it is
		/// registered so that further references to this element share it.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			DraftElement copy = Copy(AssociatedMode);
			mapDict[this] = copy;
			return copy;
		}

		/// <summary>
		/// Copy gives the copy the source's mode; it is then replaced, and Visible is copied, which
		/// the copy constructor leaves out.
		/// </summary>
		public DraftElement Copy(AssociatedMode associatedMode)
		{
			DraftElement element = this.Copy();
			element.AssociatedMode = associatedMode;
			element.Visible = this.Visible;
			return element;
		}

		/// <summary>
		/// Liefert das Dokument, das das Element enthält
		/// </summary>
		public Document.Document Document
		{
			// Throws InvalidCastException if the parent is not a Document, and returns null when
			// there is no parent.
			get { return (Document.Document)this.Parent; }
		}

		public virtual void Dispose()
		{
			// Clears only the mode reference; AssociatedMode is null afterwards.
			m_associatedMode = null;
		}

		/// <summary>
		/// Konstruktor für die Serialisierung
		/// </summary>
		protected DraftElement(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
			m_associatedMode = (AssociatedMode)info.GetValue("m_associatedMode", typeof(AssociatedMode));
			m_autoCreated = info.GetBoolean("m_autoCreated");
		}

		/// <summary>
		/// Serialisierung
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_associatedMode", m_associatedMode);
			info.AddValue("m_autoCreated", m_autoCreated);
		}
	}
}
