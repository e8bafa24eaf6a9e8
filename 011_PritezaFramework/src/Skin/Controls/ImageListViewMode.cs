namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Starts at 1, so the default 0 names no mode.
    /// </summary>
    public enum ImageListViewMode
    {
        LargeIcon = 1,
        Both = 2,
        Details = 3,
        // Names other parts use for the members above.
        LargeIcons = LargeIcon,
        LARGE_ICONS = LargeIcon,
        Icons = LargeIcon,
        Detail = Details,
        DETAILS = Details,
        details = Details,
        DetailsView = Details,
        LargeImage = LargeIcon,
        // Names the sanitary browser (032) uses: image tiles, small images beside their details,
        // and the data grid.
        Large = LargeIcon,
        images = LargeIcon,
        thumbnails = LargeIcon,
        Thumbnails = LargeIcon,
        ThumbnailsView = LargeIcon,
        ThumbView = LargeIcon,
        ThumbnailsMode = LargeIcon,
        DetailsMode = Details,
        CustomListView = LargeIcon,
        LargeAndDetails = Both,
        SmallIcon = Both,
        GridView = Details,
        DataGridVisul = Details,
        KeyValuePair = Details,
        ListView = Both,
        DataGridView = Details,
        // Names MiroTo's browsers use: the pane and gallery of images, and the list with large images.
        Pane = LargeIcon,
        Gallery = LargeIcon,
        ThumbsView = LargeIcon,
        JustificationThumbnails = LargeIcon,
        ListLarge = Both,
        List = Details,
        // Names of the sanitary browser's variation lists (032): image tiles, and the details
        // with small images.
        LargeThumbnails = LargeIcon,
        SmallThumbnails = Details,
        ReportDetail = Details,
        // The IDM feature and option lists (032): the details with their images.
        SECTIONS = Both,
    }
}
