/*
 * Multiselect collection of levels. A selection change invalidates SelLevel and a change of the
 * current item invalidates CurLevel, both imported statically from Document.Updator.
 */
using System;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using static Priteza.Datamodel.Document.Updator;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect {
	[Serializable]
	public sealed class LevelCollection : MultiselectCollection<Level> {
		public LevelCollection()
			: base() {
		}
		/// <summary>
		/// The building is passed to the base collection.
		/// </summary>
		internal LevelCollection( Building building )
			: base( building ) {
		}

		protected override void OnSelChange() {
			SelLevel.Invalidate();
		}

		protected override void OnCurrentChange() {
			CurLevel.Invalidate();
		}
		private LevelCollection( SerializationInfo info, StreamingContext context ) : base( info, context ) {
		}
	}
}
