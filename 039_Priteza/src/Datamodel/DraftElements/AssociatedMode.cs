/*
 * Ties one document element to a work-mode category and a view mode, and after construction the
 * three values can only be read. Equals and GetHashCode treat two instances as equal when all
 * three values match, so instances can serve as dictionary keys. Clone returns a shallow copy that
 * still points to the same element. GetObjectData and the private constructor write and read the
 * three fields under the same string keys.
 */
using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using System.Runtime.Serialization;
using Priteza.Datamodel.Output;

namespace Priteza.Datamodel.DraftElements
{
	[Serializable]
	public sealed class AssociatedMode
	{
		private AbstractChild m_object;
		private int m_workModeCategory;
		private int m_viewMode;

		/// <summary>
		/// obj must not be null, while the two ints are stored as given with no range check.
		/// </summary>
		public AssociatedMode(AbstractChild obj, int workModeCategory, int viewMode)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			m_object = obj;
			m_workModeCategory = workModeCategory;
			m_viewMode = viewMode;
		}

		/// <summary>
		/// Für den Kopierkonstruktor ;-(
		/// </summary>
		public AssociatedMode()
		{
		}

		public AbstractChild Object
		{
			get { return m_object; }
		}

		public int WorkModeCategory
		{
			get { return m_workModeCategory; }
		}

		public int ViewMode
		{
			get { return m_viewMode; }
		}

		public override bool Equals(object obj)
		{
			AssociatedMode associatedMode = obj as AssociatedMode;
			if (associatedMode == null)
			{
				return false;
			}

			return Object == associatedMode.Object &&
				WorkModeCategory == associatedMode.WorkModeCategory &&
				ViewMode == associatedMode.ViewMode;
		}

		/// <summary>
		/// The weights 1, 2 and 3 keep swapped category and view values from summing alike:
		/// category 1 and view 2 add 2 + 6, but category 2 and view 1 add 4 + 3.
		/// </summary>
		public override int GetHashCode()
		{
			return
				Object.GetHashCode() +
				WorkModeCategory.GetHashCode() * 2 +
				ViewMode.GetHashCode() * 3;
		}



		/// <summary>
		/// Gibt eine Kopie des Objektes zurueck.
		/// </summary>
		public AssociatedMode Clone()
		{
			return (AssociatedMode)MemberwiseClone();
		}

		/// <summary>
		/// Konstruktor fuer die Deserialisierung
		/// </summary>
		private AssociatedMode(SerializationInfo info, StreamingContext context)
		{
			m_object = (AbstractChild)info.GetValue("m_object", typeof(AbstractChild));
			m_workModeCategory = info.GetInt32("m_workModeCategory");
			m_viewMode = info.GetInt32("m_viewMode");
		}

		/// <summary>
		/// Serialisierung
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_object", m_object);
			info.AddValue("m_workModeCategory", m_workModeCategory);
			info.AddValue("m_viewMode", m_viewMode);
		}
	}
}
