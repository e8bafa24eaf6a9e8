using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.Layouts
{
	public class LayoutParametersCollection : List<LayoutParameters>
	{
		/// <summary>
		/// Hides List.Add so a plain Add always skips duplicates; it returns -1 when the value was
		/// not added.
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
		/// Two layouts count as the same when segment index, point number, combination count and
		/// the object order match element by element; the combination contents themselves are not
		/// compared.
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
					bool flag = false;
					for (int i = 0; i < value.ObjectsOrder.Count; i++)
					{
						GroupObjects.SaniObjectType type = value.ObjectsOrder[i];
						GroupObjects.SaniObjectType type2 = current.ObjectsOrder[i];
						if (type != type2)
						{
							flag = true;
							break;
						}
					}
					if (!flag)
						return true;
				}
			}
			return false;
		}
	}
}
