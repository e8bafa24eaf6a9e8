/*
 * A typed collection of Viewpoint built on CollectionBaseEx.
 */
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Represents collection of viewpoints.
	/// </summary>
	[System.Serializable]
	public sealed class ViewpointCollection : CollectionBaseEx<Viewpoint>
	{
		/// <summary>
		/// Empty collection
		/// </summary>
		public ViewpointCollection() { }

		/// <summary>
		/// Fills n slots with the single shared Viewpoint.Empty instance. Zero or negative n leaves
		/// the collection empty.
		/// </summary>
		public ViewpointCollection(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Add(Viewpoint.Empty);
			}
		}

		private ViewpointCollection(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
