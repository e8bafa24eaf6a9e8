namespace SanitaryBrowser
{
    /// <summary>
    /// The values start at 1, so default(ValueKind) is 0 and matches no named member.
    /// </summary>
    public enum ValueKind
    {
        Option1 = 1,
        Option2 = 2,
        Option3 = 3,
        Option4 = 4,
        Option5 = 5,
        Option6 = 6,
        Option7 = 7,
        Option8 = 8,
        Option9 = 9,
        Option10 = 10,
        Option11 = 11,
        Option12 = 12,
        Option13 = 13,
        Option14 = 14,
        Option15 = 15,
        Option16 = 16,
        Option17 = 17,
        Option18 = 18,
        Option19 = 19,
        Option20 = 20,
        // The grid columns' names for the first ten kinds (GridColumnManager; SanitaryCsvExporter
        // reads 4 as the order number, 5, 6 and 7 as width, depth and height).
        OBJECTID = Option1,
        DESCRIPTION = Option2,
        SHORTDBNAME = Option3,
        ORDERNUMBER = Option4,
        WIDTH = Option5,
        THICKNESS = Option6,
        HEIGHT = Option7,
        MOUNTINGHEIGHT = Option8,
        MOUNTINGPIVOT = Option9,
        OBJECTTYPE = Option10,
    }

    public enum ToggleState
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// The values start at 1, so a zero value is not a valid axis.
    /// </summary>
    public enum Axis
    {
        X = 1,
        Y = 2,
        Z = 3,
    }

    public enum Phase
    {
        Start = 0,
        Middle = 1,
        Late = 2,
        End = 3,
        // The browser's filter modes (SanitaryBrowserForm.FilterMode): objects to place, or a selection to hand back.
        przedmioty = 4,
        Selection = 5,
        // The price list delimiters (SanitaryPriceHelper.ExportPrices).
        Comma = 6,
        // The search panel's modes (SanitarySearchPanel).
        Standard = 7,
        OtminiLight = 8,
        // The database filters of the navigation (DatabaseNavigationControl), which hands its
        // phase on to the tree (DatabaseTreeView.FillByNodeFilter), where each has a second name.
        AllDatabases = 9,
        DrametroOnly = 10,
        WithoutIdm = 11,
        IdmOnly = 12,
        All = AllDatabases,
        OnlyToolDatabases = DrametroOnly,
        OnlyPartnerDatabases = WithoutIdm,
        OnlyKitchens = IdmOnly,
        // The object picker's tree (SanitaryObjectPicker), which lists the Drametro databases.
        SanitaryObjects = DrametroOnly,
        // The side browser's choice (LightObjectBrowserControl): the kitchen databases, or the catalogue ones without them.
        Kitchen = OnlyKitchens,
        Catalog = OnlyPartnerDatabases,
    }

    /// <summary>
    /// The values start at 1, so a zero value is not a valid alignment.
    /// </summary>
    public enum Alignment
    {
        Left = 1,
        Center = 2,
        Right = 3,
        // The planes the 2D views of an object look along (VectorHandleView, ConnectionPointDialog).
        Front = 4,
        Side = 5,
        Top = 6,
        Plan = Top,
    }
}
