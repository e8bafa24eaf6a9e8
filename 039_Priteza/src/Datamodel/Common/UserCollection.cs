using System;
using System.Collections;

namespace Priteza.Datamodel.Common
{
	/// <summary>
	/// Represents a collection of users.
	/// </summary>
	public class UserCollection:CollectionBase
	{
		// Constructor
		public UserCollection()
		{
		}
		public User this[int index]
		{
			get
			{
				return ( InnerList[index] as User );
			}
			set 
			{
				InnerList[index] = value;		
			}
		}
		public int Add( User resource )
		{
			return InnerList.Add(resource);
		}
		public void AddRange( User[] value )
		{
			InnerList.AddRange( value );
		}
		public void AddRange( UserCollection value )
		{
			InnerList.AddRange( value );
		}
		public bool Contains( User value )
		{
			return InnerList.Contains( value );
		}
		public int IndexOf( User value )
		{
			return InnerList.IndexOf( value );
		}
		public void Insert( int index, User value )
		{
			InnerList.Insert(index,value);
		}
		public void Remove( User value )
		{
			InnerList.Remove(value);
		}

		/// <summary>
		/// Gets a user with a certain ID.
		/// </summary>
		/// <param name="id">The requested user ID.</param>
		/// <returns>The user with the sepcified ID or <code>null</code>.</returns>
		public User GetByID(String id)
		{
			foreach(User u in this)
			{
				if(u.UserID == id)
				{
					return u;
				}
			}
			return null;
		}
		public void CopyTo( Array array, int index )
		{
			InnerList.CopyTo(array,index);
		}
	}
}
