using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Materials
{
	/// <summary>
	/// Kolekce materiálů
	/// </summary>
	[Serializable]
	public sealed class MaterialCollection : Common.CollectionBaseEx<Material>
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public MaterialCollection()
		{
			
		}

		/// <summary>
		/// Konstruktor s naplněním z Enumerable.
		/// </summary>
		/// <param name="materials"></param>
		public MaterialCollection(IEnumerable<Material> materials)
		{
			// Passing a null enumerable is not guarded here, so what happens depends on AddRange.
			AddRange(materials);
		}

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Stream context.</param>
        private MaterialCollection(SerializationInfo info, StreamingContext context) : base(info, context) 
        { }
    }
}
