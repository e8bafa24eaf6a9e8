/*
 * Holds two migration steps for multi-room packages, each editing every room's apertures array.
 * The first loads every .cap descriptor under the shared apertures directory into a map keyed by
 * name, then adds a Metadata object with an opening type to each aperture. Its target id is the
 * second step's source id. The second copies each aperture's front face coordinate space into
 * apertureAlignmentSpace, and its target id is the source id that CeilingUpgrader expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;
using Priteza.Framework.Settings;
using App.Contracts;
using App.Json;

namespace App.Migrations
{
	internal class ApertureOpeningUpgrader : MigrationStep
	{
		public override Guid SourceFormatId
		{
			get
			{
				return new Guid("{8403b306-7568-4565-978b-48c130a49e21}");
			}
		}

		public override Guid TargetFormatId
		{
			get
			{
				return new Guid("{40ca7f47-a902-4b34-82b6-11c3bd74c1c1}");
			}
		}

		public override MigrationResult Migrate(byte[] data)
		{
			// The map is a field that lives between calls, so it is emptied first; Add still
			// throws if two .cap files share a Name.
			this.apertureDescriptors.Clear();
			MultiRoomZipFormat format = new MultiRoomZipFormat();
			MultiRoomZipFormat.RoomsPackage fileInfo = format.Deserialize(data, SourceFormatId);
			foreach (string filePath in Directory.GetFiles(AllUsersDataPaths.AperturesDirectoryPath, "*.cap", SearchOption.AllDirectories))
			{
				ApertureDescriptor apertureDescriptor = LoadApertureDescriptor(filePath);
				this.apertureDescriptors.Add(apertureDescriptor.Name, apertureDescriptor);
			}
			foreach (var jobject in fileInfo.Rooms)
			{
				Dictionary<string, JToken> dictionary = format.FlattenTokens(jobject);
				// Only the top-level apertures key is looked up; a room without it throws
				// KeyNotFoundException.
				JArray jarray = dictionary["apertures"].ToObject<JArray>();
				JArray jarray2 = new JArray();
				foreach (var jtoken in jarray)
				{
					// db_objectId is matched against the descriptor names.
					string @object = jtoken["db_objectId"].ToObject<string>();
					jtoken["Metadata"] = this.GetMetadataForOpening(@object);
					jarray2.Add(jtoken);
				}
				// Replace puts the rebuilt array into the room tree at the same place.
				dictionary["apertures"].Replace(jarray2);
			}
			data = format.Serialize(fileInfo, TargetFormatId);
			return new MigrationResult(TargetFormatId, data);
		}

		/// <summary>
		/// Door gives 1, Opening gives 2 and any other known type gives 0; an id with no descriptor
		/// falls back to 1.
		/// </summary>
		private JObject GetMetadataForOpening(string id)
		{
			var jobject = new JObject();
			jobject["ObjectId"] = id;
			ApertureDescriptor apertureDescriptor;
			if (this.apertureDescriptors.TryGetValue(id, out apertureDescriptor))
			{
				int value = 0;
				switch (apertureDescriptor.OpeningType)
				{
				case OpeningType.Opening:
					value = 2;
					break;
				case OpeningType.Door:
					value = 1;
					break;
				}
				jobject["OpeningType"] = value;
			}
			else
			{
				jobject["OpeningType"] = 1;
			}
			return jobject;
		}

		private static ApertureDescriptor LoadApertureDescriptor(string filePath)
		{
			StreamReader reader = null;
			try
			{
				reader = new StreamReader(filePath, Encoding.UTF8);
				XmlSerializer serializer = new XmlSerializer(typeof(ApertureDescriptor), string.Empty);
				// The reader refuses DTDs and resolves no external resources. The StreamReader is
				// closed in finally even when deserializing throws.
				XmlReaderSettings settings = new XmlReaderSettings
				{
					DtdProcessing = DtdProcessing.Prohibit,
					XmlResolver = null
				};
				using (XmlReader xmlReader = XmlReader.Create(reader, settings))
				{
					return (ApertureDescriptor)serializer.Deserialize(xmlReader);
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		private Dictionary<string, ApertureDescriptor> apertureDescriptors = new Dictionary<string, ApertureDescriptor>();
	}
}

namespace App.Migrations
{
	internal class ApertureAlignmentUpgrader : MigrationStep
	{
		public override Guid SourceFormatId
		{
			get
			{
				return new Guid("{40ca7f47-a902-4b34-82b6-11c3bd74c1c1}");
			}
		}

		public override Guid TargetFormatId
		{
			get
			{
				return new Guid("{fc6874c5-1ee3-487d-90cf-6816a2961a2e}");
			}
		}

		public override MigrationResult Migrate(byte[] data)
		{
			MultiRoomZipFormat format = new MultiRoomZipFormat();
			MultiRoomZipFormat.RoomsPackage fileInfo = format.Deserialize(data, SourceFormatId);
			foreach (var jobject in fileInfo.Rooms)
			{
				Dictionary<string, JToken> dictionary = format.FlattenTokens(jobject);
				JArray jarray = dictionary["apertures"] as JArray;
				JArray jarray2 = new JArray();
				foreach (var jtoken in jarray)
				{
					// Every aperture must have frontHalfAperture.FrontFace.CoordinateSpace2d for
					// this lookup to succeed.
					jtoken["apertureAlignmentSpace"] = jtoken["frontHalfAperture"]["FrontFace"]["CoordinateSpace2d"];
					jarray2.Add(jtoken);
				}
				dictionary["apertures"].Replace(jarray2);
			}
			data = format.Serialize(fileInfo, TargetFormatId);
			return new MigrationResult(TargetFormatId, data);
		}
	}
}
