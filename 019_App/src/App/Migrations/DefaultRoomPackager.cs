using App.Contracts;
using App.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace App.Migrations
{
    // Update project metadata
    internal class DefaultRoomPackager : MigrationStep
    {
        /// <summary>
        /// Repackages a single-room file as a multi-room archive with one room and an empty
        /// attachments.data.
        /// </summary>
        public override Guid SourceFormatId => new("{313255E2-82D0-4FC0-AC23-DEE0306FA2BC}");

        public override Guid TargetFormatId => new("{71C66122-C341-4077-A306-AAC81A35989D}");


        public override MigrationResult Migrate(byte[] data)
        {
            var document = new SingleRoomZipFormat().Deserialize(data, SourceFormatId);

            MultiRoomZipFormat format = new();
            var room = document["room"];

            // Add knot IDs if missing
            room = AssignKnotIds(room);

            // Add Cornermurals as it was missing in previous versions
            room["cornerMurals"] = new JArray();
            // Add objects that are missing in older versions
            room["name"] = "DefaultRoom";
            room["description"] = string.Empty;

            ((JToken)document.Property("room")).Remove();
            ((JToken)document.Property("format_id")).Remove();

            //New document format is "pseudo rooms" container for roomobjects
            JArray jrooms = new JArray();
            // One placeholder entry for the single packaged room.
            jrooms.Add((JToken)new JValue("0"));

            document["Rooms"] = jrooms;

            MultiRoomZipFormat.RoomsPackage package = new(data, document,
                new JObject[] { (JObject)room });

            byte[] serialized = format.Serialize(package, TargetFormatId);

            MemoryStream dataStream = new MemoryStream();
            // Copied into an expandable stream so the zip update can grow it.
            StreamUtils.Copy(new MemoryStream(serialized), dataStream, new byte[4096]); //first copy new version to memstream.

            ZipFile zipFile = new ZipFile(dataStream); //construct zip file from current memstream
            zipFile.BeginUpdate();

            //add an empty attachments file to the new version as new format expects
            format.AddEntry(zipFile, "attachments.data", Encoding.UTF8.GetBytes(new JArray().ToString(Newtonsoft.Json.Formatting.Indented)));

            zipFile.CommitUpdate();
            // Set before Close so dataStream stays open to be read below.
            zipFile.IsStreamOwner = false;
            zipFile.Close(); //finish adding attachments.data and close zip file

            // Rewound because ReadFully reads from the current position.
            dataStream.Position = 0; //read final version to byte array
            byte[] finalResult = new byte[dataStream.Length];
            StreamUtils.ReadFully(dataStream, finalResult);

            dataStream.Dispose();

            return new(TargetFormatId, finalResult);
        }


        private JToken AssignKnotIds(JToken room)
        {
            var wallKnots = room["wall-knots"];
            // Every knot is numbered from 1000 in array order, which overwrites any id it already
            // had.
            int knotId = 1000;
            foreach (JToken wallKnot in wallKnots)
            {
                wallKnot["id"] = knotId++;
            }
            return room;
        }
    }
}
