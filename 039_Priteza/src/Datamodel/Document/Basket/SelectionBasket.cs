namespace Priteza.Datamodel.Document.Basket
{
    /// <summary>
    /// Names of the selection baskets.
    /// </summary>
    public static class SelectionBasket
    {
        /// <summary>
        /// Name of the basket that belongs to the project (the document).
        /// </summary>
        public const string ProjectBasketName = "Project";
    }
}
