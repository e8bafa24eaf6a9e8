using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel.Sani;
using Priteza.Framework;

namespace Priteza.Framework.Sanitary.ObjectBuilder
{
	internal class SaniOrderNumberHelper
	{
		/// <summary>
		/// Each schema entry overwrites its slot in the stored order number, and later entries
		/// build on the result. A variation with no part leaves the number unchanged.
		/// </summary>
		public static void BuildOrderNumber(SaniObject saniObject, SaniManufacturerDBManager dbManager)
		{
			List<OrderNumberSchema> orderNumberSchema = dbManager.GetOrderNumberSchema(saniObject.ObjectID);
			string text = dbManager.GetSaniObject(saniObject.ObjectID).OrderNumber;
			foreach (OrderNumberSchema item in orderNumberSchema)
			{
				if (saniObject.SelectedVariationIDs.ContainsKey(item.VariationGroupID))
				{
					uint variationID = saniObject.SelectedVariationIDs[item.VariationGroupID];
					string text2 = ApplyOrderNumberPart(saniObject.ObjectID, text, variationID, dbManager, item);
					if (string.IsNullOrEmpty(text2))
					{
						saniObject.OrderNumber = text;
						continue;
					}
					saniObject.OrderNumber = text2;
					text = text2;
				}
			}
		}

		public static List<string> GetAllOrderNumbers(SaniObject saniObject)
		{
			Dictionary<string, string> allOrderNumbersToVariationPartIDs = GetAllOrderNumbersToVariationPartIDs(saniObject, true);
			if (allOrderNumbersToVariationPartIDs == null)
			{
				return new List<string>
				{
					saniObject.OrderNumber
				};
			}
			return allOrderNumbersToVariationPartIDs.Keys.ToList();
		}

		/// <summary>
		/// Builds every combination of one part per schema entry and maps each resulting order
		/// number to the comma-separated part IDs that produced it. Duplicate numbers keep the
		/// first combination. Returns null when the object has no schema.
		/// </summary>
		public static Dictionary<string, string> GetAllOrderNumbersToVariationPartIDs(SaniObject saniObject, bool useDefaultOrdernumberPart = false)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
			List<OrderNumberSchema> orderNumberSchema = manufacturerDBManager.GetOrderNumberSchema(saniObject.ObjectID);
			if (orderNumberSchema == null || orderNumberSchema.Count == 0)
			{
				return null;
			}
			Dictionary<OrderNumberSchema, List<OrderNumberPart>> dictionary = new Dictionary<OrderNumberSchema, List<OrderNumberPart>>();
			int num = 1;
			foreach (OrderNumberSchema item in orderNumberSchema)
			{
				MaterialVariationGroup materialVariationGroup = manufacturerDBManager.GetMaterialVariationGroup(item.VariationGroupID);
				List<OrderNumberPart> orderNumberParts = manufacturerDBManager.GetOrderNumberParts(item.SaniObjectID, item.VariationGroupID);
				// Variations without an object-specific part get a placeholder part with ID 0,
				// using the group's default part.
				if (useDefaultOrdernumberPart && materialVariationGroup != null)
				{
					foreach (VariationItem variation in materialVariationGroup.Variations)
					{
						if (!ContainsVariation(orderNumberParts, variation))
						{
							string defaultOrderNumberPart = manufacturerDBManager.GetDefaultOrderNumberPart(item.VariationGroupID, variation.VariationID);
							OrderNumberPart item2 = new OrderNumberPart(0, item.SaniObjectID, materialVariationGroup.VariationGroupID, variation.VariationID, defaultOrderNumberPart);
							orderNumberParts.Add(item2);
						}
					}
				}
				dictionary.Add(item, orderNumberParts);
				// The combination count is the product of the non-empty part counts. For example,
				// 3 colours and 2 finishes give 6 numbers; an empty list neither multiplies nor
				// contributes a slot.
				if (orderNumberParts.Count != 0)
				{
					num *= orderNumberParts.Count;
				}
			}
			List<KeyValuePair<OrderNumberSchema, int>> list = new List<KeyValuePair<OrderNumberSchema, int>>();
			foreach (OrderNumberSchema item3 in orderNumberSchema)
			{
				list.Add(new KeyValuePair<OrderNumberSchema, int>(item3, 0));
			}
			List<Dictionary<OrderNumberSchema, OrderNumberPart>> list2 = new List<Dictionary<OrderNumberSchema, OrderNumberPart>>();
			for (uint num2 = 0u; num2 < num; num2++)
			{
				Dictionary<OrderNumberSchema, OrderNumberPart> dictionary2 = new Dictionary<OrderNumberSchema, OrderNumberPart>();
				foreach (KeyValuePair<OrderNumberSchema, int> item4 in list)
				{
					if (dictionary.ContainsKey(item4.Key) && dictionary[item4.Key].Count > item4.Value)
					{
						OrderNumberPart value = dictionary[item4.Key][item4.Value];
						dictionary2.Add(item4.Key, value);
					}
				}
				list2.Add(dictionary2);
				// Indices advance like an odometer, with the first entry changing fastest.
				IncrementCombination(0, list, dictionary);
			}
			Dictionary<string, string> dictionary3 = new Dictionary<string, string>();
			foreach (Dictionary<OrderNumberSchema, OrderNumberPart> item5 in list2)
			{
				string text = saniObject.OrderNumber;
				string text2 = string.Empty;
				foreach (KeyValuePair<OrderNumberSchema, OrderNumberPart> item6 in item5)
				{
					string text3 = ApplyOrderNumberPart(saniObject.ObjectID, text, item6.Value.VariationID, manufacturerDBManager, item6.Key);
					if (!string.IsNullOrEmpty(text3))
					{
						text = text3;
						text2 = ((!string.IsNullOrEmpty(text2)) ? (text2 + ", " + item6.Value.OrderNumberPartID) : item6.Value.OrderNumberPartID.ToString());
					}
				}
				if (!dictionary3.ContainsKey(text))
				{
					dictionary3.Add(text, text2);
				}
			}
			return dictionary3;
		}

