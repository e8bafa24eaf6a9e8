/*
 * Records the series, shape, optional second shape and base material IDs of an edge object;
 * ShapeID2 stays null without a second shape.
 */
namespace Priteza.Datamodel.Architect.Edges
{
	public class EdgeConfiguration
	{
		public EdgeConfiguration(){}

		public EdgeConfiguration( EdgeObject edgeObject )
		{
			SerieID = edgeObject.Series.SeriesID;
			ShapeID = edgeObject.Shape.EShapeID;
			BaseMaterialID = edgeObject.EMaterial.EBaseMaterial.EBaseMaterialID;

			if( edgeObject.Shape2 != null )
				ShapeID2 = edgeObject.Shape2.EShapeID;
		}

		public uint SerieID{ get; set; }
		public uint ShapeID{ get; set; }
		public uint? ShapeID2{ get; set; }
		public uint BaseMaterialID{ get; set; }
	}
}
