/*
 * Describes one kind of surface a tile can be laid on, with a uint ID that is cast to the
 * Destinations enum, and serializes its three fields by hand. IsCompatible compares two
 * Destinations values and treats WallFloor as matching both Wall and Floor.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiles
{
	/// <summary>
	/// Destination of cerenic fixtures :
	/// Floor, Wall, WallFloor
	/// </summary>
	[Serializable]
	public class Destination : ISerializable
	{
        // %%%%%%%%%%%%%%%%%%%%%%% CONSTRUCTORS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region CONSTRUCTORS

        public Destination() {}
       	public Destination(uint id)
		{
			m_destinationID = id;
		}

        #endregion CONSTRUCTORS

        // %%%%%%%%%%%%%%%%%%%%%%%%% FIELD AND PROPERTIES %%%%%%%%%%%%%%%%%%%%%%#
        #region FIELD AND PROPERTIES

		uint m_destinationID;
		string m_name;
		string m_description;

		public uint DestinationID
		{
			get { return m_destinationID; }
		}

		/// <summary>
		/// Name of the destination
		/// </summary>
		public string Name
		{
			get { return m_name; }
            set { m_name = value; }
		}
        
		public string Description
		{
			get { return m_description; }
            set { m_description = value; }
		}

        #endregion FIELDS


        // %%%%%%%%%%%%%%%%%%%%%%%%% METHODS %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region METHODS
        public override string ToString() {
            // Name is null until set, so ToString can return null.
            return Name;
        }

        /// <summary>
        /// WallFloor is compatible with Floor and Wall
        /// </summary>
        /// <param name="dest1"></param>
        /// <param name="dest2"></param>
        /// <returns></returns>
        public static bool IsCompatible(Destinations dest1, Destinations dest2) {
            // Equal values are always compatible, WallFloor with WallFloor included.
            if( dest1 == dest2) {
                return true;
            }

            // The checks here and below make the test symmetric: (WallFloor, Wall) and (Wall,
            // WallFloor) both return true.
            if( dest1 == Destinations.WallFloor) {
                if( dest2 == Destinations.Wall || dest2 == Destinations.Floor) {
                    return true;
                }
            }

            if( dest2 == Destinations.WallFloor) {
                if( dest1 == Destinations.Wall || dest1 == Destinations.Floor) {
                    return true;
                }
            }
           
           // Every other pair is incompatible, for example Wall with Floor.
           return false;
        }

        public Destinations Enum{ get {
            // A plain cast of the stored ID. It is not checked against the declared members of
            // Destinations, so an unknown ID gives an unnamed enum value.
            return (Destinations) m_destinationID;
            }
        }
        #endregion METHODS

        // %%%%%%%%%%%%%%%%%% ISerializable Members %%%%%%%%%%%%%%%%%%%%%%%%%%%#
        #region ISerializable Members

        protected Destination(SerializationInfo info, StreamingContext context) {
              
            // Assign description.
            m_description = info.GetString("m_description");
              
            // Assign destinationID.
            m_destinationID = info.GetUInt32("m_destinationID");
              
            // Assign name.
            m_name = info.GetString("m_name");
              
        }

        /// <summary>
        /// Writes the same three keys the protected constructor reads; a missing key makes that
        /// constructor throw SerializationException.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
               // Serialize m_description.
               info.AddValue("m_description", m_description);
               
               // Serialize m_destinationID.
               info.AddValue("m_destinationID", m_destinationID);
               
               // Serialize m_name.
               info.AddValue("m_name", m_name);
               
           }
        #endregion

    }
}
