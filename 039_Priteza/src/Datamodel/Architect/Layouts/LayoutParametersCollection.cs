/*
 * A list of LayoutParameters whose default Add skips candidates that repeat one already present.
 */
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Layouts
{
	public class LayoutParametersCollection : List<LayoutParameters>
	{
		/// <summary>
		/// Hides List.Add; returns the new index, or −1 when skipped.
		/// </summary>
		public new int Add(LayoutParameters value)
		{
			return Add(value, true);
		}

		public int Add(LayoutParameters value, bool checkPresense)
		{
			if (!checkPresense || !IsPresentAlready(value))
			{
				base.Add(value);
				return Count - 1;
			}
			return -1;
		}

		/// <summary>
		/// A duplicate has equal segment index, point number and combination count, and the same
		/// object order element by element; combination contents are not compared.
		/// </summary>
		private bool IsPresentAlready(LayoutParameters value)
		{
			foreach (LayoutParameters current in this)
			{
				if ((value.FirstSegmentIndex == current.FirstSegmentIndex)
				    && (value.Combinations.Count == current.Combinations.Count)
				    && (value.PointNumber == current.PointNumber)
				    && (value.ObjectsOrder.Count == current.ObjectsOrder.Count))
				{
					bool orderDiffers = false;
					for (int i = 0; i < value.ObjectsOrder.Count; i++)
					{
						GroupObjects.SaniObjectType valueType = value.ObjectsOrder[i];
						GroupObjects.SaniObjectType currentType = current.ObjectsOrder[i];
						if (valueType != currentType)
						{
							orderDiffers = true;
							break;
						}
					}
					if (!orderDiffers)
						return true;
				}
			}
			return false;
		}
	}
}
