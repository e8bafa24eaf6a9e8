/*
 * Holds one saved configurator selection (set names, filter ID lists, tile IDs and on/off flags)
 * and writes and reads it as XML by hand through IXmlSerializable. WriteXml emits one child
 * element per property in a fixed order, and ReadXml consumes them with ReadElementString in that
 * same order, so both sequences must be kept identical whenever a property is added or moved. The
 * first six elements are required; everything after them is read inside a try block, so a file
 * that ends early or differs still loads, with the unread properties keeping their initial values.
 * Numbers and flags are stored as text and parsed back with TryParse, so an unparsable value also
 * leaves its property unchanged.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priteza.MiroTo.Configurator
{
  public class ConfiguratorSettingsItem : IXmlSerializable
  {
    public string CurrentArmatureSet { get; set; }

    public string CurrentAccessorySet { get; set; }

    public string CurrentLightTemplate { get; set; }

    public string CurrentWallTileBoard { get; set; }

    public string CurrentFloorTileBoard { get; internal set; }

    public string CurrentSanitarySet { get; set; }

    public string CurrentBasket { get; set; }

    public bool UseBasket { get; set; }

    public string CurrentFloorTileBrandsIDs { get; internal set; }

    public string CurrentFloorTileSeriesIDs { get; internal set; }

    public string CurrentFloorTileFormatIDs { get; internal set; }

    public string CurrentFloorTileColorIDs { get; internal set; }

    public string CurrentWallMainTileBrandsIDs { get; internal set; }

    public string CurrentWallMainTileSeriesIDs { get; internal set; }

    public string CurrentWallMainTileFormatIDs { get; internal set; }

    public string CurrentWallMainTileColorIDs { get; internal set; }

    public string CurrentWallAccentTileBrandsIDs { get; internal set; }

    public string CurrentWallAccentTileSeriesIDs { get; internal set; }

    public string CurrentWallAccentTileFormatIDs { get; internal set; }

    public string CurrentWallAccentTileColorIDs { get; internal set; }

    public uint CurrentFloorTileID { get; internal set; }

    public bool UseFloorTileBoard { get; internal set; }

    public string SelectedFurnitureID { get; internal set; }

    public string SelectedFurnitureBrandID { get; internal set; }

    /// <summary>
    /// Starts true, so a file that lacks this element or holds an unparsable value keeps furniture
    /// enabled.
    /// </summary>
    public bool IsEnabledFurniture { get; internal set; } = true;

    public string SelectedShwerDrainID { get; internal set; }

    public string SelectedWallTileComposition { get; internal set; }

    public bool UseWallTileComposition { get; internal set; }

    /// <summary>
    /// Follows the same default rule as IsEnabledFurniture: true unless the file says otherwise.
    /// </summary>
    public bool UseSetForComposition { get; set; } = true;

    public uint WallMainTileID { get; internal set; }

    public uint WallAccentTileID { get; internal set; }

    public string TileSetID { get; internal set; }

    /// <summary>
    /// Returning null is what IXmlSerializable expects when no schema is supplied.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
      // Skips whitespace and declarations, so the reader sits on the wrapping element that
      // XmlSerializer wrote.
      reader.MoveToContent();

      // Must be checked before ReadStartElement: an empty wrapper such as
      // <ConfiguratorSettingsItem /> is consumed whole and has no children and no end tag, so
      // reading on would fail.
      bool isEmpty = reader.IsEmptyElement;
      reader.ReadStartElement();

      if (!isEmpty)
      {
        // ReadElementString requires the next element to have exactly this name; an empty element,
        // which is what WriteXml produces for a null string, comes back as an empty string rather
        // than null. These six reads are outside the try, so a missing one throws out of ReadXml.
        CurrentArmatureSet = reader.ReadElementString("CurrentArmatureSet");
        CurrentAccessorySet = reader.ReadElementString("CurrentAccessorySet");
        CurrentLightTemplate = reader.ReadElementString("CurrentLightTemplate");
        CurrentWallTileBoard = reader.ReadElementString("CurrentWallTileBoard");

        CurrentFloorTileBoard = reader.ReadElementString("CurrentFloorTileBoard");
        CurrentSanitarySet = reader.ReadElementString("CurrentSanitarySet");

        // Elements from here on may be absent; the first read that does not match ends reading,
        // and every property after it keeps its initial value.
        try
        {
          CurrentBasket = reader.ReadElementString("CurrentBasket");
          bool useBasket;
          // WriteXml stores bools as "True" or "False", which TryParse accepts; anything else
          // leaves UseBasket false.
          if (bool.TryParse(reader.ReadElementString("UseBasket"), out useBasket))
            UseBasket = useBasket;

          CurrentFloorTileBrandsIDs = reader.ReadElementString("CurrentFloorTileBrandsIDs");
          CurrentFloorTileSeriesIDs = reader.ReadElementString("CurrentFloorTileSeriesIDs");
          CurrentFloorTileFormatIDs = reader.ReadElementString("CurrentFloorTileFormatIDs");
          CurrentFloorTileColorIDs = reader.ReadElementString("CurrentFloorTileColorIDs");

          uint currentFloorTileId;
          // Parsed as unsigned; e.g. "42" sets 42, while "-1" or an empty element fails TryParse
          // and the ID stays 0.
          if (uint.TryParse(reader.ReadElementString("CurrentFloorTileID"), out currentFloorTileId))
            CurrentFloorTileID = currentFloorTileId;

          bool useFloorTileBoard;
          if (bool.TryParse(reader.ReadElementString("UseFloorTileBoard"), out useFloorTileBoard))
            UseFloorTileBoard = useFloorTileBoard;

          SelectedFurnitureID = reader.ReadElementString("SelectedFurnitureID");
          SelectedFurnitureBrandID = reader.ReadElementString("SelectedFurnitureBrandID");
          bool isEnabledFurniture;
          if (bool.TryParse(reader.ReadElementString("IsEnabledFurniture"), out isEnabledFurniture))
            IsEnabledFurniture = isEnabledFurniture;

          SelectedShwerDrainID = reader.ReadElementString("SelectedShwerDrainID");
          SelectedWallTileComposition = reader.ReadElementString("SelectedWallTileComposition");

          bool useWallTileComposition;
          if (bool.TryParse(reader.ReadElementString("UseWallTileComposition"), out useWallTileComposition))
            UseWallTileComposition = useWallTileComposition;

          bool useSetForComposition;
          if (bool.TryParse(reader.ReadElementString("UseSetForComposition"), out useSetForComposition))
            UseSetForComposition = useSetForComposition;

          uint mainTileId;
          if (uint.TryParse(reader.ReadElementString("WallMainTileID"), out mainTileId))
            WallMainTileID = mainTileId;

          uint accentTileId;
          if (uint.TryParse(reader.ReadElementString("WallAccentTileID"), out accentTileId))
            WallAccentTileID = accentTileId;

          // The wall tile IDs are read before these wall filter lists, the same order WriteXml
          // uses, which differs from the order in which the properties are declared.
          CurrentWallMainTileBrandsIDs = reader.ReadElementString("CurrentWallMainTileBrandsIDs");
          CurrentWallMainTileSeriesIDs = reader.ReadElementString("CurrentWallMainTileSeriesIDs");
          CurrentWallMainTileFormatIDs = reader.ReadElementString("CurrentWallMainTileFormatIDs");
          CurrentWallMainTileColorIDs = reader.ReadElementString("CurrentWallMainTileColorIDs");

          CurrentWallAccentTileBrandsIDs = reader.ReadElementString("CurrentWallAccentTileBrandsIDs");
          CurrentWallAccentTileSeriesIDs = reader.ReadElementString("CurrentWallAccentTileSeriesIDs");
          CurrentWallAccentTileFormatIDs = reader.ReadElementString("CurrentWallAccentTileFormatIDs");
          CurrentWallAccentTileColorIDs = reader.ReadElementString("CurrentWallAccentTileColorIDs");

          TileSetID = reader.ReadElementString("TileSetID");

          // Closes the wrapper element only after every child has been read.
          reader.ReadEndElement();
        }
        catch
        {
          // not readable, so assume it is an older version
          return;
        }
      }
    }

    /// <summary>
    /// Writes only the children; XmlSerializer writes the surrounding element. A null string
    /// property becomes an empty element, so it reads back as an empty string.
    /// </summary>
    public void WriteXml(System.Xml.XmlWriter writer)
    {
      writer.WriteElementString("CurrentArmatureSet", CurrentArmatureSet);
      writer.WriteElementString("CurrentAccessorySet", CurrentAccessorySet);
      writer.WriteElementString("CurrentLightTemplate", CurrentLightTemplate);
      writer.WriteElementString("CurrentWallTileBoard", CurrentWallTileBoard);

      writer.WriteElementString("CurrentFloorTileBoard", CurrentFloorTileBoard);
      writer.WriteElementString("CurrentSanitarySet", CurrentSanitarySet);
      writer.WriteElementString("CurrentBasket", CurrentBasket);
      // bool.ToString gives "True" or "False", the form that bool.TryParse in ReadXml reads back.
      writer.WriteElementString("UseBasket", UseBasket.ToString());

      writer.WriteElementString("CurrentFloorTileBrandsIDs", CurrentFloorTileBrandsIDs);
      writer.WriteElementString("CurrentFloorTileSeriesIDs", CurrentFloorTileSeriesIDs);
      writer.WriteElementString("CurrentFloorTileFormatIDs", CurrentFloorTileFormatIDs);
      writer.WriteElementString("CurrentFloorTileColorIDs", CurrentFloorTileColorIDs);

      // uint.ToString gives plain digits, which uint.TryParse reads back.
      writer.WriteElementString("CurrentFloorTileID", CurrentFloorTileID.ToString());
      writer.WriteElementString("UseFloorTileBoard", UseFloorTileBoard.ToString());
      writer.WriteElementString("SelectedFurnitureID", SelectedFurnitureID);
      writer.WriteElementString("SelectedFurnitureBrandID", SelectedFurnitureBrandID);
      writer.WriteElementString("IsEnabledFurniture", IsEnabledFurniture.ToString());

      writer.WriteElementString("SelectedShwerDrainID", SelectedShwerDrainID);
      writer.WriteElementString("SelectedWallTileComposition", SelectedWallTileComposition);
      writer.WriteElementString("UseWallTileComposition", UseWallTileComposition.ToString());
      writer.WriteElementString("UseSetForComposition", UseSetForComposition.ToString());
      writer.WriteElementString("WallMainTileID", WallMainTileID.ToString());
      writer.WriteElementString("WallAccentTileID", WallAccentTileID.ToString());

      writer.WriteElementString("CurrentWallMainTileBrandsIDs", CurrentWallMainTileBrandsIDs);
      writer.WriteElementString("CurrentWallMainTileSeriesIDs", CurrentWallMainTileSeriesIDs);
      writer.WriteElementString("CurrentWallMainTileFormatIDs", CurrentWallMainTileFormatIDs);
      writer.WriteElementString("CurrentWallMainTileColorIDs", CurrentWallMainTileColorIDs);

      writer.WriteElementString("CurrentWallAccentTileBrandsIDs", CurrentWallAccentTileBrandsIDs);
      writer.WriteElementString("CurrentWallAccentTileSeriesIDs", CurrentWallAccentTileSeriesIDs);
      writer.WriteElementString("CurrentWallAccentTileFormatIDs", CurrentWallAccentTileFormatIDs);
      writer.WriteElementString("CurrentWallAccentTileColorIDs", CurrentWallAccentTileColorIDs);

      writer.WriteElementString("TileSetID", TileSetID);
    }
  }
}
