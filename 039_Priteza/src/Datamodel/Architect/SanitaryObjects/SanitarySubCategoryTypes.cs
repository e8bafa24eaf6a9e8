namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Codes are grouped by thousands per category block, roughly category times 100000 plus an
    /// offset.
    /// </summary>
    public enum SanitarySubCategoryTypes
    {
        AshTray = 2000,
        BathHandle = 3000,
        GlassHolder = 4000,
        GlassAndCup = 4500,
        TowelHook = 5000,
        Light = 6000,
        UnknownAccessory = 1000,

        SoapDispencer = 7000,
        SoapDish = 8000,
        Sponges = 9000,
        ToiletBrush = 10000,
        ToilerPaperHolder = 11000,
        Baskets = 12000,
        TowelHolder = 13000,
        GlassShelf = 14000,
        Niches = 14500,
        Towels = 15000,


        ArmatureBath = 101000,
        ArmatureBidet = 102000,
        ArmatureShower = 103000,
        ArmatureWashBasin = 104000,
        WaterConnections = 105000,
        UnknownArmature = 100000,

        UnknownDecoration = 200000,
        FlowersAndPlants = 201000,
        Candles = 202000,
        Vases = 203000,
        Paintings = 204000,
        Curtains = 205000,
        Blinds = 206000,
        FirePlaces = 207000,
        Pillows = 208000,
        Music = 209000,
        Sculptures = 210000,
        Clocks = 211000,
        Carpets = 212000,

        Cabinet = 301000,
        Countertop = 302000,
        Cupboard = 303000,
        /// <summary>
        /// Furniture and UnknownFurniture share 300000, so converting that value to a name returns
        /// only one of them.
        /// </summary>
        Furniture = 300000,
        /// <summary>
        /// Lights at 304000 differs from Light at 6000; the two are separate codes.
        /// </summary>
        Lights = 304000,
        Mirror = 305000,
        Molding = 306000,
        UnknownFurniture = 300000,
        Shelf = 307000,
        Chairs = 308000,
        Tables = 309000,
        Garden = 310000,
        Sofas = 311000,
        Beds = 312000,

        Boiler = 401000,
        Radiator = 402000,
        BathHeating = 403000,
        FloorHeating = 404000,

        Bath = 501000,
        Bidet = 502000,
        Flush = 503000,
        Shower = 504000,
        ShowerTray = 505000,
        Urinal = 506000,
        WashBasin = 507000,
        WC = 508000,
        /// <summary>
        /// WaterTank sits at 601000 but is listed with the sanitary block.
        /// </summary>
        WaterTank = 601000,

        Switches = 701000,
        Sockets = 701500,
        SwitchSocketCombinations = 701700,
        OtherConnections = 704000,

        /// <summary>
        /// Unknown is 1000000, far above all other codes, not 0.
        /// </summary>
        Unknown = 1000000,
        ShowerDoor = 509000,
        ShowerDrain = 702000,

        SpongeHolder = 703000,

        /// <summary>
        /// The leading zeros are only decimal literals; 0801000 equals 801000.
        /// </summary>
        BaseCabinet = 0801000,
        TallCabinet = 0802000,
        WallCabinet = 0803000,
        WorktopTopCabinet = 0804000,
        RecessElements = 0805000,
        Highboard = 0806000,
        RecessCabinet = 0807000,
        SolitaireFurniture = 0808000,
        FrontElement = 0809000,
        ModuleElement = 0810000,
        CorniceProfile = 0811000,
        LightPelmet = 0812000,
        CeilingFiller = 0813000,
        PlinthBlind = 0814000,
        PlinthBoard = 0815000,

        Worktop = 0817000,
        WorktopUpstandProfile = 0818000,
        CoverShelf = 0819000,
        GalleryShelfCanopy = 0820000,
        GalleryShelfOverShelf = 0821000,
        ConstructionShelf = 0822000,

        Chimney = 0824000,
        ElectricalAppliance = 0826000,
        GasAppliance = 0827000,
        SmallAppliance = 0828000,
        Sink = 0829000,
        Fitting = 0830000,

        Lighting = 0835000,

        GeneralAccesories = 0837000,
        Miscellaneous = 0838000,

        Block = 0841000,
        AdditionalEquipment = 0842000,

        /// <summary>
        /// CornerShelf at 910000 lies outside the 08 block.
        /// </summary>
        CornerShelf = 0910000
    }
}
