/*
 * Defines the link between two module elements. A magnet stores an identifier, the element it
 * refers to, and a relative position given as X and Y ratios. Its absolute point is found by
 * asking that element for the child magnet with the same identifier. MagnetCollection holds the
 * magnets of one element and can remove them by identifier. A static counter shared by all magnets
 * hands out identifiers, and deserialization and deep cloning both advance it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
	[Serializable]
	public class Magnet : DeepCloneable, ISerializable
	{
        //Internal identifier generator
        private static int m_internalIdentifier = 100;

		/// <summary>
		/// Rejects a null element and any identifier of zero or below; the ratios are not
		/// range-checked.
		/// </summary>
		public Magnet(int identifier, ModuleElement element, float ratioX, float ratioY )
		{
			if (element == null)
                throw new ArgumentNullException("element");

            if (identifier <= 0)
                throw new ArgumentOutOfRangeException("identifier", "Magnet identifier must be more than 0");

			Identifier = identifier;
			Element = element;
			RatioX = ratioX;
			RatioY = ratioY;
		}

		/// <summary>
		/// Identifier for distinction between magnets on one parent
		/// element 
		/// </summary>
		public int Identifier { get; }

		/// <summary>
		/// Parent module element, to which magnet is attached 
		/// </summary>
		public ModuleElement Element { get; }

		public float RatioX { get;  }
		
		public float RatioY { get;  }

        /// <summary>
        /// Increments the shared counter before returning it, so starting from 100 the first read
        /// returns 101; every read uses up a value.
        /// </summary>
        public static int NextIdentifier
        {
            get { return ++m_internalIdentifier; }
        }
        
		/// <summary>
		/// Looks up this magnet's Identifier among Element's child magnets and returns that
		/// magnet's absolute point; if Element has no child magnet with this identifier the result
		/// is Point2D.NaN.
		/// </summary>
		public Point2D GetAbsolutePoint()
		{
			return Element.GetChildMagnetPoint(Identifier);
		}

		#region ISerializable Members

		protected Magnet(SerializationInfo info, StreamingContext context)
		{
			Element = (ModuleElement)info.GetValue("m_element", typeof(ModuleElement));
			Identifier = info.GetInt32("m_identifier");
            // Deserializing raises the shared counter to at least this magnet's identifier; the stored
            // "m_internalIdentifier" value is never read back.
            m_internalIdentifier = Math.Max(m_internalIdentifier, info.GetInt32("m_identifier"));
			RatioX = info.GetSingle("m_ratioX");
			RatioY = info.GetSingle("m_ratioY");
		}

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The key names written here must match those read by the serialization constructor.
			info.AddValue("m_element", Element);
			info.AddValue("m_identifier", Identifier);
            info.AddValue("m_internalIdentifier", m_internalIdentifier);
			info.AddValue("m_ratioX", RatioX);
			info.AddValue("m_ratioY", RatioY);
		}
		#endregion
		
        #region DeepClone Stuff

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Magnet(this, mapDict);
        }

        protected Magnet(Magnet s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            Element = CopyIfNotNull(s.Element, mapDict);
            Identifier = s.Identifier;
            // Reading NextIdentifier and storing the result back advances the shared counter by
            // exactly one per clone, while the clone keeps the source's Identifier.
            m_internalIdentifier = NextIdentifier;
            RatioX = s.RatioX;
            RatioY = s.RatioY;
        }
        #endregion
    }


    /// <summary>
    /// Collection of magnets
    /// </summary>
	[Serializable]
	public sealed class MagnetCollection : global::Priteza.Datamodel.Common.CollectionBaseEx<Magnet>
	{

        /// <summary>
        /// Returns a new empty collection on every read, so changes to one result never show up in
        /// the next.
        /// </summary>
        public static MagnetCollection Empty
        {
            get { return new MagnetCollection(); }
        }

        public MagnetCollection() { }

		/// <summary>
		/// Returns the position of the new magnet as found by IndexOf after it is added.
		/// </summary>
		public int Add( int identifier, ModuleElement element, float ratioX, float ratioY )
		{
			Magnet newManget = new Magnet(identifier, element, ratioX, ratioY);
			this.Add(newManget);
			return IndexOf(newManget);
		}

        /// <summary>
        /// Removes only the first magnet with the given identifier and returns at once, so the loop
        /// never continues over the changed list; an unknown id leaves the collection unchanged.
        /// </summary>
        public void Remove(int id)
        {
            foreach (var m in this)
                if (m.Identifier == id)
                {
                    this.Remove(m);
                    return;
                }
        }

		/// <summary>
		/// Shallow copy: the new collection holds the same Magnet instances.
		/// </summary>
		public MagnetCollection Clone()
		{
			MagnetCollection clnMgnts = new MagnetCollection();
			clnMgnts.AddRange(this);
			return clnMgnts;
		}

		#region ISerializable Members

		private MagnetCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion
	}

    public class MagnetNotFoundException : ApplicationException
    {
        public MagnetNotFoundException(string message) : base(message) { }
    }
}
