using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Materials
{
	/// <summary>
	/// Kolekce materiálových skupin
	/// </summary>
	[Serializable]
	public sealed class MaterialGroupCollection : Common.CollectionBaseEx<MaterialGroup>
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public MaterialGroupCollection()
		{
			
		}

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Stream context.</param>
        private MaterialGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
