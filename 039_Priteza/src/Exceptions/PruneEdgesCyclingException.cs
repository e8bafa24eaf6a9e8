/*
 * Declares a serializable exception type whose constructors simply pass their arguments to the
 * matching Exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Exceptions
{
	[Serializable()]
	public class PruneEdgesCyclingException : Exception
	{
		public PruneEdgesCyclingException() : base() { }
		public PruneEdgesCyclingException(string message) : base(message) { }
		public PruneEdgesCyclingException(string message, System.Exception inner) : base(message, inner) { }

		/// <summary>
		/// Lets serialization rebuild the exception from its stored data.
		/// </summary>
		protected PruneEdgesCyclingException(SerializationInfo info, StreamingContext context) : base (info, context) { }
	}
}
