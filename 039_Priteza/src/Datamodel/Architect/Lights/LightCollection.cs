/*
 * A sealed collection of lights that reports selection and current-item changes to the document's
 * SelLight and CurLight updators. It also returns radius-ordered copies of itself. Sorting is
 * always done on a fresh copy, so the collection keeps its own order.
 */
using System;
using Priteza.Datamodel.Common;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect.Lights
{
	[Serializable]
	public sealed class LightCollection : MultiselectCollection<Light>
	{
		public LightCollection()
			: base()
		{
		}
		public LightCollection(IEnumerable<Light> lights) : this()
		{
			AddRange(lights);
		}
		internal LightCollection(Document.Document doc)
			: base(doc)
		{
		}

		protected override void OnSelChange()
		{
			global::Priteza.Datamodel.Document.Updator.SelLight.Invalidate();
		}

		protected override void OnCurrentChange()
		{
			global::Priteza.Datamodel.Document.Updator.CurLight.Invalidate();
		}

		public ICollection<Light> GetSortedLights()
		{
			// Sorting a copy leaves this collection's order untouched.
			LightCollection temp = new LightCollection(this);
			temp.Sort(new LightComparer());
			return temp;
		}

		public ICollection GetReverseSortedLights()
		{
			LightCollection temp = new LightCollection(this);
			temp.Sort(new LightComparer());
			// Reversing the descending order gives ascending radius. For example, radii 5, 3, 8
			// become 3, 5, 8.
			temp.Reverse();
			return temp;            
		}

		#region Comparer<Light>
		class LightComparer : IComparer<Light>
		{
			/// <summary>
			/// The comparison is inverted so that larger radii sort first. Radii 3 and 5 compare as
			/// 1, so 5 comes before 3.
			/// </summary>
			public int Compare(Light x, Light y)
			{
				if (x.Radius < y.Radius)
					return 1;
				if (x.Radius > y.Radius)
					return -1;

				return 0;
			}
		}
		#endregion

		#region Serialization
		private LightCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}
		#endregion
	}
}
