/*
 * Typed list of TileStyle objects, with lookups by StyleID and by Name done through LINQ scans
 * over the collection.
 */
using System;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System.Linq;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// For Styles 
	/// </summary>
	[Serializable]
	public sealed class TileStyleCollection :
        CollectionBaseEx<TileStyle>
	{
		public TileStyleCollection() {}

		public bool Contains( TileStyle value ) {
            // Membership goes by StyleID, not by reference: a different TileStyle object with the
            // same ID counts as contained. Null is never contained.
            if(value == null) { return false; }
            return this.Any<TileStyle>(
					          style => style.StyleID == value.StyleID );
		}		

		public TileStyle GetByID( uint id ) {
           return this.FirstOrDefault<TileStyle>( style => style.StyleID == id );
		}

		public TileStyle GetByName( string name ) {
            // The name match uses string ==, which is ordinal and case-sensitive. The first match
            // wins, and the result is null when none matches.
            return this.FirstOrDefault<TileStyle>( style => style.Name == name );
        }


		public bool StyleIDExists( uint id )
		{
			return this.Any<TileStyle>( style => style.StyleID == id );
		}

		public bool StyleNameExists( string name )
		{
            return this.Any<TileStyle>( style => style.Name == name );
        }

        #region ISerializable Members

        private TileStyleCollection(SerializationInfo info,
                                                                StreamingContext context)
            : base(info, context) {}

        #endregion ISerializable Members


    }

}
