using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System;
using static Priteza.Datamodel.Document.Updator;

namespace Priteza.Datamodel.DraftElements
{
	/// <summary>
	/// Eine Collection, die Zeichnungselemente enthaellt
	/// </summary>
	[Serializable]
	public sealed class DraftElementCollection : MultiselectCollection<DraftElement>
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public DraftElementCollection()
		{
		}

		/// <summary>
		/// Konstruktor für die Serialisierung. Siehe Serialisierung
		/// im Konstruktor-Kommentar von Document
		/// </summary>
		/// <param name="info">Serialisierungs-Info</param>
		/// <param name="context">Serialisierungs-Kontext</param>
		private DraftElementCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="document">Parent Dokument</param>
		public DraftElementCollection(Document.Document document)
			:base(document)
		{
			
		}

		/// <summary>
		/// Callback-Funktion, die aufgerufen wird, wenn die Element selektiert oder deselektiert werden
		/// </summary>
		protected override void OnSelChange()
		{
			// Selection change marks the selected-element state as stale instead of rebuilding it
			// here.
			SelDraftElement.Invalidate();
		}

		/// <summary>
		/// Callback-Funktion, die aufgerufen wird, wenn das aktuelle Element wechselt
		/// </summary>
		protected override void OnCurrentChange()
		{
			// Same pattern for the current element: mark it stale so it is recomputed when next
			// needed.
			CurDraftElement.Invalidate();
		}
	}
}
