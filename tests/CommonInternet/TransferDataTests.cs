/*
 * Round-trips an update message with one item through BinaryFormatter and checks its fields. It
 * then writes a message through a surrogate that drops the version and deleted keys, to check the
 * values a reader falls back on. Further tests check how Version parses, orders and formats its
 * parts, and that update texts come from the resource manager. RoundTrip puts the optional
 * surrogate selector on the writing formatter only, so reading always goes through the message
 * type's own deserialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Xunit;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Program.Tests.CommonInternet
{
    public class TransferDataTests
    {
        [Fact]
        public void MessageWithUpdateItemsSurvivesBinarySerialization()
        {
            UpdateItem item = new UpdateItem { ID = 42, Name = "Tiles 2025", Type = VersionType.Tile, Size = 1536, URL = "http://updates.example/t.zip", UpdateDate = new DateTime(2025, 3, 1) };
            PritezaMessage message = new PritezaMessage(7, "New tiles", "<b>new</b>") { Type = PritezaMessageType.NewTileSaniUpdate, IsDeleted = true, UpdateItems = new List<UpdateItem> { item } };

            PritezaMessage read = (PritezaMessage)RoundTrip(message, null);

            Assert.Equal(7u, read.MessageID);
            Assert.Equal("<b>new</b>", read.Body);
            Assert.Equal(PritezaMessageType.NewTileSaniUpdate, read.Type);
            Assert.True(read.IsDeleted);
            // A message written now reads back as version 2; the next test shows 1 when the key is
            // absent from the stream.
            Assert.Equal(2, read.SerializationVersion);
            Assert.Equal("Tiles 2025", read.UpdateItems[0].Name);
            Assert.Equal(1536, read.UpdateItems[0].Size);
            Assert.Equal("http://updates.example/t.zip", read.UpdateItems[0].URL);
        }

        [Fact]
        public void MessageWrittenBeforeVersionAndDeletedKeysReadsAsVersionOneNotDeleted()
        {
            PritezaMessage message = new PritezaMessage(8, "Old", "text") { IsDeleted = true };
            SurrogateSelector oldWriter = new SurrogateSelector();
            // The surrogate is registered for the message type on the writer's selector only, so
            // serializing calls WithoutNewerKeys.GetObjectData instead of the type's own.
            oldWriter.AddSurrogate(typeof(PritezaMessage), new StreamingContext(StreamingContextStates.All), new WithoutNewerKeys());

            PritezaMessage read = (PritezaMessage)RoundTrip(message, oldWriter);

            Assert.Equal("Old", read.Header);
            Assert.Equal(1, read.SerializationVersion);
            // IsDeleted was true when written, but with no key in the stream the reader keeps
            // false.
            Assert.False(read.IsDeleted);
        }

        [Fact]
        public void VersionsCompareNumberByNumber()
        {
            // Parts compare as numbers, so 10 beats 9 even though "10" sorts before "9" as text;
            // spaces around the string are trimmed.
            Assert.True(Version.FromString("2025.1.10") > Version.FromString(" 2025.1.9 "));
            Assert.True(new Version(2024, 12) < new Version("2025.1"));
            Assert.True(new Version(new DateTime(2025, 3, 1, 9, 30, 0)) < new Version(new DateTime(2025, 3, 1, 10, 0, 0)));
            Assert.True(new Version(2025, 3, 1, 10) >= new Version(2025, 3, 1, 10));
            // The time of day becomes one number of hours, minutes and seconds, so 9:30:00 is
            // written 93000 with no leading zero.
            Assert.Equal("2025.3.1.93000", new Version(new DateTime(2025, 3, 1, 9, 30, 0)).ToString());
            // A single part and a part that is not a number both fail to parse.
            Assert.Throws<FormatException>(() => Version.FromString("2025"));
            Assert.Throws<FormatException>(() => Version.FromString("2025.x"));
        }

        [Fact]
        public void UpdateTextsComeFromTheResources()
        {
            Assert.Equal("Next", IUResourceManager.Instance.GetString("Next"));
            Assert.Equal("Starting installation provider...\n\nPlease wait!", IUResourceManager.Instance.GetString("Updating"));
        }

        private static object RoundTrip(object value, ISurrogateSelector writerSurrogates)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter { SurrogateSelector = writerSurrogates }.Serialize(stream, value);
                // The stream is rewound, else Deserialize would start reading at its end.
                stream.Position = 0;
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes a message as the first version did: without m_serializationVersion and m_isDeleted.
        /// </summary>
        private class WithoutNewerKeys : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                // The type's own GetObjectData fills a separate info first; only its entries other
                // than the two newer keys are then copied into the info being written.
                SerializationInfo all = new SerializationInfo(obj.GetType(), new FormatterConverter());
                ((ISerializable)obj).GetObjectData(all, context);
                foreach (SerializationEntry entry in all)
                {
                    if (entry.Name != "m_serializationVersion" && entry.Name != "m_isDeleted")
                    {
                        // ObjectType is passed along so each copied entry keeps the type it was
                        // written with.
                        info.AddValue(entry.Name, entry.Value, entry.ObjectType);
                    }
                }
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                // Reading never reaches this surrogate, since RoundTrip gives the reading
                // formatter no selector.
                throw new NotSupportedException();
            }
        }
    }
}
