using System;

namespace Priteza.Framework.Descriptor
{
	/// <summary>
	/// Names a resource of a module by its id; the id is also its text form in edition files.
	/// </summary>
	public class ResourceDescriptor
	{
		private readonly string resourceID;

		public ResourceDescriptor(string resourceID)
		{
			if (resourceID == null)
				throw new ArgumentNullException("resourceID");
			this.resourceID = resourceID;
		}

		public ResourceDescriptor(int resourceID)
			: this(resourceID.ToString())
		{
		}

		public string ResourceID
		{
			get { return resourceID; }
		}

		public override string ToString()
		{
			return resourceID;
		}

		public override bool Equals(object obj)
		{
			ResourceDescriptor other = obj as ResourceDescriptor;
			return other != null && other.resourceID == resourceID;
		}

		public override int GetHashCode()
		{
			return resourceID.GetHashCode();
		}
	}
}
