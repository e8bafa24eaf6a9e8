/*
 * Keeps a room's constructions in a multi-select collection, and invalidates the matching Updator
 * entry whenever the selection or the current item changes, so anything depending on it is
 * recomputed.
 */
using System;


using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;





namespace Priteza.Datamodel.Architect
{
	[Serializable()]
	public sealed class ConstructionCollection : MultiselectCollection<Construction>
	{
		public ConstructionCollection() { }

		internal ConstructionCollection(Room room) : base(room) { }

		protected override void OnSelChange() {
			 		
			Updator.SelConstruction.Invalidate();
			
		}

		

		protected override void	OnCurrentChange() {
			 
			Updator.CurConstruction.Invalidate();
		}
		

		/// <summary>
		/// Deserialization constructor, which hands everything to the base collection.
		/// </summary>
		private ConstructionCollection(SerializationInfo info, StreamingContext context)
			: base(info, context) { }
	}
}