		/// <summary>
		/// Builds the same combinations as GetAllOrderNumbersToVariationPartIDs and, when a partial
		/// result equals the given number, records the variation just applied as selected. Always
		/// adds default parts, unlike the optional default parts in that method.
		/// </summary>
		public static void ApplyVariationByOrderNumber(SaniObject saniObject, string sourceOrderNumber)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
			List<OrderNumberSchema> orderNumberSchema = manufacturerDBManager.GetOrderNumberSchema(saniObject.ObjectID);
			if (orderNumberSchema == null || orderNumberSchema.Count == 0)
			{
				return;
			}
			Dictionary<OrderNumberSchema, List<OrderNumberPart>> dictionary = new Dictionary<OrderNumberSchema, List<OrderNumberPart>>();
			int num = 1;
			foreach (OrderNumberSchema item in orderNumberSchema)
			{
				MaterialVariationGroup materialVariationGroup = manufacturerDBManager.GetMaterialVariationGroup(item.VariationGroupID);
				List<OrderNumberPart> orderNumberParts = manufacturerDBManager.GetOrderNumberParts(item.SaniObjectID, item.VariationGroupID);
				if (materialVariationGroup != null)
				{
					foreach (VariationItem variation in materialVariationGroup.Variations)
					{
						if (!ContainsVariation(orderNumberParts, variation))
						{
							string defaultOrderNumberPart = manufacturerDBManager.GetDefaultOrderNumberPart(item.VariationGroupID, variation.VariationID);
							OrderNumberPart item2 = new OrderNumberPart(0, item.SaniObjectID, materialVariationGroup.VariationGroupID, variation.VariationID, defaultOrderNumberPart);
							orderNumberParts.Add(item2);
						}
					}
				}
				dictionary.Add(item, orderNumberParts);
				if (orderNumberParts.Count != 0)
				{
					num *= orderNumberParts.Count;
				}
			}
			List<KeyValuePair<OrderNumberSchema, int>> list = new List<KeyValuePair<OrderNumberSchema, int>>();
			foreach (OrderNumberSchema item3 in orderNumberSchema)
			{
				list.Add(new KeyValuePair<OrderNumberSchema, int>(item3, 0));
			}
			List<Dictionary<OrderNumberSchema, OrderNumberPart>> list2 = new List<Dictionary<OrderNumberSchema, OrderNumberPart>>();
			for (uint num2 = 0u; num2 < num; num2++)
			{
				Dictionary<OrderNumberSchema, OrderNumberPart> dictionary2 = new Dictionary<OrderNumberSchema, OrderNumberPart>();
				foreach (KeyValuePair<OrderNumberSchema, int> item4 in list)
				{
					if (dictionary.ContainsKey(item4.Key) && dictionary[item4.Key].Count > item4.Value)
					{
						OrderNumberPart value = dictionary[item4.Key][item4.Value];
						dictionary2.Add(item4.Key, value);
					}
				}
				list2.Add(dictionary2);
				IncrementCombination(0, list, dictionary);
			}
			foreach (Dictionary<OrderNumberSchema, OrderNumberPart> item5 in list2)
			{
				string text = saniObject.OrderNumber;
				foreach (KeyValuePair<OrderNumberSchema, OrderNumberPart> item6 in item5)
				{
					string text2 = ApplyOrderNumberPart(saniObject.ObjectID, text, item6.Value.VariationID, manufacturerDBManager, item6.Key);
					if (!string.IsNullOrEmpty(text2))
					{
						text = text2;
						if (text == sourceOrderNumber)
						{
							if (saniObject.SelectedVariationIDs.ContainsKey(item6.Value.VariationGroupID))
							{
								saniObject.SelectedVariationIDs[item6.Value.VariationGroupID] = item6.Value.VariationID;
							}
							else
							{
								saniObject.SelectedVariationIDs.Add(item6.Value.VariationGroupID, item6.Value.VariationID);
							}
							saniObject.OrderNumber = text;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when this entry or a later one advanced. When the last entry overflows,
		/// nothing is reset and indices stay at their maximum.
		/// </summary>
		private static bool IncrementCombination(int position, List<KeyValuePair<OrderNumberSchema, int>> indices, Dictionary<OrderNumberSchema, List<OrderNumberPart>> partsBySchema)
		{
			if (position >= indices.Count)
			{
				return false;
			}
			if (partsBySchema[indices[position].Key].Count <= indices[position].Value + 1)
			{
				if (IncrementCombination(position + 1, indices, partsBySchema))
				{
					// Resets this entry and all earlier ones to 0 after a later entry advanced.
					for (int num = position; num > -1; num--)
					{
						indices[num] = new KeyValuePair<OrderNumberSchema, int>(indices[num].Key, 0);
					}
				}
				return false;
			}
			indices[position] = new KeyValuePair<OrderNumberSchema, int>(indices[position].Key, indices[position].Value + 1);
			return true;
		}

		private static bool ContainsVariation(List<OrderNumberPart> parts, VariationItem variation)
		{
			foreach (OrderNumberPart item in parts)
			{
				if (item.VariationID == variation.VariationID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Position is 1-based. Characters that fall beyond the current number or past the part's
		/// length are left unchanged, so the number never grows. For example, position 3, length 2
		/// and part "AB" turn "1234" into "12AB".
		/// </summary>
		private static string ApplyOrderNumberPart(uint objectID, string orderNumber, uint variationID, SaniManufacturerDBManager dbManager, OrderNumberSchema schema)
		{
			string text = dbManager.GetOrderNumberPart(objectID, schema.VariationGroupID, variationID);
			if (string.IsNullOrEmpty(text))
			{
				text = dbManager.GetDefaultOrderNumberPart(schema.VariationGroupID, variationID);
			}
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder(orderNumber);
			for (int i = 0; i < schema.Lenght; i++)
			{
				int num = schema.Position - 1 + i;
				if (num < stringBuilder.Length && text.Length > i)
				{
					stringBuilder[num] = text[i];
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns true whenever the object has any order number schema entries.
		/// </summary>
		public static bool HasMoreOrderNumbers(SaniObject saniObject)
		{
			if (SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo).GetOrderNumberSchema(saniObject.ObjectID).Count > 0)
			{
				return true;
			}
			return false;
		}
	}
}
