/*
 * Extends the generic CollectionBaseEx list of styles with lookups by StyleID and forwards
 * deserialization to the base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
	#region StyleCollection

	[Serializable]
	public sealed class StyleCollection : CollectionBaseEx<Style>
	{
		public StyleCollection()
		{
		}

		public bool Contains(Style value)
		{
			// A null style returns false. Otherwise any style with the same StyleID counts as a
			// match, even when it is a different instance.
			if (value == null)
			{
				return false;
			}

			return this.Any(style => style.StyleID == value.StyleID);
		}

		public Style GetByID(uint id)
		{
			return this.FirstOrDefault(style => style.StyleID == id);
		}

		public bool StyleIDExists(uint id)
		{
			return this.Any(style => style.StyleID == id);
		}

		private StyleCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	#endregion
}
