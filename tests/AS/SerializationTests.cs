/*
 * Checks that the datamodel's JSON converters write a whole session and read it back equal, and
 * that items and directory bindings carry their concrete type as a tag. It also checks that
 * reading an item with no tag or an unknown tag throws, unless the converter is built to skip such
 * tags. Further tests cover the tile and sani presentation-object wrappers, which take their items
 * back from a plain presentation object, and the rule for when a session counts as empty.
 * NewSession reuses the same Tile, Grout and Sani instances in the basket, the presentation and
 * the activity, so one equality check after reading covers every part.
 */
using System;
using System.Linq;
using AS.Datamodel;
using AS.Datamodel.Activity;
using AS.Datamodel.Basket;
using AS.Datamodel.Item;
using AS.Datamodel.Presentation;
using AS.Datamodel.Serialization;
using AS.Datamodel.Session;
using AS.Shared.Datamodel.ExtendedPresentation;
using AS.Shared.Extensions;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests.AS
{
    public class SerializationTests
    {
        /// <summary>
        /// These shared instances must stay the same references, because
        /// TilePresentationObjectReadsTileGroutAndSettingsBack checks them with Assert.Same.
        /// </summary>
        private static readonly TileItem Tile = new TileItem("V1", "S1", "T1", "Tile one", "white");
        private static readonly GroutItem Grout = new GroutItem("V1", "S9", "G1", "Grout", "grey");
        private static readonly SaniItem Sani = new SaniItem("WC", "V2", "S2", "I2", "Bowl", "wall hung", "ON-7", "VAR-1");

        private static Session NewSession()
        {
            // The binding's Type is TileItem, and the round-trip test asserts that this comes back
            // through the "$abstractItemType" tag.
            ItemDirectoryBinding binding = new ItemDirectoryBinding(typeof(TileItem), ItemDirectoryBindingType.Series, "V1", new[] { "S1", "S3" });
            PresentationObject wall = new PresentationObject("wall", PresentationObjectType.Tile, new[] { binding },
                new AbstractItem[] { Tile, Grout }, new[] { new CustomProperty("note", "matt") });
            // The basket holds Tile and then Sani, so after reading, the second basket item has to
            // be the SaniItem.
            return new Session("product", SessionFeatures.Basket | SessionFeatures.Activity, new[] { new CustomProperty("user", "u1") },
                new Basket(new AbstractItem[] { Tile, Sani }),
                new Presentation("project", new[] { wall }),
                new Activity(wall, Sani, Tile));
        }

        [Fact]
        public void SessionRoundTripsThroughTheDefaultConverters()
        {
            JsonSerializerSettings settings = new DefaultSerializationSettingsProvider().SerializationSettings;
            Session session = NewSession();

            // The same settings object serializes and deserializes, so both directions use the
            // same default converters.
            string json = JsonConvert.SerializeObject(session, settings);
            Session read = JsonConvert.DeserializeObject<Session>(json, settings);

            // An item's tag holds the bare class name, and a binding's item type goes under its
            // own "$abstractItemType" key.
            Assert.Contains("\"$type\":\"SaniItem\"", json);
            Assert.Contains("\"$abstractItemType\":\"TileItem\"", json);
            Assert.Equal(session, read);
            // ElementAt(1) is the Sani item, which shows the tag restored the subclass rather than
            // a base AbstractItem.
            Assert.IsType<SaniItem>(read.Basket.Items.ElementAt(1));
            Assert.Equal(typeof(TileItem), read.Presentation.Objects.Single().DirectoryBindings.Single().Type);
            // Only Sani carries "ON-7", so this shows the activity's latest basket item comes back
            // as a SaniItem with its own fields intact.
            Assert.Equal("ON-7", ((SaniItem)read.Activity.LatestBasketItem).OrderNumber);
        }

        [Fact]
        public void ItemWithoutOrWithUnknownTypeTagThrowsUnlessSkipped()
        {
            JsonSerializerSettings settings = new DefaultSerializationSettingsProvider().SerializationSettings;
            // One object has no "$type" at all, and the other has a tag that matches no item class
            // in these tests.
            string untagged = "{\"VendorId\":\"V1\",\"ItemId\":\"T1\",\"Name\":\"n\"}";
            string unknown = "{\"$type\":\"CarpetItem\",\"VendorId\":\"V1\",\"ItemId\":\"T1\",\"Name\":\"n\"}";

            // Unwrap strips JsonException layers, so the assertion sees the converter's own
            // exception whether or not the serializer wrapped it.
            Assert.IsType<NoTypeSpecifiedException>(Unwrap(Record.Exception(() => JsonConvert.DeserializeObject<AbstractItem>(untagged, settings))));
            Exception unknownError = Unwrap(Record.Exception(() => JsonConvert.DeserializeObject<AbstractItem>(unknown, settings)));
            Assert.IsType<UnknownTypeException>(unknownError);
            // The message names the unknown tag.
            Assert.Contains("CarpetItem", unknownError.Message);

            // A converter built with true skips unknown tags. Reading then gives null instead of
            // throwing, and only this converter is in play, not the default settings.
            ItemSerializationConverter skipping = new ItemSerializationConverter(true);
            Assert.Null(JsonConvert.DeserializeObject<AbstractItem>(unknown, skipping));
        }

        [Fact]
        public void BindingWithUnknownTypeTagThrowsOrIsReadUntypedWhenSkipped()
        {
            string json = "{\"VendorId\":\"V1\",\"ObjectIds\":[\"a\"],\"BindingType\":1,\"$abstractItemType\":\"CarpetItem\"}";

            // Without the skip flag, an unknown item type in a binding is an error just as it is
            // for items.
            Assert.IsType<UnknownTypeException>(Unwrap(Record.Exception(() =>
                JsonConvert.DeserializeObject<ItemDirectoryBinding>(json, new ItemDirectoryBindingSerializationConverter()))));

            // When skipping, the binding is still read. Only its Type is left null, while the
            // binding type and object ids survive.
            ItemDirectoryBinding read = JsonConvert.DeserializeObject<ItemDirectoryBinding>(json, new ItemDirectoryBindingSerializationConverter(true));
            Assert.Null(read.Type);
            Assert.Equal(ItemDirectoryBindingType.Items, read.BindingType);
            Assert.Equal(new[] { "a" }, read.ObjectIds);
        }

        [Fact]
        public void TilePresentationObjectReadsTileGroutAndSettingsBack()
        {
            // The source object is typed as the base PresentationObject. The copies below must
            // hand back the very same item instances, not clones.
            PresentationObject plain = new TilePresentationObject("wall", new ItemDirectoryBinding[0], Tile, Grout, 45f, 2.5f);

            TilePresentationObject wrapped = new TilePresentationObject(plain);

            Assert.Same(Tile, wrapped.Tile);
            Assert.Same(Grout, wrapped.Grout);
            Assert.Equal(45f, wrapped.TilingAngle);
            Assert.Equal(2.5f, wrapped.GroutSize);
            // A sani object wrapped in a second sani object keeps the same SaniItem reference.
            Assert.Same(Sani, new SaniPresentationObject(new SaniPresentationObject("bath", new ItemDirectoryBinding[0], Sani)).SaniItem);
            // Wrapping a tile presentation object as a sani object throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new SaniPresentationObject(plain));
        }

        [Fact]
        public void SessionIsEmptyOnlyWithoutAnyPart()
        {
            // A whitespace id with no parts counts as empty. An id of "product" is enough to make
            // a session non-empty, and so is an empty id with a basket.
            Assert.True(new Session(" ").IsEmpty());
            Assert.False(new Session("product").IsEmpty());
            Assert.False(new Session("", SessionFeatures.None, new CustomProperty[0], new Basket(new AbstractItem[0])).IsEmpty());
        }

        /// <summary>
        /// The loop follows InnerException only while the current exception is a JsonException. It
        /// stops at the first other exception, or at a JsonException with no inner one, and a null
        /// input comes back as null.
        /// </summary>
        private static Exception Unwrap(Exception e)
        {
            while (e is JsonException && e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e;
        }
    }
}
