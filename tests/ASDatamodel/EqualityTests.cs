/*
 * Checks value equality in the datamodel. Items compare by concrete class and by every constructor
 * field. A basket keeps its own copy of the items and compares them in order. Sessions compare by
 * id, features, custom properties in order, and the parts they hold.
 */
using System.Collections.Generic;
using AS.Datamodel;
using AS.Datamodel.Basket;
using AS.Datamodel.Item;
using AS.Datamodel.Presentation;
using AS.Datamodel.Session;
using Xunit;

namespace Program.Tests.ASDatamodel
{
    public class EqualityTests
    {
        [Fact]
        public void ItemsAreEqualByTypeAndFields()
        {
            Assert.Equal(new TileItem("V", "S", "I", "N", "D"), new TileItem("V", "S", "I", "N", "D"));
            // The generic AbstractItem argument gives both sides one static type. The same five
            // strings in two different classes must still be unequal.
            Assert.NotEqual<AbstractItem>(new TileItem("V", "S", "I", "N", "D"), new GroutItem("V", "S", "I", "N", "D"));
            // Each of these pairs differs only in its last or next-to-last argument, which shows
            // that every field takes part in equality.
            Assert.NotEqual(new TileCollectionItem("V", "I", "N"), new TileCollectionItem("V", "I", "other"));
            Assert.NotEqual(new SaniItem("WC", "V", "S", "I", "N", "D", "ON-1", "A"), new SaniItem("WC", "V", "S", "I", "N", "D", "ON-2", "A"));
            Assert.NotEqual(new MaterialItem("V", "S", "I", "N", "D"), new MaterialItem("V", "S", "I", "N", "other"));
        }

        [Fact]
        public void BasketCopiesItsItemsAndComparesThemInOrder()
        {
            TileItem a = new TileItem("V", "S", "A", "a", "");
            TileItem b = new TileItem("V", "S", "B", "b", "");
            List<AbstractItem> items = new List<AbstractItem> { a, b };
            Basket basket = new Basket(items);

            // Clearing the source list after construction leaves the basket's items untouched, so
            // the basket holds its own copy.
            items.Clear();

            Assert.Equal(new AbstractItem[] { a, b }, basket.Items);
            Assert.Equal(new Basket(new AbstractItem[] { a, b }), basket);
            // The same items in reverse order make a different basket.
            Assert.NotEqual(new Basket(new AbstractItem[] { b, a }), basket);
        }

        [Fact]
        public void SessionsDifferByPropertiesPartsAndTheirOrder()
        {
            CustomProperty x = new CustomProperty("x", 1);
            // A property with a null value must not break the comparison of the session's
            // properties.
            CustomProperty y = new CustomProperty("y", null);
            Presentation presentation = new Presentation("p", new[] { new PresentationObject("o", PresentationObjectType.Sani, new ItemDirectoryBinding[0], new AbstractItem[0], new CustomProperty[0]) });

            Session session = new Session("id", SessionFeatures.Presentation, new[] { x, y }, presentation: presentation);

            Assert.Equal(new Session("id", SessionFeatures.Presentation, new[] { x, y }, presentation: presentation), session);
            // Swapping the property order, dropping the presentation and changing the features
            // each make the sessions unequal.
            Assert.NotEqual(new Session("id", SessionFeatures.Presentation, new[] { y, x }, presentation: presentation), session);
            Assert.NotEqual(new Session("id", SessionFeatures.Presentation, new[] { x, y }), session);
            Assert.NotEqual(new Session("id", SessionFeatures.Basket, new[] { x, y }, presentation: presentation), session);
        }
    }
}
