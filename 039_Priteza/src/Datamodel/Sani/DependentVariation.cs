namespace Priteza.Datamodel.Sani
{
	/// <summary>
	/// Describes dependecies between two variations or zero and  variation
	/// They are represented as a tupel:
	///   <see cref="ParentVariationGroupID"/> and <see cref="ParentVariationItemID"/> defines the independent variation,
	///   <see cref="DependedVariationGroupID"/> and <see cref="DependedVariationItemID"/> defines the depended variation,   
	/// </summary>
	public class DependentVariation
	{
		
		/// <summary>
		/// Constructor for dependent variation
		/// </summary>
		public DependentVariation(uint id, uint objectID, bool root, uint parentVariationGroupID, uint parentVariationItemID, uint dependedVariationGroupID, uint dependedVariationItemID)
		{
			// Root cannot be changed after construction; every other ID can be reassigned.
			ID = id;
			ObjectID = objectID;
			Root = root;
			ParentVariationGroupID = parentVariationGroupID;
			// A zero parent pair stands for a dependency on no variation, as the class summary
			// allows.
			ParentVariationItemID = parentVariationItemID;
			DependedVariationGroupID = dependedVariationGroupID;
			DependedVariationItemID = dependedVariationItemID;			
		}

		public uint ID { get; set; }

		public uint ObjectID { get; set; }

		public bool Root { get; private set; }

		public uint ParentVariationGroupID { get; set; }

		public uint ParentVariationItemID { get; set; }

		public uint DependedVariationGroupID { get; set; }

		public uint DependedVariationItemID { get; set; }
	}
}
