using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// Class to be used to build list of SanitaryRules from.
	/// </summary>
	[Serializable]
	public sealed class MultiSanitaryRule : SanitaryRule
	{
		/// <summary>
		/// Builds a MultiSanitaryRule tile rule which collects more than one SanitaryRules
		/// </summary>
		/// <param name="wtBoard">the wall board that the rule applies to</param>
		/// <param name="categories">list of sanitary subcategories</param>
		public MultiSanitaryRule(RuleWallBoard wtBoard, List<SanitarySubCategoryTypes> categories)
			: base(wtBoard, categories[0])
		{
			// The base rule gets the first category, so the list must hold at least one entry. An
			// empty list throws before this line.
			Categories = categories;
		}

		/// <summary>
		/// Gets the list of sanitary subcategories.
		/// </summary>
		public List<SanitarySubCategoryTypes> Categories { get; private set; }

		#region Serialization and Clone

		/// <summary>
		/// Private, since the class is sealed and the constructor is reached only through
		/// serialization. Categories is restored from the same key GetObjectData writes.
		/// </summary>
		MultiSanitaryRule(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			var sInfo = new SerializationInfoEx(info);

			Categories = sInfo.GetValue<List<SanitarySubCategoryTypes>>("Categories");
		}

		/// <summary>
		/// ISerializable implementation.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Categories", Categories);
		}

		#endregion Serialization and Clone
	}
}
