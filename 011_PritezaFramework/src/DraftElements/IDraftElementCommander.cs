using System;
using System.Drawing;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.DraftElements.Lines;

namespace Priteza.Framework.DraftElements
{
	/// <summary>
	/// IDraftElementCommander - provede operace s DraftElementy, ktere nejsou 
	/// realizovany na komponentach
	/// </summary>
	public interface IDraftElementCommander
	{
		/// <summary>
		/// autoCreateDimensions - vytvori kotu i v externich objektech
		/// </summary>
		void AutocreateDimensions(AssociatedMode associatedMode);

		/// <summary>
		/// vytvoreni kota
		/// </summary>
		/// <param name="associatedMode">zde se urcuje, zda vznikne lokalni nebo globalni kota</param>
		/// <param name="startPoint">zde se urcuje, pocatecni bod kote</param>
		/// <param name="endPoint">zde se urcuje, koncovy bod kote</param>
		void CreateDimension(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint);

		/// <summary>
		/// vytvoreni retezu kot
		/// </summary>
		/// <param name="dimension">zde se zadavaji vsechna potrebna data kote, kterou chci vytvorit</param>
		void CreateChainDimension(ChainDimension dimension);

		/// <summary>
		/// vytvoreni popisu
		/// </summary>
		void CreateLabel(Rectangle2D bounds);

		/// <summary>
		/// vytvoreni popisu
		/// </summary>
		void CreateLabel(Rectangle2D bounds, String text, Priteza.Datamodel.Common.FontData fontData, double angle, Color frameColor, Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches hatch, Priteza.Datamodel.Details.Common.HatchProperties hatchProperties);

		/// <summary>
		/// prace s draftelementem - Select
		/// </summary>
		/// <param name="draftElement"></param>
		void Select(DraftElement draftElement);

		/// <summary>
		/// prace s DraftPageElement - SelectElement
		/// </summary>
		/// <param name="element"></param>
		void Select(DraftPageElement element);

		/// <summary>
		/// prace s ExternalObject - SelectObject
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="scale"></param>
		/// <param name="innerScale"></param>
		/// <param name="unitScale"></param>
		/// <param name="inverted"></param>
		void Select(object obj, double scale, double innerScale, double unitScale, bool inverted);

		/// <summary>
		/// odznaci se vsechny (externi i lokalni) objekty
		/// </summary>
		void DeselectAll();

		/// <summary>
		/// metoda odecita z vybranych prvku prvky, ktere protina obdelnik rec
		/// </summary>
		/// <param name="rec">pracovni obdelnik</param>
		/// <param name="scale">aktualni zmenseni spodni (reprezentovane listem) casti Draft</param>
		/// <param name="innerScale">aktualni zvetseni horni (reprezentovane vyrezem) casti Draft</param>
		/// <param name="unitScale"></param>
		/// <param name="inverted"></param>
		void Deselect(Rectangle2D rec, double scale, double innerScale, double unitScale, bool inverted);

		/// <summary>
		/// zobrazi se dialog pro editaci a upravi se kota
		/// </summary>
		void EditDimension(DimensionData data);

		/// <summary>
		/// meni zadany knot retezove kote
		/// </summary>
		void EditChainDimensionKnot(ChainDimension dimension, int knotIndex, Point2D point);

		/// <summary>
		/// Replaces the text and bounds of an existing label.
		/// </summary>
		void EditLabel(Label label, String text, Rectangle2D bounds);

		/// <summary>
		/// Moves the line so that it runs from p1 to p2.
		/// </summary>
		void EditOutputLine(OutputLine line, Point2D p1, Point2D p2);

		/// <summary>
		/// Adds a dimension that shows the size of the tile under tilePointer, placing its text at
		/// position.
		/// </summary>
		void CreateTileSizeDimension(Point2D tilePointer, Point2D position);

		/// <summary>
		/// Adds a dimension that shows grout information for the point under pointer, placing it at
		/// position.
		/// </summary>
		void CreateGroutInfoDimension(Point2D pointer, Point2D position);

		/// <summary>
		/// Recomputes the tile size and grout info dimensions in the given scope after the tiling
		/// changes.
		/// </summary>
		void UpdateInfoDimensions(AssociatedMode associatedMode);

		/// <summary>
		/// A simple symbol is drawn from a file in one colour at the given size. A picture symbol
		/// instead takes bounds and a scale.
		/// </summary>
		void CreateSimpleOutputSymbol(AssociatedMode associatedMode, String filepath, Color color, Point2D location, SizeF size);

		void CreatePictureOutputSymbol(AssociatedMode associatedMode, String filepath, Rectangle2D bounds, Point2D location, double scale);

		/// <summary>
		/// modifiedObject carries the new transform to apply to the symbol.
		/// </summary>
		void EditOutputSymbol(OutputSymbol symbol, Transformed2DObject modifiedObject);

		void CreateOutputLine(AssociatedMode associatedMode, Point2D p1, Point2D p2);

		/// <summary>
		/// Adds an existing line object, whereas the other overload builds one from two points.
		/// </summary>
		void CreateOutputLine(OutputLine line);
	}
}
