/*
 * Thrown when a resource lookup finds no match, keeping the descriptor that was sought. The
 * descriptor is null when only a message string was given, as the collections' string indexers do.
 */
using System;

using Priteza.Framework.Descriptor;

namespace Priteza.Framework.Module.Resource
{
	public class ResourceNotFoundException:Exception
	{
		private ResourceDescriptor m_descriptor;

		public ResourceNotFoundException(ResourceDescriptor descriptor,string message):base(message)
		{
			m_descriptor=descriptor;
		}

		public ResourceNotFoundException(string message):base(message)
		{
			m_descriptor=null;
		}

		public ResourceNotFoundException(ResourceDescriptor descriptor)
		{
			m_descriptor=descriptor;
		}
	}
}
