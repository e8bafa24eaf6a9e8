/*
 * Provides a serializable collection of dimensions on top of MultiselectCollection. It adds no
 * behaviour of its own, and its selection and current-item change hooks are empty.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    [Serializable]
    public sealed class DimensionCollection : MultiselectCollection<Dimension>
    {
        public DimensionCollection()
        {
        }

        protected override void OnSelChange()
	    {
	    }

	    protected override void OnCurrentChange()
	    {
	    }

	    /// <summary>
	    /// Метод для обеспечения сериализации класса
	    /// </summary>
        private DimensionCollection(SerializationInfo info, StreamingContext context)
		    : base(info, context)
	    {
	    }
    }
}
