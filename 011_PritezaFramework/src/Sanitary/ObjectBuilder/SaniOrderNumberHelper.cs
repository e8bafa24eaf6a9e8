/*
 * Derives sani object order numbers from a base number and a schema that assigns each variation
 * group a character range. ApplyOrderNumberPart overwrites that range with the part stored for the
 * object and variation, or else the default part. BuildOrderNumber applies the object's selected
 * variations. GetAllOrderNumbersToVariationPartIDs enumerates every combination of parts across
 * schema entries, using IncrementCombination as an odometer. ApplyVariationByOrderNumber walks the
 * same combinations to set selected variations from a given number.
 */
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
		public static void BuildOrderNumber(SaniObject saniObject, SaniManufacturerDBManager dbManager)
		{
			// The base number comes from the stored object rather than saniObject.OrderNumber, so
			// parts already applied in memory do not carry into the result. Schema entries whose
			// group has no selected variation are skipped.
			List<OrderNumberSchema> orderNumberSchema = dbManager.GetOrderNumberSchema(saniObject.ObjectID);
			string orderNumber = dbManager.GetSaniObject(saniObject.ObjectID).OrderNumber;
			foreach (OrderNumberSchema item in orderNumberSchema)
			{
				if (saniObject.SelectedVariationIDs.ContainsKey(item.VariationGroupID))
				{
					uint variationID = saniObject.SelectedVariationIDs[item.VariationGroupID];
					string newOrderNumber = ApplyOrderNumberPart(saniObject.ObjectID, orderNumber, variationID, dbManager, item);
					// With no part for the variation, the running number is kept and the loop
					// moves on. If no entry applies at all, saniObject.OrderNumber stays
					// unchanged.
					if (string.IsNullOrEmpty(newOrderNumber))
					{
						saniObject.OrderNumber = orderNumber;
						continue;
					}
					saniObject.OrderNumber = newOrderNumber;
					orderNumber = newOrderNumber;
				}
			}
		}

		public static List<string> GetAllOrderNumbers(SaniObject saniObject)
		{
			// With no schema, the object's current number is the only one.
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
		/// Returns each distinct order number mapped to the comma-separated OrderNumberPartIDs that
		/// produced it, or null when the object has no schema.
		/// </summary>
		public static Dictionary<string, string> GetAllOrderNumbersToVariationPartIDs(SaniObject saniObject, bool useDefaultOrdernumberPart = false)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
			List<OrderNumberSchema> orderNumberSchema = manufacturerDBManager.GetOrderNumberSchema(saniObject.ObjectID);
			if (orderNumberSchema == null || orderNumberSchema.Count == 0)
			{
				return null;
			}
			Dictionary<OrderNumberSchema, List<OrderNumberPart>> partsBySchema = new Dictionary<OrderNumberSchema, List<OrderNumberPart>>();
			int combinationCount = 1;
			foreach (OrderNumberSchema item in orderNumberSchema)
			{
				MaterialVariationGroup materialVariationGroup = manufacturerDBManager.GetMaterialVariationGroup(item.VariationGroupID);
				List<OrderNumberPart> orderNumberParts = manufacturerDBManager.GetOrderNumberParts(item.SaniObjectID, item.VariationGroupID);
				// With useDefaultOrdernumberPart, each variation of a material variation group
				// that lacks an object-specific part gets a placeholder part. The placeholder has
				// ID 0 and the default part text, so it joins the combinations.
				if (useDefaultOrdernumberPart && materialVariationGroup != null)
				{
					foreach (VariationItem variation in materialVariationGroup.Variations)
					{
						if (!ContainsVariation(orderNumberParts, variation))
						{
							string defaultOrderNumberPart = manufacturerDBManager.GetDefaultOrderNumberPart(item.VariationGroupID, variation.VariationID);
							OrderNumberPart defaultPart = new OrderNumberPart(0, item.SaniObjectID, materialVariationGroup.VariationGroupID, variation.VariationID, defaultOrderNumberPart);
							orderNumberParts.Add(defaultPart);
						}
					}
				}
				partsBySchema.Add(item, orderNumberParts);
				// The count is the product of the non-empty list sizes, so sizes 2, 0 and 3 give
				// 6. An empty list never makes it zero, and the count is at least 1.
				if (orderNumberParts.Count != 0)
				{
					combinationCount *= orderNumberParts.Count;
				}
			}
			List<KeyValuePair<OrderNumberSchema, int>> indices = new List<KeyValuePair<OrderNumberSchema, int>>();
			foreach (OrderNumberSchema schemaEntry in orderNumberSchema)
			{
				indices.Add(new KeyValuePair<OrderNumberSchema, int>(schemaEntry, 0));
			}
			List<Dictionary<OrderNumberSchema, OrderNumberPart>> combinations = new List<Dictionary<OrderNumberSchema, OrderNumberPart>>();
			// Each pass records, for each schema entry, the part at its current index, skipping
			// entries whose list has no part there. It then advances the indices.
			for (uint combinationIndex = 0u; combinationIndex < combinationCount; combinationIndex++)
			{
				Dictionary<OrderNumberSchema, OrderNumberPart> combination = new Dictionary<OrderNumberSchema, OrderNumberPart>();
				foreach (KeyValuePair<OrderNumberSchema, int> schemaIndex in indices)
				{
					if (partsBySchema.ContainsKey(schemaIndex.Key) && partsBySchema[schemaIndex.Key].Count > schemaIndex.Value)
					{
						OrderNumberPart value = partsBySchema[schemaIndex.Key][schemaIndex.Value];
						combination.Add(schemaIndex.Key, value);
					}
				}
				combinations.Add(combination);
				IncrementCombination(0, indices, partsBySchema);
			}
			Dictionary<string, string> orderNumbersToPartIDs = new Dictionary<string, string>();
			foreach (Dictionary<OrderNumberSchema, OrderNumberPart> partCombination in combinations)
			{
				string orderNumber = saniObject.OrderNumber;
				string partIDs = string.Empty;
				foreach (KeyValuePair<OrderNumberSchema, OrderNumberPart> schemaPart in partCombination)
				{
					string newOrderNumber = ApplyOrderNumberPart(saniObject.ObjectID, orderNumber, schemaPart.Value.VariationID, manufacturerDBManager, schemaPart.Key);
					if (!string.IsNullOrEmpty(newOrderNumber))
					{
						orderNumber = newOrderNumber;
						// Only parts whose ApplyOrderNumberPart result is non-empty are listed,
						// and placeholder parts show up as ID 0.
						partIDs = ((!string.IsNullOrEmpty(partIDs)) ? (partIDs + ", " + schemaPart.Value.OrderNumberPartID) : schemaPart.Value.OrderNumberPartID.ToString());
					}
				}
				// When several combinations give the same number, the part IDs of the first are
				// kept.
				if (!orderNumbersToPartIDs.ContainsKey(orderNumber))
				{
					orderNumbersToPartIDs.Add(orderNumber, partIDs);
				}
			}
			return orderNumbersToPartIDs;
		}

		/// <summary>
		/// Uses the same combinations as GetAllOrderNumbersToVariationPartIDs, always including
		/// default parts for material variation groups. It returns early when there is no schema.
		/// </summary>
		public static void ApplyVariationByOrderNumber(SaniObject saniObject, string sourceOrderNumber)
		{
			SaniManufacturerDBManager manufacturerDBManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
			List<OrderNumberSchema> orderNumberSchema = manufacturerDBManager.GetOrderNumberSchema(saniObject.ObjectID);
			if (orderNumberSchema == null || orderNumberSchema.Count == 0)
			{
				return;
			}
			Dictionary<OrderNumberSchema, List<OrderNumberPart>> partsBySchema = new Dictionary<OrderNumberSchema, List<OrderNumberPart>>();
			int combinationCount = 1;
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
							OrderNumberPart defaultPart = new OrderNumberPart(0, item.SaniObjectID, materialVariationGroup.VariationGroupID, variation.VariationID, defaultOrderNumberPart);
							orderNumberParts.Add(defaultPart);
						}
					}
				}
				partsBySchema.Add(item, orderNumberParts);
				if (orderNumberParts.Count != 0)
				{
					combinationCount *= orderNumberParts.Count;
				}
			}
			List<KeyValuePair<OrderNumberSchema, int>> indices = new List<KeyValuePair<OrderNumberSchema, int>>();
			foreach (OrderNumberSchema schemaEntry in orderNumberSchema)
			{
				indices.Add(new KeyValuePair<OrderNumberSchema, int>(schemaEntry, 0));
			}
			List<Dictionary<OrderNumberSchema, OrderNumberPart>> combinations = new List<Dictionary<OrderNumberSchema, OrderNumberPart>>();
			for (uint combinationIndex = 0u; combinationIndex < combinationCount; combinationIndex++)
			{
				Dictionary<OrderNumberSchema, OrderNumberPart> combination = new Dictionary<OrderNumberSchema, OrderNumberPart>();
				foreach (KeyValuePair<OrderNumberSchema, int> schemaIndex in indices)
				{
					if (partsBySchema.ContainsKey(schemaIndex.Key) && partsBySchema[schemaIndex.Key].Count > schemaIndex.Value)
					{
						OrderNumberPart value = partsBySchema[schemaIndex.Key][schemaIndex.Value];
						combination.Add(schemaIndex.Key, value);
					}
				}
				combinations.Add(combination);
				IncrementCombination(0, indices, partsBySchema);
			}
			foreach (Dictionary<OrderNumberSchema, OrderNumberPart> partCombination in combinations)
			{
				string orderNumber = saniObject.OrderNumber;
				foreach (KeyValuePair<OrderNumberSchema, OrderNumberPart> schemaPart in partCombination)
				{
					string newOrderNumber = ApplyOrderNumberPart(saniObject.ObjectID, orderNumber, schemaPart.Value.VariationID, manufacturerDBManager, schemaPart.Key);
					if (!string.IsNullOrEmpty(newOrderNumber))
					{
						orderNumber = newOrderNumber;
						// The check runs after each applied part. Whenever the running number
						// equals sourceOrderNumber, the variation of the part just applied is
						// stored as selected for its group and the number is copied to the object.
						// Later combinations can overwrite these entries.
						if (orderNumber == sourceOrderNumber)
						{
							if (saniObject.SelectedVariationIDs.ContainsKey(schemaPart.Value.VariationGroupID))
							{
								saniObject.SelectedVariationIDs[schemaPart.Value.VariationGroupID] = schemaPart.Value.VariationID;
							}
							else
							{
								saniObject.SelectedVariationIDs.Add(schemaPart.Value.VariationGroupID, schemaPart.Value.VariationID);
							}
							saniObject.OrderNumber = orderNumber;
						}
					}
				}
			}
		}

		/// <summary>
		/// Advances indices like an odometer, with position 0 turning fastest. It returns true when
		/// it incremented the index at position, and when a higher position incremented, it resets
		/// positions 0 through this one to 0. For list sizes 2 and 3 the indices go (0,0), (1,0),
		/// (0,1), (1,1), (0,2), (1,2). A list of size 0 always carries over to the next position,
		/// and when every index is at its end it returns false and changes nothing.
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
					for (int index = position; index > -1; index--)
					{
						indices[index] = new KeyValuePair<OrderNumberSchema, int>(indices[index].Key, 0);
					}
				}
				return false;
			}
			indices[position] = new KeyValuePair<OrderNumberSchema, int>(indices[position].Key, indices[position].Value + 1);
			return true;
		}

		/// <summary>
		/// True when any part in the list has the variation's VariationID.
		/// </summary>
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
		/// Prefers the object-specific part, then the group default, and returns an empty string
		/// when neither exists. schema.Position is 1-based and schema.Lenght characters are
		/// overwritten, skipping indices past the end of the number or of the part. Example: AB000
		/// with Position 3, Lenght 2 and part 7X gives AB7X0, while part 7 alone gives AB700.
		/// </summary>
		private static string ApplyOrderNumberPart(uint objectID, string orderNumber, uint variationID, SaniManufacturerDBManager dbManager, OrderNumberSchema schema)
		{
			string part = dbManager.GetOrderNumberPart(objectID, schema.VariationGroupID, variationID);
			if (string.IsNullOrEmpty(part))
			{
				part = dbManager.GetDefaultOrderNumberPart(schema.VariationGroupID, variationID);
			}
			if (string.IsNullOrEmpty(part))
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder(orderNumber);
			for (int i = 0; i < schema.Lenght; i++)
			{
				int charIndex = schema.Position - 1 + i;
				if (charIndex < stringBuilder.Length && part.Length > i)
				{
					stringBuilder[charIndex] = part[i];
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// True when the object has at least one schema entry.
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
